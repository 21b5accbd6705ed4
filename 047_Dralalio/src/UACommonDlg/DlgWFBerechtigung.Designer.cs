using System;
using System.Windows.Forms;
using System.Drawing;


namespace Dralalio.UACommonDlg
{
    public partial class DlgWFBerechtigung : System.Windows.Forms.Form
    {
        // Das Formular überschreibt den Löschvorgang, um die Liste der Komponenten zu bereinigen.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        // Für Windows Form-Designer erforderlich
        private System.ComponentModel.IContainer components = null;

        // Hinweis: Die folgende Prozedur ist für den Windows Form-Designer erforderlich.
        // Das Bearbeiten ist mit dem Windows Form-Designer möglich.  
        // Das Bearbeiten mit dem Code-Editor ist nicht möglich.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            rbutNoRights = new System.Windows.Forms.RadioButton();
            rbutGroupRights = new System.Windows.Forms.RadioButton();
            rbutMandantRights = new System.Windows.Forms.RadioButton();
            butOk = new System.Windows.Forms.Button();
            butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //rbutNoRights
            //
            rbutNoRights.AutoSize = true;
            rbutNoRights.Location = new System.Drawing.Point(21, 16);
            rbutNoRights.Name = "rbutNoRights";
            rbutNoRights.Size = new System.Drawing.Size(137, 17);
            rbutNoRights.TabIndex = 0;
            rbutNoRights.TabStop = true;
            rbutNoRights.Text = "keine Einschränkungen";
            rbutNoRights.UseVisualStyleBackColor = true;
            //
            //rbutGroupRights
            //
            rbutGroupRights.AutoSize = true;
            rbutGroupRights.Location = new System.Drawing.Point(21, 39);
            rbutGroupRights.Name = "rbutGroupRights";
            rbutGroupRights.Size = new System.Drawing.Size(221, 17);
            rbutGroupRights.TabIndex = 1;
            rbutGroupRights.TabStop = true;
            rbutGroupRights.Text = "Workflowberechtigungen nur für Gruppen";
            rbutGroupRights.UseVisualStyleBackColor = true;
            //
            //rbutMandantRights
            //
            rbutMandantRights.AutoSize = true;
            rbutMandantRights.Location = new System.Drawing.Point(21, 62);
            rbutMandantRights.Name = "rbutMandantRights";
            rbutMandantRights.Size = new System.Drawing.Size(196, 17);
            rbutMandantRights.TabIndex = 2;
            rbutMandantRights.TabStop = true;
            rbutMandantRights.Text = "nur mandantenbezogene Workflows";
            rbutMandantRights.UseVisualStyleBackColor = true;
            //
            //butOk
            //
            butOk.Anchor = AnchorStyles.None;
            butOk.Location = new System.Drawing.Point(45, 98);
            butOk.Name = "butOk";
            butOk.Size = new System.Drawing.Size(75, 23);
            butOk.TabIndex = 3;
            butOk.Text = "OK";
            butOk.UseVisualStyleBackColor = true;
            butOk.Click += new System.EventHandler(butOk_Click);
            //
            //butCancel
            //
            butCancel.Anchor = AnchorStyles.None;
            butCancel.Location = new System.Drawing.Point(135, 98);
            butCancel.Name = "butCancel";
            butCancel.Size = new System.Drawing.Size(75, 23);
            butCancel.TabIndex = 4;
            butCancel.Text = "Abbrechen";
            butCancel.UseVisualStyleBackColor = true;
            butCancel.Click += new System.EventHandler(butCancel_Click);
            //
            //DlgWFBerechtigung
            //
            AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(254, 136);
            Controls.Add(butCancel);
            Controls.Add(butOk);
            Controls.Add(rbutMandantRights);
            Controls.Add(rbutGroupRights);
            Controls.Add(rbutNoRights);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgWFBerechtigung";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Workflowberechtigungen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rbutNoRights;
        private System.Windows.Forms.RadioButton rbutGroupRights;
        private System.Windows.Forms.RadioButton rbutMandantRights;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
    }
}
