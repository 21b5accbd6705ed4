// Added for the build: the typed DataSet DsDatev, whose designer code (.xsd/.Designer.cs) is not in
// the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsDatev : DataSet
    {
        public DsDatev()
        {
            DataSetName = "DsDatev";
            Tables.Add(new DatevBDDataTable());
            Tables.Add(new DatevPKEingangDataTable());
            Tables.Add(new DatevPKVorschauDataTable());
            Tables.Add(new DatevProPKEingangDataTable());
            Tables.Add(new DatevProPKVorschauDataTable());
            Tables.Add(new DatevSKDataTable());
        }

        public DatevBDDataTable DatevBD { get { return (DatevBDDataTable)Tables["DatevBD"]; } }
        public DatevPKEingangDataTable DatevPKEingang { get { return (DatevPKEingangDataTable)Tables["DatevPKEingang"]; } }
        public DatevPKVorschauDataTable DatevPKVorschau { get { return (DatevPKVorschauDataTable)Tables["DatevPKVorschau"]; } }
        public DatevProPKEingangDataTable DatevProPKEingang { get { return (DatevProPKEingangDataTable)Tables["DatevProPKEingang"]; } }
        public DatevProPKVorschauDataTable DatevProPKVorschau { get { return (DatevProPKVorschauDataTable)Tables["DatevProPKVorschau"]; } }
        public DatevSKDataTable DatevSK { get { return (DatevSKDataTable)Tables["DatevSK"]; } }

        public partial class DatevBDDataTable : DbTable<DatevBDRow>
        {
            public DatevBDDataTable() : base("DatevBD") { }

            protected override void InitColumns()
            {
                Col("BRUTTO", typeof(double));
                Col("SL_BU", typeof(string));
                Col("BELEGDATUM", typeof(System.DateTime));
                Col("GKONTO", typeof(int));
                Col("KONTO", typeof(int));
                Col("BELEGFELD1", typeof(string));
                Col("BUTEXT", typeof(string));
                Col("BELEGFELD2", typeof(string));
                Col("UST_ID", typeof(string));
                Col("WKZ", typeof(string));
                Col("KOST1", typeof(string));
                Col("KOST2", typeof(string));
                Col("KOSTMENGE", typeof(string));
            }

            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn SL_BUColumn { get { return Columns["SL_BU"]; } }
            public DataColumn BELEGDATUMColumn { get { return Columns["BELEGDATUM"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn KONTOColumn { get { return Columns["KONTO"]; } }
            public DataColumn BELEGFELD1Column { get { return Columns["BELEGFELD1"]; } }
            public DataColumn BUTEXTColumn { get { return Columns["BUTEXT"]; } }
            public DataColumn BELEGFELD2Column { get { return Columns["BELEGFELD2"]; } }
            public DataColumn UST_IDColumn { get { return Columns["UST_ID"]; } }
            public DataColumn WKZColumn { get { return Columns["WKZ"]; } }
            public DataColumn KOST1Column { get { return Columns["KOST1"]; } }
            public DataColumn KOST2Column { get { return Columns["KOST2"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }

            public DatevBDRow NewDatevBDRow() { return (DatevBDRow)NewRow(); }
            public void AddDatevBDRow(DatevBDRow row) { Rows.Add(row); }
            public void RemoveDatevBDRow(DatevBDRow row) { Rows.Remove(row); }
            public DatevBDRow AddDatevBDRow(double BRUTTO, string SL_BU, System.DateTime BELEGDATUM, int GKONTO, int KONTO, string BELEGFELD1, string BUTEXT, string BELEGFELD2, string UST_ID, string WKZ, string KOST1, string KOST2, string KOSTMENGE)
            {
                DatevBDRow row = NewDatevBDRow();
                row["BRUTTO"] = BRUTTO;
                row["SL_BU"] = (object)SL_BU ?? System.DBNull.Value;
                row["BELEGDATUM"] = BELEGDATUM;
                row["GKONTO"] = GKONTO;
                row["KONTO"] = KONTO;
                row["BELEGFELD1"] = (object)BELEGFELD1 ?? System.DBNull.Value;
                row["BUTEXT"] = (object)BUTEXT ?? System.DBNull.Value;
                row["BELEGFELD2"] = (object)BELEGFELD2 ?? System.DBNull.Value;
                row["UST_ID"] = (object)UST_ID ?? System.DBNull.Value;
                row["WKZ"] = (object)WKZ ?? System.DBNull.Value;
                row["KOST1"] = (object)KOST1 ?? System.DBNull.Value;
                row["KOST2"] = (object)KOST2 ?? System.DBNull.Value;
                row["KOSTMENGE"] = (object)KOSTMENGE ?? System.DBNull.Value;
                Rows.Add(row);
                return row;
            }
        }

        public partial class DatevBDRow : DbRow
        {
            internal DatevBDRow(DataRowBuilder rb) : base(rb) { }

            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public string SL_BU { get { return Get<string>("SL_BU"); } set { Set("SL_BU", value); } }
            public System.DateTime BELEGDATUM { get { return Get<System.DateTime>("BELEGDATUM"); } set { Set("BELEGDATUM", value); } }
            public int GKONTO { get { return Get<int>("GKONTO"); } set { Set("GKONTO", value); } }
            public int KONTO { get { return Get<int>("KONTO"); } set { Set("KONTO", value); } }
            public string BELEGFELD1 { get { return Get<string>("BELEGFELD1"); } set { Set("BELEGFELD1", value); } }
            public string BUTEXT { get { return Get<string>("BUTEXT"); } set { Set("BUTEXT", value); } }
            public string BELEGFELD2 { get { return Get<string>("BELEGFELD2"); } set { Set("BELEGFELD2", value); } }
            public string UST_ID { get { return Get<string>("UST_ID"); } set { Set("UST_ID", value); } }
            public string WKZ { get { return Get<string>("WKZ"); } set { Set("WKZ", value); } }
            public string KOST1 { get { return Get<string>("KOST1"); } set { Set("KOST1", value); } }
            public string KOST2 { get { return Get<string>("KOST2"); } set { Set("KOST2", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }

            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsSL_BUNull() { return IsNull("SL_BU"); }
            public void SetSL_BUNull() { SetNull("SL_BU"); }
            public bool IsBELEGDATUMNull() { return IsNull("BELEGDATUM"); }
            public void SetBELEGDATUMNull() { SetNull("BELEGDATUM"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsKONTONull() { return IsNull("KONTO"); }
            public void SetKONTONull() { SetNull("KONTO"); }
            public bool IsBELEGFELD1Null() { return IsNull("BELEGFELD1"); }
            public void SetBELEGFELD1Null() { SetNull("BELEGFELD1"); }
            public bool IsBUTEXTNull() { return IsNull("BUTEXT"); }
            public void SetBUTEXTNull() { SetNull("BUTEXT"); }
            public bool IsBELEGFELD2Null() { return IsNull("BELEGFELD2"); }
            public void SetBELEGFELD2Null() { SetNull("BELEGFELD2"); }
            public bool IsUST_IDNull() { return IsNull("UST_ID"); }
            public void SetUST_IDNull() { SetNull("UST_ID"); }
            public bool IsWKZNull() { return IsNull("WKZ"); }
            public void SetWKZNull() { SetNull("WKZ"); }
            public bool IsKOST1Null() { return IsNull("KOST1"); }
            public void SetKOST1Null() { SetNull("KOST1"); }
            public bool IsKOST2Null() { return IsNull("KOST2"); }
            public void SetKOST2Null() { SetNull("KOST2"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
        }

        public partial class DatevPKEingangDataTable : DbTable<DatevPKEingangRow>
        {
            public DatevPKEingangDataTable() : base("DatevPKEingang") { }

            protected override void InitColumns()
            {
                Col("BLZ_1", typeof(string));
                Col("BLZ_2", typeof(string));
                Col("FAX", typeof(string));
                Col("Firma", typeof(string));
                Col("GKonto", typeof(int));
                Col("IBAN_1", typeof(string));
                Col("IBAN_2", typeof(string));
                Col("Konto_1", typeof(string));
                Col("Konto_2", typeof(string));
                Col("Kost_1", typeof(string));
                Col("Kost_2", typeof(string));
                Col("Kostwert", typeof(string));
                Col("KundenNr", typeof(string));
                Col("Land", typeof(string));
                Col("Nummer", typeof(int));
                Col("Ort", typeof(string));
                Col("PLZ", typeof(string));
                Col("Postfach", typeof(string));
                Col("Strasse", typeof(string));
                Col("Tel_1", typeof(string));
                Col("Tel_2", typeof(string));
                Col("_Kurzbez_", typeof(string));
                Col("_St__Nr", typeof(string));
                Col("_USt_ID", typeof(string));
                Col("_e_Mail", typeof(string));
            }

            public DataColumn BLZ_1Column { get { return Columns["BLZ_1"]; } }
            public DataColumn BLZ_2Column { get { return Columns["BLZ_2"]; } }
            public DataColumn FAXColumn { get { return Columns["FAX"]; } }
            public DataColumn FirmaColumn { get { return Columns["Firma"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn IBAN_1Column { get { return Columns["IBAN_1"]; } }
            public DataColumn IBAN_2Column { get { return Columns["IBAN_2"]; } }
            public DataColumn Konto_1Column { get { return Columns["Konto_1"]; } }
            public DataColumn Konto_2Column { get { return Columns["Konto_2"]; } }
            public DataColumn Kost_1Column { get { return Columns["Kost_1"]; } }
            public DataColumn Kost_2Column { get { return Columns["Kost_2"]; } }
            public DataColumn KostwertColumn { get { return Columns["Kostwert"]; } }
            public DataColumn KundenNrColumn { get { return Columns["KundenNr"]; } }
            public DataColumn LandColumn { get { return Columns["Land"]; } }
            public DataColumn NummerColumn { get { return Columns["Nummer"]; } }
            public DataColumn OrtColumn { get { return Columns["Ort"]; } }
            public DataColumn PLZColumn { get { return Columns["PLZ"]; } }
            public DataColumn PostfachColumn { get { return Columns["Postfach"]; } }
            public DataColumn StrasseColumn { get { return Columns["Strasse"]; } }
            public DataColumn Tel_1Column { get { return Columns["Tel_1"]; } }
            public DataColumn Tel_2Column { get { return Columns["Tel_2"]; } }
            public DataColumn _Kurzbez_Column { get { return Columns["_Kurzbez_"]; } }
            public DataColumn _St__NrColumn { get { return Columns["_St__Nr"]; } }
            public DataColumn _USt_IDColumn { get { return Columns["_USt_ID"]; } }
            public DataColumn _e_MailColumn { get { return Columns["_e_Mail"]; } }

            public DatevPKEingangRow NewDatevPKEingangRow() { return (DatevPKEingangRow)NewRow(); }
            public void AddDatevPKEingangRow(DatevPKEingangRow row) { Rows.Add(row); }
            public void RemoveDatevPKEingangRow(DatevPKEingangRow row) { Rows.Remove(row); }
        }

        public partial class DatevPKEingangRow : DbRow
        {
            internal DatevPKEingangRow(DataRowBuilder rb) : base(rb) { }

            public string BLZ_1 { get { return Get<string>("BLZ_1"); } set { Set("BLZ_1", value); } }
            public string BLZ_2 { get { return Get<string>("BLZ_2"); } set { Set("BLZ_2", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string Firma { get { return Get<string>("Firma"); } set { Set("Firma", value); } }
            public int GKonto { get { return Get<int>("GKonto"); } set { Set("GKonto", value); } }
            public string IBAN_1 { get { return Get<string>("IBAN_1"); } set { Set("IBAN_1", value); } }
            public string IBAN_2 { get { return Get<string>("IBAN_2"); } set { Set("IBAN_2", value); } }
            public string Konto_1 { get { return Get<string>("Konto_1"); } set { Set("Konto_1", value); } }
            public string Konto_2 { get { return Get<string>("Konto_2"); } set { Set("Konto_2", value); } }
            public string Kost_1 { get { return Get<string>("Kost_1"); } set { Set("Kost_1", value); } }
            public string Kost_2 { get { return Get<string>("Kost_2"); } set { Set("Kost_2", value); } }
            public string Kostwert { get { return Get<string>("Kostwert"); } set { Set("Kostwert", value); } }
            public string KundenNr { get { return Get<string>("KundenNr"); } set { Set("KundenNr", value); } }
            public string Land { get { return Get<string>("Land"); } set { Set("Land", value); } }
            public int Nummer { get { return Get<int>("Nummer"); } set { Set("Nummer", value); } }
            public string Ort { get { return Get<string>("Ort"); } set { Set("Ort", value); } }
            public string PLZ { get { return Get<string>("PLZ"); } set { Set("PLZ", value); } }
            public string Postfach { get { return Get<string>("Postfach"); } set { Set("Postfach", value); } }
            public string Strasse { get { return Get<string>("Strasse"); } set { Set("Strasse", value); } }
            public string Tel_1 { get { return Get<string>("Tel_1"); } set { Set("Tel_1", value); } }
            public string Tel_2 { get { return Get<string>("Tel_2"); } set { Set("Tel_2", value); } }
            public string _Kurzbez_ { get { return Get<string>("_Kurzbez_"); } set { Set("_Kurzbez_", value); } }
            public string _St__Nr { get { return Get<string>("_St__Nr"); } set { Set("_St__Nr", value); } }
            public string _USt_ID { get { return Get<string>("_USt_ID"); } set { Set("_USt_ID", value); } }
            public string _e_Mail { get { return Get<string>("_e_Mail"); } set { Set("_e_Mail", value); } }

            public bool IsBLZ_1Null() { return IsNull("BLZ_1"); }
            public void SetBLZ_1Null() { SetNull("BLZ_1"); }
            public bool IsBLZ_2Null() { return IsNull("BLZ_2"); }
            public void SetBLZ_2Null() { SetNull("BLZ_2"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public void SetFAXNull() { SetNull("FAX"); }
            public bool IsFirmaNull() { return IsNull("Firma"); }
            public void SetFirmaNull() { SetNull("Firma"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsIBAN_1Null() { return IsNull("IBAN_1"); }
            public void SetIBAN_1Null() { SetNull("IBAN_1"); }
            public bool IsIBAN_2Null() { return IsNull("IBAN_2"); }
            public void SetIBAN_2Null() { SetNull("IBAN_2"); }
            public bool IsKonto_1Null() { return IsNull("Konto_1"); }
            public void SetKonto_1Null() { SetNull("Konto_1"); }
            public bool IsKonto_2Null() { return IsNull("Konto_2"); }
            public void SetKonto_2Null() { SetNull("Konto_2"); }
            public bool IsKost_1Null() { return IsNull("Kost_1"); }
            public void SetKost_1Null() { SetNull("Kost_1"); }
            public bool IsKost_2Null() { return IsNull("Kost_2"); }
            public void SetKost_2Null() { SetNull("Kost_2"); }
            public bool IsKostwertNull() { return IsNull("Kostwert"); }
            public void SetKostwertNull() { SetNull("Kostwert"); }
            public bool IsKundenNrNull() { return IsNull("KundenNr"); }
            public void SetKundenNrNull() { SetNull("KundenNr"); }
            public bool IsLandNull() { return IsNull("Land"); }
            public void SetLandNull() { SetNull("Land"); }
            public bool IsNummerNull() { return IsNull("Nummer"); }
            public void SetNummerNull() { SetNull("Nummer"); }
            public bool IsOrtNull() { return IsNull("Ort"); }
            public void SetOrtNull() { SetNull("Ort"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public void SetPLZNull() { SetNull("PLZ"); }
            public bool IsPostfachNull() { return IsNull("Postfach"); }
            public void SetPostfachNull() { SetNull("Postfach"); }
            public bool IsStrasseNull() { return IsNull("Strasse"); }
            public void SetStrasseNull() { SetNull("Strasse"); }
            public bool IsTel_1Null() { return IsNull("Tel_1"); }
            public void SetTel_1Null() { SetNull("Tel_1"); }
            public bool IsTel_2Null() { return IsNull("Tel_2"); }
            public void SetTel_2Null() { SetNull("Tel_2"); }
            public bool Is_Kurzbez_Null() { return IsNull("_Kurzbez_"); }
            public void Set_Kurzbez_Null() { SetNull("_Kurzbez_"); }
            public bool Is_St__NrNull() { return IsNull("_St__Nr"); }
            public void Set_St__NrNull() { SetNull("_St__Nr"); }
            public bool Is_USt_IDNull() { return IsNull("_USt_ID"); }
            public void Set_USt_IDNull() { SetNull("_USt_ID"); }
            public bool Is_e_MailNull() { return IsNull("_e_Mail"); }
            public void Set_e_MailNull() { SetNull("_e_Mail"); }
        }

        public partial class DatevPKVorschauDataTable : DbTable<DatevPKVorschauRow>
        {
            public DatevPKVorschauDataTable() : base("DatevPKVorschau") { }

            protected override void InitColumns()
            {
                Col("BLZ_1", typeof(string));
                Col("BLZ_2", typeof(string));
                Col("FAX", typeof(string));
                Col("Firma", typeof(string));
                Col("GKonto", typeof(int));
                Col("IBAN_1", typeof(string));
                Col("IBAN_2", typeof(string));
                Col("Konto_1", typeof(string));
                Col("Konto_2", typeof(string));
                Col("Kost_1", typeof(string));
                Col("Kost_2", typeof(string));
                Col("Kostwert", typeof(string));
                Col("KundenNr", typeof(string));
                Col("Land", typeof(string));
                Col("Nummer", typeof(int));
                Col("Ort", typeof(string));
                Col("PLZ", typeof(string));
                Col("Postfach", typeof(string));
                Col("Strasse", typeof(string));
                Col("Tel_1", typeof(string));
                Col("Tel_2", typeof(string));
                Col("_D_K", typeof(int));
                Col("_Kurzbez_", typeof(string));
                Col("_St__Nr", typeof(string));
                Col("_USt_ID", typeof(string));
                Col("_e_Mail", typeof(string));
            }

            public DataColumn BLZ_1Column { get { return Columns["BLZ_1"]; } }
            public DataColumn BLZ_2Column { get { return Columns["BLZ_2"]; } }
            public DataColumn FAXColumn { get { return Columns["FAX"]; } }
            public DataColumn FirmaColumn { get { return Columns["Firma"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn IBAN_1Column { get { return Columns["IBAN_1"]; } }
            public DataColumn IBAN_2Column { get { return Columns["IBAN_2"]; } }
            public DataColumn Konto_1Column { get { return Columns["Konto_1"]; } }
            public DataColumn Konto_2Column { get { return Columns["Konto_2"]; } }
            public DataColumn Kost_1Column { get { return Columns["Kost_1"]; } }
            public DataColumn Kost_2Column { get { return Columns["Kost_2"]; } }
            public DataColumn KostwertColumn { get { return Columns["Kostwert"]; } }
            public DataColumn KundenNrColumn { get { return Columns["KundenNr"]; } }
            public DataColumn LandColumn { get { return Columns["Land"]; } }
            public DataColumn NummerColumn { get { return Columns["Nummer"]; } }
            public DataColumn OrtColumn { get { return Columns["Ort"]; } }
            public DataColumn PLZColumn { get { return Columns["PLZ"]; } }
            public DataColumn PostfachColumn { get { return Columns["Postfach"]; } }
            public DataColumn StrasseColumn { get { return Columns["Strasse"]; } }
            public DataColumn Tel_1Column { get { return Columns["Tel_1"]; } }
            public DataColumn Tel_2Column { get { return Columns["Tel_2"]; } }
            public DataColumn _D_KColumn { get { return Columns["_D_K"]; } }
            public DataColumn _Kurzbez_Column { get { return Columns["_Kurzbez_"]; } }
            public DataColumn _St__NrColumn { get { return Columns["_St__Nr"]; } }
            public DataColumn _USt_IDColumn { get { return Columns["_USt_ID"]; } }
            public DataColumn _e_MailColumn { get { return Columns["_e_Mail"]; } }

            public DatevPKVorschauRow NewDatevPKVorschauRow() { return (DatevPKVorschauRow)NewRow(); }
            public void AddDatevPKVorschauRow(DatevPKVorschauRow row) { Rows.Add(row); }
            public void RemoveDatevPKVorschauRow(DatevPKVorschauRow row) { Rows.Remove(row); }
        }

        public partial class DatevPKVorschauRow : DbRow
        {
            internal DatevPKVorschauRow(DataRowBuilder rb) : base(rb) { }

            public string BLZ_1 { get { return Get<string>("BLZ_1"); } set { Set("BLZ_1", value); } }
            public string BLZ_2 { get { return Get<string>("BLZ_2"); } set { Set("BLZ_2", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string Firma { get { return Get<string>("Firma"); } set { Set("Firma", value); } }
            public int GKonto { get { return Get<int>("GKonto"); } set { Set("GKonto", value); } }
            public string IBAN_1 { get { return Get<string>("IBAN_1"); } set { Set("IBAN_1", value); } }
            public string IBAN_2 { get { return Get<string>("IBAN_2"); } set { Set("IBAN_2", value); } }
            public string Konto_1 { get { return Get<string>("Konto_1"); } set { Set("Konto_1", value); } }
            public string Konto_2 { get { return Get<string>("Konto_2"); } set { Set("Konto_2", value); } }
            public string Kost_1 { get { return Get<string>("Kost_1"); } set { Set("Kost_1", value); } }
            public string Kost_2 { get { return Get<string>("Kost_2"); } set { Set("Kost_2", value); } }
            public string Kostwert { get { return Get<string>("Kostwert"); } set { Set("Kostwert", value); } }
            public string KundenNr { get { return Get<string>("KundenNr"); } set { Set("KundenNr", value); } }
            public string Land { get { return Get<string>("Land"); } set { Set("Land", value); } }
            public int Nummer { get { return Get<int>("Nummer"); } set { Set("Nummer", value); } }
            public string Ort { get { return Get<string>("Ort"); } set { Set("Ort", value); } }
            public string PLZ { get { return Get<string>("PLZ"); } set { Set("PLZ", value); } }
            public string Postfach { get { return Get<string>("Postfach"); } set { Set("Postfach", value); } }
            public string Strasse { get { return Get<string>("Strasse"); } set { Set("Strasse", value); } }
            public string Tel_1 { get { return Get<string>("Tel_1"); } set { Set("Tel_1", value); } }
            public string Tel_2 { get { return Get<string>("Tel_2"); } set { Set("Tel_2", value); } }
            public int _D_K { get { return Get<int>("_D_K"); } set { Set("_D_K", value); } }
            public string _Kurzbez_ { get { return Get<string>("_Kurzbez_"); } set { Set("_Kurzbez_", value); } }
            public string _St__Nr { get { return Get<string>("_St__Nr"); } set { Set("_St__Nr", value); } }
            public string _USt_ID { get { return Get<string>("_USt_ID"); } set { Set("_USt_ID", value); } }
            public string _e_Mail { get { return Get<string>("_e_Mail"); } set { Set("_e_Mail", value); } }

            public bool IsBLZ_1Null() { return IsNull("BLZ_1"); }
            public void SetBLZ_1Null() { SetNull("BLZ_1"); }
            public bool IsBLZ_2Null() { return IsNull("BLZ_2"); }
            public void SetBLZ_2Null() { SetNull("BLZ_2"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public void SetFAXNull() { SetNull("FAX"); }
            public bool IsFirmaNull() { return IsNull("Firma"); }
            public void SetFirmaNull() { SetNull("Firma"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsIBAN_1Null() { return IsNull("IBAN_1"); }
            public void SetIBAN_1Null() { SetNull("IBAN_1"); }
            public bool IsIBAN_2Null() { return IsNull("IBAN_2"); }
            public void SetIBAN_2Null() { SetNull("IBAN_2"); }
            public bool IsKonto_1Null() { return IsNull("Konto_1"); }
            public void SetKonto_1Null() { SetNull("Konto_1"); }
            public bool IsKonto_2Null() { return IsNull("Konto_2"); }
            public void SetKonto_2Null() { SetNull("Konto_2"); }
            public bool IsKost_1Null() { return IsNull("Kost_1"); }
            public void SetKost_1Null() { SetNull("Kost_1"); }
            public bool IsKost_2Null() { return IsNull("Kost_2"); }
            public void SetKost_2Null() { SetNull("Kost_2"); }
            public bool IsKostwertNull() { return IsNull("Kostwert"); }
            public void SetKostwertNull() { SetNull("Kostwert"); }
            public bool IsKundenNrNull() { return IsNull("KundenNr"); }
            public void SetKundenNrNull() { SetNull("KundenNr"); }
            public bool IsLandNull() { return IsNull("Land"); }
            public void SetLandNull() { SetNull("Land"); }
            public bool IsNummerNull() { return IsNull("Nummer"); }
            public void SetNummerNull() { SetNull("Nummer"); }
            public bool IsOrtNull() { return IsNull("Ort"); }
            public void SetOrtNull() { SetNull("Ort"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public void SetPLZNull() { SetNull("PLZ"); }
            public bool IsPostfachNull() { return IsNull("Postfach"); }
            public void SetPostfachNull() { SetNull("Postfach"); }
            public bool IsStrasseNull() { return IsNull("Strasse"); }
            public void SetStrasseNull() { SetNull("Strasse"); }
            public bool IsTel_1Null() { return IsNull("Tel_1"); }
            public void SetTel_1Null() { SetNull("Tel_1"); }
            public bool IsTel_2Null() { return IsNull("Tel_2"); }
            public void SetTel_2Null() { SetNull("Tel_2"); }
            public bool Is_D_KNull() { return IsNull("_D_K"); }
            public void Set_D_KNull() { SetNull("_D_K"); }
            public bool Is_Kurzbez_Null() { return IsNull("_Kurzbez_"); }
            public void Set_Kurzbez_Null() { SetNull("_Kurzbez_"); }
            public bool Is_St__NrNull() { return IsNull("_St__Nr"); }
            public void Set_St__NrNull() { SetNull("_St__Nr"); }
            public bool Is_USt_IDNull() { return IsNull("_USt_ID"); }
            public void Set_USt_IDNull() { SetNull("_USt_ID"); }
            public bool Is_e_MailNull() { return IsNull("_e_Mail"); }
            public void Set_e_MailNull() { SetNull("_e_Mail"); }
        }

        public partial class DatevProPKEingangDataTable : DbTable<DatevProPKEingangRow>
        {
            public DatevProPKEingangDataTable() : base("DatevProPKEingang") { }

            protected override void InitColumns()
            {
                Col("BIC_1", typeof(string));
                Col("BIC_2", typeof(string));
                Col("BLZ_1", typeof(string));
                Col("BLZ_2", typeof(string));
                Col("FAX", typeof(string));
                Col("Firma", typeof(string));
                Col("GKonto", typeof(int));
                Col("IBAN_1", typeof(string));
                Col("IBAN_2", typeof(string));
                Col("Konto_1", typeof(string));
                Col("Konto_2", typeof(string));
                Col("Kost_1", typeof(string));
                Col("Kost_2", typeof(string));
                Col("Kostwert", typeof(string));
                Col("KundenNr", typeof(string));
                Col("Land", typeof(string));
                Col("Nummer", typeof(int));
                Col("Ort", typeof(string));
                Col("PLZ", typeof(string));
                Col("Postfach", typeof(string));
                Col("Strasse", typeof(string));
                Col("Tel_1", typeof(string));
                Col("Tel_2", typeof(string));
                Col("_Kurzbez_", typeof(string));
                Col("_St__Nr", typeof(string));
                Col("_USt_ID", typeof(string));
                Col("_e_Mail", typeof(string));
            }

            public DataColumn BIC_1Column { get { return Columns["BIC_1"]; } }
            public DataColumn BIC_2Column { get { return Columns["BIC_2"]; } }
            public DataColumn BLZ_1Column { get { return Columns["BLZ_1"]; } }
            public DataColumn BLZ_2Column { get { return Columns["BLZ_2"]; } }
            public DataColumn FAXColumn { get { return Columns["FAX"]; } }
            public DataColumn FirmaColumn { get { return Columns["Firma"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn IBAN_1Column { get { return Columns["IBAN_1"]; } }
            public DataColumn IBAN_2Column { get { return Columns["IBAN_2"]; } }
            public DataColumn Konto_1Column { get { return Columns["Konto_1"]; } }
            public DataColumn Konto_2Column { get { return Columns["Konto_2"]; } }
            public DataColumn Kost_1Column { get { return Columns["Kost_1"]; } }
            public DataColumn Kost_2Column { get { return Columns["Kost_2"]; } }
            public DataColumn KostwertColumn { get { return Columns["Kostwert"]; } }
            public DataColumn KundenNrColumn { get { return Columns["KundenNr"]; } }
            public DataColumn LandColumn { get { return Columns["Land"]; } }
            public DataColumn NummerColumn { get { return Columns["Nummer"]; } }
            public DataColumn OrtColumn { get { return Columns["Ort"]; } }
            public DataColumn PLZColumn { get { return Columns["PLZ"]; } }
            public DataColumn PostfachColumn { get { return Columns["Postfach"]; } }
            public DataColumn StrasseColumn { get { return Columns["Strasse"]; } }
            public DataColumn Tel_1Column { get { return Columns["Tel_1"]; } }
            public DataColumn Tel_2Column { get { return Columns["Tel_2"]; } }
            public DataColumn _Kurzbez_Column { get { return Columns["_Kurzbez_"]; } }
            public DataColumn _St__NrColumn { get { return Columns["_St__Nr"]; } }
            public DataColumn _USt_IDColumn { get { return Columns["_USt_ID"]; } }
            public DataColumn _e_MailColumn { get { return Columns["_e_Mail"]; } }

            public DatevProPKEingangRow NewDatevProPKEingangRow() { return (DatevProPKEingangRow)NewRow(); }
            public void AddDatevProPKEingangRow(DatevProPKEingangRow row) { Rows.Add(row); }
            public void RemoveDatevProPKEingangRow(DatevProPKEingangRow row) { Rows.Remove(row); }
        }

        public partial class DatevProPKEingangRow : DbRow
        {
            internal DatevProPKEingangRow(DataRowBuilder rb) : base(rb) { }

            public string BIC_1 { get { return Get<string>("BIC_1"); } set { Set("BIC_1", value); } }
            public string BIC_2 { get { return Get<string>("BIC_2"); } set { Set("BIC_2", value); } }
            public string BLZ_1 { get { return Get<string>("BLZ_1"); } set { Set("BLZ_1", value); } }
            public string BLZ_2 { get { return Get<string>("BLZ_2"); } set { Set("BLZ_2", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string Firma { get { return Get<string>("Firma"); } set { Set("Firma", value); } }
            public int GKonto { get { return Get<int>("GKonto"); } set { Set("GKonto", value); } }
            public string IBAN_1 { get { return Get<string>("IBAN_1"); } set { Set("IBAN_1", value); } }
            public string IBAN_2 { get { return Get<string>("IBAN_2"); } set { Set("IBAN_2", value); } }
            public string Konto_1 { get { return Get<string>("Konto_1"); } set { Set("Konto_1", value); } }
            public string Konto_2 { get { return Get<string>("Konto_2"); } set { Set("Konto_2", value); } }
            public string Kost_1 { get { return Get<string>("Kost_1"); } set { Set("Kost_1", value); } }
            public string Kost_2 { get { return Get<string>("Kost_2"); } set { Set("Kost_2", value); } }
            public string Kostwert { get { return Get<string>("Kostwert"); } set { Set("Kostwert", value); } }
            public string KundenNr { get { return Get<string>("KundenNr"); } set { Set("KundenNr", value); } }
            public string Land { get { return Get<string>("Land"); } set { Set("Land", value); } }
            public int Nummer { get { return Get<int>("Nummer"); } set { Set("Nummer", value); } }
            public string Ort { get { return Get<string>("Ort"); } set { Set("Ort", value); } }
            public string PLZ { get { return Get<string>("PLZ"); } set { Set("PLZ", value); } }
            public string Postfach { get { return Get<string>("Postfach"); } set { Set("Postfach", value); } }
            public string Strasse { get { return Get<string>("Strasse"); } set { Set("Strasse", value); } }
            public string Tel_1 { get { return Get<string>("Tel_1"); } set { Set("Tel_1", value); } }
            public string Tel_2 { get { return Get<string>("Tel_2"); } set { Set("Tel_2", value); } }
            public string _Kurzbez_ { get { return Get<string>("_Kurzbez_"); } set { Set("_Kurzbez_", value); } }
            public string _St__Nr { get { return Get<string>("_St__Nr"); } set { Set("_St__Nr", value); } }
            public string _USt_ID { get { return Get<string>("_USt_ID"); } set { Set("_USt_ID", value); } }
            public string _e_Mail { get { return Get<string>("_e_Mail"); } set { Set("_e_Mail", value); } }

            public bool IsBIC_1Null() { return IsNull("BIC_1"); }
            public void SetBIC_1Null() { SetNull("BIC_1"); }
            public bool IsBIC_2Null() { return IsNull("BIC_2"); }
            public void SetBIC_2Null() { SetNull("BIC_2"); }
            public bool IsBLZ_1Null() { return IsNull("BLZ_1"); }
            public void SetBLZ_1Null() { SetNull("BLZ_1"); }
            public bool IsBLZ_2Null() { return IsNull("BLZ_2"); }
            public void SetBLZ_2Null() { SetNull("BLZ_2"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public void SetFAXNull() { SetNull("FAX"); }
            public bool IsFirmaNull() { return IsNull("Firma"); }
            public void SetFirmaNull() { SetNull("Firma"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsIBAN_1Null() { return IsNull("IBAN_1"); }
            public void SetIBAN_1Null() { SetNull("IBAN_1"); }
            public bool IsIBAN_2Null() { return IsNull("IBAN_2"); }
            public void SetIBAN_2Null() { SetNull("IBAN_2"); }
            public bool IsKonto_1Null() { return IsNull("Konto_1"); }
            public void SetKonto_1Null() { SetNull("Konto_1"); }
            public bool IsKonto_2Null() { return IsNull("Konto_2"); }
            public void SetKonto_2Null() { SetNull("Konto_2"); }
            public bool IsKost_1Null() { return IsNull("Kost_1"); }
            public void SetKost_1Null() { SetNull("Kost_1"); }
            public bool IsKost_2Null() { return IsNull("Kost_2"); }
            public void SetKost_2Null() { SetNull("Kost_2"); }
            public bool IsKostwertNull() { return IsNull("Kostwert"); }
            public void SetKostwertNull() { SetNull("Kostwert"); }
            public bool IsKundenNrNull() { return IsNull("KundenNr"); }
            public void SetKundenNrNull() { SetNull("KundenNr"); }
            public bool IsLandNull() { return IsNull("Land"); }
            public void SetLandNull() { SetNull("Land"); }
            public bool IsNummerNull() { return IsNull("Nummer"); }
            public void SetNummerNull() { SetNull("Nummer"); }
            public bool IsOrtNull() { return IsNull("Ort"); }
            public void SetOrtNull() { SetNull("Ort"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public void SetPLZNull() { SetNull("PLZ"); }
            public bool IsPostfachNull() { return IsNull("Postfach"); }
            public void SetPostfachNull() { SetNull("Postfach"); }
            public bool IsStrasseNull() { return IsNull("Strasse"); }
            public void SetStrasseNull() { SetNull("Strasse"); }
            public bool IsTel_1Null() { return IsNull("Tel_1"); }
            public void SetTel_1Null() { SetNull("Tel_1"); }
            public bool IsTel_2Null() { return IsNull("Tel_2"); }
            public void SetTel_2Null() { SetNull("Tel_2"); }
            public bool Is_Kurzbez_Null() { return IsNull("_Kurzbez_"); }
            public void Set_Kurzbez_Null() { SetNull("_Kurzbez_"); }
            public bool Is_St__NrNull() { return IsNull("_St__Nr"); }
            public void Set_St__NrNull() { SetNull("_St__Nr"); }
            public bool Is_USt_IDNull() { return IsNull("_USt_ID"); }
            public void Set_USt_IDNull() { SetNull("_USt_ID"); }
            public bool Is_e_MailNull() { return IsNull("_e_Mail"); }
            public void Set_e_MailNull() { SetNull("_e_Mail"); }
        }

        public partial class DatevProPKVorschauDataTable : DbTable<DatevProPKVorschauRow>
        {
            public DatevProPKVorschauDataTable() : base("DatevProPKVorschau") { }

            protected override void InitColumns()
            {
                Col("BIC_1", typeof(string));
                Col("BIC_2", typeof(string));
                Col("BLZ_1", typeof(string));
                Col("BLZ_2", typeof(string));
                Col("FAX", typeof(string));
                Col("Firma", typeof(string));
                Col("GKonto", typeof(int));
                Col("IBAN_1", typeof(string));
                Col("IBAN_2", typeof(string));
                Col("Konto_1", typeof(string));
                Col("Konto_2", typeof(string));
                Col("Kost_1", typeof(string));
                Col("Kost_2", typeof(string));
                Col("Kostwert", typeof(string));
                Col("KundenNr", typeof(string));
                Col("Land", typeof(string));
                Col("Nummer", typeof(int));
                Col("Ort", typeof(string));
                Col("PLZ", typeof(string));
                Col("Postfach", typeof(string));
                Col("Strasse", typeof(string));
                Col("Tel_1", typeof(string));
                Col("Tel_2", typeof(string));
                Col("_D_K", typeof(int));
                Col("_Kurzbez_", typeof(string));
                Col("_St__Nr", typeof(string));
                Col("_USt_ID", typeof(string));
                Col("_e_Mail", typeof(string));
            }

            public DataColumn BIC_1Column { get { return Columns["BIC_1"]; } }
            public DataColumn BIC_2Column { get { return Columns["BIC_2"]; } }
            public DataColumn BLZ_1Column { get { return Columns["BLZ_1"]; } }
            public DataColumn BLZ_2Column { get { return Columns["BLZ_2"]; } }
            public DataColumn FAXColumn { get { return Columns["FAX"]; } }
            public DataColumn FirmaColumn { get { return Columns["Firma"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn IBAN_1Column { get { return Columns["IBAN_1"]; } }
            public DataColumn IBAN_2Column { get { return Columns["IBAN_2"]; } }
            public DataColumn Konto_1Column { get { return Columns["Konto_1"]; } }
            public DataColumn Konto_2Column { get { return Columns["Konto_2"]; } }
            public DataColumn Kost_1Column { get { return Columns["Kost_1"]; } }
            public DataColumn Kost_2Column { get { return Columns["Kost_2"]; } }
            public DataColumn KostwertColumn { get { return Columns["Kostwert"]; } }
            public DataColumn KundenNrColumn { get { return Columns["KundenNr"]; } }
            public DataColumn LandColumn { get { return Columns["Land"]; } }
            public DataColumn NummerColumn { get { return Columns["Nummer"]; } }
            public DataColumn OrtColumn { get { return Columns["Ort"]; } }
            public DataColumn PLZColumn { get { return Columns["PLZ"]; } }
            public DataColumn PostfachColumn { get { return Columns["Postfach"]; } }
            public DataColumn StrasseColumn { get { return Columns["Strasse"]; } }
            public DataColumn Tel_1Column { get { return Columns["Tel_1"]; } }
            public DataColumn Tel_2Column { get { return Columns["Tel_2"]; } }
            public DataColumn _D_KColumn { get { return Columns["_D_K"]; } }
            public DataColumn _Kurzbez_Column { get { return Columns["_Kurzbez_"]; } }
            public DataColumn _St__NrColumn { get { return Columns["_St__Nr"]; } }
            public DataColumn _USt_IDColumn { get { return Columns["_USt_ID"]; } }
            public DataColumn _e_MailColumn { get { return Columns["_e_Mail"]; } }

            public DatevProPKVorschauRow NewDatevProPKVorschauRow() { return (DatevProPKVorschauRow)NewRow(); }
            public void AddDatevProPKVorschauRow(DatevProPKVorschauRow row) { Rows.Add(row); }
            public void RemoveDatevProPKVorschauRow(DatevProPKVorschauRow row) { Rows.Remove(row); }
        }

        public partial class DatevProPKVorschauRow : DbRow
        {
            internal DatevProPKVorschauRow(DataRowBuilder rb) : base(rb) { }

            public string BIC_1 { get { return Get<string>("BIC_1"); } set { Set("BIC_1", value); } }
            public string BIC_2 { get { return Get<string>("BIC_2"); } set { Set("BIC_2", value); } }
            public string BLZ_1 { get { return Get<string>("BLZ_1"); } set { Set("BLZ_1", value); } }
            public string BLZ_2 { get { return Get<string>("BLZ_2"); } set { Set("BLZ_2", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string Firma { get { return Get<string>("Firma"); } set { Set("Firma", value); } }
            public int GKonto { get { return Get<int>("GKonto"); } set { Set("GKonto", value); } }
            public string IBAN_1 { get { return Get<string>("IBAN_1"); } set { Set("IBAN_1", value); } }
            public string IBAN_2 { get { return Get<string>("IBAN_2"); } set { Set("IBAN_2", value); } }
            public string Konto_1 { get { return Get<string>("Konto_1"); } set { Set("Konto_1", value); } }
            public string Konto_2 { get { return Get<string>("Konto_2"); } set { Set("Konto_2", value); } }
            public string Kost_1 { get { return Get<string>("Kost_1"); } set { Set("Kost_1", value); } }
            public string Kost_2 { get { return Get<string>("Kost_2"); } set { Set("Kost_2", value); } }
            public string Kostwert { get { return Get<string>("Kostwert"); } set { Set("Kostwert", value); } }
            public string KundenNr { get { return Get<string>("KundenNr"); } set { Set("KundenNr", value); } }
            public string Land { get { return Get<string>("Land"); } set { Set("Land", value); } }
            public int Nummer { get { return Get<int>("Nummer"); } set { Set("Nummer", value); } }
            public string Ort { get { return Get<string>("Ort"); } set { Set("Ort", value); } }
            public string PLZ { get { return Get<string>("PLZ"); } set { Set("PLZ", value); } }
            public string Postfach { get { return Get<string>("Postfach"); } set { Set("Postfach", value); } }
            public string Strasse { get { return Get<string>("Strasse"); } set { Set("Strasse", value); } }
            public string Tel_1 { get { return Get<string>("Tel_1"); } set { Set("Tel_1", value); } }
            public string Tel_2 { get { return Get<string>("Tel_2"); } set { Set("Tel_2", value); } }
            public int _D_K { get { return Get<int>("_D_K"); } set { Set("_D_K", value); } }
            public string _Kurzbez_ { get { return Get<string>("_Kurzbez_"); } set { Set("_Kurzbez_", value); } }
            public string _St__Nr { get { return Get<string>("_St__Nr"); } set { Set("_St__Nr", value); } }
            public string _USt_ID { get { return Get<string>("_USt_ID"); } set { Set("_USt_ID", value); } }
            public string _e_Mail { get { return Get<string>("_e_Mail"); } set { Set("_e_Mail", value); } }

            public bool IsBIC_1Null() { return IsNull("BIC_1"); }
            public void SetBIC_1Null() { SetNull("BIC_1"); }
            public bool IsBIC_2Null() { return IsNull("BIC_2"); }
            public void SetBIC_2Null() { SetNull("BIC_2"); }
            public bool IsBLZ_1Null() { return IsNull("BLZ_1"); }
            public void SetBLZ_1Null() { SetNull("BLZ_1"); }
            public bool IsBLZ_2Null() { return IsNull("BLZ_2"); }
            public void SetBLZ_2Null() { SetNull("BLZ_2"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public void SetFAXNull() { SetNull("FAX"); }
            public bool IsFirmaNull() { return IsNull("Firma"); }
            public void SetFirmaNull() { SetNull("Firma"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsIBAN_1Null() { return IsNull("IBAN_1"); }
            public void SetIBAN_1Null() { SetNull("IBAN_1"); }
            public bool IsIBAN_2Null() { return IsNull("IBAN_2"); }
            public void SetIBAN_2Null() { SetNull("IBAN_2"); }
            public bool IsKonto_1Null() { return IsNull("Konto_1"); }
            public void SetKonto_1Null() { SetNull("Konto_1"); }
            public bool IsKonto_2Null() { return IsNull("Konto_2"); }
            public void SetKonto_2Null() { SetNull("Konto_2"); }
            public bool IsKost_1Null() { return IsNull("Kost_1"); }
            public void SetKost_1Null() { SetNull("Kost_1"); }
            public bool IsKost_2Null() { return IsNull("Kost_2"); }
            public void SetKost_2Null() { SetNull("Kost_2"); }
            public bool IsKostwertNull() { return IsNull("Kostwert"); }
            public void SetKostwertNull() { SetNull("Kostwert"); }
            public bool IsKundenNrNull() { return IsNull("KundenNr"); }
            public void SetKundenNrNull() { SetNull("KundenNr"); }
            public bool IsLandNull() { return IsNull("Land"); }
            public void SetLandNull() { SetNull("Land"); }
            public bool IsNummerNull() { return IsNull("Nummer"); }
            public void SetNummerNull() { SetNull("Nummer"); }
            public bool IsOrtNull() { return IsNull("Ort"); }
            public void SetOrtNull() { SetNull("Ort"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public void SetPLZNull() { SetNull("PLZ"); }
            public bool IsPostfachNull() { return IsNull("Postfach"); }
            public void SetPostfachNull() { SetNull("Postfach"); }
            public bool IsStrasseNull() { return IsNull("Strasse"); }
            public void SetStrasseNull() { SetNull("Strasse"); }
            public bool IsTel_1Null() { return IsNull("Tel_1"); }
            public void SetTel_1Null() { SetNull("Tel_1"); }
            public bool IsTel_2Null() { return IsNull("Tel_2"); }
            public void SetTel_2Null() { SetNull("Tel_2"); }
            public bool Is_D_KNull() { return IsNull("_D_K"); }
            public void Set_D_KNull() { SetNull("_D_K"); }
            public bool Is_Kurzbez_Null() { return IsNull("_Kurzbez_"); }
            public void Set_Kurzbez_Null() { SetNull("_Kurzbez_"); }
            public bool Is_St__NrNull() { return IsNull("_St__Nr"); }
            public void Set_St__NrNull() { SetNull("_St__Nr"); }
            public bool Is_USt_IDNull() { return IsNull("_USt_ID"); }
            public void Set_USt_IDNull() { SetNull("_USt_ID"); }
            public bool Is_e_MailNull() { return IsNull("_e_Mail"); }
            public void Set_e_MailNull() { SetNull("_e_Mail"); }
        }

        public partial class DatevSKDataTable : DbTable<DatevSKRow>
        {
            public DatevSKDataTable() : base("DatevSK") { }

            protected override void InitColumns()
            {
                Col("Beschreibung", typeof(string));
                Col("Nummer", typeof(int));
            }

            public DataColumn BeschreibungColumn { get { return Columns["Beschreibung"]; } }
            public DataColumn NummerColumn { get { return Columns["Nummer"]; } }

            public DatevSKRow NewDatevSKRow() { return (DatevSKRow)NewRow(); }
            public void AddDatevSKRow(DatevSKRow row) { Rows.Add(row); }
            public void RemoveDatevSKRow(DatevSKRow row) { Rows.Remove(row); }
        }

        public partial class DatevSKRow : DbRow
        {
            internal DatevSKRow(DataRowBuilder rb) : base(rb) { }

            public string Beschreibung { get { return Get<string>("Beschreibung"); } set { Set("Beschreibung", value); } }
            public int Nummer { get { return Get<int>("Nummer"); } set { Set("Nummer", value); } }

            public bool IsBeschreibungNull() { return IsNull("Beschreibung"); }
            public void SetBeschreibungNull() { SetNull("Beschreibung"); }
            public bool IsNummerNull() { return IsNull("Nummer"); }
            public void SetNummerNull() { SetNull("Nummer"); }
        }

    }
}
