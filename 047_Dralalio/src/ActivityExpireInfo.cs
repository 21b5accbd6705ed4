/*
 * Plain holder for one activity's expiry data: a date, a bookmark, a tick count, an activity
 * instance id and a creation time, plus a Kuerzel. It has no logic and checks nothing.
 */
using System;
using System.Diagnostics;

namespace Dralalio
{
    [DebuggerDisplay("{ACTIVITYINSTANCEID}, ExpireDate = {ExpireDate}, BOOKMARK= {BOOKMARK}, ErstelltTicks= {ErstelltTicks}")]
    
    public class ActivityExpireInfo
    {
        public string Kuerzel { get; set; }

        public DateTime ExpireDate { get; set; }

        public string BOOKMARK { get; set; }

        public long Ticks { get; set; }

        public string ACTIVITYINSTANCEID { get; set; }

        public DateTime Erstellt { get; set; }
    }
}
