/*
 * Reacts when a figure that others depend on is deleted from a geometry drawing. Each
 * HandleDependencyRemoved overload takes one kind of dependent figure and decides whether to leave
 * it, remove it from the drawing, or rebuild it as a simpler figure that no longer needs the
 * deleted one; rebuilding is handed to the Convert methods. The three conversions shown swap a
 * constructed point for a free point at the same coordinates, and they rewire both the parent and
 * child links around it. The selection is passed by ref because a conversion may replace it with a
 * new list in which the old figure is swapped for the new one. FigureDeletedByConverting and
 * FigureCreatedByConverting fire around each swap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicGeometry;
using SharedElements.Tools;
using System.Windows;
using System.Windows.Controls;
using TransferFormat.GeometryObjects;
using TransferFormat.GeometryObjects.Points;
using TransferFormat.GeometryObjects.Lines;

namespace SharedElements.Tools
{
	public sealed partial class GeometryHelper
	{
		/// <summary>
		/// Converts the intersection point only when the deleted figure is one of its dependencies
		/// and the point is not itself in oSelectedFigures; a selected point is left untouched
		/// here.
		/// </summary>
		private static void HandleDependencyRemoved(IntersectionPoint oIntersectionPoint, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oIntersectionPoint.Dependencies != null && oIntersectionPoint.Dependencies.Contains(oDeletedDependency) && !oSelectedFigures.Contains(oIntersectionPoint))
			{
				ConvertIntersectionPointToPointOnFigure(oIntersectionPoint, oDeletedDependency, oDrawing, ref oSelectedFigures);
			}
		}

		/// <summary>
		/// Same test as for intersection points; the rebuild is the free-point conversion further
		/// down, so the point keeps its position and label but loses its construction.
		/// </summary>
		private static void HandleDependencyRemoved(ReflectedPoint oReflectedPoint, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oReflectedPoint.Dependencies != null && oReflectedPoint.Dependencies.Contains(oDeletedDependency) && !oSelectedFigures.Contains(oReflectedPoint))
			{
				ConvertReflectedPointToFreePoint(oReflectedPoint, oDrawing, ref oSelectedFigures);
			}
		}

		private static void HandleDependencyRemoved(FreePoint oFreePoint, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			// Nothing happens when the deleted figure is a midpoint, symmetric point, measurement
			// or angle arc. In every other case the free point is removed only if it is left
			// isolated.
			if ((oDeletedDependency as MidPoint) == null && (oDeletedDependency as SymmPoint) == null && (oDeletedDependency as MeasurementBase) == null && (oDeletedDependency as AngleArc) == null)
			{
				int nDeps = 0;
				int nGoodDeps = 0;

				if (oFreePoint.Dependencies != null) {
					nDeps = oFreePoint.Dependencies.Count();
				}
				// Measurements are not counted among the dependents. For example, a free point
				// with no dependencies whose only dependent is a distance measurement ends with
				// nGoodDeps = 0 and is removed.
				if (oFreePoint.Dependents != null) {
					foreach (IFigure oFig in oFreePoint.Dependents) {
						if ((oFig as MeasurementBase) == null) {
							nGoodDeps++;
						}
					}
				}

				// Both counts must be zero: no dependencies at all and no dependents other than
				// measurements.
				if (nDeps == 0 && nGoodDeps == 0) {
					if (oFreePoint.Dependencies != null) {
						List<IFigure> lst = new List<IFigure>(oFreePoint.Dependencies);
						lst.Remove(oDeletedDependency);
						oFreePoint.Dependencies = lst;
					}
					oDrawing.Remove(oFreePoint);
				}
			}
		}

		private static void HandleDependencyRemoved(PerpendicularLine oPerpendicularLine, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oPerpendicularLine.Dependencies != null && oPerpendicularLine.Dependencies.Contains(oDeletedDependency))
			{
				// A deleted non-point dependency, such as the reference line, turns the line into
				// a two-point line unless it is selected. A deleted point dependency removes the
				// line outright, whether or not it is selected.
				if ((oDeletedDependency as PointBase) == null) {
					if (!oSelectedFigures.Contains(oPerpendicularLine)) {
						ConvertPerpendicularLineToTwoPointLine(oPerpendicularLine, oDrawing, ref oSelectedFigures);
					}
				} else {
					oDrawing.Remove(oPerpendicularLine);
				}
			}
		}

		/// <summary>
		/// Same rule as for perpendicular lines: losing a point removes the line, and losing
		/// anything else converts an unselected line to a two-point line.
		/// </summary>
		private static void HandleDependencyRemoved(ParallelLine oParallelLine, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oParallelLine.Dependencies != null && oParallelLine.Dependencies.Contains(oDeletedDependency))
			{
				if ((oDeletedDependency as PointBase) == null) {
					if (!oSelectedFigures.Contains(oParallelLine)) {
						ConvertParallelLineToTwoPointLine(oParallelLine, oDrawing, ref oSelectedFigures);
					}
				} else {
					oDrawing.Remove(oParallelLine);
				}
			}
		}

		/// <summary>
		/// Any deleted dependency removes the segment. The deleted figure is first dropped from a
		/// fresh copy of the dependency list, which is then assigned back before Remove is called.
		/// </summary>
		private static void HandleDependencyRemoved(Segment oSegment, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oSegment.Dependencies != null && oSegment.Dependencies.Contains(oDeletedDependency))
			{
				if (oSegment.Dependencies != null)
				{
					List<IFigure> lst = new List<IFigure>(oSegment.Dependencies);
					lst.Remove(oDeletedDependency);
					oSegment.Dependencies = lst;
				}
				
				oDrawing.Remove(oSegment);
			}
		}

		/// <summary>
		/// Same pattern as the segment: trim the deleted figure from a copied dependency list, then
		/// remove the ray.
		/// </summary>
		private static void HandleDependencyRemoved(Ray oRay, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oRay.Dependencies != null && oRay.Dependencies.Contains(oDeletedDependency))
			{
				if (oRay.Dependencies != null)
				{
					List<IFigure> lst = new List<IFigure>(oRay.Dependencies);
					lst.Remove(oDeletedDependency);
					oRay.Dependencies = lst;
				}

				oDrawing.Remove(oRay);
			}
		}

		/// <summary>
		/// Same pattern as the segment, applied to a line through two points.
		/// </summary>
		private static void HandleDependencyRemoved(LineTwoPoints oLineTwoPoints, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oLineTwoPoints.Dependencies != null && oLineTwoPoints.Dependencies.Contains(oDeletedDependency))
			{
				if (oLineTwoPoints.Dependencies != null)
				{
					List<IFigure> lst = new List<IFigure>(oLineTwoPoints.Dependencies);
					lst.Remove(oDeletedDependency);
					oLineTwoPoints.Dependencies = lst;
				}

				oDrawing.Remove(oLineTwoPoints);
			}
		}

		/// <summary>
		/// Same pattern as the segment, applied to a circle.
		/// </summary>
		private static void HandleDependencyRemoved(Circle oCircle, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oCircle.Dependencies != null && oCircle.Dependencies.Contains(oDeletedDependency))
			{
				if (oCircle.Dependencies != null)
				{
					List<IFigure> lst = new List<IFigure>(oCircle.Dependencies);
					lst.Remove(oDeletedDependency);
					oCircle.Dependencies = lst;
				}

				oDrawing.Remove(oCircle);
			}
		}

		/// <summary>
		/// If the deleted figure is the one at index 2, the circle is trimmed and removed.
		/// Otherwise it can survive as a plain circle. The indexing below needs at least three
		/// dependencies.
		/// </summary>
		private static void HandleDependencyRemoved(CircleByRadius oCircleByRadius, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oCircleByRadius.Dependencies != null && oCircleByRadius.Dependencies.Contains(oDeletedDependency))
			{
				if (oCircleByRadius.GetFigureAtIndex(2).Equals(oDeletedDependency))
				{
					if (oCircleByRadius.Dependencies != null)
					{
						List<IFigure> lst = new List<IFigure>(oCircleByRadius.Dependencies);
						lst.Remove(oDeletedDependency);
						oCircleByRadius.Dependencies = lst;
					}
					oDrawing.Remove(oCircleByRadius);
				}
				else
				{
					List<IFigure> lstDeps = new List<IFigure>(oCircleByRadius.Dependencies);
					// If any two of the first three dependencies are the same figure, the circle
					// is removed instead of converted. For example, [P, Q, P] matches lstDeps[0]
					// and lstDeps[2].
					if (lstDeps[0].Equals(lstDeps[1]) || lstDeps[0].Equals(lstDeps[2]) || lstDeps[1].Equals(lstDeps[2])) {
						oDrawing.Remove(oCircleByRadius);
					} else {
						if (!oSelectedFigures.Contains(oCircleByRadius)) {
							ConvertCircleByRadiusToCircle(oCircleByRadius, oDrawing, ref oSelectedFigures);
						}
					}
				}
			}
		}

		private static void HandleDependencyRemoved(Polygon oPolygon, IFigure oDeletedDependency, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			if (oPolygon.Dependencies != null && oPolygon.Dependencies.Contains(oDeletedDependency))
			{
				if (oPolygon.Dependencies != null)
				{
					List<IFigure> lst = new List<IFigure>(oPolygon.Dependencies);
					lst.Remove(oDeletedDependency);
					oPolygon.Dependencies = lst;
				}

				oDrawing.Remove(oPolygon);
			}
		}

		/// <summary>
		/// A measurement is removed whenever any figure it depends on goes, whichever figure that
		/// is.
		/// </summary>
		public static void HandleDependencyRemoved(MeasurementBase oMeasurement, IFigure oFigure, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			oDrawing.Remove(oMeasurement);
		}

		/// <summary>
		/// Angle arcs follow the measurement rule and are always removed.
		/// </summary>
		private static void HandleDependencyRemoved(AngleArc oAngleArc, IFigure oFigure, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			oDrawing.Remove(oAngleArc);
		}

		public static void ConvertSymmPointToFreePoint(SymmPoint oSymmPoint, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			// These values are read before the links are cleared and the point is deleted, so the
			// replacement can take them over.
			IFigureList oDependentsCopy = oSymmPoint.Dependents;
			Point oSymmPointCoordinates = oSymmPoint.Coordinates;
			string strLabel = oSymmPoint.Label;

			if (oSymmPoint.Dependencies != null)
			{
				// Unregisters the point from each parent, so the parents no longer list it as a
				// dependent.
				foreach (IFigure oIFigTemp in oSymmPoint.Dependencies)
				{
					if (oIFigTemp.Dependents != null)
					{
						oIFigTemp.Dependents.Remove(oSymmPoint);
					}
				}
			}

			List<IFigure> tempList = null;
			// The selection is copied only when it holds the point; otherwise oSelectedFigures is
			// returned unchanged.
			if (oSelectedFigures != null && oSelectedFigures.Contains(oSymmPoint))
			{
				tempList = new List<IFigure>(oSelectedFigures);
			}

			// Links are cleared before Delete and before removal from Figures, so the old point
			// carries no graph references once it is gone.
			oSymmPoint.Dependents = null;
			oSymmPoint.Dependencies = null;
			oSymmPoint.Delete();
			oDrawing.Figures.Remove(oSymmPoint);

			// Fires after the old point has left the drawing and before the replacement exists.
			if (FigureDeletedByConverting != null) {
				FigureDeletedByConverting(oSymmPoint, new EventArgs());
			}

			// The new free point is created at the old coordinates and keeps the label, the label
			// control and the same data object.
			FreePoint newFreePoint = DynamicGeometry.Factory.CreateFreePoint(oDrawing, oSymmPointCoordinates);
			newFreePoint.Label = strLabel;
			newFreePoint.Dependents = oDependentsCopy;
			newFreePoint.LabelDisplayControl = oSymmPoint.LabelDisplayControl;
			newFreePoint.Data = (oSymmPoint.Data as TransferPointBase);

			if (tempList != null)
			{
				// Puts the new point in the old point's place. For [A, S, B], index 1 is below 2,
				// so the insert gives [A, F, S, B] and the remove gives [A, F, B]. For [A, S],
				// index 1 is not below 1, so the add gives [A, S, F] and the remove gives [A, F].
				int iIndex = tempList.IndexOf(oSymmPoint);
				if (iIndex >= 0)
				{
					if (iIndex < tempList.Count - 1)
					{
						tempList.Insert(iIndex, newFreePoint);
					}
					else
					{
						tempList.Add(newFreePoint);
					}
					tempList.Remove(oSymmPoint);
				}
				// The new list reaches the caller only through the ref parameter.
				oSelectedFigures = tempList;
			}

			if (newFreePoint.Dependents != null)
			{
				foreach (DynamicGeometry.IFigure iFigTemp in newFreePoint.Dependents)
				{
					if (iFigTemp.Dependencies != null)
					{
						// Rebuilds each child's dependency list with the new point at the old
						// point's position, because children may read dependencies by index. For
						// example, [P, S, Q] gives [P, Q] with index 1, and the insert gives [P,
						// F, Q]. With [S, P, S], every S is dropped and the index is that of the
						// last S: [P] with index 2, so the add gives [P, F].
						int iInsertionIndex = -1;
						List<IFigure> oDeepDependencies = new List<IFigure>();

						int iTemp = 0;
						foreach (DynamicGeometry.IFigure ifDepTemp in iFigTemp.Dependencies)
						{
							if (!ifDepTemp.Equals(oSymmPoint))
							{
								oDeepDependencies.Add(ifDepTemp);
							}
							else
							{
								iInsertionIndex = iTemp;
							}
							iTemp++;
						}

						// Appends when the recorded index is at or past the end of the shortened
						// list; otherwise inserts at that index.
						if (oDeepDependencies.Count <= iInsertionIndex)
						{
							oDeepDependencies.Add(newFreePoint);
						}
						else
						{
							oDeepDependencies.Insert(iInsertionIndex, newFreePoint);
						}

						iFigTemp.Dependencies = oDeepDependencies;
					}
				}
			}

			// The bindings are built from the old point's data object, which the new point already
			// shares.
			SetPointBindings(newFreePoint, (oSymmPoint.Data as TransferPointBase));
			SetGeneralFigureBindings(newFreePoint);

			(newFreePoint.Data as TransferFigureBase).Exercise = (oSymmPoint.Data as TransferFigureBase).Exercise;
			// The data's Exercise is copied over before the point joins Figures and the drawing is
			// told of the conversion.
			oDrawing.Figures.Add(newFreePoint);
			oDrawing.Converted(newFreePoint);

			// Fires only after the new point is fully wired and added to the drawing.
			if (FigureCreatedByConverting != null) {
				FigureCreatedByConverting(newFreePoint, new EventArgs());
			}
		}

		/// <summary>
		/// Follows the same steps as the symmetric-point conversion: unlink from parents, swap in
		/// the selection, delete, create a free point at the same place, and rewire the children by
		/// position.
		/// </summary>
		public static void ConvertReflectedPointToFreePoint(ReflectedPoint oReflectedPoint, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures) {
			IFigureList oDependentsCopy = oReflectedPoint.Dependents;
			Point oReflectedPointCoordinates = oReflectedPoint.Coordinates;
			string strLabel = oReflectedPoint.Label;

			if (oReflectedPoint.Dependencies != null) {
				foreach (IFigure oIFigTemp in oReflectedPoint.Dependencies) {
					if (oIFigTemp.Dependents != null) {
						oIFigTemp.Dependents.Remove(oReflectedPoint);
					}
				}
			}

			List<IFigure> tempList = null;
			if (oSelectedFigures != null && oSelectedFigures.Contains(oReflectedPoint))
			{
				tempList = new List<IFigure>(oSelectedFigures);
			}

			oReflectedPoint.Dependents = null;
			oReflectedPoint.Dependencies = null;
			oReflectedPoint.Delete();
			oDrawing.Figures.Remove(oReflectedPoint);

			if (FigureDeletedByConverting != null) {
				FigureDeletedByConverting(oReflectedPoint, new EventArgs());
			}

			FreePoint newFreePoint = DynamicGeometry.Factory.CreateFreePoint(oDrawing, oReflectedPointCoordinates);
			newFreePoint.Label = strLabel;
			newFreePoint.Dependents = oDependentsCopy;
			newFreePoint.LabelDisplayControl = oReflectedPoint.LabelDisplayControl;
			newFreePoint.Data = (oReflectedPoint.Data as TransferPointBase);

			if (tempList != null)
			{
				int iIndex = tempList.IndexOf(oReflectedPoint);
				if (iIndex >= 0)
				{
					if (iIndex < tempList.Count - 1)
					{
						tempList.Insert(iIndex, newFreePoint);
					}
					else
					{
						tempList.Add(newFreePoint);
					}
					tempList.Remove(oReflectedPoint);
				}
				oSelectedFigures = tempList;
			}

			if (newFreePoint.Dependents != null)
			{
				foreach (DynamicGeometry.IFigure iFigTemp in newFreePoint.Dependents) {
					if (iFigTemp.Dependencies != null) {
						int iInsertionIndex = -1;
						List<IFigure> oDeepDependencies = new List<IFigure>();

						int iTemp = 0;
						foreach (DynamicGeometry.IFigure ifDepTemp in iFigTemp.Dependencies) {
							if (!ifDepTemp.Equals(oReflectedPoint)) {
								oDeepDependencies.Add(ifDepTemp);
							} else {
								iInsertionIndex = iTemp;
							}
							iTemp++;
						}

						if (oDeepDependencies.Count <= iInsertionIndex) {
							oDeepDependencies.Add(newFreePoint);
						} else {
							oDeepDependencies.Insert(iInsertionIndex, newFreePoint);
						}

						iFigTemp.Dependencies = oDeepDependencies;
					}
				}
			}

			SetPointBindings(newFreePoint, (oReflectedPoint.Data as TransferPointBase));
			SetGeneralFigureBindings(newFreePoint);

			(newFreePoint.Data as TransferFigureBase).Exercise = (oReflectedPoint.Data as TransferFigureBase).Exercise;
			oDrawing.Figures.Add(newFreePoint);
			oDrawing.Converted(newFreePoint);

			if (FigureCreatedByConverting != null) {
				FigureCreatedByConverting(newFreePoint, new EventArgs());
			}
		}

		/// <summary>
		/// Follows the same steps for a midpoint. Both HandleDependencyRemoved for free points and
		/// this method check for MidPoint, but the calls that lead here are not part of these
		/// overloads.
		/// </summary>
		public static void ConvertMidPointToFreePoint(MidPoint oMidPoint, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
		{
			IFigureList oDependentsCopy = oMidPoint.Dependents;
			Point oMidPointCoordinates = oMidPoint.Coordinates;
			string strLabel = oMidPoint.Label;

			if (oMidPoint.Dependencies != null)
			{
				foreach (IFigure oIFigTemp in oMidPoint.Dependencies)
				{
					if (oIFigTemp.Dependents != null)
					{
						oIFigTemp.Dependents.Remove(oMidPoint);
					}
				}
			}

			List<IFigure> tempList = null;
			if (oSelectedFigures != null && oSelectedFigures.Contains(oMidPoint))
			{
				tempList = new List<IFigure>(oSelectedFigures);
			}

			oMidPoint.Dependents = null;
			oMidPoint.Dependencies = null;
			oMidPoint.Delete();
			oDrawing.Figures.Remove(oMidPoint);

			if (FigureDeletedByConverting != null) {
				FigureDeletedByConverting(oMidPoint, new EventArgs());
			}

			FreePoint newFreePoint = DynamicGeometry.Factory.CreateFreePoint(oDrawing, oMidPointCoordinates);
			newFreePoint.Label = strLabel;
			newFreePoint.Dependents = oDependentsCopy;
			// The data object is carried over, as in the other two conversions. The bindings
			// below read it from the midpoint.
			newFreePoint.LabelDisplayControl = oMidPoint.LabelDisplayControl;
			newFreePoint.Data = (oMidPoint.Data as TransferPointBase);

			if (tempList != null)
			{
				int iIndex = tempList.IndexOf(oMidPoint);
				if (iIndex >= 0)
				{
					if (iIndex < tempList.Count - 1)
					{
						tempList.Insert(iIndex, newFreePoint);
					}
					else
					{
						tempList.Add(newFreePoint);
					}
					tempList.Remove(oMidPoint);
				}
				oSelectedFigures = tempList;
			}

			// Same positional rewrite as in the other conversions, matching on the midpoint.
			if (newFreePoint.Dependents != null) {
				foreach (DynamicGeometry.IFigure iFigTemp in newFreePoint.Dependents) {
					if (iFigTemp.Dependencies != null) {
						int iInsertionIndex = -1;
						List<IFigure> oDeepDependencies = new List<IFigure>();

						int iTemp = 0;
						foreach (DynamicGeometry.IFigure ifDepTemp in iFigTemp.Dependencies) {
							if (!ifDepTemp.Equals(oMidPoint)) {
								oDeepDependencies.Add(ifDepTemp);
							} else {
								iInsertionIndex = iTemp;
							}
							iTemp++;
						}

						if (oDeepDependencies.Count <= iInsertionIndex) {
							oDeepDependencies.Add(newFreePoint);
						} else {
							oDeepDependencies.Insert(iInsertionIndex, newFreePoint);
						}

						iFigTemp.Dependencies = oDeepDependencies;
					}
				}
			}

			// Bindings and Exercise come from the midpoint's data, as in the other two
			// conversions.
			SetPointBindings(newFreePoint, (oMidPoint.Data as TransferPointBase));
			SetGeneralFigureBindings(newFreePoint);

			(newFreePoint.Data as TransferFigureBase).Exercise = (oMidPoint.Data as TransferFigureBase).Exercise;
			oDrawing.Figures.Add(newFreePoint);
			oDrawing.Converted(newFreePoint);

			// Signals the finished replacement once it is in the drawing.
			if (FigureCreatedByConverting != null) {
				FigureCreatedByConverting(newFreePoint, new EventArgs());
			}
		}
	}
}
