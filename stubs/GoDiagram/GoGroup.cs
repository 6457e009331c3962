// Stand-in for Northwoods GoDiagram (not the real library): groups of objects, the stacking list
// group, nodes, the general node with left/right ports and top/bottom labels, and comments.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;

namespace Northwoods.Go
{
    /// <summary>
    /// An object made of child objects. Its bounds are the union of the children's; moving it moves
    /// the children, resizing it rescales them. LayoutChildren runs after a child is added, removed
    /// or changes its bounds.
    /// </summary>
    [Serializable]
    public class GoGroup : GoObject, IEnumerable<GoObject>
    {
        private List<GoObject> myChildren = new List<GoObject>();
        private bool myLayingOut;
        private bool myRelayout;
        private bool myTransforming;
        internal bool Initializing;

        public int Count { get { return myChildren.Count; } }

        public GoObject this[int index] { get { return myChildren[index]; } }

        public void Add(GoObject obj)
        {
            Insert(myChildren.Count, obj);
        }

        public void Insert(int index, GoObject obj)
        {
            if (obj == null || obj == this) return;
            if (obj.Parent != null) obj.Parent.Remove(obj);
            else if (obj.Document != null) obj.Document.Remove(obj);
            myChildren.Insert(Math.Max(0, Math.Min(index, myChildren.Count)), obj);
            obj.Parent = this;
            if (Layer != null) Document.Attach(obj, Layer, TopLevelObject);
            Changed(ChangedProperty, 0, null, NullRect, 0, obj, NullRect);
            ChildrenChanged(obj);
        }

        /// <summary>Removing an object that is not a child does nothing.</summary>
        public void Remove(GoObject obj)
        {
            if (obj == null || obj.Parent != this) return;
            if (Layer != null) Document.Detach(obj, Layer, TopLevelObject);
            myChildren.Remove(obj);
            obj.Parent = null;
            Changed(ChangedProperty, 0, obj, NullRect, 0, null, NullRect);
            ChildrenChanged(obj);
        }

        public IEnumerator<GoObject> GetEnumerator()
        {
            return new List<GoObject>(myChildren).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Positions the children; the base does nothing.</summary>
        public virtual void LayoutChildren(GoObject childchanged) { }

        private void ChildrenChanged(GoObject child)
        {
            if (Initializing) return;
            if (myLayingOut) { myRelayout = true; return; }
            RunLayout(child);
        }

        /// <summary>
        /// Runs LayoutChildren, again (at most twice more) when it changed the size of a child, for
        /// instance a nested group that restacked itself; then recomputes the bounds.
        /// </summary>
        internal void RunLayout(GoObject child)
        {
            for (int pass = 0; pass < 3; pass++)
            {
                myLayingOut = true;
                myRelayout = false;
                try { LayoutChildren(child); }
                finally { myLayingOut = false; }
                if (!myRelayout) break;
            }
            UpdateBounds();
        }

        internal void ChildBoundsChanged(GoObject child, RectangleF old)
        {
            if (myTransforming || Initializing) return;
            if (myLayingOut) { if (old.Size != child.Size) myRelayout = true; return; }
            RunLayout(child);
        }

        internal void UpdateBounds()
        {
            SetBounds(ComputeBounds(), false);
        }

        /// <summary>Union of the children, leaving out empty ones (such as an empty group).</summary>
        internal virtual RectangleF ComputeBounds()
        {
            bool any = false;
            RectangleF u = Bounds;
            foreach (GoObject c in myChildren)
            {
                RectangleF b = c.Bounds;
                if (b.Width == 0 && b.Height == 0) continue;
                u = any ? RectangleF.Union(u, b) : b;
                any = true;
            }
            return any ? u : new RectangleF(Bounds.Location, SizeF.Empty);
        }

        internal override void OnBoundsChanged(RectangleF old)
        {
            RectangleF now = Bounds;
            bool rescale = old.Size != now.Size && myChildren.Count > 0;
            float sx = rescale && old.Width > 0 ? now.Width / old.Width : 1;
            float sy = rescale && old.Height > 0 ? now.Height / old.Height : 1;
            myTransforming = true;
            try
            {
                foreach (GoObject c in myChildren)
                {
                    RectangleF b = c.Bounds;
                    float x = now.X + (b.X - old.X) * sx;
                    float y = now.Y + (b.Y - old.Y) * sy;
                    c.Bounds = c.AutoRescales ? new RectangleF(x, y, b.Width * sx, b.Height * sy) : new RectangleF(x, y, b.Width, b.Height);
                }
            }
            finally { myTransforming = false; }
            if (rescale) RunLayout(null);
            else if (myChildren.Count > 0) SetBoundsQuiet(ComputeBounds());
        }

        public override void Paint(Graphics g, GoView view)
        {
            foreach (GoObject c in myChildren)
                if (c.Visible) c.Paint(g, view);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoGroup copy = (GoGroup)base.CopyObject(env);
            copy.myChildren = new List<GoObject>();
            foreach (GoObject c in myChildren)
            {
                GoObject cc = c.CopyObject(env);
                cc.Parent = copy;
                copy.myChildren.Add(cc);
            }
            return copy;
        }
    }

