/*
 * Holds one customer's support report as a WCF data contract, covering the program, the extension,
 * the customer's text, the system and the latest log lines. The constructor copies each argument
 * into the property of the same meaning. Every property marked DataMember is serialized.
 * DataContractSerializer creates the object without running this constructor, so a received report
 * gets its values only from the message.
 */
using System.Runtime.Serialization;

namespace LiftServicesShared.Data
{
    /// <summary>
    /// Support report of a customer (WCF data contract): the program, the extension, the
    /// customer's details and description, the system and the latest log lines.
    /// </summary>
    [DataContract]
    public class CustomerProblemReport
    {
        /// <summary>
        /// The arguments follow the order of the properties below. Three are ints and all the rest
        /// are strings, so two swapped string arguments still compile and nothing here checks them.
        /// </summary>
        public CustomerProblemReport(string strApplicationName, string strApplicationVersion, int iApplicationRevision,
            string strExtensionName, string strExtensionVersion, int iExtensionRevision, string strExtensionDBVersion,
            string strName, string strEmail, string strProblemDescription,
            string strOS, string strSP, string strSystemType, int iRenderingLevel, string strCPU, int iMemory,
            string strDirectXVersion, string strLogLines)
        {
            ApplicationName = strApplicationName;
            ApplicationVersion = strApplicationVersion;
            ApplicationRevision = iApplicationRevision;
            ExtensionName = strExtensionName;
            ExtensionVersion = strExtensionVersion;
            ExtensionRevision = iExtensionRevision;
            ExtensionDBVersion = strExtensionDBVersion;
            Name = strName;
            Email = strEmail;
            ProblemDescription = strProblemDescription;
            OS = strOS;
            SP = strSP;
            SystemType = strSystemType;
            RenderingLevel = iRenderingLevel;
            CPU = strCPU;
            Memory = iMemory;
            DirectXVersion = strDirectXVersion;
            LogLines = strLogLines;
        }

        /// <summary>
        /// With no Name or Order set, each member travels under its property name, and
        /// DataContractSerializer writes the members in alphabetical order. Renaming a property
        /// therefore changes the message the other end expects.
        /// </summary>
        [DataMember]
        public string ApplicationName { get; set; }

        [DataMember]
        public string ApplicationVersion { get; set; }

        [DataMember]
        public int ApplicationRevision { get; set; }

        [DataMember]
        public string ExtensionName { get; set; }

        [DataMember]
        public string ExtensionVersion { get; set; }

        [DataMember]
        public int ExtensionRevision { get; set; }

        [DataMember]
        public string ExtensionDBVersion { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string ProblemDescription { get; set; }

        [DataMember]
        public string OS { get; set; }

        [DataMember]
        public string SP { get; set; }

        [DataMember]
        public string SystemType { get; set; }

        [DataMember]
        public int RenderingLevel { get; set; }

        [DataMember]
        public string CPU { get; set; }

        [DataMember]
        public int Memory { get; set; }

        [DataMember]
        public string DirectXVersion { get; set; }

        /// <summary>
        /// The log lines travel as a single string, not as a list.
        /// </summary>
        [DataMember]
        public string LogLines { get; set; }
    }
}
