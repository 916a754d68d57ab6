using System;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Windows.Media;
using System.Xml.Serialization;
using log4net;

namespace TransferFormat.ContentType
{
    /// <summary>
    /// Das Video-ContentObject
    /// </summary>
    [Serializable]
    public class Video : DisplayElement
    {
        #region private Attributes
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Uri m_oVideoUri;
        private string m_strOriginalVideoFileName;
        private string m_strOriginalVideoPathAndFileName;
        #endregion

        #region public Properties

        /// <summary>
        /// Gets or sets the video URI.
        /// </summary>
        /// <value>
        /// The video URI.
        /// </value>
        [XmlIgnore]
        public Uri VideoUri
        {
            get
            {
                return m_oVideoUri;
            }
            set
            {
                m_oVideoUri = value;
                // Order matters: the new URI must be stored first, since OriginalVideoFileName is
                // derived from it.
                OriginalVideoFileName = VideoFileName;
                OnPropertyChanged("VideoUriAsString");
                OnPropertyChanged("VideoUri");
                OnPropertyChanged("VideoFileName");
            }
        }

        /// <summary>
        /// Gets or sets the used file name of the media file.
        /// If null or empty, the filesource is the uri and a source must be set!!
        /// </summary>
        /// <value>
        /// The name of the video file.
        /// </value>
        [XmlElement(Order = 1)]
        public string VideoFileName
        {
            get
            {
                if (m_oVideoUri == null)
                {
                    return null;
                }

                // Absolute URI: the file name is the last path segment unescaped, e.g.
                // ".../a%20b.mp4" gives "a b.mp4".
                if (m_oVideoUri.IsAbsoluteUri)
                {
                    return Uri.UnescapeDataString(m_oVideoUri.Segments[m_oVideoUri.Segments.Length - 1]);
                }
                else
                {
                    // Relative URI: the file name is the string without the resource path prefix.
                    return m_oVideoUri.OriginalString.Replace(ExerciseChain.ResourcePath, "");
                }
            }
            set
            {
                // Setting the file name always yields a relative URI under the resource path, and
                // a null value gives just that prefix.
                m_oVideoUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
                OriginalVideoFileName = value;

                OnPropertyChanged("VideoUriAsString");
                OnPropertyChanged("VideoUri");

                OnPropertyChanged("VideoFileName");
            }
        }

        /// <summary>
        /// Gets the URI of the media source as a string.
        /// </summary>
        [XmlIgnore]
        public string VideoUriAsString
        {
            get
            {
                if (!Object.ReferenceEquals(m_oVideoUri, null))
                    return m_oVideoUri.OriginalString;
                else
                    return String.Empty;
            }
        }

        /// <summary>
        /// Gets/sets the OriginalVideoFileName, used in the case the ExerciseChain is exported/imported
        /// Replaces, if not null or Empty, the VideoFileName
        /// </summary>
        [XmlElement(Order = 2)]
        public string OriginalVideoFileName
        {
            get
            {
                // While the video lies in the temp folder, the stored original name holds;
                // elsewhere the file name of the URI itself counts.
                if (!String.IsNullOrEmpty(VideoUriAsString))
                {
                    FileInfo oFileInfo = new FileInfo(VideoUriAsString);

                    if (!string.IsNullOrEmpty(m_strTempPath))
                    {
                        DirectoryInfo oDirectoryInfo = new DirectoryInfo(m_strTempPath);

                        if (HelperClass.CompareDirectoryPath(oFileInfo.Directory, oDirectoryInfo))
                        {
                            return m_strOriginalVideoFileName;
                        }
                    }
                    return oFileInfo.Name;
                }
                return null;

            }
            set
            {
                m_strOriginalVideoFileName = value;
                OnPropertyChanged("OriginalVideoFileName");
            }
        }

        /// <summary>
        /// Gets/sets the OriginalVideoPathAndFileName, used in the case the ExerciseChain is exported/imported
        /// </summary>
        [XmlElement(Order = 3)]
        public string OriginalVideoPathAndFileName
        {
            get
            {
                return m_strOriginalVideoPathAndFileName;
            }
            set
            {
                m_strOriginalVideoPathAndFileName = value;
                OnPropertyChanged("OriginalVideoPathAndFileName");
            }
        }

