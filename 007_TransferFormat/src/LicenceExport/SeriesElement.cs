using System;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	[XmlInclude(typeof(MainSeriesElement))]
	[XmlInclude(typeof(SeriesChapterElement))]
	[Serializable()]
	/// <summary>
	/// Generic data class to map content of a course, that is placed in the database.
	/// </summary>
	public abstract class SeriesElement : ObjectFromDB
	{
		/// <summary>
		/// Title of a course or a course element
		/// </summary>
		protected string m_strTitle;

		/// <summary>
		/// The path to the picture of a course or a course element
		/// </summary>
		protected string m_strRelativePictureURL;

		/// <summary>
		/// Generic constructor for deserialisation.
		/// </summary>
		protected SeriesElement() { }
		/// <summary>
		/// Primary constructor for deserialisation.
		/// </summary>
		/// <param name="iID">The primary key of the specific DB instance the derived class maps.</param>
		protected SeriesElement(int iID) : base(iID) { }


		/// <summary>
		/// Title of a course or a course element
		/// </summary>
		[XmlElement(Order = 1)]
		public string Title
		{
			get { return m_strTitle; }
			// The event fires on every assignment, even when the value is the same.
			set { m_strTitle = value; OnPropertyChanged("Title"); }
		} // Title

		/// <summary>
		/// The path to the picture, that belongs to the <see cref="MainSeriesElement"/> or Chapter or SubChapter.
		/// </summary>
		[XmlElement(Order = 2)]
		public string RelativePictureURL
		{
			get { return m_strRelativePictureURL; }
			set { m_strRelativePictureURL = value; OnPropertyChanged("RelativePictureURL"); }
		} // RelativePictureURL
	} // SeriesElement
} // TransferFormat.LicenceExport
