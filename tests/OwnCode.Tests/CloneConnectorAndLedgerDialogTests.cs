using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Konten;
using Tests.Shared;
using UAManagement;
using UAManagement.Capture;
using Xunit;
using StackTypes = UAManagement.Capture.Stapel.StackTypes;

namespace OwnCode.Tests
{
    // UACommonUD's cloning of a document, the extended bookkeeping connector and the dialog for a
    // new ledger account. Runs on this machine's configuration and database with rows and files of
    // its own, removed afterwards.
    public class CloneConnectorAndLedgerDialogTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // A document in a stack that hangs under another stack instead of a stack manager: its
        // clone into another folder is refused before a row is written, so no copy stays behind.
        [Fact]
        public void CloneOfADocumentOutsideAStackManagerLeavesNoCopyBehind()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            UAManagement.Context.CBaseSystemContext ctx = sc.Data.GetBaseSystemContext();
            CStackManager manager = new CStackManager(sc, uc, mc, UniarchModul.UD);
            CStack outer = new CStack("", "Stapel", "", UniarchModul.UD, 0, manager);
            outer.IsStructLoaded = true;
            manager.Add(outer, true);
            CStack stack = new CStack(new CStackData { ID = Guid.NewGuid().ToString("N").ToUpper(), NAME = "Unterstapel", MODUL = (int)UniarchModul.UD,
                LO_ID = ctx.LOContext.LO_ID, ART = (int)StackTypes.CUSTOM, POS = 1, ERSTELLER = "SU", PARENT = outer });
            stack.IsStructLoaded = true;
            CFolder source = new CFolder("", "Mappe", stack.Guid, 1, stack), target = new CFolder("", "Ziel", stack.Guid, 2, stack);
            string heft = Guid.NewGuid().ToString("N").ToUpper(), page = Guid.NewGuid().ToString("N").ToUpper();
            string dir = Path.Combine(Path.GetTempPath(), heft);
            Directory.CreateDirectory(dir);
            var files = new List<CFileItem>();
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    Assert.Null(Document.Create(heft, source.Guid, "Rechnung", 0, 0, 0, 0, 0, 1, DateTime.Now, "SU", 0, 3, "", "", "", false, "", null, false, 0, 0, false, con).Error);
                    UACommonUDExportTests.Sql(con, "insert into SYS_DMS_PAGES (SYS_ID, HEFT_ID, POS) values (?, ?, 1)", page, heft);
                    UDDocIndex booking = new UDDocIndex(sc);
                    booking.SetIndexField("Konto", "70001");
                    booking.Refresh_SYS_BU_MAIN_Row();
                    Assert.True(booking.SaveToDB(sc, heft));
                    // the page's image and thumbnail, stored as a scan stores them
                    string tif = Path.Combine(dir, "seite.tif"), bmp = Path.Combine(dir, "seite.bmp");
                    using (var image = new Bitmap(60, 40))
                    {
                        image.Save(tif, ImageFormat.Tiff);
                        image.Save(bmp, ImageFormat.Bmp);
                    }
                    files.Add(CFileItem.AddNew(ctx, page, new FileInfo(tif), DOK_ART.DOC, "SU"));
                    files.Add(CFileItem.AddNew(ctx, page, new FileInfo(bmp), DOK_ART.THMB, "SU"));
                    Assert.DoesNotContain(null, files);
                    CCapUDDocument doc = new CCapUDDocument(heft, "Rechnung", source, UniarchModul.UD, 1);
                    doc.ItemCollection.Add(new CPage(ctx, new CPageData { SYS_ID = page, HEFT_ID = heft }, files[0], null, files[1], null));

                    BoolResult res;
                    Assert.Null(doc.CloneHeft(target.Guid, out res));

