// Stand-in for Northwoods GoDiagram (not the real library): shapes (rectangles, rounded rectangles,
// images), texts, ports with their link lists, and buttons, each painted plainly with GDI+.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;

namespace Northwoods.Go
{
    /// <summary>An object drawn with a Pen (outline) and a Brush (fill); either may be null.</summary>
    [Serializable]
    public class GoShape : GoObject
    {
        private Pen myPen = new Pen(Color.Black);
        private Brush myBrush;
        private bool myGradient;
        private Color myGradientStart;
        private Color myGradientEnd;
        private int myGradientSpot;

        public virtual Pen Pen
        {
            get { return myPen; }
            set { myPen = value; Changed(ChangedProperty, 0, null, NullRect, 0, value, NullRect); }
        }

        public virtual Brush Brush
        {
            get { return myBrush; }
            set { myBrush = value; myGradient = false; Changed(ChangedProperty, 0, null, NullRect, 0, value, NullRect); }
        }

        public Color BrushColor
        {
            get { SolidBrush b = myBrush as SolidBrush; return b != null ? b.Color : Color.Empty; }
            set { Brush = new SolidBrush(value); }
        }

        public Color PenColor
        {
            get { return myPen != null ? myPen.Color : Color.Empty; }
            set { Pen = new Pen(value, myPen != null ? myPen.Width : 1); }
        }

        public float PenWidth
        {
            get { return myPen != null ? myPen.Width : 0; }
            set { Pen = new Pen(myPen != null ? myPen.Color : Color.Black, value); }
        }

        /// <summary>Fills with a linear gradient from color1 at the given spot to color2 at the opposite side.</summary>
        public void FillSimpleGradient(Color color1, Color color2, int spot)
        {
            Brush = new SolidBrush(color1);
            myGradient = true;
            myGradientStart = color1;
            myGradientEnd = color2;
            myGradientSpot = spot;
        }

        /// <summary>The brush to fill with now (a gradient is built for the current bounds); the caller disposes it when it differs from Brush.</summary>
        internal Brush MakePaintBrush()
        {
            RectangleF r = Bounds;
            if (!myGradient || r.Width <= 0 || r.Height <= 0) return myBrush;
            PointF f = SpotFraction(myGradientSpot);
            PointF start = new PointF(r.X + f.X * r.Width, r.Y + f.Y * r.Height);
            PointF end = new PointF(r.X + (1 - f.X) * r.Width, r.Y + (1 - f.Y) * r.Height);
            if (start == end) end = new PointF(r.X + r.Width / 2, r.Bottom);
            if (start == end) return myBrush;
            LinearGradientBrush b = new LinearGradientBrush(start, end, myGradientStart, myGradientEnd);
            b.WrapMode = WrapMode.TileFlipXY;
            return b;
        }

        internal void PaintPath(Graphics g, GraphicsPath path)
        {
            Brush b = MakePaintBrush();
            if (b != null) g.FillPath(b, path);
            if (b != null && b != myBrush) b.Dispose();
            if (myPen != null) g.DrawPath(myPen, path);
        }
    }

