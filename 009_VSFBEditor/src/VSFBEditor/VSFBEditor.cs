/*
 * Holds four dialogs that edit a Northwoods.Go diagram, plus a link type that paints itself with a
 * colour gradient. FrmSignals and FrmOutputSignals list the XML files in the OPC folder under the
 * startup path, read a file's tag entries when its node is expanded, and on double-click write the
 * chosen "file:tag" into the label of the signal object they hold. FrmReplace rewrites text in the
 * bottom labels of signal objects, and FrmSearch lists matching signal objects and centres the
 * view on one. Each dialog starts a view transaction when activated and finishes it on
 * deactivation or close. GradientColorLink reports colour changes through Changed so that
 * ChangeValue can replay them.
 */
using Northwoods.Go;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

#region Designer generated code

namespace VSFBEditor
{
  /// <summary>
  /// Dialog that assigns an OPC tag to an OutputSignalCls held in Object. A caller must set View
  /// before Object, because setting View clears Object.
  /// </summary>
  public class FrmOutputSignals : System.Windows.Forms.Form
  {
    /// <summary>
    /// Diagram view whose transaction wraps every edit made while this form is active; null means
    /// no transaction is used.
    /// </summary>
    Northwoods.Go.GoView myView;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.TreeView SignalTree;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBox1;
    
    public Northwoods.Go.GoView View {
      get {
        return myView;
      }
      set {
        // Clearing Object here also runs when OnClosed sets View to null, so the form lets go of
        // its target on close.
        Object = null;
        myView = value;
      }
    }
    
    /// <summary>
    /// The transaction is opened before base.OnActivated raises Activated, so handlers of that
    /// event already run inside it.
    /// </summary>
    protected override void OnActivated(System.EventArgs evt) {
      if (View != null)
        View.StartTransaction();
      base.OnActivated(evt);
    }
    
    /// <summary>
    /// Closes the transaction after base.OnDeactivate, so Deactivate handlers still run inside it.
    /// </summary>
    protected override void OnDeactivate(System.EventArgs evt) {
      base.OnDeactivate(evt);
      if (View != null)
        View.FinishTransaction("OutputSignal Form Changes");
    }
    
    /// <summary>
    /// Finishes the transaction once more in case the form closes without being deactivated first,
    /// then detaches from the view.
    /// </summary>
    protected override void OnClosed(System.EventArgs evt) {
      base.OnClosed(evt);
      if (View != null)
        View.FinishTransaction("OutputSignal Form Changes");
      View = null;
    }
    
    /// <summary>
    /// Starts as a fresh object, so a double-click works even before a caller assigns Object.
    /// </summary>
    OutputSignalCls _InputObj = new OutputSignalCls();
    
    public object Object {
      get {
        return _InputObj;
      }
      set {
        // The as cast gives null for any value that is not an OutputSignalCls.
        _InputObj = value as OutputSignalCls;
      }
    }
    public FrmOutputSignals()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
    }
    
