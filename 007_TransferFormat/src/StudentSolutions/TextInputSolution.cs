/*
 * A student's typed answer for one input element, whose ID is handed to the base class. Answer is
 * serialized, and its setter raises no notification.
 */
using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
  [Serializable]
  public class TextInputSolution : InputElementSolution
  {
    private string m_strAnswer;
    
    public TextInputSolution()
    {
    }

    public TextInputSolution(string strInputElementID, string strAnswer) : base(strInputElementID)
    {
      m_strAnswer = strAnswer;
    }

    [XmlElement(Order=1)]
    public string Answer
    {
      get
      {
        return m_strAnswer;
      }
      set
      {
        m_strAnswer = value;
      }
    }
  }
}
