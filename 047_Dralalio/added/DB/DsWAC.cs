// Added for the build: the typed DataSet DsWAC, whose designer code (.xsd/.Designer.cs) is not in
// the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs). The WaC views are read by Kanzlei, ManNr and
// the financial year the callers pass; the view columns WJ_Beginn/WJ_Ende and Kontoart (S/K/D) are
// what the method names imply.
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsWAC : DataSet
    {
        public DsWAC()
        {
            DataSetName = "DsWAC";
            Tables.Add(new vTORDALIO_MandantenDataTable());
            Tables.Add(new vTORDALIO_RahmenkontenDataTable());
            Tables.Add(new vTORDALIO_StammkontenDataTable());
        }

        public vTORDALIO_MandantenDataTable vTORDALIO_Mandanten { get { return (vTORDALIO_MandantenDataTable)Tables["vTORDALIO_Mandanten"]; } }
        public vTORDALIO_RahmenkontenDataTable vTORDALIO_Rahmenkonten { get { return (vTORDALIO_RahmenkontenDataTable)Tables["vTORDALIO_Rahmenkonten"]; } }
        public vTORDALIO_StammkontenDataTable vTORDALIO_Stammkonten { get { return (vTORDALIO_StammkontenDataTable)Tables["vTORDALIO_Stammkonten"]; } }

        public partial class vTORDALIO_MandantenDataTable : DbTable<vTORDALIO_MandantenRow>
        {
            public vTORDALIO_MandantenDataTable() : base("vTORDALIO_Mandanten") { }

            protected override void InitColumns()
            {
                Col("Adresse_Land", typeof(string));
                Col("Adresse_Ort", typeof(string));
                Col("Adresse_PLZ", typeof(string));
                Col("Adresse_Strasse", typeof(string));
                Col("BLZ", typeof(string));
                Col("Bankkonto", typeof(string));
                Col("Bezeichnung", typeof(string));
                Col("EMail", typeof(string));
                Col("Fax", typeof(string));
                Col("IBAN", typeof(string));
                Col("Kanzlei", typeof(int));
                Col("Kurzname", typeof(string));
                Col("ManNr", typeof(int));
                Col("Steuernummer", typeof(string));
                Col("Telefon", typeof(string));
                Col("UStID", typeof(string));
            }

            public DataColumn Adresse_LandColumn { get { return Columns["Adresse_Land"]; } }
            public DataColumn Adresse_OrtColumn { get { return Columns["Adresse_Ort"]; } }
            public DataColumn Adresse_PLZColumn { get { return Columns["Adresse_PLZ"]; } }
            public DataColumn Adresse_StrasseColumn { get { return Columns["Adresse_Strasse"]; } }
            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BankkontoColumn { get { return Columns["Bankkonto"]; } }
            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }
            public DataColumn EMailColumn { get { return Columns["EMail"]; } }
            public DataColumn FaxColumn { get { return Columns["Fax"]; } }
            public DataColumn IBANColumn { get { return Columns["IBAN"]; } }
            public DataColumn KanzleiColumn { get { return Columns["Kanzlei"]; } }
            public DataColumn KurznameColumn { get { return Columns["Kurzname"]; } }
            public DataColumn ManNrColumn { get { return Columns["ManNr"]; } }
            public DataColumn SteuernummerColumn { get { return Columns["Steuernummer"]; } }
            public DataColumn TelefonColumn { get { return Columns["Telefon"]; } }
            public DataColumn UStIDColumn { get { return Columns["UStID"]; } }

            public vTORDALIO_MandantenRow NewvTORDALIO_MandantenRow() { return (vTORDALIO_MandantenRow)NewRow(); }
            public void AddvTORDALIO_MandantenRow(vTORDALIO_MandantenRow row) { Rows.Add(row); }
            public void RemovevTORDALIO_MandantenRow(vTORDALIO_MandantenRow row) { Rows.Remove(row); }
        }

        public partial class vTORDALIO_MandantenRow : DbRow
        {
            internal vTORDALIO_MandantenRow(DataRowBuilder rb) : base(rb) { }

            public string Adresse_Land { get { return Get<string>("Adresse_Land"); } set { Set("Adresse_Land", value); } }
            public string Adresse_Ort { get { return Get<string>("Adresse_Ort"); } set { Set("Adresse_Ort", value); } }
            public string Adresse_PLZ { get { return Get<string>("Adresse_PLZ"); } set { Set("Adresse_PLZ", value); } }
            public string Adresse_Strasse { get { return Get<string>("Adresse_Strasse"); } set { Set("Adresse_Strasse", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string Bankkonto { get { return Get<string>("Bankkonto"); } set { Set("Bankkonto", value); } }
            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }
            public string EMail { get { return Get<string>("EMail"); } set { Set("EMail", value); } }
            public string Fax { get { return Get<string>("Fax"); } set { Set("Fax", value); } }
            public string IBAN { get { return Get<string>("IBAN"); } set { Set("IBAN", value); } }
            public int Kanzlei { get { return Get<int>("Kanzlei"); } set { Set("Kanzlei", value); } }
            public string Kurzname { get { return Get<string>("Kurzname"); } set { Set("Kurzname", value); } }
            public int ManNr { get { return Get<int>("ManNr"); } set { Set("ManNr", value); } }
            public string Steuernummer { get { return Get<string>("Steuernummer"); } set { Set("Steuernummer", value); } }
            public string Telefon { get { return Get<string>("Telefon"); } set { Set("Telefon", value); } }
            public string UStID { get { return Get<string>("UStID"); } set { Set("UStID", value); } }

            public bool IsAdresse_LandNull() { return IsNull("Adresse_Land"); }
            public void SetAdresse_LandNull() { SetNull("Adresse_Land"); }
            public bool IsAdresse_OrtNull() { return IsNull("Adresse_Ort"); }
            public void SetAdresse_OrtNull() { SetNull("Adresse_Ort"); }
            public bool IsAdresse_PLZNull() { return IsNull("Adresse_PLZ"); }
            public void SetAdresse_PLZNull() { SetNull("Adresse_PLZ"); }
            public bool IsAdresse_StrasseNull() { return IsNull("Adresse_Strasse"); }
            public void SetAdresse_StrasseNull() { SetNull("Adresse_Strasse"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBankkontoNull() { return IsNull("Bankkonto"); }
            public void SetBankkontoNull() { SetNull("Bankkonto"); }
            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
            public bool IsEMailNull() { return IsNull("EMail"); }
            public void SetEMailNull() { SetNull("EMail"); }
            public bool IsFaxNull() { return IsNull("Fax"); }
            public void SetFaxNull() { SetNull("Fax"); }
            public bool IsIBANNull() { return IsNull("IBAN"); }
            public void SetIBANNull() { SetNull("IBAN"); }
            public bool IsKanzleiNull() { return IsNull("Kanzlei"); }
            public void SetKanzleiNull() { SetNull("Kanzlei"); }
            public bool IsKurznameNull() { return IsNull("Kurzname"); }
            public void SetKurznameNull() { SetNull("Kurzname"); }
            public bool IsManNrNull() { return IsNull("ManNr"); }
            public void SetManNrNull() { SetNull("ManNr"); }
            public bool IsSteuernummerNull() { return IsNull("Steuernummer"); }
            public void SetSteuernummerNull() { SetNull("Steuernummer"); }
            public bool IsTelefonNull() { return IsNull("Telefon"); }
            public void SetTelefonNull() { SetNull("Telefon"); }
            public bool IsUStIDNull() { return IsNull("UStID"); }
            public void SetUStIDNull() { SetNull("UStID"); }
        }

        public partial class vTORDALIO_RahmenkontenDataTable : DbTable<vTORDALIO_RahmenkontenRow>
        {
            public vTORDALIO_RahmenkontenDataTable() : base("vTORDALIO_Rahmenkonten") { }

            protected override void InitColumns()
            {
                Col("Bezeichnung", typeof(string));
                Col("KontoNr", typeof(decimal));
            }

            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }
            public DataColumn KontoNrColumn { get { return Columns["KontoNr"]; } }

            public vTORDALIO_RahmenkontenRow NewvTORDALIO_RahmenkontenRow() { return (vTORDALIO_RahmenkontenRow)NewRow(); }
            public void AddvTORDALIO_RahmenkontenRow(vTORDALIO_RahmenkontenRow row) { Rows.Add(row); }
            public void RemovevTORDALIO_RahmenkontenRow(vTORDALIO_RahmenkontenRow row) { Rows.Remove(row); }
        }

        public partial class vTORDALIO_RahmenkontenRow : DbRow
        {
            internal vTORDALIO_RahmenkontenRow(DataRowBuilder rb) : base(rb) { }

            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }
            public decimal KontoNr { get { return Get<decimal>("KontoNr"); } set { Set("KontoNr", value); } }

            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
            public bool IsKontoNrNull() { return IsNull("KontoNr"); }
            public void SetKontoNrNull() { SetNull("KontoNr"); }
        }

        public partial class vTORDALIO_StammkontenDataTable : DbTable<vTORDALIO_StammkontenRow>
        {
            public vTORDALIO_StammkontenDataTable() : base("vTORDALIO_Stammkonten") { }

            protected override void InitColumns()
            {
                Col("BLZ", typeof(string));
                Col("Bankkonto", typeof(string));
                Col("Bezeichnung", typeof(string));
                Col("EMail", typeof(string));
                Col("Fax", typeof(string));
                Col("Hausanschrift_Land", typeof(string));
                Col("Hausanschrift_Ort", typeof(string));
                Col("Hausanschrift_PLZ", typeof(string));
                Col("IBAN", typeof(string));
                Col("KdNr_bei_Lieferant", typeof(string));
                Col("KontoNr", typeof(long));
                Col("Kontoart", typeof(string));
                Col("Kurzbezeichnung", typeof(string));
                Col("Postanschrift_Postfach", typeof(string));
                Col("Telefon", typeof(string));
                Col("UStIdNr", typeof(string));
            }

            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BankkontoColumn { get { return Columns["Bankkonto"]; } }
            public DataColumn BezeichnungColumn { get { return Columns["Bezeichnung"]; } }
            public DataColumn EMailColumn { get { return Columns["EMail"]; } }
            public DataColumn FaxColumn { get { return Columns["Fax"]; } }
            public DataColumn Hausanschrift_LandColumn { get { return Columns["Hausanschrift_Land"]; } }
            public DataColumn Hausanschrift_OrtColumn { get { return Columns["Hausanschrift_Ort"]; } }
            public DataColumn Hausanschrift_PLZColumn { get { return Columns["Hausanschrift_PLZ"]; } }
            public DataColumn IBANColumn { get { return Columns["IBAN"]; } }
            public DataColumn KdNr_bei_LieferantColumn { get { return Columns["KdNr_bei_Lieferant"]; } }
            public DataColumn KontoNrColumn { get { return Columns["KontoNr"]; } }
            public DataColumn KontoartColumn { get { return Columns["Kontoart"]; } }
            public DataColumn KurzbezeichnungColumn { get { return Columns["Kurzbezeichnung"]; } }
            public DataColumn Postanschrift_PostfachColumn { get { return Columns["Postanschrift_Postfach"]; } }
            public DataColumn TelefonColumn { get { return Columns["Telefon"]; } }
            public DataColumn UStIdNrColumn { get { return Columns["UStIdNr"]; } }

            public vTORDALIO_StammkontenRow NewvTORDALIO_StammkontenRow() { return (vTORDALIO_StammkontenRow)NewRow(); }
            public void AddvTORDALIO_StammkontenRow(vTORDALIO_StammkontenRow row) { Rows.Add(row); }
            public void RemovevTORDALIO_StammkontenRow(vTORDALIO_StammkontenRow row) { Rows.Remove(row); }
        }

        public partial class vTORDALIO_StammkontenRow : DbRow
        {
            internal vTORDALIO_StammkontenRow(DataRowBuilder rb) : base(rb) { }

            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string Bankkonto { get { return Get<string>("Bankkonto"); } set { Set("Bankkonto", value); } }
            public string Bezeichnung { get { return Get<string>("Bezeichnung"); } set { Set("Bezeichnung", value); } }
            public string EMail { get { return Get<string>("EMail"); } set { Set("EMail", value); } }
            public string Fax { get { return Get<string>("Fax"); } set { Set("Fax", value); } }
            public string Hausanschrift_Land { get { return Get<string>("Hausanschrift_Land"); } set { Set("Hausanschrift_Land", value); } }
            public string Hausanschrift_Ort { get { return Get<string>("Hausanschrift_Ort"); } set { Set("Hausanschrift_Ort", value); } }
            public string Hausanschrift_PLZ { get { return Get<string>("Hausanschrift_PLZ"); } set { Set("Hausanschrift_PLZ", value); } }
            public string IBAN { get { return Get<string>("IBAN"); } set { Set("IBAN", value); } }
            public string KdNr_bei_Lieferant { get { return Get<string>("KdNr_bei_Lieferant"); } set { Set("KdNr_bei_Lieferant", value); } }
            public long KontoNr { get { return Get<long>("KontoNr"); } set { Set("KontoNr", value); } }
            public string Kontoart { get { return Get<string>("Kontoart"); } set { Set("Kontoart", value); } }
            public string Kurzbezeichnung { get { return Get<string>("Kurzbezeichnung"); } set { Set("Kurzbezeichnung", value); } }
            public string Postanschrift_Postfach { get { return Get<string>("Postanschrift_Postfach"); } set { Set("Postanschrift_Postfach", value); } }
            public string Telefon { get { return Get<string>("Telefon"); } set { Set("Telefon", value); } }
            public string UStIdNr { get { return Get<string>("UStIdNr"); } set { Set("UStIdNr", value); } }

            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBankkontoNull() { return IsNull("Bankkonto"); }
            public void SetBankkontoNull() { SetNull("Bankkonto"); }
            public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
            public void SetBezeichnungNull() { SetNull("Bezeichnung"); }
            public bool IsEMailNull() { return IsNull("EMail"); }
            public void SetEMailNull() { SetNull("EMail"); }
            public bool IsFaxNull() { return IsNull("Fax"); }
            public void SetFaxNull() { SetNull("Fax"); }
            public bool IsHausanschrift_LandNull() { return IsNull("Hausanschrift_Land"); }
            public void SetHausanschrift_LandNull() { SetNull("Hausanschrift_Land"); }
            public bool IsHausanschrift_OrtNull() { return IsNull("Hausanschrift_Ort"); }
            public void SetHausanschrift_OrtNull() { SetNull("Hausanschrift_Ort"); }
            public bool IsHausanschrift_PLZNull() { return IsNull("Hausanschrift_PLZ"); }
            public void SetHausanschrift_PLZNull() { SetNull("Hausanschrift_PLZ"); }
            public bool IsIBANNull() { return IsNull("IBAN"); }
            public void SetIBANNull() { SetNull("IBAN"); }
            public bool IsKdNr_bei_LieferantNull() { return IsNull("KdNr_bei_Lieferant"); }
            public void SetKdNr_bei_LieferantNull() { SetNull("KdNr_bei_Lieferant"); }
            public bool IsKontoNrNull() { return IsNull("KontoNr"); }
            public void SetKontoNrNull() { SetNull("KontoNr"); }
            public bool IsKontoartNull() { return IsNull("Kontoart"); }
            public void SetKontoartNull() { SetNull("Kontoart"); }
            public bool IsKurzbezeichnungNull() { return IsNull("Kurzbezeichnung"); }
            public void SetKurzbezeichnungNull() { SetNull("Kurzbezeichnung"); }
            public bool IsPostanschrift_PostfachNull() { return IsNull("Postanschrift_Postfach"); }
            public void SetPostanschrift_PostfachNull() { SetNull("Postanschrift_Postfach"); }
            public bool IsTelefonNull() { return IsNull("Telefon"); }
            public void SetTelefonNull() { SetNull("Telefon"); }
            public bool IsUStIdNrNull() { return IsNull("UStIdNr"); }
            public void SetUStIdNrNull() { SetNull("UStIdNr"); }
        }

    }
}

