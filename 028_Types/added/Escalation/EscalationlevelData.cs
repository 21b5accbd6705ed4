// Added for the build: the stored columns of one WFESCALATIONS level row (table WFESCALATIONLEVELS),
// as Escalationlevel / EscalationlevelCollection read and write them and the approval service
// passes them over WCF. Written from those callers; the client twin is
// Dralalio.ApproveService.EscalationlevelData (047).
using System.Runtime.Serialization;

namespace Types.Escalation
{
    [DataContract]
    public class EscalationlevelData
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string WFID { get; set; }

        [DataMember]
        public string DESCRIPTION { get; set; }

        /// <summary>Position of the level in its workflow (1, 2, ...).</summary>
        [DataMember]
        public int ESCALATIONLEVEL { get; set; }

        /// <summary>Time after the start of the activity at which the level fires.</summary>
        [DataMember]
        public long ESCALATIONTICKS { get; set; }

        public EscalationlevelData()
        {
            ID = string.Empty;
            WFID = string.Empty;
            DESCRIPTION = string.Empty;
        }
    }
}
