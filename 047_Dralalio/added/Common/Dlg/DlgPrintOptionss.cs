// Written for the build: the print options dialog (DlgPrintOptionss) was missing from the source.
// Members are those its callers use (GetUserPrintFilterSettings, the ctor, cbIndex, cbAnnotations,
// cbDMS); the choice is kept in the user's per-module print mode and "<modul>_Print_ShowDialog".
using System;
using System.Drawing;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using UAManagement;

namespace Dralalio.Common.Dlg
{
    /// <summary>
    /// Asks what is printed besides the pages: index data, DMS data, annotations, or only the
    /// index sheet without the document.
    /// </summary>
    public class DlgPrintOptionss : Form
    {
        public CheckBox cbIndex;
        public CheckBox cbDMS;
        public CheckBox cbAnnotations;
        private CheckBox cbNoDocument;
        private CheckBox cbShowDialog;
        private readonly CUserContext _UserContext;
        private readonly UniarchModul _Modul;

        /// <param name="bPage">single pages are printed: the index-sheet-only option is hidden</param>
        /// <param name="bShowAskOption">shows the "ask before every print" option</param>
        public DlgPrintOptionss(CUserContext userContext, UniarchModul modul, bool bPage, bool bShowAskOption)
        {
            _UserContext = userContext;
            _Modul = modul;

            Text = "Druckoptionen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 200);

            cbIndex = NewCheckBox("Indexdaten drucken", 12);
            cbDMS = NewCheckBox("DMS-Daten drucken", 36);
            cbAnnotations = NewCheckBox("Anmerkungen drucken", 60);
            cbNoDocument = NewCheckBox("Nur Indexblatt (ohne Dokument)", 84);
            cbShowDialog = NewCheckBox("Vor jedem Druck fragen", 120);
            cbNoDocument.Visible = !bPage;
            cbShowDialog.Visible = bShowAskOption;

            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(144, 160), Size = new Size(80, 26) };
            Button btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(230, 160), Size = new Size(80, 26) };
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            PrintingModus modus = (PrintingModus)userContext.Data.GetPrintModus(modul);
            cbIndex.Checked = modus.HasFlag(PrintingModus.INDEX);
            cbDMS.Checked = modus.HasFlag(PrintingModus.DMS);
            cbAnnotations.Checked = modus.HasFlag(PrintingModus.ANNOTATIONS);
            cbNoDocument.Checked = !bPage && modus.HasFlag(PrintingModus.NO_DOCUMENT);
            cbShowDialog.Checked = userContext.Data.GetShowDialogPrintOptions(modul);
        }

        private CheckBox NewCheckBox(string text, int y)
        {
            CheckBox cb = new CheckBox { Text = text, Location = new Point(12, y), AutoSize = true };
            Controls.Add(cb);
            return cb;
        }

        /// <summary>The print mode the check boxes make up.</summary>
        public PrintingModus PrintFilter
        {
            get
            {
                PrintingModus modus = PrintingModus.NONE;
                if (cbIndex.Checked) modus |= PrintingModus.INDEX;
                if (cbDMS.Checked) modus |= PrintingModus.DMS;
                if (cbAnnotations.Checked) modus |= PrintingModus.ANNOTATIONS;
                if (cbNoDocument.Visible && cbNoDocument.Checked) modus |= PrintingModus.NO_DOCUMENT;
                return modus;
            }
        }

        /// <summary>
        /// Returns the user's print mode for the module. The dialog is shown first when bAlwaysShow
        /// is set or the user asked to be asked before every print; with OK the choice is stored.
        /// </summary>
        /// <param name="bPage">single pages are printed</param>
        /// <param name="bAlwaysShow">show the dialog regardless of the user's setting</param>
        public static PrintingModus GetUserPrintFilterSettings(CUserContext userContext, UniarchModul modul, bool bPage, bool bAlwaysShow)
        {
            if (bAlwaysShow || userContext.Data.GetShowDialogPrintOptions(modul))
            {
                using (DlgPrintOptionss dlg = new DlgPrintOptionss(userContext, modul, bPage, true))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // GetPrintModus reads the UD mode outside the FT OEM; it is stored where it is read.
                        UniarchModul storeModul = userContext.Data.SystemContext.Data.OEM != OEM_TYPE.FT ? UniarchModul.UD : modul;
                        PrintingModus stored = (PrintingModus)userContext.Data.GetPrintModus(modul);
                        // A page dialog hides the index-sheet-only option; the stored flag stays as it was.
                        PrintingModus chosen = dlg.PrintFilter | (bPage ? stored & PrintingModus.NO_DOCUMENT : PrintingModus.NONE);
                        userContext.Data.SetPrintModus(storeModul, (int)chosen);
                        userContext.Data.SetShowDialogPrintOptions(modul, dlg.cbShowDialog.Checked);
                        return bPage ? dlg.PrintFilter : chosen;
                    }
                }
            }
            PrintingModus modus = (PrintingModus)userContext.Data.GetPrintModus(modul);
            // Pages are always printed with their image.
            return bPage ? modus & ~PrintingModus.NO_DOCUMENT : modus;
        }
    }
}
