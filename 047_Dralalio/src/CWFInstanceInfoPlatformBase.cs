/*
 * Shared core of a workflow instance: ids, archive ids, pickup data, state, server, creator,
 * filing target, invited users, history and full text. The constructor and field initialisers give
 * WFInfo and Endablage fresh objects and History an empty array, so Archivieren can use them
 * without null checks unless a caller sets them to null. InvitedUsers and the string members start
 * null.
 */
using System;

namespace Dralalio
{
    public class CWFInstanceInfoPlatformBase
    {
        private CWFInfo _WFInfo = new CWFInfo();

        private CWFEndablage _Endablage = new CWFEndablage();

        public CWFInstanceInfoPlatformBase()
        {
            // An empty array rather than null lets callers enumerate History before any entries
            // are loaded.
            History = new CWFHistoryEntry[0];
        }

        public CWFInfo WFInfo
        {
            get { return _WFInfo; }

            set { _WFInfo = value; }
        }

        public string InstanceID { get; set; }

        public string WF_BEGIN_ARCHIVID { get; set; }

        public string WF_END_ARCHIVID { get; set; }

        public string WF_BASE_ID { get; set; }

        public string Abholer { get; set; }

        public bool IsPostBackWF { get; set; }

        public bool IsWorkflowPostedBack { get; set; }

        public DateTime ABGEHOLT_AM { get; set; }

        public string FolderID { get; set; }

        public string DocID { get; set; }

        public common_cs.JobStatus ExecutionState { get; set; }

        // Server auf dem der Workflow liegt
        public UAManagement.Server.WCFServerType ServerTyp { get; set; }

        public DateTime Erstellt { get; set; }

        public string Betreff { get; set; }

        public string Ersteller { get; set; }

        public int SourceModul { get; set; }

        public CWFEndablage Endablage
        {
            get { return _Endablage; }

            set { _Endablage = value; }
        }

        public CWFInvitedUser[] InvitedUsers { get; set; }

        public CWFHistoryEntry[] History { get; set; }

        public string FullText { get; set; }
    }
}
