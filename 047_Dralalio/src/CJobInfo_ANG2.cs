/*
 * Job record for one workflow instance. It carries routing, sender, client and postback fields
 * much like CJobInfo, and adds labels, expiry details and RUECKFRAGE fields. Every member is an
 * auto-property that callers fill and read. Nothing here initialises a member or checks that
 * related fields agree.
 */
using System;

namespace Dralalio
{
    public class CJobInfo_ANG2
    {
        public string sPOSTBACK_CUSTOM_STRING { get; set; }

        /// <summary>
        /// Per-activity expiry entries; this stays null until a caller assigns it.
        /// </summary>
        public ActivityExpireInfo[] ExpireInfo { get; set; }

        /// <summary>
        /// Summary of the next expiry; like ExpireInfo it starts null.
        /// </summary>
        public CNextExpireInfo NextExpireInfo
        {
            get; set;
        }

        public string WF_INSTANCEID { get; set; }

        public string Kuerzel { get; set; }

        public string Kuerzelname { get; set; }

        public string WF_ID { get; set; }

        public DateTime Time_Stamp { get; set; }

        public int Modul { get; set; }

        public string StackId { get; set; }

        public bool IsGruppe { get; set; }

        public bool IsLocked { get; set; }

        // Bearbeiters Kuerzel

        public string Bearbeiter { get; set; }

        // Bearbeiters kompletter Name

        public string BearbeiterName { get; set; }

        // Username der den Workflow gestartet hat

        public string Name { get; set; }

        public string ABSENDER { get; set; }

        // Username der den Workflow gestartet hat

        public string Absendername { get; set; }

        public string DocID { get; set; }

        public string Header { get; set; }

        public string Label1 { get; set; }

        public string Label2 { get; set; }

        public int MandNr { get; set; }

        public string MandantName { get; set; }

        // Endablage

        public int Kanzlei { get; set; }

        // Endablage

        public int BetriebNr { get; set; }

        // eventuelle extraInfo für Anzeige

        public WorkflowExtraInfo[] Info1 { get; set; }

        /// <summary>
        /// Unlike CJobInfo, Info1 and InfoExt are arrays of WorkflowExtraInfo key/value objects,
        /// not dictionaries, so the same key can appear twice and finding a key means scanning the
        /// array.
        /// </summary>
        public WorkflowExtraInfo[] InfoExt { get; set; }

        // Gibt Aufschluß darüber, ob der Workflow noch Dokumente enthält die noch von DIS erfasst werden

        public bool ContainsUnides { get; set; }

        // Bei welchem Modul wurde der Workflow gestartet?

        public int SourceModul { get; set; }

        // Wiedervorlage

        public DateTime POSTBACK_TIMESTAMP { get; set; }

        public int POSTBACKTYPE { get; set; }

        public string POSTBACK_REASON { get; set; }

        // Wiedervorlage

        public int POSTBACK_TRIGGERTYPE { get; set; }

        // Wiedervorlage

        public string POSTBACK_TRIGGERKEY { get; set; }

        public int ISPOSTBACKWF { get; set; }

        public bool WEPruefung { get; set; }

        /// <summary>
        /// The RUECKFRAGE_* and TS_RUECKFRAGE_* members are independent values; nothing here ties
        /// them to IS_RUECKFRAGE or clears them when it is false.
        /// </summary>
        public bool IS_RUECKFRAGE { get; set; }

        public string RUECKFRAGE_FROM { get; set; }

        public string RUECKFRAGE_FROM_FULLNAME { get; set; }

        public string ACTIVITY_INSTANCE_ID { get; set; }

        public string RUECKFRAGE_COMPLETED_FROM { get; set; }

        public string RUECKFRAGE_COMPLETED_FROM_FULLNAME { get; set; }

        /// <summary>
        /// Unset DateTime members hold DateTime.MinValue, not null, so callers must treat that
        /// value as "not set".
        /// </summary>
        public DateTime TS_RUECKFRAGE_COMPLETED { get; set; }

        public DateTime TS_RUECKFRAGE_BEGIN { get; set; }

        public DateTime dtExpire { get; set; }

        public DateTime TS_RUECKFRAGE_ELAPSED { get; set; }

        /// <summary>
        /// Held as an int, unlike the bool IS_RUECKFRAGE; nothing here limits it to 0 and 1.
        /// </summary>
        public int IS_RUECKFRAGE_CANCELD { get; set; }

        public string RUECKFRAGE_CANCELED_FROM { get; set; }
    }
}
