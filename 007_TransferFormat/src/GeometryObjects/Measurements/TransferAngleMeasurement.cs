/*
 * Angle measurement exercise element that adds no fields of its own, so copying, merging and print
 * preparation all pass straight through to the measurement base class.
 */
using System;
using TransferFormat.ContentType;

namespace TransferFormat.GeometryObjects.Measurements
{
    [Serializable()]
    public class TransferAngleMeasurement : TransferMeasurementBase
    {
        public TransferAngleMeasurement()
        {
        }

        public override ExerciseElement Copy()
        {
            TransferAngleMeasurement oCopy = new TransferAngleMeasurement();
            this.DoCopy(oCopy);
            return oCopy;
        }

        protected void DoCopy(TransferAngleMeasurement oCopy)
        {
            base.DoCopy(oCopy);
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        public override void Merge(ExerciseElement oMergeobject)
        {
            // The as cast yields null for a null argument and for any element that is not an angle
            // measurement, so both cases end in the ArgumentNullException thrown by DoMerge.
            this.DoMerge(oMergeobject as TransferAngleMeasurement);
        }

        protected void DoMerge(TransferAngleMeasurement oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            else
            {
                base.DoMerge(oMergeobject);
            }
        }
    }
}
