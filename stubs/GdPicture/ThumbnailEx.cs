// Stand-in for GdPicture.ThumbnailEx: a WinForms list of page thumbnails of a GdViewer
// document, drawn with System.Drawing; clicking a thumbnail shows that page in the viewer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GdPicture
{
    public class ThumbnailEx : ListView
    {
        GdViewer _viewer;
        readonly ImageList _images = new ImageList { ColorDepth = ColorDepth.Depth24Bit };
        Size _thumbSize = new Size(60, 80);

        public ThumbnailEx()
        {
            View = View.LargeIcon;
            LargeImageList = _images;
            _images.ImageSize = _thumbSize;
        }

        public bool AllowDropFiles { get; set; }
        public bool AllowMoveItems { get; set; }
        public int CheckBoxesMarginLeft { get; set; }
        public int CheckBoxesMarginTop { get; set; }
        public bool DisplayAnnotations { get; set; }
        public bool LockGdViewerEvents { get; set; }
        public bool PreloadAllItems { get; set; }
        public Color ThumbnailBackColor { get; set; } = Color.White;

        /// <summary>While true LoadFromGdViewer builds no thumbnails.</summary>
        public bool PauseThumbsLoading { get; set; }

        public Size ThumbnailSize
        {
            get { return _thumbSize; }
            set
            {
                _thumbSize = new Size(Math.Max(1, Math.Min(256, value.Width)), Math.Max(1, Math.Min(256, value.Height)));
                _images.ImageSize = _thumbSize;
            }
        }

        public int ItemCount => Items.Count;

        public void ClearAllItems()
        {
            Items.Clear();
            _images.Images.Clear();
        }

        /// <summary>One thumbnail per page of the viewer's document.</summary>
        public void LoadFromGdViewer(GdViewer viewer)
        {
            _viewer = viewer;
            ClearAllItems();
            if (PauseThumbsLoading || viewer == null) return;
            GdPictureImaging.Entry e = GdPictureImaging.Get(viewer.GetNativeImage());
            if (e == null) return;
            for (int i = 0; i < e.Pages.Count; i++)
            {
                _images.Images.Add(GdPictureImaging.Thumbnail(e.Pages[i], _thumbSize.Width, _thumbSize.Height, ThumbnailBackColor));
                Items.Add(new ListViewItem((i + 1).ToString(), i));
            }
        }

        public void SetItemText(int index, string text)
        {
            if (index >= 0 && index < Items.Count) Items[index].Text = text;
        }

        protected override void OnItemActivate(EventArgs e)
        {
            base.OnItemActivate(e);
            if (!LockGdViewerEvents && _viewer != null && SelectedIndices.Count > 0) _viewer.DisplayPage(SelectedIndices[0] + 1);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!LockGdViewerEvents && _viewer != null && SelectedIndices.Count > 0) _viewer.DisplayPage(SelectedIndices[0] + 1);
        }
    }
}
