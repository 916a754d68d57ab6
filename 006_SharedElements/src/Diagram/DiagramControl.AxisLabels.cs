/*
 * Builds and lays out the diagram's axis text on the canvas m_oDiagram: an editable title for each
 * axis, an optional step-size box, read-only value labels at the X markers, and author labels
 * placed at raster lines. CreateAndCalcAxisLabel is the entry point; it creates each title once,
 * places both titles again on every call, then builds or removes the continuous labelling for each
 * axis. Every position is taken from the raster lines and markers keyed 0, which the code treats
 * as the origin. Sizes come from CalculateSize, which falls back to measuring the text when no
 * layout pass has run yet. Title and step-size text is bound to TransferDiagram, so edits go
 * straight into the diagram model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using SharedElements.Converter;
using TransferFormat.ContentType;
using SharedElements.Diagram;
using SharedElements.Tools;
using Talsara.Controls;
using SharedElements.ValidationRules;

namespace SharedElements.Diagram
{
  /// <summary>
  /// Interaction logic for DiagramControl.xaml
  /// </summary>
  public partial class DiagramControl : UserControl
  {
    #region axis label

    /// <summary>
    /// Creates or recalculates the diagram's axis labels.
    /// </summary>
    private void CreateAndCalcAxisLabel()
    {
      #region create label x
      // The title is created only once, so later calls only move it. The bindings set up below
      // live as long as the control.
      if (m_oXAxisLabel == null)
      {
        m_oXAxisLabel = new TextBoxDelayedTextChanged();
        m_oXAxisLabel.ContextMenu = null;
        m_oXAxisLabel.Style = FindResource("AxisLabelTextBoxStyle") as Style;

        // This is a TwoWay binding with a PropertyChanged trigger, so every keystroke writes
        // XAxisLabel back to TransferDiagram, not just loss of focus.
        Binding bnd = new Binding("XAxisLabel");
        bnd.Source = TransferDiagram;
        bnd.Mode = BindingMode.TwoWay;
        bnd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        m_oXAxisLabel.SetBinding(TextBox.TextProperty, bnd);

        m_oXAxisLabel.MinWidth = GRIDSIZE;

        BindTextFormat(m_oXAxisLabel);

        // Height follows the diagram's TextSize through a converter with parameter 0.6, so the box
        // changes size when the text size changes.
        bnd = new Binding("TextSize");
        bnd.Source = TransferDiagram;
        bnd.Mode = BindingMode.OneWay;
        bnd.Converter = new DoubleValueDivideConverter();
        bnd.ConverterParameter = 0.6;
        m_oXAxisLabel.SetBinding(FrameworkElement.HeightProperty, bnd);

        m_oXAxisLabel.TextAlignment = TextAlignment.Right;
        m_oXAxisLabel.TextWrapping = TextWrapping.NoWrap;
        m_oXAxisLabel.MaxLines = 1;

        // sync textbox read only with teacher labeling on/off
        Binding labelBind = new Binding("IsEditable");
        labelBind.Source = TransferDiagram;
        labelBind.Mode = BindingMode.OneWay;

        // sync textbox read only with diagram label authoring property
        Binding constraintBind = new Binding("StudentLabelingX");
        constraintBind.Source = TransferDiagram;
        constraintBind.Mode = BindingMode.OneWay;
        
        // IsReadOnly depends on two properties, IsEditable and StudentLabelingX, combined by the
        // BooleanANDRelation converter with parameter true. It updates whenever either one
        // changes.
        MultiBinding mb = new MultiBinding();
        mb.Bindings.Add(labelBind);
        mb.Bindings.Add(constraintBind);
        mb.Converter = new BooleanANDRelation();
        mb.ConverterParameter = true;
        mb.Mode = BindingMode.OneWay;

        m_oXAxisLabel.SetBinding(TextBoxBase.IsReadOnlyProperty, mb);        

        // Only the X title listens for SizeChanged and DelayedTextChanged here; unlike the Y
        // title, it does not hook Loaded.
        m_oXAxisLabel.SizeChanged += new SizeChangedEventHandler(m_oXAxisLabel_SizeChanged);
        m_oXAxisLabel.DelayedTextChanged += new RoutedEventHandler(m_oXAxisLabel_DelayedTextChanged);

        // The X title is anchored by its right edge at the canvas's right border.
        // RecalculateXAxisLabelPosition only sets its Bottom, and CheckXAxisLabelOverride depends
        // on this Right value of 0.
        Canvas.SetRight(m_oXAxisLabel, 0);

        m_oDiagram.Children.Add(m_oXAxisLabel);
        // Z index 2 puts the title and step-size boxes below the automatic value labels, which use
        // index 6.
        Canvas.SetZIndex(m_oXAxisLabel, 2);
      }

      // This runs on every call, even if the title already existed, so the title follows the
      // raster after a resize or a rescale.
      RecalculateXAxisLabelPosition();
      #endregion  // ============

      #region create label Y

      // This mirrors the X title, but binds YAxisLabel and StudentLabelingY and anchors the box at
      // the top edge instead of the right.
      if (m_oYAxisLabel == null)
      {
        m_oYAxisLabel = new TextBoxDelayedTextChanged();
        m_oYAxisLabel.ContextMenu = null;
        m_oYAxisLabel.Style = FindResource("AxisLabelTextBoxStyle") as Style;

        Binding bnd = new Binding("YAxisLabel");
        bnd.Source = TransferDiagram;
        bnd.Mode = BindingMode.TwoWay;
        bnd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        m_oYAxisLabel.SetBinding(TextBox.TextProperty, bnd);

        m_oYAxisLabel.MinWidth = GRIDSIZE;

        BindTextFormat(m_oYAxisLabel);

        bnd = new Binding("TextSize");
        bnd.Source = TransferDiagram;
        bnd.Mode = BindingMode.OneWay;
        bnd.Converter = new DoubleValueDivideConverter();
        bnd.ConverterParameter = 0.6;
        m_oYAxisLabel.SetBinding(FrameworkElement.HeightProperty, bnd);

        m_oYAxisLabel.TextAlignment = TextAlignment.Right;
        m_oYAxisLabel.TextWrapping = TextWrapping.NoWrap;
        m_oYAxisLabel.MaxLines = 1;

        // sync textbox read only with teacher labeling on/off
        Binding labelBind = new Binding("IsEditable");
        labelBind.Source = TransferDiagram;
        labelBind.Mode = BindingMode.OneWay;

        // sync textbox read only with diagram label authoring property
        Binding constraintBind = new Binding("StudentLabelingY");
        constraintBind.Source = TransferDiagram;
        constraintBind.Mode = BindingMode.OneWay;

        MultiBinding mb = new MultiBinding();
        mb.Bindings.Add(labelBind);
        mb.Bindings.Add(constraintBind);
        mb.Converter = new BooleanANDRelation();
        mb.ConverterParameter = true;
        mb.Mode = BindingMode.OneWay;

        m_oYAxisLabel.SetBinding(TextBoxBase.IsReadOnlyProperty, mb);

        // The Y title is the only control in this code that hooks Loaded, with a handler named for
        // both axes.
        m_oYAxisLabel.Loaded += new RoutedEventHandler(m_oAxisLabel_Loaded);
        m_oYAxisLabel.SizeChanged += new SizeChangedEventHandler(m_oYAxisLabel_SizeChanged);
        m_oYAxisLabel.DelayedTextChanged += new RoutedEventHandler(m_oYAxisLabel_DelayedTextChanged);

        // Top stays 0 for good; the position code only sets Left. IsYAxisLabelHideYAxisStepSizeBox
        // reads this Top value.
        Canvas.SetTop(m_oYAxisLabel, 0);

        m_oDiagram.Children.Add(m_oYAxisLabel);
        Canvas.SetZIndex(m_oYAxisLabel, 2);
      }

      RecalculateYAxisLabelPosition();
      #endregion  // ============

      #region create/delete axis stepsizes

      // The flag is checked on every call. Turning ContinuousLabelingX off removes the step-size
      // box and all the automatic value labels for that axis.
      if (TransferDiagram.ContinuousLabelingX)
      {
        CreateXAxisContinuousLabeling();
      }
      else
      {
        DeleteXAxisContinuousLabeling();
      }

      if (TransferDiagram.ContinuousLabelingY)
      {
        CreateYAxisContinuousLabeling();
      }
      else
      {
        DeleteYAxisContinuousLabeling();
      }
      #endregion  // =======
    }

    /// <summary>
    /// Removes all the XAxis-StepSize-controls from the diagram.
    /// </summary>
    private void DeleteXAxisContinuousLabeling()
    {
      // The box is taken off the canvas, its bindings are released, and the field is set to null,
      // so a later CreateXAxisContinuousLabeling builds a fresh box.
      if (m_oXAxisStepSize != null)
      {
        m_oDiagram.Children.Remove(m_oXAxisStepSize);
        RemoveXAxisStepSizeBindings();
        m_oXAxisStepSize = null;
      }

      // Each value label has its bindings cleared as well as being removed, so it no longer tracks
      // ContinuousStepSizeX.
      foreach (TextBlock oAxisLabel in m_oXAxisContinuousAxisLabel.Values)
      {
        if (oAxisLabel != null)
        {
          m_oDiagram.Children.Remove(oAxisLabel);
          BindingOperations.ClearAllBindings(oAxisLabel);
        }
      }
      // The dictionary is emptied after the loop, because removing entries while enumerating
      // Values would throw.
      m_oXAxisContinuousAxisLabel.Clear();
    }

    /// <summary>
    /// Removes all the YAxis-StepSize-controls from the diagram.
    /// </summary>
    private void DeleteYAxisContinuousLabeling()
    {
      // This is the Y counterpart of DeleteXAxisContinuousLabeling, working on m_oYAxisStepSize
      // and m_oYAxisContinuousAxisLabel.
      if (m_oYAxisStepSize != null)
      {
        m_oDiagram.Children.Remove(m_oYAxisStepSize);
        RemoveYAxisStepSizeBindings();
        m_oYAxisStepSize = null;
      }

      foreach (TextBlock oAxisLabel in m_oYAxisContinuousAxisLabel.Values)
      {
        if (oAxisLabel != null)
        {
          m_oDiagram.Children.Remove(oAxisLabel);
          BindingOperations.ClearAllBindings(oAxisLabel);
        }
      }
      m_oYAxisContinuousAxisLabel.Clear();
    }

    /// <summary>
    /// Updates the position of the X label.
    /// </summary>
    private void RecalculateXAxisLabelPosition()
    {
      // With no horizontal raster line keyed 0, there is no X axis line to attach to, so the title
      // is collapsed and keeps its old Bottom.
      m_oXAxisLabel.Visibility = m_oHorizontalRasterLines.ContainsKey(0) ? Visibility.Visible : Visibility.Collapsed;

      if (m_oXAxisLabel.Visibility == Visibility.Visible)
      {
        m_oXAxisLabel.Measure(new Size(double.MaxValue, double.MaxValue));

        // Canvas.Bottom grows upward, so subtracting the height plus 6 puts the title's top edge 6
        // px below the axis line. Example: line Bottom 40 and height 18 give a Bottom of 16 and a
        // top edge at 34.
        double bottom = Canvas.GetBottom(m_oHorizontalRasterLines[0]) - CalculateSize(m_oXAxisLabel).Height - 6;

        Canvas.SetBottom(m_oXAxisLabel, bottom);
      }
    }

    /// <summary>
    /// Updates the position of the Y label
    /// </summary>
    private void RecalculateYAxisLabelPosition()
    {
      // The Y title is shown only when a vertical raster line keyed 0 exists.
      m_oYAxisLabel.Visibility = m_oVerticalRasterLines.ContainsKey(0) ? Visibility.Visible : Visibility.Collapsed;

      if (m_oYAxisLabel.Visibility == Visibility.Visible)
      {
        m_oYAxisLabel.Measure(new Size(double.MaxValue, double.MaxValue));

        // The title's right edge ends MARKERSIZE to the left of the Y axis line. Example: line at
        // 50 and title width 30 give Left = 20 − MARKERSIZE.
        Canvas.SetLeft(m_oYAxisLabel, Canvas.GetLeft(m_oVerticalRasterLines[0]) - CalculateSize(m_oYAxisLabel).Width - MARKERSIZE);
      }
    }
    #endregion  // ================= axis label

    #region axis step size

    /// <summary>
    /// Creates and recalculates the xAxis steps.
    /// </summary>
    private void CreateXAxisContinuousLabeling()
    {
      // While m_bIsAxisSwapping is set, nothing is created, removed or moved for the X labelling.
      if (m_bIsAxisSwapping)
      {
        return;
      }

      // The editable step-size box exists only while the diagram is editable and
      // StudentLabelingMarkerX is set. If the box already exists, control goes to the else branch.
      if (m_oXAxisStepSize == null && TransferDiagram.IsEditable && TransferDiagram.StudentLabelingMarkerX)
      {
        m_oXAxisStepSize = new NumericTextBox();
        m_oXAxisStepSize.ContextMenu = null;

        // With MinValue 0.1, the rule blocks values below 0.1, such as 0, from reaching
        // ContinuousStepSizeX through the TwoWay binding.
        StringToDoubleValidationRule rule = new StringToDoubleValidationRule();
        rule.MinValue = 0.1;

        Binding bindingXAxisStepSize = new Binding("ContinuousStepSizeX");
        bindingXAxisStepSize.ValidationRules.Add(rule);

        bindingXAxisStepSize.Source = TransferDiagram;
        bindingXAxisStepSize.Mode = BindingMode.TwoWay;
        bindingXAxisStepSize.Converter = new StringToDoubleConverter();
        bindingXAxisStepSize.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

        m_oXAxisStepSize.SetBinding(TextBox.TextProperty, bindingXAxisStepSize);
        m_oXAxisStepSize.MinWidth = GRIDSIZE;

        BindTextFormat(m_oXAxisStepSize);

        Binding bnd = new Binding("TextSize");
        bnd.Source = TransferDiagram;
        bnd.Mode = BindingMode.OneWay;
        bnd.Converter = new DoubleValueDivideConverter();
        bnd.ConverterParameter = 0.6;
        m_oXAxisStepSize.SetBinding(FrameworkElement.HeightProperty, bnd);

        m_oXAxisStepSize.TextAlignment = TextAlignment.Right;
        m_oXAxisStepSize.TextWrapping = TextWrapping.NoWrap;
        m_oXAxisStepSize.MaxLines = 1;

        m_oXAxisStepSize.TextChanged += new TextChangedEventHandler(m_oXAxisStepSize_TextChanged);
        m_oXAxisStepSize.SizeChanged += new SizeChangedEventHandler(m_oXAxisStepSize_SizeChanged);
        m_oXAxisStepSize.DelayedTextChanged += new RoutedEventHandler(m_oXAxisStepSize_DelayedTextChanged);

        m_oDiagram.Children.Add(m_oXAxisStepSize);
        Canvas.SetZIndex(m_oXAxisStepSize, 2);
      }
      else
      {
        if (m_oXAxisStepSize != null)
        {
          // If either condition has been turned off since the box was created, the box is torn
          // down just as DeleteXAxisContinuousLabeling does it.
          if (!TransferDiagram.IsEditable || !TransferDiagram.StudentLabelingMarkerX)
          {
            m_oDiagram.Children.Remove(m_oXAxisStepSize);
            RemoveXAxisStepSizeBindings();
            m_oXAxisStepSize = null;
          }
        }
      }

      // The order matters. The value labels and the box must be in their final places before
      // CheckXAxisLabelOverride tests them for overlap.
      CreateAndPositionAutoLabelsXAxis();
      RecalculateXAxisStepSizePosition();
      CheckXAxisLabelOverride();
    }

    /// <summary>
    /// Checks if the xAxisLabel overlaps with the xAxisStepSize and hides the xAxisStepSize.
    /// </summary>
    private void CheckXAxisLabelOverride()
    {
      // Rect.Empty never intersects anything, so a missing or hidden title or box cannot hide a
      // value label.
      Rect rectXAxisLabel = Rect.Empty;
      if (m_oXAxisLabel != null && m_oXAxisLabel.Visibility == Visibility.Visible)
      {
        Size xAxisLabelSize = CalculateSize(m_oXAxisLabel);
        Size diagramSize = this.GetDiagramSize();
        // The title is placed by Right and Bottom, so it is converted to top-left coordinates.
        // Example: diagram 400×300, Right 0, size 50×18, Bottom 16 give the rect (350, 266, 50,
        // 18).
        rectXAxisLabel = new Rect(
                    diagramSize.Width - (Canvas.GetRight(m_oXAxisLabel) + xAxisLabelSize.Width),
                    diagramSize.Height - (Canvas.GetBottom(m_oXAxisLabel) + xAxisLabelSize.Height),
                    xAxisLabelSize.Width, xAxisLabelSize.Height);
      }

      Rect rectXAxisStepSize = Rect.Empty;
      if (m_oXAxisStepSize != null && m_oXAxisStepSize.Visibility == Visibility.Visible)
      {
        Size xAxisStepSize = CalculateSize(m_oXAxisStepSize);
        Size diagramSize = this.GetDiagramSize();
        rectXAxisStepSize = new Rect(
                    Canvas.GetLeft(m_oXAxisStepSize),
                    diagramSize.Height - (Canvas.GetBottom(m_oXAxisStepSize) + xAxisStepSize.Height),
                    xAxisStepSize.Width, xAxisStepSize.Height);
      }

      // Each automatic value label that overlaps the X title or the step-size box is set Hidden,
      // so it keeps its layout slot. Any other label is made Visible again.
      foreach (TextBlock label in this.m_oXAxisContinuousAxisLabel.Values)
      {
        Size size = CalculateSize(label);
        Rect rectAutoAxisLabel = new Rect(Canvas.GetLeft(label), Canvas.GetTop(label),
              size.Width, size.Height);

        if (rectAutoAxisLabel.IntersectsWith(rectXAxisLabel) || rectAutoAxisLabel.IntersectsWith(rectXAxisStepSize))
        {
          label.Visibility = Visibility.Hidden;
        }
        else
        {
          label.Visibility = Visibility.Visible;
        }
      }
    }

    /// <summary>
    /// Updates the positions of the xAxisStepSize.
    /// </summary>
    private void RecalculateXAxisStepSizePosition()
    {
      if (m_oXAxisStepSize != null)
      {
        // The box is placed next to the origin marker, so it needs the marker keyed 0 and its
        // index in the sorted m_oXAxisMarker.
        int iIndex = m_oXAxisMarker.IndexOfKey(0);
        bool bFlag = true;

        if (iIndex > -1)
        {
          // The first choice is the marker right after the origin, with no prefix, as long as the
          // box placed there would not overlap the X title. The overlap test uses the box's
          // current Bottom, because its new Bottom is set only further down.
          if (m_oXAxisMarker.Count - 1 > iIndex && !IsXAxisLabelHideXAxisStepSizeBox(Canvas.GetLeft(m_oXAxisMarker.Values[iIndex + 1])))
          {
            m_oXAxisStepSize.Prefix = string.Empty;
            m_oXAxisStepSize.Measure(new Size(double.MaxValue, double.MaxValue));

            double left = Canvas.GetLeft(m_oXAxisMarker.Values[iIndex + 1]);

            Canvas.SetLeft(m_oXAxisStepSize, left - CalculateSize(m_oXAxisStepSize).Width / 2);
          }
          else if (iIndex > 0)
          {
            // Otherwise the box moves to the marker just before the origin, and the "-" prefix
            // marks it as the negative step.
            m_oXAxisStepSize.Prefix = "-";
            m_oXAxisStepSize.Measure(new Size(double.MaxValue, double.MaxValue));

            double left = Canvas.GetLeft(m_oXAxisMarker.Values[iIndex - 1]);

            Canvas.SetLeft(m_oXAxisStepSize, left - CalculateSize(m_oXAxisStepSize).Width / 2);
          }
          else
          {
            // The origin is the only marker, so there is no neighbour to place the box at and it
            // will be hidden.
            bFlag = false;
          }

          // The box also needs the horizontal raster line keyed 0 for its vertical position.
          // Without it, the box is Hidden rather than Collapsed.
          m_oXAxisStepSize.Visibility = m_oHorizontalRasterLines.ContainsKey(0) && bFlag != false ? Visibility.Visible : Visibility.Hidden;

          if (m_oXAxisStepSize.Visibility == Visibility.Visible)
          {
            m_oXAxisStepSize.Measure(new Size(double.MaxValue, double.MaxValue));

            double bottom = Canvas.GetBottom(m_oHorizontalRasterLines[0]) - CalculateSize(m_oXAxisStepSize).Height - 6;

            Canvas.SetBottom(m_oXAxisStepSize, bottom);
          }
        }
        else
        {
          // Without an origin marker the box is collapsed, and its Left and Bottom stay unchanged.
          m_oXAxisStepSize.Visibility = Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// Loops through the XAxisAuthorLabels and recalculates their position.
    /// </summary>
    private void RecalculateXAxisAuthorLabels()
    {
      // Looping by index over Keys and Values keeps each key paired with its label.
      for (int i = 0; i < m_oXAxisAuthorAxisLabel.Count; i++)
      {
        RecalculateXAxisAuthorLabel(m_oXAxisAuthorAxisLabel.Keys[i], m_oXAxisAuthorAxisLabel.Values[i]);
      }
    }

    /// <summary>
    /// Recalculates the position of the given XDataPoint label.
    /// </summary>
    /// <param name="oDataPoint">The XDataPoint.</param>
    private void RecalculateXAxisAuthorLabel(DiagramDataPoint oDataPoint)
    {
      if (m_oXAxisAuthorAxisLabel.ContainsKey(oDataPoint.X))
      {
        RecalculateXAxisAuthorLabel(oDataPoint.X, m_oXAxisAuthorAxisLabel[oDataPoint.X]);
      }
    }

    /// <summary>
    /// Sets the position of an XAxisAuthorLabel-Control.
    /// </summary>
    /// <param name="iX">The x indicator of the indexer (e.g. m_oXAxisAuthorAxisLabel[2].</param>
    /// <param name="oLabel">The control that should be updated.</param>
    private void RecalculateXAxisAuthorLabel(int iX, TextBoxDelayedTextChanged oLabel)
    {
      if (oLabel != null)
      {
        // An author label needs both the X axis line (horizontal key 0) and the vertical raster
        // line at its own X value. If either is missing, it is Hidden.
        oLabel.Visibility = m_oHorizontalRasterLines.ContainsKey(0) && m_oVerticalRasterLines.ContainsKey(iX) ? Visibility.Visible : Visibility.Hidden;

        if (oLabel.Visibility == Visibility.Visible)
        {
          oLabel.Measure(new Size(double.MaxValue, double.MaxValue));
          
          double left = Canvas.GetLeft(m_oVerticalRasterLines[iX]);

          // The label is centred on its vertical raster line, and its top edge sits 6 px below the
          // X axis line, the same gap the X title uses.
          Canvas.SetLeft(oLabel, left - CalculateSize(oLabel).Width/2);
          Canvas.SetBottom(oLabel, Canvas.GetBottom(m_oHorizontalRasterLines[0]) - CalculateSize(oLabel).Height -6);
        }
      }
    }

    /// <summary>
    /// Loops through the YAxisAuthorLabels and recalculates their position.
    /// </summary>
    private void RecalculateYAxisAuthorLabels()
    {
      for (int i = 0; i < m_oYAxisAuthorAxisLabel.Count; i++)
      {
        RecalculateYAxisAuthorLabel(m_oYAxisAuthorAxisLabel.Keys[i], m_oYAxisAuthorAxisLabel.Values[i]);
      }
    }

    /// <summary>
    /// Recalculates the position of the given YDataPoint label.
    /// </summary>
    /// <param name="oDataPoint">The YDataPoint.</param>
    private void RecalculateYAxisAuthorLabel(DiagramDataPoint oDataPoint)
    {
      if (m_oYAxisAuthorAxisLabel.ContainsKey(oDataPoint.Y))
      {
        RecalculateYAxisAuthorLabel(oDataPoint.Y, m_oYAxisAuthorAxisLabel[oDataPoint.Y]);
      }
    }

    /// <summary>
    /// Sets the position of an YAxisAuthorLabel-Control.
    /// </summary>
    /// <param name="iY">The y indicator of the indexer(e.g. m_oYAxisAuthorAxisLabel[2].</param>
    /// <param name="oLabel">The control that should be updated.</param>
    private void RecalculateYAxisAuthorLabel(int iY, TextBoxDelayedTextChanged oLabel)
    {
      if (oLabel != null)
      {
        // A Y author label needs the Y axis line (vertical key 0) and the horizontal raster line
        // at its Y value.
        oLabel.Visibility = m_oVerticalRasterLines.ContainsKey(0) && m_oHorizontalRasterLines.ContainsKey(iY) ? Visibility.Visible : Visibility.Hidden;

        if (oLabel.Visibility == Visibility.Visible)
        {
          oLabel.Measure(new Size(double.MaxValue, double.MaxValue));

          double bottom = Canvas.GetBottom(m_oHorizontalRasterLines[iY]);
          Size oLabelSize = CalculateSize(oLabel);

          // Subtracting half the height centres the label vertically on its raster line. Example:
          // line Bottom 120 and height 20 give Bottom 110.
          Canvas.SetBottom(oLabel, bottom - oLabelSize.Height / 2);
          // The right edge ends 6 px left of the Y axis line, unlike the Y title, which uses
          // MARKERSIZE.
          Canvas.SetLeft(oLabel, Canvas.GetLeft(m_oVerticalRasterLines[0]) - oLabelSize.Width - 6);
        }
      }
    }

    /// <summary>
    /// Checks if the new coord of the xAxisStepSize overlaps with the xAxisLabel.
    /// </summary>
    /// <param name="dNewStepSizeMarkerLeft">The new xAxisStepSize-Value.</param>
    /// <returns>True if the xAxisStepSize will overlap with the xAxisLabel, oldwise false.</returns>
    private bool IsXAxisLabelHideXAxisStepSizeBox(double dNewStepSizeMarkerLeft)
    {
      // The X title's rect is built the same way as in CheckXAxisLabelOverride, turning its Right
      // and Bottom into top-left coordinates.
      Rect rectXAxisLabel = Rect.Empty;
      if (m_oXAxisLabel != null && m_oXAxisLabel.Visibility == Visibility.Visible)
      {
        Size xAxisLabelSize = CalculateSize(m_oXAxisLabel);
        Size diagramSize = this.GetDiagramSize();
        rectXAxisLabel = new Rect(
                    diagramSize.Width - (Canvas.GetRight(m_oXAxisLabel) + xAxisLabelSize.Width),
                    diagramSize.Height - (Canvas.GetBottom(m_oXAxisLabel) + xAxisLabelSize.Height),
                    xAxisLabelSize.Width, xAxisLabelSize.Height);
      }

      Rect rectNewXAxisStepSize = Rect.Empty;
      if (m_oXAxisStepSize != null && m_oXAxisStepSize.Visibility == Visibility.Visible)
      {
        Size xAxixStepSizeSize = CalculateSize(m_oXAxisStepSize);
        Size diagramSize = this.GetDiagramSize();
        // Only the horizontal position is the proposed one: the box centred on
        // dNewStepSizeMarkerLeft. The vertical part is taken from the box's current Bottom.
        rectNewXAxisStepSize = new Rect(
                    dNewStepSizeMarkerLeft - xAxixStepSizeSize.Width / 2,
                    diagramSize.Height - (Canvas.GetBottom(m_oXAxisStepSize) + xAxixStepSizeSize.Height),
                    xAxixStepSizeSize.Width, xAxixStepSizeSize.Height);
      }

      // The result is false whenever the title or the box is missing or not Visible, because one
      // of the rects then stays empty.
      return (!rectXAxisLabel.IsEmpty && !rectNewXAxisStepSize.IsEmpty && rectXAxisLabel.IntersectsWith(rectNewXAxisStepSize));
    }

    /// <summary>
    /// Checks if the new coord of the yAxisStepSize overlaps with the yAxisLabel.
    /// </summary>
    /// <param name="dNewStepSizeMarkerBottom">The new yAxisStepSize-Value.</param>
    /// <returns>True if the yAxisStepSize will overlap with the yAxisLabel, oldwise false.</returns>
    private bool IsYAxisLabelHideYAxisStepSizeBox(double dNewStepSizeMarkerBottom)
    {
      Rect rectYAxisLabel = Rect.Empty;
      // Unlike the X check, this one does not test visibility, so a collapsed Y title still gives
      // a rect at its last Left and at Top 0.
      if (m_oYAxisLabel != null)
      {
        Size yAxisLabelSize = CalculateSize(m_oYAxisLabel);

        rectYAxisLabel = new Rect(
                    Canvas.GetLeft(m_oYAxisLabel),
                    Canvas.GetTop(m_oYAxisLabel),
                    yAxisLabelSize.Width, yAxisLabelSize.Height);
      }

      Rect rectNewYAxisStepSize = Rect.Empty;
      if (m_oYAxisStepSize != null)
      {
        Size yAxixStepSizeSize = CalculateSize(m_oYAxisStepSize);
        Size diagramSize = this.GetDiagramSize();
        // This turns a Bottom-based marker position into a top coordinate, centred vertically and
        // shifted 6 px. Example: height 300, marker Bottom 100 and box height 20 give top 300 −
        // (100 + 10 + 6) = 184.
        rectNewYAxisStepSize = new Rect(
                    Canvas.GetLeft(m_oYAxisStepSize),
                    diagramSize.Height - (dNewStepSizeMarkerBottom + yAxixStepSizeSize.Height / 2 + 6),
                    yAxixStepSizeSize.Width, yAxixStepSizeSize.Height);
      }

      // This is true only when both rects exist and intersect.
      return (!rectYAxisLabel.IsEmpty && !rectNewYAxisStepSize.IsEmpty && rectYAxisLabel.IntersectsWith(rectNewYAxisStepSize));
    }

    /// <summary>
    /// Creates and position the auto labels of the yAxis stepsizes (XAxis stepsizes)
    /// The amount of the auto labels is the same as the amount of the xAxis marker.
    /// </summary>
    private void CreateAndPositionAutoLabelsXAxis()
    {
      if (m_bIsAxisSwapping)
      {
        return;
      }

      // dBottom stays null when there is no X axis line. Every value label is then removed below
      // instead of being positioned.
      double? dBottom = new double?();
      if (m_oHorizontalRasterLines.ContainsKey(0))
      {
        dBottom = Canvas.GetBottom(m_oHorizontalRasterLines[0]) - 6;
      }

      TextBlock oAxisLabel;

      // create & calc labels
      foreach (var iPosition in m_oXAxisMarker.Keys)
      {
        // The origin marker never gets a value label.
        if (iPosition == 0)
        {
          continue;
        }

        // A value label is kept only while continuous X labelling is on and ContinuousStepSizeX is
        // a number. A NaN step size removes the labels.
        if (this.TransferDiagram.ContinuousLabelingX && !Double.IsNaN(this.TransferDiagram.ContinuousStepSizeX))
        {
          if (!m_oXAxisContinuousAxisLabel.TryGetValue(iPosition, out oAxisLabel))
          {
            oAxisLabel = new TextBlock();

            Binding oXBnd = new Binding("ContinuousStepSizeX");
            oXBnd.Source = this.TransferDiagram;
            oXBnd.Converter = new DoubleValueMultipleConverter();
            // Each label shows ContinuousStepSizeX scaled by its marker key divided by
            // MarkerStepSizeX. Example: key 4 with MarkerStepSizeX 2 gives parameter 2, so a step
            // size of 0.5 is shown through the converter with factor 2.
            oXBnd.ConverterParameter = iPosition / this.TransferDiagram.MarkerStepSizeX;
            oXBnd.ConverterCulture = CultureInfo.CurrentUICulture;
            oXBnd.Mode = BindingMode.OneWay;

            oAxisLabel.SetBinding(TextBlock.TextProperty, oXBnd);

            // The label's Visibility is bound to its own Text through StringCollapsedConverter, so
            // it follows the displayed value.
            Binding oVisBnd = new Binding("Text");
            oVisBnd.Source = oAxisLabel;
            oVisBnd.Converter = new StringCollapsedConverter();
            oVisBnd.ConverterParameter = 0;
            oAxisLabel.SetBinding(TextBlock.VisibilityProperty, oVisBnd);

            BindTextFormat(oAxisLabel);

            // New labels are registered under their marker key. Existing ones are found by
            // TryGetValue, so each marker has at most one label.
            m_oXAxisContinuousAxisLabel.Add(iPosition, oAxisLabel);

            m_oDiagram.Children.Add(oAxisLabel);
            Canvas.SetZIndex(oAxisLabel, 6);
          }

          // dont create but if already exists, position it
          if (dBottom.HasValue)
          {
            oAxisLabel.Measure(new Size(double.MaxValue, double.MaxValue));
            // The Bottom-based dBottom is turned into a Top. Example: height 300 and axis line
            // Bottom 40 give dBottom 34 and Top 266, so the label hangs 6 px below the line,
            // centred on its marker.
            var xaxisPosition = Canvas.GetLeft(m_oXAxisMarker[iPosition]);
            var ydiagramheight = GetDiagramSize().Height;
            double bottom = ydiagramheight - dBottom.Value;
            double left = xaxisPosition - CalculateSize(oAxisLabel).Width/2;

            Canvas.SetLeft(oAxisLabel, left);
            Canvas.SetTop(oAxisLabel, bottom);
          }
          else
          {
            // With no X axis line, even a label created in this same pass is unregistered, unbound
            // and taken off the canvas.
            m_oXAxisContinuousAxisLabel.Remove(iPosition); // remove it from the list
            if (oAxisLabel != null)
            {
              BindingOperations.ClearAllBindings(oAxisLabel);
              m_oDiagram.Children.Remove(oAxisLabel);
            }
          }
        }
        else
        {
          // remove existing one
          if (m_oXAxisContinuousAxisLabel.TryGetValue(iPosition, out oAxisLabel))
          {
            // This is the flag-off branch. Any existing label at this marker is removed the same
            // way.
            m_oXAxisContinuousAxisLabel.Remove(iPosition);
            if (oAxisLabel != null)
            {
              BindingOperations.ClearAllBindings(oAxisLabel);
              m_oDiagram.Children.Remove(oAxisLabel);
            }
          }
        }
      }

      // delete existing but not used labels
      for (int i = (m_oXAxisContinuousAxisLabel.Count - 1); i >= 0; i--)
      {
        // This catches labels whose markers have gone, for example after a rescale. The loop runs
        // backwards so that removing from the sorted list does not shift the indices still to be
        // visited.
        if (!m_oXAxisMarker.ContainsKey(m_oXAxisContinuousAxisLabel.Keys[i]))
        {
          var oLabel = m_oXAxisContinuousAxisLabel.Values[i];
          if (oLabel != null)
          {
            BindingOperations.ClearAllBindings(oLabel);
            m_oDiagram.Children.Remove(oLabel);
          }
          m_oXAxisContinuousAxisLabel.Remove(m_oXAxisContinuousAxisLabel.Keys[i]);
        }
      }
    }

    /// <summary>
    /// Calculates the size of a framework element
    /// </summary>
    /// <param name="oFrameworkElement">framework element</param>
    /// <returns>size of framework element</returns>
    private Size CalculateSize(FrameworkElement oFrameworkElement)
    {
      // A zero width or height means no layout pass has run for the element yet. In that case the
      // size is worked out from the element's text and the diagram's font settings.
      if (oFrameworkElement.RenderSize.Height == 0 || oFrameworkElement.RenderSize.Width == 0)
      {
        string text = string.Empty;

        // Text is read directly from the TextBlock or TextBox dependency property, so the result
        // reflects the bound value and not the rendered glyphs.
        if (oFrameworkElement is TextBlock)
        {
          text = oFrameworkElement.GetValue(TextBlock.TextProperty) as string;
        }

        if (oFrameworkElement is TextBox)
        {
          text = oFrameworkElement.GetValue(TextBox.TextProperty) as string;
        }

        if (oFrameworkElement is NumericTextBox)
        {
          text = oFrameworkElement.GetValue(TextBox.TextProperty) as string;
        }

        // The text is measured with the diagram's font, style, weight, size and label colour,
        // using the installed UI culture and left-to-right flow.
        var oFormattedText = new FormattedText(text, CultureInfo.InstalledUICulture, FlowDirection.LeftToRight, new Typeface(ConvertFontName(TransferDiagram.TextFont), TransferDiagram.TextItalic, TransferDiagram.TextBold, FontStretches.Normal), TransferDiagram.TextSize, TransferDiagram.LabelColor);
        var width = oFormattedText.Width;
        var height = oFormattedText.Height;

        // The measured size is raised to MinWidth and MinHeight. Example: a one-character label in
        // a box with MinWidth GRIDSIZE reports GRIDSIZE as its width.
        if (width < oFrameworkElement.MinWidth)
        {
          width = oFrameworkElement.MinWidth;
        }

        if (height < oFrameworkElement.MinHeight)
        {
          height = oFrameworkElement.MinHeight;
        }

        return new Size(width, height);
      }

      // Once the element has a laid-out size in both dimensions, that size is returned as it is.
      return oFrameworkElement.RenderSize;
    }
    #endregion
  }
}
