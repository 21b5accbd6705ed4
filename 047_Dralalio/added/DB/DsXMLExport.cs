// Added for the build: the typed DataSet DsXMLExport of the XML export and its versions
// DsXMLExport2..12 and DsXMLExportVALLERA, whose designer code (.xsd/.Designer.cs) is not in the
// snapshot. Tables, columns (with the types their values need), keys, relations and table adapters
// are the ones the callers use; the adapters read and write through the ODBC connection the callers
// hand them (DbSupport.cs in common_cs). All versions share one schema (the union of the tables and
// columns their callers use); a version differs only in its DataSetName, the root element of its
// XML.
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsXMLExport : DataSet
    {
        public DsXMLExport()
        {
            DataSetName = "DsXMLExport";
            Tables.Add(new BEARBEITERDataTable());
            Tables.Add(new CHAIN_DOCUMENTSDataTable());
            Tables.Add(new DOCUMENTSDataTable());
            Tables.Add(new EPCQR_INDEXDataTable());
            Tables.Add(new EXT_INDEXDataTable());
            Tables.Add(new FILESDataTable());
            Tables.Add(new INDEXDataTable());
            Tables.Add(new KONTENDataTable());
            Tables.Add(new KOSTENSTELLENAUFTEILUNGENDataTable());
            Tables.Add(new MANDANTENDataTable());
            Tables.Add(new MainDataTable());
            Tables.Add(new PERSONENKONTENDataTable());
            Tables.Add(new SplitDataTable());
            Tables.Add(new UNTERKONTENDataTable());
            Tables.Add(new WARENEINGANGDataTable());
            DbSchema.Nest(this, "DOCUMENTS", "Main");
            // INDEX and FILES nest by the document's HEFT_ID, the column the import selects them by
            // (CUDD2): hidden, it is filled from the parent row by SetParentRow and by ReadXml.
            INDEX.Columns.Add("HEFT_ID", typeof(string)).ColumnMapping = MappingType.Hidden;
            FILES.Columns.Add("HEFT_ID", typeof(string)).ColumnMapping = MappingType.Hidden;
            DbSchema.Link(this, "DOCUMENTS", "HEFT_ID", "INDEX", "HEFT_ID");
            DbSchema.Link(this, "DOCUMENTS", "HEFT_ID", "FILES", "HEFT_ID");
            Relations["DOCUMENTS_INDEX"].Nested = true;
            Relations["DOCUMENTS_FILES"].Nested = true;
            DbSchema.Nest(this, "DOCUMENTS", "WARENEINGANG");
            DbSchema.Nest(this, "DOCUMENTS", "EXT_INDEX");
            DbSchema.Nest(this, "DOCUMENTS", "EPCQR_INDEX");
            DbSchema.Nest(this, "DOCUMENTS", "KOSTENSTELLENAUFTEILUNGEN");
            DbSchema.Nest(this, "Main", "Split");
            DbSchema.Nest(this, "KONTEN", "UNTERKONTEN");
        }

        public BEARBEITERDataTable BEARBEITER { get { return (BEARBEITERDataTable)Tables["BEARBEITER"]; } }
        public CHAIN_DOCUMENTSDataTable CHAIN_DOCUMENTS { get { return (CHAIN_DOCUMENTSDataTable)Tables["CHAIN_DOCUMENTS"]; } }
        public DOCUMENTSDataTable DOCUMENTS { get { return (DOCUMENTSDataTable)Tables["DOCUMENTS"]; } }
        public EPCQR_INDEXDataTable EPCQR_INDEX { get { return (EPCQR_INDEXDataTable)Tables["EPCQR_INDEX"]; } }
        public EXT_INDEXDataTable EXT_INDEX { get { return (EXT_INDEXDataTable)Tables["EXT_INDEX"]; } }
        public FILESDataTable FILES { get { return (FILESDataTable)Tables["FILES"]; } }
        public INDEXDataTable INDEX { get { return (INDEXDataTable)Tables["INDEX"]; } }
        public KONTENDataTable KONTEN { get { return (KONTENDataTable)Tables["KONTEN"]; } }
        public KOSTENSTELLENAUFTEILUNGENDataTable KOSTENSTELLENAUFTEILUNGEN { get { return (KOSTENSTELLENAUFTEILUNGENDataTable)Tables["KOSTENSTELLENAUFTEILUNGEN"]; } }
        public MANDANTENDataTable MANDANTEN { get { return (MANDANTENDataTable)Tables["MANDANTEN"]; } }
        public MainDataTable Main { get { return (MainDataTable)Tables["Main"]; } }
        public PERSONENKONTENDataTable PERSONENKONTEN { get { return (PERSONENKONTENDataTable)Tables["PERSONENKONTEN"]; } }
        public SplitDataTable Split { get { return (SplitDataTable)Tables["Split"]; } }
        public UNTERKONTENDataTable UNTERKONTEN { get { return (UNTERKONTENDataTable)Tables["UNTERKONTEN"]; } }
        public WARENEINGANGDataTable WARENEINGANG { get { return (WARENEINGANGDataTable)Tables["WARENEINGANG"]; } }

        public partial class BEARBEITERDataTable : DbTable<BEARBEITERRow>
        {
            public BEARBEITERDataTable() : base("BEARBEITER") { }

            protected override void InitColumns()
            {
                Col("BUCHUNGSZEITRAUM", typeof(string));
                Col("EXPORTIERT_AM", typeof(string));
                Col("NAME", typeof(string));
                Col("USER", typeof(string));
            }

            public DataColumn BUCHUNGSZEITRAUMColumn { get { return Columns["BUCHUNGSZEITRAUM"]; } }
            public DataColumn EXPORTIERT_AMColumn { get { return Columns["EXPORTIERT_AM"]; } }
            public DataColumn NAMEColumn { get { return Columns["NAME"]; } }
            public DataColumn USERColumn { get { return Columns["USER"]; } }

            public BEARBEITERRow NewBEARBEITERRow() { return (BEARBEITERRow)NewRow(); }
            public void AddBEARBEITERRow(BEARBEITERRow row) { Rows.Add(row); }
            public void RemoveBEARBEITERRow(BEARBEITERRow row) { Rows.Remove(row); }
        }

        public partial class BEARBEITERRow : DbRow
        {
            internal BEARBEITERRow(DataRowBuilder rb) : base(rb) { }

            public string BUCHUNGSZEITRAUM { get { return Get<string>("BUCHUNGSZEITRAUM"); } set { Set("BUCHUNGSZEITRAUM", value); } }
            public string EXPORTIERT_AM { get { return Get<string>("EXPORTIERT_AM"); } set { Set("EXPORTIERT_AM", value); } }
            public string NAME { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
            public string USER { get { return Get<string>("USER"); } set { Set("USER", value); } }

            public bool IsBUCHUNGSZEITRAUMNull() { return IsNull("BUCHUNGSZEITRAUM"); }
            public void SetBUCHUNGSZEITRAUMNull() { SetNull("BUCHUNGSZEITRAUM"); }
            public bool IsEXPORTIERT_AMNull() { return IsNull("EXPORTIERT_AM"); }
            public void SetEXPORTIERT_AMNull() { SetNull("EXPORTIERT_AM"); }
            public bool IsNAMENull() { return IsNull("NAME"); }
            public void SetNAMENull() { SetNull("NAME"); }
            public bool IsUSERNull() { return IsNull("USER"); }
            public void SetUSERNull() { SetNull("USER"); }
        }

        public partial class CHAIN_DOCUMENTSDataTable : DbTable<CHAIN_DOCUMENTSRow>
        {
            public CHAIN_DOCUMENTSDataTable() : base("CHAIN_DOCUMENTS") { }

            protected override void InitColumns()
            {
                Col("ERSTELLT", typeof(System.DateTime));
                Col("PREDECESSOR", typeof(string));
                Col("SUCCESSOR", typeof(string));
            }

            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn PREDECESSORColumn { get { return Columns["PREDECESSOR"]; } }
            public DataColumn SUCCESSORColumn { get { return Columns["SUCCESSOR"]; } }

            public CHAIN_DOCUMENTSRow NewCHAIN_DOCUMENTSRow() { return (CHAIN_DOCUMENTSRow)NewRow(); }
            public void AddCHAIN_DOCUMENTSRow(CHAIN_DOCUMENTSRow row) { Rows.Add(row); }
            public void RemoveCHAIN_DOCUMENTSRow(CHAIN_DOCUMENTSRow row) { Rows.Remove(row); }
        }

        public partial class CHAIN_DOCUMENTSRow : DbRow
        {
            internal CHAIN_DOCUMENTSRow(DataRowBuilder rb) : base(rb) { }

            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public string PREDECESSOR { get { return Get<string>("PREDECESSOR"); } set { Set("PREDECESSOR", value); } }
            public string SUCCESSOR { get { return Get<string>("SUCCESSOR"); } set { Set("SUCCESSOR", value); } }

            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsPREDECESSORNull() { return IsNull("PREDECESSOR"); }
            public void SetPREDECESSORNull() { SetNull("PREDECESSOR"); }
            public bool IsSUCCESSORNull() { return IsNull("SUCCESSOR"); }
            public void SetSUCCESSORNull() { SetNull("SUCCESSOR"); }
        }

        public partial class DOCUMENTSDataTable : DbTable<DOCUMENTSRow>
        {
            public DOCUMENTSDataTable() : base("DOCUMENTS") { }

            protected override void InitColumns()
            {
                Col("DMS_HISTORY", typeof(string));
                Col("HEFT_ID", typeof(string));
                Col("LND_NR", typeof(int));
            }

            public DataColumn DMS_HISTORYColumn { get { return Columns["DMS_HISTORY"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn LND_NRColumn { get { return Columns["LND_NR"]; } }

            public DOCUMENTSRow NewDOCUMENTSRow() { return (DOCUMENTSRow)NewRow(); }
            public void AddDOCUMENTSRow(DOCUMENTSRow row) { Rows.Add(row); }
            public void RemoveDOCUMENTSRow(DOCUMENTSRow row) { Rows.Remove(row); }
        }

        public partial class DOCUMENTSRow : DbRow
        {
            internal DOCUMENTSRow(DataRowBuilder rb) : base(rb) { }

            public string DMS_HISTORY { get { return Get<string>("DMS_HISTORY"); } set { Set("DMS_HISTORY", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public int LND_NR { get { return Get<int>("LND_NR"); } set { Set("LND_NR", value); } }

            public bool IsDMS_HISTORYNull() { return IsNull("DMS_HISTORY"); }
            public void SetDMS_HISTORYNull() { SetNull("DMS_HISTORY"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsLND_NRNull() { return IsNull("LND_NR"); }
            public void SetLND_NRNull() { SetNull("LND_NR"); }
            public MainRow[] GetMainRows() { return (MainRow[])GetChildRows(Table.DataSet.Relations["DOCUMENTS_Main"]); }
            public INDEXRow[] GetINDEXRows() { return (INDEXRow[])GetChildRows(Table.DataSet.Relations["DOCUMENTS_INDEX"]); }
            public FILESRow[] GetFILESRows() { return (FILESRow[])GetChildRows(Table.DataSet.Relations["DOCUMENTS_FILES"]); }
            public WARENEINGANGRow[] GetWARENEINGANGRows() { return (WARENEINGANGRow[])GetChildRows(Table.DataSet.Relations["DOCUMENTS_WARENEINGANG"]); }
            public EXT_INDEXRow[] GetEXT_INDEXRows() { return (EXT_INDEXRow[])GetChildRows(Table.DataSet.Relations["DOCUMENTS_EXT_INDEX"]); }
            public EPCQR_INDEXRow[] GetEPCQR_INDEXRows() { return (EPCQR_INDEXRow[])GetChildRows(Table.DataSet.Relations["DOCUMENTS_EPCQR_INDEX"]); }
            public KOSTENSTELLENAUFTEILUNGENRow[] GetKOSTENSTELLENAUFTEILUNGENRows() { return (KOSTENSTELLENAUFTEILUNGENRow[])GetChildRows(Table.DataSet.Relations["DOCUMENTS_KOSTENSTELLENAUFTEILUNGEN"]); }
        }

        public partial class EPCQR_INDEXDataTable : DbTable<EPCQR_INDEXRow>
        {
            public EPCQR_INDEXDataTable() : base("EPCQR_INDEX") { }

            protected override void InitColumns()
            {
                Col("Z01", typeof(string));
                Col("Z02", typeof(string));
                Col("Z03", typeof(string));
                Col("Z04", typeof(string));
                Col("Z05", typeof(string));
                Col("Z06", typeof(string));
                Col("Z07", typeof(string));
                Col("Z08", typeof(string));
                Col("Z09", typeof(string));
                Col("Z10", typeof(string));
                Col("Z11", typeof(string));
            }

            public DataColumn Z01Column { get { return Columns["Z01"]; } }
            public DataColumn Z02Column { get { return Columns["Z02"]; } }
            public DataColumn Z03Column { get { return Columns["Z03"]; } }
            public DataColumn Z04Column { get { return Columns["Z04"]; } }
            public DataColumn Z05Column { get { return Columns["Z05"]; } }
            public DataColumn Z06Column { get { return Columns["Z06"]; } }
            public DataColumn Z07Column { get { return Columns["Z07"]; } }
            public DataColumn Z08Column { get { return Columns["Z08"]; } }
            public DataColumn Z09Column { get { return Columns["Z09"]; } }
            public DataColumn Z10Column { get { return Columns["Z10"]; } }
            public DataColumn Z11Column { get { return Columns["Z11"]; } }

            public EPCQR_INDEXRow NewEPCQR_INDEXRow() { return (EPCQR_INDEXRow)NewRow(); }
            public void AddEPCQR_INDEXRow(EPCQR_INDEXRow row) { Rows.Add(row); }
            public void RemoveEPCQR_INDEXRow(EPCQR_INDEXRow row) { Rows.Remove(row); }
        }

        public partial class EPCQR_INDEXRow : DbRow
        {
            internal EPCQR_INDEXRow(DataRowBuilder rb) : base(rb) { }

            public string Z01 { get { return Get<string>("Z01"); } set { Set("Z01", value); } }
            public string Z02 { get { return Get<string>("Z02"); } set { Set("Z02", value); } }
            public string Z03 { get { return Get<string>("Z03"); } set { Set("Z03", value); } }
            public string Z04 { get { return Get<string>("Z04"); } set { Set("Z04", value); } }
            public string Z05 { get { return Get<string>("Z05"); } set { Set("Z05", value); } }
            public string Z06 { get { return Get<string>("Z06"); } set { Set("Z06", value); } }
            public string Z07 { get { return Get<string>("Z07"); } set { Set("Z07", value); } }
            public string Z08 { get { return Get<string>("Z08"); } set { Set("Z08", value); } }
            public string Z09 { get { return Get<string>("Z09"); } set { Set("Z09", value); } }
            public string Z10 { get { return Get<string>("Z10"); } set { Set("Z10", value); } }
            public string Z11 { get { return Get<string>("Z11"); } set { Set("Z11", value); } }

            public bool IsZ01Null() { return IsNull("Z01"); }
            public void SetZ01Null() { SetNull("Z01"); }
            public bool IsZ02Null() { return IsNull("Z02"); }
            public void SetZ02Null() { SetNull("Z02"); }
            public bool IsZ03Null() { return IsNull("Z03"); }
            public void SetZ03Null() { SetNull("Z03"); }
            public bool IsZ04Null() { return IsNull("Z04"); }
            public void SetZ04Null() { SetNull("Z04"); }
            public bool IsZ05Null() { return IsNull("Z05"); }
            public void SetZ05Null() { SetNull("Z05"); }
            public bool IsZ06Null() { return IsNull("Z06"); }
            public void SetZ06Null() { SetNull("Z06"); }
            public bool IsZ07Null() { return IsNull("Z07"); }
            public void SetZ07Null() { SetNull("Z07"); }
            public bool IsZ08Null() { return IsNull("Z08"); }
            public void SetZ08Null() { SetNull("Z08"); }
            public bool IsZ09Null() { return IsNull("Z09"); }
            public void SetZ09Null() { SetNull("Z09"); }
            public bool IsZ10Null() { return IsNull("Z10"); }
            public void SetZ10Null() { SetNull("Z10"); }
            public bool IsZ11Null() { return IsNull("Z11"); }
            public void SetZ11Null() { SetNull("Z11"); }
            public DOCUMENTSRow DOCUMENTSRow { get { return (DOCUMENTSRow)GetParentRow(Table.DataSet.Relations["DOCUMENTS_EPCQR_INDEX"]); } set { SetParentRow(value, Table.DataSet.Relations["DOCUMENTS_EPCQR_INDEX"]); } }
        }

        public partial class EXT_INDEXDataTable : DbTable<EXT_INDEXRow>
        {
            public EXT_INDEXDataTable() : base("EXT_INDEX") { }

            protected override void InitColumns()
            {
                Col("NAME", typeof(string));
                Col("WERT", typeof(string));
            }

            public DataColumn NAMEColumn { get { return Columns["NAME"]; } }
            public DataColumn WERTColumn { get { return Columns["WERT"]; } }

            public EXT_INDEXRow NewEXT_INDEXRow() { return (EXT_INDEXRow)NewRow(); }
            public void AddEXT_INDEXRow(EXT_INDEXRow row) { Rows.Add(row); }
            public void RemoveEXT_INDEXRow(EXT_INDEXRow row) { Rows.Remove(row); }
        }

        public partial class EXT_INDEXRow : DbRow
        {
            internal EXT_INDEXRow(DataRowBuilder rb) : base(rb) { }

            public string NAME { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
            public string WERT { get { return Get<string>("WERT"); } set { Set("WERT", value); } }

            public bool IsNAMENull() { return IsNull("NAME"); }
            public void SetNAMENull() { SetNull("NAME"); }
            public bool IsWERTNull() { return IsNull("WERT"); }
            public void SetWERTNull() { SetNull("WERT"); }
            public DOCUMENTSRow DOCUMENTSRow { get { return (DOCUMENTSRow)GetParentRow(Table.DataSet.Relations["DOCUMENTS_EXT_INDEX"]); } set { SetParentRow(value, Table.DataSet.Relations["DOCUMENTS_EXT_INDEX"]); } }
        }

        public partial class FILESDataTable : DbTable<FILESRow>
        {
            public FILESDataTable() : base("FILES") { }

            protected override void InitColumns()
            {
                Col("ART", typeof(int));
                Col("DATEINAME", typeof(string));
                Col("ERSTELLER", typeof(string));
                Col("ERSTELLT", typeof(System.DateTime));
                Col("FILESIZE", typeof(long));
                Col("MD5", typeof(string));
                Col("SEITENNR", typeof(int));
                Col("SYS_ID", typeof(string));
            }

            public DataColumn ARTColumn { get { return Columns["ART"]; } }
            public DataColumn DATEINAMEColumn { get { return Columns["DATEINAME"]; } }
            public DataColumn ERSTELLERColumn { get { return Columns["ERSTELLER"]; } }
            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn FILESIZEColumn { get { return Columns["FILESIZE"]; } }
            public DataColumn MD5Column { get { return Columns["MD5"]; } }
            public DataColumn SEITENNRColumn { get { return Columns["SEITENNR"]; } }
            public DataColumn SYS_IDColumn { get { return Columns["SYS_ID"]; } }

            public FILESRow NewFILESRow() { return (FILESRow)NewRow(); }
            public void AddFILESRow(FILESRow row) { Rows.Add(row); }
            public void RemoveFILESRow(FILESRow row) { Rows.Remove(row); }
        }

        public partial class FILESRow : DbRow
        {
            internal FILESRow(DataRowBuilder rb) : base(rb) { }

            public int ART { get { return Get<int>("ART"); } set { Set("ART", value); } }
            public string DATEINAME { get { return Get<string>("DATEINAME"); } set { Set("DATEINAME", value); } }
            public string ERSTELLER { get { return Get<string>("ERSTELLER"); } set { Set("ERSTELLER", value); } }
            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public long FILESIZE { get { return Get<long>("FILESIZE"); } set { Set("FILESIZE", value); } }
            public string MD5 { get { return Get<string>("MD5"); } set { Set("MD5", value); } }
            public int SEITENNR { get { return Get<int>("SEITENNR"); } set { Set("SEITENNR", value); } }
            public string SYS_ID { get { return Get<string>("SYS_ID"); } set { Set("SYS_ID", value); } }

            public bool IsARTNull() { return IsNull("ART"); }
            public void SetARTNull() { SetNull("ART"); }
            public bool IsDATEINAMENull() { return IsNull("DATEINAME"); }
            public void SetDATEINAMENull() { SetNull("DATEINAME"); }
            public bool IsERSTELLERNull() { return IsNull("ERSTELLER"); }
            public void SetERSTELLERNull() { SetNull("ERSTELLER"); }
            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsFILESIZENull() { return IsNull("FILESIZE"); }
            public void SetFILESIZENull() { SetNull("FILESIZE"); }
            public bool IsMD5Null() { return IsNull("MD5"); }
            public void SetMD5Null() { SetNull("MD5"); }
            public bool IsSEITENNRNull() { return IsNull("SEITENNR"); }
            public void SetSEITENNRNull() { SetNull("SEITENNR"); }
            public bool IsSYS_IDNull() { return IsNull("SYS_ID"); }
            public void SetSYS_IDNull() { SetNull("SYS_ID"); }
            public DOCUMENTSRow DOCUMENTSRow { get { return (DOCUMENTSRow)GetParentRow(Table.DataSet.Relations["DOCUMENTS_FILES"]); } set { SetParentRow(value, Table.DataSet.Relations["DOCUMENTS_FILES"]); } }
        }

        public partial class INDEXDataTable : DbTable<INDEXRow>
        {
            public INDEXDataTable() : base("INDEX") { }

            protected override void InitColumns()
            {
                Col("NAME", typeof(string));
                Col("WERT", typeof(string));
            }

            public DataColumn NAMEColumn { get { return Columns["NAME"]; } }
            public DataColumn WERTColumn { get { return Columns["WERT"]; } }

            public INDEXRow NewINDEXRow() { return (INDEXRow)NewRow(); }
            public void AddINDEXRow(INDEXRow row) { Rows.Add(row); }
            public void RemoveINDEXRow(INDEXRow row) { Rows.Remove(row); }
        }

        public partial class INDEXRow : DbRow
        {
            internal INDEXRow(DataRowBuilder rb) : base(rb) { }

            public string NAME { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
            public string WERT { get { return Get<string>("WERT"); } set { Set("WERT", value); } }

            public bool IsNAMENull() { return IsNull("NAME"); }
            public void SetNAMENull() { SetNull("NAME"); }
            public bool IsWERTNull() { return IsNull("WERT"); }
            public void SetWERTNull() { SetNull("WERT"); }
            public DOCUMENTSRow DOCUMENTSRow { get { return (DOCUMENTSRow)GetParentRow(Table.DataSet.Relations["DOCUMENTS_INDEX"]); } set { SetParentRow(value, Table.DataSet.Relations["DOCUMENTS_INDEX"]); } }
        }

        public partial class KONTENDataTable : DbTable<KONTENRow>
        {
            public KONTENDataTable() : base("KONTEN") { }

            protected override void InitColumns()
            {
                Col("BESCHREIBUNG", typeof(string));
                Col("BETRIEBNR", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("KST", typeof(string));
                Col("KTR", typeof(string));
                Col("NR", typeof(long));
                Key("KANZLEI", "BETRIEBNR", "NR");
            }

            public DataColumn BESCHREIBUNGColumn { get { return Columns["BESCHREIBUNG"]; } }
            public DataColumn BETRIEBNRColumn { get { return Columns["BETRIEBNR"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn KSTColumn { get { return Columns["KST"]; } }
            public DataColumn KTRColumn { get { return Columns["KTR"]; } }
            public DataColumn NRColumn { get { return Columns["NR"]; } }

            public KONTENRow NewKONTENRow() { return (KONTENRow)NewRow(); }
            public void AddKONTENRow(KONTENRow row) { Rows.Add(row); }
            public void RemoveKONTENRow(KONTENRow row) { Rows.Remove(row); }
            public KONTENRow FindByKANZLEIBETRIEBNRNR(int KANZLEI, int BETRIEBNR, long NR) { return FindWith(KANZLEI, BETRIEBNR, NR); }
        }

        public partial class KONTENRow : DbRow
        {
            internal KONTENRow(DataRowBuilder rb) : base(rb) { }

            public string BESCHREIBUNG { get { return Get<string>("BESCHREIBUNG"); } set { Set("BESCHREIBUNG", value); } }
            public int BETRIEBNR { get { return Get<int>("BETRIEBNR"); } set { Set("BETRIEBNR", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public string KST { get { return Get<string>("KST"); } set { Set("KST", value); } }
            public string KTR { get { return Get<string>("KTR"); } set { Set("KTR", value); } }
            public long NR { get { return Get<long>("NR"); } set { Set("NR", value); } }

            public bool IsBESCHREIBUNGNull() { return IsNull("BESCHREIBUNG"); }
            public void SetBESCHREIBUNGNull() { SetNull("BESCHREIBUNG"); }
            public bool IsBETRIEBNRNull() { return IsNull("BETRIEBNR"); }
            public void SetBETRIEBNRNull() { SetNull("BETRIEBNR"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsKSTNull() { return IsNull("KST"); }
            public void SetKSTNull() { SetNull("KST"); }
            public bool IsKTRNull() { return IsNull("KTR"); }
            public void SetKTRNull() { SetNull("KTR"); }
            public bool IsNRNull() { return IsNull("NR"); }
            public void SetNRNull() { SetNull("NR"); }
            public UNTERKONTENRow[] GetUNTERKONTENRows() { return (UNTERKONTENRow[])GetChildRows(Table.DataSet.Relations["KONTEN_UNTERKONTEN"]); }
        }

        public partial class KOSTENSTELLENAUFTEILUNGENDataTable : DbTable<KOSTENSTELLENAUFTEILUNGENRow>
        {
            public KOSTENSTELLENAUFTEILUNGENDataTable() : base("KOSTENSTELLENAUFTEILUNGEN") { }

            protected override void InitColumns()
            {
                Col("BETRAG", typeof(double));
                Col("BU_ID", typeof(string));
                Col("BU_ID_ART", typeof(int));
                Col("ERSTELLT", typeof(System.DateTime));
                Col("KOST_ART", typeof(int));
                Col("KOST_BEZ", typeof(string));
                Col("KOST_NR", typeof(string));
                Col("KUERZEL", typeof(string));
                Col("MENGE", typeof(string));
                Col("PROZENT", typeof(double));
            }

            public DataColumn BETRAGColumn { get { return Columns["BETRAG"]; } }
            public DataColumn BU_IDColumn { get { return Columns["BU_ID"]; } }
            public DataColumn BU_ID_ARTColumn { get { return Columns["BU_ID_ART"]; } }
            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn KOST_ARTColumn { get { return Columns["KOST_ART"]; } }
            public DataColumn KOST_BEZColumn { get { return Columns["KOST_BEZ"]; } }
            public DataColumn KOST_NRColumn { get { return Columns["KOST_NR"]; } }
            public DataColumn KUERZELColumn { get { return Columns["KUERZEL"]; } }
            public DataColumn MENGEColumn { get { return Columns["MENGE"]; } }
            public DataColumn PROZENTColumn { get { return Columns["PROZENT"]; } }

            public KOSTENSTELLENAUFTEILUNGENRow NewKOSTENSTELLENAUFTEILUNGENRow() { return (KOSTENSTELLENAUFTEILUNGENRow)NewRow(); }
            public void AddKOSTENSTELLENAUFTEILUNGENRow(KOSTENSTELLENAUFTEILUNGENRow row) { Rows.Add(row); }
            public void RemoveKOSTENSTELLENAUFTEILUNGENRow(KOSTENSTELLENAUFTEILUNGENRow row) { Rows.Remove(row); }
        }

        public partial class KOSTENSTELLENAUFTEILUNGENRow : DbRow
        {
            internal KOSTENSTELLENAUFTEILUNGENRow(DataRowBuilder rb) : base(rb) { }

            public double BETRAG { get { return Get<double>("BETRAG"); } set { Set("BETRAG", value); } }
            public string BU_ID { get { return Get<string>("BU_ID"); } set { Set("BU_ID", value); } }
            public int BU_ID_ART { get { return Get<int>("BU_ID_ART"); } set { Set("BU_ID_ART", value); } }
            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public int KOST_ART { get { return Get<int>("KOST_ART"); } set { Set("KOST_ART", value); } }
            public string KOST_BEZ { get { return Get<string>("KOST_BEZ"); } set { Set("KOST_BEZ", value); } }
            public string KOST_NR { get { return Get<string>("KOST_NR"); } set { Set("KOST_NR", value); } }
            public string KUERZEL { get { return Get<string>("KUERZEL"); } set { Set("KUERZEL", value); } }
            public string MENGE { get { return Get<string>("MENGE"); } set { Set("MENGE", value); } }
            public double PROZENT { get { return Get<double>("PROZENT"); } set { Set("PROZENT", value); } }

            public bool IsBETRAGNull() { return IsNull("BETRAG"); }
            public void SetBETRAGNull() { SetNull("BETRAG"); }
            public bool IsBU_IDNull() { return IsNull("BU_ID"); }
            public void SetBU_IDNull() { SetNull("BU_ID"); }
            public bool IsBU_ID_ARTNull() { return IsNull("BU_ID_ART"); }
            public void SetBU_ID_ARTNull() { SetNull("BU_ID_ART"); }
            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsKOST_ARTNull() { return IsNull("KOST_ART"); }
            public void SetKOST_ARTNull() { SetNull("KOST_ART"); }
            public bool IsKOST_BEZNull() { return IsNull("KOST_BEZ"); }
            public void SetKOST_BEZNull() { SetNull("KOST_BEZ"); }
            public bool IsKOST_NRNull() { return IsNull("KOST_NR"); }
            public void SetKOST_NRNull() { SetNull("KOST_NR"); }
            public bool IsKUERZELNull() { return IsNull("KUERZEL"); }
            public void SetKUERZELNull() { SetNull("KUERZEL"); }
            public bool IsMENGENull() { return IsNull("MENGE"); }
            public void SetMENGENull() { SetNull("MENGE"); }
            public bool IsPROZENTNull() { return IsNull("PROZENT"); }
            public void SetPROZENTNull() { SetNull("PROZENT"); }
            public DOCUMENTSRow DOCUMENTSRow { get { return (DOCUMENTSRow)GetParentRow(Table.DataSet.Relations["DOCUMENTS_KOSTENSTELLENAUFTEILUNGEN"]); } set { SetParentRow(value, Table.DataSet.Relations["DOCUMENTS_KOSTENSTELLENAUFTEILUNGEN"]); } }
        }

        public partial class MANDANTENDataTable : DbTable<MANDANTENRow>
        {
            public MANDANTENDataTable() : base("MANDANTEN") { }

            protected override void InitColumns()
            {
                Col("BANKKONTO", typeof(string));
                Col("BANKKONTO2", typeof(string));
                Col("BESCHR", typeof(string));
                Col("BETRIEBNR", typeof(int));
                Col("BLZ", typeof(string));
                Col("BLZ2", typeof(string));
                Col("EMAIL", typeof(string));
                Col("FAX", typeof(string));
                Col("FIRMENBEZ", typeof(string));
                Col("IBAN", typeof(string));
                Col("IBAN2", typeof(string));
                Col("KANZLEI", typeof(int));
                Col("LAND", typeof(string));
                Col("LKZ", typeof(string));
                Col("MANDANTENNR", typeof(int));
                Col("ORT", typeof(string));
                Col("PLZ", typeof(int));
                Col("PLZ_AN", typeof(string));
                Col("POSTFACH", typeof(string));
                Col("STEUERNR", typeof(string));
                Col("STRASSE", typeof(string));
                Col("TEL1", typeof(string));
                Col("TEL2", typeof(string));
                Col("USTID", typeof(string));
                Col("WEB", typeof(string));
                Col("W_IDNR", typeof(string));
            }

            public DataColumn BANKKONTOColumn { get { return Columns["BANKKONTO"]; } }
            public DataColumn BANKKONTO2Column { get { return Columns["BANKKONTO2"]; } }
            public DataColumn BESCHRColumn { get { return Columns["BESCHR"]; } }
            public DataColumn BETRIEBNRColumn { get { return Columns["BETRIEBNR"]; } }
            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BLZ2Column { get { return Columns["BLZ2"]; } }
            public DataColumn EMAILColumn { get { return Columns["EMAIL"]; } }
            public DataColumn FAXColumn { get { return Columns["FAX"]; } }
            public DataColumn FIRMENBEZColumn { get { return Columns["FIRMENBEZ"]; } }
            public DataColumn IBANColumn { get { return Columns["IBAN"]; } }
            public DataColumn IBAN2Column { get { return Columns["IBAN2"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn LANDColumn { get { return Columns["LAND"]; } }
            public DataColumn LKZColumn { get { return Columns["LKZ"]; } }
            public DataColumn MANDANTENNRColumn { get { return Columns["MANDANTENNR"]; } }
            public DataColumn ORTColumn { get { return Columns["ORT"]; } }
            public DataColumn PLZColumn { get { return Columns["PLZ"]; } }
            public DataColumn PLZ_ANColumn { get { return Columns["PLZ_AN"]; } }
            public DataColumn POSTFACHColumn { get { return Columns["POSTFACH"]; } }
            public DataColumn STEUERNRColumn { get { return Columns["STEUERNR"]; } }
            public DataColumn STRASSEColumn { get { return Columns["STRASSE"]; } }
            public DataColumn TEL1Column { get { return Columns["TEL1"]; } }
            public DataColumn TEL2Column { get { return Columns["TEL2"]; } }
            public DataColumn USTIDColumn { get { return Columns["USTID"]; } }
            public DataColumn WEBColumn { get { return Columns["WEB"]; } }
            public DataColumn W_IDNRColumn { get { return Columns["W_IDNR"]; } }

            public MANDANTENRow NewMANDANTENRow() { return (MANDANTENRow)NewRow(); }
            public void AddMANDANTENRow(MANDANTENRow row) { Rows.Add(row); }
            public void RemoveMANDANTENRow(MANDANTENRow row) { Rows.Remove(row); }
        }

        public partial class MANDANTENRow : DbRow
        {
            internal MANDANTENRow(DataRowBuilder rb) : base(rb) { }

            public string BANKKONTO { get { return Get<string>("BANKKONTO"); } set { Set("BANKKONTO", value); } }
            public string BANKKONTO2 { get { return Get<string>("BANKKONTO2"); } set { Set("BANKKONTO2", value); } }
            public string BESCHR { get { return Get<string>("BESCHR"); } set { Set("BESCHR", value); } }
            public int BETRIEBNR { get { return Get<int>("BETRIEBNR"); } set { Set("BETRIEBNR", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string BLZ2 { get { return Get<string>("BLZ2"); } set { Set("BLZ2", value); } }
            public string EMAIL { get { return Get<string>("EMAIL"); } set { Set("EMAIL", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string FIRMENBEZ { get { return Get<string>("FIRMENBEZ"); } set { Set("FIRMENBEZ", value); } }
            public string IBAN { get { return Get<string>("IBAN"); } set { Set("IBAN", value); } }
            public string IBAN2 { get { return Get<string>("IBAN2"); } set { Set("IBAN2", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public string LAND { get { return Get<string>("LAND"); } set { Set("LAND", value); } }
            public string LKZ { get { return Get<string>("LKZ"); } set { Set("LKZ", value); } }
            public int MANDANTENNR { get { return Get<int>("MANDANTENNR"); } set { Set("MANDANTENNR", value); } }
            public string ORT { get { return Get<string>("ORT"); } set { Set("ORT", value); } }
            public int PLZ { get { return Get<int>("PLZ"); } set { Set("PLZ", value); } }
            public string PLZ_AN { get { return Get<string>("PLZ_AN"); } set { Set("PLZ_AN", value); } }
            public string POSTFACH { get { return Get<string>("POSTFACH"); } set { Set("POSTFACH", value); } }
            public string STEUERNR { get { return Get<string>("STEUERNR"); } set { Set("STEUERNR", value); } }
            public string STRASSE { get { return Get<string>("STRASSE"); } set { Set("STRASSE", value); } }
            public string TEL1 { get { return Get<string>("TEL1"); } set { Set("TEL1", value); } }
            public string TEL2 { get { return Get<string>("TEL2"); } set { Set("TEL2", value); } }
            public string USTID { get { return Get<string>("USTID"); } set { Set("USTID", value); } }
            public string WEB { get { return Get<string>("WEB"); } set { Set("WEB", value); } }
            public string W_IDNR { get { return Get<string>("W_IDNR"); } set { Set("W_IDNR", value); } }

            public bool IsBANKKONTONull() { return IsNull("BANKKONTO"); }
            public void SetBANKKONTONull() { SetNull("BANKKONTO"); }
            public bool IsBANKKONTO2Null() { return IsNull("BANKKONTO2"); }
            public void SetBANKKONTO2Null() { SetNull("BANKKONTO2"); }
            public bool IsBESCHRNull() { return IsNull("BESCHR"); }
            public void SetBESCHRNull() { SetNull("BESCHR"); }
            public bool IsBETRIEBNRNull() { return IsNull("BETRIEBNR"); }
            public void SetBETRIEBNRNull() { SetNull("BETRIEBNR"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public void SetBLZNull() { SetNull("BLZ"); }
            public bool IsBLZ2Null() { return IsNull("BLZ2"); }
            public void SetBLZ2Null() { SetNull("BLZ2"); }
            public bool IsEMAILNull() { return IsNull("EMAIL"); }
            public void SetEMAILNull() { SetNull("EMAIL"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public void SetFAXNull() { SetNull("FAX"); }
            public bool IsFIRMENBEZNull() { return IsNull("FIRMENBEZ"); }
            public void SetFIRMENBEZNull() { SetNull("FIRMENBEZ"); }
            public bool IsIBANNull() { return IsNull("IBAN"); }
            public void SetIBANNull() { SetNull("IBAN"); }
            public bool IsIBAN2Null() { return IsNull("IBAN2"); }
            public void SetIBAN2Null() { SetNull("IBAN2"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsLANDNull() { return IsNull("LAND"); }
            public void SetLANDNull() { SetNull("LAND"); }
            public bool IsLKZNull() { return IsNull("LKZ"); }
            public void SetLKZNull() { SetNull("LKZ"); }
            public bool IsMANDANTENNRNull() { return IsNull("MANDANTENNR"); }
            public void SetMANDANTENNRNull() { SetNull("MANDANTENNR"); }
            public bool IsORTNull() { return IsNull("ORT"); }
            public void SetORTNull() { SetNull("ORT"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public void SetPLZNull() { SetNull("PLZ"); }
            public bool IsPLZ_ANNull() { return IsNull("PLZ_AN"); }
            public void SetPLZ_ANNull() { SetNull("PLZ_AN"); }
            public bool IsPOSTFACHNull() { return IsNull("POSTFACH"); }
            public void SetPOSTFACHNull() { SetNull("POSTFACH"); }
            public bool IsSTEUERNRNull() { return IsNull("STEUERNR"); }
            public void SetSTEUERNRNull() { SetNull("STEUERNR"); }
            public bool IsSTRASSENull() { return IsNull("STRASSE"); }
            public void SetSTRASSENull() { SetNull("STRASSE"); }
            public bool IsTEL1Null() { return IsNull("TEL1"); }
            public void SetTEL1Null() { SetNull("TEL1"); }
            public bool IsTEL2Null() { return IsNull("TEL2"); }
            public void SetTEL2Null() { SetNull("TEL2"); }
            public bool IsUSTIDNull() { return IsNull("USTID"); }
            public void SetUSTIDNull() { SetNull("USTID"); }
            public bool IsWEBNull() { return IsNull("WEB"); }
            public void SetWEBNull() { SetNull("WEB"); }
            public bool IsW_IDNRNull() { return IsNull("W_IDNR"); }
            public void SetW_IDNRNull() { SetNull("W_IDNR"); }
        }

        public partial class MainDataTable : DbTable<MainRow>
        {
            public MainDataTable() : base("Main") { }

            protected override void InitColumns()
            {
                Col("BELEGART", typeof(int));
                Col("BELEGFELD_1", typeof(string));
                Col("BELEGFELD_2", typeof(string));
                Col("BRUTTO", typeof(double));
                Col("DATUM", typeof(System.DateTime));
                Col("FAELLIGKEIT", typeof(System.DateTime));
                Col("GKONTO", typeof(long));
                Col("HEFT_ID", typeof(string));
                Col("KONTO", typeof(long));
                Col("KOSTMENGE", typeof(string));
                Col("KOST_1", typeof(string));
                Col("KOST_2", typeof(string));
                Col("LEISTUNGSDATUM", typeof(System.DateTime));
                Col("MWST", typeof(double));
                Col("MWST_BETRAG_1", typeof(double));
                Col("NETTO", typeof(double));
                Col("N_T", typeof(int));
                Col("SK_FRIST", typeof(System.DateTime));
                Col("SK_PERCENT", typeof(double));
                Col("SK_SKONTOABZUG", typeof(double));
                Col("SK_T", typeof(int));
                Col("SLBU", typeof(string));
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
                Col("TEXT", typeof(string));
                Col("UKNR", typeof(int));
                Col("UST_ID", typeof(string));
                Col("WKZ", typeof(string));
                Key("HEFT_ID");
            }

            public DataColumn BELEGARTColumn { get { return Columns["BELEGART"]; } }
            public DataColumn BELEGFELD_1Column { get { return Columns["BELEGFELD_1"]; } }
            public DataColumn BELEGFELD_2Column { get { return Columns["BELEGFELD_2"]; } }
            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn DATUMColumn { get { return Columns["DATUM"]; } }
            public DataColumn FAELLIGKEITColumn { get { return Columns["FAELLIGKEIT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KONTOColumn { get { return Columns["KONTO"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }
            public DataColumn KOST_1Column { get { return Columns["KOST_1"]; } }
            public DataColumn KOST_2Column { get { return Columns["KOST_2"]; } }
            public DataColumn LEISTUNGSDATUMColumn { get { return Columns["LEISTUNGSDATUM"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn MWST_BETRAG_1Column { get { return Columns["MWST_BETRAG_1"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn N_TColumn { get { return Columns["N_T"]; } }
            public DataColumn SK_FRISTColumn { get { return Columns["SK_FRIST"]; } }
            public DataColumn SK_PERCENTColumn { get { return Columns["SK_PERCENT"]; } }
            public DataColumn SK_SKONTOABZUGColumn { get { return Columns["SK_SKONTOABZUG"]; } }
            public DataColumn SK_TColumn { get { return Columns["SK_T"]; } }
            public DataColumn SLBUColumn { get { return Columns["SLBU"]; } }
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
            public DataColumn TEXTColumn { get { return Columns["TEXT"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }
            public DataColumn UST_IDColumn { get { return Columns["UST_ID"]; } }
            public DataColumn WKZColumn { get { return Columns["WKZ"]; } }

            public MainRow NewMainRow() { return (MainRow)NewRow(); }
            public void AddMainRow(MainRow row) { Rows.Add(row); }
            public void RemoveMainRow(MainRow row) { Rows.Remove(row); }
            public MainRow FindByHEFT_ID(string HEFT_ID) { return FindWith(HEFT_ID); }
        }

        public partial class MainRow : DbRow
        {
            internal MainRow(DataRowBuilder rb) : base(rb) { }

            public int BELEGART { get { return Get<int>("BELEGART"); } set { Set("BELEGART", value); } }
            public string BELEGFELD_1 { get { return Get<string>("BELEGFELD_1"); } set { Set("BELEGFELD_1", value); } }
            public string BELEGFELD_2 { get { return Get<string>("BELEGFELD_2"); } set { Set("BELEGFELD_2", value); } }
            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public System.DateTime DATUM { get { return Get<System.DateTime>("DATUM"); } set { Set("DATUM", value); } }
            public System.DateTime FAELLIGKEIT { get { return Get<System.DateTime>("FAELLIGKEIT"); } set { Set("FAELLIGKEIT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public long KONTO { get { return Get<long>("KONTO"); } set { Set("KONTO", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }
            public string KOST_1 { get { return Get<string>("KOST_1"); } set { Set("KOST_1", value); } }
            public string KOST_2 { get { return Get<string>("KOST_2"); } set { Set("KOST_2", value); } }
            public System.DateTime LEISTUNGSDATUM { get { return Get<System.DateTime>("LEISTUNGSDATUM"); } set { Set("LEISTUNGSDATUM", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double MWST_BETRAG_1 { get { return Get<double>("MWST_BETRAG_1"); } set { Set("MWST_BETRAG_1", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public int N_T { get { return Get<int>("N_T"); } set { Set("N_T", value); } }
            public System.DateTime SK_FRIST { get { return Get<System.DateTime>("SK_FRIST"); } set { Set("SK_FRIST", value); } }
            public double SK_PERCENT { get { return Get<double>("SK_PERCENT"); } set { Set("SK_PERCENT", value); } }
            public double SK_SKONTOABZUG { get { return Get<double>("SK_SKONTOABZUG"); } set { Set("SK_SKONTOABZUG", value); } }
            public int SK_T { get { return Get<int>("SK_T"); } set { Set("SK_T", value); } }
            public string SLBU { get { return Get<string>("SLBU"); } set { Set("SLBU", value); } }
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
            public string TEXT { get { return Get<string>("TEXT"); } set { Set("TEXT", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }
            public string UST_ID { get { return Get<string>("UST_ID"); } set { Set("UST_ID", value); } }
            public string WKZ { get { return Get<string>("WKZ"); } set { Set("WKZ", value); } }

            public bool IsBELEGARTNull() { return IsNull("BELEGART"); }
            public void SetBELEGARTNull() { SetNull("BELEGART"); }
            public bool IsBELEGFELD_1Null() { return IsNull("BELEGFELD_1"); }
            public void SetBELEGFELD_1Null() { SetNull("BELEGFELD_1"); }
            public bool IsBELEGFELD_2Null() { return IsNull("BELEGFELD_2"); }
            public void SetBELEGFELD_2Null() { SetNull("BELEGFELD_2"); }
            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsDATUMNull() { return IsNull("DATUM"); }
            public void SetDATUMNull() { SetNull("DATUM"); }
            public bool IsFAELLIGKEITNull() { return IsNull("FAELLIGKEIT"); }
            public void SetFAELLIGKEITNull() { SetNull("FAELLIGKEIT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKONTONull() { return IsNull("KONTO"); }
            public void SetKONTONull() { SetNull("KONTO"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
            public bool IsKOST_1Null() { return IsNull("KOST_1"); }
            public void SetKOST_1Null() { SetNull("KOST_1"); }
            public bool IsKOST_2Null() { return IsNull("KOST_2"); }
            public void SetKOST_2Null() { SetNull("KOST_2"); }
            public bool IsLEISTUNGSDATUMNull() { return IsNull("LEISTUNGSDATUM"); }
            public void SetLEISTUNGSDATUMNull() { SetNull("LEISTUNGSDATUM"); }
            public bool IsMWSTNull() { return IsNull("MWST"); }
            public void SetMWSTNull() { SetNull("MWST"); }
            public bool IsMWST_BETRAG_1Null() { return IsNull("MWST_BETRAG_1"); }
            public void SetMWST_BETRAG_1Null() { SetNull("MWST_BETRAG_1"); }
            public bool IsNETTONull() { return IsNull("NETTO"); }
            public void SetNETTONull() { SetNull("NETTO"); }
            public bool IsN_TNull() { return IsNull("N_T"); }
            public void SetN_TNull() { SetNull("N_T"); }
            public bool IsSK_FRISTNull() { return IsNull("SK_FRIST"); }
            public void SetSK_FRISTNull() { SetNull("SK_FRIST"); }
            public bool IsSK_PERCENTNull() { return IsNull("SK_PERCENT"); }
            public void SetSK_PERCENTNull() { SetNull("SK_PERCENT"); }
            public bool IsSK_SKONTOABZUGNull() { return IsNull("SK_SKONTOABZUG"); }
            public void SetSK_SKONTOABZUGNull() { SetNull("SK_SKONTOABZUG"); }
            public bool IsSK_TNull() { return IsNull("SK_T"); }
            public void SetSK_TNull() { SetNull("SK_T"); }
            public bool IsSLBUNull() { return IsNull("SLBU"); }
            public void SetSLBUNull() { SetNull("SLBU"); }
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
            public bool IsTEXTNull() { return IsNull("TEXT"); }
            public void SetTEXTNull() { SetNull("TEXT"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public bool IsUST_IDNull() { return IsNull("UST_ID"); }
            public void SetUST_IDNull() { SetNull("UST_ID"); }
            public bool IsWKZNull() { return IsNull("WKZ"); }
            public void SetWKZNull() { SetNull("WKZ"); }
            public DOCUMENTSRow DOCUMENTSRow { get { return (DOCUMENTSRow)GetParentRow(Table.DataSet.Relations["DOCUMENTS_Main"]); } set { SetParentRow(value, Table.DataSet.Relations["DOCUMENTS_Main"]); } }
            public SplitRow[] GetSplitRows() { return (SplitRow[])GetChildRows(Table.DataSet.Relations["Main_Split"]); }
        }

        public partial class PERSONENKONTENDataTable : DbTable<PERSONENKONTENRow>
        {
            public PERSONENKONTENDataTable() : base("PERSONENKONTEN") { }

            protected override void InitColumns()
            {
                Col("BANKKONTO", typeof(string));
                Col("BANKKONTO2", typeof(string));
                Col("BETRIEBNR", typeof(int));
                Col("BEZEICHNUNG", typeof(string));
                Col("BIC1", typeof(string));
                Col("BIC2", typeof(string));
                Col("BLZ", typeof(string));
                Col("BLZ2", typeof(string));
                Col("EMAIL", typeof(string));
                Col("FAX", typeof(string));
                Col("FIRMENBEZ", typeof(string));
                Col("IBAN", typeof(string));
                Col("IBAN2", typeof(string));
                Col("KANZLEI", typeof(int));
                Col("KOSTMENGE", typeof(string));
                Col("KOST_1", typeof(string));
                Col("KOST_2", typeof(string));
                Col("KUNDENNR", typeof(string));
                Col("LAND", typeof(string));
                Col("LKZ", typeof(string));
                Col("MKZ", typeof(int));
                Col("MND_13B", typeof(int));
                Col("MND_EU", typeof(int));
                Col("MND_LKZ", typeof(string));
                Col("MND_NAME", typeof(string));
                Col("MND_ORT", typeof(string));
                Col("MND_PLZ", typeof(int));
                Col("MND_PLZ_AN", typeof(string));
                Col("MND_POSTFACH", typeof(string));
                Col("MND_RNR_MUSTER", typeof(string));
                Col("MND_STRASSE", typeof(string));
                Col("NR", typeof(long));
                Col("NZT", typeof(int));
                Col("ORT", typeof(string));
                Col("PLZ", typeof(int));
                Col("PLZ_AN", typeof(string));
                Col("POSTFACH", typeof(string));
                Col("SA", typeof(int));
                Col("SP", typeof(string));
                Col("ST", typeof(int));
                Col("STEUERNR", typeof(string));
                Col("STRASSE", typeof(string));
                Col("TEL1", typeof(string));
                Col("TEL2", typeof(string));
                Col("U_ST_ID", typeof(string));
                Col("W_IDNR", typeof(string));
                Col("ZKZ", typeof(int));
            }

            public DataColumn BANKKONTOColumn { get { return Columns["BANKKONTO"]; } }
            public DataColumn BANKKONTO2Column { get { return Columns["BANKKONTO2"]; } }
            public DataColumn BETRIEBNRColumn { get { return Columns["BETRIEBNR"]; } }
            public DataColumn BEZEICHNUNGColumn { get { return Columns["BEZEICHNUNG"]; } }
            public DataColumn BIC1Column { get { return Columns["BIC1"]; } }
            public DataColumn BIC2Column { get { return Columns["BIC2"]; } }
            public DataColumn BLZColumn { get { return Columns["BLZ"]; } }
            public DataColumn BLZ2Column { get { return Columns["BLZ2"]; } }
            public DataColumn EMAILColumn { get { return Columns["EMAIL"]; } }
            public DataColumn FAXColumn { get { return Columns["FAX"]; } }
            public DataColumn FIRMENBEZColumn { get { return Columns["FIRMENBEZ"]; } }
            public DataColumn IBANColumn { get { return Columns["IBAN"]; } }
            public DataColumn IBAN2Column { get { return Columns["IBAN2"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }
            public DataColumn KOST_1Column { get { return Columns["KOST_1"]; } }
            public DataColumn KOST_2Column { get { return Columns["KOST_2"]; } }
            public DataColumn KUNDENNRColumn { get { return Columns["KUNDENNR"]; } }
            public DataColumn LANDColumn { get { return Columns["LAND"]; } }
            public DataColumn LKZColumn { get { return Columns["LKZ"]; } }
            public DataColumn MKZColumn { get { return Columns["MKZ"]; } }
            public DataColumn MND_13BColumn { get { return Columns["MND_13B"]; } }
            public DataColumn MND_EUColumn { get { return Columns["MND_EU"]; } }
            public DataColumn MND_LKZColumn { get { return Columns["MND_LKZ"]; } }
            public DataColumn MND_NAMEColumn { get { return Columns["MND_NAME"]; } }
            public DataColumn MND_ORTColumn { get { return Columns["MND_ORT"]; } }
            public DataColumn MND_PLZColumn { get { return Columns["MND_PLZ"]; } }
            public DataColumn MND_PLZ_ANColumn { get { return Columns["MND_PLZ_AN"]; } }
            public DataColumn MND_POSTFACHColumn { get { return Columns["MND_POSTFACH"]; } }
            public DataColumn MND_RNR_MUSTERColumn { get { return Columns["MND_RNR_MUSTER"]; } }
            public DataColumn MND_STRASSEColumn { get { return Columns["MND_STRASSE"]; } }
            public DataColumn NRColumn { get { return Columns["NR"]; } }
            public DataColumn NZTColumn { get { return Columns["NZT"]; } }
            public DataColumn ORTColumn { get { return Columns["ORT"]; } }
            public DataColumn PLZColumn { get { return Columns["PLZ"]; } }
            public DataColumn PLZ_ANColumn { get { return Columns["PLZ_AN"]; } }
            public DataColumn POSTFACHColumn { get { return Columns["POSTFACH"]; } }
            public DataColumn SAColumn { get { return Columns["SA"]; } }
            public DataColumn SPColumn { get { return Columns["SP"]; } }
            public DataColumn STColumn { get { return Columns["ST"]; } }
            public DataColumn STEUERNRColumn { get { return Columns["STEUERNR"]; } }
            public DataColumn STRASSEColumn { get { return Columns["STRASSE"]; } }
            public DataColumn TEL1Column { get { return Columns["TEL1"]; } }
            public DataColumn TEL2Column { get { return Columns["TEL2"]; } }
            public DataColumn U_ST_IDColumn { get { return Columns["U_ST_ID"]; } }
            public DataColumn W_IDNRColumn { get { return Columns["W_IDNR"]; } }
            public DataColumn ZKZColumn { get { return Columns["ZKZ"]; } }

            public PERSONENKONTENRow NewPERSONENKONTENRow() { return (PERSONENKONTENRow)NewRow(); }
            public void AddPERSONENKONTENRow(PERSONENKONTENRow row) { Rows.Add(row); }
            public void RemovePERSONENKONTENRow(PERSONENKONTENRow row) { Rows.Remove(row); }
        }

        public partial class PERSONENKONTENRow : DbRow
        {
            internal PERSONENKONTENRow(DataRowBuilder rb) : base(rb) { }

            public string BANKKONTO { get { return Get<string>("BANKKONTO"); } set { Set("BANKKONTO", value); } }
            public string BANKKONTO2 { get { return Get<string>("BANKKONTO2"); } set { Set("BANKKONTO2", value); } }
            public int BETRIEBNR { get { return Get<int>("BETRIEBNR"); } set { Set("BETRIEBNR", value); } }
            public string BEZEICHNUNG { get { return Get<string>("BEZEICHNUNG"); } set { Set("BEZEICHNUNG", value); } }
            public string BIC1 { get { return Get<string>("BIC1"); } set { Set("BIC1", value); } }
            public string BIC2 { get { return Get<string>("BIC2"); } set { Set("BIC2", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string BLZ2 { get { return Get<string>("BLZ2"); } set { Set("BLZ2", value); } }
            public string EMAIL { get { return Get<string>("EMAIL"); } set { Set("EMAIL", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string FIRMENBEZ { get { return Get<string>("FIRMENBEZ"); } set { Set("FIRMENBEZ", value); } }
            public string IBAN { get { return Get<string>("IBAN"); } set { Set("IBAN", value); } }
            public string IBAN2 { get { return Get<string>("IBAN2"); } set { Set("IBAN2", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }
            public string KOST_1 { get { return Get<string>("KOST_1"); } set { Set("KOST_1", value); } }
            public string KOST_2 { get { return Get<string>("KOST_2"); } set { Set("KOST_2", value); } }
            public string KUNDENNR { get { return Get<string>("KUNDENNR"); } set { Set("KUNDENNR", value); } }
            public string LAND { get { return Get<string>("LAND"); } set { Set("LAND", value); } }
            public string LKZ { get { return Get<string>("LKZ"); } set { Set("LKZ", value); } }
            public int MKZ { get { return Get<int>("MKZ"); } set { Set("MKZ", value); } }
            public int MND_13B { get { return Get<int>("MND_13B"); } set { Set("MND_13B", value); } }
            public int MND_EU { get { return Get<int>("MND_EU"); } set { Set("MND_EU", value); } }
            public string MND_LKZ { get { return Get<string>("MND_LKZ"); } set { Set("MND_LKZ", value); } }
            public string MND_NAME { get { return Get<string>("MND_NAME"); } set { Set("MND_NAME", value); } }
            public string MND_ORT { get { return Get<string>("MND_ORT"); } set { Set("MND_ORT", value); } }
            public int MND_PLZ { get { return Get<int>("MND_PLZ"); } set { Set("MND_PLZ", value); } }
            public string MND_PLZ_AN { get { return Get<string>("MND_PLZ_AN"); } set { Set("MND_PLZ_AN", value); } }
            public string MND_POSTFACH { get { return Get<string>("MND_POSTFACH"); } set { Set("MND_POSTFACH", value); } }
            public string MND_RNR_MUSTER { get { return Get<string>("MND_RNR_MUSTER"); } set { Set("MND_RNR_MUSTER", value); } }
            public string MND_STRASSE { get { return Get<string>("MND_STRASSE"); } set { Set("MND_STRASSE", value); } }
            public long NR { get { return Get<long>("NR"); } set { Set("NR", value); } }
            public int NZT { get { return Get<int>("NZT"); } set { Set("NZT", value); } }
            public string ORT { get { return Get<string>("ORT"); } set { Set("ORT", value); } }
            public int PLZ { get { return Get<int>("PLZ"); } set { Set("PLZ", value); } }
            public string PLZ_AN { get { return Get<string>("PLZ_AN"); } set { Set("PLZ_AN", value); } }
            public string POSTFACH { get { return Get<string>("POSTFACH"); } set { Set("POSTFACH", value); } }
            public int SA { get { return Get<int>("SA"); } set { Set("SA", value); } }
            public string SP { get { return Get<string>("SP"); } set { Set("SP", value); } }
            public int ST { get { return Get<int>("ST"); } set { Set("ST", value); } }
            public string STEUERNR { get { return Get<string>("STEUERNR"); } set { Set("STEUERNR", value); } }
            public string STRASSE { get { return Get<string>("STRASSE"); } set { Set("STRASSE", value); } }
            public string TEL1 { get { return Get<string>("TEL1"); } set { Set("TEL1", value); } }
            public string TEL2 { get { return Get<string>("TEL2"); } set { Set("TEL2", value); } }
            public string U_ST_ID { get { return Get<string>("U_ST_ID"); } set { Set("U_ST_ID", value); } }
            public string W_IDNR { get { return Get<string>("W_IDNR"); } set { Set("W_IDNR", value); } }
            public int ZKZ { get { return Get<int>("ZKZ"); } set { Set("ZKZ", value); } }

            public bool IsBANKKONTONull() { return IsNull("BANKKONTO"); }
            public void SetBANKKONTONull() { SetNull("BANKKONTO"); }
            public bool IsBANKKONTO2Null() { return IsNull("BANKKONTO2"); }
            public void SetBANKKONTO2Null() { SetNull("BANKKONTO2"); }
            public bool IsBETRIEBNRNull() { return IsNull("BETRIEBNR"); }
            public void SetBETRIEBNRNull() { SetNull("BETRIEBNR"); }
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
            public bool IsFAXNull() { return IsNull("FAX"); }
            public void SetFAXNull() { SetNull("FAX"); }
            public bool IsFIRMENBEZNull() { return IsNull("FIRMENBEZ"); }
            public void SetFIRMENBEZNull() { SetNull("FIRMENBEZ"); }
            public bool IsIBANNull() { return IsNull("IBAN"); }
            public void SetIBANNull() { SetNull("IBAN"); }
            public bool IsIBAN2Null() { return IsNull("IBAN2"); }
            public void SetIBAN2Null() { SetNull("IBAN2"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
            public bool IsKOST_1Null() { return IsNull("KOST_1"); }
            public void SetKOST_1Null() { SetNull("KOST_1"); }
            public bool IsKOST_2Null() { return IsNull("KOST_2"); }
            public void SetKOST_2Null() { SetNull("KOST_2"); }
            public bool IsKUNDENNRNull() { return IsNull("KUNDENNR"); }
            public void SetKUNDENNRNull() { SetNull("KUNDENNR"); }
            public bool IsLANDNull() { return IsNull("LAND"); }
            public void SetLANDNull() { SetNull("LAND"); }
            public bool IsLKZNull() { return IsNull("LKZ"); }
            public void SetLKZNull() { SetNull("LKZ"); }
            public bool IsMKZNull() { return IsNull("MKZ"); }
            public void SetMKZNull() { SetNull("MKZ"); }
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
            public bool IsMND_PLZ_ANNull() { return IsNull("MND_PLZ_AN"); }
            public void SetMND_PLZ_ANNull() { SetNull("MND_PLZ_AN"); }
            public bool IsMND_POSTFACHNull() { return IsNull("MND_POSTFACH"); }
            public void SetMND_POSTFACHNull() { SetNull("MND_POSTFACH"); }
            public bool IsMND_RNR_MUSTERNull() { return IsNull("MND_RNR_MUSTER"); }
            public void SetMND_RNR_MUSTERNull() { SetNull("MND_RNR_MUSTER"); }
            public bool IsMND_STRASSENull() { return IsNull("MND_STRASSE"); }
            public void SetMND_STRASSENull() { SetNull("MND_STRASSE"); }
            public bool IsNRNull() { return IsNull("NR"); }
            public void SetNRNull() { SetNull("NR"); }
            public bool IsNZTNull() { return IsNull("NZT"); }
            public void SetNZTNull() { SetNull("NZT"); }
            public bool IsORTNull() { return IsNull("ORT"); }
            public void SetORTNull() { SetNull("ORT"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public void SetPLZNull() { SetNull("PLZ"); }
            public bool IsPLZ_ANNull() { return IsNull("PLZ_AN"); }
            public void SetPLZ_ANNull() { SetNull("PLZ_AN"); }
            public bool IsPOSTFACHNull() { return IsNull("POSTFACH"); }
            public void SetPOSTFACHNull() { SetNull("POSTFACH"); }
            public bool IsSANull() { return IsNull("SA"); }
            public void SetSANull() { SetNull("SA"); }
            public bool IsSPNull() { return IsNull("SP"); }
            public void SetSPNull() { SetNull("SP"); }
            public bool IsSTNull() { return IsNull("ST"); }
            public void SetSTNull() { SetNull("ST"); }
            public bool IsSTEUERNRNull() { return IsNull("STEUERNR"); }
            public void SetSTEUERNRNull() { SetNull("STEUERNR"); }
            public bool IsSTRASSENull() { return IsNull("STRASSE"); }
            public void SetSTRASSENull() { SetNull("STRASSE"); }
            public bool IsTEL1Null() { return IsNull("TEL1"); }
            public void SetTEL1Null() { SetNull("TEL1"); }
            public bool IsTEL2Null() { return IsNull("TEL2"); }
            public void SetTEL2Null() { SetNull("TEL2"); }
            public bool IsU_ST_IDNull() { return IsNull("U_ST_ID"); }
            public void SetU_ST_IDNull() { SetNull("U_ST_ID"); }
            public bool IsW_IDNRNull() { return IsNull("W_IDNR"); }
            public void SetW_IDNRNull() { SetNull("W_IDNR"); }
            public bool IsZKZNull() { return IsNull("ZKZ"); }
            public void SetZKZNull() { SetNull("ZKZ"); }
        }

        public partial class SplitDataTable : DbTable<SplitRow>
        {
            public SplitDataTable() : base("Split") { }

            protected override void InitColumns()
            {
                Col("BELEGFELD_2", typeof(string));
                Col("BRUTTO", typeof(double));
                Col("BU_SLPIT_GUID", typeof(string));
                Col("ERSTELLT", typeof(System.DateTime));
                Col("GKONTO", typeof(long));
                Col("HEFT_ID", typeof(string));
                Col("KOSTMENGE", typeof(string));
                Col("KOST_1", typeof(string));
                Col("KOST_2", typeof(string));
                Col("KUERZEL", typeof(string));
                Col("LEISTUNGSDATUM", typeof(System.DateTime));
                Col("MWST", typeof(double));
                Col("NETTO", typeof(double));
                Col("POS", typeof(int));
                Col("SLBU", typeof(string));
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
                Col("TEXT", typeof(string));
                Col("UKNR", typeof(int));
                Col("WF_ID", typeof(string));
            }

            public DataColumn BELEGFELD_2Column { get { return Columns["BELEGFELD_2"]; } }
            public DataColumn BRUTTOColumn { get { return Columns["BRUTTO"]; } }
            public DataColumn BU_SLPIT_GUIDColumn { get { return Columns["BU_SLPIT_GUID"]; } }
            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn GKONTOColumn { get { return Columns["GKONTO"]; } }
            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn KOSTMENGEColumn { get { return Columns["KOSTMENGE"]; } }
            public DataColumn KOST_1Column { get { return Columns["KOST_1"]; } }
            public DataColumn KOST_2Column { get { return Columns["KOST_2"]; } }
            public DataColumn KUERZELColumn { get { return Columns["KUERZEL"]; } }
            public DataColumn LEISTUNGSDATUMColumn { get { return Columns["LEISTUNGSDATUM"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn NETTOColumn { get { return Columns["NETTO"]; } }
            public DataColumn POSColumn { get { return Columns["POS"]; } }
            public DataColumn SLBUColumn { get { return Columns["SLBU"]; } }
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
            public DataColumn TEXTColumn { get { return Columns["TEXT"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }
            public DataColumn WF_IDColumn { get { return Columns["WF_ID"]; } }

            public SplitRow NewSplitRow() { return (SplitRow)NewRow(); }
            public void AddSplitRow(SplitRow row) { Rows.Add(row); }
            public void RemoveSplitRow(SplitRow row) { Rows.Remove(row); }
        }

        public partial class SplitRow : DbRow
        {
            internal SplitRow(DataRowBuilder rb) : base(rb) { }

            public string BELEGFELD_2 { get { return Get<string>("BELEGFELD_2"); } set { Set("BELEGFELD_2", value); } }
            public double BRUTTO { get { return Get<double>("BRUTTO"); } set { Set("BRUTTO", value); } }
            public string BU_SLPIT_GUID { get { return Get<string>("BU_SLPIT_GUID"); } set { Set("BU_SLPIT_GUID", value); } }
            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public long GKONTO { get { return Get<long>("GKONTO"); } set { Set("GKONTO", value); } }
            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public string KOSTMENGE { get { return Get<string>("KOSTMENGE"); } set { Set("KOSTMENGE", value); } }
            public string KOST_1 { get { return Get<string>("KOST_1"); } set { Set("KOST_1", value); } }
            public string KOST_2 { get { return Get<string>("KOST_2"); } set { Set("KOST_2", value); } }
            public string KUERZEL { get { return Get<string>("KUERZEL"); } set { Set("KUERZEL", value); } }
            public System.DateTime LEISTUNGSDATUM { get { return Get<System.DateTime>("LEISTUNGSDATUM"); } set { Set("LEISTUNGSDATUM", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double NETTO { get { return Get<double>("NETTO"); } set { Set("NETTO", value); } }
            public int POS { get { return Get<int>("POS"); } set { Set("POS", value); } }
            public string SLBU { get { return Get<string>("SLBU"); } set { Set("SLBU", value); } }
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
            public string TEXT { get { return Get<string>("TEXT"); } set { Set("TEXT", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }
            public string WF_ID { get { return Get<string>("WF_ID"); } set { Set("WF_ID", value); } }

            public bool IsBELEGFELD_2Null() { return IsNull("BELEGFELD_2"); }
            public void SetBELEGFELD_2Null() { SetNull("BELEGFELD_2"); }
            public bool IsBRUTTONull() { return IsNull("BRUTTO"); }
            public void SetBRUTTONull() { SetNull("BRUTTO"); }
            public bool IsBU_SLPIT_GUIDNull() { return IsNull("BU_SLPIT_GUID"); }
            public void SetBU_SLPIT_GUIDNull() { SetNull("BU_SLPIT_GUID"); }
            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsGKONTONull() { return IsNull("GKONTO"); }
            public void SetGKONTONull() { SetNull("GKONTO"); }
            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsKOSTMENGENull() { return IsNull("KOSTMENGE"); }
            public void SetKOSTMENGENull() { SetNull("KOSTMENGE"); }
            public bool IsKOST_1Null() { return IsNull("KOST_1"); }
            public void SetKOST_1Null() { SetNull("KOST_1"); }
            public bool IsKOST_2Null() { return IsNull("KOST_2"); }
            public void SetKOST_2Null() { SetNull("KOST_2"); }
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
            public bool IsSLBUNull() { return IsNull("SLBU"); }
            public void SetSLBUNull() { SetNull("SLBU"); }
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
            public bool IsTEXTNull() { return IsNull("TEXT"); }
            public void SetTEXTNull() { SetNull("TEXT"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public bool IsWF_IDNull() { return IsNull("WF_ID"); }
            public void SetWF_IDNull() { SetNull("WF_ID"); }
            public MainRow MainRow { get { return (MainRow)GetParentRow(Table.DataSet.Relations["Main_Split"]); } set { SetParentRow(value, Table.DataSet.Relations["Main_Split"]); } }
        }

        public partial class UNTERKONTENDataTable : DbTable<UNTERKONTENRow>
        {
            public UNTERKONTENDataTable() : base("UNTERKONTEN") { }

            protected override void InitColumns()
            {
                Col("BESCHREIBUNG", typeof(string));
                Col("BETRIEBNR", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("SK_NR", typeof(long));
                Col("UKNR", typeof(int));
            }

            public DataColumn BESCHREIBUNGColumn { get { return Columns["BESCHREIBUNG"]; } }
            public DataColumn BETRIEBNRColumn { get { return Columns["BETRIEBNR"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn SK_NRColumn { get { return Columns["SK_NR"]; } }
            public DataColumn UKNRColumn { get { return Columns["UKNR"]; } }

            public UNTERKONTENRow NewUNTERKONTENRow() { return (UNTERKONTENRow)NewRow(); }
            public void AddUNTERKONTENRow(UNTERKONTENRow row) { Rows.Add(row); }
            public void RemoveUNTERKONTENRow(UNTERKONTENRow row) { Rows.Remove(row); }
        }

        public partial class UNTERKONTENRow : DbRow
        {
            internal UNTERKONTENRow(DataRowBuilder rb) : base(rb) { }

            public string BESCHREIBUNG { get { return Get<string>("BESCHREIBUNG"); } set { Set("BESCHREIBUNG", value); } }
            public int BETRIEBNR { get { return Get<int>("BETRIEBNR"); } set { Set("BETRIEBNR", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public long SK_NR { get { return Get<long>("SK_NR"); } set { Set("SK_NR", value); } }
            public int UKNR { get { return Get<int>("UKNR"); } set { Set("UKNR", value); } }

            public bool IsBESCHREIBUNGNull() { return IsNull("BESCHREIBUNG"); }
            public void SetBESCHREIBUNGNull() { SetNull("BESCHREIBUNG"); }
            public bool IsBETRIEBNRNull() { return IsNull("BETRIEBNR"); }
            public void SetBETRIEBNRNull() { SetNull("BETRIEBNR"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsSK_NRNull() { return IsNull("SK_NR"); }
            public void SetSK_NRNull() { SetNull("SK_NR"); }
            public bool IsUKNRNull() { return IsNull("UKNR"); }
            public void SetUKNRNull() { SetNull("UKNR"); }
            public KONTENRow KONTENRowParent { get { return (KONTENRow)GetParentRow(Table.DataSet.Relations["KONTEN_UNTERKONTEN"]); } set { SetParentRow(value, Table.DataSet.Relations["KONTEN_UNTERKONTEN"]); } }
        }

        public partial class WARENEINGANGDataTable : DbTable<WARENEINGANGRow>
        {
            public WARENEINGANGDataTable() : base("WARENEINGANG") { }

            protected override void InitColumns()
            {
                Col("BESTELLER", typeof(string));
                Col("BESTELL_DATUM", typeof(System.DateTime));
                Col("BRUTTO_PREIS", typeof(double));
                Col("BRUTTO_PREIS_GESAMT", typeof(double));
                Col("EAN", typeof(string));
                Col("EINLESE_DATUM", typeof(System.DateTime));
                Col("EXT_ARTIKEL_BEZ", typeof(string));
                Col("EXT_ARTIKEL_NR", typeof(string));
                Col("EXT_LIEFERANT", typeof(string));
                Col("IDENT1", typeof(string));
                Col("IDENT2", typeof(string));
                Col("IDENT3", typeof(string));
                Col("IDENT4", typeof(string));
                Col("IDENT5", typeof(string));
                Col("IDENT6", typeof(string));
                Col("IDENT7", typeof(string));
                Col("IDENT8", typeof(string));
                Col("IDENT9", typeof(string));
                Col("ID_BU_WK", typeof(string));
                Col("INT_ARTIKEL_BEZ", typeof(string));
                Col("INT_ARTIKEL_NR", typeof(string));
                Col("INT_LIEFERANT", typeof(long));
                Col("KONTENVORSCHLAG", typeof(long));
                Col("KORREKTUR_BRUTTO_PREIS", typeof(double));
                Col("KORREKTUR_BRUTTO_PREIS_GESAMT", typeof(double));
                Col("KORREKTUR_MENGE", typeof(double));
                Col("KORREKTUR_MENGE_ART", typeof(string));
                Col("KORREKTUR_MWST", typeof(double));
                Col("KORREKTUR_NETTO_PREIS", typeof(double));
                Col("KORREKTUR_NETTO_PREIS_GESAMT", typeof(double));
                Col("LIEF_HEFT_ID", typeof(string));
                Col("MENGE", typeof(double));
                Col("MENGE_ART", typeof(string));
                Col("MENGE_KORREKTUR_GRUND", typeof(string));
                Col("MENGE_KORREKTUR_TEXT", typeof(string));
                Col("MWST", typeof(double));
                Col("NETTO_PREIS", typeof(double));
                Col("NETTO_PREIS_GESAMT", typeof(double));
                Col("PREIS_KORREKTUR_GRUND", typeof(string));
                Col("PREIS_KORREKTUR_TEXT", typeof(string));
                Col("PZN", typeof(string));
                Col("WE_DATUM", typeof(System.DateTime));
                Col("WE_SCHEIN_NR", typeof(string));
            }

            public DataColumn BESTELLERColumn { get { return Columns["BESTELLER"]; } }
            public DataColumn BESTELL_DATUMColumn { get { return Columns["BESTELL_DATUM"]; } }
            public DataColumn BRUTTO_PREISColumn { get { return Columns["BRUTTO_PREIS"]; } }
            public DataColumn BRUTTO_PREIS_GESAMTColumn { get { return Columns["BRUTTO_PREIS_GESAMT"]; } }
            public DataColumn EANColumn { get { return Columns["EAN"]; } }
            public DataColumn EINLESE_DATUMColumn { get { return Columns["EINLESE_DATUM"]; } }
            public DataColumn EXT_ARTIKEL_BEZColumn { get { return Columns["EXT_ARTIKEL_BEZ"]; } }
            public DataColumn EXT_ARTIKEL_NRColumn { get { return Columns["EXT_ARTIKEL_NR"]; } }
            public DataColumn EXT_LIEFERANTColumn { get { return Columns["EXT_LIEFERANT"]; } }
            public DataColumn IDENT1Column { get { return Columns["IDENT1"]; } }
            public DataColumn IDENT2Column { get { return Columns["IDENT2"]; } }
            public DataColumn IDENT3Column { get { return Columns["IDENT3"]; } }
            public DataColumn IDENT4Column { get { return Columns["IDENT4"]; } }
            public DataColumn IDENT5Column { get { return Columns["IDENT5"]; } }
            public DataColumn IDENT6Column { get { return Columns["IDENT6"]; } }
            public DataColumn IDENT7Column { get { return Columns["IDENT7"]; } }
            public DataColumn IDENT8Column { get { return Columns["IDENT8"]; } }
            public DataColumn IDENT9Column { get { return Columns["IDENT9"]; } }
            public DataColumn ID_BU_WKColumn { get { return Columns["ID_BU_WK"]; } }
            public DataColumn INT_ARTIKEL_BEZColumn { get { return Columns["INT_ARTIKEL_BEZ"]; } }
            public DataColumn INT_ARTIKEL_NRColumn { get { return Columns["INT_ARTIKEL_NR"]; } }
            public DataColumn INT_LIEFERANTColumn { get { return Columns["INT_LIEFERANT"]; } }
            public DataColumn KONTENVORSCHLAGColumn { get { return Columns["KONTENVORSCHLAG"]; } }
            public DataColumn KORREKTUR_BRUTTO_PREISColumn { get { return Columns["KORREKTUR_BRUTTO_PREIS"]; } }
            public DataColumn KORREKTUR_BRUTTO_PREIS_GESAMTColumn { get { return Columns["KORREKTUR_BRUTTO_PREIS_GESAMT"]; } }
            public DataColumn KORREKTUR_MENGEColumn { get { return Columns["KORREKTUR_MENGE"]; } }
            public DataColumn KORREKTUR_MENGE_ARTColumn { get { return Columns["KORREKTUR_MENGE_ART"]; } }
            public DataColumn KORREKTUR_MWSTColumn { get { return Columns["KORREKTUR_MWST"]; } }
            public DataColumn KORREKTUR_NETTO_PREISColumn { get { return Columns["KORREKTUR_NETTO_PREIS"]; } }
            public DataColumn KORREKTUR_NETTO_PREIS_GESAMTColumn { get { return Columns["KORREKTUR_NETTO_PREIS_GESAMT"]; } }
            public DataColumn LIEF_HEFT_IDColumn { get { return Columns["LIEF_HEFT_ID"]; } }
            public DataColumn MENGEColumn { get { return Columns["MENGE"]; } }
            public DataColumn MENGE_ARTColumn { get { return Columns["MENGE_ART"]; } }
            public DataColumn MENGE_KORREKTUR_GRUNDColumn { get { return Columns["MENGE_KORREKTUR_GRUND"]; } }
            public DataColumn MENGE_KORREKTUR_TEXTColumn { get { return Columns["MENGE_KORREKTUR_TEXT"]; } }
            public DataColumn MWSTColumn { get { return Columns["MWST"]; } }
            public DataColumn NETTO_PREISColumn { get { return Columns["NETTO_PREIS"]; } }
            public DataColumn NETTO_PREIS_GESAMTColumn { get { return Columns["NETTO_PREIS_GESAMT"]; } }
            public DataColumn PREIS_KORREKTUR_GRUNDColumn { get { return Columns["PREIS_KORREKTUR_GRUND"]; } }
            public DataColumn PREIS_KORREKTUR_TEXTColumn { get { return Columns["PREIS_KORREKTUR_TEXT"]; } }
            public DataColumn PZNColumn { get { return Columns["PZN"]; } }
            public DataColumn WE_DATUMColumn { get { return Columns["WE_DATUM"]; } }
            public DataColumn WE_SCHEIN_NRColumn { get { return Columns["WE_SCHEIN_NR"]; } }

            public WARENEINGANGRow NewWARENEINGANGRow() { return (WARENEINGANGRow)NewRow(); }
            public void AddWARENEINGANGRow(WARENEINGANGRow row) { Rows.Add(row); }
            public void RemoveWARENEINGANGRow(WARENEINGANGRow row) { Rows.Remove(row); }
        }

        public partial class WARENEINGANGRow : DbRow
        {
            internal WARENEINGANGRow(DataRowBuilder rb) : base(rb) { }

            public string BESTELLER { get { return Get<string>("BESTELLER"); } set { Set("BESTELLER", value); } }
            public System.DateTime BESTELL_DATUM { get { return Get<System.DateTime>("BESTELL_DATUM"); } set { Set("BESTELL_DATUM", value); } }
            public double BRUTTO_PREIS { get { return Get<double>("BRUTTO_PREIS"); } set { Set("BRUTTO_PREIS", value); } }
            public double BRUTTO_PREIS_GESAMT { get { return Get<double>("BRUTTO_PREIS_GESAMT"); } set { Set("BRUTTO_PREIS_GESAMT", value); } }
            public string EAN { get { return Get<string>("EAN"); } set { Set("EAN", value); } }
            public System.DateTime EINLESE_DATUM { get { return Get<System.DateTime>("EINLESE_DATUM"); } set { Set("EINLESE_DATUM", value); } }
            public string EXT_ARTIKEL_BEZ { get { return Get<string>("EXT_ARTIKEL_BEZ"); } set { Set("EXT_ARTIKEL_BEZ", value); } }
            public string EXT_ARTIKEL_NR { get { return Get<string>("EXT_ARTIKEL_NR"); } set { Set("EXT_ARTIKEL_NR", value); } }
            public string EXT_LIEFERANT { get { return Get<string>("EXT_LIEFERANT"); } set { Set("EXT_LIEFERANT", value); } }
            public string IDENT1 { get { return Get<string>("IDENT1"); } set { Set("IDENT1", value); } }
            public string IDENT2 { get { return Get<string>("IDENT2"); } set { Set("IDENT2", value); } }
            public string IDENT3 { get { return Get<string>("IDENT3"); } set { Set("IDENT3", value); } }
            public string IDENT4 { get { return Get<string>("IDENT4"); } set { Set("IDENT4", value); } }
            public string IDENT5 { get { return Get<string>("IDENT5"); } set { Set("IDENT5", value); } }
            public string IDENT6 { get { return Get<string>("IDENT6"); } set { Set("IDENT6", value); } }
            public string IDENT7 { get { return Get<string>("IDENT7"); } set { Set("IDENT7", value); } }
            public string IDENT8 { get { return Get<string>("IDENT8"); } set { Set("IDENT8", value); } }
            public string IDENT9 { get { return Get<string>("IDENT9"); } set { Set("IDENT9", value); } }
            public string ID_BU_WK { get { return Get<string>("ID_BU_WK"); } set { Set("ID_BU_WK", value); } }
            public string INT_ARTIKEL_BEZ { get { return Get<string>("INT_ARTIKEL_BEZ"); } set { Set("INT_ARTIKEL_BEZ", value); } }
            public string INT_ARTIKEL_NR { get { return Get<string>("INT_ARTIKEL_NR"); } set { Set("INT_ARTIKEL_NR", value); } }
            public long INT_LIEFERANT { get { return Get<long>("INT_LIEFERANT"); } set { Set("INT_LIEFERANT", value); } }
            public long KONTENVORSCHLAG { get { return Get<long>("KONTENVORSCHLAG"); } set { Set("KONTENVORSCHLAG", value); } }
            public double KORREKTUR_BRUTTO_PREIS { get { return Get<double>("KORREKTUR_BRUTTO_PREIS"); } set { Set("KORREKTUR_BRUTTO_PREIS", value); } }
            public double KORREKTUR_BRUTTO_PREIS_GESAMT { get { return Get<double>("KORREKTUR_BRUTTO_PREIS_GESAMT"); } set { Set("KORREKTUR_BRUTTO_PREIS_GESAMT", value); } }
            public double KORREKTUR_MENGE { get { return Get<double>("KORREKTUR_MENGE"); } set { Set("KORREKTUR_MENGE", value); } }
            public string KORREKTUR_MENGE_ART { get { return Get<string>("KORREKTUR_MENGE_ART"); } set { Set("KORREKTUR_MENGE_ART", value); } }
            public double KORREKTUR_MWST { get { return Get<double>("KORREKTUR_MWST"); } set { Set("KORREKTUR_MWST", value); } }
            public double KORREKTUR_NETTO_PREIS { get { return Get<double>("KORREKTUR_NETTO_PREIS"); } set { Set("KORREKTUR_NETTO_PREIS", value); } }
            public double KORREKTUR_NETTO_PREIS_GESAMT { get { return Get<double>("KORREKTUR_NETTO_PREIS_GESAMT"); } set { Set("KORREKTUR_NETTO_PREIS_GESAMT", value); } }
            public string LIEF_HEFT_ID { get { return Get<string>("LIEF_HEFT_ID"); } set { Set("LIEF_HEFT_ID", value); } }
            public double MENGE { get { return Get<double>("MENGE"); } set { Set("MENGE", value); } }
            public string MENGE_ART { get { return Get<string>("MENGE_ART"); } set { Set("MENGE_ART", value); } }
            public string MENGE_KORREKTUR_GRUND { get { return Get<string>("MENGE_KORREKTUR_GRUND"); } set { Set("MENGE_KORREKTUR_GRUND", value); } }
            public string MENGE_KORREKTUR_TEXT { get { return Get<string>("MENGE_KORREKTUR_TEXT"); } set { Set("MENGE_KORREKTUR_TEXT", value); } }
            public double MWST { get { return Get<double>("MWST"); } set { Set("MWST", value); } }
            public double NETTO_PREIS { get { return Get<double>("NETTO_PREIS"); } set { Set("NETTO_PREIS", value); } }
            public double NETTO_PREIS_GESAMT { get { return Get<double>("NETTO_PREIS_GESAMT"); } set { Set("NETTO_PREIS_GESAMT", value); } }
            public string PREIS_KORREKTUR_GRUND { get { return Get<string>("PREIS_KORREKTUR_GRUND"); } set { Set("PREIS_KORREKTUR_GRUND", value); } }
            public string PREIS_KORREKTUR_TEXT { get { return Get<string>("PREIS_KORREKTUR_TEXT"); } set { Set("PREIS_KORREKTUR_TEXT", value); } }
            public string PZN { get { return Get<string>("PZN"); } set { Set("PZN", value); } }
            public System.DateTime WE_DATUM { get { return Get<System.DateTime>("WE_DATUM"); } set { Set("WE_DATUM", value); } }
            public string WE_SCHEIN_NR { get { return Get<string>("WE_SCHEIN_NR"); } set { Set("WE_SCHEIN_NR", value); } }

            public bool IsBESTELLERNull() { return IsNull("BESTELLER"); }
            public void SetBESTELLERNull() { SetNull("BESTELLER"); }
            public bool IsBESTELL_DATUMNull() { return IsNull("BESTELL_DATUM"); }
            public void SetBESTELL_DATUMNull() { SetNull("BESTELL_DATUM"); }
            public bool IsBRUTTO_PREISNull() { return IsNull("BRUTTO_PREIS"); }
            public void SetBRUTTO_PREISNull() { SetNull("BRUTTO_PREIS"); }
            public bool IsBRUTTO_PREIS_GESAMTNull() { return IsNull("BRUTTO_PREIS_GESAMT"); }
            public void SetBRUTTO_PREIS_GESAMTNull() { SetNull("BRUTTO_PREIS_GESAMT"); }
            public bool IsEANNull() { return IsNull("EAN"); }
            public void SetEANNull() { SetNull("EAN"); }
            public bool IsEINLESE_DATUMNull() { return IsNull("EINLESE_DATUM"); }
            public void SetEINLESE_DATUMNull() { SetNull("EINLESE_DATUM"); }
            public bool IsEXT_ARTIKEL_BEZNull() { return IsNull("EXT_ARTIKEL_BEZ"); }
            public void SetEXT_ARTIKEL_BEZNull() { SetNull("EXT_ARTIKEL_BEZ"); }
            public bool IsEXT_ARTIKEL_NRNull() { return IsNull("EXT_ARTIKEL_NR"); }
            public void SetEXT_ARTIKEL_NRNull() { SetNull("EXT_ARTIKEL_NR"); }
            public bool IsEXT_LIEFERANTNull() { return IsNull("EXT_LIEFERANT"); }
            public void SetEXT_LIEFERANTNull() { SetNull("EXT_LIEFERANT"); }
            public bool IsIDENT1Null() { return IsNull("IDENT1"); }
            public void SetIDENT1Null() { SetNull("IDENT1"); }
            public bool IsIDENT2Null() { return IsNull("IDENT2"); }
            public void SetIDENT2Null() { SetNull("IDENT2"); }
            public bool IsIDENT3Null() { return IsNull("IDENT3"); }
            public void SetIDENT3Null() { SetNull("IDENT3"); }
            public bool IsIDENT4Null() { return IsNull("IDENT4"); }
            public void SetIDENT4Null() { SetNull("IDENT4"); }
            public bool IsIDENT5Null() { return IsNull("IDENT5"); }
            public void SetIDENT5Null() { SetNull("IDENT5"); }
            public bool IsIDENT6Null() { return IsNull("IDENT6"); }
            public void SetIDENT6Null() { SetNull("IDENT6"); }
            public bool IsIDENT7Null() { return IsNull("IDENT7"); }
            public void SetIDENT7Null() { SetNull("IDENT7"); }
            public bool IsIDENT8Null() { return IsNull("IDENT8"); }
            public void SetIDENT8Null() { SetNull("IDENT8"); }
            public bool IsIDENT9Null() { return IsNull("IDENT9"); }
            public void SetIDENT9Null() { SetNull("IDENT9"); }
            public bool IsID_BU_WKNull() { return IsNull("ID_BU_WK"); }
            public void SetID_BU_WKNull() { SetNull("ID_BU_WK"); }
            public bool IsINT_ARTIKEL_BEZNull() { return IsNull("INT_ARTIKEL_BEZ"); }
            public void SetINT_ARTIKEL_BEZNull() { SetNull("INT_ARTIKEL_BEZ"); }
            public bool IsINT_ARTIKEL_NRNull() { return IsNull("INT_ARTIKEL_NR"); }
            public void SetINT_ARTIKEL_NRNull() { SetNull("INT_ARTIKEL_NR"); }
            public bool IsINT_LIEFERANTNull() { return IsNull("INT_LIEFERANT"); }
            public void SetINT_LIEFERANTNull() { SetNull("INT_LIEFERANT"); }
            public bool IsKONTENVORSCHLAGNull() { return IsNull("KONTENVORSCHLAG"); }
            public void SetKONTENVORSCHLAGNull() { SetNull("KONTENVORSCHLAG"); }
            public bool IsKORREKTUR_BRUTTO_PREISNull() { return IsNull("KORREKTUR_BRUTTO_PREIS"); }
            public void SetKORREKTUR_BRUTTO_PREISNull() { SetNull("KORREKTUR_BRUTTO_PREIS"); }
            public bool IsKORREKTUR_BRUTTO_PREIS_GESAMTNull() { return IsNull("KORREKTUR_BRUTTO_PREIS_GESAMT"); }
            public void SetKORREKTUR_BRUTTO_PREIS_GESAMTNull() { SetNull("KORREKTUR_BRUTTO_PREIS_GESAMT"); }
            public bool IsKORREKTUR_MENGENull() { return IsNull("KORREKTUR_MENGE"); }
            public void SetKORREKTUR_MENGENull() { SetNull("KORREKTUR_MENGE"); }
            public bool IsKORREKTUR_MENGE_ARTNull() { return IsNull("KORREKTUR_MENGE_ART"); }
            public void SetKORREKTUR_MENGE_ARTNull() { SetNull("KORREKTUR_MENGE_ART"); }
            public bool IsKORREKTUR_MWSTNull() { return IsNull("KORREKTUR_MWST"); }
            public void SetKORREKTUR_MWSTNull() { SetNull("KORREKTUR_MWST"); }
            public bool IsKORREKTUR_NETTO_PREISNull() { return IsNull("KORREKTUR_NETTO_PREIS"); }
            public void SetKORREKTUR_NETTO_PREISNull() { SetNull("KORREKTUR_NETTO_PREIS"); }
            public bool IsKORREKTUR_NETTO_PREIS_GESAMTNull() { return IsNull("KORREKTUR_NETTO_PREIS_GESAMT"); }
            public void SetKORREKTUR_NETTO_PREIS_GESAMTNull() { SetNull("KORREKTUR_NETTO_PREIS_GESAMT"); }
            public bool IsLIEF_HEFT_IDNull() { return IsNull("LIEF_HEFT_ID"); }
            public void SetLIEF_HEFT_IDNull() { SetNull("LIEF_HEFT_ID"); }
            public bool IsMENGENull() { return IsNull("MENGE"); }
            public void SetMENGENull() { SetNull("MENGE"); }
            public bool IsMENGE_ARTNull() { return IsNull("MENGE_ART"); }
            public void SetMENGE_ARTNull() { SetNull("MENGE_ART"); }
            public bool IsMENGE_KORREKTUR_GRUNDNull() { return IsNull("MENGE_KORREKTUR_GRUND"); }
            public void SetMENGE_KORREKTUR_GRUNDNull() { SetNull("MENGE_KORREKTUR_GRUND"); }
            public bool IsMENGE_KORREKTUR_TEXTNull() { return IsNull("MENGE_KORREKTUR_TEXT"); }
            public void SetMENGE_KORREKTUR_TEXTNull() { SetNull("MENGE_KORREKTUR_TEXT"); }
            public bool IsMWSTNull() { return IsNull("MWST"); }
            public void SetMWSTNull() { SetNull("MWST"); }
            public bool IsNETTO_PREISNull() { return IsNull("NETTO_PREIS"); }
            public void SetNETTO_PREISNull() { SetNull("NETTO_PREIS"); }
            public bool IsNETTO_PREIS_GESAMTNull() { return IsNull("NETTO_PREIS_GESAMT"); }
            public void SetNETTO_PREIS_GESAMTNull() { SetNull("NETTO_PREIS_GESAMT"); }
            public bool IsPREIS_KORREKTUR_GRUNDNull() { return IsNull("PREIS_KORREKTUR_GRUND"); }
            public void SetPREIS_KORREKTUR_GRUNDNull() { SetNull("PREIS_KORREKTUR_GRUND"); }
            public bool IsPREIS_KORREKTUR_TEXTNull() { return IsNull("PREIS_KORREKTUR_TEXT"); }
            public void SetPREIS_KORREKTUR_TEXTNull() { SetNull("PREIS_KORREKTUR_TEXT"); }
            public bool IsPZNNull() { return IsNull("PZN"); }
            public void SetPZNNull() { SetNull("PZN"); }
            public bool IsWE_DATUMNull() { return IsNull("WE_DATUM"); }
            public void SetWE_DATUMNull() { SetNull("WE_DATUM"); }
            public bool IsWE_SCHEIN_NRNull() { return IsNull("WE_SCHEIN_NR"); }
            public void SetWE_SCHEIN_NRNull() { SetNull("WE_SCHEIN_NR"); }
            public DOCUMENTSRow DOCUMENTSRow { get { return (DOCUMENTSRow)GetParentRow(Table.DataSet.Relations["DOCUMENTS_WARENEINGANG"]); } set { SetParentRow(value, Table.DataSet.Relations["DOCUMENTS_WARENEINGANG"]); } }
        }

    }

    public partial class DsXMLExport2 : DsXMLExport3
    {
        public DsXMLExport2()
        {
            DataSetName = "DsXMLExport2";
        }


    }

    public partial class DsXMLExport3 : DsXMLExport
    {
        public DsXMLExport3()
        {
            DataSetName = "DsXMLExport3";
        }


    }

    public partial class DsXMLExport5 : DsXMLExport
    {
        public DsXMLExport5()
        {
            DataSetName = "DsXMLExport5";
        }


    }

    public partial class DsXMLExport6 : DsXMLExport
    {
        public DsXMLExport6()
        {
            DataSetName = "DsXMLExport6";
        }


    }

    public partial class DsXMLExport7 : DsXMLExport
    {
        public DsXMLExport7()
        {
            DataSetName = "DsXMLExport7";
        }


    }

    public partial class DsXMLExport8 : DsXMLExport
    {
        public DsXMLExport8()
        {
            DataSetName = "DsXMLExport8";
        }


    }

    public partial class DsXMLExport9 : DsXMLExport
    {
        public DsXMLExport9()
        {
            DataSetName = "DsXMLExport9";
        }


    }

    public partial class DsXMLExport10 : DsXMLExport
    {
        public DsXMLExport10()
        {
            DataSetName = "DsXMLExport10";
        }


    }

    public partial class DsXMLExport11 : DsXMLExport
    {
        public DsXMLExport11()
        {
            DataSetName = "DsXMLExport11";
        }


    }

    public partial class DsXMLExport12 : DsXMLExport
    {
        public DsXMLExport12()
        {
            DataSetName = "DsXMLExport12";
        }


    }

    public partial class DsXMLExportVALLERA : DsXMLExport
    {
        public DsXMLExportVALLERA()
        {
            DataSetName = "DsXMLExportVALLERA";
        }


    }
}
