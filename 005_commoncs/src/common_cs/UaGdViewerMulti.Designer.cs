namespace common_cs {
  partial class UAGdViewerMulti {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.uaGdViewer1 = new UAGdViewer();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer1.IsSplitterFixed = true;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.uaGdViewer1);
      this.splitContainer1.Size = new System.Drawing.Size(436, 399);
      this.splitContainer1.SplitterDistance = 125;
      this.splitContainer1.SplitterWidth = 5;
      this.splitContainer1.TabIndex = 0;
      // 
      // uaGdViewer1
      // 
      this.uaGdViewer1.AllowDrop = true;
      this.uaGdViewer1.AllowDropFile = false;
      this.uaGdViewer1.AnimateGIF = false;
      this.uaGdViewer1.BackColor = System.Drawing.Color.Black;
      this.uaGdViewer1.BackgroundImage = null;
      this.uaGdViewer1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.uaGdViewer1.ContinuousViewMode = true;
      this.uaGdViewer1.Cursor = System.Windows.Forms.Cursors.Default;
      this.uaGdViewer1.DisplayQuality = GdPicture.DisplayQuality.DisplayQualityBicubicHQ;
      this.uaGdViewer1.DisplayQualityAuto = false;
      this.uaGdViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uaGdViewer1.DocumentAlignment = GdPicture.ViewerDocumentAlignment.DocumentAlignmentMiddleCenter;
      this.uaGdViewer1.DocumentPosition = GdPicture.ViewerDocumentPosition.DocumentPositionMiddleCenter;
      this.uaGdViewer1.EnabledProgressBar = true;
      this.uaGdViewer1.EnableMenu = true;
      this.uaGdViewer1.EnableMouseWheel = true;
      this.uaGdViewer1.ForceScrollBars = false;
      this.uaGdViewer1.ForceTemporaryModeForImage = false;
      this.uaGdViewer1.ForceTemporaryModeForPDF = false;
      this.uaGdViewer1.ForeColor = System.Drawing.Color.Black;
      this.uaGdViewer1.Gamma = 1F;
      this.uaGdViewer1.HQAnnotationRendering = true;
      this.uaGdViewer1.IgnoreDocumentResolution = false;
      this.uaGdViewer1.KeepDocumentPosition = false;
      this.uaGdViewer1.Location = new System.Drawing.Point(0, 0);
      this.uaGdViewer1.LockViewer = false;
      this.uaGdViewer1.MagnifierHeight = 90;
      this.uaGdViewer1.MagnifierWidth = 160;
      this.uaGdViewer1.MagnifierZoomX = 2F;
      this.uaGdViewer1.MagnifierZoomY = 2F;
      this.uaGdViewer1.MouseButtonForMouseMode = GdPicture.MouseButton.MouseButtonLeft;
      this.uaGdViewer1.MouseMode = GdPicture.ViewerMouseMode.MouseModePan;
      this.uaGdViewer1.MouseWheelMode = GdPicture.ViewerMouseWheelMode.MouseWheelModeZoom;
      this.uaGdViewer1.Name = "uaGdViewer1";
      this.uaGdViewer1.OptimizeDrawingSpeed = false;
      this.uaGdViewer1.PdfDisplayFormField = true;
      this.uaGdViewer1.PdfEnableLinks = true;
      this.uaGdViewer1.PDFShowDialogForPassword = true;
      this.uaGdViewer1.RectBorderColor = System.Drawing.Color.Black;
      this.uaGdViewer1.RectBorderSize = 1;
      this.uaGdViewer1.RectIsEditable = true;
      this.uaGdViewer1.RegionsAreEditable = true;
      this.uaGdViewer1.ScrollBars = true;
      this.uaGdViewer1.ScrollLargeChange = ((short)(50));
      this.uaGdViewer1.ScrollSmallChange = ((short)(1));
      this.uaGdViewer1.SilentMode = false;
      this.uaGdViewer1.Size = new System.Drawing.Size(383, 499);
      this.uaGdViewer1.TabIndex = 0;
      this.uaGdViewer1.Zoom = 1D;
      this.uaGdViewer1.ZoomCenterAtMousePosition = false;
      this.uaGdViewer1.ZoomMode = GdPicture.ViewerZoomMode.ZoomMode100;
      this.uaGdViewer1.ZoomStep = 25;
      // 
      // UAGdViewerMulti
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.splitContainer1);
      this.Name = "UAGdViewerMulti";
      this.Size = new System.Drawing.Size(436, 399);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.SplitContainer splitContainer1;
    private UAGdViewer uaGdViewer1;
  }
}
