// Added for the build: the typed DataSet DsMaskenRegeln, whose designer code (.xsd/.Designer.cs) is
// not in the snapshot. Tables, columns (with the types their values need), keys, relations and
// table adapters are the ones the callers use; the adapters read and write through the ODBC
// connection the callers hand them (DbSupport.cs in common_cs). Template masks are those named
// "UD_Vorlage_..." (UDRuleManager); SYS_MASKEN_LIEF joins each mask to the supplier account of its
// KREDITOR.
using System;
using System.Data;

namespace Dralalio.DB
{
    public partial class DsMaskenRegeln : DataSet
    {
        public DsMaskenRegeln()
        {
            DataSetName = "DsMaskenRegeln";
            Tables.Add(new SYS_MASKENDataTable());
            Tables.Add(new SYS_MASKEN_LIEFDataTable());
            Tables.Add(new SYS_REGELNDataTable());
        }

        public SYS_MASKENDataTable SYS_MASKEN { get { return (SYS_MASKENDataTable)Tables["SYS_MASKEN"]; } }
        public SYS_MASKEN_LIEFDataTable SYS_MASKEN_LIEF { get { return (SYS_MASKEN_LIEFDataTable)Tables["SYS_MASKEN_LIEF"]; } }
        public SYS_REGELNDataTable SYS_REGELN { get { return (SYS_REGELNDataTable)Tables["SYS_REGELN"]; } }

        public partial class SYS_MASKENDataTable : DbTable<SYS_MASKENRow>
        {
            public SYS_MASKENDataTable() : base("SYS_MASKEN") { }

            protected override void InitColumns()
            {
                Col("ARO", typeof(string));
                Col("ART", typeof(int));
                Col("BELEG_KENNUNG", typeof(int));
                Col("BESCHREIBUNG", typeof(string));
                Col("BETRIEB", typeof(int));
                Col("DEBITOR", typeof(long));
                Col("ERSTELLER", typeof(string));
                Col("FIBU", typeof(int));
                Col("FIX_PAGES", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("KREDITOR", typeof(long));
                Col("LAST_EDITOR", typeof(string));
                Col("LAST_UPDATE", typeof(System.DateTime));
                Col("MANDANT", typeof(int));
                Col("MASK_ID", typeof(int));
                Col("MASK_NAME", typeof(string));
                Col("USER_LOCKED", typeof(string));
            }

            public DataColumn AROColumn { get { return Columns["ARO"]; } }
            public DataColumn ARTColumn { get { return Columns["ART"]; } }
            public DataColumn BELEG_KENNUNGColumn { get { return Columns["BELEG_KENNUNG"]; } }
            public DataColumn BESCHREIBUNGColumn { get { return Columns["BESCHREIBUNG"]; } }
            public DataColumn BETRIEBColumn { get { return Columns["BETRIEB"]; } }
            public DataColumn DEBITORColumn { get { return Columns["DEBITOR"]; } }
            public DataColumn ERSTELLERColumn { get { return Columns["ERSTELLER"]; } }
            public DataColumn FIBUColumn { get { return Columns["FIBU"]; } }
            public DataColumn FIX_PAGESColumn { get { return Columns["FIX_PAGES"]; } }
            public DataColumn KANZLEIColumn { get { return Columns["KANZLEI"]; } }
            public DataColumn KREDITORColumn { get { return Columns["KREDITOR"]; } }
            public DataColumn LAST_EDITORColumn { get { return Columns["LAST_EDITOR"]; } }
            public DataColumn LAST_UPDATEColumn { get { return Columns["LAST_UPDATE"]; } }
            public DataColumn MANDANTColumn { get { return Columns["MANDANT"]; } }
            public DataColumn MASK_IDColumn { get { return Columns["MASK_ID"]; } }
            public DataColumn MASK_NAMEColumn { get { return Columns["MASK_NAME"]; } }
            public DataColumn USER_LOCKEDColumn { get { return Columns["USER_LOCKED"]; } }

            public SYS_MASKENRow NewSYS_MASKENRow() { return (SYS_MASKENRow)NewRow(); }
            public void AddSYS_MASKENRow(SYS_MASKENRow row) { Rows.Add(row); }
            public void RemoveSYS_MASKENRow(SYS_MASKENRow row) { Rows.Remove(row); }
        }

        public partial class SYS_MASKENRow : DbRow
        {
            internal SYS_MASKENRow(DataRowBuilder rb) : base(rb) { }

