/*
 * Collects machine and application details, plus the tail of the application's log file, in one
 * shared object reached through Instance. Hardware and OS properties are queried on first read and
 * cached in their fields, and their setters let a caller replace the cached value. Application and
 * extension details are stored values filled by SetApplicationInformations. That method also
 * supplies the log file path that GetLatestLogLines reads; until it is called, GetLatestLogLines
 * returns an empty string.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;

namespace SharedElements.Tools
{
    public class SystemInformations
    {
        /// <summary>
        /// Protected, so outside code obtains the object through Instance; the ComputerInfo created
        /// here serves OS and Memory.
        /// </summary>
        protected SystemInformations()
        {
            m_oCompInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
        }

        /// <summary>
        /// Creates the instance on first access and returns that same object afterwards.
        /// </summary>
        public static SystemInformations Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new SystemInformations();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Logger named after this class, used to report failures to read the log file.
        /// </summary>
        private static readonly log4net.ILog log =
        log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static SystemInformations m_Instance = null;
        private Microsoft.VisualBasic.Devices.ComputerInfo m_oCompInfo;
        /// <summary>
        /// In the cached values below, a null or empty string and a null int? both mean the value
        /// has not been computed yet.
        /// </summary>
        private string m_strOS;
        private string m_strSystemType;
        private string m_strCPU;
        private int? m_iMemory;
        private string m_strSP;
        private int? m_iRenderingLevel;
        private string m_strDirectXVersion;
        private string m_strApplicationName;
        private int? m_iApplicationRevision;
        private string m_strApplicationVersion;
        private string m_strExtensionName;
        private string m_strExtensionVersion;
        private int? m_iExtensionRevision;
        private string m_strExtensionDBVersion;
        private string m_strLogFilePath;

        public string OS
        {
            get {
                // The check uses IsNullOrEmpty, so setting OS to an empty string makes the next
                // read query the system again.
                if (string.IsNullOrEmpty(m_strOS))
                {
                    m_strOS = m_oCompInfo.OSFullName + ", " + m_oCompInfo.OSVersion;
                }
                return m_strOS; 
            }
            set { m_strOS = value; }
        }

        public string SystemType
        {
            get
            {
                if (string.IsNullOrEmpty(m_strSystemType))
                {
                    // Picks between the two resource strings based on the result of Is64BitMode.
                    m_strSystemType = Talsara.Services.Tools.EnvironmentServices.Is64BitMode()
                        ? Properties.Resources.Tag64Bit
                        : Properties.Resources.Tag32bit;
                }
                return m_strSystemType;
            }
            set { m_strSystemType = value; }
        }

        public string CPU
        {
            get
            {
                if (string.IsNullOrEmpty(m_strCPU))
                {
                    // Starts empty so that the property yields an empty string if the WMI query
                    // returns no processor. Because empty counts as not computed, the query then
                    // runs again on every read.
                    m_strCPU = string.Empty;
                    var search = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Processor");

                    // Only the name of the first processor returned is kept.
                    foreach (System.Management.ManagementObject processor in search.Get())
                    {
                        m_strCPU = processor["Name"].ToString();
                        break;
                    }
                }
                return m_strCPU; 
            }
            set { m_strCPU = value; }
        }

        public int Memory
        {
            get
            {
                if (!m_iMemory.HasValue)
                {
                    // TotalPhysicalMemory is in bytes, and dividing by 1024*1024 gives whole
                    // mebibytes; for example, 8589934592 bytes becomes 8192.
                    m_iMemory = (int)(m_oCompInfo.TotalPhysicalMemory / (1024*1024));
                }
                return m_iMemory.Value; 
            }
            set { m_iMemory = value; }
        }

        public string SP
        {
            get {
                if (string.IsNullOrEmpty(m_strSP))
                {
                    // The value is empty when the OS reports no service pack, and in that case it
                    // is looked up again on each read.
                    m_strSP = Environment.OSVersion.ServicePack;
                }
                return m_strSP; 
            }
            set { m_strSP = value; }
        }

        public int RenderingLevel
        {
            get 
            {
                if (!m_iRenderingLevel.HasValue)
                {
                    // WPF keeps the rendering tier in the high word of Tier, so shifting by 16
                    // gives 0, 1 or 2; for example, 0x00020000 gives 2.
                    m_iRenderingLevel = (int)(RenderCapability.Tier >> 16);
                }
                return m_iRenderingLevel.Value; 
            }
            set { m_iRenderingLevel = value; }
        }

        public string DirectXVersion
        {
            get 
            {
                if (string.IsNullOrEmpty(m_strDirectXVersion))
                {
                    // No detection is done here; the value stays "n.a." unless a caller sets it.
                    m_strDirectXVersion = "n.a.";
                }
                return m_strDirectXVersion; 
            }
            set { m_strDirectXVersion = value; }
        }

        /// <summary>
        /// This and the remaining application and extension properties hold only what
        /// SetApplicationInformations or their own setters store; none of them is computed.
        /// </summary>
        public string ApplicationName
        {
            get { return m_strApplicationName; }
            set { m_strApplicationName = value; }
        }

        public int ApplicationRevision
        {
            get
            {
                // An unset revision reads as 0.
                if (m_iApplicationRevision.HasValue)
                {
                    return m_iApplicationRevision.Value;
                }
                else
                {
                    return 0;
                }
            }
            set { m_iApplicationRevision = value; }
        }

        public string ApplicationVersion
        {
            get
            {
                return m_strApplicationVersion;
            }
            set { m_strApplicationVersion = value; }
        }

        public string ExtensionName
        {
            get { return m_strExtensionName; }
            set { m_strExtensionName = value; }
        }

        public string ExtensionVersion
        {
            get
            {
                return m_strExtensionVersion;
            }
            set { m_strExtensionVersion = value; }
        }

        public int ExtensionRevision
        {
            get
            {
                // Follows the same rule as ApplicationRevision: an unset revision reads as 0.
                if (!m_iExtensionRevision.HasValue)
                {
                    return 0;
                }
                else
                {
                    return m_iExtensionRevision.Value;
                }
            }
            set { m_iExtensionRevision = value; }
        }

        public string ExtensionDBVersion
        {
            get
            {
                return m_strExtensionDBVersion;
            }
            set { m_strExtensionDBVersion = value; }
        }

        public string LogFilePath
        {
            get 
            { 
                return m_strLogFilePath;
            }
            set { m_strLogFilePath = value; }
        }

        /// <summary>
        /// For callers without an extension: the extension name, version and database version
        /// become empty and the extension revision null, so ExtensionRevision reads 0.
        /// </summary>
        public void SetApplicationInformations(string strApplicationName, string strApplicationVersion, int? iApplicationRevision, string strLogFilePath)
        {
            SetApplicationInformations(strApplicationName, strApplicationVersion, iApplicationRevision, strLogFilePath, 
                string.Empty, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// Overwrites all eight values, null included, so a later call replaces everything an
        /// earlier one set. The log path stored here is the file GetLatestLogLines opens.
        /// </summary>
        public void SetApplicationInformations(string strApplicationName, string strApplicationVersion, int? iApplicationRevision, string strLogFilePath,
            string strExtensionName, string strExtensionVersion, int? iExtensionRevision, string strExtensionDBVersion)
        {
            this.m_strApplicationName = strApplicationName;
            this.m_strApplicationVersion = strApplicationVersion;
            this.m_iApplicationRevision = iApplicationRevision;
            this.m_strExtensionName = strExtensionName;
            this.m_strExtensionVersion = strExtensionVersion;
            this.m_iExtensionRevision = iExtensionRevision;
            this.m_strExtensionDBVersion = strExtensionDBVersion;
            this.m_strLogFilePath = strLogFilePath;
        }

        /// <summary>
        /// At most this many bytes from the end of the log file are read.
        /// </summary>
        readonly private long m_lMaxLogBytes = 8000;
        /// <summary>
        /// Matches the timestamp that begins each log line, in the form year-month-day
        /// hour:minute:second,milliseconds; it is used to find the first complete line in the tail.
        /// </summary>
        readonly private string m_strLogLineBeginningRegEx = @"\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2},\d{3}";

        /// <summary>
        /// Letzte Zeilen aus dem LogFile
        /// </summary>
        public string GetLatestLogLines()
        {
            // Returns the end of the log trimmed to start at a full line, or an empty string when
            // no path is set or nothing is read.
            if (string.IsNullOrEmpty(this.m_strLogFilePath))
            {
                return string.Empty;
            }
            try
            {
                // Opens with FileShare.ReadWrite so the file can be read while the logger still
                // has it open for writing.
                using (var foStream = System.IO.File.Open(
                    m_strLogFilePath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite))
                {
                    // wenn größer als Variable m_lMaxLogBytes, dann diese Bytes aus dem Stream lesen
                    if (foStream.Length > m_lMaxLogBytes)
                    {
                        foStream.Seek(-((long)m_lMaxLogBytes), System.IO.SeekOrigin.End);
                    }
                    byte[] bytesInStream = new byte[m_lMaxLogBytes];
                    // Read may return fewer bytes than requested, so only countBytesRead bytes are
                    // decoded.
                    int countBytesRead = foStream.Read(bytesInStream, 0, (int)m_lMaxLogBytes);
                    // Decodes with the system default code page. With multibyte text the character
                    // count can fall below the byte count, which sends even a full 8000-byte read
                    // down the short-text branch.
                    string logText = System.Text.Encoding.Default.GetString(bytesInStream, 0, countBytesRead);
                    if (logText.Length > 0)
                    {
                        // ist die gelesene Datenmenge kleiner als eigentlich angefordert (z.B. bei Start oder nach Neustart),
                        // dann kann der Anfang mit einer angefangenen Zeile beginnen, daher Zeilenweise bis zum Beginn der nächsten Zeile abschneiden
                        if (logText.Length < m_lMaxLogBytes)
                        {
                            // A file shorter than 8000 bytes is returned whole, since the read
                            // began at its own first line.
                            return logText;
                        }
                        else
                        {
                            // Vorkommen des Logzeilenbeginns ermitteln
                            System.Text.RegularExpressions.Regex regex
                                    = new System.Text.RegularExpressions.Regex(m_strLogLineBeginningRegEx);
                            System.Text.RegularExpressions.MatchCollection
                                    matches = regex.Matches(logText);

                            // wenn Logzeilenbeginn gefunden, dann alles was davor ist abschneiden
                            if (matches != null && matches.Count > 0)
                            {
                                // Matches come in text order, so the minimum is the index of the
                                // first timestamp, and 8000 serves only as an upper bound. For
                                // example, a tail that begins with 37 characters of a cut-off line
                                // is returned from index 37 on.
                                int min = (int)m_lMaxLogBytes;
                                foreach(System.Text.RegularExpressions.Match match in matches)
                                {
                                    min = Math.Min(min, match.Index);
                                }
                                return logText.Substring(min);
                            }
                            // ansonsten versuchen den Text zeilenweise abzuschneiden
                            else
                            {
                                int firstLBIndex = logText.IndexOf(Environment.NewLine);
                                // If there is no newline, or the first one is at index 0, the text
                                // is returned as read; otherwise the partial first line and its
                                // newline are dropped.
                                if (firstLBIndex > 0 && firstLBIndex < m_lMaxLogBytes)
                                {
                                    return logText.Substring(firstLBIndex + Environment.NewLine.Length);
                                }
                                else
                                {
                                    return logText;
                                }
                            }
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            catch (System.IO.IOException eIOException)
            {
                // Only IOException is caught, which includes a missing file: a warning is logged
                // and a readable message is returned in place of the log text. Other exceptions,
                // such as denied access, propagate to the caller.
                log.Warn("Fehler beim Lesen des Logfiles", eIOException);
                return "--- kein Logfile ---" + Environment.NewLine + " Fehler beim Lesen des Logfiles: " + Environment.NewLine + eIOException.Message;
            }
        }

    }
}
