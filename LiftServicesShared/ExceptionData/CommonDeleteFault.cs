using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LiftServicesShared.ExceptionData
{
    /// <summary>
    /// Fault of the server when deleting fails (WCF fault contract): message, the list of
    /// errors (each a row of strings) and severity (0 information, 1 error, 2 warning).
    /// </summary>
    [DataContract]
    public class CommonDeleteFault
    {
        [DataMember]
        public string Msg { get; set; }

        [DataMember]
        public IEnumerable<string[]> ErrorList { get; set; }

        [DataMember]
        public int Severity { get; set; }
    }
}
