/*
 * Carries ZUGFeRD posting proposal settings for one MANDNR/KANZLEI/BETRIEBNR/FIBU combination. The
 * base class holds the key and four flags naming which proposal fields to use.
 * ZUGFeRDVorschlagFelderInfo adds an array of Kontierung proposals, and the _ANG variant adds one
 * more flag. The constructors chain downward: _ANG passes its key and array to its parent, which
 * passes the key to the base.
 */
namespace UAManagement.Fibu
{
    using System.ComponentModel;

    public class ZUGFeRDVorschlagFelderInfoBase : UAManagement.IManageInfo
    {
        private int _nMandNr;
        private int _nKanzlei;
        private int _nBetriebNr ;
        private int _nFibu ;

        public int MANDNR { get { return this._nMandNr; } set { this._nMandNr = value; } }
        public int KANZLEI { get { return this._nKanzlei; } set { this._nKanzlei = value; } }
        public int BETRIEBNR { get { return this._nBetriebNr; } set { this._nBetriebNr = value; } }
        public int FIBU { get { return this._nFibu; } set { this._nFibu = value; } }

        /// <summary>
        /// DefaultValue is only metadata for serializers and designers and does not set the
        /// property. The flags start false because that is the bool default.
        /// </summary>
        [DefaultValue(false)]
        public bool USE_GKONTO { get; set; } 
        [DefaultValue(false)]
        public bool USE_SL_BU { get; set; } 
        [DefaultValue(false)]
        public bool USE_KOST1 { get; set; }
        [DefaultValue(false)]
        public bool USE_KOST2 { get; set; } 


        private CManageError _Error;
        public CManageError Error { get => _Error; set => _Error = value; }

        public ZUGFeRDVorschlagFelderInfoBase(int nMandNr, int nKanzlei, int nBetriebNr, int nFIBU)
        {
            this._nMandNr = nMandNr;
            this._nKanzlei = nKanzlei;
            this._nBetriebNr = nBetriebNr;
            this._nFibu = nFIBU;
        }
    }

    public class ZUGFeRDVorschlagFelderInfo_ANG : ZUGFeRDVorschlagFelderInfo
    {
        /// <summary>
        /// A public field rather than a property, set only through the constructor argument here.
        /// </summary>
        public bool ZUGFERD_NUR_HAUPTBUCHUNG;
        public ZUGFeRDVorschlagFelderInfo_ANG(int nMandNr, int nKanzlei, int nBetriebNr, int nFIBU, ZUGFeRDKontierungsInfo[] infos, bool bZUGFERD_NUR_HAUPTBUCHUNG)
            : base(nMandNr, nKanzlei, nBetriebNr, nFIBU, infos)
        {
            ZUGFERD_NUR_HAUPTBUCHUNG = bZUGFERD_NUR_HAUPTBUCHUNG;
        }
    }
    public class ZUGFeRDVorschlagFelderInfo : ZUGFeRDVorschlagFelderInfoBase, UAManagement.IManageInfo
    {
        private ZUGFeRDKontierungsInfo[] _SettingInfos;
        public ZUGFeRDKontierungsInfo[] KontierungsVoschlaege { get => _SettingInfos; set => _SettingInfos = value; }

        public ZUGFeRDVorschlagFelderInfo(int nMandNr, int nKanzlei, int nBetriebNr, int nFIBU, ZUGFeRDKontierungsInfo[] infos)
            : base(nMandNr, nKanzlei, nBetriebNr, nFIBU)
        {
            // The caller's array reference is stored as is, so later changes to that array show
            // through KontierungsVoschlaege.
            this._SettingInfos = infos;
        }
    }
}
