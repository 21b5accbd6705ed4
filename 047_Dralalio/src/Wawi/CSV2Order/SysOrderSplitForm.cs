/*
 * Shows a dialog that splits the entry passed in: the original quantity is shown read-only, and
 * the user types a quantity to branch off. The text-change handler strips non-numeric keystrokes
 * and enables Accept only for a positive number. Accept then checks that the amount is below the
 * original, opens an ODBC connection and calls SysExtWe.SplitEntry. DialogResult is set to OK only
 * when that call's Result is true; Cancel sets Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using UAManagement.Wawi;
using System.Data.Odbc;

namespace Dralalio.Wawi.CSV2Order
{
   public class SysOrderSplitForm : Form
    {
       #region Fields

       private TextBox txtCuttedMenge;
       private TextBox txtSelectedMenge;
       private Button btnCancel;
       private Button btnAccept;
       private Label lblCuttedMenge;
       private Label lblSelectedMenge;

       private UAManagement.Wawi.SysExtWeInfo _SysOrderInfo = null;
       private double dSelectedMenge = 0.0;
       private double dCuttedMenge = 0.0;
       private System.Data.Odbc.OdbcConnection _OdbcCon = null;

       #endregion

       #region Constructors

       public SysOrderSplitForm(UAManagement.Wawi.SysExtWeInfo _SelectedOrderInfo) : base()
       {
           InitializeComponent();

           this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

           _SysOrderInfo = _SelectedOrderInfo;
           dSelectedMenge = _SelectedOrderInfo.MENGE;
           txtSelectedMenge.Text = dSelectedMenge.ToString();
       }

       #endregion

       #region Control Events

       public void btnAccept_Click(object sender, EventArgs e)
       {

           // The parse writes straight into the dCuttedMenge field, so a failed parse leaves it at
           // 0.
           if (Double.TryParse(txtCuttedMenge.Text, out dCuttedMenge) && !String.IsNullOrEmpty(txtCuttedMenge.Text))
           {
               // The amount must be strictly below the original quantity: with 10 selected, 4 goes
               // on, while 10 or 12 shows the message below.
               if (dCuttedMenge < dSelectedMenge && dCuttedMenge > -1)
               {
                   UAManagement.CConnectionContext Ctx = new UAManagement.CConnectionContext();
                   Ctx.Init(null, null);

                   // The using block disposes the connection after the split, whether or not the
                   // split succeeded.
                   using (_OdbcCon = new System.Data.Odbc.OdbcConnection(Ctx.BririvanConnectionString))
                   {
                       _OdbcCon.Open();

                       // If Result is false, no message is shown and the dialog stays open.
                       if (SysExtWe.SplitEntry(_SysOrderInfo, dCuttedMenge, _OdbcCon).Result)
                       {
                           this.Close();
                           this.Dispose();
                           this.DialogResult = DialogResult.OK;
                       }
                   }
               }
               else
               {
                   MessageBox.Show("Die abzuzweigende Menge darf nicht gleich der Ursprungsmenge oder größer als die Ursprungsmenge sein!", "Datensatz aufteilen", MessageBoxButtons.OK, MessageBoxIcon.Error);
               }
           }
           else
           {
               MessageBox.Show("Die abzuzweigende Menge ist nicht korrekt ausgefüllt worden!", "Datensatz aufteilen", MessageBoxButtons.OK, MessageBoxIcon.Error);
           }
       }

       public void btnCancel_Click(object sender, EventArgs e)
       {
           this.Close();
           this.Dispose();
            this.DialogResult = DialogResult.Cancel;
       }
       
       private void txtCuttedMenge_TextChanged(object sender, EventArgs e)
       {
           double dVal = -1.0;
           if (Double.TryParse(txtCuttedMenge.Text, out dVal) == false)
           {
               // Whitespace-only text is left as it is and only disables Accept.
               if (!String.IsNullOrWhiteSpace(txtCuttedMenge.Text))
               {
                   // Removes the character just before the caret, which is normally the one just
                   // typed. For "12a" with the caret at 3, the index is 2, so the 'a' is dropped
                   // and the caret returns to 2.
                   int iSelIndex = Math.Max(txtCuttedMenge.SelectionStart - 1, 0);

                   // Assigning Text raises this handler again, which then parses the shortened
                   // text and updates Accept.
                   txtCuttedMenge.Text = txtCuttedMenge.Text.Remove(iSelIndex, 1);
                   if(iSelIndex > 0)
                   {
                       txtCuttedMenge.SelectionStart = iSelIndex;
                   }
                   else
                   {
                       txtCuttedMenge.SelectionStart = 0;
                   }
               }
               btnAccept.Enabled = false;
           }
           else
           {
               // Zero and negative values keep Accept disabled, even though they parse.
               if (dVal > 0)
               {
                   btnAccept.Enabled = true;
               }
               else
               {
                   btnAccept.Enabled = false;
               }
           }
       }
       #endregion

       #region Windows Form Designer generated code

       private System.ComponentModel.IContainer components = null;


       protected override void Dispose(bool disposing)
       {
           if (disposing)
           {
               if (components != null)
               {
                   components.Dispose();
               }
           }
           base.Dispose(disposing);
       }

       private void InitializeComponent()
       {
            this.txtCuttedMenge = new System.Windows.Forms.TextBox();
            this.txtSelectedMenge = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.lblCuttedMenge = new System.Windows.Forms.Label();
            this.lblSelectedMenge = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtCuttedMenge
            // 
            this.txtCuttedMenge.Location = new System.Drawing.Point(3, 57);
            this.txtCuttedMenge.Name = "txtCuttedMenge";
            this.txtCuttedMenge.Size = new System.Drawing.Size(100, 20);
            this.txtCuttedMenge.TabIndex = 3;
            this.txtCuttedMenge.TextChanged += new System.EventHandler(this.txtCuttedMenge_TextChanged);
            // 
            // txtSelectedMenge
            // 
            this.txtSelectedMenge.Enabled = false;
            this.txtSelectedMenge.Location = new System.Drawing.Point(3, 18);
            this.txtSelectedMenge.Name = "txtSelectedMenge";
            this.txtSelectedMenge.Size = new System.Drawing.Size(100, 20);
            this.txtSelectedMenge.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(84, 83);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Enabled = false;
            this.btnAccept.Location = new System.Drawing.Point(3, 83);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 4;
            this.btnAccept.Text = "Bestätigen";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // lblCuttedMenge
            // 
            this.lblCuttedMenge.AutoSize = true;
            this.lblCuttedMenge.Location = new System.Drawing.Point(3, 43);
            this.lblCuttedMenge.Name = "lblCuttedMenge";
            this.lblCuttedMenge.Size = new System.Drawing.Size(121, 13);
            this.lblCuttedMenge.TabIndex = 2;
            this.lblCuttedMenge.Text = "Abzuzweigende Menge:";
            // 
            // lblSelectedMenge
            // 
            this.lblSelectedMenge.AutoSize = true;
            this.lblSelectedMenge.Location = new System.Drawing.Point(3, 4);
            this.lblSelectedMenge.Name = "lblSelectedMenge";
            this.lblSelectedMenge.Size = new System.Drawing.Size(107, 13);
            this.lblSelectedMenge.TabIndex = 0;
            this.lblSelectedMenge.Text = "Ausgewählte Menge:";
            // 
            // SysOrderSplitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(163, 110);
            this.Controls.Add(this.txtCuttedMenge);
            this.Controls.Add(this.txtSelectedMenge);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.lblCuttedMenge);
            this.Controls.Add(this.lblSelectedMenge);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SysOrderSplitForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Datensatz aufteilen";
            this.ResumeLayout(false);
            this.PerformLayout();

       }
       #endregion
    }
}
