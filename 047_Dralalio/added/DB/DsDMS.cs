// Added for the build: the typed DataSet DsDMS, whose designer code (.xsd/.Designer.cs) is not in
// the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsDMS : DataSet
    {
        public DsDMS()
        {
            DataSetName = "DsDMS";
            Tables.Add(new SYS_DMS_INFO2DataTable());
        }

        public SYS_DMS_INFO2DataTable SYS_DMS_INFO2 { get { return (SYS_DMS_INFO2DataTable)Tables["SYS_DMS_INFO2"]; } }

        public partial class SYS_DMS_INFO2DataTable : DbTable<SYS_DMS_INFO2Row>
        {
            public SYS_DMS_INFO2DataTable() : base("SYS_DMS_INFO2") { }

            protected override void InitColumns()
            {
                Col("AN", typeof(string));
                Col("ANSICHT", typeof(string));
                Col("ARO", typeof(string));
                Col("ART", typeof(int));
                Col("BEARBEITER", typeof(string));
                Col("BETREFF", typeof(string));
                Col("BETRIEBNR", typeof(int));
                Col("EMPFAENGER_ART", typeof(int));
                Col("ERSTELLER", typeof(string));
                Col("ERSTELLT", typeof(System.DateTime));
                Col("FAELLIG", typeof(System.DateTime));
                Col("FIX", typeof(string));
                Col("FOLDER_ID", typeof(string));
                Col("INFO", typeof(string));
                Col("KANZLEI", typeof(int));
                Col("LETZTE_AENDERUNG", typeof(System.DateTime));
                Col("MANDANTENNR", typeof(int));
                Col("MANDANTNAME", typeof(string));
                Col("MODUL", typeof(int));
                Col("NEU", typeof(int));
                Col("U_ID", typeof(string));
                Col("VERLAUF", typeof(string));
                Col("VERSION", typeof(int));
                Col("WICHTIGKEIT", typeof(int));
            }

            public DataColumn ANColumn { get { return Columns["AN"]; } }
            public DataColumn ANSICHTColumn { get { return Columns["ANSICHT"]; } }
            public DataColumn AROColumn { get { return Columns["ARO"]; } }
            public DataColumn ARTColumn { get { return Columns["ART"]; } }
            public DataColumn BEARBEITERColumn { get { return Columns["BEARBEITER"]; } }
            public DataColumn BETREFFColumn { get { return Columns["BETREFF"]; } }
            public DataColumn BETRIEBNRColumn { get { return Columns["BETRIEBNR"]; } }
            public DataColumn EMPFAENGER_ARTColumn { get { return Columns["EMPFAENGER_ART"]; } }
            public DataColumn ERSTELLERColumn { get { return Columns["ERSTELLER"]; } }
            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn FAELLIGColumn { get { return Columns["FAELLIG"]; } }
            public DataColumn FIXColumn { get { return Columns["FIX"]; } }
            public DataColumn FOLDER_IDColumn { get { return Columns["FOLDER_ID"]; } }
            public DataColumn INFOColumn { get { return Columns["INFO"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn LETZTE_AENDERUNGColumn { get { return Columns["LETZTE_AENDERUNG"]; } }
            public DataColumn MANDANTENNRColumn { get { return Columns["MANDANTENNR"]; } }
            public DataColumn MANDANTNAMEColumn { get { return Columns["MANDANTNAME"]; } }
            public DataColumn MODULColumn { get { return Columns["MODUL"]; } }
            public DataColumn NEUColumn { get { return Columns["NEU"]; } }
            public DataColumn U_IDColumn { get { return Columns["U_ID"]; } }
            public DataColumn VERLAUFColumn { get { return Columns["VERLAUF"]; } }
            public DataColumn VERSIONColumn { get { return Columns["VERSION"]; } }
            public DataColumn WICHTIGKEITColumn { get { return Columns["WICHTIGKEIT"]; } }

            public SYS_DMS_INFO2Row NewSYS_DMS_INFO2Row() { return (SYS_DMS_INFO2Row)NewRow(); }
            public void AddSYS_DMS_INFO2Row(SYS_DMS_INFO2Row row) { Rows.Add(row); }
            public void RemoveSYS_DMS_INFO2Row(SYS_DMS_INFO2Row row) { Rows.Remove(row); }
        }

        public partial class SYS_DMS_INFO2Row : DbRow
        {
            internal SYS_DMS_INFO2Row(DataRowBuilder rb) : base(rb) { }

            public string AN { get { return Get<string>("AN"); } set { Set("AN", value); } }
            public string ANSICHT { get { return Get<string>("ANSICHT"); } set { Set("ANSICHT", value); } }
            public string ARO { get { return Get<string>("ARO"); } set { Set("ARO", value); } }
            public int ART { get { return Get<int>("ART"); } set { Set("ART", value); } }
            public string BEARBEITER { get { return Get<string>("BEARBEITER"); } set { Set("BEARBEITER", value); } }
            public string BETREFF { get { return Get<string>("BETREFF"); } set { Set("BETREFF", value); } }
            public int BETRIEBNR { get { return Get<int>("BETRIEBNR"); } set { Set("BETRIEBNR", value); } }
            public int EMPFAENGER_ART { get { return Get<int>("EMPFAENGER_ART"); } set { Set("EMPFAENGER_ART", value); } }
            public string ERSTELLER { get { return Get<string>("ERSTELLER"); } set { Set("ERSTELLER", value); } }
            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public System.DateTime FAELLIG { get { return Get<System.DateTime>("FAELLIG"); } set { Set("FAELLIG", value); } }
            public string FIX { get { return Get<string>("FIX"); } set { Set("FIX", value); } }
            public string FOLDER_ID { get { return Get<string>("FOLDER_ID"); } set { Set("FOLDER_ID", value); } }
            public string INFO { get { return Get<string>("INFO"); } set { Set("INFO", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public System.DateTime LETZTE_AENDERUNG { get { return Get<System.DateTime>("LETZTE_AENDERUNG"); } set { Set("LETZTE_AENDERUNG", value); } }
            public int MANDANTENNR { get { return Get<int>("MANDANTENNR"); } set { Set("MANDANTENNR", value); } }
            public string MANDANTNAME { get { return Get<string>("MANDANTNAME"); } set { Set("MANDANTNAME", value); } }
            public int MODUL { get { return Get<int>("MODUL"); } set { Set("MODUL", value); } }
            public int NEU { get { return Get<int>("NEU"); } set { Set("NEU", value); } }
            public string U_ID { get { return Get<string>("U_ID"); } set { Set("U_ID", value); } }
            public string VERLAUF { get { return Get<string>("VERLAUF"); } set { Set("VERLAUF", value); } }
            public int VERSION { get { return Get<int>("VERSION"); } set { Set("VERSION", value); } }
            public int WICHTIGKEIT { get { return Get<int>("WICHTIGKEIT"); } set { Set("WICHTIGKEIT", value); } }

            public bool IsANNull() { return IsNull("AN"); }
            public void SetANNull() { SetNull("AN"); }
            public bool IsANSICHTNull() { return IsNull("ANSICHT"); }
            public void SetANSICHTNull() { SetNull("ANSICHT"); }
            public bool IsARONull() { return IsNull("ARO"); }
            public void SetARONull() { SetNull("ARO"); }
            public bool IsARTNull() { return IsNull("ART"); }
            public void SetARTNull() { SetNull("ART"); }
            public bool IsBEARBEITERNull() { return IsNull("BEARBEITER"); }
            public void SetBEARBEITERNull() { SetNull("BEARBEITER"); }
            public bool IsBETREFFNull() { return IsNull("BETREFF"); }
            public void SetBETREFFNull() { SetNull("BETREFF"); }
            public bool IsBETRIEBNRNull() { return IsNull("BETRIEBNR"); }
            public void SetBETRIEBNRNull() { SetNull("BETRIEBNR"); }
            public bool IsEMPFAENGER_ARTNull() { return IsNull("EMPFAENGER_ART"); }
            public void SetEMPFAENGER_ARTNull() { SetNull("EMPFAENGER_ART"); }
            public bool IsERSTELLERNull() { return IsNull("ERSTELLER"); }
            public void SetERSTELLERNull() { SetNull("ERSTELLER"); }
            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsFAELLIGNull() { return IsNull("FAELLIG"); }
            public void SetFAELLIGNull() { SetNull("FAELLIG"); }
            public bool IsFIXNull() { return IsNull("FIX"); }
            public void SetFIXNull() { SetNull("FIX"); }
            public bool IsFOLDER_IDNull() { return IsNull("FOLDER_ID"); }
            public void SetFOLDER_IDNull() { SetNull("FOLDER_ID"); }
            public bool IsINFONull() { return IsNull("INFO"); }
            public void SetINFONull() { SetNull("INFO"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsLETZTE_AENDERUNGNull() { return IsNull("LETZTE_AENDERUNG"); }
            public void SetLETZTE_AENDERUNGNull() { SetNull("LETZTE_AENDERUNG"); }
            public bool IsMANDANTENNRNull() { return IsNull("MANDANTENNR"); }
            public void SetMANDANTENNRNull() { SetNull("MANDANTENNR"); }
            public bool IsMANDANTNAMENull() { return IsNull("MANDANTNAME"); }
            public void SetMANDANTNAMENull() { SetNull("MANDANTNAME"); }
            public bool IsMODULNull() { return IsNull("MODUL"); }
            public void SetMODULNull() { SetNull("MODUL"); }
            public bool IsNEUNull() { return IsNull("NEU"); }
            public void SetNEUNull() { SetNull("NEU"); }
            public bool IsU_IDNull() { return IsNull("U_ID"); }
            public void SetU_IDNull() { SetNull("U_ID"); }
            public bool IsVERLAUFNull() { return IsNull("VERLAUF"); }
            public void SetVERLAUFNull() { SetNull("VERLAUF"); }
            public bool IsVERSIONNull() { return IsNull("VERSION"); }
            public void SetVERSIONNull() { SetNull("VERSION"); }
            public bool IsWICHTIGKEITNull() { return IsNull("WICHTIGKEIT"); }
            public void SetWICHTIGKEITNull() { SetNull("WICHTIGKEIT"); }
        }

    }
}

namespace Dralalio.DB.DsDMSTableAdapters
{
    public partial class SYS_DMS_INFO2TableAdapter : DbTableAdapter
    {
        public SYS_DMS_INFO2TableAdapter() : base("SYS_DMS_INFO2") { }

        public virtual int Fill(Dralalio.DB.DsDMS.SYS_DMS_INFO2DataTable dataTable)
        {
            return FillWhere(dataTable, "");
        }

    }
}

// Callers inside namespace Dralalio write DsDMSTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsDMSTableAdapters
{
    public class SYS_DMS_INFO2TableAdapter : Dralalio.DB.DsDMSTableAdapters.SYS_DMS_INFO2TableAdapter { }
}
