/*
 * Dialog shell holding a single option set; the constructor builds the designer controls and then
 * replaces the form font.
 */
using System.Windows.Forms;

namespace UACommonDlg
{
	public partial class DlgExportOption : Form
	{
		public DlgExportOption()
		{
			InitializeComponent();

      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		}
	}
}
