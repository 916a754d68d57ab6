using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

using TransferFormat.Tools;
using Talsara.Services.Tools;

namespace TransferFormat.Crossword
{
  /// <summary>
  /// Ein einzelnes Wort
  /// </summary>
  [Serializable]
  public class CrosswordWord : Word
  {
    /// <summary>
    /// Die Celleninformationen.
    /// </summary>
    private List<CellInformation> m_oCellInformations = new List<CellInformation> ();

    /// <summary>
    /// Die Frage als FlowDocument.
    /// </summary>
    [NonSerialized]
    private FlowDocument m_oQuestion = new FlowDocument { FontSize = 1f, TextAlignment = TextAlignment.Left };

    /// <summary>
    /// Die Celleninformationen.
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 1)]
    public List<CellInformation> CellInformations
    {
      get
      {
        return m_oCellInformations;
      }
      set
      {
        m_oCellInformations = value;
      }
    }

    /// <summary>
    /// Die Frage als FlowDocument.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public FlowDocument Question
    {
      get
      {
        return m_oQuestion;
      }
      set
      {
        m_oQuestion = value;
      }
    }

    /// <summary>
    /// Die Frage als String.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public string QuestionText
    {
      get
      {
        if (m_oQuestion != null)
        {
          TextRange oRange = new TextRange (m_oQuestion.ContentStart, m_oQuestion.ContentEnd);
          return (oRange.Text.Trim ());
        }
        else
        {
          return (string.Empty);
        }
      }
    }

    /// <summary>
    /// Die Frage wird as Xaml-String serialisiert, die Antwort als Base64-String.
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 2)]
    public string QuestionForSerialization
    {
      get
      {
        // Wenn der Artikel in mehreren Übungen verwendet wird, kann es passieren, 
        // dass er mehrmals ausgecheckt wird. Dann werden Funktionen dieses Artikels
        // mehrmals gleichzeitig aufgerufen.
        // Da Programmtechnisch eh nicht feststellbar ist, von welcher Übung aus nun
        // tatsächlich die Speicherung angestossen wird, wird einfach in diesem 
        // Property rein gar nichts gemacht.
        return (null);
      }
      set
      {
        if (m_oQuestion == null)
        {
          m_oQuestion = new FlowDocument (new Paragraph (new Run (string.Empty)));
        }

        m_oQuestion.TextAlignment = TextAlignment.Left;

        TextRange oRange = new TextRange (m_oQuestion.ContentStart, m_oQuestion.ContentEnd);

        using (Stream oStream = new MemoryStream (System.Text.Encoding.UTF8.GetBytes (value)))
        {
          if (oStream.Length > 0)
          {
            oRange.Load (oStream, System.Windows.DataFormats.Xaml);
          }
        }
      }
    }

    /// <summary>
    /// Die Frage als Byte-Array zur Serialisierung.
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 4)]
    public byte[] QuestionForSerializationBytearray
    {
      get
      {
        byte[] returnValue = FlowDocumentServices.FlowDocument2ByteArray(m_oQuestion);
        return (returnValue);
      }
      set
      {
        m_oQuestion = FlowDocumentServices.ByteArray2FlowDocument(value);
      }
    }

    /// <summary>
    /// Ausrichtung
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 3)]
    public WordDirection WordDirection
    {
      get
      {
        return m_eWordDirection;
      }
      set
      {
        this.m_eWordDirection = value;
      }
    }

    /// <summary>
    /// Ausrichtung des Wortes
    /// </summary>
    private WordDirection m_eWordDirection;

    /// <summary>
    /// Soll das Wort bei der Bewertung ignoriert werden?
    /// </summary>
    private bool m_bIgnore;

    /// <summary>
    /// Soll das Wort bei der Bewertung ignoriert werden?
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public bool Ignore
    {
      get
      {
        return m_bIgnore;
      }
      set
      {
        if (m_bIgnore != value)
        {
          m_bIgnore = value;
          OnPropertyChanged ("Ignore");
        }
      }
    }

    /// <summary>
    /// Diese Funktion benachrichtigt alle die, die sich für die Eigenschaft Question
    /// interessieren - ohne die Question neu zuzuweisen.
    /// </summary>
    public void NotifyQuestionDocumentChanged()
    {
      OnPropertyChanged ("Question");
    }

    /// <summary>
    /// Erstellt eine tiefe Kopie des Wortes
    /// </summary>
    /// <returns>Die Kopie</returns>
    public override TextItem Copy()
    {
      CrosswordWord oResult = new CrosswordWord ();
      DoCopy (oResult);
      return (oResult);
    }

    /// <summary>
    /// Kopieranforderung in den übergebenen TextItem.
    /// </summary>
    /// <param name="oCopy">Das anzuforndernde Element</param>
    protected void DoCopy (CrosswordWord oCopy)
    {
      base.DoCopy (oCopy);
      oCopy.m_oQuestion = FlowDocumentServices.CopyDocument(m_oQuestion);
      oCopy.m_eWordDirection = this.m_eWordDirection;
      foreach (CellInformation oOneInformation in m_oCellInformations)
      {
        oCopy.m_oCellInformations.Add (oOneInformation.Copy ());
      }
    }

    /// <summary>
    /// Bereitet das Kreuzworträtsel für den Ausdruck vor.
    /// </summary>
    /// <param name="bHideSolution">Gibt an, ob Lösungen ausgeblendet werden sollen.</param>
    /// <param name="bFontcolorBlack">Schrift wird auf schwarz umgestellt.</param>
    /// <param name="ePreviewMode">Die Farben von überdruckten Flächen müssen angepasst werden. - siehe PreviewMode.</param>
    public override void ModifyForPrint (bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
    {
      base.ModifyForPrint (bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
      if (bFontcolorBlack)
      {
        TextRange oRange = new TextRange(m_oQuestion.ContentStart, m_oQuestion.ContentEnd);
        oRange.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Black);

        m_oQuestion.Foreground = Brushes.Black;
      }

      // Dies muss unabhängig von der Einstellung bHideSolution geschehen.
      foreach (CellInformation oInformation in m_oCellInformations)
      {
        oInformation.ModifyForPrint (bHideSolution, bHideBackground, bFontcolorBlack);
      }
    }

    /// <summary>
    /// Diese virtuelle Funktion wird bei einer Übergebenen Objekterzeugung verwendet.
    /// Hier werden in Ableitungen die diesbezüglichen Werte 1-zu-1 geschrieben.
    /// </summary>
    /// <param name="oMergeobject">Das Objekt, von welchem alle Werte zu Tochter kopiert werden.</param>
    public override void Merge (TextItem oMergeobject)
    {
      DoMerge (oMergeobject as CrosswordWord);
    }

    /// <summary>
    /// Merge überschreibt dieses Objekt mit den Werten des übergebenen Objekts.
    /// Wird verwendet, um z.B. ein Objekt wieder in den Original-Zustand zu versetzen, 
    /// wenn es im Editor geändert aber mit "Beenden ohne Speichern" geschlossen wird.
    /// </summary>
    /// <param name="oMergeobject">Das übergebene Objekt.</param>
    protected void DoMerge (CrosswordWord oMergeobject)
    {
      if (oMergeobject == null)
      {
        throw new ArgumentNullException ("oMergeobject");
      }

      base.DoMerge (oMergeobject);

      Question = FlowDocumentServices.CopyDocument (oMergeobject.m_oQuestion);
      if (oMergeobject.m_eWordDirection != m_eWordDirection)
      {
        WordDirection = oMergeobject.m_eWordDirection;
      }
      m_oCellInformations.Clear ();
      foreach (CellInformation oOneInformation in oMergeobject.m_oCellInformations)
      {
        m_oCellInformations.Add (oOneInformation.Copy ());
      }
    }
  }
}
