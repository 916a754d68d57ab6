using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;

namespace TransferFormat.Tools
{
    /// <summary>
    /// Stellt nützliche Methoden für die Formatierung von Wörtern bereit.
    /// </summary>
	public class FormatServices
	{
		/// <summary>
		/// Aktualisiert die Schriftart eines Objektes.
		/// </summary>
		/// <param name="oDocument">Gibt das Dokument an, das aktualisiert werden soll.</param>
		/// <param name="oFontFamily">Gibt die neue Schriftart an.</param>
		/// <param name="strFontName">Gibt den Namen der neuen Schriftart an.</param>
        /// <param name="oChanges">Enthält die Statistik mit den Vorgenommenen Änderungen.</param>
        /// <param name="oPage">Gibt die Seite im Übungsaufbau an, auf der die Änderung ausgeführt wird.</param>
        public static void UpdateFont(FlowDocument oDocument, System.Windows.Media.FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            // The range covers the whole document, so the check and the change both apply to all
            // of its text.
            TextRange oTextRange = new TextRange(oDocument.ContentStart, oDocument.ContentEnd);

            // Die Schriftart in der Selektion referenzieren.
            System.Windows.Media.FontFamily oRangeFontFamily = (oTextRange).GetPropertyValue(TextElement.FontFamilyProperty) as System.Windows.Media.FontFamily;

            // Die Schriftart in der TextBox (oder der Selektion) verändert sich nur,
            // wenn es nicht schon die gewünschte Schriftart ist.
            if (oRangeFontFamily == null || !FontFamiliesEquals(oRangeFontFamily, oFontFamily))
            {
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }

                // Wenn nichts oder das gesamte Dokument markiert ist, diese Schriftart zum neuen Standard machen.
                oDocument.FontFamily = oFontFamily;

                // Die Schriftart im Dokument selbst ändern.
				oTextRange.ApplyPropertyValue(TextElement.FontFamilyProperty, oFontFamily);
            }
            // Else: Schriftart wurde nicht verändert.
        }


