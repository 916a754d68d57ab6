using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Media;
using System.Windows;
using System.IO;
using System.IO.Packaging;
using System.Reflection;

namespace TransferFormat.ContentType
{
	/// <summary>Represents a picture in the exercise</summary>
	[Serializable()]
	public class Picture : DisplayElement
	{
		/// <summary>Logger</summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>m_oPictureUri</summary>
		private Uri m_oPictureUri;
		/// <summary>m_strOriginalPictureString is only a helper for deserialize</summary>
		private string m_strOriginalPictureString;
		/// <summary>m_strOriginalPicturePathAndFileName</summary>
		private string m_strOriginalPicturePathAndFileName;

		#region Constructor
		/// <summary>Creates a picture</summary>
		public Picture()
		{
		}
		#endregion

		#region properties

		/// <summary>Gets or sets PictureUri</summary>
		[XmlIgnore]
		public Uri PictureUri
		{
			get
			{
				return m_oPictureUri;
			}
			set
			{
				m_oPictureUri = value;
				OriginalPictureFileName = PictureFileName;
				OnPropertyChanged(@"PictureUriAsString");
				OnPropertyChanged(@"PictureUri");
				OnPropertyChanged(@"PictureFileName");
			}
		}

		/// <summary>Returns only the filename of the value in PictureUri</summary>
		[XmlElement(Order = 1)]
		public string PictureFileName
		{
			get
			{
				if (m_oPictureUri == null)
				{
					return null;
				}
				if (m_oPictureUri.IsAbsoluteUri)
				{
					// For an absolute uri the last path segment is taken and unescaped, e.g.
					// ".../img/my%20pic.png" gives "my pic.png".
					return Uri.UnescapeDataString(m_oPictureUri.Segments[m_oPictureUri.Segments.Length - 1]);
				}
				else
				{
					// A relative uri is expected to start with the resource path; removing it
					// leaves the file name stored in the XML.
					return m_oPictureUri.OriginalString.Replace(ExerciseChain.ResourcePath, @"");
				}
			}
			set
			{
				// On loading, the name is turned into a relative uri under the resource path; a
				// null value gives the bare resource path, not a null uri.
				m_oPictureUri = new Uri(ExerciseChain.ResourcePath + value, UriKind.Relative);
				OriginalPictureFileName = value;
				OnPropertyChanged(@"PictureUriAsString");
				OnPropertyChanged(@"PictureUri");
				OnPropertyChanged(@"PictureFileName");
			}
		}

