/*
 * Records one error found while parsing cloze text: what kind of error it is and the stretch of
 * WPF document text it covers. The main constructor wraps the two text pointers in a TextRange,
 * and the read-only properties hand back that range, its two ends, its plain text and the error
 * kind.
 */
using System;
using System.Windows;
using System.Windows.Documents;

namespace TransferFormat.Cloze
{
    public class ParsingError
    {
        public enum ParsingErrorType
        {
            None = 0,
            MissingSquaredBracketOpen = 1,
            MissingSquaredBracketClose = 2,
            InvalidInlineElement = 3
        }

        private TextRange m_oTextRange;
        private ParsingErrorType m_eErrorType;

        #region constructors
        public ParsingError(TextPointer oStart, TextPointer oEnd, ParsingErrorType oType)
        {
            m_oTextRange = new TextRange(oStart, oEnd);
            m_eErrorType = oType;
        }

        /// <summary>
        /// Leaves the range null and the kind at None (0); Start, End and Text all read through the
        /// range, so they only work on errors made with the pointer constructor.
        /// </summary>
        public ParsingError() { }
        #endregion

        #region properties
        public TextRange Range
        {
            get
            {
                return m_oTextRange;
            }
        }
        public TextPointer Start
        {
            get
            {
                return m_oTextRange.Start;
            }
        }
        public TextPointer End
        {
            get
            {
                return m_oTextRange.End;
            }
        }
        public string Text
        {
            get
            {
                return m_oTextRange.Text;
            }
        }
        public ParsingErrorType Type
        {
            get
            {
                return m_eErrorType;
            }
        }
        #endregion properties
    }
}
