using System.Reflection;
using System.Windows.Forms;
using common_cs;
using Dralalio.Bririvan.UDInputMaskCtrl;
using Dralalio.Context;
using Tests.Shared;
using UAManagement.Archiv;
using Xunit;

namespace OwnCode.Tests
{
    // The configured (static custom) entry masks of the invoice capture.
    public class StaticCustomMaskTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static FieldElement Entry(string name, bool enabled)
        {
            return new FieldElement { Name = name, Label = name, Visible = true, Enabled = enabled, XA = 10, YA = 20, XE = 160, YE = 40 };
        }

        // With appended fields shown in the mask, the split mask's tax field follows the entry
        // "MWST Splitt" of the configuration (locked), not the main mask's entry "MWST" (open).
        [Fact]
        public void SplitMaskTaxFieldFollowsItsSplittEntry()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CMandantContext mc = new CMandantContext();
            mc.BuildDataContext(sc, uc, 1, 0, 0);
            FieldInfo config = typeof(CSystemContextData).GetField("_CustomStaticMaskConfigObject", Any);
            config.SetValue(sc.Data, new FieldInputMaskConfig { Fields = new[] { Entry("MWST", true), Entry("MWST Splitt", false) } });
            bool shown = sc.Data.ApendedFieldsInMask;
            sc.Data.ApendedFieldsInMask = true;
            try
            {
                using (StaticCustomMaskSplit mask = new StaticCustomMaskSplit())
                {
                    mask.Context.SystemContext = sc;
                    mask.Context.UserContext = uc;
                    mask.Context.MandantContext = mc;
                    typeof(StaticCustomMaskSplit).GetMethod("SetFieldsActivatedState", Any).Invoke(mask, null);

                    Assert.False(((Control)typeof(UDErfassungBasicSplit).GetField("cmbMWST", Any).GetValue(mask)).Enabled);
                }
            }
            finally
            {
                sc.Data.ApendedFieldsInMask = shown;
            }
        }
    }
}
