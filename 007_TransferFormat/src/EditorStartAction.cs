using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace TransferFormat
{
    /// <summary>
    /// Klasse zum speichern der Startparameter für den Editor
    /// </summary>
    [Serializable]

    //Diese Klasse muss man registrieren, damit einem XmlSerializer die Arrayelemente als solche erkennen kann
    [XmlInclude(typeof(Exercise2Guid))]

    public class EditorStartAction
    {
        #region Konstructor

        /// <summary>
        /// Standardkonstruktor zum instanzieren der EditorStartAction-Klasse
        /// </summary>
        public EditorStartAction()
        {
            // Keine weitere Aktion nötig. Default-Konstruktor.
        }

        /// <summary>
        /// Konstruktor zum instanzieren der EditorStartAction-Klasse mit allen nötigen Parametern
        /// </summary>
        /// <param name="eAction">Wert der Aktion welche gestartet werden soll</param>
        /// <param name="oParam">Array mit Übergabeparametern für die Funktion</param>
        public EditorStartAction(Action eAction, params object[] oParam)
        {
            // The params array is stored as given, not copied, so later changes to the caller's
            // array show up here.
            m_eStartAction = eAction;
            m_oParam = oParam;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Statischer Loggerobjekt der für alle EditorStartAction-Instanzen verwendet wird
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// die einzelnen Startparameter-Aktionen welche der WorkBasket an den Editor übergeben möchte
        /// </summary>
        public enum Action
        {
            /// <summary>
            /// Startaktion: keine Aktion
            /// </summary>
            None,
            /// <summary>
            /// Startaktion: es wird ein Manager geöffnet
            /// </summary>
            OpenByManager,
            /// <summary>
            /// Startaktion: ein Editorerweiterungsmodul wird geöffnet
            /// </summary>
            OpenEditorLanguageExtension,
            /// <summary>
            /// Startaktion: ein Skinwechsel eines Übungsobjektes im Editor
            /// </summary>
            ChangeExerciseSkinInEditor,
        }

        /// <summary>
        /// Property-Wert für die zu ausführende Aktion
        /// </summary>
        private Action m_eStartAction;

        /// <value>
        /// Property-Wert für die zu ausführende Aktion
        /// </value>
        [XmlElement(Order = 1)]
        public Action StartAction
        {
            get { return m_eStartAction; }
            set { m_eStartAction = value; }
        }

        /// <summary>
        /// Property-Wert für die Parameter in Form eines Object-Arrays
        /// </summary>
        private object[] m_oParam;

        /// <value>
        /// Property-Wert für die Parameter in Form eines Object-Arrays
        /// </value>
        [XmlElement(Order = 2)]
        public object[] Params
        {
            // Each parameter must be a type XmlSerializer can handle: the primitives or those
            // registered with XmlInclude, such as Exercise2Guid. Otherwise Save fails.
            get { return m_oParam; }
            set { m_oParam = value; }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Speichert die Übungsart in dem angegebenen Pfad
        /// </summary>
        /// <param name="strFilename">Pfad mit Dateinamen</param>
        /// <returns>Erfolg</returns>
        public bool Save(string strFilename)
        {
            FileStream oFileStream = null;
            GZipStream oZipStream = null;

            try
            {
                // Einige Informationen (Inner) gehen beim Serialiserer verloren, wenn es in ein 
                // ArrayList-Object verpackt wird. Daher wurde die gesamte Datenstruktur
                // auf Serializable umgestellt, sodass encodierung ¸ber das Object mˆglich
                // sein sollte.

                XmlSerializer oSerializer = new XmlSerializer(typeof(EditorStartAction));
                // Create truncates an existing file, so no old bytes remain after the new gzip data.
                oFileStream = File.Open(strFilename, FileMode.Create);
                // leaveOpen is true, so the file stream is closed separately in finally. The zip
                // stream must be closed first so it flushes its last block into the file.
                oZipStream = new GZipStream(oFileStream, CompressionMode.Compress, true);

                oSerializer.Serialize(oZipStream, this);

                return true;
            }
            catch (Exception ex)
            {
                Exception oInner = ex.InnerException;

                // The loop only walks the inner exceptions and does nothing with their messages.
                // The full exception is logged below.
                while (oInner != null)
                {
                    string strMessage = oInner.Message;
                    oInner = oInner.InnerException;
                }

                log.Error("Fehler beim Serialisieren der EditorStartAction.", ex);
            }
            finally
            {
                if (oZipStream != null)
                    oZipStream.Close();
                if (oFileStream != null)
                    oFileStream.Close();
            }

            // Reaching this line means serialization failed. Errors are logged, never thrown.
            return false;
        }

        /// <summary>
        /// Läd die Übungsart aus der angegebenen Datei
        /// </summary>
        /// <param name="strFilename">Pfad mit Dateinamen</param>
        /// <returns>infos zur Übung</returns>
        public static EditorStartAction Load(string strFilename)
        {
            FileStream oFileStream = null;
            GZipStream oZipStream = null;

            // A missing file gives null, the same result as a read failure.
            if (File.Exists(strFilename) == false)
                // Datei nicht gefunden
                return null;

            try
            {
                XmlSerializer oSerializer = new XmlSerializer(typeof(EditorStartAction));
                oFileStream = File.Open(strFilename, FileMode.Open);
                oZipStream = new GZipStream(oFileStream, CompressionMode.Decompress, true);

                XmlReaderSettings oSettings = new XmlReaderSettings();
                // DTDs are forbidden and no resolver is set, so the file cannot pull in external
                // entities.
                oSettings.DtdProcessing = DtdProcessing.Prohibit;
                oSettings.XmlResolver = null;

                using (XmlReader oReader = XmlReader.Create(oZipStream, oSettings))
                {
                    return (EditorStartAction)oSerializer.Deserialize(oReader);
                }
            }
            catch (Exception ex)
            {
                log.Error("Fehler beim Deserialisieren der TrainerStartAction.", ex);
            }
            finally
            {
                if (oZipStream != null)
                    oZipStream.Close();
                if (oFileStream != null)
                    oFileStream.Close();
            }

            // Any decompression or deserialization error is logged and turned into null.
            return null;
        }
        #endregion
    }
}
