using System;
using System.Drawing;
using Northwoods.Go;

namespace VSFBEditor
{
  /// <summary>
  /// Link whose stroke is drawn with Pen up to the midpoint of its middle segment and with
  /// SecondColor after it, with the arrowhead at that midpoint. Only the Line style is drawn this
  /// way; other styles use the base painting.
  /// </summary>
  [Serializable]
  public class TwoColorLink : GoLink
  {
     public TwoColorLink()
      {
          Orthogonal = true;
          Pen pen = new Pen(Color.Blue);
          pen.DashPattern = myDashPattern;
          Pen = pen;

          BrushColor = Color.White;
          ToArrow = true;
          ToArrowFilled = true;
          ToArrowLength = 10;
          ToArrowShaftLength = 10;
          ToArrowWidth = 8;
       }
      
      internal readonly float[] myDashPattern = { 4, 4 };
      
      public override void Paint(Graphics g, GoView view)
      {
          if (Style == GoStrokeStyle.Line)
          {
              int pts = PointsCount;
              if (pts < 2) return;
              // Index of the middle segment. For example, 4 points give 3 segments and mid = 1, so
              // segment 0 uses Pen, segment 1 is split in half, and segment 2 uses the second pen.
              // With 2 points, mid = 0 and the only segment is split.
              int mid = (pts - 1) / 2;
              for (int i = 0; i < (pts - 1); i++)
              {
                  PointF from = GetPoint(i);
                  PointF to = GetPoint(i + 1);
                  Pen p = Pen;
                  if (p != null)
                  {
                      // Segments after mid use mySecondPen, which the i == mid pass has always
                      // created first.
                      if (i < mid) g.DrawLine(p, from, to);
                      else if (i == mid)
                      {
                          PointF mp = new PointF((from.X + to.X) / 2f, (from.Y + to.Y) / 2f);
                          g.DrawLine(p, from, mp);
                          // Built lazily and cached. The Pen and SecondColor setters clear it so
                          // it is rebuilt with the current colour.
                          if (mySecondPen == null)
                          {
                              mySecondPen = new Pen(SecondColor);
                              mySecondPen.DashPattern = myDashPattern;
                          }
                          g.DrawLine(mySecondPen, mp, to);
                          if (ToArrow)
                          {  // now draw the arrowhead (if any)
                              PointF a0, a1;
                              // The shaft end lies half an arrow length past the midpoint, so the
                              // head is centred on it.
                              CalculateArrowPoints(i, i + 1, out a0, out a1);
                              CalculateArrowhead(a0, a1, true, myPoly);
                              // myPoly is a static buffer shared by all links and overwritten on
                              // each call.
                              DrawArrowhead(g, view, Pens.Black, Brush, true, 0, 0, myPoly);
                          }
                      }
                      else g.DrawLine(mySecondPen, from, to);
                  }
              }
              return;
          }
          base.Paint(g, view);
      }

      /// <summary>
      /// Calculates the points to pass to <see cref="CalculateArrowhead"/>.
      /// </summary>
      /// <param name="a0">filled with the <see cref="GoStroke.GetPoint">point</see> at index i</param>
      /// <param name="a1">filled with the <see cref="GoStroke.GetPoint">point</see> at index j,
      /// or a point between the two</param>
      /// <remarks>
      /// When the two points are very close together, i.e. for a straight short link,
      /// this method may adjust and return different points.
      /// </remarks>
      internal void CalculateArrowPoints(int i, int j, out PointF a0, out PointF a1)
      {  // pay attention to a minimum distance between the "from" and "to" points
          PointF p0 = GetPoint(i);
          PointF p1 = GetPoint(j);
          a0 = p0;
          a1 = p1;

          float w = (float)Math.Sqrt((p0.X - p1.X) * (p0.X - p1.X) +
              (p0.Y - p1.Y) * (p0.Y - p1.Y));
          float al = ToArrowLength;
          if (w > al)
          {
              a0 = p0;
              // Example: w = 40 and al = 10 give frac = 0.625, so the end is 25 from p0. The
              // midpoint is at 20, so a 10-long head spans 15 to 25.
              float frac = al / (w * 2.0f) + 0.5f;
              a1 = new PointF((1 - frac) * p0.X + frac * p1.X, (1 - frac) * p0.Y + frac * p1.Y);
          }
          else if (w < al / 2 && i >= 1 && j <= PointsCount - 2)
          {  // if the two points are too close together, just use the adjacent points
              CalculateArrowPoints(i - 1, j + 1, out a0, out a1);
          }
      }

      private static PointF[] myPoly = new PointF[4];

      /// <summary>
      /// Get/set the <see cref="GoShape.Pen"/> used to stroke the
      /// first half of this link.
      /// </summary>
      public override Pen Pen
      {
          set
          {
              base.Pen = value;
              mySecondPen = null;  // recalculate when next needed
          }
      }

      private Color mySecondColor = Color.Red;
      /// <summary>
      /// Not serialized. It is null after deserialization and is rebuilt on the next paint.
      /// </summary>
      [NonSerialized]
      private Pen mySecondPen = null;

      /// <summary>
      /// Get/set the second color of the stroke.
      /// </summary>
      public Color SecondColor
      {
          get { return mySecondColor; }
          set
          {
              Color old = mySecondColor;
              if (old != value)
              {
                  mySecondColor = value;
                  // Reports the old and new colour under ChangedSecondColor to the change
                  // notification.
                  Changed(ChangedSecondColor, 0, old, NullRect, 0, value, NullRect);
                  mySecondPen = null;  // recalculate when next needed
              }
          }
      }
      public const int ChangedSecondColor = 10033;
  }
}