		/// <summary>Gets PictureUri as a string</summary>
		[XmlIgnore]
		public string PictureUriAsString
		{
			get
			{
				if (m_oPictureUri != null)
				{
					return m_oPictureUri.OriginalString;
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>Gets the original filename, if the picture is relative to the temp path</summary>
		[XmlElement(Order = 2)]
		public string OriginalPictureFileName
		{
			get
			{
				if (!string.IsNullOrEmpty(PictureUriAsString))
				{
					System.IO.FileInfo oPictureInfo = new FileInfo(PictureUriAsString);
                    if (!string.IsNullOrEmpty(m_strTempPath))
                    {
                        System.IO.DirectoryInfo oTempPath = new DirectoryInfo(m_strTempPath);
                        // A picture lying in the temp directory has a generated file name, so the
                        // name remembered from the original file is returned instead.
                        if (HelperClass.CompareDirectoryPath(oPictureInfo.Directory, oTempPath))
                        {
                            return m_strOriginalPictureString;
                        }
                    }
					// Outside the temp directory the real file name is reported.
					return oPictureInfo.Name;
				}
				else
				{
					return null;
				}
			}
			set
			{
				m_strOriginalPictureString = value;
				OnPropertyChanged(@"OriginalPictureFileName");
			}
		}

		/// <summary>Gets or sets the original picture as a pathname</summary>
		[XmlElement(Order = 4)]
		public string OriginalPicturePathAndFileName
		{
			get
			{
				return m_strOriginalPicturePathAndFileName;
			}
			set
			{
				m_strOriginalPicturePathAndFileName = value;
				OnPropertyChanged(@"OriginalPicturePathAndFileName");
			}
		}
		#endregion properties

		#region resources

		/// <summary>Compress the resources assigned to this element. All resources were copied into the temporary directory before</summary>
		/// <param name="oExerciseChain">Exercisechain with element to compress</param>
		/// <param name="iMaxWidth">Maximum width of exercise or target container</param>
		/// <param name="iMaxHeight">Maximum height of exercise or target container</param>
		/// <param name="oSizeKind">Together with the widthpercentage or height percentage the maximum bounds of the displayelement could be calculated.</param>
		public override void CompressResources(
			ExerciseChain oExerciseChain,
			int iMaxWidth,
			int iMaxHeight,
			SizeKind oSizeKind,
			Stretch oStretch)
		{
			if (m_oPictureUri != null && File.Exists(m_oPictureUri.LocalPath))
			{
				// Without a fixed size the container bounds are the limit for compression.
				if (double.IsNaN(Width) || double.IsNaN(Height))
				{
					Exercise.CompressImage(ref m_oPictureUri, m_strTempPath, iMaxWidth, iMaxHeight, oStretch);
				}
				else
				{
					double dMaxWidth;
					double dMaxHeight;
					if (oSizeKind == SizeKind.Relative)
					{
						// Percentual sizes are converted to pixels of the container, e.g. Width 50
						// with iMaxWidth 800 gives 400.
						dMaxWidth = Width * iMaxWidth / 100;
						dMaxHeight = Height * iMaxHeight / 100;
					}
					else
					{
						dMaxWidth = Width;
						dMaxHeight = Height;
					}
					Exercise.CompressImage(ref m_oPictureUri, m_strTempPath, dMaxWidth, dMaxHeight, oStretch);
				}
			}
		}

		/// <summary>
		/// Copy all files of this instance from the temp directory into the package
		/// If an error occures, the temp file will be deleted and the reference nulled
		/// Always use <code>Validate(bWarnings)</code> to check, if any error occured
		/// </summary>
		/// <param name="oExerciseChain">Exercisechain with element to copy</param>
		/// <param name="oPackage">Target package</param>
		/// <returns>Returns true, if all resources are copied</returns>
        public override Boolean CopyResourcesToPackage(ExerciseChain oExerciseChain, Package oPackage)
		{
			if (m_oPictureUri != null && File.Exists(m_oPictureUri.LocalPath))
			{
				// The uri is passed by reference because the helper may point it at the resource
				// inside the package.
				Exercise.CopySingleResourceToPackage(oPackage, ref m_oPictureUri, m_strTempPath);
                return true;
			}
			else
			{
				if (m_oPictureUri != null)
				{
					log.Warn(@"Die Resource für ein Bildobjekt konnte nicht gefunden werden: " + m_oPictureUri.LocalPath);
					// A missing file clears the uri and replaces the name with a German "missing
					// picture file" marker that is then shown instead of the name.
					m_strOriginalPictureString = @"Fehlende Bilddatei";
					m_oPictureUri = null;
                    return false;
				}
				else
				{
					log.Warn(@"Einem Bildobjekt wurde keine Bildresource zugewiesen");
                    return false;
				}
			}
		}

		/// <summary>Extract all resource files from the package and copy them to the temporary path </summary>
		/// <param name="oPackage">Resource package</param>
		/// <param name="strTempPath">Target path</param>
		public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, Package oPackage, string strTempPath)
		{
			base.CopyResourcesToTemp(oExerciseChain, oPackage, strTempPath);
			// The file name must be read before the uri is replaced, since it is derived from the
			// current uri.
			m_oPictureUri = Exercise.CopySingleResourcesToTemp(oExerciseChain, oPackage, PictureFileName, m_oPictureUri, m_strTempPath);
		}

		/// <summary>Copies all resources into the temppath</summary>
		public override void CopyResourceForClipboard()
		{
			base.CopyResourceForClipboard();

			Exercise.CopyResourceForClipboard(m_strTempPath, ref m_oPictureUri);
		}

		/// <summary>Normally the class is designed, that the resource will be found in the temp path. But these could be a
		/// state, where this cannot be guaranteed. For this special situtations we could set an absolute pathname</summary>
		public override void MemorizeAbsoluteResourcesUri()
		{
			// Only an absolute uri has a local path to memorize.
			OriginalPicturePathAndFileName = (PictureUri != null && PictureUri.IsAbsoluteUri) ? PictureUri.LocalPath : null;
		}

        /// <summary>Set the original absolute path (only file, if existing) to the reousrcesuri</summary>
        /// <returns>Returns true, if an resource will be assigned</returns>
        public override Boolean SetAbsoluteResourcesUri()
        {
            if (File.Exists(OriginalPicturePathAndFileName))
            { 
                // Setting through the property also resets the original name to the file's own
                // name.
                PictureUri = new Uri(OriginalPicturePathAndFileName);
            }
            else
            {
                PictureUri = null;
            }
            // The memorised path is used once and then cleared, whether or not the file was found.
            OriginalPicturePathAndFileName = null;
            return PictureUri != null;
        }
        #endregion resources

        #region IDisposable Member

        /// <summary>Dispose the referenced objects</summary>
        /// <param name="disposing">Is called from the dispose method.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion IDisposable Member

        #region IClonable Member

        /// <summary>Get a deepcopy of a picture</summary>
        /// <returns>Returns the copy</returns>
        public override ExerciseElement Copy()
        {
			Picture oCopy = new Picture();
			DoCopy(oCopy);
            return oCopy;
        }

		/// <summary>Copyhelps</summary>
		/// <param name="oCopy"></param>
		protected void DoCopy(Picture oCopy)
		{
			base.DoCopy(oCopy);
			// The uri instance and the temp file it points to are shared with the original, not
			// duplicated.
			oCopy.m_oPictureUri = m_oPictureUri;
			oCopy.m_strOriginalPictureString = m_strOriginalPictureString;
		}
        #endregion IClonable Member

        #region prepare to print

        /// <summary>Modify the visualisation to prepare an ouput</summary>
        /// <param name="bHideSolution">Hide the solutions of this element</param>
        /// <param name="bHideBackground">Hide the background images or colours</param>
        /// <param name="bFontsBlack">Set all font colours to black</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        #endregion prepare to print

        #region merge

        /// <summary>Merge an object from another target</summary>
        /// <param name="oMergeobject">Object to merge</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
			DoMerge(oMergeobject as Picture);
        }

		/// <summary>Merge helper</summary>
		/// <param name="oMergeobject"></param>
		protected void DoMerge(Picture oMergeobject)
        {
			if (oMergeobject == null)
			{
				throw new ArgumentNullException(@"oMergeobject");
			}
			base.DoMerge(oMergeobject);
			// Uris are compared by reference, so equal but separate uri instances still trigger an
			// assignment and notifications.
			if (oMergeobject.m_oPictureUri != m_oPictureUri)
			{
				PictureUri = oMergeobject.m_oPictureUri;
			}
			if (!string.Equals(oMergeobject.m_strOriginalPictureString, m_strOriginalPictureString))
			{
				// This runs after PictureUri, so the original name from the other element wins
				// over the one the setter derived.
				OriginalPictureFileName = oMergeobject.m_strOriginalPictureString;
			}
        }
        #endregion merge
	}
}
