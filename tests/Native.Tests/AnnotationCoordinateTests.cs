using System.Globalization;
using System.Threading;
using Dralalio.UAAnnotations;
using Xunit;

namespace Native.Tests
{
    public class AnnotationCoordinateTests
    {
        // A LEAD annotation file writes its coordinates with a decimal dot; on a machine whose
        // culture also uses the dot, a point at 100.4 stays at 100 and is not moved off the page.
        [Fact]
        public void LeadCoordinatesWithADecimalDotAreReadUnderADotCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal(100, new AnnoConverter().DoubleStringToInt("100.4"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
