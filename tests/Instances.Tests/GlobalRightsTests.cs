using Xunit;

namespace Instances.Tests
{
    // A user's global rights as the L1 layer and UAManagement read them.
    public class GlobalRightsTests
    {
        // A rights string of at least 10 characters is valid (IsValidGlobaleRechte); the flags it
        // does not reach read as not granted, the ones it holds are kept. Both readers: the L1
        // layer's and UAManagement's, which the sign-in reads BENUTZER.RECHTE with.
        [Fact]
        public void GlobaleRechte_ShortValidString_IsReadWithMissingPositionsOff()
        {
            var l1 = Dralalio.L1.L1CGlobaleRechte.GetObjectFromString("1100000010");
            Assert.Null(l1.Error);
            Assert.True(l1.CanStartUnides);
            Assert.True(l1.CanStartUnicapture);
            Assert.False(l1.CanStartUniView);
            Assert.True(l1.CanImportDorrinex);
            Assert.False(l1.CanSendAsEMail);
            Assert.False(l1.CanStartWebWorkflow);

            var ua = UAManagement.FENSAREX.CGlobaleRechte.GetObjectFromString("1100000100000000");
            Assert.Null(ua.Error);
            Assert.True(ua.CanStartUnides);
            Assert.True(ua.CanEdit);
            Assert.False(ua.CanStartWebWorkflow);
            Assert.False(ua.CanChangeDmsSettings);
        }
    }
}