    /// <summary>Stacks its children top to bottom, left-aligned, inside the margins.</summary>
    [Serializable]
    public class GoListGroup : GoGroup
    {
        public SizeF TopLeftMargin { get; set; }
        public SizeF BottomRightMargin { get; set; }

        /// <summary>
        /// Children are stacked only vertically, with no gap between them, and always left-aligned;
        /// GoDiagram's GoListGroup also has Orientation, Spacing and Alignment properties, which
        /// this stub lacks.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            float x = Left + TopLeftMargin.Width;
            float y = Top + TopLeftMargin.Height;
            foreach (GoObject c in this)
            {
                if (!c.Visible) continue;
                c.Position = new PointF(x, y);
                y += c.Height;
            }
        }

        internal override RectangleF ComputeBounds()
        {
            RectangleF r = base.ComputeBounds();
            if (Count == 0) return r;
            return new RectangleF(r.X - TopLeftMargin.Width, r.Y - TopLeftMargin.Height,
                r.Width + TopLeftMargin.Width + BottomRightMargin.Width, r.Height + TopLeftMargin.Height + BottomRightMargin.Height);
        }
    }

    /// <summary>A group that links connect to through its ports.</summary>
    [Serializable]
    public class GoNode : GoGroup, IGoNode, IHasPartID
    {
        public int PartID { get; set; }

        public GoObject GoObject { get { return this; } }

        /// <summary>The node's display name; see GoGeneralNode.</summary>
        public virtual string Text { get { return ""; } }

        /// <summary>The port children, in child order (a snapshot, so the node may change while enumerating).</summary>
        public IEnumerable<IGoPort> Ports
        {
            get
            {
                List<IGoPort> ports = new List<IGoPort>();
                foreach (GoObject c in this)
                    if (c is IGoPort) ports.Add((IGoPort)c);
                return ports;
            }
        }
    }

    /// <summary>
    /// A node built by Initialize as: [0] the icon from CreateIcon, then TopLabel and BottomLabel
    /// (when their text is not null), then each port from CreatePort followed by its label from
    /// CreatePortLabel, inputs (left side) first. The left/right port lists are read from the
    /// current children, so ports may be replaced after Initialize.
    /// </summary>
    [Serializable]
    public class GoGeneralNode : GoNode
    {
        private GoObject myIcon;
        private GoText myTopLabel;
        private GoText myBottomLabel;

        public int LeftPortsAlignment { get; set; } = Middle;
        public int RightPortsAlignment { get; set; } = Middle;
        public bool LeftPortLabelsInside { get; set; }
        public bool RightPortLabelsInside { get; set; }
        public float LeftPortsLabelSpacing { get; set; } = 2;
        public float RightPortsLabelSpacing { get; set; } = 2;

        public GoObject Icon { get { return myIcon; } }
        public virtual GoImage Image { get { return myIcon as GoImage; } }
        public GoText TopLabel { get { return myTopLabel; } }
        public GoText BottomLabel { get { return myBottomLabel; } }

        /// <summary>The bottom label's text when there is a bottom label, else the top label's.</summary>
        public override string Text
        {
            get
            {
                if (myBottomLabel != null) return myBottomLabel.Text;
                return myTopLabel != null ? myTopLabel.Text : "";
            }
        }

        /// <summary>Replaces all children with a freshly built icon, labels and ports.</summary>
        public void Initialize(ResourceManager res, string iconname, string toplabel, string bottomlabel, int numinports, int numoutports)
        {
            Initializing = true;
            try
            {
                foreach (GoObject c in this) Remove(c);
                myIcon = CreateIcon(res, iconname);
                if (myIcon != null) Add(myIcon);
                myTopLabel = toplabel != null ? MakeLabel(toplabel) : null;
                if (myTopLabel != null) Add(myTopLabel);
                myBottomLabel = bottomlabel != null ? MakeLabel(bottomlabel) : null;
                if (myBottomLabel != null) Add(myBottomLabel);
                for (int i = 0; i < numinports; i++) AddPort(true);
                for (int i = 0; i < numoutports; i++) AddPort(false);
            }
            finally { Initializing = false; }
            RunLayout(null);
        }

        private static GoText MakeLabel(string text)
        {
            return new GoText() { Alignment = Middle, Text = text, Selectable = false };
        }

        private void AddPort(bool input)
        {
            GoGeneralNodePort port = CreatePort(input);
            if (port == null) return;
            port.LeftSide = input;
            GoGeneralNodePortLabel label = CreatePortLabel(input);
            port.Label = label;
            Add(port);
            if (label != null) Add(label);
        }

        protected virtual GoObject CreateIcon(ResourceManager res, string iconname)
        {
            if (iconname != null)
                return new GoImage() { ResourceManager = res, Name = iconname, Selectable = false };
            return new GoRectangle() { Size = new SizeF(40, 40), Selectable = false, BrushColor = Color.White };
        }

