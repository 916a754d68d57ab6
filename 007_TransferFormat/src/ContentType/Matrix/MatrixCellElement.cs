using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace TransferFormat.ContentType.Matrix
{
	/// <summary>
	/// A cell of a matrix holding its own child elements plus the two lines bounding it; position
	/// comes from GridRow and GridColumn.
	/// </summary>
	[Serializable()]
	public class MatrixCellElement : DisplayElement, INotifyPropertyChanged
	{
		/// <summary>List of elements in the cell</summary>
		private ObservableCollection<ExerciseElement> m_oCellElements;
		/// <summary>Horizontal matrix line</summary>
		private MatrixLineElement m_oHorizontalLine;
		/// <summary>Vertical matrix line</summary>
		private MatrixLineElement m_oVerticalLine;
		/// <summary>iMaxElementRows</summary>
		private int m_iMaxElementRows;
		/// <summary>iMaxElementColumns</summary>
		private int m_iMaxElementColumns = 1;
		
		/// <summary>Creates a new matrix cell element</summary>
		public MatrixCellElement()
		{

		}

		/// <summary>Creates a new matrix cell element</summary>
		/// <param name="iRow"></param>
		/// <param name="iColumn"></param>
		/// <param name="oHorizontalLine"></param>
		/// <param name="oVerticalLine"></param>
		public MatrixCellElement(int iRow, int iColumn, MatrixLineElement oHorizontalLine, MatrixLineElement oVerticalLine, string strTempPath) : this()
		{
			// Only this constructor creates the element list; the parameterless one used for
			// loading relies on the serializer to supply it.
			m_oCellElements = new ObservableCollection<ExerciseElement>();
			GridRow = iRow;
			GridColumn = iColumn;
			// Fields are set directly, so no handlers are attached to the lines given here; line
			// changes are not forwarded until the properties are set.
			m_oHorizontalLine = oHorizontalLine;
			m_oVerticalLine = oVerticalLine;
			m_strTempPath = strTempPath;
		}

		#region properties
		[XmlIgnore]
		public MatrixLineElement HorizontalLine
		{
			get
			{
				return m_oHorizontalLine;
			}
			set
			{
				if (m_oHorizontalLine != null)
				{
					m_oHorizontalLine.PropertyChanged -= m_oHorizontalLine_PropertyChanged;
				}
				m_oHorizontalLine = value;
	            OnPropertyChanged(@"HorizontalLine");
				if (m_oHorizontalLine != null)
				{
					m_oHorizontalLine.PropertyChanged += m_oHorizontalLine_PropertyChanged;
				}
			}
		}

		void m_oHorizontalLine_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(@"HorizontalLine");
		}

		[XmlIgnore]
		public MatrixLineElement VerticalLine
		{
			get
			{
				return m_oVerticalLine;
			}
			set
			{
				if (m_oVerticalLine != null)
				{
					m_oVerticalLine.PropertyChanged -= m_oVerticalLine_PropertyChanged;
				}
				m_oVerticalLine = value;
				OnPropertyChanged(@"VerticalLine");
				if (m_oVerticalLine != null)
				{
					m_oVerticalLine.PropertyChanged += m_oVerticalLine_PropertyChanged;
				}
			}
		}

		void m_oVerticalLine_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(@"VerticalLine");
		}
		/// <summary>List of elements in the cell</summary>
		[XmlArray(Order = 1)]
		public ObservableCollection<ExerciseElement> CellElements
		{
			get
			{
				return m_oCellElements;
			}
			set
			{
				m_oCellElements = value;
				OnPropertyChanged(@"CellElements");
			}
		}

		/// <summary>Defines the number of rows the CellElements can uses. 1 is the default, and meens no multirow</summary>
		[XmlElement(Order = 2)]
		public int MaxElementRows
		{
			get
			{
				return m_iMaxElementRows;
			}
			set
			{
				if (m_iMaxElementRows != value)
				{
					m_iMaxElementRows = value;
					OnPropertyChanged(@"MaxElementRows");
				}
			}
		}

		/// <summary>Defines the number of columns the CellElements can uses. 1 is the default, and meens no multiColumn</summary>
		[XmlElement(Order = 3)]
		public int MaxElementColumns
		{
			get
			{
				return m_iMaxElementColumns;
			}
			set
			{
				if (m_iMaxElementColumns != value)
				{
					m_iMaxElementColumns = value;
					OnPropertyChanged(@"MaxElementColumns");
				}
			}
		}
        #endregion

        #region resources
        /// <summary>Compress the resources assigned to this element. All resources were copied into the temporary directory before</summary>
        /// <param name="oExerciseChain">Exercisechain with element to compress</param>
        /// <param name="iMaxWidth">Maximum width of exercise or target container</param>
        /// <param name="iMaxHeight">Maximum height of exercise or target container</param>
        /// <param name="oSizeKind">Together with the widthpercentage or height percentage the maximum bounds of the displayelement could be calculated.</param>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, System.Windows.Media.Stretch oStretch)
		{
			if (m_oCellElements.Count > 0)
			{
				// When several rows or columns are used, each child gets an equal share of the
				// cell, e.g. 600 pixels wide with 3 elements gives 200 each; a value of 0 rows,
				// the unset default, counts as one row.
				int iMaxWidthElement = MaxElementColumns == 1 ? iMaxWidth : iMaxWidth / m_oCellElements.Count;
				int iMaxHeightElement = MaxElementRows <= 1 ? iMaxHeight : iMaxHeight / m_oCellElements.Count;
				foreach (ExerciseElement oElement in m_oCellElements)
				{
					oElement.CompressResources(oExerciseChain, iMaxWidthElement, iMaxHeightElement, oSizeKind, oStretch);
				}
			}
		}

		/// <summary>Copy all files of this instance from the temp directory into the package
		/// If an error occures, the temp file will be deleted and the reference nulled
		/// Always use <code>Validate(bWarnings)</code> to check, if any error occures
		/// </summary>
		/// <param name="oExerciseChain">Exercisechain with element to copy</param>
		/// <param name="oPackage">Target package</param>
		/// <returns>Returns true, if all resources are copied</returns>
        public override Boolean CopyResourcesToPackage(ExerciseChain oExerciseChain, System.IO.Packaging.Package oPackage)
        {
            // The base result is ignored; only the children decide the return value.
            base.CopyResourcesToPackage(oExerciseChain, oPackage);
            Boolean bRetVal = true;
			foreach (ExerciseElement oCellElement in m_oCellElements)
			{
                // All children are copied even after one fails, so one missing resource does not
                // stop the rest.
                if (!oCellElement.CopyResourcesToPackage(oExerciseChain, oPackage))
                {
                    bRetVal = false;
                }
			}
            return bRetVal;
        }

		/// <summary>Extract all resource files from the package and copy them to the temporary path </summary>
		/// <param name="oPackage">Resource package</param>
		/// <param name="strTempPath">Target path</param>
		public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, System.IO.Packaging.Package oPackage, string strTempPath)
		{
			base.CopyResourcesToTemp(oExerciseChain, oPackage, strTempPath);
			foreach (ExerciseElement oCellElement in m_oCellElements)
			{
				// Children receive the cell's own temp path, not the one passed in.
				oCellElement.CopyResourcesToTemp(oExerciseChain, oPackage, m_strTempPath);
			}
		}
		#endregion
		#region deserialization
		public override void OnAfterDeserialize()
		{
			base.OnAfterDeserialize();
			// The serializer calls this only on the cell, so children are notified here in turn.
			foreach (ExerciseElement oCellElement in m_oCellElements)
			{
				oCellElement.OnAfterDeserialize();
			}
		}
		#endregion

		#region destruction

		/// <summary>Dispose the referenced objects</summary>
		/// <param name="disposing">Is called from the dispose method.</param> 
		protected override void Dispose(bool disposing)
		{
			// The children in CellElements are not disposed here.
			base.Dispose(disposing);

			if (disposing)
			{
				if (m_oVerticalLine != null)
				{
					m_oVerticalLine.PropertyChanged -= m_oVerticalLine_PropertyChanged;
				}
				if (m_oHorizontalLine != null)
				{
					m_oHorizontalLine.PropertyChanged -= m_oHorizontalLine_PropertyChanged;
				}
			}
		}
		#endregion destruction

		#region copy
		public override ExerciseElement Copy()
		{
			MatrixCellElement oCopy = new MatrixCellElement();
			DoCopy(oCopy);
			return oCopy;
		}

		protected void DoCopy(MatrixCellElement oCopy)
		{
			base.DoCopy(oCopy);

			if (!object.ReferenceEquals(m_oHorizontalLine, null))
			{
				// Lines are deep copied so the copy never shares a line with the original;
				// handlers are not attached on the copy.
				oCopy.m_oHorizontalLine = m_oHorizontalLine.Copy() as MatrixLineElement;
			}
			if (!object.ReferenceEquals(m_oVerticalLine, null))
			{
				oCopy.m_oVerticalLine = m_oVerticalLine.Copy() as MatrixLineElement;
			}
			oCopy.m_iMaxElementRows = m_iMaxElementRows;
			oCopy.m_iMaxElementColumns = m_iMaxElementColumns;
			// A fresh list is built so adding to or removing from the copy's cell leaves the
			// original untouched.
			oCopy.m_oCellElements = new ObservableCollection<ExerciseElement>();
			foreach (ExerciseElement oCellElement in m_oCellElements)
			{
				oCopy.m_oCellElements.Add(oCellElement.Copy());
			}
		}
		#endregion

		#region prepare to print

		/// <summary>Modify the visualisation to prepare an ouput</summary>
		/// <param name="bHideSolution">Hide the solutions of this element</param>
		/// <param name="bHideBackground">Hide the background images or colours</param>
		/// <param name="bFontsBlack">Set all font colours to black</param>
		public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
		{
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
			foreach (ExerciseElement oCellElement in m_oCellElements)
			{
				oCellElement.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
			}
		}

		#endregion prepare to print

		#region merge
		
		/// <summary>Merge an object from another target</summary>
		/// <param name="oMergeobject">Object to merge</param>
		public override void Merge(ExerciseElement oMergeobject)
		{
			DoMerge(oMergeobject as MatrixCellElement);
		}

		/// <summary>Merge helper</summary>
		/// <param name="oMergeobject"></param>
		protected void DoMerge(MatrixCellElement oMergeobject)
		{
			if (oMergeobject == null)
			{
				throw new ArgumentNullException(@"oMergeobject");
			}
			base.DoMerge(oMergeobject);
			if (object.ReferenceEquals(oMergeobject.m_oHorizontalLine,null))
			{
				if (!object.ReferenceEquals(m_oHorizontalLine, null))
				{
					HorizontalLine = null;
				}
			}
			else if (!object.Equals(m_oHorizontalLine, null))
			{
				m_oHorizontalLine.Merge(oMergeobject.m_oHorizontalLine);
			}
			else
			{
				// A missing line is created from a copy so the two cells never share a line
				// instance.
				HorizontalLine = oMergeobject.m_oHorizontalLine.Copy() as MatrixLineElement;
			}
			if (object.ReferenceEquals(oMergeobject.m_oVerticalLine, null))
			{
				if (!object.ReferenceEquals(m_oVerticalLine, null))
				{
					VerticalLine = null;
				}
			}
			else if (!object.Equals(m_oVerticalLine, null))
			{
				m_oVerticalLine.Merge(oMergeobject.m_oVerticalLine);
			}
			else
			{
				VerticalLine = oMergeobject.m_oVerticalLine.Copy() as MatrixLineElement;
			}
			if (oMergeobject.m_iMaxElementRows != m_iMaxElementRows)
			{
				MaxElementRows = oMergeobject.m_iMaxElementRows;
			}
			if (oMergeobject.m_iMaxElementColumns != m_iMaxElementColumns)
			{
				// CellElements are not merged; the children of this cell are kept as they are.
				MaxElementColumns = oMergeobject.m_iMaxElementColumns;
			}
		}
		#endregion merge

		#region groups
		/// <summary>Search for an Igroupable target in the contents</summary>
		/// <param name="oTarget">Name of target</param>
		/// <returns>Returns the target or null if not found</returns>
		internal IGroupable GetGroupableByName(string strName)
		{
			foreach (ExerciseElement oCellElement in m_oCellElements)
			{
				IGroupable oGroupableTarget = oCellElement as IGroupable;
				// Only direct children are searched; the first element with a matching name wins,
				// and null is returned when none matches.
				if (!object.ReferenceEquals(oGroupableTarget, null) && string.Equals(oGroupableTarget.Name, strName))
				{
					return oGroupableTarget;
				}
			}
			return null;
		}
		#endregion
	}
}
