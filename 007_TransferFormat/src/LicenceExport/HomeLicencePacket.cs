using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	/// <summary>
	/// Dieses DataObjekt enthält die für die Übergabe benötigte Kombination. Man kann die Liste aller Elemente übergeben.<br/>
	/// Aber es müssen nicht immer alle Objekte übergeben werden. Diese werden dann in der Datenbank nicht verändert.<br/>
	/// Zustandsliste:<br/>
	/// - Neu<br/>
	/// - Aktualisiert<br/>
	/// - Gelöscht
	/// </summary>
	[Serializable]
	[XmlRoot("TPad.Setup_Export")]
	[XmlInclude(typeof(TransferFormat.StudentSolutions.StudentExerciseSolution))]
	[XmlInclude(typeof(TransferFormat.StudentSolutions.StudentContentTypeExerciseSolution))]
	[XmlInclude(typeof(TransferFormat.StudentSolutions.DictationStudentSolution))]
	[XmlInclude(typeof(TransferFormat.StudentSolutions.ClozeStudentSolution))]
	[XmlInclude(typeof(TransferFormat.StudentSolutions.CrosswordStudentSolution))]
	[XmlInclude(typeof(PropertyChangedObject))]
	[XmlInclude(typeof(ObjectFromDB))]
	[XmlInclude(typeof(MainSeriesElement))]
	[XmlInclude(typeof(SeriesChapterElement))]
	[XmlInclude(typeof(SeriesExercise))]
	[XmlInclude(typeof(SeriesHomeArea))]
	[XmlInclude(typeof(SeriesSubChapterElement))]
	public class HomeLicencePacket
	{
		/// <summary>
		/// The integer key is the record state (0 read, 1 new, 2 updated, 3 delete), so each state
		/// maps to one array.
		/// </summary>
		private Dictionary<int, MainSeriesElement[]> m_oMainSeriesDictionary;
		private Dictionary<int, SeriesExercise[]> m_oSeriesExerciseDictionary;
		private Dictionary<int, SeriesHomeArea[]> m_oSeriesHomeAreaDictionary;
		private DateTime? m_dtExportTime;
		private string m_strExportUserName;
		private string m_strPCName;

		/// <summary>
		/// Leerer Konstruktor zur Deserialisierung des Objektes 
		/// </summary>
		public HomeLicencePacket()
		{
		} // HomeLicencePacket()

		/// <summary>
		/// Dictionary mit den Kursen.
		/// Integer - Zustand nach E-Learning Setup Richtlinien:
		///   0 - nur gelesen
		///   1 - neu anlegen
		///   2 - Aktualisiert
		///   3 - zum Löschen markiert
		/// MainSeriesElement[] enthält angeforderte Kurse, von den MainSeriesElement[2] die Kursdetails enthalten sind. Also die Wertelisten für die Unterelemente
		/// </summary>
		public Dictionary<int, MainSeriesElement[]> MainSeriesDictionary
		{
			// XmlSerializer cannot serialize Dictionary properties, so this class as it stands
			// cannot be written to XML with it.
			get
			{
				return m_oMainSeriesDictionary;
			}
			set { m_oMainSeriesDictionary = value; }
		} // MainSeriesDictionary

		/// <summary>
		/// Dictionary mit den zum Kurs gehörenden Übungen.
		/// Integer - Zustand nach E-Learning Setup Richtlinien:
		///   0 - nur gelesen
		///   1 - neu anlegen
		///   2 - Aktualisiert
		///   3 - zum Löschen markiert
		/// SeriesExercise[] enthält angeforderte übungen, von den SeriesExercise[2] ist die Exerciseresourcetabelle enthalten.
		/// </summary>
		public Dictionary<int, SeriesExercise[]> SeriesExerciseDictionary
		{
			get
			{
				return m_oSeriesExerciseDictionary;
			}
			set { m_oSeriesExerciseDictionary = value; }
		} // SeriesExerciseDictionary

		/// <summary>
		/// Dictionary mit den zum Kurs gehörenden Home-Bereichen.
		/// Integer - Zustand nach E-Learning Setup Richtlinien:
		///   0 - nur gelesen
		///   1 - neu anlegen
		///   2 - Aktualisiert
		///   3 - zum Löschen markiert
		/// SeriesHomeArea[] enthält angeforderte Übungen, von denen SeriesHomeArea[0] die Primärtabelle darstellt, SeriesHomeArea[1] die Zugeordnete Ressourcentabelle.
		/// </summary>
		public Dictionary<int, SeriesHomeArea[]> SeriesHomeAreaDictionary
		{
			get
			{
				return m_oSeriesHomeAreaDictionary;
			}
			set { m_oSeriesHomeAreaDictionary = value; }
		} // SeriesHomeAreaDictionary

		/// <summary>
		/// Bestimmt zu welchem Zeitpunkt die in diesem Objekt enthaltenen Informationen übergeben wurden.
		/// </summary>
		public DateTime? ExportTime
		{
			// Nullable, so an export without a timestamp keeps null rather than DateTime.MinValue.
			get { return m_dtExportTime; }
			set { m_dtExportTime = value; }
		} // ExportTime

		/// <summary>
		/// Der Anwendername, der die Übergabe initiiert hat.
		/// </summary>
		public string ExportUserName
		{
			get { return m_strExportUserName; }
			set { m_strExportUserName = value; }
		} // ExportUserName

		/// <summary>
		/// Zeigt an, von welchem PC der Datentransfer initiiert worden ist.
		/// </summary>
		public string PCName
		{
			get { return m_strPCName; }
			set { m_strPCName = value; }
		} // PCName
	} // HomeLicencePacket
} // TransferFormat.LicenceExport
