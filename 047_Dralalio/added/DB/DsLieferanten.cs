// Added for the build: the typed DataSet DsLieferanten, whose designer code (.xsd/.Designer.cs) is
// not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsLieferanten : DataSet
    {
        public DsLieferanten()
        {
            DataSetName = "DsLieferanten";
            Tables.Add(new LIEFERANTENDataTable());
            Tables.Add(new LIEFERANTEN_OLD_PKDataTable());
        }

        public LIEFERANTENDataTable LIEFERANTEN { get { return (LIEFERANTENDataTable)Tables["LIEFERANTEN"]; } }
        public LIEFERANTEN_OLD_PKDataTable LIEFERANTEN_OLD_PK { get { return (LIEFERANTEN_OLD_PKDataTable)Tables["LIEFERANTEN_OLD_PK"]; } }

        public partial class LIEFERANTENDataTable : DbTable<LIEFERANTENRow>
        {
            public LIEFERANTENDataTable() : base("LIEFERANTEN") { }

            protected override void InitColumns()
            {
                Col("ALT_BU_KONTO", typeof(long));
                Col("BANKKONTO", typeof(string));
                Col("BANKKONTO2", typeof(string));
                Col("BEZEICHNUNG", typeof(string));
                Col("BIC1", typeof(string));
                Col("BIC2", typeof(string));
                Col("BLZ", typeof(string));
                Col("BLZ2", typeof(string));
                Col("EMAIL", typeof(string));
                Col("ENABLE_WFNOTES", typeof(int));
                Col("FAX", typeof(string));
                Col("FIRMENBEZ", typeof(string));
                Col("IBAN", typeof(string));
                Col("IBAN2", typeof(string));
                Col("KONTO", typeof(int));
                Col("KOST_1", typeof(string));
                Col("KOST_2", typeof(string));
                Col("KOST_WERT", typeof(string));
                Col("KUNDENNR", typeof(string));
                Col("LAND", typeof(string));
                Col("LKZ", typeof(string));
                Col("MND_13B", typeof(int));
                Col("MND_EU", typeof(int));
                Col("MND_LKZ", typeof(string));
                Col("MND_NAME", typeof(string));
                Col("MND_ORT", typeof(string));
                Col("MND_PLZ", typeof(string));
                Col("MND_POSTFACH", typeof(string));
                Col("MND_RNR_MUSTER", typeof(string));
                Col("MND_STRASSE", typeof(string));
                Col("NR", typeof(long));
                Col("ORT", typeof(string));
                Col("PLZ", typeof(string));
                Col("POSTFACH", typeof(string));
                Col("PROBLEMFLAG", typeof(int));
                Col("SA", typeof(int));
                Col("SEPA", typeof(int));
                Col("STEUERNR", typeof(string));
                Col("STRASSE", typeof(string));
                Col("TEL1", typeof(string));
                Col("TEL2", typeof(string));
                Col("UKNR", typeof(int));
                Col("U_ST_ID", typeof(string));
                Col("WORKFLOW", typeof(string));
                Col("W_IDNR", typeof(string));
                // Further columns of the table that callers reach by name (row["MANDNR"], Select
                // filters) on tables they build themselves.
                Col("MANDNR", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("FIBU", typeof(int));
                Col("BETRIEBNR", typeof(int));
                Col("FORMULAR", typeof(string));
                Col("NZT", typeof(int));
                Col("ZKZ", typeof(int));
                Col("SP", typeof(string));
                Col("ST", typeof(int));
                Col("MKZ", typeof(int));
                Col("VORSCHLAG_UID", typeof(string));
                Col("ASK_USER_IF_EMPTY_VORSCHLAG", typeof(int));
                Col("KI_ENABLED", typeof(int));
            }

            public DataColumn ALT_BU_KONTOColumn { get { return Columns["ALT_BU_KONTO"]; } }
            public DataColumn BANKKONTOColumn { get { return Columns["BANKKONTO"]; } }
            public DataColumn BANKKONTO2Column { get { return Columns["BANKKONTO2"]; } }
            public DataColumn BEZEICHNUNGColumn { get { return Columns["BEZEICHNUNG"]; } }
            public DataColumn BIC1Column { get { return Columns["BIC1"]; } }
            public DataColumn BIC2Column { get { return Columns["BIC2"]; } }
            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BLZ2Column { get { return Columns["BLZ2"]; } }
            public DataColumn EMAILColumn { get { return Columns["EMAIL"]; } }
            public DataColumn ENABLE_WFNOTESColumn { get { return Columns["ENABLE_WFNOTES"]; } }
            public DataColumn FAXColumn { get { return Columns["FAX"]; } }
            public DataColumn FIRMENBEZColumn { get { return Columns["FIRMENBEZ"]; } }
            public DataColumn IBANColumn { get { return Columns["IBAN"]; } }
            public DataColumn IBAN2Column { get { return Columns["IBAN2"]; } }
            public DataColumn KONTOColumn { get { return Columns["KONTO"]; } }
            public DataColumn KOST_1Column { get { return Columns["KOST_1"]; } }
            public DataColumn KOST_2Column { get { return Columns["KOST_2"]; } }
            public DataColumn KOST_WERTColumn { get { return Columns["KOST_WERT"]; } }
            public DataColumn KUNDENNRColumn { get { return Columns["KUNDENNR"]; } }
            public DataColumn LANDColumn { get { return Columns["LAND"]; } }
            public DataColumn LKZColumn { get { return Columns["LKZ"]; } }
            public DataColumn MND_13BColumn { get { return Columns["MND_13B"]; } }
            public DataColumn MND_EUColumn { get { return Columns["MND_EU"]; } }
            public DataColumn MND_LKZColumn { get { return Columns["MND_LKZ"]; } }
            public DataColumn MND_NAMEColumn { get { return Columns["MND_NAME"]; } }
            public DataColumn MND_ORTColumn { get { return Columns["MND_ORT"]; } }
            public DataColumn MND_PLZColumn { get { return Columns["MND_PLZ"]; } }
            public DataColumn MND_POSTFACHColumn { get { return Columns["MND_POSTFACH"]; } }
            public DataColumn MND_RNR_MUSTERColumn { get { return Columns["MND_RNR_MUSTER"]; } }
            public DataColumn MND_STRASSEColumn { get { return Columns["MND_STRASSE"]; } }
            public DataColumn NRColumn { get { return Columns["NR"]; } }
            public DataColumn ORTColumn { get { return Columns["ORT"]; } }
            public DataColumn PLZColumn { get { return Columns["PLZ"]; } }
            public DataColumn POSTFACHColumn { get { return Columns["POSTFACH"]; } }
            public DataColumn PROBLEMFLAGColumn { get { return Columns["PROBLEMFLAG"]; } }
            public DataColumn SAColumn { get { return Columns["SA"]; } }
            public DataColumn SEPAColumn { get { return Columns["SEPA"]; } }
            public DataColumn STEUERNRColumn { get { return Columns["STEUERNR"]; } }
            public DataColumn STRASSEColumn { get { return Columns["STRASSE"]; } }
            public DataColumn TEL1Column { get { return Columns["TEL1"]; } }
            public DataColumn TEL2Column { get { return Columns["TEL2"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }
            public DataColumn U_ST_IDColumn { get { return Columns["U_ST_ID"]; } }
            public DataColumn WORKFLOWColumn { get { return Columns["WORKFLOW"]; } }
            public DataColumn W_IDNRColumn { get { return Columns["W_IDNR"]; } }

            public LIEFERANTENRow NewLIEFERANTENRow() { return (LIEFERANTENRow)NewRow(); }
            public void AddLIEFERANTENRow(LIEFERANTENRow row) { Rows.Add(row); }
            public void RemoveLIEFERANTENRow(LIEFERANTENRow row) { Rows.Remove(row); }
        }

        public partial class LIEFERANTENRow : DbRow
        {
            internal LIEFERANTENRow(DataRowBuilder rb) : base(rb) { }

            public long ALT_BU_KONTO { get { return Get<long>("ALT_BU_KONTO"); } set { Set("ALT_BU_KONTO", value); } }
            public string BANKKONTO { get { return Get<string>("BANKKONTO"); } set { Set("BANKKONTO", value); } }
            public string BANKKONTO2 { get { return Get<string>("BANKKONTO2"); } set { Set("BANKKONTO2", value); } }
            public string BEZEICHNUNG { get { return Get<string>("BEZEICHNUNG"); } set { Set("BEZEICHNUNG", value); } }
            public string BIC1 { get { return Get<string>("BIC1"); } set { Set("BIC1", value); } }
            public string BIC2 { get { return Get<string>("BIC2"); } set { Set("BIC2", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string BLZ2 { get { return Get<string>("BLZ2"); } set { Set("BLZ2", value); } }
            public string EMAIL { get { return Get<string>("EMAIL"); } set { Set("EMAIL", value); } }
            public int ENABLE_WFNOTES { get { return Get<int>("ENABLE_WFNOTES"); } set { Set("ENABLE_WFNOTES", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string FIRMENBEZ { get { return Get<string>("FIRMENBEZ"); } set { Set("FIRMENBEZ", value); } }
            public string IBAN { get { return Get<string>("IBAN"); } set { Set("IBAN", value); } }
            public string IBAN2 { get { return Get<string>("IBAN2"); } set { Set("IBAN2", value); } }
            public int KONTO { get { return Get<int>("KONTO"); } set { Set("KONTO", value); } }
            public string KOST_1 { get { return Get<string>("KOST_1"); } set { Set("KOST_1", value); } }
            public string KOST_2 { get { return Get<string>("KOST_2"); } set { Set("KOST_2", value); } }
            public string KOST_WERT { get { return Get<string>("KOST_WERT"); } set { Set("KOST_WERT", value); } }
            public string KUNDENNR { get { return Get<string>("KUNDENNR"); } set { Set("KUNDENNR", value); } }
            public string LAND { get { return Get<string>("LAND"); } set { Set("LAND", value); } }
            public string LKZ { get { return Get<string>("LKZ"); } set { Set("LKZ", value); } }
            public int MND_13B { get { return Get<int>("MND_13B"); } set { Set("MND_13B", value); } }
            public int MND_EU { get { return Get<int>("MND_EU"); } set { Set("MND_EU", value); } }
            public string MND_LKZ { get { return Get<string>("MND_LKZ"); } set { Set("MND_LKZ", value); } }
            public string MND_NAME { get { return Get<string>("MND_NAME"); } set { Set("MND_NAME", value); } }
            public string MND_ORT { get { return Get<string>("MND_ORT"); } set { Set("MND_ORT", value); } }
            public string MND_PLZ { get { return Get<string>("MND_PLZ"); } set { Set("MND_PLZ", value); } }
            public string MND_POSTFACH { get { return Get<string>("MND_POSTFACH"); } set { Set("MND_POSTFACH", value); } }
            public string MND_RNR_MUSTER { get { return Get<string>("MND_RNR_MUSTER"); } set { Set("MND_RNR_MUSTER", value); } }
            public string MND_STRASSE { get { return Get<string>("MND_STRASSE"); } set { Set("MND_STRASSE", value); } }
            public long NR { get { return Get<long>("NR"); } set { Set("NR", value); } }
            public string ORT { get { return Get<string>("ORT"); } set { Set("ORT", value); } }
            public string PLZ { get { return Get<string>("PLZ"); } set { Set("PLZ", value); } }
            public string POSTFACH { get { return Get<string>("POSTFACH"); } set { Set("POSTFACH", value); } }
            public int PROBLEMFLAG { get { return Get<int>("PROBLEMFLAG"); } set { Set("PROBLEMFLAG", value); } }
            public int SA { get { return Get<int>("SA"); } set { Set("SA", value); } }
            public int SEPA { get { return Get<int>("SEPA"); } set { Set("SEPA", value); } }
            public string STEUERNR { get { return Get<string>("STEUERNR"); } set { Set("STEUERNR", value); } }
            public string STRASSE { get { return Get<string>("STRASSE"); } set { Set("STRASSE", value); } }
            public string TEL1 { get { return Get<string>("TEL1"); } set { Set("TEL1", value); } }
            public string TEL2 { get { return Get<string>("TEL2"); } set { Set("TEL2", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }
            public string U_ST_ID { get { return Get<string>("U_ST_ID"); } set { Set("U_ST_ID", value); } }
            public string WORKFLOW { get { return Get<string>("WORKFLOW"); } set { Set("WORKFLOW", value); } }
            public string W_IDNR { get { return Get<string>("W_IDNR"); } set { Set("W_IDNR", value); } }

            public bool IsALT_BU_KONTONull() { return IsNull("ALT_BU_KONTO"); }
            public void SetALT_BU_KONTONull() { SetNull("ALT_BU_KONTO"); }
            public bool IsBANKKONTONull() { return IsNull("BANKKONTO"); }
            public void SetBANKKONTONull() { SetNull("BANKKONTO"); }
            public bool IsBANKKONTO2Null() { return IsNull("BANKKONTO2"); }
            public void SetBANKKONTO2Null() { SetNull("BANKKONTO2"); }
            public bool IsBEZEICHNUNGNull() { return IsNull("BEZEICHNUNG"); }
            public void SetBEZEICHNUNGNull() { SetNull("BEZEICHNUNG"); }
            public bool IsBIC1Null() { return IsNull("BIC1"); }
            public void SetBIC1Null() { SetNull("BIC1"); }
            public bool IsBIC2Null() { return IsNull("BIC2"); }
            public void SetBIC2Null() { SetNull("BIC2"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBLZ2Null() { return IsNull("BLZ2"); }
            public void SetBLZ2Null() { SetNull("BLZ2"); }
            public bool IsEMAILNull() { return IsNull("EMAIL"); }
            public void SetEMAILNull() { SetNull("EMAIL"); }
            public bool IsENABLE_WFNOTESNull() { return IsNull("ENABLE_WFNOTES"); }
            public void SetENABLE_WFNOTESNull() { SetNull("ENABLE_WFNOTES"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public void SetFAXNull() { SetNull("FAX"); }
            public bool IsFIRMENBEZNull() { return IsNull("FIRMENBEZ"); }
            public void SetFIRMENBEZNull() { SetNull("FIRMENBEZ"); }
            public bool IsIBANNull() { return IsNull("IBAN"); }
            public void SetIBANNull() { SetNull("IBAN"); }
            public bool IsIBAN2Null() { return IsNull("IBAN2"); }
            public void SetIBAN2Null() { SetNull("IBAN2"); }
            public bool IsKONTONull() { return IsNull("KONTO"); }
            public void SetKONTONull() { SetNull("KONTO"); }
            public bool IsKOST_1Null() { return IsNull("KOST_1"); }
            public void SetKOST_1Null() { SetNull("KOST_1"); }
            public bool IsKOST_2Null() { return IsNull("KOST_2"); }
            public void SetKOST_2Null() { SetNull("KOST_2"); }
            public bool IsKOST_WERTNull() { return IsNull("KOST_WERT"); }
            public void SetKOST_WERTNull() { SetNull("KOST_WERT"); }
            public bool IsKUNDENNRNull() { return IsNull("KUNDENNR"); }
            public void SetKUNDENNRNull() { SetNull("KUNDENNR"); }
            public bool IsLANDNull() { return IsNull("LAND"); }
            public void SetLANDNull() { SetNull("LAND"); }
            public bool IsLKZNull() { return IsNull("LKZ"); }
            public void SetLKZNull() { SetNull("LKZ"); }
            public bool IsMND_13BNull() { return IsNull("MND_13B"); }
            public void SetMND_13BNull() { SetNull("MND_13B"); }
            public bool IsMND_EUNull() { return IsNull("MND_EU"); }
            public void SetMND_EUNull() { SetNull("MND_EU"); }
            public bool IsMND_LKZNull() { return IsNull("MND_LKZ"); }
            public void SetMND_LKZNull() { SetNull("MND_LKZ"); }
            public bool IsMND_NAMENull() { return IsNull("MND_NAME"); }
            public void SetMND_NAMENull() { SetNull("MND_NAME"); }
            public bool IsMND_ORTNull() { return IsNull("MND_ORT"); }
            public void SetMND_ORTNull() { SetNull("MND_ORT"); }
            public bool IsMND_PLZNull() { return IsNull("MND_PLZ"); }
            public void SetMND_PLZNull() { SetNull("MND_PLZ"); }
            public bool IsMND_POSTFACHNull() { return IsNull("MND_POSTFACH"); }
            public void SetMND_POSTFACHNull() { SetNull("MND_POSTFACH"); }
            public bool IsMND_RNR_MUSTERNull() { return IsNull("MND_RNR_MUSTER"); }
            public void SetMND_RNR_MUSTERNull() { SetNull("MND_RNR_MUSTER"); }
            public bool IsMND_STRASSENull() { return IsNull("MND_STRASSE"); }
            public void SetMND_STRASSENull() { SetNull("MND_STRASSE"); }
            public bool IsNRNull() { return IsNull("NR"); }
            public void SetNRNull() { SetNull("NR"); }
            public bool IsORTNull() { return IsNull("ORT"); }
            public void SetORTNull() { SetNull("ORT"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public void SetPLZNull() { SetNull("PLZ"); }
            public bool IsPOSTFACHNull() { return IsNull("POSTFACH"); }
            public void SetPOSTFACHNull() { SetNull("POSTFACH"); }
            public bool IsPROBLEMFLAGNull() { return IsNull("PROBLEMFLAG"); }
            public void SetPROBLEMFLAGNull() { SetNull("PROBLEMFLAG"); }
            public bool IsSANull() { return IsNull("SA"); }
            public void SetSANull() { SetNull("SA"); }
            public bool IsSEPANull() { return IsNull("SEPA"); }
            public void SetSEPANull() { SetNull("SEPA"); }
            public bool IsSTEUERNRNull() { return IsNull("STEUERNR"); }
            public void SetSTEUERNRNull() { SetNull("STEUERNR"); }
            public bool IsSTRASSENull() { return IsNull("STRASSE"); }
            public void SetSTRASSENull() { SetNull("STRASSE"); }
            public bool IsTEL1Null() { return IsNull("TEL1"); }
            public void SetTEL1Null() { SetNull("TEL1"); }
            public bool IsTEL2Null() { return IsNull("TEL2"); }
            public void SetTEL2Null() { SetNull("TEL2"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public bool IsU_ST_IDNull() { return IsNull("U_ST_ID"); }
            public void SetU_ST_IDNull() { SetNull("U_ST_ID"); }
            public bool IsWORKFLOWNull() { return IsNull("WORKFLOW"); }
            public void SetWORKFLOWNull() { SetNull("WORKFLOW"); }
            public bool IsW_IDNRNull() { return IsNull("W_IDNR"); }
            public void SetW_IDNRNull() { SetNull("W_IDNR"); }
        }

        public partial class LIEFERANTEN_OLD_PKDataTable : DbTable<LIEFERANTEN_OLD_PKRow>
        {
            public LIEFERANTEN_OLD_PKDataTable() : base("LIEFERANTEN_OLD_PK") { }

            protected override void InitColumns()
            {
                Col("BETRIEBNR", typeof(int));
                Col("BEZEICHNUNG", typeof(string));
                Col("FIBU", typeof(int));
                Col("FIRMENBEZ", typeof(string));
                Col("KANZLEI", typeof(int));
                Col("KUNDENNR", typeof(string));
                Col("MANDNR", typeof(int));
                Col("NR", typeof(long));
                Col("SA", typeof(int));
                Col("UKNR", typeof(int));
            }

            public DataColumn BETRIEBNRColumn { get { return Columns["BETRIEBNR"]; } }
            public DataColumn BEZEICHNUNGColumn { get { return Columns["BEZEICHNUNG"]; } }
            public DataColumn FIBUColumn { get { return Columns["FIBU"]; } }
            public DataColumn FIRMENBEZColumn { get { return Columns["FIRMENBEZ"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn KUNDENNRColumn { get { return Columns["KUNDENNR"]; } }
            public DataColumn MANDNRColumn { get { return Columns["MANDNR"]; } }
            public DataColumn NRColumn { get { return Columns["NR"]; } }
            public DataColumn SAColumn { get { return Columns["SA"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }

            public LIEFERANTEN_OLD_PKRow NewLIEFERANTEN_OLD_PKRow() { return (LIEFERANTEN_OLD_PKRow)NewRow(); }
            public void AddLIEFERANTEN_OLD_PKRow(LIEFERANTEN_OLD_PKRow row) { Rows.Add(row); }
            public void RemoveLIEFERANTEN_OLD_PKRow(LIEFERANTEN_OLD_PKRow row) { Rows.Remove(row); }
        }

        public partial class LIEFERANTEN_OLD_PKRow : DbRow
        {
            internal LIEFERANTEN_OLD_PKRow(DataRowBuilder rb) : base(rb) { }

            public int BETRIEBNR { get { return Get<int>("BETRIEBNR"); } set { Set("BETRIEBNR", value); } }
            public string BEZEICHNUNG { get { return Get<string>("BEZEICHNUNG"); } set { Set("BEZEICHNUNG", value); } }
            public int FIBU { get { return Get<int>("FIBU"); } set { Set("FIBU", value); } }
            public string FIRMENBEZ { get { return Get<string>("FIRMENBEZ"); } set { Set("FIRMENBEZ", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            // null while unset: the CSV import (CSVImportPK) stores an empty one as ""
            public string KUNDENNR { get { return IsNull("KUNDENNR") ? null : Get<string>("KUNDENNR"); } set { Set("KUNDENNR", value); } }
            public int MANDNR { get { return Get<int>("MANDNR"); } set { Set("MANDNR", value); } }
            public long NR { get { return Get<long>("NR"); } set { Set("NR", value); } }
            public int SA { get { return Get<int>("SA"); } set { Set("SA", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }

            public bool IsBETRIEBNRNull() { return IsNull("BETRIEBNR"); }
            public void SetBETRIEBNRNull() { SetNull("BETRIEBNR"); }
            public bool IsBEZEICHNUNGNull() { return IsNull("BEZEICHNUNG"); }
            public void SetBEZEICHNUNGNull() { SetNull("BEZEICHNUNG"); }
            public bool IsFIBUNull() { return IsNull("FIBU"); }
            public void SetFIBUNull() { SetNull("FIBU"); }
            public bool IsFIRMENBEZNull() { return IsNull("FIRMENBEZ"); }
            public void SetFIRMENBEZNull() { SetNull("FIRMENBEZ"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsKUNDENNRNull() { return IsNull("KUNDENNR"); }
            public void SetKUNDENNRNull() { SetNull("KUNDENNR"); }
            public bool IsMANDNRNull() { return IsNull("MANDNR"); }
            public void SetMANDNRNull() { SetNull("MANDNR"); }
            public bool IsNRNull() { return IsNull("NR"); }
            public void SetNRNull() { SetNull("NR"); }
            public bool IsSANull() { return IsNull("SA"); }
            public void SetSANull() { SetNull("SA"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
        }

    }
}

namespace Dralalio.DB.DsLieferantenTableAdapters
{
    public partial class LIEFERANTENTableAdapter : DbTableAdapter
    {
        public LIEFERANTENTableAdapter() : base("LIEFERANTEN") { }

        public virtual int FillByBetriebsNr(Dralalio.DB.DsLieferanten.LIEFERANTENDataTable dataTable, int mandNr, int fibu, int kanzlei, int sa, int betriebNr)
        {
            return FillWhere(dataTable, "MANDNR = ? AND FIBU = ? AND KANZLEI = ? AND SA = ? AND BETRIEBNR = ?", mandNr, fibu, kanzlei, sa, betriebNr);
        }

    }

    public partial class LIEFERANTEN_OLD_PKTableAdapter : DbTableAdapter
    {
        public LIEFERANTEN_OLD_PKTableAdapter() : base("LIEFERANTEN") { }

        public virtual int FillByBetriebsNr(Dralalio.DB.DsLieferanten.LIEFERANTEN_OLD_PKDataTable dataTable, int mandNr, int fibu, int kanzlei, int sa, int betriebNr)
        {
            return FillWhere(dataTable, "MANDNR = ? AND FIBU = ? AND KANZLEI = ? AND SA = ? AND BETRIEBNR = ?", mandNr, fibu, kanzlei, sa, betriebNr);
        }

    }
}

// Callers inside namespace Dralalio write DsLieferantenTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsLieferantenTableAdapters
{
    public class LIEFERANTENTableAdapter : Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter { }
    public class LIEFERANTEN_OLD_PKTableAdapter : Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTEN_OLD_PKTableAdapter { }
}
