/*
 * Describes a sound element whose audio file and optional background picture are held as Uris. XML
 * serialization sees them only as file names, remembered original names and absolute paths.
 * Setting a Uri or a file name keeps the remembered original name in step and raises change
 * notifications for the linked properties. The icon properties read as empty or null while
 * HasBackgroundImage is false, even though the stored icon Uri is kept. The resource methods move
 * both files between a package, a temporary directory and the clipboard, taking over the Uris
 * those helpers hand back. The absolute-path pair lets both Uris be saved and later restored.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using TransferFormat.Tools;

namespace TransferFormat.ContentType
{
    /// <summary>
    /// Dieses Element ermöglicht das Einbinden von Musik, Sprache, Tönen und Geräuschen.
    /// </summary>
    [Serializable]
    public class Sound : DisplayElement
    {
        #region Private-Instance-Members

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Pfad zum Sound-File
        /// </summary>
        private Uri m_oSoundUri;
        /// <summary>
        /// Name zum Sound-File im Original
        /// </summary>
        private string m_strOriginalSoundFileName;
        /// <summary>
        /// Gibt an, ob ein Hintergrundbild verwendet wird
        /// </summary>
        private bool m_bHasBackgroundImage;
        /// <summary>
        /// Name zum Icon-File im Original
        /// </summary>
        private string m_strOriginalIconString = "";
        /// <summary>
        /// Absoluter Pfad zum Sound-File
        /// </summary>
        private string m_strOriginalSoundPathAndFileName;
        /// <summary>
        /// Absoluter Pfad zum Bild-File
        /// </summary>
        private string m_strOriginalPicturePathAndFileName;
        /// <summary>
        /// Pfad zum Icon-File
        /// </summary>
        private Uri m_oIconUri;

        #endregion Private-Instance-Members


        #region ctors
        /// <summary>
        /// Ctor
        /// </summary>
        public Sound()
        {
           
        }
        #endregion

        #region Serialization/Deserialization

        /// <summary>
        /// Pfad zum Sound-File
        /// </summary>
        [XmlIgnore]
        public Uri SoundUri
        {
            get { return m_oSoundUri; }
            set
            {
                // The Uri is stored first because SoundFileName derives its name from it; that
                // derived name then becomes the remembered original name.
                m_oSoundUri = value;
                OriginalSoundFileName = SoundFileName;

                // All three views of the same Uri are announced, so bindings to the string form
                // and the file name refresh too.
                OnPropertyChanged("SoundUriAsString");
                OnPropertyChanged("SoundUri");
                OnPropertyChanged("SoundFileName");
            }
        }

        /// <summary>
        /// Name des Sound-Files
        /// </summary>
        [XmlElement(Order = 1)]
        public string SoundFileName
        {
            get
            {
                if (m_oSoundUri != null)
                {
                    if (m_oSoundUri.IsAbsoluteUri)
                    {
                        return Uri.UnescapeDataString(m_oSoundUri.Segments[m_oSoundUri.Segments.Length - 1]);
                    }
                    return m_oSoundUri.OriginalString.Replace(ExerciseChain.ResourcePath, "");
                }
                // Without a Uri the name is an empty string, not null.
                return string.Empty;
            } 
            set { 
                // The name is turned back into a relative Uri under ResourcePath, the inverse of
                // the getter's relative branch.
                m_oSoundUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
                OriginalSoundFileName = value;

                OnPropertyChanged("SoundUriAsString");
                OnPropertyChanged("SoundUri");
                OnPropertyChanged("SoundFileName");
            }
        }

        /// <summary>
        /// Uri
        /// </summary>
        [XmlIgnore]
        public string SoundUriAsString
        {
            get
            {
                if (m_oSoundUri != null)
                {
                    // Returns the Uri's text unchanged, relative or absolute;
                    // OriginalSoundFileName treats this text as a file path.
                    return m_oSoundUri.OriginalString;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Pfad zum Icon-File
        /// </summary>
        [XmlIgnore]
        public Uri IconUri
        {
            get {
                // The icon is hidden while HasBackgroundImage is false, but the field keeps its
                // value, so setting the flag back to true restores it.
                return (this.HasBackgroundImage) ? m_oIconUri : null;
            }
            set
            {
                m_oIconUri = value;
                // The original name is derived through IconFileName, so if HasBackgroundImage is
                // false at this moment, it becomes an empty string.
                OriginalIconFileName = IconFileName;

                OnPropertyChanged("IconUriAsString");
                OnPropertyChanged("IconUri");
                OnPropertyChanged("IconFileName");
            }
        }

        /// <summary>
        /// Name des Icon-Files
        /// </summary>
        [XmlElement(Order = 2)]
        public string IconFileName
        {
            get
            {
                // Uses the same name extraction as SoundFileName, but an icon counts only while
                // HasBackgroundImage is true.
                if (m_oIconUri != null && this.HasBackgroundImage)
                {
                    if (m_oIconUri.IsAbsoluteUri)
                    {
                        return Uri.UnescapeDataString(m_oIconUri.Segments[m_oIconUri.Segments.Length - 1]);
                    }
                    return m_oIconUri.OriginalString.Replace(ExerciseChain.ResourcePath, "");
                }
                return string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_oIconUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
                    OriginalIconFileName = value;

                    OnPropertyChanged("IconUriAsString");
                    OnPropertyChanged("IconUri");
                    OnPropertyChanged("IconFileName");
                    return;
                }
                // A null or empty name clears the icon without any change notification and leaves
                // the remembered original icon name untouched.
                m_oIconUri = null;
                
              
            }
        }

        /// <summary>
        /// Uri
        /// </summary>
        [XmlIgnore]
        public string IconUriAsString
        {
            get
            {
                if (m_oIconUri != null && this.HasBackgroundImage)
                {
                    if (m_oIconUri.IsAbsoluteUri)
                    {
                        return m_oIconUri.OriginalString;
                    }
                    // A relative icon is resolved against the temporary directory. For example,
                    // temp path C:\Temp\x\ and name pic.png give C:\Temp\x\pic.png, a usable file
                    // path, unlike the raw text from SoundUriAsString.
                    return m_strTempPath + IconFileName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Name des Sound-Files im Original
        /// </summary>
        [XmlElement(Order = 3)]
        public string OriginalSoundFileName
        {
            get {

                // A file located in the temporary directory returns the stored original name. A
                // file anywhere else, or any file while no temp path is set, returns its own name.
                // For example, stored name Song.wav and Uri C:\Temp\a\x1.wav with temp path
                // C:\Temp\a give Song.wav, while D:\Music\Other.wav gives Other.wav. No Uri gives
                // null.
                if (!String.IsNullOrEmpty(this.SoundUriAsString))
                {
                    FileInfo oFile = new FileInfo(this.SoundUriAsString);
                    if (!string.IsNullOrEmpty(m_strTempPath))
                    {
                        DirectoryInfo oTempDir = new DirectoryInfo(m_strTempPath);
                        if (HelperClass.CompareDirectoryPath(oFile.Directory, oTempDir) )
                        {
                            return m_strOriginalSoundFileName;
                        }

                    }
                    return oFile.Name;
                }
                return null;
            }
            set
            {
                // Elements are written in their Order, so when reading XML this value (Order 3)
                // replaces the one the SoundFileName setter (Order 1) stored.
                m_strOriginalSoundFileName = value;
                
                OnPropertyChanged("OriginalSoundFileName");
            }
        }

        /// <summary>
        /// Name des Icon-Files im Original
        /// </summary>
        [XmlElement(Order = 4)]
        public string OriginalIconFileName
        {
            get
            {

                // Follows the same rule as OriginalSoundFileName, but uses IconUriAsString, which
                // already resolves a relative icon into the temporary directory, and applies only
                // while HasBackgroundImage is true.
                if (!String.IsNullOrEmpty(this.IconUriAsString) && this.HasBackgroundImage)
                {
                    FileInfo oFile = new FileInfo(this.IconUriAsString);
                    //Tempdieretory hat Vorrang
                    if (!string.IsNullOrEmpty(m_strTempPath))
                    {
                        DirectoryInfo oTempDir = new DirectoryInfo(m_strTempPath);
                        if (HelperClass.CompareDirectoryPath(oFile.Directory, oTempDir))
                        {
                            return m_strOriginalIconString;
                        } 
                    }
                    
                    return oFile.Name;
                }
                return null;
            }
            set
            {
                m_strOriginalIconString = value;
                OnPropertyChanged("OriginalIconFileName");
            }
        }

        /// <summary>
        ///False IconUri sollte nicht verwendet werden.
        /// </summary>
        [XmlElement(Order = 5)]
        public bool HasBackgroundImage
        {
            get { return m_bHasBackgroundImage; }
            set
            {
                    // Only the flag changes; the icon Uri stays in place, so the icon properties
                    // reappear when the flag is set back to true.
                    m_bHasBackgroundImage = value;
                    OnPropertyChanged("HasBackgroundImage");  
            }
        }

        /// <summary>
        /// Holds an absolute sound path from MemorizeAbsoluteResourcesUri until
        /// SetAbsoluteResourcesUri reads it and resets it to null.
        /// </summary>
        [XmlElement(Order = 6)]
        public string OriginalSoundPathAndFileName
        {
            get { return m_strOriginalSoundPathAndFileName; }
            set
            {
                m_strOriginalSoundPathAndFileName = value;
                OnPropertyChanged("OriginalSoundPathAndFileName");
            }
        }

        /// <summary>
        /// Holds the picture counterpart of the sound path above, following the same set-then-clear
        /// cycle.
        /// </summary>
        [XmlElement(Order = 7)]
        public string OriginalPicturePathAndFileName
        {
            get { return m_strOriginalPicturePathAndFileName; }
            set
            {
                m_strOriginalPicturePathAndFileName = value;
                OnPropertyChanged("OriginalPicturePathAndFileName");
            }
        }
        #endregion Serialization/Deserialization

        #region Public/Internal-Methods

        /// <summary>
        /// Resize the resources, if they exceeded the limits.
        /// </summary>
        /// <param name="iMaxWidth">Maximum width of the file content</param>
        /// <param name="iMaxHeight">Maximum height of the file content</param>
        /// <param name="oSizeKind">Indicator, if the content is given in pixeln or in percent</param>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
        {
            // Only an icon file that exists locally is compressed; the sound is left as it is.
            // CompressImage gets the Uri by reference and may replace it.
            if (m_oIconUri != null && File.Exists(m_oIconUri.LocalPath))
            {
                // Without a fixed element size, the image is fitted to the given maxima directly.
                if (Double.IsNaN(this.Width) || Double.IsNaN(this.Height))
                {
                    Exercise.CompressImage(ref m_oIconUri, m_strTempPath, iMaxWidth, iMaxHeight, oStretch);
                }
                else
                {
                    double dwidth = 0;
                    double dheight = 0;
                    // Relative size treats Width and Height as percentages of the maxima, e.g.
                    // Width 50 with iMaxWidth 800 gives 400. Absolute size uses them unchanged.
                    if (oSizeKind == SizeKind.Relative)
                    {
                        dwidth = this.Width * iMaxWidth / 100;
                        dheight = this.Height * iMaxHeight / 100;
                    }
                    else
                    {
                        dwidth = this.Width;
                        dheight = this.Height;
                    }
                    Exercise.CompressImage(ref m_oIconUri , m_strTempPath, dwidth, dheight, oStretch);
                }
            }
        }

        /// <summary>
        /// Copy the resoures into the output package.
        /// </summary>
        /// <param name="oPackage">Output package, which will be zippt immediate afterwards</param>
        public override bool CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
        {
            bool bRet = true;
            // The sound is required: both a missing file and no Uri at all make the result false.
            // A missing file also drops the Uri and records a placeholder original name.
            if (m_oSoundUri != null && File.Exists(m_oSoundUri.LocalPath))
            {
                Exercise.CopySingleResourceToPackage(oPackage, ref m_oSoundUri, m_strTempPath);
            }
            else if (m_oSoundUri != null)
            {
                bRet = false;
                log.Warn("Die Resource für ein Tonobjektes konnte nicht gefunden werden: " + m_oSoundUri.LocalPath);
                m_strOriginalSoundFileName = "Fehlende Tondatei";
                m_oSoundUri = null;

            }
            else
            {
                log.Warn("Einem Tonobjekt wurde keine Tonresource zugewiesen");
                bRet = false;
            }
            
            // The picture is optional, so no Uri leaves the result unchanged. A Uri whose file is
            // missing makes the result false and switches the background off through the property,
            // so listeners are notified.
            if (m_oIconUri != null && File.Exists(m_oIconUri.LocalPath))
            {
                Exercise.CopySingleResourceToPackage(oPackage, ref m_oIconUri, m_strTempPath);
            }
            else if (m_oIconUri != null)
            {
                log.Warn("Die Resource für das Hintergrundbild eines Tonobjektes konnte nicht gefunden werden: " + m_oIconUri.LocalPath);
                bRet = false;
                m_strOriginalIconString = null;
                m_oIconUri = null;
                HasBackgroundImage = false;

            }

            return bRet;
        }

        /// <summary>
        /// Copy the resoures from the package into the tempdirectory.
        /// </summary>
        public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage, string strTempPath)
        {
            base.CopyResourcesToTemp(oExerciseChain, oPackage, strTempPath);
            // SoundFileName and IconFileName are read from the current Uris before the fields are
            // overwritten. IconFileName is empty while HasBackgroundImage is false.
            m_oSoundUri = Exercise.CopySingleResourcesToTemp(oExerciseChain, oPackage, SoundFileName, m_oSoundUri, m_strTempPath);
            m_oIconUri = Exercise.CopySingleResourcesToTemp(oExerciseChain, oPackage, IconFileName, m_oIconUri, m_strTempPath);
        }

        /// <summary>
        /// Implementierung für Music Exerciseelement
        /// </summary>
        public override void CopyResourceForClipboard()
        {
            base.CopyResourceForClipboard();
            // Both Uris are passed by reference, so the helper can replace them; the base call
            // handles inherited resources first.
            Exercise.CopyResourceForClipboard(m_strTempPath, ref m_oSoundUri);
            Exercise.CopyResourceForClipboard(m_strTempPath, ref m_oIconUri);
        }

        /// <summary>
        /// Save the absolute path of all used files by the object
        /// </summary>
        public override void MemorizeAbsoluteResourcesUri()
        {
            // Reads through IconUri, so a picture path is recorded only while HasBackgroundImage
            // is true and the Uri is absolute. A relative Uri records null.
            if (IconUri != null && IconUri.IsAbsoluteUri)
            {
                this.OriginalPicturePathAndFileName = IconUri.LocalPath;
            }
            else
            {
                this.OriginalPicturePathAndFileName = null;
            }
            if (SoundUri != null && SoundUri.IsAbsoluteUri)
            {
                this.OriginalSoundPathAndFileName = SoundUri.LocalPath;
            }
            else
            {
                this.OriginalSoundPathAndFileName = null;
            }
        }

        /// <summary>
        /// Set the absolute path of all used files by the object
        /// </summary>
        public override bool SetAbsoluteResourcesUri()
        {
            // Each path is restored only if its file still exists; otherwise the Uri is cleared.
            // Going through the setters also recomputes the original names and raises
            // notifications.
            if (OriginalPicturePathAndFileName != null && File.Exists(OriginalPicturePathAndFileName))
            {
                IconUri = new Uri(OriginalPicturePathAndFileName);
            }
            else
            {
                IconUri = null;
            }

            if (OriginalSoundPathAndFileName != null && File.Exists(OriginalSoundPathAndFileName))
            {
                SoundUri = new Uri(OriginalSoundPathAndFileName);
            }
            else
            {
                SoundUri = null;
            }
            // Both paths are cleared once used, so a second call without a new
            // MemorizeAbsoluteResourcesUri clears both Uris. The result depends only on the sound;
            // a missing picture does not make it false.
            OriginalPicturePathAndFileName = null;
            OriginalSoundPathAndFileName = null;
            return (SoundUri != null); 
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion Public/Internal-Methods


        #region interface impplementation

        /// <summary>
        /// Erstellt eine Kopie des Objekts.
        /// </summary>
        public override ExerciseElement Copy()
        {
            // A fresh instance is filled by DoCopy, so the copy carries the base class state as
            // well.
            Sound oRet = new Sound();
            DoCopy(oRet);
            return oRet;
        }

        protected void DoCopy(Sound oCopy)
        {
            base.DoCopy(oCopy);
            oCopy.m_oSoundUri = m_oSoundUri;
            oCopy.m_strOriginalSoundFileName = m_strOriginalSoundFileName;
            oCopy.m_bHasBackgroundImage = m_bHasBackgroundImage;
            oCopy.m_oIconUri = m_oIconUri;
            oCopy.m_strOriginalIconString = m_strOriginalIconString;
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        public override void Merge(ExerciseElement oMergeobject)
        {
            // A non-Sound argument becomes null after the as cast, and DoMerge rejects it with
            // ArgumentNullException.
            this.DoMerge(oMergeobject as Sound);
        }

        protected void DoMerge(Sound oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            base.DoMerge(oMergeobject);

            // Each value is assigned only when it differs, and through the public setters, so
            // notifications fire. Uri's != compares values. The SoundUri setter also rewrites the
            // original name, which the next step then overrides with the merged name.
            if (oMergeobject.m_oSoundUri != this.m_oSoundUri)
            {
                this.SoundUri = oMergeobject.m_oSoundUri;
            }
            if (!String.Equals(oMergeobject.m_strOriginalSoundFileName, this.m_strOriginalSoundFileName))
            {
                this.OriginalSoundFileName = oMergeobject.m_strOriginalSoundFileName;
            }
            if (oMergeobject.m_bHasBackgroundImage != m_bHasBackgroundImage)
            {
                this.HasBackgroundImage = oMergeobject.m_bHasBackgroundImage;
            }
            // The icon is merged after HasBackgroundImage, so its setter derives the original icon
            // name under the merged flag. The next step then sets the merged name itself.
            if (oMergeobject.m_oIconUri != m_oIconUri)
            {
                this.IconUri = oMergeobject.m_oIconUri;
            }
            if (!String.Equals(oMergeobject.m_strOriginalIconString, m_strOriginalIconString))
            {
                this.OriginalIconFileName = oMergeobject.m_strOriginalIconString;
            }
        }

        #endregion
    }
}
