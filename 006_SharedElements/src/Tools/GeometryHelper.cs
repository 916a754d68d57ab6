using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using DynamicGeometry;
using SharedElements.Converter;
using TransferFormat.GeometryObjects;
using TransferFormat.GeometryObjects.Circles;
using TransferFormat.GeometryObjects.Lines;
using TransferFormat.GeometryObjects.Measurements;
using TransferFormat.GeometryObjects.Points;
using TransferFormat.GeometryObjects.Shapes;
using TransferFormat.ContentType;
using TransferFormat.Freehand;
using Drawing = DynamicGeometry.Drawing;
using Math = System.Math;

namespace SharedElements.Tools
{
    /// <summary>
    /// Helper class with methods for computing and referencing stuff related to the geometry assistant.
    /// </summary>
    public sealed partial class GeometryHelper
    {
        #region events

        /// <summary>
        /// Event indicating that a figure was deleted when trying to convert the line type (solid, dashed, dotted).
        /// </summary>
        public static event EventHandler FigureDeletedByConverting;

        /// <summary>
        /// Event indicating that a figure was created when trying to convert the line type (solid, dashed, dotted).
        /// </summary>
        public static event EventHandler FigureCreatedByConverting;

        #endregion

        #region methods

        /// <summary>
        /// Transforms a point in Screen-Coordinates to a point in Drawing-Coordinates.
        /// </summary>
        /// <param name="ptPhysical">Physical Point</param>
        /// <returns>Logical Point</returns>
        public static Point PhysicalPointToLogical(Point ptPhysical, Drawing oDrawing)
        {
            // With no drawing the two coordinate spaces are treated as identical and the point
            // passes through unchanged.
            if (oDrawing == null)
            {
                return ptPhysical;
            }
            else
            {
                return oDrawing.CoordinateSystem.ToLogical(ptPhysical);
            }
        }

        /// <summary>
        /// Transforms a point in Drawing-Coordinates back into Screen-Coordinates.
        /// </summary>
        /// <param name="ptLogical">Logical Point</param>
        /// <returns>Physical Point</returns>
        public static Point LogicalPointToPhysical(Point ptLogical, Drawing oDrawing)
        {
            // Mirrors PhysicalPointToLogical: a null drawing returns the input point as it is.
            if (oDrawing == null)
            {
                return ptLogical;
            }
            else
            {
                return oDrawing.CoordinateSystem.ToPhysical(ptLogical);
            }
        }

        /// <summary>
        /// Transforms a physical point into a logical point and rounds the coordinates of the resulting logical point down
        /// to the full integer value. After that the logical point ist converted into physical coordinates.
        /// </summary>
        /// <param name="ptPhysical">Point in Screen-Coordinates</param>
        /// <returns>Point in Screen-Coordinates which is snapped to the next logical coordinate</returns>
        public static Point GetPhysicalSnapCoordinates(Point ptPhysical, Drawing oDrawing)
        {
            // Without a drawing there is no coordinate system, so the point is returned unchanged
            // and no snapping takes place.
            if (oDrawing == null)
            {
                return ptPhysical;
            }
            Point ptLogical = GeometryHelper.PhysicalPointToLogical(ptPhysical, oDrawing);
            // Math.Round with no MidpointRounding argument rounds halves to the even neighbour, so
            // 2.5 snaps to 2 and 3.5 snaps to 4. Snapping happens in logical units, so one grid
            // step is one logical unit whatever the zoom.
            Point ptRounded = new Point(Math.Round(ptLogical.X, 0), Math.Round(ptLogical.Y, 0));
            return GeometryHelper.LogicalPointToPhysical(ptRounded, oDrawing);
        }

