using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

using System.Xml.Serialization;

using TransferFormat.ContentType;

namespace TransferFormat.StudentSolutions
{
    /// <summary>
    /// The DiagramSolution class provides the ability for students to use diagrams as their solutions in exercisetypes. The student will be able to change the steps sizes, axis labels
    /// and the data points of the associated Diagram.
    /// </summary>
    [Serializable]
    public class DiagramSolution : InputElementSolution
    {
        /// <summary>
        /// Origin has no initializer, so a solution that was never given InitDefaultValues
        /// serializes the default Point (0,0).
        /// </summary>
        private Point m_oOrigin;
        /// <summary>
        /// NaN marks a step size that was never set; compare with double.IsNaN, because NaN == NaN
        /// is false.
        /// </summary>
        private double m_dContinuousStepSizeX = double.NaN;
        private double m_dContinuousStepSizeY = double.NaN;
        private string m_strXAxisLabel = string.Empty;
        private string m_strYAxisLabel = string.Empty;
        /// <summary>
        /// Only the first row is used by the point methods below; any further rows are kept and
        /// serialized but never read here.
        /// </summary>
        private ObservableCollection<DiagramDataRow> m_oDataRows = new ObservableCollection<DiagramDataRow>();

        public DiagramSolution()
        {
        }

        public DiagramSolution(string strInputElementID)
            : base(strInputElementID)
        {
        }

        // Gets or sets the value of the Diagrams origin.
        [XmlElement(Order = 1)]
        public Point Origin
        {
            set
            {
                m_oOrigin = value;
                OnPropertyChanged("Origin");
            }
            get
            {
                return m_oOrigin;
            }
        }

        // Gets or sets the value of the Diagrams step size for the X-Axis.
        [XmlElement(Order = 2)]
        public double ContinuousStepSizeX
        {
            set
            {
                m_dContinuousStepSizeX = value;
                OnPropertyChanged("ContinuousStepSizeX");
            }
            get
            {
                return m_dContinuousStepSizeX;
            }
        }

        // Gets or sets the value of the Diagrams step size for the Y-Axis.
        [XmlElement(Order = 3)]
        public double ContinuousStepSizeY
        {
            set
            {
                m_dContinuousStepSizeY = value;
                OnPropertyChanged("ContinuousStepSizeY");
            }
            get
            {
                return m_dContinuousStepSizeY;
            }
        }

        // Gets or sets the label of the Diagrams X-Axis.
        [XmlElement(Order = 41)]
        public string XAxisLabel
        {
            set
            {
                m_strXAxisLabel = value;
                OnPropertyChanged("XAxisLabel");
            }
            get
            {
                return m_strXAxisLabel;
            }
        }

        // Gets or sets the label of the Diagrams Y-Axis.
        [XmlElement(Order = 5)]
        public string YAxisLabel
        {
            set
            {
                m_strYAxisLabel = value;
                OnPropertyChanged("YAxisLabel");
            }
            get
            {
                return m_strYAxisLabel;
            }
        }

        // Gets or sets a row in the data table of the associated Diagram.
        [XmlElement(Order = 6)]
        public ObservableCollection<DiagramDataRow> DataRows
        {
            set
            {
                m_oDataRows = value;
                OnPropertyChanged("DataRows");
            }
            get
            {
                return m_oDataRows;
            }
        }

        // Swaps the X-Axis Label with the Y-Axis Label and the ContinuousStepSizeX with the ContinuousStepSizeY
        public void Swap()
        {
            // The setters are used, not the fields, so each swapped value raises its own property
            // change; the temporaries keep the old X values.
            string strTempAxisLabel = m_strXAxisLabel;
            XAxisLabel = m_strYAxisLabel;
            YAxisLabel = strTempAxisLabel;

            double dTempStepSize = m_dContinuousStepSizeX;
            ContinuousStepSizeX = m_dContinuousStepSizeY;
            ContinuousStepSizeY = dTempStepSize;
        }

        // Adds a datapoint to the DiagramSolution.
        public void AddDataPoint(DiagramDataPoint oDataPoint)
        {
            // Lazily creates the first row so that index 0 below is always valid; every point
            // method relies on this.
            if (m_oDataRows.Count == 0)
                m_oDataRows.Add(new DiagramDataRow());

            // Contains uses the point type's own equality, so a point already present is not added
            // twice.
            if (!m_oDataRows[0].DataPoints.Contains(oDataPoint))
                m_oDataRows[0].DataPoints.Add(oDataPoint);
        }

        // Removes a datapoint from the DiagramSolution.
        public void RemoveDataPoint(DiagramDataPoint oDataPoint)
        {
            DiagramDataPoint oPoint;
            // Removes the stored instance found by ID, not the passed one, so a different object
            // with the same ID still removes it.
            if (TryGetDataPoint(oDataPoint.ID, out oPoint))
                m_oDataRows[0].DataPoints.Remove(oPoint);
        }

