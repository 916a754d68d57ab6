using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;

using log4net;
using System.Reflection;

namespace TransferFormat
{
    /// <summary>
    /// Gibt an, welche Aktion der Trainer durchführen muss.
    /// </summary>
    [Serializable]
    public class TrainerStartAction
    {
        /// <summary>
        /// Logger named after the declaring type, resolved via reflection at type initialization.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Action m_eStartAction;
        private object[] m_oParam;

        #region --- Konstruktoren ---
        /// <summary>
        /// Konstruktor nur für XMLSerialisierung.
        /// </summary>
        public TrainerStartAction()
        {

        }
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="eAction">Gibt an, welche Aktion beim ReStart ausgeführt werden soll.</param>
        /// <param name="oParam">Parameter für die jeweilige Aktion.</param>
        public TrainerStartAction(Action eAction, params object[] oParam)
        {
            m_eStartAction = eAction;
            // Params are stored as given; XmlSerializer can only round-trip element types it
            // knows, so unknown types make Save fail and return false.
            m_oParam = oParam;
        }
        #endregion --- Konstruktoren ---

        #region --- Auswahl der Aktion ---
        /// <summary>
        /// Enum mit den verschiedenen Aktionen
        /// </summary>
        public enum Action
        {
            None = 0,
            Open = 1,
            OpenTrainerHomeContent = 2,
            Support = 3,
            OpenClickOnceTrainerHomeContent = 4,
            StartAssemblyByAssemblyfullname = 5
        }
        #endregion --- Auswahl der Aktion ---


        #region --- Öffenltiche Felder ---
        /// <summary>
        /// Gibt an, welche Aktion beim ReStart ausgeführt werden soll.
        /// </summary>
        [XmlElement(Order = 1)]
        public Action StartAction
        {
            get
            {
                return m_eStartAction;
            }
            set
            {
                m_eStartAction = value;
            }
        }

        /// <summary>
        /// Parameter für die Aktion.
        /// </summary>
        [XmlElement(Order = 2)]
        public Object[] Params
        {
            get
            {
                return m_oParam;
            }
            set
            {
                m_oParam = value;
            }
        }
        #endregion --- Öffenltiche Felder ---


        #region --- Methoden ---
        /// <summary>
        /// Speichert die Instanz in der als Parameter angegebenen Datei
        /// </summary>
        /// <param name="strFilename">Datei, in die der Inhalt gespeichert werden soll.</param>
        /// <returns>Erfolgsmeldung</returns>
        public bool Save(string strFilename)
        {
            XmlSerializer xmlSerializer = null;
            FileStream xmlFileStream = null;
            GZipStream pcompressedZipFile = null;

            try
            {
                xmlSerializer = new XmlSerializer(typeof(TrainerStartAction));
                // Create truncates an existing file, so a failed save can leave it empty or
                // partial.
                xmlFileStream = File.Open(strFilename, FileMode.Create);
                // leaveOpen is true so the file stream is closed separately in finally; the gzip
                // stream must be closed first to flush its trailer.
                pcompressedZipFile = new GZipStream(xmlFileStream, CompressionMode.Compress, true);

                xmlSerializer.Serialize(pcompressedZipFile, this);
                // Returns true before finally runs; the gzip close in finally writes the last
                // compressed block.
                return true;
            }
            catch (Exception e)
            {
                log.Error("Fehler beim Serialisieren der TrainerStartAction.", e);
            }
            finally
            {
                if (pcompressedZipFile != null)
                    pcompressedZipFile.Close();

                if (null != xmlFileStream)
                    xmlFileStream.Close();
            }
            return false;
        }

        /// <summary>
        /// Lädt den Inhalt der TrainerStartAction aus der Datei.
        /// </summary>
        /// <param name="strFilename">Datei aus der der Inhalt geladen werden soll, als absoluter Pfad.</param>
        /// <returns>Die geladene Instanz oder null</returns>
        public static TrainerStartAction Load(string strFilename)
        {
            FileStream xmlFileStream = null;
            GZipStream pcompressedZipFile = null;

            // A missing file yields null without logging.
            if (File.Exists(strFilename))
            {
                try
                {
                    // Create the XmlSerializer
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(TrainerStartAction));

                    // Open xml file for reading.
                    xmlFileStream = File.Open(strFilename, FileMode.Open);
                    // Decompresses with leaveOpen true; both streams are closed in finally, gzip
                    // first.
                    pcompressedZipFile = new GZipStream(xmlFileStream, CompressionMode.Decompress, true);

                    // Desrialize list
                    XmlReaderSettings oSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    TrainerStartAction oTSA = (TrainerStartAction)xmlSerializer.Deserialize(XmlReader.Create(pcompressedZipFile, oSettings));

                    return oTSA;
                }
                catch (Exception e)
                {
                    // Any read or format error is logged and turns into a null return.
                    log.Error("Fehler beim Deserialisieren der TrainerStartAction.", e);
                }
                finally
                {
                    if (pcompressedZipFile != null)
                        pcompressedZipFile.Close();

                    if (null != xmlFileStream)
                        xmlFileStream.Close();
                }
            }
            return null;
        }
        #endregion --- Methoden ---
    }
}
