// Added for the build: the typed DataSet dSBewegungsDaten, whose designer code (.xsd/.Designer.cs)
// is not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class dSBewegungsDaten : DataSet
    {
        public dSBewegungsDaten()
        {
            DataSetName = "dSBewegungsDaten";
            Tables.Add(new SYS_BU_MAINDataTable());
            Tables.Add(new SYS_BU_MAIN_ARCDataTable());
            Tables.Add(new SYS_BU_SPLITDataTable());
            Tables.Add(new SYS_BU_SPLIT_ARCDataTable());
            Tables.Add(new Split_ViewDataTable());
            Tables.Add(new Split_ViewAdataDataTable());
            DbSchema.Link(this, "SYS_BU_MAIN", "HEFT_ID", "SYS_BU_SPLIT", "HEFT_ID");
        }

        public SYS_BU_MAINDataTable SYS_BU_MAIN { get { return (SYS_BU_MAINDataTable)Tables["SYS_BU_MAIN"]; } }
        public SYS_BU_MAIN_ARCDataTable SYS_BU_MAIN_ARC { get { return (SYS_BU_MAIN_ARCDataTable)Tables["SYS_BU_MAIN_ARC"]; } }
        public SYS_BU_SPLITDataTable SYS_BU_SPLIT { get { return (SYS_BU_SPLITDataTable)Tables["SYS_BU_SPLIT"]; } }
        public SYS_BU_SPLIT_ARCDataTable SYS_BU_SPLIT_ARC { get { return (SYS_BU_SPLIT_ARCDataTable)Tables["SYS_BU_SPLIT_ARC"]; } }
        public Split_ViewDataTable Split_View { get { return (Split_ViewDataTable)Tables["Split_View"]; } }
        public Split_ViewAdataDataTable Split_ViewAdata { get { return (Split_ViewAdataDataTable)Tables["Split_ViewAdata"]; } }

        public partial class SYS_BU_MAINDataTable : DbTable<SYS_BU_MAINRow>
        {
            public SYS_BU_MAINDataTable() : base("SYS_BU_MAIN") { }

            protected override void InitColumns()
            {
                Col("AUFTR_NR_", typeof(string));
                Col("BANKKONTO", typeof(string));
                Col("BELEGART", typeof(int));
                Col("BELEGDATUM", typeof(System.DateTime));
                Col("BELEGFELD1", typeof(string));
                Col("BELEGFELD2", typeof(string));
                Col("BKZ", typeof(int));
                Col("BLZ", typeof(string));
                Col("BRUTTO", typeof(double));
                Col("BUTEXT", typeof(string));
                Col("EING_DATUM", typeof(System.DateTime));
                Col("FAELLIGKEIT", typeof(System.DateTime));
                Col("GKONTO", typeof(long));
                Col("GKONTO_BEZ_", typeof(string));
                Col("HEFT_ID", typeof(string));
                Col("KONTO", typeof(long));
                Col("KONTO_BEZ_", typeof(string));
                Col("KOST1", typeof(string));
                Col("KOST2", typeof(string));
                Col("KOSTMENGE", typeof(string));
                Col("KOST_1_BEZ_", typeof(string));
                Col("KOST_2_BEZ_", typeof(string));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("LEISTUNGSDATUM", typeof(System.DateTime));
                Col("MW1", typeof(int));
                Col("MW2", typeof(int));
                Col("MWST", typeof(double));
                Col("MWST_BETRAG_1", typeof(double));
                Col("MWST_BETRAG_2", typeof(double));
                Col("NETTO", typeof(double));
                Col("N_T", typeof(int));
                Col("RA", typeof(int));
                Col("RG_ART", typeof(int));
                Col("SA", typeof(int));
                Col("SH", typeof(string));
                Col("SK_FRIST", typeof(System.DateTime));
                Col("SK_PERCENT", typeof(double));
                Col("SK_SKONTOABZUG", typeof(double));
                Col("SK_T", typeof(int));
                Col("SL_BU", typeof(string));
                Col("SYS_DATUM_01", typeof(System.DateTime));
                Col("SYS_DATUM_02", typeof(System.DateTime));
                Col("SYS_DATUM_03", typeof(System.DateTime));
                Col("SYS_DATUM_04", typeof(System.DateTime));
                Col("SYS_DATUM_05", typeof(System.DateTime));
                Col("SYS_STRING_01", typeof(string));
                Col("SYS_STRING_02", typeof(string));
                Col("SYS_STRING_03", typeof(string));
                Col("SYS_STRING_04", typeof(string));
                Col("SYS_STRING_05", typeof(string));
                Col("SYS_STRING_06", typeof(string));
                Col("SYS_STRING_07", typeof(string));
                Col("SYS_STRING_08", typeof(string));
                Col("SYS_STRING_09", typeof(string));
                Col("SYS_STRING_10", typeof(string));
                Col("UKNR", typeof(int));
                Col("UST_ID", typeof(string));
                Col("VERWENDUNGSZWECK", typeof(string));
                Col("WKZ", typeof(string));
                Col("ZKZ", typeof(int));
            }

            public DataColumn AUFTR_NR_Column { get { return Columns["AUFTR_NR_"]; } }
            public DataColumn BANKKONTOColumn { get { return Columns["BANKKONTO"]; } }
            public DataColumn BELEGARTColumn { get { return Columns["BELEGART"]; } }
            public DataColumn BELEGDATUMColumn { get { return Columns["BELEGDATUM"]; } }
            public DataColumn BELEGFELD1Column { get { return Columns["BELEGFELD1"]; } }
            public DataColumn BELEGFELD2Column { get { return Columns["BELEGFELD2"]; } }
            public DataColumn BKZColumn { get { return Columns["BKZ"]; } }
            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn EING_DATUMColumn { get { return Columns["EING_DATUM"]; } }
            public DataColumn FAELLIGKEITColumn { get { return Columns["FAELLIGKEIT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn GKONTO_BEZ_Column { get { return Columns["GKONTO_BEZ_"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KONTOColumn { get { return Columns["KONTO"]; } }
            public DataColumn KONTO_BEZ_Column { get { return Columns["KONTO_BEZ_"]; } }
            public DataColumn KOST1Column { get { return Columns["KOST1"]; } }
            public DataColumn KOST2Column { get { return Columns["KOST2"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }
            public DataColumn KOST_1_BEZ_Column { get { return Columns["KOST_1_BEZ_"]; } }
            public DataColumn KOST_2_BEZ_Column { get { return Columns["KOST_2_BEZ_"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn LEISTUNGSDATUMColumn { get { return Columns["LEISTUNGSDATUM"]; } }
            public DataColumn MW1Column { get { return Columns["MW1"]; } }
            public DataColumn MW2Column { get { return Columns["MW2"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn MWST_BETRAG_1Column { get { return Columns["MWST_BETRAG_1"]; } }
            public DataColumn MWST_BETRAG_2Column { get { return Columns["MWST_BETRAG_2"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn N_TColumn { get { return Columns["N_T"]; } }
            public DataColumn RAColumn { get { return Columns["RA"]; } }
            public DataColumn RG_ARTColumn { get { return Columns["RG_ART"]; } }
            public DataColumn SAColumn { get { return Columns["SA"]; } }
            public DataColumn SHColumn { get { return Columns["SH"]; } }
            public DataColumn SK_FRISTColumn { get { return Columns["SK_FRIST"]; } }
            public DataColumn SK_PERCENTColumn { get { return Columns["SK_PERCENT"]; } }
            public DataColumn SK_SKONTOABZUGColumn { get { return Columns["SK_SKONTOABZUG"]; } }
            public DataColumn SK_TColumn { get { return Columns["SK_T"]; } }
            public DataColumn SL_BUColumn { get { return Columns["SL_BU"]; } }
            public DataColumn SYS_DATUM_01Column { get { return Columns["SYS_DATUM_01"]; } }
            public DataColumn SYS_DATUM_02Column { get { return Columns["SYS_DATUM_02"]; } }
            public DataColumn SYS_DATUM_03Column { get { return Columns["SYS_DATUM_03"]; } }
            public DataColumn SYS_DATUM_04Column { get { return Columns["SYS_DATUM_04"]; } }
            public DataColumn SYS_DATUM_05Column { get { return Columns["SYS_DATUM_05"]; } }
            public DataColumn SYS_STRING_01Column { get { return Columns["SYS_STRING_01"]; } }
            public DataColumn SYS_STRING_02Column { get { return Columns["SYS_STRING_02"]; } }
            public DataColumn SYS_STRING_03Column { get { return Columns["SYS_STRING_03"]; } }
            public DataColumn SYS_STRING_04Column { get { return Columns["SYS_STRING_04"]; } }
            public DataColumn SYS_STRING_05Column { get { return Columns["SYS_STRING_05"]; } }
            public DataColumn SYS_STRING_06Column { get { return Columns["SYS_STRING_06"]; } }
            public DataColumn SYS_STRING_07Column { get { return Columns["SYS_STRING_07"]; } }
            public DataColumn SYS_STRING_08Column { get { return Columns["SYS_STRING_08"]; } }
            public DataColumn SYS_STRING_09Column { get { return Columns["SYS_STRING_09"]; } }
            public DataColumn SYS_STRING_10Column { get { return Columns["SYS_STRING_10"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }
            public DataColumn UST_IDColumn { get { return Columns["UST_ID"]; } }
            public DataColumn VERWENDUNGSZWECKColumn { get { return Columns["VERWENDUNGSZWECK"]; } }
            public DataColumn WKZColumn { get { return Columns["WKZ"]; } }
            public DataColumn ZKZColumn { get { return Columns["ZKZ"]; } }

            public SYS_BU_MAINRow NewSYS_BU_MAINRow() { return (SYS_BU_MAINRow)NewRow(); }
            public void AddSYS_BU_MAINRow(SYS_BU_MAINRow row) { Rows.Add(row); }
            public void RemoveSYS_BU_MAINRow(SYS_BU_MAINRow row) { Rows.Remove(row); }
        }

        public partial class SYS_BU_MAINRow : DbRow
        {
            internal SYS_BU_MAINRow(DataRowBuilder rb) : base(rb) { }

            public string AUFTR_NR_ { get { return Get<string>("AUFTR_NR_"); } set { Set("AUFTR_NR_", value); } }
            public string BANKKONTO { get { return Get<string>("BANKKONTO"); } set { Set("BANKKONTO", value); } }
            public int BELEGART { get { return Get<int>("BELEGART"); } set { Set("BELEGART", value); } }
            public System.DateTime BELEGDATUM { get { return Get<System.DateTime>("BELEGDATUM"); } set { Set("BELEGDATUM", value); } }
            public string BELEGFELD1 { get { return Get<string>("BELEGFELD1"); } set { Set("BELEGFELD1", value); } }
            public string BELEGFELD2 { get { return Get<string>("BELEGFELD2"); } set { Set("BELEGFELD2", value); } }
            public int BKZ { get { return Get<int>("BKZ"); } set { Set("BKZ", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public System.DateTime EING_DATUM { get { return Get<System.DateTime>("EING_DATUM"); } set { Set("EING_DATUM", value); } }
            public System.DateTime FAELLIGKEIT { get { return Get<System.DateTime>("FAELLIGKEIT"); } set { Set("FAELLIGKEIT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string GKONTO_BEZ_ { get { return Get<string>("GKONTO_BEZ_"); } set { Set("GKONTO_BEZ_", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public long KONTO { get { return Get<long>("KONTO"); } set { Set("KONTO", value); } }
            public string KONTO_BEZ_ { get { return Get<string>("KONTO_BEZ_"); } set { Set("KONTO_BEZ_", value); } }
            public string KOST1 { get { return Get<string>("KOST1"); } set { Set("KOST1", value); } }
            public string KOST2 { get { return Get<string>("KOST2"); } set { Set("KOST2", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }
            public string KOST_1_BEZ_ { get { return Get<string>("KOST_1_BEZ_"); } set { Set("KOST_1_BEZ_", value); } }
            public string KOST_2_BEZ_ { get { return Get<string>("KOST_2_BEZ_"); } set { Set("KOST_2_BEZ_", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public System.DateTime LEISTUNGSDATUM { get { return Get<System.DateTime>("LEISTUNGSDATUM"); } set { Set("LEISTUNGSDATUM", value); } }
            public int MW1 { get { return Get<int>("MW1"); } set { Set("MW1", value); } }
            public int MW2 { get { return Get<int>("MW2"); } set { Set("MW2", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double MWST_BETRAG_1 { get { return Get<double>("MWST_BETRAG_1"); } set { Set("MWST_BETRAG_1", value); } }
            public double MWST_BETRAG_2 { get { return Get<double>("MWST_BETRAG_2"); } set { Set("MWST_BETRAG_2", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public int N_T { get { return Get<int>("N_T"); } set { Set("N_T", value); } }
            public int RA { get { return Get<int>("RA"); } set { Set("RA", value); } }
            public int RG_ART { get { return Get<int>("RG_ART"); } set { Set("RG_ART", value); } }
            public int SA { get { return Get<int>("SA"); } set { Set("SA", value); } }
            public string SH { get { return Get<string>("SH"); } set { Set("SH", value); } }
            public System.DateTime SK_FRIST { get { return Get<System.DateTime>("SK_FRIST"); } set { Set("SK_FRIST", value); } }
            public double SK_PERCENT { get { return Get<double>("SK_PERCENT"); } set { Set("SK_PERCENT", value); } }
            public double SK_SKONTOABZUG { get { return Get<double>("SK_SKONTOABZUG"); } set { Set("SK_SKONTOABZUG", value); } }
            public int SK_T { get { return Get<int>("SK_T"); } set { Set("SK_T", value); } }
            public string SL_BU { get { return Get<string>("SL_BU"); } set { Set("SL_BU", value); } }
            public System.DateTime SYS_DATUM_01 { get { return Get<System.DateTime>("SYS_DATUM_01"); } set { Set("SYS_DATUM_01", value); } }
            public System.DateTime SYS_DATUM_02 { get { return Get<System.DateTime>("SYS_DATUM_02"); } set { Set("SYS_DATUM_02", value); } }
            public System.DateTime SYS_DATUM_03 { get { return Get<System.DateTime>("SYS_DATUM_03"); } set { Set("SYS_DATUM_03", value); } }
            public System.DateTime SYS_DATUM_04 { get { return Get<System.DateTime>("SYS_DATUM_04"); } set { Set("SYS_DATUM_04", value); } }
            public System.DateTime SYS_DATUM_05 { get { return Get<System.DateTime>("SYS_DATUM_05"); } set { Set("SYS_DATUM_05", value); } }
            public string SYS_STRING_01 { get { return Get<string>("SYS_STRING_01"); } set { Set("SYS_STRING_01", value); } }
            public string SYS_STRING_02 { get { return Get<string>("SYS_STRING_02"); } set { Set("SYS_STRING_02", value); } }
            public string SYS_STRING_03 { get { return Get<string>("SYS_STRING_03"); } set { Set("SYS_STRING_03", value); } }
            public string SYS_STRING_04 { get { return Get<string>("SYS_STRING_04"); } set { Set("SYS_STRING_04", value); } }
            public string SYS_STRING_05 { get { return Get<string>("SYS_STRING_05"); } set { Set("SYS_STRING_05", value); } }
            public string SYS_STRING_06 { get { return Get<string>("SYS_STRING_06"); } set { Set("SYS_STRING_06", value); } }
            public string SYS_STRING_07 { get { return Get<string>("SYS_STRING_07"); } set { Set("SYS_STRING_07", value); } }
            public string SYS_STRING_08 { get { return Get<string>("SYS_STRING_08"); } set { Set("SYS_STRING_08", value); } }
            public string SYS_STRING_09 { get { return Get<string>("SYS_STRING_09"); } set { Set("SYS_STRING_09", value); } }
            public string SYS_STRING_10 { get { return Get<string>("SYS_STRING_10"); } set { Set("SYS_STRING_10", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }
            public string UST_ID { get { return Get<string>("UST_ID"); } set { Set("UST_ID", value); } }
            public string VERWENDUNGSZWECK { get { return Get<string>("VERWENDUNGSZWECK"); } set { Set("VERWENDUNGSZWECK", value); } }
            public string WKZ { get { return Get<string>("WKZ"); } set { Set("WKZ", value); } }
            public int ZKZ { get { return Get<int>("ZKZ"); } set { Set("ZKZ", value); } }

            public bool IsAUFTR_NR_Null() { return IsNull("AUFTR_NR_"); }
            public void SetAUFTR_NR_Null() { SetNull("AUFTR_NR_"); }
            public bool IsBANKKONTONull() { return IsNull("BANKKONTO"); }
            public void SetBANKKONTONull() { SetNull("BANKKONTO"); }
            public bool IsBELEGARTNull() { return IsNull("BELEGART"); }
            public void SetBELEGARTNull() { SetNull("BELEGART"); }
            public bool IsBELEGDATUMNull() { return IsNull("BELEGDATUM"); }
            public void SetBELEGDATUMNull() { SetNull("BELEGDATUM"); }
            public bool IsBELEGFELD1Null() { return IsNull("BELEGFELD1"); }
            public void SetBELEGFELD1Null() { SetNull("BELEGFELD1"); }
            public bool IsBELEGFELD2Null() { return IsNull("BELEGFELD2"); }
            public void SetBELEGFELD2Null() { SetNull("BELEGFELD2"); }
            public bool IsBKZNull() { return IsNull("BKZ"); }
            public void SetBKZNull() { SetNull("BKZ"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsEING_DATUMNull() { return IsNull("EING_DATUM"); }
            public void SetEING_DATUMNull() { SetNull("EING_DATUM"); }
            public bool IsFAELLIGKEITNull() { return IsNull("FAELLIGKEIT"); }
            public void SetFAELLIGKEITNull() { SetNull("FAELLIGKEIT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsGKONTO_BEZ_Null() { return IsNull("GKONTO_BEZ_"); }
            public void SetGKONTO_BEZ_Null() { SetNull("GKONTO_BEZ_"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKONTONull() { return IsNull("KONTO"); }
            public void SetKONTONull() { SetNull("KONTO"); }
            public bool IsKONTO_BEZ_Null() { return IsNull("KONTO_BEZ_"); }
            public void SetKONTO_BEZ_Null() { SetNull("KONTO_BEZ_"); }
            public bool IsKOST1Null() { return IsNull("KOST1"); }
            public void SetKOST1Null() { SetNull("KOST1"); }
            public bool IsKOST2Null() { return IsNull("KOST2"); }
            public void SetKOST2Null() { SetNull("KOST2"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
            public bool IsKOST_1_BEZ_Null() { return IsNull("KOST_1_BEZ_"); }
            public void SetKOST_1_BEZ_Null() { SetNull("KOST_1_BEZ_"); }
            public bool IsKOST_2_BEZ_Null() { return IsNull("KOST_2_BEZ_"); }
            public void SetKOST_2_BEZ_Null() { SetNull("KOST_2_BEZ_"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsLEISTUNGSDATUMNull() { return IsNull("LEISTUNGSDATUM"); }
            public void SetLEISTUNGSDATUMNull() { SetNull("LEISTUNGSDATUM"); }
            public bool IsMW1Null() { return IsNull("MW1"); }
            public void SetMW1Null() { SetNull("MW1"); }
            public bool IsMW2Null() { return IsNull("MW2"); }
            public void SetMW2Null() { SetNull("MW2"); }
            public bool IsMWSTNull() { return IsNull("MWST"); }
            public void SetMWSTNull() { SetNull("MWST"); }
            public bool IsMWST_BETRAG_1Null() { return IsNull("MWST_BETRAG_1"); }
            public void SetMWST_BETRAG_1Null() { SetNull("MWST_BETRAG_1"); }
            public bool IsMWST_BETRAG_2Null() { return IsNull("MWST_BETRAG_2"); }
            public void SetMWST_BETRAG_2Null() { SetNull("MWST_BETRAG_2"); }
            public bool IsNETTONull() { return IsNull("NETTO"); }
            public void SetNETTONull() { SetNull("NETTO"); }
            public bool IsN_TNull() { return IsNull("N_T"); }
            public void SetN_TNull() { SetNull("N_T"); }
            public bool IsRANull() { return IsNull("RA"); }
            public void SetRANull() { SetNull("RA"); }
            public bool IsRG_ARTNull() { return IsNull("RG_ART"); }
            public void SetRG_ARTNull() { SetNull("RG_ART"); }
            public bool IsSANull() { return IsNull("SA"); }
            public void SetSANull() { SetNull("SA"); }
            public bool IsSHNull() { return IsNull("SH"); }
            public void SetSHNull() { SetNull("SH"); }
            public bool IsSK_FRISTNull() { return IsNull("SK_FRIST"); }
            public void SetSK_FRISTNull() { SetNull("SK_FRIST"); }
            public bool IsSK_PERCENTNull() { return IsNull("SK_PERCENT"); }
            public void SetSK_PERCENTNull() { SetNull("SK_PERCENT"); }
            public bool IsSK_SKONTOABZUGNull() { return IsNull("SK_SKONTOABZUG"); }
            public void SetSK_SKONTOABZUGNull() { SetNull("SK_SKONTOABZUG"); }
            public bool IsSK_TNull() { return IsNull("SK_T"); }
            public void SetSK_TNull() { SetNull("SK_T"); }
            public bool IsSL_BUNull() { return IsNull("SL_BU"); }
            public void SetSL_BUNull() { SetNull("SL_BU"); }
            public bool IsSYS_DATUM_01Null() { return IsNull("SYS_DATUM_01"); }
            public void SetSYS_DATUM_01Null() { SetNull("SYS_DATUM_01"); }
            public bool IsSYS_DATUM_02Null() { return IsNull("SYS_DATUM_02"); }
            public void SetSYS_DATUM_02Null() { SetNull("SYS_DATUM_02"); }
            public bool IsSYS_DATUM_03Null() { return IsNull("SYS_DATUM_03"); }
            public void SetSYS_DATUM_03Null() { SetNull("SYS_DATUM_03"); }
            public bool IsSYS_DATUM_04Null() { return IsNull("SYS_DATUM_04"); }
            public void SetSYS_DATUM_04Null() { SetNull("SYS_DATUM_04"); }
            public bool IsSYS_DATUM_05Null() { return IsNull("SYS_DATUM_05"); }
            public void SetSYS_DATUM_05Null() { SetNull("SYS_DATUM_05"); }
            public bool IsSYS_STRING_01Null() { return IsNull("SYS_STRING_01"); }
            public void SetSYS_STRING_01Null() { SetNull("SYS_STRING_01"); }
            public bool IsSYS_STRING_02Null() { return IsNull("SYS_STRING_02"); }
            public void SetSYS_STRING_02Null() { SetNull("SYS_STRING_02"); }
            public bool IsSYS_STRING_03Null() { return IsNull("SYS_STRING_03"); }
            public void SetSYS_STRING_03Null() { SetNull("SYS_STRING_03"); }
            public bool IsSYS_STRING_04Null() { return IsNull("SYS_STRING_04"); }
            public void SetSYS_STRING_04Null() { SetNull("SYS_STRING_04"); }
            public bool IsSYS_STRING_05Null() { return IsNull("SYS_STRING_05"); }
            public void SetSYS_STRING_05Null() { SetNull("SYS_STRING_05"); }
            public bool IsSYS_STRING_06Null() { return IsNull("SYS_STRING_06"); }
            public void SetSYS_STRING_06Null() { SetNull("SYS_STRING_06"); }
            public bool IsSYS_STRING_07Null() { return IsNull("SYS_STRING_07"); }
            public void SetSYS_STRING_07Null() { SetNull("SYS_STRING_07"); }
            public bool IsSYS_STRING_08Null() { return IsNull("SYS_STRING_08"); }
            public void SetSYS_STRING_08Null() { SetNull("SYS_STRING_08"); }
            public bool IsSYS_STRING_09Null() { return IsNull("SYS_STRING_09"); }
            public void SetSYS_STRING_09Null() { SetNull("SYS_STRING_09"); }
            public bool IsSYS_STRING_10Null() { return IsNull("SYS_STRING_10"); }
            public void SetSYS_STRING_10Null() { SetNull("SYS_STRING_10"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public bool IsUST_IDNull() { return IsNull("UST_ID"); }
            public void SetUST_IDNull() { SetNull("UST_ID"); }
            public bool IsVERWENDUNGSZWECKNull() { return IsNull("VERWENDUNGSZWECK"); }
            public void SetVERWENDUNGSZWECKNull() { SetNull("VERWENDUNGSZWECK"); }
            public bool IsWKZNull() { return IsNull("WKZ"); }
            public void SetWKZNull() { SetNull("WKZ"); }
            public bool IsZKZNull() { return IsNull("ZKZ"); }
            public void SetZKZNull() { SetNull("ZKZ"); }
            public SYS_BU_SPLITRow[] GetSYS_BU_SPLITRows() { return (SYS_BU_SPLITRow[])GetChildRows(Table.DataSet.Relations["SYS_BU_MAIN_SYS_BU_SPLIT"]); }
        }

        public partial class SYS_BU_MAIN_ARCDataTable : DbTable<SYS_BU_MAIN_ARCRow>
        {
            public SYS_BU_MAIN_ARCDataTable() : base("SYS_BU_MAIN_ARC") { }

            protected override void InitColumns()
            {
                Col("AUFTR_NR_", typeof(string));
                Col("BANKKONTO", typeof(string));
                Col("BELEGART", typeof(int));
                Col("BELEGDATUM", typeof(System.DateTime));
                Col("BELEGFELD1", typeof(string));
                Col("BELEGFELD2", typeof(string));
                Col("BKZ", typeof(int));
                Col("BLZ", typeof(string));
                Col("BRUTTO", typeof(double));
                Col("BUTEXT", typeof(string));
                Col("EING_DATUM", typeof(System.DateTime));
                Col("FAELLIGKEIT", typeof(System.DateTime));
                Col("GKONTO", typeof(long));
                Col("GKONTO_BEZ_", typeof(string));
                Col("KONTO", typeof(long));
                Col("KONTO_BEZ_", typeof(string));
                Col("KOST1", typeof(string));
                Col("KOST2", typeof(string));
                Col("KOSTMENGE", typeof(string));
                Col("KOST_1_BEZ_", typeof(string));
                Col("KOST_2_BEZ_", typeof(string));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("LEISTUNGSDATUM", typeof(System.DateTime));
                Col("MW1", typeof(int));
                Col("MW2", typeof(int));
                Col("MWST", typeof(double));
                Col("MWST_BETRAG_1", typeof(double));
                Col("MWST_BETRAG_2", typeof(double));
                Col("NETTO", typeof(double));
                Col("N_T", typeof(int));
                Col("RA", typeof(int));
                Col("RG_ART", typeof(int));
                Col("SA", typeof(int));
                Col("SH", typeof(string));
                Col("SK_FRIST", typeof(System.DateTime));
                Col("SK_PERCENT", typeof(double));
                Col("SK_SKONTOABZUG", typeof(double));
                Col("SK_T", typeof(int));
                Col("SL_BU", typeof(string));
                Col("SYS_DATUM_01", typeof(System.DateTime));
                Col("SYS_DATUM_02", typeof(System.DateTime));
                Col("SYS_DATUM_03", typeof(System.DateTime));
                Col("SYS_DATUM_04", typeof(System.DateTime));
                Col("SYS_DATUM_05", typeof(System.DateTime));
                Col("SYS_STRING_01", typeof(string));
                Col("SYS_STRING_02", typeof(string));
                Col("SYS_STRING_03", typeof(string));
                Col("SYS_STRING_04", typeof(string));
                Col("SYS_STRING_05", typeof(string));
                Col("SYS_STRING_06", typeof(string));
                Col("SYS_STRING_07", typeof(string));
                Col("SYS_STRING_08", typeof(string));
                Col("SYS_STRING_09", typeof(string));
                Col("SYS_STRING_10", typeof(string));
                Col("UKNR", typeof(int));
                Col("UST_ID", typeof(string));
                Col("VERWENDUNGSZWECK", typeof(string));
                Col("WKZ", typeof(string));
                Col("ZKZ", typeof(int));
            }

            public DataColumn AUFTR_NR_Column { get { return Columns["AUFTR_NR_"]; } }
            public DataColumn BANKKONTOColumn { get { return Columns["BANKKONTO"]; } }
            public DataColumn BELEGARTColumn { get { return Columns["BELEGART"]; } }
            public DataColumn BELEGDATUMColumn { get { return Columns["BELEGDATUM"]; } }
            public DataColumn BELEGFELD1Column { get { return Columns["BELEGFELD1"]; } }
            public DataColumn BELEGFELD2Column { get { return Columns["BELEGFELD2"]; } }
            public DataColumn BKZColumn { get { return Columns["BKZ"]; } }
            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn EING_DATUMColumn { get { return Columns["EING_DATUM"]; } }
            public DataColumn FAELLIGKEITColumn { get { return Columns["FAELLIGKEIT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn GKONTO_BEZ_Column { get { return Columns["GKONTO_BEZ_"]; } }
            public DataColumn KONTOColumn { get { return Columns["KONTO"]; } }
            public DataColumn KONTO_BEZ_Column { get { return Columns["KONTO_BEZ_"]; } }
            public DataColumn KOST1Column { get { return Columns["KOST1"]; } }
            public DataColumn KOST2Column { get { return Columns["KOST2"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }
            public DataColumn KOST_1_BEZ_Column { get { return Columns["KOST_1_BEZ_"]; } }
            public DataColumn KOST_2_BEZ_Column { get { return Columns["KOST_2_BEZ_"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn LEISTUNGSDATUMColumn { get { return Columns["LEISTUNGSDATUM"]; } }
            public DataColumn MW1Column { get { return Columns["MW1"]; } }
            public DataColumn MW2Column { get { return Columns["MW2"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn MWST_BETRAG_1Column { get { return Columns["MWST_BETRAG_1"]; } }
            public DataColumn MWST_BETRAG_2Column { get { return Columns["MWST_BETRAG_2"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn N_TColumn { get { return Columns["N_T"]; } }
            public DataColumn RAColumn { get { return Columns["RA"]; } }
            public DataColumn RG_ARTColumn { get { return Columns["RG_ART"]; } }
            public DataColumn SAColumn { get { return Columns["SA"]; } }
            public DataColumn SHColumn { get { return Columns["SH"]; } }
            public DataColumn SK_FRISTColumn { get { return Columns["SK_FRIST"]; } }
            public DataColumn SK_PERCENTColumn { get { return Columns["SK_PERCENT"]; } }
            public DataColumn SK_SKONTOABZUGColumn { get { return Columns["SK_SKONTOABZUG"]; } }
            public DataColumn SK_TColumn { get { return Columns["SK_T"]; } }
            public DataColumn SL_BUColumn { get { return Columns["SL_BU"]; } }
            public DataColumn SYS_DATUM_01Column { get { return Columns["SYS_DATUM_01"]; } }
            public DataColumn SYS_DATUM_02Column { get { return Columns["SYS_DATUM_02"]; } }
            public DataColumn SYS_DATUM_03Column { get { return Columns["SYS_DATUM_03"]; } }
            public DataColumn SYS_DATUM_04Column { get { return Columns["SYS_DATUM_04"]; } }
            public DataColumn SYS_DATUM_05Column { get { return Columns["SYS_DATUM_05"]; } }
            public DataColumn SYS_STRING_01Column { get { return Columns["SYS_STRING_01"]; } }
            public DataColumn SYS_STRING_02Column { get { return Columns["SYS_STRING_02"]; } }
            public DataColumn SYS_STRING_03Column { get { return Columns["SYS_STRING_03"]; } }
            public DataColumn SYS_STRING_04Column { get { return Columns["SYS_STRING_04"]; } }
            public DataColumn SYS_STRING_05Column { get { return Columns["SYS_STRING_05"]; } }
            public DataColumn SYS_STRING_06Column { get { return Columns["SYS_STRING_06"]; } }
            public DataColumn SYS_STRING_07Column { get { return Columns["SYS_STRING_07"]; } }
            public DataColumn SYS_STRING_08Column { get { return Columns["SYS_STRING_08"]; } }
            public DataColumn SYS_STRING_09Column { get { return Columns["SYS_STRING_09"]; } }
            public DataColumn SYS_STRING_10Column { get { return Columns["SYS_STRING_10"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }
            public DataColumn UST_IDColumn { get { return Columns["UST_ID"]; } }
            public DataColumn VERWENDUNGSZWECKColumn { get { return Columns["VERWENDUNGSZWECK"]; } }
            public DataColumn WKZColumn { get { return Columns["WKZ"]; } }
            public DataColumn ZKZColumn { get { return Columns["ZKZ"]; } }

            public SYS_BU_MAIN_ARCRow NewSYS_BU_MAIN_ARCRow() { return (SYS_BU_MAIN_ARCRow)NewRow(); }
            public void AddSYS_BU_MAIN_ARCRow(SYS_BU_MAIN_ARCRow row) { Rows.Add(row); }
            public void RemoveSYS_BU_MAIN_ARCRow(SYS_BU_MAIN_ARCRow row) { Rows.Remove(row); }
        }

        public partial class SYS_BU_MAIN_ARCRow : DbRow
        {
            internal SYS_BU_MAIN_ARCRow(DataRowBuilder rb) : base(rb) { }

            public string AUFTR_NR_ { get { return Get<string>("AUFTR_NR_"); } set { Set("AUFTR_NR_", value); } }
            public string BANKKONTO { get { return Get<string>("BANKKONTO"); } set { Set("BANKKONTO", value); } }
            public int BELEGART { get { return Get<int>("BELEGART"); } set { Set("BELEGART", value); } }
            public System.DateTime BELEGDATUM { get { return Get<System.DateTime>("BELEGDATUM"); } set { Set("BELEGDATUM", value); } }
            public string BELEGFELD1 { get { return Get<string>("BELEGFELD1"); } set { Set("BELEGFELD1", value); } }
            public string BELEGFELD2 { get { return Get<string>("BELEGFELD2"); } set { Set("BELEGFELD2", value); } }
            public int BKZ { get { return Get<int>("BKZ"); } set { Set("BKZ", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public System.DateTime EING_DATUM { get { return Get<System.DateTime>("EING_DATUM"); } set { Set("EING_DATUM", value); } }
            public System.DateTime FAELLIGKEIT { get { return Get<System.DateTime>("FAELLIGKEIT"); } set { Set("FAELLIGKEIT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string GKONTO_BEZ_ { get { return Get<string>("GKONTO_BEZ_"); } set { Set("GKONTO_BEZ_", value); } }
            public long KONTO { get { return Get<long>("KONTO"); } set { Set("KONTO", value); } }
            public string KONTO_BEZ_ { get { return Get<string>("KONTO_BEZ_"); } set { Set("KONTO_BEZ_", value); } }
            public string KOST1 { get { return Get<string>("KOST1"); } set { Set("KOST1", value); } }
            public string KOST2 { get { return Get<string>("KOST2"); } set { Set("KOST2", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }
            public string KOST_1_BEZ_ { get { return Get<string>("KOST_1_BEZ_"); } set { Set("KOST_1_BEZ_", value); } }
            public string KOST_2_BEZ_ { get { return Get<string>("KOST_2_BEZ_"); } set { Set("KOST_2_BEZ_", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public System.DateTime LEISTUNGSDATUM { get { return Get<System.DateTime>("LEISTUNGSDATUM"); } set { Set("LEISTUNGSDATUM", value); } }
            public int MW1 { get { return Get<int>("MW1"); } set { Set("MW1", value); } }
            public int MW2 { get { return Get<int>("MW2"); } set { Set("MW2", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double MWST_BETRAG_1 { get { return Get<double>("MWST_BETRAG_1"); } set { Set("MWST_BETRAG_1", value); } }
            public double MWST_BETRAG_2 { get { return Get<double>("MWST_BETRAG_2"); } set { Set("MWST_BETRAG_2", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public int N_T { get { return Get<int>("N_T"); } set { Set("N_T", value); } }
            public int RA { get { return Get<int>("RA"); } set { Set("RA", value); } }
            public int RG_ART { get { return Get<int>("RG_ART"); } set { Set("RG_ART", value); } }
            public int SA { get { return Get<int>("SA"); } set { Set("SA", value); } }
            public string SH { get { return Get<string>("SH"); } set { Set("SH", value); } }
            public System.DateTime SK_FRIST { get { return Get<System.DateTime>("SK_FRIST"); } set { Set("SK_FRIST", value); } }
            public double SK_PERCENT { get { return Get<double>("SK_PERCENT"); } set { Set("SK_PERCENT", value); } }
            public double SK_SKONTOABZUG { get { return Get<double>("SK_SKONTOABZUG"); } set { Set("SK_SKONTOABZUG", value); } }
            public int SK_T { get { return Get<int>("SK_T"); } set { Set("SK_T", value); } }
            public string SL_BU { get { return Get<string>("SL_BU"); } set { Set("SL_BU", value); } }
            public System.DateTime SYS_DATUM_01 { get { return Get<System.DateTime>("SYS_DATUM_01"); } set { Set("SYS_DATUM_01", value); } }
            public System.DateTime SYS_DATUM_02 { get { return Get<System.DateTime>("SYS_DATUM_02"); } set { Set("SYS_DATUM_02", value); } }
            public System.DateTime SYS_DATUM_03 { get { return Get<System.DateTime>("SYS_DATUM_03"); } set { Set("SYS_DATUM_03", value); } }
            public System.DateTime SYS_DATUM_04 { get { return Get<System.DateTime>("SYS_DATUM_04"); } set { Set("SYS_DATUM_04", value); } }
            public System.DateTime SYS_DATUM_05 { get { return Get<System.DateTime>("SYS_DATUM_05"); } set { Set("SYS_DATUM_05", value); } }
            public string SYS_STRING_01 { get { return Get<string>("SYS_STRING_01"); } set { Set("SYS_STRING_01", value); } }
            public string SYS_STRING_02 { get { return Get<string>("SYS_STRING_02"); } set { Set("SYS_STRING_02", value); } }
            public string SYS_STRING_03 { get { return Get<string>("SYS_STRING_03"); } set { Set("SYS_STRING_03", value); } }
            public string SYS_STRING_04 { get { return Get<string>("SYS_STRING_04"); } set { Set("SYS_STRING_04", value); } }
            public string SYS_STRING_05 { get { return Get<string>("SYS_STRING_05"); } set { Set("SYS_STRING_05", value); } }
            public string SYS_STRING_06 { get { return Get<string>("SYS_STRING_06"); } set { Set("SYS_STRING_06", value); } }
            public string SYS_STRING_07 { get { return Get<string>("SYS_STRING_07"); } set { Set("SYS_STRING_07", value); } }
            public string SYS_STRING_08 { get { return Get<string>("SYS_STRING_08"); } set { Set("SYS_STRING_08", value); } }
            public string SYS_STRING_09 { get { return Get<string>("SYS_STRING_09"); } set { Set("SYS_STRING_09", value); } }
            public string SYS_STRING_10 { get { return Get<string>("SYS_STRING_10"); } set { Set("SYS_STRING_10", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }
            public string UST_ID { get { return Get<string>("UST_ID"); } set { Set("UST_ID", value); } }
            public string VERWENDUNGSZWECK { get { return Get<string>("VERWENDUNGSZWECK"); } set { Set("VERWENDUNGSZWECK", value); } }
            public string WKZ { get { return Get<string>("WKZ"); } set { Set("WKZ", value); } }
            public int ZKZ { get { return Get<int>("ZKZ"); } set { Set("ZKZ", value); } }

            public bool IsAUFTR_NR_Null() { return IsNull("AUFTR_NR_"); }
            public void SetAUFTR_NR_Null() { SetNull("AUFTR_NR_"); }
            public bool IsBANKKONTONull() { return IsNull("BANKKONTO"); }
            public void SetBANKKONTONull() { SetNull("BANKKONTO"); }
            public bool IsBELEGARTNull() { return IsNull("BELEGART"); }
            public void SetBELEGARTNull() { SetNull("BELEGART"); }
            public bool IsBELEGDATUMNull() { return IsNull("BELEGDATUM"); }
            public void SetBELEGDATUMNull() { SetNull("BELEGDATUM"); }
            public bool IsBELEGFELD1Null() { return IsNull("BELEGFELD1"); }
            public void SetBELEGFELD1Null() { SetNull("BELEGFELD1"); }
            public bool IsBELEGFELD2Null() { return IsNull("BELEGFELD2"); }
            public void SetBELEGFELD2Null() { SetNull("BELEGFELD2"); }
            public bool IsBKZNull() { return IsNull("BKZ"); }
            public void SetBKZNull() { SetNull("BKZ"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsEING_DATUMNull() { return IsNull("EING_DATUM"); }
            public void SetEING_DATUMNull() { SetNull("EING_DATUM"); }
            public bool IsFAELLIGKEITNull() { return IsNull("FAELLIGKEIT"); }
            public void SetFAELLIGKEITNull() { SetNull("FAELLIGKEIT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsGKONTO_BEZ_Null() { return IsNull("GKONTO_BEZ_"); }
            public void SetGKONTO_BEZ_Null() { SetNull("GKONTO_BEZ_"); }
            public bool IsKONTONull() { return IsNull("KONTO"); }
            public void SetKONTONull() { SetNull("KONTO"); }
            public bool IsKONTO_BEZ_Null() { return IsNull("KONTO_BEZ_"); }
            public void SetKONTO_BEZ_Null() { SetNull("KONTO_BEZ_"); }
            public bool IsKOST1Null() { return IsNull("KOST1"); }
            public void SetKOST1Null() { SetNull("KOST1"); }
            public bool IsKOST2Null() { return IsNull("KOST2"); }
            public void SetKOST2Null() { SetNull("KOST2"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
            public bool IsKOST_1_BEZ_Null() { return IsNull("KOST_1_BEZ_"); }
            public void SetKOST_1_BEZ_Null() { SetNull("KOST_1_BEZ_"); }
            public bool IsKOST_2_BEZ_Null() { return IsNull("KOST_2_BEZ_"); }
            public void SetKOST_2_BEZ_Null() { SetNull("KOST_2_BEZ_"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsLEISTUNGSDATUMNull() { return IsNull("LEISTUNGSDATUM"); }
            public void SetLEISTUNGSDATUMNull() { SetNull("LEISTUNGSDATUM"); }
            public bool IsMW1Null() { return IsNull("MW1"); }
            public void SetMW1Null() { SetNull("MW1"); }
            public bool IsMW2Null() { return IsNull("MW2"); }
            public void SetMW2Null() { SetNull("MW2"); }
            public bool IsMWSTNull() { return IsNull("MWST"); }
            public void SetMWSTNull() { SetNull("MWST"); }
            public bool IsMWST_BETRAG_1Null() { return IsNull("MWST_BETRAG_1"); }
            public void SetMWST_BETRAG_1Null() { SetNull("MWST_BETRAG_1"); }
            public bool IsMWST_BETRAG_2Null() { return IsNull("MWST_BETRAG_2"); }
            public void SetMWST_BETRAG_2Null() { SetNull("MWST_BETRAG_2"); }
            public bool IsNETTONull() { return IsNull("NETTO"); }
            public void SetNETTONull() { SetNull("NETTO"); }
            public bool IsN_TNull() { return IsNull("N_T"); }
            public void SetN_TNull() { SetNull("N_T"); }
            public bool IsRANull() { return IsNull("RA"); }
            public void SetRANull() { SetNull("RA"); }
            public bool IsRG_ARTNull() { return IsNull("RG_ART"); }
            public void SetRG_ARTNull() { SetNull("RG_ART"); }
            public bool IsSANull() { return IsNull("SA"); }
            public void SetSANull() { SetNull("SA"); }
            public bool IsSHNull() { return IsNull("SH"); }
            public void SetSHNull() { SetNull("SH"); }
            public bool IsSK_FRISTNull() { return IsNull("SK_FRIST"); }
            public void SetSK_FRISTNull() { SetNull("SK_FRIST"); }
            public bool IsSK_PERCENTNull() { return IsNull("SK_PERCENT"); }
            public void SetSK_PERCENTNull() { SetNull("SK_PERCENT"); }
            public bool IsSK_SKONTOABZUGNull() { return IsNull("SK_SKONTOABZUG"); }
            public void SetSK_SKONTOABZUGNull() { SetNull("SK_SKONTOABZUG"); }
            public bool IsSK_TNull() { return IsNull("SK_T"); }
            public void SetSK_TNull() { SetNull("SK_T"); }
            public bool IsSL_BUNull() { return IsNull("SL_BU"); }
            public void SetSL_BUNull() { SetNull("SL_BU"); }
            public bool IsSYS_DATUM_01Null() { return IsNull("SYS_DATUM_01"); }
            public void SetSYS_DATUM_01Null() { SetNull("SYS_DATUM_01"); }
            public bool IsSYS_DATUM_02Null() { return IsNull("SYS_DATUM_02"); }
            public void SetSYS_DATUM_02Null() { SetNull("SYS_DATUM_02"); }
            public bool IsSYS_DATUM_03Null() { return IsNull("SYS_DATUM_03"); }
            public void SetSYS_DATUM_03Null() { SetNull("SYS_DATUM_03"); }
            public bool IsSYS_DATUM_04Null() { return IsNull("SYS_DATUM_04"); }
            public void SetSYS_DATUM_04Null() { SetNull("SYS_DATUM_04"); }
            public bool IsSYS_DATUM_05Null() { return IsNull("SYS_DATUM_05"); }
            public void SetSYS_DATUM_05Null() { SetNull("SYS_DATUM_05"); }
            public bool IsSYS_STRING_01Null() { return IsNull("SYS_STRING_01"); }
            public void SetSYS_STRING_01Null() { SetNull("SYS_STRING_01"); }
            public bool IsSYS_STRING_02Null() { return IsNull("SYS_STRING_02"); }
            public void SetSYS_STRING_02Null() { SetNull("SYS_STRING_02"); }
            public bool IsSYS_STRING_03Null() { return IsNull("SYS_STRING_03"); }
            public void SetSYS_STRING_03Null() { SetNull("SYS_STRING_03"); }
            public bool IsSYS_STRING_04Null() { return IsNull("SYS_STRING_04"); }
            public void SetSYS_STRING_04Null() { SetNull("SYS_STRING_04"); }
            public bool IsSYS_STRING_05Null() { return IsNull("SYS_STRING_05"); }
            public void SetSYS_STRING_05Null() { SetNull("SYS_STRING_05"); }
            public bool IsSYS_STRING_06Null() { return IsNull("SYS_STRING_06"); }
            public void SetSYS_STRING_06Null() { SetNull("SYS_STRING_06"); }
            public bool IsSYS_STRING_07Null() { return IsNull("SYS_STRING_07"); }
            public void SetSYS_STRING_07Null() { SetNull("SYS_STRING_07"); }
            public bool IsSYS_STRING_08Null() { return IsNull("SYS_STRING_08"); }
            public void SetSYS_STRING_08Null() { SetNull("SYS_STRING_08"); }
            public bool IsSYS_STRING_09Null() { return IsNull("SYS_STRING_09"); }
            public void SetSYS_STRING_09Null() { SetNull("SYS_STRING_09"); }
            public bool IsSYS_STRING_10Null() { return IsNull("SYS_STRING_10"); }
            public void SetSYS_STRING_10Null() { SetNull("SYS_STRING_10"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public bool IsUST_IDNull() { return IsNull("UST_ID"); }
            public void SetUST_IDNull() { SetNull("UST_ID"); }
            public bool IsVERWENDUNGSZWECKNull() { return IsNull("VERWENDUNGSZWECK"); }
            public void SetVERWENDUNGSZWECKNull() { SetNull("VERWENDUNGSZWECK"); }
            public bool IsWKZNull() { return IsNull("WKZ"); }
            public void SetWKZNull() { SetNull("WKZ"); }
            public bool IsZKZNull() { return IsNull("ZKZ"); }
            public void SetZKZNull() { SetNull("ZKZ"); }
        }

        public partial class SYS_BU_SPLITDataTable : DbTable<SYS_BU_SPLITRow>
        {
            public SYS_BU_SPLITDataTable() : base("SYS_BU_SPLIT") { }

            protected override void InitColumns()
            {
                Col("BELEGFELD2", typeof(string));
                Col("BRUTTO", typeof(double));
                Col("BUCHFLAG", typeof(int));
                Col("BUTEXT", typeof(string));
                Col("BU_SLPIT_GUID", typeof(string));
                Col("ERSTELLT", typeof(System.DateTime));
                Col("GKONTO", typeof(long));
                Col("GKONTO_BEZ_", typeof(string));
                Col("HEFT_ID", typeof(string));
                Col("KOST1", typeof(string));
                Col("KOST2", typeof(string));
                Col("KOSTMENGE", typeof(string));
                Col("KOST_1_BEZ_", typeof(string));
                Col("KOST_2_BEZ_", typeof(string));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("KUERZEL", typeof(string));
                Col("LEISTUNGSDATUM", typeof(System.DateTime));
                Col("MWST", typeof(double));
                Col("NETTO", typeof(double));
                Col("POS", typeof(int));
                Col("SL_BU", typeof(string));
                Col("SPLITNR", typeof(int));
                Col("SYS_DATUM_01", typeof(System.DateTime));
                Col("SYS_DATUM_02", typeof(System.DateTime));
                Col("SYS_DATUM_03", typeof(System.DateTime));
                Col("SYS_DATUM_04", typeof(System.DateTime));
                Col("SYS_DATUM_05", typeof(System.DateTime));
                Col("SYS_STRING_01", typeof(string));
                Col("SYS_STRING_02", typeof(string));
                Col("SYS_STRING_03", typeof(string));
                Col("SYS_STRING_04", typeof(string));
                Col("SYS_STRING_05", typeof(string));
                Col("SYS_STRING_06", typeof(string));
                Col("SYS_STRING_07", typeof(string));
                Col("SYS_STRING_08", typeof(string));
                Col("SYS_STRING_09", typeof(string));
                Col("SYS_STRING_10", typeof(string));
                Col("UKNR", typeof(int));
                Col("WF_ID", typeof(string));
            }

            public DataColumn BELEGFELD2Column { get { return Columns["BELEGFELD2"]; } }
            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn BUCHFLAGColumn { get { return Columns["BUCHFLAG"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn BU_SLPIT_GUIDColumn { get { return Columns["BU_SLPIT_GUID"]; } }
            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn GKONTO_BEZ_Column { get { return Columns["GKONTO_BEZ_"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KOST1Column { get { return Columns["KOST1"]; } }
            public DataColumn KOST2Column { get { return Columns["KOST2"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }
            public DataColumn KOST_1_BEZ_Column { get { return Columns["KOST_1_BEZ_"]; } }
            public DataColumn KOST_2_BEZ_Column { get { return Columns["KOST_2_BEZ_"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn KUERZELColumn { get { return Columns["KUERZEL"]; } }
            public DataColumn LEISTUNGSDATUMColumn { get { return Columns["LEISTUNGSDATUM"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn POSColumn { get { return Columns["POS"]; } }
            public DataColumn SL_BUColumn { get { return Columns["SL_BU"]; } }
            public DataColumn SPLITNRColumn { get { return Columns["SPLITNR"]; } }
            public DataColumn SYS_DATUM_01Column { get { return Columns["SYS_DATUM_01"]; } }
            public DataColumn SYS_DATUM_02Column { get { return Columns["SYS_DATUM_02"]; } }
            public DataColumn SYS_DATUM_03Column { get { return Columns["SYS_DATUM_03"]; } }
            public DataColumn SYS_DATUM_04Column { get { return Columns["SYS_DATUM_04"]; } }
            public DataColumn SYS_DATUM_05Column { get { return Columns["SYS_DATUM_05"]; } }
            public DataColumn SYS_STRING_01Column { get { return Columns["SYS_STRING_01"]; } }
            public DataColumn SYS_STRING_02Column { get { return Columns["SYS_STRING_02"]; } }
            public DataColumn SYS_STRING_03Column { get { return Columns["SYS_STRING_03"]; } }
            public DataColumn SYS_STRING_04Column { get { return Columns["SYS_STRING_04"]; } }
            public DataColumn SYS_STRING_05Column { get { return Columns["SYS_STRING_05"]; } }
            public DataColumn SYS_STRING_06Column { get { return Columns["SYS_STRING_06"]; } }
            public DataColumn SYS_STRING_07Column { get { return Columns["SYS_STRING_07"]; } }
            public DataColumn SYS_STRING_08Column { get { return Columns["SYS_STRING_08"]; } }
            public DataColumn SYS_STRING_09Column { get { return Columns["SYS_STRING_09"]; } }
            public DataColumn SYS_STRING_10Column { get { return Columns["SYS_STRING_10"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }
            public DataColumn WF_IDColumn { get { return Columns["WF_ID"]; } }

            public SYS_BU_SPLITRow NewSYS_BU_SPLITRow() { return (SYS_BU_SPLITRow)NewRow(); }
            public void AddSYS_BU_SPLITRow(SYS_BU_SPLITRow row) { Rows.Add(row); }
            public void RemoveSYS_BU_SPLITRow(SYS_BU_SPLITRow row) { Rows.Remove(row); }
        }

        public partial class SYS_BU_SPLITRow : DbRow
        {
            internal SYS_BU_SPLITRow(DataRowBuilder rb) : base(rb) { }

            public string BELEGFELD2 { get { return Get<string>("BELEGFELD2"); } set { Set("BELEGFELD2", value); } }
            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public int BUCHFLAG { get { return Get<int>("BUCHFLAG"); } set { Set("BUCHFLAG", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public string BU_SLPIT_GUID { get { return Get<string>("BU_SLPIT_GUID"); } set { Set("BU_SLPIT_GUID", value); } }
            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string GKONTO_BEZ_ { get { return Get<string>("GKONTO_BEZ_"); } set { Set("GKONTO_BEZ_", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public string KOST1 { get { return Get<string>("KOST1"); } set { Set("KOST1", value); } }
            public string KOST2 { get { return Get<string>("KOST2"); } set { Set("KOST2", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }
            public string KOST_1_BEZ_ { get { return Get<string>("KOST_1_BEZ_"); } set { Set("KOST_1_BEZ_", value); } }
            public string KOST_2_BEZ_ { get { return Get<string>("KOST_2_BEZ_"); } set { Set("KOST_2_BEZ_", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public string KUERZEL { get { return Get<string>("KUERZEL"); } set { Set("KUERZEL", value); } }
            public System.DateTime LEISTUNGSDATUM { get { return Get<System.DateTime>("LEISTUNGSDATUM"); } set { Set("LEISTUNGSDATUM", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public int POS { get { return Get<int>("POS"); } set { Set("POS", value); } }
            public string SL_BU { get { return Get<string>("SL_BU"); } set { Set("SL_BU", value); } }
            public int SPLITNR { get { return Get<int>("SPLITNR"); } set { Set("SPLITNR", value); } }
            public System.DateTime SYS_DATUM_01 { get { return Get<System.DateTime>("SYS_DATUM_01"); } set { Set("SYS_DATUM_01", value); } }
            public System.DateTime SYS_DATUM_02 { get { return Get<System.DateTime>("SYS_DATUM_02"); } set { Set("SYS_DATUM_02", value); } }
            public System.DateTime SYS_DATUM_03 { get { return Get<System.DateTime>("SYS_DATUM_03"); } set { Set("SYS_DATUM_03", value); } }
            public System.DateTime SYS_DATUM_04 { get { return Get<System.DateTime>("SYS_DATUM_04"); } set { Set("SYS_DATUM_04", value); } }
            public System.DateTime SYS_DATUM_05 { get { return Get<System.DateTime>("SYS_DATUM_05"); } set { Set("SYS_DATUM_05", value); } }
            public string SYS_STRING_01 { get { return Get<string>("SYS_STRING_01"); } set { Set("SYS_STRING_01", value); } }
            public string SYS_STRING_02 { get { return Get<string>("SYS_STRING_02"); } set { Set("SYS_STRING_02", value); } }
            public string SYS_STRING_03 { get { return Get<string>("SYS_STRING_03"); } set { Set("SYS_STRING_03", value); } }
            public string SYS_STRING_04 { get { return Get<string>("SYS_STRING_04"); } set { Set("SYS_STRING_04", value); } }
            public string SYS_STRING_05 { get { return Get<string>("SYS_STRING_05"); } set { Set("SYS_STRING_05", value); } }
            public string SYS_STRING_06 { get { return Get<string>("SYS_STRING_06"); } set { Set("SYS_STRING_06", value); } }
            public string SYS_STRING_07 { get { return Get<string>("SYS_STRING_07"); } set { Set("SYS_STRING_07", value); } }
            public string SYS_STRING_08 { get { return Get<string>("SYS_STRING_08"); } set { Set("SYS_STRING_08", value); } }
            public string SYS_STRING_09 { get { return Get<string>("SYS_STRING_09"); } set { Set("SYS_STRING_09", value); } }
            public string SYS_STRING_10 { get { return Get<string>("SYS_STRING_10"); } set { Set("SYS_STRING_10", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }
            public string WF_ID { get { return Get<string>("WF_ID"); } set { Set("WF_ID", value); } }

            public bool IsBELEGFELD2Null() { return IsNull("BELEGFELD2"); }
            public void SetBELEGFELD2Null() { SetNull("BELEGFELD2"); }
            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsBUCHFLAGNull() { return IsNull("BUCHFLAG"); }
            public void SetBUCHFLAGNull() { SetNull("BUCHFLAG"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsBU_SLPIT_GUIDNull() { return IsNull("BU_SLPIT_GUID"); }
            public void SetBU_SLPIT_GUIDNull() { SetNull("BU_SLPIT_GUID"); }
            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsGKONTO_BEZ_Null() { return IsNull("GKONTO_BEZ_"); }
            public void SetGKONTO_BEZ_Null() { SetNull("GKONTO_BEZ_"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKOST1Null() { return IsNull("KOST1"); }
            public void SetKOST1Null() { SetNull("KOST1"); }
            public bool IsKOST2Null() { return IsNull("KOST2"); }
            public void SetKOST2Null() { SetNull("KOST2"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
            public bool IsKOST_1_BEZ_Null() { return IsNull("KOST_1_BEZ_"); }
            public void SetKOST_1_BEZ_Null() { SetNull("KOST_1_BEZ_"); }
            public bool IsKOST_2_BEZ_Null() { return IsNull("KOST_2_BEZ_"); }
            public void SetKOST_2_BEZ_Null() { SetNull("KOST_2_BEZ_"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsKUERZELNull() { return IsNull("KUERZEL"); }
            public void SetKUERZELNull() { SetNull("KUERZEL"); }
            public bool IsLEISTUNGSDATUMNull() { return IsNull("LEISTUNGSDATUM"); }
            public void SetLEISTUNGSDATUMNull() { SetNull("LEISTUNGSDATUM"); }
            public bool IsMWSTNull() { return IsNull("MWST"); }
            public void SetMWSTNull() { SetNull("MWST"); }
            public bool IsNETTONull() { return IsNull("NETTO"); }
            public void SetNETTONull() { SetNull("NETTO"); }
            public bool IsPOSNull() { return IsNull("POS"); }
            public void SetPOSNull() { SetNull("POS"); }
            public bool IsSL_BUNull() { return IsNull("SL_BU"); }
            public void SetSL_BUNull() { SetNull("SL_BU"); }
            public bool IsSPLITNRNull() { return IsNull("SPLITNR"); }
            public void SetSPLITNRNull() { SetNull("SPLITNR"); }
            public bool IsSYS_DATUM_01Null() { return IsNull("SYS_DATUM_01"); }
            public void SetSYS_DATUM_01Null() { SetNull("SYS_DATUM_01"); }
            public bool IsSYS_DATUM_02Null() { return IsNull("SYS_DATUM_02"); }
            public void SetSYS_DATUM_02Null() { SetNull("SYS_DATUM_02"); }
            public bool IsSYS_DATUM_03Null() { return IsNull("SYS_DATUM_03"); }
            public void SetSYS_DATUM_03Null() { SetNull("SYS_DATUM_03"); }
            public bool IsSYS_DATUM_04Null() { return IsNull("SYS_DATUM_04"); }
            public void SetSYS_DATUM_04Null() { SetNull("SYS_DATUM_04"); }
            public bool IsSYS_DATUM_05Null() { return IsNull("SYS_DATUM_05"); }
            public void SetSYS_DATUM_05Null() { SetNull("SYS_DATUM_05"); }
            public bool IsSYS_STRING_01Null() { return IsNull("SYS_STRING_01"); }
            public void SetSYS_STRING_01Null() { SetNull("SYS_STRING_01"); }
            public bool IsSYS_STRING_02Null() { return IsNull("SYS_STRING_02"); }
            public void SetSYS_STRING_02Null() { SetNull("SYS_STRING_02"); }
            public bool IsSYS_STRING_03Null() { return IsNull("SYS_STRING_03"); }
            public void SetSYS_STRING_03Null() { SetNull("SYS_STRING_03"); }
            public bool IsSYS_STRING_04Null() { return IsNull("SYS_STRING_04"); }
            public void SetSYS_STRING_04Null() { SetNull("SYS_STRING_04"); }
            public bool IsSYS_STRING_05Null() { return IsNull("SYS_STRING_05"); }
            public void SetSYS_STRING_05Null() { SetNull("SYS_STRING_05"); }
            public bool IsSYS_STRING_06Null() { return IsNull("SYS_STRING_06"); }
            public void SetSYS_STRING_06Null() { SetNull("SYS_STRING_06"); }
            public bool IsSYS_STRING_07Null() { return IsNull("SYS_STRING_07"); }
            public void SetSYS_STRING_07Null() { SetNull("SYS_STRING_07"); }
            public bool IsSYS_STRING_08Null() { return IsNull("SYS_STRING_08"); }
            public void SetSYS_STRING_08Null() { SetNull("SYS_STRING_08"); }
            public bool IsSYS_STRING_09Null() { return IsNull("SYS_STRING_09"); }
            public void SetSYS_STRING_09Null() { SetNull("SYS_STRING_09"); }
            public bool IsSYS_STRING_10Null() { return IsNull("SYS_STRING_10"); }
            public void SetSYS_STRING_10Null() { SetNull("SYS_STRING_10"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public bool IsWF_IDNull() { return IsNull("WF_ID"); }
            public void SetWF_IDNull() { SetNull("WF_ID"); }
            public SYS_BU_MAINRow SYS_BU_MAINRow { get { return (SYS_BU_MAINRow)GetParentRow(Table.DataSet.Relations["SYS_BU_MAIN_SYS_BU_SPLIT"]); } set { SetParentRow(value, Table.DataSet.Relations["SYS_BU_MAIN_SYS_BU_SPLIT"]); } }
        }

        public partial class SYS_BU_SPLIT_ARCDataTable : DbTable<SYS_BU_SPLIT_ARCRow>
        {
            public SYS_BU_SPLIT_ARCDataTable() : base("SYS_BU_SPLIT_ARC") { }

            protected override void InitColumns()
            {
                Col("BELEGFELD2", typeof(string));
                Col("BRUTTO", typeof(double));
                Col("BUCHFLAG", typeof(int));
                Col("BUTEXT", typeof(string));
                Col("BU_SLPIT_GUID", typeof(string));
                Col("ERSTELLT", typeof(System.DateTime));
                Col("GKONTO", typeof(long));
                Col("GKONTO_BEZ_", typeof(string));
                Col("HEFT_ID", typeof(string));
                Col("KOST1", typeof(string));
                Col("KOST2", typeof(string));
                Col("KOSTMENGE", typeof(string));
                Col("KOST_1_BEZ_", typeof(string));
                Col("KOST_2_BEZ_", typeof(string));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("KUERZEL", typeof(string));
                Col("LEISTUNGSDATUM", typeof(System.DateTime));
                Col("MWST", typeof(double));
                Col("NETTO", typeof(double));
                Col("POS", typeof(int));
                Col("SL_BU", typeof(string));
                Col("SPLITNR", typeof(int));
                Col("SYS_DATUM_01", typeof(System.DateTime));
                Col("SYS_DATUM_02", typeof(System.DateTime));
                Col("SYS_DATUM_03", typeof(System.DateTime));
                Col("SYS_DATUM_04", typeof(System.DateTime));
                Col("SYS_DATUM_05", typeof(System.DateTime));
                Col("SYS_STRING_01", typeof(string));
                Col("SYS_STRING_02", typeof(string));
                Col("SYS_STRING_03", typeof(string));
                Col("SYS_STRING_04", typeof(string));
                Col("SYS_STRING_05", typeof(string));
                Col("SYS_STRING_06", typeof(string));
                Col("SYS_STRING_07", typeof(string));
                Col("SYS_STRING_08", typeof(string));
                Col("SYS_STRING_09", typeof(string));
                Col("SYS_STRING_10", typeof(string));
                Col("UKNR", typeof(int));
                Col("WF_ID", typeof(string));
            }

            public DataColumn BELEGFELD2Column { get { return Columns["BELEGFELD2"]; } }
            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn BUCHFLAGColumn { get { return Columns["BUCHFLAG"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn BU_SLPIT_GUIDColumn { get { return Columns["BU_SLPIT_GUID"]; } }
            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn GKONTO_BEZ_Column { get { return Columns["GKONTO_BEZ_"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KOST1Column { get { return Columns["KOST1"]; } }
            public DataColumn KOST2Column { get { return Columns["KOST2"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }
            public DataColumn KOST_1_BEZ_Column { get { return Columns["KOST_1_BEZ_"]; } }
            public DataColumn KOST_2_BEZ_Column { get { return Columns["KOST_2_BEZ_"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn KUERZELColumn { get { return Columns["KUERZEL"]; } }
            public DataColumn LEISTUNGSDATUMColumn { get { return Columns["LEISTUNGSDATUM"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn POSColumn { get { return Columns["POS"]; } }
            public DataColumn SL_BUColumn { get { return Columns["SL_BU"]; } }
            public DataColumn SPLITNRColumn { get { return Columns["SPLITNR"]; } }
            public DataColumn SYS_DATUM_01Column { get { return Columns["SYS_DATUM_01"]; } }
            public DataColumn SYS_DATUM_02Column { get { return Columns["SYS_DATUM_02"]; } }
            public DataColumn SYS_DATUM_03Column { get { return Columns["SYS_DATUM_03"]; } }
            public DataColumn SYS_DATUM_04Column { get { return Columns["SYS_DATUM_04"]; } }
            public DataColumn SYS_DATUM_05Column { get { return Columns["SYS_DATUM_05"]; } }
            public DataColumn SYS_STRING_01Column { get { return Columns["SYS_STRING_01"]; } }
            public DataColumn SYS_STRING_02Column { get { return Columns["SYS_STRING_02"]; } }
            public DataColumn SYS_STRING_03Column { get { return Columns["SYS_STRING_03"]; } }
            public DataColumn SYS_STRING_04Column { get { return Columns["SYS_STRING_04"]; } }
            public DataColumn SYS_STRING_05Column { get { return Columns["SYS_STRING_05"]; } }
            public DataColumn SYS_STRING_06Column { get { return Columns["SYS_STRING_06"]; } }
            public DataColumn SYS_STRING_07Column { get { return Columns["SYS_STRING_07"]; } }
            public DataColumn SYS_STRING_08Column { get { return Columns["SYS_STRING_08"]; } }
            public DataColumn SYS_STRING_09Column { get { return Columns["SYS_STRING_09"]; } }
            public DataColumn SYS_STRING_10Column { get { return Columns["SYS_STRING_10"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }
            public DataColumn WF_IDColumn { get { return Columns["WF_ID"]; } }

            public SYS_BU_SPLIT_ARCRow NewSYS_BU_SPLIT_ARCRow() { return (SYS_BU_SPLIT_ARCRow)NewRow(); }
            public void AddSYS_BU_SPLIT_ARCRow(SYS_BU_SPLIT_ARCRow row) { Rows.Add(row); }
            public void RemoveSYS_BU_SPLIT_ARCRow(SYS_BU_SPLIT_ARCRow row) { Rows.Remove(row); }
        }

        public partial class SYS_BU_SPLIT_ARCRow : DbRow
        {
            internal SYS_BU_SPLIT_ARCRow(DataRowBuilder rb) : base(rb) { }

            public string BELEGFELD2 { get { return Get<string>("BELEGFELD2"); } set { Set("BELEGFELD2", value); } }
            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public int BUCHFLAG { get { return Get<int>("BUCHFLAG"); } set { Set("BUCHFLAG", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public string BU_SLPIT_GUID { get { return Get<string>("BU_SLPIT_GUID"); } set { Set("BU_SLPIT_GUID", value); } }
            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string GKONTO_BEZ_ { get { return Get<string>("GKONTO_BEZ_"); } set { Set("GKONTO_BEZ_", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public string KOST1 { get { return Get<string>("KOST1"); } set { Set("KOST1", value); } }
            public string KOST2 { get { return Get<string>("KOST2"); } set { Set("KOST2", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }
            public string KOST_1_BEZ_ { get { return Get<string>("KOST_1_BEZ_"); } set { Set("KOST_1_BEZ_", value); } }
            public string KOST_2_BEZ_ { get { return Get<string>("KOST_2_BEZ_"); } set { Set("KOST_2_BEZ_", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public string KUERZEL { get { return Get<string>("KUERZEL"); } set { Set("KUERZEL", value); } }
            public System.DateTime LEISTUNGSDATUM { get { return Get<System.DateTime>("LEISTUNGSDATUM"); } set { Set("LEISTUNGSDATUM", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public int POS { get { return Get<int>("POS"); } set { Set("POS", value); } }
            public string SL_BU { get { return Get<string>("SL_BU"); } set { Set("SL_BU", value); } }
            public int SPLITNR { get { return Get<int>("SPLITNR"); } set { Set("SPLITNR", value); } }
            public System.DateTime SYS_DATUM_01 { get { return Get<System.DateTime>("SYS_DATUM_01"); } set { Set("SYS_DATUM_01", value); } }
            public System.DateTime SYS_DATUM_02 { get { return Get<System.DateTime>("SYS_DATUM_02"); } set { Set("SYS_DATUM_02", value); } }
            public System.DateTime SYS_DATUM_03 { get { return Get<System.DateTime>("SYS_DATUM_03"); } set { Set("SYS_DATUM_03", value); } }
            public System.DateTime SYS_DATUM_04 { get { return Get<System.DateTime>("SYS_DATUM_04"); } set { Set("SYS_DATUM_04", value); } }
            public System.DateTime SYS_DATUM_05 { get { return Get<System.DateTime>("SYS_DATUM_05"); } set { Set("SYS_DATUM_05", value); } }
            public string SYS_STRING_01 { get { return Get<string>("SYS_STRING_01"); } set { Set("SYS_STRING_01", value); } }
            public string SYS_STRING_02 { get { return Get<string>("SYS_STRING_02"); } set { Set("SYS_STRING_02", value); } }
            public string SYS_STRING_03 { get { return Get<string>("SYS_STRING_03"); } set { Set("SYS_STRING_03", value); } }
            public string SYS_STRING_04 { get { return Get<string>("SYS_STRING_04"); } set { Set("SYS_STRING_04", value); } }
            public string SYS_STRING_05 { get { return Get<string>("SYS_STRING_05"); } set { Set("SYS_STRING_05", value); } }
            public string SYS_STRING_06 { get { return Get<string>("SYS_STRING_06"); } set { Set("SYS_STRING_06", value); } }
            public string SYS_STRING_07 { get { return Get<string>("SYS_STRING_07"); } set { Set("SYS_STRING_07", value); } }
            public string SYS_STRING_08 { get { return Get<string>("SYS_STRING_08"); } set { Set("SYS_STRING_08", value); } }
            public string SYS_STRING_09 { get { return Get<string>("SYS_STRING_09"); } set { Set("SYS_STRING_09", value); } }
            public string SYS_STRING_10 { get { return Get<string>("SYS_STRING_10"); } set { Set("SYS_STRING_10", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }
            public string WF_ID { get { return Get<string>("WF_ID"); } set { Set("WF_ID", value); } }

            public bool IsBELEGFELD2Null() { return IsNull("BELEGFELD2"); }
            public void SetBELEGFELD2Null() { SetNull("BELEGFELD2"); }
            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsBUCHFLAGNull() { return IsNull("BUCHFLAG"); }
            public void SetBUCHFLAGNull() { SetNull("BUCHFLAG"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsBU_SLPIT_GUIDNull() { return IsNull("BU_SLPIT_GUID"); }
            public void SetBU_SLPIT_GUIDNull() { SetNull("BU_SLPIT_GUID"); }
            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsGKONTO_BEZ_Null() { return IsNull("GKONTO_BEZ_"); }
            public void SetGKONTO_BEZ_Null() { SetNull("GKONTO_BEZ_"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKOST1Null() { return IsNull("KOST1"); }
            public void SetKOST1Null() { SetNull("KOST1"); }
            public bool IsKOST2Null() { return IsNull("KOST2"); }
            public void SetKOST2Null() { SetNull("KOST2"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
            public bool IsKOST_1_BEZ_Null() { return IsNull("KOST_1_BEZ_"); }
            public void SetKOST_1_BEZ_Null() { SetNull("KOST_1_BEZ_"); }
            public bool IsKOST_2_BEZ_Null() { return IsNull("KOST_2_BEZ_"); }
            public void SetKOST_2_BEZ_Null() { SetNull("KOST_2_BEZ_"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsKUERZELNull() { return IsNull("KUERZEL"); }
            public void SetKUERZELNull() { SetNull("KUERZEL"); }
            public bool IsLEISTUNGSDATUMNull() { return IsNull("LEISTUNGSDATUM"); }
            public void SetLEISTUNGSDATUMNull() { SetNull("LEISTUNGSDATUM"); }
            public bool IsMWSTNull() { return IsNull("MWST"); }
            public void SetMWSTNull() { SetNull("MWST"); }
            public bool IsNETTONull() { return IsNull("NETTO"); }
            public void SetNETTONull() { SetNull("NETTO"); }
            public bool IsPOSNull() { return IsNull("POS"); }
            public void SetPOSNull() { SetNull("POS"); }
            public bool IsSL_BUNull() { return IsNull("SL_BU"); }
            public void SetSL_BUNull() { SetNull("SL_BU"); }
            public bool IsSPLITNRNull() { return IsNull("SPLITNR"); }
            public void SetSPLITNRNull() { SetNull("SPLITNR"); }
            public bool IsSYS_DATUM_01Null() { return IsNull("SYS_DATUM_01"); }
            public void SetSYS_DATUM_01Null() { SetNull("SYS_DATUM_01"); }
            public bool IsSYS_DATUM_02Null() { return IsNull("SYS_DATUM_02"); }
            public void SetSYS_DATUM_02Null() { SetNull("SYS_DATUM_02"); }
            public bool IsSYS_DATUM_03Null() { return IsNull("SYS_DATUM_03"); }
            public void SetSYS_DATUM_03Null() { SetNull("SYS_DATUM_03"); }
            public bool IsSYS_DATUM_04Null() { return IsNull("SYS_DATUM_04"); }
            public void SetSYS_DATUM_04Null() { SetNull("SYS_DATUM_04"); }
            public bool IsSYS_DATUM_05Null() { return IsNull("SYS_DATUM_05"); }
            public void SetSYS_DATUM_05Null() { SetNull("SYS_DATUM_05"); }
            public bool IsSYS_STRING_01Null() { return IsNull("SYS_STRING_01"); }
            public void SetSYS_STRING_01Null() { SetNull("SYS_STRING_01"); }
            public bool IsSYS_STRING_02Null() { return IsNull("SYS_STRING_02"); }
            public void SetSYS_STRING_02Null() { SetNull("SYS_STRING_02"); }
            public bool IsSYS_STRING_03Null() { return IsNull("SYS_STRING_03"); }
            public void SetSYS_STRING_03Null() { SetNull("SYS_STRING_03"); }
            public bool IsSYS_STRING_04Null() { return IsNull("SYS_STRING_04"); }
            public void SetSYS_STRING_04Null() { SetNull("SYS_STRING_04"); }
            public bool IsSYS_STRING_05Null() { return IsNull("SYS_STRING_05"); }
            public void SetSYS_STRING_05Null() { SetNull("SYS_STRING_05"); }
            public bool IsSYS_STRING_06Null() { return IsNull("SYS_STRING_06"); }
            public void SetSYS_STRING_06Null() { SetNull("SYS_STRING_06"); }
            public bool IsSYS_STRING_07Null() { return IsNull("SYS_STRING_07"); }
            public void SetSYS_STRING_07Null() { SetNull("SYS_STRING_07"); }
            public bool IsSYS_STRING_08Null() { return IsNull("SYS_STRING_08"); }
            public void SetSYS_STRING_08Null() { SetNull("SYS_STRING_08"); }
            public bool IsSYS_STRING_09Null() { return IsNull("SYS_STRING_09"); }
            public void SetSYS_STRING_09Null() { SetNull("SYS_STRING_09"); }
            public bool IsSYS_STRING_10Null() { return IsNull("SYS_STRING_10"); }
            public void SetSYS_STRING_10Null() { SetNull("SYS_STRING_10"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public bool IsWF_IDNull() { return IsNull("WF_ID"); }
            public void SetWF_IDNull() { SetNull("WF_ID"); }
        }

        public partial class Split_ViewDataTable : DbTable<Split_ViewRow>
        {
            public Split_ViewDataTable() : base("Split_View") { }

            protected override void InitColumns()
            {
                Col("BELEGFELD2", typeof(string));
                Col("BRUTTO", typeof(double));
                Col("BRUTTOVIEW", typeof(double));
                Col("BUCHFLAG", typeof(int));
                Col("BUTEXT", typeof(string));
                Col("BU_SLPIT_GUID", typeof(string));
                Col("ERSTELLT", typeof(System.DateTime));
                Col("GKONTO", typeof(long));
                Col("GKONTO_BEZ_", typeof(string));
                Col("HEFT_ID", typeof(string));
                Col("KOST1", typeof(string));
                Col("KOST2", typeof(string));
                Col("KOSTMENGE", typeof(string));
                Col("KOST_1_BEZ_", typeof(string));
                Col("KOST_2_BEZ_", typeof(string));
                Col("KUERZEL", typeof(string));
                Col("MWST", typeof(double));
                Col("NETTO", typeof(double));
                Col("NETTOVIEW", typeof(double));
                Col("POS", typeof(int));
                Col("SH", typeof(string));
                Col("SL_BU", typeof(string));
                Col("SPLITNR", typeof(int));
                Col("SYS_DATUM_01", typeof(System.DateTime));
                Col("SYS_DATUM_02", typeof(System.DateTime));
                Col("SYS_DATUM_03", typeof(System.DateTime));
                Col("SYS_DATUM_04", typeof(System.DateTime));
                Col("SYS_DATUM_05", typeof(System.DateTime));
                Col("SYS_STRING_01", typeof(string));
                Col("SYS_STRING_02", typeof(string));
                Col("SYS_STRING_03", typeof(string));
                Col("SYS_STRING_04", typeof(string));
                Col("SYS_STRING_05", typeof(string));
                Col("SYS_STRING_06", typeof(string));
                Col("SYS_STRING_07", typeof(string));
                Col("SYS_STRING_08", typeof(string));
                Col("SYS_STRING_09", typeof(string));
                Col("SYS_STRING_10", typeof(string));
                Col("UKNR", typeof(int));
                Col("WF_ID", typeof(string));
            }

            public DataColumn BELEGFELD2Column { get { return Columns["BELEGFELD2"]; } }
            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn BRUTTOVIEWColumn { get { return Columns["BRUTTOVIEW"]; } }
            public DataColumn BUCHFLAGColumn { get { return Columns["BUCHFLAG"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn BU_SLPIT_GUIDColumn { get { return Columns["BU_SLPIT_GUID"]; } }
            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn GKONTO_BEZ_Column { get { return Columns["GKONTO_BEZ_"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KOST1Column { get { return Columns["KOST1"]; } }
            public DataColumn KOST2Column { get { return Columns["KOST2"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }
            public DataColumn KOST_1_BEZ_Column { get { return Columns["KOST_1_BEZ_"]; } }
            public DataColumn KOST_2_BEZ_Column { get { return Columns["KOST_2_BEZ_"]; } }
            public DataColumn KUERZELColumn { get { return Columns["KUERZEL"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn NETTOVIEWColumn { get { return Columns["NETTOVIEW"]; } }
            public DataColumn POSColumn { get { return Columns["POS"]; } }
            public DataColumn SHColumn { get { return Columns["SH"]; } }
            public DataColumn SL_BUColumn { get { return Columns["SL_BU"]; } }
            public DataColumn SPLITNRColumn { get { return Columns["SPLITNR"]; } }
            public DataColumn SYS_DATUM_01Column { get { return Columns["SYS_DATUM_01"]; } }
            public DataColumn SYS_DATUM_02Column { get { return Columns["SYS_DATUM_02"]; } }
            public DataColumn SYS_DATUM_03Column { get { return Columns["SYS_DATUM_03"]; } }
            public DataColumn SYS_DATUM_04Column { get { return Columns["SYS_DATUM_04"]; } }
            public DataColumn SYS_DATUM_05Column { get { return Columns["SYS_DATUM_05"]; } }
            public DataColumn SYS_STRING_01Column { get { return Columns["SYS_STRING_01"]; } }
            public DataColumn SYS_STRING_02Column { get { return Columns["SYS_STRING_02"]; } }
            public DataColumn SYS_STRING_03Column { get { return Columns["SYS_STRING_03"]; } }
            public DataColumn SYS_STRING_04Column { get { return Columns["SYS_STRING_04"]; } }
            public DataColumn SYS_STRING_05Column { get { return Columns["SYS_STRING_05"]; } }
            public DataColumn SYS_STRING_06Column { get { return Columns["SYS_STRING_06"]; } }
            public DataColumn SYS_STRING_07Column { get { return Columns["SYS_STRING_07"]; } }
            public DataColumn SYS_STRING_08Column { get { return Columns["SYS_STRING_08"]; } }
            public DataColumn SYS_STRING_09Column { get { return Columns["SYS_STRING_09"]; } }
            public DataColumn SYS_STRING_10Column { get { return Columns["SYS_STRING_10"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }
            public DataColumn WF_IDColumn { get { return Columns["WF_ID"]; } }

            public Split_ViewRow NewSplit_ViewRow() { return (Split_ViewRow)NewRow(); }
            public void AddSplit_ViewRow(Split_ViewRow row) { Rows.Add(row); }
            public void RemoveSplit_ViewRow(Split_ViewRow row) { Rows.Remove(row); }
        }

        public partial class Split_ViewRow : DbRow
        {
            internal Split_ViewRow(DataRowBuilder rb) : base(rb) { }

            public string BELEGFELD2 { get { return Get<string>("BELEGFELD2"); } set { Set("BELEGFELD2", value); } }
            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public double BRUTTOVIEW { get { return Get<double>("BRUTTOVIEW"); } set { Set("BRUTTOVIEW", value); } }
            public int BUCHFLAG { get { return Get<int>("BUCHFLAG"); } set { Set("BUCHFLAG", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public string BU_SLPIT_GUID { get { return Get<string>("BU_SLPIT_GUID"); } set { Set("BU_SLPIT_GUID", value); } }
            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string GKONTO_BEZ_ { get { return Get<string>("GKONTO_BEZ_"); } set { Set("GKONTO_BEZ_", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public string KOST1 { get { return Get<string>("KOST1"); } set { Set("KOST1", value); } }
            public string KOST2 { get { return Get<string>("KOST2"); } set { Set("KOST2", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }
            public string KOST_1_BEZ_ { get { return Get<string>("KOST_1_BEZ_"); } set { Set("KOST_1_BEZ_", value); } }
            public string KOST_2_BEZ_ { get { return Get<string>("KOST_2_BEZ_"); } set { Set("KOST_2_BEZ_", value); } }
            public string KUERZEL { get { return Get<string>("KUERZEL"); } set { Set("KUERZEL", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public double NETTOVIEW { get { return Get<double>("NETTOVIEW"); } set { Set("NETTOVIEW", value); } }
            public int POS { get { return Get<int>("POS"); } set { Set("POS", value); } }
            public string SH { get { return Get<string>("SH"); } set { Set("SH", value); } }
            public string SL_BU { get { return Get<string>("SL_BU"); } set { Set("SL_BU", value); } }
            public int SPLITNR { get { return Get<int>("SPLITNR"); } set { Set("SPLITNR", value); } }
            public System.DateTime SYS_DATUM_01 { get { return Get<System.DateTime>("SYS_DATUM_01"); } set { Set("SYS_DATUM_01", value); } }
            public System.DateTime SYS_DATUM_02 { get { return Get<System.DateTime>("SYS_DATUM_02"); } set { Set("SYS_DATUM_02", value); } }
            public System.DateTime SYS_DATUM_03 { get { return Get<System.DateTime>("SYS_DATUM_03"); } set { Set("SYS_DATUM_03", value); } }
            public System.DateTime SYS_DATUM_04 { get { return Get<System.DateTime>("SYS_DATUM_04"); } set { Set("SYS_DATUM_04", value); } }
            public System.DateTime SYS_DATUM_05 { get { return Get<System.DateTime>("SYS_DATUM_05"); } set { Set("SYS_DATUM_05", value); } }
            public string SYS_STRING_01 { get { return Get<string>("SYS_STRING_01"); } set { Set("SYS_STRING_01", value); } }
            public string SYS_STRING_02 { get { return Get<string>("SYS_STRING_02"); } set { Set("SYS_STRING_02", value); } }
            public string SYS_STRING_03 { get { return Get<string>("SYS_STRING_03"); } set { Set("SYS_STRING_03", value); } }
            public string SYS_STRING_04 { get { return Get<string>("SYS_STRING_04"); } set { Set("SYS_STRING_04", value); } }
            public string SYS_STRING_05 { get { return Get<string>("SYS_STRING_05"); } set { Set("SYS_STRING_05", value); } }
            public string SYS_STRING_06 { get { return Get<string>("SYS_STRING_06"); } set { Set("SYS_STRING_06", value); } }
            public string SYS_STRING_07 { get { return Get<string>("SYS_STRING_07"); } set { Set("SYS_STRING_07", value); } }
            public string SYS_STRING_08 { get { return Get<string>("SYS_STRING_08"); } set { Set("SYS_STRING_08", value); } }
            public string SYS_STRING_09 { get { return Get<string>("SYS_STRING_09"); } set { Set("SYS_STRING_09", value); } }
            public string SYS_STRING_10 { get { return Get<string>("SYS_STRING_10"); } set { Set("SYS_STRING_10", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }
            public string WF_ID { get { return Get<string>("WF_ID"); } set { Set("WF_ID", value); } }

            public bool IsBELEGFELD2Null() { return IsNull("BELEGFELD2"); }
            public void SetBELEGFELD2Null() { SetNull("BELEGFELD2"); }
            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsBRUTTOVIEWNull() { return IsNull("BRUTTOVIEW"); }
            public void SetBRUTTOVIEWNull() { SetNull("BRUTTOVIEW"); }
            public bool IsBUCHFLAGNull() { return IsNull("BUCHFLAG"); }
            public void SetBUCHFLAGNull() { SetNull("BUCHFLAG"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsBU_SLPIT_GUIDNull() { return IsNull("BU_SLPIT_GUID"); }
            public void SetBU_SLPIT_GUIDNull() { SetNull("BU_SLPIT_GUID"); }
            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsGKONTO_BEZ_Null() { return IsNull("GKONTO_BEZ_"); }
            public void SetGKONTO_BEZ_Null() { SetNull("GKONTO_BEZ_"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKOST1Null() { return IsNull("KOST1"); }
            public void SetKOST1Null() { SetNull("KOST1"); }
            public bool IsKOST2Null() { return IsNull("KOST2"); }
            public void SetKOST2Null() { SetNull("KOST2"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
            public bool IsKOST_1_BEZ_Null() { return IsNull("KOST_1_BEZ_"); }
            public void SetKOST_1_BEZ_Null() { SetNull("KOST_1_BEZ_"); }
            public bool IsKOST_2_BEZ_Null() { return IsNull("KOST_2_BEZ_"); }
            public void SetKOST_2_BEZ_Null() { SetNull("KOST_2_BEZ_"); }
            public bool IsKUERZELNull() { return IsNull("KUERZEL"); }
            public void SetKUERZELNull() { SetNull("KUERZEL"); }
            public bool IsMWSTNull() { return IsNull("MWST"); }
            public void SetMWSTNull() { SetNull("MWST"); }
            public bool IsNETTONull() { return IsNull("NETTO"); }
            public void SetNETTONull() { SetNull("NETTO"); }
            public bool IsNETTOVIEWNull() { return IsNull("NETTOVIEW"); }
            public void SetNETTOVIEWNull() { SetNull("NETTOVIEW"); }
            public bool IsPOSNull() { return IsNull("POS"); }
            public void SetPOSNull() { SetNull("POS"); }
            public bool IsSHNull() { return IsNull("SH"); }
            public void SetSHNull() { SetNull("SH"); }
            public bool IsSL_BUNull() { return IsNull("SL_BU"); }
            public void SetSL_BUNull() { SetNull("SL_BU"); }
            public bool IsSPLITNRNull() { return IsNull("SPLITNR"); }
            public void SetSPLITNRNull() { SetNull("SPLITNR"); }
            public bool IsSYS_DATUM_01Null() { return IsNull("SYS_DATUM_01"); }
            public void SetSYS_DATUM_01Null() { SetNull("SYS_DATUM_01"); }
            public bool IsSYS_DATUM_02Null() { return IsNull("SYS_DATUM_02"); }
            public void SetSYS_DATUM_02Null() { SetNull("SYS_DATUM_02"); }
            public bool IsSYS_DATUM_03Null() { return IsNull("SYS_DATUM_03"); }
            public void SetSYS_DATUM_03Null() { SetNull("SYS_DATUM_03"); }
            public bool IsSYS_DATUM_04Null() { return IsNull("SYS_DATUM_04"); }
            public void SetSYS_DATUM_04Null() { SetNull("SYS_DATUM_04"); }
            public bool IsSYS_DATUM_05Null() { return IsNull("SYS_DATUM_05"); }
            public void SetSYS_DATUM_05Null() { SetNull("SYS_DATUM_05"); }
            public bool IsSYS_STRING_01Null() { return IsNull("SYS_STRING_01"); }
            public void SetSYS_STRING_01Null() { SetNull("SYS_STRING_01"); }
            public bool IsSYS_STRING_02Null() { return IsNull("SYS_STRING_02"); }
            public void SetSYS_STRING_02Null() { SetNull("SYS_STRING_02"); }
            public bool IsSYS_STRING_03Null() { return IsNull("SYS_STRING_03"); }
            public void SetSYS_STRING_03Null() { SetNull("SYS_STRING_03"); }
            public bool IsSYS_STRING_04Null() { return IsNull("SYS_STRING_04"); }
            public void SetSYS_STRING_04Null() { SetNull("SYS_STRING_04"); }
            public bool IsSYS_STRING_05Null() { return IsNull("SYS_STRING_05"); }
            public void SetSYS_STRING_05Null() { SetNull("SYS_STRING_05"); }
            public bool IsSYS_STRING_06Null() { return IsNull("SYS_STRING_06"); }
            public void SetSYS_STRING_06Null() { SetNull("SYS_STRING_06"); }
            public bool IsSYS_STRING_07Null() { return IsNull("SYS_STRING_07"); }
            public void SetSYS_STRING_07Null() { SetNull("SYS_STRING_07"); }
            public bool IsSYS_STRING_08Null() { return IsNull("SYS_STRING_08"); }
            public void SetSYS_STRING_08Null() { SetNull("SYS_STRING_08"); }
            public bool IsSYS_STRING_09Null() { return IsNull("SYS_STRING_09"); }
            public void SetSYS_STRING_09Null() { SetNull("SYS_STRING_09"); }
            public bool IsSYS_STRING_10Null() { return IsNull("SYS_STRING_10"); }
            public void SetSYS_STRING_10Null() { SetNull("SYS_STRING_10"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public bool IsWF_IDNull() { return IsNull("WF_ID"); }
            public void SetWF_IDNull() { SetNull("WF_ID"); }
        }

        public partial class Split_ViewAdataDataTable : DbTable<Split_ViewAdataRow>
        {
            public Split_ViewAdataDataTable() : base("Split_ViewAdata") { }

            protected override void InitColumns()
            {
                Col("BUCHFLAG", typeof(int));
                Col("BUTEXT", typeof(string));
                Col("BU_SLPIT_GUID", typeof(string));
                Col("GKONTO", typeof(long));
                Col("GKONTO_BEZ_", typeof(string));
                Col("HEFT_ID", typeof(string));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("MWST", typeof(double));
                Col("NETTO", typeof(double));
                Col("SPLITNR", typeof(int));
            }

            public DataColumn BUCHFLAGColumn { get { return Columns["BUCHFLAG"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn BU_SLPIT_GUIDColumn { get { return Columns["BU_SLPIT_GUID"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn GKONTO_BEZ_Column { get { return Columns["GKONTO_BEZ_"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn SPLITNRColumn { get { return Columns["SPLITNR"]; } }

            public Split_ViewAdataRow NewSplit_ViewAdataRow() { return (Split_ViewAdataRow)NewRow(); }
            public void AddSplit_ViewAdataRow(Split_ViewAdataRow row) { Rows.Add(row); }
            public void RemoveSplit_ViewAdataRow(Split_ViewAdataRow row) { Rows.Remove(row); }
        }

        public partial class Split_ViewAdataRow : DbRow
        {
            internal Split_ViewAdataRow(DataRowBuilder rb) : base(rb) { }

            public int BUCHFLAG { get { return Get<int>("BUCHFLAG"); } set { Set("BUCHFLAG", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public string BU_SLPIT_GUID { get { return Get<string>("BU_SLPIT_GUID"); } set { Set("BU_SLPIT_GUID", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string GKONTO_BEZ_ { get { return Get<string>("GKONTO_BEZ_"); } set { Set("GKONTO_BEZ_", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public int SPLITNR { get { return Get<int>("SPLITNR"); } set { Set("SPLITNR", value); } }

            public bool IsBUCHFLAGNull() { return IsNull("BUCHFLAG"); }
            public void SetBUCHFLAGNull() { SetNull("BUCHFLAG"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsBU_SLPIT_GUIDNull() { return IsNull("BU_SLPIT_GUID"); }
            public void SetBU_SLPIT_GUIDNull() { SetNull("BU_SLPIT_GUID"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsGKONTO_BEZ_Null() { return IsNull("GKONTO_BEZ_"); }
            public void SetGKONTO_BEZ_Null() { SetNull("GKONTO_BEZ_"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsMWSTNull() { return IsNull("MWST"); }
            public void SetMWSTNull() { SetNull("MWST"); }
            public bool IsNETTONull() { return IsNull("NETTO"); }
            public void SetNETTONull() { SetNull("NETTO"); }
            public bool IsSPLITNRNull() { return IsNull("SPLITNR"); }
            public void SetSPLITNRNull() { SetNull("SPLITNR"); }
        }

    }
}

namespace Dralalio.DB.dSBewegungsDatenTableAdapters
{
    public partial class SYS_BU_MAIN_ARCTableAdapter : DbTableAdapter
    {
        public SYS_BU_MAIN_ARCTableAdapter() : base("SYS_BU_MAIN_ARC") { }

        public virtual int FillByHEFT_ID(Dralalio.DB.dSBewegungsDaten.SYS_BU_MAIN_ARCDataTable dataTable, string heftId)
        {
            return FillWhere(dataTable, "HEFT_ID = ?", heftId);
        }

    }

    public partial class SYS_BU_SPLITTableAdapter : DbTableAdapter
    {
        public SYS_BU_SPLITTableAdapter() : base("SYS_BU_SPLIT") { }

    }

    public partial class SYS_BU_SPLIT_ARCTableAdapter : DbTableAdapter
    {
        public SYS_BU_SPLIT_ARCTableAdapter() : base("SYS_BU_SPLIT_ARC") { }

        public virtual int FillByHEFT_ID(Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLIT_ARCDataTable dataTable, string heftId)
        {
            return FillWhere(dataTable, "HEFT_ID = ?", heftId);
        }

    }
}

// Callers inside namespace Dralalio write dSBewegungsDatenTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.dSBewegungsDatenTableAdapters
{
    public class SYS_BU_MAIN_ARCTableAdapter : Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_MAIN_ARCTableAdapter { }
    public class SYS_BU_SPLITTableAdapter : Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_SPLITTableAdapter { }
    public class SYS_BU_SPLIT_ARCTableAdapter : Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_SPLIT_ARCTableAdapter { }
}
