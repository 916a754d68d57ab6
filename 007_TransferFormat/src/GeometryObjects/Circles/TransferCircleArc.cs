using System;
using System.Windows;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using TransferFormat.Tools;

namespace TransferFormat.GeometryObjects.Circles
{
    /// <summary>
    /// Arc shape with no state of its own; copy, print and merge are all done by
    /// TransferCircleBase.
    /// </summary>
    [Serializable]
    public class TransferCircleArc : TransferCircleBase
    {
        public TransferCircleArc()
        { }

        /// <summary>
        /// Erstellt eine Kopie des Objektes.
        /// </summary>
        /// <returns>Kopie des TransferCircleArc Objektes</returns>
        public override ExerciseElement Copy()
        {
            TransferCircleArc oCloneObject = new TransferCircleArc();

            this.DoCopy(oCloneObject);

            return oCloneObject;
        }

        protected void DoCopy(TransferCircleArc oCopy)
        {
            base.DoCopy(oCopy);
        }

        /// <summary>
        /// Modifiziert ein Element entsprechend der Einstellungen im Druckdialog.
        /// </summary>
        /// <param name="bHideSolution">Soll die Lösung ausgeblendet werden</param>
        /// <param name="bHideBackground">Soll der Hintergrund ausgeblendet werden (nicht genutzt)</param>
        /// <param name="bFontcolorBlack">Soll die Textfarbe auf Schwarz gesetzt werden</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        public override void Merge(ExerciseElement oMergeobject)
        {
            // An argument that is not a TransferCircleArc becomes null and ends in
            // ArgumentNullException.
            this.DoMerge(oMergeobject as TransferCircleArc);
        }

        protected void DoMerge(TransferCircleArc oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
        
            base.DoMerge(oMergeobject);
        }

    }
}
