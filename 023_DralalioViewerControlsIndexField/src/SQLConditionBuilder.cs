using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Data;
using System.Drawing;
using Infragistics.Win;
using System.Text.RegularExpressions;
using common_cs;
using UAManagement;
using UAManagement.Archiv;

namespace Dralalio.Viewer.Controls.IndexFieldManagerCtrl
{
    public enum FieldRuleFormMode
    {
        EDIT,
        ADD_NEW,
        RULE_DETAILS
    };

    public partial class SQLConditionBuilder : Form
    {
        #region Eigenschaften

        // Tabellenquelle
        private System.Data.DataTable m_DataTable = new DataTable();
        /// <summary>
        /// Load adds the four columns itself, so a table assigned here must not already contain
        /// columns with those names, or Add throws.
        /// </summary>
        public System.Data.DataTable DataTable
        {
            get { return m_DataTable; }
            set { m_DataTable = value; }
        }

        // Listen mit den Liste der auswählbaren Indexfelder inkl. der zugehörigen Feldtypen und Größen
        List<string> m_FieldList = new List<string>();
        /// <summary>
        /// Must be set before the form loads. FieldListTypes[i] gives the type of
        /// FieldListNames[i]; btnOK_Click relies on both lists having the same order and length.
        /// </summary>
        public List<string> FieldListNames
        {
            get { return m_FieldList; }
            set { m_FieldList = value; }
        }
        List<int> m_FieldTypes = new List<int>();
        public List<int> FieldListTypes
        {
            get { return m_FieldTypes; }
            set { m_FieldTypes = value; }
        }

        // Query die im Form Object konstruiert wird (Rückgabewert)
        public string m_Query = "";

        #endregion Eigenschaften

        public SQLConditionBuilder()
        {
            InitializeComponent();
        }

        private void SQLConditionBuilder_Load(object sender, EventArgs e)
        {
            // Erstelle die Headers für die Tabelle, setze die Datentabelle als grid-Quelle, initialisiere die Listen für 
            // die Auswahloptionen der Operatoren, Verbindungen und Vergleichsfelder
            IntializeValueLists();
            // Value lists and columns must exist before DataSource is set, since binding raises
            // InitializeLayout, which looks up the lists by name and the columns by position 0 to
            // 3.
            BuildTabHeader();
            ultraGrid.DataSource = m_DataTable;

            // Entweder ist die Query leer => eine leere Zeile vorgeben..
            if (String.IsNullOrEmpty(m_Query))
            {
                AddNewCondition();
            }
                // ... oder Query aus Objekt parsen und Grid füllen
            else
            {
                // Wenn die Query nicht unterstützt wird, dann leere Zeile 
                // und klare Fehlermeldung anzeigen.
                try
                {
                    LoadSQLCondition();
                }
                catch (Exception exp)
                {
                    MessageBox.Show(String.Format("Nicht unterstützte SQL-Anfrage: {0}", exp.Message));
                    AddNewCondition();
                }
            }
        }

