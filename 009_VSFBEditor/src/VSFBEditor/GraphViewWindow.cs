/*
 * An MDI child form that shows a graph document in a tabbed diagram view, with a status bar and
 * one fixed main tab plus extra tabs for POU diagrams. The static Open method may decrypt files on
 * disk, then either reuses a window already showing the same document or builds a new GraphDoc and
 * window, and re-encrypts the file when security is enabled. Save and SaveAs write the main
 * document as XML, then encrypt it when security is on. Reload rereads the file and moves every
 * window that showed the old document onto the new one. Closing offers to save only when no other
 * MDI child shares the document, and FindWindows is the lookup behind that count. View events fill
 * the status labels and the shared property grid.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Collections.Generic;
using Northwoods.Go;
using Northwoods.Go.Xml;

using System.Xml;
using System.IO;

namespace VSFBEditor
{
    /// <summary>
    /// Displays a View of the Document.
    /// </summary>
    public class GraphViewWindow : System.Windows.Forms.Form
    {
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        /// <summary>
        /// Tab control that holds the fixed main page and every page added by AddPOUTab; its
        /// selection and closing events drive uiTab1_SelectedTabChanged and uiTab1_ClosingTab.
        /// </summary>
        private Janus.Windows.UI.Tab.UITab uiTab1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        /// <summary>
        /// The main page's view. The View and Doc properties, Save, Reload, FindWindows and the
        /// hover handler all work on this view only, not on views in POU tabs.
        /// </summary>
        private GraphView myView;
        /// <summary>
        /// Labels 4 and 5 receive the node description and execution order written by
        /// myView_ObjectEnterLeave.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Grid that the single-click handler fills with the clicked node. Open replaces the
        /// default instance with the grid the caller passes in, so every window writes into the
        /// same grid.
        /// </summary>
        private PropertyGrid _PropertyGrid = new PropertyGrid();
        public PropertyGrid pbsPropertyGrid {
            get { return _PropertyGrid; }
            set { _PropertyGrid = value; }
        }

        /// <summary>
        /// Background colour that GraphViewWindow_Load applies to myView and AddPOUTab applies to
        /// each new POU view. Setting it only stores the value, so views already on screen keep
        /// their current colour.
        /// </summary>
        private System.Drawing.Color _FBBackcolor = Color.WhiteSmoke;
        public System.Drawing.Color FBBackColor {
            get { return _FBBackcolor; }
            set { _FBBackcolor = value; }
        }


        /// <summary>
        /// Tab page last reported by SelectedTabChanged. Until the first change it holds a fresh
        /// page that belongs to no tab control.
        /// </summary>
        private Janus.Windows.UI.Tab.UITabPage _CurSelectedPage = new Janus.Windows.UI.Tab.UITabPage();
        public Janus.Windows.UI.Tab.UITabPage CurSelectedPage {
            get { return _CurSelectedPage; }
            set { _CurSelectedPage = value; }
        }

        #region Constructor

        public GraphViewWindow()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphViewWindow));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.uiTab1 = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.myView = new VSFBEditor.GraphView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).BeginInit();
            this.uiTab1.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.uiTab1);
            this.splitContainer1.Panel1MinSize = 0;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip1);
            this.splitContainer1.Size = new System.Drawing.Size(625, 406);
            this.splitContainer1.SplitterDistance = 364;
            this.splitContainer1.TabIndex = 0;
            // 
            // uiTab1
            // 
            this.uiTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTab1.Location = new System.Drawing.Point(0, 0);
            this.uiTab1.Name = "uiTab1";
            this.uiTab1.ShowCloseButton = true;
            this.uiTab1.Size = new System.Drawing.Size(625, 364);
            this.uiTab1.TabIndex = 0;
            this.uiTab1.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1});
            this.uiTab1.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2003;
            this.uiTab1.ClosingTab += new Janus.Windows.UI.Tab.TabCancelEventHandler(this.uiTab1_ClosingTab);
            this.uiTab1.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.uiTab1_SelectedTabChanged);
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.myView);
            this.uiTabPage1.Key = "MainPOU";
            this.uiTabPage1.Location = new System.Drawing.Point(1, 21);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.Size = new System.Drawing.Size(623, 342);
            this.uiTabPage1.TabStop = true;
            this.uiTabPage1.Text = "MainPOU";
            // 
            // myView
            // 
            this.myView.ArrowMoveLarge = 10F;
            this.myView.ArrowMoveSmall = 1F;
            this.myView.BackColor = System.Drawing.Color.WhiteSmoke;
            this.myView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myView.DragsRealtime = true;
            this.myView.Location = new System.Drawing.Point(0, 0);
            this.myView.Name = "myView";
            this.myView.PortHighlightBrush = null;
            this.myView.Size = new System.Drawing.Size(623, 342);
            this.myView.TabIndex = 2;
            this.myView.Text = "Graph View";
            this.myView.ObjectSingleClicked += new Northwoods.Go.GoObjectEventHandler(this.myView_ObjectSingleClicked);
            this.myView.ObjectHover += new Northwoods.Go.GoObjectEventHandler(this.myView_ObjectHover);
            this.myView.ObjectEnterLeave += new Northwoods.Go.GoObjectEnterLeaveEventHandler(this.myView_ObjectEnterLeave);
            this.myView.Click += new System.EventHandler(this.myView_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel5});
            this.statusStrip1.Location = new System.Drawing.Point(0, 16);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(625, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(0, 17);
            // 
            // GraphViewWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(625, 406);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphViewWindow";
            this.ShowInTaskbar = false;
            this.Text = "Function Block  Program";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.GraphViewWindow_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).EndInit();
            this.uiTab1.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Get the GraphView of this window.
        /// </summary>
        public GraphView View
        {
            get { return myView; }
        }

        /// <summary>
        /// Get the Document of this window.
        /// </summary>
        public GraphDoc Doc
        {
            // The main view's document only; documents shown in POU tabs are reached through
            // POUView.
            get { return myView.Doc; }
        }
        #endregion

        /// <summary>
        /// Shows a POU diagram of the project in a tab of its own, named and keyed by the POU.
        /// </summary>
        internal void AddPOUTab(GraphDoc pDoc, string pName)
        {
            // POU views get the same single-click and enter/leave handlers as the main view but
            // not the hover handler, so hovering in a POU tab does not move focus or selection.
            GraphView view = new GraphView();
            view.Dock = DockStyle.Fill;
            view.BackColor = _FBBackcolor;
            view.Document = pDoc;
            view.ObjectSingleClicked += new Northwoods.Go.GoObjectEventHandler(this.myView_ObjectSingleClicked);
            view.ObjectEnterLeave += new Northwoods.Go.GoObjectEnterLeaveEventHandler(this.myView_ObjectEnterLeave);
            Janus.Windows.UI.Tab.UITabPage page = new Janus.Windows.UI.Tab.UITabPage();
            // Name, key and text all carry the POU name. POUView looks pages up by this name, and
            // ClosingTab and OnClosing pass page.Text to ClosePOU as the POU name.
            page.Name = page.Key = page.Text = pName;
            page.Controls.Add(view);
            uiTab1.TabPages.Add(page);
            // Selecting the new page raises SelectedTabChanged, which records it as
            // CurSelectedPage and refreshes the main form's lists.
            uiTab1.SelectedTab = page;
        }

        /// <summary>
        /// The view of the POU tab with that name, or null.
        /// </summary>
        internal GraphView POUView(string pName)
        {
            // The first control of a page is the GraphView that AddPOUTab added. The result is
            // null when no tab has that name or when that first control is not a GraphView.
            return uiTab1.TabPages.ContainsKey(pName) ? uiTab1.TabPages[pName].Controls[0] as GraphView : null;
        }

        // lose focus
        protected override void OnLeave(EventArgs evt)
        {
            base.OnLeave(evt);
            // Ends any in-place text edit in the main view when focus moves to another window, so
            // the edit does not stay open in the background.
            View.DoEndEdit();
        }

        // if modified, ask to save before closing
        protected override void OnClosing(System.ComponentModel.CancelEventArgs evt)
        {
            base.OnClosing(evt);
            // Each POU tab is closed as its own tab would be, so its edits are offered for saving.
            foreach (Janus.Windows.UI.Tab.UITabPage page in uiTab1.TabPages)
                if (page != uiTabPage1)
                    MainForm.App.ClosePOU(Path.GetDirectoryName(myView.Doc.Location), page.Text);
            // A shared document is not prompted for here, because closing one of several windows
            // leaves it open in the others.
            if (Doc.IsModified)
            {
                IList wins = FindWindows(MdiParent, Doc);
                // FindWindows counts this window too, so a count of 1 means it is the only window
                // on this document.
                if (wins.Count <= 1)
                { // no other view has the same document
                    string str = "Save modified graph?\r\n" + Doc.Name;
                    // An empty Location means the document has never been saved, so only its name
                    // is shown.
                    if (Doc.Location != "")
                        str += "\r\n(" + Doc.Location + ") ";
                    DialogResult res = MessageBox.Show(MdiParent, str,
                        "Closing Modified Graph", MessageBoxButtons.YesNoCancel);
                    // Cancel keeps the form open. No falls through and closes without saving. With
                    // Yes, a failed Save or a cancelled SaveAs dialog also keeps the form open.
                    if (res == DialogResult.Cancel)
                    {
                        evt.Cancel = true;
                        return;
                    }
                    else if (res == DialogResult.Yes)
                    {
                        // first try to save, then close
                        if (!Save())
                            evt.Cancel = true;
                        return;
                    }
                }
            }
        }

        // remove Document in hash table when all Views are gone
        protected override void OnClosed(EventArgs evt)
        {
            base.OnClosed(evt);

            // The registry entry is keyed by the document's location, the same string Open passes
            // to GraphDoc.FindDocument. Dropping it when at most one window remains makes a later
            // Open build a new document rather than reuse this one.
            if (FindWindows(MdiParent, Doc).Count <= 1)
            {  // removing the last user
                GraphDoc.RemoveDocument(Doc.Location);
            }

            // When at most one MDI child remains, the main form's properties panel is cleared by
            // passing nulls.
            if (MdiParent.MdiChildren.Length <= 1)
                MainForm.App.SetPropertiesInfo(null, null);
        }

        /// <summary>
        /// Save the Document to the specified file.
        /// If there is no Document.Location, ask the user to SaveAs.
        /// Returns false if error or cancelled.
        /// </summary>
        public virtual bool Save()
        {
            String filename = Doc.Location;
            // A document with no location, or one that is read-only, goes through SaveAs, which
            // prompts for a new path.
            if (filename != "" && !Doc.IsReadOnly)
            {
                // serialize graph to file
                System.IO.FileStream fs = null;
                try
                {
                    // FileMode.Create truncates an existing file, so a failure inside Store can
                    // leave the file partly written.
                    fs = System.IO.File.Open(filename, System.IO.FileMode.Create);
                    Doc.Store(fs, filename);
                }
                catch (Exception e)
                {
                    MessageBox.Show(this, e.Message, "Error saving graph as a file");
                    // The finally block still runs before this return: it closes the stream and,
                    // when security is on, runs the encryption step.
                    return false;
                }
                finally
                {
                    if (fs != null)
                        fs.Close();

                    // When security is enabled, the file is encrypted in place with the key from
                    // SecurityAPI. This runs whether or not Store succeeded.
                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) {
                        softLogic_Security_Function.Security_Class sc = new softLogic_Security_Function.Security_Class();
                        sc.encrypt_File(Doc.Location, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                    }
                }
                return true;
            }
            else
            {  // need to ask for a file name
                return SaveAs();
            }
        }

        /// <summary>
        /// Prompt the user for a file name to save the Document to,
        /// in XML format.
        /// Returns false if error or cancelled.
        /// </summary>
        public virtual bool SaveAs()
        {
            SaveFileDialog fd = new SaveFileDialog();
            // The dialog opens in the VSLE folder under the application's startup path.
            fd.InitialDirectory = System.Windows.Forms.Application.StartupPath + 
                                    "\\VSLE";
            fd.DefaultExt = "xml";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // 每個專案應該包一個資料夾
                string full_path = fd.FileName;

                // Worked example: choosing C:\Work\Line1.xml creates the folder C:\Work\Line1 and
                // writes the document to C:\Work\Line1\Line1.xml.
                if (!Directory.Exists(Path.GetDirectoryName(full_path) + "\\" + Path.GetFileNameWithoutExtension(full_path)))
                    Directory.CreateDirectory(Path.GetDirectoryName(full_path) + "\\" + Path.GetFileNameWithoutExtension(full_path));

                string filename = Path.GetDirectoryName(full_path) + "\\" + Path.GetFileNameWithoutExtension(full_path) + "\\" + Path.GetFileNameWithoutExtension(full_path) + ".xml";


                // 修改 FileName , 讓 .Open 、 .SaveAs 能抓正確的路徑使用
                fd.FileName = filename;


                // serialize graph to file
                System.IO.FileStream fs = null;
                try
                {
                    fs = System.IO.File.Open(filename, System.IO.FileMode.Create);
                    Doc.Store(fs, filename);
                }
                catch (Exception e)
                {
                    MessageBox.Show(this, e.Message, "Error saving graph as a file");
                    return false;
                }
                finally
                {
                    if (fs != null)
                        fs.Close();

                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) {
                        softLogic_Security_Function.Security_Class sc = new softLogic_Security_Function.Security_Class();
                        sc.encrypt_File(Doc.Location, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                    }
                }
                return true;
            }
            // Reached when the dialog is dismissed. Returning false makes OnClosing keep the
            // window open.
            return false;
        }

        /// <summary>
        /// Load a graph from the document's file, replacing any modifications.
        /// Updates all Views that are showing the current Document.
        /// Returns false if error.
        /// </summary>
        public virtual bool Reload()
        {
            String filename = Doc.Location;
            // With no location there is nothing to read, and the method returns true without
            // changing anything.
            if (filename != "")
            {
                System.IO.FileStream fs = System.IO.File.Open(filename, System.IO.FileMode.Open);
                GraphDoc old = View.Doc;
                GraphDoc doc = null;
                try
                {
                    // Load returns a new document object rather than refilling the old one, so
                    // every view holding the old one must be repointed below.
                    doc = GraphDoc.Load(fs, filename);
                }
                catch (Exception e)
                {
                    MessageBox.Show(this, e.Message, "Error reading graph from a file");
                    return false;
                }
                finally
                {
                    fs.Close();
                }
                // if we have data, reset View where appropriate

                if (doc != null)
                {
                    // The windows are gathered for the old document before any switch. Only the
                    // main view of each window is repointed.
                    IList wins = FindWindows(MdiParent, old);
                    foreach (Object w in wins)
                    {
                        GraphViewWindow win = w as GraphViewWindow;
                        if (win != null)
                            win.View.Document = doc;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, when an encrypted file is met and no password
        /// is given, when OpenFile yields no stream, or when the document is registered but no
        /// window shows it. Errors from LoadFile are rethrown to the caller.
        /// </summary>
        public static GraphViewWindow Open(Form mdiparent, List<FBGroupStruct> FBIODef, System.Drawing.Color pFBBackColor, PropertyGrid pPropertyGrid) {
            OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = System.Windows.Forms.Application.StartupPath +
                            "\\VSLE";
            fd.DefaultExt = "xml";
            fd.Filter = @"FBProgram|" + "*.xml";

            if (fd.ShowDialog() == DialogResult.OK)
            {
                string filename = fd.FileName;

                if (System.IO.File.Exists(filename)) {
                    // With security enabled, the chosen file is decrypted with the configured key
                    // before it is read. The exits below call EncryptIfSecured to return it to
                    // encrypted form.
                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) {
                        softLogic_Security_Function.Security_Class sc = new softLogic_Security_Function.Security_Class();
                        sc.decrypt_File(filename, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                    }
                    else {
                        // With security disabled, the file is probed by parsing it as XML, and a
                        // parse failure marks it as encrypted.
                        bool isEncode = false;
                        // 無法以 XML 載入的檔案視為已加密
                        try {
                            XmlDocument doc1 = new XmlDocument();
                            doc1.Load(filename);
                        }
                        catch {
                            isEncode = true;
                        }

                        if (isEncode) {
                            pbsSecurityEditor.AskPass frm_pass = new pbsSecurityEditor.AskPass();
                            frm_pass.ShowDialog();

                            // With a password, every file in the project folder except .zip and
                            // .lx files is decrypted, and then every file one directory level
                            // below it.
                            if (frm_pass.NewPassword != "") {// 密碼若沒有給(即為空字串)則什麼都不做
                                softLogic_Security_Function.Security_Class sc = new softLogic_Security_Function.Security_Class();

                                // 解密: 現有的 *.xml 專案檔及 *pou.xml 檔
                                foreach (string file_ in Directory.GetFiles(Path.GetDirectoryName(filename))) {
                                    if (Path.GetExtension(file_) == ".zip" || Path.GetExtension(file_) == ".lx")
                                        continue;

                                    sc.decrypt_File(file_, frm_pass.NewPassword);
                                }

                                // decrypt 內層檔案
                                // -------解密現有 FB 專案列資料夾內的 *.xml 檔案
                                foreach (string dir_ in Directory.GetDirectories(Path.GetDirectoryName(filename))) {
                                    foreach (string file_ in Directory.GetFiles(dir_)) {
                                        sc.decrypt_File(file_, frm_pass.NewPassword);
                                    }
                                }
                            }
                            else {
                                return null;
                            }
                        }
                    }
                }


                // 目前開啟的圖形文件
                GraphDoc doc = GraphDoc.FindDocument(filename);
                // A document already registered for this path is reused: the first window showing
                // it is reloaded from disk and brought forward. A reload error is reported but
                // does not stop the window being shown.
                if (doc != null) {
                    IList wins = FindWindows(mdiparent, doc);
                    if (wins.Count > 0) {
                        GraphViewWindow gvold = wins[0] as GraphViewWindow;
                        try {
                            gvold.Reload();
                        }
                        catch (Exception ex) {
                            MessageBox.Show(gvold, ex.Message, "Error re-reading graph from a file");
                        }
                        // This title is the full path, while a new window below is titled with
                        // doc1.Name.
                        gvold.Text = fd.FileName;
                        gvold.Show();
                        gvold.Activate();
                        // Set after Show, so it only stores the colour for POU tabs added later;
                        // Load has already coloured the main view.
                        gvold.FBBackColor = pFBBackColor;
                        EncryptIfSecured(filename);
                        return gvold;
                    }
                }
                else {
                    System.IO.Stream stream = fd.OpenFile();
                    if (stream != null) {
                        // The new document receives the FB I/O definitions and the application's
                        // startup path.
                        GraphDoc doc1 = new GraphDoc(FBIODef, System.Windows.Forms.Application.StartupPath);
                        try {
                            doc1.LoadFile(stream);
                            // SetDoc takes the document by ref and may replace it, which is why
                            // doc1 is checked for null below.
                            GraphDoc.SetDoc(ref doc1, filename);
                        }
                        catch {
                            // The stream is closed here and again in finally. The file is
                            // re-encrypted before the exception goes on to the caller.
                            stream.Close();
                            EncryptIfSecured(filename);
                            throw;
                        }
                        finally {
                            stream.Close();
                        }

                        if (doc1 != null) {
                            GraphViewWindow gv = new GraphViewWindow();
                            gv.Text = doc1.Name;
                            gv.View.Document = (GraphDoc)doc1;
                            gv.Dock = DockStyle.Fill;
                            gv.MdiParent = mdiparent;
                            // Set before Show, so the Load event that fires on first Show applies
                            // this colour to myView.
                            gv.FBBackColor = pFBBackColor;
                            gv.pbsPropertyGrid = pPropertyGrid;
                            gv.Show();
                            gv.Activate();

                            // Update paints the window before the nudge loop below.
                            gv.Update();
                            // Each top-level object is moved right by one unit through DoMove and
                            // then back, for example from (100,40) to (101,40) to (100,40). This
                            // runs the objects' move handling once after loading and leaves their
                            // positions unchanged.
                            foreach (GoObject o in gv.Doc) {
                                PointF newpos = o.Location;
                                newpos.X += 1;
                                o.DoMove(gv.View, o.Location, newpos);
                                newpos.X -= 1;
                                o.DoMove(gv.View, o.Location, newpos);
                            }

                            EncryptIfSecured(filename);
                            return gv;
                        }
                    }
                }
                EncryptIfSecured(filename);
            }

            return null;
        }

        private static void EncryptIfSecured(string filename) {
            // Does nothing when security is disabled. Otherwise it encrypts the named file with
            // the key from SecurityAPI.
            if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) {
                softLogic_Security_Function.Security_Class sc = new softLogic_Security_Function.Security_Class();
                sc.encrypt_File(filename, pbsSecurityEditor.SecurityAPI.pbsGetKey());
            }
        }

        // search all children windows to find all with a particular Document
        public static System.Collections.IList FindWindows(Form mdiparent, GraphDoc doc) {
            // Documents are matched by reference, and only against each child's main document, so
            // documents in POU tabs never match. The list includes the calling window when that
            // window shows doc, and it is empty when no window does.
            ArrayList list = new ArrayList();
            foreach (Form child in mdiparent.MdiChildren) {
                GraphViewWindow docView = child as GraphViewWindow;
                if (docView != null && docView.Doc == doc)
                    list.Add(docView);
            }

            return list;
        }

        private void GraphViewWindow_Load(object sender, EventArgs e) {
            this.myView.BackColor = _FBBackcolor;            
        }

        private void myView_ObjectEnterLeave(object sender, GoObjectEnterLeaveEventArgs e) {
     
            // Both labels start empty, so moving the pointer onto empty space (To is null) or onto
            // a node of another kind clears the status bar.
            string s1 = "";
            string s2 = "";
            if (e.To != null) {
                // Node kinds are tried in order: input signal, output signal, function block,
                // comment. Only a function block fills the second label, for example "ExeSeq=3"
                // for a block with an execution sequence of 3.
                InputSignalCls ics = e.To.ParentNode as InputSignalCls;
                if (ics != null) {
                    s1 = "Input Signal=" + ics.Text;
                }
                else {
                        OutputSignalCls os = e.To.ParentNode as OutputSignalCls;
                        if (os != null) {
                            s1 = "Output Signal =" + os.Text;
                        }
                        else {
                            InfoNode8 pIN = e.To.ParentNode as InfoNode8;
                            if (pIN != null) {
                                s1 = "Function Block =" + pIN.Text;
                                s2 = "ExeSeq=" + ((VSFBEditor.InfoNode8)pIN).ExeSeq.ToString();
                            }
                            else {
                                GoComment pGC = e.To.ParentNode as GoComment;
                                if (pGC != null) {
                                    s1 = "Comment=" + pGC.Text;
                                }
                            }
                        }
                }
            }
            toolStripStatusLabel4.Text = s1;
            toolStripStatusLabel5.Text = s2;
        }

        private void myView_ObjectHover(object sender, GoObjectEventArgs e) {

            // Focus is taken only when no text edit is in progress, so hovering does not interrupt
            // an edit. The hovered object's parent node is then selected.
            if (!this.myView.IsEditing)
            {
                this.myView.RequestFocus();
            }
            this.myView.Selection.Select(e.GoObject.ParentNode);

        }

        private void myView_Click(object sender, EventArgs e)  {

        }

        private void myView_ObjectSingleClicked(object sender, GoObjectEventArgs e) {
            // The grid shows the clicked node if it is a function block, an input signal or an
            // output signal. Any other object, such as a comment or a link, clears the grid. POU
            // tab views share this handler.
            InfoNode8 s1 = e.GoObject.ParentNode as InfoNode8;
            if (s1 != null) {
                pbsPropertyGrid.SelectedObject = s1;
                return;
            }
            InputSignalCls s2 = e.GoObject.ParentNode as InputSignalCls;
            if (s2 != null) {
                pbsPropertyGrid.SelectedObject = s2;
                return;
            }
            OutputSignalCls s3 = e.GoObject.ParentNode as OutputSignalCls;
            if (s3 != null) {
                pbsPropertyGrid.SelectedObject = s3;
                return;
            }
            pbsPropertyGrid.SelectedObject = null;
        }

        private void uiTab1_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {
            // The new page is recorded before the main form refreshes its comment, FB instance and
            // variable lists.
            CurSelectedPage = e.Page;

            MainForm.App.UpdateComments();
            MainForm.App.UpdateFBInstances();
            MainForm.App.UpdateVars();
       }

        private void uiTab1_ClosingTab(object sender, Janus.Windows.UI.Tab.TabCancelEventArgs e)
        {
            // The main tab is recognised by its text and can never be closed. Any other tab is
            // passed to ClosePOU with the main document's folder and the POU name taken from the
            // page text.
            if (e.Page.Text == "MainPOU") {
                e.Cancel = true;
                return;
            } 

            MainForm.App.ClosePOU(Path.GetDirectoryName(myView.Doc.Location), e.Page.Text);            
        }
    }
}
