// Added for the build: the typed DataSet JobDB, whose designer code (.xsd/.Designer.cs) is not in
// the snapshot. Tables, columns (with the types their values need), keys, relations and table
// adapters are the ones the callers use; the adapters read and write through the ODBC connection
// the callers hand them (DbSupport.cs in common_cs).
using System;
using System.Data;
using Dralalio.DB;

namespace UAServiceDS
{
    public partial class JobDB : DataSet
    {
        public JobDB()
        {
            DataSetName = "JobDB";
            Tables.Add(new FilesDataTable());
            Tables.Add(new JobsDataTable());
        }

        public FilesDataTable Files { get { return (FilesDataTable)Tables["Files"]; } }
        public JobsDataTable Jobs { get { return (JobsDataTable)Tables["Jobs"]; } }

        public partial class FilesDataTable : DbTable<FilesRow>
        {
            public FilesDataTable() : base("Files") { }

            protected override void InitColumns()
            {
                Col("ID", typeof(string));
                Col("Name", typeof(string));
                Col("Dir", typeof(string));
                Col("Hash", typeof(string));
                Key("ID");
            }

            public DataColumn IDColumn { get { return Columns["ID"]; } }
            public DataColumn NameColumn { get { return Columns["Name"]; } }
            public DataColumn DirColumn { get { return Columns["Dir"]; } }
            public DataColumn HashColumn { get { return Columns["Hash"]; } }

            public FilesRow NewFilesRow() { return (FilesRow)NewRow(); }
            public void AddFilesRow(FilesRow row) { Rows.Add(row); }
            public void RemoveFilesRow(FilesRow row) { Rows.Remove(row); }
            public FilesRow FindByID(string ID) { return FindWith(ID); }
        }

        public partial class FilesRow : DbRow
        {
            internal FilesRow(DataRowBuilder rb) : base(rb) { }

            public string ID { get { return Get<string>("ID"); } set { Set("ID", value); } }
            public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
            public string Dir { get { return Get<string>("Dir"); } set { Set("Dir", value); } }
            public string Hash { get { return Get<string>("Hash"); } set { Set("Hash", value); } }

            public bool IsIDNull() { return IsNull("ID"); }
            public void SetIDNull() { SetNull("ID"); }
            public bool IsNameNull() { return IsNull("Name"); }
            public void SetNameNull() { SetNull("Name"); }
            public bool IsDirNull() { return IsNull("Dir"); }
            public void SetDirNull() { SetNull("Dir"); }
            public bool IsHashNull() { return IsNull("Hash"); }
            public void SetHashNull() { SetNull("Hash"); }
        }

        public partial class JobsDataTable : DbTable<JobsRow>
        {
            public JobsDataTable() : base("Jobs") { }

            protected override void InitColumns()
            {
                Col("ID", typeof(string));
                Col("Absender", typeof(string));
                Col("Adressat", typeof(string));
                Col("AdressatArt", typeof(int));
                Col("BetriebNr", typeof(int));
                Col("ErstelltAm", typeof(System.DateTime));
                Col("ExtMetaData", typeof(string));
                Col("FolderGuid", typeof(string));
                Col("Kanzlei", typeof(int));
                Col("MandantNr", typeof(string));
                Col("NextWorkFlow", typeof(string));
                Col("Status", typeof(string));
                Col("WFInstanceID", typeof(string));
                Col("WFModul", typeof(int));
                Key("ID");
            }

            public DataColumn IDColumn { get { return Columns["ID"]; } }
            public DataColumn AbsenderColumn { get { return Columns["Absender"]; } }
            public DataColumn AdressatColumn { get { return Columns["Adressat"]; } }
            public DataColumn AdressatArtColumn { get { return Columns["AdressatArt"]; } }
            public DataColumn BetriebNrColumn { get { return Columns["BetriebNr"]; } }
            public DataColumn ErstelltAmColumn { get { return Columns["ErstelltAm"]; } }
            public DataColumn ExtMetaDataColumn { get { return Columns["ExtMetaData"]; } }
            public DataColumn FolderGuidColumn { get { return Columns["FolderGuid"]; } }
            public DataColumn KanzleiColumn { get { return Columns["Kanzlei"]; } }
            public DataColumn MandantNrColumn { get { return Columns["MandantNr"]; } }
            public DataColumn NextWorkFlowColumn { get { return Columns["NextWorkFlow"]; } }
            public DataColumn StatusColumn { get { return Columns["Status"]; } }
            public DataColumn WFInstanceIDColumn { get { return Columns["WFInstanceID"]; } }
            public DataColumn WFModulColumn { get { return Columns["WFModul"]; } }

