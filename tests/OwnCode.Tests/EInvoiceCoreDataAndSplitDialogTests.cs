using System.Reflection;
using System.Windows.Forms;
using Dralalio.UACommonUD.XRechnung;
using Dralalio.UACommonUD.XRechnungSemanticModel;
using Dralalio.Wawi.CSV2Order;
using UAManagement.Wawi;
using Xunit;

namespace OwnCode.Tests
{
    // The e-invoice extractor and the goods-receipt split dialog.
    public class EInvoiceCoreDataAndSplitDialogTests
    {
        // The seller's tax number (BT-32) reaches the stored core data, not its register number.
        [Fact]
        public void CoreDataTakesTheSellersTaxNumber()
        {
            var inv = new invoice
            {
                SELLER = new SELLERType
                {
                    Seller_legal_registration_identifier = new identifier { Value = "HRB 12345" },
                    Seller_tax_registration_identifier = new identifier { Value = "201/113/40209" }
                },
                BUYER = new BUYERType()
            };

            Assert.True(XRechnungIdxExtractorBase.GetBookingCoreData4View(inv, System.Globalization.CultureInfo.InvariantCulture, out var core).Result);
            Assert.Equal("201/113/40209", core.SellerTaxRegistrationIdentifier);
        }

        // Letters put into the split quantity are taken out again instead of ending the dialog.
        [Fact]
        public void SplitQuantityDropsLettersPutIn()
        {
            using (var form = new SysOrderSplitForm(new SysExtWeInfo { MENGE = 10 }))
            {
                var box = (TextBox)typeof(SysOrderSplitForm).GetField("txtCuttedMenge", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                box.Text = "ab";
                Assert.Equal("", box.Text);
            }
        }
    }
}
