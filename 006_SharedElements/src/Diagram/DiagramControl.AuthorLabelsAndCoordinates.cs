using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TransferFormat.ContentType;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using Talsara.Controls;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.Windows.Ink;
using SharedElements.Converter;
using System.Windows.Threading;

namespace SharedElements.Diagram
{
    /// <summary>
    /// Interaktionslogik für DiagramControl.xaml
    /// </summary>
    public partial class DiagramControl : UserControl, IDisposable
    {
        #region Private Funktion


        private TextBoxDelayedTextChanged CreateYAxisAuthorLabel(DiagramDataPoint oDataPoint)
        {
            // Returns null when y point labels are hidden, so callers must check for null.
            if(TransferDiagram.DataPointYLabelsVisible)
            {
                TextBoxDelayedTextChanged oAuthorLabel = new TextBoxDelayedTextChanged();
                oAuthorLabel.ContextMenu = null;
                oAuthorLabel.Style = this.FindResource("AxisLabelTextBoxStyle") as Style;

                Binding oBindingText = new Binding("YLabel");
                oBindingText.Source = oDataPoint;
                oBindingText.Mode = BindingMode.TwoWay;
                oBindingText.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                MultiBinding oMultiBinding = new MultiBinding();
                oMultiBinding.Bindings.Add(oBindingText);
                oMultiBinding.Mode = BindingMode.TwoWay;
                oMultiBinding.Converter = new Converter.MultiValueConverter();
                oMultiBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                oAuthorLabel.SetBinding(TextBox.TextProperty, oMultiBinding);

                oAuthorLabel.MinWidth = GRIDSIZE;

                // Binding für Schriftformatierung
                BindTextFormat(oAuthorLabel);

                Binding oBindingTextSize = new Binding("TextSize");
                oBindingTextSize.Source = TransferDiagram;
                oBindingTextSize.Mode = BindingMode.OneWay;
                oBindingTextSize.Converter = new DoubleValueDivideConverter();
                oBindingTextSize.ConverterParameter = 0.6d;
                // The box height follows the diagram TextSize through the divide converter with
                // 0.6 as parameter.
                oAuthorLabel.SetBinding(TextBox.HeightProperty, oBindingTextSize);

                oAuthorLabel.TextAlignment = TextAlignment.Center;
                oAuthorLabel.TextWrapping = TextWrapping.NoWrap;
                oAuthorLabel.MaxLines = 1;
                oAuthorLabel.SizeChanged += new SizeChangedEventHandler(YAxisAuthorLabel_SizeChanged);
                oAuthorLabel.TextChanged += new TextChangedEventHandler(YAxisAuthorLabel_TextChanged);
                oAuthorLabel.DelayedTextChanged += new RoutedEventHandler(YAxisAuthorLabel_DelayedTextChanged);
                oAuthorLabel.Tag = oDataPoint;

                Binding oBindingIsEditable = new Binding("IsEditable");
                oBindingIsEditable.Source = TransferDiagram;
                oBindingIsEditable.Mode = BindingMode.OneWay;
                MultiBinding oMultiBindingReadOnly = new MultiBinding();
                oMultiBindingReadOnly.Bindings.Add(oBindingIsEditable);
                oMultiBindingReadOnly.Converter = new BooleanANDRelation();
                // Passing true as the converter parameter with IsEditable sets IsReadOnly from the
                // diagram's edit state.
                oMultiBindingReadOnly.ConverterParameter = true;
                oMultiBindingReadOnly.Mode = BindingMode.OneWay;
                oAuthorLabel.SetBinding(TextBoxBase.IsReadOnlyProperty, oMultiBindingReadOnly);

                m_oDiagram.Children.Add(oAuthorLabel);
                // A Z-index of 2 keeps the label above lower layers in the diagram.
                Panel.SetZIndex(oAuthorLabel, 2);
                oAuthorLabel.StopDelayedTextChangedTimer();

                return oAuthorLabel;
            }
            return null;
        }

