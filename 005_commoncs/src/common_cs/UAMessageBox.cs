/*
 * Implements IUAMessageBox by forwarding to the Windows Forms MessageBox, and adds archive-result
 * messages that a single flag can switch off. EnableArcResult and the obsolete
 * EnableArcResultMassages read and write the same field, so either one controls both
 * ShowArcDocResult overloads.
 */
#define MSG_MODUL

using System;
using System.Windows.Forms;
using common_cs.GUIControls;

namespace common_cs
{
    /// <summary>
    /// Message-Handling Komponente welches mit WindowsForms-MessageBox statisch subsituierbar.
    /// </summary>
    public class UAMessageBox : IUAMessageBox
    {

        /// <summary>
        /// Defaults to true. Show, ShowError and ShowWarning ignore it.
        /// </summary>
        private bool _EnableArcResultMassages = true;

        public System.Windows.Forms.DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public void ShowArcDocResult(int iDiffCount)
        {
            if (!_EnableArcResultMassages) return;

            // A count of one gives the singular text, a higher count gives the number, and zero or
            // a negative value gives a warning that nothing was archived.
            if (iDiffCount == 1)
                this.Show("Es wurde eine Heftung erfolgreich archiviert!", "Archivierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (iDiffCount > 1)
                this.Show(string.Format("Es wurden {0} Heftungen erfolgreich archiviert!", iDiffCount), 
                    "Archivierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                this.Show("Es wurden keine Heftungen archiviert!",
                    "Archivierung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// With counts 3 and 5 the text reads "Es wurden 3 von 5 Heftungen archiviert."; a count of
        /// 0 replaces it with the nothing-archived text. Whether sDetails is non-empty is passed on
        /// to DetailMessageBox.
        /// </summary>
        public void ShowArcDocResult(int nCountAll, int nCountInt, int? nCountExt, string sDetails)
        {
            if (!_EnableArcResultMassages) return;
            bool bDetails =  !string.IsNullOrEmpty(sDetails);

            string sText = string.Format(@"Es wurden {0} von {1} Heftungen archiviert.", nCountInt, nCountAll);
            if (nCountInt == 0) sText = "Es wurden keine Heftungen archiviert!";
            DetailMessageBox.Show(sText, "Archivierung", bDetails, sDetails, false, bDetails);
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton btn)
        {
            return MessageBox.Show(text, caption, buttons, icon, btn);
        }

        public bool EnableArcResult
        {
            get
            { return _EnableArcResultMassages; }
            set
            {_EnableArcResultMassages = value;}
        }
        [Obsolete("Bitte benutzen Sie stattdessen EnableArcResult-Eigenschaft")]
        public bool EnableArcResultMassages
        {
            get
            { return _EnableArcResultMassages; }
            set
            {_EnableArcResultMassages = value;}
        }

        /// <summary>
        /// Uses the Stop icon and calls MessageBox directly rather than going through this class's
        /// Show methods.
        /// </summary>
        public void ShowError(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        public void ShowWarning(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
   
}
