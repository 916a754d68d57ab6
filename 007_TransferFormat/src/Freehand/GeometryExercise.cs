/*
 * Holds a geometry exercise: a collection of figure elements plus grid, coordinate-system,
 * student-drawing and clip-region settings. These are exposed as properties that mostly raise
 * PropertyChanged, and XmlSerializer writes them in the Order given on each attribute. Brushes are
 * not serialized themselves; each has a paired string property that converts it through
 * SerializeServices. Copy and DoSnapshotCopy build a new exercise through DoCopy, which clones
 * every figure and binds it to the new owner, while Merge takes over only the settings that differ
 * in another exercise. The print and Apply methods let the base class act first, then update the
 * exercise-level default where one exists, then forward the same call to every figure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.ContentType.Matrix;
using TransferFormat.GeometryObjects;
using TransferFormat.Tools;

// ReSharper disable once CheckNamespace
namespace TransferFormat.Freehand
{
	[Serializable]
	public class GeometryExercise : FreehandExercise
	{
		/// <summary>
		/// Figure elements of the exercise. Both constructors create the collection empty, and
		/// DoCopy appends clones to the copy's own fresh collection.
		/// </summary>
		private ObservableCollection<TransferFigureBase> m_oGeometryElements;
		/// <summary>
		/// Copied and merged with the rest of the state. Its property setter raises no
		/// PropertyChanged, so bound views are not told when it changes.
		/// </summary>
		private Int32 m_iIDForNextGeometryElement;
		private Int32 m_iGridXScaling = 18;
		private Boolean m_bCoordinateSystemVisible = true;
		private Boolean m_bGridLineVisible = true;
		private Boolean m_bStudentSnapToGrid;
		private Point m_oOriginPosition = new Point(51, 550.5);
		/// <summary>
		/// Grid and axis colours default to opaque solid brushes. DoCopy and DoMerge cast every
		/// brush field to SolidColorBrush, so any brush stored in these fields must be solid or
		/// null.
		/// </summary>
		private Brush m_oGridColorBrush = new SolidColorBrush(Color.FromArgb(255, 165, 165, 165));
		private Brush m_oCoordinateSystemColorBrush = new SolidColorBrush(Color.FromArgb(255, 141,
			179, 226));
		private Boolean m_bStudentCanMoveAuthorFigures = true;
		private Brush m_oStudentLineColorBrush = Brushes.Black;
		private Brush m_oStudentFillColorBrush = Brushes.Black;
		private Brush m_oStudentTextColorBrush = Brushes.Black;
		private Double m_dStudentTextSize = 16;
		private String m_strStudentTextFont = "Comic Sans MS";
		private Boolean m_bStudentAutoCreatePointLabel = true;
		/// <summary>
		/// The clip flag and the four clip bounds default to false and 0. Unlike most setters here,
		/// theirs raise PropertyChanged only when the value actually changes.
		/// </summary>
		private Boolean m_bClipGrid;
		private Double m_dClipGridNegativX;
		private Double m_dClipGridPositivX;
		private Double m_dClipGridNegativY;
		private Double m_dClipGridPositivY;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor. This one chains to the path
		/// constructor with an empty path.
		/// </summary>
		public GeometryExercise()
			: this(String.Empty)
		{
			m_oGeometryElements = new ObservableCollection<TransferFigureBase>();
		}

		/// <summary>
		/// Passes the temporary path to the base class. Copy and DoSnapshotCopy pass the same
		/// TempPath, so copies share it.
		/// </summary>
		public GeometryExercise(String strTempPath)
			: base(strTempPath)
		{
			m_oGeometryElements = new ObservableCollection<TransferFigureBase>();
		}

		#region Properties

		/// <summary>
		/// The Order values fix the sequence of elements in the XML. Renumbering them changes the
		/// layout that is written and expected on reading.
		/// </summary>
		[XmlElement(Order = 1)]
		public Int32 GridXScaling
		{
			get
			{
				return m_iGridXScaling;
			}

			set
			{
				// This setter and most below raise PropertyChanged even when the new value equals
				// the old one.
				m_iGridXScaling = value;
				OnPropertyChanged("GridXScaling");
			}
		}

		[XmlElement(Order = 2)]
		public Boolean CoordinateSystemVisible
		{
			get
			{
				return m_bCoordinateSystemVisible;
			}

			set
			{
				m_bCoordinateSystemVisible = value;
				OnPropertyChanged("CoordinateSystemVisible");
			}
		}

		[XmlElement(Order = 3)]
		public Boolean GridLineVisible
		{
			get
			{
				return m_bGridLineVisible;
			}

			set
			{
				m_bGridLineVisible = value;
				OnPropertyChanged("GridLineVisible");
			}
		}

		[XmlElement(Order = 5)]
		public Boolean StudentSnapToGrid
		{
			get
			{
				return m_bStudentSnapToGrid;
			}

			set
			{
				m_bStudentSnapToGrid = value;
				OnPropertyChanged("StudentSnapToGrid");
			}
		}

		/// <summary>
		/// Serialized as an XML array. The setter replaces the whole collection, so handlers
		/// subscribed to the old collection's change events do not hear about the new one.
		/// </summary>
		[XmlArray(Order = 6)]
		public ObservableCollection<TransferFigureBase> GeometryElements
		{
			get
			{
				return m_oGeometryElements;
			}

			set
			{
				m_oGeometryElements = value;
				OnPropertyChanged("GeometryElements");
			}
		}

		[XmlElement(Order = 7)]
		public Int32 IDForNextGeometryElement
		{
			get
			{
				return m_iIDForNextGeometryElement;
			}

			set
			{
				// Unlike the other setters, this one raises no PropertyChanged.
				m_iIDForNextGeometryElement = value;
			}
		}

		[XmlElement(Order = 8)]
		public Point OriginPosition
		{
			get
			{
				return m_oOriginPosition;
			}

			set
			{
				m_oOriginPosition = value;
				OnPropertyChanged("OriginPosition");
			}
		}

		/// <summary>
		/// Excluded from the XML because the Brush object is not written directly;
		/// GridColorBrushForSerialize carries it as a string instead.
		/// </summary>
		[XmlIgnore]
		public Brush GridColorBrush
		{
			get
			{
				return m_oGridColorBrush;
			}

			set
			{
				m_oGridColorBrush = value;
				OnPropertyChanged("GridColorBrush");
			}
		}

		[XmlElement(Order = 9)]
		public String GridColorBrushForSerialize
		{
			get
			{
#pragma warning disable 618
				return SerializeServices.GetSolidColorBrushAsString(m_oGridColorBrush as SolidColorBrush);
#pragma warning restore 618
			}

			set
			{
				// A null string clears the brush without calling the converter. Both branches
				// write the field directly, so reading the XML raises no PropertyChanged.
				if (value == null)
				{
					m_oGridColorBrush = null;
				}
				else
				{
#pragma warning disable 618
					m_oGridColorBrush = SerializeServices.GetSolidColorBrushFromString(value);
#pragma warning restore 618
				}
			}
		}

		[XmlIgnore]
		public Brush CoordinateSystemColorBrush
		{
			get
			{
				return m_oCoordinateSystemColorBrush;
			}

			set
			{
				m_oCoordinateSystemColorBrush = value;
				OnPropertyChanged("CoordinateSystemColorBrush");
			}
		}

		/// <summary>
		/// Same string conversion as GridColorBrushForSerialize, applied to the coordinate-system
		/// brush.
		/// </summary>
		[XmlElement(Order = 10)]
		public String CoordinateSystemColorBrushForSerialize
		{
			get
			{
#pragma warning disable 618
				return SerializeServices.GetSolidColorBrushAsString(m_oCoordinateSystemColorBrush as SolidColorBrush);
#pragma warning restore 618
			}

			set
			{
				if (value == null)
				{
					m_oCoordinateSystemColorBrush = null;
				}
				else
				{
#pragma warning disable 618
					m_oCoordinateSystemColorBrush = SerializeServices.GetSolidColorBrushFromString(value);
#pragma warning restore 618
				}
			}
		}

		[XmlElement(Order = 11)]
		public Boolean StudentCanMoveAuthorFigures
		{
			get
			{
				return m_bStudentCanMoveAuthorFigures;
			}

			set
			{
				m_bStudentCanMoveAuthorFigures = value;
				OnPropertyChanged("StudentCanMoveAuthorFigures");
			}
		}

		[XmlIgnore]
		public Brush StudentLineColorBrush
		{
			get
			{
				return m_oStudentLineColorBrush;
			}

			set
			{
				m_oStudentLineColorBrush = value;
				OnPropertyChanged("StudentLineColorBrush");
			}
		}

		/// <summary>
		/// The three student brushes use the same pairing of an ignored Brush property with a
		/// serialized string property.
		/// </summary>
		[XmlElement(Order = 12)]
		public String StudentLineColorBrushForSerialize
		{
			get
			{
#pragma warning disable 618
				return SerializeServices.GetSolidColorBrushAsString(m_oStudentLineColorBrush as SolidColorBrush);
#pragma warning restore 618
			}

			set
			{
				if (value == null)
				{
					m_oStudentLineColorBrush = null;
				}
				else
				{
#pragma warning disable 618
					m_oStudentLineColorBrush = SerializeServices.GetSolidColorBrushFromString(value);
#pragma warning restore 618
				}
			}
		}

		[XmlIgnore]
		public Brush StudentFillColorBrush
		{
			get
			{
				return m_oStudentFillColorBrush;
			}

			set
			{
				m_oStudentFillColorBrush = value;
				OnPropertyChanged("StudentFillColorBrush");
			}
		}

		[XmlElement(Order = 13)]
		public String StudentFillColorBrushForSerialize
		{
			get
			{
#pragma warning disable 618
				return SerializeServices.GetSolidColorBrushAsString(m_oStudentFillColorBrush as SolidColorBrush);
#pragma warning restore 618
			}

			set
			{
				if (value == null)
				{
					m_oStudentFillColorBrush = null;
				}
				else
				{
#pragma warning disable 618
					m_oStudentFillColorBrush = SerializeServices.GetSolidColorBrushFromString(value);
#pragma warning restore 618
				}
			}
		}

		[XmlIgnore]
		public Brush StudentTextColorBrush
		{
			get
			{
				return m_oStudentTextColorBrush;
			}

			set
			{
				m_oStudentTextColorBrush = value;
				OnPropertyChanged("StudentTextColorBrush");
			}
		}

		[XmlElement(Order = 14)]
		public String StudentTextColorBrushForSerialize
		{
			get
			{
#pragma warning disable 618
				return SerializeServices.GetSolidColorBrushAsString(m_oStudentTextColorBrush as SolidColorBrush);
#pragma warning restore 618
			}

			set
			{
				if (value == null)
				{
					m_oStudentTextColorBrush = null;
				}
				else
				{
#pragma warning disable 618
					m_oStudentTextColorBrush = SerializeServices.GetSolidColorBrushFromString(value);
#pragma warning restore 618
				}
			}
		}

		[XmlElement(Order = 15)]
		public Double StudentTextSize
		{
			get
			{
				return m_dStudentTextSize;
			}

			set
			{
				m_dStudentTextSize = value;
				OnPropertyChanged("StudentTextSize");
			}
		}

		[XmlElement(Order = 16)]
		public String StudentTextFont
		{
			get
			{
				return m_strStudentTextFont;
			}

			set
			{
				m_strStudentTextFont = value;
				OnPropertyChanged("StudentTextFont");
			}
		}

		[XmlElement(Order = 17)]
		public Boolean StudentAutoCreatePointLabel
		{
			get
			{
				return m_bStudentAutoCreatePointLabel;
			}

			set
			{
				m_bStudentAutoCreatePointLabel = value;
				OnPropertyChanged("StudentAutoCreatePointLabel");
			}
		}

		[XmlElement(Order = 18)]
		public Boolean ClipGrid
		{
			get
			{
				return m_bClipGrid;
			}

			set
			{
				// An equal value returns early, so setting the same flag again sends no
				// notification.
				if (m_bClipGrid != value)
				{
					m_bClipGrid = value;
					OnPropertyChanged("ClipGrid");
				}
			}
		}

		[XmlElement(Order = 19)]
		public Double ClipGridNegativX
		{
			get
			{
				return m_dClipGridNegativX;
			}

			set
			{
				if (m_dClipGridNegativX != value)
				{
					m_dClipGridNegativX = value;
					OnPropertyChanged("ClipGridNegativX");
				}
			}
		}

		[XmlElement(Order = 20)]
		public Double ClipGridPositivX
		{
			get
			{
				return m_dClipGridPositivX;
			}

			set
			{
				if (m_dClipGridPositivX != value)
				{
					m_dClipGridPositivX = value;
					OnPropertyChanged("ClipGridPositivX");
				}
			}
		}

		[XmlElement(Order = 21)]
		public Double ClipGridNegativY
		{
			get
			{
				return m_dClipGridNegativY;
			}

			set
			{
				if (m_dClipGridNegativY != value)
				{
					m_dClipGridNegativY = value;
					OnPropertyChanged("ClipGridNegativY");
				}
			}
		}

		[XmlElement(Order = 22)]
		public Double ClipGridPositivY
		{
			get
			{
				return m_dClipGridPositivY;
			}

			set
			{
				if (m_dClipGridPositivY != value)
				{
					m_dClipGridPositivY = value;
					OnPropertyChanged("ClipGridPositivY");
				}
			}
		}
		#endregion

		/// <summary>
		/// Gibt den Typ der Aufgabenstellung zurueck
		/// </summary>
		/// <returns></returns>
		public override ExerciseType GetExerciseType()
		{
			// Identifies the exercise by its runtime type name with version 1.1.0.0. A subclass
			// would report its own type name here.
			return new ExerciseType(GetType().ToString(), new Version(1, 1, 0, 0));
		}

		public override void OnAfterDeserialize()
		{
			// The base class runs first; then each figure gets its own after-deserialize pass, in
			// collection order.
			base.OnAfterDeserialize();

			foreach (TransferFigureBase geometryElement in m_oGeometryElements)
			{
				geometryElement.OnAfterDeserialize();
			}
		}

		/// <summary>
		/// Erzeugt eine tiefe Kopie des Exercise-Objekts
		/// </summary>
		/// <returns>Neues Exercise-Objekt</returns>
		public override Exercise Copy()
		{
			// The copy keeps the same TempPath, and DoCopy fills in everything else.
			GeometryExercise oNew = new GeometryExercise(TempPath);

			DoCopy(oNew);

			return oNew;
		}

		/// <summary>
		/// Erzeugt eine Kopie des Exercise-Objekts für die Speicherung des Arbeitsstands
		/// Im Gegensatz zur normalen Kopie werden die Abhängigkeiten unverändert übernommen
		/// </summary>
		/// <returns>Neues Exercise-Objekt</returns>
		public Exercise DoSnapshotCopy()
		{
			GeometryExercise oNew = new GeometryExercise(TempPath);

			// After DoCopy, each copied figure holds whatever dependencies its own Copy produced;
			// the loop below replaces them.
			DoCopy(oNew);

			// Abhängigkeiten in Kopie ersetzen
			foreach (TransferFigureBase geometryElement in oNew.m_oGeometryElements)
			{
				// Copies and originals are paired by Name. The first original with an equal name
				// wins, and a copy with no match keeps its copied dependencies. With 3 figures
				// this checks at most 9 pairs.
				foreach (TransferFigureBase geometryElementOld in m_oGeometryElements)
				{
					if (String.Equals(geometryElement.Name, geometryElementOld.Name))
					{
						// A new list is built, so the copy does not share the original's list
						// object. Its entries, however, are the original figures themselves, not
						// their copies.
						List<TransferFigureBase> dependencies = new List<TransferFigureBase>();

						foreach (TransferFigureBase dependencie in geometryElementOld.Dependencies)
						{
							dependencies.Add(dependencie);
						}

						geometryElement.Dependencies = dependencies;

						break;
					}
				}
			}

			return oNew;
		}

		/// <summary>
		/// Brushes are rebuilt from their colour so the copy never shares a brush instance. A null
		/// brush stays null; a non-solid brush throws here.
		/// </summary>
		protected void DoCopy(GeometryExercise oCopy)
		{
			// Base state is copied first. The fields below are written directly, so filling the
			// copy raises no PropertyChanged.
			base.DoCopy(oCopy);

			oCopy.m_iIDForNextGeometryElement = m_iIDForNextGeometryElement;
			oCopy.m_iGridXScaling = m_iGridXScaling;
			oCopy.m_bCoordinateSystemVisible = m_bCoordinateSystemVisible;
			oCopy.m_bGridLineVisible = m_bGridLineVisible;
			oCopy.m_bStudentSnapToGrid = m_bStudentSnapToGrid;
			oCopy.m_oOriginPosition = new Point(m_oOriginPosition.X, m_oOriginPosition.Y);
			// The new brushes are left unfrozen, unlike the ones DoMerge creates.
			oCopy.m_oGridColorBrush = m_oGridColorBrush == null ? null : new SolidColorBrush(((SolidColorBrush)m_oGridColorBrush).Color);
			oCopy.m_oCoordinateSystemColorBrush = m_oCoordinateSystemColorBrush == null ? null : new SolidColorBrush(((SolidColorBrush)m_oCoordinateSystemColorBrush).Color);
			oCopy.m_bStudentCanMoveAuthorFigures = m_bStudentCanMoveAuthorFigures;
			oCopy.m_oStudentLineColorBrush = m_oStudentLineColorBrush == null ? null : new SolidColorBrush(((SolidColorBrush)m_oStudentLineColorBrush).Color);
			oCopy.m_oStudentFillColorBrush = m_oStudentFillColorBrush == null ? null : new SolidColorBrush(((SolidColorBrush)m_oStudentFillColorBrush).Color);
			oCopy.m_oStudentTextColorBrush = m_oStudentTextColorBrush == null ? null : new SolidColorBrush(((SolidColorBrush)m_oStudentTextColorBrush).Color);
			oCopy.m_dStudentTextSize = m_dStudentTextSize;
			// Strings are immutable, so sharing the font name reference is enough.
			oCopy.m_strStudentTextFont = m_strStudentTextFont;
			oCopy.m_bStudentAutoCreatePointLabel = m_bStudentAutoCreatePointLabel;
			oCopy.m_bClipGrid = m_bClipGrid;
			oCopy.m_dClipGridNegativX = m_dClipGridNegativX;
			oCopy.m_dClipGridPositivX = m_dClipGridPositivX;
			oCopy.m_dClipGridNegativY = m_dClipGridNegativY;
			oCopy.m_dClipGridPositivY = m_dClipGridPositivY;

			foreach (TransferFigureBase geometryElement in m_oGeometryElements)
			{
				// Each figure is cloned by its own Copy and then pointed at the new exercise, so
				// clones do not refer back to the source. The copy's collection starts empty from
				// its constructor, so the figures keep their order.
				TransferFigureBase geometryElementNew = geometryElement.Copy() as TransferFigureBase;
				geometryElementNew.Exercise = oCopy;

				oCopy.m_oGeometryElements.Add(geometryElementNew);
			}
		}

		public override void ModifyForPrint(Boolean bHideSolution, Boolean bHideBackground, Boolean bFontcolorBlack,
			PreviewMode ePreviewMode)
		{
			// The base class adjusts its own state first.
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

			// Only the grid and axis brushes are forced to black, and the fields are written
			// directly, so no PropertyChanged is raised. The student brushes keep their colours.
			if (bFontcolorBlack)
			{
				m_oGridColorBrush = Brushes.Black;
				m_oCoordinateSystemColorBrush = Brushes.Black;
			}

			// Every figure gets the same flags and preview mode.
			foreach (TransferFigureBase geometryElement in m_oGeometryElements)
			{
				geometryElement.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
			}
		}

		/// <summary>
		/// Uebernimmt alle Attribute bei denen der Wert im mergeobjekt anders ist als im bestehenden Objekt.
		/// </summary>
		/// <param name="oMergeobject">Exercise-Objekt aus dem die Attribute uebernommen werden sollen.</param>
		public override void Merge(Exercise oMergeobject)
		{
			// An argument that is not a GeometryExercise becomes null through the as-cast, so it
			// ends in the ArgumentNullException below, just as a null argument does.
			DoMerge(oMergeobject as GeometryExercise);
		}

		protected void DoMerge(GeometryExercise oMergeobject)
		{
			// Checked before base.DoMerge, so a missing source changes nothing at all.
			if (oMergeobject == null)
			{
				throw new ArgumentNullException("oMergeobject");
			}

			base.DoMerge(oMergeobject);

			// Each value is assigned through its property only when it differs, so change
			// notifications fire only for real changes. The figure collection itself is not merged
			// here.
			if (oMergeobject.m_iIDForNextGeometryElement != m_iIDForNextGeometryElement)
			{
				// This property raises no notification, so this change is silent.
				IDForNextGeometryElement = oMergeobject.m_iIDForNextGeometryElement;
			}

			if (oMergeobject.m_iGridXScaling != m_iGridXScaling)
			{
				GridXScaling = oMergeobject.m_iGridXScaling;
			}

			if (oMergeobject.m_bCoordinateSystemVisible != m_bCoordinateSystemVisible)
			{
				CoordinateSystemVisible = oMergeobject.m_bCoordinateSystemVisible;
			}

			if (oMergeobject.m_bGridLineVisible != m_bGridLineVisible)
			{
				GridLineVisible = oMergeobject.m_bGridLineVisible;
			}

			if (oMergeobject.m_bClipGrid != m_bClipGrid)
			{
				ClipGrid = oMergeobject.m_bClipGrid;
			}

			if (oMergeobject.m_dClipGridNegativX != m_dClipGridNegativX)
			{
				ClipGridNegativX = oMergeobject.m_dClipGridNegativX;
			}

			if (oMergeobject.m_dClipGridPositivX != m_dClipGridPositivX)
			{
				ClipGridPositivX = oMergeobject.m_dClipGridPositivX;
			}

			if (oMergeobject.m_dClipGridNegativY != m_dClipGridNegativY)
			{
				ClipGridNegativY = oMergeobject.m_dClipGridNegativY;
			}

			if (oMergeobject.m_dClipGridPositivY != m_dClipGridPositivY)
			{
				ClipGridPositivY = oMergeobject.m_dClipGridPositivY;
			}

			if (oMergeobject.m_bStudentSnapToGrid != m_bStudentSnapToGrid)
			{
				StudentSnapToGrid = oMergeobject.m_bStudentSnapToGrid;
			}

			// Compared by coordinates; a differing X or Y replaces the whole point.
			if (oMergeobject.m_oOriginPosition.X != m_oOriginPosition.X ||
				oMergeobject.m_oOriginPosition.Y != m_oOriginPosition.Y)
			{
				OriginPosition = new Point(oMergeobject.m_oOriginPosition.X, oMergeobject.m_oOriginPosition.Y);
			}

			// Brushes are merged by colour, not by reference. A null source clears a non-null
			// target; a non-null source replaces the target when the target is null or its colour
			// differs; equal colours leave the target brush untouched. Both brushes are cast to
			// SolidColorBrush, so another brush type throws InvalidCastException.
			if (ReferenceEquals(oMergeobject.m_oGridColorBrush, null))
			{
				if (!ReferenceEquals(m_oGridColorBrush, null))
				{
					GridColorBrush = null;
				}
			}
			else if (ReferenceEquals(m_oGridColorBrush, null) ||
				!Equals(((SolidColorBrush) m_oGridColorBrush).Color, ((SolidColorBrush) oMergeobject.m_oGridColorBrush).Color))
			{
				// Example: a target of (255,165,165,165) and a black source differ, so the target
				// gets a new black brush. The setter raises PropertyChanged before Freeze makes
				// the brush unmodifiable.
				GridColorBrush = new SolidColorBrush(((SolidColorBrush) oMergeobject.m_oGridColorBrush).Color);
				GridColorBrush.Freeze();
			}

			// Same null and colour rules as the grid brush.
			if (ReferenceEquals(oMergeobject.m_oCoordinateSystemColorBrush, null))
			{
				if (!ReferenceEquals(m_oCoordinateSystemColorBrush, null))
				{
					CoordinateSystemColorBrush = null;
				}
			}
			else if (ReferenceEquals(m_oCoordinateSystemColorBrush, null) ||
				!Equals(((SolidColorBrush) m_oCoordinateSystemColorBrush).Color,
					((SolidColorBrush) oMergeobject.m_oCoordinateSystemColorBrush).Color))
			{
				CoordinateSystemColorBrush = new SolidColorBrush(((SolidColorBrush) oMergeobject.m_oCoordinateSystemColorBrush).Color);
				CoordinateSystemColorBrush.Freeze();
			}

			if (oMergeobject.m_bStudentCanMoveAuthorFigures != m_bStudentCanMoveAuthorFigures)
			{
				StudentCanMoveAuthorFigures = oMergeobject.m_bStudentCanMoveAuthorFigures;
			}

			// The three student brushes follow the same null and colour rules.
			if (ReferenceEquals(oMergeobject.m_oStudentLineColorBrush, null))
			{
				if (!ReferenceEquals(m_oStudentLineColorBrush, null))
				{
					StudentLineColorBrush = null;
				}
			}
			else if (ReferenceEquals(m_oStudentLineColorBrush, null) ||
				!Equals(((SolidColorBrush) m_oStudentLineColorBrush).Color, ((SolidColorBrush) oMergeobject.m_oStudentLineColorBrush).Color))
			{
				StudentLineColorBrush = new SolidColorBrush(((SolidColorBrush) oMergeobject.m_oStudentLineColorBrush).Color);
				StudentLineColorBrush.Freeze();
			}

			if (ReferenceEquals(oMergeobject.m_oStudentFillColorBrush, null))
			{
				if (!ReferenceEquals(m_oStudentFillColorBrush, null))
				{
					StudentFillColorBrush = null;
				}
			}
			else if (ReferenceEquals(m_oStudentFillColorBrush, null) ||
				!Equals(((SolidColorBrush) m_oStudentFillColorBrush).Color,
					((SolidColorBrush) oMergeobject.m_oStudentFillColorBrush).Color))
			{
				StudentFillColorBrush = new SolidColorBrush(((SolidColorBrush) oMergeobject.m_oStudentFillColorBrush).Color);
				StudentFillColorBrush.Freeze();
			}

			if (ReferenceEquals(oMergeobject.m_oStudentTextColorBrush, null))
			{
				if (!ReferenceEquals(m_oStudentTextColorBrush, null))
				{
					StudentTextColorBrush = null;
				}
			}
			else if (ReferenceEquals(m_oStudentTextColorBrush, null) ||
				!Equals(((SolidColorBrush) m_oStudentTextColorBrush).Color, ((SolidColorBrush) oMergeobject.m_oStudentTextColorBrush).Color))
			{
				StudentTextColorBrush = new SolidColorBrush(((SolidColorBrush) oMergeobject.m_oStudentTextColorBrush).Color);
				StudentTextColorBrush.Freeze();
			}

			if (oMergeobject.m_dStudentTextSize != m_dStudentTextSize)
			{
				StudentTextSize = oMergeobject.m_dStudentTextSize;
			}

			// The static String.Equals handles null on either side without throwing.
			if (!String.Equals(oMergeobject.m_strStudentTextFont, m_strStudentTextFont))
			{
				StudentTextFont = oMergeobject.m_strStudentTextFont;
			}

			if (oMergeobject.m_bStudentAutoCreatePointLabel != m_bStudentAutoCreatePointLabel)
			{
				StudentAutoCreatePointLabel = oMergeobject.m_bStudentAutoCreatePointLabel;
			}
		}

		public override void ApplyFont(FontFamily oFontFamily, String strFontName, ApplyStandardFormatChanges oChanges,
			PageType oPage)
		{
			// The base class acts first, then the student text default takes the font name, then
			// each figure gets the same call.
			base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
			StudentTextFont = strFontName;

			foreach (TransferFigureBase geoEle in GeometryElements)
			{
				geoEle.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
			}
		}

		public override void ApplyFontSize(Double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFontSize(dFontSize, oChanges, oPage);
			// The size becomes the default text size for student input before it is forwarded to
			// the figures.
			StudentTextSize = dFontSize;

			foreach (TransferFigureBase geoEle in GeometryElements)
			{
				geoEle.ApplyFontSize(dFontSize, oChanges, oPage);
			}
		}

		public override void ApplyLineSpacing(Double dLineSpacing, Double dLineSpacingMultiplicator,
			ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			// There is no exercise-level setting for line spacing, so this only forwards the call.
			base.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);

			foreach (TransferFigureBase geoEle in GeometryElements)
			{
				geoEle.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
			}
		}

		public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFontColor(oBrush, oChanges, oPage);
			// The student default gets its own clone, while each figure receives the caller's
			// brush as passed. A null brush throws here.
			StudentTextColorBrush = oBrush.Clone();

			foreach (TransferFigureBase geoEle in GeometryElements)
			{
				geoEle.ApplyFontColor(oBrush, oChanges, oPage);
			}
		}

		public override void ApplyLineColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyLineColor(oBrush, oChanges, oPage);
			// Same cloning as ApplyFontColor, for the student line colour.
			StudentLineColorBrush = oBrush.Clone();

			foreach (TransferFigureBase geoEle in GeometryElements)
			{
				geoEle.ApplyLineColor(oBrush, oChanges, oPage);
			}
		}

		public override void ApplyScrollbarColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			// Like line spacing, scrollbar and drop-target colours have no exercise-level field
			// and are only forwarded.
			base.ApplyScrollbarColor(oBrush, oChanges, oPage);

			foreach (TransferFigureBase geoEle in GeometryElements)
			{
				geoEle.ApplyScrollbarColor(oBrush, oChanges, oPage);
			}
		}

		public override void ApplyDropTargetElementColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyDropTargetElementColor(oBrush, oChanges, oPage);

			foreach (TransferFigureBase geoEle in GeometryElements)
			{
				geoEle.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
			}
		}
	}
}
