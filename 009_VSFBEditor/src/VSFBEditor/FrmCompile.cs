/*
 * Compiles the open diagram and every .pou file in its folder into one ".c11" XML file, and shows
 * each message as a node in a tree view. All the work runs from the form's Load handler. It reads
 * the project ".cfg" options and gathers the tag names of each enabled driver from that driver's
 * XML tag file. It then walks every diagram object, putting function blocks into one list and
 * checking each input and output signal against its label type and the gathered driver tags. If no
 * signal check failed, CompileLogic turns each sorted block into input and output connection
 * strings, and SaveToXML writes them out. When security is enabled, files are decrypted before
 * they are read and encrypted again afterwards, and the written output is encrypted; View must
 * hold a view whose document is a GraphDoc before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;
using Northwoods.Go.Tools;
using Northwoods.Go.Serialization;
using System.IO;
using System.Xml;
using System.ComponentModel;

using System.IO.Compression;
using softLogic_Security_Function;
using BelmeRex;

namespace VSFBEditor
{
    /// <summary>
    /// All compiling happens in the Load handler, so a caller sets View and FBIODef before showing
    /// the form. The results and errors appear only as nodes in treeView1, and LogicHasError tells
    /// the caller whether a block failed to compile.
    /// </summary>
    public class FrmCompile : Form
    {
        /// <summary>
        /// These definitions are handed to the GraphDoc constructor for each .pou file read in the
        /// Load handler, together with the application startup path. The main diagram is taken from
        /// View as it is.
        /// </summary>
        public List<FBGroupStruct> FBIODef
        {
            get { return _FBIODef; }
            set { _FBIODef = value; }
        }
        List<FBGroupStruct> FBIODefList = new List<FBGroupStruct>();
        public FrmCompile()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Holds one entry per InfoNode8 block found in the main diagram and in every .pou file,
        /// each paired with a new FBAssmCls and the name of its POU. The entries get StaticTagsID
        /// values and are sorted before CompileLogic walks them, so the output follows the sort
        /// order, not the reading order.
        /// </summary>
        List<FBListCls> LogicFBList = new List<FBListCls>();
        /// <summary>
        /// Holds the inputs of type OPC or DRV that passed their checks. FindXMLFiles reads only
        /// this list, so CNT constants, which go only into the dictionary, get no TagName from it.
        /// </summary>
        List<InputSignalCls> LogicInputList = new List<InputSignalCls>();
        /// <summary>
        /// Holds the outputs of type OPC or DRV that passed their checks. Each one has TagName set
        /// to its full label until FindXMLFilesOutputs cuts it down to the part after the colon.
        /// </summary>
        List<OutputSignalCls> LogicOutputList = new List<OutputSignalCls>();
        /// <summary>
        /// Holds the distinct prefixes of the listed inputs (the text before the first colon), in
        /// first-seen order, as filled by FindXMLFiles. The next field holds the same for outputs.
        /// </summary>
        List<String> InputXMLFileList = new List<string>();
        List<String> OutputXMLFileList = new List<string>();
        /// <summary>
        /// Inputs keyed by their bottom label, shared by the main diagram and all POU files.
        /// Dictionary.Add throws on a repeated label and the surrounding catch is empty. So a
        /// second OPC or DRV input with the same label is also left out of LogicInputList and does
        /// not set the error flag.
        /// </summary>
        Dictionary<string, InputSignalCls> LogicInputDictionery = new Dictionary<string, InputSignalCls>();

        /// <summary>
        /// Holds the links that join two blocks directly. CompileLogic uses it to tell whether a
        /// link's PartID was already met, from either the source block's output or the target
        /// block's input.
        /// </summary>
        List<InterlockListCls> InterlockList = new List<InterlockListCls>();
        /// <summary>
        /// Holds lowercased LNK and VAR signal names from inputs and outputs alike; only the keys
        /// are used. A repeated name makes Add throw, and the callers catch that and go on, so each
        /// name is stored once and raises no error.
        /// </summary>
        Dictionary<string, object> LinksDic = new Dictionary<string, object>();

        /// <summary>
        /// The view whose document is compiled. Load, SaveToXML and ZipProject cast View.Document
        /// to GraphDoc and build file paths from its Location. OnClosed clears it, so the
        /// transaction hooks skip it afterwards.
        /// </summary>
        private GoView myView;
        public GoView View
        {
            get { return myView; }
            set { myView = value; }
        }
        /// <summary>
        /// Reads the project .cfg file during Load and supplies the driver list from it.
        /// </summary>
        ReadOptions _OptionObj = new ReadOptions();
        /// <summary>
        /// Replaced by the list read from the .cfg file. Disabled drivers stay in it, but both the
        /// tag collection and CheckNameInDrivers pass over them.
        /// </summary>
        BindingList<DrvStruct> DrvList = new BindingList<DrvStruct>();
        /// <summary>
        /// Holds one tag list per enabled driver, in DrvList order, with every entry formatted by
        /// GetDriverTags as "&lt;driver name&gt;:&lt;tag path&gt;". CheckNameInDrivers searches all
        /// of these lists.
        /// </summary>
        List<List<String>> _DriverTagList = new List<List<string>>();
        List<FBGroupStruct> _FBIODef = new List<FBGroupStruct>();

        private bool _SimulateFlg;

        public bool SimulateFlg
        {
            get { return _SimulateFlg; }
            set { _SimulateFlg = value; }
        }
        /// <summary>
        /// Returns the selected message node of the tree view, not a diagram object.
        /// </summary>
        public Object Object
        {
            get { return treeView1.SelectedNode; }
        }
        /// <summary>
        /// This returns every tag of one driver as "&lt;driver name&gt;:&lt;tag path&gt;". The tag
        /// path format depends on the driver type. An unknown type gives an empty list. Any
        /// failure, such as a missing file or attribute, ends parsing and returns the tags
        /// collected so far. When security is enabled the tag file is decrypted in place before
        /// loading and encrypted again afterwards, after a failure too.
        /// </summary>
        List<string> GetDriverTags(string pAppPath, DrvStruct pDriver)
        {
            // Each case builds the tag file path by plain concatenation: pAppPath, then the
            // driver's Path, then a backslash and a fixed file name. No separator is inserted
            // between pAppPath and pDriver.Path.
            List<string> retList = new List<string>();

            try
            {
                // Type is compared exactly, case included. Each case repeats the same steps with
                // its own file name: decrypt when security is on, load, collect the tags, then
                // encrypt again.
                switch (pDriver.Type)
                {
                    case "pbsACS":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\RFIDDevices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docPbsAsci = new XmlDocument();
                        docPbsAsci.Load(pAppPath + pDriver.Path + "\\RFIDDevices.xml");
                        // Every grandchild of each Device element counts as a tag, whatever its
                        // element name. Each one needs a Name attribute; without it the null
                        // attribute throws and parsing ends. Example: driver "Drv", Device Name
                        // "D1" and tag Name "T1" give "Drv:D1.T1".
                        foreach (XmlNode dev in docPbsAsci.GetElementsByTagName("Device"))
                        {
                            foreach (XmlNode type in dev.ChildNodes)
                            {
                                foreach (XmlNode tag in type.ChildNodes)
                                {
                                    retList.Add(pDriver.Name + ":" + dev.Attributes["Name"].Value + "." + tag.Attributes["Name"].Value);

                                }
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\RFIDDevices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "DNP3Master":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\DNPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docDNP3 = new XmlDocument();
                        docDNP3.Load(pAppPath + pDriver.Path + "\\DNPTags.xml");
                        // Tags elements may sit anywhere in the file. Only their direct children
                        // named Tag are taken, and the name gets no device prefix, so Tag Name
                        // "P1" under driver "Drv" gives "Drv:P1".
                        foreach (XmlNode tags in docDNP3.GetElementsByTagName("Tags"))
                        {
                            foreach (XmlNode tag in tags.ChildNodes)
                            {
                                if (tag.Name == "Tag")
                                {
                                    retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].InnerText);
                                }
                            }
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\DNPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;

                    case "IEC8705Master":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\IECMDevices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docIEC8705 = new XmlDocument();
                        docIEC8705.Load(pAppPath + pDriver.Path + "\\IECMDevices.xml");
                        // Only the Tags children of each Device are searched, and the device's
                        // RTUAddress becomes the prefix. Example: RTUAddress "5" with Tag Name
                        // "P1" gives "Drv:5.P1".
                        foreach (XmlNode dev in docIEC8705.GetElementsByTagName("Device"))
                        {
                            foreach (XmlNode dataType in dev.ChildNodes)
                            {
                                if (dataType.Name == "Tags")
                                {
                                    foreach (XmlNode tag in dataType.ChildNodes)
                                    {
                                        if (tag.Name == "Tag")
                                        {
                                            retList.Add(pDriver.Name + ":" + dev.Attributes["RTUAddress"].InnerText + "." + tag.Attributes["Name"].InnerText);
                                        }
                                    }
                                }
                            }



                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\IECMDevices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "pbsCANMaster":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\CANMTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument doccanM = new XmlDocument();
                        doccanM.Load(pAppPath + pDriver.Path + "\\CANMTags.xml");
                        // Tags sit four levels down: the Device, its Slots child, each slot, and
                        // that slot's first child. Example: DeviceName "C1", SlotID "2" and Name
                        // "X" give "Drv:C1.2.X".
                        foreach (XmlNode dev in doccanM.GetElementsByTagName("Device"))
                        {
                            string sDev = dev.Attributes["DeviceName"].InnerText;
                            // Only a Device whose first child is named Slots contributes tags. Any
                            // other device is passed over without an error.
                            if (dev.ChildNodes[0].Name == "Slots")
                            {
                                foreach (XmlNode slot in dev.ChildNodes[0].ChildNodes)
                                {
                                    string sSlot = slot.Attributes["SlotID"].InnerText;
                                    // Only the first child of each slot is read, and all of its
                                    // children are taken as tags without checking their element
                                    // names.
                                    foreach (XmlNode tag in slot.ChildNodes[0].ChildNodes)
                                    {
                                        string sName = tag.Attributes["Name"].InnerText;
                                        retList.Add(pDriver.Name + ":" + sDev + "." + sSlot + "." + sName);
                                    }
                                }
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\CANMTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "IEC103Master":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\IEC103Devices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docIEC103 = new XmlDocument();
                        docIEC103.Load(pAppPath + pDriver.Path + "\\IEC103Devices.xml");
                        // Same layout as the pbsACS case, read from its own file: the Device Name,
                        // then the Name of any grandchild.
                        foreach (XmlNode dev in docIEC103.GetElementsByTagName("Device"))
                        {
                            foreach (XmlNode type in dev.ChildNodes)
                            {
                                foreach (XmlNode tag in type.ChildNodes)
                                {
                                    retList.Add(pDriver.Name + ":" + dev.Attributes["Name"].Value + "." + tag.Attributes["Name"].Value);

                                }
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\IEC103Devices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "S7ConnectClient":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\S7Tags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument doc1616S7 = new XmlDocument();
                        doc1616S7.Load(pAppPath + pDriver.Path + "\\S7Tags.xml");
                        // Block elements take the device role here. Example: Block Name "DB1" with
                        // tag Name "X" gives "Drv:DB1.X".
                        foreach (XmlNode s7bl in doc1616S7.GetElementsByTagName("Block"))
                        {
                            foreach (XmlNode type in s7bl.ChildNodes)
                            {
                                foreach (XmlNode tag in type.ChildNodes)
                                {
                                    retList.Add(pDriver.Name + ":" + s7bl.Attributes["Name"].Value + "." + tag.Attributes["Name"].Value);

                                }
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\S7Tags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "ModbusMaster":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\ModbusTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docMoss = new XmlDocument();
                        docMoss.Load(pAppPath + pDriver.Path + "\\ModbusTags.xml");
                        // Tag elements are found at any depth, and each carries its own BlockName
                        // attribute, which becomes the prefix. Example: BlockName "B1" with Name
                        // "R1" gives "Drv:B1.R1".
                        foreach (XmlNode tag in docMoss.GetElementsByTagName("Tag"))
                        {

                            retList.Add(pDriver.Name + ":" + tag.Attributes["BlockName"].Value + "." + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\ModbusTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "DNP3Slave":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\DNP3Tags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docDnp3 = new XmlDocument();
                        docDnp3.Load(pAppPath + pDriver.Path + "\\DNP3Tags.xml");
                        // Like several cases below, this takes every Tag element at any depth and
                        // uses only its Name. These cases differ only in the file they load.
                        foreach (XmlNode tag in docDnp3.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name +":"+tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\DNP3Tags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "BEC_ADS":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\ADSTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docAds = new XmlDocument();
                        docAds.Load(pAppPath + pDriver.Path + "\\ADSTags.xml");
                        foreach (XmlNode tag in docAds.GetElementsByTagName("Tag"))
                        {
                            // All dots are removed from TagName, so "MAIN.x" gives "Drv:MAINx". A
                            // signal label that refers to this tag must use the dotless form to
                            // match in CheckNameInDrivers.
                            retList.Add(pDriver.Name + ":" + tag.Attributes["TagName"].Value.Replace(".", ""));

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\ADSTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "OPCUaClient":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\OPCUaTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docUa = new XmlDocument();
                        docUa.Load(pAppPath + pDriver.Path + "\\OPCUaTags.xml");
                        foreach (XmlNode tag in docUa.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\OPCUaTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "DRGSlave":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\DRGTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docDrg = new XmlDocument();
                        docDrg.Load(pAppPath + pDriver.Path + "\\DRGTags.xml");
                        foreach (XmlNode tag in docDrg.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\DRGTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "SDPClient":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\SDPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docSDP = new XmlDocument();
                        docSDP.Load(pAppPath + pDriver.Path + "\\SDPTags.xml");
                        foreach (XmlNode tag in docSDP.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\SDPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "ModbusSlave":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\ModbusTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docModb = new XmlDocument();
                        docModb.Load(pAppPath + pDriver.Path + "\\ModbusTags.xml");
                        // Reads the same file name as the ModbusMaster case but keeps only each
                        // Tag's Name, with no BlockName prefix.
                        foreach (XmlNode tag in docModb.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name +":"+tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\ModbusTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "IEC8705Slave":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\IECSTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docIEC870 = new XmlDocument();
                        docIEC870.Load(pAppPath + pDriver.Path + "\\IECSTags.xml");
                        foreach (XmlNode tag in docIEC870.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\IECSTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "GSPClient":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\GSPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docGSP = new XmlDocument();
                        docGSP.Load(pAppPath + pDriver.Path + "\\GSPTags.xml");
                        foreach (XmlNode tag in docGSP.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\GSPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "MQTT":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\MQTTTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument doMqtt = new XmlDocument();
                        doMqtt.Load(pAppPath + pDriver.Path + "\\MQTTTags.xml");
                        foreach (XmlNode tag in doMqtt.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\MQTTTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "Dnp4GClient":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\Dnp4GTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument doDNP3G = new XmlDocument();
                        doDNP3G.Load(pAppPath + pDriver.Path + "\\Dnp4GTags.xml");
                        foreach (XmlNode tag in doDNP3G.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\Dnp4GTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "AmsQEP":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\QEPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docQEP = new XmlDocument();
                        docQEP.Load(pAppPath + pDriver.Path + "\\QEPTags.xml");
                        foreach (XmlNode tag in docQEP.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\QEPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "OPCUaServer":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\OPCUaTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docUaS = new XmlDocument();
                        // OPCUaServer reads the same file name as OPCUaClient and uses the same
                        // rule for each Tag's Name.
                        docUaS.Load(pAppPath + pDriver.Path + "\\OPCUaTags.xml");
                        foreach (XmlNode tag in docUaS.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\OPCUaTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "SQLite":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\SQLiteTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docSql = new XmlDocument();
                        docSql.Load(pAppPath + pDriver.Path + "\\SQLiteTags.xml");
                        foreach (XmlNode tag in docSql.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\SQLiteTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "pbsSDK":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\pbsSDKTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docSDK = new XmlDocument();
                        docSDK.Load(pAppPath + pDriver.Path + "\\pbsSDKTags.xml");
                        foreach (XmlNode tag in docSDK.GetElementsByTagName("Tag"))
                        {
                            retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\pbsSDKTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "ADAM4000":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\ADAM4000Devices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument doc2000ADAM = new XmlDocument();
                        doc2000ADAM.Load(pAppPath + pDriver.Path + "\\ADAM4000Devices.xml");
                        foreach (XmlNode dev in doc2000ADAM.GetElementsByTagName("Device"))
                        {
                            foreach (XmlNode type in dev.ChildNodes)
                            {
                                foreach (XmlNode tag in type.ChildNodes)
                                {
                                    // Each tag is prefixed by both the Type and the Address of its
                                    // Device, and every grandchild of the Device counts. Example:
                                    // Type "A", Address "3" and Name "T" give "Drv:A.3.T".
                                    retList.Add(pDriver.Name + ":" + dev.Attributes["Type"].InnerText + "." + dev.Attributes["Address"].InnerText + "." + tag.Attributes["Name"].InnerText);

                                }
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\ADAM4000Devices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "LOCAL_IO":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\Local_IO.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docLIO = new XmlDocument();
                        docLIO.Load(pAppPath + pDriver.Path + "\\Local_IO.xml");
                        // A file with no Target element lists plain Tag elements. With a Target,
                        // only the first Target's Type counts, and it must match one of the listed
                        // values exactly. The AMS and MRT types add a synthetic "SYS.Reset" tag
                        // plus the Tag children of every Slot; APAX-5000 adds those children named
                        // by slot. Any other Type gives no tags for this driver.
                        if (docLIO.GetElementsByTagName("Target").Count == 0)
                        {
                            foreach (XmlNode tag in docLIO.GetElementsByTagName("Tag"))
                            {
                                retList.Add(pDriver.Name + ":" + tag.Attributes["Name"].Value);
                            }
                        }
                        else
                        {
                            // Each branch reads the Type of the first Target again. The first four
                            // Type branches run identical code and differ only in the value they
                            // match.
                            if (docLIO.GetElementsByTagName("Target")[0].Attributes["Type"].Value == "AMS-IDL2000")
                            {
                                retList.Add(pDriver.Name + ":SYS.Reset");
                                foreach (XmlNode tag in docLIO.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode item in tag.ChildNodes)
                                    {
                                        if (item.Name == "Tag")
                                        {
                                            retList.Add(pDriver.Name + ":" + item.Attributes["Name"].Value);
                                        }
                                    }
                                }

                            }
                            else
                                if (docLIO.GetElementsByTagName("Target")[0].Attributes["Type"].Value == "AMS-MDL1000")
                                {
                                    retList.Add(pDriver.Name + ":SYS.Reset");
                                    foreach (XmlNode tag in docLIO.GetElementsByTagName("Slot"))
                                    {
                                        foreach (XmlNode item in tag.ChildNodes)
                                        {
                                            if (item.Name == "Tag")
                                            {
                                                retList.Add(pDriver.Name + ":" + item.Attributes["Name"].Value);
                                            }
                                        }
                                    }
                                }
                                else
                                    if (docLIO.GetElementsByTagName("Target")[0].Attributes["Type"].Value == "MRT")
                                    {
                                        retList.Add(pDriver.Name + ":SYS.Reset");
                                        foreach (XmlNode tag in docLIO.GetElementsByTagName("Slot"))
                                        {
                                            foreach (XmlNode item in tag.ChildNodes)
                                            {
                                                if (item.Name == "Tag")
                                                {
                                                    retList.Add(pDriver.Name + ":" + item.Attributes["Name"].Value);
                                                }
                                            }
                                        }

                                    }
                                    else
                                        if (docLIO.GetElementsByTagName("Target")[0].Attributes["Type"].Value == "AMS-RTU4000-RTU")
                                        {
                                            retList.Add(pDriver.Name + ":SYS.Reset");
                                            foreach (XmlNode tag in docLIO.GetElementsByTagName("Slot"))
                                            {
                                                foreach (XmlNode item in tag.ChildNodes)
                                                {
                                                    if (item.Name == "Tag")
                                                    {
                                                        retList.Add(pDriver.Name + ":" + item.Attributes["Name"].Value);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                            if (docLIO.GetElementsByTagName("Target")[0].Attributes["Type"].Value == "APAX-5000")
                                            {
                                                // The pickers name an APAX tag by its slot: "S<S>.<Name>".
                                                foreach (XmlNode tag in docLIO.GetElementsByTagName("Slot"))
                                                {
                                                    foreach (XmlNode item in tag.ChildNodes)
                                                    {
                                                        if (item.Name == "Tag")
                                                        {
                                                            retList.Add(pDriver.Name + ":S" + tag.Attributes["S"].Value + "." + item.Attributes["Name"].Value);
                                                        }
                                                    }
                                                }
                                            }
                        }



                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\Local_IO.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                    case "OPCClient":
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pAppPath + pDriver.Path + "\\OPCTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        XmlDocument docOPC = new XmlDocument();
                        docOPC.Load(pAppPath + pDriver.Path + "\\OPCTags.xml");
                        // Each TagNode element yields at most one tag: the text of its first child
                        // element named Name. A TagNode without such a child adds nothing.
                        foreach (XmlNode tags in docOPC.GetElementsByTagName("TagNode"))
                        {
                            foreach (XmlNode item in tags)
                            {
                                if (item.Name == "Name")
                                {
                                    retList.Add(pDriver.Name + ":" + item.InnerText);
                                    break;
                                }
                            }
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pAppPath + pDriver.Path + "\\OPCTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        break;
                }
            }
            catch
            {
                // The tag file decrypted above is encrypted again, as it is after a read that
                // succeeds.
                if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable() && Directory.Exists(pAppPath + pDriver.Path))
                {
                    Security_Class SecurityObj1 = new Security_Class();
                    // The catch cannot tell which case failed. So it passes to encrypt_File every
                    // file in the driver folder that matches any of these three patterns, and
                    // together the patterns cover every fixed file name used above.
                    foreach (string TagFiles in new string[] { "*Tags.xml", "*Devices.xml", "Local_IO.xml" })
                    {
                        foreach (string TagFile in Directory.GetFiles(pAppPath + pDriver.Path, TagFiles))
                        {
                            SecurityObj1.encrypt_File(TagFile, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }
                    }
                }
            }
            return retList;
        }
        /// <summary>
        /// Returns true only when the label's driver part names an enabled driver and the whole
        /// label is an exact, case-sensitive entry in one of the collected tag lists. A label with
        /// no colon makes sval[1] throw. The catch then shows the message in a box and returns
        /// false, which the caller reports as a tag not in the driver list.
        /// </summary>
        private bool CheckNameInDrivers(string pstr)
        {
            bool ret = false;
            try
            {
                string[] sval = pstr.Split(':');
                string sDriverName = "";
                string sDevName = "";
                // Example: "Drv:D1.T1" splits into "Drv" and "D1.T1". With more than one colon, as
                // in "Drv:a:b", Substring takes the rest, so "a:b" stays whole and the rebuilt
                // label equals pstr.
                if (sval.Length > 2)
                {
                    sDriverName = sval[0];
                    sDevName = pstr.Substring(sDriverName.Length + 1);
                }
                else
                {
                    sDriverName = sval[0];
                    sDevName = sval[1];
                }
                foreach (DrvStruct item in DrvList)
                {
                    if (item.Enable)
                    {
                        if (item.Name == sDriverName)
                        {
                            // Every collected list is searched, not only the one for this driver.
                            // Each entry begins with its own driver name, so a match can only come
                            // from an entry carrying this name.
                            for (int k = 0; k < _DriverTagList.Count; k++)
                            {
                                if (_DriverTagList[k].Contains(sDriverName + ":" + sDevName))
                                {
                                    ret = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                ret = false;
                MessageBox.Show(ee.Message);
            }
            return ret;
        }

        /// <summary>
        /// Runs the whole compile once, when the form loads, and the order of steps matters. Driver
        /// tags must be collected before any DRV signal is checked. All diagrams must be walked
        /// before TagName and StaticTagsID are set and the blocks are sorted. CompileLogic runs
        /// only if no input or output check failed.
        /// </summary>
        private void FrmCompile_Load(object sender, EventArgs e)
        {
            // Set by any rejected signal or unreadable POU. Either flag stops CompileLogic from
            // running, and an error line is added instead.
            bool _InputError = false;
            bool _OutputError = false;

            // View.Document must be a GraphDoc; any other document makes gg null and the next line
            // throw.
            GraphDoc gg = View.Document as GraphDoc;
            String s = utility.GetFileName(gg.Location) + ".cfg";
            // The .cfg file is decrypted before its existence is checked. It is encrypted again at
            // the end of this handler, whether or not it was found.
            if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
            {
                Security_Class SecurityObj1 = new Security_Class();
                SecurityObj1.decrypt_File(s, pbsSecurityEditor.SecurityAPI.pbsGetKey());

            }
            // s is the .cfg path, and sAppPath is the prefix that GetDriverTags puts in front of
            // each driver's Path. The .pou files are also searched for in sAppPath.
            String sAppPath = utility.GetFilePath(gg.Location);

            // Without a .cfg file nothing is compiled and no .c11 file is written; the message box
            // below is the only message.
            if (!System.IO.File.Exists(s))
            {
                MessageBox.Show("Please  Define Project Configuration file from  Setting Menu");
            }
            else
            {
                _OptionObj.ReadXml(s);
                DrvList = _OptionObj.GetDrvList();
                // Disabled drivers get no list, so a label that names a disabled driver fails
                // CheckNameInDrivers.
                foreach (DrvStruct item in DrvList)
                {
                    if (item.Enable)
                    {
                        List<string> list = new List<string>();
                        list = GetDriverTags(sAppPath, item);
                        _DriverTagList.Add(list);
                    }
                }
                // Walks the objects of the main diagram. The casts below pick out blocks, inputs
                // and outputs, and any other object, such as a link, is ignored.
                foreach (GoObject docObj in View.Document)
                {
                    InfoNode8 pobj = docObj as InfoNode8;
                    if (pobj != null)
                    {
                        FBListCls item = new FBListCls();
                        item.FbObj = pobj;
                        item.FbAss = new FBAssmCls();
                        // All blocks of the main diagram get the POU name "MainPOU", which the
                        // StaticTagsID step below treats differently from POU file names.
                        item.POUName = "MainPOU";
                        LogicFBList.Add(item);

                    }
                    else
                    {
                        InputSignalCls iObj = docObj as InputSignalCls;
                        if (iObj != null)
                        {
                            try
                            {
                                // TopLabel holds the signal type, compared in upper case, and
                                // BottomLabel holds its tag or value. An exception in this switch,
                                // such as a repeated dictionary key, is caught by the empty catch
                                // below. The input is then skipped with no message and no error
                                // flag.
                                switch (iObj.TopLabel.Text.ToUpper())
                                {
                                    // OPC tags are accepted without checking them against any tag
                                    // list.
                                    case "OPC":
                                        LogicInputDictionery.Add(iObj.BottomLabel.Text, iObj);
                                        LogicInputList.Add(iObj);
                                        break;
                                    case "DRV":
                                        // A DRV label must match a tag gathered from an enabled
                                        // driver. A label that does not match is reported and
                                        // blocks compilation.
                                        if (CheckNameInDrivers(iObj.BottomLabel.Text))
                                        {
                                            LogicInputDictionery.Add(iObj.BottomLabel.Text, iObj);
                                            LogicInputList.Add(iObj);
                                        }
                                        else
                                        {
                                            _InputError = true;
                                            AddtoCompileErrorList(iObj.BottomLabel.Text + " ==>(Input) Not in Driver List");
                                        }
                                        break;
                                    // A constant is parsed into TagValue by GetCntValue; for
                                    // example, "I#12" becomes 12. A parse failure is reported, but
                                    // the input still goes into the dictionary. Constants never
                                    // enter LogicInputList.
                                    case "CNT":
                                        try
                                        {
                                            iObj.TagValue = GetCntValue(iObj.BottomLabel.Text);
                                        }
                                        catch (Exception e1)
                                        {
                                            AddtoCompileErrorList("Error at Input " + e1.Message + " , " + iObj.BottomLabel.Text);
                                            _InputError = true;
                                        }
                                        LogicInputDictionery.Add(iObj.BottomLabel.Text, iObj);
                                        break;

                                    // LNK and VAR names are stored lowercased. The empty catch
                                    // drops a repeated name, so a name used on several signals
                                    // raises no error.
                                    case "LNK":
                                    case "VAR":
                                        try
                                        {
                                            LinksDic.Add(iObj.BottomLabel.Text.ToLower(), new Object());
                                        }
                                        catch { }

                                        break;

                                    // Any other type, such as a misspelled type label, is reported
                                    // and blocks compilation.
                                    default:
                                        AddtoCompileErrorList("Error at Input Type==>" + iObj.TopLabel.Text);
                                        _InputError = true;
                                        break;
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            OutputSignalCls outObj = docObj as OutputSignalCls;
                            if (outObj != null)
                            {
                                try
                                {
                                    switch (outObj.TopLabel.Text.ToUpper())
                                    {
                                        case "OPC":
                                            // TagName holds the full label for now.
                                            // FindXMLFilesOutputs later replaces it with the part
                                            // after the colon and fills TagFileName.
                                            outObj.TagName = outObj.BottomLabel.Text;
                                            LogicOutputList.Add(outObj);
                                            break;
                                        case "DRV":
                                            // Output DRV labels go through the same tag lookup as
                                            // inputs.
                                            if (CheckNameInDrivers(outObj.BottomLabel.Text))
                                            {
                                                outObj.TagName = outObj.BottomLabel.Text;
                                                LogicOutputList.Add(outObj);
                                            }
                                            else
                                            {
                                                _OutputError = true;
                                                AddtoCompileErrorList(outObj.BottomLabel.Text + " ==> (Output)Not in Driver List");
                                            }
                                            break;

                                        case "LNK":
                                        case "VAR":
                                            try
                                            {
                                                LinksDic.Add(outObj.BottomLabel.Text.ToLower(), new Object());
                                            }
                                            catch { }

                                            break;

                                        default:
                                            AddtoCompileErrorList("Error at Output Type==>" + outObj.TopLabel.Text);
                                            _OutputError = true;
                                            break;
                                    }
                                }
                                catch (Exception e1)
                                {
                                    // Unlike the input walk, an exception while handling an output
                                    // is reported and sets the output error flag.
                                    if (outObj != null)
                                        AddtoCompileErrorList("Error at Output " + e1.Message + " , " + outObj.BottomLabel.Text);
                                    else
                                        AddtoCompileErrorList("Error at Output " + e1.Message);
                                    _OutputError = true;
                                }
                            }
                        }
                    }
                }

                // With a three-letter extension in the pattern, Directory.GetFiles also returns
                // names whose extension only starts with .pou. The EndsWith test below keeps only
                // the exact extension.
                string[] pouFiles = Directory.GetFiles(sAppPath, "*.pou");

                foreach (string pouFile in pouFiles)
                {
                    if (pouFile.ToLower().EndsWith(".pou"))
                    {
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.decrypt_File(pouFile, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }
                        // OpenFileDialog.OpenFile opens the file named in FileName for reading
                        // without showing the dialog. The stream is closed in the finally block.
                        OpenFileDialog infoDialog = new OpenFileDialog();
                        infoDialog.FileName = pouFile;
                        System.IO.Stream str = infoDialog.OpenFile();
                        String filePath = infoDialog.FileName;
                        String fileName = System.IO.Path.GetFileNameWithoutExtension(pouFile);

                        if (str != null)
                        {
                            // Each POU file gets its own GraphDoc, built from the function block
                            // definitions and the application startup path and kept separate from
                            // the document in View.
                            GraphDoc iDoc = new GraphDoc(_FBIODef, Application .StartupPath );
                            try
                            {
                                iDoc.LoadFile(str);
                                GraphDoc.SetDoc(ref iDoc, filePath);


                            }
                            catch (Exception e1)
                            {
                                // A POU that cannot be read is reported and stops the compile. The
                                // file and the config file are still encrypted again below.
                                AddtoCompileErrorList("Error at POU " + e1.Message + " , " + fileName);
                                _InputError = true;
                            }
                            finally
                            {
                                str.Close();
                            }
                            if (iDoc != null)
                            {
                                foreach (GoObject pobj in iDoc)
                                {
                                    InfoNode8 pNobj = pobj as InfoNode8;
                                    if (pNobj != null)
                                    {
                                        FBListCls item = new FBListCls();
                                        item.FbObj = pNobj;
                                        item.FbAss = new FBAssmCls();
                                        // Blocks from a POU file carry the file name without its
                                        // extension as their POU name. That name becomes the
                                        // prefix of their StaticTagsID and of any interlock ID
                                        // built in CompileLogic.
                                        item.POUName = fileName;
                                        LogicFBList.Add(item);

                                    }
                                    else
                                    {
                                        InputSignalCls iObj = pobj as InputSignalCls;
                                        if (iObj != null)
                                        {
                                            try
                                            {
                                                // POU signals follow the same rules as the main
                                                // diagram and share the same dictionary and
                                                // LinksDic. So an input label already used in
                                                // another diagram makes Add throw and is skipped
                                                // silently.
                                                switch (iObj.TopLabel.Text.ToUpper())
                                                {
                                                    case "OPC":
                                                        LogicInputDictionery.Add(iObj.BottomLabel.Text, iObj);
                                                        LogicInputList.Add(iObj);
                                                        break;
                                                    case "DRV":
                                                        if (CheckNameInDrivers(iObj.BottomLabel.Text))
                                                        {
                                                            LogicInputDictionery.Add(iObj.BottomLabel.Text, iObj);
                                                            LogicInputList.Add(iObj);
                                                        }
                                                        else
                                                        {
                                                            _InputError = true;
                                                            AddtoCompileErrorList(iObj.BottomLabel.Text + " ==>(Input) Not in Driver List");
                                                        }
                                                        break;
                                                    case "CNT":
                                                        try
                                                        {
                                                            iObj.TagValue = GetCntValue(iObj.BottomLabel.Text);
                                                        }
                                                        catch (Exception e1)
                                                        {
                                                            AddtoCompileErrorList("Error at Input " + e1.Message + " , " + iObj.BottomLabel.Text);
                                                            _InputError = true;
                                                        }
                                                        LogicInputDictionery.Add(iObj.BottomLabel.Text, iObj);
                                                        break;
                                                    case "LNK":
                                                    case "VAR":
                                                        try
                                                        {
                                                            LinksDic.Add(iObj.BottomLabel.Text.ToLower(), new Object());
                                                        }
                                                        catch { }
                                                        break;

                                                    default:
                                                        AddtoCompileErrorList("Error at Input Type==>" + iObj.TopLabel.Text);
                                                        _InputError = true;
                                                        break;
                                                }
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            OutputSignalCls outObj = pobj as OutputSignalCls;
                                            if (outObj != null)
                                            {
                                                try
                                                {
                                                    switch (outObj.TopLabel.Text.ToUpper())
                                                    {
                                                        case "OPC":
                                                            outObj.TagName = outObj.BottomLabel.Text;
                                                            LogicOutputList.Add(outObj);
                                                            break;
                                                        case "DRV":
                                                            if (CheckNameInDrivers(outObj.BottomLabel.Text))
                                                            {
                                                                outObj.TagName = outObj.BottomLabel.Text;
                                                                LogicOutputList.Add(outObj);
                                                            }
                                                            else
                                                            {
                                                                _OutputError = true;
                                                                AddtoCompileErrorList(outObj.BottomLabel.Text + " ==> (Output)Not in Driver List");
                                                            }
                                                            break;

                                                        case "LNK":
                                                        case "VAR":
                                                            try
                                                            {
                                                                LinksDic.Add(outObj.BottomLabel.Text.ToLower(), new Object());
                                                            }
                                                            catch { }
                                                            break;
                                                        default:
                                                            AddtoCompileErrorList("Error at Output Type==>" + outObj.TopLabel.Text);
                                                            _OutputError = true;
                                                            break;
                                                    }
                                                }
                                                catch (Exception e1)
                                                {
                                                    if (outObj != null)
                                                        AddtoCompileErrorList("Error at Output " + e1.Message + " , " + outObj.BottomLabel.Text);
                                                    else
                                                        AddtoCompileErrorList("Error at Output " + e1.Message);
                                                    _OutputError = true;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }


                        // The POU file is encrypted again whether or not it loaded, once its
                        // objects have been walked.
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class SecurityObj1 = new Security_Class();
                            SecurityObj1.encrypt_File(pouFile, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }
                    }
                }

                // Runs only after every diagram has been walked, so TagName is set on each
                // accepted OPC and DRV signal from all POUs.
                InputXMLFileList = FindXMLFiles();
                OutputXMLFileList = FindXMLFilesOutputs();

                // Example: in POU file "Pump", a block with FBName "TON" and InstanceName "T1"
                // gets "Pump_t1". With InstanceName "ton", which equals the FBName when case is
                // ignored, the PartID is used instead, giving "Pump_" plus the PartID. A block of
                // the main diagram gets the bare lowercased instance name or the bare PartID.
                foreach (FBListCls item in LogicFBList)
                {
                    if (item.POUName != "MainPOU")
                    {
                        if (item.FbObj.FBName.ToLower() != item.FbObj.InstanceName.ToLower())
                        {
                            item.FbObj.StaticTagsID = item.POUName + "_" + item.FbObj.InstanceName.ToLower();
                        }
                        else
                        {
                            item.FbObj.StaticTagsID = item.POUName + "_" + item.FbObj.PartID;
                        }
                    }
                    else
                    {
                        if (item.FbObj.FBName.ToLower() != item.FbObj.InstanceName.ToLower())
                        {
                            item.FbObj.StaticTagsID = item.FbObj.InstanceName.ToLower();
                        }
                        else
                        {
                            item.FbObj.StaticTagsID = item.FbObj.PartID.ToString();
                        }

                    }
                }
                // sort Logic By Layer
                FBSortCls ss = new FBSortCls();
                // CompileLogic, and so the .c11 file, list the blocks in the order FBSortCls
                // gives, not in the order they were read.
                LogicFBList.Sort(ss);
                // Compile Logic 
                if (!_InputError && !_OutputError)
                {
                    CompileLogic();
                }
                else
                {
                    AddtoCompileErrorList("Error  in Logic ");
                }
            }
            // Encrypts the .cfg file that was decrypted at the start, on both branches above.
            if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
            {
                Security_Class SecurityObj1 = new Security_Class();
                SecurityObj1.encrypt_File(s, pbsSecurityEditor.SecurityAPI.pbsGetKey());

            }
           
        }

        /// <summary>
        /// Splits each OPC or DRV input label at its colons and stores the second piece as TagName.
        /// It also collects the distinct first pieces in first-seen order; for example, "Drv:D1.T1"
        /// sets TagName "D1.T1" and adds "Drv". With extra colons only the second piece is kept, so
        /// "Drv:a:b" gives TagName "a". A label without a colon throws inside the try and is
        /// skipped, leaving TagName unchanged.
        /// </summary>
        private List<string> FindXMLFiles()
        {
            List<string> retXMLList = new List<string>();
            foreach (InputSignalCls tt in LogicInputList)
            {
                if (tt.TopLabel.Text.ToUpper() == "OPC" || tt.TopLabel.Text.ToUpper() == "DRV")
                {
                    try
                    {
                        string[] ss = tt.BottomLabel.Text.Split(':');
                        tt.TagName = ss[1];
                        if (!retXMLList.Contains(ss[0]))
                        {
                            retXMLList.Add(ss[0]);
                        }
                    }
                    catch
                    { }
                }
            }
            return retXMLList;
        }
        /// <summary>
        /// Splits output labels the same way as FindXMLFiles and also stores the first piece as
        /// TagFileName. Here the try covers the type check too, so an output whose TopLabel throws
        /// is skipped as well.
        /// </summary>
        private List<string> FindXMLFilesOutputs()
        {
            List<string> retXMLList = new List<string>();
            foreach (OutputSignalCls tt in LogicOutputList)
            {
                try
                {
                    if (tt.TopLabel.Text.ToUpper() == "OPC" || tt.TopLabel.Text.ToUpper() == "DRV")
                    {
                        string[] ss = tt.BottomLabel.Text.Split(':');
                        tt.TagName = ss[1];
                        tt.TagFileName = ss[0];
                        if (!retXMLList.Contains(ss[0]))
                        {
                            retXMLList.Add(ss[0]);
                        }
                    }
                }
                catch
                { }
            }
            return retXMLList;
        }
        /// <summary>
        /// A constant label has the form &lt;type letter&gt;&lt;one separator
        /// char&gt;&lt;value&gt;. The character at index 1 is skipped without being checked.
        /// Examples: "I#12" gives int 12, "F#1.5" gives float 1.5, "B#1" gives true, "S#abc" gives
        /// "abc". Numbers are parsed with the current culture. Parse failures throw, and the caller
        /// then reports the CNT input as an error. An unknown type letter returns a bare object.
        /// </summary>
        private Object GetCntValue(string pstrValue)
        {
            Object ret = new object();
            // The first character, in upper case, picks the type. An empty string makes Substring
            // throw, and the caller reports that.
            switch (pstrValue.Substring(0, 1).ToUpper())
            {
                case "I":
                    ret = int.Parse(pstrValue.Substring(2));
                    break;
                case "F":
                    ret = float.Parse(pstrValue.Substring(2));
                    break;
                case "D":
                    ret = double.Parse(pstrValue.Substring(2));
                    break;
                // Accepts "1" and "0" directly. Anything else goes to bool.Parse, which takes
                // "true" or "false" in any case and throws otherwise.
                case "B":
                    if (pstrValue.Substring(2) == "1")
                        ret = true;
                    else if (pstrValue.Substring(2) == "0")
                        ret = false;
                    else ret = bool.Parse(pstrValue.Substring(2));
                    break;
                case "T":
                    // Passes the whole label, including the "T#" prefix, because VSMakeTime checks
                    // that prefix itself. The result is in milliseconds.
                    ret = VSMakeTime(pstrValue);
                    break;
                case "S":
                    ret = pstrValue.Substring(2);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Converts a "T#" duration label into milliseconds. It tries splits in a fixed order, from
        /// hours, minutes and seconds down to a single unit, and takes the first whose piece count
        /// fits. A label without the "T#" prefix, or one that fits no split, gives 0. A non-integer
        /// piece, as in "1.5S", makes int.Parse throw, and so does a label shorter than two
        /// characters.
        /// </summary>
        private int VSMakeTime(String pTime)
        {
            int retTime = 0;
            if (pTime.Substring(0, 2).ToUpper() == "T#")
            {
                string sTmp = pTime.Substring(2).ToUpper();
                // Splitting on H, M and S, "1H2M3S" gives "1", "2", "3" and an empty piece after
                // the final S. Four pieces mean all three units: 3600 + 120 + 3 = 3723 s, returned
                // as 3723000.
                string[] ss = sTmp.Split(new Char[] { 'H', ':', 'M', ':', 'S' });

                if (ss.Length == 4)
                {
                    retTime = int.Parse(ss[0]) * 3600 + int.Parse(ss[1]) * 60 + int.Parse(ss[2]);
                }
                else
                {
                    // Reached for labels with two units. "2M30S" splits here into "2", "30" and
                    // "", giving 150 s, returned as 150000.
                    ss = sTmp.Split(new Char[] { 'M', ':', 'S' });
                    if (ss.Length == 3)
                    {
                        retTime = int.Parse(ss[0]) * 60 + int.Parse(ss[1]);

                    }
                    else
                    {
                        // Hours with seconds: "1H30S" fails the minute split above and splits here
                        // into "1", "30" and "", giving 3630 s.
                        ss = sTmp.Split(new Char[] { 'H', ':', 'S' });
                        if (ss.Length == 3)
                        {
                            retTime = int.Parse(ss[0]) * 3600 + int.Parse(ss[1]);

                        }
                        else
                        {
                            // Hours with minutes: "1H30M" gives "1", "30" and "" here, so 3600 +
                            // 1800 = 5400 s.
                            ss = sTmp.Split(new Char[] { 'H', ':', 'M' });
                            if (ss.Length == 3)
                            {
                                retTime = int.Parse(ss[0]) * 3600 + int.Parse(ss[1]) * 60;
                            }

                            else
                            {
                                // Single units from here on. "2H" gives "2" and "", so 7200 s;
                                // "3M" reaches the M split and gives 180 s; "5S" reaches the S
                                // split and gives 5 s.
                                ss = sTmp.Split(new Char[] { 'H' });
                                if (ss.Length == 2)
                                {
                                    retTime = int.Parse(ss[0]) * 3600;
                                }
                                else
                                {
                                    ss = sTmp.Split(new Char[] { 'M' });
                                    if (ss.Length == 2)
                                    {
                                        retTime = int.Parse(ss[0]) * 60;
                                    }
                                    else
                                    {
                                        ss = sTmp.Split(new Char[] { 'S' });
                                        if (ss.Length == 2)
                                        {
                                            retTime = int.Parse(ss[0]);
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

            }
            else
            {
                retTime = 0;
            }
            // Seconds become milliseconds on every path, so a fallback 0 stays 0.
            retTime *= 1000;
            return retTime;
        }

        /// <summary>
        /// Filled by CompileLogic with one entry per block that compiled, in sorted block order,
        /// then written out by SaveToXML.
        /// </summary>
        List<LogicStruct> CompiledLogicList = new List<LogicStruct>();
        /// <summary>
        /// This builds one LogicStruct per block in sorted order, with one entry per input port and
        /// one per output port. A block that throws is left out, reported and sets _LogicHasError,
        /// but the loop goes on and the save still runs. The return value reflects only the save,
        /// and a failed save is reported; the success line appears only when no block failed.
        /// </summary>
        private int CompileLogic()
        {
            int retval = 0;
            foreach (FBListCls item in LogicFBList)
            {
                LogicStruct itemStruct = new LogicStruct();
                itemStruct.InputLst = new List<string>();
                itemStruct.OutputLst = new List<LogicOutputStruct>();
                try
                {
                    // Each input port yields exactly one entry, in port order, so an entry's
                    // position in InputLst is the index SaveToXML writes as In0, In1 and so on.
                    // Only the first link on a port is read.
                    for (int i = 0; i < item.FbObj.InputPortNum; i++)
                    {

                        GoGeneralNodePort gPort = item.FbObj.GetLeftPort(i);
                        if (gPort.Links.First != null)
                        {
                            InputSignalCls inSignalObj = gPort.Links.First.FromNode as InputSignalCls;
                            if (inSignalObj != null)
                            {
                                // A VAR input is written with the LNK prefix, so VAR and LNK
                                // signals of the same name produce identical entries. Other types
                                // keep their upper-cased type, as in "DRV:Drv:D1.T1".
                                if (inSignalObj.TopLabel.Text.ToUpper().Trim() == "VAR")
                                {
                                    itemStruct.InputLst.Add("LNK:" + inSignalObj.BottomLabel.Text);
                                }
                                else
                                {
                                    itemStruct.InputLst.Add(inSignalObj.TopLabel.Text.ToUpper() + ":" + inSignalObj.BottomLabel.Text);

                                }
                            }
                            else
                            {
                                // A link that does not come from an input signal counts as a
                                // block-to-block interlock, named by the POU name and the link's
                                // PartID, for example "Interlock:Pump-17". A link that is not a
                                // GraphLink leaves InterlockLink null, and reading its PartID
                                // throws, which drops this block.
                                InterlockListCls gg = new InterlockListCls();
                                GraphLink gLink = gPort.Links.First as GraphLink;
                                gg.InterlockLink = gLink;
                                bool bFound = false;
                                // A matching entry has the same PartID, so both branches write the
                                // same ID. The list only records which links were already met.
                                foreach (InterlockListCls gI in InterlockList)
                                {
                                    if (gI.InterlockLink.PartID == gg.InterlockLink.PartID)
                                    {
                                        itemStruct.InputLst.Add("Interlock:" + item.POUName + "-" + gI.InterlockLink.PartID.ToString());
                                        bFound = true;
                                        break;
                                    }
                                }
                                if (!bFound)
                                {
                                    InterlockList.Add(gg);
                                    itemStruct.InputLst.Add("Interlock:" + item.POUName + "-" + gg.InterlockLink.PartID.ToString());
                                }

                            }

                        }
                        else
                        {
                            // An unconnected input takes the Init value of its port definition, as
                            // in "Init:0".
                            itemStruct.InputLst.Add("Init:" + item.FbObj.InputListName[i].Init);
                        }

                    }


                    // Each output port gives one entry holding its name and the IDs of all its
                    // links, in link order. The rules are the same as for inputs: signal labels
                    // for output signals, and interlock IDs for links to other blocks.
                    for (int i = 0; i < item.FbObj.OutputPortNum; i++)
                    {
                        GoGeneralNodePort oPort = item.FbObj.GetRightPort(i);
                        LogicOutputStruct ss = new LogicOutputStruct();
                        ss.name = oPort.Name;

                        ss.links = new List<string>();
                        if (oPort.LinksCount > 0)
                        {
                            // Every link of the port is followed, not just the first one as on the
                            // input side.
                            foreach (IGoLink aa in oPort.Links)
                            {
                                OutputSignalCls inSignalObj = aa.ToNode as OutputSignalCls;

                                if (inSignalObj != null)
                                {
                                    if (inSignalObj.TopLabel.Text.ToUpper().Trim() == "VAR")
                                    {
                                        ss.links.Add("LNK:" + inSignalObj.BottomLabel.Text);
                                    }
                                    else
                                    {
                                        ss.links.Add(inSignalObj.TopLabel.Text.ToUpper() + ":" + inSignalObj.BottomLabel.Text);
                                    }
                                }
                                else
                                {
                                    InterlockListCls gg = new InterlockListCls();
                                    GraphLink gLink = aa as GraphLink;
                                    gg.InterlockLink = gLink;
                                    bool bFound = false;
                                    foreach (InterlockListCls gI in InterlockList)
                                    {
                                        if (gI.InterlockLink.PartID == gg.InterlockLink.PartID)
                                        {
                                            ss.links.Add("Interlock:" + item.POUName + "-" + gI.InterlockLink.PartID.ToString());
                                            bFound = true;
                                            break;
                                        }
                                    }
                                    if (!bFound)
                                    {
                                        InterlockList.Add(gg);
                                        ss.links.Add("Interlock:" + item.POUName + "-" + gg.InterlockLink.PartID.ToString());
                                    }

                                }

                            }
                        }
                        else
                        {
                            // An unconnected output keeps a null link list. SaveToXML writes that
                            // as POutNum 0 with no Out attributes.
                            ss.name = oPort.Name;
                            ss.links = null;
                        }
                        itemStruct.OutputLst.Add(ss);

                    }
                    // These values are copied only after every port succeeded, so a failing block
                    // adds nothing partial to CompiledLogicList.
                    itemStruct.FBGroup = item.FbObj.FBGroup;
                    itemStruct.FBName = item.FbObj.FBName;
                    itemStruct.StaticTagID = item.FbObj.StaticTagsID;
                    CompiledLogicList.Add(itemStruct);

                }
                catch
                {
                    // The failing block is named by its group and FB name. _LogicHasError stays
                    // set for the caller, while the remaining blocks still compile.
                    AddtoCompileErrorList("Error At " + item.FbObj.FBGroup + ":" + item.FbObj.FBName);
                    _LogicHasError = true;
                }

            }

            //XML File Save
            if (CompiledLogicList != null)
                retval = SaveToXML(CompiledLogicList);
            // The success line needs both a clean save and no failed block. A failed save adds its
            // own line, while a failed block alone adds neither line.
            if (retval == 0 && !_LogicHasError)
            {
                AddtoCompileErrorList("Compiled Successfully");
            }
            if (retval != 0)
            {
                AddtoCompileErrorList("Error at Saving Compiled File");
            }
            return retval;
        }
        /// <summary>
        /// Every message, whether success or error, becomes a top-level node, in the order it
        /// arrives.
        /// </summary>
        private void AddtoCompileErrorList(string pstr)
        {
            TreeNode dd = new TreeNode(pstr);
            // Tag stays null, so double-clicking one of these messages does not move the view;
            // treeView1_DoubleClick needs a signal object in Tag.
            dd.Tag = null;
            treeView1.Nodes.Add(dd);
        }
        /// <summary>
        /// Set when a block fails in CompileLogic. The form's own code never clears it, so the
        /// caller can read it after the compile.
        /// </summary>
        private bool _LogicHasError = false;
        public bool LogicHasError
        {
            get { return _LogicHasError; }
            set { _LogicHasError = value; }
        }
        /// <summary>
        /// Writes the compiled list as an indented XML file whose path is what utility.GetFileName
        /// returns for the document location, plus ".c11". Returns 0 on success, or 1 when anything
        /// throws. FileMode.Create replaces any existing file.
        /// </summary>
        private int SaveToXML(List<LogicStruct> pCompiledLogicList)
        {
            int ret = 0;

            try
            {
                GraphDoc gg = View.Document as GraphDoc;
                XmlTextWriter wr = new XmlTextWriter(new FileStream(utility.GetFileName(gg.Location) + ".c11", FileMode.Create), null);
                wr.Formatting = Formatting.Indented;
                wr.Indentation = 5;
                wr.WriteStartDocument();
                // Layout: a CompiledLogiData root, a Version element holding "1.0.0", then one
                // LogicTagNode per block. Each node's attributes carry the group, the name, the
                // static tag ID and every port entry.
                wr.WriteStartElement("CompiledLogiData");
                wr.WriteStartElement("Version");
                wr.WriteString("1.0.0");
                wr.WriteEndElement();
                int i = 0;
                foreach (LogicStruct lg in pCompiledLogicList)
                {
                    wr.WriteStartElement("LogicTagNode");
                    wr.WriteAttributeString("FBGroup", lg.FBGroup);
                    wr.WriteAttributeString("FBName", lg.FBName);
                    wr.WriteAttributeString("StaticTagID", lg.StaticTagID);
                    // Example: a block with two inputs and one output linked twice gets InNum="2",
                    // In0, In1, OutNum="1", Out0_0, Out0_1 and POutNum0="2". The index i restarts
                    // at 0 for outputs.
                    wr.WriteAttributeString("InNum", lg.InputLst.Count.ToString());
                    i = 0;
                    foreach (String s in lg.InputLst)
                    {
                        wr.WriteAttributeString("In" + i.ToString(), s);
                        i++;
                    }
                    wr.WriteAttributeString("OutNum", lg.OutputLst.Count.ToString());
                    i = 0;
                    foreach (LogicOutputStruct s in lg.OutputLst)
                    {
                        if (s.links == null)
                        {
                            wr.WriteAttributeString("POutNum" + i.ToString(), "0");
                        }
                        else
                        {
                            int j = 0;
                            foreach (String s1 in s.links)
                            {
                                // Out attributes are numbered by output port and then by link.
                                // POutNum is written after them and holds the final link count.
                                wr.WriteAttributeString("Out" + i.ToString() + "_" + j.ToString(), s1);

                                j++;
                            }
                            wr.WriteAttributeString("POutNum" + i.ToString(), j.ToString());
                        }
                        i++;
                    }
                    wr.WriteEndElement();
                }
                wr.WriteEndElement();
                wr.Close();
                // Encryption runs only after Close, once the file is complete on disk.
                if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                {
                    Security_Class SecurityObj1 = new Security_Class();
                    SecurityObj1.encrypt_File(utility.GetFileName(gg.Location) + ".c11", pbsSecurityEditor.SecurityAPI.pbsGetKey());

                }
               
            }
            catch
            {
                ret = 1;
            }
            return ret;
        }
        /// <summary>
        /// Each activation opens a transaction on View. The next OnDeactivate or OnClosed finishes
        /// it under the name "Property Form Changes".
        /// </summary>
        protected override void OnActivated(EventArgs evt)
        {
            if (View != null)
            {
                View.StartTransaction();
            }
            base.OnActivated(evt);
        }
        protected override void OnDeactivate(EventArgs evt)
        {
            base.OnDeactivate(evt);
            if (View != null)
            {
                View.FinishTransaction("Property Form Changes");
            }
        }
        protected override void OnClosed(EventArgs evt)
        {
            base.OnClosed(evt);
            if (View != null)
            {
                View.FinishTransaction("Property Form Changes");
            }
            // View is cleared after the last transaction is finished, so any later activation
            // event starts no transaction.
            View = null;
        }

        /// <summary>
        /// For a message node whose Tag holds an input or output signal, sets the view scale to 1
        /// and centres it on that signal. Nodes with a null Tag do nothing.
        /// </summary>
        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag != null)
            {
                if (treeView1.SelectedNode.Tag is InputSignalCls)
                {
                    InputSignalCls iNsignal = treeView1.SelectedNode.Tag as InputSignalCls;
                    View.RescaleWithCenter(1, new PointF(iNsignal.Location.X, iNsignal.Location.Y));
                }
                if (treeView1.SelectedNode.Tag is OutputSignalCls)
                {
                    OutputSignalCls OutsignalObj = treeView1.SelectedNode.Tag as OutputSignalCls;
                    View.RescaleWithCenter(1, new PointF(OutsignalObj.Location.X, OutsignalObj.Location.Y));
                }
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Scans from the end of the path for the second backslash and returns the rest of the path
        /// from there, backslash included. Example: "C:\proj\sub\a.xml" gives "\sub\a.xml". A path
        /// with fewer than two backslashes gives an empty string.
        /// </summary>
        private string GetFirstDirectoryandName(string pstr)
        {
            string sResult = "";
            char[] chars = pstr.ToCharArray();
            bool OneBackSlash = false;
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[chars.Length - 1 - i] == '\\')
                {
                    if (!OneBackSlash)
                        OneBackSlash = true;
                    else
                    {
                        sResult = pstr.Substring(chars.Length - 1 - i);
                        break;
                    }
                }
            }
            return sResult;
        }
        /// <summary>
        /// Rebuilds upload.zip in the document's folder. The old archive is deleted and the
        /// top-level files are added under their bare names. Files one folder down are added under
        /// names built by GetFirstDirectoryandName, and deeper folders are not included. Any error
        /// is shown in a message box.
        /// </summary>
        private void ZipProject()
        {
            try
            {
                GraphDoc gg = View.Document as GraphDoc;
                if (File.Exists(Path.GetDirectoryName(gg.Location) + "\\upload.zip"))
                    File.Delete(Path.GetDirectoryName(gg.Location) + "\\upload.zip");
                ZipStorer az = ZipStorer.Create(Path.GetDirectoryName(gg.Location) + "\\upload.zip", "");
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(gg.Location)))
                {
                    // Skipping the archive keeps it from being added to itself.
                    if (Path.GetFileName(file) != "upload.zip")
                        az.AddFile(ZipStorer.Compression.Deflate, file, Path.GetFileName(file), "");
                }
                foreach (string dir in Directory.GetDirectories(Path.GetDirectoryName(gg.Location)))
                {
                    foreach (string file in Directory.GetFiles(dir))
                    {
                        az.AddFile(ZipStorer.Compression.Deflate, file, GetFirstDirectoryandName(file), "");
                    }
                }

                az.Close();
            }
            catch (Exception ee)
            {
                MessageBox.Show("ZipProject " + ee.Message);
            }
        }
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region "Windows Form Designer generated code"

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {

            this.treeView1 = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.SystemColors.Menu;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(305, 363);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            // 
            // FrmCompile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 363);
            this.Controls.Add(this.treeView1);
            this.MaximizeBox = false;
            this.Name = "FrmCompile";
            this.Text = "Compile";
            this.Load += new System.EventHandler(this.FrmCompile_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The form's only control; it fills the form and holds every compile message.
        /// </summary>
        private TreeView treeView1;
        #endregion
    }

}
