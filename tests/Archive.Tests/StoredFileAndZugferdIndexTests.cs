using System;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.XRechnung;
using UAManagement.Context;
using Tests.Shared;
using Xunit;

namespace Archive.Tests
{
    // A stored page file replaced by new content (CFileItem.UpdateBinary) or deleted, and a
    // ZUGFeRD invoice (UN/CEFACT CII of the EN 16931 profile) indexed by the e-invoice extractor,
    // on this machine's database. Rows are made under new UIDs and removed afterwards.
    public sealed class StoredFileAndZugferdIndexTests : IDisposable
    {
        readonly CSystemContext _sc = BehindTheGate.SystemContext();
        readonly string _uid = Guid.NewGuid().ToString("N");
        readonly string _dir = Path.Combine(Path.GetTempPath(), "sfz-" + Guid.NewGuid().ToString("N"));

        public StoredFileAndZugferdIndexTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "XR"));
        }

        OdbcConnection Open()
        {
            var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD);
            con.Open();
            return con;
        }

        static object Scalar(OdbcConnection con, string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            using (OdbcConnection con = Open())
            {
                Scalar(con, "DELETE FROM SYS_INDEX WHERE HEFT_ID = ?", _uid);
                Scalar(con, "DELETE FROM SYS_BU_MAIN WHERE HEFT_ID = ?", _uid);
                Scalar(con, "DELETE FROM SYS_ZUGFERD_XMLS WHERE HEFT_ID = ?", _uid);
                Scalar(con, "DELETE FROM SYS_DMS_HEFT WHERE ID = ?", _uid);
            }
            Directory.Delete(_dir, true);
        }

        // A page file replaced by other bytes: the row describes the new content (MD5, size).
        [Fact]
        public void ReplacedPageFileIsDescribedByItsRow()
        {
            CBaseSystemContext bc = _sc.Data.GetBaseSystemContext();
            string source = Path.Combine(_dir, "Seite.txt");
            File.WriteAllText(source, "Seite 1");
            CFileItem item = CFileItem.AddNew(bc, _uid, new FileInfo(source), UAManagement.DOK_ART.DOC, "SU");
            Assert.NotNull(item);
            try
            {
                byte[] content = System.Text.Encoding.ASCII.GetBytes("Seite 1, neu eingelesen");
                using (OdbcConnection con = Open())
                {
                    Assert.True((bool)typeof(CFileItem).GetMethod("UpdateBinary", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(item, new object[] { content, "SU", con }));

                    Assert.Equal(common_cs.CHelpers.ComputeHash(content), Scalar(con, "SELECT MD5 FROM SYS_DMS_DOC WHERE SYS_ID = ?", item.Data.SYS_ID));
                    Assert.Equal((long)content.Length, Convert.ToInt64(Scalar(con, "SELECT FILESIZE FROM SYS_DMS_DOC WHERE SYS_ID = ?", item.Data.SYS_ID)));
                }
            }
            finally
            {
                item.Delete();
            }
        }

        // A page file item asked to delete another stored file removes that file and its row and
        // keeps its own file.
        [Fact]
        public void DeletingAnotherStoredFileKeepsTheItemsOwnFile()
        {
            CBaseSystemContext bc = _sc.Data.GetBaseSystemContext();
            string source = Path.Combine(_dir, "Seite.txt");
            File.WriteAllText(source, "Seite 1");
            CFileItem own = CFileItem.AddNew(bc, _uid, new FileInfo(source), UAManagement.DOK_ART.DOC, "SU");
            CFileItem other = CFileItem.AddNew(bc, _uid, new FileInfo(source), UAManagement.DOK_ART.DOC, "SU");
            string otherPath = other.DirectAccess().FullName;
            try
            {
                Assert.True(own.Delete(other.Data.SYS_ID));

                Assert.NotNull(own.DirectAccess());
                Assert.False(File.Exists(otherPath));
                using (OdbcConnection con = Open())
                    Assert.Equal(0L, Convert.ToInt64(Scalar(con, "SELECT COUNT(*) FROM SYS_DMS_DOC WHERE SYS_ID = ?", other.Data.SYS_ID)));
            }
            finally
            {
                own.Delete();
                other.Delete();
            }
        }

        // A ZUGFeRD invoice is normalised like an XRechnung in CII (here by a style sheet that
        // gives the invoice number) and its index data are saved.
        [Fact]
        public void ZugferdInvoiceIsIndexed()
        {
            File.WriteAllText(Path.Combine(_dir, "XR", "cii-xr.xsl"),
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"" +
                " xmlns:rsm=\"urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100\"" +
                " xmlns:ram=\"urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100\"" +
                " xmlns:xr=\"urn:ce.eu:en16931:2017:xoev-de:kosit:standard:xrechnung-1\">" +
                "<xsl:template match=\"/\"><xr:invoice><xr:Invoice_number><xsl:value-of select=\"rsm:CrossIndustryInvoice/rsm:ExchangedDocument/ram:ID\"/></xr:Invoice_number></xr:invoice></xsl:template>" +
                "</xsl:stylesheet>");
            string invoice = Path.Combine(_dir, "zugferd-invoice.xml");
            File.WriteAllText(invoice,
                "<rsm:CrossIndustryInvoice xmlns:rsm=\"urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100\"" +
                " xmlns:ram=\"urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100\">" +
                "<rsm:ExchangedDocumentContext><ram:GuidelineSpecifiedDocumentContextParameter><ram:ID>urn:cen.eu:en16931:2017</ram:ID></ram:GuidelineSpecifiedDocumentContextParameter></rsm:ExchangedDocumentContext>" +
                "<rsm:ExchangedDocument><ram:ID>R-4711</ram:ID><ram:TypeCode>380</ram:TypeCode></rsm:ExchangedDocument>" +
                "</rsm:CrossIndustryInvoice>");
            CBaseSystemContext bc = _sc.Data.GetBaseSystemContext();
            typeof(Dirs).GetField("_sDEF_SYNC", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bc.Dirs, _dir);
            using (OdbcConnection con = Open())
                Scalar(con, "INSERT INTO SYS_DMS_HEFT (ID, NAME) VALUES (?, ?)", _uid, "Testbeleg");

            UAManagement.BoolResult result = new XRechnungIdxExtractorBase(bc, 0, 0, 0, false)
                .ExtracktData(_uid, invoice, UAManagement.Capture.DocContainerArt.ZUGFERD);

            Assert.True(result.Result, result.Error == null ? "" : result.Error.ErrorMsg);
        }
    }
}
