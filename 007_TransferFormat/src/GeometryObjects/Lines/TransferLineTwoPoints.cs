using System;
using System.Xml.Serialization;

using TransferFormat.ContentType;

namespace TransferFormat.GeometryObjects.Lines
{
	/// <summary>
	/// Zeichenoperation für eine Linie, die immer zwischen zwei Punkten aufgespannt ist.
	/// </summary>
	[Serializable]	//XML-Serialisierung ist aktiv! API-Änderungen müssen sich auch auf die XML-Serialisierung auswirken.
	public class TransferLineTwoPoints : TransferLineBase
	{
		public TransferLineTwoPoints()
		{
		}

		#region Methoden

		/// <summary>
		/// Adds no state of its own; everything goes through TransferLineBase.
		/// </summary>
		public override ExerciseElement Copy()
		{
			TransferLineTwoPoints oCopy = new TransferLineTwoPoints();

			this.DoCopy(oCopy);

			return oCopy;
		}

		protected void DoCopy(TransferLineTwoPoints oCopy)
		{
			base.DoCopy(oCopy);
		}

		public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
		{
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
		}

		public override void Merge(ExerciseElement oMergeobject)
		{
			// A merge source of any other type becomes null after the cast and throws
			// ArgumentNullException.
			this.DoMerge(oMergeobject as TransferLineTwoPoints);
		}


		protected void DoMerge(TransferLineTwoPoints oMergeobject)
		{
			if (oMergeobject == null)
				throw new ArgumentNullException("oMergeobject");

			base.DoMerge(oMergeobject);
		}

		#endregion Methoden
	}
}
