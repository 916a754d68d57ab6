/*
 * A series exercise backed by one exercise file at a relative URL, plus a checksum of that file.
 * In memory the checksum is a string with one character per byte. In XML it is written and read as
 * lowercase hex through ExerciseFileChecksumForSerialize, while the raw property is ignored.
 * Constructors that take preview lists always mark those URLs as relative.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.Globalization;

namespace TransferFormat.LicenceExport
{
  [Serializable]
  public class StaticExercise : SeriesExercise
  {
    private string m_strRelativeExerciseURL;
    private string m_strExerciseFileChecksum;

    public StaticExercise()
    {
    }

    public StaticExercise(int iID, string strName, string strDescription, string strRelativeExerciseURL, int iExerciseCount)
      : base(iID, strName, strDescription, iExerciseCount)
    {
      m_strRelativeExerciseURL = strRelativeExerciseURL;
    }

    public StaticExercise(int iID, string strName, string strDescription, string strRelativeExerciseURL, int iExerciseCount, List<string> oRelativePreviewURLs, List<string> oRelativeThumbailURLs)
      : base(iID, strName, strDescription, iExerciseCount, oRelativePreviewURLs, oRelativeThumbailURLs, true)
    {
      m_strRelativeExerciseURL = strRelativeExerciseURL;
    }

    public StaticExercise(int iID, string strName, string strDescription, string strRelativeExerciseURL, int iExerciseCount, SeriesHomeArea oHomeArea)
      : base(iID, strName, strDescription, iExerciseCount, oHomeArea)
    {
      m_strRelativeExerciseURL = strRelativeExerciseURL;
    }

    public StaticExercise(int iID, string strName, string strDescription, string strRelativeExerciseURL, int iExerciseCount, SeriesHomeArea oHomeArea, List<string> oRelativePreviewURLs, List<string> oRelativeThumbailURLs)
      : base(iID, strName, strDescription, iExerciseCount, oHomeArea, oRelativePreviewURLs, oRelativeThumbailURLs, true)
    {
      m_strRelativeExerciseURL = strRelativeExerciseURL;
    }
    
    [XmlElement(Order=1)]
    public string RelativeExerciseURL
    {
      get
      {
        return m_strRelativeExerciseURL;
      }
      set
      {
        m_strRelativeExerciseURL = value;

        OnPropertyChanged("RelativeExerciseURL");
      }
    }

    /// <summary>
    /// Not written to XML; only its hex form below is serialized.
    /// </summary>
    [XmlIgnore]
    public string ExerciseFileChecksum
    {
      get
      {
        return m_strExerciseFileChecksum;
      }
      set
      {
        m_strExerciseFileChecksum = value;

        OnPropertyChanged("ExerciseFileChecksum");
      }
    }

    [XmlElement(Order = 2)]
    public string ExerciseFileChecksumForSerialize
    {
      get
      {
        // Each character becomes one byte and then two hex digits, so "AB" serializes as "4142". A
        // character above 255 makes Convert.ToByte throw.
        if (!string.IsNullOrEmpty(m_strExerciseFileChecksum))
        {
          StringBuilder oChecksum = new StringBuilder();
          string strToken;
          byte oCharValue;

          foreach(char oChar in m_strExerciseFileChecksum)
          {
            oCharValue = Convert.ToByte(oChar);
            strToken = string.Format(CultureInfo.InvariantCulture, "{0:x2}", oCharValue);

            oChecksum.Append(strToken);
          }

          return oChecksum.ToString();
        }
        // A null or empty checksum is written as it is, with no hex conversion.
        return m_strExerciseFileChecksum;
      }
      set
      {
        if (!string.IsNullOrEmpty(value))
        {
          StringBuilder oChecksum = new StringBuilder();
          string strToken;

          // Line breaks and spaces are removed before decoding, so "41 42" is decoded as "4142".
          value = value.Replace("\r\n", "");
          value = value.Replace(" ", "");

          // Reads characters in pairs starting from index 1. "4142" gives "41" and "42", which
          // become "AB". With an odd length the last digit is dropped, and a non-hex pair makes
          // Convert.ToByte throw.
          for (int iPos = 1; iPos < value.Length; iPos += 2)
          {
            strToken = string.Format(CultureInfo.InvariantCulture, "{0}{1}", value[iPos - 1], value[iPos]);
            oChecksum.Append(Convert.ToChar(Convert.ToByte(strToken, 16)));
          }
          m_strExerciseFileChecksum = oChecksum.ToString();
        }
        else
        {
          m_strExerciseFileChecksum = value;
        }
        // Notifies under the raw property's name, since both properties share one field.
        OnPropertyChanged("ExerciseFileChecksum");
      }
    }
  }
}