        // Trys to get a group of DiagramDataPoints with the same x and y coordinates.
        public bool TryGetDataPoints(double dX, double dY, out DiagramDataPoint[] oPoints)
        {
            // Even a lookup can add an empty first row, so calling it on a fresh solution changes
            // DataRows and raises a collection change.
            if (m_oDataRows.Count == 0)
                m_oDataRows.Add(new DiagramDataRow());

            List<DiagramDataPoint> oList = new List<DiagramDataPoint>();
            
            foreach (DiagramDataPoint oPoint in m_oDataRows[0].DataPoints)
                if (oPoint.X == dX && oPoint.Y == dY)
                    oList.Add(oPoint);
            
            oPoints = oList.ToArray();

            // On no match oPoints is an empty array, never null.
            return oPoints.Length > 0;
        }

        // Trys to get a group of DiagramDataPoints with the same x coordinate.
        public bool TryGetDataPointsWithSameX(double dX, out DiagramDataPoint[] oPoints)
        {
            if (m_oDataRows.Count == 0)
                m_oDataRows.Add(new DiagramDataRow());

            List<DiagramDataPoint> oList = new List<DiagramDataPoint>();
            foreach (DiagramDataPoint oPoint in m_oDataRows[0].DataPoints)
                if (oPoint.X == dX)
                    oList.Add(oPoint);
            
            oPoints = oList.ToArray();

            return oPoints.Length > 0;
        }

        // Trys to get a group of DiagramDataPoints with the same y coordinate.
        public bool TryGetDataPointsWithSameY(double dY, out DiagramDataPoint[] oPoints)
        {
            if (m_oDataRows.Count == 0)
                m_oDataRows.Add(new DiagramDataRow());

            List<DiagramDataPoint> oList = new List<DiagramDataPoint>();
            
            foreach (DiagramDataPoint oPoint in m_oDataRows[0].DataPoints)
                if (oPoint.Y == dY)
                    oList.Add(oPoint);
            
            oPoints = oList.ToArray();

            return oPoints.Length > 0;
        }

        // Trys to return the DiagramDataPoint with the given id.
        public bool TryGetDataPoint(string strID, out DiagramDataPoint oPoint)
        {
            if (m_oDataRows.Count == 0)
                m_oDataRows.Add(new DiagramDataRow());

            foreach (DiagramDataPoint oTempPoint in m_oDataRows[0].DataPoints)
            {
                // Returns the first point with this ID; later points with a duplicate ID are never
                // found here.
                if (oTempPoint.ID == strID)
                {
                    oPoint = oTempPoint;
                    return true;
                }
            }
            // oPoint is null on failure, so callers must check the return value before using it.
            oPoint = null;
            return false;
        }

        // Moves the given DiagramDataPoint.
        public void MoveDataPoint(DiagramDataPoint oDataPoint)
        {
            DiagramDataPoint oPoint;
            if (TryGetDataPoint(oDataPoint.ID,out oPoint))
            {
                // Copies only the coordinates into the stored point; its labels are updated by the
                // two calls below.
                oPoint.X = oDataPoint.X;
                oPoint.Y = oDataPoint.Y;
            }

            // Runs even if no point with this ID exists, relabelling every stored point sharing
            // the new X and Y with the labels of the given point.
            SetXLabel(oDataPoint);
            SetYLabel(oDataPoint);
        }

        // Sets the DiagramMode for the first DataRow in the DataRows Collection.
        public void SetDiagramMode(DiagramMode eMode)
        {
            if (m_oDataRows.Count == 0)
                m_oDataRows.Add(new DiagramDataRow());
            m_oDataRows[0].DiagramMode = eMode;
        }

        // Sets the XLabel of all DiagramDataPoints with the same X coordinate as the given Datapoint.
        public void SetXLabel(DiagramDataPoint oDataPoint)
        {
            DiagramDataPoint[] oPoints;
            if (TryGetDataPointsWithSameX(oDataPoint.X, out oPoints))
            {
                foreach (DiagramDataPoint oPoint in oPoints)
                    oPoint.XLabel = oDataPoint.XLabel;
            }
        }

        // Sets the YLabel of all DiagramDataPoints with the same Y coordinate as the given Datapoint.
        public void SetYLabel(DiagramDataPoint oDataPoint)
        {
            DiagramDataPoint[] oPoints;
            if (TryGetDataPointsWithSameY(oDataPoint.Y, out oPoints))
            {
                foreach (DiagramDataPoint oPoint in oPoints)
                    oPoint.YLabel = oDataPoint.YLabel;
            }
        }

        // Copy certain properties of the given InputElement.
        public override void InitDefaultValues(ExerciseElement oElement)
        {
            // Expects a Diagram with at least one data row; any other element type makes oDiagram
            // null and the next line throws.
            Diagram oDiagram = oElement as Diagram;
            Origin = oDiagram.Origin;
            
            // Takes the diagram's row settings but none of its points, so the student starts with
            // an empty first row.
            DiagramDataRow oRow = oDiagram.DataRows[0].Copy();
            oRow.DataPoints.Clear();
            // Appends rather than replaces, so calling this on a solution that already has rows
            // leaves the new row behind the existing first row.
            DataRows.Add(oRow);
        }
    }
}
