/*
 * Lets the user maintain a list of keyword entries that is loaded from and written back to a
 * database table over ODBC, one row per entry in a single ENTRY column. On load the table is read
 * into _cmbTable and copied into the sorted list box. Add, edit and delete first change _cmbTable,
 * where the primary key rejects duplicates, then push that change to the database through the
 * shared adapter and connection, and only on success update the list box. The table name comes
 * from feld, so feld and ConnectionString must be set before the form loads. OK copies the list
 * box into feld.ItemsStrinListe and records the selection in strSelItem.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using UAManagement.Archiv;

namespace ErfassungControlUltra
{
    public partial class CDlgSchlagwort : Form
    {
        /// <summary>
        /// Created by FillDataTable. _cmbTable stays null when the connection string is empty; the
        /// list then starts empty, and CanAdd and CanEdit throw.
        /// </summary>
        private DataSet _cmbDataset;
        private DataTable _cmbTable;
        /// <summary>
        /// Built once in FillDataTable with insert, update and delete commands that have no
        /// connection of their own. Each caller assigns _conn to the command it needs just before
        /// Update.
        /// </summary>
        private OdbcDataAdapter _cmbTableAdapter;
        private OdbcConnection _conn;
        private string m_strConnectionString = "";
        /// <summary>
        /// Write-only. It must be assigned before the form is shown, because onLoad reads it
        /// through FillDataTable; an empty value leaves the table unloaded.
        /// </summary>
        public string ConnectionString
        {
            set { m_strConnectionString = value; }
        }

        #region Public Members

        /// <summary>
        /// Supplies the archive key or name for GetTableName and receives the edited entry list in
        /// btOK_Click.
        /// </summary>
        public UAManagement.Archiv.Feldbeschreibung feld;
        /// <summary>
        /// Carries the entry text. The edit dialog receives this form through dlgSchlW, and the add
        /// and edit loops read the new text from here after the dialog returns OK. btOK_Click
        /// leaves the chosen entry here.
        /// </summary>
        public string strSelItem = "";

        #endregion

        #region Constructor
        public CDlgSchlagwort()
        {

            InitializeComponent();
        }
        
        #endregion

        #region Events

        /// <summary>
        /// A failure while loading shows its message but still falls through to the button check
        /// below, so an unreadable table leaves an empty list with edit and delete disabled.
        /// </summary>
        private void onLoad(object sender, EventArgs e)
        {
            try
            {

                FillDataTable();



                if(_cmbTable != null){
                foreach (DataRow row in _cmbTable.Rows)
                {
                    // Only the first column is used, since the select returns just ENTRY. The list
                    // box is sorted, so its order can differ from the row order, which is why
                    // later row lookups go by text rather than by position.
                    listBox1.Items.Add(row[0].ToString());
                }
                }

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Edit reads SelectedItem, so edit and delete are disabled when there is nothing to
            // select; otherwise the first entry is preselected.
            if (listBox1.Items.Count == 0)
            {
                btEdit.Enabled = false;
                btDelete.Enabled = false;
            }
            else
            {
                listBox1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds the adapter around an unopened connection and loads every ENTRY row; Fill opens
        /// and closes the connection itself. The method returns true in every case.
        /// </summary>
        private bool FillDataTable(){
            bool result = true;


            // Loesung mit try exception scheitere an den anderen exceptions die nicht weiter gehandhabt werden.

            //get tablename

            if (!string.IsNullOrEmpty(m_strConnectionString))
            {

                _conn = new OdbcConnection(m_strConnectionString);

                string tmpTable = GetTableName();

                string tmpSelectStatement = string.Format("SELECT ENTRY FROM {0}", tmpTable);

                _cmbTableAdapter = new OdbcDataAdapter(tmpSelectStatement, _conn);





                // AddWithKey imports the table's primary key into _cmbTable. This lets Rows.Find
                // look up rows by text, and makes Rows.Add or a value change that duplicates an
                // entry throw a ConstraintException, which CanAdd and CanEdit turn into false.
                _cmbTableAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                // ODBC parameters are positional, so each ? marker is bound in the order the
                // parameters are added, not by their names.
                _cmbTableAdapter.InsertCommand = new OdbcCommand(string.Format("INSERT INTO {0} (ENTRY) VALUES (?)", tmpTable));

                _cmbTableAdapter.InsertCommand.Parameters.Add("@ENTRY", OdbcType.VarChar, 255, "ENTRY");





                _cmbTableAdapter.UpdateCommand = new OdbcCommand(string.Format("UPDATE {0} SET ENTRY =? WHERE ENTRY =?", tmpTable));

                _cmbTableAdapter.UpdateCommand.Parameters.Add("@ENTRY", OdbcType.VarChar, 255, "ENTRY");

                // The WHERE value is taken from the row's original version. Renaming "A" to "B"
                // therefore sends SET ENTRY = 'B' WHERE ENTRY = 'A'.
                _cmbTableAdapter.UpdateCommand.Parameters.Add("@oldENTRY", OdbcType.VarChar, 255, "ENTRY").SourceVersion = DataRowVersion.Original;





                _cmbTableAdapter.DeleteCommand = new OdbcCommand(string.Format("DELETE FROM {0} WHERE ENTRY = ?", tmpTable));
                // A deleted row has no current version, so the key for the WHERE clause must come
                // from the original one.
                _cmbTableAdapter.DeleteCommand.Parameters.Add("@ENTRY", OdbcType.VarChar, 255, "ENTRY").SourceVersion = DataRowVersion.Original;



                _cmbDataset = new DataSet();

                // The table is named after the database table so that Fill with that name loads
                // into it rather than creating a new one.
                _cmbTable = new DataTable(tmpTable);

                _cmbDataset.Tables.Add(_cmbTable);





                _cmbTableAdapter.Fill(_cmbDataset, tmpTable);

                _cmbTableAdapter.TableMappings.Add(tmpTable, tmpTable);

            }

            return result;



        }
        
        /// <summary>
        /// The button's DialogResult is OK, so the form closes after this handler. Clear empties
        /// the list object feld held before, and the rebuilt list replaces it. strSelItem keeps its
        /// previous value when nothing is selected.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {

            List<string> tmpList=new List<string>();
            foreach (var item in listBox1.Items)
            {
                tmpList.Add((string) item);
            }

            feld.ItemsStrinListe.Clear();
            feld.ItemsStrinListe=tmpList;

            if (listBox1.SelectedItem != null)
            {
                strSelItem = listBox1.SelectedItem as string;
            }
        }

        /// <summary>
        /// ind remembers the selected position so it can be reselected afterwards. With an empty
        /// list ind stays 0, which selects the newly added first entry.
        /// </summary>
        private void btAdd_Click(object sender, EventArgs e)
        {

            int ind = 0;
            //Eintrag hinzufügen
            if (listBox1.Items.Count != 0)
                ind = listBox1.SelectedIndex;
            CDlgEditSchlagwort dlg = new CDlgEditSchlagwort();
            dlg.dlgSchlW = this;
            dlg.Text = "Schlagwort hinzufügen";
            DialogResult result = dlg.ShowDialog();
            // Loops until the entry is accepted, the user cancels, or saving throws. A duplicate
            // shows an error and reopens the dialog prefilled with the rejected text.
            while (result == DialogResult.OK)
            {
                try
                {
                    // CanAdd both checks for a duplicate and inserts into the database. It throws
                    // when no table was loaded, which lands in the catch below.
                    if (!CanAdd(strSelItem))
                    {
                        MessageBox.Show(this, string.Format("Der Eintrag \"{0}\" ist in der Liste schon vorhanden.", strSelItem), dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        dlg.strSelItem = strSelItem;
                        result = dlg.ShowDialog();
                    }
                    else
                    {
                        listBox1.Items.Add(strSelItem); //füge der Liste hinzu
                        listBox1.Update();
                        break;
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(this, string.Format("Der Eintrag \"{0}\" konnte nicht gespeichert werden.", strSelItem), dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
            }

            // Restores the position, not the item. Because the list is sorted, with "B" and "C"
            // shown and index 1 selected, adding "A" gives "A", "B", "C", and index 1 now selects
            // "B".
            if (listBox1.Items.Count > 0)
            {
                // Re-enables edit and delete after the first entry is added to an empty list.
                if (!btDelete.Enabled && !btEdit.Enabled)
                {
                    btDelete.Enabled = !btDelete.Enabled;
                    btEdit.Enabled = !btEdit.Enabled;
                }
                if (listBox1.Items.Count != 0)
                {
                    listBox1.SelectedIndex = ind;
                }
            }

        }

        /// <summary>
        /// Needs a selected item. Its text is the dialog's starting value, and its position is the
        /// index that CanEdit and the replacement use.
        /// </summary>
        private void btEdit_Click(object sender, EventArgs e)
        {
            int ind = 0;

            CDlgEditSchlagwort dlg = new CDlgEditSchlagwort();
            dlg.Text = "Schlagwort bearbeiten";
            dlg.dlgSchlW = this;
            ind = listBox1.SelectedIndex;
            dlg.strSelItem = listBox1.SelectedItem.ToString();
            DialogResult result = dlg.ShowDialog();
            while (result == DialogResult.OK)
            {
                try
                {
                    // CanEdit renames the matching row and writes it to the database. False means
                    // the new text already exists, and the dialog reopens with it.
                    if (!CanEdit(ind, strSelItem))
                    {
                        MessageBox.Show(this, string.Format("Der Eintrag \"{0}\" ist in der Liste schon vorhanden.", strSelItem), dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        dlg.strSelItem = strSelItem;
                        result = dlg.ShowDialog();
                    }
                    else
                    {
                        listBox1.Items[ind] = strSelItem; //ersetze im Listitem durch Listeditemtext
                        listBox1.Update();
                        break;
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(this, string.Format("Der Eintrag \"{0}\" konnte nicht gespeichert werden.", strSelItem), dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
            }

        }

        /// <summary>
        /// Finds the row by the list text at index rather than by row position, because the sorted
        /// list and the table need not share an order. Example: list text "Alt" at index 2 finds
        /// the row whose ENTRY is "Alt"; setting it to "Neu" yields false if "Neu" already exists,
        /// and Update then sends the rename. An index at or past the row count throws to the
        /// caller's catch.
        /// </summary>
        private bool CanEdit(int index, string strValue)
        {
            bool result = true;
            if (_cmbTable != null && index < _cmbTable.Rows.Count)
            {

                string szindex = (listBox1.Items[index]).ToString();
                var row = _cmbTable.Rows.Find(szindex);
                try
                {

                    row["ENTRY"] = strValue;




                }
                catch (Exception error)
                {
                    result = false;
                }
                _cmbTableAdapter.UpdateCommand.Connection = _conn;

                _cmbTableAdapter.Update(_cmbTable);
            }
            else
            {
                throw new Exception();
            }
            return result;
        }

        /// <summary>
        /// Adds a new row and lets the primary key reject a duplicate by returning false. Update
        /// then sends any added rows through InsertCommand; a database error from Update propagates
        /// to the catch in btAdd_Click.
        /// </summary>
        private bool CanAdd(string strValue)
        {
            bool result = true;
            if (_cmbTable != null)
            {
                DataRow row = _cmbTable.NewRow();
                row["ENTRY"] = strValue;
                try
                {
                    _cmbTable.Rows.Add(row);
                   

                }
                catch (Exception error)
                {
                    result = false;
                }
                _cmbTableAdapter.InsertCommand.Connection = _conn;
                _cmbTableAdapter.Update(_cmbTable);
            }
            else
            {
                throw new Exception();
            }
            return result;
        }

        /// <summary>
        /// Compares every list item with strSelItem using case-sensitive ordinal equality, so "abc"
        /// and "ABC" count as different.
        /// </summary>
        private bool ItemExist()
        {
            foreach (var item in listBox1.Items)
            {
                if (string.Equals((string)item, strSelItem))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same test, but it skips the item at WithoutIndex, so an entry left unchanged during an
        /// edit does not match itself.
        /// </summary>
        private bool ItemExist(int WithoutIndex)
        {
            for (int i = 0; i < listBox1.Items.Count; i++)
            {
                if ((i != WithoutIndex) && object.Equals(listBox1.Items[i], strSelItem))
                    return true;
            }
            return false;
        }

        private void btDelete_Click(object sender, EventArgs e)
        {

            int ind = listBox1.SelectedIndex;
            string szindex = (listBox1.Items[ind]).ToString();
            // Only positions that have a table row are processed; the row itself is then located
            // by its text, since the list is sorted.
            if (ind >= _cmbTable.Rows.Count || ind < 0)
                return;
            if (MessageBox.Show(this, "Sind Sie sicher?", "Schlagwort löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bool error = false;

                if (_cmbTable != null)
                {
                    // Delete marks the row, and Update sends the DELETE and then drops the row
                    // from the table. A failure leaves the list box unchanged and shows an error.
                    var row= _cmbTable.Rows.Find(szindex);

                    try
                    {
                        row.Delete();
                        _cmbTableAdapter.DeleteCommand.Connection = _conn;
                        _cmbTableAdapter.Update(_cmbTable);
                    }
                    catch (System.Exception)
                    {

                        error = true;
                    }

                }
                else
                {
                    error = true;
                }
                

                if (!error)
                {
                    listBox1.Items.RemoveAt(ind);
                    if (listBox1.Items.Count == 0)
                    {
                        btEdit.Enabled = false;
                        btDelete.Enabled = false;
                    }
                    else
                    {
                        // Selects the neighbour above the removed entry, or the new first entry
                        // when the first one was removed. Deleting index 3 selects index 2;
                        // deleting index 0 selects index 0.
                        if (ind == 0)
                        {
                            listBox1.SelectedIndex = ind;
                        }
                        else
                        {
                            listBox1.SelectedIndex = ind - 1;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(this, string.Format("Der Vorgang 'Schlagwort \"{0}\" löschen' konnte nicht ausgeführt werden.", szindex), "Schlagwort löschen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        /// <summary>
        /// Rewrites the whole table from feld.ItemsStrinListe over its own connection. A count
        /// query tests whether the table exists, an existing table is dropped, a new one with ENTRY
        /// as primary key is created, and each entry is inserted. Any failure sets a caption that
        /// is shown as a warning at the end: Code 1 for a database error, Code 2 for a missing
        /// connection string.
        /// </summary>
        private void SaveCombo()
        {
            string tmpCaption = "";
            string tmpTable = GetTableName();

            if (!string.IsNullOrEmpty(m_strConnectionString))
            {
                OdbcConnection conn = null;
                string strCmd = "";
                OdbcCommand cmd = null;
                OdbcDataReader dr = null;
                try
                {

                    conn = new OdbcConnection(m_strConnectionString);
                    StringBuilder sb = new StringBuilder();

                    strCmd = string.Format("Select count(ENTRY) from {0};", tmpTable);
                    cmd = new OdbcCommand(strCmd, conn);
                    conn.Open();


                    // If the count query fails, the table is taken as absent and CREATE TABLE runs
                    // without a prior drop.
                    bool result = true;
                    //falls abfrage Fehler wirft drop tab außerhalb des trycatch
                    try
                    {

                        cmd.ExecuteScalar();

                    }
                    catch (System.Exception error)
                    {

                        result = false;
                    }

                    if (result)
                    {
                        strCmd = string.Format("DROP TABLE {0};", tmpTable);
                        cmd.CommandText = strCmd;
                        cmd.ExecuteScalar();
                    }
                    //Tabelle sicher entfernt

                    strCmd = string.Format("CREATE TABLE {0}(ENTRY VARCHAR(255) NOT NULL, PRIMARY KEY(ENTRY));", tmpTable);
                    cmd.CommandText = strCmd;
                    cmd.ExecuteScalar();

                    //rows einfügen


                    foreach (string item in feld.ItemsStrinListe)
                    {

                        // An entry that breaks the primary key, such as a duplicate, throws into
                        // the catch below and leaves the rows inserted before it in the new table.
                        strCmd = string.Format("INSERT INTO {0} (ENTRY) values(?);", tmpTable);
                        cmd.CommandText = strCmd;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@ENTRY", OdbcType.VarChar, 255).Value = item;
                        cmd.ExecuteScalar();
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    tmpCaption = string.Format("Die Tabelle \"{0}\" konnte nicht gespeichert werden. Code 1.", tmpTable);
                }
                finally
                {
                    if (dr != null)
                    {
                        dr.Close();
                        dr.Dispose();
                    }

                    if (cmd != null)
                    {
                        cmd.Cancel();
                        cmd.Dispose();
                    }

                    if (conn != null)
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                }
            }
            else
            {
                tmpCaption = string.Format("Die Tabelle \"{0}\" konnte nicht gespeichert werden. Code 2.", tmpTable);
            }

            // Fehleranzeige
            if (!string.IsNullOrEmpty(tmpCaption))
            {

                MessageBox.Show(this,
                    tmpCaption,
                    "Vorschlagliste speichern",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds the table name from the archive key when it is editable, or else from the field
        /// name. It adds the prefix "cmb_", upper-cases the result, and turns each character
        /// outside A to Z and 0 to 9 into an underscore. Example: "Kunde Nr." gives
        /// "CMB_KUNDE_NR_", and "Größe" gives "CMB_GR__E".
        /// </summary>
        private string GetTableName()
        {
            // Tabelle anlegen
                var archivname="";

                if (feld.ArcIdxKeyIsEditable)
                {
                    archivname = feld.ArcIdxKey;
                }
                else
                {
                    archivname = feld.szName;
                }
                string tmpTable = Regex.Replace(("cmb_" + archivname.ToLower()).ToUpper(), @"[^A-Z0-9]", "_");
            return tmpTable;
        }

        #endregion



    }
}
