using System;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using common_cs;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD;
using Ionic.Zip;
using Tests.Shared;
using UAManagement;
using UAManagement.Fibu;
using Xunit;

namespace OwnCode.Tests
{
    // 047's stack and exchange code: the preload of a UDD2 exchange file, the folder rights of a
    // capture import and the personal accounts a bookkeeping plug-in hands over.
    public class ExchangeAndCreditorImportTests
    {
        // A bookkeeping plug-in that hands its creditors over (export side) and takes nothing back
        // (no import side).
        class ExportingFibu : ICustomFibu, IStammDatenExport
        {
            public readonly long Nr;
            public ExportingFibu(long nr) { Nr = nr; }

            public IStammDatenExport StammdatenExport => this;
            public IBewegungsDatenImport BewegungsdatenImport => null;
            public IStammDatenImport StammdatenImport => null;
            public IMandantExport MandantExport => null;

            public CCustomKonto[] GetKreditorList(int nMandNr, int nKanzlei, int nBetriebNr) => new[] { new CCustomKonto { nNr = Nr, sBeschreibung = "Elektro Blitz GmbH" } };
            public CCustomKonto[] GetDebitorList(int nMandNr, int nKanzlei, int nBetriebNr) => new CCustomKonto[0];
            public CCustomKonto[] GetSachkontoList(int nMandNr, int nKanzlei, int nBetriebNr) => new CCustomKonto[0];
            public void GetSachkontoInfo(long nNumber, out string sBeschreibung) { sBeschreibung = ""; }

            public void GetKreditorInfo(long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT,
                out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2,
                out string sSTRASSE, out int nPLZ, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2,
                out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2)
            {
                sBEZEICHNUNG = "Elektro Blitz GmbH"; sU_ST_ID = "DE811111111"; sSTEUERNR = sKOST_1 = sKOST_2 = sKOST_WERT = "";
                sBANKKONTO = sBLZ = sBANKKONTO2 = sBLZ2 = sIBAN2 = ""; sIBAN = "DE21300500000001234567";
                sSTRASSE = "Hauptstrasse 7"; nPLZ = 12345; sORT = "Musterstadt"; sPOSTFACH = sTEL1 = sTEL2 = sFAX = sEMAIL = sKUNDENNR = "";
                sLAND = "DE"; sFIRMENBEZ = "Elektro Blitz GmbH"; nUKNR = 0; sBIC1 = sBIC2 = "";
            }

            public void GetDebitorInfo(long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT,
                out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2,
                out string sSTRASSE, out int nPLZ, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2,
                out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2)
            {
                throw new InvalidOperationException("no debitors");
            }
        }

        // The creditors of a plug-in that only hands them over are imported into the client's
        // personal accounts.
        [Fact]
        public void CreditorsOfAnExportingPlugIn_Import_AreStoredForTheClient()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            int nr = 79000000 + new Random().Next(900000);
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    CCustomConnect fibu = new CCustomConnect(sc, uc, mc, new ExportingFibu(nr));
                    Assert.True(fibu.ImportPK("", UAManagement.CAbgleich.KontoTyp.Kreditor), fibu.LastErrorMessage);

