using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.UACommonUD.FileConnectors.Datev.Models;
using Tests.Shared;
using UAManagement.Capture;
using Xunit;

namespace OwnCode.Tests
{
    // The export classes of UACommonUD and the reload of a stack. Runs on this machine's
    // configuration and database with rows and folders of its own, removed afterwards.
    public class UACommonUDExportTests
    {
        internal static void Sql(OdbcConnection con, string sql, params object[] values)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                cmd.ExecuteNonQuery();
            }
        }

        internal static object Scalar(OdbcConnection con, string sql, params object[] values)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                return cmd.ExecuteScalar();
            }
        }

        // The booking-period check of a DATEV export lists a document with its receipt number and
        // its date, also when the receipt number holds a hyphen.
        [Fact]
        public void PeriodCheckKeepsAReceiptNumberWithAHyphen()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            string conn = sc.Data.DBContext.ConnStrUD;
            string heft = Guid.NewGuid().ToString("N").ToUpper();
            using (OdbcConnection con = new OdbcConnection(conn))
            {
                con.Open();
                try
                {
                    Sql(con, "insert into SYS_DMS_HEFT (ID, NAME, MAPPEN_ID, SIGNAL_STATE, STAT_EXP_FIBU) values (?, 'Rechnung', ?, 3, 0)", heft, heft + "M");
                    Sql(con, "insert into SYS_INDEX (HEFT_ID, NAME, WERT) values (?, 'Datum', '2024-03-15')", heft);
                    Sql(con, "insert into SYS_INDEX (HEFT_ID, NAME, WERT) values (?, 'Belegfeld 1', 'RE-2024-100')", heft);

                    List<DatevExportCheckPeriodEntry> within = CDatevXMLonline_Helper.GetListDatevExports(new List<string> { heft }, NodeType.HEFTUNG, 32024, false, conn);

                    DatevExportCheckPeriodEntry entry = Assert.Single(within);
                    Assert.Equal("RE-2024-100", entry.Belegnummer);
                    Assert.Equal("2024-03-15", entry.Datum);
                }
                finally
                {
                    Sql(con, "delete from SYS_INDEX where HEFT_ID = ?", heft);
                    Sql(con, "delete from SYS_DMS_HEFT where ID = ?", heft);
                }
            }
        }

        // A folder exported for the archive package whose XML file cannot be written leaves its
        // document unexported and unlocked, so a later run exports it.
        [Fact]
        public void ArchivePackageThatCannotBeWrittenLeavesItsDocumentUnexported()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            CStackManager manager = new CStackManager(sc, uc, mc, UniarchModul.UD);
            CStack stack = new CStack("", "Stapel", "", UniarchModul.UD, 0, manager);
            stack.IsStructLoaded = true;
            manager.Add(stack, true);
            CFolder folder = new CFolder("", "Mappe", stack.Guid, 0, stack);
            string heft = Guid.NewGuid().ToString("N").ToUpper();
            string dir = Path.Combine(Path.GetTempPath(), heft);
            // a folder in the place of the package file: writing Export.xml fails
            Directory.CreateDirectory(Path.Combine(dir, "Export.xml"));
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    stack.AddFolder(folder, -1);
                    // an invoice booked on a creditor, saved as the entry mask saves it
                    UDDocIndex booking = new UDDocIndex(sc);
                    booking.SetIndexField("Konto", "70001");
                    booking.Refresh_SYS_BU_MAIN_Row();
                    Assert.True(booking.SaveToDB(sc, heft));
                    CCapUDDocument doc = new CCapUDDocument(heft, "Rechnung", folder, UniarchModul.UD, 1);
                    folder.AddDocument(doc, -1);
                    doc.SignalLightState = ThumbSLightState.GREEN;
                    CExportXMLAllArc exporter = new CExportXMLAllArc(sc, uc, dir, false, true, 1, 0, 0);

                    Assert.False(exporter.ExpFolder(folder));

                    // the document was taken into the package that could not be written
                    Assert.Equal(1, exporter.Data.Tables["DOCUMENTS"].Rows.Count);
                    Assert.NotEqual(ExportingState.DMS_EXPORTED, doc.ExportStatus);
                    Assert.Equal(0, Convert.ToInt32(Scalar(con, "select STAT_EXP_DMS from SYS_DMS_HEFT where ID = ?", heft)));
                    Assert.Equal(0, Convert.ToInt32(Scalar(con, "select STAT_GESP from SYS_DMS_HEFT where ID = ?", heft)));
                }
                finally
                {
                    UDDocIndex.Delete(heft, sc, con);
                    Sql(con, "delete from SYS_DMS_HEFT where ID = ?", heft);
                    Sql(con, "delete from SYS_MAPPEN where ID = ?", folder.Guid);
                    Sql(con, "delete from SYS_STAPEL where ID = ?", stack.Guid);
                    Directory.Delete(dir, true);
                }
            }
        }

        // A single folder exported as a zip file leaves no working folder behind.
        [Fact]
        public void ZipExportOfAFolderRemovesItsWorkingFolder()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N").ToUpper());
            string target = Path.Combine(root, "Ziel"), work = Path.Combine(root, "Arbeit");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // the zip file is named with the time in the users' German form
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                CExportZip exporter = new CExportZip(target, work, true, false, false, false, EXPORT_TYPE.ORG, false, false, uc);

                Assert.True(exporter.ExpFolder(new CFolder("", "Mappe", "", 0, null)));

                Assert.True(File.Exists(exporter.ZipFile));
                Assert.False(Directory.Exists(work), "working folder left behind: " + work);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Directory.Delete(root, true);
            }
        }

        // A stack whose folder row has no folder type fails to load; afterwards it no longer holds
        // back its change messages.
        [Fact]
        public void StackThatFailsToLoadReportsItsChangesAgain()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            CStackManager manager = new CStackManager(sc, uc, mc, UniarchModul.UD);
            CStack stack = new CStack("", "Stapel", "", UniarchModul.UD, 0, manager);
            manager.Add(stack, true);
            string folder = Guid.NewGuid().ToString("N").ToUpper();
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    Sql(con, "insert into SYS_MAPPEN (ID, STAPEL_ID, NAME, POS, ERROR_FLAG) values (?, ?, 'Mappe', 1, 0)", folder, stack.Guid);

                    Assert.ThrowsAny<Exception>(() => stack.Reload());

                    Assert.False(stack.SuspressMessage);
                }
                finally
                {
                    Sql(con, "delete from SYS_MAPPEN where ID = ?", folder);
                    Sql(con, "delete from SYS_STAPEL where ID = ?", stack.Guid);
                }
            }
        }
    }
}
