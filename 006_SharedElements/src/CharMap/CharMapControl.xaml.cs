/*
 * Provides a picker of general, math and Greek symbols that inserts the chosen character into an
 * attached text box. The three symbol sets are built once in the constructor and exposed
 * read-only. A button click passes its symbol to OnSymbolSelected, which writes into the attached
 * control. SymbolSelected is raised only when that insertion succeeds. Setting TextBox decides
 * whether symbols that need their own font may be inserted, and the first rich-text insertion
 * fixes a fallback font for later plain symbols.
 */
namespace SharedElements.CharMap
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using Talsara.Services.Extensions;
    using SharedElements.Exercise.Dictation;

    public partial class CharMapControl : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to true; the TextBox setter overwrites it, so a value set before TextBox is
        /// assigned does not last.
        /// </summary>
        public static readonly DependencyProperty AllowSpecialFontCharsProperty =
            DependencyProperty.Register("AllowSpecialFontChars", typeof(bool), typeof(CharMapControl), new UIPropertyMetadata(true));

        #endregion Dependency Properties

        #region Private Fields

        /// <summary>
        /// Filled in the constructor and never replaced, so the getters always return the same
        /// collection instance.
        /// </summary>
        private ICollection<CharMapSymbol> m_oGeneralSymbols;
        private ICollection<CharMapSymbol> m_oMathSymbols;
        private ICollection<CharMapSymbol> m_oGreekSymbols;
        /// <summary>
        /// Font found at the insertion point on the first rich-text insertion; it stays null until
        /// then and is never reset afterwards.
        /// </summary>
        private FontFamily m_oBufferFont;
        private TextBoxBase m_oTextBox;

        #endregion Private Fields

        #region Public Events

        /// <summary>
        /// Raised after a click only when OnSymbolSelected inserted the symbol, not when the font
        /// check refused it.
        /// </summary>
        public event EventHandler<CharMapSymbolEventArgs> SymbolSelected;

        /// <summary>
        /// Raised on a double-click of a symbol button without inserting anything itself.
        /// </summary>
        public event EventHandler<CharMapSymbolEventArgs> SymbolSelectedOnCloseCharMap;

        #endregion Public Events

        #region Constructor

        /// <summary>
        /// Symbols created with a FontFamily carry a font that is applied to the inserted run; the
        /// others take the font of the surrounding text.
        /// </summary>
        public CharMapControl()
        {
            // general symbols

            this.m_oGeneralSymbols = new Collection<CharMapSymbol>()
            {
               new CharMapSymbol('—', Properties.Resources.TextDash),
               new CharMapSymbol('„', Properties.Resources.TextQuotationMarkBottom),
               new CharMapSymbol('”', Properties.Resources.TextQuotationMarkTop),
               new CharMapSymbol('²', Properties.Resources.TextSuperiorTwo),
               new CharMapSymbol('³', Properties.Resources.TextSuperiorThree),
            };

            // math symbols

            this.m_oMathSymbols = new Collection<CharMapSymbol>()
            {
               new CharMapSymbol(new FontFamily("Lucida Sans Unicode"), 'ℕ', Properties.Resources.TextSetOfNaturalNumbers),
               new CharMapSymbol(new FontFamily("Lucida Sans Unicode"), 'ℤ', Properties.Resources.TextSetOfIntegralNumbers),
               new CharMapSymbol(new FontFamily("Lucida Sans Unicode"), 'ℚ', Properties.Resources.TextSetOfRationalNumbers),
               new CharMapSymbol('∞', Properties.Resources.TextInfinity),
               new CharMapSymbol('≤', Properties.Resources.TextLessOrEquals),
               new CharMapSymbol('≥', Properties.Resources.TextGreaterOrEquals),
               new CharMapSymbol('≡', Properties.Resources.TextIdentical),
               new CharMapSymbol('≠', Properties.Resources.TextUnequal),
               new CharMapSymbol('≈', Properties.Resources.TextApproximate),
               new CharMapSymbol(new FontFamily("Lucida Sans Unicode"), '≘', Properties.Resources.TextEquivalent),
               new CharMapSymbol('÷', Properties.Resources.TextDivisionSign),
               new CharMapSymbol('•', Properties.Resources.TextMultiplicationSign),
            };

            // greek symbols

            this.m_oGreekSymbols = new Collection<CharMapSymbol>()
            {
               new CharMapSymbol('α', Properties.Resources.TextLittleGreekCharacterAlpha),
               new CharMapSymbol('β', Properties.Resources.TextLittleGreekCharacterBeta),
               new CharMapSymbol('γ', Properties.Resources.TextLittleGreekCharacterGamma),
               new CharMapSymbol('δ', Properties.Resources.TextLittleGreekCharacterDelta),
               new CharMapSymbol('ε', Properties.Resources.TextLittleGreekCharacterEpsilon),
               new CharMapSymbol('ζ', Properties.Resources.TextLittleGreekCharacterZeta),
               new CharMapSymbol('η', Properties.Resources.TextLittleGreekCharacterEta),
               new CharMapSymbol('θ', Properties.Resources.TextLittleGreekCharacterTheta),
               new CharMapSymbol('ι', Properties.Resources.TextLittleGreekCharacterIota),
               new CharMapSymbol('κ', Properties.Resources.TextLittleGreekCharacterKappa),
               new CharMapSymbol('λ', Properties.Resources.TextLittleGreekCharacterLamda),
               new CharMapSymbol('μ', Properties.Resources.TextLittleGreekCharacterMu),
               new CharMapSymbol('ν', Properties.Resources.TextLittleGreekCharacterNu),
               new CharMapSymbol('ξ', Properties.Resources.TextLittleGreekCharacterXi),
               new CharMapSymbol('ο', Properties.Resources.TextLittleGreekCharacterOmicron),
               new CharMapSymbol('π', Properties.Resources.TextLittleGreekCharacterPi),
               new CharMapSymbol('ρ', Properties.Resources.TextLittleGreekCharacterRho),
               new CharMapSymbol('σ', Properties.Resources.TextLittleGreekCharacterSigma),
               new CharMapSymbol('τ', Properties.Resources.TextLittleGreekCharacterTau),
               new CharMapSymbol('υ', Properties.Resources.TextLittleGreekCharacterUpsilon),
               new CharMapSymbol('φ', Properties.Resources.TextLittleGreekCharacterPhi),
               new CharMapSymbol('χ', Properties.Resources.TextLittleGreekCharacterChi),
               new CharMapSymbol('ψ', Properties.Resources.TextLittleGreekCharacterPsi),
               new CharMapSymbol('ω', Properties.Resources.TextLittleGreekCharacterOmega),
            };

            // initialize the element

            this.InitializeComponent();
        }

        #endregion Constructor

        #region Public Properties

        public ICollection<CharMapSymbol> GeneralSymbols
        {
            get { return this.m_oGeneralSymbols; }
        }

        public ICollection<CharMapSymbol> MathSymbols
        {
            get { return this.m_oMathSymbols; }
        }

        public ICollection<CharMapSymbol> GreekSymbols
        {
            get { return this.m_oGreekSymbols; }
        }

        public TextBoxBase TextBox
        {
            get
            {
                return this.m_oTextBox;
            }
            set
            {
                this.m_oTextBox = value;
                // Special-font symbols are refused when ParentServices.IsChildOf places the text
                // box inside a DictationExercisePlayerControl; assigning null is passed to that
                // check as it is.
                this.AllowSpecialFontChars = !ParentServices.IsChildOf(this.m_oTextBox, typeof(DictationExercisePlayerControl));
            }
        }

        public FontFamily BufferedFont
        {
            get
            {
                return this.m_oBufferFont;
            }
        }

        public bool AllowSpecialFontChars
        {
            get { return (bool)GetValue(CharMapControl.AllowSpecialFontCharsProperty); }
            set { SetValue(CharMapControl.AllowSpecialFontCharsProperty, value); }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Returns false only when a special-font symbol is refused in a rich text box; in every
        /// other case, including a TextBox that is neither kind, it returns true.
        /// </summary>
        private bool OnSymbolSelected(CharMapSymbol oSymbol)
        {
            // Check if the text box is an rich text box
            TextStyleRichTextBox richTextBox = this.TextBox as TextStyleRichTextBox;

            // Check if the text box is an normal textbox
            TextBox textBox = this.TextBox as TextBox;

            // Check the rich text box
            if (richTextBox != null)
            {
                // Check if the char has an special font
                if (oSymbol.Font != null && !AllowSpecialFontChars)
                {
                    // Retrieve the font family of the current selection of caret
                    FontFamily font = richTextBox.Selection.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily;

                    // if the font does not match show a warning
                    if (font != null && !font.Equals(oSymbol.Font))
                    {
                        // Nothing has been changed yet at this point, so refusing leaves the text
                        // and selection as they were.
                        BelleLioMessageBox.Show(
                            "Das ausgewählte Zeichen kann nicht hinzugefügt werden, da das Textfeld nicht mit der zur Darstellung benötigten Schriftart '" + oSymbol.Font.Source + "' formatiert wurde.",
                            "Falsche Schriftart",
                            MessageBoxButton.OK,
                            MessageBoxImage.Asterisk);

                        // When the selection spans mixed fonts, WPF returns an unset value, the
                        // as-cast gives null, and the check above lets the symbol through.
                        return false;
                    }
                }

                // caret to be used
                TextPointer oCaret;
                // An empty selection inserts at the caret; otherwise the selected text is deleted
                // first so the symbol replaces it.
                if (richTextBox.Selection.IsEmpty)
                {
                    // setup the character
                    oCaret = richTextBox.CaretPosition;
                }
                else
                {
                    // Clearing the text collapses the selection, so its Start is where the removed
                    // text began.
                    richTextBox.Selection.Text = string.Empty;
                    oCaret = richTextBox.Selection.Start;
                }

                // suppress text changed notifications while inserting
                richTextBox.DoNotRaiseTextChangedEvent = true;

                // load the current text range
                var oRange = new TextRange(oCaret, oCaret);
                // Captured only once, so later symbols without their own font take the font from
                // the first insertion point, not the current one.
                if (this.m_oBufferFont == null)
                {
                    this.m_oBufferFont = oRange.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily;
                }

                // Formatting is read from an empty range at the caret so the new run copies the
                // look of the text it is placed into.
                double fontSize = (double)oRange.GetPropertyValue(TextElement.FontSizeProperty);
                FontStretch fontStretch = (FontStretch)oRange.GetPropertyValue(TextElement.FontStretchProperty);
                FontStyle fontStyle = (FontStyle)oRange.GetPropertyValue(TextElement.FontStyleProperty);
                FontWeight fontWeight = (FontWeight)oRange.GetPropertyValue(TextElement.FontWeightProperty);
                TextDecorationCollection fontTextDecorations = oRange.GetPropertyValue(Inline.TextDecorationsProperty) as TextDecorationCollection;
                var textForeground = oRange.GetPropertyValue(TextElement.ForegroundProperty) as Brush;

                // Passing oCaret to the Run constructor inserts the run into the document at that
                // position.
                Run oRun = new Run(oSymbol.Char.ToString(), oCaret);
                if (oRun.Text.Length > 0)
                {
                    // setup the proper font size
                    oRun.FontSize = fontSize;
                    oRun.FontStretch = fontStretch;
                    oRun.FontStyle = fontStyle;
                    oRun.FontWeight = fontWeight;
                    oRun.TextDecorations = fontTextDecorations;
                    oRun.Foreground = textForeground;

                    // setup the proper font family
                    if (oSymbol.Font != null)
                    {
                        // A symbol's own font takes priority over the buffered font; with neither,
                        // the run keeps the inherited font family.
                        oRun.SetValue(TextElement.FontFamilyProperty, oSymbol.Font);
                    }
                    else if (this.m_oBufferFont != null)
                    {
                        oRun.SetValue(TextElement.FontFamilyProperty, this.m_oBufferFont);
                    }

                    // place the caret behind the inserted text
                    richTextBox.Selection.Select(oRun.ElementEnd, oRun.ElementEnd);
                }

                // Re-enabled after the insertion so the single change is not reported piece by
                // piece.
                richTextBox.DoNotRaiseTextChangedEvent = false;
            }
            else if (textBox != null)
            {
                // insert the character
                textBox.SelectedText = oSymbol.Char.ToString();
                // SelectedText replaces the selection but leaves the new character selected; this
                // collapses the selection to just after it. For example, selecting "ab" at index 3
                // and inserting '≤' gives a selection of start 3, length 1, and the caret then
                // moves to 4.
                textBox.Select(textBox.SelectionStart + textBox.SelectionLength, 0);

                if (oSymbol.Font != null)
                {
                    // A plain TextBox has a single font, so this changes the font of all its text,
                    // not just the inserted character.
                    textBox.FontFamily = oSymbol.Font;
                }
            }

            return true;
        }

        #endregion Private Methods

        #region Private Events

        private void Button_Click(
            object sender,
            RoutedEventArgs e)
        {
            // retrieve the char symbol and triggel the event
            CharMapSymbol oSymbol = (sender as Button).Tag as CharMapSymbol;
            // The clicked button's Tag must hold the CharMapSymbol; the cast yields null
            // otherwise.
            if (this.OnSymbolSelected(oSymbol))
            {
                // trigger the event to notify the user control client
                if (this.SymbolSelected != null)
                {
                    this.SymbolSelected(this, new CharMapSymbolEventArgs(oSymbol));
                }

            }
            else
            {
                // Marking the click handled stops it from routing on to enclosing elements when
                // the insertion was refused.
                e.Handled = true;
            }
        }

        private void Button_MouseDoubleClick(
            object sender,
            MouseButtonEventArgs e)
        {
            if (this.SymbolSelectedOnCloseCharMap != null)
            {
                // Each click of a double-click also fires Button_Click, so the symbol has usually
                // been inserted already when this event arrives.
                this.SymbolSelectedOnCloseCharMap(this, new CharMapSymbolEventArgs((sender as Button).Tag as CharMapSymbol));
            }
        }

        #endregion Private Events
    }
}
