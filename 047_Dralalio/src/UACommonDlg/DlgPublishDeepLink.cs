/*
 * A dialog that publishes one archived document as a time-limited deep link for a chosen receiver.
 * When the form loads, it fills the receiver list from the database and builds a preview URI from
 * a fresh identifier. It also presets the validity dates. On publish, OnOk reads the receiver
 * index, the validity choice and that same identifier into a DeepLinkInfo. It then calls the
 * DeepLinkMng publish method that matches the receiver key, and finally copies the URI or emails
 * the link. _UserNames and _sUriUID are set in the load handler, so OnOk depends on Load having
 * run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using UAManagement.Viewer;
using UAManagement.FENSAREX;
using System.Net.Mail;
using System.Data.Odbc;

namespace UACommonDlg {
    public class DlgPublishDeepLink : System.Windows.Forms.Form {
        /// <summary>
        /// Maps receiver key to display text. Dictionary Keys and Values enumerate in the same
        /// order, so the combo index picked from Values maps back to the matching key.
        /// </summary>
        Dictionary<string, string> _UserNames;
        string _sConn;
        string _sHostName;
        string _sDocUID;
        UAManagement.Viewer.DL_DOC_SOURCE _DocSource;
        /// <summary>
        /// Passed on unchanged as DeepLinkInfo.IssuedFrom.
        /// </summary>
        string _sPublisherKuerzel;
        /// <summary>
        /// 32-digit hex identifier made in Load; it is both the PID shown in the URI and the
        /// PublishUID that gets stored.
        /// </summary>
        string _sUriUID;

        public DlgPublishDeepLink(string sDocUID, UAManagement.Viewer.DL_DOC_SOURCE docSource, string sPublisherKuerzel, string sHostName, string sConn) {
            InitializeComponent();
            // Set after InitializeComponent so it replaces the form font set during layout
            // construction.
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _sConn = sConn;
            _sHostName = sHostName;
            _sDocUID = sDocUID;
            _DocSource = docSource;
            _sPublisherKuerzel = sPublisherKuerzel;
        }

        //
        // Methoden
        //
        #region ButtonEvents
        private void ubtnOk_Click(object sender, EventArgs e) {
            OnOk();
        }

        private void OnOk() {
            UAManagement.Viewer.DeepLinkInfo info = new UAManagement.Viewer.DeepLinkInfo {
                DocUID = _sDocUID,
                Source = _DocSource
            };

            // With no receiver selected, the method returns without publishing or any message, so
            // the dialog stays open.
            int n = uceReceiver.SelectedIndex;
            if (n < 0)
                return;
            info.IssuedTo = _UserNames.Keys.ToArray()[n];
            info.PublishUID = _sUriUID;
            info.IssuedFrom = _sPublisherKuerzel;

            DateTime validFrom;
            DateTime validTo;
            // Custom takes both ends from the date editors; every other choice starts the link now
            // and derives the end from the selected period.
            if (rbCustom.Checked) {
                validFrom = (DateTime)udtFrom.Value;
                validTo = (DateTime)udtTo.Value;
            }
            else {
                DateTime dt = System.DateTime.Now;
                validFrom = dt;
                // Example: now is Jan 31 10:00 with Month selected; AddMonths clamps to the last
                // day, giving Feb 28 (or 29) 10:00. With Week, the end is Feb 7 10:00.
                if (rbDay.Checked)
                    dt = dt.AddDays(1);
                else if (rbWeek.Checked)
                    dt = dt.AddDays(7);
                else if (rbMonth.Checked)
                    dt = dt.AddMonths(1);
                else if (rbYear.Checked)
                    dt = dt.AddYears(1);
                else
                    dt = new DateTime(1900, 1, 1);
                // If no period button is checked (the Always case), the end becomes 1900-01-01.
                validTo = dt;
            }
            info.ValidFrom = validFrom;
            info.ValidTo = validTo;
            info.Hostname = _sHostName;

            // One connection serves both the publish call and the email receiver lookup. An
            // exception from Open or from publishing propagates, so the success message and
            // DialogResult are never reached.
            using (OdbcConnection conn = new OdbcConnection(_sConn)) {
                conn.Open();
                // The two fixed keys added by GetDeepLinkReceivers select the anonymous or the
                // all-granted-users publish; any other key is treated as a single user key.
                switch (info.IssuedTo) {
                    case "GAST":
                        UAManagement.Viewer.DeepLinkMng.PublishArcDocToAnonym(info.DocUID, info.IssuedFrom, info.Hostname
                            , conn, info.ValidFrom, info.ValidTo, info.PublishUID);
                        break;
                    case "HAS_ARC_FOLDER_RIGHT":
                        UAManagement.Viewer.DeepLinkMng.PublishArcDocToAllGrantedUsers(info.DocUID, info.IssuedFrom, info.Hostname
                            , conn, info.ValidFrom, info.ValidTo, info.PublishUID);
                        break;
                    default:
                        UAManagement.Viewer.DeepLinkMng.PublishArcDocToUser(info.DocUID, info.IssuedFrom, info.IssuedTo, info.Hostname
                            , conn, info.ValidFrom, info.ValidTo, info.PublishUID);
                        break;
                }

                if (rbActionClipboard.Checked) {
                        // Copies the preview URI built in Load, whose PID equals info.PublishUID.
                        System.Windows.Forms.Clipboard.SetText(uteURI.Text);
                }
                else if (rbActionEmail.Checked) {
                    SendDeepLinkViaMapiEmail(info, conn, this.Handle);
                }
            }
            MessageBox.Show("Die Veröffentlichung wurde erfolgreich abgeschlossen!", "Uniview", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        public static void SendDeepLinkViaMapiEmail(UAManagement.Viewer.DeepLinkInfo dli, System.Data.Odbc.OdbcConnection conn, IntPtr hWnd) {
            var mail = new common_cs.Email();
            // Login comes before any receiver is added, and Logout follows Send, so the session
            // spans the whole message.
            mail.Login(hWnd);
            // The ToUpper check matches "GAST" in any casing. For other keys the record is looked
            // up, and a receiver is added only if a record returns with no Error and a non-blank
            // EMAIL; Send is called either way.
            if (!string.IsNullOrWhiteSpace(dli.IssuedTo) && dli.IssuedTo.ToUpper() != "GAST") {
                var userInfo = UAManagement.FENSAREX.User.GetById(dli.IssuedTo, conn);
                if(userInfo != null && userInfo.Error == null && !string.IsNullOrWhiteSpace(userInfo.EMAIL))
                    mail.AddReceiver(userInfo.NAME, userInfo.EMAIL, false);
            }
            
            string subject = $"UniWeb: Dokumentenveröffentlichung";
            string body = $"Es steht ein Dokument zur Einsicht bereit.";
            body += $"\n\nDas Dokument kann unter der folgenden URL eingesehen werden:";
            body += $"\n\n{UAManagement.Viewer.DeepLinkMng.GetLink(dli)}" + "\n\n";
            // When CHelpers treats ValidTo as a default date, the body gives only a start time;
            // otherwise it gives both ends in dd.MM.yyyy HH:mm:ss form.
            if (CHelpers.IsDefaultDateTime(dli.ValidTo)) {
                body += $"Diese URL ist ab dem {dli.ValidFrom.ToString("dd.MM.yyyy HH:mm:ss")} gültig.";
            }
            else {
                body += $"Diese URL ist vom {dli.ValidFrom.ToString("dd.MM.yyyy HH:mm:ss")} bis zum {dli.ValidTo.ToString("dd.MM.yyyy HH:mm:ss")} gültig.";
            }
            mail.Send(subject, body);
            mail.Logout();
        }

        private void DlgPublishDeepLink_Load(object sender, EventArgs e) {
            _UserNames = GetDeepLinkReceivers(_sConn);
            uceReceiver.DataSource = _UserNames.Values.ToArray();
            // Index 0 is the first fixed entry from GetDeepLinkReceivers, so the receiver combo
            // opens preselected on that entry.
            uceReceiver.SelectedIndex = 0;
            _sUriUID = System.Guid.NewGuid().ToString("N");
            string sNext = _sUriUID.TrimEnd(new char[] { '/' });
            if (string.IsNullOrEmpty(sNext))
                sNext = "localhost";
            // Example: host "srv" gives "srv/PDV?PID=" followed by the 32 hex digits of _sUriUID.
            string uri = _sHostName + "/PDV?PID=" + _sUriUID;
            uteURI.Text = uri;

            DateTime dtVon = System.DateTime.Now;
            udtFrom.Value = dtVon;
            // The start editor cannot go earlier than the moment the form loaded.
            udtFrom.MinDate = dtVon;

            // The end editor defaults to exactly one day after the start and cannot go below it;
            // MinDate is set before Value.
            DateTime dtBis = dtVon + new System.TimeSpan(1, 0, 0, 0);
            udtTo.MinDate = dtBis;
            udtTo.Value = dtBis;
            // Week and email are preselected; the date editors stay disabled until Custom is
            // checked.
            rbWeek.Checked = true;

            rbActionEmail.Checked = true;
        }

        public static Dictionary<string, string> GetDeepLinkReceivers(string sConn) {
            Dictionary<string, string> users = new Dictionary<string, string>();
            // The fixed entries are added before the table rows, so they always occupy the first
            // two combo positions.
            users.Add("HAS_ARC_FOLDER_RIGHT", "Benutzer mit Leserecht");
            users.Add("GAST", "Alle (Öffentlich)");

            // Add all users from BENUTZER
            using (OdbcConnection conn = new OdbcConnection(sConn)) {
                conn.Open();
                string sSql = "SELECT RECHTE, USE_WIN_ACC, WIN_KTO_NAME, KUERZEL, NAME, REQUEST_PASS, PASSWORT FROM BENUTZER ORDER BY KUERZEL";
                OdbcCommand cmd = new OdbcCommand(sSql, conn);

                using (OdbcDataReader reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        string sKuerzel = reader["KUERZEL"].ToString();
                        // Display text is the key in brackets plus the name, e.g. KUERZEL "AB" and
                        // NAME "X" give "[AB] - X"; only these two columns are read from the row.
                        string sUsername = "[" + sKuerzel + "] - " + reader["NAME"].ToString();
                        // Dictionary.Add throws on a repeated key, so every KUERZEL must be unique
                        // and must differ from the two fixed keys.
                        users.Add(sKuerzel, sUsername);
                    }
                }
            }
            return users;
        }

        private void ubtnCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        private void ubToClipboard_Click(object sender, EventArgs e) {
            System.Windows.Forms.Clipboard.SetText(uteURI.Text);
        }

        private void rbCustom_CheckedChanged(object sender, EventArgs e) {
            // Only the Custom choice makes the from/to editors editable.
            udtFrom.Enabled = rbCustom.Checked;
            udtTo.Enabled = rbCustom.Checked;
        }

        private void uteURI_ValueChanged(object sender, EventArgs e) {

        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e) {

        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e) {

        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e) {

        }

        private void ultraDateTimeEditor2_ValueChanged(object sender, EventArgs e) {

        }

        private void ultraDateTimeEditor1_ValueChanged(object sender, EventArgs e) {

        }

        private void groupBox2_Enter(object sender, EventArgs e) {

        }

        private void ultraLabel4_Click(object sender, EventArgs e) {

        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e) {

        }

        private void radioButton6_CheckedChanged(object sender, EventArgs e) {

        }

        private void DlgRename_Fill_Panel_Paint(object sender, PaintEventArgs e) {

        }

        private void uceReceiver_ValueChanged(object sender, EventArgs e) {

        }

        private void radioButton1_CheckedChanged_1(object sender, EventArgs e) {

        }
        #endregion


        private Infragistics.Win.Misc.UltraLabel ulName;
        private Infragistics.Win.Misc.UltraButton ubtnPublish;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Panel DlgRename_Fill_Panel;
        private UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgRename_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgRename_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgRename_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgRename_UltraFormManager_Dock_Area_Bottom;
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteURI;
        private RadioButton rbCustom;
        private RadioButton rbAlways;
        private RadioButton rbYear;
        private RadioButton rbMonth;
        private RadioButton rbWeek;
        private RadioButton rbDay;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor udtFrom;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor udtTo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceReceiver;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RadioButton rbActionEmail;
        private RadioButton rbActionClipboard;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. Publish is wired to ubtnOk_Click, Load to
        /// DlgPublishDeepLink_Load, and AcceptButton/CancelButton let Enter and Escape trigger
        /// publish and cancel.
        /// </summary>
        private void InitializeComponent() {
            ulName = new Infragistics.Win.Misc.UltraLabel();
            ubtnPublish = new Infragistics.Win.Misc.UltraButton();
            ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            DlgRename_Fill_Panel = new Panel();
            groupBox2 = new GroupBox();
            rbActionClipboard = new RadioButton();
            rbActionEmail = new RadioButton();
            groupBox1 = new GroupBox();
            rbCustom = new RadioButton();
            udtFrom = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            rbAlways = new RadioButton();
            ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            rbYear = new RadioButton();
            ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            rbMonth = new RadioButton();
            udtTo = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            rbWeek = new RadioButton();
            rbDay = new RadioButton();
            ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            uteURI = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            uceReceiver = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            _DlgRename_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            uaFormManager1 = new UAFormManager();
            _DlgRename_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgRename_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgRename_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            DlgRename_Fill_Panel.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)udtFrom).BeginInit();
            ((System.ComponentModel.ISupportInitialize)udtTo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uteURI).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uceReceiver).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).BeginInit();
            SuspendLayout();
            // 
            // ulName
            // 
            ulName.Location = new Point(13, 80);
            ulName.Margin = new Padding(4, 4, 4, 4);
            ulName.Name = "ulName";
            ulName.Size = new Size(224, 20);
            ulName.TabIndex = 0;
            ulName.Text = "Empfänger";
            // 
            // ubtnPublish
            // 
            ubtnPublish.Location = new Point(49, 404);
            ubtnPublish.Margin = new Padding(4, 4, 4, 4);
            ubtnPublish.Name = "ubtnPublish";
            ubtnPublish.Size = new Size(133, 28);
            ubtnPublish.TabIndex = 2;
            ubtnPublish.Text = "Veröffentlichen";
            ubtnPublish.Click += ubtnOk_Click;
            // 
            // ubtnCancel
            // 
            ubtnCancel.DialogResult = DialogResult.Cancel;
            ubtnCancel.Location = new Point(191, 404);
            ubtnCancel.Margin = new Padding(4, 4, 4, 4);
            ubtnCancel.Name = "ubtnCancel";
            ubtnCancel.Size = new Size(149, 28);
            ubtnCancel.TabIndex = 3;
            ubtnCancel.Text = "Abbrechen";
            ubtnCancel.Click += ubtnCancel_Click;
            // 
            // DlgRename_Fill_Panel
            // 
            DlgRename_Fill_Panel.Controls.Add(groupBox2);
            DlgRename_Fill_Panel.Controls.Add(groupBox1);
            DlgRename_Fill_Panel.Controls.Add(ultraLabel3);
            DlgRename_Fill_Panel.Controls.Add(uteURI);
            DlgRename_Fill_Panel.Controls.Add(uceReceiver);
            DlgRename_Fill_Panel.Controls.Add(ubtnCancel);
            DlgRename_Fill_Panel.Controls.Add(ubtnPublish);
            DlgRename_Fill_Panel.Controls.Add(ulName);
            DlgRename_Fill_Panel.Cursor = Cursors.Default;
            DlgRename_Fill_Panel.Dock = DockStyle.Fill;
            DlgRename_Fill_Panel.Location = new Point(9, 39);
            DlgRename_Fill_Panel.Margin = new Padding(4, 4, 4, 4);
            DlgRename_Fill_Panel.Name = "DlgRename_Fill_Panel";
            DlgRename_Fill_Panel.Size = new Size(387, 447);
            DlgRename_Fill_Panel.TabIndex = 0;
            DlgRename_Fill_Panel.Paint += DlgRename_Fill_Panel_Paint;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(rbActionClipboard);
            groupBox2.Controls.Add(rbActionEmail);
            groupBox2.Location = new Point(13, 284);
            groupBox2.Margin = new Padding(4, 4, 4, 4);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new Padding(4, 4, 4, 4);
            groupBox2.Size = new Size(352, 91);
            groupBox2.TabIndex = 15;
            groupBox2.TabStop = false;
            groupBox2.Text = "Aktion nach der Veröffentlichung";
            groupBox2.Enter += groupBox2_Enter;
            // 
            // rbActionClipboard
            // 
            rbActionClipboard.AutoSize = true;
            rbActionClipboard.Location = new Point(8, 52);
            rbActionClipboard.Margin = new Padding(4, 4, 4, 4);
            rbActionClipboard.Name = "rbActionClipboard";
            rbActionClipboard.Size = new Size(297, 21);
            rbActionClipboard.TabIndex = 10;
            rbActionClipboard.TabStop = true;
            rbActionClipboard.Text = "Deep-Link in die Zwischenablage kopieren";
            rbActionClipboard.UseVisualStyleBackColor = true;
            rbActionClipboard.CheckedChanged += radioButton1_CheckedChanged_1;
            // 
            // rbActionEmail
            // 
            rbActionEmail.AutoSize = true;
            rbActionEmail.Location = new Point(8, 23);
            rbActionEmail.Margin = new Padding(4, 4, 4, 4);
            rbActionEmail.Name = "rbActionEmail";
            rbActionEmail.Size = new Size(233, 21);
            rbActionEmail.TabIndex = 9;
            rbActionEmail.TabStop = true;
            rbActionEmail.Text = "Deep-Link per E-Mail versenden";
            rbActionEmail.UseVisualStyleBackColor = true;
            rbActionEmail.CheckedChanged += radioButton6_CheckedChanged;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(rbCustom);
            groupBox1.Controls.Add(udtFrom);
            groupBox1.Controls.Add(rbAlways);
            groupBox1.Controls.Add(ultraLabel2);
            groupBox1.Controls.Add(rbYear);
            groupBox1.Controls.Add(ultraLabel1);
            groupBox1.Controls.Add(rbMonth);
            groupBox1.Controls.Add(udtTo);
            groupBox1.Controls.Add(rbWeek);
            groupBox1.Controls.Add(rbDay);
            groupBox1.Location = new Point(15, 148);
            groupBox1.Margin = new Padding(4, 4, 4, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(4, 4, 4, 4);
            groupBox1.Size = new Size(350, 117);
            groupBox1.TabIndex = 13;
            groupBox1.TabStop = false;
            groupBox1.Text = "Gültigkeitsdauer";
            // 
            // rbCustom
            // 
            rbCustom.AutoSize = true;
            rbCustom.Location = new Point(7, 74);
            rbCustom.Margin = new Padding(4, 4, 4, 4);
            rbCustom.Name = "rbCustom";
            rbCustom.Size = new Size(82, 21);
            rbCustom.TabIndex = 14;
            rbCustom.TabStop = true;
            rbCustom.Text = "Speziell:";
            rbCustom.UseVisualStyleBackColor = true;
            rbCustom.CheckedChanged += rbCustom_CheckedChanged;
            // 
            // udtFrom
            // 
            udtFrom.Enabled = false;
            udtFrom.Location = new Point(97, 74);
            udtFrom.Margin = new Padding(4, 4, 4, 4);
            udtFrom.Name = "udtFrom";
            udtFrom.Size = new Size(115, 24);
            udtFrom.TabIndex = 6;
            // 
            // rbAlways
            // 
            rbAlways.AutoSize = true;
            rbAlways.Location = new Point(277, 25);
            rbAlways.Margin = new Padding(4, 4, 4, 4);
            rbAlways.Name = "rbAlways";
            rbAlways.Size = new Size(67, 21);
            rbAlways.TabIndex = 13;
            rbAlways.TabStop = true;
            rbAlways.Text = "Immer";
            rbAlways.UseVisualStyleBackColor = true;
            // 
            // ultraLabel2
            // 
            ultraLabel2.Location = new Point(224, 52);
            ultraLabel2.Margin = new Padding(4, 4, 4, 4);
            ultraLabel2.Name = "ultraLabel2";
            ultraLabel2.Size = new Size(101, 20);
            ultraLabel2.TabIndex = 7;
            ultraLabel2.Text = "bis:";
            // 
            // rbYear
            // 
            rbYear.AutoSize = true;
            rbYear.Location = new Point(216, 25);
            rbYear.Margin = new Padding(4, 4, 4, 4);
            rbYear.Name = "rbYear";
            rbYear.Size = new Size(57, 21);
            rbYear.TabIndex = 12;
            rbYear.TabStop = true;
            rbYear.Text = "Jahr";
            rbYear.UseVisualStyleBackColor = true;
            // 
            // ultraLabel1
            // 
            ultraLabel1.Location = new Point(97, 50);
            ultraLabel1.Margin = new Padding(4, 4, 4, 4);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new Size(101, 20);
            ultraLabel1.TabIndex = 5;
            ultraLabel1.Text = "von:";
            // 
            // rbMonth
            // 
            rbMonth.AutoSize = true;
            rbMonth.Location = new Point(143, 25);
            rbMonth.Margin = new Padding(4, 4, 4, 4);
            rbMonth.Name = "rbMonth";
            rbMonth.Size = new Size(68, 21);
            rbMonth.TabIndex = 11;
            rbMonth.TabStop = true;
            rbMonth.Text = "Monat";
            rbMonth.UseVisualStyleBackColor = true;
            // 
            // udtTo
            // 
            udtTo.Enabled = false;
            udtTo.Location = new Point(224, 74);
            udtTo.Margin = new Padding(4, 4, 4, 4);
            udtTo.Name = "udtTo";
            udtTo.Size = new Size(115, 24);
            udtTo.TabIndex = 8;
            // 
            // rbWeek
            // 
            rbWeek.AutoSize = true;
            rbWeek.Location = new Point(64, 25);
            rbWeek.Margin = new Padding(4, 4, 4, 4);
            rbWeek.Name = "rbWeek";
            rbWeek.Size = new Size(73, 21);
            rbWeek.TabIndex = 10;
            rbWeek.TabStop = true;
            rbWeek.Text = "Woche";
            rbWeek.UseVisualStyleBackColor = true;
            // 
            // rbDay
            // 
            rbDay.AutoSize = true;
            rbDay.Location = new Point(7, 25);
            rbDay.Margin = new Padding(4, 4, 4, 4);
            rbDay.Name = "rbDay";
            rbDay.Size = new Size(54, 21);
            rbDay.TabIndex = 9;
            rbDay.TabStop = true;
            rbDay.Text = "Tag";
            rbDay.UseVisualStyleBackColor = true;
            // 
            // ultraLabel3
            // 
            ultraLabel3.Location = new Point(13, 19);
            ultraLabel3.Margin = new Padding(4, 4, 4, 4);
            ultraLabel3.Name = "ultraLabel3";
            ultraLabel3.Size = new Size(357, 20);
            ultraLabel3.TabIndex = 11;
            ultraLabel3.Text = "Deep-Link (Erst nach der Veröffentlichung gültig):";
            // 
            // uteURI
            // 
            uteURI.Location = new Point(13, 44);
            uteURI.Margin = new Padding(4, 4, 4, 4);
            uteURI.Name = "uteURI";
            uteURI.ReadOnly = true;
            uteURI.Size = new Size(352, 24);
            uteURI.TabIndex = 10;
            uteURI.ValueChanged += uteURI_ValueChanged;
            // 
            // uceReceiver
            // 
            uceReceiver.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            uceReceiver.Location = new Point(13, 105);
            uceReceiver.Margin = new Padding(4, 4, 4, 4);
            uceReceiver.Name = "uceReceiver";
            uceReceiver.Size = new Size(188, 24);
            uceReceiver.TabIndex = 4;
            uceReceiver.ValueChanged += uceReceiver_ValueChanged;
            // 
            // _DlgRename_UltraFormManager_Dock_Area_Left
            // 
            _DlgRename_UltraFormManager_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _DlgRename_UltraFormManager_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
            _DlgRename_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            _DlgRename_UltraFormManager_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _DlgRename_UltraFormManager_Dock_Area_Left.FormManager = uaFormManager1;
            _DlgRename_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 9;
            _DlgRename_UltraFormManager_Dock_Area_Left.Location = new Point(0, 39);
            _DlgRename_UltraFormManager_Dock_Area_Left.Margin = new Padding(4, 4, 4, 4);
            _DlgRename_UltraFormManager_Dock_Area_Left.Name = "_DlgRename_UltraFormManager_Dock_Area_Left";
            _DlgRename_UltraFormManager_Dock_Area_Left.Size = new Size(9, 447);
            _DlgRename_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            uaFormManager1.Form = this;
            uaFormManager1.UseAppStyling = false;
            uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgRename_UltraFormManager_Dock_Area_Right
            // 
            _DlgRename_UltraFormManager_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _DlgRename_UltraFormManager_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
            _DlgRename_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            _DlgRename_UltraFormManager_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _DlgRename_UltraFormManager_Dock_Area_Right.FormManager = uaFormManager1;
            _DlgRename_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 9;
            _DlgRename_UltraFormManager_Dock_Area_Right.Location = new Point(396, 39);
            _DlgRename_UltraFormManager_Dock_Area_Right.Margin = new Padding(4, 4, 4, 4);
            _DlgRename_UltraFormManager_Dock_Area_Right.Name = "_DlgRename_UltraFormManager_Dock_Area_Right";
            _DlgRename_UltraFormManager_Dock_Area_Right.Size = new Size(9, 447);
            _DlgRename_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgRename_UltraFormManager_Dock_Area_Top
            // 
            _DlgRename_UltraFormManager_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _DlgRename_UltraFormManager_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
            _DlgRename_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            _DlgRename_UltraFormManager_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _DlgRename_UltraFormManager_Dock_Area_Top.FormManager = uaFormManager1;
            _DlgRename_UltraFormManager_Dock_Area_Top.Location = new Point(0, 0);
            _DlgRename_UltraFormManager_Dock_Area_Top.Margin = new Padding(4, 4, 4, 4);
            _DlgRename_UltraFormManager_Dock_Area_Top.Name = "_DlgRename_UltraFormManager_Dock_Area_Top";
            _DlgRename_UltraFormManager_Dock_Area_Top.Size = new Size(405, 39);
            _DlgRename_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgRename_UltraFormManager_Dock_Area_Bottom
            // 
            _DlgRename_UltraFormManager_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _DlgRename_UltraFormManager_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
            _DlgRename_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            _DlgRename_UltraFormManager_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _DlgRename_UltraFormManager_Dock_Area_Bottom.FormManager = uaFormManager1;
            _DlgRename_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 9;
            _DlgRename_UltraFormManager_Dock_Area_Bottom.Location = new Point(0, 486);
            _DlgRename_UltraFormManager_Dock_Area_Bottom.Margin = new Padding(4, 4, 4, 4);
            _DlgRename_UltraFormManager_Dock_Area_Bottom.Name = "_DlgRename_UltraFormManager_Dock_Area_Bottom";
            _DlgRename_UltraFormManager_Dock_Area_Bottom.Size = new Size(405, 9);
            _DlgRename_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgPublishDeepLink
            // 
            AcceptButton = ubtnPublish;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = ubtnCancel;
            ClientSize = new Size(405, 495);
            Controls.Add(DlgRename_Fill_Panel);
            Controls.Add(_DlgRename_UltraFormManager_Dock_Area_Left);
            Controls.Add(_DlgRename_UltraFormManager_Dock_Area_Right);
            Controls.Add(_DlgRename_UltraFormManager_Dock_Area_Top);
            Controls.Add(_DlgRename_UltraFormManager_Dock_Area_Bottom);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4, 4, 4, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgPublishDeepLink";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Dokument veröffentlichen";
            Load += DlgPublishDeepLink_Load;
            DlgRename_Fill_Panel.ResumeLayout(false);
            DlgRename_Fill_Panel.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)udtFrom).EndInit();
            ((System.ComponentModel.ISupportInitialize)udtTo).EndInit();
            ((System.ComponentModel.ISupportInitialize)uteURI).EndInit();
            ((System.ComponentModel.ISupportInitialize)uceReceiver).EndInit();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).EndInit();
            ResumeLayout(false);
        }
    }
}
