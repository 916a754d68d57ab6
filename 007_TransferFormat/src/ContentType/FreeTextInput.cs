using System;
using System.Windows;
using System.Windows.Media;
using System.IO.Packaging;
using System.Windows.Documents;
using System.Windows.Controls;
using TransferFormat.Tools;
using System.Reflection;
using log4net;
using Talsara.Services.Tools;
using log4net.Repository.Hierarchy;
using System.Windows.Markup;


namespace TransferFormat.ContentType
{
  /// <summary>
  /// Klasse, die Freitextfragen beschreibt.
  /// </summary>
  public class FreeTextInput : InputElement
  {
    /// <summary>
    /// Der Logger, in den diese Fehler geschrieben werden.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

    #region Instanzvariablen
    /// <summary>
    /// Der Inhalt der Lösung (besser der Erklärung) als FlowDocument
    /// </summary>
    [NonSerialized]
    private FlowDocument m_oSampleSolution = new FlowDocument (new Paragraph (new Run (string.Empty)))
    {
      FontSize = 1f
    };

    /// <summary>
    /// Vertikale Ausrichtung
    /// </summary>
    private VerticalAlignment m_oVerticalAlignment = VerticalAlignment.Top;

    /// <summary>
    /// Horizontale Ausrichtung
    /// </summary>
    private HorizontalAlignment m_oHorizontalAlignment = HorizontalAlignment.Left;

    #endregion

    #region FreeTextInput (Konstruktor)
    /// <summary>
    /// FreeTextInput - Konstruktor
    /// </summary>
    public FreeTextInput () : base ()
    {
      BackgroundBrush = new SolidColorBrush (Color.FromArgb (0xFF, 0xFF, 0xFF, 0xFF));
    }
    #endregion

    #region SampleSolutionDocument
    /// <summary>
    /// Der Inhalt der Lösung (besser der Erklärung)
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute ()]
    public FlowDocument SampleSolutionDocument
    {
      get { return m_oSampleSolution; }
      set 
      { 
        m_oSampleSolution = value;
        OnPropertyChanged("SampleSolutionDocument");
      }
    }

