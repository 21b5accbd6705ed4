namespace UAManagement.Fibu
{
    /// <summary>
    /// Stellt ein Objekt dar welches die Informationen für einen Kontenvorschlag abbildet.
    /// </summary>
    public class Sys_Konten_VorschlagInfo : IManageInfo
    {

        /// <summary>
        /// Treats zero and negative values and empty strings as unset; UID and Error are not
        /// considered.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(KOST1) && string.IsNullOrEmpty(KOST2) && BU <= 0 &&
                   KONTO <= 0 && BETRAG_TYP <= 0 && STEUER_SATZ <= 0 && MINUS_GUTSCHRIFT <= 0 &&
                   UKNR <= 0 && string.IsNullOrEmpty(TEXT);
        }

        /// <summary>
        /// Shallow copy: the Error instance is shared with the original.
        /// </summary>
        public Sys_Konten_VorschlagInfo Clone()
        {
            return (Sys_Konten_VorschlagInfo)this.MemberwiseClone();
        }


        public Sys_Konten_VorschlagInfo()
        {

        }
        /// <summary>
        /// Die einmalige ID die den Eintrag repräsentiert.
        /// </summary>
        public string UID { get; set; }

        /// <summary>
        /// Die Kontonummer
        /// </summary>
        [System.ComponentModel.DefaultValue(-1)]
        public long KONTO { get; set; }

        /// <summary>
        /// Die ID des BU-Codes (Schlüssel WRD_BU.Gegenkonten,Kost1,Kost2,BetragTyp)
        /// </summary>
        [System.ComponentModel.DefaultValue(-1)]
        public int BU { get; set; }

        /// <summary>
        /// Die Kostenstelle des BU-Codes 
        /// </summary>
        public string KOST1 { get; set; }

        /// <summary>
        /// Die Kostenträger des BU-Codes
        /// </summary>
        public string KOST2 { get; set; }

        /// <summary>
        /// Betragstyp (WRD_BU.Gegenkonten, Kost1,Kost2, BetragTyp)
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public int BETRAG_TYP { get; set; }

        /// <summary>
        /// Steuer-% 
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public int STEUER_SATZ { get; set; }

        /// <summary>
        /// Minus Gutschrift
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public int MINUS_GUTSCHRIFT { get; set; }       


        /// <summary>
        /// BU-Code (WRD_BU.Schnellcode)
        /// </summary>
        [System.ComponentModel.DefaultValue(-1)]
        public int UKNR { get; set; }

        /// <summary>
        /// Verwendet um Fehleinträge abzufangen.
        /// </summary>
        public CManageError Error { get; set; }

        /// <summary>
        /// Buchungstext
        /// </summary>
        public string TEXT { get; set; }
    }
}
