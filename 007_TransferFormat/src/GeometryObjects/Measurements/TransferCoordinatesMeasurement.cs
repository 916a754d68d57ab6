/*
 * A measurement type with no state of its own: Copy builds a new instance and lets the base class
 * fill it, and ModifyForPrint passes straight to the base. Merge accepts only another
 * TransferCoordinatesMeasurement.
 */
using System;
using TransferFormat.Tools;

namespace TransferFormat.GeometryObjects.Measurements
{
    [Serializable]
    public class TransferCoordinatesMeasurement: TransferMeasurementBase
    {
        public TransferCoordinatesMeasurement() : base() { }

        public override TransferFormat.ContentType.ExerciseElement Copy()
        {
            TransferCoordinatesMeasurement oCopy = new TransferCoordinatesMeasurement();
            DoCopy(oCopy);
            return oCopy;
        }

        protected void DoCopy(TransferCoordinatesMeasurement oCopy)
        {
            base.DoCopy(oCopy);
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        public override void Merge(TransferFormat.ContentType.ExerciseElement oMergeobject)
        {
            // 'as' turns a null or differently typed element into null, which DoMerge rejects with
            // ArgumentNullException before the base merge runs.
            DoMerge(oMergeobject as TransferCoordinatesMeasurement);
        }

        protected void DoMerge(TransferCoordinatesMeasurement oMergeobject)
        {
            if (oMergeobject == null)
                throw new System.ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);
        }
    }
}
