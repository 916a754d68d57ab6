/*
 * Keeps the client's signed activations in a process-wide singleton that loads them from a
 * gzip-compressed XML file named Modules.dat on first use and writes them back there.
 * ClientActivationContainer owns one ActivationContainer, which is the serialized form holding the
 * raw SignedActivationObject entries and a reactivation flag. Reading Activations unpacks each
 * entry through SignServices.GetConcretActivation and caches the results. Entries that fail to
 * unpack are dropped from the container and the file is rewritten. ActivationMessageObject is a
 * separate result holder for one activation attempt, carrying either an error or a finished
 * activation together with whether the server was reached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using ActivationTransfer;
using ActivationTransfer.Errors;
using Talsara.Activation.Client.Tools;
using log4net;

namespace Talsara.Activation.Client.Data
{
    /// <summary>
    /// XML-serialized by StoreLocalActivations and LoadLocalActivations; the public parameterless
    /// constructor and the public read/write properties are what XmlSerializer needs to rebuild it.
    /// </summary>
    [Serializable]
    public class ActivationContainer
    {
        #region IVariables

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Raw signed entries as stored on disk; ClientActivationContainer.Activations reads them,
        /// unpacks them and removes the entries that fail to verify.
        /// </summary>
        private System.Collections.ObjectModel.Collection<SignedActivationObject> m_oActivatedKeys;
        private bool m_bWaitForReactivation;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivationContainer()
        {
            // Starts empty rather than null, so a new container can be counted and enumerated at
            // once.
            m_oActivatedKeys = new System.Collections.ObjectModel.Collection<SignedActivationObject>();
        }

        #endregion CCtor

        #region IProperties

        /// <summary>
        /// The explicit Order values fix the XML element sequence: the key array first, then
        /// WaitForReactivation.
        /// </summary>
        [XmlArray(Order = 1)]
        public System.Collections.ObjectModel.Collection<SignedActivationObject> ActivatedKeys
        {
            get
            {
                return m_oActivatedKeys;
            }
            set
            {
                m_oActivatedKeys = value;
            }
        }

        [XmlElement(Order = 2)]
        public bool WaitForReactivation
        {
            get
            {
                return m_bWaitForReactivation;
            }
            set
            {
                m_bWaitForReactivation = value;
            }
        }

        #endregion IProperties
    }

    /// <summary>
    /// Result of one activation attempt. Online is false only through the parameterless
    /// constructor; each other constructor sets Online to true and fills exactly one of Error or
    /// ConcretActivation.
    /// </summary>
    public class ActivationMessageObject
    {
        #region IVariables

        /// <summary>
        /// Online oder Offline.
        /// </summary>
        private bool m_bOnline;
        /// <summary>
        /// Evtl. Fehler der Aktivierung.
        /// </summary>
        private ActivationError m_oError;
        /// <summary>
        /// Ergebnis der Aktivierung.
        /// </summary>
        private ConcretActivation m_oConcretActivation;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ActivationMessageObject()
        {
            // Offline case: neither an error nor an activation is set, so both properties return
            // null.
            m_bOnline = false;
        }

        /// <summary>
        /// Constructor.
        /// Online-Fehler.
        /// </summary>
        /// <param name="oError">Fehler.</param>
        public ActivationMessageObject(ActivationError oError)
        {
            // The server was reached but answered with an error; ConcretActivation stays null.
            m_bOnline = true;
            m_oError = oError;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="oConcretActivation">Aktivierung.</param>
        public ActivationMessageObject(ConcretActivation oConcretActivation)
        {
            // The server was reached and returned an activation; Error stays null.
            m_bOnline = true;
            m_oConcretActivation = oConcretActivation;
        }

        #endregion CCtor

        #region IProperties

        /// <summary>
        /// Online (mit Aktivierungsserver verbunden) oder Offline.
        /// </summary>
        public bool Online
        {
            get
            {
                return m_bOnline;
            }
        }

        /// <summary>
        /// Evtl. Fehler bei der Aktivierung.
        /// </summary>
        public ActivationError Error
        {
            get
            {
                return m_oError;
            }
        }

        /// <summary>
        /// Erfolgreich durchgeführte Aktivierung.
        /// </summary>
        public ConcretActivation ConcretActivation
        {
            get
            {
                return m_oConcretActivation;
            }
        }

        #endregion IProperties
    }

    /// <summary>
    /// Lazily created singleton through Instance; the constructor is private, so every caller
    /// shares the same loaded activations and decode cache.
    /// </summary>
    public sealed class ClientActivationContainer
    {
        #region IVariables

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        private static ClientActivationContainer s_oInstance;
        /// <summary>
        /// Aktivierungen.
        /// </summary>
        private ActivationContainer m_oActivation;
        /// <summary>
        /// Aktuelle Hardwareinformationen.
        /// </summary>
        private HardwareInformation m_oHardwareInformation;
        /// <summary>
        /// Cache für Aktivierungen nach dem Auspacken im SignedActivationObject
        /// </summary>
        private Collection<SignedConcretActivation> m_oConcretActivation;
        /// <summary>
        /// Recomputed on every read of Activations, so it only describes the most recent read.
        /// </summary>
        private bool m_bInvalidActivations;

        #endregion IVariables

        #region CCtor

        private ClientActivationContainer()
        {
            // May be null when Modules.dat is missing, empty or unreadable; the Activations getter
            // handles a null container.
            m_oActivation = LoadLocalActivations();
        }

        #endregion CCtor

        #region SProperties

        /// <summary>
        /// Singleton Instanz.
        /// </summary>
        public static ClientActivationContainer Instance
        {
            get
            {
                if (s_oInstance == null)
                {
                    s_oInstance = new ClientActivationContainer();
                }
                return s_oInstance;
            }
        }

        #endregion SProperties

        #region IProperties

        /// <summary>
        /// true, wenn ungültige Aktivierungen entfernt wurden.
        /// </summary>
        public bool InvalidActivations
        {
            get
            {
                return m_bInvalidActivations;
            }
        }

        /// <summary>
        /// Fertige Aktivierung (mit Signatur).
        /// </summary>
        public ActivationContainer ActivationContainer
        {
            get
            {
                return m_oActivation;
            }
            set
            {
                m_oActivation = value;
                // Clearing the cache forces the next read of Activations to decode the new
                // container.
                m_oConcretActivation = null;
            }
        }

        /// <summary>
        /// Aktuelle Hardwareinformationen.
        /// </summary>
        public HardwareInformation CurrentHardware
        {
            get
            {
                return m_oHardwareInformation;
            }
            set
            {
                m_oHardwareInformation = value;
            }
        }

        /// <summary>
        /// Aktivierungen aus der Lizenz.
        /// </summary>
        public Collection<SignedConcretActivation> Activations
        {
            get
            {
                if (m_oActivation != null)
                {
                    // The cache is rebuilt only when there is none yet or the counts differ. For
                    // example, with 3 cached and 3 stored entries the cache is reused; after a 4th
                    // key is added (3 against 4) it is rebuilt. A replacement of the same size
                    // that does not go through the ActivationContainer setter is not noticed.
                    if (m_oConcretActivation == null || m_oConcretActivation.Count != m_oActivation.ActivatedKeys.Count)
                    {
                        m_oConcretActivation = new Collection<SignedConcretActivation>();
                        ConcretActivation oConcret;
                        Collection<SignedActivationObject> oInvalidActivations = new Collection<SignedActivationObject>();
                        foreach (SignedActivationObject oSigned in m_oActivation.ActivatedKeys)
                        {
                            // A false result covers a null entry, a failed decrypt, decompress or
                            // deserialize, and a bad signature.
                            if (SignServices.GetConcretActivation(oSigned, out oConcret))
                            {
                                m_oConcretActivation.Add(new SignedConcretActivation(oSigned, oConcret));
                            }
                            else
                            {
                                oInvalidActivations.Add(oSigned);
                            }
                        }
                        // Removal happens after the loop because changing ActivatedKeys while
                        // enumerating it would throw.
                        foreach (SignedActivationObject oSigned in oInvalidActivations)
                        {
                            m_oActivation.ActivatedKeys.Remove(oSigned);
                        }
                        // For example, with 4 stored keys and 1 failing, the cache and the
                        // container both end with 3. The file is rewritten and the flag is set. On
                        // the next read the counts match, so the cache is reused and the flag goes
                        // back to false.
                        if (oInvalidActivations.Count > 0)
                        {
                            // Rewrites Modules.dat without the dropped entries; if the write
                            // fails, the exception from StoreLocalActivations leaves this getter
                            // before the flag is set.
                            StoreLocalActivations();
                            m_bInvalidActivations = true;
                        }
                        else
                        {
                            m_bInvalidActivations = false;
                        }
                    }
                    else
                    {
                        m_bInvalidActivations = false;
                    }
                }
                else
                {
                    m_bInvalidActivations = false;
                    // With no container loaded, an empty collection is returned, so callers need
                    // no null check.
                    if (m_oConcretActivation == null)
                    {
                        m_oConcretActivation = new Collection<SignedConcretActivation>();
                    }
                }
                return m_oConcretActivation;
            }
        }

        #endregion IProperties

        #region IMethods

        /// <summary>
        /// Serialisiert die Aktivierungen und speichert sie in der Datei.
        /// </summary>
        public void StoreLocalActivations()
        {
            FileStream fs = null;
            string strFileName;
            GZipStream gz = null;
            XmlSerializer xmlSerializer;

            // Under ClickOnce the file goes to the deployment's data directory; otherwise it sits
            // next to the application, which must then be writable. LoadLocalActivations uses the
            // same rule, so both resolve to the same path.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                // Applikation wird über ClickOnce aufgerufen, Applikationsvariablenordner (AppData) benutzen.
                strFileName = string.Format(CultureInfo.InvariantCulture, "{0}\\Modules.dat", System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory);
            }
            else
            {
                // Normale lokale Applikation. Eigentlicher Ordner muß schreibbar sein.
                strFileName = string.Format(CultureInfo.InvariantCulture, "{0}\\Modules.dat", System.AppDomain.CurrentDomain.BaseDirectory);
            }
            try
            {
                xmlSerializer = new XmlSerializer(typeof(ActivationContainer));
                fs = File.Open(strFileName, FileMode.OpenOrCreate);
                // leaveOpen is true, so closing the GZipStream does not close the file. The
                // finally block closes gz before fs so that the last compressed data is written
                // before the file handle goes away.
                gz = new GZipStream(fs, CompressionMode.Compress, true);
                xmlSerializer.Serialize(gz, m_oActivation);
            }
            catch (Exception oEx)
            {
                log.Error("Fehler beim Serialisieren der Client-Aktivierungen.", oEx);
                // The failure is logged and then rethrown wrapped, so callers such as the
                // Activations getter see the exception.
                throw new Exception("Fehler beim Serialisieren der Client-Aktivierungen.", oEx);
            }
            finally
            {
                if (gz != null)
                {
                    gz.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Lädt die Aktivierungen aus der Datei.
        /// </summary>
        private ActivationContainer LoadLocalActivations()
        {
            FileStream fs = null;
            string strFileName;
            GZipStream gz = null;
            XmlSerializer xmlSerializer;

            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                // Applikation wird über ClickOnce aufgerufen, Applikationsvariablenordner (AppData) benutzen.
                strFileName = string.Format(CultureInfo.InvariantCulture, "{0}\\Modules.dat", System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory);
            }
            else
            {
                // Normale lokale Applikation. Eigentlicher Ordner muß schreibbar sein.
                strFileName = string.Format(CultureInfo.InvariantCulture, "{0}\\Modules.dat", System.AppDomain.CurrentDomain.BaseDirectory);
            }

            FileInfo oFile = new FileInfo(strFileName);
            // A missing or zero-length file is treated as having no activations and skips
            // deserialization.
            if (oFile.Exists && oFile.Length > 0)
            {
                try
                {
                    xmlSerializer = new XmlSerializer(typeof(ActivationContainer));
                    fs = File.Open(strFileName, FileMode.Open);
                    gz = new System.IO.Compression.GZipStream(fs, CompressionMode.Decompress, true);
                    // The finally block still closes both streams after this return.
                    return (ActivationContainer)xmlSerializer.Deserialize(gz);
                }
                catch (Exception oEx)
                {
                    log.Error("Fehler beim Deserialisieren der Client-Aktivierungen.", oEx);
                }
                finally
                {
                    if (gz != null)
                    {
                        gz.Close();
                    }
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
            // Reached when the file is missing or empty, or when deserialization failed and was
            // only logged.
            return null;
        }

        #endregion IMethods
    }
}
