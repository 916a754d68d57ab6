/*
 * Represents a perpendicular line in the exercise transfer format. It adds no state of its own, so
 * copying, preparing for print and merging each fix the concrete type and then hand the work to
 * TransferLineBase.
 */
using System;
using TransferFormat.ContentType;

namespace TransferFormat.GeometryObjects.Lines
{
    [Serializable]
    public class TransferPerpendicularLine : TransferLineBase
    {
        #region Konstruktoren

        public TransferPerpendicularLine() 
        { }

        #endregion

        #region ICopy<ExerciseElement> Member - Methods
        public override ExerciseElement Copy()
        {
            // The concrete subtype is created first so that the copy stays a
            // TransferPerpendicularLine, and DoCopy then fills it from the base's fields.
            TransferPerpendicularLine oCopy = new TransferPerpendicularLine();
            this.DoCopy(oCopy);
            return oCopy;
        }

        protected void DoCopy(TransferPerpendicularLine oCopy)
        {
            base.DoCopy(oCopy);
        }
        #endregion

        #region IExerciseContentElement Member

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        #endregion

        #region IMerge Member

        public override void Merge(ExerciseElement oMergeobject)
        {
            // The as cast yields null for any other element type, including other kinds of line,
            // and DoMerge then throws ArgumentNullException instead of merging anything.
            this.DoMerge(oMergeobject as TransferPerpendicularLine);
        }

        protected void DoMerge(TransferPerpendicularLine oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            base.DoMerge(oMergeobject);
        }
        #endregion
    }
}
