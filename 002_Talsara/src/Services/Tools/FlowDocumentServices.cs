/*
 * Static helpers that copy and serialize WPF flow content, and that replace typed straight double
 * quotes in text boxes. Whole FlowDocuments travel as plain XAML through XamlWriter and
 * XamlReader. TextRanges travel through Save and Load in the DataFormats.XamlPackage format. Bytes
 * from FlowDocument2ByteArray therefore belong with ByteArray2FlowDocument, and bytes from
 * TextRange2ByteArray belong with ByteArray2TextRange. The quote helpers look at the character
 * just before the caret and replace a straight quote with „ after a space or at the start of the
 * text, and with ” otherwise.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using Talsara.Services.Tools;

namespace Talsara.Services.Tools
{
    public class FlowDocumentServices
    {
        #region public methods

        /// <summary>
        /// Erstellt eine Kopie des Dokuments.
        /// </summary>
        /// <param name="oDocument">Das zu kopierende Dokument.</param>
        /// <returns>Die Kopie des Dokuments.</returns>
        public static FlowDocument CopyDocument(FlowDocument oDocument)
        {
            FlowDocument oCopy;
            using (Stream oBufferStream = new MemoryStream())
            {
                // The document is saved into the buffer, and the position is set back to 0 before
                // reading, because XamlReader.Load reads from the current position.
                XamlWriter.Save(oDocument, oBufferStream);
                oBufferStream.Flush();
                oBufferStream.Position = 0;

                // The as cast yields null if the loaded XAML root is not a FlowDocument.
                oCopy = XamlReader.Load(oBufferStream) as FlowDocument;
            }

            return oCopy;
        }

        public static TextRange CopyTextRange(TextRange oSourceRange)
        {
            // The returned range spans a new document, so edits to it leave the source document
            // untouched.
            FlowDocument oTargetDocument = CopyTextRangeInNewDocument(oSourceRange);

            return new TextRange(oTargetDocument.ContentStart, oTargetDocument.ContentEnd);
        }

        public static FlowDocument CopyTextRangeInNewDocument(TextRange oSourceRange)
        {
            FlowDocument oTargetDocument = new FlowDocument();
            // The target range covers the whole empty document, so Load fills that document with
            // the copied content.
            TextRange oTargetRange = new TextRange(oTargetDocument.ContentStart, oTargetDocument.ContentEnd);

            using (Stream memStream = new MemoryStream())
            {
                oSourceRange.Save(memStream, System.Windows.DataFormats.XamlPackage);
                // Rewinding after Save lets Load read the package from its first byte.
                memStream.Seek(0, SeekOrigin.Begin);
                oTargetRange.Load(memStream, System.Windows.DataFormats.XamlPackage);
            }

            return oTargetDocument;
        }

        public static byte[] FlowDocument2ByteArray(FlowDocument oSourceDocument)
        {
            byte[] oArray;
            using (Stream oMemoryStream = new MemoryStream())
            {
                XamlWriter.Save(oSourceDocument, oMemoryStream);

                // ToArray returns all written bytes whatever the stream position is, so no rewind
                // is needed before it.
                oArray = ((MemoryStream)oMemoryStream).ToArray();
            }

            return oArray;
        }

        public static FlowDocument ByteArray2FlowDocument(byte[] oSourceArray)
        {
            FlowDocument oFlowDocument;
            try
            {
                using (Stream oMemoryStream = new MemoryStream(oSourceArray))
                {
                    oFlowDocument = XamlReader.Load(oMemoryStream) as FlowDocument;
                }
            }
            catch (XamlParseException oException)
            {
                // A parse error whose message contains FormulaContainer, raised on a thread that
                // is not STA, yields an empty document. Every other parse error is rethrown.
                if (System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA &&
                    oException.Message.Contains("FormulaContainer"))
                {
                    oFlowDocument = new FlowDocument();
                }
                else
                {
                    throw oException;
                }
            }


            return oFlowDocument;
        }

        public static byte[] TextRange2ByteArray(TextRange oSourceRange)
        {
            byte[] oArray;
            using (var oMemoryStream = new MemoryStream())
            {
                // Saving as XamlPackage produces the format that ByteArray2TextRange loads.
                oSourceRange.Save(oMemoryStream, DataFormats.XamlPackage);

                oArray = ((MemoryStream)oMemoryStream).ToArray();
            }

            return oArray;
        }

        public static void ByteArray2TextRange(byte[] oSourceArray, TextRange oDestinationRange)
        {
            using (Stream oMemoryStream = new MemoryStream(oSourceArray))
            {
                // Load replaces the content of the destination range with the content of the
                // package.
                oDestinationRange.Load(oMemoryStream, DataFormats.XamlPackage);
            }
        }

        /// <summary>
        /// Prüft, ob ein Anführungszeichen durch deutsche Anführungszeichen ersetzt werden soll/muss.
        /// </summary>
        /// <param name="oRichTextBox">Die zu prüfende RichTextBox.</param>
        public static void CheckQuotationReplace(RichTextBox oRichTextBox)
        {
            // Stepping back one insertion position from the caret isolates the last typed
            // character. A null result at the document start means there is nothing to check.
            TextPointer oTempPosition = oRichTextBox.CaretPosition.GetNextInsertionPosition(LogicalDirection.Backward);

            if (oTempPosition != null)
            {
                TextRange oLastAddedCharRange = new TextRange(oTempPosition, oRichTextBox.CaretPosition);
                
                if (oLastAddedCharRange.Text.Equals("\""))
                {
                    TextPointer oBeforeQuotation = oTempPosition.GetNextInsertionPosition(LogicalDirection.Backward);

                    //Wenn nichts vor dem Anf hrungszeichen oder ein Leerzeichen: setze ein „ vor das Anf hrungszeichen
                    if (oBeforeQuotation == null || string.Equals(new TextRange(oBeforeQuotation, oTempPosition).Text, " "))
                    {
                        oLastAddedCharRange.Text = "„";
                    }
                    else
                    {
                        oLastAddedCharRange.Text = "”";
                    }

                    // Setzt den Cursor donach direkt hinter das letzte Zeichen.
                    oRichTextBox.CaretPosition = oLastAddedCharRange.End;
                }
            }
        }

        /// <summary>
        /// Prüft, ob ein Anführungszeichen durch deutsche Anführungszeichen ersetzt werden soll/muss.
        /// </summary>
        /// <param name="oTextBox">Die zu prüfende TextBox.</param>
        public static void CheckQuotationReplace(TextBox oTextBox)
        {
            CheckQuotationReplace(oTextBox, null);
        }
        /// <summary>
        /// strPrefix is consulted only when the quote is the first character of the box. In that
        /// case it opens with „ if the prefix is null or empty or ends in a space or a new line.
        /// </summary>
        public static void CheckQuotationReplace(TextBox oTextBox, string strPrefix)
        {
            // The end of the selection is taken as the caret, and the character before it is the
            // one just typed. For example, text a" with the caret at 3 gives iLast 2 (the quote)
            // and iBefore 1 (the space), so the quote becomes „.
            int iStart = oTextBox.SelectionStart + oTextBox.SelectionLength;
            int iLast = iStart - 1;

            if (iLast >= 0)
            {
                char oLastChar = oTextBox.Text[iLast];
                if (oLastChar.Equals('"'))
                {
                    int iBefore = iLast - 1;
                    // Because && binds tighter than ||, the first clause covers a quote at index
                    // 0, judged by the prefix. The second clause covers a space directly before
                    // the quote.
                    if (iBefore < 0 && (string.IsNullOrEmpty(strPrefix) || strPrefix.EndsWith(" ") || strPrefix.EndsWith(Environment.NewLine)) || 
                        (iBefore >= 0 && oTextBox.Text[iBefore].Equals(' ')))
                    {
                        oTextBox.Select(iLast, 1);
                        oTextBox.SelectedText = "„";
                    }
                    else
                    {
                        oTextBox.Select(iLast, 1);
                        oTextBox.SelectedText = "”";
                    }
                    // Replacing one character with one keeps the text length, so iStart still lies
                    // just after the new quote, and the caret is put back there.
                    oTextBox.Select(iStart, 0);
                }
            }
        }

        #endregion public methods
    }
}
