using System.Windows;
using System.Windows.Media;

namespace SharedElements.AutoForm
{
    /// <summary>
    /// this class represents the ArrowHead of the Autoform's controlband.
    /// </summary>
    public class AutoFormDefaultArrowHead : AutoFormArrowHead
	{

        #region constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public AutoFormDefaultArrowHead()
        {
            
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ptPeak">Position of the peak.</param>
        /// <param name="ptOrigin">Position of the origin.</param>
        /// <param name="dWidth">Width of this stencil</param>
        /// <param name="dHeight">Height of this stencil</param>
        public AutoFormDefaultArrowHead(Point ptPeak, Point ptOrigin, double dWidth, double dHeight) : base(ptPeak, ptOrigin)
        {
            Width = dWidth;
            Height = dHeight;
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
            var normal		= new Vector(- (Origin.Y - Peak.Y),	Origin.X - Peak.X);
            normal.Normalize();

            // create points to the left and right of the origin
            var ptLeft	= new Point(Peak.X - (-direction.X * Height) + normal.X * Width, 
                Peak.Y - (-direction.Y * Height) + normal.Y * Width);
            // Same geometry as the filled arrowhead: with peak (0,0), origin (10,0), Width 3 and
            // Height 5 the side points are (5,3) and (5,-3).
            var ptRight	= new Point(Peak.X - ( direction.X * -Height) - normal.X * Width, 
                Peak.Y - (-direction.Y * Height) - normal.Y * Width);

            // create the unfilled arrowhead from three points
            var arrowHead				= new PathFigure();
            arrowHead.IsClosed          = true;
            // Left unfilled so only the outline is drawn.
            arrowHead.IsFilled          = false;
			arrowHead.StartPoint		= Peak;
			arrowHead.Segments			= new PathSegmentCollection();
			arrowHead.Segments.Add(new LineSegment(ptLeft,  true));
			// The second segment is not stroked, so the base edge from left to right stays
			// invisible; closing then strokes right back to the peak, leaving an open V.
			arrowHead.Segments.Add(new LineSegment(ptRight, false));
            return arrowHead;
        }
        #endregion
    }
}
