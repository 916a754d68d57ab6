using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;
using System.IO.Packaging;

namespace TransferFormat.ContentType.Matrix
{
    /// <summary>
    /// Grid of Rows x Columns cells. RowSizes and ColumnSizes always hold one entry per row or
    /// column, and divider lines are kept in their own list, separate from the cells.
    /// </summary>
    [Serializable]
    public class MatrixElement : DisplayElement
    {
        private int m_iColumns;
        private int m_iRows;
        private ObservableCollection<MatrixCellElement> m_oCells;
        private ObservableCollection<BindableDoubleValue> m_oRowSizes;
        private ObservableCollection<BindableDoubleValue> m_oColumnSizes;
        private ObservableCollection<MatrixLineElement> m_oLines;
        private bool m_bIdenticalRowHeight;
        private bool m_bIdenticalColumnWidth;

        /// <summary>
        /// Konstruktor f82r XML-Serialisierung
        /// </summary>
        public MatrixElement()
        {
            //sorgt daf82r, dass wir auch nach der Desarialisierung eine Liste da haben
            RowSizes = new ObservableCollection<BindableDoubleValue>();
            // Both size lists must exist before SetRowValue and SetColumnValue run, because those
            // methods resize the lists. Creating them here also means an instance built by the XML
            // serializer starts with lists.
            ColumnSizes = new ObservableCollection<BindableDoubleValue>();
        }

        /// <summary>
        /// A null oCellElements leaves the grid empty. If either dimension is zero, the cell count
        /// is not checked.
        /// </summary>
        public MatrixElement(int iRows, int iCols, List<MatrixCellElement> oCellElements, string strTempPath, Exercise oParentExercise)
            : this()
        {
            // The parent exercise and temp path are set before the row and column counts, so they
            // are in place when the rest of the constructor runs.
            this.Exercise = oParentExercise;
            m_strTempPath = strTempPath;

            // Example: 3 rows and 4 columns need exactly 12 cells. A 0x4 grid accepts any number
            // of cells.
            if (oCellElements != null && iRows * iCols != 0 && iRows * iCols != oCellElements.Count)
            { 
                throw new ArgumentException("Die Anzahl an ZellObjekten im Parameter oCellElements entspricht nicht der Produkt von iRows * iCols");
            }

            //einfach nur den Werte setzen w他re leichtsinnig.
            SetRowValue(iRows);
            SetColumnValue(iCols);

            // The cell list is always a fresh copy. Later changes to the caller's list do not
            // reach this element.
            m_oCells = new ObservableCollection<MatrixCellElement>();
            // The line list is assigned through the Lines setter, so the CollectionChanged handler
            // is attached to it here.
            Lines = new ObservableCollection<MatrixLineElement>();

            if (oCellElements != null)
            {
                foreach (MatrixCellElement oCell in oCellElements)
                {
                    m_oCells.Add(oCell);
                }
            }            
        }

        #region Properties
        /// <summary>
        /// The XmlArray orders put the size lists ahead of Rows and Columns in the XML. The
        /// serializer fills the lists first, and the Rows and Columns setters then trim or pad them
        /// to the count.
        /// </summary>
        [XmlArray(Order=1)]
        public ObservableCollection<BindableDoubleValue> RowSizes
        {
            get
            {
                return m_oRowSizes;
            }
            set
            {
                // Handlers are detached from the old list and its items, so a replaced list no
                // longer raises RowSizes changes on this element.
                if (m_oRowSizes != null)
                {
                    m_oRowSizes.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oRowSizes_CollectionChanged);

                    //evtl. noch ein paar Aufr鋖mer von der alten Liste entfernen
                    foreach (BindableDoubleValue oRowValue in m_oRowSizes)
                        oRowValue.PropertyChanged -= oRowValue_PropertyChanged;
                }

                m_oRowSizes = value;

                // The change is raised before the item handlers are attached. A listener that
                // edits entries during this notification is not yet tracked.
                OnPropertyChanged("RowSizes");

                //Aufr鋖mer an der neuen Liste anmelden
                if (m_oRowSizes != null)
                {
                    // Each entry is watched so that an edit to a single height also raises
                    // RowSizes.
                    foreach (BindableDoubleValue oRowValue in m_oRowSizes)
                        oRowValue.PropertyChanged += oRowValue_PropertyChanged;
                }
                   
                m_oRowSizes.CollectionChanged += new NotifyCollectionChangedEventHandler(m_oRowSizes_CollectionChanged);
            }
        }

