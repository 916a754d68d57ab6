/*
 * Keeps the list of installed extension modules, keyed by ID, and persists it as gzip-compressed
 * XML. Load deserializes the file, then calls CheckModulesAndDeleteNotExistings, and rewrites the
 * file through Save when any module whose install directory is gone was pruned. AddOrUpdate relies
 * on Remove to keep at most one entry per ID.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;

using TransferFormat.Tools;

namespace TransferFormat.Modules
{
	/// <summary>
	/// Informationen über die installierten Module.
	/// </summary>
	[Serializable]
	public class ModulesContainer
	{
		
		private static readonly log4net.ILog s_oLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private ObservableCollection<ExtensionModul> m_oModules = new ObservableCollection<TransferFormat.Modules.ExtensionModul>();

		/// <summary>
		/// Die Module.
		/// </summary>
		[XmlElement(Order = 1)]
		public ObservableCollection<ExtensionModul> Modules
		{
			get { return m_oModules; }
			set { if (!Object.ReferenceEquals(m_oModules, value)) m_oModules = value; }
		}

		/// <summary>
		/// An update removes the old entry and appends the new one, so an updated module moves to
		/// the end of the list.
		/// </summary>
		public void AddOrUpdate(ExtensionModul oModule)
		{
			this.Remove(oModule.ID);
			m_oModules.Add(oModule);
		}

		/// <summary>
		/// Removes only the first module with a matching ID. An unknown ID leaves the list
		/// unchanged.
		/// </summary>
		public void Remove(string strID)
		{
			ExtensionModul oML = null;
			foreach (ExtensionModul oModulLocal in this.m_oModules)
			{
				if (oModulLocal.ID == strID)
				{
					oML = oModulLocal;
					break;
				}
			}

			if (oML != null)
				this.m_oModules.Remove(oML);
		}

		/// <summary>
		/// Prüft die vorhandenen Module: wenn ein Pfad mehr existiert, wird das Modul aus der ModulesContainer gelöscht
		/// </summary>
		public bool CheckModulesAndDeleteNotExistings()
		{
			List<ExtensionModul> oToDeleteModul = new List<ExtensionModul>();

			// Modules to delete are collected first and removed afterwards, because removing from
			// the collection inside this foreach would invalidate the enumerator.
			foreach (ExtensionModul oModuleLocal in this.m_oModules)
			{
				if (!Directory.Exists(oModuleLocal.InstallDir))
				{
					oToDeleteModul.Add(oModuleLocal);
				}
			}

			foreach (ExtensionModul oModuleLocal in oToDeleteModul)
			{
				this.Remove(oModuleLocal.ID);
			}

			// Returns true only when nothing was removed. Load uses false as its signal to rewrite
			// the file.
			return oToDeleteModul.Count == 0;
		}

		/// <summary>
		/// Saves the specified filename.
		/// </summary>
		/// <param name="strFilename">The filename.</param>
		/// <returns></returns>
		public bool Save(string strFilename)
		{
			bool bRetValue = false;

			FileStream oFileStream = null;
			GZipStream oZipStream = null;

			//ensure the existents for the path
			FileInfo oFileInfo = new FileInfo(strFilename);
			// Creates the target directory first so that File.Open does not fail on a missing
			// path.
			if (oFileInfo != null && !oFileInfo.Directory.Exists)
				Directory.CreateDirectory(oFileInfo.DirectoryName);

			try
			{
				XmlSerializer oSerializer = new XmlSerializer(typeof(ModulesContainer));

				// FileMode.Create overwrites an existing file.
				oFileStream = File.Open(strFilename
					, FileMode.Create);
				// The gzip stream leaves the file stream open, so both are closed separately in
				// finally.
				oZipStream
					= new GZipStream(oFileStream, CompressionMode.Compress, true);

				oSerializer.Serialize(oZipStream, this);

				bRetValue = true;
			}
			catch(Exception oExc)
			{
				Exception oInnerEx = oExc.InnerException;
				while(oInnerEx != null)
				{
					string strEx = oInnerEx.Message;
					oInnerEx = oInnerEx.InnerException;
				}

				// Any failure is logged and reported as a false return value instead of being
				// rethrown.
				s_oLog.Error("Fehler beim Serialisieren des ModulesContainers.", oExc);
			}
			finally
			{
				// The gzip stream is closed before the file so that its remaining compressed data
				// is written into the still-open file.
				if (oZipStream != null) oZipStream.Close();
				if (oFileStream != null) oFileStream.Close();
			}

			return bRetValue;
		}

		/// <summary>
		/// Lädt die Contentcontainer aus der angegeben Datei
		/// </summary>
		/// <param name="strFilename"></param>
		/// <returns></returns>
		public static ModulesContainer Load(String strFilename)
		{
			FileStream oFileStream = null;
			GZipStream oZipStream = null;

			// Stays null when the file is missing or deserialization fails, so callers must handle
			// a null result.
			ModulesContainer oRetVal = null;

			if (File.Exists(strFilename))
			{
				try
				{
					XmlSerializer oSerializer
						= new XmlSerializer(typeof(ModulesContainer));
					oFileStream = File.Open(strFilename
						, FileMode.Open);
					oZipStream
						= new GZipStream(oFileStream, CompressionMode.Decompress, true);

					oRetVal = (ModulesContainer)oSerializer.Deserialize(oZipStream);
				}
				catch (Exception oExc)
				{
					s_oLog.Error("Fehler beim Deserialisieren des ModulesContainers.", oExc);
				}
				finally
				{
					if (oZipStream != null) oZipStream.Close();
					if (oFileStream != null) oFileStream.Close();
				}
			}

			if (oRetVal != null)
			{
				if (!oRetVal.CheckModulesAndDeleteNotExistings())
					oRetVal.Save(strFilename);
			}

			return oRetVal;
		}
	}
}
