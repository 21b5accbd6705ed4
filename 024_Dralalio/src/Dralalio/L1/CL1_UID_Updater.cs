/*
 * Declares a piece of a partial class that holds a private list of CL1UIDUpdateFunctionDelegate
 * values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Dralalio.L1;
using UAManagement;


namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// Has no initializer, so it stays null until something assigns it.
        /// </summary>
        private List<CL1UIDUpdateFunctionDelegate> _delList;
    }
}
