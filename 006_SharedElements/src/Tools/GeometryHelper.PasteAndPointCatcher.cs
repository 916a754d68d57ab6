/*
 * Rebuilds copied geometry figures on a drawing from their transfer descriptions, and highlights
 * the figures under the mouse while a tool is moved. Each Create…ForPaste method first resolves or
 * creates the figures its element depends on, sometimes by calling another Create…ForPaste method,
 * and then builds the element with the matching Factory method. All of them share the SortedList
 * of pasted figures, keyed by transfer name, so an element found there is not created again within
 * the same paste. A newly built figure is added to that list, to the drawing's Figures and to the
 * returned list, and a copy of its transfer element, renamed to the new figure's name, is handed
 * to the matching Add…Bindings method. HandlePointCatcher hit-tests the mouse position for the
 * dependency type a tool needs, highlights matches, and uses a caller-owned list to reset figures
 * that are no longer matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.ServiceModel;
using TransferFormat.ContentType;
using DynamicGeometry;
using TransferFormat;
using TransferFormat.GeometryObjects.Points;
using System.ComponentModel;
using TransferFormat.GeometryObjects.Lines;
using TransferFormat.GeometryObjects.Shapes;
using TransferFormat.GeometryObjects.Circles;
using System.Collections;
using TransferFormat.GeometryObjects;
using TransferFormat.GeometryObjects.Measurements;

namespace SharedElements.Tools
{
    /// <summary>
    /// contains functions to help with cut, copy &amp; paste, delete and creating the geometry figures.
    /// </summary>
    public sealed partial class GeometryHelper
    {
        #region CreateCircleFromDataObjectForPaste

        /// <summary>
        /// Create Circle from DataObject for pasting
        /// </summary>
        /// <param name="oTransferCircle">used Circle</param>
        /// <param name="oElementsToPaste">list with copied exercise elements</param>
        /// <param name="oPastedFigures">list with already pasted figures</param>
        /// <param name="oDrawing">ContentCanvas</param>
        /// <returns>List of created paste figures</returns>
        private static List<IFigure> CreateCircleFromDataObjectForPaste(TransferCircleBase oTransferCircle, List<ExerciseElement> oElementsToPaste, SortedList<string, IFigure> oPastedFigures, DynamicGeometry.Drawing oDrawing)
        {
            // Stays null if the transfer object is none of the three circle kinds handled below;
            // then only the dependency points built on the way are returned.
            CircleBase ExerciseCircle = null;
            // Gathers every figure built by this call, dependency points first and the circle
            // last, so the caller can account for all of them.
            List<IFigure> oCreatedFigures = new List<IFigure>();
            // Its order becomes the FigureList handed to the factory, so entries must follow the
            // order of the transfer circle's dependencies.
            List<IFigure> oFigurePointsPointerList = new List<IFigure>();
            // With a null circle or drawing nothing is built and an empty list is returned.
            if (oTransferCircle != null && oDrawing != null)
            {
                // An element already in the pasted list was built earlier in this paste, for
                // example as a shared dependency, so it is skipped and an empty list is returned.
                if (GetCreatedFigure(oTransferCircle.Name, oPastedFigures) == null)
                {
                    List<IFigure> oTempCreatedFigures = new List<IFigure>();
                    #region create CircleByRadius
                    // The by-radius circle reads exactly three dependencies by index, so
                    // Dependencies must hold at least three entries here.
                    if (oTransferCircle is TransferCircleByRadius)
                    {
                        #region create dependencies point MdP
                        // A null result for a dependency makes the branches below look for a
                        // matching figure already on the drawing instead of in the pasted list.
                        TransferPointBase oPointMDP = GetDependencyIfAlsoPaste(oTransferCircle.Dependencies[0], oElementsToPaste) as TransferPointBase;
                        TransferPointBase oPointMark = GetDependencyIfAlsoPaste(oTransferCircle.Dependencies[1], oElementsToPaste) as TransferPointBase;
                        TransferPointBase oPointSec = GetDependencyIfAlsoPaste(oTransferCircle.Dependencies[2], oElementsToPaste) as TransferPointBase;

                        IFigure oPastedPointMdP = null;
                        if (oPointMDP != null)
                        {
                            // A point already built earlier in this paste is reused, so two
                            // figures sharing a point stay linked to the same figure.
                            oPastedPointMdP = GetCreatedFigure(oPointMDP.Name, oPastedFigures);
                            if (oPastedPointMdP == null)
                            {
                                oTempCreatedFigures = CreatePointFromDataObjectForPaste(oPointMDP, oElementsToPaste, oPastedFigures, oDrawing);
                                // Every created figure is passed on to the caller, but the
                                // variable keeps only the last PointBase in the list; with a
                                // returned list [P1, P2], P2 becomes the dependency.
                                foreach (FigureBase oFigure in oTempCreatedFigures)
                                {
                                    oCreatedFigures.Add(oFigure);
                                    if (oFigure is PointBase)
                                    {
                                        oPastedPointMdP = oFigure;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The dependency is not resolved from the paste set, so an existing
                            // figure on the drawing is reused when GetFigureForTransferObject
                            // finds one.
                            IFigure oFigureFromTransferObject = GetFigureForTransferObject(oTransferCircle.Dependencies[0], oDrawing);
                            if (oFigureFromTransferObject == null)
                            {
                                // Only when no figure on the drawing matches is a new point built
                                // from the transfer data of the dependency itself.
                                oTempCreatedFigures = CreatePointFromDataObjectForPaste(oTransferCircle.Dependencies[0] as TransferPointBase, oElementsToPaste, oPastedFigures, oDrawing);
                                foreach (FigureBase oFigure in oTempCreatedFigures)
                                {
                                    oCreatedFigures.Add(oFigure);
                                    if (oFigure is PointBase)
                                    {
                                        oPastedPointMdP = oFigure;
                                    }
                                }
                            }
                            else
                            {
                                oPastedPointMdP = oFigureFromTransferObject;
                            }
                        }
                        #endregion

                        #region create dependencies point mark
                        // Same resolution as for the first dependency, applied to Dependencies[1].
                        IFigure oPastedPointMark = null;
                        if (oPointMark != null)
                        {
                            oPastedPointMark = GetCreatedFigure(oPointMark.Name, oPastedFigures);
                            if (oPastedPointMark == null)
                            {
                                oTempCreatedFigures = CreatePointFromDataObjectForPaste(oPointMark, oElementsToPaste, oPastedFigures, oDrawing);
                                foreach (FigureBase oFigure in oTempCreatedFigures)
                                {
                                    oCreatedFigures.Add(oFigure);
                                    if (oFigure is PointBase)
                                    {
                                        oPastedPointMark = oFigure;
                                    }
                                }
                            }
                        }
                        else
                        {
                            IFigure oFigureFromTransferObject = GetFigureForTransferObject(oTransferCircle.Dependencies[1], oDrawing);
                            if (oFigureFromTransferObject == null)
                            {
                                oTempCreatedFigures = CreatePointFromDataObjectForPaste(oTransferCircle.Dependencies[1] as TransferPointBase, oElementsToPaste, oPastedFigures, oDrawing);
                                foreach (FigureBase oFigure in oTempCreatedFigures)
                                {
                                    oCreatedFigures.Add(oFigure);
                                    if (oFigure is PointBase)
                                    {
                                        oPastedPointMark = oFigure;
                                    }
                                }
                            }
                            else
                            {
                                oPastedPointMark = oFigureFromTransferObject;
                            }
                        }
                        #endregion

                        #region create dependencies point sec
                        // Same resolution for Dependencies[2] while it is resolved from the paste
                        // set.
                        IFigure oPastedPointSec = null;
                        if (oPointSec != null)
                        {
                            oPastedPointSec = GetCreatedFigure(oPointSec.Name, oPastedFigures);
                            if (oPastedPointSec == null)
                            {
                                oTempCreatedFigures = CreatePointFromDataObjectForPaste(oPointSec, oElementsToPaste, oPastedFigures, oDrawing);
                                foreach (FigureBase oFigure in oTempCreatedFigures)
                                {
                                    oCreatedFigures.Add(oFigure);
                                    if (oFigure is PointBase)
                                    {
                                        oPastedPointSec = oFigure;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unlike the two branches above, this branch does not look for an
                            // existing figure on the drawing and always builds a new point from
                            // Dependencies[2].
                            oTempCreatedFigures = CreatePointFromDataObjectForPaste(oTransferCircle.Dependencies[2] as TransferPointBase, oElementsToPaste, oPastedFigures, oDrawing);
                            foreach (FigureBase oFigure in oTempCreatedFigures)
                            {
                                oCreatedFigures.Add(oFigure);
                                if (oFigure is PointBase)
                                {
                                    oPastedPointSec = oFigure;
                                }
                            }
                        }
                        #endregion

                        // The order follows Dependencies 0, 1 and 2 and is the order
                        // CreateCircleByRadius receives. A point that could not be resolved stays
                        // null in this list.
                        oFigurePointsPointerList = new List<IFigure>() { oPastedPointMdP, oPastedPointMark, oPastedPointSec };
                    }
                    #endregion
                    #region create Circle and CircleArc
                    else if (oTransferCircle is TransferCircle || oTransferCircle is TransferCircleArc)
                    {
                        // Dependencies that are not points are skipped. Every PointBase returned
                        // for a created point is appended, so the factory gets the points in
                        // dependency order.
                        foreach (TransferFigureBase oTransferFigure in oTransferCircle.Dependencies)
                        {
                            TransferPointBase oTransferPoint = oTransferFigure as TransferPointBase;
                            if (oTransferPoint != null)
                            {
                                // A point already pasted is reused instead of being built a second
                                // time.
                                IFigure oPastedPoint = GetCreatedFigure(oTransferPoint.Name, oPastedFigures);
                                if (oPastedPoint == null)
                                {
                                    oTempCreatedFigures = CreatePointFromDataObjectForPaste(oTransferPoint, oElementsToPaste, oPastedFigures, oDrawing);
                                    foreach (FigureBase oFigure in oTempCreatedFigures)
                                    {
                                        oCreatedFigures.Add(oFigure);
                                        if (oFigure is PointBase)
                                        {
                                            oFigurePointsPointerList.Add(oFigure);
                                        }
                                    }
                                }
                                else
                                {
                                    oFigurePointsPointerList.Add(oPastedPoint);
                                }
                            }
                        }
                    }
                    #endregion


                    #region create the Circle
                    // The factory is picked by the exact transfer type. Any other circle subtype
                    // leaves ExerciseCircle null, so no circle is registered or drawn.
                    if (oTransferCircle != null && oDrawing != null)
                    {
                        if (oTransferCircle is TransferCircle)
                        {
                            ExerciseCircle = Factory.CreateCircle(oDrawing, new FigureList(oFigurePointsPointerList));
                        }
                        else if (oTransferCircle is TransferCircleByRadius)
                        {
                            ExerciseCircle = Factory.CreateCircleByRadius(oDrawing, new FigureList(oFigurePointsPointerList));
                        }
                        else if (oTransferCircle is TransferCircleArc)
                        {
                            ExerciseCircle = Factory.CreateCircleArc(oDrawing, new FigureList(oFigurePointsPointerList));
                        }

                        if (ExerciseCircle != null)
                        {
                            // Remove runs before Add because SortedList.Add throws on a key that
                            // already exists, while Remove does nothing for a missing key.
                            oPastedFigures.Remove(oTransferCircle.Name);
                            oPastedFigures.Add(oTransferCircle.Name, ExerciseCircle);

                            // A copy is renamed to the name of the new figure, so the bindings see
                            // the pasted figure's name and the transfer object keeps its own name.
                            ExerciseElement CopyTransferCircle = oTransferCircle.Copy();
                            CopyTransferCircle.Name = ExerciseCircle.Name;

                            // The circle goes into both the returned list and the drawing's
                            // figures before its bindings are set up.
                            oCreatedFigures.Add(ExerciseCircle);
                            oDrawing.Figures.Add(ExerciseCircle);
                            AddCircleBindings(ExerciseCircle, CopyTransferCircle as TransferCircleBase);
                        }
                    }
                    #endregion
                }
            }
            // Holds any dependency points built here plus the circle, or is empty when nothing was
            // created.
            return oCreatedFigures;
        }
        #endregion

        #region CreatePolygonFromDataObjectForPaste

        /// <summary>
        /// Creates Polygon from DataObject for pasting
        /// </summary>
        /// <param name="oTransferPolygon">used Polygon</param>
        /// <param name="oElementsToPaste">list with copied exercise elements</param>
        /// <param name="oPastedFigures">list with already pasted figures</param>
        /// <param name="oDrawing">ContentCanvas</param>
        /// <returns>List of created paste figures</returns>
        private static List<IFigure> CreatePolygonFromDataObjectForPaste(TransferPolygonBase oTransferPolygon, List<ExerciseElement> oElementsToPaste, SortedList<string, IFigure> oPastedFigures, DynamicGeometry.Drawing oDrawing)
        {
            // oDependencies collects, in order, the points and lines handed to CreatePolygon.
            // oCreatedFigures collects everything built by this call.
            List<IFigure> oCreatedFigures = new List<IFigure>();
            List<IFigure> oDependencies = new List<IFigure>();
            List<IFigure> oCreatedDependencies = new List<IFigure>();


            if (oTransferPolygon != null && oDrawing != null)
            {
                // A polygon already pasted is not rebuilt, and an empty list is returned.
                if (GetCreatedFigure(oTransferPolygon.Name, oPastedFigures) == null)
                {
                    // Points and lines are resolved in their listed order. A dependency of any
                    // other kind is ignored and does not reach the factory.
                    foreach (TransferFigureBase oTransferFigure in oTransferPolygon.Dependencies)
                    {
                        TransferPointBase oTransferPoint = oTransferFigure as TransferPointBase;
                        TransferLineBase oTransferLine = oTransferFigure as TransferLineBase;


                        if (oTransferPoint != null)
                        {
                            IFigure oPastedPoint = GetCreatedFigure(oTransferPoint.Name, oPastedFigures);
                            if (oPastedPoint == null)
                            {
                                // A new point is built only if no point with this transfer name
                                // has been pasted yet.
                                oCreatedDependencies = CreatePointFromDataObjectForPaste(oTransferPoint, oElementsToPaste, oPastedFigures, oDrawing);

                                foreach (FigureBase oFigure in oCreatedDependencies)
                                {
                                    oCreatedFigures.Add(oFigure);
                                    if (oFigure is PointBase)
                                    {
                                        oDependencies.Add(oFigure);
                                    }
                                }
                            }
                            else
                            {
                                oDependencies.Add(oPastedPoint);
                            }
                        }
                        else if (oTransferLine != null)
                        {
                            IFigure oPastedLine = GetCreatedFigure(oTransferLine.Name, oPastedFigures);
                            if (oPastedLine == null)
                            {
                                // A line that is not yet pasted is built through
                                // CreateLineFromDataObjectForPaste, which can also return figures
                                // the line itself depends on.
                                oCreatedDependencies = CreateLineFromDataObjectForPaste(oTransferLine, oElementsToPaste, oPastedFigures, oDrawing);

                                foreach (FigureBase oFigure in oCreatedDependencies)
                                {
                                    oCreatedFigures.Add(oFigure);
                                    // Only LineBase results count as polygon dependencies. Other
                                    // figures built for the line, such as its points, are returned
                                    // but not passed to the factory.
                                    if (oFigure is LineBase)
                                    {
                                        oDependencies.Add(oFigure);
                                    }
                                }
                            }
                            else
                            {
                                oDependencies.Add(oPastedLine);
                            }
                        }
                    }

                    PolygonBase ExercisePolygon = null;
                    if (oTransferPolygon != null && oDrawing != null)
                    {
                        if (oTransferPolygon != null)
                        {
                            // The FigureList keeps the order of the transfer polygon's
                            // dependencies.
                            ExercisePolygon = Factory.CreatePolygon(oDrawing, new FigureList(oDependencies));
                        }

                        if (ExercisePolygon != null)
                        {
                            // Same registration as for circles: the existing key is removed first
                            // so Add cannot fail on a duplicate transfer name.
                            oPastedFigures.Remove(oTransferPolygon.Name);
                            oPastedFigures.Add(oTransferPolygon.Name, ExercisePolygon);

                            // The bindings get a copy renamed to the new polygon's name.
                            ExerciseElement CopyTransferPolygon = oTransferPolygon.Copy();
                            CopyTransferPolygon.Name = ExercisePolygon.Name;

                            oCreatedFigures.Add(ExercisePolygon);
                            oDrawing.Figures.Add(ExercisePolygon);
                            AddPolygonBindings(ExercisePolygon, CopyTransferPolygon as TransferPolygonBase);
                        }
                    }
                }
            }
            // Empty when the polygon was already pasted or the input was null; otherwise the
            // dependencies built here plus the polygon.
            return oCreatedFigures;
        }
        #endregion

        #region CreateMeasurementFromDataObjectForPaste

        /// <summary>
        /// Create Measurement from DataObject for pasting
        /// </summary>
        /// <param name="oTransferMeasurement">used Measurement</param>
        /// <param name="oElementsToPaste">list with copied exercise elements</param>
        /// <param name="oPastedFigures">list with already pasted figures</param>
        /// <param name="oDrawing">ContentCanvas</param>
        /// <returns>List of created paste figures</returns>
        private static List<IFigure> CreateMeasurementFromDataObjectForPaste(TransferMeasurementBase oTransferMeasurement, List<ExerciseElement> oElementsToPaste, SortedList<string, IFigure> oPastedFigures, DynamicGeometry.Drawing oDrawing, IValueConverter oFontNameConverter)
        {
            // oTransferMeasurement must not be null, because its Dependencies are read before any
            // null check.
            List<IFigure> oCreatedFigures = new List<IFigure>();

            List<TransferFigureBase> oMeasurementDependencies = new List<TransferFigureBase>();
            foreach (TransferFigureBase oTransferFigure in oTransferMeasurement.Dependencies)
            {
                // Each dependency is mapped through GetDependencyIfAlsoPasteExtended, which also
                // receives the measurement itself.
                oMeasurementDependencies.Add(GetDependencyIfAlsoPasteExtended(oTransferFigure, oElementsToPaste, oTransferMeasurement));
            }

            // If any dependency maps to null, no measurement is created and an empty list is
            // returned, so a measurement is never built with a missing input.
            if (!oMeasurementDependencies.Contains(null))
            {
                List<IFigure> oDependencies = new List<IFigure>();
                List<IFigure> oCreatedDependencies = new List<IFigure>();

                foreach (TransferFigureBase oTransferFigure in oMeasurementDependencies)
                {
                    // A dependency already pasted is used as is, whatever its figure type.
                    IFigure oPastedFigure = GetCreatedFigure(oTransferFigure.Name, oPastedFigures);
                    if (oPastedFigure == null)
                    {
                        // The type tests are separate ifs, not an else chain, so for an object
                        // matching several of them the last matching call decides
                        // oCreatedDependencies.
                        if (oTransferFigure is TransferLineBase)
                        {
                            oCreatedDependencies = CreateLineFromDataObjectForPaste(oTransferFigure as TransferLineBase, oElementsToPaste, oPastedFigures, oDrawing);
                        }
                        if (oTransferFigure is TransferCircleBase)
                        {
                            oCreatedDependencies = CreateCircleFromDataObjectForPaste(oTransferFigure as TransferCircleBase, oElementsToPaste, oPastedFigures, oDrawing);
                        }
                        if (oTransferFigure is TransferPointBase)
                        {
                            oCreatedDependencies = CreatePointFromDataObjectForPaste(oTransferFigure as TransferPointBase, oElementsToPaste, oPastedFigures, oDrawing);
                        }
                        if (oTransferFigure is TransferPolygonBase)
                        {
                            oCreatedDependencies = CreatePolygonFromDataObjectForPaste(oTransferFigure as TransferPolygonBase, oElementsToPaste, oPastedFigures, oDrawing);
                        }

                        // Every figure built for the dependency is returned to the caller. Only
                        // PointBase figures from that list become measurement inputs, so a newly
                        // built line, circle or polygon is not passed to the factory, while an
                        // already pasted one is.
                        foreach (FigureBase oFigure in oCreatedDependencies)
                        {
                            oCreatedFigures.Add(oFigure);
                            if (oFigure is PointBase)
                            {
                                oDependencies.Add(oFigure);
                            }
                        }
                    }
                    else
                    {
                        oDependencies.Add(oPastedFigure);
                    }
                }

                MeasurementBase ExerciseMeasurement = null;
                if (oTransferMeasurement != null && oDrawing != null)
                {
                    // One factory per measurement kind. Any other TransferMeasurementBase subtype
                    // leaves ExerciseMeasurement null, and nothing is registered.
                    if (oTransferMeasurement is TransferAngleMeasurement)
                    {
                        ExerciseMeasurement = Factory.CreateAngleMeasurement(oDrawing, new FigureList(oDependencies));
                    }
                    else if (oTransferMeasurement is TransferAreaMeasurement)
                    {
                        ExerciseMeasurement = Factory.CreateAreaMeasurement(oDrawing, new FigureList(oDependencies));
                    }
                    else if (oTransferMeasurement is TransferCoordinatesMeasurement)
                    {
                        ExerciseMeasurement = Factory.CreateCoordinatesMeasurement(oDrawing, new FigureList(oDependencies));
                    }
                    else if (oTransferMeasurement is TransferDistanceMeasurement)
                    {
                        ExerciseMeasurement = Factory.CreateDistanceMeasurement(oDrawing, new FigureList(oDependencies));
                    }

                    if (ExerciseMeasurement != null)
                    {
                        // Registration follows the same remove-then-add pattern, keyed by the
                        // original transfer name.
                        oPastedFigures.Remove(oTransferMeasurement.Name);
                        oPastedFigures.Add(oTransferMeasurement.Name, ExerciseMeasurement);

                        ExerciseElement CopyTransferMeasurement = oTransferMeasurement.Copy();
                        CopyTransferMeasurement.Name = ExerciseMeasurement.Name;

                        oCreatedFigures.Add(ExerciseMeasurement);
                        oDrawing.Figures.Add(ExerciseMeasurement);
                        // The font name converter is passed only to the measurement bindings. The
                        // other Add…Bindings calls in this file do not take it.
                        AddMeasurementBindings(ExerciseMeasurement, CopyTransferMeasurement as TransferMeasurementBase, oFontNameConverter);
                    }
                }
            }
            return oCreatedFigures;
        }
        #endregion

        #region CreateAngleArcFromDataObjectForPaste
        
        /// <summary>
        /// Creates AngleArc from DataObject for pasting
        /// </summary>
        /// <param name="oTransferAngleArc">used AngleArc</param>
        /// <param name="oElementsToPaste">list with copied exercise elements</param>
        /// <param name="oPastedFigures">list with already pasted figures</param>
        /// <param name="oDrawing">ContentCanvas</param>
        /// <returns>List of created paste figures</returns>
        private static List<IFigure> CreateAngleArcFromDataObjectForPaste(TransferAngleArc oTransferAngleArc, List<ExerciseElement> oElementsToPaste, SortedList<string, IFigure> oPastedFigures, DynamicGeometry.Drawing oDrawing)
        {
            List<IFigure> oCreatedFigures = new List<IFigure>();

            List<TransferFigureBase> oAngleArcDependencies = new List<TransferFigureBase>();
            // oTransferAngleArc must be non-null here, since its Dependencies are read before the
            // later null check.
            foreach (TransferFigureBase oTransferFigure in oTransferAngleArc.Dependencies)
            {
                // Each dependency is mapped through the extended lookup, which also receives the
                // angle arc.
                oAngleArcDependencies.Add(GetDependencyIfAlsoPasteExtended(oTransferFigure, oElementsToPaste, oTransferAngleArc));
            }

            // A single unresolved dependency cancels the whole angle arc, and an empty list is
            // returned.
            if (!oAngleArcDependencies.Contains(null))
            {
                List<IFigure> oDependencies = new List<IFigure>();
                List<IFigure> oCreatedDependencies = new List<IFigure>();

                foreach (TransferFigureBase oTransferFigure in oAngleArcDependencies)
                {
                    // Already pasted dependencies of any type are reused directly.
                    IFigure oPastedFigure = GetCreatedFigure(oTransferFigure.Name, oPastedFigures);
                    if (oPastedFigure == null)
                    {
                        if (oTransferFigure is TransferLineBase)
                        {
                            oCreatedDependencies = CreateLineFromDataObjectForPaste(oTransferFigure as TransferLineBase, oElementsToPaste, oPastedFigures, oDrawing);
                        }
                        if (oTransferFigure is TransferCircleBase)
                        {
                            oCreatedDependencies = CreateCircleFromDataObjectForPaste(oTransferFigure as TransferCircleBase, oElementsToPaste, oPastedFigures, oDrawing);
                        }
                        if (oTransferFigure is TransferPointBase)
                        {
                            oCreatedDependencies = CreatePointFromDataObjectForPaste(oTransferFigure as TransferPointBase, oElementsToPaste, oPastedFigures, oDrawing);
                        }
                        if (oTransferFigure is TransferPolygonBase)
                        {
                            oCreatedDependencies = CreatePolygonFromDataObjectForPaste(oTransferFigure as TransferPolygonBase, oElementsToPaste, oPastedFigures, oDrawing);
                        }

                        // As with measurements, only points from a freshly built list become
                        // inputs of the angle arc, but all built figures are returned.
                        foreach (FigureBase oFigure in oCreatedDependencies)
                        {
                            oCreatedFigures.Add(oFigure);
                            if (oFigure is PointBase)
                            {
                                oDependencies.Add(oFigure);
                            }
                        }
                    }
                    else
                    {
                        oDependencies.Add(oPastedFigure);
                    }
                }

                AngleArc ExerciseAngleArc = null;
                if (oTransferAngleArc != null && oDrawing != null)
                {
                    if (oTransferAngleArc != null)
                    {
                        // The dependency order is kept in the FigureList given to CreateAngleArc.
                        ExerciseAngleArc = Factory.CreateAngleArc(oDrawing, new FigureList(oDependencies));
                    }

                    if (ExerciseAngleArc != null)
                    {
                        // Registration under the transfer name keeps the angle arc from being
                        // pasted twice when another element depends on it.
                        oPastedFigures.Remove(oTransferAngleArc.Name);
                        oPastedFigures.Add(oTransferAngleArc.Name, ExerciseAngleArc);

                        ExerciseElement CopyTransferAngleArc = oTransferAngleArc.Copy();
                        CopyTransferAngleArc.Name = ExerciseAngleArc.Name;

                        oCreatedFigures.Add(ExerciseAngleArc);
                        oDrawing.Figures.Add(ExerciseAngleArc);
                        AddAngleArcBindings(ExerciseAngleArc, CopyTransferAngleArc as TransferAngleArc);
                    }
                }
            }
            // Empty if a dependency could not be resolved; otherwise the figures built for
            // dependencies plus the angle arc.
            return oCreatedFigures;
        }
        #endregion



        #region HandlePointCatcher

        /// <summary>
        /// handles highlighting of figures during tools move
        /// </summary>
        /// <param name="oDrawing">drawing canvas</param>
        /// <param name="oListOfAllHighlighted">returns list of all highlighted figures</param>
        /// <param name="oNeededDependency">needed dependency</param>
        public static void HandlePointCatcher(DynamicGeometry.Drawing oDrawing, List<FigureBase> oListOfAllHighlighted, GeometryHelper.GeometryDependencyType oNeededDependency)
        {
            // Collects the figures highlighted by this call only. It is compared with the caller's
            // list at the end to find highlights that must be reset.
            List<FigureBase> HighlightPointCatcher = new List<FigureBase>();
            #region highlight figures
            // With None nothing is hit, so the clean-up below resets every figure still
            // highlighted.
            if (oNeededDependency != GeometryHelper.GeometryDependencyType.None)
            {
                #region Maybe one Dependency is hit

                #region create Helper types
                PointBase PossiblePoint = null;
                LineBase PossibleLine = null;
                PolygonBase PossiblePolygon = null;

                bool IsFreePoint = false;

                // The hit test uses the current mouse position relative to the drawing's canvas,
                // not a position passed in.
                Point PossiblePosition = Mouse.GetPosition(oDrawing.Canvas);
                #endregion

                #region help type filling
                // These three types only need a point hit test. The bool result is kept in
                // IsFreePoint and decides below whether the point itself or its dependencies get
                // highlighted.
                if (oNeededDependency == GeometryHelper.GeometryDependencyType.LinePointOrCircle ||
                    oNeededDependency == GeometryHelper.GeometryDependencyType.Point ||
                    oNeededDependency == GeometryHelper.GeometryDependencyType.LineOrCircle)
                {
                    // PossiblePoint is filled through the out parameter and is null when no point
                    // is found at the position.
                    IsFreePoint = oDrawing.GetPossiblePointAtCoordinates(PossiblePosition, out PossiblePoint);
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.Line)
                {
                    // A line hit test alone; no point is looked up, so PossiblePoint stays null
                    // for this type.
                    PossibleLine = oDrawing.GetPossibleLinearFigureAtCoordinates(PossiblePosition);
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.PointOrPolygon)
                {
                    // Both tests run for this type. Below, a polygon hit takes precedence over a
                    // point hit.
                    IsFreePoint = oDrawing.GetPossiblePointAtCoordinates(PossiblePosition, out PossiblePoint);
                    PossiblePolygon = oDrawing.GetPossiblePolygonAtCoordinates(PossiblePosition);
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.LineOrPoint)
                {
                    // Both tests run for this type. Below, a line hit takes precedence over a
                    // point hit.
                    IsFreePoint = oDrawing.GetPossiblePointAtCoordinates(PossiblePosition, out PossiblePoint);
                    PossibleLine = oDrawing.GetPossibleLinearFigureAtCoordinates(PossiblePosition);
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.LinePointCircleOrPolygon)
                {
                    IsFreePoint = oDrawing.GetPossiblePointAtCoordinates(PossiblePosition, out PossiblePoint);
                    PossibleLine = oDrawing.GetPossibleLinearFigureAtCoordinates(PossiblePosition);
                    PossiblePolygon = oDrawing.GetPossiblePolygonAtCoordinates(PossiblePosition);
                }
                #endregion

                #region needed and possible figure match detection
                // Each branch highlights at most one kind of figure. A figure is added to
                // HighlightPointCatcher only if it was highlighted.
                if (oNeededDependency == GeometryHelper.GeometryDependencyType.Line)
                {
                    if (PossibleLine != null)
                    {
                        HighlightLine(PossibleLine);
                        HighlightPointCatcher.Add(PossibleLine);
                    }
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.LineOrCircle)
                {
                    // For this type only a point whose IsFreePoint result is false counts, and its
                    // dependencies are highlighted, never the point itself.
                    if (PossiblePoint != null)
                    {
                        if (!IsFreePoint)
                        {
                            HighlightPointCatcher.AddRange(HighlightPointDependencies(PossiblePoint));
                        }
                    }
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.LineOrPoint)
                {
                    // A line under the mouse wins, and a point is considered only when no line was
                    // found.
                    if (PossibleLine != null)
                    {
                        HighlightLine(PossibleLine);
                        HighlightPointCatcher.Add(PossibleLine);
                    }
                    else if (PossiblePoint != null)
                    {
                        // When IsFreePoint is false the dependencies of the point are highlighted;
                        // when it is true the point itself is.
                        if (!IsFreePoint)
                        {
                            HighlightPointCatcher.AddRange(HighlightPointDependencies(PossiblePoint));
                        }
                        else
                        {
                            HighlightPoint(PossiblePoint);
                            HighlightPointCatcher.Add(PossiblePoint);
                        }
                    }
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.LinePointOrCircle)
                {
                    // Handled like the Point type: a point is required, and IsFreePoint decides
                    // between the point and its dependencies.
                    if (PossiblePoint != null)
                    {
                        if (!IsFreePoint)
                        {
                            HighlightPointCatcher.AddRange(HighlightPointDependencies(PossiblePoint));
                        }
                        else
                        {
                            HighlightPoint(PossiblePoint);
                            HighlightPointCatcher.Add(PossiblePoint);
                        }
                    }
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.Point)
                {
                    if (PossiblePoint != null)
                    {
                        if (!IsFreePoint)
                        {
                            HighlightPointCatcher.AddRange(HighlightPointDependencies(PossiblePoint));
                        }
                        else
                        {
                            HighlightPoint(PossiblePoint);
                            HighlightPointCatcher.Add(PossiblePoint);
                        }
                    }
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.PointOrPolygon)
                {
                    // A polygon under the mouse wins over a point at the same position.
                    if (PossiblePolygon != null)
                    {
                        HighlightPolygon(PossiblePolygon);
                        HighlightPointCatcher.Add(PossiblePolygon);
                    }
                    else if (PossiblePoint != null)
                    {
                        if (!IsFreePoint)
                        {
                            HighlightPointCatcher.AddRange(HighlightPointDependencies(PossiblePoint));
                        }
                        else
                        {
                            HighlightPoint(PossiblePoint);
                            HighlightPointCatcher.Add(PossiblePoint);
                        }
                    }
                }
                else if (oNeededDependency == GeometryHelper.GeometryDependencyType.LinePointCircleOrPolygon)
                {
                    // Polygon first, then point, using the same point rule as above.
                    if (PossiblePolygon != null)
                    {
                        HighlightPolygon(PossiblePolygon);
                        HighlightPointCatcher.Add(PossiblePolygon);
                    }
                    else if (PossiblePoint != null)
                    {
                        if (!IsFreePoint)
                        {
                            HighlightPointCatcher.AddRange(HighlightPointDependencies(PossiblePoint));
                        }
                        else
                        {
                            HighlightPoint(PossiblePoint);
                            HighlightPointCatcher.Add(PossiblePoint);
                        }
                    }
                }
                #endregion
                #endregion
            }
            #endregion

            #region delete figures in point catcher state that are not needed now

            // Built as a separate list because resetting figures removes them from
            // oListOfAllHighlighted, which cannot be changed while it is being enumerated.
            List<FigureBase> FiguresToNormalState = new List<FigureBase>();
            // The caller's list becomes the union of old and new highlights without duplicates; it
            // must be the same list on every call for stale highlights to be found.
            foreach (FigureBase oFigure in HighlightPointCatcher)
            {
                if (!oListOfAllHighlighted.Contains(oFigure))
                {
                    oListOfAllHighlighted.Add(oFigure);
                }
            }

            // Anything in the union that was not highlighted this time is stale. For example, old
            // {A, B} and new {B, C} give {A, B, C}, and A is marked for reset.
            foreach (FigureBase oFigure in oListOfAllHighlighted)
            {
                if (!HighlightPointCatcher.Contains(oFigure))
                {
                    FiguresToNormalState.Add(oFigure);
                }
            }

            // Resets the stale figures and removes them from the caller's list; in the example it
            // ends as {B, C}.
            DoNormalStateForPointCatcherHighlights(FiguresToNormalState, oListOfAllHighlighted);

            #endregion
        }

        /// <summary>
        /// sets figures in highlighted list to normal state
        /// </summary>
        /// <param name="oPointCatcherToNormalState">figure list to set to normal state</param>
        /// <param name="oListOfAllHighlighted">list with all highlighted figures</param>
        public static void DoNormalStateForPointCatcherHighlights(List<FigureBase> oPointCatcherToNormalState, List<FigureBase> oListOfAllHighlighted)
        {
            // A null list to reset is ignored. oListOfAllHighlighted must be non-null whenever the
            // first list has entries.
            if (oPointCatcherToNormalState != null)
            {
                // Walking from the end lets a caller pass the highlighted list itself as the first
                // argument: with no duplicates, each removal only shifts entries already visited,
                // so the whole list gets reset and cleared.
                for (int i = oPointCatcherToNormalState.Count - 1; i >= 0; i--)
                {
                    FigureBase oFigure = oPointCatcherToNormalState[i];
                    // Each figure is switched out of the highlighted state before it leaves the
                    // tracking list.
                    oFigure.DisplayPointCatcherState(false);
                    oListOfAllHighlighted.Remove(oFigure);
                }
            }
        }

        /// <summary>
        /// sets highlighted state for point
        /// </summary>
        /// <param name="oPoint">point to set state for</param>
        private static void HighlightPoint(PointBase oPoint)
        {
            // A null point is ignored, so callers may pass an unchecked hit-test result.
            if (oPoint != null)
            {
                oPoint.DisplayPointCatcherState(true);
            }
        }

        /// <summary>
        /// sets highlighted state for polygon
        /// </summary>
        /// <param name="oPolygon">polygon to set state for</param>
        private static void HighlightPolygon(PolygonBase oPolygon)
        {
            if (oPolygon != null)
            {
                oPolygon.DisplayPointCatcherState(true);
            }
        }

        /// <summary>
        /// sets highlighted state for line
        /// </summary>
        /// <param name="oLine">line to set state for</param>
        private static void HighlightLine(LineBase oLine)
        {
            if (oLine != null)
            {
                oLine.DisplayPointCatcherState(true);
            }
        }

        /// <summary>
        /// all dependend points are highlighted and added to list
        /// </summary>
        /// <param name="oPoint">point dependencies </param>
        /// <returns>list with dependencies</returns>
        private static List<FigureBase> HighlightPointDependencies(PointBase oPoint)
        {
            List<FigureBase> oHighlightList = new List<FigureBase>();
            // A null point or null dependency collection yields an empty list, and nothing is
            // highlighted.
            if (oPoint != null && oPoint.Dependencies != null)
            {
                foreach (IFigure oPointDependency in oPoint.Dependencies)
                {
                    // Dependencies that are not FigureBase cannot show the highlight state and are
                    // neither highlighted nor returned, so they are never reset later either.
                    if (oPointDependency is FigureBase)
                    {
                        ((FigureBase)oPointDependency).DisplayPointCatcherState(true);
                        oHighlightList.Add((FigureBase)oPointDependency);
                    }
                }
            }
            return oHighlightList;
        }
        #endregion

        #region IsChangeable

        /// <summary>
        /// creates IsChangeable result for one figure
        /// </summary>
        /// <param name="oFigure">figure to check if changeable</param>
        /// <returns>information if changeable</returns>
        public static bool IsChangeable(FigureBase oFigure)
        {
            // Delegates to the three-argument overload, passing the figure as both of the first
            // two arguments and null as the third.
            return IsChangeable(oFigure, oFigure, null);
        }
        #endregion

    }
}
