using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

using log4net;

using TransferFormat.Tools;

namespace TransferFormat.ContentType
{
	/// <summary>
	/// Description of Diagram.
	/// </summary>
	public class Diagram : InputElement, IDiagramData
	{
		#region Attributes
		/// <summary>
		/// Stores the log4NET logger.
		/// </summary>
		static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Kept as a WPF brush for binding; only the string form from BorderBrushForSerialize is
		/// written to XML, so the brush itself is marked XmlIgnore.
		/// </summary>
		private System.Windows.Media.SolidColorBrush m_oBorderBrush;

		private double m_dTextSize = 10.0;
		private string m_strTextFont = "Comic Sans MS";
		private System.Windows.FontWeight m_iTextBold = FontWeights.Normal;
		private System.Windows.FontStyle m_iTextItalic = FontStyles.Normal;
		private TextDecorationCollection m_iTextUnderline = new TextDecorationCollection();

		private System.Windows.Media.SolidColorBrush m_oGridColor;
		private System.Windows.Media.SolidColorBrush m_oAxisColor;
		private System.Windows.Media.SolidColorBrush m_oLabelColor;
		
		private bool m_bLocked;

		/// <summary>
		/// Default origin offset in pixels (x 60, y 40); Copy and Merge copy it as a value.
		/// </summary>
		private System.Windows.Point m_oOrigin = new System.Windows.Point(60.0, 40.0);

		private int m_iMarkerStepSizeX = 2;
		private int m_iMarkerStepSizeY = 2;
		private bool m_bContinuousLabelingX = true;
		private bool m_bContinuousLabelingY = true;
		/// <summary>
		/// NaN means no continuous step is set; ModifyForPrint resets it to NaN to hide values the
		/// student must fill in.
		/// </summary>
		private double m_dContinuousStepSizeX = Double.NaN; //times 10 ^ PixelPoint Diagram[0, 0] -> Diagram[10, 0] -> Diagram[20, 0]
		private double m_dContinuousStepSizeY = Double.NaN; //times 10 ^ PixelPoint Diagram[0, 0] -> Diagram[0, 10] -> Diagram[0, 20] 
		private bool m_bStudentLabelingX = true;
		private bool m_bStudentLabelingY = true;
		private bool m_bStudentLabelingMarkerX = true;
		private bool m_bStudentLabelingMarkerY = true;
		private string m_strXAxisLabel = String.Empty;
		private string m_strYAxisLabel = String.Empty;
		/// <summary>
		/// Data rows are owned by this diagram: Copy deep-copies them, Merge rebuilds the list and
		/// Dispose disposes and clears them.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<DiagramDataRow> m_oDataRows;
		
		private bool m_bCheckDiagramMode;
		

