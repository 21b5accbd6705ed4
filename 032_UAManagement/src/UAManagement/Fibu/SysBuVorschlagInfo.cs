namespace UAManagement.Fibu
{
    /// <summary>
    /// Über diese Klasse werden Buchungsvorschläge vepackt.
    /// </summary>
    public class SysBuVorschlagInfo
    {
        /// <summary>
        /// Setzt die Startwerte auf die per DefaultValue deklarierten Werte.
        /// </summary>
        public SysBuVorschlagInfo()
        {
            POS = -1;
            GKONTO = -1;
            ART = VorschlagsArt.NICHT_GESETZT;
        }

        /// <summary>
        /// Die Position in der Liste der Buchungsvorschläge [sys_bu_vorschl].
        /// Dies kann erwendet werden, um z.B. den Buchungsvorschlag zu löschen.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(-1)]
        public int POS { get; set; }

        /// <summary>
        /// Die Sachkontonummer [sys_bu_vorschl].[gkonto]
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(-1)]
        public long GKONTO { get; set; }

        /// <summary>
        /// Die BU-Nummer [sys_bu_vorschl].[bu]
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(-1)]
        public int BU
        {
            get { return _nBU; }
            set { _nBU = value; }
        }
        /// <summary>
        /// The field starts at -1, so a new proposal reports BU -1, the same value the DefaultValue
        /// attribute declares.
        /// </summary>
        private int _nBU = -1;

        /// <summary>
        /// Die Kostenstelle entspricht dem erstenm Teil der Kostenstelle 
        /// [sys_bu_vorschl].[kost], z.B "9423-00-5.1"->"9423"
        /// </summary>
        public string KOST1 { get; set; }

        /// <summary>
        /// Die Kostenstelle entspricht dem zweiten Teil der Kostenstelle 
        /// [sys_bu_vorschl].[kost], z.B "9423-00-5.1" -> "00"
        /// </summary>
        public string KOST2 { get; set; }

        /// <summary>
        /// Die Kostenstelle entspricht dem dritten Teil der Kostenstelle 
        /// [sys_bu_vorschl].[kost], z.B "9423-00-5.1" -> "5.1" oder Arbeitsblatt-Vorschlagsnr.
        /// </summary>
        public int UKNR { get; set; }

        /// <summary>
        /// Der Vorschlagstext [sys_bu_vorschl].[text]
        /// </summary>
        public string TEXT { get; set; }

        /// <summary>
        /// Der Vorschlagsart [sys_bu_vorschl].[art]
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(VorschlagsArt.NICHT_GESETZT)]
        public VorschlagsArt ART { get; set; }

        /// <summary>
        /// The members are numbered implicitly from -1: NICHT_GESETZT -1, BETRAG 0,
        /// PERCENT_RESTBETRAG 1, PERCENT_GESAMTBETRAG 2, REST 3. Inserting or reordering members
        /// shifts every later number and so changes which kind a stored or transmitted value maps
        /// to.
        /// </summary>
        public enum VorschlagsArt : int
        {
            /// <summary>
            /// Keep -1 explicit. The following members take their numbers from it, and ART's
            /// DefaultValue attribute refers to this member.
            /// </summary>
            NICHT_GESETZT = -1,
            BETRAG,
            PERCENT_RESTBETRAG,
            // ART 3 "Berechnung des BU-Vs über einen prozentualen Anteil i. Bezug auf den gesamten, im BuchAkt enthaltenen Buchungsbetrag der betreffenden BU- Seite"
            PERCENT_GESAMTBETRAG,
            // ART 4 "Berechnung des BU-Vs über den verbleibenden Restbetrag (vor evtl. einbehaltener Kaution)"
            REST,
            // Added for callers that use these names.
            PROZENT = 4,
            Restbetrag = 5
        }
        /// <summary>
        /// Der Vorschlagswert [sys_bu_vorschl].[wert]
        /// Für die ART BETRAG ist sie ein Eurobetrag (++.++), z.B für 14,86 → 14,86
        /// Für die ART(2,3,4) PERCENT_RESTBETRAG entspricht die Zahl dem Prozentsatz für den Restbetrag z.B 15% → 15
        /// </summary>
        public double WERT { get; set; }

        /// <summary>
        /// Der Vorschlagssteuersatz [sys_bu_vorschl].[steuer_satz]
        /// Steuersätze-Abfrage Möglichkeit bereitstellen, da ja nicht klar ist, welche Vorschlagssteuersätze in der Db benutzt werden
        /// Defaults
        /// 0% → 0
        /// 10% → 1
        /// 19% → 2
        /// 50% → 3
        /// </summary>
        public int STEUER_SATZ { get; set; }

        /// <summary>
        /// Erstellt eine Kopie des Buchungsvorschlag SysBuVorschlagInfo
        /// </summary>
        /// <returns></returns>
        public SysBuVorschlagInfo Clone()
        {
            // MemberwiseClone makes a shallow copy. All members here are value types, enums or
            // immutable strings, so changing the copy does not change the source.
            return MemberwiseClone() as SysBuVorschlagInfo;
        }
    }

    /// <summary>
    /// This is the list wrapper for proposals. When a call fails, Error carries the reason and
    /// Items may be left unset.
    /// </summary>
    public class SysBuVorschlagInfos : IManageInfo
    {
        /// <summary>
        /// EPIC-ID kann geliefert werden
        /// </summary>
        public string UID { get; set; }

        public SysBuVorschlagInfo[] Items { get; set; }

        public CManageError Error { get; set; }
    }
}
