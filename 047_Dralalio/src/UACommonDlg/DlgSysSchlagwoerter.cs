/*
 * Shows the keywords of one group in an Infragistics grid and lets the user add and delete them
 * through the CSys_Schlagwort database class over ODBC. Load checks that a connection string and a
 * group id are set, creates the private list _lInfos, fills it in RefreshList and then adjusts the
 * grid columns in PrePareColumns. The grid stays bound to that one list, which is cleared and
 * refilled rather than replaced. Adding writes one row and reloads the whole list, while deleting
 * removes the deleted rows from the list locally. Each database action opens its own connection
 * and disposes it when done.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using UAManagement;
using UAManagement.Fibu;


namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Klasse für den Dialog und seine Funktionalität über der Liste der Schlagwörter
    /// </summary>
    public partial class DlgSysSchlagwoerter : Form
    {
        #region Memeber
        /// <summary>
        /// Group whose keywords are listed; when blank, Load and RefreshList return before touching
        /// the database.
        /// </summary>
        private string _sIDGruppe;
        private string _sConnectionString;
        /// <summary>
        /// Optional caption; the second constructor uses it as the window title when it is not
        /// empty.
        /// </summary>
        private string _sParentObjectDicription;

        /// <summary>
        /// Stays null until Load runs with both connection string and group id set, so SW_Count
        /// returns 0 before that.
        /// </summary>
        private List<VO_Schlagwort> _lInfos = null; //die Liste der Schlagwörter
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves the connection string null, so Load only disables the buttons and returns without
        /// reading data.
        /// </summary>
        public DlgSysSchlagwoerter()
        {
            _sIDGruppe = "";
            _sConnectionString = null;
            _sParentObjectDicription = null;
            InitializeComponent();
            // Set after InitializeComponent, so this font replaces whatever the designer code
            // assigned.
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }
       
        /// <param name="sParentObjectDicription">z.B. Kontoart:Personenkonten</param> 
        public DlgSysSchlagwoerter(string sIDGruppe, string sConnectionString, string sParentObjectDicription = null)
        {
            _sIDGruppe = sIDGruppe;
            _sConnectionString = sConnectionString;
            _sParentObjectDicription = sParentObjectDicription;
            InitializeComponent();
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            if (!string.IsNullOrEmpty(sParentObjectDicription))
            {
                Text = _sParentObjectDicription;
            }
        }
        #endregion


        #region Gui Events
        private void DlgSchlagwoerter_Load(object sender, EventArgs e)
        {
            // All buttons start disabled; only RefreshList enables Add and Delete again, after a
            // successful load.
            _ubtnAdd.Enabled = false;
            _ubtnDel.Enabled = false;
            _ubtnApplay.Enabled = false;

            if (string.IsNullOrWhiteSpace(_sConnectionString) || string.IsNullOrWhiteSpace(_sIDGruppe))
                return;

            // Keeps database access out of the Windows Forms designer.
            if (!DesignMode)
            {
                _lInfos = new List<VO_Schlagwort>();
                RefreshList();
                // Called after RefreshList because the grid gets its data source, and with it its
                // columns, only there.
                PrePareColumns();
            }
        }

        /// <summary>
        /// Whole-row selection fills Selected.Rows, which the delete handler reads. The ID column
        /// is hidden but still read by that handler through row.Cells["ID"].
        /// </summary>
        private void PrePareColumns()
        {
            _ugSchlagWoerter.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;

            // turn row filters on
            _ugSchlagWoerter.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;

            for (int i = 0; i < _ugSchlagWoerter.DisplayLayout.Bands[0].Columns.Count; i++)
            {
                string sHeaderCaption = _ugSchlagWoerter.DisplayLayout.Bands[0].Columns[i].Header.Caption;
                // Upper-casing the caption lets "Id" or "id" match as well.
                switch (sHeaderCaption.ToUpper())
                {
                    case "ID":
                        _ugSchlagWoerter.DisplayLayout.Bands[0].Columns[i].Hidden = true;
                        break;
                }
            }
        }
        #endregion

        #region private Functions

        private void RefreshList()
        {
            // Binds the list only on the first call, so later reloads reuse the same binding.
            if (_ugSchlagWoerter.DataSource == null)
            {
                _ugSchlagWoerter.DataSource = _lInfos;
            }
            // Clearing inside BeginUpdate and EndUpdate keeps the grid from repainting while the
            // list changes.
            _ugSchlagWoerter.BeginUpdate();
            _lInfos.Clear();
            _ugSchlagWoerter.EndUpdate();

            if (string.IsNullOrWhiteSpace(_sConnectionString) || string.IsNullOrWhiteSpace(_sIDGruppe))
                return;

            CSys_Schlagwort.Result list = null;

            // Exceptions from Open or GetByGroupId are not caught here and reach the caller.
            using (OdbcConnection oConn = new OdbcConnection(_sConnectionString))
            {
                oConn.Open();
                var db_Schlagwoerter = new CSys_Schlagwort();
                list = db_Schlagwoerter.GetByGroupId(_sIDGruppe, oConn);
            }

            // An error shows the message. Without an error, null Data disables Add, and any other
            // Data is copied row by row into _lInfos.
            if (!list.Error)
            {
                if(list.Data != null)
                {
                    foreach (CSys_SchlagwortInfo info in list.Data)
                    {
                        var appendRow = new VO_Schlagwort
                        {
                            ID = info.PKey.ID,
                            Schlagwort = info.SCHLAGWORT
                        };
                        _lInfos.Add(appendRow);
                    }
                    // List<T> does not notify the grid of additions, so the grid is rebound
                    // explicitly.
                    _ugSchlagWoerter.DataBind();

                    // alle Schlagworte bereits geladen
                    if (list.Data.Length > 0)
                        _ubtnDel.Enabled = true;

                    _ubtnAdd.Enabled = true;
                }
                else
                    _ubtnAdd.Enabled = false;
            }
            else
            {
                MessageBox.Show(this, list.Message, "Fehler beim Laden");
            }
        }
        #endregion

        #region Gui Functions
        /// <summary>
        /// Reopens the same add dialog for as long as the entered keyword already exists, ignoring
        /// case, and stops on anything but OK. For example, with "Miete" in the list, typing
        /// "MIETE" shows the warning and the dialog again.
        /// </summary>
        private void ubtnAdd_Click(object sender, EventArgs e)
        {
            DlgSysSchlagwortAdd cDlg = new DlgSysSchlagwortAdd();
            DialogResult dRespond = cDlg.ShowDialog();
            if (dRespond == DialogResult.OK)
            {
                string sSchlagWort = cDlg.Schlagwort;

                var found = _lInfos.Where(f => f.Schlagwort.ToUpper() == sSchlagWort.ToUpper()).FirstOrDefault();
                while ((dRespond == DialogResult.OK) && (found != null))
                {
                    MessageBox.Show(this, "Das Schlagwort existiert schon in der Liste.", "Schlagwort speichern");
                    dRespond = cDlg.ShowDialog();
                    sSchlagWort = cDlg.Schlagwort;
                    found = _lInfos.Where(f => f.Schlagwort.ToUpper() == sSchlagWort.ToUpper()).FirstOrDefault();
                }

                if (dRespond != DialogResult.OK)
                    return;

                CSys_Schlagwort db_Schlagwort = new CSys_Schlagwort();

                CSys_Schlagwort.Result result = null;
                using (OdbcConnection oConn = new OdbcConnection(_sConnectionString))
                {
                    oConn.Open();
                    result = db_Schlagwort.Create(new CSys_SchlagwortInfo
                    {
                        ID_GRUPPE = _sIDGruppe,
                        SCHLAGWORT = sSchlagWort
                    }, oConn
                    );
                }

                // On success the whole list is reloaded, so the new row also gets the ID assigned
                // by the database.
                if(result != null)
                {
                    if (result.Error)
                        MessageBox.Show(this, $"Das Schlagwort konnte nicht gespeichert werden. {Environment.NewLine}{result.Message}", "Fehler beim Speichern");
                    else
                        RefreshList();
                }
            }
        }

        private void ubtnDel_Click(object sender, EventArgs e)
        {
            if (_ugSchlagWoerter.Selected.Rows.Count > 0)
            {
                // One selected row gives "Soll das Schlagwort gelöscht werden?"; two or more
                // switch to the plural "Sollen die …" wording.
                string a = _ugSchlagWoerter.Selected.Rows.Count == 1 ? " das Schlagwort" : "en die Schladwörter";
                string s = $"Soll{a} gelöscht werden?";
                var dRespond = MessageBox.Show(this, s, "Löschen",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Stays null when the user answers No, so no error message follows.
                CSys_Schlagwort.Result result = null;
                if (dRespond == DialogResult.Yes)
                {
                    using (OdbcConnection oConn = new OdbcConnection(_sConnectionString))
                    {
                        oConn.Open();
                        var db_Schlagwort = new CSys_Schlagwort();
                        var entfernen = new List<object>();
                        // Rows are deleted one at a time on the same connection, stopping at the
                        // first error; rows already deleted stay deleted.
                        foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in _ugSchlagWoerter.Selected.Rows)
                        {
                            var pk = row.Cells["ID"].Value.ToString();
                            result = db_Schlagwort.Delete(new CSys_SchlagwortKey { ID = pk}, oConn);
                            if (result.Error)
                                break;
                            // Bound objects are collected here and removed after the loop, so the
                            // selected-row collection is not altered while it is enumerated.
                            entfernen.Add(row.ListObject);
                        }

                        _ugSchlagWoerter.BeginUpdate();
                        // ListObject is the bound VO_Schlagwort instance; Remove matches by
                        // reference because the class does not override Equals.
                        entfernen.ForEach(o => _lInfos.Remove(o as VO_Schlagwort));
                        _ugSchlagWoerter.DataBind();
                        _ugSchlagWoerter.EndUpdate();
                    }
                    
                    if(result != null)
                    {
                        if (result.Error)
                        {
                            MessageBox.Show(this, $"Einige Schlagwörter konnten nicht entfernt werden. {Environment.NewLine}{result.Message}",
                                "Fehler beim Entfernen");
                        }                        
                    }                   
                }

                // Also runs after a No answer; Delete is disabled only once the list is empty.
                if(_lInfos.Count == 0)
                {
                    _ubtnDel.Enabled = false;
                }
            }
        }

        private void ubtnApplay_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Liefert die Anzahl der Schlagwörter
        /// </summary>
        public int SW_Count
        {
            // Returns 0 while the list has not been created by Load.
            get
            {
                if (_lInfos != null)
                    return _lInfos.Count;
                else
                    return 0;
            }
        }
        #endregion Properties
        #region inner class
        /// <summary>
        /// Row object bound to the grid; by default its property names become the column captions,
        /// which is how PrePareColumns finds "ID".
        /// </summary>
        private class VO_Schlagwort
        {
            public string ID { get; set; }
            public string Schlagwort { get; set; }
        }
        #endregion inner class
        private void _ubtnClose_Click(object sender, EventArgs e)
        {

        }
    }
}
