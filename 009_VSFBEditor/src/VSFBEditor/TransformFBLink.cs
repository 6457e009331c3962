/*
 * Writes each GraphLink as an FBLink element and rebuilds it on load, keeping its PartID, its
 * point list, and its two ends as the shared ids of the ports they connect. Those ids resolve only
 * if the port elements were read before the link refers to them.
 */
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    public class TransformFBLink : GoXmlTransformer
    {
        public TransformFBLink()
        {
            TransformerType = typeof(GraphLink);
            ElementName = "FBLink";
        }

        public override void GenerateAttributes(object obj)
        {
            base.GenerateAttributes(obj);
            GraphLink link = (GraphLink)obj;
            WriteAttrVal("id", link.PartID);
            var fromport = link.FromPort as GoGeneralNodePort;
            if (fromport != null)
            {
                // FindShared gives the id the writer assigned to the port; an end that is not a
                // GoGeneralNodePort writes no from or to attribute.
                string fromid = Writer.FindShared(fromport);
                WriteAttrVal("from", fromid);
            }
            var toport = link.ToPort as GoGeneralNodePort;
            if (toport != null)
            {
                string toid = Writer.FindShared(toport);
                WriteAttrVal("to", toid);
            }
            WriteAttrVal("points", link.RealLink.CopyPointsArray());
        }


        public override void ConsumeAttributes(object obj)
        {
            base.ConsumeAttributes(obj);
            GraphLink link = (GraphLink)obj;
            // Without an id attribute the link keeps its current PartID.
            link.PartID = Int32Attr("id", link.PartID);
            string fromid = StringAttr("from", null);
            if (fromid != null)
            {
                var fromport = Reader.FindShared(fromid) as GoGeneralNodePort;
                link.FromPort = fromport;
            }
            string toid = StringAttr("to", null);
            if (toid != null)
            {
                var toport = Reader.FindShared(toid) as GoGeneralNodePort;
                link.ToPort = toport;
            }
            // The saved points are applied last, after both ends are connected.
            if (IsAttrPresent("points"))
            {

                link.RealLink.SetPoints(PointFArrayAttr("points", null));


            }
        }



    }
}
