/*
 * Wraps a text editor and a "..." button into one field whose value is picked from a tree dialog
 * rather than typed. The button opens DlgTreeNodePic with the connection string and this control's
 * Name, and an OK result writes the dialog's FieldValue into the editor. Backspace clears the
 * value, and Enter is passed on through KeyPressed. The picker and Backspace both change the
 * editor inside BeginUpdate/EndUpdate and then call the ValueChanged handler themselves, so
 * subscribers get one notification per change. Text has no storage of its own and reads and writes
 * the editor directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using common_cs;


namespace ErfassungControlUltra
{
  public class ErfassUltraTreeBox : System.Windows.Forms.UserControl
  {
    public ErfassUltraTreeBox()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      this.m_uteTreePath.Text = this.Text;
    }
    #region Zusätzliche Felder, um die standardmäßig vorhandenen Felder von
    //uteTreePath zu ersetzen

    private ScrollBars m_Scrollbars;
    public ScrollBars Scrollbars
    {
      get
      {
        return m_Scrollbars;
      }
      set
      {
        this.m_Scrollbars = value;
      }
    }


    private bool m_bWordWrap;
    /// <summary>
    /// Copied to the editor only in the Load handler, so a change made after the control has loaded
    /// does not reach the editor; Multiline behaves the same way.
    /// </summary>
    public bool WordWrap
    {
      get { return m_bWordWrap; }
      set
      {
        this.m_bWordWrap = value;
      }
    }


    private bool m_bMultiline;
    public bool Multiline
    {
      get
      {
        return m_bMultiline;
      }
      set
      {
        this.m_bMultiline = value;
      }
    }


    private bool m_bReadOnly;
    /// <summary>
    /// Read at two different times: once at Load to enable or disable the picker button, and again
    /// on every Backspace to decide whether the value may be cleared.
    /// </summary>
    public bool ReadOnly
    {
      get
      {
        return m_bReadOnly;
      }
      set
      {
        this.m_bReadOnly = value;
      }
    }

    /// <summary>
    /// Handed to the tree dialog on each button click; stays empty until set.
    /// </summary>
    private string m_strConnectionString = "";

    /// <summary>
    /// <para>Magic.SQL.SQLConnectionStr muss übergeben werden</para>
    /// 
    /// </summary>
    public string ConnectionString
    {
      get
      {
        return this.m_strConnectionString;
      }
      set
      {
        this.m_strConnectionString = value;
      }
    }

    #endregion

    #region Userbezogene Methoden und Felder
    public bool bNeed4DB;
    public string szName;
    public string szInfo;
    public string szDBUser;
    public string szDBPwd;
    #endregion

    /// <summary>
    /// This event fires when the Value is updated.
    /// </summary>
    public event System.EventHandler ValueChanged;

    private void ErfassUltraTreeBox_Load(object sender, System.EventArgs e)
    {
      this.m_uteTreePath.BeginUpdate();
      this.m_uteTreePath.Multiline = this.m_bMultiline;
      this.m_uteTreePath.WordWrap = this.WordWrap;
      this.m_uteTreePath.Text = this.Text;
      // The editor is always read-only, whatever ReadOnly says, so the value changes only through
      // the picker or the Backspace branch below.
      this.m_uteTreePath.ReadOnly = true;
      this.m_uteTreePath.EndUpdate();
      this.m_ubtnTreePic.Enabled = !m_bReadOnly;

    }
    #region WindowsAction

    /// <summary>
    /// This event fires when the Enter key is pressed in the text field.
    /// </summary>
    public event KeyPressEventHandler KeyPressed;

    private void m_ubtnTreePic_Click(object sender, System.EventArgs e)
    {
      // Neuer TreeKontaktbaum
      DlgTreeNodePic dlgTn = new DlgTreeNodePic();
      dlgTn.ConnectionString = m_strConnectionString;
      // Tells the dialog which field it serves, using this control's Name.
      dlgTn.FieldName = this.Name;
      if (dlgTn.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // Between BeginUpdate and EndUpdate the ValueChanged handler sees IsUpdating and does not
        // raise ValueChanged; it is raised once after EndUpdate for this selection.
        this.m_uteTreePath.BeginUpdate();
        this.m_uteTreePath.Text = dlgTn.FieldValue;
        this.Text = dlgTn.FieldValue;
        this.m_uteTreePath.Focus();
        this.m_uteTreePath.EndUpdate();
        this.m_uteTreePath_ValueChanged(this.m_uteTreePath, System.EventArgs.Empty);
      }
    }



    private void m_uteTreePath_ValueChanged(object sender, System.EventArgs e)
    {
      // With no subscriber, the handler does nothing at all.
      if (this.ValueChanged != null)
      {
        this.Text = this.m_uteTreePath.Text;

        // Changes made inside BeginUpdate/EndUpdate are not reported here; picker and Backspace
        // report once after EndUpdate.
        if (!this.m_uteTreePath.IsUpdating)
        {
          this.ValueChanged(this, e);
        }
      }
    }

    private void m_uteTreePath_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Backspace (8) empties the whole value at once rather than one character, and it is ignored
      // when ReadOnly is set.
      if (e.KeyChar == (char)8 && !this.m_bReadOnly)
      {
        this.m_uteTreePath.BeginUpdate();
        this.m_uteTreePath.Text = "";
        this.Text = "";
        this.m_uteTreePath.EndUpdate();
        this.m_uteTreePath_ValueChanged(this.m_uteTreePath, System.EventArgs.Empty);
      }
      // Enter (13) is passed on with the editor as sender, not this control.
      if (e.KeyChar == (char)13)
      {
        if (this.KeyPressed != null)
          this.KeyPressed(sender, e);
      }
    }

    #endregion

    public override string Text
    {
      get
      {
        return this.m_uteTreePath.Text;
      }
      set
      {
        this.m_uteTreePath.Text = value;
      }
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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

    /// <summary>
    /// Container the Designer uses for its components; it is disposed only when Dispose is called
    /// with disposing true.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_uteTreePath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.m_ubtnTreePic = new Infragistics.Win.Misc.UltraButton();

      ((System.ComponentModel.ISupportInitialize)(this.m_uteTreePath)).BeginInit();
      this.SuspendLayout();
      // 
      // m_uteTreePath
      // 
      this.m_uteTreePath.AcceptsReturn = true;
      this.m_uteTreePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_uteTreePath.AutoSize = false;
      this.m_uteTreePath.Location = new System.Drawing.Point(0, 0);
      this.m_uteTreePath.Name = "m_uteTreePath";
      this.m_uteTreePath.Size = new System.Drawing.Size(179, 45);
      this.m_uteTreePath.TabIndex = 0;
      this.m_uteTreePath.ValueChanged += new System.EventHandler(this.m_uteTreePath_ValueChanged);
      this.m_uteTreePath.KeyPress += new KeyPressEventHandler(this.m_uteTreePath_KeyPress);

      // 
      // m_ubtnTreePic
      // 
      this.m_ubtnTreePic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ubtnTreePic.Location = new System.Drawing.Point(180, 0);
      this.m_ubtnTreePic.Name = "m_ubtnTreePic";
      this.m_ubtnTreePic.Size = new System.Drawing.Size(24, 45);
      this.m_ubtnTreePic.TabIndex = 1;
      this.m_ubtnTreePic.Text = "...";
      this.m_ubtnTreePic.Click += new System.EventHandler(this.m_ubtnTreePic_Click);
      // 
      // ErfassUltraTreeBox
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_ubtnTreePic);
      this.Controls.Add(this.m_uteTreePath);

      this.Name = "ErfassUltraTreeBox";
      this.Size = new System.Drawing.Size(204, 45);
      this.Load += new System.EventHandler(this.ErfassUltraTreeBox_Load);

      ((System.ComponentModel.ISupportInitialize)(this.m_uteTreePath)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    private Infragistics.Win.UltraWinEditors.UltraTextEditor m_uteTreePath;
    private Infragistics.Win.Misc.UltraButton m_ubtnTreePic;


    /// <summary>
    /// Art des Controls
    /// </summary>
    public int nArt;

    public bool bOhneNullen;

    public bool bNumWert;

    public bool bPflichtFeld;
  }
}
