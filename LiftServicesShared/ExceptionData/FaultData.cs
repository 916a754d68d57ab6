using System.Runtime.Serialization;

namespace LiftServicesShared.ExceptionData
{
    /// <summary>
    /// Fault of the server (WCF fault contract): message, additional message and severity
    /// (0 information, 1 error, 2 warning).
    /// </summary>
    [DataContract]
    public class FaultData
    {
        [DataMember]
        public string Msg { get; set; }

        [DataMember]
        public string AdditionalMessage { get; set; }

        [DataMember]
        public int Severity { get; set; }
    }
}
