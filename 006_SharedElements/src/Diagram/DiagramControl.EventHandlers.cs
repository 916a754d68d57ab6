/*
 * Handles the events of the diagram control: mouse input on the m_oDiagram canvas, property
 * changes of TransferDiagram, the axis label and step-size text boxes, the toolbar toggle buttons,
 * and teardown. Dragging a figure takes three steps in order: FigureMovingStarts stores the figure
 * in m_oMovingDiagramFigure, PreviewMouseMove writes the cursor's logical position into its data
 * point, and OnFigureMovingEnds runs on mouse up or leave. Panning shares m_ptLastMousePosition
 * and m_bMouseActionCanceled between MouseLeftButtonDown, MouseMove, MouseLeftButtonUp and
 * MouseLeave, and shifts TransferDiagram.Origin. Author axis labels are kept in sorted lists keyed
 * by integer logical coordinate, so a dragged point moves its label to a new key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using TransferFormat.ContentType;
using System.Windows.Markup;
using Talsara.Controls;

namespace SharedElements.Diagram
{
    /// <summary>
    /// Interaction logic for DiagramControl.xaml
    /// </summary>
    public partial class DiagramControl
    {
        #region initialization

        /// <summary>
        /// Detaches the Y step-size box's three event handlers, then clears its data bindings and
        /// its text format binding. Dispose calls it after taking the box off the canvas. The null
        /// check lets it run when the box was never created or has already been released.
        /// </summary>
        private void RemoveYAxisStepSizeBindings()
        {
            if(m_oYAxisStepSize != null) 
            {
                m_oYAxisStepSize.TextChanged -= m_oYAxisStepSize_TextChanged;
                m_oYAxisStepSize.SizeChanged -= m_oYAxisStepSize_SizeChanged;
                m_oYAxisStepSize.DelayedTextChanged -= m_oYAxisStepSize_DelayedTextChanged;
                BindingOperations.ClearAllBindings(m_oYAxisStepSize);
                ClearTextFormatBinding(m_oYAxisStepSize);
            }
        }
        
        /// <summary>
        /// X-axis counterpart of RemoveYAxisStepSizeBindings, with the same steps in the same
        /// order.
        /// </summary>
        private void RemoveXAxisStepSizeBindings()
        {
            if(m_oXAxisStepSize != null) 
            {
                m_oXAxisStepSize.TextChanged -= m_oXAxisStepSize_TextChanged;
                m_oXAxisStepSize.SizeChanged -= m_oXAxisStepSize_SizeChanged;
                m_oXAxisStepSize.DelayedTextChanged -= m_oXAxisStepSize_DelayedTextChanged;
                BindingOperations.ClearAllBindings(m_oXAxisStepSize);
                ClearTextFormatBinding(m_oXAxisStepSize);
            }
        }

        /// <summary>
        /// Gives one shared TabIndex to every TextBoxBase that is a direct child of m_oDiagram;
        /// children of any other type are skipped by the as-cast. Only the value 1 also moves
        /// keyboard focus to the Y axis label, so SetTabIndex(1) both orders the boxes and focuses
        /// that label, while SetTabIndex(2) only sets the index.
        /// </summary>
        public void SetTabIndex(int iTabIndex)
        {
            TextBoxBase oTextBox;

            foreach(UIElement oUIElement in m_oDiagram.Children) 
            {
                oTextBox = oUIElement as TextBoxBase;
                if(oTextBox != null) 
                {
                    oTextBox.TabIndex = iTabIndex;
                }
            }
            if(iTabIndex == 1) 
            {
                Keyboard.Focus(m_oYAxisLabel);
            }
        }

        #endregion

        #region XAxisAuthorLabel Events

        private void XAxisAuthorLabel_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// The data point that a label belongs to is carried in the sender's Tag. The general
        /// user-changed event is raised first and the X data point event second, with that point.
        /// </summary>
        private void XAxisAuthorLabel_DelayedTextChanged(object sender, RoutedEventArgs e)
        {
            RaiseUserChangedTextEvent();
            RaiseTextChangedXAxisDataPointEvent((sender as TextBox).Tag as DiagramDataPoint);
        }

        private void XAxisAuthorLabel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Reverse lookup by value in m_oXAxisAuthorAxisLabel. A result of -1 means the box is
            // no longer registered under any key, for example after a drag moved it away, and then
            // nothing is repositioned. Otherwise Keys[iIndex] is the logical X coordinate that the
            // label is placed against.
            int iIndex = m_oXAxisAuthorAxisLabel.IndexOfValue(sender as TextBoxDelayedTextChanged);
            if (iIndex != -1)
            {
                RecalculateXAxisAuthorLabel(m_oXAxisAuthorAxisLabel.Keys[iIndex], sender as TextBoxDelayedTextChanged);
            }
        }

        #endregion

        #region YAxisAuthorLabel Events

        private void YAxisAuthorLabel_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Same order as the X-axis handler: the general event first, then the Y data point event
        /// with the point taken from the sender's Tag.
        /// </summary>
        private void YAxisAuthorLabel_DelayedTextChanged(object sender, RoutedEventArgs e)
        {
            RaiseUserChangedTextEvent();
            RaiseTextChangedYAxisDataPointEvent((sender as TextBox).Tag as DiagramDataPoint);
        }

        private void YAxisAuthorLabel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same reverse lookup as for the X axis. The key found is the logical Y coordinate,
            // and -1 skips the repositioning.
            int iIndex = m_oYAxisAuthorAxisLabel.IndexOfValue(sender as TextBoxDelayedTextChanged);
            if (iIndex != -1)
            {
                RecalculateYAxisAuthorLabel(m_oYAxisAuthorAxisLabel.Keys[iIndex], (sender as TextBoxDelayedTextChanged));
            }
        }
        #endregion

        #region Track Control
        private void Shape_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The figure is handed to DeleteDiagramFigure before the selection is cleared, so the
        /// selection field never keeps a figure that has been deleted.
        /// </summary>
        private void oFigure_RequireDelete(object sender, RoutedEventArgs e)
        {
            DeleteDiagramFigure(sender as DiagramFigureBase);
            m_oSelectedDiagramFigure = null;
        }

        /// <summary>
        /// Keeps one selection at a time: the figure selected before is told it is no longer
        /// selected, and then the sender becomes the selected figure.
        /// </summary>
        private void oFigure_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (m_oSelectedDiagramFigure != null)
            {
                m_oSelectedDiagramFigure.IsSelected = false;
            }

            m_oSelectedDiagramFigure = sender as DiagramFigureBase;
        }

        /// <summary>
        /// The flag is reset so that the first mouse move of this drag raises
        /// DataPointMovingStarts, and the moves after it do not.
        /// </summary>
        private void oFigure_FigureMovingStarts(object sender, RoutedEventArgs e)
        {
            m_oMovingDiagramFigure = sender as DiagramFigureBase;
            m_bIsFigureMoveEventRaised = false;
        }

        private void oFigure_FigureMovingEnds(object sender, RoutedEventArgs e)
        {
            OnFigureMovingEnds();
        }

       
        #endregion
        
        #region Mouse and Keyboard Events
        /// <summary>
        /// As a Preview (tunnelling) event this runs on the canvas before its child elements see
        /// the move. It does work only while a figure drag is active, meaning between
        /// FigureMovingStarts and OnFigureMovingEnds.
        /// </summary>
        private void m_oDiagram_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (m_oMovingDiagramFigure != null)
            {
                DiagramDataPoint oDataPoint = m_oMovingDiagramFigure.DataPoint;
                if (!m_bIsFigureMoveEventRaised)
                {
                    RaiseDataPointMovingStartsEvent(oDataPoint);
                    m_bIsFigureMoveEventRaised = true;
                }

                System.Windows.Point ptPosition = e.GetPosition(this.m_oDiagram);
                // The cursor position is flipped vertically and then converted to logical
                // coordinates relative to the current Origin.
                System.Windows.Point ptLogicalPosition = ConvertPhysicalToLogical(InvertYPosition(ptPosition), TransferDiagram.Origin);
                
                int iOldX = oDataPoint.X;
                int iOldY = oDataPoint.Y;

                // The cast truncates toward zero. A logical 3.7 becomes 3 and -0.5 becomes 0, so
                // small moves inside one unit leave X and Y unchanged, and the label work below is
                // skipped.
                oDataPoint.X = (int)ptLogicalPosition.X;
                oDataPoint.Y = (int)ptLogicalPosition.Y;

                RefreshLinesInLineDiagramm();

                // With author labeling, each X value has its own label box keyed by that value.
                // This branch runs only when the integer X really changed, and moves the point's
                // label from the old key to the new one.
                if (TransferDiagram.ContinuousLabelingX == false)
                {
                    if (iOldX != oDataPoint.X)
                    {
                        TextBoxDelayedTextChanged oOldTextBoxDelayedTextChanged;
                        // The returned flag decides whether the entry under the old key survives.
                        // The out parameter holds the box that was linked to the old position.
                        bool bOldXExist = GetXAxisAuthorLabel(iOldX, oDataPoint, out oOldTextBoxDelayedTextChanged);

                        // Nothing is rekeyed when the old X had no entry in the list.
                        int iIndex = m_oXAxisAuthorAxisLabel.IndexOfKey(iOldX);

                        if (iIndex != -1)
                        {
                            if (bOldXExist == false)
                            {
                                m_oXAxisAuthorAxisLabel.RemoveAt(iIndex);
                            }

                            // If the new X already has a box, the old box is taken off the canvas
                            // and its handlers and bindings are removed, so only one box remains
                            // for that key. The point's text then goes into the box that is
                            // already there. Otherwise the old box is registered under the new
                            // key. The ContainsKey check keeps the sorted list's Add from meeting
                            // a duplicate key.
                            if (m_oXAxisAuthorAxisLabel.ContainsKey(oDataPoint.X))
                            {
                                if (oOldTextBoxDelayedTextChanged != null)
                                {
                                    m_oDiagram.Children.Remove(oOldTextBoxDelayedTextChanged);
                                    oOldTextBoxDelayedTextChanged.SizeChanged -= XAxisAuthorLabel_SizeChanged;
                                    oOldTextBoxDelayedTextChanged.TextChanged -= XAxisAuthorLabel_TextChanged;
                                    oOldTextBoxDelayedTextChanged.DelayedTextChanged -= XAxisAuthorLabel_DelayedTextChanged;
                                    BindingOperations.ClearAllBindings(oOldTextBoxDelayedTextChanged);
                                }

                                AddDataPointXTextToTextBox(m_oXAxisAuthorAxisLabel[oDataPoint.X], oDataPoint);
                            }
                            else
                            {
                                m_oXAxisAuthorAxisLabel.Add(oDataPoint.X, oOldTextBoxDelayedTextChanged);
                            }

                            RecalculateXAxisAuthorLabel(oDataPoint);
                        }
                    }
                }

                // Y-axis counterpart of the block above: the label moves from the old integer Y
                // key to the new one, with the same rules for duplicates.
                if (TransferDiagram.ContinuousLabelingY == false)
                {
                    if (iOldY != oDataPoint.Y)
                    {
                        TextBoxDelayedTextChanged oOldTextBoxDelayedTextChanged;

                        bool bOldYExist = GetYAxisAuthorLabel(iOldY, oDataPoint, out oOldTextBoxDelayedTextChanged);


                        int iIndex = m_oYAxisAuthorAxisLabel.IndexOfKey(iOldY);

                        if (iIndex != -1)
                        {
                            if (bOldYExist == false)
                            {
                                m_oYAxisAuthorAxisLabel.RemoveAt(iIndex);
                            }

                            if (m_oYAxisAuthorAxisLabel.ContainsKey(oDataPoint.Y))
                            {
                                if (oOldTextBoxDelayedTextChanged != null)
                                {
                                    m_oDiagram.Children.Remove(oOldTextBoxDelayedTextChanged);
                                    oOldTextBoxDelayedTextChanged.SizeChanged -= YAxisAuthorLabel_SizeChanged;
                                    oOldTextBoxDelayedTextChanged.TextChanged -= YAxisAuthorLabel_TextChanged;
                                    oOldTextBoxDelayedTextChanged.DelayedTextChanged -= YAxisAuthorLabel_DelayedTextChanged;
                                    BindingOperations.ClearAllBindings(oOldTextBoxDelayedTextChanged);
                                }

                                AddDataPointYTextToTextBox(m_oYAxisAuthorAxisLabel[oDataPoint.Y], oDataPoint);
                            }
                            else
                            {
                                m_oYAxisAuthorAxisLabel.Add(oDataPoint.Y, oOldTextBoxDelayedTextChanged);
                            }

                            RecalculateYAxisAuthorLabel(oDataPoint);
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Triggerd afer the label were fully loaded.
        /// </summary>
        private void m_oAxisLabel_Loaded(object sender, RoutedEventArgs e)
        {
            // The axis labels are created and measured only once they are loaded, when their sizes
            // are available for placement.
            CreateAndCalcAxisLabel();
        }

        /// <summary>
        /// Triggert of the tranfer diagramm has changed
        /// </summary>
        private void TransferDiagram_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Origin changes on every pan step. The grid, both sets of author labels, the line
            // segments and the visibility of the points are all recomputed against the new origin.
            if (e.PropertyName.Equals("Origin"))
            {
                CalculateGrid();
                RecalculateXAxisAuthorLabels();
                RecalculateYAxisAuthorLabels();
                RefreshLinesInLineDiagramm();
                CheckDiagramPointsVisibility();
            }
            else if (e.PropertyName.Equals("MarkerStepSizeX"))
            {
                // The markers and continuous labels are taken off the canvas and out of their
                // dictionaries before CalculateGrid runs, so the grid rebuilds them at the new
                // spacing and no old elements remain.
                foreach (Line oLine in m_oXAxisMarker.Values)
                {
                    if (oLine != null)
                    {
                        m_oDiagram.Children.Remove(oLine);
                        BindingOperations.ClearAllBindings(oLine);
                    }
                }

                m_oXAxisMarker.Clear();

                foreach (TextBlock oTextBlock in m_oXAxisContinuousAxisLabel.Values)
                {
                    if (oTextBlock != null) 
                    {
                        m_oDiagram.Children.Remove(oTextBlock);
                        BindingOperations.ClearAllBindings(oTextBlock);
                    }
                }

                m_oXAxisContinuousAxisLabel.Clear();
                
                CalculateGrid();
                RecalculateDataPointsPositions();
                CheckDiagramPointsVisibility();
            }
            else if (e.PropertyName.Equals("MarkerStepSizeY"))
            {

                // Same teardown as for MarkerStepSizeX, for the Y axis markers and the Y
                // continuous labels, before the grid is rebuilt.
                foreach (Line oLine in m_oYAxisMarker.Values)
                {
                    if (oLine != null) 
                    {                        
                        m_oDiagram.Children.Remove(oLine);
                        BindingOperations.ClearAllBindings(oLine);
                    }
                }

                m_oYAxisMarker.Clear();

                foreach (TextBlock oTextBlock in m_oYAxisContinuousAxisLabel.Values)
                {
                    if (oTextBlock != null)
                    {
                        m_oDiagram.Children.Remove(oTextBlock);
                        BindingOperations.ClearAllBindings(oTextBlock);
                    }
                }

                m_oYAxisContinuousAxisLabel.Clear();
                
                CalculateGrid();
                RecalculateDataPointsPositions();
                CheckDiagramPointsVisibility();
            }
            else if (e.PropertyName.Equals("StudentLabelingMarkerX") || e.PropertyName.Equals("ContinuousStepSizeX"))
            {
                // Only the X continuous labels are rebuilt; the markers are kept. The override
                // check and the point positions follow, because the label layout changed.
                CreateXAxisContinuousLabeling();
                CheckXAxisLabelOverride();
                RecalculateDataPointsPositions();
                CheckDiagramPointsVisibility();
            }
            else if (e.PropertyName.Equals("StudentLabelingMarkerY") || e.PropertyName.Equals("ContinuousStepSizeY"))
            {
                CreateYAxisContinuousLabeling();
                CheckYAxisLabelOverride();
                RecalculateDataPointsPositions();
                CheckDiagramPointsVisibility();
            }
            else if (e.PropertyName.Equals("ContinuousLabelingX"))
            {
                // Ignored while m_bIsAxisSwapping is set. Otherwise the grid is recalculated
                // first, and then author labels are created when continuous labeling turns off, or
                // cleared when it turns on.
                if (m_bIsAxisSwapping == false)
                {
                    CalculateGrid();
                    if (TransferDiagram.ContinuousLabelingX == false)
                    {
                        TryCreateXAxisAuthorLabels();
                    }
                    else
                    {
                        ClearXAxisAuthorLabels();
                    }
                }
            } 
            else if (e.PropertyName.Equals("ContinuousLabelingY")) 
            {
                // Y counterpart: ignored during an axis swap, otherwise it switches between author
                // labels and continuous labels.
                if (m_bIsAxisSwapping == false)
                {
                    CalculateGrid();
                    if (TransferDiagram.ContinuousLabelingY == false)
                    {
                        TryCreateYAxisAuthorLabels();
                    }
                    else
                    {
                        ClearYAxisAuthorLabels();
                    }
                }
            }

        }

        private void m_oDiagram_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stores the starting point for the pan deltas in MouseMove. Clearing the cancel flag
            // marks a new gesture, so MouseLeftButtonUp or MouseLeave can end it once.
            m_ptLastMousePosition = e.GetPosition(this.m_oDiagram);
            m_bMouseActionCanceled = false;

            if (this.SelectedTool == DiagramTool.Move)
            {
                DeselectCurrentDiagramPoint();
                RaiseGridMovingStartedEvent();
            }
            // create new DiagramPoint if cursor is in tool 'new' mode 
            else if (this.SelectedTool == DiagramTool.New)
            {
                System.Windows.Point ptPosition = e.GetPosition(this.m_oDiagram);
                // The new point is placed at the clicked spot, converted from canvas pixels to
                // logical coordinates the same way a drag is.
                CreateNewDataPoint(ConvertPhysicalToLogical(InvertYPosition(ptPosition), TransferDiagram.Origin));
            }
        }

        private void m_oDiagram_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Any figure drag ends on release whatever tool is selected. Grid-moving-ended is
            // raised only if the gesture was not already closed by MouseLeave, and setting the
            // flag stops a second raise.
            OnFigureMovingEnds();

            if (m_bMouseActionCanceled == false)
            {
                if (this.SelectedTool == DiagramTool.Move)
                {
                    RaiseGridMovingEndedEvent();
                }

                m_bMouseActionCanceled = true;
            }

            // set focus to new textbox, after mouseleftbuttonup 
            //So the new textbox has the focus and not the textbox, where the mouse has clicked.
            if (m_oNewFocusTextBox != null)
            {
                m_oNewFocusTextBox.Focus();
                m_oNewFocusTextBox = null;
                // Marking the event handled stops it from routing further once the focus has been
                // moved.
                e.Handled = true;
            }
        }

        private void m_oDiagram_MouseMove(object sender, MouseEventArgs e)
        {
            // Pans only while the Move tool is selected, the left button is down, and the gesture
            // has not been ended by button up or leave.
            if ((m_bMouseActionCanceled == false) && (this.SelectedTool == DiagramTool.Move) && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                Point ptActualMousePosition = e.GetPosition(this.m_oDiagram);
                double dDiffX = ptActualMousePosition.X - m_ptLastMousePosition.X;
                // Screen Y grows downward, so the Y delta is taken the other way round. A move
                // from (100,50) to (110,40) gives dDiffX = 10 and dDiffY = 10, and Origin moves by
                // (+10,+10).
                double dDiffY = m_ptLastMousePosition.Y - ptActualMousePosition.Y;
                // The last position is updated on every move, so each step applies only the
                // distance since the previous event.
                m_ptLastMousePosition = ptActualMousePosition;
                // A new Point is assigned instead of changing the current one. When
                // TransferDiagram reports the Origin change, the Origin branch of
                // TransferDiagram_PropertyChanged redraws the diagram.
                TransferDiagram.Origin = new Point(TransferDiagram.Origin.X + dDiffX, TransferDiagram.Origin.Y + dDiffY);
            }
        }

        private void m_oDiagram_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void m_oDiagram_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the canvas drops any focus still waiting for mouse up.
            m_oNewFocusTextBox = null;

            if (m_bMouseActionCanceled == false)
            {
                // A pan is reported as ended only if the button is still held, which means the
                // drag left the canvas mid-gesture. The flag then stops MouseLeftButtonUp from
                // reporting it again.
                if ((this.SelectedTool == DiagramTool.Move) && Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    RaiseGridMovingEndedEvent();
                }

                m_bMouseActionCanceled = true;
            }
            // Ends any figure drag, so PreviewMouseMove stops moving the point once the cursor is
            // outside.
            OnFigureMovingEnds();
        }
 
         #endregion

        #region Controll Events
        /// <summary>
        /// If the size of the user control changes calculate new the position and the flow of the diagramm points.
        /// </summary>
        private void userControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes can arrive before TransferDiagram is assigned, and CalculateGrid is
            // skipped until it is.
            if (TransferDiagram != null)
            {
                CalculateGrid();
            }
        }

        #region Tool selection
        /// <summary>
        /// Every tool button's Checked handler passes the button itself to HandleToolButtonChecked;
        /// the Unchecked handlers call HandleToolButtonUnchecked without arguments.
        /// </summary>
        private void m_buCursor_Checked(object sender, RoutedEventArgs e)
        {
            HandleToolButtonChecked(sender as ToggleButton);
        }

        private void m_buCursor_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleToolButtonUnchecked();
        }

        private void m_buMove_Checked(object sender, RoutedEventArgs e)
        {
            HandleToolButtonChecked(sender as ToggleButton);
        }

        private void m_buMove_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleToolButtonUnchecked();
        }

        private void m_buNew_Checked(object sender, RoutedEventArgs e)
        {
            HandleToolButtonChecked(sender as ToggleButton);
        }

        private void m_buNew_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleToolButtonUnchecked();
        }

        #endregion

        #region Diagram Mode Selection
        /// <summary>
        /// The mode buttons follow the same pattern as the tool buttons: Checked passes the sender,
        /// and Unchecked takes no arguments.
        /// </summary>
        private void m_buPoint_Checked(object sender, RoutedEventArgs e)
        {
            HandleDiagramModeButtonChecked(sender as ToggleButton);

        }

        private void m_buPoint_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleDiagramModeButtonUnchecked();
        }

        private void m_buLine_Checked(object sender, RoutedEventArgs e)
        {
            HandleDiagramModeButtonChecked(sender as ToggleButton);

        }

        private void m_buLine_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleDiagramModeButtonUnchecked();
        }

        private void m_buVerticalBar_Checked(object sender, RoutedEventArgs e)
        {
            HandleDiagramModeButtonChecked(sender as ToggleButton);
        }

        private void m_buVerticalBar_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleDiagramModeButtonUnchecked();
        }

        private void m_buHorizontalBar_Checked(object sender, RoutedEventArgs e)
        {
            HandleDiagramModeButtonChecked(sender as ToggleButton);
        }

        private void m_buHorizontalBar_Unchecked(object sender, RoutedEventArgs e)
        {
            HandleDiagramModeButtonUnchecked();
        }

        #endregion

        #region Diagram Lock
        private void m_buLock_Click(object sender, RoutedEventArgs e)
        {
            // Only Click raises the lock event. Checked and Unchecked only change the icon, so a
            // state set from code updates the image without raising the event.
            RaiseLockStateChangedEvent();
        }

        private void m_buLock_Checked(object sender, RoutedEventArgs e)
        {
            // The icon is loaded as a pack URI from the SharedElements assembly's resources,
            // through a new ImageSourceConverter on each toggle.
            Uri oUri = new Uri("pack://application:,,,/SharedElements;component/res/images/lock_16.png");
            ImageSource oImageSource = new ImageSourceConverter().ConvertFrom(oUri)as ImageSource;
            m_buLock.Image = oImageSource;
        }

        private void m_buLock_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unlocked icon, loaded the same way as the locked one.
            Uri oUri = new Uri("pack://application:,,,/SharedElements;component/res/images/unlock_16.png");
            ImageSource oImageSource = new ImageSourceConverter().ConvertFrom(oUri) as ImageSource;
            m_buLock.Image = oImageSource;
        }
        #endregion

        #region StepSize Events

        private void m_oXAxisStepSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A text change and a size change both rebuild the automatic labels, move the
            // step-size box, and check for overlaps, in that order.
            this.CreateAndPositionAutoLabelsXAxis();
            this.RecalculateXAxisStepSizePosition();
            CheckXAxisLabelOverride();
        }

        private void m_oYAxisStepSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.CreateAndPositionAutoLabelsYAxis();
            this.RecalculateYAxisStepSizePosition();
            CheckYAxisLabelOverride();
        }

        private void m_oXAxisStepSize_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The size is known only after layout, so resizing repeats the TextChanged steps to
            // keep the box placed correctly.
            this.CreateAndPositionAutoLabelsXAxis();
            this.RecalculateXAxisStepSizePosition();
            CheckXAxisLabelOverride();
        }

        private void m_oYAxisStepSize_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.CreateAndPositionAutoLabelsYAxis();
            this.RecalculateYAxisStepSizePosition();
            CheckYAxisLabelOverride();
        }

        private void m_oXAxisStepSize_DelayedTextChanged(object sender, RoutedEventArgs e)
        {
            // Outside listeners are notified only on the delayed event, while the layout above
            // reacts at once to each change.
            this.RaiseUserChangedTextEvent();
            this.RaiseTextChangedXAxisStepSizeEvent();
        }

        private void m_oYAxisStepSize_DelayedTextChanged(object sender, RoutedEventArgs e)
        {
            this.RaiseUserChangedTextEvent();
            this.RaiseTextChangedYAxisStepSizeEvent();
        }

        #endregion

        #region AxisLabel Events

        private void m_oYAxisLabel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The Y axis label is repositioned whenever its size changes, and then the override
            // check runs again.
            this.RecalculateYAxisLabelPosition();
            CheckYAxisLabelOverride();
        }

        private void m_oYAxisLabel_DelayedTextChanged(object sender, RoutedEventArgs e)
        {
            // Notification runs only on the delayed text event, as for the step-size boxes.
            this.RaiseUserChangedTextEvent();
            this.RaiseTextChangedYAxisLabelEvent();
        }

        private void m_oXAxisLabel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.RecalculateXAxisLabelPosition();
            CheckXAxisLabelOverride();
        }

        private void m_oXAxisLabel_DelayedTextChanged(object sender, RoutedEventArgs e)
        {
            this.RaiseUserChangedTextEvent();
            this.RaiseTextChangedXAxisLabelEvent();
        }
    #endregion

        #endregion

        #region Clean Up
        public void Dispose()
        {
            // Runs the managed cleanup and then suppresses finalization, following the standard
            // dispose pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dropping the pending focus target stops a later mouse up from focusing a box
                // that is being torn down.
                m_oNewFocusTextBox = null;

                ClearDataPointFigures();


                ClearXAxisAuthorLabels();
                ClearYAxisAuthorLabels();


                // For the raster lines, continuous labels and markers, only the bindings are
                // cleared here and the elements are not removed from the canvas. Each collection
                // is then cleared and set to null, so a second Dispose skips it through its null
                // check.
                if (m_oVerticalRasterLines != null)
                {
                    foreach (Line oLine in m_oVerticalRasterLines.Values)
                    {
                        if (oLine != null)
                        {
                            BindingOperations.ClearAllBindings(oLine);
                        }
                    }
                    m_oVerticalRasterLines.Clear(); m_oVerticalRasterLines = null;
                }

                if (m_oHorizontalRasterLines != null)
                {
                    foreach (Line oLine in m_oHorizontalRasterLines.Values)
                    {
                        if (oLine != null)
                        {
                            BindingOperations.ClearAllBindings(oLine);
                        }
                    }
                    m_oHorizontalRasterLines.Clear(); m_oHorizontalRasterLines = null;
                }


                if (m_oXAxisContinuousAxisLabel != null)
                {
                    foreach (TextBlock oTextBlock in m_oXAxisContinuousAxisLabel.Values)
                    {
                        if (oTextBlock != null)
                        {
                            BindingOperations.ClearAllBindings(oTextBlock);
                        }
                    }
                    m_oXAxisContinuousAxisLabel.Clear(); m_oXAxisContinuousAxisLabel = null;
                }


                if (m_oYAxisContinuousAxisLabel != null)
                {
                    foreach (TextBlock oTextBlock in m_oYAxisContinuousAxisLabel.Values)
                    {
                        if (oTextBlock != null)
                        {
                            BindingOperations.ClearAllBindings(oTextBlock);
                        }
                    }
                    m_oYAxisContinuousAxisLabel.Clear(); m_oYAxisContinuousAxisLabel = null;
                }

                if (m_oXAxisMarker != null)
                {
                    foreach (Line oLine in m_oXAxisMarker.Values)
                    {
                        if (oLine != null)
                        {
                            BindingOperations.ClearAllBindings(oLine);
                        }
                    }
                    m_oXAxisMarker.Clear(); m_oXAxisMarker = null;
                }

                if (m_oYAxisMarker != null)
                {
                    foreach (Line oLine in m_oYAxisMarker.Values)
                    {
                        if (oLine != null)
                        {
                            BindingOperations.ClearAllBindings(oLine);
                        }
                    }
                    m_oYAxisMarker.Clear(); m_oYAxisMarker = null;
                }
                    
                if (m_oArrowXAxis != null)
                {
                    BindingOperations.ClearAllBindings(m_oArrowXAxis);
                    m_oArrowXAxis = null;
                }

                if (m_oArrowYAxis != null)
                {
                    BindingOperations.ClearAllBindings(m_oArrowYAxis);
                    m_oArrowYAxis = null;
                }

                // Unsubscribing stops later TransferDiagram changes from reaching a control that
                // has been disposed.
                if (TransferDiagram != null)
                {
                    TransferDiagram.PropertyChanged -= TransferDiagram_PropertyChanged;
                }

                // Each axis text box is taken off the canvas first, then its bindings and handlers
                // are removed, and then the field is set to null. Because of the null field, a
                // later call skips it.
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

                if (m_oXAxisStepSize != null)
                {
                    m_oDiagram.Children.Remove(m_oXAxisStepSize);
                    RemoveXAxisStepSizeBindings();
                    m_oXAxisStepSize = null;
                }
                
                if (m_oYAxisStepSize != null)
                {
                    m_oDiagram.Children.Remove(m_oYAxisStepSize);
                    RemoveYAxisStepSizeBindings();
                    m_oYAxisStepSize = null;
                }
    }
        }

        #endregion
    }
}
