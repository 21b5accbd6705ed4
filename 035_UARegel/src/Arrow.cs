/*
 * Builds a filled arrow outline that runs from StartPoint to a tip at EndPoint, as a
 * System.Drawing GraphicsPath that can be painted and hit-tested. The outline is first laid out in
 * a local frame with the tip at the origin and the shaft running down positive Y. It is then
 * rotated by the clockwise angle from screen-up toward EndPoint and moved so its middle lands on
 * CenterPoint. Every property setter and both constructors rebuild the points and the path at
 * once, so Path, Points, Paint and IsPointInside follow the current values.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace UARegel {
  public class Arrow {
    private Point startPoint;
    private Point endPoint;
    private int shaftWidth;
    /// <summary>
    /// Local Y, measured from the tip, where the shaft edges end; points 1 and 7 sit at this
    /// height.
    /// </summary>
    private int arrowHeadLength;
    // horizontal Abstand zwischen Pfeil und Pfeilspitze
    private int arrowHeadLengthFromShaft;
    /// <summary>
    /// Barb corners sit at X = -arrowHeadWidth/2 and +arrowHeadWidth/2 at local Y
    /// arrowHeadLengthFromShaft, both truncated toward zero, so 5 gives -2 and 2.
    /// </summary>
    private int arrowHeadWidth;
    /// <summary>
    /// Width of the head halfway between tip and barbs; a value of 0 or below switches to the
    /// seven-point outline with straight head edges.
    /// </summary>
    private int arrowHeadMiddleWidth;
    /// <summary>
    /// Last outline in screen coordinates, replaced whenever the path is rebuilt.
    /// </summary>
    private Point[] points;
    private GraphicsPath path;

    // -- Properties --
    public Point StartPoint {
      get {
        return startPoint;
      }

      // Each setter stores the value and rebuilds the whole outline, so setting several properties
      // in a row recalculates once per assignment.
      set {
        startPoint = value;
        path = CalculateGraphicsPath();
      }
    }

    public Point EndPoint {
      get {
        return endPoint;
      }

      set {
        endPoint = value;
        path = CalculateGraphicsPath();
      }
    }

    public int ShaftWidth {
      get {
        return shaftWidth;
      }

      set {
        shaftWidth = value;
        path = CalculateGraphicsPath();
      }
    }

    public int ArrowHeadLength {
      get {
        return arrowHeadLength;
      }

      set {
        arrowHeadLength = value;
        path = CalculateGraphicsPath();
      }
    }

    public int ArrowHeadLengthFromShaft {
      get {
        return arrowHeadLengthFromShaft;
      }

      set {
        arrowHeadLengthFromShaft = value;
        path = CalculateGraphicsPath();
      }
    }

    public int ArrowHeadWidth {
      get {
        return arrowHeadWidth;
      }

      set {
        arrowHeadWidth = value;
        path = CalculateGraphicsPath();
      }
    }

    public int ArrowHeadMiddleWidth {
      get {
        return arrowHeadMiddleWidth;
      }

      set {
        arrowHeadMiddleWidth = value;
        path = CalculateGraphicsPath();
      }
    }

    // Krümmung im Mittelbereich
    // 0 keine Krümmung
    private float arrowHeadCurveTension = 1.0f;

    public float ArrowHeadCurveTension {
      get { return arrowHeadCurveTension; }
      set {
        arrowHeadCurveTension = value;
        path = CalculateGraphicsPath();
      }
    }

    public Arrow( Point startPoint, Point endPoint, int shaftWidth,
                  int arrowHeadLength, int arrowHeadLengthFromShaft,
                  int arrowHeadWidth, int arrowHeadMiddleWidth ) {
      // -- set values --
      this.startPoint = startPoint;
      this.endPoint = endPoint;
      this.shaftWidth = shaftWidth;
      this.arrowHeadLength = arrowHeadLength;
      // Goes through the property setter, so a path is already built here; the final call below
      // rebuilds it once all fields are set.
      this.ArrowHeadLengthFromShaft = arrowHeadLengthFromShaft;
      this.arrowHeadWidth = arrowHeadWidth;
      this.arrowHeadMiddleWidth = arrowHeadMiddleWidth;

      path = CalculateGraphicsPath();
    }

    /// <summary>
    /// Same as the first constructor, but also sets the spline tension used for the two curved head
    /// edges.
    /// </summary>
    public Arrow( Point startPoint, Point endPoint, int shaftWidth,
                  int arrowHeadLength, int arrowHeadLengthFromShaft,
                  int arrowHeadWidth, int arrowHeadMiddleWidth,
                  float arrowHeadCurveTension ) {
      // -- set values --
      this.startPoint = startPoint;
      this.endPoint = endPoint;
      this.shaftWidth = shaftWidth;
      this.arrowHeadLength = arrowHeadLength;
      this.ArrowHeadLengthFromShaft = arrowHeadLengthFromShaft;
      this.arrowHeadWidth = arrowHeadWidth;
      this.arrowHeadMiddleWidth = arrowHeadMiddleWidth;
      this.arrowHeadCurveTension = arrowHeadCurveTension;

      path = CalculateGraphicsPath();
    }

    // -- read Only Properties --
    public int Length {
      // Euclidean distance truncated to int: (0,0) to (3,4) gives 5, and (0,0) to (1,1) gives 1.
      get {
        int x1 = startPoint.X;
        int y1 = startPoint.Y;
        int x2 = endPoint.X;
        int y2 = endPoint.Y;
        int dx = x2 - x1;
        int dy = y2 - y1;

        return ( int ) System.Math.Sqrt( System.Math.Pow( dx, 2 ) +
                                          System.Math.Pow( dy, 2 ) );
      }
    }

    /// <summary>
    /// Exact midpoint in floats; the local middle of the arrow is moved onto this point.
    /// </summary>
    public PointF CenterPoint {
      get {
        float dx = ( endPoint.X - startPoint.X ) / 2.0f;
        float dy = ( endPoint.Y - startPoint.Y ) / 2.0f;

        return new PointF( startPoint.X + dx, startPoint.Y + dy );
      }
    }

    public Point[] Points {
      get {
        return points;
      }
    }

    public GraphicsPath Path {
      get {
        return path;
      }
    }

    // -- public Methods -- 
    public void Paint( Graphics g, Pen pen, Brush brush ) {
      // Fills before outlining so the pen stroke stays visible on top of the fill.
      g.FillPath( brush, path );
      g.DrawPath( pen, path );
    }

    public bool IsPointInside( Point point ) {
      // Tests against the filled interior of the current path in screen coordinates.
      return path.IsVisible( point );
    }

    // -- private Fuktionen --
    private Point[] CalculateArrowPoints() {
      // Standardpfeil
      //               8                        7
      //               6           *            5
      //               4         3   4          3
      //             2               2            
      //             1               1          
      //             0               0       
      int arrowLength = this.Length;
      // Integer halving: the left shaft edge sits at -shaftWidth/2 and the right edge at that plus
      // shaftWidth, so a width of 5 gives edges at -2 and 3.
      int halfShaft = shaftWidth / 2;

      Point arrow_start = new Point( 0, 0 );
      Point arrow_end = new Point( arrow_start.X, arrow_start.Y + arrowLength );
      // Pivot for the rotation; the local tip (0,0) lies half the length above it.
      Point arrow_middle = new Point( arrow_start.X, arrow_start.Y + ( int ) ( arrowLength / 2.0f ) );

      PointF matrix_center = this.CenterPoint;

      // "leeren Punkt" erzeugen um den Winkel zu berechnen
      PointF delta = new PointF( endPoint.X - matrix_center.X,
                                 endPoint.Y - matrix_center.Y );
      // The delta from the center is truncated to whole pixels before the angle is taken; a
      // zero-length arrow gives 0/0 there and so a NaN angle.
      float angle = CalcAngleFromPoint( new Point( ( int ) delta.X,
                                                   ( int ) delta.Y ) );

      Matrix arrow_transform = new Matrix();
      //  rotieren
      arrow_transform.RotateAt( angle, arrow_middle, MatrixOrder.Append );
      // Rotating about the pivot keeps the pivot fixed, so this offset alone moves it onto
      // CenterPoint. Example: start (0,100), end (0,0) gives length 100, pivot (0,50), center
      // (0,50), angle 0 and no shift, so the tip (0,0) lands on the end point.
      float dx = matrix_center.X - arrow_middle.X;
      float dy = matrix_center.Y - arrow_middle.Y;
      //  verschieben
      arrow_transform.Translate( dx, dy, MatrixOrder.Append );

      Point[] arrowPoints;
      // Nine points: base left, shaft-head joint, left barb, left middle, tip, then the mirrored
      // right side. The branch test must match the one in CalculateGraphicsPath so the indices
      // used there exist.
      if ( arrowHeadMiddleWidth > 0 ) {
        arrowPoints = new Point[9];
        arrowPoints[0] = new Point( -halfShaft, arrow_end.Y );
        arrowPoints[1] = new Point( arrowPoints[0].X, arrowHeadLength );
        arrowPoints[2] = new Point( -arrowHeadWidth / 2, arrowHeadLengthFromShaft );

        arrowPoints[3] = new Point( -arrowHeadMiddleWidth / 2,
                                      arrowHeadLengthFromShaft / 2 );
        arrowPoints[4] = new Point( 0, 0 );
        arrowPoints[5] = new Point( arrowHeadMiddleWidth / 2,
                                      arrowHeadLengthFromShaft / 2 );

        arrowPoints[6] = new Point( arrowHeadWidth / 2, arrowHeadLengthFromShaft );
        arrowPoints[7] = new Point( arrowPoints[1].X + shaftWidth, arrowPoints[1].Y );
        arrowPoints[8] = new Point( arrowPoints[0].X + shaftWidth, arrowPoints[0].Y );
      }
      else {
        arrowPoints = new Point[7];
        arrowPoints[0] = new Point( -halfShaft, arrow_end.Y );
        arrowPoints[1] = new Point( arrowPoints[0].X, arrowHeadLength );
        arrowPoints[2] = new Point( -arrowHeadWidth / 2, arrowHeadLengthFromShaft );
        arrowPoints[3] = new Point( 0, 0 );
        arrowPoints[4] = new Point( arrowHeadWidth / 2, arrowHeadLengthFromShaft );
        arrowPoints[5] = new Point( arrowPoints[1].X + shaftWidth, arrowPoints[1].Y );
        arrowPoints[6] = new Point( arrowPoints[0].X + shaftWidth, arrowPoints[0].Y );
      }

      // Applies the rotation and then the translation to the array in place.
      arrow_transform.TransformPoints( arrowPoints );

      return arrowPoints;
    }

    private GraphicsPath CalculateGraphicsPath() {
      points = this.CalculateArrowPoints();

      GraphicsPath arrow_path = new GraphicsPath();

      // Straight lines join the shaft and the barbs; the two three-point cardinal splines bend the
      // head edges through the middle points, and they meet at the tip.
      if ( arrowHeadMiddleWidth > 0 ) {
        // Pfadaufbau für breite Pfeilspitze
      
        arrow_path.AddLine( points[0], points[1] );
        arrow_path.AddLine( points[1], points[2] );

        arrow_path.AddCurve( new Point[] { points[2], points[3], points[4] }, arrowHeadCurveTension );
        arrow_path.AddCurve( new Point[] { points[4], points[5], points[6] }, arrowHeadCurveTension );

        arrow_path.AddLine( points[6], points[7] );
        arrow_path.AddLine( points[7], points[8] );
      }
      else {
        // Pfadaufbau für einfache Pfeilspitze
        arrow_path.AddLines( points );
      }

      // Closes the outline with the base edge from the last point back to point 0.
      arrow_path.CloseFigure();

      return arrow_path;
    }

    // den Winkel zwischen dem Punkt(relativ zum Startpunkt) und der Senkrechten berechnen
    private float CalcAngleFromPoint( Point point ) {
      // Returns the clockwise angle in degrees from screen-up (negative Y) to the point, using the
      // atan of the two legs within each quadrant.
      int width;
      int height;
      int additive;

      // 1. Quadrant
      // Punkt ist zwischen 0° bis 90°
      if (( point.X >= 0 ) && ( point.Y < 0 )) {
        width = point.X;
        height = point.Y * -1;
        additive = 90;
      }

      // 2. Quadrant
      // Punkt ist zwischen 90° bis 180°
      else if (( point.X >= 0 ) && ( point.Y >= 0 )) {
        // Right or down: width is Y, so the result is 180 minus the angle from the X axis; (50,0)
        // gives 50/0, atan 90°, result 90, pointing right.
        width = point.Y;
        height = point.X;
        additive = 180;
      }

      // 3. Quadrant
      // Punkt ist zwischen 180° bis 270°
      else if (( point.X < 0 ) && ( point.Y >= 0 )) {
        width = point.X * -1;
        height = point.Y;
        additive = 270;
      }

      // 4. Quadrant
      // Punkt ist zwischen 270° bis 360°
      else {
        // Up-left: (-1,-1) gives 45° from the negative Y axis, so 360 - 45 = 315.
        height = point.X * -1;
        width = point.Y * -1;
        additive = 360;
      }

      // Width can be 0 only in the first two branches, where h/0 is infinity and atan gives 90°;
      // straight up, (0,-50) thus yields 90 - 90 = 0.
      double tangent = System.Math.Atan( ( double ) height / ( double ) width );

      return additive - ( float ) ( tangent * 57.29577951308232 ); // 57.29577951308232 = 180 / PI
    }
  }
}
