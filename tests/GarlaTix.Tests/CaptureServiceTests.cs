using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using UAManagement.Interfaces;
using UAWebCommon.Helpers;
using Xunit;

namespace GarlaTix.Tests
{
    // The capture service (/api/cap) through the host's pipeline, signed in behind the licence gate
    // (WebApi): one test per controller with a read and a write on data made here, then the error
    // paths the controllers check.
    public sealed class CaptureServiceTests : IClassFixture<WebApi>
    {
        readonly WebApi _api;
        readonly string _su = WebApi.Token("SU");

        public CaptureServiceTests(WebApi api)
        {
            _api = api;
        }

        static Size ImageSize(string dataUrl)
        {
            using (var img = Image.FromStream(new MemoryStream(Convert.FromBase64String(dataUrl.Substring(dataUrl.IndexOf(',') + 1)))))
                return img.Size;
        }

        [Fact]
        public void StackShowsTheUploadedPageUnderItsDocumentAndIsTheOwnersOnly()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));

            Answer renamed = _api.Get(_su, "api/cap/stack/renamenode?sStackID=" + doc.StackId + "&sUID=" + doc.DocId + "&sNewName=Rechnung&sNodeType=HEFTUNG");
            Assert.Equal(HttpStatusCode.OK, renamed.Status);
            JArray nodes = (JArray)_api.Post(_su, "api/cap/stack/getrealnodedata", new { STAPEL_ID = doc.StackId, USER = "SU", MANDNR = 1, START_POS_MAPPE = 0, END_POS_MAPPE = 10000, EXCLUDEARRAY = new object[0] }).Json["ResultObjectCollection"];
            JToken page = nodes.Single(n => (string)n["PAGE_ID"] == doc.PageId);
            Assert.Equal(doc.DocId, (string)page["HEFT_ID"]);
            Assert.Equal("Rechnung", (string)page["HEFT"]);
            Assert.Equal(doc.FolderId, (string)page["MAPPE_ID"]);

            // a second page into the document, then the document split into one a page, in its folder
            _api.Upload(_su, "api/cap/stack/uploadfiles?sStapelID=" + doc.StackId + "&sDestID=" + doc.DocId + "&sARO=&addFileDestination=1", "seite2.png", WebApi.Png(40, 60));
            Assert.Equal(2, Convert.ToInt32(WebApi.Sql("select count(*) from SYS_DMS_PAGES where HEFT_ID = ?", doc.DocId)));
            Answer split = _api.Post(_su, "api/cap/stack/splitdocuments?sStackID=" + doc.StackId + "&nMandNr=1&nKanzlei=0", new[] { doc.DocId });
            Assert.Equal(doc.FolderId, (string)split.Json["ResultObjectCollection"].Single());
            Assert.Equal(2, Convert.ToInt32(WebApi.Sql("select count(*) from SYS_DMS_HEFT where MAPPEN_ID = ?", doc.FolderId)));

            string other = WebApi.Token(WebApi.NewUserWithoutRights());
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Get(other, "api/cap/stack/getdummystack?sStackID=" + doc.StackId).Status);

            // the stack filter of a user is kept
            _api.Post(other, "api/cap/stack/setstackfilter", new { ARCHIVING_STATE = 1, EXPORTING_STATE = 0, EDITING_STATE = -1, SIGNALLIGHT_STATE = 0 });
            JToken filter = _api.Get(other, "api/cap/stack/getstackfilter").Json["ResultObject"];
            Assert.Equal(1, (int)filter["ARCHIVING_STATE"]);
            Assert.Equal(0, (int)filter["EXPORTING_STATE"]);
        }

        // A second document in the folder: a stack access not authorized on a stack neither appends
        // its page to the first document nor splits the first one; SU, signed in on the stack, appends it.
        [Fact]
        public void PagesAreAppendedOrSplitOnlyByACallerAuthorizedOnTheStack()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            string page = (string)_api.Upload(_su, "api/cap/stack/uploadfiles?sStapelID=" + doc.StackId + "&sDestID=" + doc.FolderId + "&sARO=&addFileDestination=2", "seite2.png", WebApi.Png(40, 60)).Json["ResultObjectCollection"][1]["ID"];
            var access = new UAWebCommon.CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            Assert.Throws<Exception>(() => access.AppendPagesToPreviousDoc(new[] { page }, 1, common_cs.UniarchModul.CAP_WEB));
            Assert.Throws<Exception>(() => access.SplitDocument(doc.DocId, 1, 0, common_cs.UniarchModul.CAP_WEB));
            Assert.NotEqual(doc.DocId, (string)WebApi.Sql("select HEFT_ID from SYS_DMS_PAGES where SYS_ID = ?", page));
            Assert.Equal(doc.DocId, (string)WebApi.Sql("select HEFT_ID from SYS_DMS_PAGES where SYS_ID = ?", doc.PageId));

            _api.Post(_su, "api/cap/stack/appendPagesToPreviousDoc?sStackID=" + doc.StackId + "&nMandNr=1", new[] { page });
            Assert.Equal(doc.DocId, (string)WebApi.Sql("select HEFT_ID from SYS_DMS_PAGES where SYS_ID = ?", page));
        }

        [Fact]
        public void ViewerShowsThePageImageAndKeepsTheViewModeAndOnlyTheOwnerSeesTheDocument()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));

            Assert.Equal("1", _api.Get(_su, "api/cap/CapDocViewer/GetDocumentPageCount?docUID=" + doc.DocId).Body);
            Answer image = _api.Get(_su, "api/cap/CapDocViewer/GetDocumentImage?docUID=" + doc.DocId + "&pageUID=" + doc.PageId);
            Assert.Equal(new Size(40, 60), ImageSize((string)image.Json["DATA"]));
            // the thumbnail the upload made, from the thumbnail store
            Size thumb = ImageSize((string)_api.Get(_su, "api/cap/CapDocViewer/GetThumb?docUID=" + doc.DocId + "&pageUID=1").Json["DATA"]);
            Assert.True(thumb.Width > 0 && thumb.Height > 0, thumb.ToString());

            _api.Put(_su, "api/cap/CapDocViewer/SetStdViewMode?zoomMode=2", "");
            Assert.Equal("2", _api.Get(_su, "api/cap/CapDocViewer/GetStdViewMode").Body);

            string other = WebApi.Token(WebApi.NewUserWithoutRights());
            Assert.Equal("-1", _api.Get(other, "api/cap/CapDocViewer/GetDocumentPageCount?docUID=" + doc.DocId).Body);
            Assert.Equal("-1", _api.Get(_su, "api/cap/CapDocViewer/GetDocumentPageCount?docUID=unbekannt").Body);
        }

        static ZipArchive Zip(Answer answer)
        {
            Assert.True(answer.Status == HttpStatusCode.OK, answer.ToString());
            return new ZipArchive(new MemoryStream(answer.Bytes));
        }

        // A PDF that carries an e-invoice XML as embedded file, as a ZUGFeRD/Factur-X PDF does.
        static byte[] InvoicePdf(string invoiceNumber)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><rsm:CrossIndustryInvoice xmlns:rsm=\"urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100\" xmlns:ram=\"urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100\">"
                + "<rsm:ExchangedDocumentContext><ram:GuidelineSpecifiedDocumentContextParameter><ram:ID>urn:cen.eu:en16931:2017</ram:ID></ram:GuidelineSpecifiedDocumentContextParameter></rsm:ExchangedDocumentContext>"
                + "<rsm:ExchangedDocument><ram:ID>" + invoiceNumber + "</ram:ID></rsm:ExchangedDocument></rsm:CrossIndustryInvoice>";
            string pdf = "%PDF-1.4\n1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n2 0 obj\n<< /Type /Pages /Kids [] /Count 0 >>\nendobj\n"
                + "3 0 obj\n<< /Type /EmbeddedFile /Subtype /text#2Fxml /Length " + Encoding.UTF8.GetByteCount(xml) + " >>\nstream\n" + xml + "\nendstream\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n";
            return Encoding.UTF8.GetBytes(pdf);
        }

        [Fact]
        public void ZipDownloadsExportTheIndexDataAndTheDataEmbeddedInTheFiles()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            WebApi.Sql("insert into SYS_INDEX (HEFT_ID, NAME, WERT) values (?, 'Belegnummer', 'R-4711'), (?, 'Lieferant', 'Muster GmbH')", doc.DocId, doc.DocId);
            // a second page: an e-invoice PDF, added as the capture stores a page file
            string pdfFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(pdfFile, InvoicePdf("RE-2026-17"));
            var pdfPage = Dralalio.UACommonUD.CPage.AddNew(MachineSettings.GetGlobalSettings().BaseSystemContext, doc.DocId, -1);
            pdfPage.AddFileItem(new FileInfo(pdfFile), UAManagement.DOK_ART.ORIGINAL, "SU");

            using (ZipArchive data = Zip(_api.Post(_su, "api/cap/CapDocViewer/DownloadDocumentsAsZip", new { DOC_IDS = new[] { doc.DocId }, MANDNR = 1, EXPORT_TYPE = 64 })))
            {
                Assert.Equal(new[] { "Index.csv" }, data.Entries.Where(e => e.Length > 0).Select(e => e.Name));
                string csv = new StreamReader(data.GetEntry("Index.csv").Open()).ReadToEnd();
                Assert.Contains("\"" + doc.DocId + "\"", csv);
                Assert.Contains("\"R-4711\"", csv);
                Assert.Contains("Lieferant", csv);
            }

            using (ZipArchive embedded = Zip(_api.Post(_su, "api/cap/CapDocViewer/DownloadPagesAsZip", new { PAGE_IDS = new[] { doc.PageId, pdfPage.Data.SYS_ID }, MANDNR = 1, EXPORT_TYPE = 128 })))
            {
                ZipArchiveEntry xml = embedded.Entries.Single(e => e.Length > 0);
                Assert.EndsWith(".xml", xml.Name);
                Assert.Contains("<ram:ID>RE-2026-17</ram:ID>", new StreamReader(xml.Open()).ReadToEnd());
            }

            using (ZipArchive raw = Zip(_api.Post(_su, "api/cap/CapDocViewer/DownloadPagesAsZip", new { PAGE_IDS = new[] { doc.PageId }, MANDNR = 1, EXPORT_TYPE = 16 })))
                Assert.EndsWith(".tif", raw.Entries.Single(e => e.Length > 0).Name);
        }

        [Fact]
        public void ProjectAddedIsListedAndTheIndexOfADocumentIsRead()
        {
            int nr = new Random().Next(2000, 900000);
            string number = nr.ToString();
            Assert.True((bool)_api.Post(_su, "api/cap/CapIndex/AddProject", new { NUMMER = number, BEZEICHNUNG = "Neubau", BESCHREIBUNG = "Halle 2" }).Json["ResultObject"]["Result"]);

            JArray projects = (JArray)_api.Get(_su, "api/cap/CapIndex/GetProjects").Json["ResultObject"];
            Assert.Contains(projects, p => (string)p["NUMMER"] == number && (string)p["BEZEICHNUNG"] == "Neubau");
            // the next project number proposed follows the one added last
            Assert.Equal(nr + 1, (int)_api.Get(_su, "api/cap/CapIndex/GetLastProject").Json["ResultObject"]["Result"]);

            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            WebApi.Sql("insert into SYS_INDEX (HEFT_ID, NAME, WERT) values (?, 'Belegnummer', 'R-0815')", doc.DocId);
            JArray index = (JArray)_api.Get(_su, "api/cap/CapIndex/GetIndexFieldData/" + doc.DocId).Json["ResultObject"]["DocIndexInfos"];
            Assert.Contains(index, f => (string)f["DicKey"] == "Belegnummer" && (string)f["DicValue"] == "R-0815");
        }

        // MariaDB counts as long; the fields of the document's target folder are its index fields.
        [Fact]
        public void FolderCountsItsDocumentsAndPagesAndTheIndexMaskIsTheTargetFoldersFields()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            _api.Upload(_su, "api/cap/stack/uploadfiles?sStapelID=" + doc.StackId + "&sDestID=" + doc.DocId + "&sARO=&addFileDestination=1", "seite2.png", WebApi.Png(40, 60));

            JToken folder = _api.Get(_su, "api/cap/stack/getfolderdescriptions?sStackID=" + doc.StackId + "&sFolderID=" + doc.FolderId).Json["ResultObject"];
            Assert.Equal(1, (int)folder["DOC_COUNT"]);
            Assert.Equal(2, (int)folder["PAGE_COUNT"]);

            WebApi.Sql("update SYS_DMS_HEFT set ZIELARO = 'ARCHIV:BELEGE:RECHNUNGEN' where ID = ?", doc.DocId);
            JArray fields = (JArray)_api.Get(_su, "api/cap/CapIndex/GetIndexFieldDefinition/" + doc.DocId).Json["ResultObject"]["Fields"];
            Assert.Contains(fields, f => (string)f["Name"] == "Belegnummer");
            Assert.Contains("existiert nicht", _api.Get(_su, "api/cap/CapIndex/GetIndexFieldDefinition/unbekannt").Body);
        }

        [Fact]
        public void MandantDataSavedIsReadBackAndOnlyMandantsOfTheUserAreListed()
        {
            JToken mandant = _api.Get(_su, "api/cap/mandanten/getfullmandantinfo?nMandNr=1&nKanzlei=0").Json["ResultObject"];
            string ort = "Ort " + Guid.NewGuid().ToString("N").Substring(0, 5);
            mandant["ORT"] = ort;

            Assert.True((bool)_api.Post(_su, "api/cap/mandanten/savefullmandantinfo", mandant).Json["ResultObject"]);

            Assert.Equal(ort, (string)_api.Get(_su, "api/cap/mandanten/getfullmandantinfo?nMandNr=1&nKanzlei=0").Json["ResultObject"]["ORT"]);
            Assert.Contains(_api.Get(_su, "api/cap/mandanten/getbyuserfibu").Json["ResultObjectCollection"], m => (int)m["MANDANTENNR"] == 1);
            JToken none = _api.Get(WebApi.Token(WebApi.NewUserWithoutRights()), "api/cap/mandanten/getbyuserfibu").Json["ResultObjectCollection"];
            Assert.True(none.Type == JTokenType.Null || !none.Any());
        }

        [Fact]
        public void GoodsReceiptLinkedToADocumentIsListedForIt()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            string receipt = Guid.NewGuid().ToString("N");
            WebApi.Sql("insert into SYS_EXT_WE (EXT_WE_ID, MANDNR, KANZLEI, BETRIEBNR, FIBU, INT_LIEFERANT, WE_SCHEIN_NR, INT_ARTIKEL_NR, MENGE, NETTO_PREIS, DELETE_FLAG) values (?, 1, 0, 0, 0, 70001, 'LS-9', 'A-1', 3, 10.5, 0)", receipt);
            WebApi.Sql("insert into SYS_BU_WK (ID_BU_WK, RECH_HEFT_ID, UID_WK, STATE) values (?, ?, ?, 1)", Guid.NewGuid().ToString("N"), doc.DocId, receipt);

            JArray linked = (JArray)_api.Get(_su, "api/cap/wareneingang/getbyheftid?sHeftID=" + doc.DocId).Json["ResultObjectCollection"];

            Assert.Equal(receipt, (string)linked.Single()["EXT_WE_ID"]);
            Assert.Equal("LS-9", (string)linked.Single()["WE_SCHEIN_NR"]);
            Assert.Empty(_api.Get(_su, "api/cap/wareneingang/getbyheftid?sHeftID=unbekannt").Json["ResultObjectCollection"]);
        }

        [Fact]
        public void GoodsReceiptGridKeepsItsColumnOrderPerGridType()
        {
            string user = WebApi.NewUserWithoutRights(), token = WebApi.Token(user);

            _api.Get(token, "api/cap/wawi/savebuwkcolumnorder?nGridType=1&sBuWkColOrder=MENGE;ARTIKEL_NR;NETTO_PREIS");

            Assert.Equal(new[] { "MENGE", "ARTIKEL_NR", "NETTO_PREIS" }, _api.Get(token, "api/cap/wawi/getbuwkcolumnorder?nGridType=1").Json["ResultObjectCollection"].Select(c => (string)c));
            Answer wrongType = _api.Get(token, "api/cap/wawi/savebuwkcolumnorder?nGridType=99&sBuWkColOrder=X");
            Assert.Equal(HttpStatusCode.InternalServerError, wrongType.Status);
            Assert.Contains("GridType", wrongType.Body);
        }

        [Fact]
        public void MobileScanAppGetsThePhotographedPageCutOutOnlyWithAConfirmedToken()
        {
            var photo = new { requestID = "r1", base64Image = "data:image/png;base64," + Convert.ToBase64String(WebApi.Png(200, 300)), dewarpImage = true, ceateOverlayImage = false, dewarpRect = new float[] { 20, 30, 180, 30, 180, 270, 20, 270 }, imageColorMode = 0 };

            Answer cut = _api.Post(WebApi.Token("SU", WebApi.WebScanClient, "web_scan_app_confirmed"), "api/cap/WebScan/ExtractDataImage", photo);

            Assert.Equal(HttpStatusCode.OK, cut.Status);
            Assert.StartsWith("data:image/png;base64,", (string)cut.Json["base64ResultImage"]);
            Size size = ImageSize((string)cut.Json["base64ResultImage"]);
            Assert.True(size.Width < 200 && size.Height < 300, size.ToString());
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Post(_su, "api/cap/WebScan/ExtractDataImage", photo).Status);
        }

        [Fact]
        public void ArchivingReadsTheServiceHostsFromEnvJsonUnderProgramDataAndStopsAtTheLicence()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            string programData = Path.Combine(Path.GetTempPath(), "programdata-" + Guid.NewGuid().ToString("N"));
            string envJson = Path.Combine(programData, "TORDALIO", "Dralalio", "GarlaTix", "env.json");
            string before = Environment.GetEnvironmentVariable("ProgramData");
            Environment.SetEnvironmentVariable("ProgramData", programData);
            try
            {
                string path = "api/cap/stack/startarchivedocuments?nNodeType=1&sStackID=" + doc.StackId + "&nMandNr=1&nKanzlei=0&nBetriebsNr=0&nCompleteMessageType=5";
                Answer missing = _api.Post(_su, path, new[] { doc.DocId });
                Assert.Contains("Datei existiert nicht", missing.Body);
                Assert.Contains(programData, missing.Body);
                Assert.Contains("env.json", missing.Body);

                Directory.CreateDirectory(Path.GetDirectoryName(envJson));
                File.WriteAllText(envJson, "{ \"hostAuth\": \"" + _api.Url + "\" }");
                // with the hosts known the archiving starts; its sign-in of the user ends at the
                // licence refusal, so the documents are not archived
                Answer refused = _api.Post(_su, path, new[] { doc.DocId });
                Assert.Equal(HttpStatusCode.InternalServerError, refused.Status);
                Assert.Contains("Bei der Archivierung trat ein unerwarteter Fehler auf!", refused.Body);
                Assert.Equal(0, Convert.ToInt32(WebApi.Sql("select STAT_ARC from SYS_DMS_HEFT where ID = ?", doc.DocId)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("ProgramData", before);
                if (Directory.Exists(programData))
                    Directory.Delete(programData, true);
            }
        }

        [Fact]
        public void PageRecognisedByOcrGivesTheTextOfAZone()
        {
            byte[] page;
            using (var bmp = new Bitmap(1200, 400))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bmp))
                using (var font = new Font(FontFamily.GenericSansSerif, 48))
                {
                    g.Clear(Color.White);
                    g.DrawString("Rechnung 4711", font, Brushes.Black, 40, 120);
                }
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                page = ms.ToArray();
            }
            CaptureDoc doc = _api.NewCaptureDocument(_su, page);
            var zone = new { PageUID = doc.PageId, X = 0, Y = 0, Width = 1200, Height = 400 };
            Assert.Equal(JTokenType.Null, _api.Post(_su, "api/cap/CapDocViewer/ExtractOCRTextFromPage", zone).Json.Type);

            Assert.Equal(new[] { doc.PageId }, _api.Post(_su, "api/cap/stack/startocr?sStackID=" + doc.StackId, new[] { doc.PageId }).Json["ResultObjectCollection"].Select(p => (string)p));

            Assert.Equal("Rechnung 4711", (string)_api.Post(_su, "api/cap/CapDocViewer/ExtractOCRTextFromPage", zone).Json["Text"]);
        }

        // The web viewer's annotations (highlite, notiz, textNote, freedraw and stamp 3, approved, whose
        // picture is the library's RES/stamp file) are created and, saved on a page as the client sends
        // them, read back as the annotation library's types (the text note with its text): the page's
        // read loads the stored annotation file with the library's loader.
        [Fact]
        public void PageAnnotationsSavedAreReadBackAsTheLibrarysTypes()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(400, 600));
            Func<string, ANNENUM[]> type = json => System.Text.RegularExpressions.Regex.Matches(json, "TYPE:(\\w+)").Cast<System.Text.RegularExpressions.Match>().Select(m => (ANNENUM)Enum.Parse(typeof(ANNENUM), m.Groups[1].Value)).OrderBy(t => t).ToArray();
            var kinds = new[] { "highlite", "notiz", "textNote", "freedraw", "3" };
            var expected = new[] { ANNENUM.Hilite, ANNENUM.Notiz, ANNENUM.Text, ANNENUM.FreeDraw, ANNENUM.StGenehmigt };
            string layers = "";
            for (int i = 0; i < kinds.Length; i++)
            {
                Assert.Equal(new[] { expected[i] }, type((string)_api.Get(_su, "api/cap/CapDocViewer/GetNewAnnotationByPageUid?pageUID=" + doc.PageId + "&annoType=" + kinds[i] + "&posX=20&posY=30&width=150&height=60").Json));
                layers += ",[\"Layer\",{\"name\":\"TYPE:" + expected[i] + "\",\"children\":[[\"Path\",{\"name\":\"BASE_BOX\",\"segments\":[[20,90],[20,30],[170,30],[170,90]],\"closed\":true,\"fillColor\":[1,1,0]}],[\"PointText\",{\"name\":\"HIDDEN_TEXT\",\"content\":\"" + (i == 2 ? "Rechnung 4711" : "") + "\",\"font\":\"Arial\",\"fontSize\":\"18\"}]]}]";
            }

            Assert.Equal(HttpStatusCode.OK, _api.Put(_su, "api/cap/CapDocViewer/SaveNewAnnotationByPageUid", new { pageUid = doc.PageId, jsonAnnotations = "[\"Layer\",{\"name\":\"ANNO_ITEMS_GROUP\",\"children\":[" + layers.Substring(1) + "]}]" }).Status);

            string read = (string)_api.Get(_su, "api/cap/CapDocViewer/GetPageByPageUid?pageUid=" + doc.PageId).Json["ANNOTATION"]["DATA"];
            read = Encoding.UTF8.GetString(Convert.FromBase64String(read.Substring(read.IndexOf(',') + 1)));
            Assert.Equal(expected.OrderBy(t => t).ToArray(), type(read));
            Assert.Contains("Rechnung 4711", read);
        }
    }
}