        /// <summary>
        /// Transforms a physical point into a logical point and rounds the coordinates of the resulting logical point down
        /// to the full integer value. After that the logical point ist converted into physical coordinates.
        /// </summary>
        /// <param name="ptPhysical">Point in Screen-Coordinates</param>
        /// <param name="iHorzDirection">int indicating the horizontal direction where the rouding happens. Can be -1,0,+1, where the 0 means no rounding.</param>
        /// <param name="iVertDirection">int indicating the horizontal direction where the rouding happens. Can be -1,0,+1, where the 0 means no rounding.</param>
        /// <returns>Point in Screen-Coordinates which is snapped to the next logical coordinate</returns>
        public static Point GetPhysicalSnapCoordinates(Point ptPhysical, Drawing oDrawing, int iHorzDirection, int iVertDirection)
        {
            if (oDrawing == null)
            {
                return ptPhysical;
            }
            Point ptLogical = GeometryHelper.PhysicalPointToLogical(ptPhysical, oDrawing);
            double x;
            // Any negative value counts as -1 and any positive value as +1 for choosing Floor or
            // Ceiling, but the increment below adds the raw value, so a direction of 2 on an exact
            // grid value moves two units.
            if (iHorzDirection < 0)
            {
                x = Math.Floor(ptLogical.X);
            }
            else if (iHorzDirection == 0)
            {
                x = Math.Round(ptLogical.X, 0);
            }
            else
            {
                x = Math.Ceiling(ptLogical.X);
            }
            double y;
            // The vertical mapping is the reverse of the horizontal one, as physical Y grows
            // downward: a negative iVertDirection rounds the logical Y up (Ceiling) and a positive
            // one rounds it down (Floor). Example: Y = 2.3 with -1 gives 3, with +1 gives 2.
            if (iVertDirection < 0)
            {
                y = Math.Ceiling(ptLogical.Y);
            }
            else if (iVertDirection == 0)
            {
                y = Math.Round(ptLogical.Y, 0);
            }
            else
            {
                y = Math.Floor(ptLogical.Y);
            }
            // When the logical value already lies exactly on a whole number, rounding cannot move
            // it, so the point is stepped one grid unit in the requested direction instead.
            // Example: x = 3.0 with iHorzDirection = +1 gives Ceiling 3, equal to x, so the result
            // is 4; x = 3.2 with +1 gives 4 without this step. With direction 0 the addition
            // changes nothing.
            if (x == ptLogical.X)
            {
                x = x + iHorzDirection;
            }
            if (y == ptLogical.Y)
            {
                y = y - iVertDirection;
            }
            Point ptRounded = new Point(x, y);
            return GeometryHelper.LogicalPointToPhysical(ptRounded, oDrawing);
        }

        /// <summary>
        /// deslects all geometry objects
        /// </summary>
        /// <param name="oSelectedFigures"></param>
        /// <param name="oDrawing"></param>
        public static void DeselectAllGeometryObjects(ref IEnumerable<IFigure> oSelectedFigures, Drawing oDrawing)
        {
            // firstly remove all dependency highlights
            if (oDrawing != null)
            {
                // Dependency highlights are removed even when there is no selection, but only if a
                // drawing is given.
                oDrawing.RemoveAllDependencyHighlights();
            }
            // Count() walks the whole sequence once before the loop walks it again, so a lazily
            // built sequence is evaluated twice.
            if (oSelectedFigures != null && oSelectedFigures.Count() > 0)
            {
                foreach (IFigure oFigure in oSelectedFigures)
                {
                    if (oFigure != null)
                    {
                        oFigure.DisplaySelectionState(false);
                    }
                }
                // The caller's reference is cleared only when the list held at least one entry; an
                // empty list is left as it is. Null entries in the list are skipped.
                oSelectedFigures = null;
            }
        }

