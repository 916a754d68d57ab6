/*
 * Models one gap in a cloze text as a WPF text range whose bracketed text holds a standard
 * solution, slash-separated alternatives and brace-marked presettings. The four-pointer
 * constructor first runs the two-pointer one. That one parses the range text once into the
 * solution, the alternatives, a presettings flag and two anchored regex patterns built by
 * GenerateSolutionRegexPattern. The four-pointer constructor then copies the optional pre and post
 * words into separate FlowDocuments that carry the font of the outer text. Position and text
 * properties query the live range, while the font properties read a cached one-symbol range taken
 * at the start of the standard solution.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Talsara.Services.Tools;
using TransferFormat.StudentSolutions;

namespace TransferFormat.Cloze
{
    /// <summary>
    /// Breach of a cloze text with its standard solution and alternatives
    /// </summary>
    public class Breach
    {
        /// <summary>
        /// Range the whole breach is parsed from. Everything the constructors compute comes from
        /// its text at construction time, so replacing it through Range later changes Text, Start
        /// and End but not the solution, alternatives, presettings flag or patterns.
        /// </summary>
        private System.Windows.Documents.TextRange m_oTextRange;
        private string m_strStandardSolution;
        private Collection<string> m_oAlternatives;

        private FlowDocument m_oPreDocument;
        private FlowDocument m_oPostDocument;
        /// <summary>
        /// Set only when a non-null pre start is passed in; StartRegardPreWord falls back to the
        /// breach start while it is null.
        /// </summary>
        private TextPointer m_oPreStart;
        private TextPointer m_oPostEnd;

        private bool m_bContainsPresettings;
        private string m_strSolutionRegexPattern;
        private string m_strSolutionRegexPatternExact;

        // caches
        private TextRange m_oFirstLetter;

        public Breach(TextPointer oStart, TextPointer oEnd)
        {
            m_oTextRange = new TextRange(oStart, oEnd);
            // True whenever both brace characters occur anywhere in the text, in any order and
            // without checking that they pair up; for example "[Ha{u}s]" gives true and "[Haus]"
            // false.
            m_bContainsPresettings = m_oTextRange.Text.Contains("{") && m_oTextRange.Text.Contains("}");
            m_strSolutionRegexPattern = GenerateSolutionRegexPattern(m_oTextRange.Text, false);
            m_strSolutionRegexPatternExact = GenerateSolutionRegexPattern(m_oTextRange.Text, true);

            m_oAlternatives = new Collection<string>();
            // Trim strips brackets only at the ends, then all braces are removed, so presettings
            // become plain text in the solutions; for example "[{Ha}us/Heim]" becomes "Haus/Heim",
            // with standard solution "Haus" and one alternative "Heim".
            string strUsedText = m_oTextRange.Text.Trim(new char[] {'[', ']'});
            strUsedText = strUsedText.Replace("{", "").Replace("}", "");
            string[] m_strSplittedWords = strUsedText.Split(new char[] { '/' });
            bool m_fFirst = false;
            foreach (string strSplittedWord in m_strSplittedWords)
            {
                string strWord = strSplittedWord;
                // Empty pieces from "//" or from a leading or trailing slash are skipped; if every
                // piece is empty the standard solution stays null and the alternatives stay empty.
                if (!string.IsNullOrEmpty(strWord))
                {
                    if (!m_fFirst)
                    {
                        m_strStandardSolution = strWord;
                        m_fFirst = true;
                    }
                    else
                    {
                        m_oAlternatives.Add(strWord);
                    }
                }
            }
        }
        /// <summary>
        /// Runs the two-pointer constructor first, so parsing is finished before the pre and post
        /// words are handled; either outer pointer may be null to leave that side out.
        /// </summary>
        public Breach(TextPointer oStartPre, TextPointer oStart, TextPointer oEnd, TextPointer oEndPost)
            : this(oStart, oEnd)
        {
            if (oStartPre != null)
            {
                m_oPreStart = oStartPre;
                // The pre word, from oStartPre up to the breach start, is copied into a document
                // of its own so it can be shown apart from the cloze text.
                m_oPreDocument = FlowDocumentServices.CopyTextRangeInNewDocument(new TextRange(oStartPre, oStart));

                // get formatting of outer breach
                TextRange startPreResultRange = new TextRange(oStartPre, oStartPre);
                // Font settings are read through a collapsed range at the single position
                // oStartPre and applied to the whole copied document; the casts need each property
                // to yield a value of that type at that position.
                m_oPreDocument.FontFamily = startPreResultRange.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily;
                m_oPreDocument.FontSize = (double)startPreResultRange.GetPropertyValue(TextElement.FontSizeProperty);
                m_oPreDocument.FontWeight = (FontWeight)startPreResultRange.GetPropertyValue(TextElement.FontWeightProperty);
                m_oPreDocument.FontStyle = (FontStyle)startPreResultRange.GetPropertyValue(TextElement.FontStyleProperty);

                // delete last entered character in predocument
                new TextRange(m_oPreDocument.ContentEnd, m_oPreDocument.ContentEnd).Text = "";
            }

            if (oEndPost != null)
            {
                m_oPostEnd = oEndPost;
                // Works like the pre word, but copies from the breach end up to oEndPost and takes
                // the font found at the breach end.
                m_oPostDocument = FlowDocumentServices.CopyTextRangeInNewDocument(new TextRange(oEnd,
                                                                                                oEndPost));

                // get formatting of outer breach
                TextRange endPostResultRange = new TextRange(oEnd, oEnd);
                m_oPostDocument.FontFamily = endPostResultRange.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily;
                m_oPostDocument.FontSize = (double)endPostResultRange.GetPropertyValue(TextElement.FontSizeProperty);
                m_oPostDocument.FontWeight = (FontWeight)endPostResultRange.GetPropertyValue(TextElement.FontWeightProperty);
                m_oPostDocument.FontStyle = (FontStyle)endPostResultRange.GetPropertyValue(TextElement.FontStyleProperty);

                // delete first entered character in postdocument
                new TextRange(m_oPostDocument.ContentStart, m_oPostDocument.ContentStart).Text = "";
            }
        }

        /// <summary>
        /// Leaves every field at its default. Range must be set before Text, Start, End or the font
        /// properties are read, and the solution, alternatives, presettings flag and patterns stay
        /// null or false.
        /// </summary>
        public Breach()
        {
        }

        #region Properties

        /// <summary>
        /// TextRange of the breach
        /// </summary>
        public TextRange Range
        {
            get { return m_oTextRange; }
            set { m_oTextRange = value; }
        }

        /// <summary>
        /// Basic substitution-cloze-breach-range, not including pre- and postword
        /// and the trailing whitespaces.
        /// </summary>
        public TextRange TrimmedEndRange
        {
            get
            {
                // Walks backward one insertion position at a time from the end.
                // oNextInsertionPosition always holds the position just after the step being
                // tested, so on break it marks the end of the last non-whitespace character.
                TextPointer oNextInsertionPosition;
                TextPointer oBasicEnd = m_oTextRange.End;
                do
                {
                    oNextInsertionPosition = oBasicEnd;
                    oBasicEnd = oBasicEnd.GetNextInsertionPosition(LogicalDirection.Backward);
                    // Example: for "Haus  " the two single-space steps are whitespace, so the loop
                    // goes on; the step covering "s" is not, so the range ends after "Haus". When
                    // no step holds non-whitespace, the loop ends once no earlier insertion
                    // position exists.
                    if (oBasicEnd != null && !string.IsNullOrWhiteSpace(new TextRange(oBasicEnd, oNextInsertionPosition).Text))
                    {
                        // non-whitespace before found
                        break;
                    }
                } while (oBasicEnd != null);
                return new TextRange(m_oTextRange.Start, oNextInsertionPosition);
            }
        }

        /// <summary>
        /// Start hinge of the breach
        /// </summary>
        public TextPointer Start
        {
            get
            {
                return m_oTextRange.Start;
            }
        }

        /// <summary>
        /// End hinge of the breach
        /// </summary>
        public TextPointer End
        {
            get
            {
                return m_oTextRange.End;
            }
        }

        /// <summary>
        /// Start hinge of the breach under regard of an optional pre word
        /// </summary>
        public TextPointer StartRegardPreWord
        {
            get
            {
                // m_oPreStart is set only by the four-pointer constructor with a non-null pre
                // start.
                if (m_oPreStart != null)
                {
                    return m_oPreStart;
                }
                else
                {
                    return m_oTextRange.Start;
                }
            }
        }

        /// <summary>
        /// End hinge of the breach under regard of an optional post word
        /// </summary>
        public TextPointer EndRegardPostWord
        {
            get
            {
                if (m_oPostEnd != null)
                {
                    return m_oPostEnd;
                }
                else
                {
                    return m_oTextRange.End;
                }
            }
        }

        /// <summary>
        /// Text of the breach without prewords/postwords
        /// </summary>
        public string Text
        {
            get
            {
                return m_oTextRange.Text;
            }
        }

        /// <summary>
        /// Text of the breach including prewords/postwords
        /// </summary>
        public string FullBreachText
        {
            get
            {
                // Built fresh on each read, so it follows later edits between the outer pointers.
                return new TextRange(this.StartRegardPreWord, this.EndRegardPostWord).Text;
            }
        }

        /// <summary>
        /// Fill / Solution of the breach
        /// </summary>
        public string StandardSolution
        {
            get { return m_strStandardSolution; }
        }

        /// <summary>
        /// Alternative fills/solutions of the breach
        /// </summary>
        public Collection<string> Alternatives
        {
            get { return m_oAlternatives; }
        }

        public double FontSize
        {
            // All font properties read from the cached FirstLetter range. They report the
            // formatting at the start of the range from
            // ClozeParsingServices.GetStandardSolutionRange, or at the breach start when that
            // returns null.
            get { return (double)this.FirstLetter.GetPropertyValue(TextElement.FontSizeProperty); }
        }

        public FontFamily FontFamily
        {
            get { return (FontFamily)this.FirstLetter.GetPropertyValue(TextElement.FontFamilyProperty); }
        }

        public Brush Foreground
        {
            get { return (Brush)this.FirstLetter.GetPropertyValue(TextElement.ForegroundProperty); }
        }

        public FontWeight FontWeight
        {
            get { return (FontWeight)this.FirstLetter.GetPropertyValue(TextElement.FontWeightProperty); }
        }

        public FontStyle FontStyle
        {
            get { return (FontStyle)this.FirstLetter.GetPropertyValue(TextElement.FontStyleProperty); }
        }

        public FontStretch FontStretch
        {
            get { return (FontStretch)this.FirstLetter.GetPropertyValue(TextElement.FontStretchProperty); }
        }

        public TextDecorationCollection TextDecorations
        {
            get { return this.FirstLetter.GetPropertyValue(Inline.TextDecorationsProperty) as TextDecorationCollection;  }
        }

        private TextRange FirstLetter
        {
            get
            {
                // Built on first access and then kept, so later changes to Range or to the
                // document do not move it.
                if (m_oFirstLetter == null)
                {
                    TextRange oStandardSolutionRange = ClozeParsingServices.GetStandardSolutionRange(m_oTextRange);
                    TextPointer oStartRegardPresolution;
                    if (oStandardSolutionRange != null)
                    {
                        oStartRegardPresolution = oStandardSolutionRange.Start;
                    }
                    else
                    {
                        oStartRegardPresolution = m_oTextRange.Start;
                    }
                    // GetPositionAtOffset(1) moves one symbol forward, and WPF counts element
                    // boundaries as symbols as well as characters.
                    m_oFirstLetter = new TextRange(oStartRegardPresolution, oStartRegardPresolution.GetPositionAtOffset(1));
                }
                return m_oFirstLetter;
            }
        }

        public FlowDocument PreDocument
        {
            get
            {
                return m_oPreDocument;
            }
        }

        public FlowDocument PostDocument
        {
            get
            {
                return m_oPostDocument;
            }
        }

        /// <summary>
        /// Not set by this class; it stays null until assigned from outside.
        /// </summary>
        public ClozeBreachSolution BreachSolution { get; set; }

        public bool ContainsPresettings
        {
            get { return m_bContainsPresettings; }
        }

        public string SolutionRegexPattern
        {
            get { return m_strSolutionRegexPattern; }
        }

        public string SolutionRegexPatternExact
        {
            get { return m_strSolutionRegexPatternExact; }
        }

        /// <summary>
        /// Builds an anchored pattern from the first solution only. Brace contents become literal
        /// capture groups, and the text between them becomes wildcards: one ".{1}" per character
        /// when bExact is set, otherwise a single ".+" per non-empty gap.
        /// </summary>
        private string GenerateSolutionRegexPattern(string strText, bool bExact)
        {
            // Removes all brackets, not only the outer ones, before trimming.
            strText = strText.Replace("[", "").Replace("]", "").Trim();
            // Matches a single brace group whose content holds no brace, such as "{u}".
            Regex oRegex = new Regex(@"(\{){1}[^{}]*(\}){1}");

            // cut away alternative solutions
            if (strText.Contains("/"))
            {
                // Everything from the first slash on is dropped, even a slash inside braces.
                strText = strText.Substring(0, strText.IndexOf("/"));
            }

            MatchCollection oMatches = oRegex.Matches(strText);

            System.Text.StringBuilder oRegexPatternStringBuilder = new System.Text.StringBuilder("^");

            // Index just past the last used brace group in strText; gaps and the tail are measured
            // from here.
            int iHighestMatchIndex = 0;
            foreach (Match oMatch in oMatches)
            {
                string strSolution = oMatch.Value.Replace("{", "").Replace("}", "").Trim();
                // Empty or blank groups such as "{}" are skipped and do not move
                // iHighestMatchIndex, so their characters count as part of the next gap.
                if (!string.IsNullOrEmpty(strSolution))
                {
                    if (bExact)
                    {
                        // Example: "Ha{u}s" has its group at index 2, so exact mode adds two
                        // ".{1}" before "(u){1}", and iHighestMatchIndex becomes 2 + 3 = 5.
                        for (int i = iHighestMatchIndex; i < oMatch.Index; i++)
                        {
                            oRegexPatternStringBuilder.Append(@".{1}");
                        }
                    }
                    else
                    {
                        // Non-exact mode only requires at least one character in a gap, whatever
                        // its length.
                        if (oMatch.Index > iHighestMatchIndex)
                        {
                            oRegexPatternStringBuilder.Append(@".+");
                        }
                    }

                    // Brace content is escaped, so it is matched as literal text.
                    oRegexPatternStringBuilder.Append("(" + Regex.Escape(strSolution) + "){1}");
                    iHighestMatchIndex = oMatch.Index + oMatch.Length;
                }
            }

            if (bExact)
            {
                // Continuing the example, 6 - 5 = 1 trailing ".{1}" gives "^.{1}.{1}(u){1}.{1}$",
                // while non-exact mode gives "^.+(u){1}.+$".
                for (int i = 0; i < strText.Length - iHighestMatchIndex; i++)
                {
                    oRegexPatternStringBuilder.Append(@".{1}");
                }
            }
            else
            {
                if (iHighestMatchIndex < strText.Length)
                {
                    oRegexPatternStringBuilder.Append(@".+");
                }
            }

            // Without brace groups the pattern is "^.+$" or one ".{1}" per character, and empty
            // text yields "^$".
            oRegexPatternStringBuilder.Append("$");


            return oRegexPatternStringBuilder.ToString();
        }

        #endregion
    }
}
