/*
 * Base state and behaviour for every element placed on an exercise page: position, size, grid
 * placement, background, naming and layering flags, with change notification through
 * PropertyChanged. Properties marked XmlIgnore stay out of the XML, the serialized ones carry
 * explicit Order values, and the background brush travels as a string through
 * BackgroundBrushForSerialize. Derived classes chain the protected DoCopy and DoMerge helpers from
 * their own Copy and Merge, so each level copies or merges its own fields after its base has done
 * its part. Print preparation, font and colour application and resource handling are virtual hooks
 * that derived types extend.
 */
using System;
using System.ComponentModel;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using log4net;
using TransferFormat.Freehand;
using TransferFormat.Tools;
using TransferFormat.AutoForm;
using TransferFormat.GeometryObjects;

namespace TransferFormat.ContentType
{
	// Liste aller möglichen Content-Typen die auf dem DataExchangeContainer hinzugefügt werden können
	[Serializable()]
	[XmlInclude(typeof(TransferAutoForm))]
	[XmlInclude(typeof (InputElement))]
    [XmlInclude(typeof(TransferFigureBase))]
	[XmlInclude(typeof (DisplayElement))]
    public abstract class ExerciseElement : INotifyPropertyChanged, IDisposable
	{
        /// <summary>
        /// Shared by every instance to supply the 0–999 suffix in GenerateUniqueName; it is seeded
        /// once from the clock when the type is first used.
        /// </summary>
        private static readonly Random s_oRandomizer = new Random((int)DateTime.Now.Ticks);
		private static readonly ILog log = LogManager.GetLogger(typeof(ExerciseElement));
        /// <summary>
        /// Protected so derived resource handling can read it; it is set through TempPath,
        /// CopyResourcesToTemp, DoCopy and DoMerge.
        /// </summary>
        protected string m_strTempPath;
		// Die Position der ExerciseElement innerhalb des Containers
        protected Point m_oPosition = new Point();
        // Die Größe der ExerciseElement innerhalb des Containers
        private Size m_oSize = new Size();
        // Das über diese Definition angesprochene Exercise
        private Exercise m_Exercise;
        private bool m_bIsOverlayElement;
        private bool m_bIsWorkinstruction;
        // Ereignis, dass das Property eines einzelnen Exploration Objekts geändert wird
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each new element gets a generated name and starts visible; when deserializing, a stored
        /// Name element then overwrites the generated one.
        /// </summary>
        protected ExerciseElement()
        {
            Name = this.GenerateUniqueName();
            Visible = true;
        }

        /// <summary>
        /// PropertyChanged-Event auslösen;
        /// </summary>
        /// <param name="strObjectName">Name des geänderten Objektes</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            // With no subscriber the event field is null, so the check avoids raising into
            // nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
        }

        /// <summary>
        /// Position des Objektes
        /// </summary>
        [XmlElement(Order = 1)]
        public Point Position
        {
            get
            {
                return m_oPosition;
            }

            set
            {
                // The field struct is updated component by component; OnPositionChanged runs
                // before any notification so a derived type can react first, and all three names
                // are raised because PositionX and PositionY read the same field.
                m_oPosition.X = value.X;
                m_oPosition.Y = value.Y;
                OnPositionChanged();

                OnPropertyChanged("Position");
                OnPropertyChanged("PositionX");
                OnPropertyChanged("PositionY");
            }
        }

        /// <summary>
		/// Größe des Objektes
        /// </summary>
		[XmlElement(Order = 2)]
		public Size Size
        {
            get
            {
                return m_oSize;
            }
            set
			{
				// Width and Height are announced as well, because those properties read the same
				// Size field.
				m_oSize.Width = value.Width;
				m_oSize.Height = value.Height;

				OnPropertyChanged("Size");
                OnPropertyChanged("Width");
                OnPropertyChanged("Height");
            }
        }

		[XmlIgnore]
		public virtual double PositionX
		{
			get
			{
				return m_oPosition.X;
			}
			set
			{
				// Only X changes, so PositionY is not raised, while the combined Position name is,
				// since bindings to it see the new X.
				m_oPosition.X = value;
                OnPositionChanged();

                OnPropertyChanged("Position");
                OnPropertyChanged("PositionX");
            }
        }

		[XmlIgnore]
		public virtual double PositionY
		{
			get
			{
				return m_oPosition.Y;
			}
			set
			{
				m_oPosition.Y = value;
                OnPositionChanged();

                OnPropertyChanged("Position");
                OnPropertyChanged("PositionY");
            }
        }

