/*
 * Writes SVG for a TwoColorLink. For the straight-line style, each segment becomes an SVG line:
 * the link's pen draws the first half of the path and a dashed pen in SecondColor draws the second
 * half, with the middle segment split at its midpoint and the arrowhead drawn there. Any other
 * stroke style goes to the base generator. GenerateBody gets the arrowhead points from the link's
 * CalculateArrowPoints and CalculateArrowhead, then DrawArrowhead writes a polygon, circle or line
 * according to the link's arrowhead style.
 */
using System;
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Svg;

namespace VSFBEditor
{  // this code can be used to generate SVG for instances of TwoColorLink

  public class GeneratorTwoColorLink : GoSvgGenerator
  {
      public GeneratorTwoColorLink()
      {
          // Ties this generator to TwoColorLink, the type whose objects GenerateBody casts and
          // writes.
          this.TransformerType = typeof(TwoColorLink);
      }

      public override void GenerateBody(Object obj)
      {
          TwoColorLink tcl = (TwoColorLink)obj;
          if (tcl.Style == GoStrokeStyle.Line)
          {
              int pts = tcl.PointsCount;
              if (pts < 2) return;
              // Index of the segment that is split in two. With 5 points there are 4 segments and
              // mid = 2, so segments 0 and 1 use the link pen, segment 2 is halved, and segment 3
              // uses pen2. With 2 points, mid = 0 and the single segment is halved.
              int mid = (pts - 1) / 2;
              Pen pen2 = new Pen(tcl.SecondColor);
              pen2.DashPattern = tcl.myDashPattern;
              for (int i = 0; i < (pts - 1); i++)
              {
                  PointF from = tcl.GetPoint(i);
                  PointF to = tcl.GetPoint(i + 1);
                  Pen p = tcl.Pen;
                  // When the link has no pen, no segment and no arrowhead is written, but the
                  // method still returns without calling the base generator.
                  if (p != null)
                  {
                      if (i < mid) WriteLine(p, from, to);
                      else if(i==mid)
                      {
                          PointF mp = new PointF((from.X+to.X)/2f, (from.Y + to.Y) / 2f);
                          WriteLine(p, from, mp);
                          WriteLine(pen2, mp, to);
                          if (tcl.ToArrow)
                          {  // now draw the arrowhead (if any)
                              PointF a1, a0;
                              // The arrowhead sits on the middle segment, not at the link's end.
                              // When the segment is longer than ToArrowLength, a1 lies half an
                              // arrow length past the midpoint; a segment of 40 with an arrow of
                              // 10 gives a fraction of 0.625.
                              tcl.CalculateArrowPoints(i, i + 1, out a0, out a1);
                              PointF[] ting = new PointF[4];
                              tcl.CalculateArrowhead(a0, a1, true, ting);
                              DrawArrowhead(tcl, Pens.Black, tcl.Brush, true, 0, 0, ting);
                          }
                      }
                      else WriteLine(pen2, from, to);
                  }
              }
              return;
          }
          base.GenerateBody(obj);
      }

      private void DrawArrowhead(TwoColorLink tcl, Pen pen, Brush brush, bool atEnd, float offsetw, float offseth, PointF[] poly)
      {  // following code tries to mimic GoStroke.DrawArrowhead
          Brush fill = null;
          // Fill is used only when points 0 and 2 differ and the filled flag for the chosen end is
          // set; otherwise the shape gets an outline only.
          if (poly[0] != poly[2])
          {
              if (atEnd ? tcl.ToArrowFilled : tcl.FromArrowFilled) fill = brush;
          }
          GoStrokeArrowheadStyle style = atEnd ? tcl.ToArrowStyle : tcl.FromArrowStyle;
          switch (style)
          {
              // Any other arrowhead style writes nothing.
              default: return;
              case GoStrokeArrowheadStyle.Polygon:
                  if (offsetw != 0 || offseth != 0)  // offset the points
                  {
                      int n = poly.Length;
                      for (int i = 0; i < n; i++)
                      {
                          poly[i].X += offsetw;
                          poly[i].Y += offseth;
                      }
                      WritePolygon(pen, fill, poly);
                      // The shift is undone because poly is the caller's array, and the caller may
                      // use it after this call.
                      for (int i = 0; i < n; i++)  // now restore the points
                      {
                          poly[i].X -= offsetw;
                          poly[i].Y -= offseth;
                      }
                  }
                  else WritePolygon(pen, fill, poly);
                  return;

              case GoStrokeArrowheadStyle.Circle:
                  float x0 = poly[0].X;
                  float y0 = poly[0].Y;
                  float x2 = poly[2].X;
                  float y2 = poly[2].Y;
                  float cx = (x0 + x2) / 2 + offsetw;
                  float cy = (y0 + y2) / 2 + offseth;
                  // The diameter is the distance from point 0 to point 2, and the circle is
                  // centred between them. Points (0,0) and (6,8) give d = 10 and a 10 by 10 box at
                  // (-2,-1).
                  float d = (float)Math.Sqrt((x0 - x2) * (x0 - x2) + (y0 - y2) * (y0 - y2));
                  WriteEllipse(pen, fill, new RectangleF(cx - d / 2, cy - d / 2, d, d));
                  return;

              case GoStrokeArrowheadStyle.Cross:
              // All three styles write the same single line from point 1 to point 3.
              case GoStrokeArrowheadStyle.Slash:
              case GoStrokeArrowheadStyle.BackSlash:
                  float p1x = poly[1].X + offsetw;
                  float p1y = poly[1].Y + offseth;
                  float p3x = poly[3].X + offsetw;
                  float p3y = poly[3].Y + offseth;
                  WriteLine(pen, new PointF(p1x, p1y), new PointF(p3x, p3y));
                  return;
          }
      }
  }
}
