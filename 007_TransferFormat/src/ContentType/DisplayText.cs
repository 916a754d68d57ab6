using System;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Documents;
using System.Windows.Media;
using Talsara.Services.Tools;
using TransferFormat.Tools;

namespace TransferFormat.ContentType
{
    /// <summary>
    /// Spezialisierung des DisplayElements: Hier können Texte hinterlegt werden.
    /// </summary>
    [Serializable]
    public class DisplayText : DisplayElement
    {
        #region - Serialisierte Felder -
        #region Textwerte
        /// <summary>
        /// The FlowDocument is not serialized directly; it is written and read through
        /// DisplayTextForSerialization as a byte array. FontSize 1 applies only to this empty
        /// starting document.
        /// </summary>
        [NonSerialized]
        private FlowDocument m_strDisplayText = new FlowDocument(new Paragraph(new Run(""))) { FontSize = 1 };
        private VerticalAlignment m_oVerticalAlignment;
        private HorizontalAlignment m_oHorizontalAlignment;
        #endregion Textwerte
        #endregion - Serialisierte Felder -

        #region con'structors
        public DisplayText()
            : base()
        {
            // The background is fully transparent white (alpha 0), so by default only the text is
            // visible and whatever lies behind the element shows through.
            BackgroundBrush = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
        }
        #endregion con'structors

        #region public 'properties
        /// <summary>
        /// Schrift, die angezeigt werden soll (als FlowDocument)
        /// </summary>
        [XmlIgnore]
        public FlowDocument DisplayTextDocument
        {
            get { return m_strDisplayText; }
            set
            {
                m_strDisplayText = value;
                this.OnPropertyChanged("DisplayTextDocument");
            }
        }

        /// <summary>
        /// Speichert das FlowDocument als Byte-Array
        /// </summary>
        [XmlElement(Order = 1)]
        public byte[] DisplayTextForSerialization
        {
            // Every read serializes the entire document again, so each Copy or XML save pays for a
            // full conversion.
            get { return Talsara.Services.Tools.FlowDocumentServices.FlowDocument2ByteArray(this.DisplayTextDocument); }
            // Assigning goes through DisplayTextDocument, so deserialization and copying also
            // raise the "DisplayTextDocument" change notification.
            set { this.DisplayTextDocument = Talsara.Services.Tools.FlowDocumentServices.ByteArray2FlowDocument(value); }
        }

        /// <summary>
        /// Vertikale Ausrichtung der Schrift
        /// </summary>
        [XmlElement(Order = 2)]
        public VerticalAlignment VerticalAlignment
        {
            get { return m_oVerticalAlignment; }
            set
            {
                m_oVerticalAlignment = value;
                this.OnPropertyChanged("VerticalAlignment");
            }
        }