        /// <summary>
        /// Reads conditions like "[(NUMERIC)BETRAG] &gt; {100} AND" back into rows. The whole text
        /// is upper-cased first. The optional "(TYP)" group strips the prefix btnOK_Click adds, so
        /// FIELD is "BETRAG", OPERATOR "&gt;", VALUE "100". LINK is AND, OR or end of line.
        /// </summary>
        private void LoadSQLCondition()
        {
            // Parse Query-String: das Format der Query ist ausschliesslich für dieses Feature definiert. 
            // -> Im QueryString sind die Felder immer in [] verpackt, z.B. [Vorgang]. Die Felder haben den Namen 
            //    der Indexfelder inkl. des Prefix für Umlaute.
            // => Der Operator folgt nach dem [xx]  Bsp.: [Vorgang] = ..
            // => Der Wert kommt immer in geschweiften Klammern  Bsp.: {Wert}
            // => Die Verbindung ist entweder AND oder OR, oder bei letztem Eintrag leer

            MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(m_Query.Trim().ToUpper().Replace("\r\n"," "),
                @"(?<UA_COLUMN_DEF>\[(\(" +
                   @"(?<TYP>.+?)\))?" +
                   @"(?<FIELD>.+?)\])" +
                   @"(?<OPERATOR>.+?)" +
                   @"(?<UA_VALUE_DEF>\{" +
                   @"(?<VALUE>.+?)\}).*?" +
                   @"(?<LINK>((AND)|(OR)|($)))",
               RegexOptions.Multiline);

            int iCounter = 0;
            for (int idx = 0; idx < matches.Count; idx++)
            {
                Match match = matches[idx];

                // Neue Zeile im Grid anlegen
                DataRow drRow = m_DataTable.NewRow();

                // Feldname
                string sFeldName = match.Groups["FIELD"].Value.Trim();
                // Both names pass through the same conversion btnOK_Click uses when writing the
                // field, so a written name maps back to its list entry.
                int iIndex = m_FieldList.FindIndex(s => { return FelderbeschrBase.GetFieldname2Description(s) == FelderbeschrBase.GetFieldname2Description(sFeldName); });

                // Any throw here reaches the catch in SQLConditionBuilder_Load, which shows the
                // text and appends an empty row. Rows already added for earlier matches stay in
                // the table.
                if (iIndex < 0) throw new Exception(String.Format("Feldname:'{0}'", sFeldName));

                // This index is valid for FELD_NAME only because IntializeValueLists adds
                // m_FieldList in the same order.
                drRow["Feldname"] = ultraGrid.DisplayLayout.ValueLists["FELD_NAME"].ValueListItems[iIndex];
                iCounter++;

                // Operator
                string sOperator = match.Groups["OPERATOR"].Value.Trim();
                // The trailing space makes "<" find only "< (Kleiner)" and not "<> (Ungleich)", as
                // every item is the symbol followed by a space.
                iIndex = ultraGrid.DisplayLayout.ValueLists["OPERATOR"].FindString(sOperator + " ");

                if (iIndex < 0) throw new Exception(String.Format("Operator:'{0}'", sOperator.Trim() ));

				drRow["Operator"] = ultraGrid.DisplayLayout.ValueLists["OPERATOR"].ValueListItems[iIndex];
                iCounter++;

                // Wert
                string sValue = match.Groups["VALUE"].Value.Trim();
                // This undoes the quote doubling from btnOK_Click. Brackets and braces delimit
                // field and value in the text, so both directions turn them into "_".
                sValue = sValue.Replace("''", "'");
                sValue = sValue.Replace("[", "_"); 
                sValue = sValue.Replace("]", "_");
                sValue = sValue.Replace("{", "_");
                sValue = sValue.Replace("}", "_");
                if (IsBetrag(sFeldName))
                    sValue = NormUmsatz(sValue).Replace(",","");

                drRow["Wert"] = sValue;
                iCounter++;

                // Es gibt noch ein Link hinzu
                if (idx + 1 < matches.Count)
                {
                    // Verbindung (AND oder OR) muss im Werte-Array über den Index referenziert werden
                    string sLink = match.Groups["LINK"].Value.Trim();
                    // Index 0 of LINK is the empty entry, and 1 and 2 are "UND" and "ODER". The
                    // text uses AND/OR while the grid shows the German words.
                    if (sLink == "AND")
                        iIndex = 1;
                    else if (sLink == "OR")
                        iIndex = 2;
                    else
                        throw new Exception(String.Format("Link:'{0}'", sLink));

                    drRow["Link"] = ultraGrid.DisplayLayout.ValueLists["LINK"].ValueListItems[iIndex];
                }

                // neue Zeile einfügen
                m_DataTable.Rows.Add(drRow);
            }

        }

        private void AddNewCondition()
        {
            DataRow drRow = m_DataTable.NewRow();
            drRow["Feldname"] = "";
            drRow["Operator"] = "";
            drRow["Wert"] = "";
            drRow["Link"] = "";
            m_DataTable.Rows.Add(drRow);
            ultraGrid.DataSource = m_DataTable;
        }

        private void BuildTabHeader()
        {
            DataColumn colID = new DataColumn("Feldname", typeof(string));
            m_DataTable.Columns.Add(colID);
            colID = new DataColumn("Operator", typeof(string));
            m_DataTable.Columns.Add(colID);
            colID = new DataColumn("Wert", typeof(string));
            m_DataTable.Columns.Add(colID);
            colID = new DataColumn("Link", typeof(string));
            m_DataTable.Columns.Add(colID);
        }

