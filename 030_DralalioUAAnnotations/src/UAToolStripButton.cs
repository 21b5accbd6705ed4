using System.Windows.Forms;

namespace Dralalio.UAAnnotations
{
	/*****************************************************/
	/// <summary>
	/// class UAToolStripButton
	/// Button für das Menu UAAnnoMenu
	/// </summary>
	public class UAToolStripButton: ToolStripButton 
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public UAToolStripButton()
		{}
	}
}
