using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using SharedElements.Converter;
using TransferFormat.ContentType;
using log4net;

namespace SharedElements.Diagram
{
	/// <summary>
	/// Interaktionslogik für DiagramControl.xaml
	/// </summary>
	public partial class DiagramControl : UserControl, IDisposable
	{
		#region Events

		/// <summary>
		/// Modus des aktuellen Diagrammes geändert Handling
		/// </summary>
		private void OnDiagramModeChanged()
		{
			using(new WaitCursor())
			{
				RaiseBeforeDiagramModeChangedEvent();

				// Only the first data row decides the mode and the axis swap, so TransferDiagram
				// must always hold at least one row.
				DiagramDataRow oDataRow = TransferDiagram.DataRows[0];
				DiagramMode diagramMode = this.SelectedDiagramMode;

				// Previous Selected Row - delete all data points & diagram lines
				// Diagramm hat gewechselt, alles neu zeichnen
				if (oDataRow.DiagramMode != diagramMode)
				{
					if (m_bDoSwapHandling)
					{
						// Prüfen auf gleiche Achsenvertauschung
						if (oDataRow.DiagramMode == DiagramMode.HorizontalBar || diagramMode == DiagramMode.HorizontalBar)
						{
							// When diagram modes change, x and y axes have to be mirrored

							m_bIsAxisSwapping = true;

							TransferDiagram.Swap();
							RaiseDiagramSwappedEvent();

							foreach (DiagramDataPoint dataPoint in oDataRow.DataPoints)
							{
								dataPoint.Swap();
							}

							// The remembered step sizes are exchanged as well, so each one still
							// belongs to the same data after the axes trade places.
							double dTempVal = m_dOldContinuousStepSizeX;
							m_dOldContinuousStepSizeX = m_dOldContinuousStepSizeY;
							m_dOldContinuousStepSizeY = dTempVal;
							dTempVal = m_dOldMarkerStepSizeX;
							m_dOldMarkerStepSizeX = m_dOldMarkerStepSizeY;
							m_dOldMarkerStepSizeY = dTempVal;

							AutorLabelSwap();
							CalculateGrid();
							// After the swap, points can fall outside the drawing area, so their
							// visibility is recomputed against the new axes.
							CheckDiagramPointsVisibility();
							StopAllDelayedTextChangedTimer();
							m_bIsAxisSwapping = false;

							// recreate author labels for both axes
							CreateAndPositionAutoLabelsXAxis();
							CreateAndPositionAutoLabelsYAxis();

							// recreate continuous labeling for both axes
							CreateXAxisContinuousLabeling();
							CreateYAxisContinuousLabeling();
						}
					} // if (m_bDoSwapHandling)

					oDataRow.DiagramMode = diagramMode;

					m_buNew.Image = GetImageSourceForDiagramMode(TransferDiagram.DataRows[0].DiagramMode);

					// The copy keeps the old figures reachable after ClearDataPointFigures empties
					// m_oDataPointFigures, so each can still be detached, rebuilt for the new mode
					// and disposed.
					DiagramFigureBase[] arrayOfDataPointFigures = m_oDataPointFigures.ToArray(); // make a copy

					//Datenpunkte bzw. Linien löschen
					ClearDataPointFigures();
					//Datenpunkte bzw. Liniendiagramm neu zeichnen
					foreach (DiagramFigureBase figure in arrayOfDataPointFigures)
					{
						ClearFigureEvents(figure);
						m_oDiagram.Children.Remove(figure.Shape);
						CreateDataPointFigure(oDataRow, figure.DataPoint);
						figure.Dispose(); // Let's not forget the ones we have copied before
					}
				}

				// This runs even when the mode did not change, so line segments are also refreshed
				// after a plain redraw request.
				RefreshLinesInLineDiagramm();

				RaiseDiagramModeChangedEvent();
			}
		}

		/// <summary>
		/// Setzt den Sichtbarkeitszustand aller Datenpunkte anhand
		/// des Vorhandenseins des Datenpunktes auf dem Zeichenbereich.
		/// </summary>
		private void CheckDiagramPointsVisibility()
		{
			// The rectangle is in physical canvas units with its corner at (0,0). A point counts
			// as visible only when its converted position lies inside it, edges included.
			var rectangle = new Rect(new Point(), GetDiagramSize());

			foreach (DiagramFigureBase figure in m_oDataPointFigures)
			{
				figure.DataPoint.IsVisible = rectangle.Contains(
					ConvertLogicalXToPhysicalX(figure.DataPoint.X, TransferDiagram.Origin),
					ConvertLogicalYToPhysicalY(figure.DataPoint.Y, TransferDiagram.Origin));
			}
		}

		/// <summary>
		/// Auswechseln der Authorlabels
		/// </summary>
		private void AutorLabelSwap()
		{
			ClearXAxisAuthorLabels();
			ClearYAxisAuthorLabels();

			TryCreateAuthorLabels();
		}

		/// <summary>
		/// Alle grafischen Elemente der Diagrampunkte löschen
		/// </summary>
		private void ClearDataPointFigures()
		{
			if (m_oDataPointFigures != null)
			{
				foreach (DiagramFigureBase f in m_oDataPointFigures)
				{
					ClearFigureEvents(f);
				}
				m_oDataPointFigures.Clear();
			}
		}