		#endregion Attributes
		
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Diagram"/> class.
		/// </summary>
		public Diagram()
		{
			// Defaults for a new diagram; the label colour is left null, and XML load can still
			// overwrite these through the *ForSerialize setters.
			BackgroundBrush = System.Windows.Media.Brushes.White;
			BorderBrush = System.Windows.Media.Brushes.Black;
			
			GridColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 127, 127, 127));
			AxisColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 84, 141, 212));
			// IsEditable is not serialized, so every loaded or copied diagram starts editable
			// until ModifyForPrint clears it.
			IsEditable = true;
			
			m_oDataRows = new System.Collections.ObjectModel.ObservableCollection<DiagramDataRow>(); 
			DataPointsVisible = true;
			DataPointXLabelsVisible = true;
			DataPointYLabelsVisible = true;
		}
		#endregion Constructor
		
		/// <summary>
		/// Gets or sets the BorderBrush property.
		/// </summary>
		[XmlIgnore]
		public System.Windows.Media.SolidColorBrush BorderBrush
		{
			get
			{
				return m_oBorderBrush;
			}
			set
			{
				m_oBorderBrush = value;
				OnPropertyChanged("BorderBrush");
			}
		}
		
		/// <summary>
		/// Gets or sets the BorderBrushForSerialize property.
		/// </summary>
		[XmlElement(Order = 1)]
		public string BorderBrushForSerialize
		{
			get
			{
				return SerializeServices.GetSolidColorBrushAsString(m_oBorderBrush);
			}
			set
			{
				// A null element read from XML gives a null brush instead of being parsed.
				if(value == null)
				{
					m_oBorderBrush = null;
					return;
				}
				m_oBorderBrush = SerializeServices.GetSolidColorBrushFromString(value);
			}
		}

		/// <summary>
		/// Gets or sets the GridColor property.
		/// </summary>
		[XmlIgnore]
		public System.Windows.Media.SolidColorBrush GridColor
		{
			get
			{
				return m_oGridColor;
			}
			set
			{
				m_oGridColor = value;
				OnPropertyChanged("GridColor");
			}
		}
		
		/// <summary>
		/// Gets or sets the GridColorForSerialize property.
		/// </summary>
		[XmlElement(Order = 2)]
		public string GridColorForSerialize
		{
			get
			{
				return SerializeServices.GetSolidColorBrushAsString(m_oGridColor);
			}
			set
			{
				if(value == null)
				{
					m_oGridColor = null;
					return;
				}
				
				m_oGridColor = SerializeServices.GetSolidColorBrushFromString(value);
			}
		}

		/// <summary>
		/// Gets or sets the AxisColor property.
		/// </summary>
		[XmlIgnore]
		public System.Windows.Media.SolidColorBrush AxisColor
		{
			get
			{
				return m_oAxisColor;
			}
			set
			{
				m_oAxisColor = value;
				OnPropertyChanged("AxisColor");
			}
		}
		
		/// <summary>
		/// Gets or sets the AxisColorForSerialize property.
		/// </summary>
		[XmlElement(Order = 3)]
		public string AxisColorForSerialize
		{
			get
			{
				return SerializeServices.GetSolidColorBrushAsString(m_oAxisColor);
			}
			set
			{
				if(value == null)
				{
					m_oAxisColor = null;
					return;
				}
				
				m_oAxisColor = SerializeServices.GetSolidColorBrushFromString(value);
			}
		}
		
		/// <summary>
		/// Gets or sets the LabelColor property.
		/// </summary>
		[XmlIgnore]
		public System.Windows.Media.SolidColorBrush LabelColor
		{
			get
			{
				return m_oLabelColor;
			}
			set
			{
				m_oLabelColor = value;
				OnPropertyChanged("LabelColor");
			}
		}

		/// <summary>
		/// Gets or sets the LabelColorForSerialize property.
		/// </summary>
		[XmlElement(Order = 4)]
		public string LabelColorForSerialize
		{
			get
			{
				return SerializeServices.GetSolidColorBrushAsString(m_oLabelColor);
			}
			set
			{
				if(value == null)
				{
					m_oLabelColor = null;
					return;
				}
				
				m_oLabelColor = SerializeServices.GetSolidColorBrushFromString(value);
			}
		}

		/// <summary>
		/// Gets or sets the TextSize property.
		/// </summary>
		[XmlElement(Order = 5)]
		public double TextSize
		{
			get
			{
				return m_dTextSize;
			}
			set
			{
				m_dTextSize = value;
				OnPropertyChanged("TextSize");
			}
		}
		
		/// <summary>
		/// Gets or sets the TextFont property.
		/// </summary>
		[XmlElement(Order = 6)]
		public string TextFont
		{
			get
			{
				return m_strTextFont;
			}
			set
			{
				m_strTextFont = value;
				OnPropertyChanged("TextFont");
			}
		}

		/// <summary>
		/// Gets or sets the TextBold property.
		/// </summary>
		[XmlIgnore]
		public System.Windows.FontWeight TextBold
		{
			get
			{
				return m_iTextBold;
			}
			set
			{
				m_iTextBold = value;
				OnPropertyChanged("TextBold");
			}
		}
		
		/// <summary>
		/// Gets or sets the TextBoldForSerialize property.
		/// </summary>
		[XmlElement(Order = 7)]
		public bool TextBoldForSerialize
		{
			get
			{
				// Any weight other than Normal is saved as bold, so a weight such as SemiBold
				// reloads as Bold.
				if(m_iTextBold == System.Windows.FontWeights.Normal)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			set
			{
				if(value)
				{
					m_iTextBold = System.Windows.FontWeights.Bold;
				}
				else
				{
					m_iTextBold = System.Windows.FontWeights.Normal;
				}
				// Raises the notification under the name of the visible property, so bindings to
				// TextBold refresh when XML sets this field.
				OnPropertyChanged("TextBold");
			}
		}

		/// <summary>
		/// Gets or sets the TextItalic property.
		/// </summary>
		[XmlIgnore]
		public System.Windows.FontStyle TextItalic
		{
			get
			{
				return m_iTextItalic;
			}
			set
			{
				m_iTextItalic = value;
				OnPropertyChanged("TextItalic");
			}
		}
		
		/// <summary>
		/// Gets or sets the TextItalicForSerialize property.
		/// </summary>
		[XmlElement(Order = 8)]
		public bool TextItalicForSerialize
		{
			get
			{
				// Any style other than Normal is saved as italic, so Oblique reloads as Italic.
				if(m_iTextItalic == System.Windows.FontStyles.Normal)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			set
			{
				if(value)
				{
					m_iTextItalic = System.Windows.FontStyles.Italic;
				}
				else
				{
					m_iTextItalic = System.Windows.FontStyles.Normal;
				}
				OnPropertyChanged("TextItalic");
			}
		}

		/// <summary>
		/// Gets or sets the TextUnderline property.
		/// </summary>
		[XmlIgnore]
		public System.Windows.TextDecorationCollection TextUnderline
		{
			get
			{
				return m_iTextUnderline;
			}
			set
			{
				m_iTextUnderline = value;
				OnPropertyChanged("TextUnderline");
			}
		}
		
		
		/// <summary>
		/// Gets or sets the TextUnderlineForSerialize property.
		/// </summary>
		[XmlElement(Order = 9)]
		public bool TextUnderlineForSerialize
		{
			get
			{
				// This is a reference comparison, so only the shared TextDecorations.Underline
				// instance counts as underlined; an equal collection built elsewhere is saved as
				// false.
				if(m_iTextUnderline == System.Windows.TextDecorations.Underline)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set
			{
				if(value)
				{
					m_iTextUnderline = System.Windows.TextDecorations.Underline;
				}
				else
				{
					// A new empty collection, not null, so the non-underlined state is never null
					// after load.
					m_iTextUnderline = new TextDecorationCollection();
				}
				OnPropertyChanged("TextUnderline");
			}
		}

		/// <summary>
		/// Gets or sets the Origin property.
		/// </summary>
		[XmlElement(Order = 10)]
		public System.Windows.Point Origin
		{
			get
			{
				return m_oOrigin;
			}
			set
			{
				m_oOrigin = value;
				OnPropertyChanged("Origin");
			}
		}

		/// <summary>
		/// Gets or sets the ContinuousStepSizeX property.
		/// </summary>
		[XmlElement(Order = 11)]
		public double ContinuousStepSizeX
		{
			get
			{
				return m_dContinuousStepSizeX;
			}
			set
			{
				m_dContinuousStepSizeX = value;
				OnPropertyChanged("ContinuousStepSizeX");
			}
		}

		/// <summary>
		/// Gets or sets the ContinuousStepSizeY property.
		/// </summary>
		[XmlElement(Order = 12)]
		public double ContinuousStepSizeY
		{
			get
			{
				return m_dContinuousStepSizeY;
			}
			set
			{
				m_dContinuousStepSizeY = value;
				OnPropertyChanged("ContinuousStepSizeY");
			}
		}

		/// <summary>
		/// Gets or sets the MarkerStepSizeX property.
		/// </summary>
		[XmlElement(Order = 13)]
		public int MarkerStepSizeX
		{
			get
			{
				return m_iMarkerStepSizeX;
			}
			set
			{
				m_iMarkerStepSizeX = value;
				OnPropertyChanged("MarkerStepSizeX");
			}
		}

		/// <summary>
		/// Gets or sets the MarkerStepSizeY property.
		/// </summary>
		[XmlElement(Order = 14)]
		public int MarkerStepSizeY
		{
			get
			{
				return m_iMarkerStepSizeY;
			}
			set
			{
				m_iMarkerStepSizeY = value;
				OnPropertyChanged("MarkerStepSizeY");
			}
		}

		/// <summary>
		/// Gets or sets the ContinuousLabelingX property.
		/// </summary>
		[XmlElement(Order = 15)]
		public bool ContinuousLabelingX
		{
			get
			{
				return m_bContinuousLabelingX;
			}
			set
			{
				m_bContinuousLabelingX = value;
				OnPropertyChanged("ContinuousLabelingX");
			}
		}

		/// <summary>
		/// Gets or sets the ContinuousLabelingY property.
		/// </summary>
		[XmlElement(Order = 16)]
		public bool ContinuousLabelingY
		{
			get
			{
				return m_bContinuousLabelingY;
			}
			set
			{
				m_bContinuousLabelingY = value;
				OnPropertyChanged("ContinuousLabelingY");
			}
		}

		/// <summary>
		/// Gets or sets the StudentLabelingX property.
		/// </summary>
		[XmlElement(Order = 17)]
		public bool StudentLabelingX
		{
			get
			{
				return m_bStudentLabelingX;
			}
			set
			{
				m_bStudentLabelingX = value;
				OnPropertyChanged("StudentLabelingX");
			}
		}

		/// <summary>
		/// Gets or sets the StudentLabelingY property.
		/// </summary>
		[XmlElement(Order = 18)]
		public bool StudentLabelingY
		{
			get
			{
				return m_bStudentLabelingY;
			}
			set
			{
				m_bStudentLabelingY = value;
				OnPropertyChanged("StudentLabelingY");
			}
		}
		
		/// <summary>
		/// Gets or sets the XAxisLabel property.
		/// </summary>
		[XmlElement(Order = 19)]
		public string XAxisLabel
		{
			get
			{
				return m_strXAxisLabel;
			}
			set
			{
				m_strXAxisLabel = value;
				OnPropertyChanged("XAxisLabel");
			}
		}

		/// <summary>
		/// Gets or sets the YAxisLabel property.
		/// </summary>
		[XmlElement(Order = 20)]
		public string YAxisLabel
		{
			get
			{
				return m_strYAxisLabel;
			}
			set
			{
				m_strYAxisLabel = value;
				OnPropertyChanged("YAxisLabel");
			}
		}

		/// <summary>
		/// Gets or sets the Locked property.
		/// </summary>
		[XmlElement(Order = 21)]
		public bool Locked
		{
			get
			{
				return m_bLocked;
			}
			set
			{
				m_bLocked = value;
				OnPropertyChanged("Locked");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsEditable property.
		/// </summary>
		[XmlIgnore]
		public bool IsEditable
		{
			// Not serialized and raises no change notification; only the constructor and
			// ModifyForPrint set it here.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the StudentLabelingMarkerX property.
		/// </summary>
		[XmlElement(Order = 22)]
		public bool StudentLabelingMarkerX
		{
			get
			{
				return m_bStudentLabelingMarkerX;
			}
			set
			{
				m_bStudentLabelingMarkerX = value;
				OnPropertyChanged("StudentLabelingMarkerX");
			}
		}

		/// <summary>
		/// Gets or sets the StudentLabelingMarkerY property.
		/// </summary>
		[XmlElement(Order = 23)]
		public bool StudentLabelingMarkerY
		{
			get
			{
				return m_bStudentLabelingMarkerY;
			}
			set
			{
				m_bStudentLabelingMarkerY = value;
				OnPropertyChanged("StudentLabelingMarkerY");
			}
		}
		
		/// <summary>
		/// Gets or sets the DataRows property.
		/// </summary>
		[XmlElement(Order = 24)]
		public ObservableCollection<DiagramDataRow> DataRows
		{
			get
			{
				return m_oDataRows;
			}
			set
			{
				m_oDataRows = value;
				OnPropertyChanged("DataRows");
			}
		}

		/// <summary>
		/// Gets or sets the DataPointsVisible property.
		/// </summary>
		[XmlIgnore]
		public bool DataPointsVisible
		{
			// These visibility flags are runtime only; ModifyForPrint turns them off to hide
			// solutions in printed output.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the DataPointXLabelsVisible property.
		/// </summary>
		[XmlIgnore]
		public bool DataPointXLabelsVisible
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the DataPointYLabelsVisible property.
		/// </summary>
		[XmlIgnore]
		public bool DataPointYLabelsVisible
		{
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the CheckDiagramMode property.
		/// </summary>
		[XmlElement(Order = 25)]
		public bool CheckDiagramMode
		{
			get
			{
				return m_bCheckDiagramMode;
			}
			set
			{
				m_bCheckDiagramMode = value;
				OnPropertyChanged("CheckDiagramMode");
			}
		}

		
		#region Methods

		/// <summary>
		/// Invokes the CollectionChanged event from the indexed list.
		/// </summary>
		/// <object name="sender">The sender.</object>
		/// <object name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</object>
		private void DataRowColorsForSerialize_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// Compresses the resources style behind exercise element.
		/// </summary>
		/// <param name="oExerciseChain">The canonical namespace.</param>
		/// <param name="iMaxWidth">Maximal width of the picture.</param>
		/// <param name="iMaxHeight">Maximal height of the picture.</param>
		/// <param name="oSizeKind">Should the <paramref name="iMaxWidth"/> and <paramref name="iMaxHeight"/> be added to actual size or set as absolute values?</param>
		/// <param name="oStretch">The stretch setting when the aspect of the resource should be changed.</param>
		public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, System.Windows.Media.Stretch oStretch)
		{}

		/// <summary>
		/// Swaps X and Y axis.
		/// </summary>
		public void Swap()
		{
			// Each pair is read from the field into a temporary before either setter runs;
			// otherwise the second assignment would read the value just overwritten. The Origin
			// and the data rows are not swapped.
			string strXAxisLabelTemp = m_strXAxisLabel;
			XAxisLabel = m_strYAxisLabel;
			YAxisLabel = strXAxisLabelTemp;
			
			int iMarkerStepSizeXTemp = m_iMarkerStepSizeX;
			MarkerStepSizeX = m_iMarkerStepSizeY;
			MarkerStepSizeY = iMarkerStepSizeXTemp;
			
			bool bContinuousLabelingXTemp = m_bContinuousLabelingX;
			ContinuousLabelingX = m_bContinuousLabelingY;
			ContinuousLabelingY = bContinuousLabelingXTemp;
			
			double dContinuousStepSizeXTemp = m_dContinuousStepSizeX;
			ContinuousStepSizeX = m_dContinuousStepSizeY;
			ContinuousStepSizeY = dContinuousStepSizeXTemp;
			
			// The temporary variable is reused for the student-labelling flags; it no longer holds
			// the continuous-labelling value.
			bContinuousLabelingXTemp = m_bStudentLabelingX;
			StudentLabelingX = m_bStudentLabelingY;
			StudentLabelingY = bContinuousLabelingXTemp;
			
			bContinuousLabelingXTemp = m_bStudentLabelingMarkerX;
			StudentLabelingMarkerX = m_bStudentLabelingMarkerY;
			StudentLabelingMarkerY = bContinuousLabelingXTemp;
		}
		
		/// <summary>
		/// Creates a copy of the exercise element.
		/// </summary>
		/// <returns>A copy of the exercise element.</returns>
		public override ExerciseElement Copy()
		{
			Diagram oCopy = new Diagram();
			DoCopy(oCopy);
			return oCopy;
		}
		
		/// <summary>
		/// Copies values from this instance to the passed copy object.
		/// </summary>
		/// <param name="oCopy">The copy object to fill.</param>
		protected void DoCopy(Diagram oCopy)
		{
			// The base fields are copied first; the copy from new Diagram() already has an empty
			// row collection for the loop at the end.
			base.DoCopy(oCopy);
			
			if(!object.ReferenceEquals(m_oBorderBrush, null))
			{
				// A new frozen brush of the same colour, so the copy never shares a mutable brush
				// with the source. A null source brush leaves the copy's constructor default in
				// place instead of null.
				oCopy.m_oBorderBrush = new System.Windows.Media.SolidColorBrush(this.m_oBorderBrush.Color);
				oCopy.m_oBorderBrush.Freeze();
			}
			if(!object.ReferenceEquals(m_oAxisColor, null))
			{
				oCopy.m_oAxisColor = new System.Windows.Media.SolidColorBrush(this.m_oAxisColor.Color);
				oCopy.m_oAxisColor.Freeze();
			}
			
			if(!object.ReferenceEquals(m_oGridColor, null))
			{
				oCopy.m_oGridColor = new System.Windows.Media.SolidColorBrush(this.m_oGridColor.Color);
				oCopy.m_oGridColor.Freeze();
			}

			if(!object.ReferenceEquals(m_oLabelColor, null))
			{
				oCopy.m_oLabelColor = new System.Windows.Media.SolidColorBrush(this.m_oLabelColor.Color);
				oCopy.m_oLabelColor.Freeze();
			}
			
			oCopy.m_dTextSize = this.m_dTextSize;
			oCopy.m_strTextFont = this.m_strTextFont;
			oCopy.m_iTextBold = this.m_iTextBold;
			oCopy.m_iTextItalic = this.m_iTextItalic;
			// The TextDecorationCollection is shared by reference; the underline check in
			// TextUnderlineForSerialize depends on reference identity.
			oCopy.m_iTextUnderline = this.m_iTextUnderline;

			oCopy.m_oOrigin = new System.Windows.Point(m_oOrigin.X, m_oOrigin.Y);
			oCopy.m_iMarkerStepSizeX = m_iMarkerStepSizeX;
			oCopy.m_iMarkerStepSizeY = m_iMarkerStepSizeY;
			oCopy.m_bContinuousLabelingX = m_bContinuousLabelingX;
			oCopy.m_bContinuousLabelingY = m_bContinuousLabelingY;
			oCopy.m_dContinuousStepSizeX = m_dContinuousStepSizeX;
			oCopy.m_dContinuousStepSizeY = m_dContinuousStepSizeY;
			oCopy.m_bStudentLabelingX = m_bStudentLabelingX;
			oCopy.m_bStudentLabelingY = m_bStudentLabelingY;

			oCopy.m_strXAxisLabel = m_strXAxisLabel;
			oCopy.m_strYAxisLabel = m_strYAxisLabel;
			oCopy.m_bLocked = m_bLocked;

			oCopy.m_bStudentLabelingMarkerX = m_bStudentLabelingMarkerX;
			oCopy.m_bStudentLabelingMarkerY = m_bStudentLabelingMarkerY;
			oCopy.m_bCheckDiagramMode = m_bCheckDiagramMode;
			
			// Each row is copied, so later edits to the copy's rows leave the source unchanged.
			foreach(DiagramDataRow oRow in m_oDataRows)
			{
				oCopy.m_oDataRows.Add(oRow.Copy());
			}
		}

		/// <summary>
		/// Sets values to export non media object (example pdf).
		/// </summary>
		/// <param name="bHideSolution">A value indicating whether the solution should be hide or not?</param>
		/// <object name="bHideBackground">Hides background graphic.</object>
		/// <object name="bFontcolorBlack">Sets the fonts to black.</object>
		/// <param name="ePreviewMode">The type of objects which should be printed.</param>
		public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
		{
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
			// Printed output is always read-only, whatever the other flags are.
			IsEditable = false;
			// A locked diagram keeps its labels and data in print even when solutions are hidden.
			if(bHideSolution && !m_bLocked)
			{
				if(m_bStudentLabelingMarkerX)
				{
					DataPointXLabelsVisible = false;
					// The fields are written directly, so no change notification is raised for the
					// cleared step sizes and labels during print preparation.
					m_dContinuousStepSizeX = Double.NaN;
				}
				if(m_bStudentLabelingMarkerY)
				{
					DataPointYLabelsVisible = false;
					m_dContinuousStepSizeY = Double.NaN;
				}
				if(m_bStudentLabelingX)
				{
					m_strXAxisLabel = String.Empty;
				}
				if(m_bStudentLabelingY)
				{
					m_strYAxisLabel = String.Empty;
				}
				// All data points are hidden whenever solutions are hidden, whatever the per-axis
				// flags are.
				DataPointsVisible = false;
			}
			
			if(bFontcolorBlack)
			{
				System.Windows.Media.Color oBrushColor;
				Byte bGray;
				if(m_oBorderBrush != null)
				{
					oBrushColor = m_oBorderBrush.Color;
					bGray = Convert.ToByte(0);
					// Only R, G and B are set to zero; alpha is kept, so a half-transparent colour
					// becomes half-transparent black.
					oBrushColor.B = oBrushColor.G = oBrushColor.R = bGray;
					BorderBrush = new System.Windows.Media.SolidColorBrush(oBrushColor);
				}

				if(m_oAxisColor != null)
				{
					oBrushColor = m_oAxisColor.Color;
					bGray = Convert.ToByte(0);
					oBrushColor.B = oBrushColor.G = oBrushColor.R = bGray;
					AxisColor = new System.Windows.Media.SolidColorBrush(oBrushColor);
				}

				if(m_oLabelColor != null)
				{
					oBrushColor = m_oLabelColor.Color;
					bGray = Convert.ToByte(0);
					oBrushColor.B = oBrushColor.G = oBrushColor.R = bGray;
					LabelColor = new System.Windows.Media.SolidColorBrush(oBrushColor);
				}

				if(m_oGridColor != null)
				{
					oBrushColor = m_oGridColor.Color;
					bGray = Convert.ToByte(0);
					oBrushColor.B = oBrushColor.G = oBrushColor.R = bGray;
					GridColor = new System.Windows.Media.SolidColorBrush(oBrushColor);
				}
				
			}
			
			// Rows are changed for print even when bFontcolorBlack is false; each row decides for
			// itself.
			foreach(DiagramDataRow oDataRow in m_oDataRows)
			{
				oDataRow.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack);
			}
		}

		/// <summary>
		/// Merges exercise element.
		/// </summary>
		/// <param name="oMergeobject">Merge exercise element.</param>
		public override void Merge(ExerciseElement oMergeobject)
		{
			// A merge object of another type becomes null here, and DoMerge then throws
			// ArgumentNullException.
			DoMerge(oMergeobject as Diagram);
		}

		/// <summary>
		/// Merges with the specified object.
		/// </summary>
		/// <param name="oMergeobject">Merge object.</param>
		protected void DoMerge(Diagram oMergeobject)
		{
			if(oMergeobject == null)
			{
				throw new System.ArgumentNullException("oMergeobject");
			}
			base.DoMerge(oMergeobject);
			
			// Brushes follow the merge object, including becoming null. A setter runs only when
			// the value differs, so no change notification is raised for an equal colour.
			if(object.ReferenceEquals(oMergeobject.m_oBorderBrush, null))
			{
				if(!object.ReferenceEquals(m_oBorderBrush, null))
				{
					BorderBrush = null;
				}
			}
			else
			{
				if(object.ReferenceEquals(m_oBorderBrush, null) || !object.Equals(m_oBorderBrush.Color, oMergeobject.m_oBorderBrush.Color))
				{
					BorderBrush = new System.Windows.Media.SolidColorBrush(oMergeobject.m_oBorderBrush.Color);
					BorderBrush.Freeze();
				}
			}
			
			if(object.ReferenceEquals(oMergeobject.m_oGridColor, null))
			{
				if(!object.ReferenceEquals(m_oGridColor, null))
				{
					GridColor = null;
				}
			}
			else
			{
				if(object.ReferenceEquals(m_oGridColor, null) || !object.Equals(m_oGridColor.Color, oMergeobject.m_oGridColor.Color))
				{
					GridColor = new System.Windows.Media.SolidColorBrush(oMergeobject.m_oGridColor.Color);
					GridColor.Freeze();
				}
			}
			
			if(object.ReferenceEquals(oMergeobject.m_oAxisColor, null))
			{
				if(!object.ReferenceEquals(m_oAxisColor, null))
				{
					AxisColor = null;
				}
			}
			else
			{
				if(object.ReferenceEquals(m_oAxisColor, null) || !object.Equals(m_oAxisColor.Color, oMergeobject.m_oAxisColor.Color))
				{
					AxisColor = new System.Windows.Media.SolidColorBrush(oMergeobject.m_oAxisColor.Color);
					AxisColor.Freeze();
				}
			}
			
			if(object.ReferenceEquals(oMergeobject.m_oLabelColor, null))
			{
				if(!object.ReferenceEquals(m_oLabelColor, null))
				{
					LabelColor = null;
				}
			}
			else
			{
				if(object.ReferenceEquals(m_oLabelColor, null) || !object.Equals(m_oLabelColor.Color, oMergeobject.m_oLabelColor.Color))
				{
					LabelColor = new System.Windows.Media.SolidColorBrush(oMergeobject.m_oLabelColor.Color);
					LabelColor.Freeze();
				}
			}
			
			if(oMergeobject.m_dTextSize != m_dTextSize)
			{
				TextSize = oMergeobject.m_dTextSize;
			}
			
			if(!String.Equals(oMergeobject.m_strTextFont, m_strTextFont))
			{
				TextFont = oMergeobject.m_strTextFont;
			}
			
			if(oMergeobject.m_iTextBold != m_iTextBold)
			{
				TextBold = oMergeobject.m_iTextBold;
			}
			
			if(oMergeobject.m_iTextItalic != m_iTextItalic)
			{
				TextItalic = oMergeobject.m_iTextItalic;
			}
			
			// Compared by reference, so an equal but separate decoration collection still counts
			// as a change.
			if(!Object.ReferenceEquals(oMergeobject.m_iTextUnderline, m_iTextUnderline))
			{
				TextUnderline = oMergeobject.m_iTextUnderline;
			}
			
			
			if(oMergeobject.m_oOrigin.X != m_oOrigin.X || oMergeobject.m_oOrigin.Y != m_oOrigin.Y)
			{
				Origin = new System.Windows.Point(oMergeobject.m_oOrigin.X, oMergeobject.m_oOrigin.Y);
			}
			
			if(!Object.ReferenceEquals(oMergeobject.m_iTextUnderline, m_iTextUnderline))
			{
				TextUnderline = oMergeobject.m_iTextUnderline;
			}
			
			if(oMergeobject.m_iMarkerStepSizeX != m_iMarkerStepSizeX)
			{
				MarkerStepSizeX = oMergeobject.m_iMarkerStepSizeX;
			}
			
			if(oMergeobject.m_iMarkerStepSizeY != m_iMarkerStepSizeY)
			{
				MarkerStepSizeY = oMergeobject.m_iMarkerStepSizeY;
			}

			if(oMergeobject.m_bContinuousLabelingX != m_bContinuousLabelingX)
			{
				ContinuousLabelingX = oMergeobject.m_bContinuousLabelingX;
			}

			if(oMergeobject.m_bContinuousLabelingY != m_bContinuousLabelingY)
			{
				ContinuousLabelingY = oMergeobject.m_bContinuousLabelingY;
			}

			// Compared with ComplexEquals instead of !=, since NaN != NaN is always true and a NaN
			// step would then be reassigned on every merge.
			if(!ValueComparerServices.ComplexEquals(oMergeobject.m_dContinuousStepSizeX, m_dContinuousStepSizeX))
			{
				ContinuousStepSizeX = oMergeobject.m_dContinuousStepSizeX;
			}

			if(!ValueComparerServices.ComplexEquals(oMergeobject.m_dContinuousStepSizeY, m_dContinuousStepSizeY))
			{
				ContinuousStepSizeY = oMergeobject.m_dContinuousStepSizeY;
			}
			
			if(oMergeobject.m_bStudentLabelingX != m_bStudentLabelingX)
			{
				StudentLabelingX = oMergeobject.m_bStudentLabelingX;
			}

			if(oMergeobject.m_bStudentLabelingY != m_bStudentLabelingY)
			{
				StudentLabelingY = oMergeobject.m_bStudentLabelingY;
			}

			if(oMergeobject.m_strXAxisLabel != m_strXAxisLabel)
			{
				XAxisLabel = oMergeobject.m_strXAxisLabel;
			}

			if(oMergeobject.m_strYAxisLabel != m_strYAxisLabel)
			{
				YAxisLabel = oMergeobject.m_strYAxisLabel;
			}

			if(oMergeobject.m_bLocked != m_bLocked)
			{
				Locked = oMergeobject.m_bLocked;
			}
			
			if(oMergeobject.m_bStudentLabelingMarkerX != m_bStudentLabelingMarkerX)
			{
				StudentLabelingMarkerX = oMergeobject.m_bStudentLabelingMarkerX;
			}

			if(oMergeobject.m_bStudentLabelingMarkerY != m_bStudentLabelingMarkerY)
			{
				StudentLabelingMarkerY = oMergeobject.m_bStudentLabelingMarkerY;
			}
			
			if(oMergeobject.m_bCheckDiagramMode != m_bCheckDiagramMode)
			{
				CheckDiagramMode = oMergeobject.m_bCheckDiagramMode;
			}
			
			// Rows are matched by Description. A match is merged in place and its instance is
			// kept; an unmatched incoming row is copied. Rows only in this diagram are dropped,
			// and the order follows the merge object. With duplicate descriptions, each incoming
			// row merges into the first local match.
			ObservableCollection<DiagramDataRow> oNewDataRows = new ObservableCollection<DiagramDataRow>();
			foreach(DiagramDataRow oMergeeRow in oMergeobject.m_oDataRows)
			{
				bool bFound = false;
				foreach(DiagramDataRow oMergerRow in m_oDataRows)
				{
					if(String.Equals(oMergerRow.Description, oMergeeRow.Description))
					{
						bFound = true;
						oMergerRow.Merge(oMergeeRow);
						oNewDataRows.Add(oMergerRow);
						break;
					}
				}
				if(!bFound)
				{
					oNewDataRows.Add(oMergeeRow.Copy());
				}
			}
			// The whole collection is replaced, so anything bound to the old collection must
			// rebind on the DataRows notification.
			DataRows = oNewDataRows;
		}

		/// <summary>
		/// Disposes the instance.
		/// </summary>
		/// <param name="disposing">if set to <c>true</c> then dispose managed resources as well.</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if(disposing)
			{
				// The null check makes a second Dispose call harmless, since the field is set to
				// null after clearing.
				if(m_oDataRows != null)
				{
					foreach(DiagramDataRow oDataRow in m_oDataRows)
					{
						oDataRow.Dispose();
					}
					m_oDataRows.Clear();
					m_oDataRows = null;
				}
			}
		}
		
		#endregion Methods
		
		#region Apply Standard Format Methods

		/// <summary>
		/// Applies the name of the font.
		/// </summary>
		/// <param name="oFontFamily">The font family.</param>
		/// <param name="strFontName">Name of the font.</param>
		/// <param name="oChanges">The changes.</param>
		/// <param name="oPage">The page type (asis, feedback, exercise)</param>
		public override void ApplyFont(FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
			
			// Each page counter counts this diagram once per call that actually changes something;
			// an equal value is not counted. A PageType other than the three listed changes the
			// value without being counted.
			if(!string.Equals(TextFont, strFontName))
			{
				if(oPage == PageType.Introduction)
				{
					oChanges.ChangesOnIntroduction++;
				}
				else if(oPage == PageType.Exercise)
				{
					oChanges.ChangesOnExercise++;
				}
				else if(oPage == PageType.Feedback)
				{
					oChanges.ChangesOnFeedback++;
				}
				TextFont = strFontName;
			}
		}
		
		/// <summary>
		/// Applies the font size.
		/// </summary>
		/// <param name="dFontSize">Size of the font in points.</param>
		/// <param name="oChanges">The changes.</param>
		/// <param name="oPage">The page type (asis, feedback, exercise)</param>
		public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFontSize(dFontSize, oChanges, oPage);
			
			if(!ValueComparerServices.ComplexEquals(TextSize, dFontSize))
			{
				if(oPage == PageType.Introduction)
				{
					oChanges.ChangesOnIntroduction++;
				}
				else if(oPage == PageType.Exercise)
				{
					oChanges.ChangesOnExercise++;
				}
				else if(oPage == PageType.Feedback)
				{
					oChanges.ChangesOnFeedback++;
				}
				TextSize = dFontSize;
			}
		}
		
		/// <summary>
		/// Applies the font color.
		/// </summary>
		/// <param name="oBrush">The font color.</param>
		/// <param name="oChanges">The changes.</param>
		/// <param name="oPage">The page type (asis, feedback, exercise)</param>
		public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFontColor(oBrush, oChanges, oPage);
			
			if(!FormatServices.BrushesEquals(LabelColor,oBrush))
			{
				if(oPage == PageType.Introduction)
				{
					oChanges.ChangesOnIntroduction++;
				}
				else if(oPage == PageType.Exercise)
				{
					oChanges.ChangesOnExercise++;
				}
				else if(oPage == PageType.Feedback)
				{
					oChanges.ChangesOnFeedback++;
				}
				// The caller's brush is cloned so that later changes to it do not reach this
				// diagram.
				LabelColor = oBrush.Clone();
			}
		}
		#endregion Apply Standard Format Methods
	}
}
