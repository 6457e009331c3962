// Stand-in for Northwoods GoDiagram (not the real library): the document (top-level objects in
// layers, IsModified, PartIDs, transactions, change notification) and its layers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go
{
    /// <summary>
    /// Holds top-level objects in layers; enumerating gives them in layer order (first layer is
    /// painted first). Links go into LinksLayer, everything else into Layers.Default.
    /// </summary>
    [Serializable]
    public class GoDocument : IEnumerable<GoObject>
    {
        internal const int ChangedObject = 901;
        internal const int InsertedObject = 902;
        internal const int RemovedObject = 903;

        public static readonly RectangleF NullRect = GoObject.NullRect;

        private readonly GoLayerCollection myLayers;
        private GoLayer myLinksLayer;
        private bool myModifiable = true;
        private int myTransactionLevel;
        private int myLastPartID;
        private readonly Dictionary<int, GoObject> myPartIDs = new Dictionary<int, GoObject>();

        [field: NonSerialized]
        internal event EventHandler<GoChangedEventArgs> DocumentChanged;

        public GoDocument()
        {
            myLayers = new GoLayerCollection(this);
            myLinksLayer = myLayers.Default;
        }

        public string Name { get; set; } = "";
        public GoLayerCollection Layers { get { return myLayers; } }

        public GoLayer LinksLayer
        {
            get { return myLinksLayer; }
            set { if (value != null) myLinksLayer = value; }
        }

        /// <summary>Set by every change made while the document is modifiable; cleared by the application.</summary>
        public bool IsModified { get; set; }
        public bool SkipsUndoManager { get; set; }
        public GoUndoManager UndoManager { get; set; }

        /// <summary>When set, Add gives each node, port and link a PartID unique in this document (an existing non-zero PartID is kept unless another object has it).</summary>
        public bool MaintainsPartID { get; set; }

        public virtual bool IsReadOnly { get { return false; } }

        public void SetModifiable(bool b) { myModifiable = b; }

        /// <summary>False after SetModifiable(false): views then refuse to move, link, paste or delete.</summary>
        internal bool CanEdit { get { return myModifiable; } }

        /// <summary>
        /// Transactions here only count nesting, and tname is ignored. In GoDiagram,
        /// StartTransaction and FinishTransaction also pass the transaction to the UndoManager when
        /// one is set, and raise start and finish notifications.
        /// </summary>
        public bool StartTransaction()
        {
            myTransactionLevel++;
            return true;
        }

        public bool FinishTransaction(string tname)
        {
            if (myTransactionLevel == 0) return false;
            myTransactionLevel--;
            return true;
        }

        public IEnumerator<GoObject> GetEnumerator()
        {
            List<GoObject> all = new List<GoObject>();
            foreach (GoLayer l in myLayers)
                all.AddRange(l);
            return all.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Add(GoObject obj)
        {
            if (obj == null || obj.Document == this && obj.Parent == null) return;
            if (obj.Parent != null) obj.Parent.Remove(obj);
            else if (obj.Document != null) obj.Document.Remove(obj);
            GoLayer layer = obj is IGoLink ? myLinksLayer : myLayers.Default;
            layer.Objects.Add(obj);
            Attach(obj, layer, obj);
            RaiseChanged(InsertedObject, 0, obj, 0, null, NullRect, 0, obj, NullRect);
        }

        /// <summary>Removes a top-level object (with the links connected to its ports) or a part from its group.</summary>
        public void Remove(GoObject obj)
        {
            if (obj == null || obj.Document != this) return;
            if (obj.Parent != null) { obj.Parent.Remove(obj); return; }
            foreach (GoObject o in Walk(obj))
            {
                GoPort port = o as GoPort;
                if (port == null) continue;
                foreach (IGoLink l in port.Links)
                    if (l.GoObject != obj && !IsPartOf(l.GoObject, obj)) Remove(l.GoObject);
            }
            GoLayer layer = obj.Layer;
            Detach(obj, layer, obj);
            layer.Objects.Remove(obj);
            RaiseChanged(RemovedObject, 0, obj, 0, obj, NullRect, 0, null, NullRect);
        }

        private static bool IsPartOf(GoObject o, GoObject top)
        {
            for (; o != null; o = o.Parent) if (o == top) return true;
            return false;
        }

        public void Clear()
        {
            foreach (GoObject o in this) Remove(o);
        }

        internal static List<GoObject> Walk(GoObject obj)
        {
            List<GoObject> list = new List<GoObject>();
            list.Add(obj);
            for (int i = 0; i < list.Count; i++)
            {
                GoGroup g = list[i] as GoGroup;
                if (g != null) list.AddRange(g);
            }
            return list;
        }

        /// <summary>Puts obj and its parts into the layer, then assigns PartIDs, connects links and calls OnLayerChanged.</summary>
        internal void Attach(GoObject obj, GoLayer layer, GoObject mainobj)
        {
            List<GoObject> all = Walk(obj);
            foreach (GoObject o in all) o.SetLayer(layer);
            foreach (GoObject o in all)
            {
                if (MaintainsPartID && o is IHasPartID && !(o is GoLink && o.Parent is GoLabeledLink))
                    AssignPartID(o);
                GoLink link = o as GoLink;
                if (link != null) link.RegisterWithPorts(true);
                o.RaiseLayerChanged(null, layer, mainobj);
            }
        }

        internal void Detach(GoObject obj, GoLayer layer, GoObject mainobj)
        {
            List<GoObject> all = Walk(obj);
            foreach (GoObject o in all)
            {
                IHasPartID p = o as IHasPartID;
                GoObject owner;
                if (p != null && myPartIDs.TryGetValue(p.PartID, out owner) && owner == o) myPartIDs.Remove(p.PartID);
                GoLink link = o as GoLink;
                if (link != null) link.RegisterWithPorts(false);
                o.RaiseLayerChanged(layer, null, mainobj);
            }
            foreach (GoObject o in all) o.SetLayer(null);
        }

        private void AssignPartID(GoObject o)
        {
            IHasPartID p = (IHasPartID)o;
            int id = p.PartID;
            GoObject owner;
            if (id == 0 || myPartIDs.TryGetValue(id, out owner) && owner != o)
            {
                do id = ++myLastPartID; while (myPartIDs.ContainsKey(id));
                p.PartID = id;
            }
            myPartIDs[id] = o;
            if (id > myLastPartID) myLastPartID = id;
        }

        /// <summary>
        /// This stub never passes a change to the UndoManager, whatever SkipsUndoManager says; it
        /// only marks the document modified and raises DocumentChanged. In GoDiagram, changes go to
        /// the UndoManager unless SkipsUndoManager is set.
        /// </summary>
        public void RaiseChanged(int hint, int subhint, object obj, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            if (myModifiable) IsModified = true;
            EventHandler<GoChangedEventArgs> h = DocumentChanged;
            if (h != null) h(this, new GoChangedEventArgs(hint, subhint, obj, oldI, oldVal, oldRect, newI, newVal, newRect));
        }

        /// <summary>Applies the old (undo) or new value of a change; object changes go to the object.</summary>
        public virtual void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            // Only ChangedObject hints are applied here. GoDiagram's GoDocument also undoes and
            // redoes the insertion and removal of objects.
            GoObject obj = e.Object as GoObject;
            if (e.Hint == ChangedObject && obj != null) obj.ChangeValue(e, undo);
        }
    }

    [Serializable]
    public class GoLayer : IEnumerable<GoObject>
    {
        internal readonly List<GoObject> Objects = new List<GoObject>();

        internal GoLayer(GoDocument doc) { Document = doc; }

        public GoDocument Document { get; private set; }
        public bool IsInDocument { get { return Document != null; } }
        public object Identifier { get; set; }
        public int Count { get { return Objects.Count; } }

        public IEnumerator<GoObject> GetEnumerator() { return new List<GoObject>(Objects).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [Serializable]
    public class GoLayerCollection : IEnumerable<GoLayer>
    {
        private readonly List<GoLayer> myLayers = new List<GoLayer>();
        private readonly GoDocument myDocument;

        internal GoLayerCollection(GoDocument doc)
        {
            myDocument = doc;
            Default = new GoLayer(doc);
            myLayers.Add(Default);
        }

        public GoLayer Default { get; private set; }

        /// <summary>A new empty layer placed just before dest (painted under it).</summary>
        public GoLayer CreateNewLayerBefore(GoLayer dest)
        {
            GoLayer l = new GoLayer(myDocument);
            int i = myLayers.IndexOf(dest);
            myLayers.Insert(i < 0 ? 0 : i, l);
            return l;
        }

        public IEnumerator<GoLayer> GetEnumerator() { return myLayers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
