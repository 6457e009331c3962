// Stand-in for Northwoods GoDiagram (not the real library): strokes (polylines with arrowheads),
// links between ports with a plain orthogonal route, and labeled links.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Northwoods.Go
{
    /// <summary>A polyline; its bounds are the box around its points.</summary>
    [Serializable]
    public class GoStroke : GoShape
    {
        private List<PointF> myPoints = new List<PointF>();
        private Color myHighlightColor = Color.Black;
        private float myHighlightWidth = 1;
        [NonSerialized]
        private Pen myHighlightPen;

        public GoStroke()
        {
            BrushColor = Color.Black;
        }

        /// <summary>
        /// Style is stored but never read. Paint and MakePath always join the points with straight
        /// segments, while GoDiagram draws a Bezier style as curves.
        /// </summary>
        public GoStrokeStyle Style { get; set; } = GoStrokeStyle.Line;

        public bool ToArrow { get; set; }
        public bool ToArrowFilled { get; set; } = true;
        public float ToArrowLength { get; set; } = 10;
        public float ToArrowShaftLength { get; set; } = 8;
        public float ToArrowWidth { get; set; } = 8;
        public GoStrokeArrowheadStyle ToArrowStyle { get; set; } = GoStrokeArrowheadStyle.Polygon;
        public bool FromArrowFilled { get; set; } = true;
        public GoStrokeArrowheadStyle FromArrowStyle { get; set; } = GoStrokeArrowheadStyle.Polygon;

        /// <summary>When set, the HighlightPen is drawn under the stroke.</summary>
        public bool Highlight { get; set; }

        public Pen HighlightPen
        {
            get { if (myHighlightPen == null) myHighlightPen = new Pen(myHighlightColor, myHighlightWidth); return myHighlightPen; }
            set { myHighlightPen = value; if (value != null) { myHighlightColor = value.Color; myHighlightWidth = value.Width; } }
        }

        public Color HighlightPenColor
        {
            get { return myHighlightColor; }
            set { myHighlightColor = value; myHighlightPen = null; }
        }

        public float HighlightPenWidth
        {
            get { return myHighlightWidth; }
            set { myHighlightWidth = value; myHighlightPen = null; }
        }

        public int PointsCount { get { return myPoints.Count; } }

        public PointF GetPoint(int i) { return myPoints[i]; }

        public PointF[] CopyPointsArray() { return myPoints.ToArray(); }

        public void SetPoints(PointF[] points)
        {
            myPoints = new List<PointF>(points ?? new PointF[0]);
            PointsChanged();
        }

        private void PointsChanged()
        {
            RectangleF old = Bounds;
            RectangleF r = RectangleF.Empty;
            if (myPoints.Count > 0)
            {
                float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
                foreach (PointF p in myPoints)
                {
                    x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y);
                    x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y);
                }
                r = new RectangleF(x0, y0, x1 - x0, y1 - y0);
            }
            SetBoundsQuiet(r);
            Changed(ChangedBounds, 0, null, old, 0, null, r);
            if (Parent != null) Parent.ChildBoundsChanged(this, old);
        }

        internal override void OnBoundsChanged(RectangleF old)
        {
            RectangleF now = Bounds;
            float sx = old.Width > 0 ? now.Width / old.Width : 1;
            float sy = old.Height > 0 ? now.Height / old.Height : 1;
            for (int i = 0; i < myPoints.Count; i++)
                myPoints[i] = new PointF(now.X + (myPoints[i].X - old.X) * sx, now.Y + (myPoints[i].Y - old.Y) * sy);
        }

        internal override bool ContainsPoint(PointF p)
        {
            float tol = Math.Max(4, PenWidth / 2 + 2);
            for (int i = 0; i + 1 < myPoints.Count; i++)
            {
                PointF a = myPoints[i], b = myPoints[i + 1];
                float dx = b.X - a.X, dy = b.Y - a.Y;
                float len2 = dx * dx + dy * dy;
                float t = len2 > 0 ? Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2)) : 0;
                float ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
                if (ex * ex + ey * ey <= tol * tol) return true;
            }
            return false;
        }

        public GraphicsPath MakePath()
        {
            GraphicsPath path = new GraphicsPath();
            if (myPoints.Count >= 2) path.AddLines(myPoints.ToArray());
            return path;
        }

        /// <summary>
        /// Only an arrowhead at the last point can be drawn here, and this stub has no FromArrow
        /// property. GoDiagram's GoStroke can also draw an arrowhead at the first point.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            int n = myPoints.Count;
            if (n < 2) return;
            PointF[] pts = myPoints.ToArray();
            PointF[] head = null;
            if (ToArrow)
            {
                head = new PointF[4];
                CalculateArrowhead(pts[n - 2], pts[n - 1], true, head);
                pts[n - 1] = head[2];
            }
            if (Highlight && HighlightPen != null) g.DrawLines(HighlightPen, pts);
            if (Pen != null) g.DrawLines(Pen, pts);
            if (head != null) DrawArrowhead(g, view, Pen ?? Pens.Black, Brush, true, 0, 0, head);
        }

        /// <summary>
        /// Fills poly (4 points) with the arrowhead for the segment anchor→end: [0] the tip at end,
        /// [1] and [3] the wings ToArrowLength back and ToArrowWidth apart, [2] the shaft point
        /// ToArrowShaftLength back. A zero-length segment gives four copies of end.
        /// </summary>
        public virtual void CalculateArrowhead(PointF anchor, PointF end, bool atEnd, PointF[] poly)
        {
            // atEnd is ignored, so both ends use the ToArrow length, shaft length and width.
            // GoDiagram uses the FromArrow settings when atEnd is false.
            float dx = end.X - anchor.X, dy = end.Y - anchor.Y;
            float d = (float)Math.Sqrt(dx * dx + dy * dy);
            if (d < 0.001f)
            {
                for (int i = 0; i < 4; i++) poly[i] = end;
                return;
            }
            float ux = dx / d, uy = dy / d;
            float w = ToArrowWidth / 2;
            PointF b = new PointF(end.X - ux * ToArrowLength, end.Y - uy * ToArrowLength);
            poly[0] = end;
            poly[1] = new PointF(b.X - uy * w, b.Y + ux * w);
            poly[2] = new PointF(end.X - ux * ToArrowShaftLength, end.Y - uy * ToArrowShaftLength);
            poly[3] = new PointF(b.X + uy * w, b.Y - ux * w);
        }

        protected virtual void DrawArrowhead(Graphics g, GoView view, Pen pen, Brush brush, bool atEnd, float offsetw, float offseth, PointF[] poly)
        {
            Brush fill = null;
            if (poly[0] != poly[2] && (atEnd ? ToArrowFilled : FromArrowFilled)) fill = brush;
            PointF[] p = new PointF[poly.Length];
            for (int i = 0; i < poly.Length; i++) p[i] = new PointF(poly[i].X + offsetw, poly[i].Y + offseth);
            switch (atEnd ? ToArrowStyle : FromArrowStyle)
            {
                case GoStrokeArrowheadStyle.Polygon:
                    if (fill != null) g.FillPolygon(fill, p);
                    if (pen != null) g.DrawPolygon(pen, p);
                    break;
                case GoStrokeArrowheadStyle.Circle:
                    float d = (float)Math.Sqrt((p[0].X - p[2].X) * (p[0].X - p[2].X) + (p[0].Y - p[2].Y) * (p[0].Y - p[2].Y));
                    RectangleF r = new RectangleF((p[0].X + p[2].X) / 2 - d / 2, (p[0].Y + p[2].Y) / 2 - d / 2, d, d);
                    if (fill != null) g.FillEllipse(fill, r);
                    if (pen != null) g.DrawEllipse(pen, r);
                    break;
                default:
                    if (pen != null) g.DrawLine(pen, p[1], p[3]);
                    break;
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoStroke copy = (GoStroke)base.CopyObject(env);
            copy.myPoints = new List<PointF>(myPoints);
            return copy;
        }
    }

    /// <summary>
    /// A stroke from FromPort to ToPort. Whenever a port moves the route is recomputed: a straight
    /// line, or with Orthogonal a horizontal-vertical-horizontal route.
    /// </summary>
    [Serializable]
    public class GoLink : GoStroke, IGoLink, IHasPartID
    {
        private IGoPort myFromPort;
        private IGoPort myToPort;
        private bool myOrthogonal;

        public int PartID { get; set; }

        public GoObject GoObject { get { return this; } }

        /// <summary>What ports list: the GoLabeledLink that holds this link, else the link itself.</summary>
        internal IGoLink Outer { get { return Parent as GoLabeledLink ?? (IGoLink)this; } }

        internal static GoLink RealOf(IGoLink link)
        {
            GoLabeledLink ll = link as GoLabeledLink;
            return ll != null ? ll.RealLink : link as GoLink;
        }

        public IGoPort FromPort
        {
            get { return myFromPort; }
            set { SetPort(true, value); }
        }

        public IGoPort ToPort
        {
            get { return myToPort; }
            set { SetPort(false, value); }
        }

        private void SetPort(bool from, IGoPort value)
        {
            IGoPort old = from ? myFromPort : myToPort;
            if (old == value) return;
            GoPort oldport = old as GoPort;
            if (oldport != null && old != (from ? myToPort : myFromPort)) oldport.RemoveLink(Outer);
            if (from) myFromPort = value; else myToPort = value;
            GoPort now = value as GoPort;
            if (now != null) now.AddLink(Outer);
            Changed(ChangedProperty, 0, old, NullRect, 0, value, NullRect);
            Reroute();
        }

        public IGoNode FromNode { get { return myFromPort != null ? myFromPort.GoObject.ParentNode as IGoNode : null; } }
        public IGoNode ToNode { get { return myToPort != null ? myToPort.GoObject.ParentNode as IGoNode : null; } }

        public bool Orthogonal
        {
            get { return myOrthogonal; }
            set { myOrthogonal = value; Reroute(); }
        }

        internal void RegisterWithPorts(bool add)
        {
            foreach (IGoPort p in new IGoPort[] { myFromPort, myToPort })
            {
                GoPort port = p as GoPort;
                if (port == null) continue;
                if (add) port.AddLink(Outer); else port.RemoveLink(Outer);
            }
        }

        private static PointF PortPoint(IGoPort p, bool from)
        {
            GoPort port = p as GoPort;
            if (port == null) return p.GoObject.Center;
            return port.GetSpotLocation(from ? port.FromSpot : port.ToSpot);
        }

        /// <summary>Recomputes the points when both ends are connected.</summary>
        internal void Reroute()
        {
            if (myFromPort == null || myToPort == null) return;
            PointF a = PortPoint(myFromPort, true);
            PointF b = PortPoint(myToPort, false);
            GoPort fp = myFromPort as GoPort, tp = myToPort as GoPort;
            if (!myOrthogonal)
                SetPoints(new PointF[] { a, b });
            else if (fp != null && tp != null && fp.FromSpot == MiddleRight && tp.ToSpot == MiddleLeft && b.X < a.X + 20)
            {   // backward link: leave to the right, cross over between the two ends, enter from the left
                float my = (a.Y + b.Y) / 2;
                SetPoints(new PointF[] { a, new PointF(a.X + 10, a.Y), new PointF(a.X + 10, my),
                    new PointF(b.X - 10, my), new PointF(b.X - 10, b.Y), b });
            }
            else
            {
                float mx = (a.X + b.X) / 2;
                SetPoints(new PointF[] { a, new PointF(mx, a.Y), new PointF(mx, b.Y), b });
            }
        }

        /// <summary>A connected link follows its ports, so moving it alone does nothing.</summary>
        public override void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            if (myFromPort != null && myToPort != null) return;
            base.DoMove(view, origLoc, newLoc);
        }

        /// <summary>The copy connects to the copies of the ports (when they were copied with it), else stays unconnected.</summary>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoLink copy = (GoLink)base.CopyObject(env);
            copy.myFromPort = myFromPort != null ? env.Find(myFromPort.GoObject) as IGoPort : null;
            copy.myToPort = myToPort != null ? env.Find(myToPort.GoObject) as IGoPort : null;
            return copy;
        }
    }

    /// <summary>A group holding a RealLink and an optional MidLabel kept at the middle of the route.</summary>
    [Serializable]
    public class GoLabeledLink : GoGroup, IGoLink, IHasPartID
    {
        /// <summary>
        /// Only a middle label is supported; GoDiagram's GoLabeledLink also has FromLabel and
        /// ToLabel.
        /// </summary>
        private GoLink myRealLink;
        private GoObject myMidLabel;

        public GoLabeledLink()
        {
            myRealLink = new GoLink() { Selectable = false };
            Add(myRealLink);
        }

        public GoLink RealLink { get { return myRealLink; } }

        public GoObject MidLabel
        {
            get { return myMidLabel; }
            set
            {
                if (myMidLabel != null) Remove(myMidLabel);
                myMidLabel = value;
                if (value != null) Add(value);
            }
        }

        public int PartID { get; set; }

        public GoObject GoObject { get { return this; } }

        public bool Orthogonal
        {
            get { return myRealLink.Orthogonal; }
            set { myRealLink.Orthogonal = value; }
        }

        public IGoPort FromPort
        {
            get { return myRealLink.FromPort; }
            set { myRealLink.FromPort = value; }
        }

        public IGoPort ToPort
        {
            get { return myRealLink.ToPort; }
            set { myRealLink.ToPort = value; }
        }

        public IGoNode FromNode { get { return myRealLink.FromNode; } }
        public IGoNode ToNode { get { return myRealLink.ToNode; } }

        public override void LayoutChildren(GoObject childchanged)
        {
            int n = myRealLink.PointsCount;
            if (myMidLabel == null || n < 2) return;
            int mid = (n - 1) / 2;
            PointF a = myRealLink.GetPoint(mid), b = myRealLink.GetPoint(mid + 1);
            myMidLabel.Center = new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2);
        }

        public override void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            if (FromPort != null && ToPort != null) return;
            base.DoMove(view, origLoc, newLoc);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoLabeledLink copy = (GoLabeledLink)base.CopyObject(env);
            copy.myRealLink = (GoLink)env.Find(myRealLink);
            copy.myMidLabel = env.Find(myMidLabel);
            return copy;
        }
    }
}
