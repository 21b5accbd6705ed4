using common_cs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dralalio.Common;

namespace Dralalio.UACommonUD
{
  /// <summary>
  /// Basis-Control das die Grundfunktionalitaet für alle Liefrantendatenansichten beinhaltet.
  /// </summary>
  public class UDLiefBaseCtrl : UVComponent, IUDBuAnsicht
  {
    protected CStackManager _StackManager = null;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Verfügbar gemachter StackManager damit die Dokument events empfangen werden können
    /// </summary>
    public CStackManager StackManager
    {
      set { _StackManager = value; }
      get { return _StackManager; }
    }

    /// <summary>
    /// The base constructor receives the license models this control requires; here that is only
    /// UV_NEU_CLIENT.
    /// </summary>
    public UDLiefBaseCtrl() : base(new List<LicenseModel> { LicenseModel.UV_NEU_CLIENT })
    {
      InitializeComponent();

      // The font is set explicitly, so the control keeps 8.25 pt instead of taking the font of its
      // parent container.
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
              System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
              ((byte)(0)));
    }

    // The base view holds no document data of its own; views built on it override the handlers
    // they need.
    public virtual void OnActiveChanged(object sender, ActiveObjectChangedArgs args) { }

    public virtual void OnStackModified(object sender, StackChangedEventArgs args) { }

    public virtual void OnDocStateChanged(object sender, DocStateChangedEventArgs args) { }

    public virtual void OnDocModified(object sender, DocChangedEventArgs args) { }

    protected override void Dispose(bool disposing)
    {
      // components stays null unless the designer creates components, so it is only disposed when
      // it exists.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // UDLiefBaseCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Name = "UDLiefBaseCtrl";
      this.Size = new System.Drawing.Size(497, 462);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
