using System;
using System.Data.Odbc;
using System.IO;
using UAManagement.Crypto;
using UAManagement.Fibu;
using Xunit;

namespace UAManagement.Tests
{
    // The saved header of an incoming e-invoice (Fibu/SysXRechPositionHeader) and an encrypted
    // file read back by another crypt instance (Crypto/FileCrypt), on the database of db/create.sh.
    public class EInvoiceHeaderAndFileCryptTests
    {
        // an invoice without due and issue date saved over its earlier header replaces it
        [Fact]
        public void HeaderWithoutDatesIsSavedOverTheEarlierOne()
        {
            string id = Guid.NewGuid().ToString("N").ToUpper();
            using (var con = new OdbcConnection(BundleGroupAndDownloadTests.ConnStrUD()))
            {
                con.Open();
                try
                {
                    Assert.True(SysXRechPositionHeader.SaveToDB(new SysXRechPositionHeaderInfo { InvoiceNumber = "RE-1", InvoiceIssueDate = DateTime.Today, PaymentDueDate = DateTime.Today }, id, con).Result);
                    BoolResult saved = SysXRechPositionHeader.SaveToDB(new SysXRechPositionHeaderInfo { InvoiceNumber = "RE-2" }, id, con);
                    Assert.True(saved.Result, saved.Error == null ? "" : saved.Error.ErrorMsg);
                    // read back with 1900-01-01 for the missing dates, as the archive save stores them
                    SysXRechPositionHeaderInfo header = SysXRechPositionHeader.GetByHeftID(id, con);
                    Assert.Equal("RE-2", header.InvoiceNumber);
                    Assert.Equal(new DateTime(1900, 1, 1), header.InvoiceIssueDate);
                    Assert.Equal(new DateTime(1900, 1, 1), header.PaymentDueDate);
                }
                finally
                {
                    var cmd = new OdbcCommand("delete from SYS_XRECH_POSITIONHEADER where ID = ?", con);
                    cmd.Parameters.AddWithValue("", id);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        // a file written by one AES crypt is read whole by another one made later with the same key
        [Fact]
        public void AesFileIsReadBackByAnotherCryptWithTheSameKey()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xoml");
            string xoml = "<Workflow Name=\"Rechnungseingang\"><Step Id=\"1\" /></Workflow>";
            try
            {
                Assert.True(FileCryptBuilder.CreateAesCryptoFileCrypt("Schluessel", "#JSXOML#").WriteToFile(xoml, file));
                FileCrypt reader = FileCryptBuilder.CreateAesCryptoFileCrypt("Schluessel", "#JSXOML#");
                Assert.True(reader.IsEncrypted(file));
                Assert.Equal(xoml, reader.ReadFromFile(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
