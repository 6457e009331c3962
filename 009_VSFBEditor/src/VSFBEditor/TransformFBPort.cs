/*
 * Writes each GoGeneralNodePort as a Port element with its flags, position, spot, side and name,
 * and restores them on load. After those values are read, every loaded port is given one fixed
 * look: a 6 by 6 yellow ellipse with a white outline of width 2 that does not rescale.
 */
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    public class TransformFBPort : GoXmlTransformer
    {
        public TransformFBPort()
        {
            TransformerType = typeof(GoGeneralNodePort);
            ElementName = "Port";
            IdAttributeUsedForSharedObjects = true;
            BodyConsumesChildElements = true;
        }

        public override void GenerateAttributes(object obj)
        {
            base.GenerateAttributes(obj);
            GoGeneralNodePort port = (GoGeneralNodePort)obj;
            WriteAttrVal("UserFlags", port.UserFlags);
            WriteAttrVal("xy", port.Position);
            WriteAttrVal("spot", port.FromSpot);
            WriteAttrVal("LeftSide", port.LeftSide);
            WriteAttrVal("Name", port.Name);
        }

        public override void ConsumeAttributes(object obj)
        {
            base.ConsumeAttributes(obj);
            GoGeneralNodePort port = (GoGeneralNodePort)obj;
            port.UserFlags = Int32Attr("UserFlags", port.UserFlags);
            port.Position = PointFAttr("xy", new PointF(110, 110));
            // A missing spot reads as -1 and leaves both spots unchanged; otherwise the one saved
            // FromSpot is applied to FromSpot and ToSpot alike.
            int spot = Int32Attr("spot", -1);
            if (spot > -1)
            {
                port.FromSpot = spot;
                port.ToSpot = spot;
            }
            port.LeftSide = BooleanAttr("LeftSide", false);
            port.Name = StringAttr("Name", "");

            port.Style = GoPortStyle.Ellipse;
            port.Size = new SizeF(6, 6);
            port.Style = GoPortStyle.Ellipse;
            port.BrushColor = Color.Yellow;
            port.PenColor = Color.White;
            port.PenWidth = 2;
            port.AutoRescales = false;
        }
    }
}