        /// <summary>
        /// Aktualisiert die Schriftgröße eines Objektes.
        /// </summary>
        /// <param name="oDocument">Gibt das Dokument an, das aktualisiert werden soll.</param>
        /// <param name="dFontSize">Gibt die neue Schriftgröße an.</param>
        /// <param name="oChanges">Enthält die Statistik mit den Vorgenommenen Änderungen.</param>
        /// <param name="oPage">Gibt die Seite im Übungsaufbau an, auf der die Änderung ausgeführt wird.</param>
        public static void UpdateFontSize(FlowDocument oDocument, double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            TextRange oTextRange = new TextRange(oDocument.ContentStart, oDocument.ContentEnd);
            // GetPropertyValue returns DependencyProperty.UnsetValue when the range has mixed
            // sizes; that case always applies the requested size.
            object oRangeFontSize = (oTextRange).GetPropertyValue(TextElement.FontSizeProperty);

            double? sizeInRun = null;
            if (oRangeFontSize != null && oRangeFontSize != DependencyProperty.UnsetValue)
            {
                sizeInRun = (double)oRangeFontSize;
            }

            // Die Schriftgröße in der TextBox (oder der Selektion) verändert sich nur,
            // wenn es nicht schon die gewünschte Schriftart ist.
            if (!sizeInRun.HasValue || !ValueComparerServices.ComplexEquals(sizeInRun.Value, dFontSize))
            {
                // The change is counted once per document, not once per run.
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }

                // Wenn nichts oder das gesamte Dokument markiert ist, diese Schriftgröße zur neuen Standard-Schriftartgröße machen.
                oDocument.FontSize = dFontSize;

                // Die Schriftart im Dokument selbst ändern.
                oTextRange.ApplyPropertyValue(TextElement.FontSizeProperty, dFontSize);
            }
            // Else: Schriftart wurde nicht verändert.
        }

        /// <summary>
        /// Aktualisiert die Schriftfarbe eines Objektes.
        /// </summary>
        /// <param name="oDocument">Gibt das Dokument an, das aktualisiert werden soll.</param>
        /// <param name="oBrush">Gibt die neue Schriftfarbe an.</param>
        /// <param name="oChanges">Enthält die Statistik mit den Vorgenommenen Änderungen.</param>
        /// <param name="oPage">Gibt die Seite im Übungsaufbau an, auf der die Änderung ausgeführt wird.</param>
        public static void UpdateFontColor(FlowDocument oDocument, SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            TextRange oTextRange = new TextRange(oDocument.ContentStart, oDocument.ContentEnd);

            // Die Schriftfarbe in der Selektion referenzieren.
            SolidColorBrush oRangeBrush = (oTextRange).GetPropertyValue(TextElement.ForegroundProperty) as SolidColorBrush;

            // Die Schriftfarbe in der Selektion (bzw. Dokument) verändert sich nur,
            // wenn es nicht schon die gewünschte Schriftart ist.
            if (oRangeBrush == null || !FormatServices.BrushesEquals(oRangeBrush, oBrush))
            {
                // A mixed-colour range, where the cast gives null, always takes this branch.
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }

                // Wenn nichts oder das gesamte Dokument markiert ist, diese Schriftfarbe zur neuen Standard-Schriftfarbe machen.
                oDocument.Foreground = oBrush.Clone();

                // Die Schriftfarbe im Dokument selbst ändern.
                oTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, oBrush.Clone());
            }
            // Else: Schriftart wurde nicht verändert.
        }
        /// <summary>
        /// Ändert den Zeilenabstand eines Dokumentteils.
        /// </summary>
        /// <param name="oDocument">Gibt das Dokument an, in dem der Zeilenabstand geändert werden soll.</param>
        /// <param name="dLineSpacing">Gibt den neuen Zeilenabstand an.</param>
        /// <param name="oChanges">Enthält die Statistik mit den Vorgenommenen Änderungen.</param>
        /// <param name="oPage">Gibt die Seite im Übungsaufbau an, auf der die Änderung ausgeführt wird.</param>
        public static void UpdateLineSpacing(FlowDocument oDocument, double dLineSpacing, double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            // The page counter is increased at most once, however many paragraphs change.
            bool bChanges = false;

            TextRange oTextRange = new TextRange(oDocument.ContentStart, oDocument.ContentEnd);

            // Only top-level paragraphs reached through NextBlock are collected; paragraphs inside
            // lists or tables are not.
            Paragraph[] oParagraphs = GetParagraphsInTextRange(oTextRange);

            foreach (Paragraph oParagraph in oParagraphs)
            {
                if (UpdateLineSpacing(oParagraph, dLineSpacing, dLineSpacingMultiplicator))
                {
                    bChanges = true;
                }
            }

            if (bChanges)
            {
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }
            }
        }

        /// <summary>
        /// Ändert den Zeilenabstand eines Absatzes.
        /// </summary>
        /// <param name="oParagraph">Der Absatzes, in dem der Zeilenabstand geändert werden soll.</param>
        /// <param name="dParagraphLineSpacing">Der neue Zeilenabstand.</param>
        /// <param name="dLineSpacingMultiplicator">Der Multiplikator.</param>
        /// <returns><c>true</c> wenn der Zeilenabstand des Paragraphen geändert wurde; sonst <c>false</c>.</returns>
        public static bool UpdateLineSpacing(Paragraph oParagraph, double dParagraphLineSpacing, double dLineSpacingMultiplicator)
        {
			bool bChanges = false;
			if (oParagraph != null)
            {
                double dMaxFontSize = GetMaxFontSizeInParagraph(oParagraph);

                // Example: largest font 12 × spacing 1.5 gives 18; with multiplier 96/72 this
                // gives a line height of 24.
                double dLineHeight = dMaxFontSize * dParagraphLineSpacing;

                // A zero result, from zero spacing or size, leaves the paragraph unchanged.
                if (dLineHeight > 0)
                {
                    // Jetzt noch den Multiplikator von 96/72:
                    double dHeightIn96DPI = dLineHeight * dLineSpacingMultiplicator;

                    // The 0.0001 tolerance stops a recomputed but equal height from being counted
                    // as a change.
                    if (!ValueComparerServices.ComplexEquals(dHeightIn96DPI, oParagraph.LineHeight,0.0001))
                    {
                        // Den Zeilenabstand in Tag ablegen:
                        oParagraph.Tag = dParagraphLineSpacing;
						// Tag keeps the unscaled spacing factor for later use; LineHeight gets the
						// scaled value.
						oParagraph.LineHeight = dHeightIn96DPI;
						bChanges = true;
                    }
                }
            }
            return bChanges;

        }

        #region private static Hilfsmethoden

        /// <summary>
        /// Liest alle Absätze aus einem TextRange.
        /// </summary>
        /// <param name="oTextRange">Der Textbereich.</param>
        /// <returns>
        /// Alle im Textbereich enthaltenen Absätze.
        /// </returns>
        private static Paragraph[] GetParagraphsInTextRange(TextRange oTextRange)
        {
            // Saved Paragraphs
            List<Paragraph> oParagraphs = new List<Paragraph>();

            // Start-Paragraph ist immer da:
            Paragraph oAktParagraph = oTextRange.Start.Paragraph;
            // The start paragraph is added first even if the loop does not run; it is null when
            // the range does not start in a paragraph, and the caller skips null.
            oParagraphs.Add(oAktParagraph);

            while (oAktParagraph != null
                && oAktParagraph.ContentStart.CompareTo(oTextRange.End) < 0)
            { 
                // The start paragraph is visited again in the first loop pass, and this check
                // keeps it from being added twice.
                if (!oParagraphs.Contains(oAktParagraph))
                {
                    oParagraphs.Add(oAktParagraph);
                }

                // Next Block ist der nächste Paragraph:
                oAktParagraph = oAktParagraph.NextBlock as Paragraph;
            }
            return oParagraphs.ToArray();
        }

        /// <summary>
        /// Findet die größte Schriftgröße in einem Paragraph.
        /// </summary>
        /// <param name="oParagraph">Der Paragraph.</param>
        /// <returns>
        /// Die größte im Paragraphen enthaltene Schriftgröße.
        /// </returns>
        private static double GetMaxFontSizeInParagraph(Paragraph oParagraph)
        {
            // Starts with the paragraph's own size, so the result is never smaller than that even
            // if every run is smaller.
            double dMaxFontSize = oParagraph.FontSize;

            // alle Inlines durchsuchen
            foreach (Inline il in oParagraph.Inlines)
            {
                // Only direct Run inlines count; text inside Span, Bold or other containers is not
                // inspected.
                Run run = il as Run;
                double dRunSize = 0;

                if (run != null)
                {
                    dRunSize = run.FontSize;
                }

                if (dMaxFontSize < dRunSize)
                {
                    dMaxFontSize = dRunSize;
                }
            }

            return dMaxFontSize;
            
        }

        /// <summary>
        /// Gibt an ob zwei Brushes gleich sind.
        /// </summary>
        /// <param name="oBrushA">Der 1. Brush.</param>
        /// <param name="oBrushB">Der 2. Brush.</param>
        /// <returns><c>true</c> wenn beide Brush gleich sind; sonst <c>false</c>.</returns>
        public static bool BrushesEquals(SolidColorBrush oBrushA, SolidColorBrush oBrushB)
        {
            if (oBrushA == null && oBrushB == null)
            {
                return true;
            }

            if (oBrushA != null && oBrushB == null)
            {
                return false;
            }

            if (oBrushA == null && oBrushB != null)
            {
                return false;
            }

            // paranoider Check der 4 ARGB-Komponenten.
            if (oBrushA.Color.A == oBrushB.Color.A &&
                oBrushA.Color.R == oBrushB.Color.R &&
                oBrushA.Color.G == oBrushB.Color.G &&
                oBrushA.Color.B == oBrushB.Color.B)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Gibt an ob zwei Schriftarten gleich sind.
        /// </summary>
        /// <param name="oFontA">Die 1. Schriftart.</param>
        /// <param name="oFontB">Die 2. Schriftart.</param>
        /// <returns><c>true</c> wenn beide Schriftarten gleich sind; sonst <c>false</c>.</returns>
        public static bool FontFamiliesEquals(FontFamily oFontA, FontFamily oFontB)
        { 
            // Wenn beide Null, dann ist FontA ja gleich FontB
            if(oFontA == null&& oFontB == null)
            {
                return true;
            }

            // wenn A eine Schriftart hat, und B nicht, dann sind sie nicht gleich
            if(oFontA != null&& oFontB == null)
            {
                return false;
            }

            // wenn B eine Schriftart hat, und A nicht, dann sind sie nicht gleich
            if(oFontA == null&& oFontB != null)
            {
               return false;
            }

            // beide haben eine schriftart
            return oFontA.Equals(oFontB);

        }
        #endregion
	}
}
