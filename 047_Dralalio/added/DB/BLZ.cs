// Added for the build: the typed DataSet BLZ (bank code list of the BLZ/IBAN dialog), whose
// designer code (.xsd/.Designer.cs) is not in the snapshot. Tables, columns (with the types their
// values need), keys, relations and table adapters are the ones the callers use; the adapters read
// and write through the ODBC connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class BLZ : DataSet
    {
        public BLZ()
        {
            DataSetName = "BLZ";
            Tables.Add(new BLZ_DATENDataTable());
        }

        public BLZ_DATENDataTable BLZ_DATEN { get { return (BLZ_DATENDataTable)Tables["BLZ_DATEN"]; } }

        public partial class BLZ_DATENDataTable : DbTable<BLZ_DATENRow>
        {
            public BLZ_DATENDataTable() : base("BLZ_DATEN") { }

            protected override void InitColumns()
            {
                Col("BLZ", typeof(string));
                Col("BLZ_Zahlungsdienstleister", typeof(string));
                Col("Bezeichnung", typeof(string));
                Col("PLZ", typeof(string));
                Col("Ort", typeof(string));
                Col("Kurzbezeichnung", typeof(string));
                Col("InstitutsNr_PAN", typeof(string));
                Col("BIC", typeof(string));
                Col("PRUEF_METHODE", typeof(string));
                Col("Nr_Datensatz", typeof(string));
                Col("Aenderungskennzeichen", typeof(string));
                Col("LOESCH_FLAG", typeof(string));
                Col("Nachfolge_BLZ", typeof(string));
                Col("IBAN_REGEL", typeof(string));
            }

            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BLZ_ZahlungsdienstleisterColumn { get { return Columns["BLZ_Zahlungsdienstleister"]; } }
            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }
            public DataColumn PLZColumn { get { return Columns["PLZ"]; } }
            public DataColumn OrtColumn { get { return Columns["Ort"]; } }
            public DataColumn KurzbezeichnungColumn { get { return Columns["Kurzbezeichnung"]; } }
            public DataColumn InstitutsNr_PANColumn { get { return Columns["InstitutsNr_PAN"]; } }
            public DataColumn BICColumn { get { return Columns["BIC"]; } }
            public DataColumn PRUEF_METHODEColumn { get { return Columns["PRUEF_METHODE"]; } }
            public DataColumn Nr_DatensatzColumn { get { return Columns["Nr_Datensatz"]; } }
            public DataColumn AenderungskennzeichenColumn { get { return Columns["Aenderungskennzeichen"]; } }
            public DataColumn LOESCH_FLAGColumn { get { return Columns["LOESCH_FLAG"]; } }
            public DataColumn Nachfolge_BLZColumn { get { return Columns["Nachfolge_BLZ"]; } }
            public DataColumn IBAN_REGELColumn { get { return Columns["IBAN_REGEL"]; } }

            public BLZ_DATENRow NewBLZ_DATENRow() { return (BLZ_DATENRow)NewRow(); }
            public void AddBLZ_DATENRow(BLZ_DATENRow row) { Rows.Add(row); }
            public void RemoveBLZ_DATENRow(BLZ_DATENRow row) { Rows.Remove(row); }
            public BLZ_DATENRow AddBLZ_DATENRow(string BLZ, string BLZ_Zahlungsdienstleister, string Bezeichnung, string PLZ, string Ort, string Kurzbezeichnung, string InstitutsNr_PAN, string BIC, string PRUEF_METHODE, string Nr_Datensatz, string Aenderungskennzeichen, string LOESCH_FLAG, string Nachfolge_BLZ, string IBAN_REGEL)
            {
                BLZ_DATENRow row = NewBLZ_DATENRow();
                row["BLZ"] = (object)BLZ ?? System.DBNull.Value;
                row["BLZ_Zahlungsdienstleister"] = (object)BLZ_Zahlungsdienstleister ?? System.DBNull.Value;
                row["Bezeichnung"] = (object)Bezeichnung ?? System.DBNull.Value;
                row["PLZ"] = (object)PLZ ?? System.DBNull.Value;
                row["Ort"] = (object)Ort ?? System.DBNull.Value;
                row["Kurzbezeichnung"] = (object)Kurzbezeichnung ?? System.DBNull.Value;
                row["InstitutsNr_PAN"] = (object)InstitutsNr_PAN ?? System.DBNull.Value;
                row["BIC"] = (object)BIC ?? System.DBNull.Value;
                row["PRUEF_METHODE"] = (object)PRUEF_METHODE ?? System.DBNull.Value;
                row["Nr_Datensatz"] = (object)Nr_Datensatz ?? System.DBNull.Value;
                row["Aenderungskennzeichen"] = (object)Aenderungskennzeichen ?? System.DBNull.Value;
                row["LOESCH_FLAG"] = (object)LOESCH_FLAG ?? System.DBNull.Value;
                row["Nachfolge_BLZ"] = (object)Nachfolge_BLZ ?? System.DBNull.Value;
                row["IBAN_REGEL"] = (object)IBAN_REGEL ?? System.DBNull.Value;
                Rows.Add(row);
                return row;
            }
        }

        public partial class BLZ_DATENRow : DbRow
        {
            internal BLZ_DATENRow(DataRowBuilder rb) : base(rb) { }

            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string BLZ_Zahlungsdienstleister { get { return Get<string>("BLZ_Zahlungsdienstleister"); } set { Set("BLZ_Zahlungsdienstleister", value); } }
            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }
            public string PLZ { get { return Get<string>("PLZ"); } set { Set("PLZ", value); } }
            public string Ort { get { return Get<string>("Ort"); } set { Set("Ort", value); } }
            public string Kurzbezeichnung { get { return Get<string>("Kurzbezeichnung"); } set { Set("Kurzbezeichnung", value); } }
            public string InstitutsNr_PAN { get { return Get<string>("InstitutsNr_PAN"); } set { Set("InstitutsNr_PAN", value); } }
            public string BIC { get { return Get<string>("BIC"); } set { Set("BIC", value); } }
            public string PRUEF_METHODE { get { return Get<string>("PRUEF_METHODE"); } set { Set("PRUEF_METHODE", value); } }
            public string Nr_Datensatz { get { return Get<string>("Nr_Datensatz"); } set { Set("Nr_Datensatz", value); } }
            public string Aenderungskennzeichen { get { return Get<string>("Aenderungskennzeichen"); } set { Set("Aenderungskennzeichen", value); } }
            public string LOESCH_FLAG { get { return Get<string>("LOESCH_FLAG"); } set { Set("LOESCH_FLAG", value); } }
            public string Nachfolge_BLZ { get { return Get<string>("Nachfolge_BLZ"); } set { Set("Nachfolge_BLZ", value); } }
            public string IBAN_REGEL { get { return Get<string>("IBAN_REGEL"); } set { Set("IBAN_REGEL", value); } }

            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBLZ_ZahlungsdienstleisterNull() { return IsNull("BLZ_Zahlungsdienstleister"); }
            public void SetBLZ_ZahlungsdienstleisterNull() { SetNull("BLZ_Zahlungsdienstleister"); }
            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public void SetPLZNull() { SetNull("PLZ"); }
            public bool IsOrtNull() { return IsNull("Ort"); }
            public void SetOrtNull() { SetNull("Ort"); }
            public bool IsKurzbezeichnungNull() { return IsNull("Kurzbezeichnung"); }
            public void SetKurzbezeichnungNull() { SetNull("Kurzbezeichnung"); }
            public bool IsInstitutsNr_PANNull() { return IsNull("InstitutsNr_PAN"); }
            public void SetInstitutsNr_PANNull() { SetNull("InstitutsNr_PAN"); }
            public bool IsBICNull() { return IsNull("BIC"); }
            public void SetBICNull() { SetNull("BIC"); }
            public bool IsPRUEF_METHODENull() { return IsNull("PRUEF_METHODE"); }
            public void SetPRUEF_METHODENull() { SetNull("PRUEF_METHODE"); }
            public bool IsNr_DatensatzNull() { return IsNull("Nr_Datensatz"); }
            public void SetNr_DatensatzNull() { SetNull("Nr_Datensatz"); }
            public bool IsAenderungskennzeichenNull() { return IsNull("Aenderungskennzeichen"); }
            public void SetAenderungskennzeichenNull() { SetNull("Aenderungskennzeichen"); }
            public bool IsLOESCH_FLAGNull() { return IsNull("LOESCH_FLAG"); }
            public void SetLOESCH_FLAGNull() { SetNull("LOESCH_FLAG"); }
            public bool IsNachfolge_BLZNull() { return IsNull("Nachfolge_BLZ"); }
            public void SetNachfolge_BLZNull() { SetNull("Nachfolge_BLZ"); }
            public bool IsIBAN_REGELNull() { return IsNull("IBAN_REGEL"); }
            public void SetIBAN_REGELNull() { SetNull("IBAN_REGEL"); }
        }

    }
}