    /// <summary>
    /// Adds one root node for each file whose extension is .xml in any letter case. Each root gets
    /// a "*" placeholder child so that it shows an expand glyph; the tags themselves are read only
    /// in GroupExpanded.
    /// </summary>
    private void FrmSignals_Load(object sender, System.EventArgs e)
    {
      System.IO.DirectoryInfo myDir = new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath + "\\OPC");
      // AfterExpand is wired here rather than in InitializeComponent, so expansion is handled only
      // after the form has loaded.
      SignalTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.GroupExpanded);
      foreach (System.IO.FileInfo fileinfo in myDir.GetFiles()) {
        if (fileinfo.Extension.ToUpper() == ".XML") {
          System.Windows.Forms.TreeNode myNode = new System.Windows.Forms.TreeNode();
          myNode.Text = fileinfo.Name;
          myNode.Tag = fileinfo.Name;
          myNode.Nodes.Add("*");
          SignalTree.Nodes.Add(myNode);
        }
      }
    }
    
    
    /// <summary>
    /// Rebuilds the expanded node's children from the file named by its text. s1 drops the last
    /// four characters, the extension, so "Plant1.xml" gives the tag prefix "Plant1".
    /// </summary>
    private void GroupExpanded(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
      System.Windows.Forms.TreeNode a = e.Node;
      string s = a.Text;
      string s1 = s.Substring(0, s.Length - 4);
      // Removes the placeholder and any earlier load, so each expansion rereads the file and
      // applies the filter text as it is at that moment.
      a.Nodes.Clear();
      try {
        string spath = System.Windows.Forms.Application.StartupPath + "\\OPC\\" + s;
        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        // With no resolver, external DTDs and entities named in the file are not fetched.
        xmlDoc.XmlResolver = null;
        
        xmlDoc.Load(spath);
        
        // Only a top-level node named VISIONOPCXML is read. Each such root first adds its own "*"
        // entry, which the double-click handler skips.
        foreach (System.Xml.XmlNode node1 in xmlDoc.ChildNodes) {
          if (node1.Name == "VISIONOPCXML") {
            a.Nodes.Add("*");
            foreach (System.Xml.XmlNode node in node1) {
              string c = node.Name;
              
              // In a TagNode, Name sets the text and the tag, and Type appends to the text. For
              // example, Name "Valve3" and Type "BOOL" give the text "Valve3  (BOOL)" and the tag
              // "Plant1:Valve3". If Type comes before Name, Name overwrites the text and the type
              // is lost.
              if (c == "TagNode") {
                System.Windows.Forms.TreeNode d = new System.Windows.Forms.TreeNode();
                foreach (System.Xml.XmlNode child in node) {
                  c = child.Name;
                  switch (c) {
                    case "Name":
                      d.Text = child.InnerText;
                      d.Tag = s1 + ":" + child.InnerText;
                      break;
                    case "Type":
                      d.Text = d.Text + "  (" + child.InnerText + ")";
                      break;
                  }
                }
                // The filter is a case-sensitive substring test on the display text, so it also
                // matches the type in brackets. An empty filter keeps every tag.
                if (textBox1.Text != "") {
                  if (d.Text.Contains(textBox1.Text)) {
                    a.Nodes.Add(d);
                  }
                } else {
                  a.Nodes.Add(d);
                }
              }
            }
          }
        }
      } catch  {
        System.Windows.Forms.MessageBox.Show("Error in Config File");
      }
    }
    
    /// <summary>
    /// Acts only on a child node that is not the placeholder, so file nodes are ignored. The tag
    /// string goes into the bottom label and "OPC" into the top label, inside the transaction
    /// opened on activation.
    /// </summary>
    private void SignalTree_DoubleClick(object sender, System.EventArgs e)
    {
      if (SignalTree.Nodes.Count > 0 && SignalTree.SelectedNode != null && SignalTree.SelectedNode.Parent != null && SignalTree.SelectedNode.Text != "*") {
        _InputObj.BottomLabel.Text = SignalTree.SelectedNode.Tag.ToString();
        _InputObj.TopLabel.Text = "OPC";
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components stays null unless the designer adds container-owned components, so usually only
      // the base disposal runs.
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.SignalTree = new System.Windows.Forms.TreeView();
      this.label1 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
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
      this.splitContainer1.Panel1.Controls.Add(this.label1);
      this.splitContainer1.Panel1.Controls.Add(this.textBox1);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.SignalTree);
      this.splitContainer1.Size = new System.Drawing.Size(503, 453);
      this.splitContainer1.SplitterDistance = 48;
      this.splitContainer1.TabIndex = 0;
      // 
      // SignalTree
      // 
      this.SignalTree.BackColor = System.Drawing.Color.PowderBlue;
      this.SignalTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SignalTree.Location = new System.Drawing.Point(0, 0);
      this.SignalTree.Name = "SignalTree";
      this.SignalTree.Size = new System.Drawing.Size(503, 401);
      this.SignalTree.TabIndex = 1;
      this.SignalTree.DoubleClick += new System.EventHandler(this.SignalTree_DoubleClick);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 14);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(35, 13);
      this.label1.TabIndex = 3;
      this.label1.Text = "Filter";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(53, 14);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(438, 20);
      this.textBox1.TabIndex = 2;
      // 
      // FrmOutputSignals
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(503, 453);
      this.Controls.Add(this.splitContainer1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "FrmOutputSignals";
      this.Text = "Output  Signals";
      this.Load += new System.EventHandler(this.FrmSignals_Load);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);
      
    }
  }
}
#endregion