        /// <summary>
        /// Empty hook that every position setter calls before its notifications; the base does
        /// nothing.
        /// </summary>
        protected virtual void OnPositionChanged()
        {
        }

        [XmlIgnore]
		public virtual double Width
        {
            get
            {
                return m_oSize.Width;
            }
            set
            {
                // Negative input is mirrored, so -5 stores 5, keeping the value in the
                // non-negative range System.Windows.Size accepts; only Width is raised, not Size.
                m_oSize.Width = Math.Abs(value);
                OnPropertyChanged("Width");
            }
        }

		[XmlIgnore]
		public virtual double Height
        {
            get
            {
                return m_oSize.Height;
            }
            set
            {
                m_oSize.Height = Math.Abs(value);
                OnPropertyChanged("Height");
            }
        }

        private int m_iGridRow;

		[XmlElement(Order = 3)]
        public int GridRow
        {
            get { return m_iGridRow; }
            set
            {
                m_iGridRow = value;
                OnPropertyChanged("GridRow");
            }
        }
        private int m_iGridColumn;

		[XmlElement(Order = 4)]
        public int GridColumn
        {
            get { return m_iGridColumn; }
            set
            {
                m_iGridColumn = value;
                OnPropertyChanged("GridColumn");
            }
        }
        private int m_iGridRowSpan;

		[XmlElement(Order = 5)]
        public int GridRowSpan
        {
            get { return m_iGridRowSpan; }
            set
            {
                m_iGridRowSpan = value;
                OnPropertyChanged("GridRowSpan");
            }
        }

        private int m_iGridColSpan;

		[XmlElement(Order = 6)]
        public int GridColSpan 
        {
            get { return m_iGridColSpan; }
            set
            {
                m_iGridColSpan = value;
                OnPropertyChanged("GridColSpan");
            }
        }

        private Brush m_oBackgroundBrush;

		[XmlIgnore]
        public Brush BackgroundBrush
        {
            get
            {
                return m_oBackgroundBrush;
            }
            set
            {
                m_oBackgroundBrush = value;
                OnPropertyChanged("BackgroundBrush");
            }
        }