namespace Dralalio.DB.DsWACTableAdapters
{
    public partial class vTORDALIO_MandantenTableAdapter : DbTableAdapter
    {
        public vTORDALIO_MandantenTableAdapter() : base("vTORDALIO_Mandanten") { }

        public virtual int FillByManNrKanzlei(Dralalio.DB.DsWAC.vTORDALIO_MandantenDataTable dataTable, int manNr, short kanzlei)
        {
            return FillWhere(dataTable, "ManNr = ? AND Kanzlei = ?", manNr, kanzlei);
        }

    }

    public partial class vTORDALIO_RahmenkontenTableAdapter : DbTableAdapter
    {
        public vTORDALIO_RahmenkontenTableAdapter() : base("vTORDALIO_Rahmenkonten") { }

        public virtual int FillByKanzleiManNr(Dralalio.DB.DsWAC.vTORDALIO_RahmenkontenDataTable dataTable, short kanzlei, int manNr, System.DateTime wjBeginn, System.DateTime wjEnde)
        {
            return FillWhere(dataTable, "(Kanzlei = ? OR Kanzlei = -1) AND ManNr = ? AND WJ_Beginn <= ? AND WJ_Ende >= ?", kanzlei, manNr, wjBeginn, wjEnde);
        }

    }

    public partial class vTORDALIO_StammkontenTableAdapter : DbTableAdapter
    {
        public vTORDALIO_StammkontenTableAdapter() : base("vTORDALIO_Stammkonten") { }

