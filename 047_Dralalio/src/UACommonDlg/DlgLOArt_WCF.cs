/*
 * Lets the user enter a storage server's name, host, port and WCF binding in a modal WinForms
 * dialog, then saves them through UALO_Art. The constructor builds UALO_Art from the passed user
 * context, database context and module, and preselects the first binding. Before showing the
 * dialog, callers fill the public properties, and for editing they also set Sys_id. On OK, the
 * handler checks the required text fields and probes host and port with a TCP connect limited by a
 * 500 ms timer. It then calls AddWCF or EditWCF according to the mode and copies the resulting Uid
 * into Sys_id, and any failed step resets DialogResult so the dialog stays open.
 */
namespace UACommonDlg
{
    using System;
    using System.Timers;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Net.Sockets;
    using Dralalio.Common;
    using common_cs;
    using Dralalio.Context;

    /// <summary>
    /// Dialog für Speicherserver WCF (Hinzufügen/Bearbeiten)
    /// </summary>
    public class DlgLOArt_WCF : System.Windows.Forms.Form
    {
        /// <summary>
        /// Modus des Dialogs
        /// </summary>
        private Dralalio.Common.MODE _mode;

        /// <summary>
        /// Name des Speicherservers
        /// </summary>
        public string LOName
        {
            get { return this.txtName.Text; }
            set { this.txtName.Text = value; }
        }

        /// <summary>
        /// Hostname des Speicherservers
        /// </summary>
        public string Hostname
        {
            get { return this.txtHostname.Text; }
            set { this.txtHostname.Text = value; }
        }

        /// <summary>
        /// Port des Speicherservers
        /// </summary>
        public int Port
        {
            // The numeric editor's Value is cast to int; the designer default is 8001, and this is
            // also the port the reachability probe connects to.
            get { return (int)this.txtPort.Value; }
            set { this.txtPort.Value = value; }
        }