		[XmlElement(Order = 7)]
		public string BackgroundBrushForSerialize
        {
            get
            {
				// Only a SolidColorBrush can be written; any other brush type reaches the helper
				// as null.
				return SerializeServices.GetSolidColorBrushAsString(m_oBackgroundBrush as SolidColorBrush);
            }
            set
            {
                // A null string clears the background instead of being parsed.
                if (value == null)
                {
                    m_oBackgroundBrush = null;
                    return;
                }

				m_oBackgroundBrush = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

		[XmlIgnore]
        public string TempPath
        {
			get
			{
				return m_strTempPath;
			}
			set
			{
				m_strTempPath = value;
				OnPropertyChanged("TempPath");
			}
		}

        /// <summary>
        /// Name des Objektes
        /// </summary>
		[XmlElement(Order = 8)]
        public string Name { get; set; }

        /// <summary>
        /// Gibt an, ob das Objekt sichtbar ist
        /// </summary>
		[XmlIgnore]
        public bool Visible { get; set; }

		[XmlIgnore]
        public Exercise Exercise
        {
            get
            {
                return m_Exercise;
            }
            set
            {
                m_Exercise = value;
                OnPropertyChanged("Exercise");
            }
        }

        private ImageSource m_oElementScreenshot;
		[XmlIgnore]
        public ImageSource ElementScreenshot
        {
            get
            {
                return m_oElementScreenshot;
            }
            set
            {
                m_oElementScreenshot = value;
            }
        }

        private bool m_bIsBehindGeometryLayer;

		[XmlElement(Order = 9)]
        public bool IsBehindGeometryLayer
        {
            get
            {
                return m_bIsBehindGeometryLayer;
            }
            set
            {
                m_bIsBehindGeometryLayer = value;
                OnPropertyChanged("IsBehindGeometryLayer");
            }
        }

		[XmlElement(Order = 10)]
        public bool IsOverlayElement
		{
            get
            {
                return m_bIsOverlayElement;
            }
            set
            {
                // Notification fires only on an actual change, unlike the grid and layer setters,
                // which raise on every assignment.
                if (m_bIsOverlayElement != value)
                {
                    m_bIsOverlayElement = value;
                    OnPropertyChanged("IsOverlayElement");
                }

            }
        }

		[XmlElement(Order = 11)]
        public bool IsWorkinstruction
        {
            get
            {
                return m_bIsWorkinstruction;
            }
            set
            {
                if (m_bIsWorkinstruction != value)
                {
                    m_bIsWorkinstruction = value;
                    OnPropertyChanged("IsWorkinstruction");
                }

            }
        }

        /// <summary>
        /// The base element has no resources, so copying reports success without doing anything.
        /// </summary>
        public virtual bool CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
        {
            return true;
        }

		public virtual void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage, string strTempPath)
        {
			// The base only remembers the folder; oExerciseChain and oPackage are not used at this
			// level.
			m_strTempPath = strTempPath;
		}

		public virtual void CopyResourceForClipboard()
        {
        }

		public virtual void MemorizeAbsoluteResourcesUri()
        {
        }

		/// <summary>
		/// Reports success because the base has nothing to resolve.
		/// </summary>
		public virtual bool SetAbsoluteResourcesUri()
        {
            return true;
        }

        /// <summary>
        /// Called after an instance of this type and its inherited types has been deserialized.
        /// </summary>
        public virtual void OnAfterDeserialize()
        {
            // Empty hook; XmlSerializer offers no deserialization callback, so this runs only when
            // called explicitly.
            return;
        }

        protected void DoCopy(ExerciseElement oCopy)
        {
			// Most values are written to fields, so the copy raises no PropertyChanged for them;
			// IsOverlayElement and IsWorkinstruction go through setters that raise only on change.
			// Exercise and the print flags are not copied, so the copy starts unattached with
			// default print settings.
			oCopy.m_strTempPath = m_strTempPath;
			oCopy.m_oPosition = new Point(m_oPosition.X, m_oPosition.Y);
            oCopy.m_oSize = new Size(m_oSize.Width, m_oSize.Height);
            oCopy.m_iGridRow = m_iGridRow;
            oCopy.m_iGridColumn = m_iGridColumn;
            oCopy.m_iGridRowSpan = m_iGridRowSpan;
            oCopy.m_iGridColSpan = m_iGridColSpan;
            oCopy.Name = Name;
            oCopy.Visible = Visible;
            oCopy.IsOverlayElement = IsOverlayElement;
            oCopy.IsWorkinstruction = IsWorkinstruction;

			if (m_oElementScreenshot != null)
				oCopy.m_oElementScreenshot = m_oElementScreenshot.Clone();
			if (!ReferenceEquals(m_oBackgroundBrush, null))
			{
                // A fresh brush of the same colour is frozen, which makes it read-only and
                // independent of the source brush.
                oCopy.m_oBackgroundBrush = new SolidColorBrush(((SolidColorBrush)m_oBackgroundBrush).Color);
				oCopy.m_oBackgroundBrush.Freeze();
			}
			oCopy.m_bIsBehindGeometryLayer = m_bIsBehindGeometryLayer;
        }

        public virtual void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            // The print settings are stored so that derived overrides can read them.
            HideSolution = bHideSolution;
            HideBackground = bHideBackground;
            FontcolorBlack = bFontcolorBlack;
            PreviewMode = ePreviewMode;

            if (bFontcolorBlack)
            {
                // With black font requested, an element without a solid background gets white,
                // while an existing solid background is removed; BackgroundBrush is raised by hand
                // because the field is written directly.
                SolidColorBrush oBrush = m_oBackgroundBrush as SolidColorBrush;
                if (ReferenceEquals(oBrush, null))
                    m_oBackgroundBrush = Brushes.White;
                else
                {
                    m_oBackgroundBrush = null;
                }

                OnPropertyChanged("BackgroundBrush");
            }
        }

        [XmlIgnore]
        public bool HideSolution { get; set; }

        [XmlIgnore]
        public bool HideBackground { get; set; }

        [XmlIgnore]
        public bool FontcolorBlack { get; set; }

        [XmlIgnore]
        public PreviewMode PreviewMode { get; set; }

        /// <summary>
        /// Joins the runtime type name, the current tick count and a random number from 0 to 999,
        /// for example "TransferRay" + 638000000000000000 + 42; two calls in the same tick differ
        /// only in the random part.
        /// </summary>
        public string GenerateUniqueName()
        {
            return string.Format("{0}{1}{2}", GetType().Name, DateTime.Now.Ticks, s_oRandomizer.Next(1000));
        }

