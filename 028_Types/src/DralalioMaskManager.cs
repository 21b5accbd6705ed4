/*
 * Lists the NAME column of every row in SYS_ERF_MASKEN over an ODBC connection built from a base
 * system context, returning the names in reader order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Context;

namespace Types
{
    public class DralalioMaskManager
    {
        Dralalio.ApproveService.IApproveService _uas;
        CBaseSystemContext _bsContext;
        public DralalioMaskManager()
        {
            _bsContext = new CBaseSystemContext(null, null);
        }
        ObservableCollection<string> masks;

        /// <summary>
        /// Opens a new connection on each call and disposes it afterwards. UID and ART are selected
        /// but only NAME is collected, and an empty table gives an empty array.
        /// </summary>
        public string[] GetMaskList()
        {
            List<string> maskennamen = new List<string>();
            using(OdbcConnection con = new OdbcConnection(_bsContext.ConContext.ConnStrUD))
            {
                con.Open();
                OdbcCommand cmd = new OdbcCommand("select SYS_ERF_MASKEN.UID, SYS_ERF_MASKEN.NAME, SYS_ERF_MASKEN.ART from SYS_ERF_MASKEN", con);
                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        maskennamen.Add(rdr["NAME"].ToString());
                    }
                }
            }
            return maskennamen.ToArray();
        }
    }
}
