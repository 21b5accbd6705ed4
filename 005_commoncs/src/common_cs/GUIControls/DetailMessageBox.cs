/*
 * Wraps a details-capable message dialog behind static Show overloads that resemble the standard
 * MessageBox.Show family. Each overload builds a DlgMessageBox from text, plus optional caption,
 * buttons, icon, default button and details string. It then copies the detail-button,
 * scroll-to-end and save-as flags onto the dialog through an object initializer. Finally it shows
 * the dialog modally and returns the DialogResult. Overloads that take an IWin32Window pass it to
 * ShowDialog as the owner. The two sizable variants also forward a minimum message character count
 * and a details word-wrap flag.
 */
using System;
using System.Windows.Forms;

namespace common_cs.GUIControls
{
    /// <summary>
    /// Holds no state: every call creates its own dialog instance, so concurrent or repeated calls
    /// do not share settings.
    /// </summary>
    public class DetailMessageBox
    {
        /// <summary>
        /// Minimal form: only the text and details are given to the constructor, so caption,
        /// buttons and icon are whatever DlgMessageBox uses when they are omitted.
        /// </summary>
        public static DialogResult Show(String text, bool bShowDetails = false,
            string sDetails = "", bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            // The initializer assigns the three flags after the constructor has run but before the
            // dialog is shown, so the dialog already holds them when it opens.
            DlgMessageBox dlg = new DlgMessageBox(text, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            // ShowDialog blocks until the user closes the dialog, and the button the user chose
            // comes back as the result.
            return dlg.ShowDialog();
        }

        /// <summary>
        /// Same as the owner-less form, except the dialog is shown modal to the given owner window.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, String text, bool bShowDetails = false,
            string sDetails = "", bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            return dlg.ShowDialog(owner);
        }

        /// <summary>
        /// Adds a caption; the constructor chosen here takes text, caption and details.
        /// </summary>
        public static DialogResult Show(String text, String caption, bool bShowDetails = false,
            string sDetails = "", bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            return dlg.ShowDialog();
        }

        public static DialogResult Show(IWin32Window owner, String text, String caption, bool bShowDetails = false,
            string sDetails = "", bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            return dlg.ShowDialog(owner);
        }

        /// <summary>
        /// Adds the button set, which determines which DialogResult values the caller can receive.
        /// </summary>
        public static DialogResult Show(String text, String caption, MessageBoxButtons buttons, bool bShowDetails = false,
            string sDetails = "", bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, buttons, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            return dlg.ShowDialog();
        }

        public static DialogResult Show(IWin32Window owner, String text, String caption, MessageBoxButtons buttons, bool bShowDetails = false,
            string sDetails = "", bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, buttons, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            return dlg.ShowDialog(owner);
        }

        /// <summary>
        /// Adds an icon; this overload has no owner, so ShowDialog runs without one.
        /// </summary>
        public static DialogResult Show(String text, String caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, bool bShowDetails = false, string sDetails = "", bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
                DlgMessageBox dlg = new DlgMessageBox(text, caption, buttons,
                    icon, sDetails)
                {
                    ShowDetailButton = bShowDetails,
                    ScrollDetailsToEnd = bScrollDetailsToEnd,
                    ShowSaveAsButton = bShowSaveAs,
                };
                return dlg.ShowDialog();
        }

        /// <summary>
        /// Unlike Show, this passes nMinMsgCharCount and bDetailsWordWrap to the constructor, and
        /// it also sets TopMost, so the dialog stays above other top-level windows.
        /// </summary>
        public static DialogResult ShowSizable(String text, String caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, bool bShowDetails = false, string sDetails = "", 
            bool bScrollDetailsToEnd = false, int? nMinMsgCharCount = null, 
            bool bDetailsWordWrap = true, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, buttons,
                    icon, sDetails, nMinMsgCharCount, bDetailsWordWrap)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
                TopMost = true
            };
            // No owner is passed here; TopMost set above is what keeps the dialog in front.
            return dlg.ShowDialog();
        }

        /// <summary>
        /// Here the details button is always shown, whatever the caller passes. bShowDetailsOnstart
        /// and sDetails have no defaults, so callers must supply both. Unlike ShowSizable, this
        /// method leaves TopMost unset.
        /// </summary>
        public static DialogResult ShowSizableWithDetails(String text, String caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, bool bShowDetailsOnstart, string sDetails, bool bScrollDetailsToEnd = false,
            int? nMinMsgCharCount = null, bool bDetailsWordWrap = true, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, buttons,
                icon, sDetails, nMinMsgCharCount, bDetailsWordWrap)
            {
                ShowDetailButton = true,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            // SetDetailsVisible has to be called before ShowDialog, because ShowDialog does not
            // return until the dialog has closed. For example, passing true opens the dialog with
            // its details already expanded.
            if(bShowDetailsOnstart) dlg.SetDetailsVisible();
            return dlg.ShowDialog();
        }

        public static DialogResult Show(IWin32Window owner, String text, String caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, bool bShowDetails = false, string sDetails = "", bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, buttons,
                icon, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            return dlg.ShowDialog(owner);
        }

        /// <summary>
        /// Adds a default button, which goes to the six-argument constructor together with the
        /// buttons and icon.
        /// </summary>
        public static DialogResult Show(String text, String caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool bShowDetails = false, string sDetails = "",
            bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, buttons, icon, defaultButton, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            return dlg.ShowDialog();
        }

        /// <summary>
        /// Fullest overload: it takes an owner, caption, buttons, icon and default button, and it
        /// shows the dialog modal to the owner.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, String text, String caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, bool bShowDetails = false, string sDetails = "",
            bool bScrollDetailsToEnd = false, bool bShowSaveAs = true)
        {
            DlgMessageBox dlg = new DlgMessageBox(text, caption, buttons, icon, defaultButton, sDetails)
            {
                ShowDetailButton = bShowDetails,
                ScrollDetailsToEnd = bScrollDetailsToEnd,
                ShowSaveAsButton = bShowSaveAs,
            };
            return dlg.ShowDialog(owner);
        }
    }
}
