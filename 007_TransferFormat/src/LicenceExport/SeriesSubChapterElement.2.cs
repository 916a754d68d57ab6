/*
 * A sub-chapter of a series that holds two separate lists, one of SeriesExercise entries and one
 * of DynamicSeriesExercise entries, plus a lesson number. The two count properties are read-only,
 * so XmlSerializer skips them. ExercisesCount is recomputed on every read, while
 * MedalExercisesCount is computed once and then cached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
  [Serializable]
  public class SeriesSubChapterElement : SeriesChapterElement
  {
    private List<SeriesExercise> m_oSeriesExercises;
    private List<DynamicSeriesExercise> m_oDynamicSeriesExercises;
    private int m_iLessonnumber;
    private int? m_iMedalExercisesCount;

    public SeriesSubChapterElement()
    {
    }

    /// <summary>
    /// Passes null as the base constructor's third argument.
    /// </summary>
    public SeriesSubChapterElement(int iID, string strTitle, int iOrderNumber)
      : base(iID, strTitle, null, iOrderNumber)
    {
    }

    /// <summary>
    /// The list is kept by reference, not copied.
    /// </summary>
    public SeriesSubChapterElement(int iID, string strTitle, int iOrderNumber, List<SeriesExercise> oSeriesExercises)
      : this(iID, strTitle, iOrderNumber)
    {
      m_oSeriesExercises = oSeriesExercises;
    }

    [XmlElement(Order = 1)]
    public List<SeriesExercise> SeriesExercises
    {
      get
      {
        return m_oSeriesExercises;
      }
      set
      {
        m_oSeriesExercises = value;
        OnPropertyChanged("SeriesExercises");
      }
    }

    [XmlElement(Order = 2)]
    public int Lessonnumber
    {
      get
      {
        return m_iLessonnumber;
      }
      set
      {
        if (m_iLessonnumber != value)
        {
          m_iLessonnumber = value;
          OnPropertyChanged("Lessonnumber");
        }
      }
    }

    [XmlElement(Order = 3)]
    public List<DynamicSeriesExercise> DynamicSeriesExercise
    {
      get
      {
        return m_oDynamicSeriesExercises;
      }
      set
      {
        m_oDynamicSeriesExercises = value;
        OnPropertyChanged("DynamicSeriesExercise");
      }
    }

    /// <summary>
    /// A null list counts as zero. For example, 3 static and 2 dynamic exercises give 5.
    /// </summary>
    public int ExercisesCount
    {
      get
      {
        int iCount = 0;

        if (this.SeriesExercises != null)
        {
          iCount += this.SeriesExercises.Count;
        }

        if (this.DynamicSeriesExercise != null)
        {
          iCount += this.DynamicSeriesExercise.Count;
        }

        return iCount;
      }
    }

    /// <summary>
    /// The result is cached on first read. The list setters and AddSeriesExercise do not reset the
    /// cache, so later changes to the lists are not reflected. For example, 4 exercises with 3
    /// medal-relevant give 3, and that value stays even if a fifth is added afterwards.
    /// </summary>
    public int MedalExercisesCount
    {
      get
      {
        if (!m_iMedalExercisesCount.HasValue)
        {
          int iMedalCount = 0;

          if (this.SeriesExercises != null)
          {
            foreach (SeriesExercise oExercise in this.SeriesExercises)
            {
              if (oExercise.IsMedalExercise)
              {
                iMedalCount++;
              }
            }
          }

          if (this.DynamicSeriesExercise != null)
          {
            foreach (DynamicSeriesExercise oExercise in this.DynamicSeriesExercise)
            {
              if (oExercise.IsMedalExercise)
              {
                iMedalCount++;
              }
            }
          }

          m_iMedalExercisesCount = iMedalCount;
        }

        return m_iMedalExercisesCount.Value;
      }
    }

    /// <summary>
    /// Creates the list on first use and ignores an exercise that Contains already finds. Only an
    /// actual addition raises the notification.
    /// </summary>
    public void AddSeriesExercise(SeriesExercise oSeriesExercise)
    {
      if (m_oSeriesExercises == null)
      {
        m_oSeriesExercises = new List<SeriesExercise>();
      }

      if (!m_oSeriesExercises.Contains(oSeriesExercise))
      {
        m_oSeriesExercises.Add(oSeriesExercise);
        OnPropertyChanged("SeriesExercises");
      }
    }
  }
}
