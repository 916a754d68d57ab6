/*
 * Lays out the Y-axis labels of a diagram canvas, rescales stored data point coordinates when step
 * sizes change, and builds the shapes for data points. When continuous Y labeling is on,
 * CreateYAxisContinuousLabeling adds or removes an editable step-size box, then places one numeric
 * label per nonzero Y marker, then places the box next to the zero marker, and finally hides
 * labels that overlap the axis title or the box. Both the box and the labels take their text
 * format from the TransferDiagram through one-way bindings set up by BindTextFormat. Each data
 * point figure is added to the canvas, wired to selection, move and delete handlers, and given X
 * and Y author labels. Most layout methods return early while m_bIsAxisSwapping is set, so
 * positions are not reset in the middle of an axis swap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using TransferFormat.ContentType;
using System.Windows.Data;
using SharedElements.Converter;
using SharedElements.ValidationRules;
using Talsara.Controls;


namespace SharedElements.Diagram
{
    public partial class DiagramControl
    {
        #region Font Binding Helper

        /// <summary>
        /// Turns a font name into a FontFamily using the "FontNameConverter" resource found from
        /// the main window. The converter is cached in the static field s_oFontNameConverter once
        /// it has been found.
        /// </summary>
        private static FontFamily ConvertFontName(string strFontName)
        {
            // The lookup runs again on every call while the resource has not been found, so a
            // converter that appears later is still picked up.
            if (s_oFontNameConverter == null)
            {
                s_oFontNameConverter = Application.Current.MainWindow.TryFindResource("FontNameConverter") as IValueConverter;
            }

            if (s_oFontNameConverter != null)
            {
                return s_oFontNameConverter.Convert(strFontName, typeof(FontFamily), null, CultureInfo.InstalledUICulture) as FontFamily;
            }
            else
            {
                // Fallback when the resource cannot be found. A new FontFamily is created on each
                // such call.
                return new FontFamily("Tahoma"); 
            }
        }

        #endregion

        #region Labeling Methods

        #region YAxis Labeling

        /// <summary>
        /// Keeps the editable Y step-size box in step with the IsEditable and
        /// StudentLabelingMarkerY flags, then repositions the Y labels and the box. The method both
        /// creates and destroys the box, so calling it again after either flag changes is enough to
        /// add or remove it.
        /// </summary>
        private void CreateYAxisContinuousLabeling()
        {
            // Skipped during an axis swap, so the swap's positions are not overwritten.
            if (m_bIsAxisSwapping)
            {
                return;
            }

            if (m_oYAxisStepSize == null)
            {
                // The box exists only while the diagram is editable and students may label the Y
                // markers. If it is missing and either flag is off, nothing is created.
                if (TransferDiagram.IsEditable && TransferDiagram.StudentLabelingMarkerY)
                {
                    m_oYAxisStepSize = new NumericTextBox();
                    m_oYAxisStepSize.ContextMenu = null;
                    // Values below 0.1 fail validation, so they never reach ContinuousStepSizeY. A
                    // zero or negative step size therefore cannot come from this box.
                    StringToDoubleValidationRule oValidationRule = new StringToDoubleValidationRule { MinValue = 0.1 };
                    Binding oBinding = new Binding("ContinuousStepSizeY");
                    oBinding.ValidationRules.Add(oValidationRule);
                    oBinding.Source = this.TransferDiagram;
                    oBinding.Converter = new StringToDoubleConverter();
                    oBinding.Mode = BindingMode.TwoWay;
                    // The source is written on every keystroke, not when focus is lost, so the
                    // labels bound to ContinuousStepSizeY update while the user types.
                    oBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    m_oYAxisStepSize.SetBinding(TextBox.TextProperty, oBinding);

                    m_oYAxisStepSize.MinWidth = GRIDSIZE;
                    this.BindTextFormat(m_oYAxisStepSize);
                    Binding oFontSizeBinding = new Binding("TextSize");
                    oFontSizeBinding.Source = this.TransferDiagram;
                    oFontSizeBinding.Mode = BindingMode.OneWay;
                    oFontSizeBinding.Converter = new DoubleValueDivideConverter();
                    oFontSizeBinding.ConverterParameter = 0.6;
                    // The box height follows TextSize through DoubleValueDivideConverter with
                    // parameter 0.6. It is bound separately from the font size that BindTextFormat
                    // sets.
                    m_oYAxisStepSize.SetBinding(HeightProperty, oFontSizeBinding);

                    m_oYAxisStepSize.TextAlignment = TextAlignment.Right;
                    m_oYAxisStepSize.TextWrapping = TextWrapping.NoWrap;
                    m_oYAxisStepSize.MaxLines = 1;
                    // Three handlers are attached here. RemoveYAxisStepSizeBindings is called when
                    // the box is discarded further down.
                    m_oYAxisStepSize.TextChanged += m_oYAxisStepSize_TextChanged;
                    m_oYAxisStepSize.SizeChanged += m_oYAxisStepSize_SizeChanged;
                    m_oYAxisStepSize.DelayedTextChanged += m_oYAxisStepSize_DelayedTextChanged;
                    m_oDiagram.Children.Add(m_oYAxisStepSize);
                    // Z-index 2 places the box below the data point shapes (4) and the continuous
                    // axis labels (6).
                    Panel.SetZIndex(m_oYAxisStepSize, 2);
                }
            }
            else
            {
                // The box is removed from the canvas and its bindings are released before the
                // reference is dropped. The next call then starts from a null box again.
                if (!TransferDiagram.IsEditable || !TransferDiagram.StudentLabelingMarkerY)
                {
                    m_oDiagram.Children.Remove(m_oYAxisStepSize);
                    this.RemoveYAxisStepSizeBindings();
                    m_oYAxisStepSize = null;
                }
            }


            // The order matters: the labels and the box must have their final canvas positions
            // before CheckYAxisLabelOverride compares their rectangles.
            CreateAndPositionAutoLabelsYAxis();
            RecalculateYAxisStepSizePosition();
            CheckYAxisLabelOverride();
        }

        /// <summary>
        /// Hides each continuous Y label whose rectangle overlaps the Y-axis title or the step-size
        /// box, and shows it again otherwise. The rectangles are built in top-left canvas
        /// coordinates. The title uses Left/Top, the box Left/Bottom and the labels Right/Bottom,
        /// so the latter two are converted using the diagram size.
        /// </summary>
        private void CheckYAxisLabelOverride()
        {
            Size oDiagramSize = this.GetDiagramSize();
            // A rectangle left as Rect.Empty never intersects anything. So a missing or hidden
            // title or box makes no label hidden on its account.
            Rect oTitleRect = Rect.Empty;

            // Get the position of the title box
            if (m_oYAxisLabel != null && m_oYAxisLabel.Visibility == Visibility.Visible)
            {
                Size oYAxisLabelSize = this.CalculateSize(m_oYAxisLabel);
                oTitleRect = new Rect(Canvas.GetLeft(m_oYAxisLabel), Canvas.GetTop(m_oYAxisLabel), oYAxisLabelSize.Width, oYAxisLabelSize.Height);
            }

            Rect oStepSizeBoxRect = Rect.Empty;

            // Get the position of the StepSizeBox
            if (m_oYAxisStepSize != null && m_oYAxisStepSize.Visibility == Visibility.Visible)
            {
                Size oStepSizeBoxSize = this.CalculateSize(m_oYAxisStepSize);
                // Converts Bottom into Top. Example: diagram height 300, box bottom 100 and height
                // 20 give top = 300 - 120 = 180.
                oStepSizeBoxRect = new Rect(Canvas.GetLeft(m_oYAxisStepSize), (oDiagramSize.Height - (Canvas.GetBottom(m_oYAxisStepSize) + oStepSizeBoxSize.Height)), oStepSizeBoxSize.Width, oStepSizeBoxSize.Height);
            }

            // Hide the labels which would overlap with the TextBox
            foreach (TextBlock oLabel in m_oYAxisContinuousAxisLabel.Values)
            {
                Size oLabelSize = this.CalculateSize(oLabel);
                // Labels 8 px high or less are skipped and keep their current visibility. For
                // taller labels, 4 px are trimmed from the top and the bottom. Example: diagram
                // 400x300, label right 350, width 20, bottom 100, height 24 gives the rectangle
                // left 30, top 180, height 16.
                if (oLabelSize.Height - 8 > 0)
                {
                    // Recalculation of the rect, because label yLength is increased because of the borders
                    Rect oLabelRect = new Rect(oDiagramSize.Width - (Canvas.GetRight(oLabel) + oLabelSize.Width), (oDiagramSize.Height - (Canvas.GetBottom(oLabel) + oLabelSize.Height)) + 4, oLabelSize.Width, oLabelSize.Height - 8);
                    // Each label is re-evaluated on every call, so a label hidden earlier
                    // reappears once the overlap is gone.
                    if (oLabelRect.IntersectsWith(oTitleRect) || oLabelRect.IntersectsWith(oStepSizeBoxRect))
                    {
                        oLabel.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        oLabel.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Rescales the integer X/Y of every data point in every row when the continuous or marker
        /// step sizes change, then stores the current sizes as the new reference. During an axis
        /// swap nothing is scaled and the reference is not updated, so the next call scales against
        /// the sizes from before the swap.
        /// </summary>
        private void RecalculateDataPointsPositions()
        {
            if (!m_bIsAxisSwapping)
            {
                double dNewContinuousStepSizeX = TransferDiagram.ContinuousStepSizeX;
                double dNewContinuousStepSizeY = TransferDiagram.ContinuousStepSizeY;
                double dNewMarkerStepSizeX = TransferDiagram.MarkerStepSizeX;
                double dNewMarkerStepSizeY = TransferDiagram.MarkerStepSizeY;

                foreach (DiagramDataRow oDataRow in TransferDiagram.DataRows)
                {
                    foreach (DiagramDataPoint oDataPoint in oDataRow.DataPoints)
                    {
                        // A continuous step size scales inversely: X = 4 with the step going from
                        // 1 to 2 gives round(4 * 1/2) = 2. The correction is skipped while either
                        // the old or the new size is NaN.
                        if (!double.IsNaN(m_dOldContinuousStepSizeX) && !double.IsNaN(dNewContinuousStepSizeX))
                        {
                            oDataPoint.X = (int)Math.Round(oDataPoint.X * (m_dOldContinuousStepSizeX / dNewContinuousStepSizeX), 0);
                        }

                        // A marker step size scales directly: X = 3 with the step going from 1 to
                        // 2 gives 6. If both sizes changed, this runs on the already rounded
                        // result of the continuous correction. Math.Round rounds halves to the
                        // nearest even number.
                        if (!double.IsNaN(m_dOldMarkerStepSizeX) && !double.IsNaN(dNewMarkerStepSizeX))
                        {
                            oDataPoint.X = (int)Math.Round(oDataPoint.X * (dNewMarkerStepSizeX / m_dOldMarkerStepSizeX), 0);
                        }

                        if (!double.IsNaN(m_dOldContinuousStepSizeY) && !double.IsNaN(dNewContinuousStepSizeY))
                        {
                            oDataPoint.Y = (int)Math.Round(oDataPoint.Y * (m_dOldContinuousStepSizeY / dNewContinuousStepSizeY), 0);
                        }

                        if (!double.IsNaN(m_dOldMarkerStepSizeY) && !double.IsNaN(dNewMarkerStepSizeY))
                        {
                            oDataPoint.Y = (int)Math.Round(oDataPoint.Y * (dNewMarkerStepSizeY / m_dOldMarkerStepSizeY), 0);
                        }
                    }
                }

                // The sizes are stored even when they were NaN. A NaN reference then blocks the
                // matching correction on the next call.
                m_dOldContinuousStepSizeX = dNewContinuousStepSizeX;
                m_dOldContinuousStepSizeY = dNewContinuousStepSizeY;
                m_dOldMarkerStepSizeX = dNewMarkerStepSizeX;
                m_dOldMarkerStepSizeY = dNewMarkerStepSizeY;
            }
        }

        /// <summary>
        /// Positions the Y Axis StepSizeBox
        /// </summary>
        private void RecalculateYAxisStepSizePosition()
        {
            // Places the step-size box beside the marker next to zero so it reads as the distance
            // between two markers. With no zero marker, the box is collapsed.
            if (m_oYAxisStepSize != null)
            {
                Size oStepSizeLabelSize = this.CalculateSize(m_oYAxisStepSize);
                // m_oYAxisMarker is a sorted list keyed by marker value. -1 means there is no
                // marker at zero.
                int iZeroIndex = m_oYAxisMarker.IndexOfKey(0);
                bool bStepSizeVisible = true;

                if (iZeroIndex > -1)
                {
                    // The box goes at the neighbour with the next larger key, unless
                    // IsYAxisLabelHideYAxisStepSizeBox reports a conflict at that marker's Bottom.
                    // Otherwise it falls back to the neighbour with the next smaller key, if there
                    // is one.
                    if (m_oYAxisMarker.Count - 1 > iZeroIndex && !IsYAxisLabelHideYAxisStepSizeBox(Canvas.GetBottom(m_oYAxisMarker.Values[iZeroIndex + 1])))
                    {
                        m_oYAxisStepSize.Prefix = string.Empty;
                        m_oYAxisStepSize.Measure(new Size(double.MaxValue, double.MaxValue));
                        // Centers the box vertically on the marker, with a 6 px correction.
                        // Example: marker bottom 100 and box height 20 give bottom = 100 - (10 -
                        // 6) = 96.
                        double dTopValue = Canvas.GetBottom(m_oYAxisMarker.Values[iZeroIndex + 1]);
                        // Bottom - Height; Height is used for calculate the center of the label
                        // Minor correction to center the \pm sign
                        Canvas.SetBottom(m_oYAxisStepSize, dTopValue - ((oStepSizeLabelSize.Height / 2) - 6));
                    }
                    else if (iZeroIndex > 0)
                    {
                        // The "-" prefix marks that the box now sits at the negative neighbour
                        // below zero.
                        m_oYAxisStepSize.Prefix = "-";
                        m_oYAxisStepSize.Measure(new Size(double.MaxValue, double.MaxValue));
                        double dBottomValue = Canvas.GetBottom(m_oYAxisMarker.Values[iZeroIndex - 1]);
                        // Bottom - Height; Height is used for calculate the center of the label
                        // Minor correction to center the \pm sign
                        Canvas.SetBottom(m_oYAxisStepSize, dBottomValue - ((oStepSizeLabelSize.Height / 2) - 6));
                    }
                    else
                    {
                        // Zero is the only marker, so there is no neighbour to align the box with.
                        bStepSizeVisible = false;
                    }

                    // A vertical raster line at X = 0 is also required, because it supplies the
                    // horizontal anchor for the box.
                    m_oYAxisStepSize.Visibility = m_oVerticalRasterLines.ContainsKey(0) && bStepSizeVisible ? Visibility.Visible : Visibility.Hidden;

                    // Position the YAxisStepSizeBox leftside to the Y axis
                    if (m_oYAxisStepSize.Visibility == System.Windows.Visibility.Visible)
                    {
                        m_oYAxisStepSize.Measure(new Size(double.MaxValue, double.MaxValue));
                        // The right edge of the box ends 6 px left of the zero vertical line. The
                        // width comes from the measurement taken at the start of the method.
                        Canvas.SetLeft(m_oYAxisStepSize, Canvas.GetLeft(m_oVerticalRasterLines[0]) - oStepSizeLabelSize.Width - 6);
                    }
                }
                else
                {
                    // Collapsed, not Hidden, so the box takes no layout space while there is no
                    // zero marker.
                    m_oYAxisStepSize.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region YAxis Labeling

        /// <summary>
        /// Keeps one TextBlock per nonzero Y marker in m_oYAxisContinuousAxisLabel while continuous
        /// Y labeling is active and the step size is not NaN. Each label is positioned to the left
        /// of the zero vertical line. Labels whose marker disappeared, or whose labeling was
        /// switched off, are unbound and removed from the canvas.
        /// </summary>
        private void CreateAndPositionAutoLabelsYAxis()
        {
            // Used in combination with GeoGebra
            // This function will also be called be the MouseMoveEvent
            // In this case it will set the position back to the old
            // values and because of this no proper geogebra swapping
            // would be possible
            if (m_bIsAxisSwapping)
            {
                return;
            }

            // The zero vertical line is the horizontal anchor. Without it, no label can be placed
            // and labels are removed instead.
            double? dDiagramZeroX = null;
            if (m_oVerticalRasterLines.ContainsKey(0))
            {
                dDiagramZeroX = Canvas.GetLeft(m_oVerticalRasterLines[0]) - 6d;
            }

            foreach (int iKeys in m_oYAxisMarker.Keys)
            {
                // No label is made at zero; that position belongs to the step-size box.
                if (iKeys != 0)
                {
                    if (this.TransferDiagram.ContinuousLabelingY && !double.IsNaN(this.TransferDiagram.ContinuousStepSizeY))
                    {
                        TextBlock oLabel;
                        if (!m_oYAxisContinuousAxisLabel.TryGetValue(iKeys, out oLabel))
                        {
                            oLabel = new TextBlock();

                            Binding oFontSizeBinding = new Binding("ContinuousStepSizeY");
                            oFontSizeBinding.Source = this.TransferDiagram;
                            oFontSizeBinding.Converter = new DoubleValueMultipleConverter();
                            // The multiplier is fixed when the label is created. Example: key 10
                            // and MarkerStepSizeY 5 give parameter 2, so the label shows
                            // ContinuousStepSizeY times that factor. A later MarkerStepSizeY
                            // change does not update existing labels.
                            oFontSizeBinding.ConverterParameter = iKeys / TransferDiagram.MarkerStepSizeY;
                            oFontSizeBinding.ConverterCulture = System.Globalization.CultureInfo.CurrentUICulture;
                            oFontSizeBinding.Mode = BindingMode.OneWay;
                            
                            oLabel.SetBinding(TextBlock.TextProperty, oFontSizeBinding);

                            // Hides the label if the value has no value.
                            Binding oVisibilityBinding = new Binding("Text");
                            // The visibility binding uses the label itself as source. Any
                            // visibility set later by CheckYAxisLabelOverride replaces this
                            // binding on that label.
                            oVisibilityBinding.Source = oLabel;
                            oVisibilityBinding.Converter = new StringCollapsedConverter();
                            oVisibilityBinding.ConverterParameter = 0;

                            oLabel.SetBinding(TextBlock.VisibilityProperty, oVisibilityBinding);

                            this.BindTextFormat(oLabel);
                            m_oYAxisContinuousAxisLabel.Add(iKeys, oLabel);
                            m_oDiagram.Children.Add(oLabel);
                            Panel.SetZIndex(oLabel, 6);
                        }

                        if (dDiagramZeroX.HasValue)
                        {
                            oLabel.Measure(new Size(double.MaxValue, double.MaxValue));
                            double dBottom = Canvas.GetBottom(m_oYAxisMarker[iKeys]);
                            double dValueHeight = dBottom - (CalculateSize(oLabel).Height / 2) + 3;    // padding top and bottom border
                            // The label's right edge sits 11 px left of the zero line (6 + 5).
                            // Example: width 400 and zero line left 106 give zeroX 100 and Right
                            // 305, so the edge is at x = 95. Bottom centers the label on the
                            // marker, plus 3 px for the borders.
                            double dRight = GetDiagramSize().Width - dDiagramZeroX.Value + 5;
                            Canvas.SetBottom(oLabel, dValueHeight);
                            Canvas.SetRight(oLabel, dRight);
                        }
                        else
                        {
                            // Without a zero line the label is dropped at once, even one created
                            // in this same pass. It is rebuilt on a later call once the line
                            // exists.
                            m_oYAxisContinuousAxisLabel.Remove(iKeys);
                            if (oLabel != null)
                            {
                                BindingOperations.ClearAllBindings(oLabel);
                                m_oDiagram.Children.Remove(oLabel);
                            }
                        }
                    }
                    else
                    {
                        // remove old labels
                        TextBlock oLabelToRemove;
                        // Continuous labeling is off or the step size is NaN, so any label left
                        // for this key is unbound and taken off the canvas.
                        if (m_oYAxisContinuousAxisLabel.TryGetValue(iKeys, out oLabelToRemove))
                        {
                            m_oYAxisContinuousAxisLabel.Remove(iKeys);
                            if (oLabelToRemove != null)
                            {
                                BindingOperations.ClearAllBindings(oLabelToRemove);
                                m_oDiagram.Children.Remove(oLabelToRemove);
                            }
                        }
                    }
                }
            }

            // Remove old Labels
            for (int i = m_oYAxisContinuousAxisLabel.Count - 1; i >= 0; i--)
            {
                // The loop runs from the end because removing from the sorted list shifts the
                // later indexes.
                if (!m_oYAxisMarker.ContainsKey(m_oYAxisContinuousAxisLabel.Keys[i]))
                {
                    TextBlock oLabel = m_oYAxisContinuousAxisLabel.Values[i];
                    if (oLabel != null)
                    {
                        BindingOperations.ClearAllBindings(oLabel);
                        m_oDiagram.Children.Remove(oLabel);
                    }
                    m_oYAxisContinuousAxisLabel.Remove(m_oYAxisContinuousAxisLabel.Keys[i]);
                }
            }
        }
        #endregion
        #endregion

        #region Bind Text format
        /// <summary>
        /// Binds font family, size, weight, style, decorations and foreground of a text element
        /// one-way to TextFont, TextSize, TextBold, TextItalic, TextUnderline and LabelColor on
        /// TransferDiagram. The diagram's style settings then propagate to every element passed
        /// here.
        /// </summary>
        private void BindTextFormat(FrameworkElement oElement)
        {
            Binding oFontNameBinding = new Binding("TextFont");
            oFontNameBinding.Source = TransferDiagram;
            // If the resource is not found the converter is null, and the TextFont value is handed
            // to FontFamily unconverted.
            oFontNameBinding.Converter = Application.Current.MainWindow.TryFindResource("FontNameConverter") as IValueConverter;
            oFontNameBinding.Mode = BindingMode.OneWay;
            // The first type check that matches selects the property. An element of none of the
            // four types gets no bindings at all.
            if (oElement is TextBox)
            {
                oElement.SetBinding(TextBox.FontFamilyProperty, oFontNameBinding);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.SetBinding(NumericUpDownControl.FontFamilyProperty, oFontNameBinding);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.SetBinding(NumericTextBox.FontFamilyProperty, oFontNameBinding);
            }
            else if (oElement is TextBlock)
            {
                oElement.SetBinding(TextBlock.FontFamilyProperty, oFontNameBinding);
            }

            Binding oFontSizeBinding = new Binding("TextSize");
            oFontSizeBinding.Source = TransferDiagram;
            oFontSizeBinding.Mode = BindingMode.OneWay;
            if (oElement is TextBox)
            {
                oElement.SetBinding(TextBox.FontSizeProperty, oFontSizeBinding);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.SetBinding(NumericUpDownControl.FontSizeProperty, oFontSizeBinding);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.SetBinding(NumericTextBox.FontSizeProperty, oFontSizeBinding);
            }
            else if (oElement is TextBlock)
            {
                oElement.SetBinding(TextBlock.FontSizeProperty, oFontSizeBinding);
            }

            Binding oFontBoldBinding = new Binding("TextBold");
            oFontBoldBinding.Source = TransferDiagram;
            oFontBoldBinding.Mode = BindingMode.OneWay;
            if (oElement is TextBox)
            {
                oElement.SetBinding(TextBox.FontWeightProperty, oFontBoldBinding);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.SetBinding(NumericUpDownControl.FontWeightProperty, oFontBoldBinding);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.SetBinding(NumericTextBox.FontWeightProperty, oFontBoldBinding);
            }
            else if (oElement is TextBlock)
            {
                oElement.SetBinding(TextBlock.FontWeightProperty, oFontBoldBinding);
            }

            Binding oFontItalicBinding = new Binding("TextItalic");
            oFontItalicBinding.Source = TransferDiagram;
            oFontItalicBinding.Mode = BindingMode.OneWay;
            if (oElement is TextBox)
            {
                oElement.SetBinding(TextBox.FontStyleProperty, oFontItalicBinding);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.SetBinding(NumericUpDownControl.FontStyleProperty, oFontItalicBinding);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.SetBinding(NumericTextBox.FontStyleProperty, oFontItalicBinding);
            }
            else if (oElement is TextBlock)
            {
                oElement.SetBinding(TextBlock.FontStyleProperty, oFontItalicBinding);
            }

            Binding oFontUnderLineBinding = new Binding("TextUnderline");
            oFontUnderLineBinding.Source = TransferDiagram;
            oFontUnderLineBinding.Mode = BindingMode.OneWay;
            if (oElement is TextBox)
            {
                oElement.SetBinding(TextBox.TextDecorationsProperty, oFontUnderLineBinding);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.SetBinding(NumericUpDownControl.TextDecorationsProperty, oFontUnderLineBinding);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.SetBinding(NumericTextBox.TextDecorationsProperty, oFontUnderLineBinding);
            }
            else if (oElement is TextBlock)
            {
                oElement.SetBinding(TextBlock.TextDecorationsProperty, oFontUnderLineBinding);
            }

            Binding oFontColorBinding = new Binding("LabelColor");
            oFontColorBinding.Source = TransferDiagram;
            oFontColorBinding.Mode = BindingMode.OneWay;
            if (oElement is TextBox)
            {
                oElement.SetBinding(TextBox.ForegroundProperty, oFontColorBinding);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.SetBinding(NumericUpDownControl.ForegroundProperty, oFontColorBinding);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.SetBinding(NumericTextBox.ForegroundProperty, oFontColorBinding);
            }
            else if (oElement is TextBlock)
            {
                oElement.SetBinding(TextBlock.ForegroundProperty, oFontColorBinding);
            }
        }

        /// <summary>
        /// Mirrors BindTextFormat. ClearValue drops the local binding on each of the six
        /// properties, so the element falls back to its inherited or styled values.
        /// </summary>
        private void ClearTextFormatBinding(FrameworkElement oElement)
        {
            if (oElement is TextBox)
            {
                oElement.ClearValue(TextBox.FontFamilyProperty);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.ClearValue(NumericUpDownControl.FontFamilyProperty);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.ClearValue(NumericTextBox.FontFamilyProperty);
            }
            else if (oElement is TextBlock)
            {
                oElement.ClearValue(TextBlock.FontFamilyProperty);
            }

            if (oElement is TextBox)
            {
                oElement.ClearValue(TextBox.FontSizeProperty);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.ClearValue(NumericUpDownControl.FontSizeProperty);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.ClearValue(NumericTextBox.FontSizeProperty);
            }
            else if (oElement is TextBlock)
            {
                oElement.ClearValue(TextBlock.FontSizeProperty);
            }

            if (oElement is TextBox)
            {
                oElement.ClearValue(TextBox.FontWeightProperty);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.ClearValue(NumericUpDownControl.FontWeightProperty);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.ClearValue(NumericTextBox.FontWeightProperty);
            }
            else if (oElement is TextBlock)
            {
                oElement.ClearValue(TextBlock.FontWeightProperty);
            }

            if (oElement is TextBox)
            {
                oElement.ClearValue(TextBox.FontStyleProperty);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.ClearValue(NumericUpDownControl.FontStyleProperty);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.ClearValue(NumericTextBox.FontStyleProperty);
            }
            else if (oElement is TextBlock)
            {
                oElement.ClearValue(TextBlock.FontStyleProperty);
            }

            if (oElement is TextBox)
            {
                oElement.ClearValue(TextBox.TextDecorationsProperty);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.ClearValue(NumericUpDownControl.TextDecorationsProperty);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.ClearValue(NumericTextBox.TextDecorationsProperty);
            }
            else if (oElement is TextBlock)
            {
                oElement.ClearValue(TextBlock.TextDecorationsProperty);
            }

            if (oElement is TextBox)
            {
                oElement.ClearValue(TextBox.ForegroundProperty);
            }
            else if (oElement is NumericUpDownControl)
            {
                oElement.ClearValue(NumericUpDownControl.ForegroundProperty);
            }
            else if (oElement is NumericTextBox)
            {
                oElement.ClearValue(NumericTextBox.ForegroundProperty);
            }
            else if (oElement is TextBlock)
            {
                oElement.ClearValue(TextBlock.ForegroundProperty);
            }
        }

        #endregion

        #region Toolbar Buttons

        /// <summary>
        /// The 1 px border on the user control is offset by the -1 margin on the diagram border.
        /// </summary>
        public void DisplayToolbar()
        {
            userControl.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            m_oToolBar.Visibility = System.Windows.Visibility.Visible;
            m_oDiagramBorder.Margin = new System.Windows.Thickness(-1, -1, -1, -1);
        }

        /// <summary>
        /// The caller chooses between Collapsed, which frees the toolbar's layout space, and
        /// Hidden, which keeps it.
        /// </summary>
        public void HideToolbar(bool bCollapsed)
        {
            userControl.BorderThickness = new System.Windows.Thickness(0, 0, 0, 0);
            if (bCollapsed)
            {
                m_oToolBar.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                m_oToolBar.Visibility = System.Windows.Visibility.Hidden;
            }

            // The margin goes back to zero together with the border thickness, matching
            // DisplayToolbar in reverse.
            m_oDiagramBorder.Margin = new System.Windows.Thickness(0, 0, 0, 0);
        }

        #endregion

        #region Diagram

        #region DataPointFigures

        /// <summary>
        /// Erzeugt einen neuen Datenpunkt
        /// </summary>
        /// <param name="ptLogical"></param>
        private void CreateNewDataPoint(Point ptLogical)
        {
            // New points always go into the first data row, so at least one row must exist.
            DiagramDataRow oDataRow = this.TransferDiagram.DataRows[0];
            // The cast truncates toward zero: 2.7 becomes 2 and -2.7 becomes -2.
            DiagramDataPoint oDataPoint = new DiagramDataPoint{ 
                X = (int)ptLogical.X,
                Y = (int)ptLogical.Y
            };

            // data points must not be created more than one time
            if (!oDataRow.DataPoints.Contains(oDataPoint))
            {
                // The figure and its author labels are created before the point joins the row. The
                // figure is selected, the line diagram refreshed and the created event raised only
                // after the point has been added.
                DiagramFigureBase oFigure = this.CreateDataPointFigure(oDataRow, oDataPoint);
                
                oDataRow.DataPoints.Add(oDataPoint);

                oFigure.IsSelected = true;

                this.RefreshLinesInLineDiagramm();

                this.RaiseDataPointCreatedEvent(oDataPoint);
            }
        }

        /// <summary>
        /// Builds figures for every point of every row, then refreshes the lines once rather than
        /// per point.
        /// </summary>
        private void CreateDataPointFigures(IDiagramData oDiagram)
        {
            foreach (DiagramDataRow oDataRow in oDiagram.DataRows)
            {
                foreach (DiagramDataPoint oDataPoint in oDataRow.DataPoints)
                {
                    this.CreateDataPointFigure(oDataRow, oDataPoint);
                }
            }

            this.RefreshLinesInLineDiagramm();
        }

        /// <summary>
        /// Builds the shape for one data point according to its row's mode, then registers it in
        /// m_oDataPointFigures and hooks its events. It returns null for modes it does not handle.
        /// </summary>
        private DiagramFigureBase CreateDataPointFigure(DiagramDataRow oDataRow, DiagramDataPoint oDataPoint)
        {
            DiagramFigureBase oFigure = null;

            switch (oDataRow.DiagramMode)
            {
                case DiagramMode.Point:
                // Point and line diagrams share the same point figure.
                case DiagramMode.Line:
                    oFigure = new DiagramPoint(this, oDataRow, oDataPoint);
                    break;

                case DiagramMode.VerticalBar:
                    oFigure = new DiagramVerticalBar(this, oDataRow, oDataPoint);
                    break;

                case DiagramMode.HorizontalBar:
                    oFigure = new DiagramHorizontalBar(this, oDataRow, oDataPoint);
                    break;

                // Any other mode leaves the figure null, so nothing is registered and no author
                // labels are created.
                default:
                    break;
            }

            if (oFigure != null)
            {
                // The point takes over the diagram-wide visibility flag. An invisible figure stays
                // off the canvas but is still registered and wired.
                oDataPoint.IsVisible = TransferDiagram.DataPointsVisible;

                if (oDataPoint.IsVisible)
                {
                    m_oDiagram.Children.Add(oFigure.Shape);
                }

                // The shape's hit testing follows this control's DataPointsHitTestVisible
                // property.
                Binding oBinding = new Binding("DataPointsHitTestVisible");
                oBinding.Source = this;
                oBinding.Mode = BindingMode.OneWay;
                oFigure.Shape.SetBinding(UIElement.IsHitTestVisibleProperty, oBinding);

                oFigure.Shape.IsVisibleChanged += Shape_IsVisibleChanged;
                Panel.SetZIndex(oFigure.Shape, 4);

                // Figures are kept so later layout code can reach them. Their events are hooked
                // after registration.
                m_oDataPointFigures.Add(oFigure);

                oFigure.SelectionChanged += oFigure_SelectionChanged;
                oFigure.FigureMovingStarts += oFigure_FigureMovingStarts;
                oFigure.FigureMovingEnds += oFigure_FigureMovingEnds;
                oFigure.RequireDelete += oFigure_RequireDelete;

                // At this point new figures also get new x and y author labels
                // In case there is already a datapoint at the position, nothing happens
                TextBox oNewXAxisFocusTextBox = TryCreateXAxisAuthorLabel(oDataPoint);
                TextBox oNewYAxisFocusTextBox = TryCreateYAxisAuthorLabel(oDataPoint);
                // The X-axis label wins as the next focus target. If neither author label is new,
                // m_oNewFocusTextBox keeps its previous value.
                if (oNewXAxisFocusTextBox != null)
                {
                    m_oNewFocusTextBox = oNewXAxisFocusTextBox;
                }
                else if (oNewYAxisFocusTextBox != null)
                {
                    m_oNewFocusTextBox = oNewYAxisFocusTextBox;
                }
            }

            return oFigure;
        }

        /// <summary>
        /// Makes sure every data point in every row has its X and Y author labels. Points that
        /// already have a label are passed through the existing-label path of the creators.
        /// </summary>
        private void TryCreateAuthorLabels()
        {
            foreach (DiagramDataRow oDataRow in TransferDiagram.DataRows)
            {
                foreach (DiagramDataPoint oDataPoint in oDataRow.DataPoints)
                {
                    TryCreateXAxisAuthorLabel(oDataPoint);
                    TryCreateYAxisAuthorLabel(oDataPoint);
                }
            }
        }

        /// <summary>
        /// X-only variant of TryCreateAuthorLabels, for use when only the X labeling changed.
        /// </summary>
        private void TryCreateXAxisAuthorLabels()
        {
            foreach (DiagramDataRow oDataRow in TransferDiagram.DataRows)
            {
                foreach (DiagramDataPoint oDataPoint in oDataRow.DataPoints)
                {
                    TryCreateXAxisAuthorLabel(oDataPoint);
                }
            }
        }

        /// <summary>
        /// Y-only variant of TryCreateAuthorLabels, for use when only the Y labeling changed.
        /// </summary>
        private void TryCreateYAxisAuthorLabels()
        {
            foreach (DiagramDataRow oDataRow in TransferDiagram.DataRows)
            {
                foreach (DiagramDataPoint oDataPoint in oDataRow.DataPoints)
                {
                    TryCreateYAxisAuthorLabel(oDataPoint);
                }
            }
        }

        /// <summary>
        /// Returns the Y author label for the point's Y value, creating it if none exists. It
        /// returns null when continuous Y labeling is on or Y labels are hidden. Points with the
        /// same Y share one label.
        /// </summary>
        private TextBox TryCreateYAxisAuthorLabel(DiagramDataPoint oDataPoint)
        {
            // At this point new figures also get new x and y author labels
            if (!TransferDiagram.ContinuousLabelingY && TransferDiagram.DataPointYLabelsVisible)
            {
                TextBoxDelayedTextChanged oLabel;
                //m_oYAxisAuthorAxisLabel is a SortedList<int, TextBoxDelayedTextChanged>
                if (!m_oYAxisAuthorAxisLabel.TryGetValue(oDataPoint.Y, out oLabel))
                {
                    // No label found hence create one and add the data
                    oLabel = this.CreateYAxisAuthorLabel(oDataPoint);
                    // Keying by Y stops a second label from being made for another point at the
                    // same height.
                    m_oYAxisAuthorAxisLabel.Add(oDataPoint.Y, oLabel);
                    RecalculateYAxisAuthorLabel(oDataPoint.Y, oLabel);
                }
                else
                {
                    // label found
                    // Check whether the author already typed for currently checked/created
                    // datapoint, otherwise it would write the "same" image twice
                    AddDataPointYTextToTextBox(oLabel, oDataPoint);
                    ApplyTextForAllTextBoxDataPointsY(oLabel);
                }
                // Runs in both branches, so an existing label is also repositioned after its text
                // is updated.
                RecalculateYAxisAuthorLabel(oDataPoint.Y, oLabel);    // assure repositioning of the label
                return oLabel;
            }

            return null;
        }
        #endregion
        #endregion
    }
}
