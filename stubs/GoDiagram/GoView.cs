// Stand-in for Northwoods GoDiagram (not the real library): the view control (painting, selection,
// moving, drawing new links, context menus, in-place text editing, copy/cut/paste/delete).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Northwoods.Go
{
    /// <summary>
    /// Shows a GoDocument. Left click selects the outermost selectable object under the mouse and
    /// raises ObjectSingleClicked with the innermost one; dragging moves the selection; dragging
    /// from a port (IsValidFrom) to another port (IsValidTo) adds a new NewLinkClass link; right
    /// click shows the context menu of the object or its nearest parent that has one; double click
    /// edits an Editable GoText. Keys: Ctrl+C/X/V, Delete, arrows. Wheel scrolls, Ctrl+wheel zooms.
    /// </summary>
    public class GoView : Control
    {
        /// <summary>
        /// The stub keeps copies in a list shared by the whole process. GoDiagram's view copies and
        /// pastes through the Windows clipboard in the document's DataFormat, but nothing copied
        /// here ever reaches another process or application.
        /// </summary>
        private static List<GoObject> ourClipboard = new List<GoObject>();

        private GoDocument myDocument;
        private readonly GoSelection mySelection;
        private float myScale = 1;
        private PointF myOrigin;

        private bool myDown;
        private bool myDragging;
        private bool myMoving;
        private Point myDownPoint;
        private PointF myLastDoc;
        private GoObject myDownHit;
        private GoPort myLinkFrom;
        private GoObject myHover;
        private TextBox myEditor;
        private GoText myEditedText;

        public GoView()
        {
            // The stub shows no scroll bars, unlike GoDiagram's view, which shows them by default.
            // Here the visible area changes only through the mouse wheel, DocPosition or
            // RescaleWithCenter.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            mySelection = new GoSelection(this);
            Document = CreateDocument();
        }

        /// <summary>Makes the view's first document; override to supply a GoDocument subclass.</summary>
        protected virtual GoDocument CreateDocument()
        {
            return new GoDocument();
        }

        public GoDocument Document
        {
            get { return myDocument; }
            set
            {
                if (myDocument != null) myDocument.DocumentChanged -= OnDocumentChanged;
                myDocument = value;
                mySelection.Clear();
                myHover = null;
                if (myDocument != null) myDocument.DocumentChanged += OnDocumentChanged;
                Invalidate();
            }
        }

        private void OnDocumentChanged(object sender, GoChangedEventArgs e)
        {
            if (e.Hint == GoDocument.RemovedObject) mySelection.Remove(e.Object as GoObject);
            Invalidate();
        }

        public GoSelection Selection { get { return mySelection; } }

        /// <summary>The class of links drawn by the user: a GoLink or GoLabeledLink type with a parameterless constructor.</summary>
        public Type NewLinkClass { get; set; } = typeof(GoLink);

        public float DocScale
        {
            get { return myScale; }
            set { myScale = Math.Max(0.05f, value); Invalidate(); }
        }

        /// <summary>The document point shown at the view's top-left corner.</summary>
        public PointF DocPosition
        {
            get { return myOrigin; }
            set { myOrigin = value; Invalidate(); }
        }

        public float ArrowMoveLarge { get; set; } = 10;
        public float ArrowMoveSmall { get; set; } = 1;
        /// <summary>Accepted for compatibility; objects always move while dragging.</summary>
        public bool DragsRealtime { get; set; } = true;
        public bool IsEditing { get { return myEditor != null; } }

        public event GoObjectEventHandler ObjectSingleClicked;
        public event GoObjectEventHandler ObjectHover;
        public event GoObjectEnterLeaveEventHandler ObjectEnterLeave;

        private bool CanEdit { get { return myDocument != null && myDocument.CanEdit; } }

        private PointF ToDoc(Point p)
        {
            return new PointF(p.X / myScale + myOrigin.X, p.Y / myScale + myOrigin.Y);
        }

        private Point ToView(PointF p)
        {
            return new Point((int)Math.Round((p.X - myOrigin.X) * myScale), (int)Math.Round((p.Y - myOrigin.Y) * myScale));
        }

        public bool StartTransaction()
        {
            return myDocument != null && myDocument.StartTransaction();
        }

        public bool FinishTransaction(string tname)
        {
            return myDocument != null && myDocument.FinishTransaction(tname);
        }

        public void RequestFocus()
        {
            Focus();
        }

        /// <summary>Sets DocScale and scrolls so that the document point is in the middle of the view.</summary>
        public void RescaleWithCenter(float scale, PointF docPt)
        {
            myScale = Math.Max(0.05f, scale);
            myOrigin = new PointF(docPt.X - ClientSize.Width / 2f / myScale, docPt.Y - ClientSize.Height / 2f / myScale);
            Invalidate();
        }

        // ---- painting ----

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            GraphicsState state = g.Save();
            g.ScaleTransform(myScale, myScale);
            g.TranslateTransform(-myOrigin.X, -myOrigin.Y);
            if (myDocument != null)
                foreach (GoObject o in myDocument)
                    if (o.Visible) o.Paint(g, this);
            foreach (GoObject o in mySelection)
                PaintHandles(g, o);
            // While a new link is being dragged, the stub paints only a dashed line from the start
            // port's center to the mouse. GoDiagram shows a temporary link object instead.
            if (myLinkFrom != null && myDragging)
                using (Pen p = new Pen(Color.Blue, 1 / myScale) { DashStyle = DashStyle.Dash })
                    g.DrawLine(p, myLinkFrom.Center, myLastDoc);
            g.Restore(state);
        }

        private void PaintHandles(Graphics g, GoObject o)
        {
            GoObject so = o.SelectionObject ?? o;
            GoLabeledLink ll = so as GoLabeledLink;
            if (ll != null) so = ll.RealLink;
            float h = 6 / myScale;
            List<PointF> spots = new List<PointF>();
            GoStroke s = so as GoStroke;
            if (s != null)
                for (int i = 0; i < s.PointsCount; i++) spots.Add(s.GetPoint(i));
            else
            {
                RectangleF r = so.Bounds;
                using (Pen p = new Pen(Color.DodgerBlue, 1 / myScale) { DashStyle = DashStyle.Dot })
                    g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
                foreach (int spot in new int[] { GoObject.TopLeft, GoObject.TopRight, GoObject.BottomLeft, GoObject.BottomRight })
                    spots.Add(so.GetSpotLocation(spot));
            }
            foreach (PointF p in spots)
                g.FillRectangle(Brushes.DodgerBlue, p.X - h / 2, p.Y - h / 2, h, h);
        }

        // ---- picking ----

        /// <summary>The innermost visible object at the document point, top-most first (null over the background).</summary>
        public GoObject PickObject(PointF p)
        {
            if (myDocument == null) return null;
            List<GoObject> all = new List<GoObject>(myDocument);
            for (int i = all.Count - 1; i >= 0; i--)
            {
                GoObject hit = PickIn(all[i], p);
                if (hit != null) return hit;
            }
            return null;
        }

        private static GoObject PickIn(GoObject o, PointF p)
        {
            if (!o.Visible) return null;
            GoGroup g = o as GoGroup;
            if (g == null) return o.ContainsPoint(p) ? o : null;
            for (int i = g.Count - 1; i >= 0; i--)
            {
                GoObject hit = PickIn(g[i], p);
                if (hit != null) return hit;
            }
            return null;
        }

        private static GoObject SelectableOf(GoObject hit)
        {
            GoObject sel = null;
            for (GoObject o = hit; o != null; o = o.Parent)
                if (o.Selectable) sel = o;
            return sel;
        }

        private static GoPort PortOf(GoObject hit)
        {
            for (GoObject o = hit; o != null; o = o.Parent)
                if (o is GoPort) return (GoPort)o;
            return null;
        }

        private GoInputEventArgs MakeArgs(MouseEventArgs e, PointF dp)
        {
            return new GoInputEventArgs() { DocPoint = dp, ViewPoint = e.Location, Buttons = e.Button, Modifiers = Control.ModifierKeys };
        }

        // ---- mouse ----

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            DoEndEdit();
            Focus();
            if (e.Button != MouseButtons.Left) return;
            PointF dp = ToDoc(e.Location);
            GoObject hit = PickObject(dp);
            myDown = true;
            myDragging = false;
            myMoving = false;
            myDownPoint = e.Location;
            myLastDoc = dp;
            myDownHit = hit;
            GoPort port = PortOf(hit);
            myLinkFrom = port != null && port.IsValidFrom && CanEdit ? port : null;
            if (myLinkFrom != null) return;
            GoObject sel = SelectableOf(hit);
            Keys mods = Control.ModifierKeys;
            if (sel == null)
            {
                if ((mods & (Keys.Control | Keys.Shift)) == 0) mySelection.Clear();
            }
            else if ((mods & Keys.Control) != 0)
            {
                if (mySelection.Contains(sel)) mySelection.Remove(sel); else mySelection.Add(sel);
            }
            else if (!mySelection.Contains(sel))
            {
                if ((mods & Keys.Shift) == 0) mySelection.Clear();
                mySelection.Add(sel);
            }
            myMoving = sel != null && mySelection.Contains(sel) && CanEdit;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PointF dp = ToDoc(e.Location);
            if (myDown)
            {
                if (!myDragging && (Math.Abs(e.X - myDownPoint.X) > 3 || Math.Abs(e.Y - myDownPoint.Y) > 3))
                {
                    myDragging = true;
                    if (myMoving) StartTransaction();
                }
                if (!myDragging) return;
                if (myMoving) MoveSelection(dp.X - myLastDoc.X, dp.Y - myLastDoc.Y);
                myLastDoc = dp;
                if (myLinkFrom != null) Invalidate();
                return;
            }
            GoObject over = PickObject(dp);
            if (over != myHover)
            {
                GoObject from = myHover;
                myHover = over;
                ResetMouseEventArgs();
                GoObjectEnterLeaveEventHandler h = ObjectEnterLeave;
                if (h != null) h(this, new GoObjectEnterLeaveEventArgs(from, over, MakeArgs(e, dp)));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (myHover == null || myDown) return;
            GoObject from = myHover;
            myHover = null;
            GoObjectEnterLeaveEventHandler h = ObjectEnterLeave;
            if (h != null) h(this, new GoObjectEnterLeaveEventArgs(from, null, null));
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (myDown || IsEditing) return;
            PointF dp = ToDoc(PointToClient(Control.MousePosition));
            GoObject over = PickObject(dp);
            GoObjectEventHandler h = ObjectHover;
            if (over != null && h != null) h(this, new GoObjectEventArgs(over, new GoInputEventArgs() { DocPoint = dp }));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            PointF dp = ToDoc(e.Location);
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(dp, e.Location);
                return;
            }
            if (!myDown || e.Button != MouseButtons.Left) return;
            myDown = false;
            if (myDragging && myLinkFrom != null)
            {
                GoPort to = PortOf(PickObject(dp));
                if (to != null && to != myLinkFrom && to.IsValidTo) CreateLink(myLinkFrom, to);
                myLinkFrom = null;
                Invalidate();
            }
            else if (myDragging)
            {
                if (myMoving) FinishTransaction("Move Selection");
            }
            else
            {
                myLinkFrom = null;
                GoObject hit = myDownHit;
                if (hit == null) return;
                GoObject sel = SelectableOf(hit);
                if (sel != null && !mySelection.Contains(sel)) mySelection.Select(sel);
                GoInputEventArgs evt = MakeArgs(e, dp);
                for (GoObject o = hit; o != null; o = o.Parent)
                    if (o.OnSingleClick(evt, this)) break;
                GoObjectEventHandler h = ObjectSingleClicked;
                if (h != null) h(this, new GoObjectEventArgs(hit, evt));
            }
            myDragging = false;
            myMoving = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left || !CanEdit) return;
            GoText t = PickObject(ToDoc(e.Location)) as GoText;
            if (t != null && t.Editable) StartEdit(t);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            float steps = e.Delta / 120f;
            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                PointF at = ToDoc(e.Location);
                myScale = Math.Max(0.05f, myScale * (float)Math.Pow(1.1, steps));
                myOrigin = new PointF(at.X - e.X / myScale, at.Y - e.Y / myScale);
            }
            else if ((Control.ModifierKeys & Keys.Shift) != 0)
                myOrigin.X -= steps * 40 / myScale;
            else
                myOrigin.Y -= steps * 40 / myScale;
            Invalidate();
        }

        private void MoveSelection(float dx, float dy)
        {
            foreach (GoObject o in mySelection)
            {
                if (o.Document != myDocument) continue;
                bool parentSelected = false;
                for (GoObject p = o.Parent; p != null; p = p.Parent)
                    if (mySelection.Contains(p)) parentSelected = true;
                if (parentSelected) continue;
                PointF loc = o.Location;
                o.DoMove(this, loc, new PointF(loc.X + dx, loc.Y + dy));
            }
        }

        private void CreateLink(GoPort from, GoPort to)
        {
            IGoLink link = Activator.CreateInstance(NewLinkClass) as IGoLink;
            if (link == null) return;
            StartTransaction();
            link.FromPort = from;
            link.ToPort = to;
            myDocument.Add(link.GoObject);
            FinishTransaction("New Link");
        }

        private void ShowContextMenu(PointF dp, Point vp)
        {
            GoObject hit = PickObject(dp);
            GoObject sel = SelectableOf(hit);
            if (sel != null && !mySelection.Contains(sel)) mySelection.Select(sel);
            for (GoObject o = hit; o != null; o = o.Parent)
            {
                GoContextMenu menu = o.GetContextMenu(this);
                if (menu != null)
                {
                    menu.Show(this, vp);
                    return;
                }
            }
        }

        // ---- keys and editing commands ----

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || IsEditing) return;
            float d = e.Control ? ArrowMoveSmall : ArrowMoveLarge;
            float dx = 0, dy = 0;
            // Only copy, cut, paste, delete and the four arrows are handled here. GoDiagram's view
            // also answers further keys, such as Ctrl+A to select all.
            switch (e.KeyCode)
            {
                case Keys.C: if (e.Control) EditCopy(); return;
                case Keys.X: if (e.Control) EditCut(); return;
                case Keys.V: if (e.Control) EditPaste(); return;
                case Keys.Delete: EditDelete(); return;
                case Keys.Left: dx = -d; break;
                case Keys.Right: dx = d; break;
                case Keys.Up: dy = -d; break;
                case Keys.Down: dy = d; break;
                default: return;
            }
            if (!CanEdit) return;
            StartTransaction();
            MoveSelection(dx, dy);
            FinishTransaction("Move Selection");
            e.Handled = true;
        }

        /// <summary>Copies of the objects (links only when both their ports are among the copies).</summary>
        private static List<GoObject> CopyObjects(IEnumerable<GoObject> objs)
        {
            GoCopyDictionary env = new GoCopyDictionary();
            List<GoObject> links = new List<GoObject>();
            List<GoObject> copies = new List<GoObject>();
            foreach (GoObject o in objs)
            {
                if (o is IGoLink) links.Add(o);
                else copies.Add(o.CopyObject(env));
            }
            foreach (GoObject o in links)
            {
                IGoLink l = (IGoLink)o;
                if (l.FromPort != null && l.ToPort != null && env.Find(l.FromPort.GoObject) != null && env.Find(l.ToPort.GoObject) != null)
                    copies.Add(o.CopyObject(env));
            }
            return copies;
        }

        private List<GoObject> SelectedTopLevel()
        {
            List<GoObject> list = new List<GoObject>();
            foreach (GoObject o in mySelection)
                if (o.Parent == null && o.Document == myDocument) list.Add(o);
            return list;
        }

        /// <summary>Copies the selected top-level objects to a clipboard shared by all views of this process.</summary>
        public virtual void EditCopy()
        {
            List<GoObject> sel = SelectedTopLevel();
            if (sel.Count > 0) ourClipboard = CopyObjects(sel);
        }

        public virtual void EditCut()
        {
            EditCopy();
            EditDelete();
        }

        public virtual void EditDelete()
        {
            if (!CanEdit) return;
            List<GoObject> sel = SelectedTopLevel();
            if (sel.Count == 0) return;
            StartTransaction();
            foreach (GoObject o in sel) myDocument.Remove(o);
            mySelection.Clear();
            FinishTransaction("Delete Selection");
        }

        /// <summary>Adds fresh copies of the clipboard, 10 units right and down from the originals, and selects them.</summary>
        public virtual void EditPaste()
        {
            if (!CanEdit || ourClipboard.Count == 0) return;
            List<GoObject> copies = CopyObjects(ourClipboard);
            StartTransaction();
            mySelection.Clear();
            foreach (GoObject o in copies)
            {
                if (!(o is IGoLink)) o.Position = new PointF(o.Left + 10, o.Top + 10);
                myDocument.Add(o);
                mySelection.Add(o);
            }
            foreach (GoObject o in copies)
            {
                GoLink real = o is IGoLink ? GoLink.RealOf((IGoLink)o) : null;
                if (real != null) real.Reroute();
            }
            FinishTransaction("Paste");
        }

        private void StartEdit(GoText t)
        {
            DoEndEdit();
            Point p = ToView(t.Position);
            TextBox tb = new TextBox();
            tb.Multiline = t.Multiline;
            tb.Text = t.Text;
            tb.Bounds = new Rectangle(p.X, p.Y, Math.Max(80, (int)(t.Width * myScale) + 20),
                Math.Max(t.Multiline ? 40 : 20, (int)(t.Height * myScale) + (t.Multiline ? 20 : 6)));
            tb.KeyDown += (s, ev) =>
            {
                if (ev.KeyCode == Keys.Escape) { EndEdit(false); ev.SuppressKeyPress = true; }
                else if (ev.KeyCode == Keys.Enter && !tb.Multiline) { EndEdit(true); ev.SuppressKeyPress = true; }
            };
            tb.Leave += (s, ev) => EndEdit(true);
            myEditor = tb;
            myEditedText = t;
            Controls.Add(tb);
            tb.Focus();
            tb.SelectAll();
        }

        /// <summary>Finishes an in-place text edit, keeping the typed text.</summary>
        public void DoEndEdit()
        {
            EndEdit(true);
        }

        private void EndEdit(bool keep)
        {
            TextBox tb = myEditor;
            GoText t = myEditedText;
            if (tb == null) return;
            myEditor = null;
            myEditedText = null;
            if (keep && t.Text != tb.Text)
            {
                StartTransaction();
                t.Text = tb.Text;
                FinishTransaction("Text Edit");
            }
            Controls.Remove(tb);
            tb.Dispose();
            Focus();
        }
    }

    /// <summary>The selected objects of a view; Primary is the first one.</summary>
    public class GoSelection : IEnumerable<GoObject>
    {
        private readonly List<GoObject> myObjects = new List<GoObject>();
        private readonly GoView myView;

        public GoSelection(GoView view) { myView = view; }

        public GoView View { get { return myView; } }
        public int Count { get { return myObjects.Count; } }
        public GoObject Primary { get { return myObjects.Count > 0 ? myObjects[0] : null; } }

        /// <summary>Makes obj the only selected object (null clears the selection).</summary>
        public void Select(GoObject obj)
        {
            // In this stub, selection changes only repaint the view. GoDiagram's view raises
            // ObjectGotSelection and ObjectLostSelection for each change, but no such events exist
            // here.
            myObjects.Clear();
            if (obj != null) myObjects.Add(obj);
            Repaint();
        }

        public void Add(GoObject obj)
        {
            if (obj != null && !myObjects.Contains(obj)) { myObjects.Add(obj); Repaint(); }
        }

        public void Remove(GoObject obj)
        {
            if (obj != null && myObjects.Remove(obj)) Repaint();
        }

        public void Clear()
        {
            if (myObjects.Count == 0) return;
            myObjects.Clear();
            Repaint();
        }

        public bool Contains(GoObject obj) { return myObjects.Contains(obj); }

        private void Repaint() { if (myView != null) myView.Invalidate(); }

        public IEnumerator<GoObject> GetEnumerator() { return new List<GoObject>(myObjects).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A context menu that knows the view it was made for.</summary>
    public class GoContextMenu : ContextMenu
    {
        public GoContextMenu(GoView view) { View = view; }

        public GoView View { get; private set; }

        /// <summary>The view of the GoContextMenu that holds the item (through any submenus), or null.</summary>
        public static GoView FindView(MenuItem item)
        {
            Menu m = item;
            while (m != null)
            {
                GoContextMenu cm = m as GoContextMenu;
                if (cm != null) return cm.View;
                MenuItem mi = m as MenuItem;
                m = mi != null ? mi.Parent : null;
            }
            return null;
        }
    }
}
