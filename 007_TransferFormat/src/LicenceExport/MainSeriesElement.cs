using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
	[Serializable()]
	/// <summary>
	/// Data Class to map the table of MainSeries in the Database. The events that the user fired by entering data are accessible.
	/// </summary>
	public class MainSeriesElement : SeriesElement
	{
		private string m_strSeriesCode;
		private int m_iMedalGold;
		private int m_iMedalSilver;
		private int m_iMedalBronze;
		private string m_strRelativeLogoURL;
		private string m_strRelativeBackgroundURL;
		private List<SeriesChapterElement> m_oChapter;
		private List<SeriesHomeArea> m_oHomeAreas;

		/// <summary>
		/// Constructor for Deserialisation.
		/// </summary>
		public MainSeriesElement() { }

		/// <summary>
		/// Primary constructor for a <see cref="MainSeriesElement"/>.
		/// </summary>
		/// <param name="iID">The primary key of the DB object.</param>
		/// <param name="strTitle">The title of a course.</param>
		/// <param name="strSeriesCode">The code of the course, which is the identification of the course.</param>
		/// <param name="strRelativePictureURL">The path to a jpeg picture in the local file system.</param>
		/// <param name="strRelativeBackgroundURL">The path to a jpeg picture in the local file system.</param>
		/// <param name="iMedalGold">Points needed by a student to get a gold medal while training.</param>
		/// <param name="iMedalSilver">Points needed by a student to get a silver medal while training.</param>
		/// <param name="iMedalBronze">Points needed by a student to get a bronze medal while training.</param>
		public MainSeriesElement(int iID, string strTitle, string strSeriesCode, string strRelativePictureURL, string strRelativeBackgroundURL,
								int iMedalGold, int iMedalSilver, int iMedalBronze) :
			base(iID)
		{
			// Fields are set directly, so no PropertyChanged events are raised during
			// construction.
			m_strTitle = strTitle;
			m_strSeriesCode = strSeriesCode;
			m_strRelativePictureURL = strRelativePictureURL;
			m_strRelativeBackgroundURL = strRelativeBackgroundURL;
			m_iMedalGold = iMedalGold;
			m_iMedalSilver = iMedalSilver;
			m_iMedalBronze = iMedalBronze;
		} // MainSeriesElement(int, string, string, string, string, int, int, int)

		/// <summary>
		/// Secondary constructor for a <see cref="MainSeriesElement"/>.
		/// </summary>
		/// <param name="iID">The primary key of the DB object.</param>
		/// <param name="strTitle">The title of a course.</param>
		/// <param name="strSeriesCode">The code of the course, which is the identification of the course.</param>
		/// <param name="strRelativePictureURL">The path to a jpeg picture in the local file system.</param>
		/// <param name="strRelativeBackgroundURL">The path to a jpeg picture in the local file system.</param>
		/// <param name="iMedalGold">Points needed by a student to get a gold medal while training.</param>
		/// <param name="iMedalSilver">Points needed by a student to get a silver medal while training.</param>
		/// <param name="iMedalBronze">Points needed by a student to get a bronze medal while training.</param>
		/// <param name="oChapterList">List of <see cref="SeriesChapterElement"/>s that are appointed to this <see cref="MainSeriesElement"/>.</param>
		public MainSeriesElement(int iID, string strTitle, string strSeriesCode, string strRelativePictureURL, string strRelativeBackgroundURL,
								int iMedalGold, int iMedalSilver, int iMedalBronze, List<SeriesChapterElement> oChapterList) :
			this(iID, strTitle, strSeriesCode, strRelativePictureURL, strRelativeBackgroundURL, iMedalGold, iMedalSilver, iMedalBronze)
		{
			// The caller's list is stored by reference, not copied.
			m_oChapter = oChapterList;
		} // MainSeriesElement(int, string, string, string, string, int, int, int, List<SeriesChapterElement>)

		/// <summary>
		/// Secondary constructor for a <see cref="MainSeriesElement"/>.
		/// </summary>
		/// <param name="iID">The primary key of the DB object.</param>
		/// <param name="strTitle">The title of a course.</param>
		/// <param name="strSeriesCode">The code of the course, which is the identification of the course.</param>
		/// <param name="strRelativePictureURL">The path to a jpeg picture in the local file system.</param>
		/// <param name="strRelativeBackgroundURL">The path to a jpeg picture in the local file system.</param>
		/// <param name="iMedalGold">Points needed by a student to get a gold medal while training.</param>
		/// <param name="iMedalSilver">Points needed by a student to get a silver medal while training.</param>
		/// <param name="iMedalBronze">Points needed by a student to get a bronze medal while training.</param>
		/// <param name="oHomeAreas">List of <see cref="SeriesHomeArea"/>s that are appointed to this <see cref="MainSeriesElement"/>.</param>
		public MainSeriesElement(int iID, string strTitle, string strSeriesCode, string strRelativePictureURL, string strRelativeBackgroundURL,
								int iMedalGold, int iMedalSilver, int iMedalBronze, List<SeriesHomeArea> oHomeAreas) :
			this(iID, strTitle, strSeriesCode, strRelativePictureURL, strRelativeBackgroundURL, iMedalGold, iMedalSilver, iMedalBronze)
		{
			// This overload leaves Chapter null; chain through the ten-argument constructor to set
			// both lists.
			m_oHomeAreas = oHomeAreas;
		} // MainSeriesElement(int, string, string, string, string, int, int, int, List<SeriesHomeArea>)


		/// <summary>
		/// Tertiary constructor for a <see cref="MainSeriesElement"/>.
		/// </summary>
		/// <param name="iID">The primary key of the DB object.</param>
		/// <param name="strTitle">The title of a course.</param>
		/// <param name="strSeriesCode">The code of the course, which is the identification of the course.</param>
		/// <param name="strRelativePictureURL">The path to a jpeg picture in the local file system.</param>
		/// <param name="strRelativeBackgroundURL">The path to a jpeg picture in the local file system.</param>
		/// <param name="iMedalGold">Points needed by a student to get a gold medal while training.</param>
		/// <param name="iMedalSilver">Points needed by a student to get a silver medal while training.</param>
		/// <param name="iMedalBronze">Points needed by a student to get a bronze medal while training.</param>
		/// <param name="oHomeAreas">List of <see cref="SeriesHomeArea"/>s that are appointed to this <see cref="MainSeriesElement"/>.</param>
		/// <param name="oChapterList">List of <see cref="SeriesChapterElement"/>s that are appointed to this <see cref="MainSeriesElement"/>.</param>
		public MainSeriesElement(int iID, string strTitle, string strSeriesCode, string strRelativePictureURL, string strRelativeBackgroundURL,
								int iMedalGold, int iMedalSilver, int iMedalBronze, List<SeriesHomeArea> oHomeAreas, List<SeriesChapterElement> oChapterList) :
			this(iID, strTitle, strSeriesCode, strRelativePictureURL, strRelativeBackgroundURL, iMedalGold, iMedalSilver, iMedalBronze, oChapterList)
		{
			m_oHomeAreas = oHomeAreas;
		} // MainSeriesElement(int, string, string, string, string, int, int, int, List<SeriesHomeArea>, List<SeriesChapterElement>)

		/// <summary>
		/// Code of the course, which is the identification of the course.
		/// </summary>
		[XmlElement(Order = 1)]
		public string SeriesCode
		{
			get { return m_strSeriesCode; }
			set
			{
				m_strSeriesCode = value;
				OnPropertyChanged("SeriesCode");
			}
		} // SeriesCode

		/// <summary>
		/// Points needed by a student to get a gold medal while training.
		/// </summary>
		[XmlElement(Order = 2)]
		public int MedalGold
		{
			get { return m_iMedalGold; }
			set
			{
				m_iMedalGold = value;
				OnPropertyChanged("MedalGold");
			}
		} // MedalGold

		/// <summary>
		/// Points needed by a student to get a silver medal while training.
		/// </summary>
		[XmlElement(Order = 3)]
		public int MedalSilver
		{
			get { return m_iMedalSilver; }
			set
			{
				m_iMedalSilver = value;
				OnPropertyChanged("MedalSilver");
			}
		} // MedalSilver

		/// <summary>
		/// Points needed by a student to get a bronze medal while training.
		/// </summary>
		[XmlElement(Order = 4)]
		public int MedalBronze
		{
			get { return m_iMedalBronze; }
			set
			{
				m_iMedalBronze = value;
				OnPropertyChanged("MedalBronze");
			}
		} // MedalBronze

		/// <summary>
		/// Path to a jpeg picture in the local file system.
		/// </summary>
		[XmlElement(Order = 5)]
		public string RelativeLogoURL
		{
			get { return m_strRelativeLogoURL; }
			set
			{
				m_strRelativeLogoURL = value;
				OnPropertyChanged("RelativeLogoURL");
			}
		} // RelativeLogoURL

		/// <summary>
		/// List of <see cref="SeriesChapterElement"/>s that are appointed to this <see cref="MainSeriesElement"/>.
		/// </summary>
		[XmlElement(Order = 6)]
		public List<SeriesChapterElement> Chapter
		{
			get { return m_oChapter; }
			set
			{
				m_oChapter = value;
				OnPropertyChanged("Chapter");
			}
		} // Chapter

		/// <summary>
		/// List of Areas that are configured for the MainSeries
		/// </summary>
		[XmlElement(Order = 7)]
		public List<SeriesHomeArea> HomeAreas
		{
			get { return m_oHomeAreas; }
			set
			{
				m_oHomeAreas = value;
				OnPropertyChanged("HomeAreas");
			}
		} // HomeAreas

		/// <summary>
		/// Path to a jpeg picture in the local file system, that will be shown in the background of the entry page.
		/// </summary>
		[XmlElement(Order = 8)]
		public string RelativeBackgroundURL
		{
			get { return m_strRelativeBackgroundURL; }
			set
			{
				m_strRelativeBackgroundURL = value;
				OnPropertyChanged("RelativeBackgroundURL");
			}
		} // RelativeBackgroundURL


		/// <summary>
		/// Method to Add a <see cref="SeriesChapterElement"/> to a <see cref="MainSeriesElement"/>.
		/// </summary>
		/// <param name="oChapter"><see cref="SeriesChapterElement"/> that will be added.</param>
		public void AddChapter(SeriesChapterElement oChapter)
		{
			// Only top-level chapters are accepted; a SeriesSubChapterElement throws
			// ArgumentException, because it derives from SeriesChapterElement.
			if (oChapter is SeriesSubChapterElement)
			{
				throw new ArgumentException("Es dürfen nur SeriesChapterElemente mit dem Level 'Chapter' hinzugefügt werden.");
			}
			if (m_oChapter == null)
			{
				m_oChapter = new List<SeriesChapterElement>();
			}
			// The duplicate check is by reference, so a different instance with the same ID is
			// still added.
			if (!m_oChapter.Contains(oChapter))
			{
				m_oChapter.Add(oChapter);
				OnPropertyChanged("Chapter");
			}
		} // AddChapter(SeriesChapterElement)

		/// <summary>
		/// Method to Add a <see cref="SeriesHomeArea"/> to a <see cref="MainSeriesElement"/>.
		/// </summary>
		/// <param name="oHomeArea"><see cref="SeriesHomeArea"/> that will be added.</param>
		public void AddHomeArea(SeriesHomeArea oHomeArea)
		{
			if (m_oHomeAreas == null)
			{
				m_oHomeAreas = new List<SeriesHomeArea>();
			}
			// The duplicate check is by reference, like AddChapter.
			if (!m_oHomeAreas.Contains(oHomeArea))
			{
				m_oHomeAreas.Add(oHomeArea);
				OnPropertyChanged("HomeAreas");
			}
		} // AddHomeArea(SeriesHomeArea)
	} // MainSeriesElement
} // TransferFormat.LicenceExport
