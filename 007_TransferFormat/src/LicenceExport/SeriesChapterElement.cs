using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	[XmlInclude(typeof(SeriesSubChapterElement))]
	[Serializable()]
	/// <summary>
	/// Data class to map the chapter of a CourseSet, that is in the Database.
	/// </summary>
	public class SeriesChapterElement : SeriesElement
	{
		private int m_iOrderNumber;
		private List<SeriesSubChapterElement> m_oSubChapter;

		/// <summary>
		/// Constructor for Deserialisation.
		/// </summary>
		public SeriesChapterElement() { }
		/// <summary>
		/// Primary constructor of a <see cref="SeriesChapterElement"/>.
		/// </summary>
		/// <param name="iID">The primary key of the DB object.</param>
		/// <param name="strTitle">Title of a chapter.</param>
		/// <param name="strRelativePictureURL">Path to picture in file system.</param>
		/// <param name="iOrderNumber">Order number in the course. Specifies in which sequence the chapters are shown in the runtime environment.</param>
		public SeriesChapterElement(int iID, string strTitle, string strRelativePictureURL,
									int iOrderNumber) :
			base(iID)
		{
			// Title and picture fields are protected in SeriesElement, so they are set directly
			// here without raising PropertyChanged.
			m_strTitle = strTitle;
			m_strRelativePictureURL = strRelativePictureURL;
			m_iOrderNumber = iOrderNumber;
		} // SeriesChapterElement(int, string, string, int)
		/// <summary>
		/// Secondary construtor of a <see cref="SeriesChapterElement"/>.
		/// </summary>
		/// <param name="iID">The primary key of the DB object.</param>
		/// <param name="strTitle">Title of a chapter.</param>
		/// <param name="strRelativePictureURL">Path to picture in file system.</param>
		/// <param name="iOrderNumber">Order number in the course. Specifies in which sequence the chapters are shown in the runtime environment.</param>
		/// <param name="oSubChapter">List of instances to <see cref="SeriesSubChapterElement"/> designated to this <see cref="SeriesChapterElement"/>.</param>
		public SeriesChapterElement(int iID, string strTitle, string strRelativePictureURL,
									int iOrderNumber, List<SeriesSubChapterElement> oSubChapter)
			:
			this(iID, strTitle, strRelativePictureURL, iOrderNumber)
		{
			// The list is stored by reference, and null is allowed; AddSubChapter creates a list
			// when it is needed.
			m_oSubChapter = oSubChapter;
		} // SeriesChapterElement(int, string, string, int, List<SeriesSubChapterElement>)

		/// <summary>
		/// Order number in the course. Specifies in which sequence the chapters are shown in the runtime environment.
		/// </summary>
		[XmlElement(Order = 1)]
		public int OrderNumber
		{
			get { return m_iOrderNumber; }
			set
			{
				m_iOrderNumber = value;
				OnPropertyChanged("OrderNumber");
			}
		} // OrderNumber

		/// <summary>
		/// List of instances to <see cref="SeriesSubChapterElement"/> designated to this <see cref="SeriesChapterElement"/>.
		/// </summary>
		[XmlElement(Order = 2)]
		public List<SeriesSubChapterElement> SubChapter
		{
			get { return m_oSubChapter; }
			set
			{
				m_oSubChapter = value;
				OnPropertyChanged("SubChapter");
			}
		} // SubChapter

		/// <summary>
		/// Method to add a <see cref="SeriesSubChapterElement"/> to this <see cref="SeriesChapterElement"/>.
		/// </summary>
		/// <param name="oSubChapter"><see cref="SeriesSubChapterElement"/> to add.</param>
		public void AddSubChapter(SeriesSubChapterElement oSubChapter)
		{
			// Subchapters may not hold further subchapters, so calling this on a
			// SeriesSubChapterElement always throws.
			if (this is SeriesSubChapterElement)
			{
				throw new ArgumentException("Unterkapitel können nur zu Kapiteln hinzugefügt werden.");
			}
			if (m_oSubChapter == null)
			{
				m_oSubChapter = new List<SeriesSubChapterElement>();
			}
			// Contains uses the element's equality, which for these classes means reference
			// equality, so two objects with the same ID can both be added.
			if (!m_oSubChapter.Contains(oSubChapter))
			{
				m_oSubChapter.Add(oSubChapter);
				OnPropertyChanged("SubChapter");
			}
		} // AddSubChapter(SeriesSubChapterElement)
	} // SeriesChapterElement
} // TransferFormat.LicenceExport
