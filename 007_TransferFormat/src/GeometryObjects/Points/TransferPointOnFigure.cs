/*
 * Draws a point that lies on a figure. Beyond its base class it only supplies its own default
 * color, and Copy, Merge and print preparation all delegate to the TransferPointBase logic.
 */
using System;
using System.Xml.Serialization;

using TransferFormat.ContentType;
using System.Windows.Media;

namespace TransferFormat.GeometryObjects.Points
{
	/// <summary>
	/// Zeichenoperation für einen Punkt, der auf einer Figur liegt.
	/// </summary>
	[Serializable]	//XML-Serialisierung ist aktiv! API-Änderungen müssen sich auch auf die XML-Serialisierung auswirken.
	public class TransferPointOnFigure : TransferPointBase
	{
		public TransferPointOnFigure()
		{
		}

		#region Methoden

		[XmlIgnore]
		public override System.Windows.Media.Brush DefaultColor
		{
			// Each read returns a new SolidColorBrush, so callers never share or mutate a common
			// instance. Reading the four components back from the same ARGB value yields exactly
			// that color.
			get
			{
				return new SolidColorBrush(System.Windows.Media.Color.FromArgb(System.Windows.Media.Color.FromArgb(0xff, 0xd9, 0x96, 0x94).A
					, System.Windows.Media.Color.FromArgb(0xff, 0xd9, 0x96, 0x94).R
					, System.Windows.Media.Color.FromArgb(0xff, 0xd9, 0x96, 0x94).G
					, System.Windows.Media.Color.FromArgb(0xff, 0xd9, 0x96, 0x94).B));
			}
		}

		public override ExerciseElement Copy()
		{
			TransferPointOnFigure oCopy = new TransferPointOnFigure();

			this.DoCopy(oCopy);

			return oCopy;
		}

		/// <summary>
		/// This class has no fields of its own, so copying is entirely the base copy.
		/// </summary>
		protected void DoCopy(TransferPointOnFigure oCopy)
		{
			base.DoCopy(oCopy);
		}

		public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
		{
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
		}

		/// <summary>
		/// Any element that is not a TransferPointOnFigure becomes null through the `as` cast and
		/// causes DoMerge to throw ArgumentNullException.
		/// </summary>
		public override void Merge(ExerciseElement oMergeobject)
		{
			this.DoMerge(oMergeobject as TransferPointOnFigure);
		}


		protected void DoMerge(TransferPointOnFigure oMergeobject)
		{
			if (oMergeobject == null)
				throw new ArgumentNullException("oMergeobject");

			base.DoMerge(oMergeobject);
		}

		#endregion Methoden
	}
}
