/*
 * Holds layout defaults for MainView: two static size values and a private enumeration whose three
 * members are numbered zero to two.
 */
using System.Windows.Forms;

namespace UAView
{
    public partial class MainView : System.Windows.Forms.Form
    {
        #region Fields

        private static int DEFAULT_TREFLST_HEIGHT = 150;
        private static int DEFAULT_TREFLST_WIDTH = 250;

        private enum TabOrientation
        {
            M = 0,
            O = 1,
            I = 2
        };

        #endregion



    }
}
