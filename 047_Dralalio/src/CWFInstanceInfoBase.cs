/*
 * Display model shared by the archive and completed views. It holds identity, sender, recipient,
 * client and status fields, many paired with a ...String twin that callers fill separately. It has
 * no logic, and nothing keeps a value and its string form in step.
 */
namespace Dralalio
{
    public class CWFInstanceInfoBase
    {
        public string Workflowname { get; set; }

        public string WF_ID { get; set; }

        public string Absender { get; set; }

        public string AbsenderFullname { get; set; }

        public string WFPOOL_ID { get; set; }

        public string AN { get; set; }

        public int EmpfaengerArt { get; set; }

        public string EmpfaengerArtString { get; set; }

        public string Fullname { get; set; }

        public int MandNr { get; set; }

        public string MandDescription { get; set; }

        public int Kanzlei { get; set; }

        public int BetriebNr { get; set; }

        public int Modul { get; set; }

        public common_cs.JobStatus ExecutionState { get; set; }

        public string ExecutionStateString { get; set; }

        // Server auf dem der Workflow liegt
        public UAManagement.Server.WCFServerType ServerTyp { get; set; }

        public string AblageStatus { get; set; }

        public System.DateTime Erstellt { get; set; }

        public string ErstelltString { get; set; }

        public int SOURCEMODUL { get; set; }

        /// <summary>
        /// Held as an int here, while CWFInfo keeps ContainsExternUser as a bool;
        /// ContainsExternUserString is its display form.
        /// </summary>
        public int ContainsExternUser { get; set; }

        public string ContainsExternUserString { get; set; }

        public string DocUID { get; set; }
    }
}
