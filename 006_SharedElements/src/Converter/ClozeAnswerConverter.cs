using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Documents;
using System.Windows.Controls;
using SharedElements.Exercise.Cloze;

namespace SharedElements.Converter
{
    /// <summary>
    /// Converter for breach numbers for the coloze exercise
    /// </summary>
    public class ClozeAnswerConverter : DependencyObject, IValueConverter
    {

        #region dependency properties
        /// <summary>
        /// The Breaches Property
        /// </summary>
        public static readonly DependencyProperty BreachesProperty = DependencyProperty.Register(
            "Breaches",
            typeof(SortedList<int, TextRange>),
            MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(null));

        /// <summary>
        /// The Presettings Property
        /// </summary>
        public static readonly DependencyProperty PresettingsProperty = DependencyProperty.Register(
            "Presettings",
            typeof(SortedList<int, TextRange>),
            MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(null));

        /// <summary>
        /// The TextBox of the exercise
        /// </summary>
        public static readonly DependencyProperty BreachBoxProperty = DependencyProperty.Register(
            "BreachBox",
            typeof(BreachTextBox),
            MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(null));

        #endregion dependency properties
       


        #region public methods

        /// <summary>
        /// Converts the cloze text to an answer for the user control
        /// </summary>
        /// <param name="value">cloze text</param>
        /// <param name="targetType">type of answer</param>
        /// <param name="parameter">number of breach</param>
        /// <param name="culture">culture of text</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-string value is treated as empty text, so the result is an empty answer.
            string strValue = string.Empty;
            if (value is string)
                strValue = (string)value;
            // The ConverterParameter must be a boxed int; a string such as "2" from XAML throws
            // InvalidCastException.
            int nIndex = (int)parameter;
            if (!string.IsNullOrEmpty(strValue))
            {
                // Expected text looks like "[0]Haus{#[1]der#}". Splitting on the preset markers
                // gives "[0]Haus" and "[1]der", so free gaps and presets are searched the same
                // way.
                string[] strSplittedCloze = strValue.Split(new string[] { "{#", "#}" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string strSplit in strSplittedCloze)
                {
                    // Splitting "[0]Haus" on "[" leaves "0]Haus"; text before the first "["
                    // carries no number and fails the parse below.
                    string[] strSplitted = strSplit.Split(new string[] { "[" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strSub in strSplitted)
                    {
                        // "0]Haus" splits into "0" and "Haus". Only the part up to the next "]" is
                        // returned as the answer.
                        string[] strAnswerSplit = strSub.Split(new string[] { "]" }, StringSplitOptions.RemoveEmptyEntries);
                        int nBreachIndex;
                        // The first entry whose number matches wins; later duplicates of the same
                        // number are ignored.
                        if (strAnswerSplit.Length > 0 && int.TryParse(strAnswerSplit[0], out nBreachIndex) && nBreachIndex == nIndex)
                        {
                            // A gap written as "[3]" has no answer part and yields an empty
                            // string.
                            if (strAnswerSplit.Length > 1)
                                return strAnswerSplit[1];
                            return string.Empty;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// converts the user answer to cloze text
        /// </summary>
        /// <param name="value">answer from the user control</param>
        /// <param name="targetType">type of text</param>
        /// <param name="parameter">number of breach</param>
        /// <param name="culture">culture of text</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strValue = value as string;
            int nIndex = (int)parameter;
            StringBuilder oClozeTextBuilder = new StringBuilder();
            // Indices are assumed to run 0..n-1 across both lists combined, e.g. 3 breaches and 2
            // presets cover 0..4. Any index missing from both is dropped. Breaches, Presettings
            // and BreachBox must all be set, or this throws NullReferenceException.
            for (int i = 0; i < (Breaches.Count + Presettings.Count); i++)
            {
                // The edited gap takes the new value; every other gap is re-read from the text box
                // so that the whole text is rebuilt.
                if (i == nIndex)
                    oClozeTextBuilder.Append("[" + nIndex + "]" + strValue);
                else
                {
                    // Breaches are written bare and presets wrapped in "{#...#}", matching the
                    // markers that Convert splits on.
                    if (Breaches.ContainsKey(i))
                        oClozeTextBuilder.Append("[" + i + "]" + BreachBox.GetTextFromIndex(i));
                    else if (Presettings.ContainsKey(i))
                        oClozeTextBuilder.Append("{#[" + i + "]" + BreachBox.GetTextFromIndex(i) + "#}");
                        
                }
            }

            return oClozeTextBuilder.ToString();
        }

        #endregion public methods

        #region public properties

        /// <summary>
        /// Gets or sets the Breaches
        /// </summary>
        public SortedList<int, TextRange> Breaches
        {
            get { return (SortedList<int, TextRange>)GetValue(BreachesProperty); }
            set { SetValue(BreachesProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Presettings
        /// </summary>
        public SortedList<int, TextRange> Presettings
        {
            get { return (SortedList<int, TextRange>)GetValue(PresettingsProperty); }
            set { SetValue(PresettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the BreachBox
        /// </summary>
        public BreachTextBox BreachBox
        {
            get { return (BreachTextBox)GetValue(BreachBoxProperty); }
            set { SetValue(BreachBoxProperty, value); }
        }

        #endregion public properties
        
    }
}
