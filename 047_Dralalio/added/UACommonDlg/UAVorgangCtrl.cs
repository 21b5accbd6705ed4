// Own code that the tree lacks: Dralalio.UACommonDlg.UAVorgangCtrl, the process inbox of the
// capture instances (UCInstance, UDInstance: property UAVorgang), written from what they call.
// It lists the processes (table SYS_DMS_INFO2) of the instance's module addressed to the user or
// to one of the user's groups, in the clients the user has rights on (the same joins as
// UAManagement.Vorgang.VorgangStatistics.GetVorgangStatisticsByUser). The list is reloaded on a
// timer; new processes and the count are reported (DmsNotifyer, DmsCountNotifyer); a double click
// or Enter fetches the selected processes (DmsFetchEntry, handled by the instance).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Dralalio.Common;
using Dralalio.UACommonUD;
using VorgangInfo = UAManagement.Vorgang.VorgangInfo;

namespace Dralalio.UACommonDlg
{
    public class UAVorgangCtrl : UVComponent
    {
        private const int DefaultInterval = 300000;

        private readonly ListView _List = new ListView();
        private readonly Label _Status = new Label();
        private readonly Timer _Timer = new Timer();
        private HashSet<string> _Known;

        public event EventHandler<CDmsFetchEntryEventArgs> DmsFetchEntry;
        public event EventHandler<CVorgangNotifyEventArgs> DmsNotifyer;
        public event EventHandler<CVorgangCountNotifyEventArgs> DmsCountNotifyer;

