/*
 * Declares an internal class whose only member is an empty constructor.
 */
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using System.Data.SqlClient;

using UaManagement;
using SysUtils;

namespace Dralalio.Thmb
{
    class CStateBoxesPage
    {
        public CStateBoxesPage()
        { }
    }

}
