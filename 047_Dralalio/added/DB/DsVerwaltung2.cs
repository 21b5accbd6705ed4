// Added for the build: the typed DataSet DsVerwaltung2, whose designer code (.xsd/.Designer.cs) is
// not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsVerwaltung2 : DataSet
    {
        public DsVerwaltung2()
        {
            DataSetName = "DsVerwaltung2";
            Tables.Add(new SYS_DMS_DOCDataTable());
            Tables.Add(new SYS_DMS_HEFTDataTable());
            Tables.Add(new SYS_DMS_PAGESDataTable());
            Tables.Add(new SYS_LO_ARTDataTable());
            Tables.Add(new SYS_MAPPENDataTable());
        }

        public SYS_DMS_DOCDataTable SYS_DMS_DOC { get { return (SYS_DMS_DOCDataTable)Tables["SYS_DMS_DOC"]; } }
        public SYS_DMS_HEFTDataTable SYS_DMS_HEFT { get { return (SYS_DMS_HEFTDataTable)Tables["SYS_DMS_HEFT"]; } }
        public SYS_DMS_PAGESDataTable SYS_DMS_PAGES { get { return (SYS_DMS_PAGESDataTable)Tables["SYS_DMS_PAGES"]; } }
        public SYS_LO_ARTDataTable SYS_LO_ART { get { return (SYS_LO_ARTDataTable)Tables["SYS_LO_ART"]; } }
        public SYS_MAPPENDataTable SYS_MAPPEN { get { return (SYS_MAPPENDataTable)Tables["SYS_MAPPEN"]; } }

        public partial class SYS_DMS_DOCDataTable : DbTable<SYS_DMS_DOCRow>
        {
            public SYS_DMS_DOCDataTable() : base("SYS_DMS_DOC") { }

            protected override void InitColumns()
            {
                Col("ARO", typeof(string));
                Col("ART", typeof(int));
                Col("DATEINAME", typeof(string));
                Col("ERSTELLER", typeof(string));
                Col("ERSTELLT", typeof(System.DateTime));
                Col("EXTENSION", typeof(string));
                Col("FILESIZE", typeof(long));
                Col("LO_ID", typeof(int));
                Col("MD5", typeof(string));
                Col("OFFS", typeof(int));
                Col("PAGE_ID", typeof(string));
                Col("SEG", typeof(int));
                Col("SYS_ID", typeof(string));
                Col("VERSION", typeof(int));
            }

            public DataColumn AROColumn { get { return Columns["ARO"]; } }
            public DataColumn ARTColumn { get { return Columns["ART"]; } }
            public DataColumn DATEINAMEColumn { get { return Columns["DATEINAME"]; } }
            public DataColumn ERSTELLERColumn { get { return Columns["ERSTELLER"]; } }
            public DataColumn ERSTELLTColumn { get { return Columns["ERSTELLT"]; } }
            public DataColumn EXTENSIONColumn { get { return Columns["EXTENSION"]; } }
            public DataColumn FILESIZEColumn { get { return Columns["FILESIZE"]; } }
            public DataColumn LO_IDColumn { get { return Columns["LO_ID"]; } }
            public DataColumn MD5Column { get { return Columns["MD5"]; } }
            public DataColumn OFFSColumn { get { return Columns["OFFS"]; } }
            public DataColumn PAGE_IDColumn { get { return Columns["PAGE_ID"]; } }
            public DataColumn SEGColumn { get { return Columns["SEG"]; } }
            public DataColumn SYS_IDColumn { get { return Columns["SYS_ID"]; } }
            public DataColumn VERSIONColumn { get { return Columns["VERSION"]; } }

            public SYS_DMS_DOCRow NewSYS_DMS_DOCRow() { return (SYS_DMS_DOCRow)NewRow(); }
            public void AddSYS_DMS_DOCRow(SYS_DMS_DOCRow row) { Rows.Add(row); }
            public void RemoveSYS_DMS_DOCRow(SYS_DMS_DOCRow row) { Rows.Remove(row); }
        }

        public partial class SYS_DMS_DOCRow : DbRow
        {
            internal SYS_DMS_DOCRow(DataRowBuilder rb) : base(rb) { }

            public string ARO { get { return Get<string>("ARO"); } set { Set("ARO", value); } }
            public int ART { get { return Get<int>("ART"); } set { Set("ART", value); } }
            public string DATEINAME { get { return Get<string>("DATEINAME"); } set { Set("DATEINAME", value); } }
            public string ERSTELLER { get { return Get<string>("ERSTELLER"); } set { Set("ERSTELLER", value); } }
            public System.DateTime ERSTELLT { get { return Get<System.DateTime>("ERSTELLT"); } set { Set("ERSTELLT", value); } }
            public string EXTENSION { get { return Get<string>("EXTENSION"); } set { Set("EXTENSION", value); } }
            public long FILESIZE { get { return Get<long>("FILESIZE"); } set { Set("FILESIZE", value); } }
            public int LO_ID { get { return Get<int>("LO_ID"); } set { Set("LO_ID", value); } }
            public string MD5 { get { return Get<string>("MD5"); } set { Set("MD5", value); } }
            public int OFFS { get { return Get<int>("OFFS"); } set { Set("OFFS", value); } }
            public string PAGE_ID { get { return Get<string>("PAGE_ID"); } set { Set("PAGE_ID", value); } }
            public int SEG { get { return Get<int>("SEG"); } set { Set("SEG", value); } }
            public string SYS_ID { get { return Get<string>("SYS_ID"); } set { Set("SYS_ID", value); } }
            public int VERSION { get { return Get<int>("VERSION"); } set { Set("VERSION", value); } }

            public bool IsARONull() { return IsNull("ARO"); }
            public void SetARONull() { SetNull("ARO"); }
            public bool IsARTNull() { return IsNull("ART"); }
            public void SetARTNull() { SetNull("ART"); }
            public bool IsDATEINAMENull() { return IsNull("DATEINAME"); }
            public void SetDATEINAMENull() { SetNull("DATEINAME"); }
            public bool IsERSTELLERNull() { return IsNull("ERSTELLER"); }
            public void SetERSTELLERNull() { SetNull("ERSTELLER"); }
            public bool IsERSTELLTNull() { return IsNull("ERSTELLT"); }
            public void SetERSTELLTNull() { SetNull("ERSTELLT"); }
            public bool IsEXTENSIONNull() { return IsNull("EXTENSION"); }
            public void SetEXTENSIONNull() { SetNull("EXTENSION"); }
            public bool IsFILESIZENull() { return IsNull("FILESIZE"); }
            public void SetFILESIZENull() { SetNull("FILESIZE"); }
            public bool IsLO_IDNull() { return IsNull("LO_ID"); }
            public void SetLO_IDNull() { SetNull("LO_ID"); }
            public bool IsMD5Null() { return IsNull("MD5"); }
            public void SetMD5Null() { SetNull("MD5"); }
            public bool IsOFFSNull() { return IsNull("OFFS"); }
            public void SetOFFSNull() { SetNull("OFFS"); }
            public bool IsPAGE_IDNull() { return IsNull("PAGE_ID"); }
            public void SetPAGE_IDNull() { SetNull("PAGE_ID"); }
            public bool IsSEGNull() { return IsNull("SEG"); }
            public void SetSEGNull() { SetNull("SEG"); }
            public bool IsSYS_IDNull() { return IsNull("SYS_ID"); }
            public void SetSYS_IDNull() { SetNull("SYS_ID"); }
            public bool IsVERSIONNull() { return IsNull("VERSION"); }
            public void SetVERSIONNull() { SetNull("VERSION"); }
        }

        public partial class SYS_DMS_HEFTDataTable : DbTable<SYS_DMS_HEFTRow>
        {
            public SYS_DMS_HEFTDataTable() : base("SYS_DMS_HEFT") { }

            protected override void InitColumns()
            {
                Col("ID", typeof(string));
                Key("ID");
                Col("FROM_MULTITIFF", typeof(int));
                Col("HAS_ALL_DATA", typeof(int));
                Col("MAPPEN_ID", typeof(string));
                Col("NAME", typeof(string));
                Col("POS", typeof(int));
                Col("SIGNAL_STATE", typeof(int));
            }

            public DataColumn FROM_MULTITIFFColumn { get { return Columns["FROM_MULTITIFF"]; } }
            public DataColumn HAS_ALL_DATAColumn { get { return Columns["HAS_ALL_DATA"]; } }
            public DataColumn MAPPEN_IDColumn { get { return Columns["MAPPEN_ID"]; } }
            public DataColumn NAMEColumn { get { return Columns["NAME"]; } }
            public DataColumn POSColumn { get { return Columns["POS"]; } }
            public DataColumn SIGNAL_STATEColumn { get { return Columns["SIGNAL_STATE"]; } }

            public SYS_DMS_HEFTRow NewSYS_DMS_HEFTRow() { return (SYS_DMS_HEFTRow)NewRow(); }
            public void AddSYS_DMS_HEFTRow(SYS_DMS_HEFTRow row) { Rows.Add(row); }
            public void RemoveSYS_DMS_HEFTRow(SYS_DMS_HEFTRow row) { Rows.Remove(row); }
        }

        public partial class SYS_DMS_HEFTRow : DbRow
        {
            internal SYS_DMS_HEFTRow(DataRowBuilder rb) : base(rb) { }

            public int FROM_MULTITIFF { get { return Get<int>("FROM_MULTITIFF"); } set { Set("FROM_MULTITIFF", value); } }
            public int HAS_ALL_DATA { get { return Get<int>("HAS_ALL_DATA"); } set { Set("HAS_ALL_DATA", value); } }
            public string MAPPEN_ID { get { return Get<string>("MAPPEN_ID"); } set { Set("MAPPEN_ID", value); } }
            public string NAME { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
            public int POS { get { return Get<int>("POS"); } set { Set("POS", value); } }
            public int SIGNAL_STATE { get { return Get<int>("SIGNAL_STATE"); } set { Set("SIGNAL_STATE", value); } }

            public bool IsFROM_MULTITIFFNull() { return IsNull("FROM_MULTITIFF"); }
            public void SetFROM_MULTITIFFNull() { SetNull("FROM_MULTITIFF"); }
            public bool IsHAS_ALL_DATANull() { return IsNull("HAS_ALL_DATA"); }
            public void SetHAS_ALL_DATANull() { SetNull("HAS_ALL_DATA"); }
            public bool IsMAPPEN_IDNull() { return IsNull("MAPPEN_ID"); }
            public void SetMAPPEN_IDNull() { SetNull("MAPPEN_ID"); }
            public bool IsNAMENull() { return IsNull("NAME"); }
            public void SetNAMENull() { SetNull("NAME"); }
            public bool IsPOSNull() { return IsNull("POS"); }
            public void SetPOSNull() { SetNull("POS"); }
            public bool IsSIGNAL_STATENull() { return IsNull("SIGNAL_STATE"); }
            public void SetSIGNAL_STATENull() { SetNull("SIGNAL_STATE"); }
        }

        public partial class SYS_DMS_PAGESDataTable : DbTable<SYS_DMS_PAGESRow>
        {
            public SYS_DMS_PAGESDataTable() : base("SYS_DMS_PAGES") { }

            protected override void InitColumns()
            {
                Col("HEFT_ID", typeof(string));
                Col("POS", typeof(int));
                Col("SYS_ID", typeof(string));
            }

            public DataColumn HEFT_IDColumn { get { return Columns["HEFT_ID"]; } }
            public DataColumn POSColumn { get { return Columns["POS"]; } }
            public DataColumn SYS_IDColumn { get { return Columns["SYS_ID"]; } }

            public SYS_DMS_PAGESRow NewSYS_DMS_PAGESRow() { return (SYS_DMS_PAGESRow)NewRow(); }
            public void AddSYS_DMS_PAGESRow(SYS_DMS_PAGESRow row) { Rows.Add(row); }
            public void RemoveSYS_DMS_PAGESRow(SYS_DMS_PAGESRow row) { Rows.Remove(row); }
        }

        public partial class SYS_DMS_PAGESRow : DbRow
        {
            internal SYS_DMS_PAGESRow(DataRowBuilder rb) : base(rb) { }

            public string HEFT_ID { get { return Get<string>("HEFT_ID"); } set { Set("HEFT_ID", value); } }
            public int POS { get { return Get<int>("POS"); } set { Set("POS", value); } }
            public string SYS_ID { get { return Get<string>("SYS_ID"); } set { Set("SYS_ID", value); } }

            public bool IsHEFT_IDNull() { return IsNull("HEFT_ID"); }
            public void SetHEFT_IDNull() { SetNull("HEFT_ID"); }
            public bool IsPOSNull() { return IsNull("POS"); }
            public void SetPOSNull() { SetNull("POS"); }
            public bool IsSYS_IDNull() { return IsNull("SYS_ID"); }
            public void SetSYS_IDNull() { SetNull("SYS_ID"); }
        }

        public partial class SYS_LO_ARTDataTable : DbTable<SYS_LO_ARTRow>
        {
            public SYS_LO_ARTDataTable() : base("SYS_LO_ART") { }

            protected override void InitColumns()
            {
                Col("SYS_ID", typeof(string));
                Col("NAME", typeof(string));
                Col("BESCHREIBUNG", typeof(string));
                Col("PATH", typeof(string));
                Col("KUERZEL", typeof(string));
                Col("PWD", typeof(string));
                Col("IP", typeof(string));
                Col("PORT", typeof(int));
                Col("BINDING", typeof(int));
                Col("TYP", typeof(int));
                Col("ARCHIV", typeof(int));
                Col("MODUL", typeof(int));
                Key("SYS_ID");
            }

            public DataColumn SYS_IDColumn { get { return Columns["SYS_ID"]; } }
            public DataColumn NAMEColumn { get { return Columns["NAME"]; } }
            public DataColumn BESCHREIBUNGColumn { get { return Columns["BESCHREIBUNG"]; } }
            public DataColumn PATHColumn { get { return Columns["PATH"]; } }
            public DataColumn KUERZELColumn { get { return Columns["KUERZEL"]; } }
            public DataColumn PWDColumn { get { return Columns["PWD"]; } }
            public DataColumn IPColumn { get { return Columns["IP"]; } }
            public DataColumn PORTColumn { get { return Columns["PORT"]; } }
            public DataColumn BINDINGColumn { get { return Columns["BINDING"]; } }
            public DataColumn TYPColumn { get { return Columns["TYP"]; } }
            public DataColumn ARCHIVColumn { get { return Columns["ARCHIV"]; } }
            public DataColumn MODULColumn { get { return Columns["MODUL"]; } }

            public SYS_LO_ARTRow NewSYS_LO_ARTRow() { return (SYS_LO_ARTRow)NewRow(); }
            public void AddSYS_LO_ARTRow(SYS_LO_ARTRow row) { Rows.Add(row); }
            public void RemoveSYS_LO_ARTRow(SYS_LO_ARTRow row) { Rows.Remove(row); }
            public SYS_LO_ARTRow AddSYS_LO_ARTRow(string SYS_ID, string NAME, string BESCHREIBUNG, string PATH, string KUERZEL, string PWD, string IP, int PORT, int BINDING, int TYP, int ARCHIV, int MODUL)
            {
                SYS_LO_ARTRow row = NewSYS_LO_ARTRow();
                row["SYS_ID"] = (object)SYS_ID ?? System.DBNull.Value;
                row["NAME"] = (object)NAME ?? System.DBNull.Value;
                row["BESCHREIBUNG"] = (object)BESCHREIBUNG ?? System.DBNull.Value;
                row["PATH"] = (object)PATH ?? System.DBNull.Value;
                row["KUERZEL"] = (object)KUERZEL ?? System.DBNull.Value;
                row["PWD"] = (object)PWD ?? System.DBNull.Value;
                row["IP"] = (object)IP ?? System.DBNull.Value;
                row["PORT"] = PORT;
                row["BINDING"] = BINDING;
                row["TYP"] = TYP;
                row["ARCHIV"] = ARCHIV;
                row["MODUL"] = MODUL;
                Rows.Add(row);
                return row;
            }
            public SYS_LO_ARTRow FindBySYS_ID(string SYS_ID) { return FindWith(SYS_ID); }
        }

        public partial class SYS_LO_ARTRow : DbRow
        {
            internal SYS_LO_ARTRow(DataRowBuilder rb) : base(rb) { }

            public string SYS_ID { get { return Get<string>("SYS_ID"); } set { Set("SYS_ID", value); } }
            public string NAME { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
            public string BESCHREIBUNG { get { return Get<string>("BESCHREIBUNG"); } set { Set("BESCHREIBUNG", value); } }
            public string PATH { get { return Get<string>("PATH"); } set { Set("PATH", value); } }
            public string KUERZEL { get { return Get<string>("KUERZEL"); } set { Set("KUERZEL", value); } }
            public string PWD { get { return Get<string>("PWD"); } set { Set("PWD", value); } }
            public string IP { get { return Get<string>("IP"); } set { Set("IP", value); } }
            public int PORT { get { return Get<int>("PORT"); } set { Set("PORT", value); } }
            public int BINDING { get { return Get<int>("BINDING"); } set { Set("BINDING", value); } }
            public int TYP { get { return Get<int>("TYP"); } set { Set("TYP", value); } }
            public int ARCHIV { get { return Get<int>("ARCHIV"); } set { Set("ARCHIV", value); } }
            public int MODUL { get { return Get<int>("MODUL"); } set { Set("MODUL", value); } }

            public bool IsSYS_IDNull() { return IsNull("SYS_ID"); }
            public void SetSYS_IDNull() { SetNull("SYS_ID"); }
            public bool IsNAMENull() { return IsNull("NAME"); }
            public void SetNAMENull() { SetNull("NAME"); }
            public bool IsBESCHREIBUNGNull() { return IsNull("BESCHREIBUNG"); }
            public void SetBESCHREIBUNGNull() { SetNull("BESCHREIBUNG"); }
            public bool IsPATHNull() { return IsNull("PATH"); }
            public void SetPATHNull() { SetNull("PATH"); }
            public bool IsKUERZELNull() { return IsNull("KUERZEL"); }
            public void SetKUERZELNull() { SetNull("KUERZEL"); }
            public bool IsPWDNull() { return IsNull("PWD"); }
            public void SetPWDNull() { SetNull("PWD"); }
            public bool IsIPNull() { return IsNull("IP"); }
            public void SetIPNull() { SetNull("IP"); }
            public bool IsPORTNull() { return IsNull("PORT"); }
            public void SetPORTNull() { SetNull("PORT"); }
            public bool IsBINDINGNull() { return IsNull("BINDING"); }
            public void SetBINDINGNull() { SetNull("BINDING"); }
            public bool IsTYPNull() { return IsNull("TYP"); }
            public void SetTYPNull() { SetNull("TYP"); }
            public bool IsARCHIVNull() { return IsNull("ARCHIV"); }
            public void SetARCHIVNull() { SetNull("ARCHIV"); }
            public bool IsMODULNull() { return IsNull("MODUL"); }
            public void SetMODULNull() { SetNull("MODUL"); }
        }

        public partial class SYS_MAPPENDataTable : DbTable<SYS_MAPPENRow>
        {
            public SYS_MAPPENDataTable() : base("SYS_MAPPEN") { }

            protected override void InitColumns()
            {
            }


            public SYS_MAPPENRow NewSYS_MAPPENRow() { return (SYS_MAPPENRow)NewRow(); }
            public void AddSYS_MAPPENRow(SYS_MAPPENRow row) { Rows.Add(row); }
            public void RemoveSYS_MAPPENRow(SYS_MAPPENRow row) { Rows.Remove(row); }
        }

        public partial class SYS_MAPPENRow : DbRow
        {
            internal SYS_MAPPENRow(DataRowBuilder rb) : base(rb) { }


        }

    }
}

namespace Dralalio.DB.DsVerwaltung2TableAdapters
{
    public partial class SYS_DMS_DOCTableAdapter : DbTableAdapter
    {
        public SYS_DMS_DOCTableAdapter() : base("SYS_DMS_DOC") { }

        public virtual int FillBySYS_ID(Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable dataTable, string sysId)
        {
            return FillWhere(dataTable, "SYS_ID = ?", sysId);
        }

        public virtual int FillByPAGE_IDArt(Dralalio.DB.DsVerwaltung2.SYS_DMS_DOCDataTable dataTable, string pageId, int art)
        {
            return FillWhere(dataTable, "PAGE_ID = ? AND ART = ?", pageId, art);
        }

    }

    public partial class SYS_DMS_HEFTTableAdapter : DbTableAdapter
    {
        public SYS_DMS_HEFTTableAdapter() : base("SYS_DMS_HEFT") { }

        public virtual int FillByHeftID(Dralalio.DB.DsVerwaltung2.SYS_DMS_HEFTDataTable dataTable, string heftId)
        {
            return FillWhere(dataTable, "ID = ?", heftId);
        }

    }

    public partial class SYS_DMS_PAGESTableAdapter : DbTableAdapter
    {
        public SYS_DMS_PAGESTableAdapter() : base("SYS_DMS_PAGES") { }

        public virtual int FillBySYS_ID(Dralalio.DB.DsVerwaltung2.SYS_DMS_PAGESDataTable dataTable, string sysId)
        {
            return FillWhere(dataTable, "SYS_ID = ?", sysId);
        }

    }

    public partial class SYS_LO_ARTTableAdapter : DbTableAdapter
    {
        public SYS_LO_ARTTableAdapter() : base("SYS_LO_ART") { }

        public virtual int FillByUser(Dralalio.DB.DsVerwaltung2.SYS_LO_ARTDataTable dataTable, string kuerzel)
        {
            // The user's own local destinations and the shared ones (global, WCF): the global
            // default place is written once under SU at the first start (CLOContext).
            return FillWhere(dataTable, "KUERZEL = ? OR TYP <> ?", kuerzel, (int)common_cs.LO_ART_TYP.LOCAL);
        }

    }

    public partial class SYS_MAPPENTableAdapter : DbTableAdapter
    {
        public SYS_MAPPENTableAdapter() : base("SYS_MAPPEN") { }

    }
}

// Callers inside namespace Dralalio write DsVerwaltung2TableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsVerwaltung2TableAdapters
{
    public class SYS_DMS_DOCTableAdapter : Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_DOCTableAdapter { }
    public class SYS_DMS_HEFTTableAdapter : Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_HEFTTableAdapter { }
    public class SYS_DMS_PAGESTableAdapter : Dralalio.DB.DsVerwaltung2TableAdapters.SYS_DMS_PAGESTableAdapter { }
    public class SYS_LO_ARTTableAdapter : Dralalio.DB.DsVerwaltung2TableAdapters.SYS_LO_ARTTableAdapter { }
    public class SYS_MAPPENTableAdapter : Dralalio.DB.DsVerwaltung2TableAdapters.SYS_MAPPENTableAdapter { }
}