        protected virtual GoGeneralNodePort CreatePort(bool input)
        {
            return new GoGeneralNodePort();
        }

        protected virtual GoGeneralNodePortLabel CreatePortLabel(bool input)
        {
            return new GoGeneralNodePortLabel();
        }

        private List<GoGeneralNodePort> SidePorts(bool left)
        {
            List<GoGeneralNodePort> list = new List<GoGeneralNodePort>();
            foreach (GoObject c in this)
            {
                GoGeneralNodePort p = c as GoGeneralNodePort;
                if (p != null && p.LeftSide == left) list.Add(p);
            }
            return list;
        }

        public int LeftPortsCount { get { return SidePorts(true).Count; } }
        public int RightPortsCount { get { return SidePorts(false).Count; } }

        public GoGeneralNodePort GetLeftPort(int i)
        {
            List<GoGeneralNodePort> l = SidePorts(true);
            return i >= 0 && i < l.Count ? l[i] : null;
        }

        public GoGeneralNodePort GetRightPort(int i)
        {
            List<GoGeneralNodePort> l = SidePorts(false);
            return i >= 0 && i < l.Count ? l[i] : null;
        }

        /// <summary>
        /// Ports stand just outside the icon's left/right edge, stacked by PortAndLabelHeight and
        /// aligned by Left/RightPortsAlignment; their labels sit inside or outside the icon; the top
        /// label goes above the icon, the bottom label below it.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            GoObject icon = myIcon;
            if (icon == null || icon.Parent != this) return;
            LayoutPorts(true, icon.Bounds);
            LayoutPorts(false, icon.Bounds);
            if (myTopLabel != null && myTopLabel.Parent == this)
                myTopLabel.SetSpotLocation(BottomCenter, icon, TopCenter);
            if (myBottomLabel != null && myBottomLabel.Parent == this)
                myBottomLabel.SetSpotLocation(TopCenter, icon, BottomCenter);
        }

        private void LayoutPorts(bool left, RectangleF ib)
        {
            List<GoGeneralNodePort> ports = SidePorts(left);
            float total = 0;
            foreach (GoGeneralNodePort p in ports)
                if (p.Visible) total += p.PortAndLabelHeight;
            float fy = SpotFraction(left ? LeftPortsAlignment : RightPortsAlignment).Y;
            float y = ib.Top + (ib.Height - total) * fy;
            bool inside = left ? LeftPortLabelsInside : RightPortLabelsInside;
            float spacing = left ? LeftPortsLabelSpacing : RightPortsLabelSpacing;
            foreach (GoGeneralNodePort p in ports)
            {
                if (!p.Visible) continue;
                float h = p.PortAndLabelHeight;
                float cy = y + h / 2;
                if (left) p.SetSpotLocation(MiddleRight, new PointF(ib.Left, cy));
                else p.SetSpotLocation(MiddleLeft, new PointF(ib.Right, cy));
                GoText label = p.Label;
                if (label != null && label.Parent == this)
                {
                    if (left && inside) label.SetSpotLocation(MiddleLeft, new PointF(ib.Left + spacing, cy));
                    else if (left) label.SetSpotLocation(MiddleRight, new PointF(p.Left - spacing, cy));
                    else if (inside) label.SetSpotLocation(MiddleRight, new PointF(ib.Right - spacing, cy));
                    else label.SetSpotLocation(MiddleLeft, new PointF(p.Right + spacing, cy));
                }
                y += h;
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoGeneralNode copy = (GoGeneralNode)base.CopyObject(env);
            copy.myIcon = env.Find(myIcon);
            copy.myTopLabel = env.Find(myTopLabel) as GoText;
            copy.myBottomLabel = env.Find(myBottomLabel) as GoText;
            foreach (GoObject c in copy)
            {
                GoGeneralNodePort p = c as GoGeneralNodePort;
                if (p != null) p.Label = env.Find(p.Label) as GoGeneralNodePortLabel;
            }
            return copy;
        }
    }

    /// <summary>A note: a multi-line label on a pale background.</summary>
    [Serializable]
    public class GoComment : GoGroup
    {
        private GoRectangle myBackground;
        private GoText myLabel;

        public GoComment()
        {
            Initializing = true;
            myBackground = new GoRectangle() { Selectable = false, BrushColor = Color.LightYellow, PenColor = Color.DarkGray };
            myLabel = new GoText() { Selectable = false, Multiline = true };
            Add(myBackground);
            Add(myLabel);
            Initializing = false;
            RunLayout(null);
        }

        public GoText Label { get { return myLabel; } }

        public string Text
        {
            get { return myLabel.Text; }
            set { myLabel.Text = value; }
        }

        public override void LayoutChildren(GoObject childchanged)
        {
            RectangleF r = myLabel.Bounds;
            r.Inflate(4, 4);
            myBackground.Bounds = r;
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoComment copy = (GoComment)base.CopyObject(env);
            copy.myBackground = (GoRectangle)env.Find(myBackground);
            copy.myLabel = (GoText)env.Find(myLabel);
            return copy;
        }
    }
}
