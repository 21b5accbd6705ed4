// Added for the build: the typed DataSet DsJobs, whose designer code (.xsd/.Designer.cs) is not in
// the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs). The deputy queries (FillByStellvertreter...)
// follow the job-list query of UAWebCommon JobAccess, whose parameters they take in the same order.
using System;
using System.Data;
using Dralalio.DB;

namespace UAServiceDS
{
    public partial class DsJobs : DataSet
    {
        public DsJobs()
        {
            DataSetName = "DsJobs";
            Tables.Add(new SYS_DMS_JOBSDataTable());
        }

        public SYS_DMS_JOBSDataTable SYS_DMS_JOBS { get { return (SYS_DMS_JOBSDataTable)Tables["SYS_DMS_JOBS"]; } }

        public partial class SYS_DMS_JOBSDataTable : DbTable<SYS_DMS_JOBSRow>
        {
            public SYS_DMS_JOBSDataTable() : base("SYS_DMS_JOBS") { }

            protected override void InitColumns()
            {
                Col("An", typeof(string));
                Col("BetriebNr", typeof(int));
                Col("EmpfaengerArt", typeof(int));
                Col("Erstellt", typeof(System.DateTime));
                Col("FolderID", typeof(string));
                Col("ID", typeof(string));
                Col("Kanzlei", typeof(int));
                Col("MandNr", typeof(int));
                Col("NEXTWORKFLOW", typeof(string));
                Col("SERVERTYP", typeof(int));
                Col("SOURCEMODUL", typeof(string));
                Col("UserId", typeof(string));
                Col("WF_ID", typeof(string));
                Col("WfModul", typeof(int));
                Col("Info", typeof(string));
                Col("CompanyId", typeof(string));
                Col("ZielARO", typeof(string));
                Col("Status", typeof(int));
                Col("Betreff", typeof(string));
                Col("SECURITYTOKEN", typeof(string));
                Col("WFCOMPLETEDSTATUS", typeof(string));
                Col("SERVER_ID", typeof(string));
            }

            public DataColumn AnColumn { get { return Columns["An"]; } }
            public DataColumn BetriebNrColumn { get { return Columns["BetriebNr"]; } }
            public DataColumn EmpfaengerArtColumn { get { return Columns["EmpfaengerArt"]; } }
            public DataColumn ErstelltColumn { get { return Columns["Erstellt"]; } }
            public DataColumn FolderIDColumn { get { return Columns["FolderID"]; } }
            public DataColumn IDColumn { get { return Columns["ID"]; } }
            public DataColumn KanzleiColumn { get { return Columns["Kanzlei"]; } }
            public DataColumn MandNrColumn { get { return Columns["MandNr"]; } }
            public DataColumn NEXTWORKFLOWColumn { get { return Columns["NEXTWORKFLOW"]; } }
            public DataColumn SERVERTYPColumn { get { return Columns["SERVERTYP"]; } }
            public DataColumn SOURCEMODULColumn { get { return Columns["SOURCEMODUL"]; } }
            public DataColumn UserIdColumn { get { return Columns["UserId"]; } }
            public DataColumn WF_IDColumn { get { return Columns["WF_ID"]; } }
            public DataColumn WfModulColumn { get { return Columns["WfModul"]; } }

            public SYS_DMS_JOBSRow NewSYS_DMS_JOBSRow() { return (SYS_DMS_JOBSRow)NewRow(); }
            public void AddSYS_DMS_JOBSRow(SYS_DMS_JOBSRow row) { Rows.Add(row); }
            public void RemoveSYS_DMS_JOBSRow(SYS_DMS_JOBSRow row) { Rows.Remove(row); }
        }

        public partial class SYS_DMS_JOBSRow : DbRow
        {
            internal SYS_DMS_JOBSRow(DataRowBuilder rb) : base(rb) { }