		/// <summary>
		/// Alle Events vom DataPointfigures abhängen
		/// </summary>
		/// <param name="oFigure">DatenPunktfigured</param>
		private void ClearFigureEvents(DiagramFigureBase oFigure)
		{
			if (oFigure != null)
			{
				// The handlers are detached so that a removed figure no longer calls back into
				// this control.
				oFigure.SelectionChanged -= oFigure_SelectionChanged;
				oFigure.FigureMovingStarts -= oFigure_FigureMovingStarts;
				oFigure.FigureMovingEnds -= oFigure_FigureMovingEnds;
				oFigure.RequireDelete -= oFigure_RequireDelete;

				BindingOperations.ClearAllBindings(oFigure);
				// ClearValue drops the locally set visibility, so a rebuilt shape does not inherit
				// the previous state.
				oFigure.Shape.ClearValue(VisibilityProperty);
				oFigure.Shape.IsVisibleChanged -= Shape_IsVisibleChanged;


				BindingOperations.ClearAllBindings(oFigure.Shape);
			}
		}

		/// <summary>
		/// Alle Linienwerte aktualisieren
		/// </summary>
		private void RefreshLinesInLineDiagramm()
		{
			foreach (DiagramDataRow oDataRow in TransferDiagram.DataRows)
			{
				ClearDiagramLines(oDataRow);
				// Segments are drawn only for line-chart rows, and only while data points are
				// shown. Otherwise the row is left without any lines after the clear above.
				if (TransferDiagram.DataPointsVisible && oDataRow.DiagramMode == DiagramMode.Line)
				{
					// Datenzeile ist Linien-Diagramm, daher Linien anlegen
					SortedList<double, List<DiagramDataPoint>> oSameXPoints = new SortedList<double, List<DiagramDataPoint>>();
					foreach (DiagramDataPoint oPoint in oDataRow.DataPoints)
					{
						List<DiagramDataPoint> oPointSXList;
						if (oSameXPoints.TryGetValue(oPoint.X, out oPointSXList))
						{
							oPointSXList.Add(oPoint);
						}
						else
						{
							oPointSXList = new List<DiagramDataPoint> { oPoint };
							oSameXPoints.Add(oPoint.X, oPointSXList);
						}
					}

					DiagramDataPoint oLastDataPoint = null;
					List<Line> linesForRow = new List<Line>();
					for (int i = 0; i < oSameXPoints.Count; i++)
					{
						List<DiagramDataPoint> oSameXList = oSameXPoints.Values[i];
						foreach (DiagramDataPoint oCurrentPoint in oSameXList)
						{
							if (oLastDataPoint != null)
							{
								Line newLine = new Line
												{
													StrokeThickness = 2.0
												};
								SetLineBindings(newLine, oDataRow, oLastDataPoint, oCurrentPoint);
								linesForRow.Add(newLine);
								m_oDiagram.Children.Add(newLine);
								Panel.SetZIndex(newLine, 1);
							}
							oLastDataPoint = oCurrentPoint;
						}
					}
					// Dictionary.Add throws on a duplicate key. It works here only because
					// ClearDiagramLines(oDataRow) above has already removed this row's entry.
					m_oLinesInLineDiagram.Add(oDataRow, linesForRow);
				}
			}
		}

		/// <summary>
		/// Löscht alle aktiven Liniensegmente
		/// </summary>
		private void ClearDiagramLines()
		{
			foreach (List<Line> lineList in m_oLinesInLineDiagram.Values)
			{
				if (lineList != null)
				{
					foreach (Line oLine in lineList)
					{
						//Remove from Diagram
						m_oDiagram.Children.Remove(oLine);
						ClearLineBindings(oLine);
					}
					lineList.Clear();
				}
			}
			// Each list is emptied before the dictionary is cleared, so nothing still holding a
			// list sees stale lines.
			m_oLinesInLineDiagram.Clear();
		}

		/// <summary>
		/// Löscht alle Liniensegmente der übergebenen Datenzeile
		/// </summary>
		/// <param name="oDataRow">Die zu löschende Datenzeile</param>
		private void ClearDiagramLines(DiagramDataRow oDataRow)
		{
			List<Line> lineList;
			if (m_oLinesInLineDiagram.TryGetValue(oDataRow, out lineList))
			{
				if (lineList != null)
				{
					foreach (Line oLine in lineList)
					{
						//Remove from Diagram
						m_oDiagram.Children.Remove(oLine);
						ClearLineBindings(oLine);
					}
					lineList.Clear();
					lineList = null;
				}
				m_oLinesInLineDiagram.Remove(oDataRow);
			}
		}

		/// <summary>
		/// Löscht alle Datenbindungen der übergebenen Liniensegmente
		/// </summary>
		/// <param name="oLines">Liste zu löschender Liniensegmente</param>
		private void ClearLineBindings(List<Line> oLines)
		{
			foreach (Line oLine in oLines)
			{
				ClearLineBindings(oLine);
			}
		}

		/// <summary>
		/// Löscht alle Datenbindungen des übergebenen Liniensegmentes
		/// </summary>
		/// <param name="oLine">zu löschendes Liniensegment</param>
		private void ClearLineBindings(Line oLine)
		{
			if (oLine != null)
			{
				BindingOperations.ClearAllBindings(oLine);
			}
		}

