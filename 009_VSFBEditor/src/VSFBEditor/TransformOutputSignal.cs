/*
 * Writes each OutputSignalCls as an Output element holding its position and its top and bottom
 * label texts, with its ports as child elements. Reading stores the xy position in a field,
 * restores it after the body with its ports has been consumed, and swaps each read port in for the
 * node's port of the same Name.
 */
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    public class TransformOutputSignal : GoXmlTransformer
    {
        public TransformOutputSignal()
        {
            TransformerType = typeof(OutputSignalCls);
            ElementName = "Output";
            IdAttributeUsedForSharedObjects = true;
            GeneratesPortsAsChildElements = true;
            BodyConsumesChildElements = true;
        }

        /// <summary>
        /// Filled by ConsumeAttributes and used by ConsumeBody for the same Output element.
        /// </summary>
        private PointF TmpLocation;

        public override void GenerateAttributes(object obj)
        {
            base.GenerateAttributes(obj);
            OutputSignalCls node = (OutputSignalCls)obj;
            WriteAttrVal("xy", node.Position);
            WriteAttrVal("source", node.TopLabel.Text);
            WriteAttrVal("text", node.BottomLabel.Text);
        }

        public override void ConsumeAttributes(object obj)
        {
            base.ConsumeAttributes(obj);
            OutputSignalCls fb = (OutputSignalCls)obj;
            // A missing xy yields (110, 110) and absent label texts become empty.
            fb.Position = PointFAttr("xy", new PointF(110, 110));
            TmpLocation = fb.Position;
            fb.TopLabel.Text = StringAttr("source", "");
            fb.BottomLabel.Text = StringAttr("text", "");

        }

        /// <summary>
        /// The position is set again after the base body step so the node stays at its saved xy
        /// once its child ports are in place.
        /// </summary>
        public override void ConsumeBody(object obj)
        {
            base.ConsumeBody(obj);
            ((OutputSignalCls)obj).Position = TmpLocation;
        }

        /// <summary>
        /// The read port inherits label, geometry, spots, PartID and flags from the same-named
        /// existing port, which it then replaces; an unmatched port is just added.
        /// </summary>
        public override void ConsumeChild(object parent, object child)
        {
            base.ConsumeChild(parent, child);
            OutputSignalCls n = (OutputSignalCls)parent;
            GoGeneralNodePort port = (GoGeneralNodePort)child;
            if (port != null)
            {
                GoGeneralNodePort ao = null;

                foreach (GoGeneralNodePort gn in n.Ports)
                {
                    if (gn.Name == port.Name)
                        ao = gn;
                    if (ao == null)
                        continue;


                        port.Label = ao.Label;
                        port.BrushColor = Color.Black;
                        port.Position = ao.Position;
                        port.FromSpot = ao.FromSpot;
                        port.ToSpot = ao.ToSpot;
                        port.AutoRescales = true;
                        port.Height = ao.Height;
                        port.Left = ao.Left;
                        port.Location = ao.Location;
                        port.PartID = ao.PartID;
                        port.Right = ao.Right;
                        port.Size = ao.Size;
                        port.Style = ao.Style;
                        port.Top = ao.Top;
                        port.UserFlags = ao.UserFlags;
                        port.Width = ao.Width;
                        n.Remove(ao);

                    break;

                }

                n.Add(port);
            }

        }

    }
}
