using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dralalio.Bririvan.UDInputMaskCtrl;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace OwnCode.Tests
{
    public class AdataMaskTests
    {
        static string[] Items(UltraCombo combo, string valueColumn)
        {
            // the drop-down lists the rows of its bound table
            return combo.Items.Cast<DataRowView>().Select(r => r["Nr"] + "=" + r[valueColumn]).ToArray();
        }

        static UltraCombo Combo(UDAdataMainMask mask, string name)
        {
            return (UltraCombo)typeof(UDAdataMainMask).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mask);
        }

        // The ADATA entry mask fills its code combos on load with the codes the ADATA export writes.
        [Fact]
        public void AdataMaskLoadFillsTheCodeCombosWithTheExportCodes()
        {
            using (Form form = new Form())
            {
                UDAdataMainMask mask = new UDAdataMainMask();
                form.Controls.Add(mask);
                form.Show();
                Application.DoEvents();

                Assert.Equal(new[] { "1=Debitor", "2=Kreditor" }, Items(Combo(mask, "cmblSA"), "Value"));
                Assert.Equal(new[] { "0=Rechnung", "1=Rechnung", "2=Gutschrift", "3=Rechnung Storno", "4=Gutschrift Storno",
                    "5=Rechnung Vortrag", "6=Gutschrift Vortrag", "7=Rechnung Vortrag Storno", "8=Gutschrift Vortrag Storno" },
                    Items(Combo(mask, "cmblBKZ"), "Value"));
                Assert.Equal(new[] { "0=Standard", "1=Scheck", "2=Ueberweisung", "3=manuell", "4=Lastschrift" }, Items(Combo(mask, "cmblZKZ"), "Value"));
                Assert.Equal(new[] { "1=Eingangsrechnung", "2=Ausgangsrechnung", "3=Abschlagsrechnung", "4=Schlussrechnung" }, Items(Combo(mask, "cmblRA"), "Value"));
                Assert.Equal("EUR", Combo(mask, "cmblWKZ").Items.Cast<DataRowView>().Single()["Kuerzel"]);
            }
        }
    }
}
