/*
 * Lets the user build a path expression by typing, by inserting placeholder tokens at the caret,
 * or by inserting a browsed folder path, and shows a preview of the resolved path using example
 * data. The constructor seeds the text box with the context's UnternehmenOnlineExportPath. Every
 * insertion goes through InsertAtPosition, and the resulting text change refreshes the preview in
 * txtExpression_TextChanged. After the dialog closes, callers read SpecialPathText.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;
using common_cs;

namespace Dralalio.UACommonDlg
{
    public partial class DlgSpecialPathBuilder : Form
    {
        private CSystemContext _sysContext = null;


        public DlgSpecialPathBuilder( string sFormText, CSystemContext sysContext )
        {
            InitializeComponent();
            Font = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            Text = sFormText;
            // sysContext must not be null, because its Data is read on the next lines.
            _sysContext = sysContext;

            // A fresh text box has its caret at 0, so the text becomes exactly the stored export
            // path.
            InsertAtPosition( _sysContext.Data.UnternehmenOnlineExportPath );
            lblResultPath.Text = common_cs.SpecialPathBuilder.ParseExampleString( _sysContext.Data.UnternehmenOnlineExportPath );
        }

        /// <summary>
        /// Returns the raw expression with placeholders still unresolved.
        /// </summary>
        public string SpecialPathText
        {
            get { return txtExpression.Text; }
        }




        /// <summary>
        /// Inserts at SelectionStart without replacing any selected text, so inserting "X" with the
        /// caret at 3 in "abcdef" gives "abcXdef".
        /// </summary>
        private void InsertAtPosition( string sText )
        {
            txtExpression.Text = txtExpression.Text.Insert( txtExpression.SelectionStart, sText ) ;

            // Set cursor to end of inserted string
            txtExpression.SelectionStart = txtExpression.Text.Length;

            // Returns keyboard focus to the text box, since clicking a button takes it away.
            txtExpression.Select();
            txtExpression.Focus();
        }


        private void btnMandNr_Click(object sender, EventArgs e)
        {
            InsertAtPosition( common_cs.SpecialPathBuilder.PlaceHolder.MandNr );
        }

        private void btnCurrentDate_Click(object sender, EventArgs e)
        {
            InsertAtPosition( common_cs.SpecialPathBuilder.PlaceHolder.CurrentDate );
        }

        private void btnMandantname_Click(object sender, EventArgs e)
        {
            InsertAtPosition( common_cs.SpecialPathBuilder.PlaceHolder.MandantName );
        }

        private void btnBenutzername_Click(object sender, EventArgs e)
        {
            InsertAtPosition( common_cs.SpecialPathBuilder.PlaceHolder.User );
        }

        private void btnWinUserDir_Click(object sender, EventArgs e)
        {
            InsertAtPosition( common_cs.SpecialPathBuilder.PlaceHolder.WinUserDir );
        }

        private void btnUserKuerzel_Click(object sender, EventArgs e)
        {
            InsertAtPosition( common_cs.SpecialPathBuilder.PlaceHolder.UserKuerzel );
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.Description = Text;
            // The chosen folder is inserted as a literal absolute path, not as a placeholder.
            dlg.RootFolder = Environment.SpecialFolder.UserProfile;

            if( DialogResult.OK == dlg.ShowDialog() )
            {
                InsertAtPosition( dlg.SelectedPath );
            }
        }

        private void txtExpression_SelectionChanged(object sender, EventArgs e)
        {

        }

        private void txtExpression_TextChanged(object sender, EventArgs e)
        {
            // Re-parses the whole expression on every change, including insertions made by the
            // buttons.
            lblResultPath.Text = common_cs.SpecialPathBuilder.ParseExampleString( txtExpression.Text );
        }
    }
}
