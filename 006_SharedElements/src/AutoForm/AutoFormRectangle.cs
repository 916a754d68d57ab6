/*
 * Draws a rectangle between two corner points as a WPF Path whose fill, stroke, stroke thickness
 * and dash settings are bound to this element's own properties. UpdatePosition turns the corners
 * into a normalized origin and size, then calls UpdateSize. UpdateSize writes that size into
 * m_oRect and the relative corners before the base update. UpdateShape then puts m_oRect into a
 * fresh geometry. All three do nothing while IsInitializing is true.
 */
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Data;

using TransferFormat.AutoForm;

namespace SharedElements.AutoForm {
	public class AutoFormRectangle : AutoFormAreaBase {

		/// <summary>
		/// Rect is a value type, so each RectangleGeometry gets a copy; changes here show on screen
		/// only after UpdateShape assigns a new geometry.
		/// </summary>
		private Rect m_oRect;

		public AutoFormRectangle(AutoFormContainer oAutoFormContainer, TransferAutoFormRectangle oTransferObject)
			: base(oAutoFormContainer, oTransferObject) {

		}

		#region override methods
		// Initialize and return the shape to be return 
		// by the Shape property
		protected override Shape InitializeShape() {

			m_oRect = new Rect();

			Path oPath = new Path() {
				Data = new RectangleGeometry() {
					Rect = m_oRect
				}
			};

			// make the associated shape properties work
			Binding oDashBinding = new Binding("StrokeDashArray");
			oDashBinding.Source = this;
			oPath.SetBinding(Path.StrokeDashArrayProperty, oDashBinding);

			Binding oFillBinding = new Binding("Fill");
			oFillBinding.Source = this;
			oPath.SetBinding(Path.FillProperty, oFillBinding);

			Binding oStrokeBinding = new Binding("Stroke");
			oStrokeBinding.Source = this;
			oPath.SetBinding(Path.StrokeProperty, oStrokeBinding);

			Binding oStrokeThickness = new Binding("StrokeThickness");
			oStrokeThickness.Source = this;
			oPath.SetBinding(Path.StrokeThicknessProperty, oStrokeThickness);
			return oPath;
		}

		// Update the position element 
		internal override void UpdatePosition() {
			if(IsInitializing == false) {
				// Corners may come in any order: TopLeft (50,10) and BottomRight (20,40) give
				// X=20, Y=10, Width=30, Height=30.
				X = TopLeft.X < BottomRight.X ? TopLeft.X : BottomRight.X;
				Y = TopLeft.Y < BottomRight.Y ? TopLeft.Y : BottomRight.Y;
				Width = Math.Abs(TopLeft.X - BottomRight.X);
				Height = Math.Abs(TopLeft.Y - BottomRight.Y);

				UpdateSize();
			}
		}

		// Update the size of this element 
		internal override void UpdateSize() {
			if(IsInitializing == false) {
				this.RelativeTopLeft = new Point(0, 0);
				this.RelativeBottomRight = new Point(Width, Height);

				// set the rect to size width/height
				m_oRect.Width = Width;
				m_oRect.Height = Height;

				base.UpdateSize();
			}
		}

		public override void UpdateShape() {
			if(IsInitializing == false) {
				// update basic shape properties
				base.UpdateShape();

				// update shape shape
				(this.Shape as Path).Data = new RectangleGeometry() {
					Rect = m_oRect
				};
			}
		}
		#endregion
	}
}
