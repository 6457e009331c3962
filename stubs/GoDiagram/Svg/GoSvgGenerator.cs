// Stand-in for Northwoods GoDiagram (not the real library): writes diagram objects as SVG
// elements (line, polygon, ellipse) to an XmlWriter.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Northwoods.Go.Svg
{
    /// <summary>
    /// Writes the SVG for objects of TransformerType to XmlWriter. The base GenerateBody writes a
    /// stroke as its segments, a port as an ellipse, another shape as its outline polygon, and a
    /// group as its visible parts.
    /// </summary>
    public class GoSvgGenerator
    {
        private const string SvgNamespace = "http://www.w3.org/2000/svg";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public Type TransformerType { get; set; }

        /// <summary>Where the elements go; the caller opens and closes the SVG document around them.</summary>
        public XmlWriter XmlWriter { get; set; }

        public virtual void GenerateBody(object obj)
        {
            GoStroke s = obj as GoStroke;
            GoShape shape = obj as GoShape;
            GoGroup g = obj as GoGroup;
            if (s != null)
            {
                for (int i = 0; i + 1 < s.PointsCount; i++)
                    WriteLine(s.Pen, s.GetPoint(i), s.GetPoint(i + 1));
            }
            else if (obj is GoPort)
                WriteEllipse(shape.Pen, shape.Brush, shape.Bounds);
            else if (shape != null)
            {
                // Every other shape is written as its bounding rectangle, so ellipses, rounded
                // rectangles and polygons come out as rectangles, and every port as an ellipse.
                // GoDiagram's SVG generator writes each shape's own figure.
                RectangleF r = shape.Bounds;
                WritePolygon(shape.Pen, shape.Brush, new PointF[] {
                    new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom) });
            }
            else if (g != null)
            {
                foreach (GoObject c in g)
                    if (c.Visible) GenerateBody(c);
            }
        }

        public void WriteLine(Pen pen, PointF a, PointF b)
        {
            XmlWriter.WriteStartElement("line", SvgNamespace);
            Attr("x1", a.X); Attr("y1", a.Y); Attr("x2", b.X); Attr("y2", b.Y);
            WritePen(pen);
            XmlWriter.WriteEndElement();
        }

        public void WritePolygon(Pen pen, Brush brush, PointF[] points)
        {
            StringBuilder sb = new StringBuilder();
            foreach (PointF p in points)
            {
                if (sb.Length > 0) sb.Append(' ');
                sb.Append(p.X.ToString("R", Inv)).Append(',').Append(p.Y.ToString("R", Inv));
            }
            XmlWriter.WriteStartElement("polygon", SvgNamespace);
            XmlWriter.WriteAttributeString("points", sb.ToString());
            WritePen(pen);
            WriteBrush(brush);
            XmlWriter.WriteEndElement();
        }

        public void WriteEllipse(Pen pen, Brush brush, RectangleF rect)
        {
            XmlWriter.WriteStartElement("ellipse", SvgNamespace);
            Attr("cx", rect.X + rect.Width / 2); Attr("cy", rect.Y + rect.Height / 2);
            Attr("rx", rect.Width / 2); Attr("ry", rect.Height / 2);
            WritePen(pen);
            WriteBrush(brush);
            XmlWriter.WriteEndElement();
        }

        private void Attr(string name, float v)
        {
            XmlWriter.WriteAttributeString(name, v.ToString("R", Inv));
        }

        private static string ColorText(Color c)
        {
            return "#" + c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2");
        }

        private void WritePen(Pen pen)
        {
            if (pen == null) { XmlWriter.WriteAttributeString("stroke", "none"); return; }
            XmlWriter.WriteAttributeString("stroke", pen.PenType == PenType.SolidColor ? ColorText(pen.Color) : "black");
            Attr("stroke-width", pen.Width);
            if (pen.DashStyle == DashStyle.Custom)
            {
                StringBuilder sb = new StringBuilder();
                foreach (float d in pen.DashPattern)
                {
                    if (sb.Length > 0) sb.Append(' ');
                    sb.Append((d * pen.Width).ToString("R", Inv));
                }
                XmlWriter.WriteAttributeString("stroke-dasharray", sb.ToString());
            }
        }

        private void WriteBrush(Brush brush)
        {
            SolidBrush sb = brush as SolidBrush;
            XmlWriter.WriteAttributeString("fill", sb != null ? ColorText(sb.Color) : brush != null ? "gray" : "none");
        }
    }
}