        /// <summary>Allowed with the licence models of the UC and UD instances that host it.</summary>
        public UAVorgangCtrl() : base(new List<LicenseModel> { LicenseModel.Single, LicenseModel.LM_DocsOfWork })
        {
            _List.View = View.Details;
            _List.FullRowSelect = true;
            _List.HideSelection = false;
            _List.Dock = DockStyle.Fill;
            _List.Columns.Add("Betreff", 220);
            _List.Columns.Add("Von", 100);
            _List.Columns.Add("Mandant", 150);
            _List.Columns.Add("Erstellt", 110);
            _List.Columns.Add("Fällig", 80);
            _List.DoubleClick += (s, e) => FetchSelected();
            _List.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) FetchSelected(); };
            _Status.Dock = DockStyle.Bottom;
            _Status.Height = 18;
            Controls.Add(_List);
            Controls.Add(_Status);
            _Timer.Tick += (s, e) => RefreshEntrys();
        }

        /// <summary>Registered: the list is loaded and then reloaded at the user's interval for this module.</summary>
        protected override void Start()
        {
            int nInterval = Modul == UniarchModul.UC ? Context.UserContext.Data.UC_Vorgang_RefreshInterval : Context.UserContext.Data.UD_Vorgang_RefreshInterval;
            _Known = null;
            RefreshEntrys();
            SetTimerInterval(nInterval > 0 ? nInterval : DefaultInterval);
        }

        public void SetTimerInterval(int nInterval)
        {
            if (nInterval <= 0)
                return;
            _Timer.Stop();
            _Timer.Interval = nInterval;
            if (SuccessfullRegistered)
                _Timer.Start();
        }

        public void TimerStop()
        {
            _Timer.Stop();
        }

        /// <summary>RefreshEntrys on the control's thread (callers may run on another one).</summary>
        public void InvokeRefreshEntrys()
        {
            if (InvokeRequired)
                Invoke((MethodInvoker)RefreshEntrys);
            else
                RefreshEntrys();
        }

        /// <summary>
        /// Reloads the list. Processes not in the previous load are reported as new (not on the
        /// first load), the count always. On a database error the list stays and the error is shown.
        /// </summary>
        public void RefreshEntrys()
        {
            if (!SuccessfullRegistered)
                return;

            List<VorgangInfo> infos;
            try
            {
                infos = LoadEntries();
            }
            catch (OdbcException ex)
            {
                _Status.Text = "Vorgänge konnten nicht geladen werden: " + ex.Message;
                return;
            }
            _Status.Text = string.Format("{0} Vorgänge", infos.Count);

            _List.BeginUpdate();
            _List.Items.Clear();
            foreach (VorgangInfo info in infos)
            {
                var item = new ListViewItem(new[] { info.Betreff, info.Absender, info.Mandantname, info.Erstellt.ToString("g"), info.Faellig.HasValue ? info.Faellig.Value.ToString("d") : "" });
                item.Tag = info;
                _List.Items.Add(item);
            }
            _List.EndUpdate();

            var ids = new HashSet<string>(infos.Select(i => i.VorgangsID));
            if (_Known != null)
            {
                List<string> lstNew = ids.Where(id => !_Known.Contains(id)).ToList();
                if (lstNew.Count > 0)
                    DmsNotifyer?.Invoke(this, new CVorgangNotifyEventArgs(lstNew));
            }
            _Known = ids;
            DmsCountNotifyer?.Invoke(this, new CVorgangCountNotifyEventArgs(infos.Count));
        }

        /// <summary>Marks the processes of the folder that became active.</summary>
        public void OnActiveChanged(object sender, ActiveObjectChangedArgs e)
        {
            foreach (ListViewItem item in _List.Items)
                item.Selected = !string.IsNullOrEmpty(e.FolderUID) && ((VorgangInfo)item.Tag).FolderID == e.FolderUID;
        }

        /// <summary>Fetches the selected processes of the first selected one's client.</summary>
        private void FetchSelected()
        {
            List<VorgangInfo> sel = _List.SelectedItems.Cast<ListViewItem>().Select(i => (VorgangInfo)i.Tag).ToList();
            if (sel.Count == 0)
                return;
            VorgangInfo first = sel[0];
            VorgangInfo[] infos = sel.Where(i => i.MandNr == first.MandNr && i.Kanzlei == first.Kanzlei && i.BetriebNr == first.BetriebNr).ToArray();
            DmsFetchEntry?.Invoke(this, new CDmsFetchEntryEventArgs(first.MandNr, infos, Context.UserContext.Data.StrKuerzel, first.Kanzlei, first.BetriebNr, true));
        }

        private List<VorgangInfo> LoadEntries()
        {
            var list = new List<VorgangInfo>();
            string sKuerzel = Context.UserContext.Data.StrKuerzel;
            using (var con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                var cmd = new OdbcCommand(@"select SYS_DMS_INFO2.* from SYS_DMS_INFO2
INNER JOIN MANDANTENRECHTE ON (SYS_DMS_INFO2.MANDANTENNR = MANDANTENRECHTE.MANDANT and SYS_DMS_INFO2.KANZLEI = MANDANTENRECHTE.KANZLEI
 and MANDANTENRECHTE.FIBU = ? and MANDANTENRECHTE.KUERZEL = ?)
where SYS_DMS_INFO2.MODUL = ? and (SYS_DMS_INFO2.AN = ? or SYS_DMS_INFO2.AN in (select GRPNAME from GRPBEN where BENKUERZEL = ?))
order by SYS_DMS_INFO2.ERSTELLT", con);
                cmd.Parameters.AddWithValue("", (int)Context.SystemContext.Data.Fibu);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", (int)Modul);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                using (OdbcDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        DateTime? faellig = r["FAELLIG"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["FAELLIG"]);
                        DateTime erstellt = r["ERSTELLT"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(r["ERSTELLT"]);
                        list.Add(new VorgangInfo(ToInt(r["MANDANTENNR"]), r["MANDANTNAME"].ToString(), ToInt(r["KANZLEI"]), ToInt(r["BETRIEBNR"]),
                            r["BETREFF"].ToString(), r["BEARBEITER"].ToString(), erstellt, faellig, r["U_ID"].ToString(), r["ERSTELLER"].ToString(),
                            r["AN"].ToString(), ToInt(r["EMPFAENGER_ART"]), false, false, r["FOLDER_ID"].ToString(), r["FIX"].ToString(), r["VERLAUF"].ToString()));
                    }
                }
            }
            return list;
        }

        private static int ToInt(object o)
        {
            return o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
