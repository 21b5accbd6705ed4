/*
 * Holds a flat record built on L1KontoInfoBase, plus a wrapper that returns several such records
 * with one shared error. The record inherits the four key fields, NR, BEZEICHNUNG and Error. It
 * adds SA through L1IPersonenKontoBase, many further int and string auto-properties, and an
 * optional attached L1Sys_Konten_VorschlagInfo. No property checks its value, so ints start at 0
 * and strings at null unless the constructor says otherwise.
 */
using Dralalio.L1;

namespace Dralalio.L1
{
    public interface L1IPersonenKontoBase
    {
        int SA { get; set; }
    }
    public class L1PersonenKontoInfo: L1KontoInfoBase, L1IPersonenKontoBase
    {



        #region L1IPersonenKontoBase Members
        public L1PersonenKontoInfo()
        {
            // ASK_USER_IF_EMPTY_VORSCHLAG is the only property given a non-default start value;
            // every other int on a new record is 0.
            ASK_USER_IF_EMPTY_VORSCHLAG = 1;
           
        }

        public int SA { get; set; }
        #endregion
        public int KONTO { get; set; }
        public string FORMULAR { get; set; }
        public string U_ST_ID { get; set; }
        public string STEUERNR { get; set; }
        public string KOST_WERT { get; set; }
        public int NZT { get; set; }
        public int ZKZ { get; set; }
        public string SP { get; set; }
        public int ST { get; set; }
        public int MKZ { get; set; }
        public string BANKKONTO { get; set; }
        public string BLZ { get; set; }
        public string BANKKONTO2 { get; set; }
        public string BLZ2 { get; set; }
        public string IBAN { get; set; }
        public string IBAN2 { get; set; }
        public string STRASSE { get; set; }
        public int PLZ { get; set; }
        public string ORT { get; set; }
        public string POSTFACH { get; set; }
        public string LAND { get; set; }
        public string TEL1 { get; set; }
        public string TEL2 { get; set; }
        public string FAX { get; set; }
        public string EMAIL { get; set; }
        public string KUNDENNR { get; set; }
        public string FIRMENBEZ { get; set; }
        public string MND_NAME { get; set; }
        public string MND_STRASSE { get; set; }
        public int MND_PLZ { get; set; }
        public string MND_ORT { get; set; }
        public string MND_POSTFACH { get; set; }
        public int MND_13B { get; set; }
        public string MND_RNR_MUSTER { get; set; }
        public int MND_EU { get; set; }
        public int PROBLEMFLAG { get; set; }
        public int UKNR { get; set; }
        public int ASK_USER_IF_EMPTY_VORSCHLAG { get; set; }
      
        /// <summary>
        /// Null until a caller assigns it; the record itself never loads or saves this suggestion.
        /// </summary>
        public L1Sys_Konten_VorschlagInfo KontenVorschlag { get; set; }
    }


    public class L1PersonenKontoInfos : L1IManageInfo
    {
        #region L1IManageInfoMembers
        public L1CManageError Error { get; set; }
        #endregion

        /// <summary>
        /// Null until assigned; nothing ties Result to Error, so each must be checked separately.
        /// </summary>
        public L1PersonenKontoInfo[] Result{get;set;}
    }


}
