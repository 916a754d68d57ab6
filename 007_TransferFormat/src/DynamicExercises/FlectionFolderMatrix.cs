/*
 * Stores a grid of FlectionFolderMatrixElement cells addressed by a column label and a row label,
 * and raises PropertyChanged when a property is replaced. Insert looks up each label and appends
 * it if it is missing. AddValue then writes the cell at [column index, row index] and calls
 * ResizeArray to enlarge the grid when that index lies outside it. The rectangular grid is
 * excluded from XML, and Values4Serialize carries the same cells as a jagged array. The label
 * lists and the grid must exist before Insert or IsEmpty is used, which only the two-argument
 * constructor ensures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Xml.Serialization;

namespace TransferFormat.DynamicExercises
{
    [Serializable]
    public class FlectionFolderMatrix : INotifyPropertyChanged
    {
        #region Variables

        private string m_strColumnAttributeGroup;
        private string m_strRowAttributeGroup;
        /// <summary>
        /// Column labels in insertion order; a label's position is the first index into m_oValues.
        /// </summary>
        private List<string> m_oColumnAttributes;
        /// <summary>
        /// Row labels; a label's position is the second index into m_oValues, and when duplicate
        /// rows are allowed the same label can occur several times.
        /// </summary>
        private List<string> m_oRowAttributes;
        private string m_strMatrixName;
        /// <summary>
        /// Cells indexed as [column, row]. The two-argument constructor creates a 1x1 grid, and the
        /// parameterless one leaves this null until Values or Values4Serialize is assigned.
        /// </summary>
        private FlectionFolderMatrixElement[,] m_oValues;

        #endregion Variables

        /// <summary>
        /// NonSerialized on the compiler-generated backing field keeps event subscribers out of
        /// binary serialization of the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors

        /// <summary>
        /// Leaves both label lists and the grid null, so they must be assigned through the property
        /// setters before Insert or IsEmpty is called.
        /// </summary>
        public FlectionFolderMatrix()
        {
        }
        /// <summary>
        /// The parameters are in row-then-column order. The grid starts with one null cell, which
        /// IsEmpty reports as empty.
        /// </summary>
        public FlectionFolderMatrix(string strRowAttributeGroup, string strColumnAttributeGroup)
        {
            this.m_strColumnAttributeGroup = strColumnAttributeGroup;
            this.m_strRowAttributeGroup = strRowAttributeGroup;
            this.m_oColumnAttributes = new List<string>();
            this.m_oRowAttributes = new List<string>();
            this.m_oValues = new FlectionFolderMatrixElement[1, 1];
        }
        #endregion Constructors

        #region Properties

        [XmlElement(Order = 1)]
        public string ColumnAttributeGroup
        {
            get { return m_strColumnAttributeGroup; }
            set
            {
                if (this.m_strColumnAttributeGroup != value)
                {
                    m_strColumnAttributeGroup = value;
                    OnPropertyChanged("ColumnAttributeGroup");
                }
            }
        }
        
        [XmlElement(Order = 2)]
        public string RowAttributeGroup
        {
            get { return m_strRowAttributeGroup; }
            set
            {
                if (this.m_strRowAttributeGroup != value)
                {
                    m_strRowAttributeGroup = value;
                    OnPropertyChanged("RowAttributeGroup");
                }
            }
        }

        /// <summary>
        /// The setter compares by reference, so assigning the same list instance again raises no
        /// notification.
        /// </summary>
        [XmlArray(Order = 3)]
        public List<string> ColumnAttributes
        {
            get { return m_oColumnAttributes; }
            set
            {
                if (this.m_oColumnAttributes != value)
                {
                    m_oColumnAttributes = value;
                    OnPropertyChanged("ColumnAttributes");
                }
            }
        }

        [XmlArray(Order = 4)]
        public List<string> RowAttributes
        {
            get { return m_oRowAttributes; }
            set
            {
                if (this.m_oRowAttributes != value)
                {
                    m_oRowAttributes = value;
                    OnPropertyChanged("RowAttributes");
                }
            }
        }

        [XmlElement(Order = 5)]
        public string MatrixName
        {
            get { return m_strMatrixName; }
            set
            {
                if (this.m_strMatrixName != value)
                {
                    m_strMatrixName = value;
                    OnPropertyChanged("MatrixName");
                }
            }
        }

        [XmlIgnore()]
        public FlectionFolderMatrixElement[,] Values
        {
            get { return m_oValues; }
            set
            {
                if (this.m_oValues != value)
                {
                    m_oValues = value;
                    OnPropertyChanged("Values");
                }
            }
        }

        /// <summary>
        /// The getter copies the grid into a jagged array whose outer index is the column: a 2x3
        /// grid becomes two inner arrays of three cells each. It returns null when there is no
        /// grid.
        /// </summary>
        [XmlArray(Order = 6)]
        public FlectionFolderMatrixElement[][] Values4Serialize
        {
            get
            {
                FlectionFolderMatrixElement[][] oReturnValue;
                if (m_oValues != null)
                {
                    oReturnValue = new FlectionFolderMatrixElement[m_oValues.GetLength(0)][];
                    for (int i = 0; i < m_oValues.GetLength(0); i++)
                    {
                        oReturnValue[i] = new FlectionFolderMatrixElement[m_oValues.GetLength(1)];
                        for (int j = 0; j < m_oValues.GetLength(1); j++)
                        {
                            oReturnValue[i][j] = m_oValues[i, j];
                        }
                    }
                    return oReturnValue;
                }
                return null;
            }
            set
            {
                // A null array sets the grid to null, and an empty outer array produces a 0x0
                // grid.
                if (value == null)
                {
                    m_oValues = null;
                }
                else if (value.Length == 0)
                {
                    m_oValues = new FlectionFolderMatrixElement[0, 0];
                }
                else
                {
                    // The second dimension comes from the first inner array, while the copy loop
                    // walks each inner array's own length.
                    m_oValues = new FlectionFolderMatrixElement[value.Length, value[0].Length];
                    for (int i = 0; i < value.Length; i++)
                    {
                        for (int j = 0; j < value[i].Length; j++)
                        {
                            m_oValues[i, j] = value[i][j];
                        }
                    }
                    
                    
                }
            }
        }

        [XmlIgnore()]
        public bool IsEmpty
        {
            get
            {
                // Empty means either no cells at all or exactly one null cell, which is the state
                // the two-argument constructor creates. A larger grid counts as non-empty even if
                // every cell is null. m_oValues must not be null.
                if (m_oValues.Length < 1 || ((m_oValues.Length == 1) && (m_oValues[0, 0] == null)))
                    return true;
                return false;
            }
        }
        #endregion Properties

        /// <summary>
        /// With bAllowDoubleRowAttributes set, the row label is always appended, so every such
        /// insert gets a new row even when the label already exists. Otherwise an existing row
        /// label is reused. [Optional] makes the flag false when it is omitted. Example on a fresh
        /// matrix: Insert("A","x",e) stores e at [0,0]. Insert("B","x",f) then appends column B,
        /// reuses row x, and grows the grid from 1x1 to 2x1 to store f at [1,0].
        /// </summary>
        public void Insert(String strColumn, String strRow, FlectionFolderMatrixElement oValue, [Optional]bool bAllowDoubleRowAttributes)
        {
            int iColumnAttribute = m_oColumnAttributes.IndexOf(strColumn);
            if (iColumnAttribute == -1)
            {
                m_oColumnAttributes.Add(strColumn);
                if (bAllowDoubleRowAttributes)
                {
                    m_oRowAttributes.Add(strRow);
                    AddValue(m_oColumnAttributes.Count - 1, m_oRowAttributes.Count - 1, oValue);
                }
                else
                {
                    int iRowAttribute = m_oRowAttributes.IndexOf(strRow);
                    if (iRowAttribute == -1)
                    {
                        m_oRowAttributes.Add(strRow);
                        iRowAttribute = m_oRowAttributes.Count - 1;
                    }
                    AddValue(m_oColumnAttributes.Count - 1, iRowAttribute, oValue);
                }
            }
            else
            {
                if (bAllowDoubleRowAttributes)
                {
                    m_oRowAttributes.Add(strRow);
                    AddValue(iColumnAttribute, m_oRowAttributes.Count - 1, oValue);
                }
                else
                {
                    int iRowAttribute = m_oRowAttributes.IndexOf(strRow);
                    if (iRowAttribute == -1)
                    {
                        m_oRowAttributes.Add(strRow);
                        AddValue(iColumnAttribute, m_oRowAttributes.Count - 1, oValue);
                    }
                    else
                    {
                        AddValue(iColumnAttribute, iRowAttribute, oValue);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the cell directly when [iColumn, iRow] is inside the grid and otherwise calls
        /// ResizeArray. When rows grow, the column size is kept at least the column label count,
        /// and when columns grow, the row size is kept at least the row label count.
        /// </summary>
        private void AddValue(int iColumn, int iRow, FlectionFolderMatrixElement oValue)
        {
            if (m_oValues.GetLength(0) > iColumn)
            {
                if (m_oValues.GetLength(1) > iRow)
                {
                    m_oValues[iColumn, iRow] = oValue;
                }
                else
                {
                    m_oValues = ResizeArray(m_oValues, Math.Max(iColumn, m_oColumnAttributes.Count - 1), iRow);
                    m_oValues[iColumn, iRow] = oValue;
                }
            }
            else
            {
                m_oValues = ResizeArray(m_oValues, iColumn, Math.Max(iRow, m_oRowAttributes.Count - 1));
                m_oValues[iColumn, iRow] = oValue;
            }
        }

        /// <summary>
        /// The arguments are the highest indices needed, not sizes, so the new grid is (iColumn+1)
        /// x (iRow+1). Old cells keep their positions, new cells are null, and the copy reads from
        /// the clone.
        /// </summary>
        private FlectionFolderMatrixElement[,] ResizeArray(FlectionFolderMatrixElement[,] oArray2Resize, int iColumn, int iRow)
        {
            FlectionFolderMatrixElement[,] oArray = oArray2Resize.Clone() as FlectionFolderMatrixElement[,];
            oArray2Resize = new FlectionFolderMatrixElement[iColumn + 1, iRow + 1];
            for (int i = 0; i < oArray.GetLength(0); i++)
            {
                for (int j = 0; j < oArray.GetLength(1); j++)
                {
                    oArray2Resize[i, j] = oArray[i, j];
                }
            }
            return oArray2Resize;
        }

        /// <summary>
        /// PropertyChanged is null when there are no subscribers, which is why it is checked before
        /// the call.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

    }
}
