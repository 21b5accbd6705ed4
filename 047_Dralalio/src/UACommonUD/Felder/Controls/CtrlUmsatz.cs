/*
 * Wraps a caption label, a calculator editor for an amount and a small S/H field into one user
 * control, and exposes the caption and the editor's text as string properties.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Dralalio.UACommonUD.Felder.Controls
{
    public partial class CtrlUmsatz : UserControl
    {
        #region Deklarationen
        #endregion

		#region Eigenschaften
        [Description("Text des Labels."), Category("Ansicht")]
        public string LabelText
        {
            set { label.Text = value; }
            get { return label.Text; }
        }
        /// <summary>
        /// Passes the calculator editor's Text through unchanged as a string, with no parsing or
        /// checking here.
        /// </summary>
        public string Value
        {
            get { return ceUmsatz.Text; }
            set {ceUmsatz.Text = value; }
        }
		#endregion

		#region Konstruktoren
        public CtrlUmsatz()
		{
			InitializeComponent();
		}
		#endregion 
    }
}