        /// <summary>
        /// Adds a additional binding to the binding of the given text box by the y axis of a given point
        /// </summary>
        /// <param name="oTextBox">text box to extend</param>
        /// <param name="oDataPoint">data point which's y axis should be added to the text box</param>
        private void AddDataPointYTextToTextBox(TextBoxDelayedTextChanged oTextBox, DiagramDataPoint oDataPoint)
        {
            if (oTextBox != null )
            {
                // A shared x or y label holds one child binding per data point at that position;
                // this rebuilds it with one more binding so that editing the box writes the same
                // text to every point that shares it.
                MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oTextBox, TextBox.TextProperty);
                if (oMultiBinding != null)
                {
                    // Binding von der aktuellen Box abnehmen, denn es gibt sonst einen Fehler
                    oTextBox.ClearValue(TextBox.TextProperty);

                    // Multibinding neu erstellen
                    MultiBinding newMultiBinding = new MultiBinding();
                    newMultiBinding.Mode = BindingMode.TwoWay;
                    newMultiBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    newMultiBinding.Converter = new Converter.MultiValueConverter();

                    // Vorhandene Bindings holen und in neue Multibinding Liste kopieren
                    foreach (BindingBase oBaseBinding in oMultiBinding.Bindings)
                    {
                        // The existing child bindings keep their order, so the first binding stays
                        // the one whose label wins in ApplyTextForAllTextBoxDataPointsX/Y.
                        newMultiBinding.Bindings.Add(oBaseBinding);
                    }

                    // Aktuelle Textbox zur Liste hinzufügen
                    Binding oBindingText = new Binding("YLabel");
                    oBindingText.Source = oDataPoint;
                    oBindingText.Mode = BindingMode.TwoWay;
                    oBindingText.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    newMultiBinding.Bindings.Add(oBindingText);

                    // Multibinding wieder an alle Textboxen zurückgeben
                    oTextBox.SetBinding(TextBox.TextProperty, newMultiBinding);
                    // Setting the binding changes the text, which would start the delayed-change
                    // timer; stopping it keeps a rebind from being reported as an author edit.
                    oTextBox.StopDelayedTextChangedTimer();
                }
            }
        }

