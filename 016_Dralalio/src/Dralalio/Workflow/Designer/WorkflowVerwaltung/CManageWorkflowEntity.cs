/*
 * Holds workflow pool items in an observable list and sends removals and replacements to the
 * approve WCF service one item at a time, so the whole list never has to be reloaded. The
 * constructor fills the collection before it subscribes to CollectionChanged, so the first adds
 * never reach the server. Every change event gets the service again and checks that it is
 * available for each item before calling it. Add, Move and Reset events only end the handler.
 * Dispose closes the ODBC connection if one is set and still open.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Odbc;
using Dralalio.ApproveService;
using System.Linq;
using System.Collections.Specialized;
using System.ServiceModel;

namespace Dralalio.Workflow.Designer.WorkflowVerwaltung
{
    using WFPoolItemInfo = Dralalio.ApproveService.WFPoolItemInfo;
    using WFPoolItemInfoExt = Dralalio.ApproveService.WFPoolItemInfoExt;
    /// <summary>
    /// Wrapper-Klasse für die WF-Verwaltung (WCF-Client WorkflowService)
    /// Inherit from ObservableCollection<WFPoolItemInfoExt> for 
    /// single commit changes, no reloading of the whole collection
    /// </summary>
    public class CManageWorkflowEntity : ObservableCollection<WFPoolItemInfoExt>,
      IDisposable
    {
        #region members
        OdbcConnection m_con = null;
        common_cs.DBWCFJobServerData _serverConfig;
        UAManagement.Server.ServerInfo _serverInfo;
        IApproveService _uas;
        #endregion
        #region constructor
        public CManageWorkflowEntity(
            WFPoolItemInfoExt[] wfItems,
            UAManagement.Server.ServerInfo serverInfo)
        {
            _serverInfo = serverInfo;
            foreach (WFPoolItemInfoExt wfItem in wfItems)
                this.Add(wfItem);

            // The service proxy is fetched here only when the workflow service check passes, so
            // _uas can stay null after construction.
            if (WorkflowManager.CheckWorkflowService(_serverInfo)
                && _uas == null)
                _uas = WorkflowManager.GetApproveService(_serverInfo);

            _serverConfig = new common_cs.DBWCFJobServerData(
                UAManagement.Server.WCFServerType.WCFApproveServer);

            //Auf die CollectionChanged Methode registrieren
            CollectionChanged += new NotifyCollectionChangedEventHandler(CManageWorkflowEntity_CollectionChanged);
        }
        #endregion

        /// <summary>
        /// Reacts to one collection change at a time: a removal deletes items on the server and a
        /// replacement updates them.
        /// </summary>
        private void CManageWorkflowEntity_CollectionChanged(System.Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A new proxy is fetched on every event, whatever the availability check returns, and
            // it replaces the one from the constructor.
            _uas = WorkflowManager.GetApproveService(_serverInfo);
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                    // Each removed item is copied into a new WFPoolItemInfo, and the current
                    // Windows user name is sent as the user who deletes it.
                    foreach (WFPoolItemInfo wfItem in e.OldItems)
                    { 
                        if (WorkflowManager.CheckWorkflowService(_serverInfo))                        
                        {
                            //WCF-Mit Client zu Server
                            WFPoolItemInfo wfItemInfo = new WFPoolItemInfo();
                            wfItemInfo.INACTIV = wfItem.INACTIV;
                            wfItemInfo.SYS_ID = wfItem.SYS_ID;
                            wfItemInfo.SYSTEM_WORKFLOW = wfItem.SYSTEM_WORKFLOW;
                            wfItemInfo.TEMPLATE_ID = wfItem.TEMPLATE_ID;
                            wfItemInfo.TEMPLATE_NAME = wfItem.TEMPLATE_NAME;
                            wfItemInfo.WFNAME = wfItem.WFNAME;
                            wfItemInfo.XAML = wfItem.XAML;
                            _uas.WFD_WorkflowPoolItem_Delete(Environment.UserName, wfItemInfo);
                        }
                    }
                    // The jump goes to the shared break, so a removal never runs the Replace
                    // branch below.
                    goto case NotifyCollectionChangedAction.Add;
                case NotifyCollectionChangedAction.Replace:
                    // Only the new items are sent as updates, and no delete is sent for the items
                    // they replace.
                    foreach (WFPoolItemInfo wfItem in e.NewItems)
                    { 
                        if (WorkflowManager.CheckWorkflowService(_serverInfo))
                        {
                            //WCF-Mit Client zu Server
                            WFPoolItemInfo wfItemInfo = new WFPoolItemInfo();
                            wfItemInfo.INACTIV = wfItem.INACTIV;
                            wfItemInfo.SYS_ID = wfItem.SYS_ID;
                            wfItemInfo.SYSTEM_WORKFLOW = wfItem.SYSTEM_WORKFLOW;
                            wfItemInfo.TEMPLATE_ID = wfItem.TEMPLATE_ID;
                            wfItemInfo.TEMPLATE_NAME = wfItem.TEMPLATE_NAME;
                            wfItemInfo.WFNAME = wfItem.WFNAME;
                            wfItemInfo.XAML = wfItem.XAML;
                            // Unlike the delete copy above, the update copy also carries
                            // WEPruefung.
                            wfItemInfo.WEPruefung = wfItem.WEPruefung;
                            _uas.WFD_WorkflowPoolItem_Update(wfItemInfo);
                        }
                    }
                    goto case NotifyCollectionChangedAction.Add;
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    break;
            }       
        }
        #region IDisposable Members
        public void Dispose()
        {
            // Closes the connection only when one is set and it is not already closed.
            if (m_con != null)
            {
                if (m_con.State != ConnectionState.Closed)
                    m_con.Close();
            }
        }
        #endregion
    }


}
