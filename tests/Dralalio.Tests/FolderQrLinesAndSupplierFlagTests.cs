using System;
using System.Data.Odbc;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.CAbgleich;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.Fibu;
using Xunit;

namespace Dralalio.Tests
{
    // A folder moved within its stack, the payment QR lines of a copied document, and the
    // problem flag of a supplier account. Runs on this machine's configuration and database with
    // rows of its own, removed afterwards.
    public sealed class FolderQrLinesAndSupplierFlagTests : IDisposable
    {
        readonly CBaseSystemContext _ctx = new CBaseSystemContext(null, null);
        readonly string _id = Guid.NewGuid().ToString("N").ToUpper();
        readonly long _nr = 700000000L + new Random().Next(1000000);

        OdbcConnection Open()
        {
            var con = new OdbcConnection(_ctx.ConContext.ConnStrUD);
            con.Open();
            return con;
        }

        // A folder moved to a later position of its own stack lands there, as Move reports.
        [Fact]
        public void FolderMovedBackInItsStackLandsAtTheGivenPosition()
        {
            using (OdbcConnection con = Open())
            {
                FolderInfo a = Folder.Create("A", "SU", FolderTypes.NORMAL, "", _id, "", "", con);
                FolderInfo b = Folder.Create("B", "SU", FolderTypes.NORMAL, "", _id, "", "", con);
                FolderInfo c = Folder.Create("C", "SU", FolderTypes.NORMAL, "", _id, "", "", con);

                FolderInfo moved = Folder.Move(a, _id, 3, con);

                Assert.Equal(3, moved.POS);
                Assert.Equal(new[] { 1, 2, 3 }, new[] { Folder.GetById(b.ID, con).POS, Folder.GetById(c.ID, con).POS, Folder.GetById(a.ID, con).POS });
            }
        }

        // Copying a document copies its payment QR lines to the copy.
        [Fact]
        public void QrLinesOfACopiedDocumentAreCopied()
        {
            using (OdbcConnection con = Open())
            {
                UDDocEPCQRInfo info;
                Assert.True(UDDocEPCQR.Insert(false, _id, out info, con, "BCD", "002", "1", "SCT", "", "Elektro Blitz GmbH",
                    "DE02120300000000202051", "EUR123.45", "", "", "RE-4711").Result);

                Assert.True(UDDocEPCQR.DB_CopyTo(false, _id, _id + "K", con).Result);

                var cmd = new OdbcCommand("select Z06 from SYS_EPCQR where HEFT_ID = ?", con);
                cmd.Parameters.AddWithValue("", _id + "K");
                Assert.Equal("Elektro Blitz GmbH", cmd.ExecuteScalar());
            }
        }

        // A supplier account built with its number gets the problem flag set.
        [Fact]
        public void ProblemFlagIsSetOnASupplierAccount()
        {
            var abgleich = new CKontenAbgleich();
            Assert.True(abgleich.Login(""));
            Assert.True(abgleich.Open());
            try
            {
                var k = new CKAPersonenkonto(1, 0, (UAManagement.Helpers.FIBUState)(int)_ctx.ConContext.Fibu, 0, _nr, KontoTyp.Kreditor);
                Assert.True(abgleich.AddPersonenKonto(k));

                Assert.Equal(1, abgleich.SetProblemLieferantFlag(k, true));
                Assert.True(abgleich.GetProblemLieferantFlag(k));
            }
            finally { abgleich.Close(); }
        }

        public void Dispose()
        {
            using (OdbcConnection con = Open())
            {
                foreach (string sql in new[] { "DELETE FROM SYS_MAPPEN WHERE STAPEL_ID LIKE ?", "DELETE FROM SYS_EPCQR WHERE HEFT_ID LIKE ?" })
                {
                    var cmd = new OdbcCommand(sql, con);
                    cmd.Parameters.AddWithValue("", _id + "%");
                    cmd.ExecuteNonQuery();
                }
                var del = new OdbcCommand("DELETE FROM LIEFERANTEN WHERE NR = ?", con);
                del.Parameters.AddWithValue("", _nr);
                del.ExecuteNonQuery();
            }
        }
    }
}