            public string An { get { return Get<string>("An"); } set { Set("An", value); } }
            public int BetriebNr { get { return Get<int>("BetriebNr"); } set { Set("BetriebNr", value); } }
            public int EmpfaengerArt { get { return Get<int>("EmpfaengerArt"); } set { Set("EmpfaengerArt", value); } }
            public System.DateTime Erstellt { get { return Get<System.DateTime>("Erstellt"); } set { Set("Erstellt", value); } }
            public string FolderID { get { return Get<string>("FolderID"); } set { Set("FolderID", value); } }
            public string ID { get { return Get<string>("ID"); } set { Set("ID", value); } }
            public int Kanzlei { get { return Get<int>("Kanzlei"); } set { Set("Kanzlei", value); } }
            public int MandNr { get { return Get<int>("MandNr"); } set { Set("MandNr", value); } }
            public string NEXTWORKFLOW { get { return Get<string>("NEXTWORKFLOW"); } set { Set("NEXTWORKFLOW", value); } }
            public int SERVERTYP { get { return Get<int>("SERVERTYP"); } set { Set("SERVERTYP", value); } }
            public string SOURCEMODUL { get { return Get<string>("SOURCEMODUL"); } set { Set("SOURCEMODUL", value); } }
            public string UserId { get { return Get<string>("UserId"); } set { Set("UserId", value); } }
            public string WF_ID { get { return Get<string>("WF_ID"); } set { Set("WF_ID", value); } }
            public int WfModul { get { return Get<int>("WfModul"); } set { Set("WfModul", value); } }

            public bool IsAnNull() { return IsNull("An"); }
            public void SetAnNull() { SetNull("An"); }
            public bool IsBetriebNrNull() { return IsNull("BetriebNr"); }
            public void SetBetriebNrNull() { SetNull("BetriebNr"); }
            public bool IsEmpfaengerArtNull() { return IsNull("EmpfaengerArt"); }
            public void SetEmpfaengerArtNull() { SetNull("EmpfaengerArt"); }
            public bool IsErstelltNull() { return IsNull("Erstellt"); }
            public void SetErstelltNull() { SetNull("Erstellt"); }
            public bool IsFolderIDNull() { return IsNull("FolderID"); }
            public void SetFolderIDNull() { SetNull("FolderID"); }
            public bool IsIDNull() { return IsNull("ID"); }
            public void SetIDNull() { SetNull("ID"); }
            public bool IsKanzleiNull() { return IsNull("Kanzlei"); }
            public void SetKanzleiNull() { SetNull("Kanzlei"); }
            public bool IsMandNrNull() { return IsNull("MandNr"); }
            public void SetMandNrNull() { SetNull("MandNr"); }
            public bool IsNEXTWORKFLOWNull() { return IsNull("NEXTWORKFLOW"); }
            public void SetNEXTWORKFLOWNull() { SetNull("NEXTWORKFLOW"); }
            public bool IsSERVERTYPNull() { return IsNull("SERVERTYP"); }
            public void SetSERVERTYPNull() { SetNull("SERVERTYP"); }
            public bool IsSOURCEMODULNull() { return IsNull("SOURCEMODUL"); }
            public void SetSOURCEMODULNull() { SetNull("SOURCEMODUL"); }
            public bool IsUserIdNull() { return IsNull("UserId"); }
            public void SetUserIdNull() { SetNull("UserId"); }
            public bool IsWF_IDNull() { return IsNull("WF_ID"); }
            public void SetWF_IDNull() { SetNull("WF_ID"); }
            public bool IsWfModulNull() { return IsNull("WfModul"); }
            public void SetWfModulNull() { SetNull("WfModul"); }
        }

    }
}

namespace UAServiceDS.DsJobsTableAdapters
{
    public partial class SYS_DMS_JOBSTableAdapter : DbTableAdapter
    {
        public SYS_DMS_JOBSTableAdapter() : base("SYS_DMS_JOBS") { }

