using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.UACommonUD.FileConnectors.Datev.Models;
using UAManagement.Capture;
using Xunit;

namespace Dralalio.Tests
{
    // The checks before a DATEV "Unternehmen online" export (CDatevXMLonline_Helper): the size
    // warnings the thumbnail control (037 UAThmbCtrl) shows for a stack, folders or documents, and
    // the booking-period check over the 'Datum' index. Runs on this machine's configuration and
    // database (config/install.sh, db/create.sh) with rows of its own, removed afterwards; the
    // connection and the export format come from the system context, as the control takes them.
    public sealed class DatevOnlineCheckTests : IDisposable
    {
        const long MB = 1024 * 1024;

        readonly CSystemContext _sc = new CSystemContext(false);
        readonly string _p = "t" + Guid.NewGuid().ToString("N").Substring(0, 10) + "-";
        readonly OdbcConnection _con;
        bool _indexRows;

        public DatevOnlineCheckTests()
        {
            _con = new OdbcConnection(Conn);
            _con.Open();
        }

        string Conn { get { return _sc.Data.DBContext.ConnStrUD; } }

        string Id(string name) { return _p + name; }

        void Exec(string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, _con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                cmd.ExecuteNonQuery();
            }
        }

        void Stack(string stack, params string[] folders)
        {
            Exec("insert into SYS_STAPEL (ID, NAME) values (?, ?)", Id(stack), stack);
            foreach (string f in folders)
                Exec("insert into SYS_MAPPEN (ID, NAME, STAPEL_ID) values (?, ?, ?)", Id(f), f, Id(stack));
        }

        // A document (bundle) of the folder; signal 3 = green; one page per file size given,
        // each with its file (ART 0 = the document file).
        void Doc(string doc, string folder, int signal, int exportedFibu, params long[] fileSizes)
        {
            Exec("insert into SYS_DMS_HEFT (ID, NAME, MAPPEN_ID, SIGNAL_STATE, STAT_EXP_FIBU) values (?, ?, ?, ?, ?)",
                Id(doc), doc, Id(folder), signal, exportedFibu);
            for (int i = 0; i < fileSizes.Length; i++)
            {
                string page = Id(doc + "-p" + i);
                Exec("insert into SYS_DMS_PAGES (SYS_ID, HEFT_ID, POS) values (?, ?, ?)", page, Id(doc), i);
                Exec("insert into SYS_DMS_DOC (SYS_ID, PAGE_ID, HEFT_ID, ART, FILESIZE) values (?, ?, ?, 0, ?)",
                    Id(doc + "-d" + i), page, Id(doc), fileSizes[i]);
            }
        }

        void Index(string doc, string datum, string beleg)
        {
            Exec("insert into SYS_INDEX (HEFT_ID, NAME, WERT) values (?, 'Datum', ?)", Id(doc), datum);
            _indexRows = true;
            Exec("insert into SYS_INDEX (HEFT_ID, NAME, WERT) values (?, 'Belegfeld 1', ?)", Id(doc), beleg);
        }

        public void Dispose()
        {
            string like = _p + "%";
            Exec("delete from SYS_DMS_DOC where SYS_ID like ?", like);
            Exec("delete from SYS_DMS_PAGES where SYS_ID like ?", like);
            Exec("delete from SYS_DMS_HEFT where ID like ?", like);
            Exec("delete from SYS_MAPPEN where ID like ?", like);
            Exec("delete from SYS_STAPEL where ID like ?", like);
            if (_indexRows)
                Exec("delete from SYS_INDEX where HEFT_ID like ?", like);
            _con.Dispose();
        }

        static string Line(string name, string id) { return "'" + name + "' (ID: " + id + ")"; }

        [Fact]
        public void StackWarningNamesTheGreenUnexportedDocumentsAboveThePackageSizeOfTheFormat()
        {
            Stack("s", "f");
            Stack("other", "of");
            Doc("big", "f", 3, 0, 60 * MB, 50 * MB);
            Doc("small", "f", 3, 0, 90 * MB);
            Doc("exported", "f", 3, 1, 200 * MB);
            Doc("yellow", "f", 2, 0, 200 * MB);
            Doc("elsewhere", "of", 3, 0, 200 * MB);
            int version = _sc.Data.DATEV_UO_Version;

            string msg = CDatevXMLonline_Helper.GetWarningMsg4Stack(Id("s"), Conn, version);

            Assert.Equal(6, version);
            Assert.Equal(string.Format("Die Auswahl beinhaltet Heftung(en) deren Datengröße 100 MB übersteigt:{0}{1}{0}",
                Environment.NewLine, Line("big", Id("big"))), msg);
        }

