using System;

namespace Dralalio
{
    /// <summary>
    /// Task list entry of a running workflow. Info1 and InfoExt start null, unlike the Info1
    /// dictionary on CWFInstanceInfo, which starts empty. All values are plain settable properties
    /// with no checks.
    /// </summary>
    public class CJobInfo
    {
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

        /// <summary>
        /// ABSENDER and Absendername are separate values. Neither is filled from the other here.
        /// </summary>
        public string ABSENDER { get; set; }

        // Username der den Workflow gestartet hat

        public string Absendername { get; set; }

        public string DocID { get; set; }

        public string Header { get; set; }

        public int MandNr { get; set; }

        public string MandantName { get; set; }

        // Endablage

        public int Kanzlei { get; set; }

        // Endablage

        public int BetriebNr { get; set; }

        // eventuelle extraInfo für Anzeige

        public System.Collections.Generic.Dictionary<string, string> Info1 { get; set; }

        public System.Collections.Generic.Dictionary<string, string> InfoExt { get; set; }

        // Gibt Aufschluß darüber, ob der Workflow noch Dokumente enthält die noch von DIS erfasst werden

        public bool ContainsUnides { get; set; }

        public bool ContainsREB { get; set; }

        public bool ContainsUndefined { get; set; }

        public bool ContainsUnicapture { get; set; }

        public int SourceModul { get; set; }

        // Wiedervorlage

        public DateTime POSTBACK_TIMESTAMP { get; set; }

        public int POSTBACKTYPE { get; set; }

        public string POSTBACK_REASON { get; set; }

        // Wiedervorlage

        public int POSTBACK_TRIGGERTYPE { get; set; }

        // Wiedervorlage

        public string POSTBACK_TRIGGERKEY { get; set; }

        /// <summary>
        /// An int, while CWFInstanceInfoPlatformBase has a bool IsPostBackWF. Callers must convert
        /// between the two.
        /// </summary>
        public int ISPOSTBACKWF { get; set; }

        public bool WEPruefung { get; set; }
    }
}
