using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace Dralalio.UAAnnotations
{
    /// <summary>
    /// Dieses Layer stellt den Hintergrund einer Annotation zur Verfügung, hierbei handelt
    /// es sich meist um ein rechteckige Behälter für zum Beispiele Textannotationen.
    /// </summary>
    public class BackgroundLayer : Layer
    {
        #region fields

        //Shadow
        private int _DeltaX;
        private int _DeltaY;

        //Farbe des Hintergrundes wenn VisibleBackground=true ist
        private Color _BackgroundColor;
        //Gibt an, ob der Hintergrund angezeigt wird
        protected bool _VisibleBackground = true;
        protected bool _VisibleShadow = true;
        //Kontextmenüpunkt für Hintergrundfarbe
        private ToolStripMenuItem _BackgroundColorItem =
            new ToolStripMenuItem("Hintergrundfarbe...");

        private GraphicsPath _pathShadowScreen = new GraphicsPath();
        private GraphicsPath _pathShadowOrigin = new GraphicsPath();
        #endregion

        public BackgroundLayer(LayerManager manager, Rectangle bounds)
            : base(manager, bounds)
        {
            Initialize();
        }

        public BackgroundLayer()
        {
            Initialize();
        }

        public BackgroundLayer(UserControl ctrl, Rectangle bounds)
            : base(ctrl, bounds)
        {
            Initialize();
        }

        #region initialization
        /// <summary>
        /// Defaults are a shadow offset of 15 by 15 and a yellow background. The click handler is
        /// attached once per instance.
        /// </summary>
        private void Initialize()
        {
            DeltaX = 15;
            DeltaY = 15;

            BackgroundColor = Color.Yellow;

            _BackgroundColorItem.Click +=
                new System.EventHandler(this._BackgroundColorItem_Click);
        }

        #endregion

        #region event handler
        /// <summary>
        /// The chosen colour is taken only on OK. Cancel leaves the background unchanged.
        /// </summary>
        private void _BackgroundColorItem_Click(object sender, System.EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            dlg.AllowFullOpen = true;
            dlg.ShowHelp = true;
            dlg.Color = _BackgroundColor;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _BackgroundColor = dlg.Color;
                Invalidate();
            }
        }

        /// <summary>
        /// Kontextmenü dieses Objekt erzeugen
        /// </summary>
        /// <param name="item"></param>
        public override void GetMenue(ref ToolStripMenuItem item)
        {
            base.GetMenue(ref item);
            // The colour item is offered only while the background is shown.
            if (_VisibleBackground)
            {
                item.DropDownItems.Add(_BackgroundColorItem);
            }
        }

        /// <summary>
        /// Alpha-Kanal dieses Objektes setzen.
        /// </summary>
        /// <param name="value"></param>
        protected override void SetAlpha(int value)
        {
            base.SetAlpha(value);
        }
        #endregion

        #region properties
        /// <summary>
        /// Zeigt an ob der Hintergrund der Annotation angezeigt werden soll oder nicht.
        /// </summary>
        public bool VisibleBackground
        {
            get
            {
                return _VisibleBackground;
            }
            set
            {
                _VisibleBackground = value;
            }
        }

        /// <summary>
        /// Zeigt oder versteckt den Schatten unterhalb der Annotation
        /// </summary>
        public bool VisibleShadow
        {
            get
            {
                return _VisibleShadow;
            }
            set
            {
                _VisibleShadow = value;
            }
        }


        /// <summary>
        /// Ausdehung des Schattens in x-Richtung.
        /// </summary>
        public int DeltaX
        {
            get
            {
                return _DeltaX;
            }
            set
            {
                _DeltaX = value;
            }
        }

        /// <summary>
        /// Ausdehung des Schattens in y-Richtung
        /// </summary>
        public int DeltaY
        {
            get
            {
                return _DeltaY;
            }
            set
            {
                _DeltaY = value;
            }
        }

        /// <summary>
        /// Farbe des Hintergundes
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _BackgroundColor;
            }
            set
            {
                _BackgroundColor = value;
            }
        }
        #endregion

        #region drawing & transforming

        public override void Draw(Graphics g)
        {
            base.Draw(g);

            // The shadow is drawn only at full opacity. It is drawn before the background, so the
            // fill covers it where they overlap.
            if (_VisibleShadow && Alpha == 255)
            {
                SolidBrush brushShadow = new SolidBrush(Color.Gray);
                g.FillPath(brushShadow, _pathShadowScreen);
                brushShadow.Dispose();
            }
            if (VisibleBackground)
            {
                SolidBrush brushFill = new SolidBrush(_BackgroundColor);
                // check if Alpha is smaller than brushFill AlphaValue
                brushFill.Color = Color.FromArgb(Math.Min(Alpha,brushFill.Color.A), brushFill.Color); 
                g.FillPath(brushFill, PathLayerScreen);
                brushFill.Dispose();
            }


        }
        public override void Apply()
        {
            base.Apply();

            // The shadow is the layer outline shifted by DeltaX and DeltaY through a fresh matrix.
            // It is rebuilt only while the shadow is shown.
            if (VisibleShadow)
            {
                //Schatten unterhalb des Layers (links)
                _pathShadowOrigin.Reset();
                _pathShadowOrigin.FillMode = FillMode.Winding;
                _pathShadowOrigin = (GraphicsPath)this.PathLayerOrigin.Clone();
                Matrix matrixRotateShadowLeft = new Matrix();
                this.Move(_DeltaX, _DeltaY, matrixRotateShadowLeft);
                _pathShadowOrigin.Transform(matrixRotateShadowLeft);
            }
        }

        public override void Transform()
        {
            base.Transform();
            //Schatten unterhalb des Layers
            if (VisibleShadow)
            {
                _pathShadowScreen = (GraphicsPath)_pathShadowOrigin.Clone();
                _Redraw = true;
                Transform(ref _pathShadowScreen);
            }

        }
        /// <summary>
        /// Der Hintergrund verändert das Clipping-Rechteck nicht.
        /// </summary>
        protected override void CalcClipRectangle()
        {
        }



        #endregion
    }
}
