/*
 * Supports selecting and pasting geometry figures on a Drawing. GetFiguresInRect works out each
 * figure's extent and keeps the figures whose two extent corners lie inside a rectangle. The
 * extent comes from the shape position, the coordinates or the bounding rectangle, depending on
 * the figure kind. HandleIsPartOfSolutionChanged copies a figure's IsPartOfSolution flag down to
 * the points and polygon segments it depends on, when those have few other users.
 * HandleFigurePaste hands a transfer object to a creator for its kind. The point and line creators
 * call each other recursively to build missing dependencies first, and they share oPastedFigures,
 * keyed by source transfer name, to skip figures already built in this paste.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using DynamicGeometry;
using System.Windows.Ink;
using TransferFormat;
using TransferFormat.ContentType;

using TransferFormat.GeometryObjects;
using TransferFormat.GeometryObjects.Circles;
using TransferFormat.GeometryObjects.Lines;
using TransferFormat.GeometryObjects.Measurements;
using TransferFormat.GeometryObjects.Points;
using TransferFormat.GeometryObjects.Shapes;



namespace SharedElements.Tools
{
    public sealed partial class GeometryHelper
    {
        /// <summary>
        /// Returns a list of all figures inside a rectangle 
        /// </summary>
        /// <param name="oRect">the rectangle</param>
        /// <param name="oDrawing">the drawing in which we look for the figures</param>
        /// <returns>the IFigures</returns>
        public static ReadOnlyCollection<object> GetFiguresInRect(Rect oRect, Drawing oDrawing)
        {
            // Result list; it stays empty when oDrawing is null, and an empty read-only wrapper is
            // then returned.
            Collection<object> oInRectFigures = new Collection<object>();

            if (oDrawing != null)
            {
                // The extent is held as two corners, (dLeft, dTop) and (dRight, dBottom); a figure
                // matching none of the kinds below keeps -1 for all four values.
                double dLeft = -1;
                double dRight = -1;
                double dTop = -1;
                double dBottom = -1;

                foreach (IFigure oFigure in oDrawing.Figures)
                {
                    //reinicialize values
                    dLeft = -1;
                    dRight = -1;
                    dTop = -1;
                    dBottom = -1;

                    // Only one branch of the if/else chain below runs per figure, so if a figure
                    // matched two of these casts, the earlier branch would measure it.
                    PointBase oPointBase = oFigure as PointBase;
                    Arc oArc = oFigure as Arc;
                    CircleBase oCircle = oFigure as CircleBase;
                    LineBase oLineBase = oFigure as LineBase;
                    AngleArc oAngleArc = oFigure as AngleArc;
                    Polygon oPolygon = oFigure as Polygon;
                    LabelBase oLabel = oFigure as LabelBase;

                    if (oPointBase != null)
                    {
                        // Points are measured from their WPF shape: Canvas.Left and Canvas.Top
                        // give the corner and RenderSize adds width and height; e.g. Left 10, Top
                        // 20 and size 8x8 give corners (10,20) and (18,28).
                        dLeft = Canvas.GetLeft(oPointBase.Shape);
                        dTop = Canvas.GetTop(oPointBase.Shape);
                        dRight = oPointBase.Shape.RenderSize.Width + dLeft;
                        dBottom = oPointBase.Shape.RenderSize.Height + dTop;
                    }
                    else if (oArc != null)
                    {
                        // Arcs, angle arcs, polygons and labels report their own bounding
                        // rectangle, whose corners are copied unchanged.
                        Rect oFigBounds = oArc.GetBoundingRect();
                        dLeft = oFigBounds.Left;
                        dTop = oFigBounds.Top;
                        dRight = oFigBounds.Right;
                        dBottom = oFigBounds.Bottom;
                    }
                    else if (oCircle != null)
                    {
                        // Circles use the same shape-based measure as points, so the extent is
                        // whatever the rendered shape occupies on the canvas.
                        dLeft = Canvas.GetLeft(oCircle.Shape);
                        dTop = Canvas.GetTop(oCircle.Shape);
                        dRight = oCircle.Shape.RenderSize.Width + dLeft;
                        dBottom = oCircle.Shape.RenderSize.Height + dTop;
                    }
                    else if (oLineBase != null)
                    {
                        // Lines use their two endpoints directly as the corners, P1 as the first
                        // and P2 as the second, with no reordering by position.
                        dLeft = oLineBase.Coordinates.P1.X;
                        dTop = oLineBase.Coordinates.P1.Y;
                        dRight = oLineBase.Coordinates.P2.X;
                        dBottom = oLineBase.Coordinates.P2.Y;
                    }
                    else if (oAngleArc != null)
                    {
                        Rect oFigBounds = oAngleArc.GetBoundingRect();
                        dLeft = oFigBounds.Left;
                        dTop = oFigBounds.Top;
                        dRight = oFigBounds.Right;
                        dBottom = oFigBounds.Bottom;
                    }
                    else if (oPolygon != null)
                    {
                        Rect oFigBounds = oPolygon.GetBoundingRect();
                        dLeft = oFigBounds.Left;
                        dTop = oFigBounds.Top;
                        dRight = oFigBounds.Right;
                        dBottom = oFigBounds.Bottom;
                    }
                    else if (oLabel != null)
                    {
                        Rect oFigBounds = oLabel.GetBoundingRect();
                        dLeft = oFigBounds.Left;
                        dTop = oFigBounds.Top;
                        dRight = oFigBounds.Right;
                        dBottom = oFigBounds.Bottom;
                    }

                    //does the figure fits in our rect?
                    if (oRect.Contains(new Point(dLeft, dTop)) && oRect.Contains(new Point(dRight, dBottom)))
                    {
                        // Both corners must lie in oRect; Rect.Contains counts points on the edge
                        // as inside, so a figure touching the border is included.
                        oInRectFigures.Add(oFigure);
                    }
                }
            }

            // Wrapped read-only so callers cannot add to or remove from the returned list.
            return new ReadOnlyCollection<object>(oInRectFigures);
        }

        /// <summary>
        /// This handles the isPartOfSolution dependencies when changing teh state of given figure.
        /// </summary>
        /// <param name="oFigure">The figure which had its isPartOfSolution property changed.</param>
        public static void HandleIsPartOfSolutionChanged(IFigure oFigure)
        {
            // A null figure is ignored. The new flag is taken from the figure's transfer data, not
            // from the figure itself, and is then pushed to its dependencies.
            if (oFigure != null)
            {
                FigureBase oBase = oFigure as FigureBase;
                bool bIsPartOfSolution = (bool)(oBase.Data as TransferFigureBase).IsPartOfSolution;

                if (oFigure.Dependencies != null)
                {
                    // Each dependency goes to the overload for its kind; only points, and segments
                    // when the changed figure is a polygon, are touched, and all other
                    // dependencies are left as they are.
                    foreach (FigureBase oObject in oFigure.Dependencies)
                    {
                        PointBase oPointBase = oObject as PointBase;
                        Segment oSeg = oObject as Segment;
                        //if pointbase
                        if (oPointBase != null)
                        {
                            HandleIsPartOfSolutionChanged(oPointBase, oFigure, bIsPartOfSolution);
                        }
                        else if (oFigure as Polygon != null && oSeg != null)
                        {
                            HandleIsPartOfSolutionChanged(oSeg, oFigure, bIsPartOfSolution);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles recursivelly, the isPartOfSolution dependencies update.
        /// </summary>
        /// <param name="oPointBase">This is a pointbase inside a dependencies.</param>
        /// <param name="oFigure">The figure that its isPartOfSolution changed</param>
        /// <param name="bIsNowPartOfSolution">Whether the figure is now pas of solution.</param>
        private static void HandleIsPartOfSolutionChanged(PointBase oPointBase, IFigure oFigure, bool bIsNowPartOfSolution)
        {
            // A point used by this figure alone, with one dependent, follows the flag. For a
            // polygon, a point with exactly three dependents also follows, while two or four
            // dependents leave the point unchanged.
            if (oPointBase.Dependents.Count == 1)
            {
                //mark it too as ispatofsolution.
                oPointBase.IsPartOfSolution = bIsNowPartOfSolution;
            }
            else if (oFigure as Polygon != null && oPointBase.Dependents.Count == 3)
            {
                //mark it too as ispatofsolution.
                oPointBase.IsPartOfSolution = bIsNowPartOfSolution;
            }
        }

        /// <summary>
        /// Updates a segment's flag when exactly one of its dependents is a polygon. The flag is
        /// written to the segment's transfer data here, whereas the point overload sets it on the
        /// figure.
        /// </summary>
        private static void HandleIsPartOfSolutionChanged(Segment oSegment, IFigure oFigure, bool bIsNowPartOfSolution)
        {
            int iPolChildNo = 0;

            // Only polygon dependents are counted, so other dependents of the segment neither
            // block nor allow the update.
            foreach (FigureBase oChild in oSegment.Dependents)
            {
                if (oChild as Polygon != null)
                {
                    iPolChildNo++;
                }
            }

            // E.g. a segment shared by two polygons gives a count of 2 and keeps its flag; a
            // segment with no polygon dependent gives 0 and also keeps it.
            if (iPolChildNo == 1)
            {
                (oSegment.Data as TransferFigureBase).IsPartOfSolution = bIsNowPartOfSolution;
            }
        }

        /// <summary>
        /// This is a method for the entire recreation of teh nextsections. It should generate and add binings as well.
        /// </summary>
        public static List<IFigure> HandleFigurePaste(TransferFigureBase oGeometriePaste, List<ExerciseElement> oElementsToPaste, SortedList<string, IFigure> oPastedFigures, Drawing oDrawing, IValueConverter oFontNameConverter)
        {
            // Six transfer kinds are tested in order, and the first match picks the creator; an
            // unmatched kind leaves the empty list created below.
            TransferPointBase oTransferPoint = oGeometriePaste as TransferPointBase;
            TransferLineBase oTransferLine = oGeometriePaste as TransferLineBase;
            TransferCircleBase oTransferCircle = oGeometriePaste as TransferCircleBase;
            TransferPolygonBase oTransferPolygon = oGeometriePaste as TransferPolygonBase;
            TransferMeasurementBase oTransferMeasurement = oGeometriePaste as TransferMeasurementBase;
            TransferAngleArc oTransferAngleArc = oGeometriePaste as TransferAngleArc;

            // Starts empty, so a transfer kind with no creator yields an empty list instead of
            // null.
            List<IFigure> oCreatedFigures = new List<IFigure>();

            if (oTransferPoint != null)
            {
                oCreatedFigures = CreatePointFromDataObjectForPaste(oTransferPoint, oElementsToPaste, oPastedFigures, oDrawing);
            }
            else if (oTransferLine != null)
            {
                oCreatedFigures = CreateLineFromDataObjectForPaste(oTransferLine, oElementsToPaste, oPastedFigures, oDrawing);
            }
            else if (oTransferCircle != null)
            {
                oCreatedFigures = CreateCircleFromDataObjectForPaste(oTransferCircle, oElementsToPaste, oPastedFigures, oDrawing);
            }
            else if (oTransferPolygon != null)
            {
                oCreatedFigures = CreatePolygonFromDataObjectForPaste(oTransferPolygon, oElementsToPaste, oPastedFigures, oDrawing);
            }
            else if (oTransferMeasurement != null)
            {
                oCreatedFigures = CreateMeasurementFromDataObjectForPaste(oTransferMeasurement, oElementsToPaste, oPastedFigures, oDrawing, oFontNameConverter);
            }
            else if (oTransferAngleArc != null)
            {
                oCreatedFigures = CreateAngleArcFromDataObjectForPaste(oTransferAngleArc, oElementsToPaste, oPastedFigures, oDrawing);
            }

            // A null list from a creator skips the binding step and is returned as is.
            if (oCreatedFigures!=null)
            {
                // General bindings go to every figure the creator returns, dependencies built
                // along the way included. Each figure's own Data serves as its transfer object.
                foreach(FigureBase oFigure in oCreatedFigures)
                {
                    AddGeneralFigureBindings(oFigure, oFigure.Data as TransferFigureBase);
                }
            }

            return oCreatedFigures;
        }

        /// <summary>
        /// Chacks wether the selection contains already medialized dependencies.
        /// </summary>
        private static TransferFigureBase GetDependencyIfAlsoPaste(TransferFigureBase oDependency, List<ExerciseElement> oElementsToPaste)
        {
            // Finds a pasted element by exact name. It returns null when the dependency was not
            // selected for paste, or when the match is not a TransferFigureBase.
            foreach (ExerciseElement oElement in oElementsToPaste)
            {
                if (oDependency.Name.Equals(oElement.Name))
                {
                    return oElement as TransferFigureBase;
                }
            }

            return null;
        }

        /// <summary>
        /// Cherks wether the selection contains already medialized dependencies.
        /// </summary>
        /// <param name="oDependency">The dependncy.</param>
        /// <param name="oElementsToPaste">The list of figures to be pasted.</param>
        /// <param name="oExcludeSearch">Wether to exclude its own dependencies searches (for loop, infinite searching)</param>
        private static TransferFigureBase GetDependencyIfAlsoPasteExtended(TransferFigureBase oDependency, List<ExerciseElement> oElementsToPaste, TransferFigureBase oExcludeSearch)
        {
            // Searches like GetDependencyIfAlsoPaste, but also looks one level into the
            // dependencies of the other pasted figures, and in list order the first hit, direct or
            // nested, wins. The element named like oExcludeSearch is skipped for the nested
            // search, so a figure does not find its dependencies through itself.
            foreach (ExerciseElement oElement in oElementsToPaste)
            {
                if (string.Equals(oDependency.Name, oElement.Name))
                {
                    return oElement as TransferFigureBase;
                }
                else
                {
                    TransferFigureBase oBase = oElement as TransferFigureBase;

                    if (oBase != null && !string.Equals(oBase.Name, oExcludeSearch.Name))
                    {
                        // E.g. when a midpoint M of segment AB is pasted with only AB selected,
                        // point A is not in the list by name, but AB's dependencies hold A, so
                        // that transfer object is returned.
                        foreach (TransferFigureBase oChildBase in oBase.Dependencies)
                        {
                            if (string.Equals(oDependency.Name, oChildBase.Name))
                            {
                                return oChildBase;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Retrieves the already created figure by index.
        /// </summary>
        private static IFigure GetCreatedFigure(string strKey, SortedList<string, IFigure> oPastedFigures)
        {
            // IndexOfKey gives -1 for a missing key, which is turned into null. Keys are source
            // transfer names, not the names of the new figures.
            int iIndex = oPastedFigures.IndexOfKey(strKey);

            if (iIndex >= 0)
            {
                return oPastedFigures.Values[iIndex];
            }

            return null;
        }

        /// <summary>
        /// Creates a pointbase if it exists, checks its dependeces and generates them as well if necessary plus makes all binings.
        /// </summary>
        /// <param name="oTransferPoint">The source pointtransfer</param>
        /// <param name="oElementsToPaste">Elements list to paste from.</param>
        /// <param name="oPastedFigures">The currently created figures.</param>
        /// <param name="oDrawing">The drawingboard in which to draw.</param>
        /// <returns>The created figures (dependecies as well.)</returns>
        private static List<IFigure> CreatePointFromDataObjectForPaste(TransferPointBase oTransferPoint, List<ExerciseElement> oElementsToPaste, SortedList<string, IFigure> oPastedFigures, Drawing oDrawing)
        {
            // Builds one point from its transfer object. It returns the point together with every
            // figure created for its dependencies, in creation order.
            PointBase oCreatedFigure = null;

            TransferPointOnFigure oPointOnFigure = oTransferPoint as TransferPointOnFigure;

            List<IFigure> oFiguresSoFar = new List<IFigure>();

            //does it already exist?
            if (oTransferPoint != null && oDrawing != null && GetCreatedFigure(oTransferPoint.Name, oPastedFigures) == null)
            {
                if (oTransferPoint is TransferFreePoint)
                {
                    // The offset is written back into the transfer object's coordinates, so the
                    // object carries the moved position afterwards.
                    oTransferPoint.Coordinates = oTransferPoint.Coordinates.Plus(new Point(PasteOffsetX, PasteOffsetY));

                    oCreatedFigure = Factory.CreateFreePoint(oDrawing, oTransferPoint.Coordinates);
                }
                else if (oTransferPoint is TransferMidPoint || oTransferPoint is TransferSymmPoint || oTransferPoint is TransferIntersectionPoint || oTransferPoint is TransferReflectionPoint)
                {
                    //Dependencies: try get them from here if there, if not use the current ones from drawingboard, if they don't exist either, make them
                    List<TransferFigureBase> oArePasteable = new List<TransferFigureBase>();

                    foreach (TransferFigureBase oDependency in oTransferPoint.Dependencies)
                    {
                        // One entry per dependency, null where neither the paste list nor a pasted
                        // figure's dependencies hold it.
                        oArePasteable.Add(GetDependencyIfAlsoPasteExtended(oDependency, oElementsToPaste, oTransferPoint));
                    }

                    // Applied before either branch, so both the free-point fallback and the
                    // intersection point use the shifted position.
                    oTransferPoint.Coordinates = oTransferPoint.Coordinates.Plus(new Point(PasteOffsetX, PasteOffsetY));

                    //loose dependencies
                    if (oArePasteable.Contains(null))
                    {
                        // If any dependency is missing, the point cannot be rebuilt from its
                        // construction and becomes a free point at the shifted position.
                        oCreatedFigure = Factory.CreateFreePoint(oDrawing, oTransferPoint.Coordinates);
                    }
                    else
                    {
                        //the dependencies
                        List<IFigure> oDependenciesToDefine = new List<IFigure>();

                        foreach (TransferFigureBase oDependency in oTransferPoint.Dependencies)
                        {
                            // The same search as the check above, so a dependency found one level
                            // down is found here too.
                            TransferFigureBase oConcreteDependency = GetDependencyIfAlsoPasteExtended(oDependency, oElementsToPaste, oTransferPoint);

                            // Dependencies not yet built are created recursively. Every figure
                            // such a call returns goes into oFiguresSoFar, but only the figure of
                            // the wanted kind becomes a dependency.
                            IFigure oCreatedDependency = GetCreatedFigure(oConcreteDependency.Name, oPastedFigures);

                            if (oCreatedDependency == null)
                            {
                                if (oConcreteDependency as TransferLineBase != null)
                                {
                                    List<IFigure> oCreatedLine = CreateLineFromDataObjectForPaste(oConcreteDependency as TransferLineBase, oElementsToPaste, oPastedFigures, oDrawing);

                                    foreach (FigureBase oFigure in oCreatedLine)
                                    {
                                        oFiguresSoFar.Add(oFigure);

                                        if (oFigure as LineBase != null)
                                        {
                                            oDependenciesToDefine.Add(oFigure);
                                        }
                                    }
                                }
                                else if (oConcreteDependency as TransferCircleBase != null)
                                {
                                    List<IFigure> oCreatedCircle = CreateCircleFromDataObjectForPaste(oConcreteDependency as TransferCircleBase, oElementsToPaste, oPastedFigures, oDrawing);

                                    foreach (FigureBase oFigure in oCreatedCircle)
                                    {
                                        oFiguresSoFar.Add(oFigure);

                                        if (oFigure as CircleBase != null)
                                        {
                                            oDependenciesToDefine.Add(oFigure);
                                        }
                                    }
                                }
                                else if (oConcreteDependency as TransferPointBase != null)
                                {
                                    List<IFigure> oCreatedPoint = CreatePointFromDataObjectForPaste(oConcreteDependency as TransferPointBase, oElementsToPaste, oPastedFigures, oDrawing);

                                    foreach (FigureBase oFigure in oCreatedPoint)
                                    {
                                        oFiguresSoFar.Add(oFigure);
                                        if (oFigure as PointBase != null)
                                        {
                                            oDependenciesToDefine.Add(oFigure);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                oDependenciesToDefine.Add(oCreatedDependency);
                            }
                        }

                        // Dependencies keep their source order and reach the factory methods in
                        // that order.
                        FigureList oDependencies = new FigureList(oDependenciesToDefine);

                        if (oTransferPoint is TransferMidPoint)
                        {
                            oCreatedFigure = Factory.CreateMidPoint(oDrawing, oDependencies);
                        }
                        else if (oTransferPoint is TransferSymmPoint)
                        {
                            oCreatedFigure = Factory.CreateSymmPoint(oDrawing, oDependencies);
                        }
                        else if (oTransferPoint is TransferReflectionPoint)
                        {
                            oCreatedFigure = Factory.CreateReflectedPoint(oDrawing, oDependencies);
                        }
                        else if (oTransferPoint is TransferIntersectionPoint)
                        {
                            FigureList oCastedDepndencies = oDependencies;
                            // Only the first two dependencies are passed, together with the
                            // shifted coordinates.
                            oCreatedFigure = Factory.CreateIntersectionPoint(oDrawing, oCastedDepndencies[0], oCastedDepndencies[1], oTransferPoint.Coordinates);
                        }
                    }
                }
                else if (oPointOnFigure != null)
                {
                    FigureList oDependenciesToDefine;
                    // A point on a figure uses only its first dependency, searched by exact name
                    // in the paste list alone, without the nested search.
                    TransferFigureBase oConcreteDependency = GetDependencyIfAlsoPaste(oTransferPoint.Dependencies[0], oElementsToPaste);

                    if (oConcreteDependency != null)
                    {
                        //the dependencies
                        List<IFigure> oDependenciesToDefineList = new List<IFigure>();

                        // Built recursively when not yet pasted; only line and circle kinds are
                        // created in this branch.
                        IFigure oCreatedDependency = GetCreatedFigure(oConcreteDependency.Name, oPastedFigures);

                        if (oCreatedDependency == null)
                        {
                            if (oConcreteDependency as TransferLineBase != null)
                            {
                                List<IFigure> oCreatedLine = CreateLineFromDataObjectForPaste(oConcreteDependency as TransferLineBase, oElementsToPaste, oPastedFigures, oDrawing);

                                foreach (FigureBase oFigure in oCreatedLine)
                                {
                                    oFiguresSoFar.Add(oFigure);
                                    if (oFigure as LineBase != null)
                                    {
                                        oDependenciesToDefineList.Add(oFigure);
                                    }
                                }
                            }
                            else if (oConcreteDependency as TransferCircleBase != null)
                            {
                                List<IFigure> oCreatedCircle = CreateCircleFromDataObjectForPaste(oConcreteDependency as TransferCircleBase, oElementsToPaste, oPastedFigures, oDrawing);

                                foreach (FigureBase oFigure in oCreatedCircle)
                                {
                                    oFiguresSoFar.Add(oFigure);
                                    if (oFigure as CircleBase != null)
                                    {
                                        oDependenciesToDefineList.Add(oFigure);
                                    }
                                }
                            }
                        }
                        else
                        {
                            oDependenciesToDefineList.Add(oCreatedDependency);
                        }

                        oDependenciesToDefine = new FigureList(oDependenciesToDefineList);
                    }
                    else
                    {
                        // When the figure the point lies on is not part of the paste, the
                        // dependency list comes from GetDependencyFiguresList using the drawing.
                        oDependenciesToDefine = GetDependencyFiguresList(oTransferPoint, oDrawing);
                    }

                    // Created at the stored coordinates, which this branch does not shift; the
                    // offset is added only in the MoveTo call below.
                    oCreatedFigure = (PointBase)Factory.CreatePointOnFigure(oDrawing, oDependenciesToDefine[0], oTransferPoint.Coordinates);

                    //To avoid an exception once the simulation is finished:
                    //sometimes parameter in replacecurve is over 1 which means
                    //that the figure ctreated would need to contain more elements
                    //then the segment it lies on, this throws the exception
                    ((PointOnFigure)oCreatedFigure).MoveTo(new Point(oTransferPoint.Coordinates.X + PasteOffsetX, oTransferPoint.Coordinates.Y + PasteOffsetY));
                }


                //Handle common things: keys, labels, labels' bindings.
                if (oCreatedFigure != null)
                {
                    // Remove comes before Add because SortedList.Add throws on a duplicate key,
                    // while removing a missing key does nothing. Afterwards the source name maps
                    // to the new figure, so later lookups reuse it.
                    oPastedFigures.Remove(oTransferPoint.Name);
                    oPastedFigures.Add(oTransferPoint.Name, oCreatedFigure);

                    // Added after its dependencies, so in the returned list each dependency
                    // precedes the figure that uses it.
                    oFiguresSoFar.Add(oCreatedFigure);

                    //revert the label to the default one, it might be modified by the user.
                    oCreatedFigure.LabelDisplayControl = null;

                    // Bindings use the object returned by Copy(), whose label is set to the new
                    // figure's label and whose name is set below to the new figure's name.
                    TransferPointBase oPointToPaste = ((oTransferPoint as ExerciseElement).Copy() as TransferPointBase);
                    oPointToPaste.Label = oCreatedFigure.Label;

                    //check that the label text input is included:
                    bool bLabelTextInputIncluded = false;

                    // The label control reference is kept only if a TextInput of that name is in
                    // the same paste; e.g. pasting point A without its label input clears the
                    // link.
                    foreach (ExerciseElement oElement in oElementsToPaste)
                    {
                        TextInput oInput = oElement as TextInput;

                        if (oInput != null && oInput.Name.Equals(oPointToPaste.LabelControlName))
                        {
                            bLabelTextInputIncluded = true;
                        }
                    }

                    if (!bLabelTextInputIncluded)
                    {
                        oPointToPaste.LabelControlName = null;
                    }

                    (oPointToPaste as ExerciseElement).Name = oCreatedFigure.Name;

                    // The figure joins the drawing only after its dependencies, which were added
                    // to it in their own recursive calls.
                    oDrawing.Figures.Add(oCreatedFigure);
                    AddPointBindings(oCreatedFigure, oPointToPaste);
                }

            }

            return oFiguresSoFar;
        }

        /// <summary>
        /// Creates a linebase if it exists, checks its dependeces and generates them as well if necessary plus makes all binings.
        /// </summary>
        /// <param name="oTransferLine">The source linetransfer</param>
        /// <param name="oElementsToPaste">Elements list to paste from.</param>
        /// <param name="oPastedFigures">The currently created figures.</param>
        /// <param name="oDrawing">The drawingboard in which to draw.</param>
        /// <returns>The created figures (dependecies as well.)</returns>
        private static List<IFigure> CreateLineFromDataObjectForPaste(TransferLineBase oTransferLine, List<ExerciseElement> oElementsToPaste, SortedList<string, IFigure> oPastedFigures, Drawing oDrawing)
        {
            // Builds one line from its transfer object and returns the dependencies created for
            // it, followed by the line itself.
            LineBase oCreatedFigure = null;

            // oDependencies collects every figure created in this call and is the returned list;
            // oDependenciesToDefine holds only the figures handed to the factory.
            List<IFigure> oDependencies = new List<IFigure>();

            List<IFigure> oDependenciesToDefine = new List<IFigure>();

            //does it already exist?
            if (oTransferLine != null && oDrawing != null && GetCreatedFigure(oTransferLine.Name, oPastedFigures) == null)
            {
                // Reassigned for each dependency that has to be created; its contents are copied
                // into oDependencies each time.
                List<IFigure> oFiguresSoFar = new List<IFigure>();

                //Dependencies: try get them from here if there, if not use the current ones from drawingboard, if they don't exist either, make them
                foreach (TransferFigureBase oDependency in oTransferLine.Dependencies)
                {
                    // Point dependencies are handled only while no null has entered
                    // oDependenciesToDefine; once a null is there, the remaining point
                    // dependencies are skipped.
                    if (oDependency is TransferPointBase && !oDependenciesToDefine.Contains(null))
                    {
                        TransferPointBase oPointDependency = oDependency as TransferPointBase;

                        IFigure oCreatedDependency = GetCreatedFigure(oPointDependency.Name, oPastedFigures);

                        //loose dependencies
                        if (oCreatedDependency == null)
                        {
                            // A missing point is created from the dependency object the line
                            // holds, without checking whether that point is in the paste list.
                            oFiguresSoFar = CreatePointFromDataObjectForPaste(oPointDependency, oElementsToPaste, oPastedFigures, oDrawing);

                            foreach (FigureBase oFigure in oFiguresSoFar)
                            {
                                oDependencies.Add(oFigure);

                                if (oFigure as PointBase != null)
                                {
                                    oDependenciesToDefine.Add(oFigure);
                                }
                            }
                        }
                        else
                        {
                            //set it immediately as dependency
                            oDependenciesToDefine.Add(oCreatedDependency);
                        }
                    }
                    else if (oDependency is TransferLineBase)
                    {
                        // Line dependencies are used from the paste list if selected; otherwise
                        // the existing figure in the drawing is taken through
                        // GetFigureForTransferObject.
                        TransferFigureBase oLineDependency = GetDependencyIfAlsoPaste(oDependency, oElementsToPaste);

                        if (oLineDependency != null)
                        {
                            IFigure oCreatedDependency = GetCreatedFigure(oDependency.Name, oPastedFigures);

                            if (oCreatedDependency == null)
                            {
                                //loose dependencies
                                oFiguresSoFar = CreateLineFromDataObjectForPaste(oLineDependency as TransferLineBase, oElementsToPaste, oPastedFigures, oDrawing);

                                foreach (FigureBase oFigure in oFiguresSoFar)
                                {
                                    oDependencies.Add(oFigure);

                                    if (oFigure as LineBase != null)
                                    {
                                        oDependenciesToDefine.Add(oFigure);
                                    }
                                }
                            }
                            else
                            {
                                oDependenciesToDefine.Add(oCreatedDependency);
                            }
                        }
                        else
                        {
                            // If this yields null, the perpendicular and parallel branches below
                            // create nothing.
                            IFigure oCreatedDependency = GetFigureForTransferObject(oDependency, oDrawing);

                            oDependenciesToDefine.Add(oCreatedDependency);
                        }
                    }
                }

                // The first matching transfer type picks the factory; perpendicular and parallel
                // lines are built only when every collected dependency is non-null.
                if (oTransferLine is TransferSegment)
                {
                    oCreatedFigure = Factory.CreateSegment(oDrawing, new FigureList(oDependenciesToDefine));
                }
                else if (oTransferLine is TransferRay)
                {
                    oCreatedFigure = Factory.CreateRay(oDrawing, new FigureList(oDependenciesToDefine));
                }
                else if (oTransferLine is TransferLineTwoPoints)
                {
                    oCreatedFigure = Factory.CreateLineTwoPoints(oDrawing, new FigureList(oDependenciesToDefine));
                }
                else if (oTransferLine is TransferPerpendicularLine)
                {
                    if (!oDependenciesToDefine.Contains(null))
                    {
                        // The as cast turns a result of any other type into null, which leaves the
                        // line uncreated.
                        oCreatedFigure = Factory.CreatePerpendicularLine(oDrawing, new FigureList(oDependenciesToDefine)) as PerpendicularLine;
                    }
                }
                else if (oTransferLine is TransferParallelLine)
                {
                    if (!oDependenciesToDefine.Contains(null))
                    {
                        oCreatedFigure = Factory.CreateParallelLine(oDrawing, new FigureList(oDependenciesToDefine));
                    }
                }

                //handle commong things
                if (oCreatedFigure != null)
                {
                    // Same map update as for points: the source name now maps to the new line, and
                    // a stale entry is removed first.
                    oPastedFigures.Remove(oTransferLine.Name);
                    oPastedFigures.Add(oTransferLine.Name, oCreatedFigure);

                    // The binding source is the result of Copy(), renamed to the new figure's
                    // name.
                    ExerciseElement oClone = oTransferLine.Copy();
                    oClone.Name = oCreatedFigure.Name;

                    // Appended after the dependencies built above, keeping dependencies ahead of
                    // their users in the returned list.
                    oDependencies.Add(oCreatedFigure);

                    oDrawing.Figures.Add(oCreatedFigure);
                    AddLineBindings(oCreatedFigure, oClone as TransferLineBase);
                }
            }

            // Empty when the line already existed or an argument was null. When no factory
            // produced a line, the dependencies already created are still returned.
            return oDependencies;
        }
    }


}