        [Fact]
        public void DocumentWarningUses20MBUpToFormat5And100MBFromFormat6()
        {
            Stack("s", "f");
            Doc("d", "f", 3, 0, 50 * MB);
            string[] ids = { Id("d") };

            string msg5 = CDatevXMLonline_Helper.GetWarningMsg4DocArr(ids, Conn, 5);

            Assert.Contains("20 MB", msg5);
            Assert.Contains(Line("d", Id("d")), msg5);
            Assert.Equal("", CDatevXMLonline_Helper.GetWarningMsg4DocArr(ids, Conn, 6));
        }

        [Fact]
        public void FolderWarningCoversEveryFolderAndStopsAfterSixDocuments()
        {
            Stack("s", "f1", "f2");
            Doc("a", "f1", 3, 0, 150 * MB);
            for (int i = 0; i < 6; i++)
                Doc("b" + i, "f2", 3, 0, 150 * MB);

            string msg = CDatevXMLonline_Helper.GetWarningMsg4FolderArr(new[] { Id("f1"), Id("f2") }, Conn, 6);

            string[] lines = msg.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("Die Auswahl beinhaltet Heftung(en) deren Datengröße 100 MB", lines[0]);
            Assert.Equal(Line("a", Id("a")), lines[1]);
            Assert.Equal(6, lines.Count(l => l.Contains("(ID: ")));
            Assert.Equal("...", lines.Last());
        }

        // Stack s: folders f1 (h1 in March, h3 in March but already exported) and f2 (h2 in
        // April); stack t: folder f3 (h4 in March).
        void PeriodRows()
        {
            Stack("s", "f1", "f2");
            Stack("t", "f3");
            Doc("h1", "f1", 3, 0);
            Doc("h3", "f1", 3, 1);
            Doc("h2", "f2", 3, 0);
            Doc("h4", "f3", 3, 0);
            Index("h1", "2024-03-15", "RE100");
            Index("h3", "2024-03-01", "RE300");
            Index("h2", "2024-04-02", "RE200");
            Index("h4", "2024-03-20", "RE400");
        }

        static string Entries(List<DatevExportCheckPeriodEntry> list)
        {
            return string.Join(";", list.Select(e => e.HeftId + "|" + e.Datum + "|" + e.Belegnummer).OrderBy(s => s));
        }

        [Fact]
        public void StackPeriodCheckSplitsTheStacksUnexportedDocumentsByMonth()
        {
            PeriodRows();

            var within = CDatevXMLonline_Helper.GetListDatevExports(new List<string> { Id("s") }, NodeType.STAPEL, 32024, false, Conn);
            var beyond = CDatevXMLonline_Helper.GetListDatevExports(new List<string> { Id("s") }, NodeType.STAPEL, 32024, true, Conn);

            Assert.Equal(Id("h1") + "|2024-03-15|RE100", Entries(within));
            Assert.Equal(Id("h2") + "|2024-04-02|RE200", Entries(beyond));
        }

        [Fact]
        public void FolderAndDocumentPeriodChecksTakeEveryGivenId()
        {
            PeriodRows();

            var folders = CDatevXMLonline_Helper.GetListDatevExports(new List<string> { Id("f2"), Id("f3") }, NodeType.MAPPE, 32024, false, Conn);
            var docs = CDatevXMLonline_Helper.GetListDatevExports(new List<string> { Id("h1"), Id("h2"), Id("h3") }, NodeType.HEFTUNG, 122024, true, Conn);

            Assert.Equal(Id("h4") + "|2024-03-20|RE400", Entries(folders));
            Assert.Equal(Id("h1") + "|2024-03-15|RE100;" + Id("h2") + "|2024-04-02|RE200", Entries(docs));
        }
    }
}
