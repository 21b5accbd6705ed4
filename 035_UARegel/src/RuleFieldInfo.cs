/*
 * Plain data holder for one rule field: its name, a numeric type code and a mask element kind.
 */
using System.Windows.Forms;
using UAManagement;
using UAManagement.DBUtilities;
using UAManagement.Helpers;
using UAManagement.MyResources;
using Dralalio;
using GdPicture14;

namespace UARegel
{
	public class RuleFieldInfo
	{
		public string sFieldName;
		/// <summary>
		/// -1 is the value when no type code has been assigned.
		/// </summary>
		public int iFieldType = -1;
		public enumMaskenElemente iArcMaskType = enumMaskenElemente.kText;
	}
}