        private void IntializeValueLists()
        {
            // Liste der auswählbaren Operatoren
            ValueList vlOperators = ultraGrid.DisplayLayout.ValueLists.Add("OPERATOR");
            vlOperators.ValueListItems.Add("= (Gleich)");
            vlOperators.ValueListItems.Add("<> (Ungleich)");
            vlOperators.ValueListItems.Add("> (Größer)");
            vlOperators.ValueListItems.Add("< (Kleiner)");

            // Liste der auswählbaren Verbindungen
            ValueList vlLink = ultraGrid.DisplayLayout.ValueLists.Add("LINK");
            vlLink.ValueListItems.Add("");
            vlLink.ValueListItems.Add("UND");
            vlLink.ValueListItems.Add("ODER");

            // Liste der auswählbaren Vergleichfelder
            ValueList vlFeldName = ultraGrid.DisplayLayout.ValueLists.Add("FELD_NAME");
            if (m_FieldList != null)
            {
                for (int i = 0; i < m_FieldList.Count; i++)
                {
                    vlFeldName.ValueListItems.Add((string)m_FieldList[i]);
                }
            }
        }

        private void ultraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            //Der Editor für die Spalten "Feldname", "Operator" und "Link" wird auf die ValueList - Werte beschränkt
            e.Layout.Bands[0].Columns[0].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            // Columns 0 to 3 are Feldname, Operator, Wert, Link in the order BuildTabHeader adds
            // them.
            e.Layout.Bands[0].Columns[0].ValueList = e.Layout.ValueLists["FELD_NAME"];

            e.Layout.Bands[0].Columns[1].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            e.Layout.Bands[0].Columns[1].ValueList = e.Layout.ValueLists["OPERATOR"];

            e.Layout.Bands[0].Columns[3].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            e.Layout.Bands[0].Columns[3].ValueList = e.Layout.ValueLists["LINK"];

            // Soll so gewählt werden, dass die Spalten-Breiten sich auf die Breite des Grid beziehen
            int iWidth = ultraGrid.Width - 20;

            // Breite der Spalten setzen
            if (ultraGrid.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                // The shares 4+3+4+2 make 13, so the columns fill the width minus 20. At width
                // 663: 197, 148, 197 and 98 pixels, with truncation losing a few.
                ultraGrid.DisplayLayout.Bands[0].Columns[0].Width = (int)((iWidth * 4)/13f);
                ultraGrid.DisplayLayout.Bands[0].Columns[1].Width = (int)((iWidth * 3)/13f);
                ultraGrid.DisplayLayout.Bands[0].Columns[2].Width = (int)((iWidth * 4)/13f);
                ultraGrid.DisplayLayout.Bands[0].Columns[3].Width = (int)((iWidth * 2)/13f);
            }
        }


        private void ultraGrid_AfterCellListCloseUp(object sender, CellEventArgs e)
        {
            // Wird ein "Link" gewählt ist als erstes zu überprüfen ob dies die letzte Zeile ist. Wenn 
            // es nicht die Letzte ist muss eine neue Zeile hinzugefügt werden ...
            if (e.Cell.Column.Index == 3)
            {
                // Clearing a link removes the following row only when it is the very last one.
                // Further rows are left.
                if (String.IsNullOrEmpty(e.Cell.Text))
                {
                    if (ultraGrid.Rows.Count == e.Cell.Row.Index + 2)
                    {
                        m_DataTable.Rows.RemoveAt(e.Cell.Row.Index + 1);
                    }
                }
                else
                {
                    // Wenn "Link" ausgefüllt ist UND dies die letzte Zeile IST dann NEUE Zeile hinzufügen ...
                    if (ultraGrid.Rows.Count == e.Cell.Row.Index + 1)
                    {
                        // Choosing a link on the last row appends an empty row for the next
                        // condition.
                        AddNewCondition();
                    }
                }
            }

            //auf Vergleichsoperator für Zahlen und Datumsfelder hinweisen
            if (e.Cell.Column.Index == 1 && 
                e.Cell.Text != "= (Gleich)")
            {
                //Warnung in Statuszeile anzeigen
                SetStatusText(String.Format("Operatoren '<' oder '>' werden nur auf nummerische Feldwerte angewendet (Numerischer Vergleich)!"), Color.Yellow);
            }
            else
            {
                // Any column other than 1 also lands here and resets the status. The warning
                // appears for every operator except "= (Gleich)", including "<>".
                SetStatusText("Bereit");
            }
        }

        private void AddNew_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks each row in the order: previous row's link, field, operator, value. On the first
        /// failure it shows a message and returns without closing, leaving m_Query unchanged. With
        /// no rows m_Query becomes empty.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string sQuery = string.Empty;

