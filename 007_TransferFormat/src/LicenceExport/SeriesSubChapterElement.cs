using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	[XmlInclude(typeof(SeriesSubChapterElement))]
	[Serializable()]
	/// <summary>
	/// Data class to map the Sub-Chapter of a CourseSet, that is in the Database.
	/// </summary>
	public class SeriesSubChapterElement : SeriesChapterElement
	{
		private int m_iParentChapterID;

		/// <summary>
		/// Constructor for Deserialisation.
		/// </summary>
		public SeriesSubChapterElement() { }
		/// <summary>
		/// Primary constructor of a SeriesSubChapterElement
		/// </summary>
		/// <param name="iID">Primary key of the object in the Database.</param>
		/// <param name="iParentChapterID">Primary key of the parent <see cref="SeriesChapterElement"/>.</param>
		/// <param name="strTitle">Name of the Sub-Chapter.</param>
		/// <param name="strRelativePictureURL">Relative URL to a jpeg picture in the file system.</param>
		/// <param name="iOrderNumber">The order in which the Sub-Chapters are shown in the runtime.</param>
		/// <param name="oSubChapter">List of <see cref="SeriesSubChapterElement"/> to this <see cref="SeriesSubChapterElement"/>.</param>
		public SeriesSubChapterElement(int iID, int iParentChapterID, string strTitle, string strRelativePictureURL, int iOrderNumber, List<SeriesSubChapterElement> oSubChapter) :
			this(iID, iParentChapterID, strTitle, strRelativePictureURL, iOrderNumber)
		{
			// Goes through the property, so PropertyChanged fires during construction, although no
			// handler can be attached yet at that point.
			base.SubChapter = oSubChapter;
		} // SeriesSubChapterElement(int, int, string, string, int, List<SeriesSubChapterElement>)
		/// <summary>
		/// Secondary constructor for a <see cref="SeriesSubChapterElement"/>.
		/// </summary>
		/// <param name="iID">Primary key of the object in the Database.</param>
		/// <param name="iParentChapterID">Primary key of the parent <see cref="SeriesChapterElement"/>.</param>
		/// <param name="strTitle">Name of the Sub-Chapter.</param>
		/// <param name="strRelativePictureURL">Relative URL to a jpeg picture in the file system.</param>
		/// <param name="iOrderNumber">The order in which the Sub-Chapters are shown in the runtime.</param>
		public SeriesSubChapterElement(int iID, int iParentChapterID, string strTitle, string strRelativePictureURL, int iOrderNumber) :
			base(iID, strTitle, strRelativePictureURL, iOrderNumber)
		{
			// Keeps only the parent's key, not a reference to it, so the link has to be resolved
			// against the chapter list by ID.
			m_iParentChapterID = iParentChapterID;
		} // SeriesSubChapterElement(int, int, string, string, int)

		/// <summary>
		/// Primary key of the parent <see cref="SeriesChapterElement"/>.
		/// </summary>
		[XmlElement(Order = 3)]
		public int ParentChapterID
		{
			// XmlElement Order 3 follows the base class's OrderNumber (1) and SubChapter (2).
			get { return m_iParentChapterID; }
			set
			{
				m_iParentChapterID = value;
				OnPropertyChanged("ParentChapterID");
			}
		} // ParentChapterID
	} // SeriesSubChapterElement
} // TransferFormat.LicenceExport