#region Designer generated code

namespace VSFBEditor
{
  /// <summary>
  /// Dialog that replaces text in the bottom labels of InputSignalCls and OutputSignalCls objects,
  /// either in the current selection or in the whole document.
  /// </summary>
  public class FrmReplace : System.Windows.Forms.Form
  { 
    Northwoods.Go.GoView myView;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtFindWhat;
    private System.Windows.Forms.TextBox txtReplaceWith;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton RAdioSelected;
    private System.Windows.Forms.RadioButton radioWhole;
    private System.Windows.Forms.Button BtnReplace;
    /// <summary>
    /// Unlike the signal dialogs, setting View here touches no other state.
    /// </summary>
    public Northwoods.Go.GoView View {
      get {
        return myView;
      }
      set {
        myView = value;
      }
    }

    public FrmReplace()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
    }
    
    private void FrmReplace_Load(object sender, System.EventArgs e)
    {
      
    }
    
    /// <summary>
    /// Same transaction pattern as the signal dialogs, under the name "Property Form Changes".
    /// </summary>
    protected override void OnActivated(System.EventArgs evt) {
      if (View != null)
        View.StartTransaction();
      base.OnActivated(evt);
    }
    
    protected override void OnDeactivate(System.EventArgs evt) {
      base.OnDeactivate(evt);
      if (View != null)
        View.FinishTransaction("Property Form Changes");
    }
    
    protected override void OnClosed(System.EventArgs evt) {
      base.OnClosed(evt);
      if (View != null)
        View.FinishTransaction("Property Form Changes");
      View = null;
    }
    