		/// <summary>
		/// Binden der Werte eines Liniensegmenttes
		/// </summary>
		private void SetLineBindings(Line oLine, DiagramDataRow oDataRow, DiagramDataPoint oLastDataPoint, DiagramDataPoint oCurrentPoint)
		{
			var lineStrokeBinding = new Binding("DataRowColor")
			{
				Source = oDataRow,
				Mode = BindingMode.OneWay
			};
			oLine.SetBinding(Shape.StrokeProperty, lineStrokeBinding);

			//Zur positionierung wird hier der Kartesische Ursprung als 0,0 angenommen...
			oLine.X1 = 0;
			oLine.Y1 = 0;

			//Line Last-Point + "Verschiebung" von (0,0) zum Kartesischen Ursprung
			var xLastPointBinding = new Binding("X")
			{
				Source = oLastDataPoint,
				Mode = BindingMode.OneWay,
				Converter = new DiagramLogicalXToPhysicalXConverter { Origin = TransferDiagram.Origin }
			};
			var yLastPointBinding = new Binding("Y")
			{
				Source = oLastDataPoint,
				Mode = BindingMode.OneWay,
				Converter = new DiagramLogicalYToPhysicalYConverter { Origin = TransferDiagram.Origin }
			};

			//Linie Akt-Point + "Verschiebung" von (0,0) zum Kartesischen Ursprung
			var xCurPointBinding = new Binding("X")
			{
				Source = oCurrentPoint,
				Mode = BindingMode.OneWay,
				Converter = new DiagramLogicalXToPhysicalXConverter { Origin = TransferDiagram.Origin }
			};

			var yCurPointBinding = new Binding("Y")
			{
				Source = oCurrentPoint,
				Mode = BindingMode.OneWay,
				Converter = new DiagramLogicalYToPhysicalYConverter { Origin = TransferDiagram.Origin }
			};

			// Binden X2 (Akt X-Wert - vorh X-Wert)
			var multiBindingLineX2 = new MultiBinding();
			multiBindingLineX2.Bindings.Add(xCurPointBinding);
			multiBindingLineX2.Bindings.Add(xLastPointBinding);
			multiBindingLineX2.Converter = new SubstractMultiConverter();
			oLine.SetBinding(Line.X2Property, multiBindingLineX2);

			// Binden Y2 (vorh Y-Wert - Akt Y-Wert)
			var multiBindingLineY2 = new MultiBinding();
			multiBindingLineY2.Bindings.Add(yLastPointBinding);
			multiBindingLineY2.Bindings.Add(yCurPointBinding);
			multiBindingLineY2.Converter = new SubstractMultiConverter();
			oLine.SetBinding(Line.Y2Property, multiBindingLineY2);

			// Links von Line ist gleich vorh X-Wert
			oLine.SetBinding(Canvas.LeftProperty, xLastPointBinding);

			// The line is anchored at the lower of its two ends, so Canvas.Bottom stays valid
			// whether the segment rises or falls.
			var multiBindingLineCanvasBottom = new MultiBinding();
			multiBindingLineCanvasBottom.Bindings.Add(yLastPointBinding);
			multiBindingLineCanvasBottom.Bindings.Add(yCurPointBinding);
			multiBindingLineCanvasBottom.Converter = new MinValueConverter();

			// Unten von der Line ist gleich kleinster Y-Wert
			oLine.SetBinding(Canvas.BottomProperty, multiBindingLineCanvasBottom);
		}

		#region Raster

		/// <summary>
		/// Aktuelle Diagrammgröße
		/// </summary>
		private Size GetDiagramSize()
		{
			// Before the first layout pass, RenderSize is zero. The size is then derived from the
			// transfer object minus borders, margins and toolbar. For example, a width of 400 with
			// borders 1+1 and margins 5+5 gives 388.
			if (m_oDiagram.RenderSize.Height == 0 || m_oDiagram.RenderSize.Width == 0)
			{
				// Auf ein DiagramSize von 0 bei der Initalisierung
				// Dann aus dem Transfer-Objekt
				double width = TransferDiagram.Width -
							   (userControl.BorderThickness.Left + userControl.BorderThickness.Right) -
							   (m_oDiagram.Margin.Left + m_oDiagram.Margin.Right);
				double height = TransferDiagram.Height -
								(userControl.BorderThickness.Top + userControl.BorderThickness.Bottom) -
								(m_oDiagram.Margin.Bottom + m_oDiagram.Margin.Top) - m_oToolBar.Height;
				return new Size(width, height);
			}

			// Ansonsten Größe, welche RenderSize zurückgibt beziehen
			return m_oDiagram.RenderSize;
		}