                    Assert.False(res.Result);
                    Assert.True(0 == Convert.ToInt32(UACommonUDExportTests.Scalar(con, "select count(*) from SYS_DMS_HEFT where DUPL_ID = ?", heft)), res.Error.ErrorMsg);
                }
                finally
                {
                    UACommonUDExportTests.Sql(con, "delete from SYS_DMS_DOC where PAGE_ID in (select SYS_ID from SYS_DMS_PAGES where HEFT_ID in (select ID from SYS_DMS_HEFT where DUPL_ID = ?))", heft);
                    UACommonUDExportTests.Sql(con, "delete from SYS_DMS_PAGES where HEFT_ID in (select ID from SYS_DMS_HEFT where DUPL_ID = ?)", heft);
                    UACommonUDExportTests.Sql(con, "delete from SYS_DMS_HEFT where DUPL_ID = ?", heft);
                    foreach (CFileItem file in files)
                        file?.Delete(con);
                    UDDocIndex.Delete(heft, sc, con);
                    UACommonUDExportTests.Sql(con, "delete from SYS_DMS_PAGES where SYS_ID = ?", page);
                    UACommonUDExportTests.Sql(con, "delete from SYS_DMS_HEFT where ID = ?", heft);
                    Directory.Delete(dir, true);
                }
            }
        }

        // An extended bookkeeping plug-in that takes master data (import side) but hands none over.
        class TakingFibu : ICustomFibuEx, IStammDatenImportEx
        {
            public readonly List<string> Taken = new List<string>();

            public IStammDatenExportEx StammdatenExport => null;
            public IStammDatenImportEx StammdatenImport => this;
            public IMandantExportEx MandantExport => null;

            public void SetSachkonto(long nNr, int nMandNr, string sBeschreibung) { Taken.Add(nNr + " " + sBeschreibung); }

            public void SetDebitorKonto(long nNr, int nMandNr, string sU_ST_ID, string sSTEUERNR, string sKOST_WERT, string sBANKKONTO, string sBLZ,
                string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sBIC1, string sBIC2, string sKUNDENNR, string sFIRMENBEZ,
                string sMND_NAME, string sMND_STRASSE, int nMND_PLZ, string sMND_ORT, string sMND_POSTFACH, int nMND_13B, string sBEZEICHNUNG) { Taken.Add(nNr + " " + sBEZEICHNUNG); }

            public void SetKreditorKonto(long nNr, int nSA, int nMandNr, string sU_ST_ID, string sSTEUERNR, string sKOST_WERT, string sBANKKONTO, string sBLZ,
                string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sBIC1, string sBIC2, string sKUNDENNR, string sFIRMENBEZ,
                string sMND_NAME, string sMND_STRASSE, int nMND_PLZ, string sMND_ORT, string sMND_POSTFACH, int nMND_13B, string sBEZEICHNUNG,
                string sKOST1, string sKOST2, long nSachkontoNr, int nSteuersatz, int nBU) { Taken.Add(nNr + " " + sBEZEICHNUNG); }
        }

        // A new ledger account is sent to a plug-in that takes master data, as the account list
        // sends it: after asking whether a single account can be exported.
        [Fact]
        public void NewLedgerAccountIsSentToAPluginThatTakesMasterData()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            var fibu = new TakingFibu();
            var connector = new CCustomConnectEx(sc, uc, mc, fibu);
            var sk = new CSachkonto { Nr = 4930, MandNr = 1, StrBeschreibung = "Bürobedarf" };

            Assert.True(connector.CanExportSingleSK);
            Assert.True(connector.ExportSingle(sk));
            Assert.Equal(new[] { "4930 Bürobedarf" }, fibu.Taken);

            // the same with a plug-in of the first kind, through CCustomConnect
            var plain = new TakingPlainFibu();
            var plainConnector = new CCustomConnect(sc, uc, mc, plain);
            Assert.True(plainConnector.CanExportSingleSK);
            Assert.True(plainConnector.ExportSingle(sk));
            Assert.Equal(new[] { "4930 Bürobedarf" }, plain.Taken);
        }

        // A bookkeeping plug-in of the first kind that takes master data but hands none over.
        class TakingPlainFibu : ICustomFibu, IStammDatenImport
        {
            public readonly List<string> Taken = new List<string>();

            public IStammDatenExport StammdatenExport => null;
            public IBewegungsDatenImport BewegungsdatenImport => null;
            public IStammDatenImport StammdatenImport => this;
            public IMandantExport MandantExport => null;

            public bool SetSachkonto(CSachkonto sk) { Taken.Add(sk.Nr + " " + sk.StrBeschreibung); return true; }
            public bool SetDebitorKonto(CPersonenkonto pk) { Taken.Add(pk.Nr.ToString()); return true; }
            public bool SetKreditorKonto(CPersonenkonto pk) { Taken.Add(pk.Nr.ToString()); return true; }
        }

        // The dialog for a ledger account of a personal account opens and, on OK, takes the
        // account number, booking key and description entered.
        [Fact]
        public void LedgerAccountDialogTakesTheEnteredAccount()
        {
            CSystemContext sc = BehindTheGate.SystemContext(true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);

            using (var dlg = new DlgAddSachkonto(sc, mc, 70001, null))
            {
                dlg.KontoNr = 4930;
                dlg.BU = 9;
                dlg.Beschreibung = "Bürobedarf";
                typeof(DlgAddSachkonto).GetMethod("ultraButton3_Click", Any).Invoke(dlg, new object[] { null, EventArgs.Empty });

                Assert.Equal(4930, dlg.KontoNr);
                Assert.Equal(9, dlg.BU);
                Assert.Equal("Bürobedarf", dlg.Beschreibung);
            }
        }
    }
}