        /// <summary>
        /// Removes a additional binding to the binding of the given text box by the y axis of the given point
        /// </summary>
        /// <param name="oTextBox">text box to remove the binding of the data point</param>
        /// <param name="oDataPoint">data point which's y binding should remove from the binding</param>
        private void RemoveDataPointTextToTextBox(TextBoxDelayedTextChanged oTextBox, DiagramDataPoint oDataPoint)
        {
            if(oTextBox != null)
            {
                MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oTextBox, TextBox.TextProperty);
                if (oMultiBinding != null)
                {
                    // Binding von der aktuellen Box abnehmen, denn es gibt sonst einen Fehler
                    oTextBox.ClearValue(TextBox.TextProperty);

                    // Multibinding neu erstellen
                    MultiBinding newMultiBinding = new MultiBinding();
                    newMultiBinding.Mode = BindingMode.TwoWay;
                    newMultiBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    newMultiBinding.Converter = new Converter.MultiValueConverter();

                    // Vorhandene Bindings holen und in neue Multibinding Liste kopieren falls es eine andere Quelle ist als
                    // der zu löschende Data Point
                    foreach (BindingBase oBaseBinding in oMultiBinding.Bindings)
                    {
                        // Every child binding here is expected to be a Binding with a data point
                        // as Source, because only the Add and Create methods above build these
                        // multi-bindings.
                        if (!(oBaseBinding as Binding).Source.Equals(oDataPoint))
                        {
                            newMultiBinding.Bindings.Add(oBaseBinding);
                        }
                    }

                    // Multibinding wieder an alle Textboxen zurückgeben
                    oTextBox.SetBinding(TextBox.TextProperty, newMultiBinding);
                    // Rebinding changes the text, so the timer is stopped again to keep this from
                    // counting as an edit by the author.
                    oTextBox.StopDelayedTextChangedTimer();
                }
            }
        }


        /// <summary>
        /// Create or reuse the label under the data point's x position and set it's text to the data point's label
        /// </summary>
        /// <param name="oDataPoint">data point for which we need the label</param>
        private TextBoxDelayedTextChanged TryCreateXAxisAuthorLabel(DiagramDataPoint oDataPoint)
        {
            // With continuous labeling on the x axis, or with x point labels hidden, no per-point
            // x label exists, so null is returned and callers must accept that.
            if (!TransferDiagram.ContinuousLabelingX && TransferDiagram.DataPointXLabelsVisible)
            {
                TextBoxDelayedTextChanged oAuthorLabel;

                // Prüfen ob es unter dieser Stelle auf der x Achse schon eine Beschriftung gibt
                if (!m_oXAxisAuthorAxisLabel.TryGetValue(oDataPoint.X, out oAuthorLabel))
                {
                    oAuthorLabel = CreateXAxisAuthorLabel(oDataPoint);

                    // Position dieser neuen Textbox im Diagramm-Haelter
                    m_oXAxisAuthorAxisLabel.Add(oDataPoint.X, oAuthorLabel);

                    // Position der Textbox auf die x Achse umrechnen
                    RecalculateXAxisAuthorLabel(oDataPoint.X, oAuthorLabel);
                }
                else
                {
                    // After a point joins an existing box, its XLabel is overwritten with the text
                    // of the first bound point, so all points at this X show the same label.
                    AddDataPointXTextToTextBox(oAuthorLabel, oDataPoint);
                    ApplyTextForAllTextBoxDataPointsX(oAuthorLabel);
                }

                // The position is computed again in both branches, because a shared box may need
                // to move after its text changes.
                RecalculateXAxisAuthorLabel(oDataPoint.X, oAuthorLabel);
                return oAuthorLabel;
            }
            return null;
        }

        /// <summary>
        /// Creates a new label and binds it to the xlabel ot a data point
        /// </summary>
        /// <param name="oDataPoint">data point which's xlabel we want to bind to the new label</param>
        private TextBoxDelayedTextChanged CreateXAxisAuthorLabel(DiagramDataPoint oDataPoint)
        {
            if(TransferDiagram.DataPointXLabelsVisible)
            {
                TextBoxDelayedTextChanged oAuthorLabel = new TextBoxDelayedTextChanged();
                oAuthorLabel.ContextMenu = null;
                oAuthorLabel.Style = this.FindResource("AxisLabelTextBoxStyle") as Style;

                Binding oBindingText = new Binding("XLabel");
                oBindingText.Source = oDataPoint;
                oBindingText.Mode = BindingMode.TwoWay;
                oBindingText.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                MultiBinding oMultiBinding = new MultiBinding();
                oMultiBinding.Bindings.Add(oBindingText);
                oMultiBinding.Mode = BindingMode.TwoWay;
                oMultiBinding.Converter = new Converter.MultiValueConverter();
                oMultiBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                oAuthorLabel.SetBinding(TextBox.TextProperty, oMultiBinding);

                oAuthorLabel.MinWidth = GRIDSIZE;

                // Binding für Schriftformatierung
                BindTextFormat(oAuthorLabel);

                Binding oBindingTextSize = new Binding("TextSize");
                oBindingTextSize.Source = TransferDiagram;
                oBindingTextSize.Mode = BindingMode.OneWay;
                oBindingTextSize.Converter = new DoubleValueDivideConverter();
                oBindingTextSize.ConverterParameter = 0.6d;
                oAuthorLabel.SetBinding(TextBox.HeightProperty, oBindingTextSize);

                oAuthorLabel.TextAlignment = TextAlignment.Center;
                oAuthorLabel.TextWrapping = TextWrapping.NoWrap;
                oAuthorLabel.MaxLines = 1;
                oAuthorLabel.SizeChanged += new SizeChangedEventHandler(XAxisAuthorLabel_SizeChanged);
                oAuthorLabel.TextChanged += new TextChangedEventHandler(XAxisAuthorLabel_TextChanged);
                oAuthorLabel.DelayedTextChanged += new RoutedEventHandler(XAxisAuthorLabel_DelayedTextChanged);
                oAuthorLabel.Tag = oDataPoint;

                Binding oBindingIsEditable = new Binding("IsEditable");
                oBindingIsEditable.Source = TransferDiagram;
                oBindingIsEditable.Mode = BindingMode.OneWay;
                MultiBinding oMultiBindingReadOnly = new MultiBinding();
                oMultiBindingReadOnly.Bindings.Add(oBindingIsEditable);
                oMultiBindingReadOnly.Converter = new BooleanANDRelation();
                oMultiBindingReadOnly.ConverterParameter = true;
                oMultiBindingReadOnly.Mode = BindingMode.OneWay;
                oAuthorLabel.SetBinding(TextBoxBase.IsReadOnlyProperty, oMultiBindingReadOnly);

                m_oDiagram.Children.Add(oAuthorLabel);
                Panel.SetZIndex(oAuthorLabel, 2);
                oAuthorLabel.StopDelayedTextChangedTimer();

                return oAuthorLabel;
            }
            return null;
        }


        /// <summary>
        /// Adds a additional binding to the binding of the given text box by the x axis of a given point
        /// </summary>
        /// <param name="oTextBox">text box to extend</param>
        /// <param name="oDataPoint">data point which's x axis should be added to the text box</param>
        private void AddDataPointXTextToTextBox(TextBoxDelayedTextChanged oTextBox, DiagramDataPoint oDataPoint)
        {
            if(oTextBox != null)
            {
                MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oTextBox, TextBox.TextProperty);
                if (oMultiBinding != null)
                {
                    // Binding von der aktuellen Box abnehmen, denn es gibt sonst einen Fehler
                    oTextBox.ClearValue(TextBox.TextProperty);

                    // Multibinding neu erstellen
                    MultiBinding newMultiBinding = new MultiBinding();
                    newMultiBinding.Mode = BindingMode.TwoWay;
                    newMultiBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    newMultiBinding.Converter = new Converter.MultiValueConverter();

                    // Vorhandene Bindings holen und in neue Multibinding Liste kopieren
                    foreach (BindingBase oBaseBinding in oMultiBinding.Bindings)
                    {
                        newMultiBinding.Bindings.Add(oBaseBinding);
                    }

                    // Aktuelle Textbox zur Liste hinzufügen
                    Binding oBindingText = new Binding("XLabel");
                    oBindingText.Source = oDataPoint;
                    oBindingText.Mode = BindingMode.TwoWay;
                    oBindingText.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    newMultiBinding.Bindings.Add(oBindingText);

                    // Multibinding wieder an alle Textboxen zurückgeben
                    oTextBox.SetBinding(TextBox.TextProperty, newMultiBinding);
                    oTextBox.StopDelayedTextChangedTimer();
                }
            }
        }

        /// <summary>
        /// Deletes all labels from the xaxis
        /// </summary>
        private void ClearXAxisAuthorLabels()
        {
            // Rückwaerts loeschen. So koennen wir alles in einer Schleife loeschen
            for (int i = m_oXAxisAuthorAxisLabel.Count - 1; i >= 0; i--)
            {
                m_oXAxisAuthorAxisLabel.Values[i].StopDelayedTextChangedTimer();
                DeleteXAxisAuthorLabel(m_oXAxisAuthorAxisLabel.Values[i]);
            }
        }

        /// <summary>
        /// Deletes all labels from the yaxis
        /// </summary>
        private void ClearYAxisAuthorLabels()
        {
            // Rückwaerts loeschen. So koennen wir alles in einer Schleife loeschen
            for (int i = m_oYAxisAuthorAxisLabel.Count - 1; i >= 0; i--)
            {
                m_oYAxisAuthorAxisLabel.Values[i].StopDelayedTextChangedTimer();
                DeleteYAxisAuthorLabel(m_oYAxisAuthorAxisLabel.Values[i]);
            }
        }

        private void DeleteXAxisAuthorLabel(TextBoxDelayedTextChanged oTextBox)
        {
            int i = m_oXAxisAuthorAxisLabel.IndexOfValue(oTextBox);
            if (i != -1)
            {
                // The box is taken out of the map, the diagram and its bindings, and its handlers
                // are detached, so a removed box no longer fires events.
                m_oXAxisAuthorAxisLabel.RemoveAt(i);
                m_oDiagram.Children.Remove(oTextBox);
                BindingOperations.ClearAllBindings(oTextBox);
                oTextBox.SizeChanged -= new SizeChangedEventHandler(XAxisAuthorLabel_SizeChanged);
                oTextBox.TextChanged -= new TextChangedEventHandler(XAxisAuthorLabel_TextChanged);
                oTextBox.DelayedTextChanged -= new RoutedEventHandler(XAxisAuthorLabel_DelayedTextChanged);
            }
        }

        private void DeleteYAxisAuthorLabel(TextBoxDelayedTextChanged oTextBox)
        {
            int i = m_oYAxisAuthorAxisLabel.IndexOfValue(oTextBox);
            if (i != -1)
            {
                m_oYAxisAuthorAxisLabel.RemoveAt(i);
                m_oDiagram.Children.Remove(oTextBox);
                BindingOperations.ClearAllBindings(oTextBox);
                oTextBox.SizeChanged -= new SizeChangedEventHandler(YAxisAuthorLabel_SizeChanged);
                oTextBox.TextChanged -= new TextChangedEventHandler(YAxisAuthorLabel_TextChanged);
                oTextBox.DelayedTextChanged -= new RoutedEventHandler(YAxisAuthorLabel_DelayedTextChanged);
            }
        }

        public static Point ConvertLogicalToPhysical(Point ptLogical, Point ptOrigin)
        {
            return new Point(ConvertLogicalXToPhysicalX(ptLogical.X, ptOrigin), ConvertLogicalYToPhysicalY(ptLogical.Y, ptOrigin));
        }

        public static Point ConvertPhysicalToLogical(Point ptPhysical, Point ptOrigin)
        {
            return new Point(ConvertPhysicalXToLogicalX(ptPhysical.X, ptOrigin), ConvertPhysicalYToLogicalY(ptPhysical.Y, ptOrigin));
        }

        public static double ConvertLogicalXToPhysicalX(double dLogicalX, Point ptOrigin)
        {
            return ConvertLogicalXToPhysicalX(dLogicalX, ptOrigin.X);
        }
        public static double ConvertLogicalXToPhysicalX(double dLogicalX, double dOriginX)
        {
            // Logical grid units are scaled by GRIDSIZE and shifted by the origin. For example,
            // logical 3 with GRIDSIZE 20 and origin 10 gives 70.
            return (dLogicalX * GRIDSIZE + dOriginX);
        }

        public static double ConvertLogicalYToPhysicalY(double dLogicalY, Point ptOrigin)
        {
            return ConvertLogicalYToPhysicalY(dLogicalY, ptOrigin.Y);
        }

        public static double ConvertLogicalYToPhysicalY(double dLogicalY, double dOriginY)
        {
            return (dLogicalY * GRIDSIZE + dOriginY);
        }

        public static double ConvertPhysicalXToLogicalX(double dPhysicalX, Point ptOrigin)
        {
            // The result is rounded to the nearest whole grid cell. For example, with GRIDSIZE 20
            // and origin 10, a physical 55 gives (55-10)/20 = 2.25, which rounds to 2.
            double dValue = (dPhysicalX - ptOrigin.X) / GRIDSIZE;
            return Math.Round(dValue, 0);
        }

        public static double ConvertPhysicalYToLogicalY(double dPhysicalY, Point ptOrigin)
        {
            double dValue = (dPhysicalY - ptOrigin.Y) / GRIDSIZE;
            return Math.Round(dValue, 0);
        }


        private Point InvertYPosition(Point ptMouse)
        {
            // Mouse Y grows downward, so subtracting it from the diagram height gives a Y that
            // grows upward from the bottom edge.
            return new Point(ptMouse.X, GetDiagramSize().Height - ptMouse.Y);
        }

        private void OnFigureMovingEnds()
        {
            // Wenn wir einen Punkt haben der verschoben wurde
            // dann muss mit Hilfe des Events alles anderen auch
            // verschoben werden in einer Gruppe
            if (m_oMovingDiagramFigure != null)
            {
                if (m_bIsFigureMoveEventRaised)
                {
                    // x textfeld aktualisieren damit alle bindings triggern und alles geupdated wird
                    TextBoxDelayedTextChanged oXBox;
                    // A move can put a point on a position where a box already exists. Copying the
                    // first point's text to every bound point brings the moved point's label in
                    // line with the others there.
                    if (m_oXAxisAuthorAxisLabel.TryGetValue(m_oMovingDiagramFigure.DataPoint.X, out oXBox))
                    {
                        ApplyTextForAllTextBoxDataPointsX(oXBox);
                    }

                    // y textfeld aktualisieren damit alle bindings triggern und alles geupdated wird
                    TextBoxDelayedTextChanged oYBox;
                    if (m_oYAxisAuthorAxisLabel.TryGetValue(m_oMovingDiagramFigure.DataPoint.Y, out oYBox))
                    {
                        ApplyTextForAllTextBoxDataPointsY(oYBox);
                    }

                    RaiseDataPointMovingEndsEvent(m_oMovingDiagramFigure.DataPoint);
                    // The flag is reset after the event is raised, so a mouse-up without a real
                    // move raises nothing.
                    m_bIsFigureMoveEventRaised = false;
                    // The point that was moved stays selected once the drag ends.
                    m_oMovingDiagramFigure.IsSelected = true;
                }
                m_oMovingDiagramFigure = null;
            }
        }

        /// <summary>
        /// The first bound data point is the one whose label wins: its YLabel is copied to every
        /// other point in the same box. With no bindings nothing happens.
        /// </summary>
        private static void ApplyTextForAllTextBoxDataPointsY(TextBoxDelayedTextChanged oYBox)
        {
            MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oYBox, TextBox.TextProperty);
            if (oMultiBinding != null && oMultiBinding.Bindings.Count > 0)
            {
                // The cast assumes the first Source is a DiagramDataPoint; any other Source type
                // would make the null access throw.
                string sText = (((Binding)oMultiBinding.Bindings[0]).Source as DiagramDataPoint).YLabel;
                for (int i = 1; i < oMultiBinding.Bindings.Count; i++)
                {
                    (((Binding)oMultiBinding.Bindings[i]).Source as DiagramDataPoint).YLabel = sText;
                }
            }
        }

        private static void ApplyTextForAllTextBoxDataPointsX(TextBoxDelayedTextChanged oXBox)
        {
            MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oXBox, TextBox.TextProperty);
            if (oMultiBinding != null && oMultiBinding.Bindings.Count > 0)
            {
                // The first bound point's XLabel is copied to every other point in the same box,
                // so all points at this X end up with one label.
                string sText = (((Binding)oMultiBinding.Bindings[0]).Source as DiagramDataPoint).XLabel;
                for (int i = 1; i < oMultiBinding.Bindings.Count; i++)
                {
                    (((Binding)oMultiBinding.Bindings[i]).Source as DiagramDataPoint).XLabel = sText;
                }
            }
        }

        private void DeselectCurrentDiagramPoint()
        {
            if (m_oSelectedDiagramFigure != null)
            {
                m_oSelectedDiagramFigure.IsSelected = false;
                m_oSelectedDiagramFigure = null;
            }
        }

        private void DeleteDiagramFigure(DiagramFigureBase oFigure)
        {
            if (oFigure != null)
            {
                m_oDiagram.Children.Remove(oFigure.Shape);
                m_oDataPointFigures.Remove(oFigure);
                ClearFigureEvents(oFigure);

                // Only the first data row is changed here; points of other rows are not removed by
                // this method.
                TransferDiagram.DataRows[0].DataPoints.Remove(oFigure.DataPoint);

                oFigure.Dispose();

                TextBoxDelayedTextChanged oXTextBox;
                // The lookup uses the point's X after it was removed from the row, so the box is
                // found by the point's current position.
                if (m_oXAxisAuthorAxisLabel.TryGetValue(oFigure.DataPoint.X, out oXTextBox))
                {
                    RemoveDataPointTextToTextBox(oXTextBox, oFigure.DataPoint);

                    // Ueberpruefen ob diese Textbox noch andere Werte verwendet
                    MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oXTextBox, TextBox.TextProperty);
                    // A box whose last binding was removed is taken off the map and out of the
                    // diagram, so no empty label is left behind.
                    if (oMultiBinding != null && oMultiBinding.Bindings.Count == 0)
                    {
                        m_oXAxisAuthorAxisLabel.Remove(oFigure.DataPoint.X);
                        if (oXTextBox != null)
                        {
                            m_oDiagram.Children.Remove(oXTextBox);
                            BindingOperations.ClearAllBindings(oXTextBox);
                        }
                    }
                    // The timer is stopped even when the box is kept, because the rebinding
                    // changed its text.
                    oXTextBox.StopDelayedTextChangedTimer();
                }

                TextBoxDelayedTextChanged oYTextBox;
                if (m_oYAxisAuthorAxisLabel.TryGetValue(oFigure.DataPoint.Y, out oYTextBox))
                {
                    RemoveDataPointTextToTextBox(oYTextBox, oFigure.DataPoint);
                    MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oYTextBox, TextBox.TextProperty);
                    if (oMultiBinding != null && oMultiBinding.Bindings.Count == 0)
                    {
                        m_oYAxisAuthorAxisLabel.Remove(oFigure.DataPoint.Y);
                        if (oYTextBox != null)
                        {
                            m_oDiagram.Children.Remove(oYTextBox);
                            BindingOperations.ClearAllBindings(oYTextBox);
                        }
                    }
                    oYTextBox.StopDelayedTextChangedTimer();
                }


                RefreshLinesInLineDiagramm();

                RaiseDataPointDeletedEvent(oFigure.DataPoint);
            }
        }

        /// <summary>
        /// Method to update the current datarows
        /// </summary>
        public void UpdateDataRows()
        {
            // Timers are stopped first so that no pending author edit fires while figures and
            // labels are rebuilt.
            StopAllDelayedTextChangedTimer();

            List<DiagramFigureBase> oFiguresToRemove = new List<DiagramFigureBase>();
            List<KeyValuePair<DiagramDataRow, DiagramDataPoint>> oDataPointsToAdd = new List<KeyValuePair<DiagramDataRow, DiagramDataPoint>>();

            // Figuren prüfen die gelöscht werden müssen
            bool bFound = false;
            // A figure whose point is in no row is listed once for removal.
            foreach (DiagramDataRow oDataRow in TransferDiagram.DataRows)
            {                
                foreach (DiagramFigureBase oFigure in m_oDataPointFigures)
                {
                    if (!TransferDiagram.DataRows.Any(oRow => oRow.DataPoints.Contains(oFigure.DataPoint))
                        && !oFiguresToRemove.Contains(oFigure))
                    {
                        oFiguresToRemove.Add(oFigure);
                    }
                }

                // Daten Punkte die neu in die Figuren gezeichnet werden müssen suchen
                foreach (DiagramDataPoint oPoint in oDataRow.DataPoints)
                {
                    // A point with no figure is listed to be added. Additions and removals are
                    // collected first and done after the loops, so m_oDataPointFigures is not
                    // changed while it is being iterated.
                    bFound = false;
                    foreach (DiagramFigureBase oFigure in m_oDataPointFigures)
                    {
                        if (oFigure.DataPoint.Equals(oPoint))
                        {
                            bFound = true;
                            break;
                        }
                    }

                    if (!bFound)
                    {
                        oDataPointsToAdd.Add(new KeyValuePair<DiagramDataRow, DiagramDataPoint>(oDataRow, oPoint));
                    }
                }
            }

            // Figuren einmal löschen
            foreach (DiagramFigureBase oFigureToRemove in oFiguresToRemove)
            {
                DeleteDiagramFigure(oFigureToRemove);
            }

            // Fehlende Figuren einmal einfuegen
            foreach (KeyValuePair<DiagramDataRow, DiagramDataPoint> oDataRowDataPointPair in oDataPointsToAdd)
            {
                CreateDataPointFigure(oDataRowDataPointPair.Key, oDataRowDataPointPair.Value);
            }

            // Reihe Diagram Mode in den Datenpunkt eintragen, falls es Änderungen gab
            DiagramMode eCurrentDiagramMode = SelectedDiagramMode;
            DiagramMode eDiagramMode = TransferDiagram.DataRows[0].DiagramMode;
            if (eDiagramMode != eCurrentDiagramMode)
            {
                TransferDiagram.DataRows[0].DiagramMode = eCurrentDiagramMode;

                // Swap handling is turned off while the mode button is set from code, so the
                // button change is not handled as a user switch, and it is turned back on
                // afterwards.
                m_bDoSwapHandling = false;
                CheckDiagramModeButton(eDiagramMode);
                m_bDoSwapHandling = true;
            }

            RefreshLinesInLineDiagramm();
        }

        private void StopAllDelayedTextChangedTimer()
        {
            m_oXAxisLabel.StopDelayedTextChangedTimer();
            m_oYAxisLabel.StopDelayedTextChangedTimer();
            if (m_oXAxisStepSize != null)
            {
                m_oXAxisStepSize.StopDelayedTextChangedTimer();
            }
            if (m_oYAxisStepSize != null)
            {
                m_oYAxisStepSize.StopDelayedTextChangedTimer();
            }

            if (m_oXAxisAuthorAxisLabel != null)
            {
                foreach (TextBoxDelayedTextChanged oText in m_oXAxisAuthorAxisLabel.Values)
                {
                    oText.StopDelayedTextChangedTimer();
                }
            }

            if (m_oYAxisAuthorAxisLabel != null)
            {
                foreach (TextBoxDelayedTextChanged oText in m_oYAxisAuthorAxisLabel.Values)
                {
                    oText.StopDelayedTextChangedTimer();
                }
            }
        }


        /// <summary>
        /// Tries to get the author axis label for the specified x coordinate. It returns true when a new label is created
        /// and false if it uses an existing one
        /// </summary>
        /// <param name="iX">the x position</param>
        /// <param name="oDataPoint">data point for which we need the label</param>
        /// <param name="oTextBox">returns the x author text label</param>
        /// <returns></returns>
        private bool GetXAxisAuthorLabel(int iX, DiagramDataPoint oDataPoint, out TextBoxDelayedTextChanged oTextBox)
        {
            // An existing box already bound to more than one point is not reused. This point is
            // taken out of it and given a box of its own. Return true means a new box was made.
            if (m_oXAxisAuthorAxisLabel.TryGetValue(iX, out oTextBox))
            {
                // Wenn die Box schon verwendet wird einen neue holen
                // bzw falls notwendig neu erstellen
                MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oTextBox, TextBox.TextProperty);
                // With one binding or none, the box belongs to this point alone and is reused as
                // it is.
                if (oMultiBinding != null && oMultiBinding.Bindings.Count > 1)
                {
                    RemoveDataPointTextToTextBox(oTextBox, oDataPoint);
                    oTextBox = CreateXAxisAuthorLabel(oDataPoint);
                    return true;
                }
                return false;
            }
            else
            {
                oTextBox = CreateXAxisAuthorLabel(oDataPoint);
                return true;
            }
        }

        /// <summary>
        /// Tries to get the author axis label for the specified y coordinate. It returns true when a new label is created
        /// and false if it uses an existing one
        /// </summary>
        /// <param name="iY">the y position</param>
        /// <param name="oDataPoint">data point for which we need the label</param>
        /// <param name="oTextBox">returns the y author text label</param>
        /// <returns></returns>
        private bool GetYAxisAuthorLabel(int iY, DiagramDataPoint oDataPoint, out TextBoxDelayedTextChanged oTextBox)
        {
            if (m_oYAxisAuthorAxisLabel.TryGetValue(iY, out oTextBox))
            {
                // Wenn die Box schon verwendet wird einen neue holen
                // bzw falls notwendig neu erstellen
                MultiBinding oMultiBinding = BindingOperations.GetMultiBinding(oTextBox, TextBox.TextProperty);
                if (oMultiBinding != null && oMultiBinding.Bindings.Count > 1)
                {
                    RemoveDataPointTextToTextBox(oTextBox, oDataPoint);
                    oTextBox = CreateYAxisAuthorLabel(oDataPoint);
                    return true;
                }
                return false;
            }
            else
            {
                oTextBox = CreateYAxisAuthorLabel(oDataPoint);
                return true;
            }
        }


        /// <summary>
        /// Aktualisiert das Diagramm nach aenderungen im XML
        /// </summary>
        public void ReloadDiagrammValues()
        {
            // Figuren löschen
            DiagramFigureBase[] oDiagramFigures = m_oDataPointFigures.ToArray();
            ClearDataPointFigures();
            foreach (DiagramFigureBase oFigure in oDiagramFigures)
            {
                if (oFigure != null)
                {
                    BindingOperations.ClearAllBindings(oFigure);
                    BindingOperations.ClearAllBindings(oFigure.Shape);
                    m_oDiagram.Children.Remove(oFigure.Shape);
                    oFigure.Dispose();
                }
            }

            //Bindings der Labels entfernen
            if (m_oXAxisLabel != null)
            {
                m_oDiagram.Children.Remove(m_oXAxisLabel);
                RemoveXAxisLabelBindings();
                m_oXAxisLabel = null;
            }

            if (m_oYAxisLabel != null)
            {
                m_oDiagram.Children.Remove(m_oYAxisLabel);
                RemoveYAxisLabelBindings();
                m_oYAxisLabel = null;
            }

            // Labels und Linien Löschen und neu erstellen
            DeleteXAxisContinuousLabeling();
            DeleteYAxisContinuousLabeling();
            ClearDiagramLines();
            ClearXAxisAuthorLabels();
            ClearYAxisAuthorLabels();

            // Neu aufspannen mit Punkt
            CalculateGrid();
            CreateDataPointFigures(TransferDiagram);
            RecalculateXAxisAuthorLabels();
            RecalculateYAxisAuthorLabels();

            RefreshLinesInLineDiagramm();
            CheckDiagramModeButton(TransferDiagram.DataRows[0].DiagramMode);
        }

        private void RemoveXAxisLabelBindings()
        {
            if (m_oXAxisLabel != null)
            {
                m_oXAxisLabel.SizeChanged -= new SizeChangedEventHandler(m_oXAxisLabel_SizeChanged);
                m_oXAxisLabel.DelayedTextChanged -= new RoutedEventHandler(m_oXAxisLabel_DelayedTextChanged);
                BindingOperations.ClearAllBindings(m_oXAxisLabel);
                ClearTextFormatBinding(m_oXAxisLabel);
            }
        }

        private void RemoveYAxisLabelBindings()
        {
            if (m_oYAxisLabel != null)
            {
                m_oYAxisLabel.Loaded -= new RoutedEventHandler(m_oAxisLabel_Loaded);
                m_oYAxisLabel.SizeChanged -= new SizeChangedEventHandler(m_oYAxisLabel_SizeChanged);
                m_oYAxisLabel.DelayedTextChanged -= new RoutedEventHandler(m_oYAxisLabel_DelayedTextChanged);
                BindingOperations.ClearAllBindings(m_oYAxisLabel);
                ClearTextFormatBinding(m_oYAxisLabel);
            }
        }
        #endregion
    }
}
