/*
 * Defines a diagram node for an output signal, built on GoGeneralNode with one left port that
 * accepts links and no right port. Its top label starts as "DRV" and its bottom label as
 * "SignalName", and both can be edited. The icon is a gradient-filled rectangle inside a list
 * group, and LayoutChildren keeps the top label centred on that rectangle. The context menu copies
 * or cuts through the view that shows the node, or passes the view and the node to MainForm.App to
 * pick DRV or OPC signals or show properties. The four Tag fields are public and are not set in
 * this class.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using Northwoods.Go;

namespace VSFBEditor
{
    /// <summary>
    /// The output-side counterpart of InputSignalCls: one input port on the left, which links
    /// from block outputs end on.
    /// </summary>
    [Serializable()]
    public class OutputSignalCls : GoGeneralNode
    {
        public object TagValue;
        public string TagType;
        public string TagName;
        public string TagFileName;
        public OutputSignalCls()
        {
            this.LeftPortsAlignment = GoObject.Middle;
            this.LeftPortLabelsInside = true;
            this.LeftPortsLabelSpacing = 4;
            this.RightPortsAlignment = GoObject.Middle;
            this.RightPortLabelsInside = true;
            this.RightPortsLabelSpacing = 4;
            this.Editable = true;
            this.Resizable = true;
            // With a null resource manager and icon name, Initialize builds the icon through
            // CreateIcon below, empty labels, one left (input) port and no right port. The labels
            // and the port exist only after this call, so the lines below must follow it.
            Initialize(null, null, "", "", 1, 0);

            this.TopLabel.Bold = false;
            this.TopLabel.Editable = true;
            this.TopLabel.Text = "DRV";
            this.BottomLabel.Editable = true;
            this.BottomLabel.Text = "SignalName";

            this.GetLeftPort(0).Name = "";
            GoGroup g0 = new GoGroup();
            g0.Selectable = false;
            g0.AutoRescales = false;
            g0.Resizable = true;
            this.Insert(1, g0);
        }

        protected override GoObject CreateIcon(ResourceManager res, String iconname)
        {
            GoRectangle bground = new GoRectangle();
            bground.Selectable = false;
            bground.Size = new SizeF(100, 20);
            bground.FillSimpleGradient(Color.Beige, Color.Gray, 32);

            // The rectangle is wrapped in a list group with zero margins, so the icon is exactly
            // the 100×20 rectangle. LayoutChildren finds that rectangle again as icon[0].
            GoListGroup icon = new GoListGroup();
            icon.Selectable = false;
            icon.AutoRescales = false;
            icon.TopLeftMargin = new SizeF(0, 0);
            icon.BottomRightMargin = new SizeF(0, 0);
            icon.Add(bground);
            return icon;
        }

        public override GoContextMenu GetContextMenu(GoView view)
        {
            // A new menu is built each time it is asked for, and every item is bound to this
            // node's handlers.
            return new GoContextMenu(view)
            {
                MenuItems =
                {
                  new MenuItem("Copy",         new EventHandler(Copy_Command))
                , new MenuItem("Cut",          new EventHandler(Cut_Command))
                , new MenuItem("DRV Signals",  new EventHandler(DRVSignals_Command))
                , new MenuItem("OPC Signals",  new EventHandler(Signals_Command))
                , new MenuItem("Properties",   new EventHandler(Properties_Command))
                }
            };
        }

        private void Copy_Command(Object sender, EventArgs e)
        {
            // FindView gives the view the menu was opened from; when there is none, the command
            // does nothing.
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
                view.EditCopy();
        }
        private void Cut_Command(Object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
                view.EditCut();
        }
        private void DRVSignals_Command(Object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            // The node itself is passed so that the chosen signal is applied to this node.
            if (view != null)
                MainForm.App.ShowDrvSignals(view, this);
        }
        private void Signals_Command(Object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
                MainForm.App.ShowSignals(view, this);
        }
        private void Properties_Command(Object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
                MainForm.App.ShowProperties(view, this);
        }

        /// <summary>
        /// Ports on the left only accept links, so links end here and never start here.
        /// </summary>
        protected override GoGeneralNodePort CreatePort(bool input)
        {
            GoGeneralNodePort port = new GoGeneralNodePort();
            port.Size = new SizeF(6, 6);
            port.Style = GoPortStyle.Diamond;
            port.BrushColor = Color.Blue;
            port.PenColor = Color.Blue;
            port.PenWidth = 2;
            port.AutoRescales = true;
            // For input = true the port sits on the left and is a valid link end but not a start.
            // An output port would be the reverse, though Initialize creates none.
            port.LeftSide = input;
            port.IsValidFrom = !input;
            port.IsValidTo = input;
            return port;
        }
        public override GoObject SelectionObject
        {
            // Selection handles surround the whole node, not only the icon.
            get { return this; }
        }
        protected override GoGeneralNodePortLabel CreatePortLabel(bool input)
        {
            GoGeneralNodePortLabel label = new GoGeneralNodePortLabel();
            // Port labels cannot be edited in place; only the top and bottom labels can.
            label.Editable = false;
            return label;
        }

        public override void LayoutChildren(GoObject childchanged)
        {
            // The base layout runs first, then the top label is moved onto the rectangle's centre
            // so "DRV" sits inside the box. The guard skips this when the icon is not a group or
            // is still empty.
            base.LayoutChildren(childchanged);
            GoGroup icon = this.Icon as GoGroup;
            if (icon != null && this.TopLabel != null && icon.Count > 0)
                this.TopLabel.Center = icon[0].Center;
        }
    }
}
