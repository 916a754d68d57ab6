using System.Windows;
using System.Windows.Media;

namespace SharedElements.AutoForm
{
    /// <summary>
    /// This class represents the ArrowHead of the Autoform's controlband.
    /// </summary>
    public class AutoFormFilledArrowHead : AutoFormArrowHead
    {

        #region constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public AutoFormFilledArrowHead()
        {
            
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ptPeak">Position of the peak.</param>
        /// <param name="ptOrigin">Position of the origin.</param>
        /// <param name="dWidth">Width of this stencil</param>
        /// <param name="dHeight">Height of this stencil</param>
        public AutoFormFilledArrowHead(Point ptPeak, Point ptOrigin, double dWidth, double dHeight) : base(ptPeak, ptOrigin)
        {
            Width = dWidth;
            Height = dHeight;
			// The path can only be built once Width and Height are set, because the base
			// constructor receives only peak and origin.
			PathFigure = InitializePath();
		}

        #endregion

        #region public/private methods

        /// <summary>
        /// Updates the path according to the members peak and origin.
        /// </summary>
        protected override PathFigure InitializePath()
        {
            // define the direction toward the origin and a normal which points to the left
            var direction	= new Vector(Origin.X	- Peak.X,	Origin.Y - Peak.Y);
            // If peak and origin coincide the vector is zero and Normalize yields NaN components,
            // so every derived point becomes NaN.
            direction.Normalize();
            // Rotating the direction by 90 degrees gives the sideways axis; for peak (0,0) and
            // origin (10,0) the normal is (0,1).
            var normal		= new Vector(- (Origin.Y - Peak.Y),	Origin.X - Peak.X);
            normal.Normalize();

            // create points to the left and right of the origin
            var ptLeft	= new Point(Peak.X - (-direction.X * Height) + normal.X * Width, 
                Peak.Y - (-direction.Y * Height) + normal.Y * Width);
            // Both side points sit Height along the direction toward the origin and Width to
            // either side; with peak (0,0), origin (10,0), Width 3, Height 5 they are (5,3) and
            // (5,-3).
            var ptRight	= new Point(Peak.X - ( direction.X * -Height) - normal.X * Width, 
                Peak.Y - (-direction.Y * Height) - normal.Y * Width);

            // create the filled arrowhead from three points
            var arrowHead = new PathFigure();
            // Closing the figure adds the third edge from the right point back to the peak, so
            // only two segments are added.
            arrowHead.IsClosed              = true;
            // IsFilled makes the triangle solid when drawn, which is what separates this class
            // from the default arrowhead.
            arrowHead.IsFilled              = true;
            arrowHead.StartPoint			= Peak;
            arrowHead.Segments				= new PathSegmentCollection();
            arrowHead.Segments.Add(new LineSegment(ptLeft,  true));
            arrowHead.Segments.Add(new LineSegment(ptRight, true));
            return arrowHead;
        }
        #endregion
    }
}
