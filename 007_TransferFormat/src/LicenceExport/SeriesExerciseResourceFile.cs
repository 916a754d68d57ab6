using System;

namespace TransferFormat.LicenceExport
{
	/// <summary>
	/// Stellt die Entität SeriesExerciseResourceFile dar. Hier ist der Mapper auf die Ressource, aber nicht der Inhalt vorhanden.
	/// </summary>
	[Serializable()]
	public class SeriesExerciseResourceFile
	{
		/// <summary>
		/// This class has no XmlElement attributes, so the serializer writes its public properties
		/// in declaration order.
		/// </summary>
		private int m_iExerciseResourceFileID;
		private string m_strFileName;
        private bool m_bIsResultXSLT;

        /// <summary>
        /// Standard Konstruktor für Objektinstanziierung.
        /// </summary>
        public SeriesExerciseResourceFile()
        {
        } // SeriesExerciseResourceFile()


		/// <summary>
		/// Der Primärschlüssel des Objektes in der Datenbank
		/// </summary>
		public int ExerciseResourceFileID
		{
			get { return m_iExerciseResourceFileID; }
			set { m_iExerciseResourceFileID = value; }
		} // ExerciseResourceFileID

		/// <summary>
		/// Der Dateiename der Ressource
		/// </summary>
		public string FileName
		{
			get { return m_strFileName; }
			set { m_strFileName = value; }
		} // FileName

        /// <summary>
        /// Binary value, that indicates if the file is a XSLT Template, that transforms the solution to DraroVo Content.
        /// </summary>
        public bool IsResultXSLT
        {
            get { return m_bIsResultXSLT; }
            set { m_bIsResultXSLT = value; }
        } // IsResultXSLT
	} // SeriesExerciseResourceFile
} // TransferFormat.LicenceExport
