/*
 * Models a drop-target input element whose Solution collection holds display elements, together
 * with an optional background image and a color brush that it hands to those elements. Collection
 * changes and property changes on any contained element are both turned into a single Solution
 * notification by the two handlers. The constructor, the Solution setter and Dispose attach and
 * detach those handlers. The image is kept as one Uri, which is relative when serialized and may
 * become absolute or temp-based through the resource steps (compress, package, temp, clipboard,
 * memorize and restore absolute paths). Each resource step handles the image first and then
 * repeats the step on the solution elements, while Copy and Merge build element copies and match
 * merged elements by name.
 */
using System;
using System.Xml.Serialization;
using TransferFormat.Tools;
using System.Windows.Media;
using log4net;
using TransferFormat.StaticDynamicExercises;
using System.IO;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace TransferFormat.ContentType
{
    [Serializable]
    public class DroptargetInput : InputElement
    {
        /// <summary>
        /// Whether a background image is shown.
        /// </summary>
        private bool m_bHasBackgroundImage = false;
        /// <summary>
        /// The URI of the background image.
        /// </summary>
        private Uri m_oIconUri = null;

        /// <summary>
        /// Remembered original file name of the background image. OriginalIconFileName returns it
        /// in place of the temp file's own name when the image lies in the temp folder, and the
        /// IconUri and IconFileName setters overwrite it.
        /// </summary>
        private string m_strOriginalIconString = "";
        /// <summary>
        /// The number of columns
        /// </summary>
        private int m_iColumns = 1;
        /// <summary>
        /// The full path and file name of the origianl background image
        /// </summary>
        private string m_strOriginalIconPathAndFileName;

        /// <summary>
        /// Created at field initialization so the constructor can subscribe to it. The Solution
        /// setter may swap it for another collection and moves the handlers over when it does.
        /// </summary>
        private ObservableCollection<DisplayElement> m_oSolution = new ObservableCollection<DisplayElement>();

        /// <summary>
        /// Given to every solution element as its BackgroundBrush. Copy and Merge cast it to
        /// SolidColorBrush, so they require that type.
        /// </summary>
        private Brush m_oDropElementColorBrush;

        private bool m_bIsSingleContainer;

        private static readonly ILog log = LogManager.GetLogger(typeof(DroptargetInput));

        /// <summary>
        /// Initializes a new instance of the <see cref="DroptargetInput" /> class.
        /// </summary>
        public DroptargetInput()
        {
            // Hooks the initial collection. Elements added later get their PropertyChanged hooked
            // through this handler, which lets element-level changes surface as Solution
            // notifications.
            this.m_oSolution.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(m_oSolution_CollectionChanged);
        }

        /// <summary>
        /// Handles the CollectionChanged event of the m_oSolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void m_oSolution_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // OldItems is null for actions that carry no removed items, such as the Reset raised
            // by Clear, so only listed items are unhooked.
            if (!ReferenceEquals(e.OldItems, null))
            {
                foreach (DisplayElement oDisplayElement in e.OldItems)
                {
                    oDisplayElement.PropertyChanged -= m_oSolution_PropertyChanged;
                }
            }
            if (!ReferenceEquals(e.NewItems, null))
            {
                foreach (DisplayElement oDisplayelement in e.NewItems)
                {
                    oDisplayelement.PropertyChanged += m_oSolution_PropertyChanged;
                }
            }
            // Raised for every collection change, so anything bound to Solution refreshes on add,
            // remove, replace and move.
            OnPropertyChanged("Solution");
        }
        /// <summary>
        /// Handles the PropertyChanged event of the m_oSolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void m_oSolution_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on a contained element is reported as a change of Solution
            // itself, so the container is seen as modified.
            OnPropertyChanged("Solution");
        }

        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.ContentType.DroptargetInput.Solution"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.ContentType.DroptargetInput.Solution"/></value>
        [XmlElement(Order = 1)]
        public ObservableCollection<DisplayElement> Solution
        {
            get
            {
                return this.m_oSolution;
            }
            set
            {
                // The old collection and its elements are unhooked first, so the replaced instance
                // no longer raises notifications on this object.
                if (!ReferenceEquals(this.m_oSolution, null))
                {
                    this.m_oSolution.CollectionChanged -= m_oSolution_CollectionChanged;
                    foreach (DisplayElement oDisplayElement in this.m_oSolution)
                    {
                        oDisplayElement.PropertyChanged -= m_oSolution_PropertyChanged;
                    }
                }
                this.m_oSolution = value;
                // A null value is accepted. The collection then stays unhooked, and later reads of
                // Solution return null.
                if (!ReferenceEquals(this.m_oSolution, null))
                {
                    this.m_oSolution.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(m_oSolution_CollectionChanged);
                    foreach (DisplayElement oDisplayElement in this.m_oSolution)
                    {
                        oDisplayElement.PropertyChanged += m_oSolution_PropertyChanged;
                    }
                }
                OnPropertyChanged("Solution");
            }
        }
        /// <summary>
        /// Only DisplayElement instances are accepted, and any other IDropable or null is ignored.
        /// The element takes the current drop color before it is added, so it matches the elements
        /// already present.
        /// </summary>
        public void AddSolution(IDropable oDropable)
        {
            DisplayElement oDisplayElement = oDropable as DisplayElement;
            if (ReferenceEquals(oDisplayElement, null))
            {
                return;                
            }
            oDisplayElement.BackgroundBrush = this.DropElementColorBrush;
            this.m_oSolution.Add(oDisplayElement);
            // The Add above already went through the collection handler, which raises Solution
            // too, so listeners receive this notification twice.
            OnPropertyChanged("Solution");
        }
        /// <summary>
        /// An element not in the collection leaves it unchanged, but Solution is still raised for
        /// any DisplayElement argument.
        /// </summary>
        public void RemoveSolution(IDropable oDropable)
        {
            DisplayElement oDisplayElement = oDropable as DisplayElement;
            if (ReferenceEquals(oDisplayElement, null))
            {
                return;
            }
            this.m_oSolution.Remove(oDisplayElement);
            OnPropertyChanged("Solution");
        }

        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.ContentType.DroptargetInput.IconUri"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.ContentType.DroptargetInput.IconUri"/>.</value>
        [XmlIgnore()]
        public Uri IconUri
        {
            get
            {
                // Returns null while HasBackgroundImage is false, even if a URI is stored, so the
                // image can be switched off without losing its reference.
                if (this.HasBackgroundImage)
                {
                    return this.m_oIconUri;
                }
                return null;
            }
            set
            {
                this.m_oIconUri = value;
                this.OriginalIconFileName = this.IconFileName;
                // All three names are raised because IconUriAsString and IconFileName are derived
                // from the same field.
                OnPropertyChanged("IconUriAsString");
                OnPropertyChanged("IconUri");
                OnPropertyChanged("IconFileName");
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.ContentType.DroptargetInput.IconFileName"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.ContentType.DroptargetInput.IconFileName"/>.</value>
        [XmlElement(Order = 2)]
        public string IconFileName
        {
            get
            {
                // This is the serialized form of the image. It is empty when no URI is set or the
                // background is off, so a disabled image is written as an empty element.
                if (this.m_oIconUri != null && this.HasBackgroundImage)
                {
                    if (m_oIconUri.IsAbsoluteUri)
                    {
                        // For absolute URIs only the last path segment is kept and unescaped; for
                        // example, .../pics/a%20b.png gives "a b.png".
                        return Uri.UnescapeDataString(this.m_oIconUri.Segments[this.m_oIconUri.Segments.Length - 1]);
                    }
                    else
                    {
                        // The setter builds relative URIs as ResourcePath plus name, so removing
                        // ResourcePath gives back the bare name. Replace removes every occurrence,
                        // not only a leading one.
                        return this.m_oIconUri.OriginalString.Replace(ExerciseChain.ResourcePath, string.Empty);
                    }
                }
                return string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // A non-empty name becomes a relative URI under ExerciseChain.ResourcePath.
                    // During deserialization this runs before OriginalIconFileName (Order 3),
                    // which then overwrites the original name set here.
                    this.m_oIconUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
                    this.OriginalIconFileName = value;
                    OnPropertyChanged("IconUriAsString");
                    OnPropertyChanged("IconUri");
                    OnPropertyChanged("IconFileName");
                }
                else
                {
                    // An empty or null name clears the URI without raising any notification.
                    this.m_oIconUri = null;
                }
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.ContentType.DroptargetInput.IconUriAsString"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.ContentType.DroptargetInput.IconUriAsString"/>.</value>
        [XmlIgnore()]
        public string IconUriAsString
        {
            get
            {
                if (this.m_oIconUri != null && this.HasBackgroundImage)
                {
                    if (m_oIconUri.IsAbsoluteUri)
                    {
                        return this.m_oIconUri.OriginalString;
                    }
                    else
                    {
                        // A relative URI is resolved as the temp path directly followed by the
                        // bare name from IconFileName. The two strings are concatenated with no
                        // separator added.
                        return (this.m_strTempPath + IconFileName);
                    }
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.ContentType.DroptargetInput.OriginalIconFileName"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.ContentType.DroptargetInput.OriginalIconFileName"/>.</value>
        [XmlElement(Order = 3)]
        public string OriginalIconFileName
        {
            get
            {
                // Returns null when there is no image or the background is off. Otherwise it
                // decides between the remembered name and the file's own name.
                if (!string.IsNullOrEmpty(this.IconUriAsString)
                    && this.HasBackgroundImage)
                {
                    FileInfo oFileInfo = new FileInfo(this.IconUriAsString);
                    if (!string.IsNullOrEmpty(this.m_strTempPath))
                    {
                        DirectoryInfo oDirInfoTempPath = new DirectoryInfo(this.m_strTempPath);
                        // For a file located in the temp folder, the remembered original name is
                        // returned instead of the temp file's name. A file elsewhere reports its
                        // actual name; for example, C:\pics\cat.png gives cat.png.
                        if (HelperClass.CompareDirectoryPath(oFileInfo.Directory, oDirInfoTempPath))
                        {
                            return this.m_strOriginalIconString;
                        }
                    }
                    return oFileInfo.Name;
                }
                return null;
            }
            set
            {
                // Only stores the value. The getter ignores it when the image lies outside the
                // temp folder.
                this.m_strOriginalIconString = value;
                OnPropertyChanged("OriginalIconFileName");
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.ContentType.DroptargetInput.HasBackgroundImage"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.ContentType.DroptargetInput.HasBackgroundImage"/>.</value>
        [XmlElement(Order = 4)]
        public bool HasBackgroundImage
        {
            get
            {
                return this.m_bHasBackgroundImage;
            }
            set
            {
                // Toggling this shows or hides the image through the derived getters, but it
                // raises no notification for IconUri, IconFileName or IconUriAsString.
                this.m_bHasBackgroundImage = value;
                OnPropertyChanged("HasBackgroundImage");
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.ContentType.DroptargetInput.OriginalIconPathAndFileName"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.ContentType.DroptargetInput.OriginalIconPathAndFileName"/>.</value>
        [XmlElement(Order = 5)]
        public string OriginalIconPathAndFileName
        {
            get
            {
                return this.m_strOriginalIconPathAndFileName;
            }
            set
            {
                // Filled by MemorizeAbsoluteResourcesUri, then used and cleared by
                // SetAbsoluteResourcesUri.
                this.m_strOriginalIconPathAndFileName = value;
                OnPropertyChanged("OriginalIconPathAndFileName");
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.ContentType.DroptargetInput.Columns"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.ContentType.DroptargetInput.Columns"/>.</value>
        [XmlElement(Order = 6)]
        public int Columns
        {
            get
            {
                return this.m_iColumns;
            }
            set
            {
                // Stored as given, with no range check.
                this.m_iColumns = value;
                OnPropertyChanged("Columns");
            }
        }

        [XmlIgnore()]
        public Brush DropElementColorBrush
        {
            get
            {
                return m_oDropElementColorBrush;
            }
            set
            {
                // The brush is pushed onto the existing elements before it is stored. AddSolution
                // covers elements added later.
                foreach (var item in m_oSolution) {
                    item.BackgroundBrush = value;
                }
                this.m_oDropElementColorBrush = value;
                OnPropertyChanged("DropElementColorBrush");
            }
        }

        [XmlElement(Order = 7)]
        public string DropElementColorForSerialize
        {
            get
            {
                // A brush that is not a SolidColorBrush is passed on as null.
                return Tools.SerializeServices.GetSolidColorBrushAsString(m_oDropElementColorBrush as SolidColorBrush);
            }
            set
            {
                // Writes the field directly, so unlike DropElementColorBrush it neither recolors
                // existing elements nor raises a notification. During deserialization, Solution
                // (Order 1) is read before this value (Order 7).
                if (value == null)
                {
                    m_oDropElementColorBrush = null;
                }
                else
                {
                    m_oDropElementColorBrush = Tools.SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        [XmlElement(Order = 8)]
        public bool IsSingleContainer
        {
            get
            {
                return m_bIsSingleContainer;
            }
            set
            {
                // Raises a notification only when the value actually changes.
                if (m_bIsSingleContainer != value)
                {
                    m_bIsSingleContainer = value;
                    OnPropertyChanged("IsSingleContainer");                    
                }
            }
        }

        #region Image
        /// <summary>
        /// Komprimiert die Resourcen auf die Zielgröße.
        /// </summary>
        /// <param name="oExerciseChain">Die Aufgabenkette.</param>
        /// <param name="iMaxWidth">Maximale Breite in Pixel</param>
        /// <param name="iMaxHeight">Maximale Höhe in Pixel</param>
        /// <param name="oSizeKind">Gibt an, ob die Größenangaben absolut sind, oder sich von der maximalen Größe auf 100% prozent beziehen.</param>        
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
        {
            #region IconUri
            // Compression runs only when an image URI is set and its local file exists.
            if (this.m_oIconUri != null)
            {
                if (File.Exists(this.m_oIconUri.LocalPath))
                {
                    if (double.IsNaN(this.Width) || double.IsNaN(this.Height))
                    {
                        // Keine Angaben -> vorhandene größe nehmen
                        Exercise.CompressImage(ref m_oIconUri, this.m_strTempPath, iMaxWidth, iMaxHeight, oStretch);
                    }
                    else
                    {
                        double dWidth;
                        double dHeight;
                        // A relative size is a percentage of the maximum; for example, Width 50
                        // with iMaxWidth 800 gives 50 * 800 / 100 = 400 pixels. An absolute size
                        // is used unchanged.
                        if (oSizeKind == SizeKind.Relative)
                        {
                            dWidth = this.Width * iMaxWidth / 100d;
                            dHeight = this.Height * iMaxHeight / 100d;
                        }
                        else
                        {
                            dWidth = this.Width;
                            dHeight = this.Height;
                        }
                        // The URI is passed by ref, so CompressImage can replace it with the URI
                        // of the compressed file.
                        Exercise.CompressImage(ref this.m_oIconUri, this.m_strTempPath, dWidth, dHeight, oStretch);
                    }
                }
            }
            #endregion IconUri

            
            foreach (DisplayElement oDisplayElement in this.m_oSolution)
            {
                if (!ReferenceEquals(oDisplayElement, null))
                {
                    // Solution elements are always compressed with Stretch.Uniform, whatever
                    // oStretch was passed in.
                    oDisplayElement.CompressResources(oExerciseChain, iMaxWidth, iMaxHeight, oSizeKind, Stretch.Uniform);
                }
            }
        }
        #endregion Image

        #region Copy to temp
        /// <summary>
        /// Kopiert die Ressourcen eines ExerciseElementes in das Package.
        /// </summary>
        /// <param name="oExerciseChain">Der Kontext</param>
        /// <param name="oPackage">Das Package.</param>
        /// <returns>Wurden alle Resourcen kopiert?</returns>
        public override bool CopyResourcesToPackage(ExerciseChain oExerciseChain, System.IO.Packaging.Package oPackage)
        {
            // Starts true and can only flip to false. One failure anywhere makes the whole call
            // report false, but the remaining resources are still copied.
            bool bResult = true;
            if (this.m_oIconUri != null)
            {
                if (File.Exists(this.m_oIconUri.LocalPath))
                {
                    // Passed by ref, so the URI can be rewritten to its packaged location.
                    Exercise.CopySingleResourceToPackage(oPackage, ref m_oIconUri, m_strTempPath);
                }
                else
                {
                    // A missing file removes the image entirely: the original name and URI are
                    // cleared and the background is switched off, so the saved element no longer
                    // points to it.
                    log.Warn("Die Resource für das Hintergrundbild eines DropTargets konnte nicht gefunden werden: " + this.m_oIconUri.LocalPath);
                    m_strOriginalIconString = null;
                    m_oIconUri = null;
                    this.HasBackgroundImage = false;
                    bResult = false;
                }
            }

            foreach (DisplayElement oDisplayElement in m_oSolution)
            {
                // Each element is handled through its ExerciseElement base, and a null entry is
                // skipped.
                ExerciseElement oExerciseElement = oDisplayElement;
                if (!ReferenceEquals(oExerciseElement, null))
                {
                    if (!oExerciseElement.CopyResourcesToPackage(oExerciseChain, oPackage))
                    {
                        // War nicht erfolgreich.
                        bResult = false;
                    }
                }
            }

            return bResult;
        }
        /// <summary>
        /// Kopiert die Resourcen aus einem Package in einen temporären Ordner.
        /// </summary>
        /// <param name="oExerciseChain">Die Aufgabenkette</param>
        /// <param name="oPackage">Das Package.</param>
        /// <param name="strTempPath">Der Pfad der Vorlage.</param>
        public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, System.IO.Packaging.Package oPackage, string strTempPath)
        {
            // The base step runs first. The image URI is then replaced by the result of
            // CopySingleResourcesToTemp for the current IconFileName, which is empty while the
            // background is off.
            base.CopyResourcesToTemp(oExerciseChain, oPackage, strTempPath);
            this.m_oIconUri = Exercise.CopySingleResourcesToTemp(oExerciseChain, oPackage, this.IconFileName, this.m_oIconUri, this.m_strTempPath);
            foreach (DisplayElement oDisplayElement in m_oSolution)
            {
                ExerciseElement oExerciseElement = oDisplayElement;
                if (!ReferenceEquals(oExerciseElement, null))
                {
                    // Elements receive the strTempPath argument, whereas the image uses this
                    // element's m_strTempPath.
                    oExerciseElement.CopyResourcesToTemp(oExerciseChain, oPackage, strTempPath);
                }
            }
        }
        /// <summary>
        /// Kopiert die Resource für das Clipboard in den Temp Ordner. Es wird eine neue GUID für die Resource erstellt. Dadurch können sie beim
        /// einfügen überschrieben werden, damit der Benutzer sine verändern kann.
        /// </summary>
        public override void CopyResourceForClipboard()
        {
            base.CopyResourceForClipboard();
            // Passed by ref, so the image URI is replaced by the clipboard copy's location before
            // the elements do the same.
            Exercise.CopyResourceForClipboard(this.m_strTempPath, ref this.m_oIconUri);
            foreach (DisplayElement oDisplayElement in m_oSolution)
            {
                ExerciseElement oExerciseElement = oDisplayElement;
                if (!ReferenceEquals(oExerciseElement, null))
                {
                    oExerciseElement.CopyResourceForClipboard();
                }
            }
        }
        #endregion Copy to temp

        #region Absolut Pathes
        /// <summary>
        /// Merkt sich die absoluten Pfade der Resourcen.
        /// </summary>
        public override void MemorizeAbsoluteResourcesUri()
        {
            // Reads through IconUri, so nothing is remembered while the background is off. A
            // relative URI also records null.
            if (this.IconUri != null && this.IconUri.IsAbsoluteUri)
            {
                this.OriginalIconPathAndFileName = this.IconUri.LocalPath;
            }
            else
            {
                this.OriginalIconPathAndFileName = null;
            }
            foreach (DisplayElement oDisplayElement in m_oSolution)
            {
                ExerciseElement oExerciseElement = oDisplayElement;
                if (!ReferenceEquals(oExerciseElement, null))
                {
                    oExerciseElement.MemorizeAbsoluteResourcesUri();
                }
            }
            
        }
        /// <summary>
        /// Setzt alle Referenzen auf die Resourcen auf die absoluten wieder zurück.
        /// </summary>
        /// <returns></returns>
        public override bool SetAbsoluteResourcesUri()
        {
            // The image is restored only when the remembered file still exists; otherwise it is
            // dropped. Going through the IconUri setter also resets OriginalIconFileName from the
            // new URI.
            if (this.OriginalIconPathAndFileName != null && File.Exists(this.OriginalIconPathAndFileName))
            {
                this.IconUri = new Uri(this.OriginalIconPathAndFileName);
            }
            else
            {
                this.IconUri = null;
            }
            // The remembered path is used once and then cleared.
            this.OriginalIconPathAndFileName = null;
            bool bReturn = true;
            foreach (DisplayElement oDisplayElement in m_oSolution)
            {
                ExerciseElement oExerciseElement = oDisplayElement;
                if (!ReferenceEquals(oExerciseElement, null))
                {
                    // Each element gets this element's temp path before it restores its own paths.
                    oExerciseElement.TempPath = this.m_strTempPath;
                    if (!oExerciseElement.SetAbsoluteResourcesUri())
                    {
                        // Stops at the first element that fails, so later elements keep their
                        // current URIs. The outcome for the image never affects the return value.
                        bReturn = false;
                        break;
                    }
                }
            }
            return bReturn;
        }
        #endregion Absolut Pathes

        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            // Base cleanup runs before this class releases its own references.
            base.Dispose(disposing);

            if (disposing)
            {
                this.m_oDropElementColorBrush = null;
                // Unhooking stops Solution notifications from later collection changes. Elements
                // that implement IDisposable are then disposed.
                this.m_oSolution.CollectionChanged -= m_oSolution_CollectionChanged;
                foreach (DisplayElement oDisplayElement in this.m_oSolution)
                {
                    IDisposable oDisposable = oDisplayElement as IDisposable;
                    if (oDisposable != null)
                    {
                        oDisposable.Dispose();
                    }
                }
            }
        }

        #endregion

        #region Object members

        #region Copy
        /// <summary>
        /// Erstellt ein Kopie.
        /// </summary>
        /// <returns>Die Kopie.</returns>
        public override ExerciseElement Copy()
        {
            // Created through the constructor, so the copy's collection handler is already
            // attached when DoCopy adds elements.
            DroptargetInput oCopy = new DroptargetInput();
            DoCopy(oCopy);
            return oCopy;
        }
        /// <summary>
        /// Übergibt die Klasse an <see cref="P:TransferFormat.ContentType.DroptargetInput"/>.
        /// </summary>
        /// <param name="oCopy">Kopie.</param>
        protected void DoCopy(DroptargetInput oCopy)
        {
            base.DoCopy(oCopy);

            oCopy.m_bHasBackgroundImage = this.m_bHasBackgroundImage;
            // The Uri reference is shared rather than recreated.
            oCopy.m_oIconUri = this.m_oIconUri;
            oCopy.m_strOriginalIconString = this.m_strOriginalIconString;
            oCopy.m_iColumns = this.m_iColumns;
            oCopy.m_bIsSingleContainer = this.m_bIsSingleContainer;
            foreach (DisplayElement oDisplayElement in this.m_oSolution)
            {
                // Each element is copied with its own Copy and added to the copy's collection,
                // which hooks its PropertyChanged.
                oCopy.m_oSolution.Add(oDisplayElement.Copy() as DisplayElement);
            }

            if (!ReferenceEquals(this.m_oDropElementColorBrush, null))
            {
                // Rebuilt as a new frozen SolidColorBrush of the same color, and the cast requires
                // a SolidColorBrush. It is written to the field, so the copied elements keep the
                // brush their own Copy gave them.
                oCopy.m_oDropElementColorBrush = new SolidColorBrush(((SolidColorBrush)this.m_oDropElementColorBrush).Color);
                oCopy.m_oDropElementColorBrush.Freeze();
            }
        }
        #endregion Copy

        #region Modify for Print
        /// <summary>
        /// Stellt die Aufgabe für den Druck.
        /// </summary>
        /// <param name="bHideSolution">Sollen die Textlösungen ausgeblendet werden?</param>
        /// <param name="bHideBackground">Sollen die Hintergründe ausgeblendet werden?</param>
        /// <param name="bFontcolorBlack">Sollen alle Schriftart auf schwarz gestellt werden?</param>
        /// <param name="ePreviewMode">PreviewMode</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            if (bHideSolution)
            {
                // Hiding the solution empties the collection, so the loop below then has nothing
                // to process.
                this.m_oSolution.Clear();
                OnPropertyChanged("Solution");
            }

            foreach (DisplayElement oDisplayElement in this.m_oSolution)
            {
                oDisplayElement.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            }
        }
        #endregion Modify for Print

        #region Merge
        /// <summary>
        /// Führt die Attribute von zwei Objekten zusammen.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches zusammengefügt werden soll.</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // An argument that is not a DroptargetInput becomes null here and makes DoMerge throw
            // ArgumentNullException.
            this.DoMerge(oMergeobject as DroptargetInput);
        }
        /// <summary>
        /// Führt die Attribute von zwei Objekten zusammen.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches zusammengefügt werden soll.</param>
        protected void DoMerge(DroptargetInput oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            // Each field below is set through its property only when it differs, so notifications
            // fire only for real changes.
            base.DoMerge(oMergeobject);

            if (oMergeobject.m_bHasBackgroundImage != this.m_bHasBackgroundImage)
            {
                this.HasBackgroundImage = oMergeobject.m_bHasBackgroundImage;
            }
            // Uri's != compares URI values, not references. Setting IconUri overwrites the
            // original name, which is why the original-name comparison must come after this step.
            if (oMergeobject.m_oIconUri != this.m_oIconUri)
            {
                this.IconUri = oMergeobject.m_oIconUri;
            }
            if (!string.Equals(oMergeobject.m_strOriginalIconString, this.m_strOriginalIconString))
            {
                this.OriginalIconFileName = oMergeobject.m_strOriginalIconString;
            }
            if (oMergeobject.m_iColumns != this.m_iColumns)
            {
                this.Columns = oMergeobject.m_iColumns;
            }

            if (oMergeobject.m_bIsSingleContainer != this.m_bIsSingleContainer)
            {
                this.IsSingleContainer = oMergeobject.m_bIsSingleContainer;
            }

            // Brush
            if (ReferenceEquals(oMergeobject.m_oDropElementColorBrush, null))
            {
                // A null brush in the source clears this element's brush.
                if (!ReferenceEquals(this.m_oDropElementColorBrush, null))
                {
                    DropElementColorBrush = null;
                }
            }
            else
            {
                // A new frozen brush is set when this element has none or its color differs, and
                // both casts require SolidColorBrush. The setter recolors the current elements
                // before Freeze is called on that same instance.
                if (ReferenceEquals(this.m_oDropElementColorBrush, null)
                    || !object.Equals(((SolidColorBrush)this.m_oDropElementColorBrush).Color, ((SolidColorBrush)oMergeobject.m_oDropElementColorBrush).Color))
                {
                    DropElementColorBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oDropElementColorBrush).Color);
                    DropElementColorBrush.Freeze();
                }
            }

            // The merged list follows the source's order. Each source element is merged into the
            // first element here with the same Name, or copied when there is none, and elements
            // here with no counterpart are dropped. For example, ours [A, B] merged with source
            // [B, C] gives [B (ours, merged), C (copy)].
            ObservableCollection<DisplayElement> oSolution = new ObservableCollection<DisplayElement>();
            foreach (DisplayElement oMergeDisplayElement in oMergeobject.m_oSolution)
            {
                bool bMerged = false;
                foreach (DisplayElement oDisplayElement in this.m_oSolution)
                {
                    if (string.Equals(oMergeDisplayElement.Name, oDisplayElement.Name))
                    {
                        bMerged = true;
                        oDisplayElement.Merge(oMergeDisplayElement);
                        
                        oSolution.Add(oDisplayElement);
                        break;
                    }
                }
                if (!bMerged)
                {
                    oSolution.Add((DisplayElement)oMergeDisplayElement.Copy());
                }
            }
            // Assigning through Solution moves the event hooks onto the new list and its elements.
            Solution = oSolution;
        }
        #endregion Merge

        #region Apply Standard Format
        public override void ApplyFont(System.Windows.Media.FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
            // Formatting is applied to this element first and then forwarded to each solution
            // element.
            foreach (var oElement in this.Solution)
            {
                oElement.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
            }
        }

        public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontSize(dFontSize, oChanges, oPage);
            foreach (var oElement in this.Solution)
            {
                oElement.ApplyFontSize(dFontSize, oChanges, oPage);
            }
        }

        public override void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
            foreach (var oElement in this.Solution)
            {
                oElement.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
            }
        }

        public override void ApplyFontColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontColor(oBrush, oChanges, oPage);
            foreach (var oElement in this.Solution)
            {
                oElement.ApplyFontColor(oBrush, oChanges, oPage);
            }
        }

        public override void ApplyLineColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineColor(oBrush, oChanges, oPage);
            foreach (var oElement in this.Solution)
            {
                oElement.ApplyLineColor(oBrush, oChanges, oPage);
            }
        }

        public override void ApplyScrollbarColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyScrollbarColor(oBrush, oChanges, oPage);
            foreach (var oElement in this.Solution)
            {
                oElement.ApplyScrollbarColor(oBrush, oChanges, oPage);
            }
        }

        public override void ApplyDropTargetElementColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
            // A change is counted only when the colors differ, once for the page it happened on.
            // Other page types are applied but not counted.
            if (!FormatServices.BrushesEquals(this.DropElementColorBrush as SolidColorBrush, oBrush))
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
                // A clone is stored, so later changes to the caller's brush do not reach this
                // element or its elements, which receive the brush through the
                // DropElementColorBrush setter.
                this.DropElementColorBrush = oBrush.Clone();
            }
            // Forwarded to each element whether or not this element's own color changed.
            foreach (var oElement in this.Solution)
            {
                oElement.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
            }
        }
        #endregion Apply Standard Format
        #endregion Object members
    }
}
