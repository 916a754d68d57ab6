/*
 * Describes one exercise in a licence-export series: name, description, count, preview and
 * thumbnail URL lists, an optional home area, and category and series titles. The numeric ID goes
 * to the ObjectFromDB base. The constructor overloads chain from simple to full, each one filling
 * a few more fields. Every property is written to XML in a fixed Order, and setters raise change
 * notifications. Some setters notify on every assignment and others only on a real change.
 * AddExercisePreview is the incremental way to fill the two URL lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
  /// <summary>
  /// These XmlInclude entries let StaticExercise and DynamicSeriesExercise objects serialize where
  /// a SeriesExercise is declared, such as inside a list of series exercises.
  /// </summary>
  [Serializable]
  [XmlInclude(typeof(StaticExercise))]
  [XmlInclude(typeof(DynamicSeriesExercise))]
  public class SeriesExercise : ObjectFromDB
  {
    private string m_strName;
    private string m_strDescription;
    private int m_iExerciseCount;
    private List<string> m_oThumbailURLs;
    private List<string> m_oPreviewURLs;
    private SeriesHomeArea m_oHomeArea;
    private bool m_bMustEvaluatedByStudent;
    /// <summary>
    /// Marks whether the entries in both URL lists are relative. The StaticExercise constructors
    /// that take URL lists always pass true.
    /// </summary>
    private bool m_bPreviewURLsRealativ;
    private string m_strAdditionalText;
    private string m_strCategoryLevel1Title;
    private string m_strCategoryLevel2Title;
    private string m_strCategoryLevel3Title;
    private string m_strCategoryLevel4Title;
    private string m_strSeriesLevel1Title;
    private string m_strSeriesLevel2Title;
    private string m_strSeriesLevel3Title;

    /// <summary>
    /// Parameterless constructor for XmlSerializer: lists stay null, flags false and the count 0
    /// until properties are set.
    /// </summary>
    public SeriesExercise()
    {
    }

    public SeriesExercise(int iID, string strName, string strDescription, int iExerciseCount)
      : base(iID)
    {
      m_strName = strName;
      m_strDescription = strDescription;
      m_iExerciseCount = iExerciseCount;
    }

    /// <summary>
    /// Both lists are stored by reference, not copied, so later changes made by the caller show up
    /// here.
    /// </summary>
    public SeriesExercise(int iID, string strName, string strDescription, int iExerciseCount, List<string> oPreviewURLs, List<string> oThumbailURLs, bool bPreviewURLsRealativ)
      : this(iID, strName, strDescription, iExerciseCount)
    {
      m_oPreviewURLs = oPreviewURLs;
      m_oThumbailURLs = oThumbailURLs;
      m_bPreviewURLsRealativ = bPreviewURLsRealativ;
    }

    public SeriesExercise(int iID, string strName, string strDescription, string strAdditionalText, int iExerciseCount, List<string> oPreviewURLs, List<string> oThumbailURLs, bool bPreviewURLsRealativ)
      : this(iID, strName, strDescription, iExerciseCount, oPreviewURLs, oThumbailURLs, bPreviewURLsRealativ)
    {
      m_strAdditionalText = strAdditionalText;
    }

    public SeriesExercise(int iID, string strName, string strDescription, int iExerciseCount, SeriesHomeArea oHomeArea)
      : this(iID, strName, strDescription, iExerciseCount)
    {
      m_oHomeArea = oHomeArea;
    }

    /// <summary>
    /// Despite the parameter names, these lists land in the same fields as in the overload without
    /// a home area.
    /// </summary>
    public SeriesExercise(int iID, string strName, string strDescription, int iExerciseCount, SeriesHomeArea oHomeArea, List<string> oRelativePreviewURLs, List<string> oRelativeThumbailURLs, bool bPreviewURLsRealativ)
      : this(iID, strName, strDescription, iExerciseCount, oRelativePreviewURLs, oRelativeThumbailURLs, bPreviewURLsRealativ)
    {
      m_oHomeArea = oHomeArea;
    }

    /// <summary>
    /// The most complete overload: it chains through the home-area overload and then adds the
    /// additional text.
    /// </summary>
    public SeriesExercise(int iID, string strName, string strDescription, string strAdditionalText, int iExerciseCount, SeriesHomeArea oHomeArea, List<string> oRelativePreviewURLs, List<string> oRelativeThumbailURLs, bool bPreviewURLsRealativ)
      : this(iID, strName, strDescription, iExerciseCount, oHomeArea, oRelativePreviewURLs, oRelativeThumbailURLs, bPreviewURLsRealativ)
    {
      m_strAdditionalText = strAdditionalText;
    }

    /// <summary>
    /// Once one member uses XmlElement Order, XmlSerializer requires it on every serialized member
    /// of the class, so new properties need their own unique Order value.
    /// </summary>
    [XmlElement(Order = 1)]
    public string Name
    {
      get
      {
        return m_strName;
      }
      set
      {
        m_strName = value;

        // This setter notifies on every assignment, including one that sets the same value again.
        OnPropertyChanged("Name");
      }
    }

    [XmlElement(Order = 2)]
    public string Description
    {
      get
      {
        return m_strDescription;
      }
      set
      {
        m_strDescription = value;

        OnPropertyChanged("Description");
      }
    }

    [XmlElement(Order = 3)]
    public int ExerciseCount
    {
      get
      {
        return m_iExerciseCount;
      }
      set
      {
        m_iExerciseCount = value;

        OnPropertyChanged("ExerciseCount");
      }
    }

    [XmlElement(Order = 4)]
    public bool PreviewURLsRelativ
    {
      get
      {
        return m_bPreviewURLsRealativ;
      }
      set
      {
        // Here the setter notifies only when the value actually changes.
        if (m_bPreviewURLsRealativ != value)
        {
          m_bPreviewURLsRealativ = value;
          OnPropertyChanged("PreviewURLsRelativ");
        }
      }
    }

    [XmlElement(Order = 5)]
    public List<string> ThumbnailURLs
    {
      get
      {
        return m_oThumbailURLs;
      }
      set
      {
        m_oThumbailURLs = value;

        // Only replacing the whole list raises a notification. Editing its contents directly does
        // not, while AddExercisePreview does.
        OnPropertyChanged("ThumbnailURLs");
      }
    }

    [XmlElement(Order = 6)]
    public List<string> PreviewURLs
    {
      get
      {
        return m_oPreviewURLs;
      }
      set
      {
        m_oPreviewURLs = value;

        OnPropertyChanged("PreviewURLs");
      }
    }

    [XmlElement(Order = 7)]
    public SeriesHomeArea HomeArea
    {
      get
      {
        return m_oHomeArea;
      }
      set
      {
        m_oHomeArea = value;

        OnPropertyChanged("HomeArea");
      }
    }

    [XmlElement(Order = 8)]
    public bool MustEvaluatedByStudent
    {
      get
      {
        return m_bMustEvaluatedByStudent;
      }
      set
      {
        if (m_bMustEvaluatedByStudent != value)
        {
          m_bMustEvaluatedByStudent = value;
          OnPropertyChanged("MustEvaluatedByStudent");
        }
      }
    }

    [XmlElement(Order = 9)]
    public string AdditionalText
    {
      get
      {
        return m_strAdditionalText;
      }
      set
      {
        if (m_strAdditionalText != value)
        {
          m_strAdditionalText = value;
          OnPropertyChanged("AdditionalText");
        }
      }
    }

    /// <summary>
    /// Not serialized, and worked out on each read. With no home area the result is true; otherwise
    /// it follows the home area's IsMedalRelevant flag. Subclasses may override it.
    /// </summary>
    [XmlIgnore]
    public virtual bool IsMedalExercise
    {
      get
      {
        return this.HomeArea == null || this.HomeArea.IsMedalRelevant;
      }
    }

    /// <summary>
    /// This and the following title properties, through SeriesLevel3Title, use change-checked
    /// setters and carry consecutive XML orders 10 through 16.
    /// </summary>
    [XmlElement(Order = 10)]
    public string CategoryLevel1Title
    {
      get
      {
        return m_strCategoryLevel1Title;
      }
      set
      {
        if (m_strCategoryLevel1Title != value)
        {
          m_strCategoryLevel1Title = value;
          OnPropertyChanged("CategoryLevel1Title");
        }
      }
    }

    [XmlElement(Order = 11)]
    public string CategoryLevel2Title
    {
      get
      {
        return m_strCategoryLevel2Title;
      }
      set
      {
        if (m_strCategoryLevel2Title != value)
        {
          m_strCategoryLevel2Title = value;
          OnPropertyChanged("CategoryLevel2Title");
        }
      }
    }

    [XmlElement(Order = 12)]
    public string CategoryLevel3Title
    {
      get
      {
        return m_strCategoryLevel3Title;
      }
      set
      {
        if (m_strCategoryLevel3Title != value)
        {
          m_strCategoryLevel3Title = value;
          OnPropertyChanged("CategoryLevel3Title");
        }
      }
    }

    [XmlElement(Order = 13)]
    public string CategoryLevel4Title
    {
      get
      {
        return m_strCategoryLevel4Title;
      }
      set
      {
        if (m_strCategoryLevel4Title != value)
        {
          m_strCategoryLevel4Title = value;
          OnPropertyChanged("CategoryLevel4Title");
        }
      }
    }

    [XmlElement(Order = 14)]
    public string SeriesLevel1Title
    {
      get
      {
        return m_strSeriesLevel1Title;
      }
      set
      {
        if (m_strSeriesLevel1Title != value)
        {
          m_strSeriesLevel1Title = value;
          OnPropertyChanged("SeriesLevel1Title");
        }
      }
    }

    [XmlElement(Order = 15)]
    public string SeriesLevel2Title
    {
      get
      {
        return m_strSeriesLevel2Title;
      }
      set
      {
        if (m_strSeriesLevel2Title != value)
        {
          m_strSeriesLevel2Title = value;
          OnPropertyChanged("SeriesLevel2Title");
        }
      }
    }

    [XmlElement(Order = 16)]
    public string SeriesLevel3Title
    {
      get
      {
        return m_strSeriesLevel3Title;
      }
      set
      {
        if (m_strSeriesLevel3Title != value)
        {
          m_strSeriesLevel3Title = value;
          OnPropertyChanged("SeriesLevel3Title");
        }
      }
    }

    /// <summary>
    /// Adds one preview and one thumbnail URL, creating either list on first use.
    /// </summary>
    public void AddExercisePreview(string strRelPreviewURL, string strRelThumbailURL)
    {
      // Both URLs are checked before any list is created or changed, so a null argument leaves the
      // object untouched.
      if (strRelPreviewURL == null || strRelThumbailURL == null) throw new ArgumentNullException("Es müssen immer ein großes und ein kleines Vorschaubild angegeben werden!!!");

      if (m_oPreviewURLs == null)
      {
        m_oPreviewURLs = new List<string>();
      }
      if (m_oThumbailURLs == null)
      {
        m_oThumbailURLs = new List<string>();
      }

      // Each list skips duplicates on its own. For example, if the preview URL is already present
      // but the thumbnail URL is new, only the thumbnail list grows. The two lists can therefore
      // differ in length, and they are not paired by index.
      if (!m_oPreviewURLs.Contains(strRelPreviewURL))
      {
        m_oPreviewURLs.Add(strRelPreviewURL);
        OnPropertyChanged("PreviewURLs");
      }

      if (!m_oThumbailURLs.Contains(strRelThumbailURL))
      {
        m_oThumbailURLs.Add(strRelThumbailURL);
        OnPropertyChanged("ThumbnailURLs");
      }
    }
  }
}