    [Serializable]
    public class GoRectangle : GoShape
    {
        public override void Paint(Graphics g, GoView view)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddRectangle(Bounds);
                PaintPath(g, path);
            }
        }
    }

    [Serializable]
    public class GoRoundedRectangle : GoShape
    {
        /// <summary>Which corners are rounded (TopLeft|TopRight|BottomRight|BottomLeft flags); all by default.</summary>
        public int RoundedCornerSpots { get; set; } = TopLeft | TopRight | BottomRight | BottomLeft;

        public SizeF Corner { get; set; } = new SizeF(6, 6);

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF r = Bounds;
            float dx = Math.Min(Corner.Width * 2, r.Width);
            float dy = Math.Min(Corner.Height * 2, r.Height);
            int spots = RoundedCornerSpots;
            using (GraphicsPath path = new GraphicsPath())
            {
                if (dx <= 0 || dy <= 0) path.AddRectangle(r);
                else
                {
                    if ((spots & TopLeft) != 0) path.AddArc(r.X, r.Y, dx, dy, 180, 90); else path.AddLine(r.X, r.Y, r.X, r.Y);
                    if ((spots & TopRight) != 0) path.AddArc(r.Right - dx, r.Y, dx, dy, 270, 90); else path.AddLine(r.Right, r.Y, r.Right, r.Y);
                    if ((spots & BottomRight) != 0) path.AddArc(r.Right - dx, r.Bottom - dy, dx, dy, 0, 90); else path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
                    if ((spots & BottomLeft) != 0) path.AddArc(r.X, r.Bottom - dy, dx, dy, 90, 90); else path.AddLine(r.X, r.Bottom, r.X, r.Bottom);
                    path.CloseFigure();
                }
                PaintPath(g, path);
            }
        }
    }

    /// <summary>An image looked up by Name in the ResourceManager; nothing is painted when it cannot be found.</summary>
    [Serializable]
    public class GoImage : GoObject
    {
        [NonSerialized]
        private ResourceManager myResourceManager;
        private string myName;
        [NonSerialized]
        private Image myImage;

        public ResourceManager ResourceManager
        {
            get { return myResourceManager; }
            set { myResourceManager = value; myImage = null; }
        }

        public string Name
        {
            get { return myName; }
            set
            {
                myName = value;
                myImage = null;
                Image img = LoadImage();
                if (img != null && Width == 0 && Height == 0) Size = img.Size;
            }
        }

        private Image LoadImage()
        {
            if (myImage == null && myResourceManager != null && myName != null)
            {
                try { myImage = myResourceManager.GetObject(myName) as Image; }
                catch (Exception) { myImage = null; }
            }
            return myImage;
        }

        public override void Paint(Graphics g, GoView view)
        {
            Image img = LoadImage();
            if (img != null) g.DrawImage(img, Bounds);
        }
    }

    /// <summary>
    /// A text whose size is measured from its font; when the text changes the Alignment spot stays
    /// where it was. Only an Editable text can be edited in place (double-click in a GoView).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GoText : GoObject
    {
        /// <summary>
        /// The font here is fixed to the system default face and size, in a plain or a bold
        /// variant; the library's GoText lets the face and size be set through FamilyName and
        /// FontSize.
        /// </summary>
        private static readonly Font ourFont = SystemFonts.DefaultFont;
        private static readonly Font ourBoldFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
        private static Graphics ourMeasure;

        private string myText = "";
        private int myAlignment = TopLeft;
        private bool myBold;
        private bool myMultiline;

        public GoText()
        {
            Editable = false;
            Recalculate();
        }

        public string Text
        {
            get { return myText; }
            set
            {
                if (value == null) value = "";
                if (value == myText) return;
                string old = myText;
                myText = value;
                Changed(ChangedProperty, 0, old, NullRect, 0, value, NullRect);
                Recalculate();
            }
        }

        public int Alignment
        {
            get { return myAlignment; }
            set { myAlignment = value; Changed(ChangedProperty, 0, null, NullRect, 0, null, NullRect); }
        }

        public bool Bold
        {
            get { return myBold; }
            set { if (myBold != value) { myBold = value; Recalculate(); } }
        }

        public bool Multiline
        {
            get { return myMultiline; }
            set { if (myMultiline != value) { myMultiline = value; Recalculate(); } }
        }

        [Browsable(false)]
        public Font Font { get { return myBold ? ourBoldFont : ourFont; } }

        private string Shown { get { return myMultiline ? myText : myText.Replace("\r", "").Replace('\n', ' '); } }

        private static StringFormat MakeFormat(int alignment)
        {
            StringFormat f = (StringFormat)StringFormat.GenericTypographic.Clone();
            float fx = SpotFraction(alignment).X;
            f.Alignment = fx == 0 ? StringAlignment.Near : fx == 1 ? StringAlignment.Far : StringAlignment.Center;
            // Text never wraps in this stub, so a long string gives one wide line; the library's
            // GoText can wrap at a width when its Wrapping property is set.
            f.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
            return f;
        }

        private void Recalculate()
        {
            if (ourMeasure == null) ourMeasure = Graphics.FromImage(new Bitmap(1, 1));
            SizeF s;
            using (StringFormat f = MakeFormat(TopLeft))
                s = ourMeasure.MeasureString(myText.Length == 0 ? " " : Shown, Font, new PointF(0, 0), f);
            SizeF size = new SizeF(myText.Length == 0 ? 0 : (float)Math.Ceiling(s.Width) + 2, (float)Math.Ceiling(s.Height));
            PointF keep = GetSpotLocation(myAlignment);
            PointF fr = SpotFraction(myAlignment);
            Bounds = new RectangleF(keep.X - fr.X * size.Width, keep.Y - fr.Y * size.Height, size.Width, size.Height);
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (myText.Length == 0) return;
            RectangleF r = Bounds;
            r.Width += 2;
            // The text is always painted in black here, whereas the library's GoText paints with
            // its TextColor property.
            using (StringFormat f = MakeFormat(myAlignment))
                g.DrawString(Shown, Font, Brushes.Black, r, f);
        }
    }

    [Serializable]
    public class GoGeneralNodePortLabel : GoText
    {
    }

    /// <summary>
    /// A connection point. Links register here when their FromPort/ToPort is set; Links holds the
    /// outermost link object (a GoLabeledLink rather than its RealLink).
    /// </summary>
    [Serializable]
    public class GoPort : GoShape, IGoPort, IHasPartID
    {
        private List<IGoLink> myLinks = new List<IGoLink>();

        public GoPort()
        {
            Size = new SizeF(8, 8);
            BrushColor = Color.Black;
        }

        public int PartID { get; set; }
        public GoPortStyle Style { get; set; } = GoPortStyle.Ellipse;
        public bool IsValidFrom { get; set; } = true;
        public bool IsValidTo { get; set; } = true;
        /// <summary>The spot where links leave (FromSpot) or arrive (ToSpot).</summary>
        public int FromSpot { get; set; } = Middle;
        public int ToSpot { get; set; } = Middle;

        public GoObject GoObject { get { return this; } }

        public GoPortLinkEnumerator Links { get { return new GoPortLinkEnumerator(myLinks); } }

        public int LinksCount { get { return myLinks.Count; } }

        internal void AddLink(IGoLink link)
        {
            if (!myLinks.Contains(link)) myLinks.Add(link);
        }

        internal void RemoveLink(IGoLink link)
        {
            myLinks.Remove(link);
        }

        internal override void OnBoundsChanged(RectangleF old)
        {
            foreach (IGoLink l in myLinks.ToArray())
            {
                GoLink real = GoLink.RealOf(l);
                if (real != null) real.Reroute();
            }
        }

        internal override bool ContainsPoint(PointF p)
        {
            RectangleF r = Bounds;
            r.Inflate(3, 3);
            return r.Contains(p);
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF r = Bounds;
            using (GraphicsPath path = new GraphicsPath())
            {
                if (Style == GoPortStyle.Diamond)
                    path.AddPolygon(new PointF[] {
                        new PointF(r.X + r.Width / 2, r.Y), new PointF(r.Right, r.Y + r.Height / 2),
                        new PointF(r.X + r.Width / 2, r.Bottom), new PointF(r.X, r.Y + r.Height / 2) });
                else
                    path.AddEllipse(r);
                PaintPath(g, path);
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoPort copy = (GoPort)base.CopyObject(env);
            copy.myLinks = new List<IGoLink>();
            return copy;
        }
    }

    /// <summary>A port of a GoGeneralNode: on the left (input) or right side, with an optional label showing its Name.</summary>
    [Serializable]
    public class GoGeneralNodePort : GoPort
    {
        private string myName = "";
        private bool myLeftSide;

        public string Name
        {
            get { return myName; }
            set
            {
                myName = value ?? "";
                if (Label != null) Label.Text = myName;
            }
        }

        /// <summary>Setting it also points FromSpot/ToSpot at the node's outside edge.</summary>
        public bool LeftSide
        {
            get { return myLeftSide; }
            set
            {
                myLeftSide = value;
                FromSpot = ToSpot = value ? MiddleLeft : MiddleRight;
            }
        }

        public GoGeneralNodePortLabel Label { get; set; }

        /// <summary>The vertical room the port and its label take in the node's port column.</summary>
        public float PortAndLabelHeight
        {
            get { return Math.Max(Height, Label != null ? Label.Height : 0) + 2; }
        }
    }

    /// <summary>The links at a port: foreach gives each IGoLink; First is the first one or null.</summary>
    public class GoPortLinkEnumerator : IEnumerable<IGoLink>
    {
        private readonly IGoLink[] myLinks;

        internal GoPortLinkEnumerator(List<IGoLink> links) { myLinks = links.ToArray(); }

        public IGoLink First { get { return myLinks.Length > 0 ? myLinks[0] : null; } }

        public int Count { get { return myLinks.Length; } }

        public IEnumerator<IGoLink> GetEnumerator() { return ((IEnumerable<IGoLink>)myLinks).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A clickable box; a single click raises Action.</summary>
    [Serializable]
    public class GoButton : GoRectangle
    {
        /// <summary>
        /// In this stub a button is a single filled rectangle with no caption; the library's
        /// GoButton is a group made of background, icon and label parts.
        /// </summary>
        public GoButton()
        {
            Size = new SizeF(12, 12);
            BrushColor = Color.LightGray;
        }

        public event GoInputEventHandler Action;

        public override bool OnSingleClick(GoInputEventArgs evt, GoView view)
        {
            GoInputEventHandler a = Action;
            if (a == null) return false;
            a(this, evt);
            return true;
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoButton copy = (GoButton)base.CopyObject(env);
            copy.Action = null;
            return copy;
        }
    }
}
