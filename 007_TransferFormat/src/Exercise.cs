/*
 * Holds the state shared by every kind of exercise in the transfer format and moves its resource
 * files between a package and a per-exercise temp directory. The serialized properties turn
 * resource URIs into bare file names, and on load those names become relative URIs under
 * ExerciseChain.ResourcePath. CopyResourcesToTemp then extracts each named part into TempPath and
 * swaps in absolute file URIs. CopyResourcesToPackage reverses this, naming files from outside
 * TempPath by a keyed hash of their path. Almost every setter raises PropertyChanged, but only on
 * an STA thread; DoCopy and DoMerge carry the base state for the subclasses' Copy and Merge.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Serialization;
using Talsara.Services.Tools;
using log4net;
using TransferFormat.ContentType;
using TransferFormat.ContentType.Matrix;
using TransferFormat.Tools;

using Path = System.IO.Path;
using System.Collections.Generic;
using TransferFormat.Cloze;
using TransferFormat.Dictation;
using TransferFormat.StaticDynamicExercises;
using TransferFormat.Matrix;
using TransferFormat.Freehand;
using TransferFormat.Crossword;

namespace TransferFormat
{
    /// <summary>
    /// The Exercise class
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ClozeExercise))]
    [XmlInclude(typeof(DictationExercise))]
    [XmlInclude(typeof(StaticDynamicExercise))]
    [XmlInclude(typeof(MatrixExercise))]
    [XmlInclude(typeof(FreehandExercise))]
    [XmlInclude(typeof(CrosswordExercise))]
    public abstract class Exercise : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The area a drop element keeps when its aspect ratio changes
        /// </summary>
        private const double DROPELEMENT_AREA_AFTER_ASPECT_CHANGE = 30000;

        /// <summary>
        /// The standard background
        /// </summary>
        private static Uri StandardBackground = new Uri(AppDomain.CurrentDomain.BaseDirectory + @"\res\Images\whiteboard.jpg");

        /// <summary>
        /// Starts at the shared whiteboard image, and ResetBackground puts it back there. After
        /// CopyResourcesToTemp or CopyResourcesToPackage it holds an absolute file URI inside
        /// TempPath, or null when no resource could be used.
        /// </summary>
        protected Uri m_oBackgroundUri = StandardBackground;
        /// <summary>
        /// Display name of the background as the user chose it. OriginalBackgroundFileName returns
        /// this instead of the on-disk name only while the background resolves into TempPath or the
        /// standard image directory.
        /// </summary>
        private string m_strOriginalBackgroundFileName = "Whiteboard";

        /// <summary>
        /// Per-exercise directory that resources are extracted into and copied from. File names are
        /// appended to it by plain string concatenation, so it has to end with a directory
        /// separator.
        /// </summary>
        protected string m_strTempPath;

        /// <summary>
        /// Preview images are copied to and from the package like the background, but no display
        /// name is kept for them.
        /// </summary>
        private Uri m_oExercisePreviewUri;
        private Uri m_oExercisePreviewThumbnailUri;
        /// <summary>
        /// One logger shared by every subclass, created for the Exercise type.
        /// </summary>
        protected readonly static log4net.ILog log = LogManager.GetLogger(typeof(Exercise));

        /// <summary>
        /// The seperator
        /// </summary>
        private SeperatorLineElement m_oSeperator;

        /// <summary>
        /// Starts as one empty paragraph with font size 1, and the constructor centres it. It is
        /// the live document behind WorkInstruction and is written out only through
        /// WorkInstructionForSerializationBytearray.
        /// </summary>
        private FlowDocument m_oWorkInstruction = new FlowDocument
                                                    {
                                                        Blocks =
                                                            {
                                                                new Paragraph(new Run(""))
                                                            },
                                                        FontSize = 1
                                                    };

        private bool m_bHasWorkInstruction = true;
        private double m_dZoomFactor = 1;     
        /// <summary>
        /// Owned by this exercise: Dispose disposes it, DoCopy copies it and DoMerge merges into
        /// it.
        /// </summary>
        private DisplayText m_oWorkInstructionElement = null;

        /// <summary>
        /// Per-tool enable flags. IsStudentToolEnabled treats a tool with no entry here as enabled.
        /// </summary>
        private ObservableCollection<StudentToolEnabling> m_oStudentToolsEnabling;

        /// <summary>
        /// The default size of 200 by 150 has an area of 30000, the same area the AspectRatio
        /// setter keeps.
        /// </summary>
        private double m_dDropelementWidth = 200;
        private double m_dDropelementHeigth = 150;

        private string m_strName;

        private string m_strOriginalWorkInstructionBackgroundImageFileName = String.Empty;

        private bool m_bIsExternalEvaluated = false;       

        /// <summary>
        /// A wrapped double so bindings can follow it. The constructor and the SeparatorLocation
        /// setter forward its DoubleValue changes as SeparatorLocation notifications.
        /// </summary>
        private BindableDoubleValue m_dSeparatorLocation = new BindableDoubleValue(0.18);

        /// <summary>
        /// Groups are numbered 1..n by list position through RenumberExerciseElementGroups.
        /// </summary>
        private ObservableCollection<ExerciseElementGroup> m_oExerciseElementGroups = new ObservableCollection<ExerciseElementGroup>();

        private Uri m_oWorkInstructionBackgroundImageUri;
        /// <summary>
        /// These sizes are only stored and announced here; nothing in this class computes them.
        /// </summary>
        private double m_dOptimalWorkInstructionBackgroundImageWidth = 0;
        private double m_dOptimalWorkInstructionBackgroundImageHeight = 0;

        // Elements that will be drawn on top of the content
        private ObservableCollection<ExerciseElement> m_oOverlayElements = null;

        /// <summary>
        /// Random number generator.
        /// </summary>
        private static readonly Random s_oRandomizer = new Random((int)DateTime.Now.Ticks);
        /// <summary>
        /// Serialized as a string through ScrollbarColorBrushForSerialize. DoCopy and DoMerge treat
        /// it as a SolidColorBrush.
        /// </summary>
        private Brush m_oScrollbarColorBrush = Brushes.Black;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract ExerciseType GetExerciseType();

        public abstract void CompressResources(ExerciseChain oExerciseChain);

        /// <summary>
        /// A subclass creates its copy and DoCopy fills in the base-class state of it.
        /// </summary>
        public abstract Exercise Copy();

        /// <summary>
        /// DoMerge adopts the base-class state of another exercise into this one.
        /// </summary>
        public abstract void Merge(Exercise oMergeobject);

        /// <summary>
        /// Raises PropertyChanged, only on an STA thread
        /// </summary>
        /// <param name="strObjectName"></param>
        protected void OnPropertyChanged(string strObjectName)
        {
            // The event is raised only when the calling thread is STA. Changes made on an MTA
            // thread, such as a thread-pool thread, therefore notify nobody. The null test skips
            // the work when there are no subscribers.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA && PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// the default constructor
        /// </summary>
        protected Exercise()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// the constructor
        /// </summary>
        /// <param name="strTempPath"></param>
        protected Exercise(string strTempPath)
        {
            // The overlay collection is created and hooked first, so that additions from any later
            // step raise OverlayElements.
            m_oOverlayElements = new ObservableCollection<ExerciseElement>();
            m_oOverlayElements.CollectionChanged +=
                m_oOverlayElements_CollectionChanged;
            
            // The name is the type name plus the tick count plus a random number below 1000; see
            // GenerateUniqueName.
            Name = GenerateUniqueName(); 

            // Assigned through the property so that the collection's CollectionChanged handler
            // gets attached.
            StudentToolsEnabling = new ObservableCollection<StudentToolEnabling>();

            if (String.IsNullOrEmpty(strTempPath))
            {
                // Without a given path, each exercise gets its own subdirectory of
                // ExerciseChain.TempPath, named by the current tick count and ending in a
                // backslash. The backslash is needed because file names are later appended by
                // concatenation.
                m_strTempPath = ExerciseChain.TempPath + DateTime.Now.Ticks + "\\";
            }
            else
            {
                m_strTempPath = strTempPath;
            }

            m_oWorkInstruction.TextAlignment = TextAlignment.Center;

            // The field initializer has already created the value, so this only subscribes the
            // forwarding handler to it.
            if (m_dSeparatorLocation != null)
            {
                m_dSeparatorLocation.PropertyChanged += new PropertyChangedEventHandler(m_dSeparatorLocation_PropertyChanged);
            }
        }

        /// <summary>
        /// Returns the background uri.
        /// </summary>
        [XmlIgnore]
        public Uri BackgroundUri
        {
            get { return m_oBackgroundUri; }
            set
            {
                m_oBackgroundUri = value;
                OriginalBackgroundFileName = BackgroundFileName;
                OnPropertyChanged("BackgroundUriAsString");
                OnPropertyChanged("BackgroundUri");
                OnPropertyChanged("BackgroundFileName");
            }
        }

        [XmlIgnore]
        public Uri ExercisePreviewUri
        {
            get { return m_oExercisePreviewUri; }
            set
            {
                m_oExercisePreviewUri = value;
                OnPropertyChanged("ExercisePreviewUriAsString");
                OnPropertyChanged("ExercisePreviewUri");
                OnPropertyChanged("ExercisePreviewFileName");
            }
        }

        /// <summary>
        /// Resets the background
        /// </summary>
        public void ResetBackground()
        {
            // The field is written directly rather than through the BackgroundUri setter, so the
            // display name set next is not overwritten by a recomputed file name.
            m_oBackgroundUri = StandardBackground;
            m_strOriginalBackgroundFileName = "Standardbild";
            OnPropertyChanged("BackgroundUriAsString");
            OnPropertyChanged("BackgroundUri");
            OnPropertyChanged("BackgroundFileName");
            OnPropertyChanged("OriginalBackgroundFileName");
        }

        /// <summary>
        /// Returns the backgroundfilename or sets the backgroundfilename
        /// WICHTIG: das ist die Filename zur Serialisierungszwecken. Es darf also keine Referenzen auf andere
        /// FileNamen geben!!! um den Pfad zur lokalen Datei herauszufinden wird die referenz
        /// der Filename mit dem lokalen Temp Ordner zusammengesetzt.
        /// </summary>
        [XmlElement(Order = 1)]
        public string BackgroundFileName
        {
            get
            {
                // An absolute URI gives its last path segment, unescaped. A relative URI, as built
                // by the setter during deserialization, gives its text with
                // ExerciseChain.ResourcePath removed, so the name round-trips unchanged. No URI
                // gives an empty string.
                if (m_oBackgroundUri != null)
                {
                    if (m_oBackgroundUri.IsAbsoluteUri)
                    {
                        return Uri.UnescapeDataString(m_oBackgroundUri.Segments[m_oBackgroundUri.Segments.Length - 1]);
                    }
                    else
                    {
                        return m_oBackgroundUri.OriginalString.Replace(ExerciseChain.ResourcePath , "");
                    }
                }
                return string.Empty;
            }
            set
            {
                // When the exercise is read, the name becomes a relative URI under
                // ExerciseChain.ResourcePath. That is the same URI CopyResourcesToTemp later uses
                // to look up the part in the package.
                m_oBackgroundUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
                OriginalBackgroundFileName = value;
                OnPropertyChanged("BackgroundUriAsString");
                OnPropertyChanged("BackgroundUri");
                OnPropertyChanged("BackgroundFileName");
            }
        }

        [XmlElement(Order=9)]
        public string ExercisePreviewFileName
        {
            get
            {
                // Same rules as BackgroundFileName: an absolute URI gives its unescaped last
                // segment, a relative one gives its text without ResourcePath, and none gives an
                // empty string.
                if (m_oExercisePreviewUri != null)
                {
                    if (m_oExercisePreviewUri.IsAbsoluteUri)
                    {
                        return Uri.UnescapeDataString(m_oExercisePreviewUri.Segments[m_oExercisePreviewUri.Segments.Length - 1]);
                    }
                    else
                    {
                        return m_oExercisePreviewUri.OriginalString.Replace(ExerciseChain.ResourcePath, "");
                    }
                }
                return string.Empty;
            }
            set
            {
                // Unlike BackgroundFileName, this setter records no display name for the preview.
                m_oExercisePreviewUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
                OnPropertyChanged("ExercisePreviewUriAsString");
                OnPropertyChanged("ExercisePreviewUri");
                OnPropertyChanged("ExercisePreviewFileName");
            }
        }

        /// <summary>
        /// Returns the absolute uri returned as a string
        /// </summary>
        [XmlIgnore]
        public string BackgroundUriAsString
        {
            get
            {
                if (!ReferenceEquals(m_oBackgroundUri, null))
                {
                    // Uses OriginalString, not AbsoluteUri, so a relative URI set during
                    // deserialization is returned exactly as written.
                    return m_oBackgroundUri.OriginalString;
                }

                return string.Empty;
            }
        }

        [XmlIgnore]
        public string ExercisePreviewUriAsString
        {
            get
            {
                if (!ReferenceEquals(m_oExercisePreviewUri, null))
                {
                    return m_oExercisePreviewUri.OriginalString;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns or sets the OriginalBackgroundFileName
        /// </summary>
        [XmlElement(Order = 2)]
        public string OriginalBackgroundFileName
        {
            get
            {
                if (!string.IsNullOrEmpty(BackgroundUriAsString))
                {
                    // The candidate path is TempPath plus the serialized name. When its directory
                    // is TempPath itself or the directory of the standard whiteboard image, the
                    // stored display name is returned; otherwise the bare file name is returned.
                    // For example, "pic.jpg" resolves into TempPath and yields the stored name,
                    // while "sub\pic.jpg" yields "pic.jpg".
                    var oTempfilename = new FileInfo(m_strTempPath + BackgroundFileName);
                    var oStandardfilename = new FileInfo(StandardBackground.OriginalString);
                    var oDirectoryInfo = new DirectoryInfo(m_strTempPath);

                    if (HelperClass.CompareDirectoryPath(oStandardfilename.Directory, oTempfilename.Directory)
                        || HelperClass.CompareDirectoryPath(oTempfilename.Directory, oDirectoryInfo))
                    {
                        return m_strOriginalBackgroundFileName;
                    }
                    else
                    {
                        return oTempfilename.Name; 
                    }
                }

                // The result is null, not an empty string, when there is no background URI.
                return null;
            }
            set
            {
                // Stores the display name only and leaves the URI alone.
                m_strOriginalBackgroundFileName = value;
                OnPropertyChanged("OriginalBackgroundFileName");
            }
        }

        [XmlIgnore]
        public Uri ExercisePreviewThumbnailUri
        {
            get { return m_oExercisePreviewThumbnailUri; }
            set
            {
                m_oExercisePreviewThumbnailUri = value;
                OnPropertyChanged("ExercisePreviewThumbnailUriAsString");
                OnPropertyChanged("ExercisePreviewThumbnailUri");
                OnPropertyChanged("ExercisePreviewThumbnailFileName");
            }
        }

        [XmlElement(Order = 14)]
        public string ExercisePreviewThumbnailFileName
        {
            get
            {
                if (m_oExercisePreviewThumbnailUri != null)
                {
                    if (m_oExercisePreviewThumbnailUri.IsAbsoluteUri)
                    {
                        return Uri.UnescapeDataString(m_oExercisePreviewThumbnailUri.Segments[m_oExercisePreviewThumbnailUri.Segments.Length - 1]);
                    }
                    else
                    {
                        return m_oExercisePreviewThumbnailUri.OriginalString.Replace(ExerciseChain.ResourcePath, "");
                    }
                }
                return string.Empty;
            }
            set
            {
                m_oExercisePreviewThumbnailUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
                OnPropertyChanged("ExercisePreviewThumbnailUriAsString");
                OnPropertyChanged("ExercisePreviewThumbnailUri");
                OnPropertyChanged("ExercisePreviewThumbnailFileName");
            }
        }

        [XmlIgnore]
        public string ExercisePreviewThumbnailUriAsString
        {
            get
            {
                if (!ReferenceEquals(m_oExercisePreviewThumbnailUri, null))
                {
                    return m_oExercisePreviewThumbnailUri.OriginalString;
                }

                return string.Empty;
            }
        }

        [XmlIgnore]
        public virtual FlowDocument WorkInstruction
        {
            get { return m_oWorkInstruction; }
            set
            {
                m_oWorkInstruction = value;
                OnPropertyChanged("WorkInstruction");
            }
        }

        [XmlElement(Order = 3)]
        public string WorkInstructionForSerialization
        {
            // The getter always returns null, so the serializer writes no XAML element and the
            // work instruction travels in WorkInstructionForSerializationBytearray instead.
            get { return null; }
            set
            {
                // fix null Bug in WorkInstruction:
                if (m_oWorkInstruction == null)
                {
                    // A null document is replaced by one empty paragraph, so that a TextRange can
                    // be built over it.
                    m_oWorkInstruction = new FlowDocument
                    {
                        Blocks =
                        {
                            new Paragraph(new Run(""))
                        }
                    };
                }

                // The XAML text is loaded into the existing document, replacing its whole content
                // range; empty text leaves the document as it was. When both elements are read,
                // the byte array at Order 10 is set later and replaces the document loaded here.
                var tr = new TextRange(m_oWorkInstruction.ContentStart, m_oWorkInstruction.ContentEnd);
                using (var xamlStream = new MemoryStream(Encoding.UTF8.GetBytes(value)))
                {
                    if (xamlStream.Length > 0)
                    {
                        tr.Load(xamlStream, DataFormats.Xaml);
                    }
                }

                OnPropertyChanged("WorkInstruction");
            }
        }

        [XmlElement(Order = 10)]
        public byte[] WorkInstructionForSerializationBytearray
        {
            get
            {
                // The whole work-instruction document goes out in this byte form;
                // FlowDocumentServices decides the encoding.
                return FlowDocumentServices.FlowDocument2ByteArray(m_oWorkInstruction);
            }
            set
            {
                // This swaps in a new document object, and bindings pick it up through the
                // WorkInstruction notification below.
                m_oWorkInstruction = FlowDocumentServices.ByteArray2FlowDocument(value);

                OnPropertyChanged("WorkInstruction");
            }
        }

        [XmlElement(Order = 4)]
        public virtual bool HasWorkInstruction
        {
            get { return m_bHasWorkInstruction; }
            set
            {
                m_bHasWorkInstruction = value;
                OnPropertyChanged("HasWorkInstruction");
            }
        }

        [XmlIgnore]
        public Brush ScrollbarColorBrush
        {
            get
            {
                return m_oScrollbarColorBrush;
            }
            set
            {
                m_oScrollbarColorBrush = value;
                OnPropertyChanged("ScrollbarColorBrush");
            }
        }

        [XmlElement(Order = 5)]
        public string ScrollbarColorBrushForSerialize
        {
            // The getter casts to SolidColorBrush, so other brush types cannot be written this
            // way.
            get { return SerializeServices.GetSolidColorBrushAsString((SolidColorBrush)ScrollbarColorBrush); }
            
            set
            {
                // A null string keeps the brush null. This setter writes the field directly and
                // raises no notification.
                if (value == null)
                {
                    m_oScrollbarColorBrush = null;
                }
                else
                {
                    m_oScrollbarColorBrush = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        [XmlElement(Order = 6)]
        public SeperatorLineElement Seperator
        {
            get { return m_oSeperator; }
            set
            {
                m_oSeperator = value;
                OnPropertyChanged("Seperator");
            }
        }

        [XmlIgnore]
        public string TempPath
        {
            get { return m_strTempPath; }
            set
            {
                m_strTempPath = value;
                OnPropertyChanged("TempPath");
            }
        }

        [XmlIgnore]
        public double ZoomFactor
        {
            get { return m_dZoomFactor; }
            set
            {
                m_dZoomFactor = value;
                OnPropertyChanged("ZoomFactor");
            }
        }

        [XmlElement(Order = 7)]
        public ObservableCollection<StudentToolEnabling> StudentToolsEnabling
        {
            get { return m_oStudentToolsEnabling; }
            set
            {
                // The old collection is unhooked before the swap so it no longer drives this
                // exercise's notifications, and the new one is hooked after it.
                if (m_oStudentToolsEnabling != null)
                {
                    m_oStudentToolsEnabling.CollectionChanged -=
                        m_oStudentToolsEnabling_CollectionChanged;
                }

                m_oStudentToolsEnabling = value;
                OnPropertyChanged("StudentToolsEnabling");

                if (m_oStudentToolsEnabling != null)
                {
                    m_oStudentToolsEnabling.CollectionChanged +=
                        m_oStudentToolsEnabling_CollectionChanged;
                }
            }
        }

        [XmlIgnore]
        public string Name
        {
            get { return m_strName; }
            set
            {
                m_strName = value;
                OnPropertyChanged("Name");
            }
        }

        void m_oStudentToolsEnabling_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removed items are unhooked and added ones hooked. This way a flag change on any item
            // in the list surfaces as a StudentToolsEnabling change.
            if (e.OldItems != null)
            {
                foreach (StudentToolEnabling oEnabling in e.OldItems)
                {
                    oEnabling.PropertyChanged -= oEnabling_PropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (StudentToolEnabling oEnabling in e.NewItems)
                {
                    oEnabling.PropertyChanged += oEnabling_PropertyChanged;
                }
            }
        }

        [XmlElement(Order = 8)]
        public bool IsExternalEvaluated
        {
            get
            {
                return m_bIsExternalEvaluated;
            }
            set
            {
                m_bIsExternalEvaluated = value;
                OnPropertyChanged("IsExternalEvaluated");
            }
        }

        [XmlElement(Order = 11)]
        public double DropelementWidth
        {
            get
            {
                return m_dDropelementWidth;
            }
            set
            {
                m_dDropelementWidth = value;

                // Changing either size also changes AspectRatio, so both notifications are raised.
                OnPropertyChanged("DropelementWidth");
                OnPropertyChanged("AspectRatio");
            }
        }

        [XmlElement(Order = 12)]
        public double DropelementHeigth
        {
            get
            {
                return m_dDropelementHeigth;
            }
            set
            {
                m_dDropelementHeigth = value;

                OnPropertyChanged("DropelementHeigth");
                OnPropertyChanged("AspectRatio");
            }
        }

        [XmlElement(Order = 13)]
        public ObservableCollection<ExerciseElementGroup> ExerciseElementGroups
        {
            get { return m_oExerciseElementGroups; }
            set
            {
                // Assigning the same reference does nothing and raises nothing, and the old groups
                // are not disposed.
                if (!ReferenceEquals(m_oExerciseElementGroups, value))
                {
                    m_oExerciseElementGroups = value;
                    OnPropertyChanged("ExerciseElementGroups");
                }
            }
        }

        [XmlIgnore]
        public double AspectRatio
        {
            get
            {
                // Width divided by height; the defaults give 200 / 150 ≈ 1.333.
                return m_dDropelementWidth / m_dDropelementHeigth;
            }
            set
            {
                // A non-positive ratio is logged, and the assignment below still runs.
                if (value <= 0)
                {
                    log.Error("Falsches AspectRatio <= 0! :" + value);
                }

                // Keeps width × height at 30000 while matching the ratio: height = √(30000 / r)
                // and width = √(30000 × r). For r = 1.5, height = √20000 ≈ 141.42 and width =
                // √45000 ≈ 212.13, whose product is 30000.
                m_dDropelementHeigth = Math.Sqrt(DROPELEMENT_AREA_AFTER_ASPECT_CHANGE / value);
                m_dDropelementWidth = Math.Sqrt(DROPELEMENT_AREA_AFTER_ASPECT_CHANGE * value);

                // Both fields were set directly above, so all three notifications are raised here
                // together.
                OnPropertyChanged("DropelementHeigth");
                OnPropertyChanged("DropelementWidth");
                OnPropertyChanged("AspectRatio");
            }
        }

        [XmlElement(Order = 15)]
        public BindableDoubleValue SeparatorLocation
        {
            get
            {
                return m_dSeparatorLocation;
            }
            set
            {
                // The handler is detached from the old wrapper before it is replaced, so that
                // wrapper stops raising SeparatorLocation.
                if (m_dSeparatorLocation != null)
                {
                    m_dSeparatorLocation.PropertyChanged -= new PropertyChangedEventHandler(m_dSeparatorLocation_PropertyChanged);
                }

                m_dSeparatorLocation = value;

                // workaround für Probleme bei alten Übungen
                if (m_dSeparatorLocation.Value == 0)
                {
                    // A stored 0 becomes 0.18, the same value a new exercise starts with.
                    m_dSeparatorLocation.Value = 0.18;
                }

                if (m_dSeparatorLocation != null)
                {
                    m_dSeparatorLocation.PropertyChanged += new PropertyChangedEventHandler(m_dSeparatorLocation_PropertyChanged);
                }

                OnPropertyChanged("SeparatorLocation");
            }
        }

        void m_dSeparatorLocation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the wrapper's DoubleValue change is forwarded; other properties of the wrapper
            // are ignored.
            if (e.PropertyName.Equals("DoubleValue"))
            {
                OnPropertyChanged("SeparatorLocation");
            }
        }

        [XmlElement(Order = 16)]
        public ObservableCollection<ExerciseElement> OverlayElements
        {
            get
            {
                return m_oOverlayElements;
            }
            set
            {
                if (m_oOverlayElements != null)
                {
                    m_oOverlayElements.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(m_oOverlayElements_CollectionChanged);
                }

                m_oOverlayElements = value;
                OnPropertyChanged("OverlayElements");

                if (m_oOverlayElements != null)
                {
                    m_oOverlayElements.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(m_oOverlayElements_CollectionChanged);
                }
            }
        }

        void m_oOverlayElements_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, move or reset in the overlay list is reported as a change of the
            // whole OverlayElements property.
            OnPropertyChanged("OverlayElements");
        }

        [XmlIgnore]
        public Uri WorkInstructionBackgroundImageUri
        {
            get
            {
                return m_oWorkInstructionBackgroundImageUri;
            }
            set
            {
                m_oWorkInstructionBackgroundImageUri = value;
                // The display name is recomputed from the new URI, which is why DoMerge assigns
                // the original name after this setter.
                OriginalWorkInstructionBackgroundImageFileName = WorkInstructionBackgroundImageFileName;
                OnPropertyChanged("WorkInstructionBackgroundImageUriAsString");
                OnPropertyChanged("WorkInstructionBackgroundImageUri");
                OnPropertyChanged("WorkInstructionBackgroundImageFileName");
            }
        }

        [XmlElement(Order = 17)]
        public string WorkInstructionBackgroundImageFileName
        {
            get
            {
                if (!ReferenceEquals(m_oWorkInstructionBackgroundImageUri, null))
                {
                    if (m_oWorkInstructionBackgroundImageUri.IsAbsoluteUri)
                    {
                        return Uri.UnescapeDataString(m_oWorkInstructionBackgroundImageUri.Segments[m_oWorkInstructionBackgroundImageUri.Segments.Length - 1]);
                    }
                    else
                    {
                        return m_oWorkInstructionBackgroundImageUri.OriginalString.Replace(ExerciseChain.ResourcePath, "");
                    }
                }

                return String.Empty;
            }
            set
            {
                // As with the background, the name becomes a relative URI under
                // ExerciseChain.ResourcePath, to be resolved in the package later.
                m_oWorkInstructionBackgroundImageUri = new Uri( ExerciseChain.ResourcePath + value, UriKind.Relative);
                OriginalWorkInstructionBackgroundImageFileName = value;

                OnPropertyChanged("WorkInstructionBackgroundImageUriAsString");
                OnPropertyChanged("WorkInstructionBackgroundImageUri");
                OnPropertyChanged("WorkInstructionBackgroundImageFileName");
            }
        }

        [XmlIgnore]
        public string WorkInstructionBackgroundImageUriAsString
        {
            get
            {
                if (!ReferenceEquals(m_oWorkInstructionBackgroundImageUri, null))
                {
                    return m_oWorkInstructionBackgroundImageUri.OriginalString;
                }

                return String.Empty;
            }
        }

        [XmlElement(Order = 18)]
        public string OriginalWorkInstructionBackgroundImageFileName
        {
            get
            {
                if (!string.IsNullOrEmpty(WorkInstructionBackgroundImageUriAsString))
                {
                    // Here the directory of the URI's own path is compared with TempPath: a file
                    // in TempPath reports the stored display name, and any other file reports its
                    // own name. With TempPath C:\T\, C:\T\abc.png gives the stored name and
                    // D:\img\sea.png gives "sea.png". An empty TempPath skips the comparison.
                    var oFile = new FileInfo(WorkInstructionBackgroundImageUriAsString);

                    if (!string.IsNullOrEmpty(m_strTempPath))
                    {
                        var oDirectoryInfo = new DirectoryInfo(m_strTempPath);
                        if (HelperClass.CompareDirectoryPath(oFile.Directory, oDirectoryInfo))
                        {
                            return m_strOriginalWorkInstructionBackgroundImageFileName;
                        }
                    }


                    return oFile.Name;                    
                }

                return null;
            }
            set
            {
                m_strOriginalWorkInstructionBackgroundImageFileName = value;
                OnPropertyChanged("OriginalWorkInstructionBackgroundImageFileName");
            }
        }

        [XmlIgnore]
        public double OptimalWorkInstructionBackgroundImageWidth
        {
            get
            {
                return m_dOptimalWorkInstructionBackgroundImageWidth;
            }
            set
            {
                // Notifies only when the value actually changes.
                if (m_dOptimalWorkInstructionBackgroundImageWidth != value)
                {
                    m_dOptimalWorkInstructionBackgroundImageWidth = value;
                    OnPropertyChanged("OptimalWorkInstructionBackgroundImageWidth");
                }
            }
        }

        [XmlIgnore]
        public double OptimalWorkInstructionBackgroundImageHeight
        {
            get
            {
                return m_dOptimalWorkInstructionBackgroundImageHeight;
            }
            set
            {
                if (m_dOptimalWorkInstructionBackgroundImageHeight != value)
                {
                    m_dOptimalWorkInstructionBackgroundImageHeight = value;
                    OnPropertyChanged("OptimalWorkInstructionBackgroundImageHeight");
                }
            }
        }

        [XmlElement(Order = 19)]
        public DisplayText WorkInstructionElement
        {
            get
            {
                return m_oWorkInstructionElement;
            }
            set
            {
                m_oWorkInstructionElement = value;
                OnPropertyChanged("WorkInstructionElement");
            }
        }

        public void AddStudentToolsEnabling(StudentToolEnabling oEnabling)
        {
            // Entries already present, as judged by Contains, are ignored. Adding raises
            // CollectionChanged, which hooks the item's PropertyChanged.
            if (!m_oStudentToolsEnabling.Contains(oEnabling))
            {
                m_oStudentToolsEnabling.Add(oEnabling);
            }
        }

        private void oEnabling_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change of any enabling is reported as a change of the whole
            // StudentToolsEnabling property.
            OnPropertyChanged("StudentToolsEnabling");
        }


        /// <summary>
        /// Expects each resource URI to still be the relative package URI built by a *FileName
        /// setter. Each call reads the serialized name before the field is overwritten, because
        /// arguments are evaluated first. It then extracts that part into TempPath and replaces the
        /// field with an absolute file URI, or with null when the name is empty. Overlay elements
        /// extract their own resources into the same directory.
        /// </summary>
        public virtual void CopyResourcesToTemp(ExerciseChain oExerciseChain, System.IO.Packaging.Package oPackage)
        {
            // bg

            m_oBackgroundUri = CopySingleResourcesToTemp(oExerciseChain,
                                                         oPackage,
                                                         BackgroundFileName, m_oBackgroundUri, m_strTempPath);

            m_oWorkInstructionBackgroundImageUri = CopySingleResourcesToTemp(oExerciseChain, 
                                                         oPackage,
                                                         WorkInstructionBackgroundImageFileName, m_oWorkInstructionBackgroundImageUri, m_strTempPath);

            m_oExercisePreviewUri = CopySingleResourcesToTemp(oExerciseChain,
                                                         oPackage,
                                                         ExercisePreviewFileName, m_oExercisePreviewUri, m_strTempPath);

            m_oExercisePreviewThumbnailUri = CopySingleResourcesToTemp(oExerciseChain,
                                                         oPackage,
                                                         ExercisePreviewThumbnailFileName, m_oExercisePreviewThumbnailUri, m_strTempPath);

            // Overlay elements are skipped when the list is null.
            if (m_oOverlayElements != null)
            {
                foreach (ExerciseElement ex in m_oOverlayElements)
                {
                    ex.CopyResourcesToTemp(oExerciseChain, oPackage, m_strTempPath);
                }
            }
        }

        public virtual bool CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
        {
            // The previews are copied without any check. The return value reflects only the
            // overlay elements and the two background images.
            CopySingleResourceToPackage(oPackage, ref m_oExercisePreviewUri, m_strTempPath);
            CopySingleResourceToPackage(oPackage, ref m_oExercisePreviewThumbnailUri, m_strTempPath);

            // Starts true and is cleared by any failing overlay element or a missing
            // work-instruction background image. A missing or absent main background returns false
            // directly.
            bool bAllCopied = true;
            foreach (ExerciseElement oExerciseElement in m_oOverlayElements)
            {
                if (!oExerciseElement.CopyResourcesToPackage(oExerciseChain, oPackage))
                {
                    bAllCopied = false;
                }
            }
            
            // A missing work-instruction background file is dropped: its URI and display name are
            // cleared, so the saved exercise no longer names it.
            if (m_oWorkInstructionBackgroundImageUri != null && File.Exists(m_oWorkInstructionBackgroundImageUri.LocalPath))
            {
                CopySingleResourceToPackage(oPackage, ref m_oWorkInstructionBackgroundImageUri, m_strTempPath);                
            }
            else if (m_oWorkInstructionBackgroundImageUri != null)
            {
                // Background bild aus arbeitsanweisung existiert nicht mehr
                log.Warn("Die Resource für das Hintergrundbild einer Arbeitsanweisung konnte nicht gefunden werden: " +
                            m_oWorkInstructionBackgroundImageUri.LocalPath);

                m_strOriginalWorkInstructionBackgroundImageFileName = null;
                m_oWorkInstructionBackgroundImageUri = null;

                bAllCopied = false;
            }

            // The main background decides the final result. When copied, the accumulated flag is
            // returned. When its file is missing, the display name resets to "Whiteboard", the URI
            // is cleared and false is returned. No background at all also returns false.
            if (m_oBackgroundUri != null && File.Exists(m_oBackgroundUri.LocalPath))
            {
                CopySingleResourceToPackage(oPackage, ref m_oBackgroundUri, m_strTempPath);

                return bAllCopied;
                
            } else if (m_oBackgroundUri != null) {
                log.Warn("Die Resource für das Hintergrundbild einer Übung konnte nicht gefunden werden: " +
                        m_oBackgroundUri.LocalPath);

                m_strOriginalBackgroundFileName = "Whiteboard";
                m_oBackgroundUri = null;
                

                return false;
            } else {
                log.Warn("Einer Übung wurde kein Resource für ein Hintergrundbild zugewiesen");
                return false;
            }
        }

        private static string MakeFileNameWellFormed(string strFilename)
        {
            // Every character that Windows rejects in file names, plus '#' and '%', is replaced
            // with 'X'. Base64 text can contain '/', which is invalid, so "ab/c+d=" becomes
            // "abXc+d="; '+' and '=' stay.
            var oInvalidNameChars = new List<char>(Path.GetInvalidFileNameChars());            
            oInvalidNameChars.Add('#');
            oInvalidNameChars.Add('%');
            
            foreach (var sInvalidNameChar in oInvalidNameChars.ToArray())
                strFilename = strFilename.Replace(sInvalidNameChar, 'X');

            return strFilename;
        }

        public static void CopySingleResourceToPackage(Package oPackage, ref Uri oResourceUri, string strTempPath)
        {
            // Null URIs are skipped. Otherwise the part name comes from GetResourceFileName, and
            // the part is written only if the package does not already have it, so two resources
            // that map to the same name share one part. Afterwards the URI passed by reference
            // points at TempPath plus that name.
            if (!ReferenceEquals(oResourceUri, null))
            {
                bool bHashed;
                string strFilename = GetResourceFileName(oResourceUri, strTempPath, out bHashed);

                // The relative ResourcePath + name becomes the part URI. This is the same shape
                // the *FileName setters build when the exercise is read back.
                Uri oPackageUri = PackUriHelper.CreatePartUri(new Uri(ExerciseChain.ResourcePath + strFilename,
                                                                       UriKind.Relative));
                string strTempResource = strTempPath + strFilename;

                // file speichern
                if (!oPackage.PartExists(oPackageUri))
                {
                    // Parts are stored as raw bytes with the generic octet-stream content type.
                    PackagePart packagePart = oPackage.CreatePart(oPackageUri, "application/octet-stream");

                    using (FileStream fileStream = new FileStream(oResourceUri.LocalPath, FileMode.Open, FileAccess.Read))
                    {
                        CopyStream(fileStream, packagePart.GetStream());
                    }

                    // legt zusätzlich ein file mit dem Namen der Resource im temp directory ab.
                    if (!File.Exists(strTempResource))
                    {
                        // A failed temp copy is only logged at debug level, and the URI below is
                        // still redirected to the temp path.
                        try
                        {
                            if (!Directory.Exists(strTempPath))
                            {
                                Directory.CreateDirectory(strTempPath);
                            }

                            using (
                                FileStream fileStreamRead = new FileStream(oResourceUri.LocalPath, FileMode.Open,
                                                                           FileAccess.Read))
                            {
                                using (FileStream fileStreamCopy = new FileStream(strTempResource, FileMode.Create, FileAccess.Write))
                                {
                                    CopyStream(fileStreamRead, fileStreamCopy);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            log.Debug("Kopieren nach TEMP hat nicht geklappt weil: " + e.Message);
                        }
                    }
                }

                // Neuen absoluten Pfad im Temp-Verzeichnis zuweisen
                oResourceUri = new Uri(strTempResource, UriKind.Absolute);
            }
        }

        private static string GetResourceFileName(Uri oResourceUri, string strTempPath, out bool bHashed)
        {
            string strExtension = new FileInfo(oResourceUri.OriginalString).Extension;
            var strFilePath = oResourceUri.OriginalString;
            string strFilename;

            // A file already in the given directory keeps its own name, and bHashed is false. Any
            // other path is named by an HMAC-SHA1 of its full original string, Base64 encoded and
            // made file-safe, plus the original extension. The 20-byte hash gives 28 Base64
            // characters, so the name is 28 characters plus, for example, ".jpg".
            var oDirInfo = new FileInfo(strFilePath).Directory;
            var oDirectoryInfo = new DirectoryInfo(strTempPath);
            if (HelperClass.CompareDirectoryPath(oDirInfo, oDirectoryInfo))
            {
                strFilename = new FileInfo(strFilePath).Name;
                bHashed = false;
            }
            else
            {
                // The key is constant, so the same path maps to the same name on every run. This
                // lets PartExists recognise a resource that was already written.
                var salt = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                var hmacsha1 = new HMACSHA1(salt, true);
                var hash = hmacsha1.ComputeHash(Encoding.UTF8.GetBytes(strFilePath));
                var strBase64Hash = MakeFileNameWellFormed(Convert.ToBase64String(hash));

                strFilename = String.Format(CultureInfo.InvariantCulture, "{0}{1}", strBase64Hash, strExtension);
                bHashed = true;
            }
            return strFilename;
        }

        public static Uri CopySingleResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage, string strResourcesPathAndFileName,
                                              Uri oResourceUri, string strTargetDir)
        {
            if (!String.IsNullOrEmpty(strResourcesPathAndFileName))
            {
                // The destination is the target directory plus the serialized name, joined as
                // strings.
                string strDestination = strTargetDir + strResourcesPathAndFileName;

                // A name that resolves outside the target directory, for example one starting with
                // "..\", is logged and yields null. The caller's URI is then cleared and nothing
                // is written.
                if (!IsPathInsideDirectory(strDestination, strTargetDir))
                {
                    log.Warn("Ungültiger Resourcenname: " + strResourcesPathAndFileName);
                    return null;
                }

                // Ordner erstellen
                if (!Directory.Exists(strTargetDir))
                {
                    Directory.CreateDirectory(strTargetDir);
                }

                // aus dem Package den gewünschten Datenteil holen
                Uri packageUri = PackUriHelper.CreatePartUri(oResourceUri);
                // Package.GetPart throws when the package has no such part, and that exception is
                // not caught in this method.
                PackagePart packagePart = oPackage.GetPart(packageUri);

                // und in den temp ordner kopieren
                try
                {
                    // FileMode.Create overwrites an existing file of the same name.
                    using (FileStream destinationFileStream = new FileStream(strDestination, FileMode.Create, FileAccess.Write))
                    {
                        CopyStream(packagePart.GetStream(), destinationFileStream);
                    }
                }
                catch (UnauthorizedAccessException e)
                {
                    log.Warn("File existiert und ist schon in Verwendung: " + strDestination, e);
                }
                catch (IOException)
                {
                    // wahrscheinlich existiert sie bereits
                }

                // The absolute URI is returned even when writing failed, so a file already at that
                // path is used as it is.
                return new Uri(new FileInfo(strDestination).FullName, UriKind.Absolute);
            }
            else
            {
                return null;
            }
        }


        private static bool IsPathInsideDirectory(string strPath, string strDirectory)
        {
            // An empty directory means the current directory. A trailing separator is added so
            // that C:\T does not also accept C:\Tmp\x.png as inside it; the comparison ignores
            // case.
            string strBase = Path.GetFullPath(string.IsNullOrEmpty(strDirectory) ? "." : strDirectory);
            if (!strBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                strBase += Path.DirectorySeparatorChar;
            }

            string strFullPath = Path.GetFullPath(strPath);
            return strFullPath.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
        }

        public static void CopyResourceForClipboard(string strTempPath, ref Uri oResourceUri)
        {
            // Uses the same naming as GetResourceFileName, but only makes the temp copy and
            // involves no package; afterwards the URI points into strTempPath. An existing temp
            // file of that name is not overwritten.
            if (oResourceUri != null)
            {
                var strExtension = new FileInfo(oResourceUri.OriginalString).Extension;

                var strFilePath = oResourceUri.OriginalString;
                string strFilename;

                var oDirInfo = new FileInfo(strFilePath).Directory;
                var oDirectoryInfo = new DirectoryInfo(strTempPath);
                if (HelperClass.CompareDirectoryPath(oDirInfo, oDirectoryInfo))
                {
                    strFilename = new FileInfo(strFilePath).Name;
                }
                else
                {
                    var salt = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                    var hmacsha1 = new HMACSHA1(salt, true);
                    var hash = hmacsha1.ComputeHash(Encoding.UTF8.GetBytes(strFilePath));
                    var strBase64Hash = MakeFileNameWellFormed(Convert.ToBase64String(hash));

                    strFilename = String.Format(CultureInfo.InvariantCulture, "{0}{1}", strBase64Hash, strExtension);
                }

                var tempPath = strTempPath + strFilename;

                if (!File.Exists(tempPath))
                {
                    try
                    {
                        if (!Directory.Exists(strTempPath))
                        {
                            Directory.CreateDirectory(strTempPath);
                        }
                        using (FileStream fileStreamRead = new FileStream(oResourceUri.LocalPath, FileMode.Open, FileAccess.Read))
                        {
                            using (FileStream fileStreamCopy = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
                            {
                                CopyStream(fileStreamRead, fileStreamCopy);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        log.Debug("Kopieren nach TEMP hat nicht geklappt weil: " + e.Message);
                    }
                }

                // Gibt den Absolutpfad im TempVerzeichnis an.
                oResourceUri = new Uri(tempPath, UriKind.Absolute);
            }
        }

        /// <summary>
        /// Wenn das Bild als relativePath vorliegt und in einem unserer Ressourcenverzeichnis liegt, dann
        /// soll nicht das Orginalbild verändert werden sondern eine KOPIE das Bild auf dimensioniert werden.
        /// Die Objektreferenz zu dem Bild soll dann auf die Kopierte Datei geändert werden.
        /// Steht das Bild schon in unserem Application Verzeichnis soll das Orginalbild direkt verändert 
        /// werden.
        /// </summary>
        /// <param name="oImageUri"></param>
        /// <param name="strResourcesPathAndFileName"></param>
        /// <param name="dNewImageWidth"></param>
        /// <param name="dNewImageHeight"></param>
        /// <param name="oStretch"></param>
        public static void CompressImage(ref Uri oImageUri, string strResourcesPathAndFileName,
            double dNewImageWidth, double dNewImageHeight, Stretch oStretch)
        {
            // Rescales an image to the given box according to oStretch. If the image lies outside
            // strResourcesPathAndFileName, the result is written to a hashed copy in that
            // directory, oImageUri is redirected to it and the source stays untouched. If it
            // already lies inside, it is duplicated to a GUID-named file, decoded from there, and
            // the original is overwritten; the duplicate is deleted later.
            FileInfo oFi = new FileInfo(oImageUri.LocalPath);
            Size desiredSize = new Size();

            string strTempImage;
            string oSourceImagePath;
            bool bUrlWasRelativeAndLocal;
            string strFilename = GetResourceFileName(oImageUri, strResourcesPathAndFileName, out bUrlWasRelativeAndLocal);

            // The flag receives GetResourceFileName's bHashed: true means the image was outside
            // the resource directory and was given a hashed name.
            if (bUrlWasRelativeAndLocal)
            {
                var strPath = strResourcesPathAndFileName + strFilename;
                // The source is read from its original location, and the result goes to the hashed
                // path.
                strTempImage = oImageUri.LocalPath;
                oSourceImagePath = strPath;

                oImageUri = new Uri(strPath, UriKind.Absolute);
            }
            else
            {
                // weil RevisionIDs angehängt sein können...
                do
                {
                    // Loops until the GUID name is unused in the image's own directory.
                    strTempImage = String.Format("{0}\\{1}{2}", oFi.DirectoryName, Guid.NewGuid(), oFi.Extension);
                }
                while (File.Exists(strTempImage));

                oSourceImagePath = oImageUri.OriginalString;
                File.Copy(oSourceImagePath, strTempImage);
            }

            // Both branches decode from strTempImage, never from the file that will be written.
            BitmapImage bmp = new BitmapImage(new Uri(strTempImage));

            switch (oStretch)
            {
                case Stretch.Fill:
                    // Fill ignores the aspect ratio and takes the box size exactly.
                    desiredSize = new Size(dNewImageWidth, dNewImageHeight);
                    break;
                case Stretch.None:
                    // None keeps the pixel size, so the transform below scales by 1.
                    desiredSize = new Size(bmp.PixelWidth, bmp.PixelHeight);
                    break;
                case Stretch.Uniform:
                    // Divides by the larger of the two scales so the image fits inside the box.
                    // Putting 1000×500 into 200×200 gives scales 5 and 2.5, so the result is
                    // 1000/5 × 500/5 = 200×100.
                    double dXScale = bmp.PixelWidth / dNewImageWidth;
                    double dYScale = bmp.PixelHeight / dNewImageHeight;

                    if (dXScale < dYScale)
                    {
                        desiredSize = new Size(bmp.PixelWidth / dYScale, bmp.PixelHeight / dYScale);
                    }
                    else
                    {
                        desiredSize = new Size(bmp.PixelWidth / dXScale, bmp.PixelHeight / dXScale);
                    }
                    break;
                case Stretch.UniformToFill:
                    // Divides by the smaller scale so the image covers the box. The same 1000×500
                    // into 200×200 divides by 2.5 and gives 400×200.
                    double dXScaleBig = bmp.PixelWidth / dNewImageWidth;
                    double dYScaleBig = bmp.PixelHeight / dNewImageHeight;

                    if (dXScaleBig > dYScaleBig)
                    {
                        desiredSize = new Size(bmp.PixelWidth / dYScaleBig, bmp.PixelHeight / dYScaleBig);
                    }
                    else
                    {
                        desiredSize = new Size(bmp.PixelWidth / dXScaleBig, bmp.PixelHeight / dXScaleBig);
                    }
                    break;
                default:
                    break;
            }

            // A hashed copy is always written, since oImageUri already points at it. An image in
            // place is rewritten only when both target sides are more than one pixel smaller than
            // the bitmap: 800×600 into 500×300 is scaled, but into 500×600 it is left unchanged.
            try
            {
                /*komisch: 
                 * Ich komme drauf das die dimension der Picture etwas abweichen.
                 * Error: 4D1 (1233) Height: -1
                 * 
                 * Habe deshalb ein '-1' in die Abfrage implementiert.
                 */
                if (bUrlWasRelativeAndLocal || (dNewImageHeight < bmp.PixelHeight - 1 && dNewImageWidth < bmp.PixelWidth - 1))
                {
                    //Prevent concurrent modification exception in WPF
                    var bitmap = new TransformedBitmap();
                    bitmap.BeginInit();
                    bitmap.Source = bmp;
                    // The scale factors map the pixel size to desiredSize; 1000×500 to 200×100
                    // gives 0.2 on both axes.
                    bitmap.Transform = new ScaleTransform(desiredSize.Width / bmp.PixelWidth,
                                                          desiredSize.Height / bmp.PixelHeight);
                    bitmap.EndInit();
                    // The encoder is chosen from the extension of the file being written.
                    BitmapEncoder bitmapEncoder = GetImageBitmapEncoder(oSourceImagePath);
                    // when using this run into a exception that states can only change image from main thread.. 
                    bitmap.Freeze();

                    bitmapEncoder.Frames.Add(BitmapFrame.Create(bitmap));

                    // File.Create truncates the target, which for an image in place is the
                    // original file.
                    using (var fileStream = File.Create(oSourceImagePath))
                    {
                        bitmapEncoder.Save(fileStream);
                    }
                }
            }
            catch (Exception e)
            {
                log.Warn("Bild konnte nicht verkleinert werden: " + oSourceImagePath, e);
                // The hashed copy was not written, so the reference goes back to the unchanged source.
                if (bUrlWasRelativeAndLocal)
                    oImageUri = new Uri(strTempImage, UriKind.Absolute);
            }

            // Only an image in place created the GUID copy. Its deletion is queued at background
            // priority on the application dispatcher, and any failure is ignored.
            if (!bUrlWasRelativeAndLocal)
            {
                // need to delete this afterwards             
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                                                                                         {
                                                                                                             try
                                                                                                             {
                                                                                                                 File.Delete(strTempImage);
                                                                                                             }
                                                                                                             catch
                                                                                                             {
                                                                                                             }
                                                                                                         }));               
            }
        }

        /// <summary>
        /// Loads the corresponding BitmapEncoder
        /// </summary>
        /// <param name="oImageUri"></param>
        /// <returns></returns>
		private static BitmapEncoder GetImageBitmapEncoder(string oImageUri)
		{
            if (!string.IsNullOrEmpty(oImageUri))
            {
                // The extension is the text after the last dot of the whole path. PNG and GIF keep
                // their own format. Jpeg, jpg, bmp, tif, tiff, any other extension, and a path
                // without a dot all get a JPEG encoder.
                var intLastIndexOfPoint = oImageUri.LastIndexOf(".");
                if (intLastIndexOfPoint >= 0)
                {
                    var strExtension = oImageUri.Substring(intLastIndexOfPoint + 1);
                    // The extension is compared ignoring case, so "PNG" keeps its encoder.
                    switch (strExtension.ToLowerInvariant())
                    {
                        case "png":
                            return new PngBitmapEncoder();
                        case "gif":
                            return new GifBitmapEncoder();
                        case "jpeg":
                        case "jpg":
                        case "bmp":
                        case "tif":
                        case "tiff":
                            return new JpegBitmapEncoder();
                        default:
                            break;
                    }
                }
            }
            return new JpegBitmapEncoder();
		}

        /// <summary>
        /// Copies one stream to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private static void CopyStream(Stream source, Stream target)
        {
            // Copies in 4096-byte chunks until Read returns 0. Neither stream is closed or rewound
            // here.
            const int bufSize = 0x1000;
            byte[] buf = new byte[bufSize];
            int bytesRead = 0;
            while ((bytesRead = source.Read(buf, 0, bufSize)) > 0)
                target.Write(buf, 0, bytesRead);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each item and the collection are unhooked, so the enablings no longer reach this
                // exercise through their events.
                if (m_oStudentToolsEnabling != null)
                {
                    foreach (var oEnabling in m_oStudentToolsEnabling)
                    {
                        oEnabling.PropertyChanged -= oEnabling_PropertyChanged;
                    }

                  
                    
                    if (m_oStudentToolsEnabling != null)
                    {
                        m_oStudentToolsEnabling.CollectionChanged -=
                            m_oStudentToolsEnabling_CollectionChanged;
                    }
                }

                // The separator and the work-instruction element are owned, so they are disposed
                // and their references dropped.
                if (m_oSeperator != null)
                {
                    m_oSeperator.Dispose();
                    m_oSeperator = null;
                }

                if (m_oWorkInstructionElement != null)
                {
                    m_oWorkInstructionElement.Dispose();
                    m_oWorkInstructionElement = null;
                }

                if (m_dSeparatorLocation != null)
                {
                    m_dSeparatorLocation.PropertyChanged -= new PropertyChangedEventHandler(m_dSeparatorLocation_PropertyChanged);
                }

                // The URIs are cleared and the document is replaced by an empty one. Files in
                // TempPath are not deleted here.
                m_oBackgroundUri = null; 
                m_oExercisePreviewUri = null; 
                m_oExercisePreviewThumbnailUri = null; 
                m_oWorkInstruction = new FlowDocument();
            }
        }

        /// <summary>
        /// Retruns true if the tool is not disabled.
        /// </summary>
        /// <param name="oTool"></param>
        /// <returns></returns>
        public bool IsStudentToolEnabled(StudentTool oTool)
        {
            // The first entry for a tool decides, and a tool without any entry counts as enabled.
            foreach (StudentToolEnabling oEnabling in StudentToolsEnabling)
            {
                if (oEnabling.Tool == oTool)
                    return oEnabling.IsEnabled;
            }

            return true;
        }

        protected void DoCopy(Exercise oCopy)
        {
            // Fills a copy created by a subclass. The temp path and the URIs are shared, since Uri
            // objects cannot change. The document, separator location, separator, work-instruction
            // element, scrollbar brush, tool enablings, groups and overlay elements are copied.
            // Name, ZoomFactor and the optimal background sizes are not copied, so the copy keeps
            // the unique name from its own constructor.
            oCopy.m_strTempPath = m_strTempPath;
            oCopy.m_oBackgroundUri = m_oBackgroundUri;
            oCopy.m_oExercisePreviewUri = m_oExercisePreviewUri;
            oCopy.m_oExercisePreviewThumbnailUri = m_oExercisePreviewThumbnailUri;
            oCopy.m_strOriginalBackgroundFileName = m_strOriginalBackgroundFileName;
            oCopy.m_oWorkInstruction = FlowDocumentServices.CopyDocument(m_oWorkInstruction);
            oCopy.m_bHasWorkInstruction = m_bHasWorkInstruction;
            oCopy.m_dSeparatorLocation = m_dSeparatorLocation.Copy();
            oCopy.m_oWorkInstructionBackgroundImageUri = m_oWorkInstructionBackgroundImageUri;
            oCopy.m_strOriginalWorkInstructionBackgroundImageFileName = m_strOriginalWorkInstructionBackgroundImageFileName;

            if (m_oSeperator != null)
            {
                oCopy.m_oSeperator = m_oSeperator.Copy() as SeperatorLineElement;
            }
            else
            {
                oCopy.m_oSeperator = null;
            }

            if (m_oWorkInstructionElement != null)
            {
                oCopy.m_oWorkInstructionElement = m_oWorkInstructionElement.Copy() as DisplayText;
            }
            else
            {
                oCopy.m_oWorkInstructionElement = null;
            }

            if (!ReferenceEquals(m_oScrollbarColorBrush, null))
            {
                // A new SolidColorBrush with the same colour, so changing or freezing one brush
                // does not affect the other.
                oCopy.m_oScrollbarColorBrush = new SolidColorBrush(
                    (m_oScrollbarColorBrush as SolidColorBrush).Color);
            }

            

            // Assigned through the property so the copy's handlers are hooked, and each added item
            // is then hooked through CollectionChanged.
            oCopy.StudentToolsEnabling = new ObservableCollection<StudentToolEnabling>();
            foreach (StudentToolEnabling oEnabling in m_oStudentToolsEnabling)
            {
                oCopy.m_oStudentToolsEnabling.Add(oEnabling.Copy());
            }

            oCopy.m_bIsExternalEvaluated = m_bIsExternalEvaluated;
            oCopy.m_dDropelementHeigth = m_dDropelementHeigth;
            oCopy.m_dDropelementWidth = m_dDropelementWidth;

            // Each copied group, and each overlay element below, is re-parented to the copy before
            // being added to its lists.
            foreach (ExerciseElementGroup oExerciseElementGroup in m_oExerciseElementGroups)
            {
                var oNewGroup = oExerciseElementGroup.Copy();

                oNewGroup.Exercise = oCopy;
                oCopy.m_oExerciseElementGroups.Add(oNewGroup);
            }

            if (m_oOverlayElements != null)
            {
                foreach (var oExerciseElement in m_oOverlayElements)
                {
                    var oNewExerciseElement = oExerciseElement.Copy();
                    oNewExerciseElement.Exercise = oCopy;
                    oCopy.m_oOverlayElements.Add(oNewExerciseElement);
                }
            }
        }

        public virtual void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            // Changes this exercise in place for printing; nothing here restores the previous
            // values afterwards.
            if (bHideBackground)
            {
                m_oBackgroundUri = null;
                m_oWorkInstructionBackgroundImageUri = null;
            }

            if (bFontcolorBlack)
            {
                // Recolours all text in the work instruction black.
                var tr = new TextRange(m_oWorkInstruction.ContentStart, m_oWorkInstruction.ContentEnd);
                tr.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Black);
                OnPropertyChanged("WorkInstruction");

                // Keeps the scrollbar brush's alpha and makes its colour black: a half-transparent
                // red with A=128 becomes black with A=128. A null or non-solid brush becomes
                // opaque black.
                var oBrush = m_oScrollbarColorBrush as SolidColorBrush;
                if (ReferenceEquals(oBrush, null))
                {
                    m_oScrollbarColorBrush = Brushes.Black;
                }
                else
                {
                    m_oScrollbarColorBrush = new SolidColorBrush(Color.FromArgb(oBrush.Color.A, 0, 0, 0));
                }
                
                OnPropertyChanged("ScrollbarColorBrush");
            }

            if (m_oSeperator != null)
            {
                m_oSeperator.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            }

            if (m_oWorkInstructionElement != null)
            {
                m_oWorkInstructionElement.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            }

            foreach (var oExerciseElement in m_oOverlayElements)
            {
                oExerciseElement.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            }

            // Groups are dropped entirely for printing.
            m_oExerciseElementGroups.Clear();
        }

        protected void DoMerge(Exercise oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            // Values are assigned through the property setters, mostly only when they differ, so
            // bindings see a notification for each real change. The work instruction is always
            // replaced by a copy.
            if (!string.Equals(oMergeobject.m_strTempPath, m_strTempPath))
            {
                TempPath = oMergeobject.m_strTempPath;
            }

            // The separator and the work-instruction element are merged into the existing objects,
            // and only when this exercise has them.
            if (m_oSeperator != null)
            {
                m_oSeperator.Merge(oMergeobject.m_oSeperator);
            }

            if (m_oWorkInstructionElement != null)
            {
                m_oWorkInstructionElement.Merge(oMergeobject.m_oWorkInstructionElement);
            }

            // Uri's != compares values, not references, so an equal URI from another instance
            // causes no assignment.
            if (oMergeobject.m_oBackgroundUri != m_oBackgroundUri)
            {
                BackgroundUri = oMergeobject.m_oBackgroundUri;
            }

            // This runs after BackgroundUri was assigned, because that setter recomputes the
            // display name from the file. It puts the other exercise's display name back.
            if (oMergeobject.m_strOriginalBackgroundFileName != m_strOriginalBackgroundFileName)
            {
                OriginalBackgroundFileName = oMergeobject.m_strOriginalBackgroundFileName;
            }

            if (oMergeobject.m_oExercisePreviewUri != m_oExercisePreviewUri)
            {
                ExercisePreviewUri = oMergeobject.m_oExercisePreviewUri;
            }

            if (oMergeobject.m_oExercisePreviewThumbnailUri != m_oExercisePreviewThumbnailUri)
            {
                ExercisePreviewThumbnailUri = oMergeobject.m_oExercisePreviewThumbnailUri;
            }

            if (!string.Equals(oMergeobject.m_strOriginalBackgroundFileName, m_strOriginalBackgroundFileName))
            {
                OriginalBackgroundFileName = oMergeobject.m_strOriginalBackgroundFileName;
            }

            if (oMergeobject.m_oWorkInstructionBackgroundImageUri != m_oWorkInstructionBackgroundImageUri)
            {
                WorkInstructionBackgroundImageUri = oMergeobject.m_oWorkInstructionBackgroundImageUri;
            }

            // This follows the URI assignment above for the same reason as the background display
            // name.
            if (!string.Equals(oMergeobject.m_strOriginalWorkInstructionBackgroundImageFileName, m_strOriginalWorkInstructionBackgroundImageFileName))
            {
                OriginalWorkInstructionBackgroundImageFileName = oMergeobject.m_strOriginalWorkInstructionBackgroundImageFileName;
            }

            WorkInstruction = FlowDocumentServices.CopyDocument(oMergeobject.m_oWorkInstruction);

            if (m_bHasWorkInstruction != oMergeobject.m_bHasWorkInstruction)
            {
                HasWorkInstruction = oMergeobject.m_bHasWorkInstruction;
            }

            // If the other brush is null, this brush is cleared. Otherwise a new frozen brush is
            // made when this side is null or its colour differs.
            if (ReferenceEquals(oMergeobject.m_oScrollbarColorBrush, null))
            {
                if (!ReferenceEquals(m_oScrollbarColorBrush, null))
                {
                    ScrollbarColorBrush = null;
                }
            }
            else if (ReferenceEquals(m_oScrollbarColorBrush, null) || !Equals(((SolidColorBrush)m_oScrollbarColorBrush).Color, ((SolidColorBrush)oMergeobject.m_oScrollbarColorBrush).Color))
            {
                ScrollbarColorBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oScrollbarColorBrush).Color);
                ScrollbarColorBrush.Freeze();
            }

            if (m_bIsExternalEvaluated != oMergeobject.m_bIsExternalEvaluated)
            {
                IsExternalEvaluated = oMergeobject.m_bIsExternalEvaluated;
            }

            // Only tools present in both lists are updated. Tools found only in the other list are
            // not added, and tools found only here keep their flag.
            foreach (StudentToolEnabling oEnabling in oMergeobject.StudentToolsEnabling)
            {
                foreach (StudentToolEnabling oToolThis in StudentToolsEnabling)
                {
                    if (oToolThis.Tool.Equals(oEnabling.Tool))
                    {
                        oToolThis.IsEnabled = oEnabling.IsEnabled;
                        break;
                    }
                }
            }

            if (m_dDropelementHeigth != oMergeobject.m_dDropelementHeigth)
            {
                DropelementHeigth = oMergeobject.m_dDropelementHeigth;
            }

            if (m_dDropelementWidth != oMergeobject.m_dDropelementWidth)
            {
                DropelementWidth = oMergeobject.m_dDropelementWidth;
            }

            // Groups are replaced wholesale by copies of the other exercise's groups.
            m_oExerciseElementGroups.Clear();

            foreach (ExerciseElementGroup oExerciseElementGroup in oMergeobject.m_oExerciseElementGroups)
            {
                m_oExerciseElementGroups.Add(oExerciseElementGroup.Copy());
            }

            // ValueComparerServices decides equality. The new value goes into the existing
            // wrapper, whose change handler raises SeparatorLocation.
            if (!ValueComparerServices.ComplexEquals(m_dSeparatorLocation.Value, oMergeobject.m_dSeparatorLocation.Value))
            {
                SeparatorLocation.Value = oMergeobject.m_dSeparatorLocation.Value;
            }
        }

        /// <summary>
        /// Generates an unique exercise name.
        /// </summary>
        /// <returns></returns>
        private string GenerateUniqueName()
        {
            // Concatenates the type name, tick count and a random number from 0 to 999 without
            // separators: "ClozeExercise" + "123456789" + "42" gives "ClozeExercise12345678942".
            return string.Format("{0}{1}{2}", GetType().Name, DateTime.Now.Ticks, s_oRandomizer.Next(1000));
        }        

        public virtual IGroupable GetGroupableByName(string strName)
        {
            // The base class finds nothing by name; subclasses can override this.
            return null;
        }

        public ExerciseElementGroup GetExerciseElementGroup(int iGroupNumber)
        {
            // Returns the first group with that number, or null.
            foreach (ExerciseElementGroup oExerciseElementGroup in m_oExerciseElementGroups)
            {
                if (oExerciseElementGroup.GroupNumber == iGroupNumber)
                    return oExerciseElementGroup;
            }

            return null;
        }

        public ExerciseElementGroup GetExerciseElementGroup(IGroupable oGroupableElement)
        {
            foreach (ExerciseElementGroup oExerciseElementGroup in m_oExerciseElementGroups)
            {
                if (oExerciseElementGroup.Contains(oGroupableElement))
                    return oExerciseElementGroup;
            }

            return null;
        }

        public ExerciseElementGroup NewExerciseElementGroup()
        {
            // The new group is added last and then all groups are renumbered, so with n groups it
            // gets number n.
            var oNewGroup = new ExerciseElementGroup(this);
            m_oExerciseElementGroups.Add(oNewGroup);
            RenumberExerciseElementGroups();
            return oNewGroup;
        }

        public void DeleteExerciseElementGroup(ExerciseElementGroup oGroupToDelete)
        {
            // Groups after the removed one move down by one, so deleting group 2 of 1, 2, 3 turns
            // the old 3 into 2. The removed group is disposed.
            m_oExerciseElementGroups.Remove(oGroupToDelete);
            oGroupToDelete.Dispose();
            RenumberExerciseElementGroups();
        }

        internal void RenumberExerciseElementGroups()
        {
            // Numbers are assigned from 1 upward in list order, replacing any earlier numbers.
            int iCounter = 1;
            foreach (ExerciseElementGroup oExerciseElementGroup in m_oExerciseElementGroups)
            {
                oExerciseElementGroup.GroupNumber = iCounter;
                iCounter++;
            }
        }

        internal int GetMaxExerciseElementGroupNumber()
        {
            // Returns 0 when there are no groups.
            int iMax = 0;

            foreach (ExerciseElementGroup oExerciseElementGroup in m_oExerciseElementGroups)
            {
                iMax = Math.Max(iMax, oExerciseElementGroup.GroupNumber);
            }

            return iMax;
        }

        public virtual void OnAfterDeserialize()
        { }

        public virtual void ApplyFont(FontFamily oFontFamily, string strFontName, global::TransferFormat.Tools.ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            // A null work instruction is skipped; FormatServices applies the change to the
            // document.
            if (m_oWorkInstruction != null)
            {
                FormatServices.UpdateFont(m_oWorkInstruction, oFontFamily, strFontName, oChanges, oPage);
            }
        }

        public virtual void ApplyFontSize(double dFontSize, global::TransferFormat.Tools.ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            if (m_oWorkInstruction != null)
            {
                FormatServices.UpdateFontSize(m_oWorkInstruction, dFontSize, oChanges, oPage);
            }
        }

        public virtual void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, global::TransferFormat.Tools.ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            if (m_oWorkInstruction != null)
            {
                FormatServices.UpdateLineSpacing(m_oWorkInstruction, dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
            }
        }

        public void ApplyBackgroundImage(Uri oImageUri, string strOriginalBackgroundFileName, global::TransferFormat.Tools.ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            bool bChanged;
            // A different display name counts as a change. With the same name, the file sizes
            // decide, and a missing or unset file counts as length 0. Two different 52000-byte
            // files with the same name are therefore treated as unchanged.
            if (OriginalBackgroundFileName != strOriginalBackgroundFileName)
            {
                bChanged = true;
            }
            else
            {
                long oCurrentBackgroundFileLength = 0;
                long oNewBackgroundFileLength = 0;

                if (BackgroundUri != null && !String.IsNullOrEmpty(BackgroundUri.LocalPath) && File.Exists(BackgroundUri.LocalPath))
                {
                    FileInfo fiCurrentFile = new FileInfo(BackgroundUri.LocalPath);
                    oCurrentBackgroundFileLength = fiCurrentFile.Length;
                }

                if (oImageUri != null && !String.IsNullOrEmpty(oImageUri.LocalPath) && File.Exists(oImageUri.LocalPath))
                {
                    FileInfo fiCurrentFile = new FileInfo(oImageUri.LocalPath);
                    oNewBackgroundFileLength = fiCurrentFile.Length;
                }

                bChanged = oCurrentBackgroundFileLength != oNewBackgroundFileLength;
            }

            if (bChanged)
            {
                // The change is counted for the given page type. Any other page type changes the
                // background without being counted.
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }

                // BackgroundUri recomputes the display name, so the caller's display name is set
                // afterwards.
                BackgroundUri = oImageUri;
                OriginalBackgroundFileName = strOriginalBackgroundFileName;
            }
        }

        public virtual void ApplyFontColor(SolidColorBrush oBrush, global::TransferFormat.Tools.ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            if (m_oWorkInstruction != null)
            {
                FormatServices.UpdateFontColor(m_oWorkInstruction, oBrush, oChanges, oPage);
            }
        }

        public virtual void ApplyLineColor(SolidColorBrush oBrush, global::TransferFormat.Tools.ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            // Delegates to the separator, and does nothing when there is none.
            if (Seperator != null)
            {
                Seperator.ApplyLineColor(oBrush, oChanges, oPage);
            }
        }

        public virtual void ApplyScrollbarColor(SolidColorBrush oBrush, global::TransferFormat.Tools.ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            // Only a differing colour is counted and applied. The brush is cloned so the caller's
            // brush is not shared.
            if (!FormatServices.BrushesEquals(ScrollbarColorBrush as SolidColorBrush, oBrush))
            {
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }

                this.ScrollbarColorBrush = oBrush.Clone();
            }
        }

        /// <summary>
        /// Does nothing in the base class; subclasses can override it.
        /// </summary>
        public virtual void ApplyDropTargetElementColor(SolidColorBrush oBrush, global::TransferFormat.Tools.ApplyStandardFormatChanges oChanges, PageType oPage)
        {
        }
    }
}
