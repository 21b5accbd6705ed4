/*
 * Lets the user maintain a field's list of keywords with descriptions in an Infragistics grid that
 * is bound to an in-memory list, while each add, edit and delete is also written at once over ODBC
 * to a table named after the field. On load the entries come from
 * Feld.GetDescriptionListFieldEntries, and pressing OK copies the list back into
 * feld.DescriptionListItems. The caller must set feld before the form loads, because loading and
 * every database call read feld.szName. Add and edit open a secondary dialog in a loop that
 * reopens it whenever the database write fails, so a rejected value can be corrected without
 * retyping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using UAManagement;
using UAManagement.Archiv;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace ErfassungControlUltra
{
	/// <summary>
	/// Dialog to maintain the keywords with descriptions of a field.
	/// </summary>
	public partial class  CDlgSchlagwortDescription : Form
	{
		#region private fields
		/// <summary>
		/// ODBC connection string passed to the constructor; every database call opens its own
		/// short-lived connection with it.
		/// </summary>
		string m_strConnectionString ="";
        /// <summary>
        /// Grid data source and working copy of the entries; kept sorted by UpdateUltraGrid and
        /// handed to feld on OK.
        /// </summary>
        private List<DescriptionListItem> _descLisItems;

		/// <summary>
		/// Field whose list is edited; must be assigned before the form loads, since onLoad and
		/// GetTableName dereference it.
		/// </summary>
		public Feldbeschreibung feld;
		#endregion

		#region private properties
        /// <summary>
        /// Remembers the value the add dialog last returned, so the dialog can be refilled after a
        /// rejected entry.
        /// </summary>
        public string _strSelItem="";
        public string _strSelItemDescription = "";
		#endregion

		#region constructor
        public CDlgSchlagwortDescription(string sConnectionString)
		{
            this.m_strConnectionString = sConnectionString;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// If loading fails, the error is shown and the grid stays unbound, so it has no rows and
		/// the edit and delete buttons are disabled below.
		/// </summary>
		private void onLoad(object sender, System.EventArgs e)
		{
            using (OdbcConnection conn = new OdbcConnection(m_strConnectionString))
            {
                conn.Open();


                CManageError CMEError;
                this._descLisItems = new List<DescriptionListItem>(Feld.GetDescriptionListFieldEntries(conn, this.feld.szName, out CMEError));
                if (CMEError != null)
                {
                    MessageBox.Show(CMEError.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    this.uGridSW.DataSource = _descLisItems;
                }

                
            }

            // Edit and delete need a selected row; with an empty list they are disabled until
            // btAdd_Click adds the first entry.
            if (this.uGridSW.Rows.Count == 0)
            {
                btEdit.Enabled = false;
                btDelete.Enabled = false;
                return;
            }
            this.uGridSW.Rows[0].Selected = true;
		}
		#endregion

		#region buttons-Click

		#region btCancel_Click and btOK_Click
		/// <summary>
		/// Only the in-memory list is handed back here; the database rows were already written by
		/// each add, edit and delete.
		/// </summary>
		private void btOK_Click(object sender, System.EventArgs e)
		{
			//save combo items
            this.feld.DescriptionListItems= this._descLisItems.ToArray();
		}
		#endregion               
		#region btAdd_Click
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			// Position of the row to reselect after adding; it defaults to 0 when zero or several
			// rows are selected.
			int iActiveRow=0;

            if (uGridSW.Selected.Rows.Count  == 1)
                iActiveRow = uGridSW.Selected.Rows[0].Index;

			CDlgEditSchlagwortDescription dlgNewItem = new CDlgEditSchlagwortDescription();
			dlgNewItem.Text="Schlagwort mit Beschreibung hinzufügen";

			DialogResult res = dlgNewItem.ShowDialog();
			// Each pass checks one dialog result: a successful insert adds the item and leaves the
			// loop, while a failed insert shows a message and reopens the dialog, ending once the
			// user cancels.
			while(res == DialogResult.OK)
			{
				try
				{
                    // CanAdd performs the database insert itself, so a false result means the row
                    // was not written, for example when ENTRY already exists and the primary key
                    // rejects it.
                    if (!CanAdd(dlgNewItem.strSelItem, dlgNewItem.strSelItemDescription))
						{
							this._strSelItem = dlgNewItem.strSelItem;
							this._strSelItemDescription = dlgNewItem.strSelItemDescription;
							MessageBox.Show(this, String.Format("Der Eintrag \"{0}\" ist in der Liste schon vorhanden.",this._strSelItem), dlgNewItem.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
							// The dialog is refilled with the rejected values so the user can
							// correct them instead of starting again.
							dlgNewItem.strSelItem = this._strSelItem;
                            dlgNewItem.strSelItemDescription = this._strSelItemDescription;
							res = dlgNewItem.ShowDialog();
						}
						else
						{
                            this._descLisItems.Add(new DescriptionListItem() { ListValue = dlgNewItem.strSelItem, LIValueDescription = dlgNewItem.strSelItemDescription });
                            this.UpdateUltraGrid();
                            break;                            
						}
				}
				catch (Exception)
				{
                    MessageBox.Show(this, String.Format("Der Eintrag \"{0}\" konnte nicht gespeichert werden.", this._strSelItem), dlgNewItem.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				}
			}
            // The buttons are re-enabled only when both were disabled, which is the state onLoad
            // leaves for an empty list.
            if (this._descLisItems.Count > 0)
            {
                if (this.btDelete.Enabled==false && this.btEdit.Enabled==false)
                {
                    this.btDelete.Enabled = !this.btDelete.Enabled;
                    this.btEdit.Enabled = !this.btEdit.Enabled;
                }
                // The index was taken before the new item was sorted in, so this reselects by
                // position, not by entry.
                if (this._descLisItems.Count!=0)
                   this.uGridSW.Rows[iActiveRow].Selected = true;
            }
		}
        private void UpdateUltraGrid()
        {
            // Sorts in place by ListValue with culture-aware string comparison, so the grid keeps
            // the same list instance and DataBind only has to re-read it.
            this._descLisItems.Sort((DescriptionListItem a, DescriptionListItem b) =>
            {
                return a.ListValue.CompareTo(b.ListValue);
            });
            this.uGridSW.DataBind();
        }
		#endregion
		#region btEdit_Click
		private void btEdit_Click(object sender, System.EventArgs e)
		{
			int iSelRow=0;

			if (uGridSW.Selected.Rows.Count == 1)
			{
				CDlgEditSchlagwortDescription dlgEditItem = new CDlgEditSchlagwortDescription();
				dlgEditItem.Text="Schlagwort mit Beschreibung bearbeiten";


				// The grid row index is used later as the list index when the edited item is
				// replaced.
				iSelRow   = uGridSW.Selected.Rows[0].Index;

                DescriptionListItem tmp = (DescriptionListItem)uGridSW.Selected.Rows[0].ListObject;
                dlgEditItem.strSelItem = tmp.ListValue;
                dlgEditItem.strSelItemDescription = tmp.LIValueDescription;
				DialogResult res = dlgEditItem.ShowDialog();

					// Same retry loop as in btAdd_Click: the dialog instance keeps the user's last
					// input, so reopening it after a failed update shows those values again.
					while(res == DialogResult.OK)
					{
						try
						{
                            // CanEdit runs the UPDATE keyed on the old ListValue; renaming to an
                            // ENTRY that already exists fails on the primary key and comes back
                            // false.
                            if (!CanEdit(tmp, dlgEditItem.strSelItem, dlgEditItem.strSelItemDescription))
							{
								MessageBox.Show(this, String.Format("Der Eintrag \"{0}\" ist in der Liste schon vorhanden.",_strSelItem), dlgEditItem.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
								
								res = dlgEditItem.ShowDialog();
							}
							else
							{
                                // A new item replaces the old one in the list rather than changing
                                // it, and the re-sort may then move it to a different row.
                                this._descLisItems[iSelRow] = new DescriptionListItem() { ListValue = dlgEditItem.strSelItem, LIValueDescription = dlgEditItem.strSelItemDescription };
                                this.UpdateUltraGrid();

                                break; 
							}
						}
						catch (Exception)
						{
                            MessageBox.Show(this, String.Format("Der Eintrag \"{0}\" konnte nicht gespeichert werden.", this._strSelItem), dlgEditItem.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
					}
			}
		}
		#endregion
		#region btDelete_Click
		private void btDelete_Click(object sender, System.EventArgs e)
		{
			DialogResult result;

			if (uGridSW.Selected.Rows.Count  > 0)
			{
				result = MessageBox.Show(this, "Sind Sie sicher?", "Schlagwort löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
                    // Each selected row gets its own connection and DELETE by ENTRY; only rows
                    // whose delete succeeded are removed from the list.
                    for (int iCnt = 0; iCnt < uGridSW.Selected.Rows.Count; iCnt++)
                    {
                        DescriptionListItem oldObj = (DescriptionListItem)uGridSW.Selected.Rows[iCnt].ListObject;

                        bool bErr = false;
                        try
                        {
                            using (OdbcConnection conn = new OdbcConnection(this.m_strConnectionString))
                            {
                                conn.Open();

                               
                                OdbcCommand cmd = new OdbcCommand(string.Format("delete from {0} where ENTRY = ?",this.GetTableName()), conn);

                                cmd.Parameters.AddWithValue("",oldObj.ListValue);
                                
                                cmd.ExecuteNonQuery();
                            }

                        }
                        catch (Exception)
                        {
                            // An exception ends the whole loop, so rows after the failing one are
                            // neither deleted nor removed.
                            bErr = true;
                            break;
                        }

                        if (bErr == false)
                        {
                            this._descLisItems.Remove(oldObj);
                            continue;
                        }


                        MessageBox.Show(this, String.Format("Der Vorgang 'Schlagwort \"{0}\" löschen' konnte nicht ausgeführt werden.", oldObj.ListValue), "Schlagwort löschen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Re-sorting and rebinding once after the loop refreshes the grid for all
                    // removals together.
                    this.UpdateUltraGrid();
				}
			}
        }

        
		#endregion

		#endregion

		#region methods
        #region SaveCombo
        /// <summary>
        /// Rebuilds the field's table from feld.DescriptionListItems: drops it if present,
        /// recreates it with ENTRY as primary key and inserts every item. Error code 1 means a
        /// database step threw, code 2 means there is no connection string.
        /// </summary>
        void SaveCombo()
        {
            string szError = "";
            string tableName = this.GetTableName();
            if (!String.IsNullOrEmpty(this.m_strConnectionString))
            {
                OdbcConnection conn = null;

                string sCommand = "";
                OdbcCommand cmd = null;
                OdbcDataReader rdr = null;
                try
                {
                    conn = new OdbcConnection(this.m_strConnectionString);
                    sCommand =string.Format("Select count(ENTRY) from {0};", tableName);

                    cmd = new OdbcCommand(sCommand, conn);
                    conn.Open();

                    bool bTableExists = true;

                    // A failing count query is taken to mean the table does not exist, so the DROP
                    // is skipped.
                    try
                    {
                        cmd.ExecuteScalar();
                    }
                    catch (Exception)
                    {
                        bTableExists = false;
                    }

                    if (bTableExists)
                    {
                        sCommand = string.Format("DROP TABLE {0};", tableName);
                        cmd.CommandText = sCommand;
                        cmd.ExecuteScalar();
                    }

                    // The ENTRY primary key created here is what makes CanAdd and CanEdit fail on
                    // duplicate values.
                    sCommand =
                    string.Format("CREATE TABLE {0} ( ENTRY VARCHAR(255) NOT NULL, ENTRY_DESCRIPTION VARCHAR(255) NOT NULL, PRIMARY KEY (ENTRY) )", tableName);
                    cmd.CommandText = sCommand;
                    cmd.ExecuteScalar();

                    foreach (DescriptionListItem DLI in this.feld.DescriptionListItems)
                    {
                        // The same command object is reused for every insert, so the previous
                        // item's two parameters must be cleared first.
                        cmd.Parameters.Clear();
                        sCommand = string.Format("INSERT INTO {0} (ENTRY,ENTRY_DESCRIPTION ) values(?, ?);", tableName);
                        cmd.CommandText = sCommand;
                        cmd.Parameters.AddWithValue("", DLI.ListValue);
                        cmd.Parameters.AddWithValue("", DLI.LIValueDescription);
                        cmd.ExecuteScalar();

                    }

                }
                catch (Exception)
                {
                    szError = string.Format("Die Tabelle \"{0}\" konnte nicht gespeichert werden. Code 1.", tableName);

                }
                finally
                {
                    if (rdr != null)
                    {
                        rdr.Close();
                        rdr.Dispose();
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
            } // if (!String.IsNullOrEmpty(this.m_strConnectionString))
            else
            {
                szError = string.Format("Die Tabelle \"{0}\" konnte nicht gespeichert werden. Code 2.", tableName);

            }


            if (!string.IsNullOrEmpty(szError))
                MessageBox.Show(this, szError, "Vorschlagliste speichern", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion
        #region CanEdit
        /// <summary>
        /// Writes the edit straight to the database; it returns false only when the UPDATE throws,
        /// and true when the list is null (no database call) or when no row matched the old value.
        /// </summary>
        bool CanEdit(DescriptionListItem oldDLI, string strValue, string strDescription)
        {
            bool bRet = true;

            if (this._descLisItems != null)
            {
                try
                {
                    using (OdbcConnection conn = new OdbcConnection(this.m_strConnectionString))
                    {
                        conn.Open();

                       



                        OdbcCommand cmd = new OdbcCommand(string.Format("update {0} set ENTRY = ? , ENTRY_DESCRIPTION = ?  where ENTRY = ?"
                            , this.GetTableName()), conn);

                        cmd.Parameters.AddWithValue("", strValue);
                        cmd.Parameters.AddWithValue("", strDescription);
                        cmd.Parameters.AddWithValue("", oldDLI.ListValue);

                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception)
                {
                    bRet = false;
                }
            }

            return bRet;
        }
        #endregion

        #region CanAdd
        /// <summary>
        /// Inserts the new entry directly; any exception, such as a duplicate key or a missing
        /// table, becomes false and is shown by the caller as an existing entry.
        /// </summary>
        bool CanAdd(string strValue, string sDescription)
        {
            bool bRet = true;
            try
            {
                using (OdbcConnection conn = new OdbcConnection(this.m_strConnectionString))
                {
                    conn.Open();

                    OdbcCommand cmd = new OdbcCommand(string.Format("insert into {0} (ENTRY , ENTRY_DESCRIPTION) values (?,?)", this.GetTableName()), conn);
 
                    cmd.Parameters.AddWithValue("", strValue);

                    cmd.Parameters.AddWithValue("", sDescription);

                    cmd.ExecuteNonQuery();
                }

                
            }
            catch (Exception)
            {
                return false;
            }

            return bRet;
        }
        #endregion
        #region GetTableName
        /// <summary>
        /// Builds the table name from the field name, e.g. "Kunden-Nr 1" gives "CMB2_KUNDEN-NR 1"
        /// and then "CMB2_KUNDEN_NR_1", since every character outside A-Z and 0-9 becomes an
        /// underscore.
        /// </summary>
        string GetTableName()
        {
            return Regex.Replace(("CMB2_" + this.feld.szName.ToLower()).ToUpper(), "[^A-Z0-9]", "_");
        }
        #endregion
		#endregion

        #region uGridSW_InitializeLayout
        private void uGridSW_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            this.uGridSW.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            this.uGridSW.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
   
            // Twenty pixels of the grid width are held back before splitting; e.g. width 420
            // leaves 400, giving 100 for the value column and 300 for the description.
            int columnsTotalWidth = this.uGridSW.Width-20;

            for (int i = 0; i < this.uGridSW.DisplayLayout.Bands[0].Columns.Count; i++)
            {
                // Columns are matched by key, i.e. the DescriptionListItem property names; any
                // other column keeps its default caption, width and visibility.
                switch (this.uGridSW.DisplayLayout.Bands[0].Columns[i].Key.ToUpper())
                {
                    case "LISTVALUE":
                        this.uGridSW.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Wert";
                        this.uGridSW.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int)(columnsTotalWidth * 1.0/4.0);
                        this.uGridSW.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition = 0;
                        
                        this.uGridSW.DisplayLayout.Bands[0].Columns[i].Hidden = false;
                        break;
                    case "LIVALUEDESCRIPTION":
                        this.uGridSW.DisplayLayout.Bands[0].Columns[i].Header.Caption = "Beschreibung";
                        this.uGridSW.DisplayLayout.Bands[0].Columns[i].Header.Column.Width = (int)(columnsTotalWidth * 3.0 / 4.0);
                        this.uGridSW.DisplayLayout.Bands[0].Columns[i].Hidden = false;
                        break;
                }
            }
        }
        #endregion
    }
}
