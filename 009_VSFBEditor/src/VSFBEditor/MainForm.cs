/*
 * Hosts the editor as an MDI parent. At construction it records itself in the static App, builds
 * its menus and reads the block catalogue into a palette tree, whose double-click inserts blocks,
 * signals or comments into the active diagram. Menu handlers send file, edit, project and tool
 * commands to the active GraphViewWindow or to the view of its selected POU tab, which ActiveView
 * resolves. POU files sit beside the project file and, when security is enabled, are decrypted for
 * reading and encrypted again afterwards. One property grid is shared by every window, and force
 * requests from signal dialogs reach the controller over a Telnet session that is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Northwoods.Go;

namespace VSFBEditor
{
    /// <summary>
    /// The editor's MDI main window: the menu, the block palette and the shared property grid.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by the constructor, so App is null until a MainForm has been built and afterwards
        /// returns the latest one.
        /// </summary>
        private static MainForm _App;
        public static MainForm App
        {
            get { return _App; }
        }

        /// <summary>
        /// LoadFBList replaces this list rather than filling it, so only documents and dialogs made
        /// after the constructor get the loaded catalogue.
        /// </summary>
        private List<FBGroupStruct> _FBIODef = new List<FBGroupStruct>();
        /// <summary>
        /// The block catalogue, read at start from FB\FBDefs.xml beside the program.
        /// </summary>
        public List<FBGroupStruct> FBIODef
        {
            get { return _FBIODef; }
        }

        /// <summary>
        /// Background colour handed to each diagram window on New and Open; nothing in this class
        /// changes it.
        /// </summary>
        private System.Drawing.Color _FBBackColor = Color.WhiteSmoke;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertCommentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newDriverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addPOUToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem linksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fbInstancesToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeFBList;
        private System.Windows.Forms.PropertyGrid propertyGrid1;

        public MainForm()
        {
            // _App is set before InitializeComponent and LoadFBList, so code run during those
            // steps can already reach MainForm.App.
            _App = this;
            InitializeComponent();
            // Fills treeFBList, so it must follow InitializeComponent.
            LoadFBList();
        }

        /// <summary>
        /// Layout: a menu strip with File, Edit, Project and Tools, and a 240-pixel left pane split
        /// horizontally, with the palette tree above (330 pixels) and the property grid below. The
        /// form is an MDI container, so diagram windows open inside it.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertCommentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newDriverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPOUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fbInstancesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeFBList = new System.Windows.Forms.TreeView();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.projectToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.reloadToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            this.reloadToolStripMenuItem.Name = "reloadToolStripMenuItem";
            this.reloadToolStripMenuItem.Text = "&Reload";
            this.reloadToolStripMenuItem.Click += new System.EventHandler(this.reloadToolStripMenuItem_Click);
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.insertCommentToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            this.insertCommentToolStripMenuItem.Name = "insertCommentToolStripMenuItem";
            this.insertCommentToolStripMenuItem.Text = "Insert Co&mment";
            this.insertCommentToolStripMenuItem.Click += new System.EventHandler(this.insertCommentToolStripMenuItem_Click);
            // 
            // projectToolStripMenuItem
            // 
            this.projectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.newDriverToolStripMenuItem,
            this.addPOUToolStripMenuItem,
            this.compileToolStripMenuItem});
            this.projectToolStripMenuItem.Name = "projectToolStripMenuItem";
            this.projectToolStripMenuItem.Text = "&Project";
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            this.newDriverToolStripMenuItem.Name = "newDriverToolStripMenuItem";
            this.newDriverToolStripMenuItem.Text = "New &Driver...";
            this.newDriverToolStripMenuItem.Click += new System.EventHandler(this.newDriverToolStripMenuItem_Click);
            this.addPOUToolStripMenuItem.Name = "addPOUToolStripMenuItem";
            this.addPOUToolStripMenuItem.Text = "Add &POU...";
            this.addPOUToolStripMenuItem.Click += new System.EventHandler(this.addPOUToolStripMenuItem_Click);
            this.compileToolStripMenuItem.Name = "compileToolStripMenuItem";
            this.compileToolStripMenuItem.Text = "&Compile";
            this.compileToolStripMenuItem.Click += new System.EventHandler(this.compileToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchToolStripMenuItem,
            this.replaceToolStripMenuItem,
            this.linksToolStripMenuItem,
            this.fbInstancesToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "&Tools";
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
            this.searchToolStripMenuItem.Text = "&Search...";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            this.replaceToolStripMenuItem.Name = "replaceToolStripMenuItem";
            this.replaceToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H;
            this.replaceToolStripMenuItem.Text = "&Replace...";
            this.replaceToolStripMenuItem.Click += new System.EventHandler(this.replaceToolStripMenuItem_Click);
            this.linksToolStripMenuItem.Name = "linksToolStripMenuItem";
            this.linksToolStripMenuItem.Text = "&Links...";
            this.linksToolStripMenuItem.Click += new System.EventHandler(this.linksToolStripMenuItem_Click);
            this.fbInstancesToolStripMenuItem.Name = "fbInstancesToolStripMenuItem";
            this.fbInstancesToolStripMenuItem.Text = "&FB Instances...";
            this.fbInstancesToolStripMenuItem.Click += new System.EventHandler(this.fbInstancesToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.treeFBList);
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid1);
            this.splitContainer1.Size = new System.Drawing.Size(240, 676);
            this.splitContainer1.SplitterDistance = 330;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeFBList
            // 
            this.treeFBList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFBList.Name = "treeFBList";
            this.treeFBList.TabIndex = 0;
            this.treeFBList.DoubleClick += new System.EventHandler(this.treeFBList_DoubleClick);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Function Block Editor";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Reads the catalogue and fills the palette: one branch per group with its blocks, and
        /// one for the signals and comments.
        /// </summary>
        private void LoadFBList()
        {
            // Ends in a backslash because ReadCatalogue and the message below append file names to
            // it directly.
            string fbPath = Application.StartupPath + "\\FB\\";
            _FBIODef = ReadCatalogue(fbPath);
            // A null catalogue becomes an empty list after the message, so the palette still gets
            // its Signals branch and later code never sees null.
            if (_FBIODef == null)
            {
                MessageBox.Show("Cannot read the block list " + fbPath + "FBDefs.xml");
                _FBIODef = new List<FBGroupStruct>();
            }
            foreach (FBGroupStruct fg in _FBIODef)
            {
                // Inactive groups stay in _FBIODef, where FindGroup and new documents still see
                // them, but they get no palette branch.
                if (!fg.Active)
                    continue;
                TreeNode gNode = treeFBList.Nodes.Add(fg.Name);
                gNode.ToolTipText = fg.Desc;
                // Each block node carries its FBListStruct in Tag; the double-click handler tells
                // blocks from signals by the Tag's type and finds the group through the parent
                // node's text.
                foreach (FBListStruct fl in fg.FbList)
                    gNode.Nodes.Add(fl.Name).Tag = fl;
            }
            // Signal and comment nodes carry a Type instead. The double-click handler instantiates
            // that Type, except for GoComment, which goes through the document's InsertComment.
            TreeNode sNode = treeFBList.Nodes.Add("Signals");
            sNode.Nodes.Add("Input Signal").Tag = typeof(InputSignalCls);
            sNode.Nodes.Add("Output Signal").Tag = typeof(OutputSignalCls);
            sNode.Nodes.Add("Comment").Tag = typeof(GoComment);
        }

        /// <summary>
        /// The catalogue's groups, each block with the full path of its FBDef file; null when
        /// FBDefs.xml cannot be read.
        /// </summary>
        public static List<FBGroupStruct> ReadCatalogue(string pFBPath)
        {
            // Each entry's DetailName is resolved against pFBPath, e.g. pFBPath X\FB\ and
            // DetailName Add.xml give X\FB\Add.xml, which NewFB later reads.
            List<FBGroupStruct> groups = VSReadFBListCls.ReadXML(pFBPath + "FBDefs.xml");
            if (groups != null)
                foreach (FBGroupStruct fg in groups)
                    foreach (FBListStruct fl in fg.FbList)
                        fl.FullFBPath = pFBPath + fl.DetailName;
            return groups;
        }

        /// <summary>
        /// The diagram window that has the focus, or null.
        /// </summary>
        public GraphViewWindow ActiveWindow
        {
            // The as cast yields null both when no child is active and when the active child is
            // not a GraphViewWindow.
            get { return ActiveMdiChild as GraphViewWindow; }
        }

        /// <summary>
        /// The view being edited in the active window (that of its selected POU tab), or null.
        /// </summary>
        public GraphView ActiveView
        {
            get
            {
                if (ActiveWindow == null)
                    return null;
                // The name of CurSelectedPage picks the POU tab; when POUView returns null for
                // that name, the window's own View is used.
                GraphView pou = ActiveWindow.POUView(ActiveWindow.CurSelectedPage.Name);
                return pou != null ? pou : ActiveWindow.View;
            }
        }

        protected override void OnMdiChildActivate(EventArgs e)
        {
            // A maximized child window is already as large as it gets; under Mono one that is
            // also docked resizes itself without end.
            if (ActiveMdiChild != null)
                ActiveMdiChild.Dock = DockStyle.None;
            // The base call comes after the Dock change, so MdiChildActivate handlers see the
            // child already undocked.
            base.OnMdiChildActivate(e);
        }

        private void treeFBList_DoubleClick(object sender, EventArgs e)
        {
            // Group nodes and the Signals node have a null Tag and are ignored, as is any
            // double-click while no diagram is open.
            TreeNode node = treeFBList.SelectedNode;
            GraphView view = ActiveView;
            if (node == null || node.Tag == null || view == null)
                return;
            GraphDoc doc = view.Doc;
            GoObject obj;
            if (node.Tag is FBListStruct)
            {
                // The group comes from the parent node's text, since the block's node stores only
                // its FBListStruct.
                obj = NewFB((FBGroupStruct)FindGroup(node.Parent.Text), (FBListStruct)node.Tag, doc);
                // NewFB has already shown a message when it returns null, so nothing is added.
                if (obj == null)
                    return;
            }
            else if ((Type)node.Tag == typeof(GoComment))
            {
                // InsertComment adds the comment itself, so this branch returns before the
                // transaction below.
                view.Selection.Select(doc.InsertComment());
                return;
            }
            else
            {
                // Requires a public parameterless constructor on the signal classes; the new
                // signal goes to the document's next node position.
                obj = (GoObject)Activator.CreateInstance((Type)node.Tag);
                obj.Position = doc.NextNodePosition();
            }
            // Groups the Add into one named transaction, e.g. "Insert Input Signal"; the new
            // object is then left selected.
            view.StartTransaction();
            doc.Add(obj);
            view.FinishTransaction("Insert " + node.Text);
            view.Selection.Select(obj);
        }

        private FBGroupStruct FindGroup(string pName)
        {
            // Returns the first group whose Name matches exactly, or null when none does; with
            // duplicate names the earlier group wins.
            return _FBIODef.Find(g => g.Name == pName);
        }

        /// <summary>
        /// A block from its FBDef, with an instance name that no block of the document has.
        /// </summary>
        public static InfoNode8 NewFB(FBGroupStruct fg, FBListStruct fl, GraphDoc doc)
        {
            // The block's definition file is read on every insertion, so edits to that file affect
            // blocks inserted afterwards.
            FBDetailStruct fd = VSReadFBListCls.ReadFBDetail(fl.FullFBPath);
            if (fd == null)
            {
                MessageBox.Show("Cannot read the block definition " + fl.FullFBPath);
                return null;
            }
            // Collects the instance names of the InfoNode8 objects the document enumerates;
            // signals, comments and other objects are skipped.
            List<string> used = new List<string>();
            foreach (GoObject o in doc)
            {
                InfoNode8 n = o as InfoNode8;
                if (n != null)
                    used.Add(n.InstanceName);
            }
            // Numbering starts at 1 and takes the lowest free number, so with Add_1 and Add_3 in
            // use the new block is Add_2; numbers freed by deleted blocks are reused.
            int i = 1;
            while (used.Contains(fl.Name + "_" + i))
                i++;
            InfoNode8 fb = new InfoNode8();
            fb.FBGroup = fg.Name;
            fb.FBName = fl.Name;
            fb.InstanceName = fl.Name + "_" + i;
            // Port counts follow the definition's lists, so a definition with three inputs gives
            // InputPortNum 3.
            fb.InputListName = fd.FbInputList;
            fb.InputPortNum = fd.FbInputList.Count;
            fb.OutputListName = fd.FbOutputList;
            fb.OutputPortNum = fd.FbOutputList.Count;
            // Initialize runs after every field is set; the block is not added to the document
            // here, which is left to the caller.
            fb.Initialize(doc.NextNodePosition());
            return fb;
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new diagram gets the catalogue and the program folder, and its name becomes the
            // window title until Save or Save As sets the title to the file location.
            GraphViewWindow gv = new GraphViewWindow();
            gv.View.Document = new GraphDoc(_FBIODef, Application.StartupPath);
            gv.Text = gv.Doc.Name;
            gv.MdiParent = this;
            gv.FBBackColor = _FBBackColor;
            // Every window is handed the one shared property grid.
            gv.pbsPropertyGrid = propertyGrid1;
            gv.Show();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Open returns null when nothing was opened. Otherwise each .pou file in the project
            // file's folder is offered to ShowPOU, which skips MainPOU and names already shown.
            GraphViewWindow gv = GraphViewWindow.Open(this, _FBIODef, _FBBackColor, propertyGrid1);
            if (gv != null)
                foreach (string pou in Directory.GetFiles(Path.GetDirectoryName(gv.Doc.Location), "*.pou"))
                    ShowPOU(gv, Path.GetFileNameWithoutExtension(pou));
        }

        /// <summary>
        /// Shows the POU &lt;name&gt;.pou of the window's project folder in a tab: read from its
        /// file, or a new diagram saved there when there is none.
        /// </summary>
        private void ShowPOU(GraphViewWindow pWin, string pName)
        {
            // An empty name (as a cancelled input box gives), the name MainPOU and a name already
            // open in a tab are ignored.
            if (pName == "" || pName == "MainPOU" || pWin.POUView(pName) != null)
                return;
            // The POU file goes in the project file's folder: a project in folder D and the name
            // Pump give D\Pump.pou.
            string loc = Path.GetDirectoryName(pWin.Doc.Location) + "\\" + pName + ".pou";
            GraphDoc doc = new GraphDoc(_FBIODef, Application.StartupPath);
            bool exists = File.Exists(loc);
            if (exists)
            {
                // With security on, the file is decrypted in place before reading, and the finally
                // block encrypts it again even when LoadFile throws.
                softLogic_Security_Function.Security_Class sc = new softLogic_Security_Function.Security_Class();
                if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                    sc.decrypt_File(loc, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                try
                {
                    using (FileStream fs = File.OpenRead(loc))
                        doc.LoadFile(fs);
                }
                finally
                {
                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        sc.encrypt_File(loc, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                }
            }
            // Because doc is passed by ref, the document saved and shown below is whatever SetDoc
            // leaves in the variable.
            GraphDoc.SetDoc(ref doc, loc);
            // A POU with no file yet is written at once, so it exists on disk when the tab opens.
            if (!exists)
                SavePOU(doc);
            pWin.AddPOUTab(doc, pName);
        }

        private static void SavePOU(GraphDoc pDoc)
        {
            // FileMode.Create overwrites an existing file. When security is enabled the file is
            // then encrypted in place, the form ShowPOU decrypts on reading.
            using (FileStream fs = File.Open(pDoc.Location, FileMode.Create))
                pDoc.Store(fs, pDoc.Location);
            if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                new softLogic_Security_Function.Security_Class().encrypt_File(pDoc.Location, pbsSecurityEditor.SecurityAPI.pbsGetKey());
        }

        private void addPOUToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A POU needs a saved project, because its file goes beside the project file.
            if (ActiveWindow == null || ActiveWindow.Doc.Location == "")
                return;
            ShowPOU(ActiveWindow, Microsoft.VisualBasic.Interaction.InputBox("POU name:", "Add POU", ""));
        }

        private void compileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveWindow == null || ActiveWindow.Doc.Location == "")
                return;
            // The compile form always gets the window's main view, not the view of a selected POU
            // tab.
            FrmCompile frm = new FrmCompile();
            frm.View = ActiveWindow.View;
            frm.FBIODef = _FBIODef;
            frm.Show(this);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When a POU tab is active, only that POU's file is written and the title is left
            // alone; otherwise the window saves its main diagram, and on success the title becomes
            // its location.
            if (ActiveView != null && ActiveView != ActiveWindow.View)
                SavePOU(ActiveView.Doc);
            else if (ActiveWindow != null && ActiveWindow.Save())
                ActiveWindow.Text = ActiveWindow.Doc.Location;
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveWindow != null && ActiveWindow.SaveAs())
                ActiveWindow.Text = ActiveWindow.Doc.Location;
        }

        private void reloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveWindow != null)
                ActiveWindow.Reload();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveWindow != null)
                ActiveWindow.Close();
        }

        /// <summary>
        /// The options of the active project. They are kept beside the project file, so the
        /// diagram must have been saved once.
        /// </summary>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveWindow == null || ActiveWindow.Doc.Location == "")
            {
                MessageBox.Show("Save the diagram first: the project options are kept beside the project file.", "Options");
                return;
            }
            // using disposes the dialog after ShowDialog returns, because a form shown modally is
            // not disposed when it closes.
            using (FrmOptions frm = new FrmOptions(ActiveWindow.Doc.Location))
                frm.ShowDialog(this);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing the main form also closes its MDI children.
            Close();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy, cut and comment insertion act on the view of the selected tab, whether POU or
            // main.
            if (ActiveView != null)
                ActiveView.EditCopy();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveView != null)
                ActiveView.EditCut();
        }

        private void insertCommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveView != null)
                ActiveView.Selection.Select(ActiveView.Doc.InsertComment());
        }

        /// <summary>
        /// Makes driver templates in the project folder of the active diagram, for the target
        /// hardware its .cfg names, and adds them to the .cfg's driver list.
        /// </summary>
        private void newDriverToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveWindow == null || ActiveWindow.Doc.Location == "")
            {
                MessageBox.Show("Save the diagram first: drivers are made in its project folder.");
                return;
            }
            // The .cfg path is built from utility.GetFileName of the project location, the same
            // way SendToController builds it.
            string cfg = utility.GetFileName(ActiveWindow.Doc.Location) + ".cfg";
            // In this handler the .cfg is decrypted and encrypted whenever the key read here is
            // non-empty, rather than when IsSecurityEnable reports true.
            string key = pbsSecurityEditor.SecurityAPI.pbsGetKey();
            FrmNewDrivercs frm = new FrmNewDrivercs();
            frm.LogicFullName = ActiveWindow.Doc.Location;
            try
            {
                // Without a .cfg, the form's own TargetType and DrvList are left as they are.
                if (File.Exists(cfg))
                {
                    if (key != "")
                        new softLogic_Security_Function.Security_Class().decrypt_File(cfg, key);
                    ReadOptions opt = new ReadOptions();
                    opt.ReadXml(cfg);
                    frm.TargetType = opt.GetOption("TargetH");
                    frm.DrvList = opt.GetDrvList();
                }
                // Only a change in the number of drivers causes a write, e.g. adding one to a list
                // of two; an edit that keeps the count is not saved here.
                int count = frm.DrvList.Count;
                frm.ShowDialog(this);
                if (frm.DrvList.Count != count)
                    SaveDrvList(cfg, frm.DrvList);
            }
            finally
            {
                // Runs even when reading the .cfg or the dialog throws, so the file is encrypted
                // again on every path.
                if (key != "")
                    new softLogic_Security_Function.Security_Class().encrypt_File(cfg, key);
            }
        }

        /// <summary>
        /// Writes the driver list into the Drivers node of a project's .cfg, as the Options form
        /// saves it, keeping the other nodes; a missing .cfg is made holding only that node.
        /// </summary>
        public static void SaveDrvList(string pCfg, BindingList<DrvStruct> pDrvList)
        {
            // A missing .cfg starts from a root Options element that holds a Version child.
            XmlDocument doc = new XmlDocument();
            if (File.Exists(pCfg))
                doc.Load(pCfg);
            else
                doc.LoadXml("<?xml version=\"1.0\"?><Options><Version>1.0.0</Version></Options>");
            XmlNode node = null;
            // Scans every Node child of the root; if several are named Drivers, the last one is
            // used.
            foreach (XmlNode n in doc.DocumentElement.SelectNodes("Node"))
                if (n["Name"] != null && n["Name"].InnerText == "Drivers")
                    node = n;
            if (node == null)
            {
                node = doc.DocumentElement.AppendChild(doc.CreateElement("Node"));
                node.AppendChild(doc.CreateElement("Name")).InnerText = "Drivers";
                node.AppendChild(doc.CreateElement("Desc")).InnerText = "Drivers";
            }
            // The Value child is reused or created and then emptied, so the written list replaces
            // the old one; RemoveAll also drops any attributes of Value.
            XmlNode value = node["Value"] ?? node.AppendChild(doc.CreateElement("Value"));
            value.RemoveAll();
            foreach (DrvStruct aDS in pDrvList)
            {
                // Each driver becomes one Drv element with name, Path, Type and Enable attributes,
                // in list order.
                XmlElement drv = doc.CreateElement("Drv");
                drv.SetAttribute("name", aDS.Name);
                drv.SetAttribute("Path", aDS.Path);
                drv.SetAttribute("Type", aDS.Type);
                drv.SetAttribute("Enable", aDS.Enable.ToString());
                value.AppendChild(drv);
            }
            // Written as plain XML; any encryption is left to the caller, as
            // newDriverToolStripMenuItem_Click does in its finally block.
            doc.Save(pCfg);
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // An edit in the grid changes the diagram: lay the object out again and mark the
            // document as modified.
            GoGroup obj = propertyGrid1.SelectedObject as GoGroup;
            // Only a GoGroup can have its children laid out again; other objects just mark the
            // document.
            if (obj != null)
                obj.LayoutChildren(null);
            // The mark and the repaint go to the view now shown.
            if (ActiveView != null)
            {
                ActiveView.Doc.IsModified = true;
                ActiveView.Invalidate();
            }
        }

        /// <summary>
        /// The view argument is not used; the grid shows obj whichever view it came from.
        /// </summary>
        public void SetPropertiesInfo(GoView view, object obj)
        {
            propertyGrid1.SelectedObject = obj;
        }

        public void ShowProperties(GoView view, object obj)
        {
            SetPropertiesInfo(view, obj);
            // Moves the focus to the grid after showing the object, which SetPropertiesInfo alone
            // does not do.
            propertyGrid1.Focus();
        }

        /// <summary>
        /// Kept so that UpdateVars and UpdateFBInstances can find an open list window and reopen
        /// it.
        /// </summary>
        private FrmLinks _FrmLinks;
        private BelmeRex.FrmFBInstanceList _FrmFBInstanceList;

        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Search and replace forms are made anew on each call and are not kept, so several can
            // be open at once.
            if (ActiveView != null)
                new FrmSearch() { View = ActiveView }.Show(this);
        }

        private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveView != null)
                new FrmReplace() { View = ActiveView }.Show(this);
        }

        private void linksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveView == null)
                return;
            // Each call replaces the reference with a new form, so UpdateVars refreshes only the
            // latest link list.
            _FrmLinks = new FrmLinks() { View = ActiveView };
            _FrmLinks.Show(this);
        }

        private void fbInstancesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveView == null)
                return;
            _FrmFBInstanceList = new BelmeRex.FrmFBInstanceList() { View = ActiveView };
            _FrmFBInstanceList.Show(this);
        }

        /// <summary>
        /// The comments are not listed anywhere, so there is nothing to refresh.
        /// </summary>
        public void UpdateComments()
        {
        }

        /// <summary>
        /// An open instance list is opened again for the view now shown.
        /// </summary>
        public void UpdateFBInstances()
        {
            // A form shown with Show is disposed when it closes, so a list the user has closed is
            // not reopened. An open list is closed and opened again on the current ActiveView, or
            // stays closed when no view is active.
            if (_FrmFBInstanceList != null && !_FrmFBInstanceList.IsDisposed)
            {
                _FrmFBInstanceList.Close();
                fbInstancesToolStripMenuItem_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An open link list is opened again for the view now shown.
        /// </summary>
        public void UpdateVars()
        {
            // Same rule as UpdateFBInstances: only a link list that is still open is closed and
            // reopened for the current view.
            if (_FrmLinks != null && !_FrmLinks.IsDisposed)
            {
                _FrmLinks.Close();
                linksToolStripMenuItem_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A POU tab is closing: its diagram is saved if the user wants its changes kept.
        /// </summary>
        public void ClosePOU(string pProjectDir, string pPOUName)
        {
            // A POU is saved only when its tab in a window has that name, its file is
            // pProjectDir\pPOUName.pou, it is modified and the user answers Yes. Every window is
            // checked, so each matching window asks in turn.
            foreach (Form child in MdiChildren)
            {
                GraphViewWindow win = child as GraphViewWindow;
                GraphView pou = win == null ? null : win.POUView(pPOUName);
                if (pou != null && pou.Doc.Location == pProjectDir + "\\" + pPOUName + ".pou" && pou.Doc.IsModified
                    && MessageBox.Show(this, "Save modified POU?\r\n" + pPOUName,
                    "Closing Modified POU", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    SavePOU(pou.Doc);
            }
        }

        /// <summary>
        /// The main diagram of the window showing the view: its .cfg holds the project's drivers.
        /// </summary>
        private string MainPOUName(GoView view)
        {
            // FindForm gives the window hosting the view. For a view outside a GraphViewWindow the
            // view's own document location is used, which needs the view to be a GraphView.
            GraphViewWindow win = view.FindForm() as GraphViewWindow;
            return win != null ? win.Doc.Location : ((GraphView)view).Doc.Location;
        }

        public void ShowForceSignals(GoView view, InputSignalCls obj)
        {
            BelmeRex.FrmForceTags frm = new BelmeRex.FrmForceTags();
            frm.View = view;
            // A signal with no link on its first right port cannot be forced; the form is built
            // before this check but is then never shown.
            if (obj.GetRightPort(0).Links.First == null)
            {
                MessageBox.Show("Link the signal to a block before forcing it.");
                return;
            }
            frm.Object = obj;
            // Each force request from the form goes through ForceRead with the view the form was
            // opened for.
            frm.ForceReadEvent += e => ForceRead(view, e);
            frm.Show(this);
        }

        /// <summary>
        /// A lock, force or release request of FrmForceTags.
        /// </summary>
        private void ForceRead(GoView view, BelmeRex.ForceReadEventArgs e)
        {
            try
            {
                // Fields are joined with single spaces in the order command, block id, left index,
                // forced value and tag name. Errors such as a failed connection are shown to the
                // user and not rethrown.
                SendToController(MainPOUName(view), e.Cmd + " " + e.FBid + " " + e.FBLeftIndex + " " + e.ForcedValue + " " + e.TagName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Force");
            }
        }

        private TelnetConnection _Telnet;
        private string _TelnetHost;

        /// <summary>
        /// Sends one line to the project's controller (the CIP of its .cfg) over Telnet, logging in
        /// with the editor's settings; the session is kept for the next line.
        /// </summary>
        public void SendToController(string pProject, string pLine)
        {
            // The controller host, the CIP option, is read from the project's .cfg on every call.
            ReadOptions cfg = new ReadOptions();
            cfg.ReadProjectXml(utility.GetFileName(pProject) + ".cfg");
            string host = cfg.GetOption("CIP");
            // A new session is opened when there is none, when the old one is no longer connected,
            // or when the host differs from the last one; otherwise the same session serves this
            // line.
            if (_Telnet == null || !_Telnet.IsConnected || _TelnetHost != host)
            {
                ReadOptions opt = new ReadOptions();
                opt.ReadXml(Application.StartupPath + "\\options.xml");
                // Port 23 is the standard Telnet port. User and password come from options.xml in
                // the program folder, with 1000 passed to Login as its last argument.
                _Telnet = new TelnetConnection(host, 23);
                _TelnetHost = host;
                _Telnet.Login(opt.GetOption("LinuxUser"), opt.GetOption("RootPass"), 1000);
            }
            // Sends pLine as one line; no reply is read here.
            _Telnet.WriteLine(pLine);
        }

        public void ShowDrvSignals(GoView view, InputSignalCls obj)
        {
            FrmInputDrv frm = new FrmInputDrv();
            frm.View = view;
            frm.Object = obj;
            // Driver forms get the main diagram's location from MainPOUName, even when the signal
            // sits in a POU tab.
            frm.MainPOUName = MainPOUName(view);
            frm.Show(this);
        }

        public void ShowDrvSignals(GoView view, OutputSignalCls obj)
        {
            FrmOutputDrv frm = new FrmOutputDrv();
            frm.View = view;
            frm.Object = obj;
            frm.MainPOUName = MainPOUName(view);
            frm.Show(this);
        }

        public void ShowSignals(GoView view, InputSignalCls obj)
        {
            // Input and output signals open different forms, and unlike the driver forms these get
            // no project location.
            FrmSignals frm = new FrmSignals();
            frm.View = view;
            frm.Object = obj;
            frm.Show(this);
        }

        public void ShowSignals(GoView view, OutputSignalCls obj)
        {
            FrmOutputSignals frm = new FrmOutputSignals();
            frm.View = view;
            frm.Object = obj;
            frm.Show(this);
        }
    }
}