            public JobsRow NewJobsRow() { return (JobsRow)NewRow(); }
            public void AddJobsRow(JobsRow row) { Rows.Add(row); }
            public void RemoveJobsRow(JobsRow row) { Rows.Remove(row); }
            public JobsRow FindByID(string ID) { return FindWith(ID); }
        }

        public partial class JobsRow : DbRow
        {
            internal JobsRow(DataRowBuilder rb) : base(rb) { }

            public string ID { get { return Get<string>("ID"); } set { Set("ID", value); } }
            public string Absender { get { return Get<string>("Absender"); } set { Set("Absender", value); } }
            public string Adressat { get { return Get<string>("Adressat"); } set { Set("Adressat", value); } }
            public int AdressatArt { get { return Get<int>("AdressatArt"); } set { Set("AdressatArt", value); } }
            public int BetriebNr { get { return Get<int>("BetriebNr"); } set { Set("BetriebNr", value); } }
            public System.DateTime ErstelltAm { get { return Get<System.DateTime>("ErstelltAm"); } set { Set("ErstelltAm", value); } }
            public string ExtMetaData { get { return Get<string>("ExtMetaData"); } set { Set("ExtMetaData", value); } }
            public string FolderGuid { get { return Get<string>("FolderGuid"); } set { Set("FolderGuid", value); } }
            public int Kanzlei { get { return Get<int>("Kanzlei"); } set { Set("Kanzlei", value); } }
            public string MandantNr { get { return Get<string>("MandantNr"); } set { Set("MandantNr", value); } }
            public string NextWorkFlow { get { return Get<string>("NextWorkFlow"); } set { Set("NextWorkFlow", value); } }
            public string Status { get { return Get<string>("Status"); } set { Set("Status", value); } }
            public string WFInstanceID { get { return Get<string>("WFInstanceID"); } set { Set("WFInstanceID", value); } }
            public int WFModul { get { return Get<int>("WFModul"); } set { Set("WFModul", value); } }

            public bool IsIDNull() { return IsNull("ID"); }
            public void SetIDNull() { SetNull("ID"); }
            public bool IsAbsenderNull() { return IsNull("Absender"); }
            public void SetAbsenderNull() { SetNull("Absender"); }
            public bool IsAdressatNull() { return IsNull("Adressat"); }
            public void SetAdressatNull() { SetNull("Adressat"); }
            public bool IsAdressatArtNull() { return IsNull("AdressatArt"); }
            public void SetAdressatArtNull() { SetNull("AdressatArt"); }
            public bool IsBetriebNrNull() { return IsNull("BetriebNr"); }
            public void SetBetriebNrNull() { SetNull("BetriebNr"); }
            public bool IsErstelltAmNull() { return IsNull("ErstelltAm"); }
            public void SetErstelltAmNull() { SetNull("ErstelltAm"); }
            public bool IsExtMetaDataNull() { return IsNull("ExtMetaData"); }
            public void SetExtMetaDataNull() { SetNull("ExtMetaData"); }
            public bool IsFolderGuidNull() { return IsNull("FolderGuid"); }
            public void SetFolderGuidNull() { SetNull("FolderGuid"); }
            public bool IsKanzleiNull() { return IsNull("Kanzlei"); }
            public void SetKanzleiNull() { SetNull("Kanzlei"); }
            public bool IsMandantNrNull() { return IsNull("MandantNr"); }
            public void SetMandantNrNull() { SetNull("MandantNr"); }
            public bool IsNextWorkFlowNull() { return IsNull("NextWorkFlow"); }
            public void SetNextWorkFlowNull() { SetNull("NextWorkFlow"); }
            public bool IsStatusNull() { return IsNull("Status"); }
            public void SetStatusNull() { SetNull("Status"); }
            public bool IsWFInstanceIDNull() { return IsNull("WFInstanceID"); }
            public void SetWFInstanceIDNull() { SetNull("WFInstanceID"); }
            public bool IsWFModulNull() { return IsNull("WFModul"); }
            public void SetWFModulNull() { SetNull("WFModul"); }
        }

    }
}