        public virtual int FillByKonten_KanzleiMandNr(Dralalio.DB.DsWAC.vTORDALIO_StammkontenDataTable dataTable, short kanzlei, int manNr, System.DateTime wjBeginn, System.DateTime wjEnde)
        {
            return FillWhere(dataTable, "(Kanzlei = ? OR Kanzlei = -1) AND ManNr = ? AND WJ_Beginn <= ? AND WJ_Ende >= ? AND Kontoart = 'S'", kanzlei, manNr, wjBeginn, wjEnde);
        }

        public virtual int FillByKrediDebi_KanzleiManNrWJ(Dralalio.DB.DsWAC.vTORDALIO_StammkontenDataTable dataTable, short kanzlei, int manNr, System.DateTime wjBeginn, System.DateTime wjEnde)
        {
            return FillWhere(dataTable, "Kanzlei = ? AND ManNr = ? AND WJ_Beginn <= ? AND WJ_Ende >= ? AND Kontoart IN ('K', 'D')", kanzlei, manNr, wjBeginn, wjEnde);
        }

    }
}

// Callers inside namespace Dralalio write DsWACTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsWACTableAdapters
{
    public class vTORDALIO_MandantenTableAdapter : Dralalio.DB.DsWACTableAdapters.vTORDALIO_MandantenTableAdapter { }
    public class vTORDALIO_RahmenkontenTableAdapter : Dralalio.DB.DsWACTableAdapters.vTORDALIO_RahmenkontenTableAdapter { }
    public class vTORDALIO_StammkontenTableAdapter : Dralalio.DB.DsWACTableAdapters.vTORDALIO_StammkontenTableAdapter { }
}
