using System;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Archiv;
using UAManagement.Fibu;
using Xunit;

namespace UAManagement.Tests
{
    // The folders of a base folder created for every client without granting rights
    // (Archiv/MandFolderSync) and the deletion of a client's cost centres of one Fibu
    // (Fibu/CKostenStelle), on the database of db/create.sh with a client number of their own,
    // whose rows are removed afterwards.
    public class ClientFolderAndCostCentreTests
    {
        const int Client = 4755;

        // a client folder that cannot be created (its field "Betrag" is text, while the invoice
        // folder of the archive has "Betrag" as an amount) is reported also when no rights are set
        [Fact]
        public void FailedClientFolderIsReportedWithoutRights()
        {
            const string aro = "MANDANTEN:00004755:LIEFERSCHEINE";
            using (var con = new OdbcConnection(BundleGroupAndDownloadTests.ConnStrUD()))
            {
                con.Open();
                bool archiveExisted = Convert.ToInt32(BundleGroupAndDownloadTests.Scalar(con, "select count(*) from ARCHIVE where ANAME = 'MANDANTEN'")) > 0;
                try
                {
                    BundleGroupAndDownloadTests.Scalar(con, "insert into MANDANTEN (MANDANTENNR, KANZLEI, FIBU, BESCHR) values (?, 0, ?, 'Mandant 4755')", Client, (int)FIBU.INTEGRA);
                    var basis = new OrdnerInfo { Id = "MANDANTEN:BASISREGAL:LIEFERSCHEINE", ANAME = "MANDANTEN", RNAME = "BASISREGAL", ONAME = "LIEFERSCHEINE", Name = "Lieferscheine" };
                    basis.Felder = new[] { new FeldInfo { ARO = basis.Id, Name = "Betrag", ART = 4 } };

                    CManageError err = MandFolderSync.CreateFolderForAllMandanten(basis, false, FIBU.INTEGRA, DBType.MYSQL, con);

                    Assert.NotNull(err);
                    Assert.Contains("Betrag", err.ErrorMsg);
                }
                finally
                {
                    BundleGroupAndDownloadTests.Scalar(con, "delete from FELDER where ARO = ?", aro);
                    BundleGroupAndDownloadTests.Scalar(con, "delete from ORDNER where ARO = ?", aro);
                    BundleGroupAndDownloadTests.Scalar(con, "delete from REGALE where AR = 'MANDANTEN:00004755'");
                    if (!archiveExisted)
                        BundleGroupAndDownloadTests.Scalar(con, "delete from ARCHIVE where ANAME = 'MANDANTEN'");
                    BundleGroupAndDownloadTests.Scalar(con, "delete from MANDANTEN where MANDANTENNR = ? and FIBU = ?", Client, (int)FIBU.INTEGRA);
                }
            }
        }

        // deleting the cost centres of a client's Fibu 1 keeps those of its Fibu 0
        [Fact]
        public void DeletingCostCentresOfOneFibuKeepsTheOtherFibus()
        {
            using (var con = new OdbcConnection(BundleGroupAndDownloadTests.ConnStrUD()))
            {
                con.Open();
                try
                {
                    Assert.Null(CKostenStelle.Create(Client, 0, 0, 0, "100", "Verwaltung", 1, con).Error);
                    Assert.Null(CKostenStelle.Create(Client, 0, 1, 0, "100", "Verwaltung", 1, con).Error);

                    Assert.True(CKostenStelle.DeleteByMandant(Client, 0, 0, 1, con).Result);

                    Assert.Equal(0, Convert.ToInt32(BundleGroupAndDownloadTests.Scalar(con, "select count(*) from SYS_KOSTENSTELLEN_460 where MANDNR = ? and FIBU = 1", Client)));
                    Assert.Equal(1, Convert.ToInt32(BundleGroupAndDownloadTests.Scalar(con, "select count(*) from SYS_KOSTENSTELLEN_460 where MANDNR = ? and FIBU = 0", Client)));
                }
                finally
                {
                    BundleGroupAndDownloadTests.Scalar(con, "delete from SYS_KOSTENSTELLEN_460 where MANDNR = ?", Client);
                }
            }
        }
    }
}
