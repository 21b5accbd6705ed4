/*
 * Keeps a list of CStellvertreterInfo entries in step with a database through an ODBC connection
 * opened from the context's ConnStrUD string. The full constructor loads the given entries first
 * and only then subscribes to CollectionChanged, so loading writes nothing back. After that, adds
 * call CStellvertreter.Create, removals call Delete with the entry's ID, and replacements call
 * Update, all on the one shared open connection. The parameterless constructor opens no connection
 * and hooks no handler, so changes to such an instance stay in memory.
 */
using System.Collections.ObjectModel;
using UAManagement.FENSAREX;
using Dralalio.Context;
using System.Collections.Specialized;
using System.Data.Odbc;
using System;

namespace BenManCtrl.Entitys
{
    public class CBenutzerStellvertreter : ObservableCollection<CStellvertreterInfo>, IDisposable
    {
        private CSystemContext m_sysContext = null;
        private OdbcConnection m_con = null;
        /// <summary>
        /// ctor
        /// </summary>
        public CBenutzerStellvertreter() : base()
        { }

        public CBenutzerStellvertreter(CStellvertreterInfos StellvertreterInfos, CSystemContext sysContext) : base()
        {
            m_sysContext = sysContext;
            m_con = new OdbcConnection(m_sysContext.Data.DBContext.ConnStrUD);
            m_con.Open();

            if(StellvertreterInfos != null)
            { 
                foreach(CStellvertreterInfo info in StellvertreterInfos.StellvertreterInfo)
                    Add(info);
            }

            // Clear raises Reset, which the handler ignores, so clearing the list calls nothing on
            // the database.
            CollectionChanged += CBenutzerStellvertreter_CollectionChanged;
        }

        private void CBenutzerStellvertreter_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach(CStellvertreterInfo info in e.NewItems)
                        CStellvertreter.Create(info, m_con);
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach(CStellvertreterInfo info in e.OldItems)
                        CStellvertreter.Delete(info.ID, m_con);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    foreach (CStellvertreterInfo info in e.NewItems)
                        CStellvertreter.Update(info, m_con);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
            }
        }

        /// <summary>
        /// Closes the connection opened by the full constructor; nothing happens when none was
        /// opened or it is already closed.
        /// </summary>
        public void Dispose()
        {
            if (m_con != null && m_con.State != System.Data.ConnectionState.Closed)
                m_con.Close();
        }
    }
}
