/*
 * Converts between serializable transfer figures and live DynamicGeometry figures in a Drawing,
 * and repairs the figure graph when a figure is removed. Building goes depth-first: a transfer
 * figure's dependencies are generated and added to the drawing before the figure itself, so each
 * Create method can resolve them by name through GetFigureForTransferObject. Each live figure
 * keeps its transfer object in its Data property, and that link is used in the other direction to
 * list dependencies, copy figures and rebuild an exercise's element list. Removal handling walks a
 * figure's dependencies and dependents and hands each one to a type-specific overload, which may
 * remove it from the drawing or pass it to a conversion routine, updating the caller's selection
 * by reference.
 */
namespace SharedElements.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Resources;
    using System.Windows.Data;

    using log4net;
    using TransferFormat;
    using TransferFormat.GeometryObjects;
    using TransferFormat.GeometryObjects.Circles;
    using TransferFormat.GeometryObjects.Lines;
    using TransferFormat.GeometryObjects.Measurements;
    using TransferFormat.GeometryObjects.Points;
    using TransferFormat.GeometryObjects.Shapes;
    using TransferFormat.Freehand;
    using DynamicGeometry;

    /// <summary>
    /// Helper class for handling geometry.
    /// </summary>
    public sealed partial class GeometryHelper
    {
        #region Methods for generating geometry elements.

        /// <summary>
        /// Generate the necessary DynamicGeometry elements to build a TransferFigure.
        /// </summary>
        /// <param name="oTransferFigure">TransferFigure object to process.</param>
        /// <param name="oGeometryExercise">GeometryExercise the TransferFigure belongs to.</param>
        /// <param name="oDrawing">Drawing to add the new figures to.</param>
        /// <param name="oFontNameConverter">Binding to use for FontName properties.</param>
        public static Collection<IFigure> GenerateGeometryElements(TransferFigureBase oTransferFigure, GeometryExercise oGeometryExercise, Drawing oDrawing, IValueConverter oFontNameConverter)
        {
            // Collects every figure created by this call and by its recursive calls, with
            // dependencies ahead of the figures that need them; a figure already in the drawing
            // adds nothing to it.
            Collection<IFigure> aConstructedFigures = new Collection<IFigure>();

            // Create any dependencies.
            if (oTransferFigure.Dependencies != null)
            {
                // Dependencies are generated first so that they are already in oDrawing.Figures
                // when the Create methods below look them up by name. A dependency shared by two
                // figures is found by name on the second visit and is not created again.
                foreach (TransferFigureBase oTransferFigureToAdd in oTransferFigure.Dependencies)
                {
                    aConstructedFigures.AddRange(GenerateGeometryElements(oTransferFigureToAdd, oGeometryExercise, oDrawing, oFontNameConverter));
                }
            }

            // Set so object knows how to access the exercise as a whole.
            oTransferFigure.Exercise = oGeometryExercise;

            // Only one of these casts is acted on, because the chain below tests point, line,
            // circle, polygon, measurement and angle arc in that order and stops at the first
            // match. A transfer type that matches none of them produces no figure and adds nothing
            // to the result.
            TransferPointBase oTransferPoint = oTransferFigure as TransferPointBase;
            TransferLineBase oTransferLine = oTransferFigure as TransferLineBase;
            TransferCircleBase oTransferCircle = oTransferFigure as TransferCircleBase;
            TransferPolygonBase oTransferPolygon = oTransferFigure as TransferPolygonBase;
            TransferMeasurementBase oTransferLabel = oTransferFigure as TransferMeasurementBase;
            TransferAngleArc oTransferAngleArc = oTransferFigure as TransferAngleArc;

            // If a figure whose transfer object has the same Name is already in the drawing,
            // nothing is created or returned for it, so generating the same figure twice does not
            // duplicate it.
            IFigure oFigure = GetFigureForTransferObject(oTransferFigure, oDrawing);
            if (oFigure == null)
            {
                // Create proper transfer object.
                FigureBase oNewFigure = null;
                if (oTransferPoint != null)
                {
                    oNewFigure = CreatePointFromDataObject(oTransferPoint, oDrawing);
                }
                else if (oTransferLine != null)
                {
                    oNewFigure = CreateLineFromDataObject(oTransferLine, oDrawing);
                }
                else if (oTransferCircle != null)
                {
                    oNewFigure = CreateCircleFromDataObject(oTransferCircle, oDrawing);
                }
                else if (oTransferPolygon != null)
                {
                    oNewFigure = CreatePolygonFromDataObject(oTransferPolygon, oDrawing);
                }
                else if (oTransferLabel != null)
                {
                    oNewFigure = CreateMeasurementFromDataObject(oTransferLabel, oDrawing, oFontNameConverter);
                }
                else if (oTransferAngleArc != null)
                {
                    oNewFigure = CreateAngleArcFromDataObject(oTransferAngleArc, oDrawing);
                }

                // Add to collection.
                if (oNewFigure != null)
                {
                    // Each Create method has already added the figure to the drawing and set its
                    // type-specific bindings. The general bindings are added last, and only for a
                    // figure that was actually created.
                    AddGeneralFigureBindings(oNewFigure, oTransferFigure);
                    // This is added after all dependency figures, so when a figure was newly
                    // created it is the last entry in the collection.
                    aConstructedFigures.Add(oNewFigure);
                }
            }

            // Return collection of generated objects.
            return aConstructedFigures;
        }

        /// <summary>
        /// Builds a point according to its transfer type: a free point from the stored coordinates,
        /// and derived points from the live figures that its dependencies resolve to. It returns
        /// null and adds nothing when either argument is null or no branch matches.
        /// </summary>
        private static FigureBase CreatePointFromDataObject(TransferPointBase oTransferPoint, Drawing oDrawing)
        {
            PointBase oNewPoint = null;
            if (oTransferPoint != null && oDrawing != null)
            {
                // The free point test stands apart from the chain below. That chain runs for every
                // transfer point, so oNewPoint keeps the free point only when none of the derived
                // types match.
                if (oTransferPoint is TransferFreePoint)
                {
                    // Only the stored coordinates are used here; the dependencies of a free
                    // transfer point are not consulted.
                    oNewPoint = Factory.CreateFreePoint(oDrawing, oTransferPoint.Coordinates);
                }

                if (oTransferPoint is TransferReflectionPoint)
                {
                    oNewPoint = Factory.CreateReflectedPoint(oDrawing, GetDependencyFiguresList(oTransferPoint, oDrawing));
                }
                else if (oTransferPoint is TransferMidPoint)
                {
                    oNewPoint = Factory.CreateMidPoint(oDrawing, GetDependencyFiguresList(oTransferPoint, oDrawing));
                }
                else if (oTransferPoint is TransferSymmPoint)
                {
                    oNewPoint = Factory.CreateSymmPoint(oDrawing, GetDependencyFiguresList(oTransferPoint, oDrawing));
                }
                else if (oTransferPoint is TransferIntersectionPoint)
                {
                    var aDependencies = GetDependencyFiguresList(oTransferPoint, oDrawing);
                    // Reads the first two resolved dependencies, so at least two must already be
                    // in the drawing. GetDependencyFiguresList drops any that are not found, which
                    // shifts later ones down: with dependencies A, B, C and A missing, B and C
                    // become indices 0 and 1. The stored coordinates are passed along with them.
                    oNewPoint = Factory.CreateIntersectionPoint(oDrawing, aDependencies[0], aDependencies[1], oTransferPoint.Coordinates);
                }
                else if (oTransferPoint is TransferPointOnFigure)
                {
                    FigureList oDependencies = GetDependencyFiguresList(oTransferPoint, oDrawing);
                    // Only the first resolved dependency is used as the figure the point lies on,
                    // together with the stored coordinates.
                    oNewPoint = Factory.CreatePointOnFigure(oDrawing, oDependencies[0], oTransferPoint.Coordinates);
                }

                // The figure is added to the drawing before its bindings are set, and a null
                // result from the factory leaves the drawing untouched.
                if (oNewPoint != null)
                {
                    // Add to drawing.
                    oDrawing.Figures.Add(oNewPoint);

                    // Add bindings.
                    AddPointBindings(oNewPoint, oTransferPoint);
                }
            }

            return oNewPoint;
        }

        /// <summary>
        /// Maps each transfer line type to its factory call and passes the live figures of its
        /// dependencies. Null inputs or an unmatched type return null and add nothing.
        /// </summary>
        private static FigureBase CreateLineFromDataObject(TransferLineBase oTransferLine, Drawing oDrawing)
        {
            LineBase oNewLine = null;
            if (oTransferLine != null && oDrawing != null)
            {
                // Every branch passes the full resolved dependency list, and the factory decides
                // how many entries it reads.
                if (oTransferLine is TransferSegment)
                {
                    oNewLine = Factory.CreateSegment(oDrawing, GetDependencyFiguresList(oTransferLine, oDrawing));
                }
                else if (oTransferLine is TransferRay)
                {
                    oNewLine = Factory.CreateRay(oDrawing, GetDependencyFiguresList(oTransferLine, oDrawing));
                }
                else if (oTransferLine is TransferLineTwoPoints)
                {
                    oNewLine = Factory.CreateLineTwoPoints(oDrawing, GetDependencyFiguresList(oTransferLine, oDrawing));
                }
                else if (oTransferLine is TransferPerpendicularLine)
                {
                    // The factory result is cast with as, so anything other than a
                    // PerpendicularLine becomes null and is neither added nor bound.
                    oNewLine = Factory.CreatePerpendicularLine(oDrawing, GetDependencyFiguresList(oTransferLine, oDrawing)) as PerpendicularLine;
                }
                else if (oTransferLine is TransferParallelLine)
                {
                    oNewLine = Factory.CreateParallelLine(oDrawing, GetDependencyFiguresList(oTransferLine, oDrawing));
                }

                if (oNewLine != null)
                {
                    // Add to drawing.
                    oDrawing.Figures.Add(oNewLine);

                    // Add bindings.
                    AddLineBindings(oNewLine, oTransferLine);
                }
            }

            return oNewLine;
        }

        /// <summary>
        /// Builds a circle, circle by radius or circle arc from the resolved dependencies, then
        /// adds and binds it in the same way as the other Create methods. Null input or an
        /// unmatched type yields null.
        /// </summary>
        private static FigureBase CreateCircleFromDataObject(TransferCircleBase oTransferCircle, Drawing oDrawing)
        {
            CircleBase oNewCircle = null;
            if (oTransferCircle != null && oDrawing != null)
            {
                if (oTransferCircle is TransferCircle)
                {
                    oNewCircle = Factory.CreateCircle(oDrawing, GetDependencyFiguresList(oTransferCircle, oDrawing));
                }
                else if (oTransferCircle is TransferCircleByRadius)
                {
                    oNewCircle = Factory.CreateCircleByRadius(oDrawing, GetDependencyFiguresList(oTransferCircle, oDrawing));
                }
                else if (oTransferCircle is TransferCircleArc)
                {
                    oNewCircle = Factory.CreateCircleArc(oDrawing, GetDependencyFiguresList(oTransferCircle, oDrawing));
                }

                if (oNewCircle != null)
                {
                    // Add to drawing.
                    oDrawing.Figures.Add(oNewCircle);

                    // Add bindings.
                    AddCircleBindings(oNewCircle, oTransferCircle);
                }
            }

            return oNewCircle;
        }

        /// <summary>
        /// Every transfer polygon takes the same path: one factory call with all of its resolved
        /// dependencies, then it is added to the drawing and bound.
        /// </summary>
        private static FigureBase CreatePolygonFromDataObject(TransferPolygonBase oTransferPolygon, Drawing oDrawing)
        {
            PolygonBase oNewPolygon = null;
            if (oTransferPolygon != null && oDrawing != null)
            {
                if (oTransferPolygon != null)
                {
                    oNewPolygon = Factory.CreatePolygon(oDrawing, GetDependencyFiguresList(oTransferPolygon, oDrawing));
                }

                if (oNewPolygon != null)
                {
                    // Add to drawing.
                    oDrawing.Figures.Add(oNewPolygon);

                    // Add bindings.
                    AddPolygonBindings(oNewPolygon, oTransferPolygon);
                }
            }

            return oNewPolygon;
        }

        /// <summary>
        /// Builds one of four measurement kinds from the resolved dependencies. Unlike the other
        /// Create methods, it passes the font-name converter on so that the measurement's bindings
        /// can use it.
        /// </summary>
        private static FigureBase CreateMeasurementFromDataObject(TransferMeasurementBase oTransferLabel, Drawing oDrawing, IValueConverter oFontNameConverter)
        {
            MeasurementBase oNewMeasurement = null;
            if (oTransferLabel != null && oDrawing != null)
            {
                if (oTransferLabel is TransferAngleMeasurement)
                {
                    oNewMeasurement = Factory.CreateAngleMeasurement(oDrawing, GetDependencyFiguresList(oTransferLabel, oDrawing));
                }
                else if (oTransferLabel is TransferAreaMeasurement)
                {
                    oNewMeasurement = Factory.CreateAreaMeasurement(oDrawing, GetDependencyFiguresList(oTransferLabel, oDrawing));
                }
                else if (oTransferLabel is TransferCoordinatesMeasurement)
                {
                    oNewMeasurement = Factory.CreateCoordinatesMeasurement(oDrawing, GetDependencyFiguresList(oTransferLabel, oDrawing));
                }
                else if (oTransferLabel is TransferDistanceMeasurement)
                {
                    oNewMeasurement = Factory.CreateDistanceMeasurement(oDrawing, GetDependencyFiguresList(oTransferLabel, oDrawing));
                }

                if (oNewMeasurement != null)
                {
                    // Add to drawing.
                    oDrawing.Figures.Add(oNewMeasurement);

                    // Add bindings.
                    AddMeasurementBindings(oNewMeasurement, oTransferLabel, oFontNameConverter);
                }
            }

            return oNewMeasurement;
        }

        /// <summary>
        /// Creates the single angle arc type from its resolved dependencies, then adds and binds
        /// it; null input returns null.
        /// </summary>
        private static FigureBase CreateAngleArcFromDataObject(TransferAngleArc oTransferAngleArc, Drawing oDrawing)
        {
            AngleArc oNewAngleArc = null;
            if (oTransferAngleArc != null && oDrawing != null)
            {
                if (oTransferAngleArc != null)
                {
                    oNewAngleArc = Factory.CreateAngleArc(oDrawing, GetDependencyFiguresList(oTransferAngleArc, oDrawing));
                }

                if (oNewAngleArc != null)
                {
                    // Add to drawing.
                    oDrawing.Figures.Add(oNewAngleArc);

                    // Add bindings.
                    AddAngleArcBindings(oNewAngleArc, oTransferAngleArc);
                }
            }

            return oNewAngleArc;
        }

        /// <summary>
        /// Gets the DynamicGeometry figures that a TransferFigure is dependent on.
        /// </summary>
        /// <param name="oTransferFigure">TransferFigure object to determine dependencies for.</param>
        /// <param name="oDrawing">Containing drawing.</param>
        /// <returns>List of DynamicGeometry dependencies.</returns>
        private static FigureList GetDependencyFiguresList(TransferFigureBase oTransferFigure, Drawing oDrawing)
        {
            // Resolves each transfer dependency to the live figure with the same Name, keeping the
            // transfer order and silently skipping any that are not in the drawing, so the list
            // can be shorter than Dependencies. Dependencies is enumerated directly, so it must be
            // non-null here.
            List<IFigure> aDependencies = new List<IFigure>();
            foreach (TransferFigureBase oDependency in oTransferFigure.Dependencies)
            {
                // Matching is by Name, so the dependency's transfer object need not be the same
                // instance as the one held in the live figure's Data.
                IFigure oDependentFigure = GetFigureForTransferObject(oDependency, oDrawing);
                if (oDependentFigure != null)
                {
                    aDependencies.Add(oDependentFigure);
                }
            }

            // Example: Dependencies [A, B], where only B is in the drawing, gives the one-element
            // list [B].
            return new FigureList(aDependencies);
        }
        #endregion Methods for generating geometry elements.

        /// <summary>
        /// Gets the dependencies of a figure as a list of TransferObjects.
        /// </summary>
        /// <param name="oFigureBase">FigureBase to determine the dependencies of.</param>
        /// <param name="oDrawing">Drawing containing the figures.</param>
        /// <returns>List of TransferObjects.</returns>
        public static List<TransferFigureBase> GetTransferFigureDependencies(FigureBase oFigureBase, Drawing oDrawing)
        {
            // Returns null when the figure is null or has no Dependencies collection. It returns
            // an empty list when the figure has dependencies but none of them carries a transfer
            // object in Data, so callers can tell the two cases apart.
            if (oFigureBase != null)
            {
                List<TransferFigureBase> aTransferFigureBase = new List<TransferFigureBase>();

                if (oFigureBase.Dependencies != null)
                {
                    foreach (IFigure oFigure in oFigureBase.Dependencies)
                    {
                        // The lookup reads the dependency's Data directly rather than searching
                        // the drawing, so dependencies without transfer data are skipped.
                        TransferFigureBase oTransferFigureBase = GetTransferObjectForFigure(oFigure, oDrawing);
                        if (oTransferFigureBase != null)
                        {
                            aTransferFigureBase.Add(oTransferFigureBase);
                        }
                    }

                    return aTransferFigureBase;
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the FreehandGeometry object so that it is ready to be recorded for the print preview.
        /// </summary>
        /// <param name="oGeometryExercise">GeometryExercise object to update.</param>
        /// <param name="oDrawing">Drawing object that contains the data to use.</param>
        public static void PrepareGeometryForPrintPreview(GeometryExercise oGeometryExercise, Drawing oDrawing)
        {
            // Nothing happens if either argument is null; otherwise the exercise's element list is
            // rebuilt from scratch from the live drawing.
            if (oGeometryExercise != null && oDrawing != null)
            {
                // Save the next geometry ID.
                // Necessary when displaying previews doubles have been taken the of exercise, the
                // ID shouldn't change between previews as the user takes the exercise.
                oGeometryExercise.IDForNextGeometryElement = FigureBase.NextID;

                // Replacing the collection drops any elements left from an earlier call. Elements
                // are then added in the order the figures appear in the drawing, and figures with
                // no transfer object in Data are left out.
                oGeometryExercise.GeometryElements = new ObservableCollection<TransferFigureBase>();
                foreach (IFigure oFigure in oDrawing.Figures)
                {
                    FigureBase oFigureBase = oFigure as FigureBase;
                    if (oFigureBase != null)
                    {
                        TransferFigureBase oTransferFigureBase = oFigureBase.Data as TransferFigureBase;
                        if (oTransferFigureBase != null)
                        {
                            // Create dependency lists since the TransferObject for a given figure doesn't
                            // store this information.
                            List<TransferFigureBase> aDependencies = new List<TransferFigureBase>();
                            // When the figure has no Dependencies collection, the transfer
                            // object's existing Dependencies is kept as it is rather than cleared.
                            if (oFigureBase.Dependencies != null)
                            {
                                foreach (IFigure oDependency in oFigureBase.Dependencies)
                                {
                                    TransferFigureBase oTransferDependency = GetTransferObjectForFigure(oDependency, oDrawing);
                                    if (oTransferDependency != null)
                                    {
                                        aDependencies.Add(oTransferDependency);
                                    }
                                }

                                // The live dependency graph overwrites whatever list the transfer
                                // object held, so the saved elements match the drawing as it is
                                // now. For a figure whose live dependencies are A and B, both with
                                // transfer data, its transfer object ends with Dependencies [A,
                                // B]; a dependency without transfer data is dropped from the list.
                                oTransferFigureBase.Dependencies = aDependencies;
                            }

                            oGeometryExercise.GeometryElements.Add(oTransferFigureBase);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the transfer object for a figure in a drawing.
        /// </summary>
        /// <param name="oFigureToFind">Figure to get the transfer object for.</param>
        /// <param name="oDrawing">Drawing the figure is contained in.</param>
        /// <returns>TransferObject.</returns>
        public static TransferFigureBase GetTransferObjectForFigure(IFigure oFigureToFind, Drawing oDrawing)
        {
            // The drawing is only checked for null and is not searched. The result is whatever
            // transfer object the figure keeps in Data, or null if the figure is not a FigureBase
            // or Data holds something else.
            if (oDrawing != null)
            {
                FigureBase oFigureBase = oFigureToFind as FigureBase;
                if (oFigureBase != null)
                {
                    return oFigureBase.Data as TransferFigureBase;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a copy of the transfer object for a figure in a drawing, which can be added to another drawing.
        /// </summary>
        /// <param name="oFigure">Figure to get the transfer object for.</param>
        /// <returns>TransferFigureBase for the specified FigureBase.</returns>
        public static TransferFigureBase GetTransferCopyForFigure(FigureBase oFigure)
        {
            // Copies three levels: the figure's transfer object, its direct dependencies and their
            // dependencies. Nothing deeper is copied by this method, and the dependency lists are
            // rebuilt from the live figures rather than read from the transfer objects.
            if (oFigure != null)
            {
                // The figure's own transfer object is copied through Copy and cast back; if the
                // result is not a TransferFigureBase, the method returns null.
                TransferFigureBase oTransferObjectCopy = (oFigure.Data as TransferFigureBase).Copy() as TransferFigureBase;
                if (oTransferObjectCopy != null)
                {
                    // Copy dependencies so any changes to the copy will not affect the original.
                    List<TransferFigureBase> aDependencies = new List<TransferFigureBase>();
                    // If the figure has no Dependencies collection, the copy's Dependencies is not
                    // assigned here.
                    if (oFigure.Dependencies != null)
                    {
                        foreach (IFigure oFigureDependency in oFigure.Dependencies) // Iterate over dependencies.
                        {
                            FigureBase oFigureBaseDependency = oFigureDependency as FigureBase;
                            if (oFigureBaseDependency != null)
                            {
                                TransferFigureBase oTransferObjectDependency = oFigureBaseDependency.Data as TransferFigureBase;
                                if (oTransferObjectDependency != null)
                                {
                                    // Copy their dependencies also, since sometimes this is required
                                    // e.g. copying a measurement requires its points dependencies.
                                    List<TransferFigureBase> aDependenciesCopied = new List<TransferFigureBase>();
                                    if (oFigureBaseDependency.Dependencies != null)
                                    {
                                        // Iterate over the dependents dependencies.
                                        foreach (IFigure oFigureDependentDependency in oFigureBaseDependency.Dependencies)
                                        {
                                            FigureBase oFigureBaseDependentDependency = oFigureDependentDependency as FigureBase;
                                            if (oFigureBaseDependentDependency != null)
                                            {
                                                TransferFigureBase oTransferFigureBaseDependentDependency = oFigureBaseDependentDependency.Data as TransferFigureBase;
                                                if (oTransferFigureBaseDependentDependency != null)
                                                {
                                                    // Only grand-dependencies that carry transfer data
                                                    // are copied; the rest are dropped.
                                                    aDependenciesCopied.Add(oTransferFigureBaseDependentDependency.Copy() as TransferFigureBase);
                                                }
                                            }
                                        }

                                        // This list is assigned to the dependency's own transfer
                                        // object, the one stored in the live figure's Data, before
                                        // Copy is called on it below.
                                        oTransferObjectDependency.Dependencies = aDependenciesCopied;
                                    }

                                    // Add copy.
                                    aDependencies.Add(oTransferObjectDependency.Copy() as TransferFigureBase);
                                }
                            }
                        }

                        // The copy's Dependencies is replaced even when no dependency resolved,
                        // which leaves an empty list in that case.
                        oTransferObjectCopy.Dependencies = aDependencies;
                    }

                    return oTransferObjectCopy;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the figure for a transfer object.
        /// </summary>
        /// <param name="oFigureToFind">Figure to find.</param>
        /// <param name="oDrawing">Drawing the figure is probably located in.</param>
        /// <returns>FigureBase object.</returns>
        public static IFigure GetFigureForTransferObject(TransferFigureBase oFigureToFind, Drawing oDrawing)
        {
            // Scans the drawing in order and returns the first figure whose transfer object's Name
            // equals the requested one, so with duplicate names only the earliest figure can be
            // reached. Returns null for null arguments or when nothing matches.
            if (oDrawing != null && oFigureToFind != null)
            {
                foreach (IFigure oFigure in oDrawing.Figures)
                {
                    FigureBase oFigureBase = oFigure as FigureBase;
                    if (oFigureBase != null && oFigureBase.Data != null)
                    {
                        TransferFigureBase oTransferFigure = oFigureBase.Data as TransferFigureBase;
                        if (oTransferFigure != null && oTransferFigure.Name.Equals(oFigureToFind.Name))
                        {
                            return oFigure;
                        }
                    }
                }
            }

            // Not found.
            return null;
        }

        #region Special Handling

        /// <summary>
        /// Handles the removing of the specified EngineFigure from the specified EngineDrawing, since
        /// such an operation may require additional modification of other EngineFigures.
        /// </summary>
        /// <param name="oFigure">Figure to remove.</param>
        /// <param name="oDrawing">Drawing to remove the specified figure from.</param>
        /// <param name="oSelectedFigures">Additional figures that are marked as selected. These might
        /// need modification like conversion to a free point. This parameter will be passed as ref and
        /// may be updated by the method.</param>
        public static void HandleFigureRemoving(IFigure oFigure, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            // Get the count for dependencies and prepare for enumeration. May change during the loop.
            if (oFigure != null && oDrawing != null)
            {
                // The first pass visits the figures this one depends on, and the second visits the
                // figures that depend on it. Each handler may remove or convert a figure, which
                // can shrink the collection being walked, so the loop uses an index that is
                // corrected after every call rather than a foreach.
                if (oFigure.Dependencies != null)
                {
                    for (int i = 0; i < oFigure.Dependencies.Count(); i++)
                    {
                        // The count is taken before the handler runs so that the loss can be
                        // measured afterwards. Example: at i = 2 with 5 dependencies, a handler
                        // that removes one leaves 4, so i becomes 1 and the loop increment brings
                        // it back to 2, the position that now holds the next unvisited figure.
                        int nDependenciesCount = oFigure.Dependencies.Count();
                        IFigure oFigureInLoop = oFigure.Dependencies.ElementAt(i);
                        FreePoint oFreePoint = oFigureInLoop as FreePoint;
                        MidPoint oMidPoint = oFigureInLoop as MidPoint;
                        SymmPoint oSymmPoint = oFigureInLoop as SymmPoint;
                        PointOnFigure oPointOnFigure = oFigureInLoop as PointOnFigure;
                        IntersectionPoint oIntersectionPoint = oFigureInLoop as IntersectionPoint;
                        ReflectedPoint oReflectedPoint = oFigureInLoop as ReflectedPoint;
                        Segment oSegment = oFigureInLoop as Segment;
                        Ray oRay = oFigureInLoop as Ray;
                        LineTwoPoints oLineTwoPoints = oFigureInLoop as LineTwoPoints;
                        ParallelLine oParallelLine = oFigureInLoop as ParallelLine;
                        PerpendicularLine oPerpendicularLine = oFigureInLoop as PerpendicularLine;
                        Circle oCircle = oFigureInLoop as Circle;
                        CircleByRadius oCircleByRadius = oFigureInLoop as CircleByRadius;
                        Polygon oPolygon = oFigureInLoop as Polygon;
                        
                        // Call correct overload based on type.
                        if (oPointOnFigure != null)
                        {
                            // Only the first matching cast is handled, in this order, so a figure
                            // that matches several of the tested types goes to the earliest
                            // overload. Here oFigure is passed as the deleted dependency, and the
                            // SymmPoint, MidPoint and PointOnFigure handlers act only if the
                            // figure they receive lists oFigure among its own dependencies.
                            HandleDependencyRemoved(oPointOnFigure, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oIntersectionPoint != null)
                        {
                            HandleDependencyRemoved(oIntersectionPoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oReflectedPoint != null)
                        {
                            HandleDependencyRemoved(oReflectedPoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oSymmPoint != null)
                        {
                            HandleDependencyRemoved(oSymmPoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oMidPoint != null)
                        {
                            HandleDependencyRemoved(oMidPoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oFreePoint != null)
                        {
                            HandleDependencyRemoved(oFreePoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oSegment != null)
                        {
                            HandleDependencyRemoved(oSegment, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oRay != null)
                        {
                            HandleDependencyRemoved(oRay, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oLineTwoPoints != null)
                        {
                            HandleDependencyRemoved(oLineTwoPoints, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oParallelLine != null)
                        {
                            HandleDependencyRemoved(oParallelLine, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oPerpendicularLine != null)
                        {
                            HandleDependencyRemoved(oPerpendicularLine, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oCircle != null)
                        {
                            HandleDependencyRemoved(oCircle, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oCircleByRadius != null)
                        {
                            HandleDependencyRemoved(oCircleByRadius, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oPolygon != null)
                        {
                            HandleDependencyRemoved(oPolygon, oFigure, oDrawing, ref oSelectedFigures);
                        }

                        // Apply to loop counter to adjust for number of dependencies changing.
                        i -= (nDependenciesCount - oFigure.Dependencies.Count());

                        // Move back right number of steps.
                        if (i < -1)
                        {
                            // Clamping at -1 means the increment restarts the walk at index 0.
                            // Example: at i = 0, if three figures disappear, i would be -3; it is
                            // raised to -1 and the next pass reads element 0.
                            i = -1;
                        }
                    }
                }

                // Process any dependents.
                if (oFigure.Dependents != null)
                {
                    // Uses the same walk and index correction as the first pass, over the figures
                    // built on oFigure. This pass also dispatches measurements and angle arcs,
                    // which the first pass does not test.
                    for (int i = 0; i < oFigure.Dependents.Count(); i++)
                    {
                        // Measured before the handler runs so that any change can be subtracted
                        // from i afterwards.
                        int nDependentCount = oFigure.Dependents.Count();
                        IFigure oFigureInLoop = oFigure.Dependents.ElementAt(i);
                        FreePoint oFreePoint = oFigureInLoop as FreePoint;
                        MidPoint oMidPoint = oFigureInLoop as MidPoint;
                        SymmPoint oSymmPoint = oFigureInLoop as SymmPoint;
                        PointOnFigure oPointOnFigure = oFigureInLoop as PointOnFigure;
                        IntersectionPoint oIntersectionPoint = oFigureInLoop as IntersectionPoint;
                        ReflectedPoint oReflectedPoint = oFigureInLoop as ReflectedPoint;
                        Segment oSegment = oFigureInLoop as Segment;
                        Ray oRay = oFigureInLoop as Ray;
                        LineTwoPoints oLineTwoPoints = oFigureInLoop as LineTwoPoints;
                        ParallelLine oParallelLine = oFigureInLoop as ParallelLine;
                        PerpendicularLine oPerpendicularLine = oFigureInLoop as PerpendicularLine;
                        Circle oCircle = oFigureInLoop as Circle;
                        CircleByRadius oCircleByRadius = oFigureInLoop as CircleByRadius;
                        Polygon oPolygon = oFigureInLoop as Polygon;
                        MeasurementBase oMeasurement = oFigureInLoop as MeasurementBase;
                        AngleArc oAngleArc = oFigureInLoop as AngleArc;

                        // Call correct overload based on type.
                        if (oPointOnFigure != null)
                        {
                            HandleDependencyRemoved(oPointOnFigure, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oIntersectionPoint != null)
                        {
                            HandleDependencyRemoved(oIntersectionPoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oReflectedPoint != null)
                        {
                            HandleDependencyRemoved(oReflectedPoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oSymmPoint != null)
                        {
                            HandleDependencyRemoved(oSymmPoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oMidPoint != null)
                        {
                            HandleDependencyRemoved(oMidPoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oFreePoint != null)
                        {
                            HandleDependencyRemoved(oFreePoint, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oSegment != null)
                        {
                            HandleDependencyRemoved(oSegment, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oRay != null)
                        {
                            HandleDependencyRemoved(oRay, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oLineTwoPoints != null)
                        {
                            HandleDependencyRemoved(oLineTwoPoints, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oParallelLine != null)
                        {
                            HandleDependencyRemoved(oParallelLine, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oPerpendicularLine != null)
                        {
                            HandleDependencyRemoved(oPerpendicularLine, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oCircle != null)
                        {
                            HandleDependencyRemoved(oCircle, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oCircleByRadius != null)
                        {
                            HandleDependencyRemoved(oCircleByRadius, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oPolygon != null)
                        {
                            HandleDependencyRemoved(oPolygon, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oMeasurement != null)
                        {
                            // MeasurementBase is tested after all the point, line, circle and
                            // polygon types, so only figures that match none of those reach this
                            // overload.
                            HandleDependencyRemoved(oMeasurement, oFigure, oDrawing, ref oSelectedFigures);
                        }
                        else if (oAngleArc != null)
                        {
                            HandleDependencyRemoved(oAngleArc, oFigure, oDrawing, ref oSelectedFigures);
                        }

                        // Apply to loop counter to adjust for number of dependencies changing.
                        i -= (nDependentCount - oFigure.Dependents.Count());

                        // Move back right number of steps.
                        if (i < -1)
                        {
                            i = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A symmetric point built on the removed figure is handed to a conversion routine together
        /// with the selection, but only if the point is not itself in oSelectedFigures; otherwise
        /// it is left unchanged.
        /// </summary>
        private static void HandleDependencyRemoved(SymmPoint oSymmPoint, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            // Check if this is a dependency that we care about.
            if (oSymmPoint.Dependencies != null && oSymmPoint.Dependencies.Contains(oDeletedDependency)
                && !oSelectedFigures.Contains(oSymmPoint))
            {
                // oSelectedFigures is passed by ref, so the conversion routine can replace the
                // caller's selection.
                ConvertSymmPointToFreePoint(oSymmPoint, oDrawing, ref oSelectedFigures);
            }
        }

        /// <summary>
        /// Follows the same rule as the SymmPoint overload: the midpoint is handed on only if it
        /// depends on the removed figure and is not part of the selection.
        /// </summary>
        private static void HandleDependencyRemoved(MidPoint oMidPoint, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            // Check if this is a dependency that we care about.
            if (oMidPoint.Dependencies != null && oMidPoint.Dependencies.Contains(oDeletedDependency)
                && !oSelectedFigures.Contains(oMidPoint))
            {
                ConvertMidPointToFreePoint(oMidPoint, oDrawing, ref oSelectedFigures);
            }
        }

        /// <summary>
        /// Unlike the other two point overloads, this one can remove the point outright, and that
        /// branch does not consult the selection.
        /// </summary>
        private static void HandleDependencyRemoved(PointOnFigure oPointOnFigure, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            if (oPointOnFigure.Dependencies != null && oPointOnFigure.Dependencies.Contains(oDeletedDependency))
            {
                // Both counts stay 0 when a collection is null, which the test below treats as
                // having no dependencies or no dependents.
                int nDependenciesCount = 0;
                int nDependentsCount = 0;
                if (oPointOnFigure.Dependencies != null)
                {
                    nDependenciesCount = oPointOnFigure.Dependencies.Count();
                }
                
                if (oPointOnFigure.Dependents != null)
                {
                    nDependentsCount = oPointOnFigure.Dependents.Count();
                }

                // A point with 0 or 1 dependencies that has nothing built on it is removed from
                // the drawing. Example: a point on a single segment with no other figure using it
                // has 1 dependency and 0 dependents, so it is removed. If another figure is built
                // on it, dependents is 1, and it goes to the conversion routine instead, unless it
                // is selected.
                if (nDependenciesCount <= 1 && nDependentsCount == 0)
                {
                    // This is the only dependency so delete the PointOnFigure.
                    oDrawing.Remove(oPointOnFigure);
                }
                else if (!oSelectedFigures.Contains(oPointOnFigure))
                {
                    // This branch is reached only when the point has two or more dependencies or
                    // other figures depend on it, and it is not in the selection.
                    ConvertPointOnFigureToFreePoint(oPointOnFigure, oDrawing, ref oSelectedFigures);
                }
            }
        }
        #endregion Special Handling
    }
}
