namespace UAManagement.Fibu
{
    using System.ComponentModel;

    public class ZUGFeRDKontierungsInfos : IManageInfo
    {
        private CManageError _Error;

        public ZUGFeRDKontierungsInfo[] Result { get; set; }

        public CManageError Error { get => _Error; set => _Error = value; }
    }

    /// <summary>
    /// One booking suggestion for a combination of tax type, tax category and VAT rate, keyed by
    /// the same client, office, accounting unit and FIBU fields.
    /// </summary>
    public class ZUGFeRDKontierungsInfo : IManageInfo
    {
        private int _gkonto;
        private CManageError _Error;

        public int MANDNR { get; set; }

        public int KANZLEI { get; set; }

        public int BETRIEBNR { get; set; }

        public int FIBU { get; set; }
        /// <summary>
        /// The three tax strings are stored as given; no check or conversion happens in this
        /// constructor.
        /// </summary>
        public ZUGFeRDKontierungsInfo(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string steuerArtTyp, string steuerKatTyp, string sMWST)
        {
            this.MANDNR = nMandNr;
            this.KANZLEI = nKanzlei;
            this.BETRIEBNR = nBetriebNr;
            this.FIBU = nFibu;
            STEUERART = steuerArtTyp;
            STEUERKATEGORIE = steuerKatTyp;
            MWST = sMWST;
        }
        /// <summary>
        /// Übergabe als ZUGFERD-Enum-String. Converter wandelt dieses dann in den Fibu-Enum-String um
        /// </summary>
        public string STEUERART { get; set; }
        /// <summary>
        /// Übergabe als ZUGFERD-Enum-String. Converter wandelt dieses dann in den Fibu-Enum-String um
        /// </summary>
        public string STEUERKATEGORIE { get; set; }
        /// <summary>
        /// Übergabe als ZUGFERD-Enum-String. Converter wandelt dieses dann in den Fibu-Enum-String um
        /// </summary>
        public string MWST { get; set; }
        public string SL_BU { get; set; }
        /// <summary>
        /// DefaultValue(0) only describes the default for designers and serializers; an unset
        /// GKONTO is 0 from the int field itself.
        /// </summary>
        [DefaultValue(0)]
        public int GKONTO { get => _gkonto; set => _gkonto = value; }
        public string KOST1 { get; set; }
        public string KOST2 { get; set; }
        public CManageError Error { get => _Error; set => _Error = value; }
    }
}
