using Northwoods.Go;
using System;
using System.Drawing;
using System.Windows.Forms;
using VSFBEditor;

namespace BelmeRex
{
    public partial class FrmFBInstanceList : Form
    {
        public FrmFBInstanceList()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Only blocks whose InstanceName differs from FBName are listed. View must be set before
        /// the form loads, because Load reads View.Document.
        /// </summary>
        private void FrmFBInstanceList_Load(object sender, EventArgs e)
        {
            foreach (GoObject O in View.Document)
            {
                if (O is InfoNode8)
                {
                    InfoNode8 F = O as InfoNode8;
                    if (F.FBName != F.InstanceName)
                    {
                        TreeNode TN = new TreeNode(F.InstanceName);
                        // The block is kept in Tag so a double-click can find it again. Every node
                        // added here carries one.
                        TN.Tag = F;
                        this.treeView1.Nodes.Add(TN);
                    }
                }
            }
        }

        public GoView View
        {
            get { return myView; }
            set { myView = value; }
        }

        private GoView myView;

        /// <summary>
        /// Returns the selected TreeNode, not the block, and null when nothing is selected.
        /// </summary>
        public object Object
        {
            get { return this.treeView1.SelectedNode; }
        }

        // Whenever we activate this form we need to start a transaction.
        protected override void OnActivated(System.EventArgs evt)
        {
            if (this.View != null)
                this.View.StartTransaction();
            base.OnActivated(evt);
        }
        // Whenever we deactivate this form we need to end the transaction.
        protected override void OnDeactivate(System.EventArgs evt)
        {
            base.OnDeactivate(evt);
            if (this.View != null)
                this.View.FinishTransaction("Property Form Changes");
        }
        // Also, whenever we close we need to end any unfinished transaction.
        // Null out the View property, so we don't
        // try to start a transaction if we are reactivated.
        protected override void OnClosed(System.EventArgs evt)
        {
            base.OnClosed(evt);
            if (this.View != null)
                this.View.FinishTransaction("Property Form Changes");
            View = null;
        }

        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode == null)
                return;
            InfoNode8 F = this.treeView1.SelectedNode.Tag as InfoNode8;
            // Resets zoom to 1 and centres the view on the block's location.
            this.View.RescaleWithCenter(1, new System.Drawing.PointF(F.Location.X, F.Location.Y));
        }
    }
}
