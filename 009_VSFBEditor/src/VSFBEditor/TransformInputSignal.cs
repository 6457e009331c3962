/*
 * Writes each InputSignalCls as an Input element with its position and the texts of its top and
 * bottom labels, and its ports as child elements. On load the xy position is kept in a field and
 * set again once the body and its ports have been consumed, and each port read replaces the node's
 * port of the same Name.
 */
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    public class TransformInputSignal : GoXmlTransformer
    {
        public TransformInputSignal()
        {
            TransformerType = typeof(InputSignalCls);
            ElementName = "Input";
            IdAttributeUsedForSharedObjects = true;
            GeneratesPortsAsChildElements = true;
            BodyConsumesChildElements = true;
        }

        /// <summary>
        /// Written by each Input element's ConsumeAttributes and read by that same element's
        /// ConsumeBody, which runs afterwards.
        /// </summary>
        private PointF TmpLocation;

        public override void GenerateAttributes(object obj)
        {
            base.GenerateAttributes(obj);

            InputSignalCls node = (InputSignalCls)obj;
            WriteAttrVal("xy", node.Position);
            WriteAttrVal("source", node.TopLabel.Text);
            WriteAttrVal("text", node.BottomLabel.Text);
        }

        /// <summary>
        /// Setting Position again after the base body step leaves the node at the xy position
        /// whatever the child ports did to it.
        /// </summary>
        public override void ConsumeBody(object obj)
        {
            base.ConsumeBody(obj);
            ((InputSignalCls)obj).Position = TmpLocation;
        }

        /// <summary>
        /// A port whose Name matches an existing one copies its label, geometry, spots, PartID and
        /// flags, gets a black brush, and replaces it; a port with no match is simply added.
        /// </summary>
        public override void ConsumeChild(object parent, object child)
        {
            base.ConsumeChild(parent, child);
            InputSignalCls n = (InputSignalCls)parent;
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

        public override void ConsumeAttributes(object obj)
        {
            base.ConsumeAttributes(obj);
            InputSignalCls fb = (InputSignalCls)obj;
            // A missing xy gives (110, 110) and missing label texts become empty strings.
            fb.Position = PointFAttr("xy", new PointF(110, 110));
            TmpLocation = fb.Position;
            fb.TopLabel.Text = StringAttr("source", "");
            fb.BottomLabel.Text = StringAttr("text", "");

        }

        public override void ConsumeObjectFinish(object obj)
        {
            base.ConsumeObjectFinish(obj);
        }
    }
}
