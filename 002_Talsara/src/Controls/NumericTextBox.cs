/*
 * Extends the delayed-text-changed text box with a fixed text shown to the left of the input and a
 * filter on typed characters. The constructor installs a template built in code: a Border holding
 * a DockPanel with a TextBlock bound to Prefix and a ScrollViewer that hosts the editable text.
 * During OnPreviewTextInput each typed composition goes through AreAllValidNumericChars, and
 * rejected text is marked handled so it never reaches the text. The filter looks only at the
 * characters of each new input, not at the whole text that would result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Input;

namespace Talsara.Controls
{
    /// <summary>
    /// The numeric text box.
    /// </summary>
    public class NumericTextBox : TextBoxDelayedTextChanged
    {

        /// <summary>
        /// The owner type is the type whose static initializer runs this code, which is
        /// NumericTextBox; the empty default means no prefix is shown.
        /// </summary>
        public static readonly DependencyProperty PrefixProperty =
            DependencyProperty.Register(
                "Prefix",
                typeof(string),
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                new UIPropertyMetadata(string.Empty));

        public NumericTextBox()
        {
            // The template is set as a local value, so a Template setter in a style can't replace
            // it; the prefix display depends on this template.
            Template = GenerateControlTemplate();
        }
        /// <summary>
        /// Generiert die Kontrollvorlage für die NumericTextBox.
        /// </summary>
        /// <returns>Die Kontrollvorlage</returns>
        private ControlTemplate GenerateControlTemplate()
        {
            // Create the ControlTemplate
            ControlTemplate oTemplate =
                    new ControlTemplate(typeof(NumericTextBox));

            //Erstelle Border
            oTemplate.VisualTree = new FrameworkElementFactory(typeof(Border));
            oTemplate.VisualTree.Name = "Bd";
            oTemplate.VisualTree.SetValue(UIElement.SnapsToDevicePixelsProperty, true);
            // Background, border brush and thickness are template-bound, so values set on the
            // control still reach the Border.
            oTemplate.VisualTree.SetValue(Border.BackgroundProperty,
                new TemplateBindingExtension(BackgroundProperty));
            oTemplate.VisualTree.SetValue(Border.BorderBrushProperty,
                new TemplateBindingExtension(BorderBrushProperty));
            oTemplate.VisualTree.SetValue(Border.BorderThicknessProperty,
                new TemplateBindingExtension(BorderThicknessProperty));


            //Erstelle Panel für Textblock
            FrameworkElementFactory oDockPanel =
                new FrameworkElementFactory(typeof(DockPanel));
            oTemplate.VisualTree.AppendChild(oDockPanel);

            //Erstelle Textblock
            FrameworkElementFactory oTextBlock =
                new FrameworkElementFactory(typeof(TextBlock));
            // Both children dock left, so the prefix sits before the editable area, and the
            // ScrollViewer, as the DockPanel's last child, fills the remaining width.
            oTextBlock.SetValue(DockPanel.DockProperty, Dock.Left);
            oTextBlock.SetValue(HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Left);
            oTextBlock.SetValue(VerticalAlignmentProperty,
                new TemplateBindingExtension(VerticalAlignmentProperty));
            // Shows Prefix; the foreground, font and decoration bindings below make it match the
            // typed text.
            oTextBlock.SetValue(TextBlock.TextProperty,
                new TemplateBindingExtension(PrefixProperty));
            oTextBlock.SetValue(TextBlock.TextWrappingProperty,
                TextWrapping.NoWrap);
            oTextBlock.SetValue(TextBlock.ForegroundProperty,
                new TemplateBindingExtension(ForegroundProperty));
            oTextBlock.SetValue(TextBlock.FontFamilyProperty,
                new TemplateBindingExtension(FontFamilyProperty));
            oTextBlock.SetValue(TextBlock.FontSizeProperty,
                new TemplateBindingExtension(FontSizeProperty));
            oTextBlock.SetValue(TextBlock.FontWeightProperty,
                new TemplateBindingExtension(FontWeightProperty));
            oTextBlock.SetValue(TextBlock.FontStyleProperty,
                new TemplateBindingExtension(FontStyleProperty));
            oTextBlock.SetValue(TextBlock.TextDecorationsProperty,
                new TemplateBindingExtension(TextDecorationsProperty));
            oDockPanel.AppendChild(oTextBlock);

            //Erstelle ScrollViewer
            FrameworkElementFactory oScrollView =
                new FrameworkElementFactory(typeof(ScrollViewer));
            oScrollView.SetValue(DockPanel.DockProperty, Dock.Left);
            // TextBox looks for a template part named PART_ContentHost to host its editable text;
            // without it nothing could be typed or shown.
            oScrollView.Name = "PART_ContentHost";
            oScrollView.SetValue(UIElement.SnapsToDevicePixelsProperty,
                new TemplateBindingExtension(SnapsToDevicePixelsProperty));
            oDockPanel.AppendChild(oScrollView);

            return oTemplate;
        }

        #region Methods

        /// <summary>
        /// Marking the input handled before the base call stops TextBox from inserting it.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Überprüft die Eingabe ob nur Zahlen eingegeben wurden.
        /// </summary>
        /// <param name="str">Der Eingabestring</param>
        /// <returns>True wenn Eingabe okay, sonst false</returns>
        private bool AreAllValidNumericChars(string str)
        {
            // The text is accepted when it equals exactly one of the current culture's number,
            // currency, percent or infinity symbols, or when every character is a digit. For
            // example, "7" passes, "-" passes where NegativeSign is "-", "7a" and "1-" fail, and
            // an empty string passes because the loop never runs.
            bool bIsNatNum = true;

            if (str == NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator |
               str == NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator |
               str == NumberFormatInfo.CurrentInfo.CurrencySymbol |
               str == NumberFormatInfo.CurrentInfo.NegativeSign |
               str == NumberFormatInfo.CurrentInfo.NegativeInfinitySymbol |
               str == NumberFormatInfo.CurrentInfo.NumberDecimalSeparator |
               str == NumberFormatInfo.CurrentInfo.NumberGroupSeparator |
               str == NumberFormatInfo.CurrentInfo.PercentDecimalSeparator |
               str == NumberFormatInfo.CurrentInfo.PercentGroupSeparator |
               str == NumberFormatInfo.CurrentInfo.PercentSymbol |
               str == NumberFormatInfo.CurrentInfo.PerMilleSymbol |
               str == NumberFormatInfo.CurrentInfo.PositiveInfinitySymbol |
               str == NumberFormatInfo.CurrentInfo.PositiveSign)
            {
                return bIsNatNum;
            }
            //Überprüfe auf natürliche Zahl
            for (int i = 0, l = str.Length; i < l; i++)
            {
                char c = str[i];
                // char.IsDigit also accepts decimal digits from other Unicode scripts.
                bIsNatNum &= (char.IsDigit(c));
            }
            return bIsNatNum;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Die Prefixeigenschaft (Voransetzung beim angezeigten Wert)
        /// </summary>
        public string Prefix
        {
            // Backed by PrefixProperty, so it can be bound or styled; the template displays it.
            get { return (string)GetValue(PrefixProperty); }
            set { SetValue(PrefixProperty, value); }
        }
        #endregion
    }
}
