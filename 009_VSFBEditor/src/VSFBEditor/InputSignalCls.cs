/*
 * Defines a signal source node for the diagram: a single grey bar with a top label that defaults
 * to "DRV", a bottom label that defaults to "SignalName", and one unnamed red diamond output port
 * on the right. Unlike the function-block node, it builds itself fully in its constructor, with no
 * input ports and no icon image. Its context menu hands the node to the main form's dialogs for
 * choosing DRV or OPC signals, forcing a value and editing properties.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    [Serializable()]
    public class InputSignalCls : GoGeneralNode
    {
        public object TagValue;
        public string TagType;
        public string TagName;
        /// <summary>
        /// Builds the node at once: the base Initialize is called with no resources or icon name,
        /// empty labels, zero inputs and one output, and then the labels get editable default
        /// texts.
        /// </summary>
        public InputSignalCls()
        {
            this.LeftPortsAlignment = GoObject.Middle;
            this.LeftPortLabelsInside = true;
            this.LeftPortsLabelSpacing = 4;
            this.RightPortsAlignment = GoObject.Middle;
            this.RightPortLabelsInside = true;
            this.RightPortsLabelSpacing = 4;
            this.Editable = true;
            this.Resizable = true;
            // Must run before the label and port lines below, which use objects it creates.
            Initialize(null, null, "", "", 0, 1);

            this.TopLabel.Bold = false;
            this.TopLabel.Editable = true;
            this.TopLabel.Text = "DRV";
            this.BottomLabel.Editable = true;
            this.BottomLabel.Text = "SignalName";

            this.GetRightPort(0).Name = "";
            GoGroup g0 = new GoGroup();
            g0.Selectable = false;
            g0.AutoRescales = false;
            g0.Resizable = true;
            // The empty group takes child index 1, the same slot InfoNode8 uses for its header.
            this.Insert(1, g0);

        }
        /// <summary>
        /// Returns a list group holding one 100 by 20 bar, so the icon has a single child; res and
        /// iconname are not used and no image is added.
        /// </summary>
        protected override GoObject CreateIcon(ResourceManager res, String iconname)
        {
            GoRectangle bground = new GoRectangle();
            bground.Selectable = false;
            bground.Size = new SizeF(100, 20);
            bground.FillSimpleGradient(Color.Gray, Color.Beige, 32);

            GoListGroup icon = new GoListGroup();
            icon.Selectable = false;
            icon.AutoRescales = false;
            icon.TopLeftMargin = new SizeF(0, 0);
            icon.BottomRightMargin = new SizeF(0, 0);
            icon.Add(bground);
            return icon;
        }
        /// <summary>
        /// The "DRV Signals" item opens ShowDrvSignals and "OPC Signals" ShowSignals.
        /// </summary>
        public override GoContextMenu GetContextMenu(GoView view)
        {
            return new GoContextMenu(view)
            {

                MenuItems = 
                { 
                  new MenuItem("Copy",         new EventHandler(Copy_Command))
                , new MenuItem("Cut",         new EventHandler(Cut_Command))
                , new MenuItem("DRV Signals",         new EventHandler(DRVSignals_Command))
                , new MenuItem("OPC Signals",         new EventHandler(Signals_Command))
                , new MenuItem("Properties",  new EventHandler(Properties_Command))
                , new MenuItem("Force",  new EventHandler(Force_Command))
                
                }
            };
        }

        private void Copy_Command(Object sender, EventArgs e)
        {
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
        /// <summary>
        /// Passes the node to the main form without changing the view's selection.
        /// </summary>
        private void Properties_Command(Object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
            {
                MainForm.App.ShowProperties(view, this);
            }
        }
        /// <summary>
        /// Opens the main form's force dialog for this node. Like the other commands, it does
        /// nothing when no view is found for the menu item.
        /// </summary>
        private void Force_Command(Object sender, EventArgs e)
        {

            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
            {
                MainForm.App.ShowForceSignals(view, this);
            }
        }
        private void Signals_Command(Object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
            {
                MainForm.App.ShowSignals(view, this);
            }
        }
        private void DRVSignals_Command(Object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
            {
                MainForm.App.ShowDrvSignals(view, this);
            }
        }
        /// <summary>
        /// The single output port is a 6 by 6 red diamond on the right that can only start links,
        /// and unlike InfoNode8's ports it rescales with the node.
        /// </summary>
        protected override GoGeneralNodePort CreatePort(bool input)
        {
            GoGeneralNodePort port = new GoGeneralNodePort();
            port.Size = new SizeF(6, 6);
            port.Style = GoPortStyle.Diamond;
            port.BrushColor = Color.Red;
            port.PenColor = Color.Red;
            port.PenWidth = 2;
            port.AutoRescales = true;
            port.LeftSide = input;
            port.IsValidFrom = !input;
            port.IsValidTo = input;
            return port;
        }
        public override GoObject SelectionObject
        {
            get { return this; }
        }
        /// <summary>
        /// The port label cannot be edited in place, and the constructor leaves it empty by naming
        /// the port "".
        /// </summary>
        protected override GoGeneralNodePortLabel CreatePortLabel(bool input)
        {
            GoGeneralNodePortLabel label = new GoGeneralNodePortLabel();
            label.Editable = false;
            return label;
        }
        /// <summary>
        /// Adds nothing to the base copy beyond the cast.
        /// </summary>
        public override GoObject CopyObject(GoCopyDictionary env)
        {

            InputSignalCls copy = (InputSignalCls)base.CopyObject(env);
            return copy;
        }

        /// <summary>
        /// Uses the same band layout as InfoNode8. With the one-bar icon from CreateIcon,
        /// icon.Count is 1, so the height step and the bottom-label step are skipped and only the
        /// top label is centred on the bar. The bottom label keeps the place the base layout gives
        /// it.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {

            base.LayoutChildren(childchanged);

            GoGroup icon = this.Icon as GoGroup;
            
            if (icon != null)
            {
                GoObject label1 = this.TopLabel;
                GoObject label2 = this.BottomLabel;

                if (icon.Count > 1)
                {
                    int nP;
                    float lwidth;
                    nP = this.LeftPortsCount;
                    lwidth = 0;
                    for (int i = 0; i < nP; i++)
                    {
                        GoGeneralNodePort p = this.GetLeftPort(i);
                        if (p != null && p.Visible)
                            lwidth += p.PortAndLabelHeight;
                    }
                    float rwidth = lwidth;
                    nP = this.RightPortsCount;
                    lwidth = 0;
                    for (int i = 0; i < nP; i++)
                    {
                        GoGeneralNodePort p = this.GetRightPort(i);
                        if (p != null && p.Visible)
                            lwidth += p.PortAndLabelHeight;
                    }
                    rwidth = Math.Max(rwidth, lwidth);
                    rwidth = rwidth + 10;
                    icon[1].Height = rwidth;
                    GoObject img = this.Image;
                    if (img != null)
                        img.Center = icon[1].Center;
                }


                if (label1 != null && icon.Count > 0)
                {
                    label1.Center = icon[0].Center;
                }
                if (label2 != null && icon.Count > 2)
                {
                    label2.Center = icon[2].Center;
                }
            }
        }
        /// <summary>
        /// Returns whatever the base handling returns, so a click behaves as it does for any
        /// general node.
        /// </summary>
        public override bool OnSingleClick(GoInputEventArgs evt, GoView view)
        {
            return base.OnSingleClick(evt, view);
        }
    }
}