		/// <summary>
		/// Koordinatensystem berechnen
		/// </summary>
		private void CalculateGrid()
		{
			// Koordinatensystem und Hilfslinien berechnen (CoordinateGrid)
			Size gridSize = GetDiagramSize();

			// A NaN width skips the whole grid calculation, which can happen when
			// TransferDiagram.Width is not set.
			if (!Double.IsNaN(gridSize.Width))
			{
				// Vertikale Hilfslinien berechnen
				int iCountColsNeeded = (int)(gridSize.Width / GRIDSIZE) + 1; // Benötigte Rasterlinien (Spalten)
				// The grid dictionaries are keyed relative to the origin, so key 0 is always the
				// axis and left or lower lines have negative keys. For example, if GRIDSIZE were
				// 20 and Origin.X were 50, the axis is column 2 and every line is shifted by an
				// offset of 10.
				int iOriginXGridLine = (int)(TransferDiagram.Origin.X / GRIDSIZE); // Welche Gridline ist die Ursprungsachse?
				double dOriginXOffsetGridLine = TransferDiagram.Origin.X % GRIDSIZE; // OffsetDistance: Wie weit ist die Ursprungsachse von der letzten Rasterlinie noch entfernt?

				// Die Durchschnittlichen Hilfslinien berechnen
				for (int x = 0; x < iCountColsNeeded; x++)
				{
					CalculateVerticalGridLine(iOriginXGridLine, dOriginXOffsetGridLine, x);
					CalculateXAxisMarker(TransferDiagram.Origin, iOriginXGridLine, dOriginXOffsetGridLine, x);
				}
				// The Y arrowhead is always pinned to the top edge. Its horizontal place is set in
				// CalculateVerticalGridLine.
				if (m_oArrowYAxis != null)
				{
					Canvas.SetTop(m_oArrowYAxis, 0);
				}

				// Am Rand aus dem Sichtbereich hinaus zeigenden Hilfslinien löschen
				DeleteNeedlessVerticalGridLines(iCountColsNeeded, iOriginXGridLine);
				DeleteNeedlessXAxisMarker(iCountColsNeeded, iOriginXGridLine);

				// Horizontale Hilfslinien berechnen
				int iCountRowsNeeded = (int)(gridSize.Height / GRIDSIZE) + 1; // Benötigte Rasterlinien (Reihen)
				int iOriginYGridLine = (int)(TransferDiagram.Origin.Y / GRIDSIZE); // Welche Gridline ist die Ursprungsachse?
				double dOriginYOffsetGridLine = (TransferDiagram.Origin.Y) % GRIDSIZE;

				for (int y = 0; y < iCountRowsNeeded; y++)
				{
					CalculateHorizontalGridLine(iOriginYGridLine, dOriginYOffsetGridLine, y);
					CalculateYAxisMarker(TransferDiagram.Origin, iOriginYGridLine, dOriginYOffsetGridLine, y);
				}

				// The X arrowhead is always pinned to the right edge. Its vertical place is set in
				// CalculateHorizontalGridLine.
				if (m_oArrowXAxis != null)
				{
					Canvas.SetRight(m_oArrowXAxis, 0);
				}

				// Am Rand aus dem Sichtbereich hinaus zeigenden Hilfslinien löschen
				DeleteNeedlessHorizontalGridLines(iCountRowsNeeded, iOriginYGridLine);
				DeleteNeedlessYAxisMarker(iCountRowsNeeded, iOriginYGridLine);


				// Achsenbeschriftung setzen
				CreateAndCalcAxisLabel();
			}
		}

		/// <summary>
		/// Einzelne Markierung des Koordinatensystems von respektive Y-Achse berechnen
		/// </summary>
		/// <param name="ptOrigin">Koordinatenursprungspunkt</param>
		/// <param name="iOriginYGridLine">Am (Zell)index der als Ursprungslinie fungiert</param>
		/// <param name="dDistanceBottom">Aus den Logischen Zellindex bezogene Bottom-Komponente der X-Achse</param>
		/// <param name="y">Index der beträchteten Markierung</param>
		private void CalculateYAxisMarker(Point ptOrigin, int iOriginYGridLine, double dDistanceBottom, int y)
		{
			if (TransferDiagram.MarkerStepSizeY > 0)
			{
				Line markerLine = null;
				// C# % keeps the sign of the left operand. Negative keys below the origin still
				// give 0 on every step, so ticks are laid out symmetrically around the axis.
				if ((y - iOriginYGridLine) % TransferDiagram.MarkerStepSizeY == 0)
				{
					if (!m_oYAxisMarker.TryGetValue(y - iOriginYGridLine, out markerLine))
					{
						// The origin gets a null entry instead of a tick, because the axis
						// crossing needs no marker. Keeping the key still reserves its slot for
						// the counting in DeleteNeedlessYAxisMarker.
						if (y == iOriginYGridLine)
						{
							m_oYAxisMarker.Add(0, null);
						}
						else
						{
							markerLine = new Line
							{
								Height = 3.0,
								StrokeThickness = 3.0,
								Width = MARKERSIZE,
								IsHitTestVisible = false // Sonst schlägt mit Doppelclick ein dazwischen liegende Marker-Xachse durch
							};
							markerLine.X2 = MARKERSIZE;

							//Line Outline
							var markerStrokeBinding = new Binding("AxisColor")
							{
								Source = TransferDiagram,
								Mode = BindingMode.OneWay
							};
							markerLine.SetBinding(Line.StrokeProperty, markerStrokeBinding);

							m_oYAxisMarker.Add(y - iOriginYGridLine, markerLine);
							m_oDiagram.Children.Add(markerLine);

							// Zeichne über DatenpunktfigureShape, sonst wird der Schatten vom Punkt überdeckt.
							Panel.SetZIndex(markerLine, 5);
						}
					}
				}
				if (markerLine != null)
				{
					// The -3 centres the 3-pixel-thick tick on its grid row. The -6 moves it so it
					// straddles the Y axis.
					Canvas.SetBottom(markerLine, dDistanceBottom + y * GRIDSIZE - 3);
					Canvas.SetLeft(markerLine, ptOrigin.X - 6);
				}
				else return;
			}
			else
			{
				//Alle Markierungen des YAchse löschen
				foreach (Line yAxisMarkerLine in m_oYAxisMarker.Values)
				{
					if (yAxisMarkerLine != null)
					{
						m_oDiagram.Children.Remove(yAxisMarkerLine);
						BindingOperations.ClearAllBindings(yAxisMarkerLine);
					}
				}
				m_oYAxisMarker.Clear();
			}
		}

