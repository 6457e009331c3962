using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    /// <summary>
    /// Document for one diagram. Each document is kept in a static table keyed by its file
    /// location, and it holds the block definitions that blocks need when a file is read.
    /// </summary>
    [Serializable()]
    public class GraphDoc : Northwoods.Go.GoDocument
    {
        static int myDocCounter = 1;

        /// <summary>
        /// FBIODef and startup_Path are passed to TransformFBNode on save and load. Reading an FB
        /// element iterates over FBIODef, so documents that load files need this constructor.
        /// </summary>
        public GraphDoc(List<FBGroupStruct> FBIODef,string startup_Path)
        {

            Name = "VSFunctionBlock " + NextDocumentID(); // default doc name used for save-as

            // this document only has these two layers, and all other objects will be added to it:
            LinksLayer = Layers.CreateNewLayerBefore(Layers.Default);
            LinksLayer.Identifier = "Links";
            // Both layers are inserted before the default layer, so the final order is "Links",
            // then "bottom", then the default layer.
            Layers.CreateNewLayerBefore(Layers.Default).Identifier = "bottom";

            MaintainsPartID = true;  // because we save and reload diagrams 
            IsModified = false;

            _FBIODef = FBIODef;
            _startup_Path = startup_Path;

        }

        public GraphDoc()
        {

            Name = "VSFunctionBlock " + NextDocumentID(); // default doc name used for save-as

            // this document only has these two layers, and all other objects will be added to it:
            LinksLayer = Layers.CreateNewLayerBefore(Layers.Default);
            LinksLayer.Identifier = "Links";
            Layers.CreateNewLayerBefore(Layers.Default).Identifier = "bottom";

            MaintainsPartID = true;  // because we save and reload diagrams 
            IsModified = false;

        }


        private List<FBGroupStruct> _FBIODef = null;
        private string _startup_Path = null;
        // static support for deciding what new document's name should be and for finding documents

        private static Hashtable myDocuments = new Hashtable();

        /// <summary>
        /// Returns null when no document is registered at that location. Keys are compared as exact
        /// strings.
        /// </summary>
        public static GraphDoc FindDocument(string location)
        {
            return myDocuments[location] as GraphDoc;
        }

        internal static void AddDocument(string location, GraphDoc doc)
        {
            // The indexer overwrites an existing entry for the same location where Hashtable.Add
            // would throw.
            myDocuments[location] = doc;
        }

        internal static void RemoveDocument(string location)
        {
            // Removing a location that is not registered does nothing, so the first change away
            // from "" is harmless.
            myDocuments.Remove(location);
        }

        public static int NextDocumentID()
        {
            // Post-increment: the first call returns 1 and later calls return 2, 3 and so on,
            // shared across all documents.
            return myDocCounter++;
        }



        // static support for making new text objects

        public static GoText MakeText(string s)
        {
            return new GoText() { Alignment = GoObject.Middle, Text = s, Selectable = false, Editable = true };
        }


	    // static support for random numbers

        private static Random myRandom = new Random();

        /// <summary>
        /// Returns a value from 0 to i-1. Passing 0 returns 0, and a negative i throws.
        /// </summary>
        public static int NextRandom(int i)
        {
            return myRandom.Next(i);
        }


        // instance support for keeping track of node positions, and for adding comments to the diagram
        private string myLocation = "";
        /// <summary>
        /// Change hint for location changes. It must not equal any hint GoDocument raises itself,
        /// because ChangeValue routes it back to Location on undo and redo.
        /// </summary>
        public const int ChangedLocation = 10023;


        /// <summary>
        /// Setting a new value moves this document's entry in the static table from the old
        /// location to the new one and raises an undoable change.
        /// </summary>
        public string Location
        {
            get { return myLocation; }
            set
            {
                string old = myLocation;
                if (old != value)
                {
                    RemoveDocument(old);
                    myLocation = value;
                    AddDocument(value, this);
                    RaiseChanged(ChangedLocation, 0, null, 0, old, NullRect, 0, value, NullRect);
                }
            }
        }


        /// <summary>
        /// Per-document cursor that NextNodePosition advances on every call.
        /// </summary>
        private PointF myNextNodePos = new PointF(30, 30);

        public GoComment InsertComment()
        {
            GoComment c = new GoComment() { Text = "Enter your comment here,\r\non multiple lines.", Position = NextNodePosition() };
            c.Label.Multiline = true;
            c.Label.Editable = true;
            StartTransaction();
            Add(c);
            FinishTransaction("Insert Comment");
            return c;
        }

        // just a way to try to keep any new nodes from overlapping with existing ones
        public PointF NextNodePosition()
        {
            // Returns (30,30), (80,30) … (380,30), then wraps to (40,80). Once Y passes 300 it
            // returns to 40, so after one full cycle the positions repeat.
            PointF p = myNextNodePos;
            myNextNodePos.X += 50;
            if (myNextNodePos.X > 400)
            {
                myNextNodePos.X = 40;
                myNextNodePos.Y += 50;
                if (myNextNodePos.Y > 300) myNextNodePos.Y = 40;
            }
            return p;
        }



        // instance support for handling IsModified and UndoManager.IsInTransaction in a standard MDI application

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            int hint = e.Hint;
            if (hint == ChangedLocation)
            {
                // Applies the old or new location depending on the undo direction, which keeps the
                // static table in step with undo and redo.
                Location = (string)e.GetValue(undo);
            }
            else
            {
                base.ChangeValue(e, undo);
            }
        }


        public void Store(Stream file, string loc)
        {
            // Location and Name changes made while saving stay out of undo history. The previous
            // setting is restored afterwards.
            bool oldskips = SkipsUndoManager;
            SkipsUndoManager = true;
            Location = loc;
            // Name is the text after the last backslash, so "C:\d\a.xml" gives "a.xml". A location
            // with no backslash is used whole.
            int sep = loc.LastIndexOf("\\");
            if (sep >= 0)
            {
                Name = loc.Substring(sep + 1);
            }
            else
            {
                Name = loc;
            }
            SkipsUndoManager = oldskips;
            saveFile(file, _FBIODef);   // serializes all of the diagram's data into the file
            // Cleared only after saveFile returns, so if writing throws, the document stays
            // modified.
            IsModified = false;
        }

        // Save object storage to XML file
        private void saveFile(Stream fs, List<FBGroupStruct> FBIODef)
        {

            GoXmlWriter xmlWriter = new GoXmlWriter();

            xmlWriter.RootElementName = "VSLE";

            // Must be the same transformer set that LoadFile registers, or saved elements cannot
            // be read back.
            xmlWriter.AddTransformer(new TransformFBNode(FBIODef, _startup_Path));
            xmlWriter.AddTransformer(new TransformFBPort());
            xmlWriter.AddTransformer(new TransformFBLink());
            xmlWriter.AddTransformer(new TransformComment());
            xmlWriter.AddTransformer(new TransformInputSignal());
            xmlWriter.AddTransformer(new TransformOutputSignal());

            xmlWriter.Objects = this;
            xmlWriter.Generate(fs);
            

        }



        // same standalone method for deserializing a diagram from a file
        public void LoadFile(Stream file)
        {

            // Clearing and reloading happen in one transaction, so they form a single "loaded from
            // file" step.
            StartTransaction();
            this.Clear();           // empty the current diagram
            // now actually read the file and restore the previous contents
            GoXmlReader xmlReader = new GoXmlReader();
            xmlReader.AddTransformer(new TransformFBNode(_FBIODef, _startup_Path));
            xmlReader.AddTransformer(new TransformFBPort());
            xmlReader.AddTransformer(new TransformFBLink());
            xmlReader.AddTransformer(new TransformComment());
            xmlReader.AddTransformer(new TransformInputSignal());
            xmlReader.AddTransformer(new TransformOutputSignal());

            xmlReader.RootObject = this;
            xmlReader.Consume(file);

            FinishTransaction("loaded from file");

        }

        // instance method to initialize a File>New document
        public static void SetDoc(ref GraphDoc doc, string loc)
        {
            // The Location setter registers the document only when loc differs from the current
            // location. The AddDocument call below also covers the case where they are equal.
            doc.Location = loc;
            // A fresh undo manager, so no earlier history carries over.
            doc.UndoManager = new GoUndoManager();
            doc.IsModified = false;
            int sep = loc.LastIndexOf("\\");
            if (sep >= 0)
            {
                doc.Name = loc.Substring(sep + 1);
            }
            else
            {
                doc.Name = loc;
            }
            AddDocument(loc, doc);
        }

        // static method to initialize the contents of a GraphDoc from a file
        public static GraphDoc Load(Stream file, string loc)
        {
            
            // The new document reads blocks with the definitions of the one registered at loc.
            GraphDoc old = FindDocument(loc);
            GraphDoc doc = old == null ? new GraphDoc() : new GraphDoc(old._FBIODef, old._startup_Path);
            doc.LoadFile(file);
            doc.Location = loc;
            doc.UndoManager = new GoUndoManager();
            doc.IsModified = false;
            // this only loads one document, so don't worry about MaintainsPartID and preventing PartID clashes

            AddDocument(loc, doc);
            return doc;
        }

        // handling documents that are marked as read-only because their files are
        public override bool IsReadOnly
        {
            get
            {
                // A document with no location has never been saved, so it is never read-only. This
                // check also keeps FileInfo from being given "".
                if (Location == "") return false;
                FileInfo info = new FileInfo(Location);
                bool result = (info.Attributes & FileAttributes.ReadOnly) != 0;
                bool oldskips = SkipsUndoManager;
                SkipsUndoManager = true;
                // Every read also sets the document's modifiability from the file attribute. The
                // undo manager is bypassed so this leaves no history.
                SetModifiable(!result);
                SkipsUndoManager = oldskips;
                return result;
            }
        }
    }

}
