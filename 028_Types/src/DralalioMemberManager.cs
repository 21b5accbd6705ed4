/*
 * Fetches archive users and groups from the approve service and caches each list on the instance
 * after its first request. GetServiceClient looks up the approve server through the database and
 * returns a service proxy. GetUserList and GetGroups call it only while their cache is null.
 * GetCombinedUserString answers from the user cache and fills it first when needed.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Linq;

using Dralalio;
using UAManagement.Context;
using Dralalio.ApproveService;

namespace Types
{
    public class DralalioMemberManager
    {
        IApproveService _uas;

        ObservableCollection<ArchivUser> usrInfos;
        ObservableCollection<ArchivGroup> grpInfos;

        /// <summary>
        /// The ODBC connection is opened only to look up the approve server entry and is closed
        /// before the proxy is created.
        /// </summary>
        IApproveService GetServiceClient()
        {
            CBaseSystemContext bsContext = new CBaseSystemContext(null, null);

            OdbcConnection con = new OdbcConnection(bsContext.ConContext.UnidesConnectionString);
            con.Open();
            UAManagement.Server.ServerInfo wcfInfo = UAManagement.Server.Server.GetByType(UAManagement.Server.WCFServerType.WCFApproveServer, con);
            con.Close();

            return Dralalio.WorkflowManager.GetApproveService(wcfInfo);
        }

        public DralalioMemberManager()
        {

        }

        /// <summary>
        /// Resets only the group cache, so the next GetGroups call asks the service again; the user
        /// list has no such reset.
        /// </summary>
        public void ClearGroupInfos()
        {
            grpInfos = null;    
        }

        /// <summary>
        /// The cache is created before the service is asked. When the service is not alive or
        /// throws, an empty or partial list stays cached, and later calls do not retry. The pseudo
        /// user SYSTEMVAR.ABSENDER, which stands for the workflow creator, is added only after the
        /// fetch loop finishes without error.
        /// </summary>
        public ArchivUser[] GetUserList()
        {
            if (usrInfos == null)
            {
                _uas = GetServiceClient();
                usrInfos = new ObservableCollection<ArchivUser>();
                try
                {
                    if (_uas != null && _uas.IsAlive() )
                    {
                        foreach (ArchivUser usr in _uas.GetArchivUser())
                        {
                            usrInfos.Add(usr);
                        }

                        usrInfos.Add(new ArchivUser()
                        {
                            Kuerzel = "SYSTEMVAR.ABSENDER",
                            Fullname = "Workflow Ersteller (SYSTEMVAR.ABSENDER)",
                            Identity = "SYSTEMVAR.ABSENDER"
                        });
                    }
                }
                catch (Exception)
                { }
            }

            return usrInfos.ToArray();
        }

        /// <summary>
        /// Ein Kuerzel kann mehrfach in verschiedenen Mandanten vorhanden sein. Daher wird hier nach dem ersten Treffer ausgegeben.
        /// </summary>
        /// <param name="sKuerzel"></param>
        /// <returns></returns>
        public string GetCombinedUserString(string sKuerzel)
        {
            // Matches on Identity, not Kuerzel, and returns the Fullname of the first match, or
            // null when none matches. For example, "SYSTEMVAR.ABSENDER" gives "Workflow Ersteller
            // (SYSTEMVAR.ABSENDER)" once the user list was loaded.
            if (usrInfos == null)
            {
                GetUserList();
            }

            return usrInfos.Where(c => c.Identity == sKuerzel)
                .Select(c => c.Fullname)
                .FirstOrDefault();
        }

        /// <summary>
        /// Same caching rules as GetUserList, without an added pseudo entry.
        /// </summary>
        public ArchivGroup[] GetGroups()
        {
            if (grpInfos == null)
            {
                _uas = GetServiceClient();
                grpInfos = new ObservableCollection<ArchivGroup>();
                try
                {
                    if (_uas != null && _uas.IsAlive())
                    {
                        foreach (ArchivGroup grp in _uas.GetArchivGroups())
                        {
                            grpInfos.Add(grp);
                        }
                    }
                }
                catch (Exception)
                { }
            }

            return grpInfos.ToArray();
        }
    }
}