        /// <summary>
        /// Bezeichnung des Dialogs
        /// </summary>
        public string FormLabel
        {
            // Maps to the window caption, which the designer sets to "Lagerort WCF".
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>
        /// Id des Speicherservers
        /// </summary>
        public string Sys_id
        {
            get { return _sys_id; }
            set { _sys_id = value; }
        }

        /// <summary>
        /// Protokoll des WCF-Servers
        /// </summary>
        public int Binding
        {
            // Returns the Tag of the selected combo item, 1 to 9 in designer order with 1 being
            // BasicHttpBinding; the constructor selects index 0, so an item is selected unless the
            // selection is later cleared.
            get { return (int)this.cmbBinding.SelectedItem.Tag; }
            set
            {
                // Selects the first item whose Tag equals the boxed int, since object.Equals
                // compares the boxed values; for example 5 selects WSHttpBinding, and a value with
                // no matching tag leaves the current selection unchanged.
                foreach (Infragistics.Win.ValueListItem item in this.cmbBinding.Items)
                {
                    if (object.Equals(item.Tag, value))
                    {
                        this.cmbBinding.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lagerortklasse
        /// </summary>
        private UALO_Art lo_art = null;

        /// <summary>
        /// Id des Speicerservers
        /// </summary>
        private string _sys_id = string.Empty;

        /// <summary>
        /// Zugreifendes Modul
        /// </summary>
        private UniarchModul _modul = UniarchModul.NONE;

        #region TCP-Timeout

        /// <summary>
        /// TCPTimeoutTimer
        /// </summary>
        private System.Timers.Timer TCPtimeouttimer;

        /// <summary>
        /// TCP Timeout aufgetreten
        /// </summary>
        private bool TCPtimeout = false;

        /// <summary>
        /// TCP-Connection zum Testen ob der Server vorhanden ist
        /// </summary>
        private TcpClient connectionTCPIP;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-created controls; txtName, txtHostname, txtPort and cmbBinding back the public
        /// properties above.
        /// </summary>
        private System.Windows.Forms.Panel DlgLO_WCF_Fill_Panel;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbBinding;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtHostname;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtPort;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbArchiv;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbUnides;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbUnicapture;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbDMS;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbJobCHarger;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbHVExtern;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_WCF_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_WCF_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_WCF_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom;

        /// <summary>
        /// Konstruktor des Dialogs
        /// </summary>
        public DlgLOArt_WCF(CSystemContext systemContext, CUserContext userContext, UniarchModul modul, Dralalio.Common.MODE mode)
        {
            this.InitializeComponent();
            // Set after InitializeComponent so it replaces the font the designer applied.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

            this._mode = mode;
			// Assigned before the UALO_Art construction below, because that constructor receives
			// _modul.
			_modul = modul;

            //Wenn noch nichts ausgewählt wurde, dann Servermodus auf "BasicHttpBinding" stellen
            this.cmbBinding.SelectedIndex = 0;

            this.lo_art = new UALO_Art(userContext, systemContext.Data.DBContext, _modul);
        }

        /// <summary>
        /// OK-Button
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            //Wenn die benötigten Felder leer sind, Dialog nocht nicht beenden
            if (string.IsNullOrEmpty(this.txtName.Text) || string.IsNullOrEmpty(this.txtHostname.Text))
            {
                // Only name and hostname are checked here, as the port editor always holds a
                // number.
                MessageBox.Show("Bitte geben Sie alle benötigten Daten ein.", "Lagerort hinzufügen", MessageBoxButtons.OK , MessageBoxIcon.Information);
                // btnOK carries DialogResult.OK from the designer, so resetting to None keeps the
                // modal dialog open for correction.
                DialogResult = DialogResult.None;
            }
            else
            {
                //Teste ob sich der eingegebene Server erreichen lässt
                this.OpenTCPIP();
                // OpenTCPIP's outcome is read from the TCPtimeout field, which is true both when
                // the timer fired and when Connect threw.
                int ret = 0;

                //Wenn keine Verbindung hergestellt werden konnte, Warnmeldung ausgeben
                if (this.TCPtimeout)
                {
                    DialogResult = DialogResult.None;
                    MessageBox.Show("Es konnte keine Verbindung zum angegebenen Server hergestellt werden.\nBitte überprüfen Sie die Eingabe.", "Server connect", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    switch (this._mode)
                    {
                        //Speicherserver hinzufügen
                        case MODE.ADD:
                            // Binding.ToString() turns the tag into a numeric string such as "2",
                            // Enum.Parse maps it to the WCF_BINDING member with that value, and
                            // the cast yields 2 again.
                            ret = this.lo_art.AddWCF(txtName.Text, txtHostname.Text, Port, (int)Enum.Parse(typeof(WCF_BINDING), this.Binding.ToString()));
                            break;
                        //Speicherserver bearbeiten
                        case MODE.EDIT:
                            // Editing needs Sys_id to have been set by the caller, and it reads
                            // port and binding straight from the controls.
                            ret = this.lo_art.EditWCF(Sys_id, txtName.Text, txtHostname.Text, (int)txtPort.Value, (int)cmbBinding.SelectedItem.Tag);
                            break;
                    }

                    // Copied in every mode so the caller can read the new or edited id through
                    // Sys_id after the dialog closes.
                    this._sys_id = this.lo_art.Uid;
					// A return of -1 from AddWCF or EditWCF means the name already exists; any
					// other value closes the dialog with OK, including 0 when the mode is neither
					// ADD nor EDIT.
					if(ret == -1)
					{
						MessageBox.Show(string.Format("Der Lagerort mit dem Namen : {0} ist schon in der Datenbank vorhanden.\nBitte wählen Sie einen anderen Namen.", this.txtName.Text), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						DialogResult = DialogResult.None;
					} 
					else
						DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Öffnet einen TCP-Socket
        /// </summary>
        /// <returns> <para>True : Verbindung erfolgreich</para> <para>False : Verbindung fehlgeschlagen</para> </returns>
        private bool OpenTCPIP()
        {
            try
            {
                // Reset first so a timeout from an earlier click does not carry over to this
                // probe.
                this.TCPtimeout = false;
                this.connectionTCPIP = new TcpClient();
                // 500 ms limit: Connect blocks, and if it has not returned when Elapsed fires, the
                // handler closes the client, which makes Connect throw into the catch below.
                this.TCPtimeouttimer = new System.Timers.Timer(500);
                this.TCPtimeouttimer.Elapsed += new System.Timers.ElapsedEventHandler(this.TCPtimeouttimer_Elapsed);
                this.TCPtimeouttimer.Start();

                //Verbindung zum Server herstellen
                connectionTCPIP.Connect(Hostname, Port);

                //Bei erfolgreicher verbindung Timer stoppen
                this.TCPtimeouttimer.Stop();
                this.TCPtimeouttimer.Close();
            }
            catch (Exception)
            {
                // Any exception counts as a timeout, whether it comes from an unresolvable name, a
                // refused connection or the timer closing the socket.
                this.TCPtimeouttimer.Stop();
                this.TCPtimeouttimer.Close();
                this.TCPtimeout = true;
            }

            //Wenn kein Fehler aufgetreten ist
            if (!TCPtimeout)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// TCP-Timeout-Ereignis
        /// </summary>
        private void TCPtimeouttimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            //TCP-Timeout auf True setzen
            this.TCPtimeout = true;

            //TCP-Connection Schließen
            this.connectionTCPIP.LingerState.Enabled = false;
            // Raised on a timer thread rather than the UI thread; closing the client with
            // lingering disabled aborts the Connect still pending in OpenTCPIP.
            this.connectionTCPIP.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // Disposes the designer container; base.Dispose then releases the form and its
                // child controls.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            this.DlgLO_WCF_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbJobCHarger = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbHVExtern = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbUnides = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbUnicapture = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbDMS = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbArchiv = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtPort = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtHostname = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbBinding = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgLO_WCF_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbJobCHarger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHVExtern)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUnides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUnicapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbArchiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHostname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBinding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgLO_WCF_Fill_Panel
            // 
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.ultraGroupBox1);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.txtPort);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.txtHostname);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.cmbBinding);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.ultraLabel4);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.ultraLabel3);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.DlgLO_WCF_Fill_Panel.Controls.Add(this.txtName);
            this.DlgLO_WCF_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgLO_WCF_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgLO_WCF_Fill_Panel.Location = new System.Drawing.Point(8, 30);
            this.DlgLO_WCF_Fill_Panel.Name = "DlgLO_WCF_Fill_Panel";
            this.DlgLO_WCF_Fill_Panel.Size = new System.Drawing.Size(407, 230);
            this.DlgLO_WCF_Fill_Panel.TabIndex = 0;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.Controls.Add(this.cbJobCHarger);
            this.ultraGroupBox1.Controls.Add(this.cbHVExtern);
            this.ultraGroupBox1.Controls.Add(this.cbUnides);
            this.ultraGroupBox1.Controls.Add(this.cbUnicapture);
            this.ultraGroupBox1.Controls.Add(this.cbDMS);
            this.ultraGroupBox1.Controls.Add(this.cbArchiv);
            this.ultraGroupBox1.Location = new System.Drawing.Point(231, 9);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(159, 178);
            this.ultraGroupBox1.TabIndex = 9;
            this.ultraGroupBox1.Text = "Optionen : ";
            // 
            // cbJobCHarger
            // 
            this.cbJobCHarger.Location = new System.Drawing.Point(14, 149);
            this.cbJobCHarger.Name = "cbJobCHarger";
            this.cbJobCHarger.Size = new System.Drawing.Size(115, 20);
            this.cbJobCHarger.TabIndex = 5;
            this.cbJobCHarger.Text = "JobCharger";
            // 
            // cbHVExtern
            // 
            this.cbHVExtern.Location = new System.Drawing.Point(14, 123);
            this.cbHVExtern.Name = "cbHVExtern";
            this.cbHVExtern.Size = new System.Drawing.Size(115, 20);
            this.cbHVExtern.TabIndex = 4;
            this.cbHVExtern.Text = "HVExtern";
            // 
            // cbUnides
            // 
            this.cbUnides.Location = new System.Drawing.Point(14, 97);
            this.cbUnides.Name = "cbUnides";
            this.cbUnides.Size = new System.Drawing.Size(115, 20);
            this.cbUnides.TabIndex = 3;
            this.cbUnides.Text = "Unides";
            // 
            // cbUnicapture
            // 
            this.cbUnicapture.Location = new System.Drawing.Point(14, 71);
            this.cbUnicapture.Name = "cbUnicapture";
            this.cbUnicapture.Size = new System.Drawing.Size(115, 20);
            this.cbUnicapture.TabIndex = 2;
            this.cbUnicapture.Text = "Unicapture";
            // 
            // cbDMS
            // 
            this.cbDMS.Location = new System.Drawing.Point(14, 45);
            this.cbDMS.Name = "cbDMS";
            this.cbDMS.Size = new System.Drawing.Size(115, 20);
            this.cbDMS.TabIndex = 1;
            this.cbDMS.Text = "DMS";
            // 
            // cbArchiv
            // 
            this.cbArchiv.Location = new System.Drawing.Point(14, 19);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(115, 20);
            this.cbArchiv.TabIndex = 0;
            this.cbArchiv.Text = "Archiv";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(174, 76);
            this.txtPort.Name = "txtPort";
            this.txtPort.PromptChar = ' ';
            this.txtPort.Size = new System.Drawing.Size(57, 21);
            this.txtPort.TabIndex = 2;
            this.txtPort.Value = 8001;
            // 
            // txtHostname
            // 
            this.txtHostname.Location = new System.Drawing.Point(7, 76);
            this.txtHostname.Name = "txtHostname";
            this.txtHostname.Size = new System.Drawing.Size(160, 21);
            this.txtHostname.TabIndex = 1;
            this.txtHostname.Text = "localhost";
            // 
            // cmbBinding
            // 
            this.cmbBinding.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmbBinding.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem1.DataValue = "BasicHttpBinding";
            valueListItem1.Tag = 1;
            valueListItem2.DataValue = "NetTcpBinding ";
            valueListItem2.Tag = 2;
            valueListItem3.DataValue = "NetPeerTcpBinding";
            valueListItem3.Tag = 3;
            valueListItem4.DataValue = "NetNamedPipeBinding";
            valueListItem4.Tag = 4;
            valueListItem5.DataValue = "WSHttpBinding";
            valueListItem5.Tag = 5;
            valueListItem6.DataValue = "WSFederationBinding";
            valueListItem6.Tag = 6;
            valueListItem7.DataValue = "WSDualHttpBinding";
            valueListItem7.Tag = 7;
            valueListItem8.DataValue = "NetMsmqBinding";
            valueListItem8.Tag = 8;
            valueListItem9.DataValue = "MsmqIntegrationBinding";
            valueListItem9.Tag = 9;
            this.cmbBinding.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9});
            this.cmbBinding.Location = new System.Drawing.Point(7, 131);
            this.cmbBinding.Name = "cmbBinding";
            this.cmbBinding.Size = new System.Drawing.Size(161, 21);
            this.cmbBinding.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(315, 195);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(8, 195);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Abbrechen";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(8, 114);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel4.TabIndex = 8;
            this.ultraLabel4.Text = "Bindung :";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(173, 59);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(58, 15);
            this.ultraLabel3.TabIndex = 5;
            this.ultraLabel3.Text = "Port : ";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(6, 59);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "Hostname oder IP  : ";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 10);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 15);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Name : ";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(8, 27);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(161, 21);
            this.txtName.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            // 
            // _DlgLOArt_WCF_UltraFormManager_Dock_Area_Left
            // 
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 30);
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.Name = "_DlgLOArt_WCF_UltraFormManager_Dock_Area_Left";
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 230);
            // 
            // _DlgLOArt_WCF_UltraFormManager_Dock_Area_Right
            // 
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(415, 30);
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.Name = "_DlgLOArt_WCF_UltraFormManager_Dock_Area_Right";
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 230);
            // 
            // _DlgLOArt_WCF_UltraFormManager_Dock_Area_Top
            // 
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top.Name = "_DlgLOArt_WCF_UltraFormManager_Dock_Area_Top";
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(423, 30);
            // 
            // _DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 260);
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.Name = "_DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom";
            this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(423, 8);
            // 
            // DlgLOArt_WCF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(423, 268);
            this.ControlBox = false;
            this.Controls.Add(this.DlgLO_WCF_Fill_Panel);
            this.Controls.Add(this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgLOArt_WCF_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DlgLOArt_WCF";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lagerort WCF";
            this.DlgLO_WCF_Fill_Panel.ResumeLayout(false);
            this.DlgLO_WCF_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbJobCHarger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHVExtern)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUnides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUnicapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbArchiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHostname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBinding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
