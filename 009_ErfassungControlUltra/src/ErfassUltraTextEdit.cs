/*
 * Extends the Infragistics text editor with public per-field settings, all cleared in the
 * constructor, and shows a small information icon when the text overflows.
 */
using Infragistics.Win.UltraWinEditors;
using System.Drawing;

namespace ErfassungControlUltra
{
    public class ErfassUltraTextEdit : UltraTextEditor
    {
        #region members
        public bool bNeed4DB;
        public string szName;
        public string szInfo;
        public string szDBUser;
        public string szDBPwd;
        public int nArt;
        public bool bOhneNullen;
        public bool bNumWert;
        public bool bPflichtFeld;

        #endregion

        #region constructor

        public ErfassUltraTextEdit()
            : base()
        {
            this.bNeed4DB = false;
            this.szName = "";
            this.szInfo = "";
            this.szDBUser = "";
            this.szDBPwd = "";
            this.nArt = 0;
            this.bOhneNullen = false;
            this.bNumWert = false;
            this.bPflichtFeld = false;

            this.ShowOverflowIndicator = true;

            // Scales the system information icon down to 13 by 13 pixels for the overflow
            // indicator.
            this.OverflowIndicatorImage = new Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);
        }
        #endregion
    }
}
