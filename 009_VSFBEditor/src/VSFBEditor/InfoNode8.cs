/*
 * Builds a function-block node for a GoDiagram view: a box with named input ports on the left,
 * output ports on the right, a grey group header above it, and a body whose height follows the
 * number of ports. Callers set the port counts, the port name lists, and the block, group and
 * instance names, then call one of the Initialize overloads to create the labels, ports and
 * header. Each time the node is laid out, LayoutChildren places the header, labels and image
 * around the three-band icon from CreateIcon. A counter shared by every instance hands out
 * execution numbers as nodes enter a document, and copies drop theirs so they get a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    [Serializable()]
    public class InfoNode8 : GoGeneralNode
    {
        /// <summary>
        /// Only sets port alignment, label placement and editability; the ports, labels and icon
        /// are made later by Initialize.
        /// </summary>
        public InfoNode8()
        {

            this.LeftPortsAlignment = GoObject.Middle;
            this.LeftPortLabelsInside = true;
            this.LeftPortsLabelSpacing = 4;
            this.RightPortsAlignment = GoObject.Middle;
            this.RightPortLabelsInside = true;
            this.RightPortsLabelSpacing = 4;
            this.Editable = true;

        }
        /// <summary>
        /// Shared by all instances: the highest execution number handed out or seen so far. It
        /// starts at 0, so the first number given is 1, and nothing in this class lowers it.
        /// </summary>
        private static int _MyExeSeq = 0;
        /// <summary>
        /// 0 means no number yet, and OnLayerChanged assigns one when the node enters a document.
        /// </summary>
        private int _ExeSeq;
        public int ExeSeq { get { return this._ExeSeq; } set { this._ExeSeq = value; } } 
        /// <summary>
        /// Pre-increments the shared counter: with the counter at 7 it returns 8 and leaves the
        /// counter at 8.
        /// </summary>
        private static int GetNextExeSeq()
        {
            _MyExeSeq++;
            return _MyExeSeq;
        }
        /// <summary>
        /// Names for the left ports, read by index in Initialize, so the list must be set before
        /// that call and hold at least InputPortNum entries.
        /// </summary>
        private List<FBIOStruct> _InputListName;
        public List<FBIOStruct> InputListName { get { return this._InputListName; } set { this._InputListName = value; } }
        private List<FBIOStruct> _OutputListName;
        public List<FBIOStruct> OutputListName { get { return this._OutputListName; } set { this._OutputListName = value; } }
        /// <summary>
        /// The defaults of two inputs and one output apply unless callers change them before
        /// Initialize, and these counts decide how many ports the base Initialize creates.
        /// </summary>
        private int _InputPortNum = 2;
        public int InputPortNum { get { return this._InputPortNum; } set { this._InputPortNum = value; } }
        private int _OutputPortNum = 1;
        public int OutputPortNum { get { return this._OutputPortNum; } set { this._OutputPortNum = value; } }
        private string _FBName ="";
        public string FBName { get { return this._FBName; } set { this._FBName = value; } }
        private string _FBGroup = "";
        public string FBGroup { get { return this._FBGroup; } set { this._FBGroup = value; } }
        private string _InstanceName = "";
        public string InstanceName { get { return this._InstanceName; } set { this._InstanceName = value; } }
        private string _StaticTagsID = "";
        public string StaticTagsID { get { return this._StaticTagsID; } set { this._StaticTagsID = value; } }
        /// <summary>
        /// Same steps as the parameterless Initialize, plus moving the node to pPosition. Any
        /// exception, such as a null port name list or one shorter than its port count, is caught
        /// and shown in a message box with the block and instance names instead of reaching the
        /// caller. After such a failure the node may be left partly built.
        /// </summary>
        public void Initialize(PointF pPosition)
        {
            try
            {


                this.Resizable = false;
                // The base call builds the icon through CreateIcon and the ports through
                // CreatePort, with InstanceName as the top label and FBName as the bottom label.
                // It must come before the label and port lines below, which use what it creates.
                this.Initialize(null, null, _InstanceName, _FBName, _InputPortNum, _OutputPortNum);
                this.TopLabel.Bold = true;
                this.TopLabel.Editable = false;
                this.BottomLabel.Editable = false;
                // Position is set after the parts exist, so the assembled node moves to the given
                // point.
                Position = pPosition;

                int n;
                n = _InputPortNum;
                // Port i on the left takes the name of InputListName[i]. For example, with
                // InputPortNum 2, entries 0 and 1 are read, and a one-entry list throws.
                for (int i = 0; i < n; i++)
                {
                    this.GetLeftPort(i).Name = _InputListName[i].Name;
                }
                n = _OutputPortNum;
                for (int i = 0; i < n; i++)
                {
                    this.GetRightPort(i).Name = _OutputListName[i].Name;
                }


                // The header is a 100 by 20 rounded grey-to-beige bar with the group name centred
                // in bold; neither part can be selected on its own.
                GoGroup g0 = new GoGroup();
                g0.Selectable = false;
                g0.AutoRescales = false;
                GoRoundedRectangle bground = new GoRoundedRectangle();
                bground.Selectable = false;
                bground.Size = new SizeF(100, 20);
                bground.RoundedCornerSpots = 6;
                bground.FillSimpleGradient(Color.Gray, Color.Beige, 32);
                g0.Add(bground);
                GoText bText = new GoText();
                bText.Selectable = false;
                bText.Text = _FBGroup;
                bText.Bold = true;
                bText.Center = bground.Center;
                g0.Add(bText);
                // Inserted at child index 1, the slot the Header property reads; LayoutChildren
                // then puts the header's bottom centre on the icon's top centre.
                this.Insert(1, g0);

            }
            catch
            {
                MessageBox.Show("Error at Opening FB = " + _FBName + " ==>Instance =" + _InstanceName);
            }

        }
        /// <summary>
        /// Runs when the node first enters a document layer. A node with no number takes the next
        /// one, as a copy does. A node that already has one, such as a loaded node, raises the
        /// counter to at least that number, so numbers handed out later stay above it.
        /// </summary>
        protected override void OnLayerChanged(GoLayer oldlayer, GoLayer newlayer, GoObject mainobj)
        {
            base.OnLayerChanged(oldlayer, newlayer, mainobj);
            if (oldlayer == null && newlayer != null && newlayer.IsInDocument)
            {
                InfoNode8 nd = mainobj as InfoNode8;
                if (nd != null)
                {
                    if (nd.ExeSeq == 0)
                    {
                        nd.ExeSeq = GetNextExeSeq();
                    }
                    else if (nd.ExeSeq > _MyExeSeq)
                        _MyExeSeq = nd.ExeSeq;
                }
            }

        }
        /// <summary>
        /// Builds the node in place with no position change and no error handling, so a null or
        /// short port name list throws to the caller.
        /// </summary>
        public void Initialize()
        {


            this.Resizable = false;
            this.Initialize(null, null, _InstanceName, _FBName, _InputPortNum, _OutputPortNum);
            this.TopLabel.Bold = true;
            this.TopLabel.Editable = false;
            this.BottomLabel.Editable = false;

            int n;
            n = _InputPortNum;
            for (int i = 0; i < n; i++)
            {
                this.GetLeftPort(i).Name = _InputListName[i].Name;
            }
            n = _OutputPortNum;
            for (int i = 0; i < n; i++)
            {
                this.GetRightPort(i).Name = _OutputListName[i].Name;
            }
            GoGroup g0 = new GoGroup();
            g0.Selectable = false;
            g0.AutoRescales = false;
            GoRoundedRectangle bground = new GoRoundedRectangle();
            bground.Selectable = false;
            bground.Size = new SizeF(100, 20);
            bground.RoundedCornerSpots = 6;
            bground.FillSimpleGradient(Color.Gray, Color.Beige, 32);
            g0.Add(bground);
            GoText bText = new GoText();
            bText.Selectable = false;
            bText.Text = _FBGroup;
            bText.Bold = true;
            bText.Center = bground.Center;
            g0.Add(bText);
            this.Insert(1, g0);

        }

        /// <summary>
        /// The child at index 1, which Initialize fills with the group header; null while the node
        /// has one child or fewer.
        /// </summary>
        public GoObject Header
        {
            get { return (this.Count > 1 ? this[1] : null); }
        }

        /// <summary>
        /// The child at index 2 when it is a GoButton, else null; CopyObject and LayoutChildren use
        /// it only when present.
        /// </summary>
        public GoButton Button
        {
            get { return (this.Count > 2 ? this[2] as GoButton : null); }
        }
        /// <summary>
        /// Shows the top label text, which Initialize sets to the instance name.
        /// </summary>
        private void but_Action(object sender, GoInputEventArgs e)
        {
            MessageBox.Show(this.TopLabel.Text);
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            // The Action handler is hooked up again on the copy so that its button acts on the
            // copy and not on the source node. The copy takes a new execution number when it
            // enters a document.
            InfoNode8 copy = (InfoNode8)base.CopyObject(env);
            copy.ExeSeq = 0;
            GoButton but = copy.Button;
            if (but != null)
                but.Action += new GoInputEventHandler(copy.but_Action);
            return copy;
        }
        
        /// <summary>
        /// Selection handles surround the whole node rather than one of its parts.
        /// </summary>
        public override GoObject SelectionObject
        {
            get { return this; }
        }
        /// <summary>
        /// Returns a vertical list of three bands that other members read by index: [0] a
        /// square-cornered top bar for the top label; [1] a group holding a 100 by 100 body
        /// rectangle and, when iconname is given, an image at its centre; [2] a rounded footer bar
        /// for the bottom label. With a null iconname the body group has one child and Image
        /// returns null, and a null res leaves the image's resource manager unset.
        /// </summary>
        protected override GoObject CreateIcon(ResourceManager res, String iconname)
        {
            GoRoundedRectangle bground = new GoRoundedRectangle();
            bground.Selectable = false;
            bground.Size = new SizeF(100, 20);
            bground.RoundedCornerSpots = 0;
            bground.FillSimpleGradient(Color.Gray, Color.Beige, 32);


            GoGroup g0 = new GoGroup();
            g0.Selectable = false;

            GoRectangle g0Rec = new GoRectangle();
            g0Rec.Selectable = false;
            g0Rec.Size = new SizeF(100, 100);
            g0Rec.FillSimpleGradient(Color.Gray, Color.Beige, 32);
            g0.Add(g0Rec);
            if (iconname != null)
            {
                GoImage image = new GoImage();
                image.Selectable = false;
                image.AutoRescales = false;
                if (res != null)
                    image.ResourceManager = res;
                image.Name = iconname;
                image.Center = g0Rec.GetSpotLocation(GoObject.Middle);
                g0.Add(image);
            }

            GoRoundedRectangle footground = new GoRoundedRectangle();
            footground.Selectable = false;
            footground.Size = new SizeF(100, 20);
            footground.RoundedCornerSpots = 24;
            footground.FillSimpleGradient(Color.Gray, Color.Beige, 32);

            GoListGroup icon = new GoListGroup();
            icon.Selectable = false;
            icon.AutoRescales = false;
            icon.TopLeftMargin = new SizeF(0, 0);
            icon.BottomRightMargin = new SizeF(0, 0);
            icon.Add(bground);
            icon.Add(g0);
            icon.Add(footground);
            return icon;
        }

        /// <summary>
        /// Input ports sit on the left and can only be link ends; output ports sit on the right and
        /// can only start links. Each is a 6 by 6 black circle with a white rim that does not
        /// rescale with the node.
        /// </summary>
        protected override GoGeneralNodePort CreatePort(bool input)
        {
            GoGeneralNodePort port = new GoGeneralNodePort();
            port.Size = new SizeF(6, 6);
            port.Style = GoPortStyle.Ellipse;
            port.BrushColor = Color.Black;
            port.PenColor = Color.White;
            port.PenWidth = 2;
            port.AutoRescales = false;
            port.LeftSide = input;
            port.IsValidFrom = !input;
            port.IsValidTo = input;
            return port;
        }

        /// <summary>
        /// Port labels cannot be edited in place, so users cannot rename ports on the canvas.
        /// </summary>
        protected override GoGeneralNodePortLabel CreatePortLabel(bool input)
        {
            GoGeneralNodePortLabel label = new GoGeneralNodePortLabel();
            label.Editable = false;
            return label;
        }
        /// <summary>
        /// A new menu is built on each request, and each item calls back into this node; Help is
        /// wired to LinkSignal_Command.
        /// </summary>
        public override GoContextMenu GetContextMenu(GoView view)
        {
            return new GoContextMenu(view)
            {

                MenuItems = 
                { new MenuItem("Copy",         new EventHandler(Copy_Command))
                , new MenuItem("Cut",         new EventHandler(Cut_Command))
                , new MenuItem("Help",         new EventHandler(LinkSignal_Command))
                , new MenuItem("Properties",   new EventHandler(Properties_Command))
                }
            };
        }

        /// <summary>
        /// Selects this node before asking the main form to show its properties, so the view's
        /// selection matches the object shown.
        /// </summary>
        private void Properties_Command(Object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null)
            {
                view.Selection.Select(this);
                MainForm.App.ShowProperties(view, this);
            }
        }
        /// <summary>
        /// Copy and Cut act on the view's current selection, which may include more than the node
        /// whose menu was opened.
        /// </summary>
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
        private void LinkSignal_Command(Object sender, EventArgs e)
        {
            if (this.Document != null)
            {
                GoObject parent = Parent;
            }
        }
        /// <summary>
        /// Follows the layout from CreateIcon: the image is child 1 of the body group, which is
        /// child 1 of the icon. Any other shape yields null.
        /// </summary>
        public override GoImage Image
        {
            get
            {
                GoGroup g = this.Icon as GoGroup;
                if (g != null && g.Count > 1)
                {
                    GoGroup gg = g[1] as GoGroup;
                    if (gg != null && gg.Count > 1)
                    {
                        return gg[1] as GoImage;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// After the base layout, sizes and places the parts around the icon's three bands. The
        /// body height is the larger of the summed heights of the visible left ports and of the
        /// visible right ports, plus 10: two visible inputs of 16 each and one output of 16 give
        /// max(32, 16) + 10 = 42.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {

            base.LayoutChildren(childchanged);

            GoGroup  icon   = this.Icon as GoGroup;
            
            if (icon != null)
            {
                GoObject header = this.Header;
                GoObject label1 = this.TopLabel;
                GoObject label2 = this.BottomLabel;
                GoObject button = this.Button;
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
                    float   rwidth = lwidth;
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
                    // Only the middle band is resized, and the image, if any, is then recentred on
                    // it.
                    icon[1].Height = rwidth;
                    GoObject img = this.Image;
                    if (img != null)
                        img.Center = icon[1].Center;
                }


                if (header != null && icon.Count > 0)
                {
                    // Putting the header's bottom centre on the icon's top centre makes the group
                    // bar sit directly above the top band.
                    header.SetSpotLocation(GoObject.BottomCenter, icon, GoObject.TopCenter);
                }
                if (label1 != null && icon.Count > 0)
                {
                    label1.Center = icon[0].Center;
                }
                if (label2 != null && icon.Count > 2)
                {
                    label2.Center = icon[2].Center;
                }

                if (button != null && icon.Count > 0)
                {
                    // Keeps the button 2 units in from the right end of the top band, centred
                    // vertically.
                    button.SetSpotLocation(GoObject.MiddleRight, icon[0], GoObject.MiddleRight, -2, 0);
                }
            }
        }
    }
}