        protected void DoMerge(ExerciseElement oMergeobject)
        {
            if (oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");

            // Each value is assigned through its property only when it differs, so listeners are
            // notified of real changes only; Name and Visible are auto properties and raise
            // nothing.
            if (!String.Equals(oMergeobject.m_strTempPath, m_strTempPath))
                TempPath = oMergeobject.m_strTempPath;
            if (oMergeobject.m_oPosition.X != m_oPosition.X || oMergeobject.m_oPosition.Y != m_oPosition.Y)
                Position = new Point(oMergeobject.m_oPosition.X, oMergeobject.m_oPosition.Y);
            if (oMergeobject.m_oSize.Width != m_oSize.Width || oMergeobject.m_oSize.Height != m_oSize.Height)
                Size = new Size(oMergeobject.m_oSize.Width, oMergeobject.m_oSize.Height);
            // The screenshot is compared and taken by reference, not cloned, so both elements
            // share the same image afterwards.
            if (!ReferenceEquals(oMergeobject.m_oElementScreenshot, m_oElementScreenshot))
                ElementScreenshot = oMergeobject.m_oElementScreenshot;
            if (oMergeobject.m_iGridRow != m_iGridRow)
                GridRow = oMergeobject.m_iGridRow;
            if (oMergeobject.m_iGridColumn != m_iGridColumn)
                GridColumn = oMergeobject.m_iGridColumn;
            if (oMergeobject.m_iGridRowSpan != m_iGridRowSpan)
                GridRowSpan = oMergeobject.m_iGridRowSpan;
            if (oMergeobject.m_iGridColSpan != m_iGridColSpan)
                GridColSpan = oMergeobject.m_iGridColSpan;
            if (!String.Equals(oMergeobject.Name, Name))
                Name = oMergeobject.Name;
            if (oMergeobject.Visible != Visible)
                Visible = oMergeobject.Visible;
            if (oMergeobject.m_bIsOverlayElement != m_bIsOverlayElement)
                IsOverlayElement = oMergeobject.m_bIsOverlayElement;
            if (oMergeobject.m_bIsWorkinstruction != m_bIsWorkinstruction)
                IsWorkinstruction = oMergeobject.m_bIsWorkinstruction;
            if (oMergeobject.m_bIsBehindGeometryLayer != m_bIsBehindGeometryLayer)
			{
                IsBehindGeometryLayer = oMergeobject.m_bIsBehindGeometryLayer;
			}
            // Brushes are compared by colour rather than by reference; a null source clears the
            // background, and a different colour installs a new frozen brush instead of the
            // source's instance.
            if (ReferenceEquals(oMergeobject.m_oBackgroundBrush, null))
            {
                if (!ReferenceEquals(m_oBackgroundBrush, null))
                    BackgroundBrush = null;
            }
            else
            {
                SolidColorBrush oNewBrush = (SolidColorBrush)oMergeobject.m_oBackgroundBrush;
                if (ReferenceEquals(m_oBackgroundBrush, null) || !Equals(((SolidColorBrush)m_oBackgroundBrush).Color, oNewBrush.Color))
                {
                    BackgroundBrush = new SolidColorBrush(oNewBrush.Color);
                    BackgroundBrush.Freeze();
                }
            }
        }

		/// <summary>
		/// Each concrete type decides how to shrink its resources to the given bounds.
		/// </summary>
		public abstract void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch);

		/// <summary>
		/// The Apply hooks do nothing in the base; LinedShapeBase's ApplyLineColor override shows
		/// how a change is applied and tallied per page in oChanges.
		/// </summary>
		public virtual void ApplyFont(FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
		}

		public virtual void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
		}

		public virtual void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
		}

		public virtual void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
		}

		public virtual void ApplyLineColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
		}

		public virtual void ApplyScrollbarColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
		}

		public virtual void ApplyDropTargetElementColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
		}
		
		/// <summary>
		/// Creates an exact copy of this Exercise.
		/// </summary>
		/// <returns>The ExerciseElement object this method creates, cast as an object.</returns>
		public abstract ExerciseElement Copy();
		public abstract void Merge(ExerciseElement oMergeobject);

		protected bool Disposed { get; set; }

		public void Dispose()
		{
			// After a full dispose, finalization is suppressed, so the finalizer's Dispose(false)
			// never runs for this object.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The Disposed flag makes repeated calls no-ops; the exercise and background
			// references are dropped only on an explicit Dispose, because during finalization
			// other managed objects may already be gone.
			if (!Disposed)
			{
				if (disposing)
				{
					m_Exercise = null;
                    m_oBackgroundBrush = null;
				}

				Disposed = true;
			}
		}

		~ExerciseElement()
		{
			// Finalizer path: it marks the element disposed without touching managed references.
			Dispose(false);
		}
	}
}