        /// <summary>
        /// selects all geometry objects in the supplied list
        /// </summary>
        /// <param name="oSelectedFigures"></param>
        public static void SelectGeometryObjects(IEnumerable<IFigure> oSelectedFigures)
        {
            // A null or empty list does nothing; null entries are skipped.
            if (oSelectedFigures != null && oSelectedFigures.Count() > 0)
            {
                foreach (IFigure oFigure in oSelectedFigures)
                {
                    if (oFigure != null)
                    {
                        oFigure.DisplaySelectionState(true);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the geometry object new databindings according to concrete subclass of the FigureBase
        /// </summary>
        /// <param name="oNewFigure">the FigureBase element where a data object is added</param>
        /// <param name="oFontNameConverter">Font name converter to use for the font name representation</param>
        /// <param name="oDefaultLineColor">a default line color</param>
        /// <param name="oDefaultTextColor">a default text color</param>
        /// <param name="oDefaultFillColor">a default fill color</param>
        /// <param name="strDefaultFontName">a default font name</param>
        /// <param name="dDefaultFontSize">a default font size</param>
        public static void AddDataObjectToFigure(FigureBase oNewFigure, IValueConverter oFontNameConverter,
            Brush oDefaultLineColor, Brush oDefaultTextColor,
            Brush oDefaultFillColor, string strDefaultFontName, double dDefaultFontSize)
        {
            if (oNewFigure != null)
            {
                PointBase pointBase1 = oNewFigure as PointBase;
                LineBase lineBase = oNewFigure as LineBase;
                CircleBase circleBase = oNewFigure as CircleBase;
                PolygonBase polygonBase = oNewFigure as PolygonBase;
                MeasurementBase measurementBase = oNewFigure as MeasurementBase;
                AngleArc angleArc = oNewFigure as AngleArc;
                // The first matching type wins, so a figure that is more than one of these base
                // types gets only the first branch's bindings.
                if (pointBase1 != null)
                {
                    SetPointBindings(pointBase1);
                }
                else if (lineBase != null)
                {
                    SetLineBindings(lineBase, oDefaultLineColor);
                }
                else if (circleBase != null)
                {
                    // A null fill colour leaves the transfer object's own fill colour in place;
                    // SetCircleBindings only overwrites it when a value is given.
                    SetCircleBindings(circleBase, oDefaultLineColor, null);
                }
                else if (polygonBase != null)
                {
                    // data reference of geometric object and it's default properties are set accordingly
                    SetPolygonBindings(polygonBase, oDefaultFillColor);
                }
                else if (measurementBase != null)
                {
                    SetMeasurementBindings(measurementBase, oFontNameConverter, oDefaultTextColor,
                        strDefaultFontName, dDefaultFontSize);
                }
                else if (angleArc != null)
                {
                    SetAngleArcBindings(angleArc, oDefaultFillColor);
                }
                // commons
                SetGeneralFigureBindings(oNewFigure);
            }
        }

        /// <summary>
        /// Adds the general bindings for the geometry object
        /// </summary>
        /// <param name="oNewFigure">the geometry object</param>
        public static void SetGeneralFigureBindings(FigureBase oNewFigure)
        {
            // Data is read back here, so this only does anything after a type-specific
            // Set...Bindings call has stored a TransferFigureBase in Data; a figure whose type
            // matched none of them is left without general bindings.
            TransferFigureBase tFigureBase = oNewFigure.Data as TransferFigureBase;
            if (tFigureBase != null)
            {
                // add name
                tFigureBase.Name = oNewFigure.Name;
                AddGeneralFigureBindings(oNewFigure, tFigureBase);
            }
        }

        /// <summary>
        /// Adds the general bindings for the geometry object
        /// </summary>
        /// <param name="oNewFigure">the geometry object</param>
        /// <param name="oData">the data object</param>
        public static void AddGeneralFigureBindings(FigureBase oNewFigure, TransferFigureBase oData)
        {
            // Replaces any previous Data, so the figure always points to the object whose
            // properties the bindings use.
            oNewFigure.Data = oData;
            // Name property
            Binding bindingName = new Binding("Name");
            bindingName.Source = oData;
            bindingName.Mode = BindingMode.TwoWay;
            bindingName.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oNewFigure.SetBinding(FrameworkElement.NameProperty, bindingName);
            // isPartOfSolution
            Binding bindingIsPartOfSolution = new Binding("IsPartOfSolution");
            bindingIsPartOfSolution.Source = oData;
            bindingIsPartOfSolution.Mode = BindingMode.TwoWay;
            bindingIsPartOfSolution.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oNewFigure.SetBinding(FigureBase.IsPartOfSolutionProperty, bindingIsPartOfSolution);
            //// IsVisibleForStudent
            Binding bindingisVisibleForStudent = new Binding("IsVisibleForStudent");
            bindingisVisibleForStudent.Source = oData;
            // OneWay with a negating converter: IsVisibleForStudent true sets DisplayAsHidden
            // false and the reverse; changes on the figure never flow back into the data.
            bindingisVisibleForStudent.Mode = BindingMode.OneWay;
            bindingisVisibleForStudent.Converter = new NegateBooleanConverter();
            oNewFigure.SetBinding(FigureBase.DisplayAsHiddenProperty, bindingisVisibleForStudent);
            //// DependentCount
            Binding bindingDependentsCount = new Binding("DependentsCount");
            bindingDependentsCount.Source = oData;
            // OneWayToSource: the figure's dependents count is written into the data object, and a
            // value set on the data is never pushed onto the figure.
            bindingDependentsCount.Mode = BindingMode.OneWayToSource;
            bindingDependentsCount.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oNewFigure.SetBinding(FigureBase.DependentsCountProperty, bindingDependentsCount);
            //// ResetVisible
            Binding bindingResetVisible = new Binding("Visible");
            bindingResetVisible.Source = oData;
            bindingResetVisible.Mode = BindingMode.TwoWay;
            bindingResetVisible.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oNewFigure.SetBinding(FigureBase.VisibleProperty, bindingResetVisible);
        }

        /// <summary>
        /// Adds all data binding to PointBase objects
        /// </summary>
        /// <param name="oPoint">The concrete geometry object</param>
        public static void SetPointBindings(PointBase oPoint)
        {
            TransferPointBase tPointBase = null;
            // Only the first matching check is taken, so a more specific point type has to stay
            // ahead of any type it derives from.
            if (oPoint is PointOnFigure)
            {
                tPointBase = new TransferPointOnFigure();
            }
            else if (oPoint is FreePoint)
            {
                tPointBase = new TransferFreePoint();
            }
            else if (oPoint is MidPoint)
            {
                tPointBase = new TransferMidPoint();
            }
            else if (oPoint is SymmPoint)
            {
                tPointBase = new TransferSymmPoint();
            }
            else if (oPoint is IntersectionPoint)
            {
                tPointBase = new TransferIntersectionPoint();
            }
            else if (oPoint is ReflectedPoint)
            {
                tPointBase = new TransferReflectionPoint();
            }
            // Point types not listed above get no transfer object, no Data and no bindings.
            if (tPointBase != null)
            {
                // Coordinates and label are copied from the figure into the new transfer object
                // before binding, because a TwoWay binding first writes the source value into the
                // target; without the copy the point would take the transfer object's default
                // coordinates and label.
                tPointBase.Coordinates = oPoint.Coordinates;
                tPointBase.Label = oPoint.Label;
                AddPointBindings(oPoint, tPointBase);
            }
        }

        /// <summary>
        /// Sets all data bindings for a PointBase element
        /// </summary>
        /// <param name="oPoint">The PointBase element</param>
        /// <param name="oTransferPointBase">And the corresponding transfer object.</param>
        public static void SetPointBindings(PointBase oPoint, TransferPointBase oTransferPointBase)
        {
            TransferPointBase tPointBase = null;
            // concrete classes
            if (oPoint is PointOnFigure)
            {
                tPointBase = new TransferPointOnFigure();
            }
            else if (oPoint is FreePoint)
            {
                tPointBase = new TransferFreePoint();
            }
            else if (oPoint is MidPoint)
            {
                tPointBase = new TransferMidPoint();
            }
            else if (oPoint is SymmPoint)
            {
                tPointBase = new TransferSymmPoint();
            }
            else if (oPoint is IntersectionPoint)
            {
                tPointBase = new TransferIntersectionPoint();
            }
            else if (oPoint is ReflectedPoint)
            {
                tPointBase = new TransferReflectionPoint();
            }
            if (tPointBase != null)
            {
                // This overload ignores the type of oTransferPointBase and builds a fresh transfer
                // object matching the figure's type, copying only coordinates, label and label
                // control name from it; other values of the passed object are not carried over.
                // oTransferPointBase must not be null when the figure type matches.
                tPointBase.Coordinates = oTransferPointBase.Coordinates;
                tPointBase.Label = oTransferPointBase.Label;
                tPointBase.LabelControlName = oTransferPointBase.LabelControlName;
              AddPointBindings(oPoint, tPointBase);
            }
        }

        /// <summary>
        /// Adds the data binding and the data object for a PointBase geometry element
        /// </summary>
        /// <param name="oPoint">the geomtry element</param>
        /// <param name="oPointData">the data</param>
        public static void AddPointBindings(PointBase oPoint, TransferPointBase oPointData)
        {
            // Data is set before the bindings so that the figure and its bindings share one
            // transfer object.
            oPoint.Data = oPointData;
            // coordinates
            Binding bindingCoordinates = new Binding("Coordinates");
            bindingCoordinates.Source = oPointData;
            bindingCoordinates.Mode = BindingMode.TwoWay;
            bindingCoordinates.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oPoint.SetBinding(PointBase.CoordinatesProperty, bindingCoordinates);

            // Label
            Binding bindingLabel = new Binding("Label");
            bindingLabel.Source = oPointData;
            bindingLabel.Mode = BindingMode.TwoWay;
            bindingLabel.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oPoint.SetBinding(PointBase.LabelProperty, bindingLabel);

            // Color
            Binding bindingColor = new Binding("Color");
            bindingColor.Source = oPointData;
            bindingColor.Mode = BindingMode.TwoWay;
            bindingColor.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oPoint.SetBinding(PointBase.ColorProperty, bindingColor);
        }

        /// <summary>
        /// Sets all databindings, type specific figure bindings and transfer objects
        /// for a LineBase geometry object
        /// </summary>
        /// <param name="oLine">the corresponding geometry line object</param>
        /// <param name="oDefaultColor">default color for lines</param>
        public static void SetLineBindings(LineBase oLine, Brush oDefaultColor)
        {
            TransferLineBase tLineBase = null;
            // Concrete classes
            if (oLine is Segment)
            {
                tLineBase = new TransferSegment();
            }
            else if (oLine is Ray)
            {
                tLineBase = new TransferRay();
            }
            else if (oLine is LineTwoPoints)
            {
                tLineBase = new TransferLineTwoPoints();
            }
            else if (oLine is PerpendicularLine)
            {
                tLineBase = new TransferPerpendicularLine();
            }
            else if (oLine is ParallelLine)
            {
                tLineBase = new TransferParallelLine();
            }
            // Only lines of one of the listed types get a transfer object; other line types keep
            // no Data and no bindings.
            if (tLineBase != null)
            {
                // default values
                tLineBase.Color = oDefaultColor;
                AddLineBindings(oLine, tLineBase);
            }
        }

        /// <summary>
        /// Adds all data bindings for a LineBase geometry element and its corresponding data
        /// </summary>
        /// <param name="oLine">the element</param>
        /// <param name="oLineData">the data</param>
        public static void AddLineBindings(LineBase oLine, TransferLineBase oLineData)
        {
            oLine.Data = oLineData;
            Binding bindingColor = new Binding("Color");
            bindingColor.Source = oLineData;
            bindingColor.Mode = BindingMode.TwoWay;
            bindingColor.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oLine.SetBinding(LineBase.ColorProperty, bindingColor);

            Binding bindingLineWidth = new Binding("LineWidth");
            bindingLineWidth.Source = oLineData;
            bindingLineWidth.Mode = BindingMode.TwoWay;
            bindingLineWidth.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oLine.SetBinding(LineBase.LineWidthProperty, bindingLineWidth);

            Binding bindingStrokeDashArray = new Binding("StrokeDashArray");
            bindingStrokeDashArray.Source = oLineData;
            bindingStrokeDashArray.Mode = BindingMode.TwoWay;
            bindingStrokeDashArray.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oLine.SetBinding(LineBase.StrokeDashArrayProperty, bindingStrokeDashArray);
        }

        /// <summary>
        /// Sets all data bindings for a CircleBase element
        /// </summary>
        /// <param name="oCircle">the CircleBase element</param>
        /// <param name="oDefaultColor">a default color for the shape outline</param>
        /// <param name="oDefaultFillColor">a default fill color for the shape</param>
        public static void SetCircleBindings(CircleBase oCircle, Brush oDefaultColor, Brush oDefaultFillColor)
        {
            TransferCircleBase tCircle = null;
            // Concrete classes
            if (oCircle is Arc)
            {
                tCircle = new TransferCircleArc();
            }
            else if (oCircle is Circle)
            {
                tCircle = new TransferCircle();
            }
            else if (oCircle is CircleByRadius)
            {
                tCircle = new TransferCircleByRadius();
            }
            // default values
            if (tCircle != null)
            {
                // Colour is always taken from the argument, while the fill colour is only
                // overwritten when one is passed.
                tCircle.Color = oDefaultColor;
                if (oDefaultFillColor != null)
                {
                    tCircle.FillColor = oDefaultFillColor;
                }
                AddCircleBindings(oCircle, tCircle);
            }
        }

        /// <summary>
        /// Sets all data bindings for a CircleBase element and its transfer object
        /// </summary>
        /// <param name="oCircle">the CircleBase element</param>
        /// <param name="oCircleData">the data for the element</param>
        public static void AddCircleBindings(CircleBase oCircle, TransferCircleBase oCircleData)
        {
            oCircle.Data = oCircleData;
            Binding bindingColor = new Binding("Color");
            bindingColor.Source = oCircleData;
            bindingColor.Mode = BindingMode.TwoWay;
            bindingColor.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oCircle.SetBinding(CircleBase.ColorProperty, bindingColor);

            Binding bindingFillColor = new Binding("FillColor");
            bindingFillColor.Source = oCircleData;
            bindingFillColor.Mode = BindingMode.TwoWay;
            bindingFillColor.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oCircle.SetBinding(CircleBase.FillColorProperty, bindingFillColor);

            Binding bindingLineWidth = new Binding("LineWidth");
            bindingLineWidth.Source = oCircleData;
            bindingLineWidth.Mode = BindingMode.TwoWay;
            bindingLineWidth.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oCircle.SetBinding(CircleBase.LineWidthProperty, bindingLineWidth);

            Binding bindingStrokeDashArray = new Binding("StrokeDashArray");
            bindingStrokeDashArray.Source = oCircleData;
            bindingStrokeDashArray.Mode = BindingMode.TwoWay;
            bindingStrokeDashArray.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oCircle.SetBinding(CircleBase.StrokeDashArrayProperty, bindingStrokeDashArray);
        }

        /// <summary>
        /// Sets all databindings, type specific figure bindings and transfer objects
        /// for a PolygonBase geometry object
        /// </summary>
        /// <param name="oPolygon">the corresponding geometry PolygonBase object</param>
        /// <param name="oDefaultFillColor">default fill color for polygons</param>
        public static void SetPolygonBindings(PolygonBase oPolygon, Brush oDefaultFillColor)
        {
            TransferPolygonBase polygon = new TransferPolygonBase();
            // The alpha is fixed at 127 (about half opaque) and only the RGB of the default colour
            // is kept, so any alpha in the default brush is dropped. oDefaultFillColor must be a
            // non-null SolidColorBrush; a null brush throws NullReferenceException and any other
            // brush type throws InvalidCastException.
            polygon.FillColor = new SolidColorBrush(
                Color.FromArgb(127, 
                ((SolidColorBrush)oDefaultFillColor).Color.R, 
                ((SolidColorBrush)oDefaultFillColor).Color.G, 
                ((SolidColorBrush)oDefaultFillColor).Color.B)
                );
            AddPolygonBindings(oPolygon, polygon);
        }

        /// <summary>
        /// Adds all data bindings for a PolygonBase geometry element and its corresponding data
        /// </summary>
        /// <param name="oPolygon">the PolygonBase element</param>
        /// <param name="oPolygonData">the corresponding data</param>
        public static void AddPolygonBindings(PolygonBase oPolygon, TransferPolygonBase oPolygonData)
        {
            oPolygon.Data = oPolygonData;
            Binding bindingFillColor = new Binding("FillColor");
            bindingFillColor.Source = oPolygonData;
            bindingFillColor.Mode = BindingMode.TwoWay;
            bindingFillColor.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oPolygon.SetBinding(Polygon.FillColorProperty, bindingFillColor);
        }

        /// <summary>
        /// Sets all data bindings for MeasurementBase element
        /// </summary>
        /// <param name="oMeasurementBase">the MeasurementBase element</param>
        /// <param name="oFontNameConverter">converter to use for font name handling</param>
        /// <param name="oDefaultColor">default color</param>
        /// <param name="oDefaultFontName">default font name</param>
        /// <param name="dDefaultFontSize">default font size</param>
        public static void SetMeasurementBindings(MeasurementBase oMeasurementBase, IValueConverter oFontNameConverter,
            Brush oDefaultColor, string oDefaultFontName,
            double dDefaultFontSize)
        {
            TransferMeasurementBase tMeasurement = null;
            // Concrete classes
            if (oMeasurementBase is AngleMeasurement)
            {
                tMeasurement = new TransferAngleMeasurement();
            }
            else if (oMeasurementBase is AreaMeasurement)
            {
                tMeasurement = new TransferAreaMeasurement();
            }
            else if (oMeasurementBase is CoordinatesMeasurement)
            {
                tMeasurement = new TransferCoordinatesMeasurement();
            }
            else if (oMeasurementBase is DistanceMeasurement)
            {
                tMeasurement = new TransferDistanceMeasurement();
            }
            // default values
            if (tMeasurement != null)
            {
                tMeasurement.Offset = tMeasurement.Offset;
                tMeasurement.TextFont = oDefaultFontName;
                tMeasurement.TextSize = dDefaultFontSize;
                tMeasurement.ForegroundBrush = oDefaultColor;
                AddMeasurementBindings(oMeasurementBase, tMeasurement, oFontNameConverter);
            }
        }

        /// <summary>
        /// Sets all data bindings for MeasurementBase element and its transfer object
        /// </summary>
        /// <param name="oMeasurementBase">the MeasurementBase element</param>
        /// <param name="oMeasurementData">the corresponding data</param>
        /// <param name="oFontNameConverter">fond name converter</param>
        public static void AddMeasurementBindings(MeasurementBase oMeasurementBase, TransferMeasurementBase oMeasurementData, IValueConverter oFontNameConverter)
        {
            oMeasurementBase.Data = oMeasurementData;
            Binding bindingOffset = new Binding("Offset");
            bindingOffset.Source = oMeasurementData;
            bindingOffset.Mode = BindingMode.TwoWay;
            bindingOffset.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oMeasurementBase.SetBinding(MeasurementBase.OffsetProperty, bindingOffset);
            // Text font
            Binding bindingTextFont = new Binding("TextFont");
            bindingTextFont.Source = oMeasurementData;
            bindingTextFont.Mode = BindingMode.TwoWay;
            // The font name converter sits between the stored font name and the figure's font
            // family; it must accept the string format kept in TextFont in both directions.
            bindingTextFont.Converter = oFontNameConverter;
            bindingTextFont.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oMeasurementBase.SetBinding(MeasurementBase.TextFontFamilyProperty, bindingTextFont);
            // Text size
            Binding bindingTextSize = new Binding("TextSize");
            bindingTextSize.Source = oMeasurementData;
            bindingTextSize.Mode = BindingMode.TwoWay;
            bindingTextSize.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oMeasurementBase.SetBinding(MeasurementBase.TextFontSizeProperty, bindingTextSize);
            // Text bold
            Binding bindingTextBold = new Binding("TextBold");
            bindingTextBold.Source = oMeasurementData;
            bindingTextBold.Mode = BindingMode.TwoWay;
            bindingTextBold.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oMeasurementBase.SetBinding(MeasurementBase.TextBoldProperty, bindingTextBold);
            // Text italic
            Binding bindingTextItalic = new Binding("TextItalic");
            bindingTextItalic.Source = oMeasurementData;
            bindingTextItalic.Mode = BindingMode.TwoWay;
            bindingTextItalic.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oMeasurementBase.SetBinding(MeasurementBase.TextItalicProperty, bindingTextItalic);
            // Text underline
            Binding bindingTextUnderline = new Binding("TextUnderline");
            bindingTextUnderline.Source = oMeasurementData;
            bindingTextUnderline.Mode = BindingMode.TwoWay;
            bindingTextUnderline.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oMeasurementBase.SetBinding(MeasurementBase.TextUnderlineProperty, bindingTextUnderline);
            // Text color
            Binding bindingForegroundBrush = new Binding("ForegroundBrush");
            bindingForegroundBrush.Source = oMeasurementData;
            bindingForegroundBrush.Mode = BindingMode.TwoWay;
            bindingForegroundBrush.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oMeasurementBase.SetBinding(MeasurementBase.TextColorProperty, bindingForegroundBrush);
        }

        /// <summary>
        /// Sets all data bindings for AngleArc element
        /// </summary>
        /// <param name="oAngleArc">the AngleArc element</param>
        /// <param name="oDefaultFillColor">default color for arcs</param>
        public static void SetAngleArcBindings(AngleArc oAngleArc, Brush oDefaultFillColor)
        {
            TransferAngleArc arc = new TransferAngleArc();
            // Same rule as for polygons: alpha is forced to 127, RGB comes from the default, and
            // the default must be a non-null SolidColorBrush or the cast throws.
            arc.FillColor = new SolidColorBrush(
                Color.FromArgb(127,
                ((SolidColorBrush)oDefaultFillColor).Color.R,
                ((SolidColorBrush)oDefaultFillColor).Color.G,
                ((SolidColorBrush)oDefaultFillColor).Color.B)
                );
            AddAngleArcBindings(oAngleArc, arc);
        }

        /// <summary>
        /// Adds all data bindings for a AngleArc element and its corresponding data
        /// </summary>
        /// <param name="oAngleArc">the AngleArc element</param>
        /// <param name="oTransferAngleArc">the corresponding data</param>
        public static void AddAngleArcBindings(AngleArc oAngleArc, TransferAngleArc oTransferAngleArc)
        {
            oAngleArc.Data = oTransferAngleArc;
            Binding bindingFillColor = new Binding("FillColor");
            bindingFillColor.Source = oTransferAngleArc;
            bindingFillColor.Mode = BindingMode.TwoWay;
            bindingFillColor.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            oAngleArc.SetBinding(AngleArc.FillColorProperty, bindingFillColor);
        }

        /// <summary>
        /// Generates new Geometry-Elements from a given exercise and bind them onto a drawing.
        /// </summary>
        /// <param name="oGeometryExercise"></param>
        /// <param name="oDrawing"></param>
        public static void GenerateGeometryElements(GeometryExercise oGeometryExercise, Drawing oDrawing, IValueConverter oFontNameConverter)
        {
            // Nothing is generated unless both the exercise and the drawing are present.
            if (oGeometryExercise != null && oDrawing != null)
            {
                foreach (TransferFigureBase oFigureData in oGeometryExercise.GeometryElements)
                {
                    GenerateGeometryElements(oFigureData, oGeometryExercise, oDrawing, oFontNameConverter);
                }
                // after changing label from a pointOnFigure and undoing it, the offset is set to the last
                // move of that point. So point go somwhere else. Can be evoid by resetting these properties after
                // the creation of a drawing-object
                foreach (IFigure oFigure in oDrawing.Figures)
                {
                    // Every PointOnFigure in the drawing is reset, including figures that were
                    // already present before this call.
                    PointOnFigure poF = oFigure as PointOnFigure;
                    if (poF != null)
                    {
                        (oFigure as PointOnFigure).ResetLastMoveOffset();
                    }
                }
            }
        }

        /// <summary>
        /// Generates Geometry elements depending on the type of the transfer object, sets all
        /// bindings etc  and returns the created geometry objects in a collection
        /// </summary>
        /// <param name="oFigures">The transfer objects that should be converted into FigureBase-geometry-objects</param>
        /// <param name="oGeometryExercise">the corresponding geometry exercise used for initial creation steps</param>
        /// <param name="oDrawing">The corresponding drawing</param>
        /// <param name="oFontNameConverter">font name converter</param>
        /// <returns>A collection of created geometry objects</returns>
        public static Collection<IFigure> GenerateGeometryElements(List<TransferFigureBase> oFigures, GeometryExercise oGeometryExercise, Drawing oDrawing, IValueConverter oFontNameConverter)
        {
            Collection<IFigure> coll = new Collection<IFigure>();
            // A null list or drawing yields an empty collection rather than null; results of null
            // from a single element are skipped, so the result never contains those.
            if (oFigures != null && oDrawing != null)
            {
                foreach (TransferFigureBase oFigureData in oFigures)
                {
                    Collection<IFigure> collGeneratedGeometryElement = GenerateGeometryElements(oFigureData, oGeometryExercise, oDrawing, oFontNameConverter);
                    if (collGeneratedGeometryElement != null)
                    {
                        CollectionServices.AddRange(coll, collGeneratedGeometryElement);
                    }
                }
            }
            return coll;
        }

        #endregion
    }
}