            public string ARO { get { return Get<string>("ARO"); } set { Set("ARO", value); } }
            public int ART { get { return Get<int>("ART"); } set { Set("ART", value); } }
            public int BELEG_KENNUNG { get { return Get<int>("BELEG_KENNUNG"); } set { Set("BELEG_KENNUNG", value); } }
            public string BESCHREIBUNG { get { return Get<string>("BESCHREIBUNG"); } set { Set("BESCHREIBUNG", value); } }
            public int BETRIEB { get { return Get<int>("BETRIEB"); } set { Set("BETRIEB", value); } }
            public long DEBITOR { get { return Get<long>("DEBITOR"); } set { Set("DEBITOR", value); } }
            public string ERSTELLER { get { return Get<string>("ERSTELLER"); } set { Set("ERSTELLER", value); } }
            public int FIBU { get { return Get<int>("FIBU"); } set { Set("FIBU", value); } }
            public int FIX_PAGES { get { return Get<int>("FIX_PAGES"); } set { Set("FIX_PAGES", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public long KREDITOR { get { return Get<long>("KREDITOR"); } set { Set("KREDITOR", value); } }
            public string LAST_EDITOR { get { return Get<string>("LAST_EDITOR"); } set { Set("LAST_EDITOR", value); } }
            public System.DateTime LAST_UPDATE { get { return Get<System.DateTime>("LAST_UPDATE"); } set { Set("LAST_UPDATE", value); } }
            public int MANDANT { get { return Get<int>("MANDANT"); } set { Set("MANDANT", value); } }
            public int MASK_ID { get { return Get<int>("MASK_ID"); } set { Set("MASK_ID", value); } }
            public string MASK_NAME { get { return Get<string>("MASK_NAME"); } set { Set("MASK_NAME", value); } }
            public string USER_LOCKED { get { return Get<string>("USER_LOCKED"); } set { Set("USER_LOCKED", value); } }

            public bool IsARONull() { return IsNull("ARO"); }
            public void SetARONull() { SetNull("ARO"); }
            public bool IsARTNull() { return IsNull("ART"); }
            public void SetARTNull() { SetNull("ART"); }
            public bool IsBELEG_KENNUNGNull() { return IsNull("BELEG_KENNUNG"); }
            public void SetBELEG_KENNUNGNull() { SetNull("BELEG_KENNUNG"); }
            public bool IsBESCHREIBUNGNull() { return IsNull("BESCHREIBUNG"); }
            public void SetBESCHREIBUNGNull() { SetNull("BESCHREIBUNG"); }
            public bool IsBETRIEBNull() { return IsNull("BETRIEB"); }
            public void SetBETRIEBNull() { SetNull("BETRIEB"); }
            public bool IsDEBITORNull() { return IsNull("DEBITOR"); }
            public void SetDEBITORNull() { SetNull("DEBITOR"); }
            public bool IsERSTELLERNull() { return IsNull("ERSTELLER"); }
            public void SetERSTELLERNull() { SetNull("ERSTELLER"); }
            public bool IsFIBUNull() { return IsNull("FIBU"); }
            public void SetFIBUNull() { SetNull("FIBU"); }
            public bool IsFIX_PAGESNull() { return IsNull("FIX_PAGES"); }
            public void SetFIX_PAGESNull() { SetNull("FIX_PAGES"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public void SetKANZLEINull() { SetNull("KANZLEI"); }
            public bool IsKREDITORNull() { return IsNull("KREDITOR"); }
            public void SetKREDITORNull() { SetNull("KREDITOR"); }
            public bool IsLAST_EDITORNull() { return IsNull("LAST_EDITOR"); }
            public void SetLAST_EDITORNull() { SetNull("LAST_EDITOR"); }
            public bool IsLAST_UPDATENull() { return IsNull("LAST_UPDATE"); }
            public void SetLAST_UPDATENull() { SetNull("LAST_UPDATE"); }
            public bool IsMANDANTNull() { return IsNull("MANDANT"); }
            public void SetMANDANTNull() { SetNull("MANDANT"); }
            public bool IsMASK_IDNull() { return IsNull("MASK_ID"); }
            public void SetMASK_IDNull() { SetNull("MASK_ID"); }
            public bool IsMASK_NAMENull() { return IsNull("MASK_NAME"); }
            public void SetMASK_NAMENull() { SetNull("MASK_NAME"); }
            public bool IsUSER_LOCKEDNull() { return IsNull("USER_LOCKED"); }
            public void SetUSER_LOCKEDNull() { SetNull("USER_LOCKED"); }
        }

        public partial class SYS_MASKEN_LIEFDataTable : DbTable<SYS_MASKEN_LIEFRow>
        {
            public SYS_MASKEN_LIEFDataTable() : base("SYS_MASKEN_LIEF") { }

            protected override void InitColumns()
            {
                Col("ART", typeof(int));
                Col("BEZEICHNUNG", typeof(string));
                Col("FIBU", typeof(int));
                Col("KREDITOR", typeof(long));
                Col("LAST_EDITOR", typeof(string));
                Col("LAST_UPDATE", typeof(System.DateTime));
                Col("MASK_NAME", typeof(string));
                Col("NR", typeof(int));
            }

            public DataColumn ARTColumn { get { return Columns["ART"]; } }
            public DataColumn BEZEICHNUNGColumn { get { return Columns["BEZEICHNUNG"]; } }
            public DataColumn FIBUColumn { get { return Columns["FIBU"]; } }
            public DataColumn KREDITORColumn { get { return Columns["KREDITOR"]; } }
            public DataColumn LAST_EDITORColumn { get { return Columns["LAST_EDITOR"]; } }
            public DataColumn LAST_UPDATEColumn { get { return Columns["LAST_UPDATE"]; } }
            public DataColumn MASK_NAMEColumn { get { return Columns["MASK_NAME"]; } }
            public DataColumn NRColumn { get { return Columns["NR"]; } }

            public SYS_MASKEN_LIEFRow NewSYS_MASKEN_LIEFRow() { return (SYS_MASKEN_LIEFRow)NewRow(); }
            public void AddSYS_MASKEN_LIEFRow(SYS_MASKEN_LIEFRow row) { Rows.Add(row); }
            public void RemoveSYS_MASKEN_LIEFRow(SYS_MASKEN_LIEFRow row) { Rows.Remove(row); }
        }

        public partial class SYS_MASKEN_LIEFRow : DbRow
        {
            internal SYS_MASKEN_LIEFRow(DataRowBuilder rb) : base(rb) { }

            public int ART { get { return Get<int>("ART"); } set { Set("ART", value); } }
            public string BEZEICHNUNG { get { return Get<string>("BEZEICHNUNG"); } set { Set("BEZEICHNUNG", value); } }
            public int FIBU { get { return Get<int>("FIBU"); } set { Set("FIBU", value); } }
            public long KREDITOR { get { return Get<long>("KREDITOR"); } set { Set("KREDITOR", value); } }
            public string LAST_EDITOR { get { return Get<string>("LAST_EDITOR"); } set { Set("LAST_EDITOR", value); } }
            public System.DateTime LAST_UPDATE { get { return Get<System.DateTime>("LAST_UPDATE"); } set { Set("LAST_UPDATE", value); } }
            public string MASK_NAME { get { return Get<string>("MASK_NAME"); } set { Set("MASK_NAME", value); } }
            public int NR { get { return Get<int>("NR"); } set { Set("NR", value); } }

            public bool IsARTNull() { return IsNull("ART"); }
            public void SetARTNull() { SetNull("ART"); }
            public bool IsBEZEICHNUNGNull() { return IsNull("BEZEICHNUNG"); }
            public void SetBEZEICHNUNGNull() { SetNull("BEZEICHNUNG"); }
            public bool IsFIBUNull() { return IsNull("FIBU"); }
            public void SetFIBUNull() { SetNull("FIBU"); }
            public bool IsKREDITORNull() { return IsNull("KREDITOR"); }
            public void SetKREDITORNull() { SetNull("KREDITOR"); }
            public bool IsLAST_EDITORNull() { return IsNull("LAST_EDITOR"); }
            public void SetLAST_EDITORNull() { SetNull("LAST_EDITOR"); }
            public bool IsLAST_UPDATENull() { return IsNull("LAST_UPDATE"); }
            public void SetLAST_UPDATENull() { SetNull("LAST_UPDATE"); }
            public bool IsMASK_NAMENull() { return IsNull("MASK_NAME"); }
            public void SetMASK_NAMENull() { SetNull("MASK_NAME"); }
            public bool IsNRNull() { return IsNull("NR"); }
            public void SetNRNull() { SetNull("NR"); }
        }

        public partial class SYS_REGELNDataTable : DbTable<SYS_REGELNRow>
        {
            public SYS_REGELNDataTable() : base("SYS_REGELN") { }

            protected override void InitColumns()
            {
                Col("ANKER_H", typeof(float));
                Col("ANKER_TEXT", typeof(string));
                Col("ANKER_W", typeof(float));
                Col("ANKER_X", typeof(float));
                Col("ANKER_Y", typeof(float));
                Col("FELD_ART", typeof(int));
                Col("FELD_NAME", typeof(string));
                Col("KENNUNG_1", typeof(int));
                Col("KENNUNG_2", typeof(int));
                Col("LINK_X", typeof(float));
                Col("LINK_Y", typeof(float));
                Col("MASK_ID", typeof(int));
                Col("MUSTER_H", typeof(float));
                Col("MUSTER_TEXT", typeof(string));
                Col("MUSTER_W", typeof(float));
                Col("MUSTER_X", typeof(float));
                Col("MUSTER_Y", typeof(float));
                Col("REGEL_ID", typeof(int));
                Col("VARIANTE", typeof(int));
                Col("VORSCHLAG_UID", typeof(string));
            }

            public DataColumn ANKER_HColumn { get { return Columns["ANKER_H"]; } }
            public DataColumn ANKER_TEXTColumn { get { return Columns["ANKER_TEXT"]; } }
            public DataColumn ANKER_WColumn { get { return Columns["ANKER_W"]; } }
            public DataColumn ANKER_XColumn { get { return Columns["ANKER_X"]; } }
            public DataColumn ANKER_YColumn { get { return Columns["ANKER_Y"]; } }
            public DataColumn FELD_ARTColumn { get { return Columns["FELD_ART"]; } }
            public DataColumn FELD_NAMEColumn { get { return Columns["FELD_NAME"]; } }
            public DataColumn KENNUNG_1Column { get { return Columns["KENNUNG_1"]; } }
            public DataColumn KENNUNG_2Column { get { return Columns["KENNUNG_2"]; } }
            public DataColumn LINK_XColumn { get { return Columns["LINK_X"]; } }
            public DataColumn LINK_YColumn { get { return Columns["LINK_Y"]; } }
            public DataColumn MASK_IDColumn { get { return Columns["MASK_ID"]; } }
            public DataColumn MUSTER_HColumn { get { return Columns["MUSTER_H"]; } }
            public DataColumn MUSTER_TEXTColumn { get { return Columns["MUSTER_TEXT"]; } }
            public DataColumn MUSTER_WColumn { get { return Columns["MUSTER_W"]; } }
            public DataColumn MUSTER_XColumn { get { return Columns["MUSTER_X"]; } }
            public DataColumn MUSTER_YColumn { get { return Columns["MUSTER_Y"]; } }
            public DataColumn REGEL_IDColumn { get { return Columns["REGEL_ID"]; } }
            public DataColumn VARIANTEColumn { get { return Columns["VARIANTE"]; } }
            public DataColumn VORSCHLAG_UIDColumn { get { return Columns["VORSCHLAG_UID"]; } }

            public SYS_REGELNRow NewSYS_REGELNRow() { return (SYS_REGELNRow)NewRow(); }
            public void AddSYS_REGELNRow(SYS_REGELNRow row) { Rows.Add(row); }
            public void RemoveSYS_REGELNRow(SYS_REGELNRow row) { Rows.Remove(row); }
        }

        public partial class SYS_REGELNRow : DbRow
        {
            internal SYS_REGELNRow(DataRowBuilder rb) : base(rb) { }

            public float ANKER_H { get { return Get<float>("ANKER_H"); } set { Set("ANKER_H", value); } }
            public string ANKER_TEXT { get { return Get<string>("ANKER_TEXT"); } set { Set("ANKER_TEXT", value); } }
            public float ANKER_W { get { return Get<float>("ANKER_W"); } set { Set("ANKER_W", value); } }
            public float ANKER_X { get { return Get<float>("ANKER_X"); } set { Set("ANKER_X", value); } }
            public float ANKER_Y { get { return Get<float>("ANKER_Y"); } set { Set("ANKER_Y", value); } }
            public int FELD_ART { get { return Get<int>("FELD_ART"); } set { Set("FELD_ART", value); } }
            public string FELD_NAME { get { return Get<string>("FELD_NAME"); } set { Set("FELD_NAME", value); } }
            public int KENNUNG_1 { get { return Get<int>("KENNUNG_1"); } set { Set("KENNUNG_1", value); } }
            public int KENNUNG_2 { get { return Get<int>("KENNUNG_2"); } set { Set("KENNUNG_2", value); } }
            public float LINK_X { get { return Get<float>("LINK_X"); } set { Set("LINK_X", value); } }
            public float LINK_Y { get { return Get<float>("LINK_Y"); } set { Set("LINK_Y", value); } }
            public int MASK_ID { get { return Get<int>("MASK_ID"); } set { Set("MASK_ID", value); } }
            public float MUSTER_H { get { return Get<float>("MUSTER_H"); } set { Set("MUSTER_H", value); } }
            public string MUSTER_TEXT { get { return Get<string>("MUSTER_TEXT"); } set { Set("MUSTER_TEXT", value); } }
            public float MUSTER_W { get { return Get<float>("MUSTER_W"); } set { Set("MUSTER_W", value); } }
            public float MUSTER_X { get { return Get<float>("MUSTER_X"); } set { Set("MUSTER_X", value); } }
            public float MUSTER_Y { get { return Get<float>("MUSTER_Y"); } set { Set("MUSTER_Y", value); } }
            public int REGEL_ID { get { return Get<int>("REGEL_ID"); } set { Set("REGEL_ID", value); } }
            public int VARIANTE { get { return Get<int>("VARIANTE"); } set { Set("VARIANTE", value); } }
            public string VORSCHLAG_UID { get { return Get<string>("VORSCHLAG_UID"); } set { Set("VORSCHLAG_UID", value); } }

            public bool IsANKER_HNull() { return IsNull("ANKER_H"); }
            public void SetANKER_HNull() { SetNull("ANKER_H"); }
            public bool IsANKER_TEXTNull() { return IsNull("ANKER_TEXT"); }
            public void SetANKER_TEXTNull() { SetNull("ANKER_TEXT"); }
            public bool IsANKER_WNull() { return IsNull("ANKER_W"); }
            public void SetANKER_WNull() { SetNull("ANKER_W"); }
            public bool IsANKER_XNull() { return IsNull("ANKER_X"); }
            public void SetANKER_XNull() { SetNull("ANKER_X"); }
            public bool IsANKER_YNull() { return IsNull("ANKER_Y"); }
            public void SetANKER_YNull() { SetNull("ANKER_Y"); }
            public bool IsFELD_ARTNull() { return IsNull("FELD_ART"); }
            public void SetFELD_ARTNull() { SetNull("FELD_ART"); }
            public bool IsFELD_NAMENull() { return IsNull("FELD_NAME"); }
            public void SetFELD_NAMENull() { SetNull("FELD_NAME"); }
            public bool IsKENNUNG_1Null() { return IsNull("KENNUNG_1"); }
            public void SetKENNUNG_1Null() { SetNull("KENNUNG_1"); }
            public bool IsKENNUNG_2Null() { return IsNull("KENNUNG_2"); }
            public void SetKENNUNG_2Null() { SetNull("KENNUNG_2"); }
            public bool IsLINK_XNull() { return IsNull("LINK_X"); }
            public void SetLINK_XNull() { SetNull("LINK_X"); }
            public bool IsLINK_YNull() { return IsNull("LINK_Y"); }
            public void SetLINK_YNull() { SetNull("LINK_Y"); }
            public bool IsMASK_IDNull() { return IsNull("MASK_ID"); }
            public void SetMASK_IDNull() { SetNull("MASK_ID"); }
            public bool IsMUSTER_HNull() { return IsNull("MUSTER_H"); }
            public void SetMUSTER_HNull() { SetNull("MUSTER_H"); }
            public bool IsMUSTER_TEXTNull() { return IsNull("MUSTER_TEXT"); }
            public void SetMUSTER_TEXTNull() { SetNull("MUSTER_TEXT"); }
            public bool IsMUSTER_WNull() { return IsNull("MUSTER_W"); }
            public void SetMUSTER_WNull() { SetNull("MUSTER_W"); }
            public bool IsMUSTER_XNull() { return IsNull("MUSTER_X"); }
            public void SetMUSTER_XNull() { SetNull("MUSTER_X"); }
            public bool IsMUSTER_YNull() { return IsNull("MUSTER_Y"); }
            public void SetMUSTER_YNull() { SetNull("MUSTER_Y"); }
            public bool IsREGEL_IDNull() { return IsNull("REGEL_ID"); }
            public void SetREGEL_IDNull() { SetNull("REGEL_ID"); }
            public bool IsVARIANTENull() { return IsNull("VARIANTE"); }
            public void SetVARIANTENull() { SetNull("VARIANTE"); }
            public bool IsVORSCHLAG_UIDNull() { return IsNull("VORSCHLAG_UID"); }
            public void SetVORSCHLAG_UIDNull() { SetNull("VORSCHLAG_UID"); }
        }

    }
}

namespace Dralalio.DB.DsMaskenRegelnTableAdapters
{
    public partial class SYS_MASKENTableAdapter : DbTableAdapter
    {
        public SYS_MASKENTableAdapter() : base("SYS_MASKEN") { }

        public virtual int FillByName(Dralalio.DB.DsMaskenRegeln.SYS_MASKENDataTable dataTable, string maskName, int kanzlei, int fibu)
        {
            return FillWhere(dataTable, "MASK_NAME = ? AND KANZLEI = ? AND FIBU = ?", maskName, kanzlei, fibu);
        }

        public virtual int FillByUCRuleARO(Dralalio.DB.DsMaskenRegeln.SYS_MASKENDataTable dataTable, string aro, int fibu)
        {
            return FillWhere(dataTable, "ARO = ? AND FIBU = ?", aro, fibu);
        }

        public virtual int FillByTemplateMaskType(Dralalio.DB.DsMaskenRegeln.SYS_MASKENDataTable dataTable, int fibu)
        {
            // Rule-set templates are the masks saved with ART RULE_TEMPLATE (UDRuleManager).
            return FillWhere(dataTable, "ART = ? AND FIBU = ?", (int)Dralalio.UACommonUD.Mask_Art.RULE_TEMPLATE, fibu);
        }

    }

    public partial class SYS_MASKEN_LIEFTableAdapter : DbTableAdapter
    {
        public SYS_MASKEN_LIEFTableAdapter() : base("SYS_MASKEN") { }

        public virtual int FillByMandant(Dralalio.DB.DsMaskenRegeln.SYS_MASKEN_LIEFDataTable dataTable, int fibu, int mandNr, int kanzlei, int betrieb)
        {
            // The masks of one mandant with the supplier (SA 2, Kreditor) each names, if the
            // mandant has it; NR, BEZEICHNUNG and FIBU come from the supplier and stay NULL without.
            return FillSql(dataTable, "SELECT M.MASK_NAME, M.KREDITOR, M.ART, M.LAST_EDITOR, M.LAST_UPDATE, L.NR, L.BEZEICHNUNG, L.FIBU FROM SYS_MASKEN M" +
                " LEFT JOIN LIEFERANTEN L ON L.NR = M.KREDITOR AND L.MANDNR = M.MANDANT AND L.KANZLEI = M.KANZLEI AND L.BETRIEBNR = ? AND L.SA = 2" +
                " WHERE M.FIBU = ? AND M.MANDANT = ? AND M.KANZLEI = ?", betrieb, fibu, mandNr, kanzlei);
        }

    }

    public partial class SYS_REGELNTableAdapter : DbTableAdapter
    {
        public SYS_REGELNTableAdapter() : base("SYS_REGELN") { }

        public virtual int FillByMask(Dralalio.DB.DsMaskenRegeln.SYS_REGELNDataTable dataTable, int maskId)
        {
            return FillWhere(dataTable, "MASK_ID = ?", maskId);
        }

        public virtual int FillByType(Dralalio.DB.DsMaskenRegeln.SYS_REGELNDataTable dataTable, int maskId, int feldArt)
        {
            return FillWhere(dataTable, "MASK_ID = ? AND FELD_ART = ?", maskId, feldArt);
        }

    }
}

// Callers inside namespace Dralalio write DsMaskenRegelnTableAdapters.X with only "using Dralalio.DB;";
// these names lead them to the same adapters.
namespace Dralalio.DsMaskenRegelnTableAdapters
{
    public class SYS_MASKENTableAdapter : Dralalio.DB.DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter { }
    public class SYS_MASKEN_LIEFTableAdapter : Dralalio.DB.DsMaskenRegelnTableAdapters.SYS_MASKEN_LIEFTableAdapter { }
    public class SYS_REGELNTableAdapter : Dralalio.DB.DsMaskenRegelnTableAdapters.SYS_REGELNTableAdapter { }
}
