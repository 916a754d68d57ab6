/*
 * Holds one set of text formatting values (font name and size, weight, style, underline, colour,
 * baseline alignment, paragraph line spacing) and flags that say whether underline, colour, line
 * spacing and baseline alignment may be changed. It raises PropertyChanged so bound controls
 * refresh. Several values have two faces: a nullable WPF value such as TextBold and a bool view
 * such as TextBoldBool. Both faces read the same field, and either setter raises the change for
 * both names, so a toggle and a typed binding stay in step. Copy and ToString work directly on the
 * fields, bypassing the setters and their notifications.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using TransferFormat.Tools;

namespace SharedElements
{
    public class TextStyle : INotifyPropertyChanged
    {
        #region static and constants

        // wie hier empfohlen http://msdn.microsoft.com/en-us/library/48zsb9s6.aspx
        public const double LINESPACINGMULTIPLICATOR = 1.15;

        #endregion

        #region members

        private double?   m_dTextFontSize;
        private string    m_strTextFontName;
        /// <summary>
        /// Null means no weight has been set, and TextBoldBool reads null as not bold.
        /// </summary>
        private FontWeight?   m_bTextBold;
        private FontStyle?   m_bTextItalic;
        private bool      m_bTextUnderline;
        private bool m_bIsUnderlineAllowed = true;
        private bool m_bIsParagraphLineSpacingAllowed = true;
        private bool m_bIsBaselineAlignmentAllowed = true;
        private bool m_bIsColorAllowed = true;
        /// <summary>
        /// Starts at Baseline, so a new style reads as neither subscript nor superscript.
        /// </summary>
        private BaselineAlignment? m_dBaselineAlignment = BaselineAlignment.Baseline;
        private Brush m_bTextColor;
        private double? m_dParagraphLineSpacing;

        #endregion

        #region implementation of INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string strObjectName)
        {
            // Invoking the event with no subscriber would throw, hence the null test. The name
            // passed must match the property name exactly for bindings to update.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
        }

        #endregion

        #region exported propteries

        // -> http://msdn.microsoft.com/en-us/library/ms752347.aspx

        public double? TextFontSize
        {
            get { return m_dTextFontSize; }
            set
            {
                // Stored and announced on every assignment, even when the value is unchanged.
                m_dTextFontSize = value;
                OnPropertyChanged("TextFontSize");
            }
        }

        public string TextFontName
        {
            get
            {
                if (m_strTextFontName != null)
                {
                    // Returns only the part after the last '#', so a stored "./Fonts/#Arial" reads
                    // as "Arial". A name without '#' is returned as is.
                    if (m_strTextFontName.Contains("#"))
                    { return m_strTextFontName.Substring(m_strTextFontName.LastIndexOf('#') + 1); }
                    else
                    { return m_strTextFontName; }
                }
                else
                {
                    return m_strTextFontName;
                }
            }
            set
            {
                string strOldValue = m_strTextFontName;

                // An empty string and the text of an unset dependency property both become null,
                // so an unset binding clears the font name instead of storing that text.
                if (string.IsNullOrEmpty(value) || string.Equals(value,"{DependencyProperty.UnsetValue}"))
                { m_strTextFontName = null; }
                else
                { m_strTextFontName = value; }

                // Compares the raw stored values, so setting null over null or the same name twice
                // raises nothing. Writing back the stripped name read from the getter replaces a
                // stored '#' form and does notify.
                if (!string.Equals(strOldValue, m_strTextFontName))
                {
                    OnPropertyChanged("TextFontName");
                }
            }
        }

        /// <summary>
        /// Used on Client. Returns a FontFamily-Object that is provided by the FontServices-Class.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                var uri         = new Uri("pack://application:,,,/Generator;component/App.xaml.cs");
                // Passes the full stored name, including any part before '#', to FontServices
                // together with a pack URI for the Generator assembly. A new lookup runs on each
                // read.
                var FontFamily  = FontServices.GetFontFamily(m_strTextFontName, uri);

                return FontFamily;
            }
        }

        public FontWeight? TextBold
        {
            get { return this.m_bTextBold; }
            set
            {
                // Nullable comparison treats null and Normal as different, so a change from unset
                // to Normal still notifies.
                if (this.m_bTextBold != value)
                {
                    this.m_bTextBold = value;
                    // Both names are raised because TextBoldBool is derived from this field.
                    OnPropertyChanged("TextBold");
                    OnPropertyChanged("TextBoldBool");
                }
            }            
        }

        public bool TextBoldBool
        {
            get
            { return m_bTextBold == FontWeights.Bold ? true : false; }
            set
            {
                // Clearing the bool stores Normal, not null.
                if (value == true)
                { TextBold = FontWeights.Bold; }
                else
                { TextBold = FontWeights.Normal; }
            }
        }


        public FontStyle? TextItalic
        {
            get { return this.m_bTextItalic; }
            set
            {
                if (this.m_bTextItalic != value)
                {
                    this.m_bTextItalic = value;
                    OnPropertyChanged("TextItalic");
                    OnPropertyChanged("TextItalicBool");
                }
            }
        }


        public bool TextItalicBool
        {
            get
            { return m_bTextItalic == FontStyles.Italic ? true : false; }
            set
            {
                // Same pattern as TextBoldBool: false stores Normal, not null.
                if (value == true)
                { TextItalic = FontStyles.Italic; }
                else
                { TextItalic = FontStyles.Normal; }
            }
        }

        public TextDecorationCollection TextUnderline
        {
            get
            {
                if (this.m_bTextUnderline) return TextDecorations.Underline;
                // A new empty collection is returned on each read while underline is off.
                return new TextDecorationCollection();
            }
            set
            {
                // Only the first decoration is checked. Null or empty gives false, and a
                // collection whose first entry is a strikethrough counts as not underlined even if
                // an underline follows it.
                var bTemp = value != null && value.Count > 0 && value[0].Location == TextDecorationLocation.Underline;
                if (this.m_bTextUnderline != bTemp)
                {
                    this.m_bTextUnderline = bTemp;
                    OnPropertyChanged("TextUnderline");
                    OnPropertyChanged("TextUnderlineBool");
                }
            }
        }

        public bool TextUnderlineBool
        {
            get { return this.m_bTextUnderline; }
            set
            {
                // Shares m_bTextUnderline with TextUnderline, so both names are raised.
                if (this.m_bTextUnderline != value)
                {
                    this.m_bTextUnderline = value;
                    OnPropertyChanged("TextUnderline");
                    OnPropertyChanged("TextUnderlineBool");
                }
            }
        }

        public bool IsUnderlineAllowed
        {
            get { return m_bIsUnderlineAllowed; }
            set
            {
                // The Allowed flags are only stored and announced here. No setter in this class
                // checks them before changing a value.
                m_bIsUnderlineAllowed = value;
                OnPropertyChanged("IsUnderlineAllowed");
            }
        }

        public bool IsParagraphLineSpacingAllowed
        {
            get { return m_bIsParagraphLineSpacingAllowed; }
            set
            {
                m_bIsParagraphLineSpacingAllowed = value;
                OnPropertyChanged("IsParagraphLineSpacingAllowed");
            }
        }

        public bool IsBaselineAlignmentAllowed
        {
            get { return m_bIsBaselineAlignmentAllowed; }
            set
            {
                m_bIsBaselineAlignmentAllowed = value;
                OnPropertyChanged("IsBaselineAlignmentAllowed");
            }
        }

        public Brush TextColor
        {
            get { return m_bTextColor; }
            set 
            {
                // Object.Equals handles null on either side, so assigning null over null raises
                // nothing.
                if (!Object.Equals(m_bTextColor, value))
                {
                    m_bTextColor = value;
                    OnPropertyChanged("TextColor");
                }
            }
        }

        public bool IsColorAllowed
        {
            get { return m_bIsColorAllowed; }
            set
            {
                m_bIsColorAllowed = value;
                OnPropertyChanged("IsColorAllowed");
            }
        }

     
        /// <summary>
        /// Gets and sets the paragraph line spacing. Note that the value of the property equals the actual paragraph line spacing 
        /// in the RichText. The values multiplied by the LINESPACINGMULTIPLICATOR are also valid for the gap between the paragraphs. 
        /// To achieve a paragraph distance which is the same than a blank line, the LINESPACINGMULTIPLICATOR is used. 
        /// </summary>
        public double? ParagraphLineSpacing 
        {
            get { return m_dParagraphLineSpacing; }
            set
            { 
                // Stored as given and announced on every assignment. This setter applies no
                // LINESPACINGMULTIPLICATOR scaling.
                m_dParagraphLineSpacing = value;
                OnPropertyChanged("ParagraphLineSpacing");
            }
        }

        public BaselineAlignment? TextBaselineAlignment
        {
            get { return m_dBaselineAlignment; }
            set
            {
                // Also raises the three bool views, since each compares against this one field.
                // For example, a change from Subscript to Superscript flips two of them.
                if (m_dBaselineAlignment != value)
                {
                    m_dBaselineAlignment = value;
                    OnPropertyChanged("TextBaselineAlignment");
                    OnPropertyChanged("TextBaselineAlignmentBaseline");
                    OnPropertyChanged("TextBaselineAlignmentSubscript");
                    OnPropertyChanged("TextBaselineAlignmentSuperscript");
                }
            }
        }

        public bool TextBaselineAlignmentBaseline
        {
            get { return m_dBaselineAlignment == BaselineAlignment.Baseline ? true : false; }
            set
            {
                // Clearing Baseline while it is active moves to Superscript. Clearing it while
                // another value is set changes nothing.
                if (value == true)
                    TextBaselineAlignment = BaselineAlignment.Baseline;
                else if (m_dBaselineAlignment == BaselineAlignment.Baseline)
                    TextBaselineAlignment = BaselineAlignment.Superscript;
            }
        }

        public bool TextBaselineAlignmentSubscript
        {
            get { return m_dBaselineAlignment == BaselineAlignment.Subscript ? true : false; }
            set
            {
                // Clearing Subscript acts only when Subscript is current, returning to Baseline. A
                // radio group that sets the new option true and the old one false therefore ends
                // on the new option in either order: from Superscript, clearing Superscript then
                // setting Subscript gives Subscript, and so does the reverse order.
                if (value == true)
                    TextBaselineAlignment = BaselineAlignment.Subscript;
                else if (m_dBaselineAlignment == BaselineAlignment.Subscript)
                    TextBaselineAlignment = BaselineAlignment.Baseline;
            }
        }

        public bool TextBaselineAlignmentSuperscript
        {
            get { return m_dBaselineAlignment == BaselineAlignment.Superscript ? true : false; }
            set
            {
                // Mirrors the Subscript view: true selects Superscript, and false returns to
                // Baseline only when Superscript is current.
                if (value == true)
                    TextBaselineAlignment = BaselineAlignment.Superscript;
                else if (m_dBaselineAlignment == BaselineAlignment.Superscript)
                    TextBaselineAlignment = BaselineAlignment.Baseline;
            }
        }

        #endregion

        #region public methods

        public void Copy(TextStyle value)
        {
            // A null argument leaves this style unchanged.
            if (value != null)
            {
                // Fields are written directly, so no PropertyChanged is raised and bindings to
                // this instance do not see the copied values until something else notifies.
                // m_bIsParagraphLineSpacingAllowed and m_bIsBaselineAlignmentAllowed keep their
                // own values.
                this.m_bTextBold		= value.m_bTextBold;
                this.m_bTextItalic		= value.m_bTextItalic;
                this.m_bTextUnderline	= value.m_bTextUnderline;
                this.m_dTextFontSize	= value.m_dTextFontSize;
                this.m_strTextFontName	= value.m_strTextFontName;
                this.m_bIsUnderlineAllowed		= value.m_bIsUnderlineAllowed;
                this.m_bTextColor       = value.m_bTextColor;
                this.m_bIsColorAllowed  = value.m_bIsColorAllowed;
                this.m_dParagraphLineSpacing = value.m_dParagraphLineSpacing;
                this.m_dBaselineAlignment = value.m_dBaselineAlignment;
            }
        }

        public override string ToString()
        {
            string strTextStyle = string.Empty;
            // Joins name, size and colour with single spaces, then appends the active flags. Unset
            // parts leave empty slots, so name "Arial", size 12, no colour and bold give "Arial 12
            // Bold".
            strTextStyle += this.m_strTextFontName;
            strTextStyle += " " + this.m_dTextFontSize;
            strTextStyle += " " + this.m_bTextColor;
            if (this.m_bTextBold == FontWeights.Bold)    strTextStyle += " Bold";
            if (this.m_bTextItalic == FontStyles.Italic)   strTextStyle += " Italic";
            if (this.m_bTextUnderline == true)      strTextStyle += " Underline";
            return strTextStyle;
        }

        #endregion
    }
}