    /// <summary>
    /// Returns at once when the find text is empty. A match is tested against the object's Text,
    /// but the replacement is applied to BottomLabel.Text. Replace is case-sensitive and changes
    /// every occurrence, so find "Plant1" with replace "Plant2" turns "Plant1:Valve3" into
    /// "Plant2:Valve3".
    /// </summary>
    private void BtnReplace_Click(object sender, System.EventArgs e)
    {
      if (string.IsNullOrEmpty(txtFindWhat.Text))
        return;
      // The two radio buttons share groupBox1, so only one can be checked; "Selected Logic" is
      // checked by default.
      if (RAdioSelected.Checked) {
        // Objects in the selection that are neither signal type are skipped.
        foreach (Northwoods.Go.GoObject obj in View.Selection) {
          if (obj is InputSignalCls) {
            InputSignalCls ins = obj as InputSignalCls;
            if (ins.Text.Contains(txtFindWhat.Text)) {
              string ss = ins.BottomLabel.Text;
              ins.BottomLabel.Text = ss.Replace(txtFindWhat.Text, txtReplaceWith.Text);
            }
          } else if (obj is OutputSignalCls) {
            OutputSignalCls outs = obj as OutputSignalCls;
            if (outs.Text.Contains(txtFindWhat.Text)) {
              string ss = outs.BottomLabel.Text;
              outs.BottomLabel.Text = ss.Replace(txtFindWhat.Text, txtReplaceWith.Text);
            }
          }
        }
      } else if (radioWhole.Checked) {
        // Walks the view's document and changes every signal object of either type whose Text
        // contains the find text.
        foreach (Northwoods.Go.GoObject obj in View.Document) {
          if (obj is InputSignalCls) {
            InputSignalCls ins = obj as InputSignalCls;
            if (ins.Text.Contains(txtFindWhat.Text)) {
              string ss = ins.BottomLabel.Text;
              ins.BottomLabel.Text = ss.Replace(txtFindWhat.Text, txtReplaceWith.Text);
            }
          } else if (obj is OutputSignalCls) {
            OutputSignalCls outs = obj as OutputSignalCls;
            if (outs.Text.Contains(txtFindWhat.Text)) {
              string ss = outs.BottomLabel.Text;
              outs.BottomLabel.Text = ss.Replace(txtFindWhat.Text, txtReplaceWith.Text);
            }
          }
        }
      }
    }
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.txtFindWhat = new System.Windows.Forms.TextBox();
      this.txtReplaceWith = new System.Windows.Forms.TextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.RAdioSelected = new System.Windows.Forms.RadioButton();
      this.radioWhole = new System.Windows.Forms.RadioButton();
      this.BtnReplace = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(27, 33);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(59, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Find What:";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(27, 65);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(75, 13);
      this.label2.TabIndex = 1;
      this.label2.Text = "Replace With:";
      // 
      // txtFindWhat
      // 
      this.txtFindWhat.Location = new System.Drawing.Point(115, 32);
      this.txtFindWhat.Name = "txtFindWhat";
      this.txtFindWhat.Size = new System.Drawing.Size(280, 20);
      this.txtFindWhat.TabIndex = 2;
      // 
      // txtReplaceWith
      // 
      this.txtReplaceWith.Location = new System.Drawing.Point(115, 65);
      this.txtReplaceWith.Name = "txtReplaceWith";
      this.txtReplaceWith.Size = new System.Drawing.Size(280, 20);
      this.txtReplaceWith.TabIndex = 3;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.RAdioSelected);
      this.groupBox1.Controls.Add(this.radioWhole);
      this.groupBox1.Location = new System.Drawing.Point(30, 110);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(365, 100);
      this.groupBox1.TabIndex = 4;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Replace Condition";
      // 
      // RAdioSelected
      // 
      this.RAdioSelected.AutoSize = true;
      this.RAdioSelected.Checked = true;
      this.RAdioSelected.Location = new System.Drawing.Point(207, 42);
      this.RAdioSelected.Name = "RAdioSelected";
      this.RAdioSelected.Size = new System.Drawing.Size(96, 17);
      this.RAdioSelected.TabIndex = 1;
      this.RAdioSelected.TabStop = true;
      this.RAdioSelected.Text = "Selected Logic";
      this.RAdioSelected.UseVisualStyleBackColor = true;
      // 
      // radioWhole
      // 
      this.radioWhole.AutoSize = true;
      this.radioWhole.Location = new System.Drawing.Point(44, 42);
      this.radioWhole.Name = "radioWhole";
      this.radioWhole.Size = new System.Drawing.Size(85, 17);
      this.radioWhole.TabIndex = 0;
      this.radioWhole.Text = "Whole Logic";
      this.radioWhole.UseVisualStyleBackColor = true;
      // 
      // BtnReplace
      // 
      this.BtnReplace.Location = new System.Drawing.Point(167, 238);
      this.BtnReplace.Name = "BtnReplace";
      this.BtnReplace.Size = new System.Drawing.Size(75, 23);
      this.BtnReplace.TabIndex = 5;
      this.BtnReplace.Text = "Replace";
      this.BtnReplace.UseVisualStyleBackColor = true;
      this.BtnReplace.Click += new System.EventHandler(this.BtnReplace_Click);
      // 
      // FrmReplace
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(425, 288);
      this.Controls.Add(this.BtnReplace);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.txtReplaceWith);
      this.Controls.Add(this.txtFindWhat);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.MaximizeBox = false;
      this.Name = "FrmReplace";
      this.Text = "Replace Tags";
      this.Load += new System.EventHandler(this.FrmReplace_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
#endregion

#region Designer generated code 

namespace VSFBEditor
{
  /// <summary>
  /// Dialog that lists the document's signal objects matching a search string and centres the view
  /// on the one that is double-clicked.
  /// </summary>
  public class FrmSearch : System.Windows.Forms.Form
  {
    Northwoods.Go.GoView myView;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TreeView treeView1;
    private System.Windows.Forms.TextBox txtSearch;
    private System.Windows.Forms.CheckBox chkcase;
    public Northwoods.Go.GoView View {
      get {
        return myView;
      }
      set {
        myView = value;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Returns the selected TreeNode, not the signal object; that object is held in the node's Tag.
    /// </summary>
    public object Object {
      get {
        return treeView1.SelectedNode;
      }
    }
    
    public FrmSearch()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
    }

    private void FrmSearch_Load(object sender, System.EventArgs e)
    {

    }

    protected override void OnActivated(System.EventArgs evt) {
      if (View != null)
        View.StartTransaction();
      base.OnActivated(evt);
    }
    
    protected override void OnDeactivate(System.EventArgs evt) {
      base.OnDeactivate(evt);
      if (View != null)
        View.FinishTransaction("Property Form Changes");
    }
    
    protected override void OnClosed(System.EventArgs evt) {
      base.OnClosed(evt);
      if (View != null)
        View.FinishTransaction("Property Form Changes");
      View = null;
    }
    
    /// <summary>
    /// RescaleWithCenter with 1f sets the view to full scale and centres it on the object's
    /// Location. Nodes whose Tag is neither signal type are ignored.
    /// </summary>
    private void treeView1_DoubleClick(object sender, System.EventArgs e)
    {
      if (treeView1.SelectedNode == null)
        return;
      if (treeView1.SelectedNode.Tag is InputSignalCls) {
        InputSignalCls ins = treeView1.SelectedNode.Tag as InputSignalCls;
        View.RescaleWithCenter(1f, new System.Drawing.PointF(ins.Location.X, ins.Location.Y));
      } else if (treeView1.SelectedNode.Tag is OutputSignalCls) {
        OutputSignalCls outs = treeView1.SelectedNode.Tag as OutputSignalCls;
        View.RescaleWithCenter(1f, new System.Drawing.PointF(outs.Location.X, outs.Location.Y));
      }
    }
    
    /// <summary>
    /// Runs only when Enter is pressed, and clears the list on every run. Empty search text lists
    /// every signal object. With Match Case checked, the default, the test is case-sensitive;
    /// unchecked, both strings are lowered first, so "valve" matches "Valve3".
    /// </summary>
    private void txtSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      if (e.KeyChar == '\r') {
        treeView1.Nodes.Clear();
        foreach (Northwoods.Go.GoObject obj in View.Document) {
          if (obj is InputSignalCls) {
            InputSignalCls ins = obj as InputSignalCls;
            if (txtSearch.Text != "") {
              if (chkcase.Checked) {
                if (ins.Text.Contains(txtSearch.Text)) {
                  System.Windows.Forms.TreeNode tmptree = new System.Windows.Forms.TreeNode(ins.Text);
                  tmptree.Tag = ins;
                  treeView1.Nodes.Add(tmptree);
                }
              } else {
                if (ins.Text.ToLower().Contains(txtSearch.Text.ToLower())) {
                  System.Windows.Forms.TreeNode tmptree = new System.Windows.Forms.TreeNode(ins.Text);
                  tmptree.Tag = ins;
                  treeView1.Nodes.Add(tmptree);
                }
              }
            } else {
              System.Windows.Forms.TreeNode tmptree = new System.Windows.Forms.TreeNode(ins.Text);
              tmptree.Tag = ins;
              treeView1.Nodes.Add(tmptree);
            }
          } else if (obj is OutputSignalCls) {
            OutputSignalCls outs = obj as OutputSignalCls;
            if (txtSearch.Text != "") {
              if (chkcase.Checked) {
                if (outs.Text.Contains(txtSearch.Text)) {
                  System.Windows.Forms.TreeNode tmptree = new System.Windows.Forms.TreeNode(outs.Text);
                  tmptree.Tag = outs;
                  treeView1.Nodes.Add(tmptree);
                }
              } else {
                if (outs.Text.ToLower().Contains(txtSearch.Text.ToLower())) {
                  System.Windows.Forms.TreeNode tmptree = new System.Windows.Forms.TreeNode(outs.Text);
                  tmptree.Tag = outs;
                  treeView1.Nodes.Add(tmptree);
                }
              }
            } else {
              System.Windows.Forms.TreeNode tmptree = new System.Windows.Forms.TreeNode(outs.Text);
              tmptree.Tag = outs;
              treeView1.Nodes.Add(tmptree);
            }
          }
        }
      } 
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      this.treeView1 = new System.Windows.Forms.TreeView();
      this.txtSearch = new System.Windows.Forms.TextBox();
      this.chkcase = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // treeView1
      // 
      this.treeView1.Location = new System.Drawing.Point(12, 101);
      this.treeView1.Name = "treeView1";
      this.treeView1.Size = new System.Drawing.Size(268, 371);
      this.treeView1.TabIndex = 3;
      this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
      // 
      // txtSearch
      // 
      this.txtSearch.Location = new System.Drawing.Point(12, 22);
      this.txtSearch.Name = "txtSearch";
      this.txtSearch.Size = new System.Drawing.Size(268, 20);
      this.txtSearch.TabIndex = 0;
      this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
      // 
      // chkcase
      // 
      this.chkcase.AutoSize = true;
      this.chkcase.Checked = true;
      this.chkcase.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkcase.Location = new System.Drawing.Point(25, 57);
      this.chkcase.Name = "chkcase";
      this.chkcase.Size = new System.Drawing.Size(83, 17);
      this.chkcase.TabIndex = 2;
      this.chkcase.Text = "Match Case";
      this.chkcase.UseVisualStyleBackColor = true;
      // 
      // FrmSearch
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(292, 484);
      this.Controls.Add(this.chkcase);
      this.Controls.Add(this.txtSearch);
      this.Controls.Add(this.treeView1);
      this.MaximizeBox = false;
      this.Name = "FrmSearch";
      this.Text = "Search";
      this.Load += new System.EventHandler(this.FrmSearch_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
#endregion

#region Designer generated code

namespace VSFBEditor
{
  /// <summary>
  /// Same tag picker as FrmOutputSignals, but it targets an InputSignalCls and names its
  /// transaction "InputSignal Form Changes".
  /// </summary>
  public class FrmSignals : System.Windows.Forms.Form
  {
    Northwoods.Go.GoView myView;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.TreeView SignalTree;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBox1;

    /// <summary>
    /// Setting View clears Object, so assign View before Object.
    /// </summary>
    public Northwoods.Go.GoView View {
      get {
        return myView;
      }
      set {
        Object = null;
        myView = value;
      }
    }
    
    protected override void OnActivated(System.EventArgs evt) {
      if (View != null)
        View.StartTransaction();
      base.OnActivated(evt);
    }
    
    protected override void OnDeactivate(System.EventArgs evt) {
      base.OnDeactivate(evt);
      if (View != null)
        View.FinishTransaction("InputSignal Form Changes");
    }
    
    protected override void OnClosed(System.EventArgs evt) {
      base.OnClosed(evt);
      if (View != null)
        View.FinishTransaction("InputSignal Form Changes");
      View = null;
    }

    /// <summary>
    /// Default target, replaced by whatever a caller assigns to Object.
    /// </summary>
    InputSignalCls _InputObj = new InputSignalCls();

    public object Object {
      get {
        return _InputObj;
      }
      set {
        // Becomes null when the value is not an InputSignalCls.
        _InputObj = value as InputSignalCls;
      }
    }
    public FrmSignals()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
    }
    
    /// <summary>
    /// Lists the .xml files of the OPC folder as roots, each with a "*" placeholder child so that
    /// it can be expanded.
    /// </summary>
    private void FrmSignals_Load(object sender, System.EventArgs e)
    {
      System.IO.DirectoryInfo myDir = new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath + "\\OPC");
      SignalTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.GroupExpanded);
      foreach (System.IO.FileInfo fileinfo in myDir.GetFiles()) {
        if (fileinfo.Extension.ToUpper() == ".XML") {
          System.Windows.Forms.TreeNode myNode = new System.Windows.Forms.TreeNode();
          myNode.Text = fileinfo.Name;
          myNode.Tag = fileinfo.Name;
          myNode.Nodes.Add("*");
          SignalTree.Nodes.Add(myNode);
        }
      }
    }
    
    /// <summary>
    /// Reads the expanded file's TagNode entries into child nodes whose Tag is
    /// "file-without-extension:Name", filtered by textBox1 as a case-sensitive substring.
    /// </summary>
    private void GroupExpanded(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
      System.Windows.Forms.TreeNode a = e.Node;
      string s = a.Text;
      string s1 = s.Substring(0, s.Length - 4);
      a.Nodes.Clear();
      try {
        string spath = System.Windows.Forms.Application.StartupPath + "\\OPC\\" + s;
        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        xmlDoc.XmlResolver = null;
        //path to xml file
        xmlDoc.Load(spath);
        
        foreach (System.Xml.XmlNode node1 in xmlDoc.ChildNodes) {
          if (node1.Name == "VISIONOPCXML") {
            a.Nodes.Add("*");
            foreach (System.Xml.XmlNode node in node1) {
              string c = node.Name;
              
              if (c == "TagNode") {
                System.Windows.Forms.TreeNode d = new System.Windows.Forms.TreeNode();
                foreach (System.Xml.XmlNode child in node) {
                  c = child.Name;
                  switch (c) {
                    case "Name":
                      d.Text = child.InnerText;
                      d.Tag = s1 + ":" + child.InnerText;
                      break;
                    case "Type":
                      d.Text = d.Text + "  (" + child.InnerText + ")";
                      break;
                  }
                }
                if (textBox1.Text != "") {
                  if (d.Text.Contains(textBox1.Text)) {
                    a.Nodes.Add(d);
                  }
                } else {
                  a.Nodes.Add(d);
                }
              }
            }
          }
        }
      } catch  {
        System.Windows.Forms.MessageBox.Show("Error in Config File");
      }
    }
    
    /// <summary>
    /// Ignores roots and "*" placeholders, and writes the selected tag path and "OPC" into the held
    /// signal's labels.
    /// </summary>
    private void SignalTree_DoubleClick(object sender, System.EventArgs e)
    {
      if (SignalTree.Nodes.Count > 0 && SignalTree.SelectedNode != null && SignalTree.SelectedNode.Parent != null && SignalTree.SelectedNode.Text != "*") {
        _InputObj.BottomLabel.Text = SignalTree.SelectedNode.Tag.ToString();
        _InputObj.TopLabel.Text = "OPC";
      }
    }
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.label1 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.SignalTree = new System.Windows.Forms.TreeView();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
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
      this.splitContainer1.Panel1.Controls.Add(this.label1);
      this.splitContainer1.Panel1.Controls.Add(this.textBox1);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.SignalTree);
      this.splitContainer1.Size = new System.Drawing.Size(503, 453);
      this.splitContainer1.SplitterDistance = 51;
      this.splitContainer1.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 19);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(35, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Filter";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(53, 19);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(438, 20);
      this.textBox1.TabIndex = 0;
      // 
      // SignalTree
      // 
      this.SignalTree.BackColor = System.Drawing.Color.DarkGray;
      this.SignalTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SignalTree.Location = new System.Drawing.Point(0, 0);
      this.SignalTree.Name = "SignalTree";
      this.SignalTree.Size = new System.Drawing.Size(503, 398);
      this.SignalTree.TabIndex = 1;
      this.SignalTree.DoubleClick += new System.EventHandler(this.SignalTree_DoubleClick);
      // 
      // FrmSignals
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(503, 453);
      this.Controls.Add(this.splitContainer1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "FrmSignals";
      this.Text = "Input Signals";
      this.Load += new System.EventHandler(this.FrmSignals_Load);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
#endregion

namespace VSFBEditor
{
  /// <summary>
  /// Link that draws a gray highlight outline under a three-pixel stroke whose colour blends from
  /// FromColor at the source port to ToColor at the destination port.
  /// </summary>
  [Serializable()]
  public class GradientColorLink : GoLink
  {
    /// <summary>
    /// SubHint values passed to Changed, used by ChangeValue to tell the two colour properties
    /// apart from changes the base class handles.
    /// </summary>
    public const int ChangedFromColor = 10032;
    
    public const int ChangedToColor = 10033;

    private Color myFromColor = Color.Red;
    
    private Color myToColor = Color.Chartreuse;
    
    /// <summary>
    /// A null Pen means the base stroke is not drawn, and the five-pixel gray highlight pen becomes
    /// the outline under the gradient drawn in Paint.
    /// </summary>
    public GradientColorLink()
    {
      this.Pen = null;
      this.HighlightPenColor = Color.Gray;
      this.HighlightPenWidth = 5;
      this.Highlight = true;
    }

    /// <summary>
    /// Draws the highlight path first, then the three-pixel gradient on top, leaving a gray rim
    /// about one pixel wide on each side. The gradient axis runs from the centre of the source port
    /// object to the centre of the destination port object. TileFlipXY mirrors the colours beyond
    /// the ends of that axis.
    /// </summary>
    public override void Paint(Graphics g, GoView view)
    {
      GraphicsPath thispath = MakePath();
      Pen pen = HighlightPen;

      if (pen != null && Highlight)
        g.DrawPath(pen, thispath);

      // draw the path with a gradient color pen,
      // going from FromPort's center to ToPort's center
      if (FromPort != null && ToPort != null)
      {

          PointF p0 = FromPort.GoObject.Center;
        PointF p1 = ToPort.GoObject.Center;
        // A linear gradient needs two distinct points. When the centres coincide, or a port is
        // missing, the path is drawn in thin black instead.
        if (p0 != p1)
        {
          LinearGradientBrush grad = new LinearGradientBrush(p0, p1, this.FromColor, this.ToColor);
          grad.WrapMode = WrapMode.TileFlipXY;
          Pen p = new Pen(grad, 3);
          g.DrawPath(p, thispath);
          p.Dispose();
          grad.Dispose();
          return;
        }
      }
      // otherwise, let people know about the curves,
      // by drawing a thin black line
      g.DrawPath(Pens.Black, thispath);
    }
    
    /// <summary>
    /// Widens the repaint area by 3 on each side so that the stroke outside the path geometry is
    /// redrawn; for example, a 100 by 20 rectangle becomes 106 by 26.
    /// </summary>
    public override RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
    {
      rect.Inflate(3, 3);
      return rect;
    }

    /// <summary>
    /// Calls Changed only when the colour really changes, passing the old and new colours so that
    /// the change can be replayed both ways.
    /// </summary>
    public virtual Color FromColor
    {
      get
      {
        return myFromColor;
      }
      set
      {
        Color oldcolor = myFromColor;
        if (oldcolor != value)
        {
          myFromColor = value;
          Changed(ChangedFromColor, 0, oldcolor, GoObject.NullRect, 0, value, GoObject.NullRect);
        }
      }
    }
    
    /// <summary>
    /// Same pattern as FromColor, under the ChangedToColor hint.
    /// </summary>
    public virtual Color ToColor
    {
      get
      {
        return myToColor;
      }
      set
      {
        Color oldcolor = myToColor;
        if (oldcolor != value)
        {
          myToColor = value;
          Changed(ChangedToColor, 0, oldcolor, GoObject.NullRect, 0, value, GoObject.NullRect);
        }
      }
    }
    
    /// <summary>
    /// GetValue(undo) yields the old colour when undoing and the new one when redoing, and the
    /// value is set through the property. Hints other than the two colour codes go to the base
    /// class.
    /// </summary>
    public override void ChangeValue(GoChangedEventArgs e, bool undo)
    {
      if (e.SubHint == ChangedFromColor)
      {
        FromColor = (Color)e.GetValue(undo);
      }
      else if (e.SubHint == ChangedToColor)
      {
        ToColor = (Color)e.GetValue(undo);
      }
      else
      {
        base.ChangeValue(e, undo);
      }
    }
  }
}
