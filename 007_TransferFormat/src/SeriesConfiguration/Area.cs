/*
 * A serializable configuration area with a number, a title and two image references, ordered for
 * XML. Every setter raises PropertyChanged on each assignment, with no check for an unchanged
 * value.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.SeriesConfiguration
{
  [Serializable]
  public class Area : INotifyPropertyChanged
  {
    private int m_iNumber;
    private string m_strTitle;
    private string m_strBackgroundImage;
    private string m_strMenuImage;

    public Area()
    {
    }

    [XmlElement(Order = 1)]
    public int Number
    {
      get
      {
        return m_iNumber;
      }
      set
      {
        m_iNumber = value;
        OnPropertyChanged("Number");
      }
    }

    [XmlElement(Order = 2)]
    public string Title
    {
      get
      {
        return m_strTitle;
      }
      set
      {
        m_strTitle = value;
        OnPropertyChanged("Title");
      }
    }

    [XmlElement(Order = 3)]
    public string BackgroundImage
    {
      get
      {
        return m_strBackgroundImage;
      }
      set
      {
        m_strBackgroundImage = value;
        OnPropertyChanged("BackgroundImage");
      }
    }

    [XmlElement(Order = 4)]
    public string MenuImage
    {
      get
      {
        return m_strMenuImage;
      }
      set
      {
        m_strMenuImage = value;
        OnPropertyChanged("MenuImage");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises the event only when at least one handler is attached.
    /// </summary>
    protected void OnPropertyChanged(string strObjectName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
      }
    }
  }
}
