using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using Dralalio.UniCapture.UCInputMaskCtrl;
using Tests.Shared;
using Xunit;

namespace OwnCode.Tests
{
    public class GoodsReceiptSearchTests
    {
        // An OCR file as the OCR writes it: the page text, the marker, two bytes, page width and
        // height, then one 16-byte record per character (code, ..., left, right, top, bottom).
        static string OcrFile(params (string word, int left, int top)[] words)
        {
            string text = string.Join(" ", words.Select(w => w.word));
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(Encoding.Default.GetBytes(text + ":::::~~~~~S2D~~~~~:::::"));
            bw.Write((short)0);
            bw.Write((uint)2480);
            bw.Write((uint)3508);
            foreach (var w in words)
            {
                for (int i = 0; i < w.word.Length; i++)
                {
                    bw.Write((ushort)w.word[i]);
                    bw.Write(new byte[6]);
                    bw.Write((ushort)(w.left + 20 * i));
                    bw.Write((ushort)(w.left + 20 * i + 18));
                    bw.Write((ushort)w.top);
                    bw.Write((ushort)(w.top + 30));
                }
                bw.Write((ushort)' ');
                bw.Write(new byte[14]);
            }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllBytes(path, ms.ToArray());
            return path;
        }

        // The goods-receipt matching finds a receipt's number and amount on the page with their
        // places, so its marks land on the words.
        [Fact]
        public void ReceiptValuesAreFoundWithTheirPlaceOnThePage()
        {
            string file = OcrFile(("Lieferschein", 200, 400), ("4711", 480, 400), ("Summe", 200, 900), ("119,00", 1800, 900));
            try
            {
                DocSearchIndex index = BuWkControllerBase.BuildDocSearchIndex("HEFT1",
                    new[] { new PageFulltextInfo { UID = "PAGE1", Path = file } }, CancellationToken.None);

                SearchMatchInfo number = index.Find("4711", ERP_FIELD_TYPE.WE_SCHEIN_NR, "WK1").Single();
                Assert.Equal("PAGE1", number.UID_PAGE);
                Assert.Equal(new RectangleF(480, 400, 78, 30), number.Area);

                SearchMatchInfo amount = index.Find("119.00", ERP_FIELD_TYPE.BRUTTO_GESAMT, "WK1").Single();
                Assert.Equal(new RectangleF(1800, 900, 118, 30), amount.Area);
                // nothing of the position part is taken for a word
                Assert.Equal(new[] { "Lieferschein", "4711", "Summe", "119,00" }, index.Pages.Single().Terms.Select(t => t.Text));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A goods-receipt line entered in the capture's entry mask (UCWareneingangCtrl), then a
        // save that cannot reach the database (its error shown and confirmed): the line is still
        // to be saved, so a refresh of the view keeps it.
        [Fact]
        public void EnteredLineSurvivesAFailedSaveAndTheRefreshAfterIt()
        {
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            object connection = typeof(CDBContext).GetField("ConnectionContext", Any).GetValue(sc.Data.DBContext);
            FieldInfo connStr = typeof(UAManagement.CConnectionContext).GetField("_sUnidesConnectionString", Any);
            string reachable = (string)connStr.GetValue(connection);
            using (UCWareneingangCtrl ctrl = new UCWareneingangCtrl())
            using (System.Windows.Forms.Timer confirm = new System.Windows.Forms.Timer { Interval = 200 })
            {
                ctrl.Context.SystemContext = sc;
                ctrl.Context.UserContext = uc;
                ctrl.Context.MandantContext = mc;
                typeof(UCWareneingangCtrl).GetMethod("Init", Any).Invoke(ctrl, new object[] { Guid.NewGuid().ToString("N") });
                ((Control)typeof(UCWareneingangCtrl).GetField("edINT_ARTIKEL_NR", Any).GetValue(ctrl)).Text = "A-4711";
                typeof(UCWareneingangCtrl).GetMethod("Add_WARENEINGANG", Any).Invoke(ctrl, null);

                confirm.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.DialogResult = DialogResult.OK; };
                confirm.Start();
                connStr.SetValue(connection, "DSN=nicht_erreichbar");
                try { ctrl.Save(); }
                finally { connStr.SetValue(connection, reachable); }
                typeof(UCWareneingangCtrl).GetMethod("RefreshView", Any).Invoke(ctrl, null);

                Assert.True(ctrl.DirtyFlag);
                Assert.Equal(1, (int)typeof(UCWareneingangCtrl).GetMethod("GetRowCount", Any).Invoke(ctrl, null));
            }
        }
    }
}
