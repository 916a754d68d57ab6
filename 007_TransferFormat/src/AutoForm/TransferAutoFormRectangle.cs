/*
 * Rectangle kind of auto-form area with no state of its own. Copy creates a new rectangle and lets
 * the base class copy the shared members; Merge checks the source type and then forwards to the
 * base merge.
 */
using System;
using TransferFormat.ContentType;

namespace TransferFormat.AutoForm
{
    [Serializable]
    public class TransferAutoFormRectangle : TransferAutoFormArea
    {
        #region Public/Protected Methoden

		public override ExerciseElement Copy()
		{
			TransferAutoFormRectangle oReturn = new TransferAutoFormRectangle();
			this.DoCopy(oReturn);

			return oReturn;
		}

        protected void DoCopy(TransferAutoFormRectangle oCopy)
        {
            base.DoCopy(oCopy);
        }

        public override void Merge(ExerciseElement oMergeobject)
        {
            // A source that is not a rectangle becomes null through the as cast, so DoMerge throws
            // ArgumentNullException.
            this.DoMerge(oMergeobject as TransferAutoFormRectangle);
        }

        protected void DoMerge(TransferAutoFormRectangle oMergeobject)
        {
            if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);
        }

        #endregion
    }
}
