/*
 * Declares the abstract base for straight-line figures and the concrete ray, neither of which adds
 * fields of its own. Their DoCopy, DoMerge and ModifyForPrint pass straight through to
 * LinedShapeBase, so a ray copies, merges and prints using the shared stroke and figure logic.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using System.Reflection.Emit;
using TransferFormat.Tools;
using TransferFormat.ContentType;
using log4net.Util;
using TransferFormat.Freehand;

namespace TransferFormat.GeometryObjects.Lines
{
	[Serializable]
	[XmlInclude(typeof(TransferParallelLine))]
    [XmlInclude(typeof(TransferPerpendicularLine))]
    [XmlInclude(typeof(TransferRay))]
    [XmlInclude(typeof(TransferLineTwoPoints))]
    [XmlInclude(typeof(TransferSegment))]
	public abstract class TransferLineBase : LinedShapeBase
	{
		#region Constructors
		/// <summary>
		/// Standard constructor for a Lien-object.
		/// </summary>
		public TransferLineBase()
		{
		}
		#endregion Constructors

		#region Methods
        /// <summary>
        /// Kept as a level in the DoCopy chain so that each class calls the level directly above
        /// it.
        /// </summary>
        protected void DoCopy(TransferLineBase oCopy)
        {
            base.DoCopy(oCopy);
        }

		protected void DoMerge(TransferLineBase oMergeobject)
		{
			if (oMergeobject == null)
				throw new ArgumentNullException("oMergeobject");
			base.DoMerge(oMergeobject as LinedShapeBase);
		}

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }
		#endregion Methods
    }

	[Serializable]
	public class TransferRay : TransferLineBase
	{
		public TransferRay()
		{
		}

		/// <summary>
		/// Erstellt eine Kopie dieses Objektes aller transportrelevanten Daten (keine aktuellen Daten).
		/// </summary>
		/// <returns></returns>
        public override ExerciseElement Copy()
        {
            // A fresh ray receives every inherited field through the DoCopy chain, down to
            // ExerciseElement.
            TransferRay oCopy = new TransferRay();
            DoCopy(oCopy);
            return oCopy;
        }

        /// <summary>
        /// Erstellt eine Kopie dieses Objektes (Verwendungszweck siehe MergeElements())
        /// </summary>
		protected void DoCopy(TransferRay oCopy)
        {
            base.DoCopy(oCopy as TransferLineBase);

        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

		public override void Merge(ExerciseElement oMergeobject)
		{
			// A non-ray argument becomes null through the cast, and DoMerge then throws
			// ArgumentNullException.
			DoMerge(oMergeobject as TransferRay);
		}

		protected void DoMerge(TransferRay oMergeobject)
		{
			if (oMergeobject == null)
				throw new ArgumentNullException("oMergeobject");

			base.DoMerge(oMergeobject as TransferLineBase);
		}
	}
}