        /// <summary>
        /// Horizontale Ausrichtung der Schrift
        /// </summary>
        [XmlElement(Order = 3)]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return m_oHorizontalAlignment; }
            set
            {
                m_oHorizontalAlignment = value;
                this.OnPropertyChanged("HorizontalAlignment");
            }
        }
        #endregion public 'properties

        /// <summary>
        /// There are no image resources to shrink here, so compression is deliberately a no-op.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, System.Windows.Media.Stretch oStretch) { }

        #region copy
        /// <summary>
        /// erstellt eine Kopie der aktuellen Instanz
        /// </summary>
        /// <returns>eine Kopie der aktuellen Instanz</returns>
        public override ExerciseElement Copy()
        {
            DisplayText oCopy = new DisplayText();
            this.DoCopy(oCopy);
            return oCopy;
        }

        /// <summary>
        /// kopiert alle Daten von der aktuellen Instanz auf die als Parameter übergebene
        /// </summary>
        /// <param name="oCopy">die Kopie, auf die die Daten kopiert werden sollen</param>
        protected void DoCopy(DisplayText oCopy)
        {
            base.DoCopy(oCopy);
            // The copy goes through a byte-array round trip, so the copy gets its own FlowDocument
            // and never shares blocks with the source.
            oCopy.DisplayTextForSerialization = this.DisplayTextForSerialization;
            // The fields are set directly, so the copy raises no change notifications for
            // alignment.
            oCopy.m_oVerticalAlignment = this.m_oVerticalAlignment;
            oCopy.m_oHorizontalAlignment = this.m_oHorizontalAlignment;
        }
        #endregion copy

        #region ModifyForPrint
        /// <summary>
        /// Modifiziert eine Instanz mit den entsprechenden Layout-Einstellungen
        /// (einige Objekte darin müssen ggf. ausgeblendet oder geändert werden)
        /// </summary>
        /// <param name="bHideSolution">blendet die [Lösung] aus</param>
        /// <param name="bHideBackground">blendet den Hintergrund aus</param>
        /// <param name="bFontcolorBlack">setzt alle Schriftfarben auf schwarz</param>
        /// <param name="ePreviewMode">gibt an, welcher Modus angezeigt wird</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            // Only the document's runs are coloured black; the background and base-class state are
            // left to base.ModifyForPrint.
            if (bFontcolorBlack)
            {
                TextRange oRange = new TextRange(m_strDisplayText.ContentStart, m_strDisplayText.ContentEnd);
                oRange.ApplyPropertyValue(Run.ForegroundProperty, Brushes.Black);
                // ApplyPropertyValue changes the existing document in place, so the reference
                // stays the same and the change has to be announced by hand.
                this.OnPropertyChanged("DisplayTextDocument");
            }
        }
        #endregion ModifyForPrint

        #region Dispose
        /// <summary>
        /// entfernt Referenzen auf Objekte
        /// </summary>
        /// <param name="disposing">true, wenn Aufruf von Dispose(), false, wenn vom Finalizer</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The document is replaced only on an explicit Dispose and not from the finalizer, so
            // no WPF objects are touched on the finalizer thread.
            if (disposing)
            {
                //ersetze das Dokument durch ein leeres
                this.m_strDisplayText = new FlowDocument();
            }
        }
        #endregion Dispose

        #region merge
        /// <summary>
        /// Methode führt die übergebene Instanz in die aktuelle Instanz
        /// </summary>
        /// <param name="oMergeobject">das zusammenzuführende Objekt</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // A merge object of the wrong type becomes null through "as" and is therefore rejected
            // by DoMerge with an ArgumentNullException.
            this.DoMerge(oMergeobject as DisplayText);
        }

        /// <summary>
        /// Methode führt die übergebene Instanz in die aktuelle Instanz
        /// </summary>
        /// <param name="oMergeobject">das zusammenzuführende Objekt</param>
        protected void DoMerge(DisplayText oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            // The base state is merged first, and the text-specific values follow.
            base.DoMerge(oMergeobject);

            //text
            DisplayTextDocument = FlowDocumentServices.CopyDocument(oMergeobject.m_strDisplayText);

            //vertikale Ausrichtung der Schrift
            if (oMergeobject.m_oVerticalAlignment != this.m_oVerticalAlignment)
            {
                this.VerticalAlignment = oMergeobject.m_oVerticalAlignment;
            }
            //horizontale Ausrichtung der Schrift
            if (oMergeobject.m_oHorizontalAlignment != this.m_oHorizontalAlignment)
            {
                this.HorizontalAlignment = oMergeobject.m_oHorizontalAlignment;
            }
        }
        #endregion merge

        #region Styles
        /// <summary>
        /// setzt die im LanguageDB angegebene Schriftart in dem Textfeld
        /// </summary>
        public override void ApplyFont(FontFamily oFontFamily, String strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
            // The document is reformatted after the base values are updated; what is changed and
            // counted is decided in FormatServices.
            FormatServices.UpdateFont(this.DisplayTextDocument, oFontFamily, strFontName, oChanges, oPage);
        }

        /// <summary>
        /// ändert die Schriftgröße in den ExerciseTextboxen
        /// </summary>
        /// <param name="dFontSize">Schriftgröße, wie es im LanguageDB angegeben ist</param>
        public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontSize(dFontSize, oChanges, oPage);
            FormatServices.UpdateFontSize(this.DisplayTextDocument, dFontSize, oChanges, oPage);
        }

        /// <summary>
        /// ändert den Zeilenabstand in den ExerciseTextboxen
        /// </summary>
        /// <param name="dLineSpacing">Zeilenabstand, wie es im LanguageDB angegeben ist</param>
        /// <param name="dLineSpacingMultiplicator">Zeilenabstandmultiplikator, wie er im LanguageDB angegeben ist</param>
        public override void ApplyLineSpacing(Double dLineSpacing, Double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
            FormatServices.UpdateLineSpacing(this.DisplayTextDocument, dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
        }

        /// <summary>
        /// ändert die Schriftfarbe in den ExerciseTextboxen
        /// </summary>
        /// <param name="oBrush">Schriftfarbe, wie es im LanguageDB angegeben ist</param>
        public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontColor(oBrush, oChanges, oPage);
            FormatServices.UpdateFontColor(this.DisplayTextDocument, oBrush, oChanges, oPage);
        }
        #endregion Styles
    }
}
