using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Reflection;
using common_cs;
using common_cs.Classification;
using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Tests.Shared;
using UAManagement;
using UAManagement.Fibu;
using Xunit;

namespace OwnCode.Tests
{
    public class CreditorLearningTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // invoices of two creditors: letterhead (address, VAT id, bank account; not every scan
        // shows all of it) and changing invoice lines
        static string Invoice(long creditor, int n)
        {
            string[] head = creditor == 70001
                ? new[] { "Elektro Blitz GmbH", "Hauptstrasse 7 Musterstadt", "USt-IdNr DE811111111", "Bankverbindung DE21300500000001234567" }
                : new[] { "Buerobedarf Mueller KG", "Lindenweg 12 Beispielheim", "USt-IdNr DE822222222", "Bankverbindung DE44500105175407324931" };
            string[] lines = creditor == 70001
                ? new[] { "Kabel Leitungsschutzschalter", "Steckdosen Schalter", "Leuchten Montage", "Verteiler Pruefung" }
                : new[] { "Papier Ordner", "Toner Kugelschreiber", "Haftnotizen Locher", "Briefumschlaege Heftklammern" };
            return string.Join(" ", head.Where((h, i) => i == 0 || i != n)) + " Rechnung " + (4711 + n) + " " + lines[n];
        }

        // Saving a document in the entry mask (KI_Learn) teaches its text to the client's creditor
        // classifier as an example of the booked creditor, when the creditor's learning is switched
        // on; after three invoices of each creditor the classifier recognises them in new ones.
        [Fact]
        public void SavedDocumentsTeachTheirCreditorToTheClassifier()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            UAManagement.Context.CBaseSystemContext ctx = sc.Data.GetBaseSystemContext();

            CStackManager manager = new CStackManager(sc, uc, mc, UniarchModul.UD);
            CStack stack = new CStack("", "Stapel", "", UniarchModul.UD, 0, manager);
            stack.IsStructLoaded = true;
            manager.Add(stack, true);
            CFolder folder = new CFolder("", "Mappe", stack.Guid, 0, stack);
            Dictionary<string, long> docs = new Dictionary<string, long>();
            List<CFileItem> texts = new List<CFileItem>();
            using (OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    // two creditors; the first one's learning switched off in the account list
                    Assert.Null(PersonenKonto.Create(1, 0, 0, 0, 70001, 2, "Elektro Blitz GmbH", con).Error);
                    Assert.Null(PersonenKonto.Create(1, 0, 0, 0, 70002, 2, "Buerobedarf Mueller KG", con).Error);
                    Assert.True(PersonenKonto.Update_KI_Enabled(1, 0, 0, 0, 70001, 2, "", false, con));
                    stack.AddFolder(folder, -1);
                    for (int i = 0; i < 3; i++)
                        foreach (long creditor in new long[] { 70001, 70002 })
                        {
                            string heft = Guid.NewGuid().ToString("N").ToUpper(), page = Guid.NewGuid().ToString("N").ToUpper();
                            docs.Add(heft, creditor);
                            // index and booking on the creditor, saved as the entry mask saves them
                            UDDocIndex booking = new UDDocIndex(sc);
                            booking.SetIndexField("Konto", creditor.ToString());
                            booking.Refresh_SYS_BU_MAIN_Row();
                            Assert.True(booking.SaveToDB(sc, heft));
                            // the page with its stored OCR text
                            string ocr = Path.Combine(Path.GetTempPath(), page + ".txt");
                            File.WriteAllText(ocr, Invoice(creditor, i) + ":::::~~~~~S2D~~~~~:::::");
                            texts.Add(CFileItem.AddNew(ctx, page, new FileInfo(ocr), DOK_ART.OCRIN, "SU"));
                            Assert.NotNull(texts[texts.Count - 1]);
                            File.Delete(ocr);
                            CCapUDDocument doc = new CCapUDDocument(heft, "Rechnung", folder, UniarchModul.UD, docs.Count);
                            folder.AddDocument(doc, -1);
                            doc.ItemCollection.Add(new CPage(ctx, new CPageData { SYS_ID = page, HEFT_ID = heft }));
                        }

                    UDInstance instance = (UDInstance)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(UDInstance));
                    typeof(UAInstance).GetField("_SystemContext", Any).SetValue(instance, sc);
                    typeof(UAInstance).GetField("_UserContext", Any).SetValue(instance, uc);
                    typeof(UAInstance).GetField("_MandantenContext", Any).SetValue(instance, mc);
                    typeof(CapInstance).GetField("_StapelManager", Any).SetValue(instance, manager);
                    // the instance's handler of the mask's KI_Learn event, raised after each save
                    MethodInfo kiLearn = typeof(UDInstance).GetMethod("UDInstance_KI_Learn", Any);
                    ClassifierIndex classifier = mc.Data.UDKreditorClassifyIndex;
                    string nameA = KreditorClassifier.GetKreditorCategoryName(PersonenKonto.GetById(1, 0, 0, 0, 70001, 2, con, false));
                    string nameB = KreditorClassifier.GetKreditorCategoryName(PersonenKonto.GetById(1, 0, 0, 0, 70002, 2, con, false));

                    string firstA = docs.Keys.First();
                    kiLearn.Invoke(instance, new object[] { null, new Dralalio.Bririvan.UDDataUICtrl.KI_TriggerEventArgs(firstA) });
                    Assert.Empty(classifier.Categories);

                    Assert.True(PersonenKonto.Update_KI_Enabled(1, 0, 0, 0, 70001, 2, "", true, con));
                    foreach (string heft in docs.Keys)
                        kiLearn.Invoke(instance, new object[] { null, new Dralalio.Bririvan.UDDataUICtrl.KI_TriggerEventArgs(heft) });
                    Assert.Equal(new[] { nameA + "/3", nameB + "/3" }, classifier.Categories.Values.Select(c => c.Name + "/" + c.DocCount).OrderBy(n => n));

                    foreach (var expected in new[] { (70001L, nameA), (70002L, nameB) })
                    {
                        ClassifyResult result = Classifier.Classify(classifier.CreateDataInstance(Invoice(expected.Item1, 3), TERM_CREATION_MODUS.SINGLE_DOC_TERM),
                            classifier, sc.Data.ClassifierSettings);
                        Assert.True(result.IsClassified, "classified as " + expected.Item2);
                        Assert.Equal(expected.Item2, result.ClassifiedCategory.Name);
                    }
                }
                finally
                {
                    Sql(con, "DELETE FROM LIEFERANTEN WHERE MANDNR = 1 AND NR IN (70001, 70002)");
                    foreach (string heft in docs.Keys)
                        UDDocIndex.Delete(heft, sc, con);
                    foreach (CFileItem text in texts.Where(t => t != null))
                        text.Delete(con);
                    Sql(con, "DELETE FROM SYS_MAPPEN WHERE ID = ?", folder.Guid);
                }
            }
        }

        static void Sql(OdbcConnection con, string sql, params object[] values)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