    /// <summary>
    /// Der Inhalt der Lösung (besser der Erklärung)
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 1)]
    public byte[] SampleSolutionDocumentForSerialization
    {
      get
      {
        byte[] returnValue = FlowDocumentServices.FlowDocument2ByteArray(m_oSampleSolution);
        return (returnValue);
      }
      set
      {
        SampleSolutionDocument = FlowDocumentServices.ByteArray2FlowDocument(value);
      }
    }
    #endregion

    #region VerticalAlignment, HorizontalAlignment
    /// <summary>
    /// Vertikale Ausrichtung.
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 2)]
    public VerticalAlignment VerticalAlignment
    {
      get { return m_oVerticalAlignment; }
      set { m_oVerticalAlignment = value; OnPropertyChanged ("VerticalAlignment"); }
    }

    /// <summary>
    /// Horizontale Ausrichtung.
    /// </summary>
    [System.Xml.Serialization.XmlElement(Order = 3)]
    public HorizontalAlignment HorizontalAlignment
    {
      get { return m_oHorizontalAlignment; }
      set { m_oHorizontalAlignment = value; OnPropertyChanged ("HorizontalAlignment"); }
    } 
    #endregion

    #region CompressResources
    /// <summary>
    /// Berechnet eine sinnvolle Grösse der einzelnen Resourcen laut den übergebenen Parametern
    /// und komprimiert die Resourcen auf diese Grösse. Dabei wird die Grösse der Verpackten 
    /// Resourcen verändert.
    /// </summary>
    /// <param name="oExerciseChain">Die Exercise-Kette - um zu wissen, welche Originalgrösse die Resource hat.</param>
    /// <param name="iMaxWidth">Die maximale Breite, z.B. im verfügbaren Dokumentenbereich</param>
    /// <param name="iMaxHeight">Die maximale Höhe, z.B. im verfügbaren Dokumentenbereich</param>
    /// <param name="oSizeKind">Die Einstellung welche Variante der Berechnung verwendet wird.</param>
    /// <param name="oStretch">Die Einstellung ob bei der Verkleinerung / Vergrösserung das Seitenverhältnis beachtet wird.</param>
    public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
    {
      // es hat hier nichts zu geben!
    }
    #endregion  
    
    /// <summary>
    /// Kopieranforderung in den übergebenen ExerciseElement.
    /// </summary>
    /// <param name="oCopy">Das anzuforndernde Element</param>
    protected void DoCopy (FreeTextInput oCopy)
    {
      base.DoCopy (oCopy);
      oCopy.SampleSolutionDocumentForSerialization = this.SampleSolutionDocumentForSerialization;
      oCopy.m_oVerticalAlignment = m_oVerticalAlignment;
      oCopy.m_oHorizontalAlignment = m_oHorizontalAlignment;
    }

    #region Copy
    /// <summary>
    /// Kopiert den Freitext
    /// </summary>
    /// <returns>Die Kopie des ExerciseElement's als tiefe Kopie.</returns>
    public override ExerciseElement Copy ()
    {
      FreeTextInput oCopy = new FreeTextInput ();

      DoCopy (oCopy);

      return (oCopy);
    }
    #endregion

    /// <summary>
    /// Bereitet das Element für den Ausdruck vor.
    /// </summary>
    /// <param name="bHideSolution">Gibt an, ob Lösungen ausgeblendet werden sollen.</param>
    /// <param name="bFontcolorBlack">Schrift wird auf schwarz umgestellt.</param>
    /// <param name="ePreviewMode">Die Farben von überdruckten Flächen müssen angepasst werden. - siehe PreviewMode.</param>
    public override void ModifyForPrint (bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
    {
      base.ModifyForPrint (bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
      if (bHideSolution == true)
      {
        TextRange oRange = new TextRange (m_oSampleSolution.ContentStart, m_oSampleSolution.ContentEnd);
        oRange.Text = string.Empty;

        OnPropertyChanged("SampleSolutionDocument");
      }

      // Die Schrift muss eingefärbt werden
      if (bFontcolorBlack == true)
      {
        TextRange oRange = new TextRange (m_oSampleSolution.ContentStart, m_oSampleSolution.ContentEnd);
        oRange.ApplyPropertyValue (TextElement.ForegroundProperty, Brushes.Black);

        OnPropertyChanged("SampleSolutionDocument");
      }
    }

    /// <summary>
    /// Diese virtuelle Funktion wird bei einer Übergebenen Objekterzeugung verwendet.
    /// Hier werden in Ableitungen die diesbezüglichen Werte 1-zu-1 geschrieben.
    /// </summary>
    /// <param name="oMergeobject">Das Objekt, von welchem alle Werte zu Tochter kopiert werden.</param>
    public override void Merge (ExerciseElement oMergeobject)
    {
      DoMerge (oMergeobject as FreeTextInput);
    }

    /// <summary>
    /// Merge überschreibt dieses Objekt mit den Werten des übergebenen Objekts.
    /// Wird verwendet, um z.B. ein Objekt wieder in den Original-Zustand zu versetzen, 
    /// wenn es im Editor geändert aber mit "Beenden ohne Speichern" geschlossen wird.
    /// </summary>
    /// <param name="oMergeobject">Das übergebene Objekt.</param>
    protected void DoMerge (FreeTextInput oMergeobject)
    {
      if (oMergeobject == null)
      {
        throw new ArgumentNullException ("oMergeobject");
      }

      base.DoMerge (oMergeobject);

      SampleSolutionDocument = FlowDocumentServices.CopyDocument (oMergeobject.m_oSampleSolution);

      if (oMergeobject.m_oVerticalAlignment != m_oVerticalAlignment)
      {
        VerticalAlignment = oMergeobject.m_oVerticalAlignment;
      }
      if (oMergeobject.m_oHorizontalAlignment != m_oHorizontalAlignment)
      {
        HorizontalAlignment = oMergeobject.m_oHorizontalAlignment;
      }
    }

    #region Dispose
    /// <summary>
    /// Dispose beim Löschen der Instanz.
    /// </summary>
    /// <param name="disposing">Gibt an, ob der Objektzustand disposed wird.</param>
    protected override void Dispose (bool disposing)
    {
      base.Dispose (disposing);
     
    }
    #endregion

    /// <summary>
    /// Diese virtuelle Funktion wird endgültig aufgerufen und soll in Ableitungen von ExerciseElement die definierte SKin anwenden.
    /// </summary>
    /// <param name="oFontFamily">fontFamily</param>
    /// <param name="strFontName">FontName in String</param>
    /// <param name="oChanges">Was soll geändert werden:  Alle Änderungen, Das was &lt; .Nichts soll normal aussehen und das was normal ist soll dementsprechend geändert werden &gt; anderst ( Besonder Fälle sind: nur Komfortfächer, oder nur Nicht-Komfortfächer bearbeiten)</param>
    ///       Diese Eigenschaft kommt von der clientseitigen Anwendungsform und wird an den Skinner geschickt, damit dieser weiss,
    ///       was alles im Anbetracht des Skins geändert werden soll.
    /// <param name="oPage">PageType, auf welcher Seite, sprich in welchem Fall soll eine Änderung vollzogen weden , Fragenseite oder Lösungsseite</param>
    public override void ApplyFont(FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
    {
      base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
      // 
      // Texte anpassen
      //
      FormatServices.UpdateFont(SampleSolutionDocument, oFontFamily, strFontName, oChanges, oPage);
    }

    /// <summary>
    /// Diese virtuelle Funktion wird endgültig aufgerufen und soll in Ableitungen von ExerciseElement die definierte SKin anwenden.
    /// </summary>
    /// <param name="dFontSize">FontSize in Double</param>
    /// <param name="oChanges">Was soll geändert werden:  Alle Änderungen, Das was &lt; .Nichts soll normal aussehen und das was normal ist soll dementsprechend geändert werden &gt; anderst ( Besonder Fälle sind: nur Komfortfächer, oder nur Nicht-Komfortfächer bearbeiten)</param>
    ///       Diese Eigenschaft kommt von der clientseitigen Anwendungsform und wird an den Skinner geschickt, damit dieser weiss,
    ///       was alles im Anbetracht des Skins geändert werden soll.
    /// <param name="oPage">PageType, auf welcher Seite, sprich in welchem Fall soll eine Änderung vollzogen weden , Fragenseite oder Lösungsseite</param>
    public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
    {
      base.ApplyFontSize(dFontSize, oChanges, oPage);
      // 
      // Texte anpassen
      //
      FormatServices.UpdateFontSize(SampleSolutionDocument, dFontSize, oChanges, oPage);
    }

    /// <summary>
    /// Diese virtuelle Funktion wird endgültig aufgerufen und soll in Ableitungen von ExerciseElement die definierte SKin anwenden.
    /// </summary>
    /// <param name="dLineSpacing">LineSpacing in double</param>
    /// <param name="dLineSpacingMultiplicator">LineSpacingMultiplicator in double</param>
    /// <param name="oChanges">Was soll geändert werden:  Alle Änderungen, Das was &lt; .Nichts soll normal aussehen und das was normal ist soll dementsprechend geändert werden &gt; anderst ( Besonder Fälle sind: nur Komfortfächer, oder nur Nicht-Komfortfächer bearbeiten)</param>
    ///       Diese Eigenschaft kommt von der clientseitigen Anwendungsform und wird an den Skinner geschickt, damit dieser weiss,
    ///       was alles im Anbetracht des Skins geändert werden soll.
    /// <param name="oPage">PageType, auf welcher Seite, sprich in welchem Fall soll eine Änderung vollzogen weden , Fragenseite oder Lösungsseite</param>
    public override void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
    {
      base.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
      // 
      // Texte anpassen
      //
      FormatServices.UpdateLineSpacing(SampleSolutionDocument, dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
    }

    /// <summary>
    /// Diese virtuelle Funktion wird endgültig aufgerufen und soll in Ableitungen von ExerciseElement die definierte SKin anwenden.
    /// </summary>
    /// <param name="oBrush">Der Brush</param>
    /// <param name="oChanges">Was soll geändert werden:  Alle Änderungen, Das was &lt; .Nichts soll normal aussehen und das was normal ist soll dementsprechend geändert werden &gt; anderst ( Besonder Fälle sind: nur Komfortfächer, oder nur Nicht-Komfortfächer bearbeiten)</param>
    ///       Diese Eigenschaft kommt von der clientseitigen Anwendungsform und wird an den Skinner geschickt, damit dieser weiss,
    ///       was alles im Anbetracht des Skins geändert werden soll.
    /// <param name="oPage">PageType, auf welcher Seite, sprich in welchem Fall soll eine Änderung vollzogen weden , Fragenseite oder Lösungsseite</param>
    public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
    {
      base.ApplyFontColor(oBrush, oChanges, oPage);
      // 
      // Texte anpassen
      //
      FormatServices.UpdateFontColor(SampleSolutionDocument, oBrush, oChanges, oPage);
    }
  }
}
