/*
 * Mid point geometry object that adds no state of its own on top of TransferPointBase. It supplies
 * a fixed default color. For copying, print changes and merging, it creates or type-checks a
 * TransferMidPoint and then hands the work to the base class.
 */
using System;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.ContentType;

namespace TransferFormat.GeometryObjects.Points
{
    [Serializable]
    public class TransferMidPoint : TransferPointBase
	{
		#region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferMidPoint"/> class.
        /// </summary>
        public TransferMidPoint()
        {
        }

		#endregion

		#region Properties

		/// <summary>
		/// Returns a new, unfrozen brush on every call, so a caller that changes it affects no
		/// other point; XmlIgnore keeps it out of serialization.
		/// </summary>
		[XmlIgnore]
        public override Brush DefaultColor
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 00, 176, 80));
            }
        }

        #endregion

        #region Public/Protected Methoden

        /// <summary>
        /// Copy this instance.
        /// </summary>
        /// <returns></returns>
        public override ExerciseElement Copy()
        {
            TransferMidPoint oReturn = new TransferMidPoint();
            this.DoCopy(oReturn);

            return oReturn;
        }

        /// <summary>
        /// Does the copy.
        /// </summary>
        /// <param name="oCopy">The o copy.</param>
        protected void DoCopy(TransferMidPoint oCopy)
        {
            base.DoCopy(oCopy);
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        public override void Merge(ExerciseElement oMergeobject)
        {
            // A source of another type becomes null through the as cast, so DoMerge throws
            // ArgumentNullException instead of merging.
            this.DoMerge(oMergeobject as TransferMidPoint);
        }

        protected void DoMerge(TransferMidPoint oMergeobject)
        {
            if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);
        }

        #endregion
    }
}