        #endregion

        #region Compression
        /// <summary>
        /// Kopiert die im DisplayElement verankerten Bildquellen in den angegeben Pfad und schreibt das
        /// Image als InflateStream in das Package.
        /// Die URIs der Source-Eigenschaften werden angepasst.
        /// <remarks>Für Video ist nur der Audioteil relevant und der soll zur Zeit nicht zur Verfügung gestellt werden.</remarks>
        /// </summary>
        /// <param name="oExerciseChain">die ExerciseChain, die das DisplayElement enthält</param>
        /// <param name="oPackage">das Package</param>
        public override bool CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
        {
            // Only an existing local file is packed; the reference is rewritten through the ref
            // parameter.
            if (m_oVideoUri != null && File.Exists(m_oVideoUri.LocalPath))
            {
                Exercise.CopySingleResourceToPackage(oPackage, ref m_oVideoUri, m_strTempPath);
                return true;
            }
            else
            {
                if (m_oVideoUri != null)
                {
                    log.Warn("Die Resource für ein Videoobjekt konnte nicht gefunden werden: " + m_oVideoUri.LocalPath);
                    // A missing file gets a placeholder name and the URI is cleared, so the
                    // element no longer points at the lost file.
                    m_strOriginalVideoFileName = "Fehlende Videodatei";
                    m_oVideoUri = null;
                    return false;
                }
                log.Warn("Einem Videoobjekt wurde keine Videoresource zugewiesen");
                return false;
            }
        }

        /// <summary>
        /// Kopiert die im DisplayElement verankerten Bildquellen, die im angegeben Package als InflateStream gelegen haben
        /// in den angegebenen Pfad und passt die URIs der Source-Eigenschaften an.
        /// <remarks>Für Video ist nur der Audioteil relevant und der soll zur Zeit nicht zur Verfügung gestellt werden.</remarks>
        /// </summary>
        /// <param name="oExerciseChain">die ExerciseChain, die das DisplayElement enthält</param>
        /// <param name="oPackage">das Package</param>
        /// <param name="strTempPath">der Pfad, in den die Sounddateien heruntergeladen werden sollen</param>
        public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage, string strTempPath)
        {
            base.CopyResourcesToTemp(oExerciseChain, oPackage, strTempPath);

            // Replaces the URI with the one for the extracted temp copy, looked up by the current
            // file name.
            m_oVideoUri = Exercise.CopySingleResourcesToTemp(oExerciseChain, oPackage, VideoFileName, m_oVideoUri, m_strTempPath);
        }
        #endregion

        #region Drag+Drop via Clipboard
        /// <summary>
        /// Kopiert die evtl. physisch vorhandenen Resourcen in den Temp-Dir und modifiziert die URIs für die Resourcen entsprechend.
        /// </summary>
        public override void CopyResourceForClipboard()
        {
            base.CopyResourceForClipboard();

            Exercise.CopyResourceForClipboard(m_strTempPath, ref m_oVideoUri);
        }
        #endregion

        #region Import/Export
        /// <summary>
        /// Memorizes the original path of the Resource for a video object. Is used when exporting an XChain to make
        /// the objects absolute resources available for other ExerciseChains
        /// </summary>
        public override void MemorizeAbsoluteResourcesUri()
        {
            // Only an absolute VideoUri has a local path; otherwise no path is stored.
            OriginalVideoPathAndFileName = (VideoUri != null && VideoUri.IsAbsoluteUri) ? VideoUri.LocalPath : null;
        }

