/*
 * Lists the diagram's input and output signal nodes whose top label reads "lnk" in a tree, and
 * double-clicking an entry recenters the view on that signal at scale 1. View must be assigned
 * before the form loads, because Load walks View.Document without a null check. Each activation
 * starts a transaction on the view, and deactivation or closing finishes it under the same name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    internal class DrvTagStruct
    {
        public string Path;
        public string Type;
    }

    public class FrmLinks : System.Windows.Forms.Form
    {
        private GoView myView = null;
        public GoView View
        {
            get { return myView; }
            set { myView = value; }
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeView1;

        public FrmLinks()
        {
            InitializeComponent();
        }

        private void FrmLinks_Load(object sender, System.EventArgs e)
        {
            foreach (GoObject o in View.Document)
            {
                if (o is InputSignalCls)
                {
                    InputSignalCls iSig = o as InputSignalCls;
                    // The comparison is lowercased, so "LNK" or "Lnk" also match. The tree text is
                    // the bottom label, and Tag keeps the signal object for the double-click
                    // handler.
                    if (iSig.TopLabel.Text.ToLower() == "lnk")
                    {
                        TreeNode n = new TreeNode(iSig.BottomLabel.Text);
                        n.Tag = iSig;
                        treeView1.Nodes.Add(n);
                    }
                }
                else if (o is OutputSignalCls)
                {
                    OutputSignalCls oSig = o as OutputSignalCls;
                    if (oSig.TopLabel.Text.ToLower() == "lnk")
                    {
                        TreeNode n = new TreeNode(oSig.BottomLabel.Text);
                        n.Tag = oSig;
                        treeView1.Nodes.Add(n);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected TreeNode itself, not the signal in its Tag, and null when nothing
        /// is selected.
        /// </summary>
        public Object Object
        {
            get { return treeView1.SelectedNode; }
        }

        /// <summary>
        /// Edits made while this form is active are grouped into one transaction, which
        /// OnDeactivate or OnClosed finishes as "Property Form Changes".
        /// </summary>
        protected override void OnActivated(EventArgs evt)
        {
            if (View != null)
                View.StartTransaction();
            base.OnActivated(evt);
        }
        protected override void OnDeactivate(EventArgs evt)
        {
            base.OnDeactivate(evt);
            if (View != null)
                View.FinishTransaction("Property Form Changes");
        }
        protected override void OnClosed(EventArgs evt)
        {
            base.OnClosed(evt);
            if (View != null)
                View.FinishTransaction("Property Form Changes");
            // Clearing View after the final FinishTransaction keeps later activation events from
            // opening a transaction on the view.
            View = null;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(225, 518);
            this.treeView1.TabIndex = 0;
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            // 
            // FrmLinks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(225, 518);
            this.Controls.Add(this.treeView1);
            this.MaximizeBox = false;
            this.Name = "FrmLinks";
            this.Text = "Link List";
            this.Load += new System.EventHandler(this.FrmLinks_Load);
            this.ResumeLayout(false);

        }
        #endregion


        private void treeView1_DoubleClick(object sender, System.EventArgs e)
        {
            if (treeView1.SelectedNode == null)
                return;
            // The as-cast gives null for output signals, so those fall through to the output
            // branch.
            InputSignalCls iSig = treeView1.SelectedNode.Tag as InputSignalCls;
            if(iSig != null)
            {
                View.RescaleWithCenter(1f, new PointF(iSig.Location.X, iSig.Location.Y));
                return;
            }
            OutputSignalCls oSig = treeView1.SelectedNode.Tag as OutputSignalCls;
            // Load adds only input and output signals, so any Tag that is not an input signal is
            // read as an output signal here.
            View.RescaleWithCenter(1f, new PointF(oSig.Location.X, oSig.Location.Y));
        }
    }
}
