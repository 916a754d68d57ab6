using System;
using System.Windows;
using System.Windows.Controls;

namespace TransferFormat
{
    /// <summary>
    /// Diese Klasse definiert die Wortklasse für Begrenzer innerhalb von Sätzen in einem Printtemplate.
    /// </summary>
    [Serializable]
    public class Seperator : TextItem
    {
        /// <summary>
        /// Takes a Word. The call in Copy passes a Seperator, which compiles only if Seperator
        /// converts to Word.
        /// </summary>
        protected void DoCopy(Word oCopy)
        {
            base.DoCopy(oCopy);
        }

        /// <summary>
        /// Erstellt eine Kopie des Seperators.
        /// </summary>
        /// <returns>Kopie des Seperators</returns>
        public override TextItem Copy()
        {
            Seperator oCloneObject = new Seperator();
            this.DoCopy(oCloneObject);
            return oCloneObject;
        }

        /// <summary>
        /// Modifiziert ein Element entsprechend der Einstellungen im Druckdialog.
        /// </summary>
        /// <param name="bHideSolution">Soll die Lösung ausgeblendet werden</param>
        /// <param name="bHideBackground">Soll der Hintergrund ausgeblendet werden</param>
        /// <param name="bFontcolorBlack">Soll die Textfarbe auf Schwarz gesetzt werden</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        /// <summary>
        /// An argument that is not a Seperator becomes null and ends in ArgumentNullException.
        /// </summary>
        public override void Merge(TextItem oMergeobject)
        {
            this.DoMerge(oMergeobject as Seperator);
        }

        /// <summary>
        /// Declared for Word, so Merge reaches it with the cast Seperator, and a null argument
        /// throws.
        /// </summary>
        protected void DoMerge(Word oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            base.DoMerge(oMergeobject);
        }
    }
}
