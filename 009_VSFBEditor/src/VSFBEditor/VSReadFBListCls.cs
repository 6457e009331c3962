/*
 * Parses function-block XML files into the record types. ReadXML reads a catalogue of groups under
 * an FBDefs root, and ReadFBDetail reads one block's definition under an FBDef root. Both load the
 * whole file with external resolution turned off, walk the child nodes by element name, and read
 * required child elements through the indexer. Any exception, whether from loading, a missing
 * element or an Active value that is not a boolean, is written to the console and makes the method
 * return null instead of a partial result.
 */
using System;
using System.Collections.Generic;
using System.Xml;


namespace VSFBEditor
{
    [Serializable]
    public class VSReadFBListCls
    {



        /// <summary>
        /// Returns an empty record (all fields null, Active false) when the file has no FBDef root
        /// or no FBDD element. If there are several FBDD elements, each one overwrites the fields
        /// and lists set by the one before.
        /// </summary>
        public static FBDetailStruct ReadFBDetail(string mPath)
        {
            FBDetailStruct mFBDetail = new FBDetailStruct();
            try
            {

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(mPath);
                foreach (XmlNode aNode in xmlDoc.ChildNodes)
                {
                    if (aNode.Name == "FBDef")
                    {
                        foreach (XmlNode bNode in aNode)
                        {

                            if (bNode.Name == "FBDD")
                            {
                                // The indexer gives null for a missing child element, so reading
                                // InnerText then throws and the catch turns the whole result into
                                // null.
                                mFBDetail.Name = bNode["Name"].InnerText;
                                mFBDetail.Desc = bNode["Desc"].InnerText;
                                mFBDetail.Interface = bNode["Interface"].InnerText;
                                mFBDetail.Active = bool.Parse(bNode["Active"].InnerText);
                                mFBDetail.FbInputList = new List<FBIOStruct>();
                                mFBDetail.FbOutputList = new List<FBIOStruct>();
                                // Only InputList children named Input are kept, and other nodes
                                // are skipped. Inputs from several InputList elements are appended
                                // in document order.
                                foreach (XmlNode cNode in bNode) //Read InputList
                                {
                                    if (cNode.Name == "InputList")
                                    {
                                        foreach (XmlNode dNode in cNode)
                                        {
                                            if (dNode.Name == "Input")
                                            {
                                                FBIOStruct thisFBIO = new FBIOStruct();
                                                thisFBIO.Name = dNode["Name"].InnerText;
                                                thisFBIO.Desc = dNode["Desc"].InnerText;
                                                thisFBIO.Type = dNode["Type"].InnerText;
                                                thisFBIO.Init = dNode["Init"].InnerText;
                                                mFBDetail.FbInputList.Add(thisFBIO);
                                            }
                                        }
                                    }
                                }

                                // A second pass over the same children collects outputs, so their
                                // order does not depend on where OutputList sits relative to
                                // InputList.
                                foreach (XmlNode cNode in bNode) //Read OutputList
                                {
                                    if (cNode.Name == "OutputList")
                                    {
                                        foreach (XmlNode dNode in cNode)
                                        {
                                            if (dNode.Name == "Output")
                                            {
                                                FBIOStruct thisFBIO = new FBIOStruct();
                                                thisFBIO.Name = dNode["Name"].InnerText;
                                                thisFBIO.Desc = dNode["Desc"].InnerText;
                                                thisFBIO.Type = dNode["Type"].InnerText;
                                                thisFBIO.Init = dNode["Init"].InnerText;
                                                mFBDetail.FbOutputList.Add(thisFBIO);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                mFBDetail = null;
            }
            return mFBDetail;
        }

        /// <summary>
        /// Returns one FBGroupStruct per Group element, in document order, or an empty list when
        /// the root is not FBDefs or holds no groups.
        /// </summary>
        public static List<FBGroupStruct> ReadXML(string mPath)
        {
            List<FBGroupStruct> mFBGroup = new List<FBGroupStruct>();
            try
            {

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(mPath);
                foreach (XmlNode aNode in xmlDoc.ChildNodes)
                {
                    if (aNode.Name == "FBDefs")
                    {
                        foreach (XmlNode bNode in aNode)
                        {

                            if (bNode.Name == "Group")
                            {
                                FBGroupStruct thisGroup = new FBGroupStruct();
                                thisGroup.Name = bNode["Name"].InnerText;
                                thisGroup.Desc = bNode["Desc"].InnerText;
                                thisGroup.Active = bool.Parse(bNode["Active"].InnerText);
                                thisGroup.FbList = new List<FBListStruct>();
                                // Children of FBList are read without a name check. A Group
                                // without FBList, or an entry without Name or DetailName, throws,
                                // and the method returns null.
                                foreach (XmlNode cNode in bNode["FBList"])
                                {
                                    FBListStruct thisFB = new FBListStruct();
                                    thisFB.Name = cNode["Name"].InnerText;
                                    thisFB.DetailName = cNode["DetailName"].InnerText;
                                    thisGroup.FbList.Add(thisFB);

                                }
                                mFBGroup.Add(thisGroup);
                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                mFBGroup = null;
            }
            return mFBGroup;
        }

    }
}
