/*
 * Property bag for one entry tied to an activity through ACTIVITY_ID. It holds heft and archive
 * ids, names, time and date as strings, a DateTime A_ZEITPUNKT and a VOLLTEXT string.
 */
using System;

namespace UAManagement.Jobs
{
    public class JobArchivHeftInfo
    {
        public string ID { get; set; }
        public string ACTIVITY_ID { get; set; }
        public string HEFT_ID { get; set; }
        public string ARCHIV_ID { get; set; }
        
        public string HEFT_NAME { get; set; }
        public string A_NAME { get; set; }

        public string A_ZEIT { get; set; }

        public string A_DATUM { get; set; }

        public DateTime A_ZEITPUNKT { get; set; }

        public string VOLLTEXT { get; set; }
    }
}