            if (ultraGrid.Rows.Count > 0)
            {
                for (int iRow = 0; iRow < ultraGrid.Rows.Count; iRow++)
                {
                    // Fangen wir mal mit den Verbindungen (AND, OR) an ..
                    // ..: Der Benutzer muss natürlich immer eine Verbindungsoperation angeben, ausser bei der letzten Zeile,
                    //     da hier keine Operation mehr folgt.
                    if (iRow > 0)
                    {
                        // Wenn der Operator nicht ausgefüllt ist dann hinweisen ...
                        if (String.IsNullOrEmpty(ultraGrid.Rows[iRow-1].Cells[3].Text))
                        {
                            MessageBox.Show("Die Art der Verknüpfung muss angegeben werden!");
                            ultraGrid.Rows[iRow - 1].Cells[3].Selected = true;
                            return;
                        }

                        // Anfrage aneinander anfügen ...
                        if (ultraGrid.Rows[iRow-1].Cells[3].Text == "UND")
                        {
                            sQuery += " AND\n\r";
                        }
                        else
                        {
                            sQuery += " OR\n\r";
                        }
                    }
                    
                    // Jetzt dürfte alles OK sein. Wir knuspern jetzt mal die weiteren Spalten ...
                    // ..., da die Spalte "Feldname" ausgefüllt sein muss ist dieser auf jeden Fall vorhanden
                    if (String.IsNullOrEmpty(ultraGrid.Rows[iRow].Cells[0].Text))
                    {
                        MessageBox.Show("Der Feldname muss angegeben werden!");
                        ultraGrid.Rows[iRow].Cells[0].Selected = true;
                        return;
                    }

                    // .., da die Spalte "Operator" ausgefüllt sein muss ist dieser auf jeden Fall vorhanden
                    if (String.IsNullOrEmpty(ultraGrid.Rows[iRow].Cells[1].Text))
                    {
                        MessageBox.Show("Der Operator muss angegeben werden!");
                        ultraGrid.Rows[iRow].Cells[1].Selected = true;
                        return;
                    }

                    // .., da die Spalte "Wert" ausgefüllt sein muss ist auch dieser auf jeden Fall vorhanden
                    if (String.IsNullOrEmpty(ultraGrid.Rows[iRow].Cells[2].Text))
                    {
                        MessageBox.Show("Der Wert muss angegeben werden!");
                        ultraGrid.Rows[iRow].Cells[2].Selected = true;
                        return;
                    }

                    //Ab hier die Felder auslesen und Query zusammenbauen. 
                    string sFieldName = FelderbeschrBase.GetFieldname2Description(ultraGrid.Rows[iRow].Cells[0].Text);
                    // Keeps only the symbol, e.g. "<> (Ungleich)" becomes "<>".
                    string sOperator = ultraGrid.Rows[iRow].Cells[1].Text.Split(' ')[0];
                    string sValue1 = ultraGrid.Rows[iRow].Cells[2].Text.Trim();
                    // The exact upper-case marker "(NOT NULL)" is removed so the date and number
                    // checks see the bare value. It is appended again after escaping.
                    string sValue = sValue1.Replace("(NOT NULL)", "");
                    bool bNotNull = sValue1.Length != sValue.Length;
                    // Found by display text. The type lookup below needs FieldListTypes in the
                    // same order as FieldListNames.
                    int idxIndexField = FieldListNames.IndexOf(ultraGrid.Rows[iRow].Cells[0].Text);
                    bool bParse = false;

                    switch (FieldListTypes[idxIndexField])
                    {
                        case (int)DralalioDBFieldTypes.Date:
                        case (int)DralalioDBFieldTypes.DateTime:
                        case (int)DralalioDBFieldTypes.DateTime2:
                            bParse = true;
                            break;

                    }

                    if (bParse)
                    {
                        // "NULL" in any case skips date checking and is written as typed.
                        if (sValue.ToUpper() != "NULL")
                        {
                            DateTime dt; 
                            // Parsed with the current culture.
                            if (!DateTime.TryParse(sValue, out dt))
                            {
                                //Datumsangabe fehlerhaft
                                MessageBox.Show(String.Format("Die Datumsangabe '{0}' beim Feld '{1}' ist ungültig!", sValue, sFieldName), 
                                    "FeldManager", 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // A midnight value is written as yyyy-MM-dd. Any other time is cut to
                            // minutes, so 14:30:45 becomes 14:30, and 00:00:30 still gets a time
                            // part.
                            if (dt.Hour == 0 && dt.Minute == 0 && dt.Second == 0)
                                sValue = dt.ToString("yyyy-MM-dd");
                            else
                                sValue = dt.ToString("yyyy-MM-dd HH:mm");
                        }
                    }
                    else
                    {
                        bool isBetrag = false;

                        // Für Betragsfeld nun immer explizit normalisieren
                        isBetrag = IsBetrag(sFieldName);
                        // For non-date fields, "<" and ">" require a number after amount
                        // normalisation. The "(NUMERIC)" prefix marks the comparison as numeric
                        // and is stripped again by the optional TYP group when loading.
                        if (sOperator == ">" || sOperator == "<")
                        {
                            string sValue2 = sValue;
                            if (isBetrag)
                            {
                                sValue2 = NormUmsatz(sValue).Replace(",", "");
                            }

                            if (!IsNumeric(sValue2))
                            {
                                //warnen, wenn der Wert für Operatoren "<" oder ">" nicht nummerisch ist
                                MessageBox.Show(String.Format("Der Vergleichsoperator '{0}' beim Feld '{1}' kann nur auf nummerische Werte oder Datumsangaben angewendet werden.", sOperator, sFieldName), 
                                    "FeldManager", 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            sValue = sValue2;
                            sFieldName = sFieldName.Insert(0, "(NUMERIC)");
                        }
                        else if (isBetrag)
                        {
                            // With "=" or "<>" an amount is normalised but keeps its commas,
                            // unlike the numeric branch.
                            sValue = NormUmsatz(sValue);
                        }
                    }

                    // Escaping happens after validation so the checks see the raw value.
                    // LoadSQLCondition reverses the quote doubling.
                    sValue = sValue.Replace("'", "''");
                    sValue = sValue.Replace("[", "_");
                    sValue = sValue.Replace("]", "_");
                    sValue = sValue.Replace("{", "_");
                    sValue = sValue.Replace("}", "_");

                    if (bNotNull)
                        sValue += "(NOT NULL)";

                    // ... setzen!
                    sQuery += string.Format("[{0}] {1} {{{2}}}", 
                                            sFieldName, sOperator, sValue);
                }
            }
            // ... Setzen!
            m_Query = sQuery;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Überprüft ob das BETRAG-Feld
        /// </summary>
        /// <param name="sColumn"></param>
        /// <returns></returns>
        private static bool IsBetrag(string sColumn)
        {
            // Case-insensitive; only BETRAG and UMSATZ count as amount fields.
            switch (sColumn.ToUpper())
            {
                case "BETRAG":
					case "UMSATZ":
                    return true;
            }
            return false;
        }

        private static string NormUmsatz(string sValue)
        {
            //Behandlung eines Minus am Anfang
            string sMinus = "";
            // A leading minus is checked here and put in front of what CHelpers.NormUmsatz
            // returns.
            if (sValue.Length > 0 && sValue[0] == '-')
                sMinus = "-";
            return sMinus + CHelpers.NormUmsatz(sValue);
        }

        private bool IsNumeric(string strValueToCheck)
        {
            double dOut;
            // NumberStyles.Any with the current culture also accepts thousands separators,
            // currency symbols, parentheses and exponents.
            return double.TryParse(strValueToCheck, System.Globalization.NumberStyles.Any, null, out dOut);
        }

            private void btnDelete_Click(object sender, EventArgs e)
        {
            // The count is read once. Each pass removes whatever is currently the first selected
            // row, which relies on removing a row also dropping it from the selection.
            for (int i = ultraGrid.Selected.Rows.Count, iReverse = 0; iReverse < i; iReverse++)
            {
                m_DataTable.Rows.RemoveAt(ultraGrid.Selected.Rows[0].Index);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void ultraStatusBar1_Click(object sender, EventArgs e)
        {

        }

        // Führt Text im Statusbar auf
        public void SetStatusText(string sText, Color? color = null)
        {
            ultraStatusBar1.Text = sText;
            // Without a colour the background returns to its default instead of keeping an earlier
            // warning colour.
            if (!color.HasValue)
                ultraStatusBar1.Appearance.ResetBackColor();
            else
                ultraStatusBar1.Appearance.BackColor = color.Value;
        }
    }

}
