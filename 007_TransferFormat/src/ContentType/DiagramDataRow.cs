/*
 * Holds one diagram data row: a color brush, an observable collection of DiagramDataPoint items, a
 * description and a DiagramMode that starts as Point. XmlSerializer skips the brush, which travels
 * instead as the string property DataRowColorSerialize, converted by SerializeServices. Copy
 * deep-copies the row. Merge updates this row in place from another, so points that match keep
 * their instances. ModifyForPrint blackens the color, and Dispose disposes the points and then
 * drops the collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.ComponentModel;
using TransferFormat.Tools;
using System.Xml;
using System.Xml.Serialization;

namespace TransferFormat.ContentType
{
    [Serializable]
    public class DiagramDataRow : INotifyPropertyChanged, IDisposable
    {
        #region Dependency Property's

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Member

        private SolidColorBrush m_oDataRowColor;
        private ObservableCollection<DiagramDataPoint> m_oDataPoints;
        private string m_strDescription;
        private DiagramMode m_eDiagramMode = DiagramMode.Point;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramDataRow"/> class.
        /// </summary>
        public DiagramDataRow()
            : base()
        {
            this.m_oDataPoints = new ObservableCollection<DiagramDataPoint>();
            // Each new row starts with an empty point list and an opaque brush with the same ARGB
            // value that TransferMidPoint.DefaultColor returns.
            this.m_oDataRowColor = new SolidColorBrush(Color.FromArgb(255, 00, 176, 80));
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public SolidColorBrush DataRowColor
        {
            get
            {
                return this.m_oDataRowColor;
            }
            set
            {
                this.m_oDataRowColor = value;                
                this.OnPropertyChanged("DataRowColor");
            }
        }

        /// <summary>
        /// Serialized form of DataRowColor. The setter writes the field directly, so unlike
        /// DataRowColor it raises no PropertyChanged. A null string clears the brush instead of
        /// being passed to the converter.
        /// </summary>
        [XmlElement(Order = 1)]
        public string DataRowColorSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString(this.m_oDataRowColor);
            }
            set
            {
                if (value == null)
                {
                    this.m_oDataRowColor = null;
                    return;
                }

                this.m_oDataRowColor = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

        [XmlElement(Order = 2)]
        public ObservableCollection<DiagramDataPoint> DataPoints
        {
            get
            {
                return this.m_oDataPoints;
            }
            set
            {
                // Replacing the collection raises PropertyChanged, whereas adding or removing
                // points only raises the collection's own CollectionChanged.
                this.m_oDataPoints = value;
                this.OnPropertyChanged("DataPoints");
            }
        }

        [XmlElement(Order = 3)]
        public string Description
        {
            get
            {
                return m_strDescription;
            }
            set
            {
                m_strDescription = value;
                OnPropertyChanged("Description");
            }
        }

        [XmlElement(Order = 4)]
        public DiagramMode DiagramMode
        {
            get { return m_eDiagramMode; }
            set { m_eDiagramMode = value; OnPropertyChanged("DiagramMode"); }
        }

        #endregion

        #region Public/Protected Methoden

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
        public DiagramDataRow Copy()
        {
            DiagramDataRow oReturn = new DiagramDataRow();
            this.DoCopy(oReturn);

            return oReturn;
        }

        /// <summary>
        /// Does the copy.
        /// </summary>
        /// <param name="oCopy">The o copy.</param>
        protected void DoCopy(DiagramDataRow oCopy)
        {
            // The copy gets its own frozen brush of the same Color. When this row's brush is null,
            // the copy keeps the default brush from its constructor.
            if(!Object.ReferenceEquals(this.m_oDataRowColor, null))
            {
                oCopy.m_oDataRowColor = new SolidColorBrush(this.m_oDataRowColor.Color);
                oCopy.m_oDataRowColor.Freeze();
            }

            // Each point is copied through DiagramDataPoint.Copy, so the copied points get new
            // IDs.
            for (int iLoop = 0; iLoop < this.m_oDataPoints.Count; ++iLoop)
            {
                oCopy.m_oDataPoints.Add(m_oDataPoints[iLoop].Copy());
            }

            oCopy.m_strDescription = this.m_strDescription;
            oCopy.m_eDiagramMode = this.m_eDiagramMode;
        }

        public void Merge(DiagramDataRow oMergeobject)
        {
            this.DoMerge(oMergeobject);
        }

        protected void DoMerge(DiagramDataRow oMergeobject)
        {
            if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");

            // A null brush in the source clears this row's brush. Otherwise a new frozen brush is
            // set only when this row has none or its Color differs, so an equal color raises no
            // PropertyChanged.
            if(Object.ReferenceEquals(oMergeobject.m_oDataRowColor,null))
            {
                if (!Object.ReferenceEquals(this.m_oDataRowColor, null))
                {
                    this.DataRowColor = null;
                }
            }
            else
            {
                if (Object.ReferenceEquals(this.m_oDataRowColor, null) || 
                    !Object.Equals(this.m_oDataRowColor.Color,oMergeobject.m_oDataRowColor.Color))
                {
                    this.DataRowColor = new SolidColorBrush(oMergeobject.m_oDataRowColor.Color);
                    this.DataRowColor.Freeze();
                }
            }

            // Rebuilds the point list in the source's order. Each source point is matched with the
            // first existing point at the same X and Y. A match is merged and kept as the same
            // instance, an unmatched point is added as a copy, and existing points the source
            // lacks are left out. For example, this row with (1,1),(2,2) merged with (2,2),(3,3)
            // yields the existing (2,2) and a copy of (3,3). Two source points at one position
            // both match the same existing point, which is then added twice.
            ObservableCollection<DiagramDataPoint> oNewCollection = new ObservableCollection<DiagramDataPoint>();

            //Add or Update Existing DataPoints
            foreach(DiagramDataPoint oMergeDataPoint in oMergeobject.m_oDataPoints)
            {
                bool bExist = false;

                foreach(DiagramDataPoint oTransferDataPoint in this.m_oDataPoints)
                {
                    if(Object.Equals(oTransferDataPoint.X,oMergeDataPoint.X) && 
                        Object.Equals(oTransferDataPoint.Y,oMergeDataPoint.Y))
                    {
                        bExist = true;
                        oTransferDataPoint.Merge(oMergeDataPoint);
                        oNewCollection.Add(oTransferDataPoint);
                        break;
                    }
                }

                if(!bExist)
                {
                    oNewCollection.Add(oMergeDataPoint.Copy());
                }
            }

            // Assigning the new collection raises PropertyChanged for DataPoints on every merge,
            // even when the points are unchanged.
            this.DataPoints = oNewCollection;

            if(oMergeobject.m_strDescription != this.m_strDescription)
            {
                this.Description = oMergeobject.m_strDescription;
            }

            if(oMergeobject.m_eDiagramMode != this.m_eDiagramMode)
            {
                this.DiagramMode = oMergeobject.m_eDiagramMode;
            }
        }

        public void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack)
        {
            // Keeps the alpha and zeroes red, green and blue, so (255, 0, 176, 80) becomes (255,
            // 0, 0, 0); the brush must not be null here. Points are passed to their own
            // ModifyForPrint only when this flag is set.
            if (bFontcolorBlack)
            {
                Color oBlackColor = m_oDataRowColor.Color;
                oBlackColor.R = oBlackColor.G = oBlackColor.B = (byte) 0;
                this.DataRowColor = new SolidColorBrush(oBlackColor);

                foreach (DiagramDataPoint oPoint in this.m_oDataPoints)
                {
                    oPoint.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack);
                }
            }
        }

        #region Dispose

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposes each point, then clears and drops the collection, so DataPoints is null
            // afterwards and a second call skips this block.
            if (disposing)
            {                
                // Dispose managed resources.
                if (this.m_oDataPoints != null)
                {
                    foreach (DiagramDataPoint oDataPoint in this.m_oDataPoints)
                    {
                        oDataPoint.Dispose();
                    }
                    this.m_oDataPoints.Clear();
                    this.m_oDataPoints = null;
                }
            }
        }

        #endregion

        #endregion
    }
}
