using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace TransferFormat.ContentType
{
    /// <summary>
    /// Data and display settings a diagram view binds to; PropertyChanged lets bindings follow
    /// changes.
    /// </summary>
    public interface IDiagramData
    {
        event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        //Graphical properties
        Brush BackgroundBrush { get; }

        SolidColorBrush BorderBrush { get; }

        SolidColorBrush GridColor { get; }

        SolidColorBrush AxisColor { get; }

        SolidColorBrush LabelColor { get; }

        //Text properties
        double TextSize { get; }

        String TextFont { get; }

        FontWeight TextBold { get; }

        FontStyle TextItalic { get; }

        TextDecorationCollection TextUnderline { get; }

        //Diagram data
        Point Origin { get; set; }

        /// <summary>
        /// Axis marker spacing in whole units; as divisors, zero values would make no useful step.
        /// </summary>
        int MarkerStepSizeX { get; }

        int MarkerStepSizeY { get; }

        bool ContinuousLabelingX { get; }

        bool ContinuousLabelingY { get; }

        /// <summary>
        /// Step sizes used when continuous labeling is on; settable, unlike marker steps.
        /// </summary>
        double ContinuousStepSizeX { get; set; }

        double ContinuousStepSizeY { get; set; }

        /// <summary>
        /// StudentLabeling flags mark which axis labels or markers the student fills in.
        /// </summary>
        bool StudentLabelingX { get; }

        bool StudentLabelingY { get; }

        bool StudentLabelingMarkerX { get; }

        bool StudentLabelingMarkerY { get; }

        string XAxisLabel { get; set; }

        string YAxisLabel { get; set; }

        /// <summary>
        /// Locked is settable while IsEditable is read-only, so both must be checked to allow
        /// edits.
        /// </summary>
        bool Locked { get; set; }

        bool IsEditable { get; }

        ObservableCollection<DiagramDataRow> DataRows { get; }

        double Width { get; }

        double Height { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Swap has no parameters; its effect is defined by each implementation.
        /// </summary>
        void Swap();

        #endregion

        #region Initial visibility

        /// <summary>
        /// Determines if the data points are initially visible.
        /// </summary>
        bool DataPointsVisible { get; }

        /// <summary>
        /// Determines if the x-coordinate label of a datapoint is initially visible.
        /// </summary>
        bool DataPointXLabelsVisible { get; }

        /// <summary>
        /// Determines if the y-coordinate label of a datapoint is initially visible.
        /// </summary>
        bool DataPointYLabelsVisible { get; }

        #endregion
    }
}
