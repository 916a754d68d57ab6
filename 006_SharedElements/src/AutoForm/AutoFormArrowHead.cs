using System.Reflection;
using System.Windows;
using System.Windows.Media;


namespace SharedElements.AutoForm
{
    /// <summary>
    /// Pfeilspitze für die Anzeige von Pfeilrändern bei AutoFormConnectors.
    /// Wurde noch nicht vollendet.
    /// </summary>
    public class AutoFormArrowHead : FrameworkElement
    {
        #region Constructor

        /// <summary>
        /// Default Konstruktor.
        /// </summary>
        public AutoFormArrowHead()
        {
            // Every instance starts with an empty figure, so PathFigure is not null after either
            // constructor.
            PathFigure = new PathFigure();
        }

        /// <summary>
        /// Konstruktor für die Erstellung einer Pfeilspitze.
        /// </summary>
        /// <param name="ptPeak">Spitze</param>
        /// <param name="ptOrigin">Ursprung</param>
        public AutoFormArrowHead(Point ptPeak, Point ptOrigin) : this()
        {
            // The parameterless constructor has already run, so PathFigure exists before Peak and
            // Origin are set.
            Peak = ptPeak;
            Origin = ptOrigin;
        }

        #endregion 


        #region Properties
        #region PathProperty

        /// <summary>
        /// The owner type is read via reflection from the static initializer, which here resolves
        /// to AutoFormArrowHead.
        /// </summary>
        public static readonly DependencyProperty PathFigureProperty = DependencyProperty.Register(
            "PathFigure",
            typeof(PathFigure),
            MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(null)
        );

        /// <summary>
        /// Die Form des Pfeiles.
        /// </summary>
        public PathFigure PathFigure
        {
            get { return (PathFigure)GetValue(PathFigureProperty); }
            set { SetValue(PathFigureProperty, value); }
        }

        #endregion

        #region PeakProperty

        public static readonly DependencyProperty PeakProperty = DependencyProperty.Register(
            "Peak",
            typeof(Point),
            MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(new Point())
        );

        /// <summary>
        /// Spitze des Pfeiles.
        /// </summary>
        public Point Peak
        {
            get { return (Point)GetValue(PeakProperty); }
            set { SetValue(PeakProperty, value); }
        }

        #endregion
        #region OriginProperty

        public static readonly DependencyProperty OriginProperty = DependencyProperty.Register(
            "Origin",
            typeof(Point),
            MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(new Point())
        );

        /// <summary>
        /// Ursprung der Pfeilspitze.
        /// </summary>
        public Point Origin
        {
            get { return (Point)GetValue(OriginProperty); }
            set { SetValue(OriginProperty, value); }
        }

        #endregion
        #endregion


        #region Functions

        /// <summary>
        /// Initialisiert die Pfeilform.
        /// </summary>
        /// <returns>Die erstellte Pfeilform.</returns>
        protected virtual PathFigure InitializePath()
        {
            // The base shape is an empty figure with no segments. Derived classes override this
            // method to build the real arrow from Peak and Origin.
            PathFigure path = new PathFigure();
            return path;
        }

        /// <summary>
        /// Erstellt eine neue Pfeilform.
        /// </summary>
        public void UpdatePath()
        {
            // This replaces the whole figure rather than changing it, so anything bound to
            // PathFigure sees a new instance.
            PathFigure = InitializePath();
        }

        #endregion
    }
}