        [XmlArray(Order=2)]
        public ObservableCollection<BindableDoubleValue> ColumnSizes
        {
            get
            {
                return m_oColumnSizes;
            }
            set
            {
                // Same handling as for RowSizes: the old list and its entries are unhooked before
                // the new list is hooked.
                if (m_oColumnSizes != null)
                {
                    m_oColumnSizes.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oColumnSizes_CollectionChanged);

                    //evtl. noch ein paar Aufr鋖mer von der alten Liste entfernen
                    foreach (BindableDoubleValue oColumnValue in m_oColumnSizes)
                        oColumnValue.PropertyChanged -= oColumnValue_PropertyChanged;
                }

                m_oColumnSizes = value;

                OnPropertyChanged("ColumnSizes");

                //Aufr鋖mer an der neuen Liste anmelden
                if (m_oColumnSizes != null)
                {
                    foreach (BindableDoubleValue oColumnValue in m_oColumnSizes)
                        oColumnValue.PropertyChanged += oColumnValue_PropertyChanged;
                }

                m_oColumnSizes.CollectionChanged += new NotifyCollectionChangedEventHandler(m_oColumnSizes_CollectionChanged);
            }
        }

        [XmlElement(Order=3)]
        public int Rows
        {
            get
            {
                return m_iRows;
            }
            set
            {
                // Setting the count resizes RowSizes at the same time. Removed rows drop their
                // heights from the end, and added rows get height 0.0.
                SetRowValue(value);
                OnPropertyChanged("Rows");
            }
        }

        [XmlElement(Order = 4)]
        public int Columns
        {
            get
            {
                return m_iColumns;
            }
            set
            {
                // Setting the count resizes ColumnSizes at the same time, trimming from the end or
                // padding with 0.0.
                SetColumnValue(value);
                OnPropertyChanged("Columns");
            }
        }

        /// <summary>
        /// Cells are not watched for changes, unlike the size lists and the lines.
        /// </summary>
        [XmlArray(Order=5)]
        public ObservableCollection<MatrixCellElement> Cells
        {
            get
            {
                return m_oCells;
            }
            set
            {
                m_oCells = value;
                OnPropertyChanged("Cells");
            }
        }

        [XmlArray(Order = 6)]
        public ObservableCollection<MatrixLineElement> Lines
        {
            get
            {
                return m_oLines;
            }
            // Only line lists assigned through this setter trigger the cell relinking in
            // m_oLines_CollectionChanged.
            set
            {
                if (m_oLines != null)
                {
                    m_oLines.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oLines_CollectionChanged);
                }

                m_oLines = value;

                if (m_oLines != null)
                {
                    m_oLines.CollectionChanged += new NotifyCollectionChangedEventHandler(m_oLines_CollectionChanged);
                }
                
                
                OnPropertyChanged("Lines");
            }
        }

        /// <summary>
        /// This value is only stored. Setting it does not change the RowSizes entries.
        /// </summary>
        [XmlElement(Order=7)]
        public bool IdenticalRowHeight
        {
            get
            {
                return m_bIdenticalRowHeight;
            }
            set
            {   
                m_bIdenticalRowHeight = value;
                OnPropertyChanged("IdenticalRowHeight");
            }
        }

        [XmlElement(Order=8)]
        public bool IdenticalColumnWidth
        {
            get
            {
                return m_bIdenticalColumnWidth;
            }
            set
            {
                m_bIdenticalColumnWidth = value;
                OnPropertyChanged("IdenticalColumnWidth");
            }
        }
        #endregion

        #region EventHandler und Methoden
        
        /// <summary>
        /// Moves the value watcher from removed entries to added ones. Without this, new rows would
        /// not report height edits. A Reset event carries no OldItems, so cleared entries keep
        /// their handler.
        /// </summary>
        private void m_oRowSizes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //die Collection ver鋘dert, neue Aufr鋖mer installieren und die alten entfernen
            if (e.OldItems != null)
            {
                foreach (BindableDoubleValue oRowValue in e.OldItems)
                    oRowValue.PropertyChanged -= oRowValue_PropertyChanged;
            }

            if (e.NewItems != null)
            {
                foreach (BindableDoubleValue oRowValue in e.NewItems)
                    oRowValue.PropertyChanged += oRowValue_PropertyChanged;
            }
        }

        private void m_oColumnSizes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //die Collection ver鋘dert, neue Aufr鋖mer installieren und die alten entfernen
            if (e.OldItems != null)
            {
                foreach (BindableDoubleValue oColumnValue in e.OldItems)
                    oColumnValue.PropertyChanged -= oColumnValue_PropertyChanged;
            }

            if (e.NewItems != null)
            {
                foreach (BindableDoubleValue oColumnValue in e.NewItems)
                    oColumnValue.PropertyChanged += oColumnValue_PropertyChanged;
            }
        }

        private void oRowValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property change on an entry is ignored, and only DoubleValue edits are
            // forwarded.
            if (e.PropertyName.Equals("DoubleValue"))
                OnPropertyChanged("RowSizes");
        }

        private void oColumnValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("DoubleValue"))
                OnPropertyChanged("ColumnSizes");
        }        

        /// <summary>
        /// The whole line list is walked again on every change. Each line is attached to the cells
        /// it borders, because the cells hold the references used for display.
        /// </summary>
        void m_oLines_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (MatrixCellElement oCell in this.Cells)
                {
                    if (e.OldItems.Contains(oCell.VerticalLine))
                        oCell.VerticalLine = null;
                    if (e.OldItems.Contains(oCell.HorizontalLine))
                        oCell.HorizontalLine = null;
                }
            }

            //Da die Linien in einer eigenen Collection verwaltet werden, m躡sen
            //wir bei ?derungen an der Collection die CellElement ?dern, da diese
            //ja die eigentliche referenz auf die Linie h鋖t.
            foreach (MatrixLineElement oLine in this.Lines)
            {
                // Line coordinates use the doubled grid, where cell c lies at 2c and the divider
                // before it at 2c-1. A line with GridRow 0 is applied to every row. Example:
                // GridColumn 3 gives cell column (3+1)/2 = 2.
                if (oLine.GridRow == 0)
                {
                    // i steps through the even positions 0, 2, ..., 2*Rows-2, and i/2 gives rows 0
                    // to Rows-1.
                    for (int i = 0; i < this.Rows * 2 - 1; i+=2)
                    {
                        MatrixCellElement oCell = GetExistingCellElement(i/2, (oLine.GridColumn + 1) / 2);
                        // Positions without a cell object are skipped.
                        if (oCell != null)
                        {
                            oCell.VerticalLine = oLine;
                        }
                    }
                }

                // A line with GridColumn 0 spans all columns. Example: GridRow 1 gives cell row
                // (1+1)/2 = 1.
                if (oLine.GridColumn == 0)
                {
                    for (int j = 0; j < this.Columns * 2 - 1; j+=2)
                    {
                        MatrixCellElement oCell = GetExistingCellElement((oLine.GridRow + 1) / 2, j/2);
                        if (oCell != null)
                        {
                            oCell.HorizontalLine = oLine;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The count is set before the list is resized, and entries are always removed or added at
        /// the end. Example: going from 5 to 3 rows drops the last two heights.
        /// </summary>
        private void SetRowValue(int iValue)
        {
            m_iRows = iValue;

            //Liste der Zeilengr鲞en an die Anzahl anpassen
            while (m_oRowSizes.Count > iValue)
                m_oRowSizes.RemoveAt(m_oRowSizes.Count - 1);
           
            while (m_oRowSizes.Count < iValue)
                m_oRowSizes.Add(new BindableDoubleValue(0.0));
        }

        private void SetColumnValue(int iValue)
        {
            m_iColumns = iValue;

            while (m_oColumnSizes.Count > iValue)
                m_oColumnSizes.RemoveAt(m_oColumnSizes.Count - 1);

            while (m_oColumnSizes.Count < iValue)
                m_oColumnSizes.Add(new BindableDoubleValue(0.0));
        }

        /// <summary>
        /// Gibt die MatrixLineElement vor der angegebenen Spalte zur満k. 
        /// Wenn keines existiert, wird null als Wert zur満kgegeben. Es kann auch
        /// ein MatrixLineElement f黵 die R鋘der abgerufen werden, also die Werte
        /// 0 und Columns sind g黮tig.
        /// </summary>
        /// <param name="iBeforeCol"></param>
        /// <returns></returns>
        public MatrixLineElement GetVerticalLineElement(int iBeforeCol)
        {
            // Example: the line before column 2 has GridColumn 3. The left border (0) maps to -1,
            // and the right border (Columns) maps to 2*Columns-1.
            foreach (MatrixLineElement oLine in this.Lines)
            {
                //Die eigentlichen Spaltennummern sind die GridColumn-Werte geteilt durch 2;
                if (oLine.Orientation == LineOrientation.Vertical &&
                    oLine.GridColumn == iBeforeCol * 2 - 1)
                {
                    return oLine;
                }
            }

            return null;
        }

        /// <summary>
        /// Gibt die MatrixLineElement vor der angegebenen Zeile zur満k. 
        /// Wenn keines existiert, wird null als Wert zur満kgegeben. Es kann auch
        /// ein MatrixLineElement f黵 die R鋘der abgerufen werden, also die Werte
        /// 0 und Rows sind g黮tig.
        /// </summary>
        /// <param name="iBeforeRow"></param>
        /// <returns></returns>
        public MatrixLineElement GetHorizontalLineElement(int iBeforeRow)
        {
            // Example: the line before row 1 has GridRow 1, and the top border (0) maps to -1.
            foreach (MatrixLineElement oLine in this.Lines)
            {
                //Die eigentlichen Zeilennummern sind die GridRow-Werte geteilt durch 2;
                if (oLine.Orientation == LineOrientation.Horizontal &&
                    oLine.GridRow == iBeforeRow * 2 - 1)
                {
                    return oLine;
                }
            }

            return null;
        }

        /// <summary>
        /// Gibt die MatrixCellElement f黵 die angegebenen Zeile/Spalte zur満k.
        /// Wenn keines existiert, wird null als Wert zur満kgegeben.
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="iColumn"></param>
        /// <returns></returns>
        public MatrixCellElement GetExistingCellElement(int iRow, int iColumn)
        {
            // A linear search that returns the first match. If two cells share a position, the
            // later one is never found.
            foreach (MatrixCellElement oCell in this.Cells)
            {
                if (oCell.GridRow == iRow && oCell.GridColumn == iColumn)
                {
                    return oCell;
                }
            }

            return null;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Komprimiert Resourcen der Aufgabe, so dass diese eine bestimmte Gr鲞e nicht 黚erschreiten.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
        {
            //als maxwidth und maxheight den jeweils durchschnittlichen Wert einer Zelle nehmen
            int iCellMaxWidth = Columns != 0 ? iMaxWidth / Columns : iMaxWidth;
            // Each cell gets an equal share of the overall limit, using integer division. Example:
            // 800 wide with 3 columns gives 266 per cell.
            int iCellMaxHeight = Rows != 0 ? iMaxHeight / Rows : iMaxHeight;

            foreach (MatrixCellElement oCell in m_oCells)
            {
                oCell.CompressResources(oExerciseChain, iCellMaxWidth, iCellMaxHeight, oSizeKind, oStretch);
            }
        }

        /// <summary>
        /// Kopiert die Resourcen des Elements und aller Zellen in das Paket
        /// </summary>
        /// <param name="oExerciseChain"></param>
        /// <param name="oPackage"></param>
        /// <returns></returns>
        public override bool CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
        {
            // The base result is ignored. Only the cells decide the return value.
            base.CopyResourcesToPackage(oExerciseChain, oPackage);

            bool bAllResourcesCopied = true;
            foreach (MatrixCellElement oCell in m_oCells)
            {
                // Every cell is attempted even after one fails, so as many resources as possible
                // reach the package.
                if (!oCell.CopyResourcesToPackage(oExerciseChain, oPackage))
                {
                    bAllResourcesCopied = false;
                }
            }

            return bAllResourcesCopied;
        }

        public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage, string strTempPath)
        {
            base.CopyResourcesToTemp(oExerciseChain, oPackage, strTempPath);

            // The cells receive the stored m_strTempPath, not the strTempPath argument.
            foreach (MatrixCellElement oCellElement in m_oCells)
                oCellElement.CopyResourcesToTemp(oExerciseChain, oPackage, m_strTempPath);
        }

        public override void OnAfterDeserialize()
        {
            base.OnAfterDeserialize();

            foreach (MatrixCellElement oCellElement in m_oCells)
                oCellElement.OnAfterDeserialize();
        }

        /// <summary>
        /// Handlers are removed before the lists are cleared. Clearing raises CollectionChanged,
        /// and with a handler still attached that would fire during disposal. The line list itself
        /// is kept.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                //Aufr鋖mer l鰏chen und REferenzen ausr鋐en
                if (m_oLines != null)
                {
                    m_oLines.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oLines_CollectionChanged);
                }

                if(m_oRowSizes != null)
                {
                    m_oRowSizes.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oRowSizes_CollectionChanged);

                    foreach (BindableDoubleValue oValue in m_oRowSizes)
                        oValue.PropertyChanged -= oRowValue_PropertyChanged;

                    m_oRowSizes.Clear();
                    m_oRowSizes = null;
                }

                if(m_oColumnSizes != null)
                {
                    m_oColumnSizes.CollectionChanged -= new NotifyCollectionChangedEventHandler(m_oColumnSizes_CollectionChanged);

                    foreach (BindableDoubleValue oValue in m_oColumnSizes)
                        oValue.PropertyChanged -= oColumnValue_PropertyChanged;

                    m_oColumnSizes.Clear();
                    m_oColumnSizes = null;
                }
            }
        }

        public override ExerciseElement Copy()
        {
            MatrixElement element = new MatrixElement();
            DoCopy(element);
            return element;
        }

        /// <summary>
        /// The private fields apart from the line list are written directly, which skips the
        /// setters, their notifications and the resizing of the size lists.
        /// </summary>
        protected void DoCopy(MatrixElement oCopy)
        {
            base.DoCopy(oCopy);

            //Im Copy-Objekt来ann ja nichts anderes passiert ist, als im Original, daher kopieren wir auch innere Attribute
            oCopy.m_iRows = m_iRows;
            oCopy.m_iColumns = m_iColumns;
            oCopy.m_bIdenticalRowHeight = m_bIdenticalRowHeight;
            oCopy.m_bIdenticalColumnWidth = m_bIdenticalColumnWidth;

            // Cells and lines are copied deeply, so the copy shares no cell or line objects with
            // the original.
            oCopy.m_oCells = new ObservableCollection<MatrixCellElement>();
            foreach (MatrixCellElement oCell in m_oCells)
                oCopy.m_oCells.Add(oCell.Copy() as MatrixCellElement);

            // The copy's size lists come from the default constructor and are still empty here, so
            // each entry is added once. Adding through the list also hooks the copy's value
            // watchers.
            foreach (BindableDoubleValue oValueItem in m_oRowSizes)
                oCopy.m_oRowSizes.Add(oValueItem.Copy());

            foreach (BindableDoubleValue oValueItem in m_oColumnSizes)
                oCopy.m_oColumnSizes.Add(oValueItem.Copy());

            // The new line list is hooked to CollectionChanged through the Lines setter, so
            // changes to lines in the copy relink its cells.
            oCopy.Lines = new ObservableCollection<MatrixLineElement>();
            foreach (MatrixLineElement oLine in m_oLines)
                oCopy.m_oLines.Add(oLine.Copy() as MatrixLineElement);
        }

        /// <summary>
        /// Setzt Farben f黵 den gew黱schten Druckertyp
        /// oHideSolution: blendet L鰎hungen aus
        /// bHideBackground: blendet Hintergr黱de aus
        /// bFontcolorBlack: 師dert alle Schriftfarben zu Schwarz
        /// </summary>
        /// <param name="bHideSolution"></param>
        /// <param name="bHideBackground"></param>
        /// <param name="bFontcolorBlack"></param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            foreach (MatrixCellElement oCell in m_oCells)
            {
                oCell.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            }

            foreach (BindableDoubleValue oValueItem in m_oRowSizes)
                oValueItem.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            foreach (BindableDoubleValue oValueItem in m_oColumnSizes)
                oValueItem.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            foreach (MatrixLineElement oLine in m_oLines)
                oLine.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        /// <summary>
        /// 黚ernimmt die Werte des 黚ergebenen Objekts
        /// </summary>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // A non-MatrixElement argument becomes null and is rejected by DoMerge.
            DoMerge(oMergeobject as MatrixElement);
        }

        /// <summary>
        /// Only the two flags, the lengths of the size lists and the m_iRows and m_iColumns counts
        /// are adopted. Cells, lines and the size values themselves stay as they were.
        /// </summary>
        protected void DoMerge(MatrixElement oMergeobject)
        {
            if (oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);

            //erklasse die verwalteten Attribute f黵 sich mit dem 黚ergebenen Element gleich
            if (oMergeobject.m_bIdenticalRowHeight != m_bIdenticalRowHeight)
                this.IdenticalRowHeight = oMergeobject.m_bIdenticalRowHeight;
            if (oMergeobject.m_bIdenticalColumnWidth != m_bIdenticalColumnWidth)
                this.IdenticalColumnWidth = oMergeobject.m_bIdenticalColumnWidth;

            //die Zeilen-/Spalte-Anzahl an die des MergeObjekts anpassen
            while (oMergeobject.RowSizes.Count > m_oRowSizes.Count)
                m_oRowSizes.Add(new BindableDoubleValue(0.0));
                
            while (oMergeobject.RowSizes.Count < m_oRowSizes.Count)
                m_oRowSizes.RemoveAt(m_oRowSizes.Count - 1);

            while (oMergeobject.ColumnSizes.Count > m_oColumnSizes.Count)
                m_oColumnSizes.Add(new BindableDoubleValue(0.0));

            while (oMergeobject.ColumnSizes.Count < m_oColumnSizes.Count)
                m_oColumnSizes.RemoveAt(m_oColumnSizes.Count - 1);

            this.Rows = m_oRowSizes.Count;
            this.Columns = m_oColumnSizes.Count;
        }

        #endregion

        #region interne Hilfsfunktionen

        /// <summary>
        /// The cells are searched in list order, and the first hit wins.
        /// </summary>
        internal IGroupable GetGroupableByName(string strName)
        {
            IGroupable oFound;
            foreach (MatrixCellElement oElement in m_oCells)
            {
                oFound = oElement.GetGroupableByName(strName);
                // ReferenceEquals is used so that an overloaded == on the found type cannot affect
                // the null check.
                if (!object.ReferenceEquals(oFound, null))
                    return oFound;
            }

            return null;
        }

        #endregion

    }
}
