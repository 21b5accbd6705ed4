/*
 * Wraps a single-page viewer and adds a thumbnail strip in a collapsible left panel whenever the
 * loaded document has more than one page. The constructor starts with that panel collapsed and
 * subscribes to the viewer's document-change and close events. On a change to a multi-page
 * document, the thumbnail control is created if needed, filled from the viewer and labelled per
 * page, and the panel is shown. Otherwise the close handler collapses the panel and clears the
 * strip.
 */
using System.Drawing;
using System.Windows.Forms;
using GdPicture;
using Ionic.Zip;
using UAManagement;
using Infragistics.Win;

namespace common_cs {
  public partial class UAGdViewerMulti : UserControl {
    /// <summary>
    /// Null until the first multi-page document arrives; after that it is created once and reused.
    /// </summary>
    public ThumbnailEx thumbnailEx1;

    public UAGdViewerMulti() {
      InitializeComponent();
      this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      // Starts collapsed so that single-page documents fill the whole control.
      splitContainer1.Panel1Collapsed = true;
      uaGdViewer1.AfterDocumentChange += uaGdViewer1_AfterDocumentChange;
      uaGdViewer1.DocumentClosed += uaGdViewer1_DocumentClosed;
    }

    /// <summary>
    /// Must run before thumbnailEx1 is used; the strip is placed in Panel1, which the splitter
    /// keeps at a fixed width.
    /// </summary>
    private void AddThumbToSplitter() {
      // 
      // thumbnailEx1
      // 
      this.thumbnailEx1 = new GdPicture.ThumbnailEx();
      this.thumbnailEx1.AllowDropFiles = false;
      this.thumbnailEx1.AllowMoveItems = false;
      this.thumbnailEx1.BackColor = System.Drawing.SystemColors.Control;
      this.thumbnailEx1.CheckBoxes = false;
      this.thumbnailEx1.CheckBoxesMarginLeft = 0;
      this.thumbnailEx1.CheckBoxesMarginTop = 0;
      this.thumbnailEx1.DisplayAnnotations = true;
      this.thumbnailEx1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.thumbnailEx1.HotTracking = false;
      this.thumbnailEx1.Location = new System.Drawing.Point(0, 0);
      this.thumbnailEx1.LockGdViewerEvents = false;
      this.thumbnailEx1.Margin = new System.Windows.Forms.Padding(0);
      this.thumbnailEx1.MultiSelect = false;
      this.thumbnailEx1.Name = "thumbnailEx1";
      this.thumbnailEx1.PauseThumbsLoading = true;
      this.thumbnailEx1.PreloadAllItems = true;
      this.thumbnailEx1.Size = new System.Drawing.Size(130, 399);
      this.thumbnailEx1.TabIndex = 0;
      this.thumbnailEx1.ThumbnailBackColor = System.Drawing.Color.Gray;
      this.thumbnailEx1.ThumbnailSize = new System.Drawing.Size(40, 60);
      this.splitContainer1.Panel1.Controls.Add(this.thumbnailEx1);
    }

    private void uaGdViewer1_DocumentClosed() {
      splitContainer1.Panel1Collapsed = true;
      // The check covers a close that happens before any multi-page document has created the
      // strip.
      if (thumbnailEx1 != null) {
        thumbnailEx1.PauseThumbsLoading = true;
        thumbnailEx1.ClearAllItems();
      }
    }

    public bool IsContainerDocument {
      get { return uaGdViewer1.PageCount > 1; }
    }

    void uaGdViewer1_AfterDocumentChange() {
      if (uaGdViewer1.PageCount > 1) {
        if (thumbnailEx1 == null)
          AddThumbToSplitter();
        // Loading is unpaused first, since the close handler leaves the strip paused.
        thumbnailEx1.PauseThumbsLoading = false;
        thumbnailEx1.LoadFromGdViewer(uaGdViewer1);
        splitContainer1.Panel1Collapsed = false;
        // Labels are 1-based: index 0 becomes "Seite 1" and index 2 becomes "Seite 3".
        for (int z = 0; z < uaGdViewer1.PageCount; z++)
          thumbnailEx1.SetItemText(z, "Seite " + (z + 1));
      } else {
        // A one-page or empty document (PageCount 1 or 0) is treated like a close, which hides the
        // thumbnails of the previous document.
        uaGdViewer1_DocumentClosed();
      }
      
    }

    public UAGdViewer SinglePageViewer {
      get {
        return uaGdViewer1;
      }
    }

  }
}
