using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	/// <summary>
	/// Stellt eine einzelne Übung dar für den Setup-Prozess dar.<br/>
	/// Hier findet die Verknüpfung der XML Exerciese mit der Datenbankübung statt.<br/>
	/// Jede Übung besitzt ein Verzeichnis, wo sich die benötigten Ressoucen (Bilder, Sounds, Skripte) befinden.<br/>
	/// Außerdem wird der relative Pfad der XML-Übung in TransfeerformatBasis.ContentType.exercise vereint.
	/// </summary>
	[Serializable()]
	public class SeriesExercise : ObjectFromDB
	{
		private string m_strSeriesChapterURL;
		private string m_strExercisesPath;
		private List<SeriesExerciseResourceFile> m_oResourceFiles;


		/// <summary>
		/// Default Konstruktor für XML-Serialisierung
		/// </summary>
		public SeriesExercise() { }
		/// <summary>
		/// Konstruktor zur Instanziierung
		/// </summary>
		/// <param name="iID">
		///     Der Primärschlüssel der Übung aus 
		///     <list type="bullet">
		///         <item>
		///             <term>Servername</term> 
		///         </item>
		///         <item>
		///             <term>TPadVerwalten</term> 
		///         </item>
		///         <item>
		///             <term>dbo.Exercises</term> 
		///         </item>
		///     </list>
		/// </param>
		/// <param name="strSeriesChapterURL">Der Relativpfad der XML-Übungsdatei.</param>
		/// <param name="strExercisesPath">Der Relativpfad des Übungsorder, in dem die benötigten Exerciseressourcen liegen.</param>
		public SeriesExercise(int iID, string strSeriesChapterURL, string strExercisesPath) :
			base(iID)
		{
			// SeriesChapterURL holds the path of the exercise XML file, not of a chapter.
			m_strSeriesChapterURL = strSeriesChapterURL;
			m_strExercisesPath = strExercisesPath;
		} // SeriesExercise(int, string, string)

		/// <summary>
		/// Der Relativpfad der XML-Übungsdatei.
		/// </summary>
		[XmlElement(Order = 1)]
		public string SeriesChapterURL
		{
			get { return m_strSeriesChapterURL; }
			set { m_strSeriesChapterURL = value; OnPropertyChanged("SeriesChapterURL"); }
		} // SeriesChapterURL

		/// <summary>
		/// Der Relativpfad des Übungsorder, in dem die benötigten Exerciseressourcen liegen.
		/// </summary>
		[XmlElement(Order = 2)]
		public string ExercisesPath
		{
			get { return m_strExercisesPath; }
			set { m_strExercisesPath = value; OnPropertyChanged("ExercisesPath"); }
		} // ExercisesPath

		/// <summary>
		/// List of for the exercise needed MediaFiles
		/// </summary>
		[XmlElement(Order = 3)]
		public List<SeriesExerciseResourceFile> ResourceFiles
		{
			// There is no default list; ResourceFiles is null until it is assigned.
			get { return m_oResourceFiles; }
			set { m_oResourceFiles = value; OnPropertyChanged("ResourceFiles"); }
		} // ResourceFiles
	} // SeriesExercise
} // TransferFormat.LicenceExport
