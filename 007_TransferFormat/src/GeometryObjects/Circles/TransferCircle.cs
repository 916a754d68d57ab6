/*
 * Circle element that adds no state of its own to TransferCircleBase. Copy builds a new
 * TransferCircle and fills it through the base DoCopy, and print preparation is the base version.
 * Merge casts its source and runs the base merge after a null check.
 */
using System;

namespace TransferFormat.GeometryObjects.Circles
{
    [Serializable]
    public class TransferCircle : TransferCircleBase
    {
        public override TransferFormat.ContentType.ExerciseElement Copy()
        {
            var oTransferCircle = new TransferCircle();
            DoCopy(oTransferCircle);
            return oTransferCircle;
        }

        protected void DoCopy(TransferCircle oCopy)
        {
            base.DoCopy(oCopy);
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, TransferFormat.PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }
        public override void Merge(ContentType.ExerciseElement oMergeobject)
        {
            // A source that is not a TransferCircle becomes null here, and DoMerge then throws
            // ArgumentNullException.
            DoMerge(oMergeobject as TransferCircle);
        }
        protected void DoMerge(TransferCircle oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
        }
    }
}
