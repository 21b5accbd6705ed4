/*
 * Presents a WinForms control as an image layer: the constructor optionally adds a Label carrying
 * the control's name, derives the layer's minimum, maximum and initial bounds from the control
 * plus the label height, and renders once. Later bound changes resize the control to the layer
 * rectangle minus the label height and render again, and scale changes render again at the current
 * size. Rendering scales the control and label by Scale, draws each to a bitmap, stacks the label
 * above the control and assigns the result to Image. FieldLabelSize.Height is the vertical offset
 * shared by every size calculation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UAAnnotations
{

    public class ControlLayer : ImageLayer
    {

        /// <summary>
        /// Its size follows the layer bounds, and its drawing becomes the layer image.
        /// </summary>
        protected Control  _FieldControl;

        /// <summary>
        /// Null when the constructor got addNameLabel false, so every label step checks for null
        /// first.
        /// </summary>
        protected Control _FieldLabelCtrl;
        Size _fieldLabelSize;

        public Control FieldControl
        {
            get
            {
                return _FieldControl;
            }

        }

        public Size FieldLabelSize
        {

            get
            {
                return _fieldLabelSize;
            }
            set
            {
                // Resizes the label as well, if there is one, so the two sizes stay equal.
                _fieldLabelSize = value;

                if (_FieldLabelCtrl != null)
                {
                    _FieldLabelCtrl.Size = _fieldLabelSize;
                }
            }
        }

        public ControlLayer() { }

        public ControlLayer(
            Control ctrl,
            bool addNameLabel
            )
        {
            _FieldControl = ctrl;

            // assign label
            if (addNameLabel)
            {
                _FieldLabelCtrl = new Label
                {
                    AutoSize = true,
                    Text = ctrl.Name,
                    Height = 15
                };

                FieldLabelSize = _FieldLabelCtrl.Size;
            }
            else
            {
                FieldLabelSize = new Size(0, 0);
            }

            // Zero sizes are raised to 1, because GetCtrlImage builds a Bitmap from these sizes
            // and a Bitmap with a zero dimension throws.
            if (_FieldControl.Height == 0)
            {
                _FieldControl.Height = 1;
            }

            if (_FieldControl.Width == 0)
            {
                _FieldControl.Width = 1;
            }

            if (_FieldControl.MinimumSize.Width == 0)
            {
                _FieldControl.MinimumSize = new Size(1, _FieldControl.MinimumSize.Height);
            }

            if (_FieldControl.MinimumSize.Height == 0)
            {
                _FieldControl.MinimumSize = new Size(_FieldControl.MinimumSize.Width, 1);
            }

            VisibleBackground = false;
            VisibleShadow = false;
            VisibleAutor = false;
            VisibleLayer = false;

            DesignMode = true;

            // A MaximumSize of 0 means no limit, so the label height is added only to positive
            // values. Example: max height 0 stays 0; min height 20 with a 15-high label becomes
            // 35.
            int maxHeight = _FieldControl.MaximumSize.Height;

            if (maxHeight > 0)
            {
                maxHeight += FieldLabelSize.Height;
            }

            int minHeight = _FieldControl.MinimumSize.Height;

            if (minHeight > 0)
            {
                minHeight += FieldLabelSize.Height;
            }

            LayerMinSize = new Size(_FieldControl.MinimumSize.Width, minHeight);

            LayerMaxSize = new Size(_FieldControl.MaximumSize.Width, maxHeight);

            // Example: a 100x20 control with a 15-high label gives bounds of 100x35 at the origin.
            Bounds = new Rectangle(0, 0, _FieldControl.Width, _FieldControl.Height + FieldLabelSize.Height);

            FitControlsToLayer(Bounds);

            // nach FitControlsToLayer ausführen
            LocationLayer = new Point(ctrl.Location.X, ctrl.Location.Y - FieldLabelSize.Height);

            // The handler is subscribed only after the initial sizing, so that sizing runs only
            // through the explicit FitControlsToLayer call above.
            LayerBoundsChanged += new LayerBoundsChangedEventHandler(ControlLayer_LayerBoundsChanged);
        }

        protected virtual void ControlLayer_LayerBoundsChanged(
            object sender,
            Rectangle rect
            )
        {
            // Example: rect 100x35 with a 15-high label expects a control of 100x20; if the
            // control already has that size, no new image is built.
            int controlSetSize = rect.Height - FieldLabelSize.Height;

            if (_FieldControl.Width == rect.Width && _FieldControl.Height == controlSetSize)
            {
                return;
            }

            FitControlsToLayer(rect);
        }

        public override void OnScaleChaged()
        {
            if (_FieldControl != null)
            {
                FitControlsToLayer();
            }
        }

        protected virtual void FitControlsToLayer(
            Rectangle rect
            )
        {
            _FieldControl.Width = rect.Width;

            if (_FieldLabelCtrl != null)
            {
                // The label follows the layer width, but its height stays fixed.
                FieldLabelSize = new Size(rect.Width, FieldLabelSize.Height);
            }

            int controlSetSize = rect.Height - FieldLabelSize.Height;
            _FieldControl.Height = controlSetSize;

            // WinForms clamps Size to the control's MinimumSize and MaximumSize. Example: rect
            // height 25 with label 15 asks for 10, the control keeps its minimum of 20, and Bounds
            // becomes 35 high.
            if (_FieldControl.Width != rect.Width || _FieldControl.Height != controlSetSize)
            {
                Bounds = new Rectangle(rect.X, rect.Y, _FieldControl.Width, _FieldControl.Height + FieldLabelSize.Height);
            }

            FitControlsToLayer();
        }

        /// <summary>
        /// Renders at the current sizes without touching Bounds; used by OnScaleChaged.
        /// </summary>
        protected void FitControlsToLayer()
        {
            Bitmap ctrlImage = GetCtrlImage(_FieldControl, SystemColors.Control);

            Bitmap labelImage = null;

            if (_FieldLabelCtrl != null)
            {
                labelImage = GetCtrlImage(_FieldLabelCtrl, SystemColors.Control);
            }

            // Example: control 100x20, label 100x15 and Scale 2 give a 200x70 image.
            Size iSize = new Size(
                (int)(Math.Max(_FieldControl.Width, FieldLabelSize.Width) * Scale),
                (int)((_FieldControl.Height + FieldLabelSize.Height) * Scale)
            );

            Bitmap iNew = new Bitmap(iSize.Width, iSize.Height);

            using (Graphics g = Graphics.FromImage(iNew))
            {
                g.FillRectangle(new SolidBrush(SystemColors.Control), new Rectangle(0, 0, iNew.Width, iNew.Height));

                if (labelImage != null)
                {
                    g.DrawImage(labelImage, new Point(0, 0));
                }

                // The offset is the label height times Scale, matching the scaled label drawn
                // above it.
                g.DrawImage(ctrlImage, new Point(0, (int)(FieldLabelSize.Height * Scale)));

            }

            // The partial bitmaps are freed after compositing; only iNew is kept, as Image.
            ctrlImage.Dispose();

            if (labelImage != null)
            {
                labelImage.Dispose();
            }

            Image = iNew;
        }

        /// <summary>
        /// Resizes the control by Scale for a moment, and for a Label also enlarges the font by 1.1
        /// times Scale. It fills a bitmap with backColor, draws the control onto it with
        /// DrawToBitmap, then restores the size and the label font. Scaled sizes are truncated to
        /// int.
        /// </summary>
        public Bitmap GetCtrlImage(Control ctrl, Color backColor)
        {
            Size S = ctrl.Size;
            // A copy of the font is made first, because the Label branch replaces ctrl.Font.
            var origFont = new Font(ctrl.Font.FontFamily, ctrl.Font.SizeInPoints, ctrl.Font.Style);

            if (ctrl is Label)
            {
                ctrl.Font = new Font(
                    ctrl.Font.FontFamily,
                    ctrl.Font.SizeInPoints * 1.1f * Scale,
                    ctrl.Font.Style
                );
            }

            ctrl.Width = (int)(ctrl.Width * Scale);
            ctrl.Height = (int)(ctrl.Height * Scale);

            Bitmap iPix = new Bitmap(ctrl.Width, ctrl.Height);

            using (Graphics g = Graphics.FromImage(iPix))
            {
                g.FillRectangle(
                    new SolidBrush(backColor),
                    new Rectangle(0, 0, ctrl.Width, ctrl.Height)
                );
            }

            // to show in background the backColor of the rect (maybe the field is grey)
            ctrl.DrawToBitmap(iPix, new Rectangle(0, 0, ctrl.Width, ctrl.Height));

            // set to back
            ctrl.Size = S;
            if (ctrl is Label)
            {
                ctrl.Font = origFont;
            }

            return iPix;
        }
    }
}
