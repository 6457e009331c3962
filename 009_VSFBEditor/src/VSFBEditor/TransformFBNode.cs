/*
 * Writes each InfoNode8 as an FB element with its ports as child elements. On load it finds the
 * block's input and output definitions by group and type name in the list given to the
 * constructor, initializes the node, and then lets each port read from the file replace the node's
 * own port of the same Name.
 */
using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    public class TransformFBNode : GoXmlTransformer
    {
        /// <summary>
        /// Searched on every load, so it must not be null when this transformer reads a file.
        /// </summary>
        private List<FBGroupStruct> _FBIODef = null;
        private string _startup_Path = null;

        public TransformFBNode(List<FBGroupStruct> FBIODef, string startup_Path)
        {
            _FBIODef = FBIODef;
            _startup_Path = startup_Path;
            TransformerType = typeof(InfoNode8);
            ElementName = "FB";
            IdAttributeUsedForSharedObjects = true;
            GeneratesPortsAsChildElements = true;
            BodyConsumesChildElements = true;
        }

        public override void GenerateAttributes(object obj)
        {
            base.GenerateAttributes(obj);
            InfoNode8 fb = (InfoNode8)obj;
            WriteAttrVal("group", fb.FBGroup);
            WriteAttrVal("type", fb.FBName);
            WriteAttrVal("xy", fb.Position);
            WriteAttrVal("size", fb.Size);
            WriteAttrVal("instance", fb.InstanceName);
            // ExeSeq is written as a string and read back as an Int32.
            WriteAttrVal("ExeSeq", fb.ExeSeq.ToString());
            
        } 


        public override void ConsumeAttributes(object obj)
        {
            base.ConsumeAttributes(obj);
            InfoNode8 fb = (InfoNode8)obj;

            fb.FBGroup = StringAttr("group", fb.FBGroup);
            fb.FBName = StringAttr("type", fb.FBName);
            // A missing xy puts the node at (100, 100); every other missing attribute keeps the
            // node's current value.
            fb.Position = PointFAttr("xy", new PointF(100, 100));
            fb.Size = SizeFAttr("size", fb.Size);
            fb.InstanceName = StringAttr("instance", fb.InstanceName);
            fb.ExeSeq = Int32Attr("ExeSeq", fb.ExeSeq);
            // Only the first group whose Name equals FBGroup is searched, and in it only the first
            // block whose Name equals FBName; with no match the port lists and counts stay as they
            // were.
            foreach (FBGroupStruct fg in _FBIODef)
            {
                if (fg.Name == fb.FBGroup)
                {
                    foreach (FBListStruct fl in fg.FbList)
                    {
                        if (fl.Name == fb.FBName)
                        {
                            FBDetailStruct FD = VSReadFBListCls.ReadFBDetail(fl.FullFBPath);
                            fb.InputListName = new List<FBIOStruct>();
                            fb.OutputListName = new List<FBIOStruct>();
                            // Counts follow the list sizes, e.g. a definition with three inputs
                            // and one output gives InputPortNum 3 and OutputPortNum 1.
                            fb.InputListName = FD.FbInputList;
                            fb.InputPortNum = FD.FbInputList.Count;
                            fb.OutputListName = FD.FbOutputList;
                            fb.OutputPortNum = FD.FbOutputList.Count;
                            break;
                        }
                    }
                    break;
                }
            }
            // The position is saved and set again after Initialize so the node ends where the file
            // placed it.
            var newpos = fb.Position;
            fb.Initialize(fb.Position);
            fb.Position = newpos;
        }


        /// <summary>
        /// A file port with a matching Name takes over the existing port's label, geometry, spots,
        /// PartID and flags, gets a black brush, and replaces it; a port with no match is added
        /// beside the node's own ports.
        /// </summary>
        public override void ConsumeChild(object parent, object child)
        {
            base.ConsumeChild(parent, child);
            InfoNode8 n = (InfoNode8)parent;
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
