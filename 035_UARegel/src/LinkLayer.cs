/*
 * Draws a link between two layers as a translucent arrow running from the centre of one layer's
 * screen path to the centre of the other's, with a small dot marking the start point. The
 * constructor subscribes to both layers' LayerTransformed events, so whenever either layer moves
 * the arrow path and LinkVector are rebuilt. The inherited Transform is left empty, so these event
 * callbacks are the only thing that reshapes the link.
 */
using System;
using System.Drawing;
using Dralalio.UAAnnotations;

namespace UARegel
{
    /// <summary>
    /// A line between two layers
    /// </summary>
    public class LinkLayer : Layer
    {
        /// <summary>
        /// The two endpoint layers; they are dereferenced in the constructor, so both must be
        /// non-null there.
        /// </summary>
        private Layer _FromLayer ;
        private Layer _ToLayer ;
        private Point[] _LinkVector;
        /// <summary>
        /// Holds exactly two points, the start centre and the end centre, and each recompute
        /// replaces the whole array; assigning it from outside does not rebuild the arrow path.
        /// </summary>
        public Point[] LinkVector 
        {
            get { return _LinkVector ; } 
            set { _LinkVector = value ; } 
        }


        public LinkLayer(LayerManager manager, Layer fromLayer, Layer toLayer)
        {
            this._FromLayer = fromLayer;
            this._ToLayer = toLayer;
            
            // wenn sich im manager die Layer verschieben, dann wollen wir uns auch bewegen
            _FromLayer.LayerTransformed +=new Layer.LayerTransformedEventHandler(Layer_LayerTransformed);
            _ToLayer.LayerTransformed +=new Layer.LayerTransformedEventHandler(Layer_LayerTransformed);

            // Builds the path once right away, so the path and LinkVector already exist before
            // Manager is set and Initialize reads Bounds.
            Layer_LayerTransformed(); // zeichne den Link zwischen den beiden Layern

            Manager = manager;
            this.Initialize(this.Bounds);
        }

        // hier berechnen wir den Pfeil zwischen den Mittelpunkten der beiden Layer neu
        private void Layer_LayerTransformed()
        {
            if(this._FromLayer == null || this._ToLayer == null)
                return;
            
            RectangleF fromRect = this._FromLayer.PathLayerScreen.GetBounds();
            RectangleF toRect = this._ToLayer.PathLayerScreen.GetBounds();
            
            // Integer centre of each bounding box, e.g. Left 10 and Width 31 gives X = 10 + 15.5 =
            // 25.
            Point fromPoint = new Point((int)(fromRect.Left + (fromRect.Width / 2)), (int)(fromRect.Top + (fromRect.Height / 2)));
            Point toPoint = new Point((int)(toRect.Left + (toRect.Width / 2)), (int)(toRect.Top + (toRect.Height / 2)));
            
            this._LinkVector = new Point[2];
            this._LinkVector[0] = fromPoint;
            this._LinkVector[1] = toPoint;

            // A negative minimum becomes a positive offset. For example, centres (-10,20) and
            // (50,40) give delX 10 and delY 0, so the arrow is built from (0,20) to (60,40).
            int delX = Math.Min(this._LinkVector[0].X, this._LinkVector[1].X);
            if(delX < 0)
                delX = Math.Abs(delX);
            else
                delX = 0;

            int delY = Math.Min(this._LinkVector[0].Y, this._LinkVector[1].Y);
            if(delY < 0)
                delY = Math.Abs(delY);
            else
                delY = 0;

            Arrow arrow = new Arrow(new Point(this._LinkVector[0].X + delX, this._LinkVector[0].Y + delY), new Point(this._LinkVector[1].X + delX, this._LinkVector[1].Y + delY), 4, 15, 30, 30, 0);
            this._pathLayerScreen = arrow.Path;

            // Move receives the negated offsets along with a fresh matrix, and that matrix is then
            // applied to the arrow path.
            System.Drawing.Drawing2D.Matrix Matrix = new System.Drawing.Drawing2D.Matrix();
            Move(delX * -1, delY * -1, Matrix);
            this._pathLayerScreen.Transform(Matrix);
        }

        public override void Transform()
        {
        }

        public override void Draw(System.Drawing.Graphics g)
        {

            //Area vorab
            System.Drawing.SolidBrush areaBrush=new System.Drawing.SolidBrush(System.Drawing.Color.Blue);
            areaBrush.Color= System.Drawing.Color.FromArgb(60, System.Drawing.Color.RoyalBlue);
            // Arrow body with alpha 60; the start dot below uses alpha 120, so it is drawn more
            // opaque.
            g.FillPath(areaBrush, this.PathLayerScreen);
            
            //jetzt Startpunkt
            System.Drawing.Drawing2D.GraphicsPath Path = new System.Drawing.Drawing2D.GraphicsPath();
            areaBrush.Color= System.Drawing.Color.FromArgb(120, System.Drawing.Color.RoyalBlue);
            // An 8x8 circle centred on the start point, using the unshifted coordinates in
            // LinkVector.
            Path.AddEllipse(this._LinkVector[0].X - 4, this._LinkVector[0].Y - 4, 8, 8);
            g.FillPath(areaBrush, Path);
        }
    }
}
