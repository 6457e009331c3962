// Stand-in for Northwoods GoDiagram (not the real library): the base diagram object (bounds, spots,
// parent/document links, change notification, copying) and the small shared types around it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    /// <summary>
    /// A diagram object with a rectangle in document coordinates. Position is the top-left corner,
    /// Location equals Position in this stand-in, Center is the middle.
    /// </summary>
    [Serializable]
    public class GoObject
    {
        // Spot values are bit flags: the editor passes 6 (top corners) and 24 (bottom corners) as
        // RoundedCornerSpots and 32 (top) as the gradient start spot.
        public const int NoSpot = 0;
        public const int Middle = 1;
        public const int TopLeft = 2;
        public const int TopRight = 4;
        public const int BottomRight = 8;
        public const int BottomLeft = 16;
        public const int TopCenter = 32;
        public const int MiddleRight = 64;
        public const int BottomCenter = 128;
        public const int MiddleLeft = 256;

        public static readonly RectangleF NullRect = RectangleF.Empty;

        internal const int ChangedBounds = 1001;
        internal const int ChangedProperty = 1002;

        private RectangleF myBounds;
        private GoGroup myParent;
        private GoLayer myLayer;
        private bool myVisible = true;
        private bool mySelectable = true;
        private bool myEditable = true;
        private bool myResizable = true;
        private bool myAutoRescales = true;
        private int myUserFlags;

        public RectangleF Bounds
        {
            get { return myBounds; }
            set { SetBounds(value, true); }
        }

        public PointF Position
        {
            get { return myBounds.Location; }
            set { Bounds = new RectangleF(value, myBounds.Size); }
        }

        public PointF Location
        {
            get { return Position; }
            set { Position = value; }
        }

        public PointF Center
        {
            get { return GetSpotLocation(Middle); }
            set { SetSpotLocation(Middle, value); }
        }

        public SizeF Size
        {
            get { return myBounds.Size; }
            set { Bounds = new RectangleF(myBounds.Location, value); }
        }

        public float Width
        {
            get { return myBounds.Width; }
            set { Size = new SizeF(value, myBounds.Height); }
        }

        public float Height
        {
            get { return myBounds.Height; }
            set { Size = new SizeF(myBounds.Width, value); }
        }

        public float Left
        {
            get { return myBounds.X; }
            set { Position = new PointF(value, myBounds.Y); }
        }

        public float Top
        {
            get { return myBounds.Y; }
            set { Position = new PointF(myBounds.X, value); }
        }

        public float Right
        {
            get { return myBounds.Right; }
            set { Left = value - myBounds.Width; }
        }

        public bool Visible
        {
            get { return myVisible; }
            set { if (myVisible != value) { myVisible = value; Changed(ChangedProperty, 0, null, NullRect, 0, null, NullRect); } }
        }

        /// <summary>
        /// Selectable, Editable and Resizable only store the flag in this stub and report no change
        /// to the document, whereas the library's GoObject setters report each such property change
        /// through Changed.
        /// </summary>
        public bool Selectable { get { return mySelectable; } set { mySelectable = value; } }
        public bool Editable { get { return myEditable; } set { myEditable = value; } }
        public bool Resizable { get { return myResizable; } set { myResizable = value; } }
        /// <summary>When false, a group that is resized keeps this child's size (it is only moved).</summary>
        public bool AutoRescales { get { return myAutoRescales; } set { myAutoRescales = value; } }

        public int UserFlags
        {
            get { return myUserFlags; }
            set { if (myUserFlags != value) { int old = myUserFlags; myUserFlags = value; Changed(ChangedProperty, old, null, NullRect, value, null, NullRect); } }
        }

        public GoGroup Parent { get { return myParent; } internal set { myParent = value; } }
        public GoLayer Layer { get { return myLayer; } }
        public GoDocument Document { get { return myLayer != null ? myLayer.Document : null; } }

        /// <summary>The nearest ancestor-or-self that is a GoNode, else the top-level object.</summary>
        public GoObject ParentNode
        {
            get
            {
                GoObject o = this;
                while (!(o is GoNode) && o.Parent != null)
                    o = o.Parent;
                return o;
            }
        }

        internal GoObject TopLevelObject
        {
            get { GoObject o = this; while (o.Parent != null) o = o.Parent; return o; }
        }

        public virtual GoObject SelectionObject { get { return this; } }

        internal static PointF SpotFraction(int spot)
        {
            switch (spot)
            {
                case TopLeft: return new PointF(0, 0);
                case TopCenter: return new PointF(0.5f, 0);
                case TopRight: return new PointF(1, 0);
                case MiddleLeft: return new PointF(0, 0.5f);
                case MiddleRight: return new PointF(1, 0.5f);
                case BottomLeft: return new PointF(0, 1);
                case BottomCenter: return new PointF(0.5f, 1);
                case BottomRight: return new PointF(1, 1);
                default: return new PointF(0.5f, 0.5f);
            }
        }

        public PointF GetSpotLocation(int spot)
        {
            PointF f = SpotFraction(spot);
            return new PointF(myBounds.X + f.X * myBounds.Width, myBounds.Y + f.Y * myBounds.Height);
        }

        /// <summary>Moves this object so that its spot lies at p.</summary>
        public void SetSpotLocation(int spot, PointF p)
        {
            PointF s = GetSpotLocation(spot);
            Position = new PointF(myBounds.X + p.X - s.X, myBounds.Y + p.Y - s.Y);
        }

        public void SetSpotLocation(int spot, GoObject obj, int otherSpot)
        {
            SetSpotLocation(spot, obj.GetSpotLocation(otherSpot));
        }

        public void SetSpotLocation(int spot, GoObject obj, int otherSpot, float dx, float dy)
        {
            PointF p = obj.GetSpotLocation(otherSpot);
            SetSpotLocation(spot, new PointF(p.X + dx, p.Y + dy));
        }

        /// <summary>
        /// fromOutside: the bounds were assigned (groups move/rescale their children, strokes their
        /// points); otherwise the object recomputed them from its own parts.
        /// </summary>
        internal void SetBounds(RectangleF r, bool fromOutside)
        {
            if (r == myBounds) return;
            RectangleF old = myBounds;
            myBounds = r;
            if (fromOutside) OnBoundsChanged(old);
            Changed(ChangedBounds, 0, null, old, 0, null, myBounds);
            if (myParent != null) myParent.ChildBoundsChanged(this, old);
        }

        internal void SetBoundsQuiet(RectangleF r) { myBounds = r; }

        internal virtual void OnBoundsChanged(RectangleF old) { }

        internal virtual bool ContainsPoint(PointF p)
        {
            return p.X >= myBounds.Left && p.X <= myBounds.Right && p.Y >= myBounds.Top && p.Y <= myBounds.Bottom;
        }

        internal void SetLayer(GoLayer layer) { myLayer = layer; }

        internal void RaiseLayerChanged(GoLayer oldlayer, GoLayer newlayer, GoObject mainobj)
        {
            OnLayerChanged(oldlayer, newlayer, mainobj);
        }

        /// <summary>Called for an object and each of its parts when its top-level object enters or leaves a document layer.</summary>
        protected virtual void OnLayerChanged(GoLayer oldlayer, GoLayer newlayer, GoObject mainobj) { }

        public virtual void Paint(Graphics g, GoView view) { }

        public virtual RectangleF ExpandPaintBounds(RectangleF rect, GoView view) { return rect; }

        public virtual void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            Location = newLoc;
        }

        public virtual GoContextMenu GetContextMenu(GoView view) { return null; }

        public virtual bool OnSingleClick(GoInputEventArgs evt, GoView view) { return false; }

        /// <summary>Reports a change of this object to its document (marks it modified, repaints views).</summary>
        public virtual void Changed(int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            GoDocument doc = Document;
            if (doc != null)
                doc.RaiseChanged(GoDocument.ChangedObject, subhint, this, oldI, oldVal, oldRect, newI, newVal, newRect);
        }

        /// <summary>Applies the old (undo) or new value of a change; the base knows only bounds.</summary>
        public virtual void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e.SubHint == ChangedBounds)
                Bounds = undo ? e.OldRect : e.NewRect;
        }

        /// <summary>Shallow copy of this object, not in any group or document; groups copy their parts.</summary>
        public virtual GoObject CopyObject(GoCopyDictionary env)
        {
            GoObject copy = (GoObject)MemberwiseClone();
            copy.myParent = null;
            copy.myLayer = null;
            env[this] = copy;
            return copy;
        }
    }

    public interface IGoPort
    {
        GoObject GoObject { get; }
    }

    public interface IGoNode
    {
        GoObject GoObject { get; }
    }

    /// <summary>
    /// The library's IGoLink declares more members than these (it also carries the graph-part
    /// members such as UserFlags and UserObject); this stub keeps only the ports, nodes and
    /// GoObject.
    /// </summary>
    public interface IGoLink
    {
        GoObject GoObject { get; }
        IGoPort FromPort { get; set; }
        IGoPort ToPort { get; set; }
        IGoNode FromNode { get; }
        IGoNode ToNode { get; }
    }

    internal interface IHasPartID
    {
        int PartID { get; set; }
    }

    /// <summary>
    /// The library's GoPortStyle has many more shapes (such as None, Object, Rectangle and
    /// Triangle); this stub keeps only Ellipse and Diamond, and Paint draws every style other than
    /// Diamond as an ellipse.
    /// </summary>
    public enum GoPortStyle { Ellipse, Diamond }

    /// <summary>
    /// Only Line exists in this stub; the library's GoStrokeStyle also offers Bezier and
    /// rounded-line styles.
    /// </summary>
    public enum GoStrokeStyle { Line }

    public enum GoStrokeArrowheadStyle { Polygon, Circle, Cross, Slash, BackSlash }

    /// <summary>Maps originals to their copies during one copy operation.</summary>
    public class GoCopyDictionary
    {
        private readonly Dictionary<GoObject, GoObject> myMap = new Dictionary<GoObject, GoObject>();

        internal GoObject this[GoObject original]
        {
            get { return Find(original); }
            set { myMap[original] = value; }
        }

        internal GoObject Find(GoObject original)
        {
            GoObject copy;
            return original != null && myMap.TryGetValue(original, out copy) ? copy : null;
        }
    }

    /// <summary>No undo history is kept in this stand-in.</summary>
    [Serializable]
    public class GoUndoManager
    {
    }

    public class GoChangedEventArgs : EventArgs
    {
        public GoChangedEventArgs(int hint, int subhint, object obj, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            Hint = hint; SubHint = subhint; Object = obj;
            OldInt = oldI; OldValue = oldVal; OldRect = oldRect;
            NewInt = newI; NewValue = newVal; NewRect = newRect;
        }

        public int Hint { get; private set; }
        public int SubHint { get; private set; }
        public object Object { get; private set; }
        public int OldInt { get; private set; }
        public object OldValue { get; private set; }
        public RectangleF OldRect { get; private set; }
        public int NewInt { get; private set; }
        public object NewValue { get; private set; }
        public RectangleF NewRect { get; private set; }

        public object GetValue(bool undo) { return undo ? OldValue : NewValue; }
    }

    public class GoInputEventArgs : EventArgs
    {
        public PointF DocPoint { get; set; }
        public Point ViewPoint { get; set; }
        public MouseButtons Buttons { get; set; }
        public Keys Modifiers { get; set; }
    }

    public class GoObjectEventArgs : GoInputEventArgs
    {
        public GoObjectEventArgs(GoObject obj, GoInputEventArgs evt)
        {
            GoObject = obj;
            if (evt != null) { DocPoint = evt.DocPoint; ViewPoint = evt.ViewPoint; Buttons = evt.Buttons; Modifiers = evt.Modifiers; }
        }

        public GoObject GoObject { get; private set; }
    }

    public class GoObjectEnterLeaveEventArgs : GoInputEventArgs
    {
        public GoObjectEnterLeaveEventArgs(GoObject from, GoObject to, GoInputEventArgs evt)
        {
            From = from;
            To = to;
            if (evt != null) { DocPoint = evt.DocPoint; ViewPoint = evt.ViewPoint; Buttons = evt.Buttons; Modifiers = evt.Modifiers; }
        }

        public GoObject From { get; private set; }
        public GoObject To { get; private set; }
    }

    public delegate void GoInputEventHandler(object sender, GoInputEventArgs e);
    public delegate void GoObjectEventHandler(object sender, GoObjectEventArgs e);
    public delegate void GoObjectEnterLeaveEventHandler(object sender, GoObjectEnterLeaveEventArgs e);
}
