/*
 * Abstract base for text pieces, with Word and Seperator registered for XmlSerializer. The text
 * itself is ignored in XML and stored instead as UTF-8 bytes through EncodedText, which
 * XmlSerializer writes as base64. A null text therefore comes back as an empty string after a
 * round trip. Subclasses implement Copy and Merge and chain to the protected DoCopy and DoMerge.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;

namespace TransferFormat
{
  [Serializable]
  [XmlInclude(typeof(Word))]
  [XmlInclude(typeof(Seperator))]
  public abstract class TextItem : INotifyPropertyChanged
  {
    private static readonly UTF8Encoding m_sUTF8Encoding = new UTF8Encoding();
    
    private string m_strText;
    
    public abstract TextItem Copy();
    
    protected virtual void DoCopy(TextItem oCopy)
    {
      oCopy.m_strText = m_strText;
    }


    public abstract void Merge(TextItem oMergeobject);

    /// <summary>
    /// The base version does nothing; subclasses override it to change their print appearance.
    /// </summary>
    public virtual void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
    {
      //nichts tun
      return;
    }

    /// <summary>
    /// The setter raises no change notification, including when it is called from DoMerge.
    /// </summary>
    [XmlIgnore]
    public string Text
    {
      get
      {
        return m_strText;
      }
      set
      {
        m_strText = value;
      }
    }

    [XmlElement(Order = 1)]
    public byte[] EncodedText
    {
      get
      {
        // Null and empty text both produce an empty array. "Ä" produces the two bytes C3 84.
        if (!string.IsNullOrEmpty(m_strText))
        {
          return m_sUTF8Encoding.GetBytes(m_strText);
        }
        return new byte[0];
      }
      set
      {
        // A null or empty array sets the text to String.Empty, never to null.
        if (value != null && value.Length > 0)
        {
          m_strText = m_sUTF8Encoding.GetString(value);
        }
        else
        {
          m_strText = String.Empty;
        }
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string strObjectName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
      }
    }

    /// <summary>
    /// Throws on null, and takes the other item's text only when it differs by ordinal comparison.
    /// </summary>
    protected virtual void DoMerge(TextItem oMergeobject)
    {
      if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");
      
      if (!string.Equals(oMergeobject.m_strText, this.m_strText))
      {
        this.Text = oMergeobject.m_strText;
      }
    }
  }
}
