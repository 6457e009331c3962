// Stand-in for Northwoods GoDiagram (not the real library): XML writing and reading of diagram
// objects through registered transformers, with shared ids for objects referred to by others.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Northwoods.Go.Xml
{
    /// <summary>
    /// Writes and reads one kind of object as an element named ElementName. Numbers are written
    /// culture-invariant; a PointF as "x y", a SizeF as "w h", a PointF[] as "x1 y1 x2 y2 ...".
    /// </summary>
    public class GoXmlTransformer
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public Type TransformerType { get; set; }
        public string ElementName { get; set; }
        /// <summary>The object's element carries an "id" attribute with its shared id.</summary>
        public bool IdAttributeUsedForSharedObjects { get; set; }
        /// <summary>ConsumeBody reads each child element as an object and passes it to ConsumeChild.</summary>
        public bool BodyConsumesChildElements { get; set; }
        /// <summary>GenerateBody writes the group's port children as child elements.</summary>
        public bool GeneratesPortsAsChildElements { get; set; }

        public GoXmlWriter Writer { get; set; }
        public GoXmlReader Reader { get; set; }

        public virtual void GenerateAttributes(object obj)
        {
            if (IdAttributeUsedForSharedObjects)
                WriteAttrVal("id", Writer.FindShared(obj));
        }

        public virtual void GenerateBody(object obj)
        {
            GoGroup g = obj as GoGroup;
            if (!GeneratesPortsAsChildElements || g == null) return;
            foreach (GoObject c in g)
                if (c is IGoPort) Writer.GenerateObject(c);
        }

        public virtual void ConsumeAttributes(object obj) { }

        public virtual void ConsumeBody(object obj)
        {
            if (!BodyConsumesChildElements) return;
            foreach (XmlNode n in Reader.CurrentElement.ChildNodes)
            {
                XmlElement el = n as XmlElement;
                if (el == null) continue;
                object child = Reader.ConsumeElement(el);
                if (child != null) ConsumeChild(obj, child);
            }
        }

        public virtual void ConsumeChild(object parent, object child) { }

        public virtual void ConsumeObjectFinish(object obj) { }

        // ---- writing attributes ----

        /// <summary>A null value writes nothing.</summary>
        public void WriteAttrVal(string name, string val)
        {
            if (val != null) Writer.Xml.WriteAttributeString(name, val);
        }

        public void WriteAttrVal(string name, int val) { WriteAttrVal(name, val.ToString(Inv)); }

        public void WriteAttrVal(string name, bool val) { WriteAttrVal(name, val ? "true" : "false"); }

        public void WriteAttrVal(string name, PointF val) { WriteAttrVal(name, Num(val.X) + " " + Num(val.Y)); }

        public void WriteAttrVal(string name, SizeF val) { WriteAttrVal(name, Num(val.Width) + " " + Num(val.Height)); }

        public void WriteAttrVal(string name, PointF[] val)
        {
            if (val == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (PointF p in val)
            {
                if (sb.Length > 0) sb.Append(' ');
                sb.Append(Num(p.X)).Append(' ').Append(Num(p.Y));
            }
            WriteAttrVal(name, sb.ToString());
        }

        private static string Num(float f) { return f.ToString("R", Inv); }

        // ---- reading attributes of the element being consumed ----

        private string Raw(string name)
        {
            XmlElement el = Reader != null ? Reader.CurrentElement : null;
            return el != null && el.HasAttribute(name) ? el.GetAttribute(name) : null;
        }

        private float[] Floats(string name)
        {
            string s = Raw(name);
            if (s == null) return null;
            string[] parts = s.Split(new char[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            float[] f = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!float.TryParse(parts[i], NumberStyles.Float, Inv, out f[i])) return null;
            return f;
        }

        public bool IsAttrPresent(string name) { return Raw(name) != null; }

        public string StringAttr(string name, string def) { return Raw(name) ?? def; }

        public int Int32Attr(string name, int def)
        {
            int v;
            string s = Raw(name);
            return s != null && int.TryParse(s, NumberStyles.Integer, Inv, out v) ? v : def;
        }

        public bool BooleanAttr(string name, bool def)
        {
            string s = Raw(name);
            if (s == null) return def;
            s = s.Trim().ToLowerInvariant();
            return s == "true" || s == "1" ? true : s == "false" || s == "0" ? false : def;
        }

        public PointF PointFAttr(string name, PointF def)
        {
            float[] f = Floats(name);
            return f != null && f.Length >= 2 ? new PointF(f[0], f[1]) : def;
        }

        public SizeF SizeFAttr(string name, SizeF def)
        {
            float[] f = Floats(name);
            return f != null && f.Length >= 2 ? new SizeF(f[0], f[1]) : def;
        }

        public PointF[] PointFArrayAttr(string name, PointF[] def)
        {
            float[] f = Floats(name);
            if (f == null) return def;
            PointF[] pts = new PointF[f.Length / 2];
            for (int i = 0; i < pts.Length; i++) pts[i] = new PointF(f[2 * i], f[2 * i + 1]);
            return pts;
        }
    }

    /// <summary>
    /// Writes Objects under a root element, each with the transformer registered for its type (or
    /// its nearest base type); objects with none are skipped. Links are written after all other
    /// objects, so the ports they refer to come first.
    /// </summary>
    public class GoXmlWriter
    {
        private readonly Dictionary<Type, GoXmlTransformer> myTransformers = new Dictionary<Type, GoXmlTransformer>();
        private readonly Dictionary<object, string> myShared = new Dictionary<object, string>();
        private int myLastId;

        public string RootElementName { get; set; } = "GoDiagram";
        public IEnumerable Objects { get; set; }

        internal XmlWriter Xml { get; private set; }

        public void AddTransformer(GoXmlTransformer t)
        {
            t.Writer = this;
            myTransformers[t.TransformerType] = t;
        }

        public GoXmlTransformer FindTransformer(Type type)
        {
            GoXmlTransformer t;
            for (; type != null; type = type.BaseType)
                if (myTransformers.TryGetValue(type, out t)) return t;
            return null;
        }

        /// <summary>The object's shared id, assigned on first use.</summary>
        public string FindShared(object obj)
        {
            string id;
            if (!myShared.TryGetValue(obj, out id))
            {
                id = (++myLastId).ToString(CultureInfo.InvariantCulture);
                myShared[obj] = id;
            }
            return id;
        }

        /// <summary>Writes the document; the stream is left open.</summary>
        public void Generate(Stream stream)
        {
            myShared.Clear();
            myLastId = 0;
            XmlWriterSettings settings = new XmlWriterSettings() { Indent = true, CloseOutput = false, Encoding = new UTF8Encoding(false) };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                Xml = w;
                w.WriteStartDocument();
                w.WriteStartElement(RootElementName);
                List<object> links = new List<object>();
                if (Objects != null)
                    foreach (object o in Objects)
                    {
                        if (o is IGoLink) links.Add(o);
                        else GenerateObject(o);
                    }
                foreach (object o in links) GenerateObject(o);
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            Xml = null;
        }

        public void GenerateObject(object obj)
        {
            GoXmlTransformer t = obj != null ? FindTransformer(obj.GetType()) : null;
            if (t == null) return;
            Xml.WriteStartElement(t.ElementName);
            t.GenerateAttributes(obj);
            t.GenerateBody(obj);
            Xml.WriteEndElement();
        }
    }

    /// <summary>
    /// Reads the elements under the root: each is made by its transformer's TransformerType
    /// (parameterless constructor), registered under its "id" when the transformer uses shared ids,
    /// then ConsumeAttributes, ConsumeBody and ConsumeObjectFinish run; top-level objects are then
    /// added to RootObject (a GoDocument, or an IList), those read with a PartID first.
    /// </summary>
    public class GoXmlReader
    {
        private readonly Dictionary<string, GoXmlTransformer> myTransformers = new Dictionary<string, GoXmlTransformer>();
        private readonly Dictionary<string, object> myShared = new Dictionary<string, object>();

        public object RootObject { get; set; }

        /// <summary>The element being consumed (attribute reads of the transformers refer to it).</summary>
        internal XmlElement CurrentElement { get; private set; }

        public void AddTransformer(GoXmlTransformer t)
        {
            t.Reader = this;
            myTransformers[t.ElementName] = t;
        }

        public object FindShared(string id)
        {
            object o;
            return id != null && myShared.TryGetValue(id, out o) ? o : null;
        }

        public object Consume(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            myShared.Clear();
            if (doc.DocumentElement == null) return RootObject;
            List<object> read = new List<object>();
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                XmlElement el = n as XmlElement;
                object obj = el != null ? ConsumeElement(el) : null;
                if (obj != null) read.Add(obj);
            }
            // Objects that were read with a PartID go in first, so that a document that
            // maintains PartIDs keeps them and numbers the others around them.
            foreach (object obj in read)
                if (obj is IHasPartID && ((IHasPartID)obj).PartID != 0) AddToRoot(obj);
            foreach (object obj in read)
                if (!(obj is IHasPartID && ((IHasPartID)obj).PartID != 0)) AddToRoot(obj);
            return RootObject;
        }

        private void AddToRoot(object obj)
        {
            GoObject go = obj as GoObject;
            GoDocument gd = RootObject as GoDocument;
            if (gd != null && go != null && go.Parent == null) gd.Add(go);
            else if (RootObject is IList) ((IList)RootObject).Add(obj);
        }

        public object ConsumeElement(XmlElement el)
        {
            GoXmlTransformer t;
            if (!myTransformers.TryGetValue(el.LocalName, out t) || t.TransformerType == null) return null;
            object obj = Activator.CreateInstance(t.TransformerType, true);
            XmlElement outer = CurrentElement;
            CurrentElement = el;
            try
            {
                if (t.IdAttributeUsedForSharedObjects && el.HasAttribute("id"))
                    myShared[el.GetAttribute("id")] = obj;
                t.ConsumeAttributes(obj);
                t.ConsumeBody(obj);
                t.ConsumeObjectFinish(obj);
            }
            finally { CurrentElement = outer; }
            return obj;
        }
    }
}
