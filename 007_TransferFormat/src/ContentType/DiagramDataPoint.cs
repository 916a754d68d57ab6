/*
 * Holds one diagram point: integer X and Y coordinates, a label per axis, a visibility flag and a
 * string ID that starts as a new GUID. Each property setter raises PropertyChanged with the
 * property's name. Swap and Merge write through the setters and so notify listeners, while Copy
 * writes fields directly and raises nothing. Equality and hashing look only at X and Y, and
 * DiagramDataRow also matches points by X and Y when merging rows.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace TransferFormat.ContentType
{
    [Serializable]
    public class DiagramDataPoint : INotifyPropertyChanged, IDisposable
    {
        #region Dependency Property's

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Member
        private string m_strID;
        private int m_iX;
        private int m_iY;
        private string m_strXLabel;
        private string m_strYLabel;
        private bool m_bIsVisible;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramDataPoint"/> class.
        /// </summary>
        public DiagramDataPoint()
            : base()
        {
            // Every instance, copies included, starts with its own GUID; XmlSerializer can then
            // overwrite it through the ID setter.
            this.m_strID = Guid.NewGuid().ToString();
        }

        #endregion

        #region Properties

        [XmlElement(Order = 1)]
        public int X
        {
            get
            {
                return this.m_iX;
            }
            set
            {
                this.m_iX = value;
                this.OnPropertyChanged("X");
            }
        }

        [XmlElement(Order = 2)]
        public int Y
        {
            get
            {
                return this.m_iY;
            }
            set
            {
                this.m_iY = value;
                this.OnPropertyChanged("Y");
            }
        }

        [XmlElement(Order = 3)]
        public string XLabel
        {
            get
            {
                return m_strXLabel;
            }
            set
            {
                m_strXLabel = value;
                OnPropertyChanged("XLabel");
            }
        }

        [XmlElement(Order = 4)]
        public string YLabel
        {
            get
            {
                return m_strYLabel;
            }
            set
            {
                m_strYLabel = value;
                OnPropertyChanged("YLabel");
            }
        }

        [XmlElement(Order = 5)]
        public bool IsVisible
        {
            get
            {
                return m_bIsVisible;
            }
            set
            {
                m_bIsVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        [XmlElement(Order = 6)]
        public string ID
        {
            get
            {
                return this.m_strID;
            }
            set
            {
                this.m_strID = value;
                this.OnPropertyChanged("ID");
            }
        }


        #endregion

        #region Public/Protected Methoden

        /// <summary>
        /// Exchanges the coordinates and the labels, so X=2, Y=7 becomes X=7, Y=2. The old values
        /// are read from the fields before the setters run, and four PropertyChanged events fire
        /// even when both values are equal. IsVisible and ID stay as they are.
        /// </summary>
        public void Swap()
        {
            int iTemp = this.m_iX;
            this.X = this.m_iY;
            this.Y = iTemp;

            string strTemp = this.m_strXLabel;
            this.XLabel = this.m_strYLabel;
            this.YLabel = strTemp;
        }

        /// <summary>
        /// Two points are equal when their X and Y match. Labels, visibility and ID are ignored, so
        /// points with different IDs can be equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            DiagramDataPoint oCoordinateObj = obj as DiagramDataPoint;

            return oCoordinateObj != null
                   && Object.Equals(this.X, oCoordinateObj.X)
                   && Object.Equals(this.Y, oCoordinateObj.Y);
        }

        /// <summary>
        /// Sums the coordinate hashes, which for int are the values themselves, so X=3, Y=5 and
        /// X=5, Y=3 both give 8. This stays consistent with Equals because equal points have equal
        /// coordinates.
        /// </summary>
        public override int GetHashCode()
        {
            return this.m_iX.GetHashCode() + this.m_iY.GetHashCode();
        }

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached, passing the property name that
        /// each setter supplies.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Copy this instance.
        /// </summary>
        /// <returns></returns>
        public DiagramDataPoint Copy()
        {
            // The new point keeps the GUID made by its own constructor, because DoCopy does not
            // copy the ID.
            DiagramDataPoint oReturn = new DiagramDataPoint();
            this.DoCopy(oReturn);

            return oReturn;
        }

        /// <summary>
        /// Does the copy.
        /// </summary>
        /// <param name="oCopy">The o copy.</param>
        protected void DoCopy(DiagramDataPoint oCopy)
        {
            oCopy.m_iX = this.m_iX;
            oCopy.m_iY = this.m_iY;
            oCopy.m_strXLabel = this.m_strXLabel;
            oCopy.m_strYLabel = this.m_strYLabel;
            oCopy.m_bIsVisible = this.m_bIsVisible;
        }

        public void Merge(DiagramDataPoint oMergeobject)
        {
            DoMerge(oMergeobject);
        }

        /// <summary>
        /// Takes over, through the setters, each source value that differs from this point's own,
        /// so only changed properties raise PropertyChanged; the ID is not taken over. Labels are
        /// compared with ordinal string equality, where two nulls count as equal, and a null source
        /// throws ArgumentNullException.
        /// </summary>
        protected void DoMerge(DiagramDataPoint oMergeobject)
        {
            if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");

            if (!Object.Equals(oMergeobject.m_iX, this.m_iX))
            {
                this.X = oMergeobject.m_iX;
            }

            if (!Object.Equals(oMergeobject.m_iY, this.m_iY))
            {
                this.Y = oMergeobject.m_iY;
            }

            if (!string.Equals(oMergeobject.m_strXLabel, this.m_strXLabel))
            {
                this.XLabel = oMergeobject.m_strXLabel;
            }

            if (!string.Equals(oMergeobject.m_strYLabel, this.m_strYLabel))
            {
                this.YLabel = oMergeobject.m_strYLabel;
            }

            if(!Object.Equals(oMergeobject.m_bIsVisible,this.m_bIsVisible))
            {
                this.IsVisible = oMergeobject.m_bIsVisible;
            }
        }

        public void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack)
        {
        }

        #region Dispose

        /// <summary>
        /// Standard dispose pattern: Dispose(bool) is the override point for derived classes, and
        /// finalization is suppressed after it runs.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion

        #endregion
    }
}