        // The job list of a user with his deputies, the query of UAWebCommon JobAccess: jobs of
        // the method's module (WFMODUL as the filing steps write the storage type: UD 0, UC 1,
        // REB 2) and of the server type the caller gives (SERVERTYP) addressed to the user (1),
        // to a group of his (2), to a user he deputises for (3) or to a group that deputises (4)
        // within the deputy period, or to a group whose member he deputises for (5). The
        // FIBU-bound forms keep to the mandants the user may see (MANDANTENRECHTE).
        private const string Joins =
            " LEFT JOIN SYS_BENUTZER_STELLVERTRETER SB ON SB.KUERZEL = J.AN" +
            " LEFT JOIN GRPBEN SG ON SG.GRPNAME = SB.NAME" +
            " LEFT JOIN GRPBEN GD ON GD.GRPNAME = J.AN" +
            " LEFT JOIN SYS_BENUTZER_STELLVERTRETER GDS ON GDS.KUERZEL = GD.BENKUERZEL" +
            " LEFT JOIN GRPBEN GDSG ON GDSG.GRPNAME = GDS.NAME";

        private const string Addressed =
            " AND J.SERVERTYP = ? AND (J.AN = ? OR GD.BENKUERZEL = ?" +
            " OR ((SB.NAME = ? OR SG.BENKUERZEL = ?) AND SB.BEGINDATE <= ? AND SB.ENDDATE >= ?)" +
            " OR ((GDS.NAME = ? OR GDSG.BENKUERZEL = ?) AND GDS.BEGINDATE <= ? AND GDS.ENDDATE >= ?))";

        private const string WithRights =
            "SELECT DISTINCT J.* FROM SYS_DMS_JOBS J" +
            " INNER JOIN MANDANTENRECHTE MR ON J.MANDNR = MR.MANDANT AND J.KANZLEI = MR.KANZLEI AND MR.FIBU = ? AND MR.KUERZEL = ?" +
            Joins + " WHERE MR.KUERZEL = ? AND J.WFMODUL = ";

        public virtual int FillByStellvertreterResultModulUD(UAServiceDS.DsJobs.SYS_DMS_JOBSDataTable dataTable, int fibu, string kuerzelRights, string kuerzel, int modul, string an, string grpBenKuerzel, string name1, string benKuerzel1, System.DateTime begin1, System.DateTime end1, string name2, string benKuerzel2, System.DateTime begin2, System.DateTime end2)
        {
            return FillSql(dataTable, WithRights + "0" + Addressed, fibu, kuerzelRights, kuerzel, modul, an, grpBenKuerzel, name1, benKuerzel1, begin1, end1, name2, benKuerzel2, begin2, end2);
        }

        public virtual int FillByStellvertreterModulREB(UAServiceDS.DsJobs.SYS_DMS_JOBSDataTable dataTable, int fibu, string kuerzelRights, string kuerzel, int modul, string an, string grpBenKuerzel, string name1, string benKuerzel1, System.DateTime begin1, System.DateTime end1, string name2, string benKuerzel2, System.DateTime begin2, System.DateTime end2)
        {
            return FillSql(dataTable, WithRights + "2" + Addressed, fibu, kuerzelRights, kuerzel, modul, an, grpBenKuerzel, name1, benKuerzel1, begin1, end1, name2, benKuerzel2, begin2, end2);
        }

        public virtual int FillByStellvertreterModulUC(UAServiceDS.DsJobs.SYS_DMS_JOBSDataTable dataTable, int modul, string an, string grpBenKuerzel, string name1, string benKuerzel1, System.DateTime begin1, System.DateTime end1, string name2, string benKuerzel2, System.DateTime begin2, System.DateTime end2)
        {
            return FillSql(dataTable, "SELECT DISTINCT J.* FROM SYS_DMS_JOBS J" + Joins + " WHERE J.WFMODUL = 1" + Addressed, modul, an, grpBenKuerzel, name1, benKuerzel1, begin1, end1, name2, benKuerzel2, begin2, end2);
        }
    }
}
