using System;
using System.Data.Odbc;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Dralalio.Stellvertreter;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD;
using UAManagement.Archiv;
using UAManagement.Context;
using Xunit;

namespace Dralalio.Tests
{
    // The archived e-invoice header of a deleted client, a decimal index value in a German setup,
    // and a deputy period crossing midnight at a month's end. Runs on this machine's configuration
    // and database with rows of its own, removed afterwards.
    public sealed class ClientDeletionDecimalAndDeputyTests : IDisposable
    {
        readonly CBaseSystemContext _ctx = new CBaseSystemContext(null, null);
        readonly string _id = Guid.NewGuid().ToString("N").ToUpper();
        readonly int _mandNr = 90000000 + new Random().Next(1000000);

        OdbcConnection Open()
        {
            var con = new OdbcConnection(_ctx.ConContext.ConnStrUD);
            con.Open();
            return con;
        }

        static object Scalar(OdbcConnection con, string sql, string value)
        {
            var cmd = new OdbcCommand(sql, con);
            cmd.Parameters.AddWithValue("", value);
            return cmd.ExecuteScalar();
        }

        // Deleting a client with its archive also deletes the archived e-invoice header of its
        // documents.
        [Fact]
        public void DeletingAClientWithArchiveDeletesItsArchivedInvoiceHeader()
        {
            using (OdbcConnection con = Open())
            {
                var cmd = new OdbcCommand("INSERT INTO SYS_SUCHTAB (UID_THIS, ARO) VALUES (?, ?)", con);
                cmd.Parameters.AddWithValue("", _id);
                cmd.Parameters.AddWithValue("", string.Format("MANDANTEN:{0}:Rechnungen", _mandNr.ToString("00000000")));
                cmd.ExecuteNonQuery();
                cmd = new OdbcCommand("INSERT INTO SYS_XRECH_POSITIONHEADER_ARC (ID, INVOICENUMBER) VALUES (?, ?)", con);
                cmd.Parameters.AddWithValue("", _id);
                cmd.Parameters.AddWithValue("", "RE-4711");
                cmd.ExecuteNonQuery();
            }

            Mandant.KillMandant(_mandNr, new Dralalio.Context.CSystemContext(false).Data.Fibu, false, true);

            using (OdbcConnection con = Open())
                Assert.Equal(0L, Convert.ToInt64(Scalar(con, "SELECT COUNT(*) FROM SYS_XRECH_POSITIONHEADER_ARC WHERE ID = ?", _id)));
        }

        // In a German setup a decimal field entered as "1.5" keeps its amount: 1,5, not 15.
        [Fact]
        public void DecimalValueWithAPointKeepsItsAmountInAGermanSetup()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var idx = new CapIndexCollection(_ctx, _id, withSysDocIdx: true);
                idx.DocIndex.SetIndexField("Betrag", "1.5");
                var field = new Feldbeschreibung { szName = "Betrag", bDezimalWert = true };

                using (OdbcConnection con = Open())
                    CCapUDDocument.CompleteIndexWithDefaultValues("", null, idx, (int)_ctx.ConContext.Fibu, new[] { field }, con, null);

                Assert.Equal("1,5", idx.DocIndex.GetIndexField("Betrag"));
            }
            finally { Thread.CurrentThread.CurrentCulture = before; }
        }

        // A deputy period begun at 22:00 on the last day of a month and ended at 00:30 ends on the
        // first day of the next month.
        [Fact]
        public void EndAfterMidnightOnAMonthsLastDayEndsOnTheNextDay()
        {
            DateTime firstOfMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            DateTime lastDay = firstOfMonth.AddMonths(2).AddDays(-1);
            using (var form = new System.Windows.Forms.Form())
            {
                var ctrl = new TimeLineCtrl();
                form.Controls.Add(ctrl);
                ctrl.Initialize(lastDay.AddHours(22), lastDay.AddHours(23));

                var cbTimeEnd = (Infragistics.Win.UltraWinEditors.UltraComboEditor)typeof(TimeLineCtrl)
                    .GetField("cbTimeEnd", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ctrl);
                foreach (Infragistics.Win.ValueListItem item in cbTimeEnd.Items)
                    if ((TimeSpan)item.DataValue == new TimeSpan(0, 30, 0))
                        cbTimeEnd.SelectedItem = item;

                Assert.Equal(lastDay.AddDays(1).AddMinutes(30), ctrl.DateTimeEnd);
            }
        }

        public void Dispose()
        {
            using (OdbcConnection con = Open())
            {
                foreach (string sql in new[] { "DELETE FROM SYS_SUCHTAB WHERE UID_THIS = ?", "DELETE FROM SYS_XRECH_POSITIONHEADER_ARC WHERE ID = ?" })
                {
                    var cmd = new OdbcCommand(sql, con);
                    cmd.Parameters.AddWithValue("", _id);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
