// Added for the build: the typed DataSet DsJournalAdd, whose designer code (.xsd/.Designer.cs) is
// not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsJournalAdd : DataSet
    {
        public DsJournalAdd()
        {
            DataSetName = "DsJournalAdd";
            Tables.Add(new MainDataTable());
            Tables.Add(new MainAdataDataTable());
            Tables.Add(new ReportMainAdataDataTable());
            Tables.Add(new SplitDataTable());
            Tables.Add(new SplitAdataDataTable());
        }

        public MainDataTable Main { get { return (MainDataTable)Tables["Main"]; } }
        public MainAdataDataTable MainAdata { get { return (MainAdataDataTable)Tables["MainAdata"]; } }
        public ReportMainAdataDataTable ReportMainAdata { get { return (ReportMainAdataDataTable)Tables["ReportMainAdata"]; } }
        public SplitDataTable Split { get { return (SplitDataTable)Tables["Split"]; } }
        public SplitAdataDataTable SplitAdata { get { return (SplitAdataDataTable)Tables["SplitAdata"]; } }

        public partial class MainDataTable : DbTable<MainRow>
        {
            public MainDataTable() : base("Main") { }

            protected override void InitColumns()
            {
                Col("Archiviert", typeof(int));
                Col("Belegfeld_1", typeof(string));
                Col("Belegfeld_2", typeof(string));
                Col("Brutto", typeof(double));
                Col("Datum", typeof(System.DateTime));
                Col("Exportiert", typeof(int));
                Col("Fälligkeit", typeof(System.DateTime));
                Col("GKonto", typeof(long));
                Col("Gesperrt", typeof(int));
                Col("HEFT_ID", typeof(string));
                Col("Konto", typeof(long));
                Col("Kost_1", typeof(string));
                Col("Kost_2", typeof(string));
                Col("Kostmenge", typeof(string));
                Col("Leistungsdatum", typeof(System.DateTime));
                Col("SH", typeof(string));
                Col("SL", typeof(string));
                Col("Status", typeof(int));
                Col("Text", typeof(string));
                Col("_USt_ID", typeof(string));
            }

            public DataColumn ArchiviertColumn { get { return Columns["Archiviert"]; } }
            public DataColumn Belegfeld_1Column { get { return Columns["Belegfeld_1"]; } }
            public DataColumn Belegfeld_2Column { get { return Columns["Belegfeld_2"]; } }
            public DataColumn BruttoColumn { get { return Columns["Brutto"]; } }
            public DataColumn DatumColumn { get { return Columns["Datum"]; } }
            public DataColumn ExportiertColumn { get { return Columns["Exportiert"]; } }
            public DataColumn FälligkeitColumn { get { return Columns["Fälligkeit"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn GesperrtColumn { get { return Columns["Gesperrt"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KontoColumn { get { return Columns["Konto"]; } }
            public DataColumn Kost_1Column { get { return Columns["Kost_1"]; } }
            public DataColumn Kost_2Column { get { return Columns["Kost_2"]; } }
            public DataColumn KostmengeColumn { get { return Columns["Kostmenge"]; } }
            public DataColumn LeistungsdatumColumn { get { return Columns["Leistungsdatum"]; } }
            public DataColumn SHColumn { get { return Columns["SH"]; } }
            public DataColumn SLColumn { get { return Columns["SL"]; } }
            public DataColumn StatusColumn { get { return Columns["Status"]; } }
            public DataColumn TextColumn { get { return Columns["Text"]; } }
            public DataColumn _USt_IDColumn { get { return Columns["_USt_ID"]; } }

            public MainRow NewMainRow() { return (MainRow)NewRow(); }
            public void AddMainRow(MainRow row) { Rows.Add(row); }
            public void RemoveMainRow(MainRow row) { Rows.Remove(row); }
        }

        public partial class MainRow : DbRow
        {
            internal MainRow(DataRowBuilder rb) : base(rb) { }

            public int Archiviert { get { return Get<int>("Archiviert"); } set { Set("Archiviert", value); } }
            public string Belegfeld_1 { get { return Get<string>("Belegfeld_1"); } set { Set("Belegfeld_1", value); } }
            public string Belegfeld_2 { get { return Get<string>("Belegfeld_2"); } set { Set("Belegfeld_2", value); } }
            public double Brutto { get { return Get<double>("Brutto"); } set { Set("Brutto", value); } }
            public System.DateTime Datum { get { return Get<System.DateTime>("Datum"); } set { Set("Datum", value); } }
            public int Exportiert { get { return Get<int>("Exportiert"); } set { Set("Exportiert", value); } }
            public System.DateTime Fälligkeit { get { return Get<System.DateTime>("Fälligkeit"); } set { Set("Fälligkeit", value); } }
            public long GKonto { get { return Get<long>("GKonto"); } set { Set("GKonto", value); } }
            public int Gesperrt { get { return Get<int>("Gesperrt"); } set { Set("Gesperrt", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public long Konto { get { return Get<long>("Konto"); } set { Set("Konto", value); } }
            public string Kost_1 { get { return Get<string>("Kost_1"); } set { Set("Kost_1", value); } }
            public string Kost_2 { get { return Get<string>("Kost_2"); } set { Set("Kost_2", value); } }
            public string Kostmenge { get { return Get<string>("Kostmenge"); } set { Set("Kostmenge", value); } }
            public System.DateTime Leistungsdatum { get { return Get<System.DateTime>("Leistungsdatum"); } set { Set("Leistungsdatum", value); } }
            public string SH { get { return Get<string>("SH"); } set { Set("SH", value); } }
            public string SL { get { return Get<string>("SL"); } set { Set("SL", value); } }
            public int Status { get { return Get<int>("Status"); } set { Set("Status", value); } }
            public string Text { get { return Get<string>("Text"); } set { Set("Text", value); } }
            public string _USt_ID { get { return Get<string>("_USt_ID"); } set { Set("_USt_ID", value); } }

            public bool IsArchiviertNull() { return IsNull("Archiviert"); }
            public void SetArchiviertNull() { SetNull("Archiviert"); }
            public bool IsBelegfeld_1Null() { return IsNull("Belegfeld_1"); }
            public void SetBelegfeld_1Null() { SetNull("Belegfeld_1"); }
            public bool IsBelegfeld_2Null() { return IsNull("Belegfeld_2"); }
            public void SetBelegfeld_2Null() { SetNull("Belegfeld_2"); }
            public bool IsBruttoNull() { return IsNull("Brutto"); }
            public void SetBruttoNull() { SetNull("Brutto"); }
            public bool IsDatumNull() { return IsNull("Datum"); }
            public void SetDatumNull() { SetNull("Datum"); }
            public bool IsExportiertNull() { return IsNull("Exportiert"); }
            public void SetExportiertNull() { SetNull("Exportiert"); }
            public bool IsFälligkeitNull() { return IsNull("Fälligkeit"); }
            public void SetFälligkeitNull() { SetNull("Fälligkeit"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsGesperrtNull() { return IsNull("Gesperrt"); }
            public void SetGesperrtNull() { SetNull("Gesperrt"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKontoNull() { return IsNull("Konto"); }
            public void SetKontoNull() { SetNull("Konto"); }
            public bool IsKost_1Null() { return IsNull("Kost_1"); }
            public void SetKost_1Null() { SetNull("Kost_1"); }
            public bool IsKost_2Null() { return IsNull("Kost_2"); }
            public void SetKost_2Null() { SetNull("Kost_2"); }
            public bool IsKostmengeNull() { return IsNull("Kostmenge"); }
            public void SetKostmengeNull() { SetNull("Kostmenge"); }
            public bool IsLeistungsdatumNull() { return IsNull("Leistungsdatum"); }
            public void SetLeistungsdatumNull() { SetNull("Leistungsdatum"); }
            public bool IsSHNull() { return IsNull("SH"); }
            public void SetSHNull() { SetNull("SH"); }
            public bool IsSLNull() { return IsNull("SL"); }
            public void SetSLNull() { SetNull("SL"); }
            public bool IsStatusNull() { return IsNull("Status"); }
            public void SetStatusNull() { SetNull("Status"); }
            public bool IsTextNull() { return IsNull("Text"); }
            public void SetTextNull() { SetNull("Text"); }
            public bool Is_USt_IDNull() { return IsNull("_USt_ID"); }
            public void Set_USt_IDNull() { SetNull("_USt_ID"); }
        }

        public partial class MainAdataDataTable : DbTable<MainAdataRow>
        {
            public MainAdataDataTable() : base("MainAdata") { }

            protected override void InitColumns()
            {
                Col("Archiviert", typeof(int));
                Col("Auftragsnummer", typeof(string));
                Col("BKZ", typeof(int));
                Col("BLZ", typeof(string));
                Col("Bankkonto", typeof(string));
                Col("Belegdatum", typeof(System.DateTime));
                Col("Belegfeld_1", typeof(string));
                Col("Brutto", typeof(double));
                Col("Buchungstext", typeof(string));
                Col("Exportiert", typeof(int));
                Col("Fälligkeit", typeof(System.DateTime));
                Col("GKonto", typeof(long));
                Col("Gesperrt", typeof(int));
                Col("HEFT_ID", typeof(string));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("Konto", typeof(long));
                Col("Mw1", typeof(int));
                Col("Mw2", typeof(int));
                Col("Netto", typeof(double));
                Col("RA", typeof(int));
                Col("Reihenfolge", typeof(int));
                Col("SA", typeof(int));
                Col("Status", typeof(int));
                Col("Verwendungszweck", typeof(string));
                Col("WKZ", typeof(string));
                Col("ZKZ", typeof(int));
                Col("_Beleg_2", typeof(string));
                Col("_Eing_Datum", typeof(System.DateTime));
                Col("_MwSt_Betrag_1", typeof(double));
                Col("_MwSt_Betrag_2", typeof(double));
                Col("_N_T", typeof(int));
                Col("_SK_Abzug", typeof(double));
                Col("_SK_Frist", typeof(System.DateTime));
                Col("_SK_T", typeof(int));
                Col("_SK__", typeof(double));
            }

            public DataColumn ArchiviertColumn { get { return Columns["Archiviert"]; } }
            public DataColumn AuftragsnummerColumn { get { return Columns["Auftragsnummer"]; } }
            public DataColumn BKZColumn { get { return Columns["BKZ"]; } }
            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BankkontoColumn { get { return Columns["Bankkonto"]; } }
            public DataColumn BelegdatumColumn { get { return Columns["Belegdatum"]; } }
            public DataColumn Belegfeld_1Column { get { return Columns["Belegfeld_1"]; } }
            public DataColumn BruttoColumn { get { return Columns["Brutto"]; } }
            public DataColumn BuchungstextColumn { get { return Columns["Buchungstext"]; } }
            public DataColumn ExportiertColumn { get { return Columns["Exportiert"]; } }
            public DataColumn FälligkeitColumn { get { return Columns["Fälligkeit"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn GesperrtColumn { get { return Columns["Gesperrt"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn KontoColumn { get { return Columns["Konto"]; } }
            public DataColumn Mw1Column { get { return Columns["Mw1"]; } }
            public DataColumn Mw2Column { get { return Columns["Mw2"]; } }
            public DataColumn NettoColumn { get { return Columns["Netto"]; } }
            public DataColumn RAColumn { get { return Columns["RA"]; } }
            public DataColumn ReihenfolgeColumn { get { return Columns["Reihenfolge"]; } }
            public DataColumn SAColumn { get { return Columns["SA"]; } }
            public DataColumn StatusColumn { get { return Columns["Status"]; } }
            public DataColumn VerwendungszweckColumn { get { return Columns["Verwendungszweck"]; } }
            public DataColumn WKZColumn { get { return Columns["WKZ"]; } }
            public DataColumn ZKZColumn { get { return Columns["ZKZ"]; } }
            public DataColumn _Beleg_2Column { get { return Columns["_Beleg_2"]; } }
            public DataColumn _Eing_DatumColumn { get { return Columns["_Eing_Datum"]; } }
            public DataColumn _MwSt_Betrag_1Column { get { return Columns["_MwSt_Betrag_1"]; } }
            public DataColumn _MwSt_Betrag_2Column { get { return Columns["_MwSt_Betrag_2"]; } }
            public DataColumn _N_TColumn { get { return Columns["_N_T"]; } }
            public DataColumn _SK_AbzugColumn { get { return Columns["_SK_Abzug"]; } }
            public DataColumn _SK_FristColumn { get { return Columns["_SK_Frist"]; } }
            public DataColumn _SK_TColumn { get { return Columns["_SK_T"]; } }
            public DataColumn _SK__Column { get { return Columns["_SK__"]; } }

            public MainAdataRow NewMainAdataRow() { return (MainAdataRow)NewRow(); }
            public void AddMainAdataRow(MainAdataRow row) { Rows.Add(row); }
            public void RemoveMainAdataRow(MainAdataRow row) { Rows.Remove(row); }
        }

        public partial class MainAdataRow : DbRow
        {
            internal MainAdataRow(DataRowBuilder rb) : base(rb) { }

            public int Archiviert { get { return Get<int>("Archiviert"); } set { Set("Archiviert", value); } }
            public string Auftragsnummer { get { return Get<string>("Auftragsnummer"); } set { Set("Auftragsnummer", value); } }
            public int BKZ { get { return Get<int>("BKZ"); } set { Set("BKZ", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string Bankkonto { get { return Get<string>("Bankkonto"); } set { Set("Bankkonto", value); } }
            public System.DateTime Belegdatum { get { return Get<System.DateTime>("Belegdatum"); } set { Set("Belegdatum", value); } }
            public string Belegfeld_1 { get { return Get<string>("Belegfeld_1"); } set { Set("Belegfeld_1", value); } }
            public double Brutto { get { return Get<double>("Brutto"); } set { Set("Brutto", value); } }
            public string Buchungstext { get { return Get<string>("Buchungstext"); } set { Set("Buchungstext", value); } }
            public int Exportiert { get { return Get<int>("Exportiert"); } set { Set("Exportiert", value); } }
            public System.DateTime Fälligkeit { get { return Get<System.DateTime>("Fälligkeit"); } set { Set("Fälligkeit", value); } }
            public long GKonto { get { return Get<long>("GKonto"); } set { Set("GKonto", value); } }
            public int Gesperrt { get { return Get<int>("Gesperrt"); } set { Set("Gesperrt", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public long Konto { get { return Get<long>("Konto"); } set { Set("Konto", value); } }
            public int Mw1 { get { return Get<int>("Mw1"); } set { Set("Mw1", value); } }
            public int Mw2 { get { return Get<int>("Mw2"); } set { Set("Mw2", value); } }
            public double Netto { get { return Get<double>("Netto"); } set { Set("Netto", value); } }
            public int RA { get { return Get<int>("RA"); } set { Set("RA", value); } }
            public int Reihenfolge { get { return Get<int>("Reihenfolge"); } set { Set("Reihenfolge", value); } }
            public int SA { get { return Get<int>("SA"); } set { Set("SA", value); } }
            public int Status { get { return Get<int>("Status"); } set { Set("Status", value); } }
            public string Verwendungszweck { get { return Get<string>("Verwendungszweck"); } set { Set("Verwendungszweck", value); } }
            public string WKZ { get { return Get<string>("WKZ"); } set { Set("WKZ", value); } }
            public int ZKZ { get { return Get<int>("ZKZ"); } set { Set("ZKZ", value); } }
            public string _Beleg_2 { get { return Get<string>("_Beleg_2"); } set { Set("_Beleg_2", value); } }
            public System.DateTime _Eing_Datum { get { return Get<System.DateTime>("_Eing_Datum"); } set { Set("_Eing_Datum", value); } }
            public double _MwSt_Betrag_1 { get { return Get<double>("_MwSt_Betrag_1"); } set { Set("_MwSt_Betrag_1", value); } }
            public double _MwSt_Betrag_2 { get { return Get<double>("_MwSt_Betrag_2"); } set { Set("_MwSt_Betrag_2", value); } }
            public int _N_T { get { return Get<int>("_N_T"); } set { Set("_N_T", value); } }
            public double _SK_Abzug { get { return Get<double>("_SK_Abzug"); } set { Set("_SK_Abzug", value); } }
            public System.DateTime _SK_Frist { get { return Get<System.DateTime>("_SK_Frist"); } set { Set("_SK_Frist", value); } }
            public int _SK_T { get { return Get<int>("_SK_T"); } set { Set("_SK_T", value); } }
            public double _SK__ { get { return Get<double>("_SK__"); } set { Set("_SK__", value); } }

            public bool IsArchiviertNull() { return IsNull("Archiviert"); }
            public void SetArchiviertNull() { SetNull("Archiviert"); }
            public bool IsAuftragsnummerNull() { return IsNull("Auftragsnummer"); }
            public void SetAuftragsnummerNull() { SetNull("Auftragsnummer"); }
            public bool IsBKZNull() { return IsNull("BKZ"); }
            public void SetBKZNull() { SetNull("BKZ"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBankkontoNull() { return IsNull("Bankkonto"); }
            public void SetBankkontoNull() { SetNull("Bankkonto"); }
            public bool IsBelegdatumNull() { return IsNull("Belegdatum"); }
            public void SetBelegdatumNull() { SetNull("Belegdatum"); }
            public bool IsBelegfeld_1Null() { return IsNull("Belegfeld_1"); }
            public void SetBelegfeld_1Null() { SetNull("Belegfeld_1"); }
            public bool IsBruttoNull() { return IsNull("Brutto"); }
            public void SetBruttoNull() { SetNull("Brutto"); }
            public bool IsBuchungstextNull() { return IsNull("Buchungstext"); }
            public void SetBuchungstextNull() { SetNull("Buchungstext"); }
            public bool IsExportiertNull() { return IsNull("Exportiert"); }
            public void SetExportiertNull() { SetNull("Exportiert"); }
            public bool IsFälligkeitNull() { return IsNull("Fälligkeit"); }
            public void SetFälligkeitNull() { SetNull("Fälligkeit"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsGesperrtNull() { return IsNull("Gesperrt"); }
            public void SetGesperrtNull() { SetNull("Gesperrt"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsKontoNull() { return IsNull("Konto"); }
            public void SetKontoNull() { SetNull("Konto"); }
            public bool IsMw1Null() { return IsNull("Mw1"); }
            public void SetMw1Null() { SetNull("Mw1"); }
            public bool IsMw2Null() { return IsNull("Mw2"); }
            public void SetMw2Null() { SetNull("Mw2"); }
            public bool IsNettoNull() { return IsNull("Netto"); }
            public void SetNettoNull() { SetNull("Netto"); }
            public bool IsRANull() { return IsNull("RA"); }
            public void SetRANull() { SetNull("RA"); }
            public bool IsReihenfolgeNull() { return IsNull("Reihenfolge"); }
            public void SetReihenfolgeNull() { SetNull("Reihenfolge"); }
            public bool IsSANull() { return IsNull("SA"); }
            public void SetSANull() { SetNull("SA"); }
            public bool IsStatusNull() { return IsNull("Status"); }
            public void SetStatusNull() { SetNull("Status"); }
            public bool IsVerwendungszweckNull() { return IsNull("Verwendungszweck"); }
            public void SetVerwendungszweckNull() { SetNull("Verwendungszweck"); }
            public bool IsWKZNull() { return IsNull("WKZ"); }
            public void SetWKZNull() { SetNull("WKZ"); }
            public bool IsZKZNull() { return IsNull("ZKZ"); }
            public void SetZKZNull() { SetNull("ZKZ"); }
            public bool Is_Beleg_2Null() { return IsNull("_Beleg_2"); }
            public void Set_Beleg_2Null() { SetNull("_Beleg_2"); }
            public bool Is_Eing_DatumNull() { return IsNull("_Eing_Datum"); }
            public void Set_Eing_DatumNull() { SetNull("_Eing_Datum"); }
            public bool Is_MwSt_Betrag_1Null() { return IsNull("_MwSt_Betrag_1"); }
            public void Set_MwSt_Betrag_1Null() { SetNull("_MwSt_Betrag_1"); }
            public bool Is_MwSt_Betrag_2Null() { return IsNull("_MwSt_Betrag_2"); }
            public void Set_MwSt_Betrag_2Null() { SetNull("_MwSt_Betrag_2"); }
            public bool Is_N_TNull() { return IsNull("_N_T"); }
            public void Set_N_TNull() { SetNull("_N_T"); }
            public bool Is_SK_AbzugNull() { return IsNull("_SK_Abzug"); }
            public void Set_SK_AbzugNull() { SetNull("_SK_Abzug"); }
            public bool Is_SK_FristNull() { return IsNull("_SK_Frist"); }
            public void Set_SK_FristNull() { SetNull("_SK_Frist"); }
            public bool Is_SK_TNull() { return IsNull("_SK_T"); }
            public void Set_SK_TNull() { SetNull("_SK_T"); }
            public bool Is_SK__Null() { return IsNull("_SK__"); }
            public void Set_SK__Null() { SetNull("_SK__"); }
        }

        public partial class ReportMainAdataDataTable : DbTable<ReportMainAdataRow>
        {
            public ReportMainAdataDataTable() : base("ReportMainAdata") { }

            protected override void InitColumns()
            {
                Col("Auftragsnummer", typeof(string));
                Col("BKZ", typeof(int));
                Col("BLZ", typeof(string));
                Col("Bankkonto", typeof(string));
                Col("Beleg_2", typeof(string));
                Col("Belegdatum", typeof(System.DateTime));
                Col("Brutto", typeof(double));
                Col("Buchungstext", typeof(string));
                Col("EingDatum", typeof(System.DateTime));
                Col("Fälligkeit", typeof(System.DateTime));
                Col("GKonto", typeof(long));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("Konto", typeof(long));
                Col("Mw1", typeof(int));
                Col("Mw2", typeof(int));
                Col("MwStBetrag1", typeof(double));
                Col("MwStBetrag2", typeof(double));
                Col("N_T", typeof(int));
                Col("Netto", typeof(double));
                Col("RA", typeof(int));
                Col("SA", typeof(int));
                Col("SK_Abzug", typeof(double));
                Col("SK_Frist", typeof(System.DateTime));
                Col("SK_Percent", typeof(double));
                Col("SK_T", typeof(int));
                Col("Verwendungszweck", typeof(string));
                Col("WKZ", typeof(string));
                Col("ZKZ", typeof(int));
            }

            public DataColumn AuftragsnummerColumn { get { return Columns["Auftragsnummer"]; } }
            public DataColumn BKZColumn { get { return Columns["BKZ"]; } }
            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BankkontoColumn { get { return Columns["Bankkonto"]; } }
            public DataColumn Beleg_2Column { get { return Columns["Beleg_2"]; } }
            public DataColumn BelegdatumColumn { get { return Columns["Belegdatum"]; } }
            public DataColumn BruttoColumn { get { return Columns["Brutto"]; } }
            public DataColumn BuchungstextColumn { get { return Columns["Buchungstext"]; } }
            public DataColumn EingDatumColumn { get { return Columns["EingDatum"]; } }
            public DataColumn FälligkeitColumn { get { return Columns["Fälligkeit"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn KontoColumn { get { return Columns["Konto"]; } }
            public DataColumn Mw1Column { get { return Columns["Mw1"]; } }
            public DataColumn Mw2Column { get { return Columns["Mw2"]; } }
            public DataColumn MwStBetrag1Column { get { return Columns["MwStBetrag1"]; } }
            public DataColumn MwStBetrag2Column { get { return Columns["MwStBetrag2"]; } }
            public DataColumn N_TColumn { get { return Columns["N_T"]; } }
            public DataColumn NettoColumn { get { return Columns["Netto"]; } }
            public DataColumn RAColumn { get { return Columns["RA"]; } }
            public DataColumn SAColumn { get { return Columns["SA"]; } }
            public DataColumn SK_AbzugColumn { get { return Columns["SK_Abzug"]; } }
            public DataColumn SK_FristColumn { get { return Columns["SK_Frist"]; } }
            public DataColumn SK_PercentColumn { get { return Columns["SK_Percent"]; } }
            public DataColumn SK_TColumn { get { return Columns["SK_T"]; } }
            public DataColumn VerwendungszweckColumn { get { return Columns["Verwendungszweck"]; } }
            public DataColumn WKZColumn { get { return Columns["WKZ"]; } }
            public DataColumn ZKZColumn { get { return Columns["ZKZ"]; } }

            public ReportMainAdataRow NewReportMainAdataRow() { return (ReportMainAdataRow)NewRow(); }
            public void AddReportMainAdataRow(ReportMainAdataRow row) { Rows.Add(row); }
            public void RemoveReportMainAdataRow(ReportMainAdataRow row) { Rows.Remove(row); }
        }

        public partial class ReportMainAdataRow : DbRow
        {
            internal ReportMainAdataRow(DataRowBuilder rb) : base(rb) { }

            public string Auftragsnummer { get { return Get<string>("Auftragsnummer"); } set { Set("Auftragsnummer", value); } }
            public int BKZ { get { return Get<int>("BKZ"); } set { Set("BKZ", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string Bankkonto { get { return Get<string>("Bankkonto"); } set { Set("Bankkonto", value); } }
            public string Beleg_2 { get { return Get<string>("Beleg_2"); } set { Set("Beleg_2", value); } }
            public System.DateTime Belegdatum { get { return Get<System.DateTime>("Belegdatum"); } set { Set("Belegdatum", value); } }
            public double Brutto { get { return Get<double>("Brutto"); } set { Set("Brutto", value); } }
            public string Buchungstext { get { return Get<string>("Buchungstext"); } set { Set("Buchungstext", value); } }
            public System.DateTime EingDatum { get { return Get<System.DateTime>("EingDatum"); } set { Set("EingDatum", value); } }
            public System.DateTime Fälligkeit { get { return Get<System.DateTime>("Fälligkeit"); } set { Set("Fälligkeit", value); } }
            public long GKonto { get { return Get<long>("GKonto"); } set { Set("GKonto", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public long Konto { get { return Get<long>("Konto"); } set { Set("Konto", value); } }
            public int Mw1 { get { return Get<int>("Mw1"); } set { Set("Mw1", value); } }
            public int Mw2 { get { return Get<int>("Mw2"); } set { Set("Mw2", value); } }
            public double MwStBetrag1 { get { return Get<double>("MwStBetrag1"); } set { Set("MwStBetrag1", value); } }
            public double MwStBetrag2 { get { return Get<double>("MwStBetrag2"); } set { Set("MwStBetrag2", value); } }
            public int N_T { get { return Get<int>("N_T"); } set { Set("N_T", value); } }
            public double Netto { get { return Get<double>("Netto"); } set { Set("Netto", value); } }
            public int RA { get { return Get<int>("RA"); } set { Set("RA", value); } }
            public int SA { get { return Get<int>("SA"); } set { Set("SA", value); } }
            public double SK_Abzug { get { return Get<double>("SK_Abzug"); } set { Set("SK_Abzug", value); } }
            public System.DateTime SK_Frist { get { return Get<System.DateTime>("SK_Frist"); } set { Set("SK_Frist", value); } }
            public double SK_Percent { get { return Get<double>("SK_Percent"); } set { Set("SK_Percent", value); } }
            public int SK_T { get { return Get<int>("SK_T"); } set { Set("SK_T", value); } }
            public string Verwendungszweck { get { return Get<string>("Verwendungszweck"); } set { Set("Verwendungszweck", value); } }
            public string WKZ { get { return Get<string>("WKZ"); } set { Set("WKZ", value); } }
            public int ZKZ { get { return Get<int>("ZKZ"); } set { Set("ZKZ", value); } }

            public bool IsAuftragsnummerNull() { return IsNull("Auftragsnummer"); }
            public void SetAuftragsnummerNull() { SetNull("Auftragsnummer"); }
            public bool IsBKZNull() { return IsNull("BKZ"); }
            public void SetBKZNull() { SetNull("BKZ"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBankkontoNull() { return IsNull("Bankkonto"); }
            public void SetBankkontoNull() { SetNull("Bankkonto"); }
            public bool IsBeleg_2Null() { return IsNull("Beleg_2"); }
            public void SetBeleg_2Null() { SetNull("Beleg_2"); }
            public bool IsBelegdatumNull() { return IsNull("Belegdatum"); }
            public void SetBelegdatumNull() { SetNull("Belegdatum"); }
            public bool IsBruttoNull() { return IsNull("Brutto"); }
            public void SetBruttoNull() { SetNull("Brutto"); }
            public bool IsBuchungstextNull() { return IsNull("Buchungstext"); }
            public void SetBuchungstextNull() { SetNull("Buchungstext"); }
            public bool IsEingDatumNull() { return IsNull("EingDatum"); }
            public void SetEingDatumNull() { SetNull("EingDatum"); }
            public bool IsFälligkeitNull() { return IsNull("Fälligkeit"); }
            public void SetFälligkeitNull() { SetNull("Fälligkeit"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsKontoNull() { return IsNull("Konto"); }
            public void SetKontoNull() { SetNull("Konto"); }
            public bool IsMw1Null() { return IsNull("Mw1"); }
            public void SetMw1Null() { SetNull("Mw1"); }
            public bool IsMw2Null() { return IsNull("Mw2"); }
            public void SetMw2Null() { SetNull("Mw2"); }
            public bool IsMwStBetrag1Null() { return IsNull("MwStBetrag1"); }
            public void SetMwStBetrag1Null() { SetNull("MwStBetrag1"); }
            public bool IsMwStBetrag2Null() { return IsNull("MwStBetrag2"); }
            public void SetMwStBetrag2Null() { SetNull("MwStBetrag2"); }
            public bool IsN_TNull() { return IsNull("N_T"); }
            public void SetN_TNull() { SetNull("N_T"); }
            public bool IsNettoNull() { return IsNull("Netto"); }
            public void SetNettoNull() { SetNull("Netto"); }
            public bool IsRANull() { return IsNull("RA"); }
            public void SetRANull() { SetNull("RA"); }
            public bool IsSANull() { return IsNull("SA"); }
            public void SetSANull() { SetNull("SA"); }
            public bool IsSK_AbzugNull() { return IsNull("SK_Abzug"); }
            public void SetSK_AbzugNull() { SetNull("SK_Abzug"); }
            public bool IsSK_FristNull() { return IsNull("SK_Frist"); }
            public void SetSK_FristNull() { SetNull("SK_Frist"); }
            public bool IsSK_PercentNull() { return IsNull("SK_Percent"); }
            public void SetSK_PercentNull() { SetNull("SK_Percent"); }
            public bool IsSK_TNull() { return IsNull("SK_T"); }
            public void SetSK_TNull() { SetNull("SK_T"); }
            public bool IsVerwendungszweckNull() { return IsNull("Verwendungszweck"); }
            public void SetVerwendungszweckNull() { SetNull("Verwendungszweck"); }
            public bool IsWKZNull() { return IsNull("WKZ"); }
            public void SetWKZNull() { SetNull("WKZ"); }
            public bool IsZKZNull() { return IsNull("ZKZ"); }
            public void SetZKZNull() { SetNull("ZKZ"); }
        }

        public partial class SplitDataTable : DbTable<SplitRow>
        {
            public SplitDataTable() : base("Split") { }

            protected override void InitColumns()
            {
                Col("Belegfeld_2", typeof(string));
                Col("Brutto", typeof(double));
                Col("GKonto", typeof(long));
                Col("HEFT_ID", typeof(string));
                Col("Kost_1", typeof(string));
                Col("Kost_2", typeof(string));
                Col("Kostmenge", typeof(string));
                Col("MWSt", typeof(double));
                Col("Netto", typeof(double));
                Col("SL", typeof(string));
                Col("Text", typeof(string));
            }

            public DataColumn Belegfeld_2Column { get { return Columns["Belegfeld_2"]; } }
            public DataColumn BruttoColumn { get { return Columns["Brutto"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn Kost_1Column { get { return Columns["Kost_1"]; } }
            public DataColumn Kost_2Column { get { return Columns["Kost_2"]; } }
            public DataColumn KostmengeColumn { get { return Columns["Kostmenge"]; } }
            public DataColumn MWStColumn { get { return Columns["MWSt"]; } }
            public DataColumn NettoColumn { get { return Columns["Netto"]; } }
            public DataColumn SLColumn { get { return Columns["SL"]; } }
            public DataColumn TextColumn { get { return Columns["Text"]; } }

            public SplitRow NewSplitRow() { return (SplitRow)NewRow(); }
            public void AddSplitRow(SplitRow row) { Rows.Add(row); }
            public void RemoveSplitRow(SplitRow row) { Rows.Remove(row); }
        }

        public partial class SplitRow : DbRow
        {
            internal SplitRow(DataRowBuilder rb) : base(rb) { }

            public string Belegfeld_2 { get { return Get<string>("Belegfeld_2"); } set { Set("Belegfeld_2", value); } }
            public double Brutto { get { return Get<double>("Brutto"); } set { Set("Brutto", value); } }
            public long GKonto { get { return Get<long>("GKonto"); } set { Set("GKonto", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public string Kost_1 { get { return Get<string>("Kost_1"); } set { Set("Kost_1", value); } }
            public string Kost_2 { get { return Get<string>("Kost_2"); } set { Set("Kost_2", value); } }
            public string Kostmenge { get { return Get<string>("Kostmenge"); } set { Set("Kostmenge", value); } }
            public double MWSt { get { return Get<double>("MWSt"); } set { Set("MWSt", value); } }
            public double Netto { get { return Get<double>("Netto"); } set { Set("Netto", value); } }
            public string SL { get { return Get<string>("SL"); } set { Set("SL", value); } }
            public string Text { get { return Get<string>("Text"); } set { Set("Text", value); } }

            public bool IsBelegfeld_2Null() { return IsNull("Belegfeld_2"); }
            public void SetBelegfeld_2Null() { SetNull("Belegfeld_2"); }
            public bool IsBruttoNull() { return IsNull("Brutto"); }
            public void SetBruttoNull() { SetNull("Brutto"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKost_1Null() { return IsNull("Kost_1"); }
            public void SetKost_1Null() { SetNull("Kost_1"); }
            public bool IsKost_2Null() { return IsNull("Kost_2"); }
            public void SetKost_2Null() { SetNull("Kost_2"); }
            public bool IsKostmengeNull() { return IsNull("Kostmenge"); }
            public void SetKostmengeNull() { SetNull("Kostmenge"); }
            public bool IsMWStNull() { return IsNull("MWSt"); }
            public void SetMWStNull() { SetNull("MWSt"); }
            public bool IsNettoNull() { return IsNull("Netto"); }
            public void SetNettoNull() { SetNull("Netto"); }
            public bool IsSLNull() { return IsNull("SL"); }
            public void SetSLNull() { SetNull("SL"); }
            public bool IsTextNull() { return IsNull("Text"); }
            public void SetTextNull() { SetNull("Text"); }
        }

        public partial class SplitAdataDataTable : DbTable<SplitAdataRow>
        {
            public SplitAdataDataTable() : base("SplitAdata") { }

            protected override void InitColumns()
            {
                Col("Buchungstext", typeof(string));
                Col("GKonto", typeof(long));
                Col("HEFT_ID", typeof(string));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("MWSt", typeof(double));
                Col("Netto", typeof(double));
            }

            public DataColumn BuchungstextColumn { get { return Columns["Buchungstext"]; } }
            public DataColumn GKontoColumn { get { return Columns["GKonto"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn MWStColumn { get { return Columns["MWSt"]; } }
            public DataColumn NettoColumn { get { return Columns["Netto"]; } }

            public SplitAdataRow NewSplitAdataRow() { return (SplitAdataRow)NewRow(); }
            public void AddSplitAdataRow(SplitAdataRow row) { Rows.Add(row); }
            public void RemoveSplitAdataRow(SplitAdataRow row) { Rows.Remove(row); }
        }

        public partial class SplitAdataRow : DbRow
        {
            internal SplitAdataRow(DataRowBuilder rb) : base(rb) { }

            public string Buchungstext { get { return Get<string>("Buchungstext"); } set { Set("Buchungstext", value); } }
            public long GKonto { get { return Get<long>("GKonto"); } set { Set("GKonto", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public double MWSt { get { return Get<double>("MWSt"); } set { Set("MWSt", value); } }
            public double Netto { get { return Get<double>("Netto"); } set { Set("Netto", value); } }

            public bool IsBuchungstextNull() { return IsNull("Buchungstext"); }
            public void SetBuchungstextNull() { SetNull("Buchungstext"); }
            public bool IsGKontoNull() { return IsNull("GKonto"); }
            public void SetGKontoNull() { SetNull("GKonto"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsMWStNull() { return IsNull("MWSt"); }
            public void SetMWStNull() { SetNull("MWSt"); }
            public bool IsNettoNull() { return IsNull("Netto"); }
            public void SetNettoNull() { SetNull("Netto"); }
        }

    }
}
