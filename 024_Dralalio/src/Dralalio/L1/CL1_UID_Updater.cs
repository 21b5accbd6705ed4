using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using DralaLioMissing;
using DralaLioNonIds;
using DralaLio.DralaLioNonIds;
using Dralalio.L1;
using UAManagement;

using ACM;
using ACM.Settings;

namespace Dralalio.L1
{
    public partial class CL1_UID_Updater
    {
        /// <summary>
        /// A List keeps insertion order and accepts duplicates, so one routine can appear twice.
        /// </summary>
        private List<CL1UIDUpdateFunctionDelegate> _delList;
    }
}