                    PersonenKontoInfo stored = PersonenKonto.GetById(1, 0, (int)sc.Data.Fibu, 0, nr, 2, con, false);
                    Assert.True(stored != null, "the creditor " + nr + " was not imported");
                    Assert.Equal("Elektro Blitz GmbH", stored.BEZEICHNUNG);
                }
                finally
                {
                    using (OdbcCommand cmd = new OdbcCommand("DELETE FROM LIEFERANTEN WHERE MANDNR = 1 AND NR = ?", con))
                    {
                        cmd.Parameters.AddWithValue("", nr);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        // A UDD2 exchange file (Export.xml and its files, zipped) is taken as UDD2 by the preload,
        // so the import hands it to the UDD2 importer.
        [Fact]
        public void Udd2ExchangeFile_Preload_IsTakenAsUdd2()
        {
            string dir = Path.Combine(Path.GetTempPath(), "udd2-exchange-" + Guid.NewGuid().ToString("N"));
            string content = Path.Combine(dir, "inhalt");
            Directory.CreateDirectory(Path.Combine(content, "Exportfiles"));
            try
            {
                DsXMLExport ds = new DsXMLExport();
                DsXMLExport.BEARBEITERRow user = ds.BEARBEITER.NewBEARBEITERRow();
                user.BUCHUNGSZEITRAUM = "012025";
                user.EXPORTIERT_AM = "31.01.2025";
                user.NAME = "Sachbearbeiter";
                user.USER = "SU";
                ds.BEARBEITER.AddBEARBEITERRow(user);
                DsXMLExport.MANDANTENRow client = ds.MANDANTEN.NewMANDANTENRow();
                client.MANDANTENNR = 1;
                client.BESCHR = "Muster GmbH";
                client.KANZLEI = 0;
                client.BETRIEBNR = 0;
                ds.MANDANTEN.AddMANDANTENRow(client);
                ds.WriteXml(Path.Combine(content, "Export.xml"));
                File.WriteAllText(Path.Combine(content, "Exportfiles", "liesmich.txt"), "Belege");
                string file = Path.Combine(dir, "Austausch.UDD2");
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddDirectory(content);
                    zip.Save(file);
                }

                CUDD2.UDD_Vorlauf vorlauf;
                BoolResult res = CUDD2.GetUDDVorlaufWithTmpDir(file, out vorlauf, Path.Combine(dir, "tmp"));

                Assert.True(res.Result, res.Error?.ErrorMsg);
                Assert.Equal(1, vorlauf.MandantNR);
                Assert.Equal(CUDD2.UDDType.UDD2, vorlauf.UDD_Type);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // A capture exchange file whose documents go to a folder the user may not write to is not
        // imported: the import ends with the refusal and adds no import folder to the stack.
        [Fact]
        public void CaptureExchangeFileForAFolderWithoutWriteRights_Import_AddsNothing()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            CStackManager manager = new CStackManager(sc, uc, mc, UniarchModul.CAP);
            CStack stack = new CStack("", "Stapel", "", UniarchModul.CAP, 0, manager);
            stack.IsStructLoaded = true;
            manager.Add(stack, true);
            manager.ActiveStackUid = stack.Guid;
            string dir = Path.Combine(Path.GetTempPath(), "udd2-capture-" + Guid.NewGuid().ToString("N"));
            string content = Path.Combine(dir, "inhalt");
            Directory.CreateDirectory(Path.Combine(content, "Exportfiles"));
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    DsXMLExport ds = new DsXMLExport();
                    DsXMLExport.DOCUMENTSRow doc = ds.DOCUMENTS.NewDOCUMENTSRow();
                    doc.HEFT_ID = Guid.NewGuid().ToString("N").ToUpper();
                    ds.DOCUMENTS.AddDOCUMENTSRow(doc);
                    DsXMLExport.INDEXRow aro = ds.INDEX.NewINDEXRow();
                    aro.DOCUMENTSRow = doc;
                    aro.NAME = "SYS_ARO";
                    aro.WERT = "FREMDE_AKTEN";
                    ds.INDEX.AddINDEXRow(aro);
                    ds.WriteXml(Path.Combine(content, "Export.xml"));
                    string file = Path.Combine(dir, "Austausch.UDD2");
                    using (ZipFile zip = new ZipFile())
                    {
                        zip.AddDirectory(content);
                        zip.Save(file);
                    }

                    string sMessage;
                    int imported = new CUDD2(sc, uc, mc, Path.Combine(dir, "tmp"), null, true, UniarchModul.CAP).ImportUDD2_UD(file, manager, out sMessage);

                    Assert.Equal(0, imported);
                    Assert.Empty(stack.ItemCollection);
                    Assert.Equal("Keine Schreibrechte auf FREMDE_AKTEN", sMessage);
                }
                finally
                {
                    using (OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_MAPPEN WHERE STAPEL_ID = ?", con))
                    {
                        cmd.Parameters.AddWithValue("", stack.Guid);
                        cmd.ExecuteNonQuery();
                    }
                    Directory.Delete(dir, true);
                }
            }
        }

        // A capture exchange file, as the export writes it (index and file rows nested under their
        // document, with the schema), whose documents go to a folder the user may write to: the
        // document arrives in the import folder with its index values and its page.
        [Fact]
        public void CaptureExchangeFileForAWritableFolder_Import_AddsTheDocumentWithIndexAndPage()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CStack stack = null;
            string dir = Path.Combine(Path.GetTempPath(), "udd2-capture-" + Guid.NewGuid().ToString("N"));
            string content = Path.Combine(dir, "inhalt");
            Directory.CreateDirectory(Path.Combine(content, "Exportfiles"));
            const string aro = "MANDANTEN:00000001:POST";
            string[] folderRows =
            {
                "INSERT IGNORE INTO ARCHIVE (ANAME, BESCHR, PATH) VALUES ('MANDANTEN', 'Mandanten', '')",
                "INSERT IGNORE INTO REGALE (AR, ANAME, RNAME, BESCHR, PATH) VALUES ('MANDANTEN:00000001', 'MANDANTEN', '00000001', 'Mandant 1', '')",
                "INSERT INTO ORDNER (ARO, ONAME, RNAME, ANAME, BESCHR, PATH, ANZFELDER) VALUES ('" + aro + "', 'POST', '00000001', 'MANDANTEN', 'Post', '', 0)",
                "INSERT INTO GRUPPENRECHTE (NAME, ARO, SCHREIBEN, LESEN, LOESCHEN) VALUES ('Administratoren', '" + aro + "', 'J', 'J', 'J')",
            };
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    // the folder first, so the sign-in reads it with the user's folders
                    foreach (string sql in folderRows)
                        new OdbcCommand(sql, con).ExecuteNonQuery();
                    CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
                    CMandantContext mc = new CMandantContext();
                    mc.BuildDataContext(sc, uc, 1, 0, 0);
                    CStackManager manager = new CStackManager(sc, uc, mc, UniarchModul.CAP);
                    stack = new CStack("", "Stapel", "", UniarchModul.CAP, 0, manager);
                    stack.IsStructLoaded = true;
                    manager.Add(stack, true);
                    manager.ActiveStackUid = stack.Guid;
                    string page = Path.Combine(content, "Exportfiles", "SEITE1.png");
                    using (Bitmap b = new Bitmap(200, 300))
                        b.Save(page, System.Drawing.Imaging.ImageFormat.Png);
                    DsXMLExport ds = new DsXMLExport();
                    DsXMLExport.DOCUMENTSRow doc = ds.DOCUMENTS.NewDOCUMENTSRow();
                    doc.HEFT_ID = Guid.NewGuid().ToString("N").ToUpper();
                    foreach (string[] field in new[] { new[] { "SYS_ARO", aro }, new[] { "A_NAME", "Lieferschein 4711" } })
                    {
                        DsXMLExport.INDEXRow index = ds.INDEX.NewINDEXRow();
                        index.DOCUMENTSRow = doc;
                        index.NAME = field[0];
                        index.WERT = field[1];
                        ds.INDEX.AddINDEXRow(index);
                    }
                    DsXMLExport.FILESRow file = ds.FILES.NewFILESRow();
                    file.DOCUMENTSRow = doc;
                    file.ART = 0;
                    file.SEITENNR = 1;
                    file.DATEINAME = page;
                    ds.FILES.AddFILESRow(file);
                    ds.DOCUMENTS.AddDOCUMENTSRow(doc);
                    ds.WriteXml(Path.Combine(content, "Export.xml"), System.Data.XmlWriteMode.WriteSchema);
                    string udd2 = Path.Combine(dir, "Austausch.UDD2");
                    using (ZipFile zip = new ZipFile())
                    {
                        zip.AddDirectory(content);
                        zip.Save(udd2);
                    }

                    string sMessage;
                    int imported = new CUDD2(sc, uc, mc, Path.Combine(dir, "tmp"), null, true, UniarchModul.CAP).ImportUDD2_UD(udd2, manager, out sMessage);

                    Assert.True(imported == 1, sMessage);
                    CDocument arrived = Assert.IsAssignableFrom<CDocument>(Assert.Single(Assert.IsAssignableFrom<CFolder>(Assert.Single(stack.ItemCollection)).ItemCollection));
                    Assert.Equal("Lieferschein 4711", arrived.Name);
                    Assert.Single(arrived.ItemCollection);
                    Dralalio.Common.UDDocIndex stored = new Dralalio.Common.UDDocIndex(sc);
                    stored.LoadFromDB(sc, arrived.Guid);
                    Assert.Equal(aro, stored.IndexFields["SYS_ARO"]);
                }
                finally
                {
                    foreach (string sql in new[] { "SYS_INDEX WHERE HEFT_ID IN (SELECT ID FROM SYS_DMS_HEFT WHERE STAPEL_ID = ?)",
                        "SYS_BU_MAIN WHERE HEFT_ID IN (SELECT ID FROM SYS_DMS_HEFT WHERE STAPEL_ID = ?)",
                        "SYS_DMS_PAGES WHERE HEFT_ID IN (SELECT ID FROM SYS_DMS_HEFT WHERE STAPEL_ID = ?)",
                        "SYS_DMS_HEFT WHERE STAPEL_ID = ?", "SYS_MAPPEN WHERE STAPEL_ID = ?" })
                        using (OdbcCommand cmd = new OdbcCommand("DELETE FROM " + sql, con))
                        {
                            cmd.Parameters.AddWithValue("", stack?.Guid ?? "");
                            cmd.ExecuteNonQuery();
                        }
                    foreach (string sql in new[] { "GRUPPENRECHTE WHERE ARO = '" + aro + "'", "ORDNER WHERE ARO = '" + aro + "'",
                        "REGALE WHERE AR = 'MANDANTEN:00000001' AND NOT EXISTS (SELECT 1 FROM ORDNER WHERE RNAME = '00000001' AND ANAME = 'MANDANTEN')",
                        "ARCHIVE WHERE ANAME = 'MANDANTEN' AND NOT EXISTS (SELECT 1 FROM REGALE WHERE ANAME = 'MANDANTEN')" })
                        new OdbcCommand("DELETE FROM " + sql, con).ExecuteNonQuery();
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
