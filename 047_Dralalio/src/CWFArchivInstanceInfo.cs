/*
 * Archive view of a finished workflow instance: the document and archive ids plus who picked it up
 * and when. ABGEHOLT_AM and ABGEHOLT_AMString are set separately and nothing keeps them in step.
 */
using System;
using UAManagement.Helpers;

namespace Dralalio
{
    public class CWFArchivInstanceInfo : CWFInstanceInfoBase
    {
        public string DOC_ID { get; set; }

        public string DOC_ARCHIVID { get; set; }

        public string WF_BEGIN_ARCHIVID { get; set; }

        public string WF_END_ARCHIVID { get; set; }

        public string Abholer { get; set; }

        public string AbholerFullName { get; set; }

        public DateTime ABGEHOLT_AM { get; set; }

        public string ABGEHOLT_AMString { get; set; }
    }
}