        /// <summary>
        /// Imports the DisplayElement. Sets the Uri as Reference to the absolute Resource for a
        /// Video object to make
        /// the objects absolute resources available for other ExerciseChains again (after XChain export)
        /// </summary>
        public override bool SetAbsoluteResourcesUri()
        {
            // A path that no longer exists clears the video, and the stored path is consumed in
            // both cases.
            if (OriginalVideoPathAndFileName != null && File.Exists(OriginalVideoPathAndFileName))
            {
                VideoUri = new Uri(OriginalVideoPathAndFileName);
            }
            else
            {
                VideoUri = null;
            }

            OriginalVideoPathAndFileName = null;

            return VideoUri != null;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Implementation of IDisposable interface
        /// </summary>
        /// <param name="disposing">flag to determine if managed or unmanaged resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Calling the base class Dispose method is important
            base.Dispose(disposing);
        }
        #endregion

        #region Bitmapzeug
        /// <summary>
        /// Komprimiert die referenzierten binäre Objekte, wie zum Beispiel Image-Objekte, in Grenzen des Rasters entsprechend
        /// der angegebenen Grenzen.
        /// </summary>
        /// <param name="oExerciseChain">Die ExerciseChain, die das DisplayElement enthält.</param>
        /// <param name="iMaxWidth">Breiteste, von der Komprimierung zu erhaltende, Breite.</param>
        /// <param name="iMaxHeight">Höchste, von der Komprimierung zu erhaltende, Höhe.</param>
        /// <param name="oSizeKind">Gibt an, auf was die maximale Größe sich bezieht.</param>
        /// <param name="oStretch">Eine <see cref="Stretch"/>-Instanz</param>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
        {

        }
        #endregion

        #region DeepCopy
        /// <summary>
        /// Erzeugt eine Kopie dieses Objekts.
        /// </summary>
        /// <returns>
        /// Die Kopie.
        /// </returns>
        public override ExerciseElement Copy()
        {
            Video oExerciseElementCopy = new Video();
            DoCopy(oExerciseElementCopy);
            return oExerciseElementCopy;
        }

        /// <summary>
        /// Führt das tatsächliche Kopieren durch.
        /// </summary>
        /// <param name="oCopy">Das kopierte Objekt.</param>
        protected void DoCopy(Video oCopy)
        {
            base.DoCopy(oCopy);
            // The URI is shared with the copy, not duplicated; OriginalVideoPathAndFileName is not
            // copied.
            oCopy.m_oVideoUri = m_oVideoUri;
            oCopy.m_strOriginalVideoFileName = m_strOriginalVideoFileName;
        }
        #endregion

        #region PrintPreview
        /// <summary>
        /// Modifiziert ein Objekt für die Druckvorschau entsprechend der Angaben im Objekt <see cref="FlagSettings.PreviewFlagsObject"/>
        /// </summary>
        /// <param name="bHideSolution">Schalter zum Anzeigen der Lösung.</param>
        /// <param name="bHideBackground">Schalter zum Anzeigen des Hintergrunds.</param>
        /// <param name="bFontcolorBlack">Schalter zum schwarz Färben der Schriftfarbe.</param>
        /// <param name="ePreviewMode">Die Einstellung, in welcher die Druckvorschau laufen soll.</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            // The print preview drops the video reference, since a video cannot be printed.
            m_oVideoUri = null;
        }
        #endregion

        #region Merge
        /// <summary>
        /// Übernimmt die Inhalte eines anderen Exercise-Objekts.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, von dem die Exercise-Inhalte übernommen werden sollen.</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            DoMerge(oMergeobject as Video);
        }

        /// <summary>
        /// Führt das tatsächliche Mergen durch.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, von dem die Exercise-Inhalte übernommen werden sollen.</param>
        protected void DoMerge(Video oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            base.DoMerge(oMergeobject);

            // Goes through the setter so change notifications fire, but that also overwrites
            // OriginalVideoFileName, which the next step sets again from the merge object.
            if (oMergeobject.m_oVideoUri != m_oVideoUri)
            {
                VideoUri = oMergeobject.m_oVideoUri;
            }

            if (!string.Equals(oMergeobject.m_strOriginalVideoFileName, m_strOriginalVideoFileName))
            {
                OriginalVideoFileName = oMergeobject.m_strOriginalVideoFileName;
            }
        }
        #endregion
    }
}
