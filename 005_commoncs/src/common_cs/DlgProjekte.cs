/*
 * Shows a dialog that lists the rows of the PROJEKTE table over ODBC, lets the user filter them
 * with a case-insensitive regular expression, add or edit projects, and pick one as the dialog
 * result. On load, buildDictionary reads every row into m_dictProjects under a composite key made
 * of the number and the name, and buildListViewFromStrDictionary fills the list view from that
 * dictionary or from a filtered copy. Accepting or double-clicking goes through runSelect, which
 * splits the selected key back into its parts and exposes them through SelectedProjectKVP. Adding
 * and editing write to the database, then reload the dictionary and rebuild the list.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using System.Text.RegularExpressions;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace common_cs {
    public partial class DlgProjekte : Form {

        // Constants for listview columns
        private const string COLKEY_PRJ_NUMBER = "PrjNumber";
        /// <summary>
        /// Keys of the list view's subitem columns, used to find the name and description cells of
        /// each item.
        /// </summary>
        private const string COLKEY_PRJ_NAME = "PrjName";
        private const string COLKEY_PRJ_DESCRIPT = "PrjDescription";

        ///<summary>Projekstammdaten als Stringdictionary</summary>
        private Dictionary<string, string> m_dictProjects = null;

        /// <summary>
        /// ODBC connection string; every database action in the dialog opens its own connection
        /// from it.
        /// </summary>
        private string m_strDSN = "";
        
        ///<summary>ausgewähltes Projekt</summary>
        private KeyValuePair<int, string> m_ProjectKVP = new KeyValuePair<int, string>(-1, "");
        /// <summary>
        /// Holds (-1, "") until runSelect stores a choice, so callers see -1 after a cancel or an
        /// empty list.
        /// </summary>
        public KeyValuePair<int, string> SelectedProjectKVP {
            get { return m_ProjectKVP; }
        }

        ///<summary>Delimiter für einige ListItems</summary>
        private const char DELIM = '¿';

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="strDSN"></param>
        public DlgProjekte(string strDSN) {
            InitializeComponent();
            // Sets the dialog font after InitializeComponent has run.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            
            m_strDSN = strDSN;
        }
        
        /// <summary>
        /// Load Listview
        /// </summary>
        /// <param name="dictCurrentProjects"></param>
        private void buildListViewFromStrDictionary(Dictionary<string, string> dictCurrentProjects) {

            // The guard tests the full dictionary, not the argument. With no projects loaded the
            // list and the accept button are left untouched, while a filter that matches nothing
            // still clears the list and disables accept.
            if (m_dictProjects.Count == 0) {
                return;
            }

            ulvProjekte.BeginUpdate();

            ulvProjekte.Items.Clear();


            // aktuell geladenes Dictionary für die Listviewelemente
            foreach (KeyValuePair<string, string> pair in dictCurrentProjects) {

                // Keys have the form number, DELIM, name, so "100¿Alpha" splits into "100" and
                // "Alpha".
                string[] split = pair.Key.Split(DELIM);

                // The whole composite key becomes the item key, which runSelect and the edit
                // handler split again later.
                UltraListViewItem item = new UltraListViewItem(pair.Key);
                ulvProjekte.Items.Add(item);

                item.Value = split[0];
                item.SubItems[ulvProjekte.SubItemColumns[COLKEY_PRJ_NAME]].Value = split[1];
                item.SubItems[ulvProjekte.SubItemColumns[COLKEY_PRJ_DESCRIPT]].Value = pair.Value;
            }


            // The first item is activated and selected so that accepting at once returns it. The
            // inner BeginUpdate/EndUpdate pair is nested inside the outer one.
            if (ulvProjekte.Items.Count > 0) {
                ubtnAccept.Enabled = true;
                ubtnAccept.Update();
                ulvProjekte.BeginUpdate();
                ulvProjekte.Items[(int)0].Activate();
                ulvProjekte.SelectedItems.Add(ulvProjekte.Items[(int)0], true);
                ulvProjekte.EndUpdate();

            } else {               
                
                ubtnAccept.Enabled = false;
                ubtnAccept.Update();
            }

            ulvProjekte.EndUpdate();

        }


        private void buildDictionary() {

            // A new dictionary replaces the old one, so a reload drops rows that were removed from
            // the table.
            m_dictProjects = new Dictionary<string, string>();

            OdbcConnection cnUni = null;
            OdbcCommand cmdTemp = null;
            OdbcDataReader dreader = null;
            try {
                cnUni = new OdbcConnection(m_strDSN);

                StringBuilder sb = new StringBuilder();
                sb.Append("Select PROJECT_ID,NUMMER,BEZEICHNUNG,STATUS,CHECK1,CHECK2,BESCHREIBUNG from PROJEKTE order by NUMMER");

                cmdTemp = new OdbcCommand(sb.ToString(), cnUni);
                cnUni.Open();

                dreader = cmdTemp.ExecuteReader();
                while (dreader.Read()) {
                    // Builds the composite key from NUMMER and BEZEICHNUNG; BESCHREIBUNG becomes
                    // the value.
                    string strKey = string.Format("{0}{1}{2}", dreader["NUMMER"].ToString(), DELIM, dreader["BEZEICHNUNG"].ToString());
                    string strValue = dreader["BESCHREIBUNG"].ToString();

                    // Dictionary.Add throws on a repeated number-and-name pair. The catch then
                    // shows the message, and the dictionary keeps only the rows read before it.
                    m_dictProjects.Add(strKey, strValue);
                }


            } catch (Exception eX) {
                MessageBox.Show(eX.Message, Application.ProductName);
            } finally {
                // Cleanup runs in reverse order of creation: reader first, then command, then
                // connection.
                if (dreader != null) {
                    dreader.Close();
                    dreader.Dispose();
                }

                if (cmdTemp != null) {
                    cmdTemp.Cancel();
                    cmdTemp.Dispose();
                }

                if (cnUni != null) {
                    cnUni.Close();
                    cnUni.Dispose();
                }
            }

        }


        private void runSelect() {

            // Reads the first selected item only.
            if (ulvProjekte.SelectedItems.Count != 0) {

                string[] split = ulvProjekte.SelectedItems[0].Key.Split(DELIM);
                // The number part of the key is parsed as an int, so "100¿Alpha" yields (100,
                // "Alpha").
                int intProjectID = Convert.ToInt32(split[0]);
                
                m_ProjectKVP = new KeyValuePair<int, string>(intProjectID, split[1]);
                // Setting DialogResult closes the modal dialog.
                DialogResult = DialogResult.OK;

            } else if (ulvProjekte.Items.Count != 0) {
                // Items exist but none is selected: the dialog stays open.
                MessageBox.Show("Bitte wählen Sie ein Archiv aus.", Application.ProductName);
            } else {
                
                // An empty list closes the dialog as cancelled, with the "no project" pair.
                m_ProjectKVP = new KeyValuePair<int, string>(-1, "");
                DialogResult = DialogResult.Cancel;
            }

        }

        #region Control events

        private void uteFilter_ValueChanged(object sender, EventArgs e) {
            
            bool blnValidExpression = true;
            Regex searchTerm = null;

            try {
                // The filter text is used as a regex pattern; a pattern that does not compile only
                // clears the flag.
                searchTerm = new Regex(this.uteFilter.Text, RegexOptions.IgnoreCase);
            } catch (Exception) {
                blnValidExpression = false;
            }

            Dictionary<string, string> dictNewDict = new Dictionary<string, string>();
            // Both operands are evaluated, but searchTerm is only used when the pattern compiled.
            // With non-empty text that does not compile, neither branch runs and the list keeps
            // its last contents.
            if ((this.uteFilter.Text.Length > 0) & (blnValidExpression)) {

                foreach (KeyValuePair<string, string> pair in m_dictProjects) {
                    
                    // Only the key (number and name) is matched, not the description; for example
                    // "^1" keeps every project whose number starts with 1.
                    if (searchTerm.IsMatch(pair.Key)) {
                        dictNewDict.Add(pair.Key, pair.Value);
                    }
                }

                buildListViewFromStrDictionary(dictNewDict);

            } else if (this.uteFilter.Text.Length == 0) {

                buildListViewFromStrDictionary(m_dictProjects);
            }

        }

        private void DlgProjekte_Load(object sender, EventArgs e) {

            // The dictionary must be filled before the list is built, because the builder's guard
            // reads m_dictProjects.
            buildDictionary();
            buildListViewFromStrDictionary(m_dictProjects);
        }

        private void ubtnAccept_Click(object sender, EventArgs e) {
            runSelect();
        }

        private void ulvProjekte_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e) {

            runSelect();
        }

        private void btnAdd_Click(object sender, EventArgs e) {
            OdbcConnection cn = new OdbcConnection(m_strDSN);
            try {
                cn.Open();

                // Null arguments open the edit dialog for a new project; the open connection is
                // passed along with them.
                DlgProjektEdit dlg = new DlgProjektEdit(null, null, null, cn);
                if (dlg.ShowDialog() == DialogResult.OK) {

                    // The SYSPARA_ row named PROJEKTNUMMER receives the entered project number
                    // before the insert.
                    string strUpdateSyspara = "UPDATE SYSPARA_ SET CHAR_WERT = ? WHERE NAME='PROJEKTNUMMER'";
                    string strInsert = "INSERT INTO PROJEKTE (PROJECT_ID,NUMMER,BEZEICHNUNG,STATUS,CHECK1,CHECK2,BESCHREIBUNG ) VALUES (?,?,?,?,?,?,?)";


                    OdbcCommand cmd = new OdbcCommand(strUpdateSyspara, cn);
                    cmd.Parameters.AddWithValue("", dlg.ProjektNr);
                    cmd.ExecuteNonQuery();

                    // The same command is reused: its parameters are cleared before the insert
                    // text is set, and the ODBC '?' placeholders bind by position.
                    cmd.Parameters.Clear();
                    cmd.CommandText = strInsert;
                    // The new PROJECT_ID is a fresh GUID written as 32 upper-case hex digits
                    // without dashes. STATUS, CHECK1 and CHECK2 start at 0.
                    cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N").ToUpper());
                    cmd.Parameters.AddWithValue("", dlg.ProjektNr);
                    cmd.Parameters.AddWithValue("", dlg.Bezeichnung);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", dlg.Beschreibung);

                    cmd.ExecuteNonQuery();

                    // Reloading from the table rebuilds the list with the new row in NUMMER order.
                    // The filter is not reapplied here.
                    buildDictionary();
                    buildListViewFromStrDictionary(m_dictProjects);

                }



            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Application.ProductName);
            } finally {
                // The connection is closed whether the dialog was confirmed, cancelled or an error
                // was shown.
                if (cn.State == ConnectionState.Open) {
                    cn.Close();
                }
            }
        }

        private void btnBearbeiten_Click(object sender, EventArgs e) {

            if (ulvProjekte.SelectedItems.Count > 0) {
                if (ulvProjekte.SelectedItems.Count > 0) {

                    // The position of the selected row is read here; the edited project is
                    // selected again by its key after the list is rebuilt.
                    int intIndex = ulvProjekte.SelectedItems[0].Index;


                    // Testen, ob im lokalen Dictionary auch ein Eintrag vorhanden ist
                    if (m_dictProjects.ContainsKey(ulvProjekte.SelectedItems[0].Key)) {

                        string[] splitKey = ulvProjekte.SelectedItems[0].Key.Split(DELIM);

                        // NummerBezeichnung ÷ Beschreibung
                        OdbcConnection cn = new OdbcConnection(m_strDSN);
                        try {
                            cn.Open();

                            // The edit dialog is pre-filled with the number, the name and the
                            // description from the dictionary.
                            DlgProjektEdit dlg = new DlgProjektEdit(splitKey[0], splitKey[1], m_dictProjects[ulvProjekte.SelectedItems[0].Key], cn);
                            if (dlg.ShowDialog() == DialogResult.OK) {

                                Console.WriteLine(string.Format("ProjektNr : {0} - Bezeichnung : {1} - Beschreibung : {2}", dlg.ProjektNr, dlg.Bezeichnung, dlg.Beschreibung));

                                // The row is found by NUMMER, using the number the edit dialog
                                // returns; only the name and description are changed.
                                string strUpdate = "UPDATE PROJEKTE SET BEZEICHNUNG = ?, BESCHREIBUNG = ?  WHERE NUMMER = ?";
                                OdbcCommand cmd = new OdbcCommand(strUpdate, cn);
                                cmd.Parameters.AddWithValue("", dlg.Bezeichnung);
                                cmd.Parameters.AddWithValue("", dlg.Beschreibung);
                                cmd.Parameters.AddWithValue("", dlg.ProjektNr);
                                cmd.ExecuteNonQuery();
                                buildDictionary();
                                buildListViewFromStrDictionary(m_dictProjects);
                                // Re-applies the current filter text after the full rebuild, so a
                                // filtered view stays filtered.
                                uteFilter_ValueChanged(uteFilter, EventArgs.Empty);
                                // The key is rebuilt from the old number and the new name, which
                                // matches the key the reload gives the edited row.
                                string strNewKey = string.Format("{0}{1}{2}", splitKey[0], DELIM, dlg.Bezeichnung);
                                // If the row is filtered out, no item matches and nothing is
                                // selected.
                                foreach (UltraListViewItem item in ulvProjekte.Items) {
                                    if (item.Key == strNewKey) {
                                        ulvProjekte.BeginUpdate();
                                        item.Activate();
                                        ulvProjekte.SelectedItems.Add(item, true);
                                        ulvProjekte.EndUpdate();
                                        break;
                                    }
                                }
                            }


                        } catch (Exception ex) {
                            MessageBox.Show(ex.Message, Application.ProductName);
                        } finally {
                            if (cn.State == ConnectionState.Open) {
                                cn.Close();
                            }
                        }

                    }
                }
            }

        }


        /// <summary>
        /// Wired to the delete button; its body is empty.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e) {
        }


        #endregion

    }

}
