/*
 * Holds one SYS_KONTEN_VORSCHLAG row as auto-properties plus an Error, and IsEmpty tells whether
 * any value field is set.
 */
using System;
using Dralalio.L1;
namespace Dralalio.L1
{
    /// <summary>
    /// Kontenvorschlag-Info
    /// </summary>
    public class L1Sys_Konten_VorschlagInfo : L1IManageInfo
    {
        public bool IsEmpty()
        {
            // True only when both cost strings are null or empty and all five ints are 0 or below;
            // setting only KONTO to 4400 makes the object non-empty.
            return String.IsNullOrEmpty(KOST1)
            && String.IsNullOrEmpty(KOST2)
            && BU <= 0
            && KONTO <= 0
            && BETRAG_TYP <= 0
            && STEUER_SATZ <= 0
            && MINUS_GUTSCHRIFT <= 0;
        }
        public string UID { get; set; }
       /// <summary>
       /// DefaultValue is metadata only, so a new instance still starts with 0 here, not -1.
       /// </summary>
       [System.ComponentModel.DefaultValue(-1)]
      
        public int KONTO { get; set; }
        [System.ComponentModel.DefaultValue(-1)]
        public int BU { get; set; }
        public string KOST1 { get; set; }
        public string KOST2 { get; set; }
       [System.ComponentModel.DefaultValue(0)]
        public int BETRAG_TYP { get; set; }
        [System.ComponentModel.DefaultValue(0)]
        public int STEUER_SATZ { get; set; }
        [System.ComponentModel.DefaultValue(0)]
        public int MINUS_GUTSCHRIFT { get; set; }
        #region L1IManageInfo Members

        public L1CManageError Error { get; set; }

        #endregion
    }
}