		/// <summary>
		/// Löschen der Y-Achsen Markierungen, die nicht sichtbar sind
		/// </summary>
		/// <param name="iCountHorizontalGridLines">Aktuelle Anzahl von Y-Achsen Markern</param>
		/// <param name="iOriginYGridLine">Index des X-Achsen im m_oHorizontalRasterLines</param>
		private void DeleteNeedlessYAxisMarker(int iCountHorizontalGridLines, int iOriginYGridLine)
		{
			if (m_oYAxisMarker.Count > 0)
			{
				Line markerLine;
				// Keys below -iOriginYGridLine lie beneath the visible bottom edge and are dropped
				// first.
				for (int y = m_oYAxisMarker.Keys[0]; y < -iOriginYGridLine; y++)
				{
					if (m_oYAxisMarker.TryGetValue(y, out markerLine))
					{
						if (markerLine != null)
						{
							BindingOperations.ClearAllBindings(markerLine);
							m_oDiagram.Children.Remove(markerLine);
						}
						m_oYAxisMarker.Remove(y);
					}
				}

				// This trims from the largest key down until at most one tick per step across the
				// visible rows remains, counting the null origin slot.
				while (m_oYAxisMarker.Count > iCountHorizontalGridLines / TransferDiagram.MarkerStepSizeY + 1)
				{
					markerLine = m_oYAxisMarker.Values[m_oYAxisMarker.Count - 1];

					if (markerLine != null)
					{
						BindingOperations.ClearAllBindings(markerLine);
						m_oDiagram.Children.Remove(markerLine);
					}
					m_oYAxisMarker.RemoveAt(m_oYAxisMarker.Count - 1);
				}
				if (m_oYAxisMarker.Count > 0)
				{
					markerLine = m_oYAxisMarker.Values[m_oYAxisMarker.Count - 1];
					Line gridLine;
					m_oHorizontalRasterLines.TryGetValue(m_oYAxisMarker.Keys[m_oYAxisMarker.Count - 1], out gridLine);
					if (markerLine != null)
					{
						// The topmost tick is also dropped when its grid line is missing or lies
						// within 11 pixels of the top edge, so it does not collide with the
						// arrowhead.
						if (gridLine == null ||
							Canvas.GetBottom(gridLine) > GetDiagramSize().Height - 11)
						{
							BindingOperations.ClearAllBindings(markerLine);
							m_oDiagram.Children.Remove(markerLine);
							m_oYAxisMarker.RemoveAt(m_oYAxisMarker.Count - 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Einzelne Hilfslinie des Koordinatensystems Horizontale Hilfslinien berechnen
		/// </summary>
		/// <param name="iOriginYGridLine">Am  (Zell)index der als Ursprungslinie fungiert</param>
		/// <param name="dDistanceBottom">Aus den Logischen Zellindex bezogene Bottom-Komponente der X-Achse</param>
		/// <param name="y">Index der beträchteten Hilfslinie</param>
		private void CalculateHorizontalGridLine(int iOriginYGridLine, double dDistanceBottom, int y)
		{
			Line gridLine;
			if (!m_oHorizontalRasterLines.TryGetValue(y - iOriginYGridLine, out gridLine))
			{
				// Only the line at the origin index becomes the thick axis in AxisColor. It is
				// created at most once, together with its arrowhead.
				if (y == iOriginYGridLine)
				{
					gridLine = new Line
					{
						Height = AXISTHICKNESS,
						StrokeThickness = AXISTHICKNESS,
						IsHitTestVisible = false // Sonst schlägt mit Doppelclick die dazwischen liegende X-Achse durch
					};

					var gridLineStrokeBinding = new Binding("AxisColor")
					{
						Source = TransferDiagram,
						Mode = BindingMode.OneWay
					};
					gridLine.SetBinding(Shape.StrokeProperty, gridLineStrokeBinding);

					// Pfeilspitze an der X-Achse
					if (m_oArrowXAxis == null)
					{
						m_oArrowXAxis = CreateAxisArrow(new Point(0, 0), new Point(MARKERSIZE / 2, 0), MARKERSIZE / 2);
						m_oArrowXAxis.IsHitTestVisible = false;
						m_oDiagram.Children.Add(m_oArrowXAxis);
						// Z-order used throughout: grid 0, line-chart segments 1, axes and arrows
						// 3, ticks 5.
						Panel.SetZIndex(m_oArrowXAxis, 3); // Zeichne über DatenpunktfigureShape, sonst wird der Schatten vom Punkt überdeckt.
						m_oArrowXAxis.SetBinding(Shape.FillProperty, gridLineStrokeBinding);
					}
					Panel.SetZIndex(gridLine, 3); // Zeichne über DatenpunktfigureShape, sonst wird der Schatten vom Punkt überdeckt.
				}
				else
				{
					gridLine = new Line
					{
						Height = GRIDLINETHICKNESS,
						StrokeThickness = GRIDLINETHICKNESS,
						IsHitTestVisible = false // Sonst schlägt mit Doppelclick einen dazwischen liegende X-Achse durch
					};

					var gridLineStrokeBinding = new Binding("GridColor")
					{
						Source = TransferDiagram,
						Mode = BindingMode.OneWay
					};
					gridLine.SetBinding(Shape.StrokeProperty, gridLineStrokeBinding);
					Panel.SetZIndex(gridLine, 0); // Zeichne unter DatenpunktfigureShape
				}
				m_oHorizontalRasterLines.Add(y - iOriginYGridLine, gridLine);
				m_oDiagram.Children.Add(gridLine);
			}

			if (y == iOriginYGridLine)
			{
				// The arrow is centred vertically on the axis line.
				Canvas.SetBottom(m_oArrowXAxis, dDistanceBottom + y * GRIDSIZE - m_oArrowXAxis.Height / 2 - gridLine.Height);
				// The axis stops 6 pixels short of the right edge, so its end is hidden under the
				// arrowhead.
				gridLine.X2 = GetDiagramSize().Width - 6;
			}
			else
			{
				gridLine.X2 = GetDiagramSize().Width;
			}
			Canvas.SetBottom(gridLine, dDistanceBottom + y * GRIDSIZE - gridLine.Height);
		}

		/// <summary>
		/// Löschen der horizontale Hilfslinien, die nicht sichtbar sind
		/// </summary>
		/// <param name="iCountHorizontalGridLines">Aktuelle anzahl horizontaler Gridlines</param>
		/// <param name="iOriginYGridLine">Index der X-Achse im m_oHorizontalRasterLines</param>
		private void DeleteNeedlessHorizontalGridLines(int iCountHorizontalGridLines, int iOriginYGridLine)
		{
			if (m_oHorizontalRasterLines.Count > 0)
			{
				// Rows below the visible area are dropped from the low end. After that, surplus
				// rows are removed from the top until exactly the needed count remains.
				for (int y = m_oHorizontalRasterLines.Keys[0]; y < -iOriginYGridLine; y++)
				{
					Line gridLine;
					if (m_oHorizontalRasterLines.TryGetValue(y, out gridLine))
					{
						if (gridLine != null)
						{
							BindingOperations.ClearAllBindings(gridLine);
							m_oDiagram.Children.Remove(gridLine);
						}
						m_oHorizontalRasterLines.Remove(y);
					}
				}
				while (m_oHorizontalRasterLines.Count > iCountHorizontalGridLines)
				{
					Line gridLine = m_oHorizontalRasterLines.Values[m_oHorizontalRasterLines.Count - 1];

					if (gridLine != null)
					{
						BindingOperations.ClearAllBindings(gridLine);
						m_oDiagram.Children.Remove(gridLine);
					}
					m_oHorizontalRasterLines.RemoveAt(m_oHorizontalRasterLines.Count - 1);
				}
			}
		}

		/// <summary>
		/// Einzelne Markierung des Koordinatensystems von respektive X-Achse berechnen
		/// </summary>
		/// <param name="ptOrigin">Koordinatenursprungspunkt</param>
		/// <param name="iOriginXGridLine">Am (Zell)index der als Ursprungslinie fungiert</param>
		/// <param name="dDistanceLeft">Der aus den Logischen Zellindex bezogene Links-Komponente der X-Achse</param>
		/// <param name="x">Index der beträchteten Markierung</param>
		private void CalculateXAxisMarker(Point ptOrigin, int iOriginXGridLine, double dDistanceLeft, int x)
		{
			if (TransferDiagram.MarkerStepSizeX > 0)
			{
				Line markerLine = null;
				if ((x - iOriginXGridLine) % TransferDiagram.MarkerStepSizeX == 0)
				{
					if (!m_oXAxisMarker.TryGetValue(x - iOriginXGridLine, out markerLine))
					{
						// The origin gets a null entry so that no tick is drawn where the axes
						// cross.
						if (x == iOriginXGridLine)
						{
							m_oXAxisMarker.Add(0, null);
						}
						else
						{
							markerLine = new Line
							{
								Width = 3,
								StrokeThickness = 3.0,
								Height = MARKERSIZE,
								IsHitTestVisible = false // Sonst schlägt mit Doppelclick ein dazwischen liegende Marker-Xachse durch
							};
							markerLine.Y2 = MARKERSIZE;

							var markerStrokeBinding = new Binding("AxisColor")
							{
								Source = TransferDiagram,
								Mode = BindingMode.OneWay
							};
							markerLine.SetBinding(Shape.StrokeProperty, markerStrokeBinding);

							m_oXAxisMarker.Add(x - iOriginXGridLine, markerLine);
							m_oDiagram.Children.Add(markerLine);
							// Zeichne über DatenpunktfigureShape, sonst wird der Schatten vom Punkt überdeckt.
							Panel.SetZIndex(markerLine, 5);
						}
					}
				}
				if (markerLine != null)
				{
					Canvas.SetLeft(markerLine, dDistanceLeft + x * GRIDSIZE);
					// The -6 makes the tick straddle the X axis.
					Canvas.SetBottom(markerLine, ptOrigin.Y - 6);
				}
				else return;
			}
			else
			{
				//Alle Achsmarkierungen löschen
				foreach (Line xAxisMarkerLine in m_oXAxisMarker.Values)
				{
					if (xAxisMarkerLine != null)
					{
						m_oDiagram.Children.Remove(xAxisMarkerLine);
						BindingOperations.ClearAllBindings(xAxisMarkerLine);
					}
				}
				m_oXAxisMarker.Clear();
			}
		}

		/// <summary>
		/// Löschen der Achsmarkierungen, die nicht sichtbar sind
		/// </summary>
		/// <param name="iCountVerticalGridLines">Aktuelle Anzahl der vertikalen Gridlines</param>
		/// <param name="iOriginXGridLine">Index der X-Achse im m_oVerticalRasterLines</param>
		private void DeleteNeedlessXAxisMarker(int iCountVerticalGridLines, int iOriginXGridLine)
		{
			if (m_oXAxisMarker.Count > 0)
			{
				Line markerLine;
				for (int x = m_oXAxisMarker.Keys[0]; x < -iOriginXGridLine; x++)
				{
					if (m_oXAxisMarker.TryGetValue(x, out markerLine))
					{
						if (markerLine != null)
						{
							BindingOperations.ClearAllBindings(markerLine);
							m_oDiagram.Children.Remove(markerLine);
						}
						m_oXAxisMarker.Remove(x);
					}
				}

				// Mittlere Stribberlinien
				while (m_oXAxisMarker.Count > iCountVerticalGridLines / TransferDiagram.MarkerStepSizeX + 1)
				{
					markerLine = m_oXAxisMarker.Values[m_oXAxisMarker.Count - 1];
					if (markerLine != null)
					{
						BindingOperations.ClearAllBindings(markerLine);
						m_oDiagram.Children.Remove(markerLine);
					}
					m_oXAxisMarker.RemoveAt(m_oXAxisMarker.Count - 1);
				}
				if (m_oXAxisMarker.Count > 0)
				{
					markerLine = m_oXAxisMarker.Values[m_oXAxisMarker.Count - 1];
					Line gridLine;
					m_oVerticalRasterLines.TryGetValue(m_oXAxisMarker.Keys[m_oXAxisMarker.Count - 1], out gridLine);
					if (markerLine != null)
					{
						// The rightmost tick is dropped when its grid line is missing or lies
						// within 11 pixels of the right edge, which keeps the arrowhead clear.
						if (gridLine == null ||
							Canvas.GetLeft(gridLine) > GetDiagramSize().Width - 11)
						{
							BindingOperations.ClearAllBindings(markerLine);
							m_oDiagram.Children.Remove(markerLine);
							m_oXAxisMarker.RemoveAt(m_oXAxisMarker.Count - 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Einzelne Hilfslinie des Koordinatensystems Vertikale Hilfslinien berechnen
		/// </summary>
		/// <param name="iOriginXGridLine">Am (Zell)index der als Ursprungslinie fungiert</param>
		/// <param name="dDistanceLeft">Aus den Logischen Zellindex bezogene Linksposition der X-Achse</param>
		/// <param name="x">Index der beträchteten Hilfslinie</param>
		private void CalculateVerticalGridLine(int iOriginXGridLine, double dDistanceLeft, int x)
		{
			Line gridLine;
			if (!m_oVerticalRasterLines.TryGetValue(x - iOriginXGridLine, out gridLine))
			{
				if (x == iOriginXGridLine)
				{
					gridLine = new Line
					{
						Width = AXISTHICKNESS,
						StrokeThickness = AXISTHICKNESS,
						IsHitTestVisible = false // Sonst schlägt mit Doppelclick die dazwischen liegende Y-Achse durch
					};

					var gridLineStrokeBinding = new Binding("AxisColor")
					{
						Source = TransferDiagram,
						Mode = BindingMode.OneWay
					};
					gridLine.SetBinding(Shape.StrokeProperty, gridLineStrokeBinding);
					// The Y axis starts half a marker below the top edge, so its end sits inside
					// the arrowhead.
					gridLine.Y1 = MARKERSIZE / 2;

					// Pfeilspitze an der Y-Achse
					if (m_oArrowYAxis == null)
					{
						m_oArrowYAxis = CreateAxisArrow(new Point(0, MARKERSIZE / 2), new Point(0, 0), MARKERSIZE / 2);
						m_oArrowYAxis.IsHitTestVisible = false;
						m_oDiagram.Children.Add(m_oArrowYAxis);
						Panel.SetZIndex(m_oArrowYAxis, 3); // Zeichne über DatenpunktfigureShape, sonst wird der Schatten vom Punkt überdeckt.
						m_oArrowYAxis.SetBinding(Shape.FillProperty, gridLineStrokeBinding);
					}
					Panel.SetZIndex(gridLine, 3); // Zeichne über DatenpunktfigureShape, sonst wird der Schatten vom Punkt überdeckt.
				}
				else
				{
					gridLine = new Line
					{
						Width = GRIDLINETHICKNESS,
						StrokeThickness = GRIDLINETHICKNESS,
						IsHitTestVisible = false // Sonst schlägt mit Doppelclick ein dazwischen liegende Y-Achse durch
					};

					var gridLineStrokeBinding = new Binding("GridColor")
					{
						Source = TransferDiagram,
						Mode = BindingMode.OneWay
					};
					gridLine.SetBinding(Shape.StrokeProperty, gridLineStrokeBinding);
					Panel.SetZIndex(gridLine, 0); // Zeichne unter DatenpunktfigureShape
				}
				m_oVerticalRasterLines.Add(x - iOriginXGridLine, gridLine);
				m_oDiagram.Children.Add(gridLine);
			}

			if (x == iOriginXGridLine)
			{
				Canvas.SetLeft(m_oArrowYAxis, dDistanceLeft + x * GRIDSIZE);
				// The -2 keeps the thick axis line from reaching past the bottom edge.
				gridLine.Y2 = GetDiagramSize().Height - 2;
			}
			else
			{
				gridLine.Y2 = GetDiagramSize().Height;
			}
			Canvas.SetLeft(gridLine, dDistanceLeft + x * GRIDSIZE);
		}

		/// <summary>
		/// Löscht alle vertikalen Hilfslinien, die nicht sichtbar sind
		/// </summary>
		/// <param name="iCountVerticalGridLines">Aktuelle Anzahl der vertikalen Gridlines</param>
		/// <param name="iOriginXGridLine">Index der X-Achse im m_oVerticalRasterLines</param>
		private void DeleteNeedlessVerticalGridLines(int iCountVerticalGridLines, int iOriginXGridLine)
		{
			if (m_oVerticalRasterLines.Count > 0)
			{
				// Columns left of the visible area go first. After that, surplus columns are
				// removed from the right until the needed count remains.
				for (int x = m_oVerticalRasterLines.Keys[0]; x < -iOriginXGridLine; x++)
				{
					Line gridLine;
					if (m_oVerticalRasterLines.TryGetValue(x, out gridLine))
					{
						if (gridLine != null)
						{
							BindingOperations.ClearAllBindings(gridLine);
							m_oDiagram.Children.Remove(gridLine);
						}

						m_oVerticalRasterLines.Remove(x);
					}
				}

				while (m_oVerticalRasterLines.Count > iCountVerticalGridLines)
				{
					Line gridLine = m_oVerticalRasterLines.Values[m_oVerticalRasterLines.Count - 1];

					if (gridLine != null)
					{
						BindingOperations.ClearAllBindings(gridLine);
						m_oDiagram.Children.Remove(gridLine);
					}
					m_oVerticalRasterLines.RemoveAt(m_oVerticalRasterLines.Count - 1);
				}
			}
		}

		/// <summary>
		/// Erzeugt eine gefüllte Pfeilspitze für eine Achse
		/// </summary>
		/// <param name="ptOrigin">Punkt, von dem aus der Pfeil in Richtung Spitze zeigt</param>
		/// <param name="ptPeak">Spitze des Pfeils</param>
		/// <param name="dSize">Größe der Pfeilspitze</param>
		/// <returns>Pfad der Pfeilspitze</returns>
		private Path CreateAxisArrow(Point ptOrigin, Point ptPeak, double dSize)
		{
			// Richtung von der Spitze zum Ursprung
			var direction = new Vector(ptOrigin.X - ptPeak.X, ptOrigin.Y - ptPeak.Y);
			direction.Normalize();

			// Senkrechte zur Richtung
			var normal = new Vector(-(ptOrigin.Y - ptPeak.Y), ptOrigin.X - ptPeak.X);
			normal.Normalize();

			// The two corners lie dSize back from the tip, one on each side of it. For example,
			// the X-axis call with h = MARKERSIZE/2 has its tip at (h,0) and corners at (0,-h) and
			// (0,h).
			var ptFirstCorner = new Point(ptPeak.X + direction.X * dSize + normal.X * dSize,
										  ptPeak.Y + direction.Y * dSize + normal.Y * dSize);
			var ptSecondCorner = new Point(ptPeak.X + direction.X * dSize - normal.X * dSize,
										   ptPeak.Y + direction.Y * dSize - normal.Y * dSize);

			var arrowFigure = new PathFigure
			{
				IsClosed = true,
				IsFilled = true,
				StartPoint = ptPeak,
				Segments = new PathSegmentCollection()
			};
			arrowFigure.Segments.Add(new LineSegment(ptFirstCorner, true));
			arrowFigure.Segments.Add(new LineSegment(ptSecondCorner, true));

			var figures = new PathFigureCollection();
			figures.Add(arrowFigure);

			var arrow = new Path
			{
				Data = new PathGeometry { Figures = figures }
			};
			// The Path is sized to dSize, and the callers use that size for centring. The
			// triangle's base is 2·dSize wide, so part of the triangle extends beyond this size.
			arrow.Width = dSize;
			arrow.Height = dSize;
			return arrow;
		}

		#endregion

		#endregion
	}
}
