/*
 * Builds the view's .lx file by gathering the form's node settings and every enabled driver's own
 * XML files into one indented XML document. SaveOptionsforLx first writes an Options root with a
 * Version element, a Node element built from the form's text boxes, and a list of Drv elements. It
 * then writes one section per enabled driver, chosen by the driver's Type string. Most sections
 * read the driver's options.xml through ReadOptions and its tag, device or block file through
 * XmlDocument. When the security API reports security on, each section decrypts its source files
 * before reading them and encrypts them again afterwards. The nested LxWriter counts open elements
 * in Depth, and the catch uses that count to close what a failed section left open, so later
 * sections still sit directly under Options.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;

namespace VSFBEditor
{
    public partial class FrmOptions : Form
    {
        /// <summary>
        /// Takes no arguments and returns nothing. It reads _ViewName, DrvList, ComboTargetH and
        /// the address text boxes, so they must already hold the values to save when it is called.
        /// The file name is utility.GetFileName(_ViewName) with ".lx" appended. Only the per-driver
        /// section work sits inside a try block. An exception while creating the file, writing the
        /// Node element or writing the Drv list leaves this method and goes to the caller.
        /// </summary>
        public void SaveOptionsforLx()
        {
            // FileMode.Create replaces any existing .lx file for this view, so a save always
            // starts from an empty file.
            LxWriter textWritingApps = new LxWriter(
                new FileStream(utility.GetFileName(_ViewName) + ".lx", FileMode.Create));
            // The indentation affects only the layout of the file. Readers of the XML ignore it.
            textWritingApps.Formatting = Formatting.Indented;
            // IndentChar keeps its default of a space, so each nesting level adds five spaces.
            // Options starts at the left edge, Node and each driver element are indented 5 spaces,
            // a driver's Tags element 10 spaces and a Tag inside it 15.
            textWritingApps.Indentation = 5;
            // The declaration must come before the first element. Because the document was started
            // here, the WriteEndDocument call at the end also closes any element that is still
            // open at that point.
            textWritingApps.WriteStartDocument();
            // Options is the single root element. Once it is open the writer's Depth counter reads
            // 1, which is the level the per-driver catch below unwinds back to.
            textWritingApps.WriteStartElement("Options");
            textWritingApps.WriteStartElement("Version");
            // The Version element holds fixed text that depends on neither the form nor the
            // drivers. It is written before Node, so it is always the root's first child.
            textWritingApps.WriteString("1.0.0");
            textWritingApps.WriteEndElement();
            // Node holds the form's own settings as attributes. Each value is the control's Text
            // as it stands, with no check of range or format, so an empty box gives an empty
            // attribute value.
            textWritingApps.WriteStartElement("Node");
            // TargetH comes from the target combo box. The same combo text later decides the Type,
            // the options elements and the slot or tag layout of the LOCAL_IO driver section.
            textWritingApps.WriteAttributeString("LogicScanTime", txtScanTime.Text);
            textWritingApps.WriteAttributeString("TargetH", ComboTargetH.Text);
            textWritingApps.WriteAttributeString("WDT", txtWDT.Text);
            // Each address is joined from four boxes with a dot between each pair and nothing
            // else. An empty box still gets its dots, so boxes holding 1, 2, empty and 4 give
            // "1.2..4".
            textWritingApps.WriteAttributeString("CIP", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text);
            textWritingApps.WriteAttributeString("RCIP", txtIP1R.Text + "." + txtIP2R.Text + "." + txtIP3R.Text + "." + txtIP4R.Text);
            textWritingApps.WriteAttributeString("MIP", txtIP1M.Text + "." + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text);
            // The second network pair is written here as Lan2CIP and Lan2CIPR. The LOCAL_IO branch
            // that copies slot attributes whole writes the same controls under the names Lan2IP
            // and Lan2IPR instead.
            textWritingApps.WriteAttributeString("Lan2CIP", Lan2IP1.Text + "." + Lan2IP2.Text + "." + Lan2IP3.Text + "." + Lan2IP4.Text);
            textWritingApps.WriteAttributeString("Lan2CIPR", Lan2IP1R.Text + "." + Lan2IP2R.Text + "." + Lan2IP3R.Text + "." + Lan2IP4R.Text);
            // SubMask and Gateway use the same four-box join, so the same dot rule applies to them
            // when a box is empty.
            textWritingApps.WriteAttributeString("SubMask", txtSub1.Text + "." + txtSub2.Text + "." + txtSub3.Text + "." + txtSub4.Text);
            textWritingApps.WriteAttributeString("Gateway", txtGIP1.Text + "." + txtGIP2.Text + "." + txtGIP3.Text + "." + txtGIP4.Text);
            // TempPath is written exactly as typed. Nothing in this method checks that the folder
            // exists or that the text is a valid path.
            textWritingApps.WriteAttributeString("TempPath", txtTempPath.Text);
            // Closing Node brings Depth back to 1 before the driver list begins, so each Drv
            // element becomes a direct child of Options.
            textWritingApps.WriteEndElement();

            // The first pass writes one Drv element per enabled driver, before any driver section.
            // Each section is named after DrvTemp.Name, so the Drv list can be used to find the
            // sections that follow.
            foreach (DrvStruct DrvTemp in DrvList)
            {
                // Disabled drivers are skipped in this pass and in the section pass below, so a
                // disabled driver leaves no trace anywhere in the .lx file.
                if (DrvTemp.Enable)
                {
                    // Nothing is written between the start and the end of this element, so the
                    // writer emits Drv as a self-closing element that carries only the name and
                    // type attributes.
                    textWritingApps.WriteStartElement("Drv");
                    // If two enabled drivers share a Name, both get a Drv element here. Both
                    // sections below also use that name as their element name, so the file then
                    // holds two sibling elements with the same name.
                    textWritingApps.WriteAttributeString("name", DrvTemp.Name);
                    textWritingApps.WriteAttributeString("type", DrvTemp.Type);
                    textWritingApps.WriteEndElement();

                }
            }

            // The second pass writes one section per enabled driver, in the same order as the Drv
            // list above.
            foreach (DrvStruct DrvTemp in DrvList)
            {
                // Each driver is handled inside its own try block. A failure in one driver shows a
                // message box naming that driver, and the loop then goes on to the next driver.
                string Drvpath = "";
                // Drvpath is declared outside the try so that the catch can reach it. It stays
                // empty until a case sets it, and Directory.Exists on an empty string is false, so
                // a failure before the path is known skips the re-encryption in the catch.
                try
                {
                    // Enable is checked again because this pass walks the whole DrvList. Without
                    // the check, disabled drivers would get sections that no Drv element names.
                    if (DrvTemp.Enable)
                    {
                        string DrvType = DrvTemp.Type;

                        // The switch matches the exact, case-sensitive text. A Type of "mqtt" does
                        // not reach the MQTT case, falls through to default and gets no section.
                        switch (DrvType)
                        {
                            // Writes an options element from options.xml and a Tags list from
                            // OPCUaTags.xml, giving each tag an ID as it goes. It then passes the
                            // still-decrypted driver folder to MakeOPCUaServerCfgFile.
                            case "OPCUaServer":
                                {

                                    // The section element is named after the driver, so it carries
                                    // the same text as the matching Drv element's name attribute.
                                    // The options element and the Tags element are written inside
                                    // it, in that order.
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    // A new ReadOptions is created for each section, so option
                                    // values read for one driver cannot carry over into the next
                                    // driver's section.
                                    ReadOptions theService = new ReadOptions();
                                    // A path that starts with a backslash is relative to the
                                    // project folder. Any other path is used exactly as stored.
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        // The stored path is appended to the project folder text
                                        // with no separator added, so its leading backslash
                                        // supplies the separator. A stored "\Drv1" becomes the
                                        // project folder followed by "\Drv1", and every file name
                                        // below is appended to that.
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        // A path without a leading backslash is used unchanged, so
                                        // a folder stored as a full path is read from where it is.
                                        Drvpath = DrvTemp.Path;
                                    }
                                    // When security is on, the driver files are stored encrypted.
                                    // They are decrypted in place before ReadXml and Load read
                                    // them, and they are encrypted again after the section is
                                    // written.
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        // A security object is created only when security is on.
                                        // The key is fetched from pbsGetKey on each call instead
                                        // of being kept in a variable.
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        // The reads below parse the files on disk, so both files
                                        // have to be decrypted before ReadXml and Load run.
                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\OPCUaTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    // ReadXml parses options.xml once. Each GetOption call below
                                    // then supplies the value for one named option, and that value
                                    // is written as it is returned.
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // The order of these WriteAttributeString calls is the order
                                    // in which the attributes appear on the options element in the
                                    // output.
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));
                                    textWritingApps.WriteAttributeString("ServerName", theService.GetOption("ServerName"));
                                    textWritingApps.WriteAttributeString("ServerUserName", theService.GetOption("ServerUserName"));
                                    textWritingApps.WriteAttributeString("ServerPassword", theService.GetOption("ServerPassword"));
                                    // ServerIP is always written as the loopback address, whatever
                                    // options.xml holds.
                                    textWritingApps.WriteAttributeString("ServerIP", "127.0.0.1");
                                    // Closing options here makes Tags a sibling of options inside
                                    // the driver element instead of a child of it.
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    // Load reads the whole tag file into memory. A missing or
                                    // malformed file throws, and the catch then reports this
                                    // driver by name and moves on to the next one.
                                    table.Load(Drvpath + "\\OPCUaTags.xml");
                                    // Tag IDs count up from 6002 in file order, but SYS tags
                                    // always get ID 0 and do not use up a number. For example,
                                    // tags A (INT), B (SYS), C (BOOL) get IDs 6002, 0 and 6003.
                                    int cnt = 6002;
                                    // GetElementsByTagName matches Tag elements at any depth and
                                    // returns them in document order, which is also the order in
                                    // which the IDs below are handed out.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        // Name, Type, Init and Log are required on every tag. If
                                        // one is missing, the indexer returns null, .Value throws,
                                        // and the whole section ends in the catch with its open
                                        // elements closed.
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        // The upper-cased type is what goes into the file, so a
                                        // stored "int" is written as "INT". ToUpper with no
                                        // argument follows the current culture.
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        // The type is upper-cased before the comparison, so "sys"
                                        // and "Sys" also count as SYS and get ID 0.
                                        if (link.Attributes["Type"].Value.ToUpper() != "SYS")
                                        {
                                            // cnt is declared inside this case, so the numbering
                                            // restarts at 6002 for each OPCUaServer driver in the
                                            // list instead of carrying on from the previous one.
                                            textWritingApps.WriteAttributeString("ID", cnt.ToString());
                                            // The counter moves on only after a non-SYS tag has
                                            // used the current value. This keeps the IDs
                                            // consecutive even when SYS tags sit between them.
                                            cnt++;
                                        }
                                        else
                                        {
                                            // All SYS tags share ID 0. ID values are therefore
                                            // unique only among the non-SYS tags of one driver.
                                            textWritingApps.WriteAttributeString("ID", "0");
                                        }
                                        // Log is copied unchanged. Unlike Type it is not
                                        // upper-cased, and it is written after ID.
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);
                                        textWritingApps.WriteEndElement();
                                    }
                                    // The first end closes Tags and the second closes the driver
                                    // element, which brings Depth back to 1 before the next
                                    // driver.
                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    // The OPC UA server configuration is built from the same
                                    // driver folder while its files are still decrypted.
                                    MakeOPCUaServerCfgFile(Drvpath);

                                    // This re-encrypts the same files that were decrypted above,
                                    // using the same key.
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        // This block is reached only if everything above
                                        // succeeded. After an exception, the catch re-encrypts the
                                        // driver's files by file pattern instead.
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\OPCUaTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;

                                }
                            // Writes options such as PLCIP, Rack and Slot, then a Devices list of
                            // Block elements read from S7Tags.xml, each Block carrying its own
                            // Tags.
                            case "S7ConnectClient":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        // Only options.xml and S7Tags.xml are decrypted for this
                                        // driver, because they are the two files read below.
                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\S7Tags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }

                                    // PLCIP, Rack, Slot, BlockScanTime and Instance are copied as
                                    // GetOption returns them. None of them gets a default, so an
                                    // empty value is written as an empty attribute.
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    textWritingApps.WriteAttributeString("PLCIP", theService.GetOption("PLCIP"));
                                    textWritingApps.WriteAttributeString("Rack", theService.GetOption("Rack"));
                                    textWritingApps.WriteAttributeString("Slot", theService.GetOption("Slot"));
                                    textWritingApps.WriteAttributeString("BlockScanTime", theService.GetOption("BlockScanTime"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteEndElement();


                                    // Devices is opened before the tag file is loaded. If the load
                                    // fails, Devices is still open, and the catch's Depth loop
                                    // closes it along with the driver element.
                                    textWritingApps.WriteStartElement("Devices");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\S7Tags.xml");
                                    // Block elements are found at any depth in S7Tags.xml and
                                    // written in document order.
                                    foreach (XmlNode link in table.GetElementsByTagName("Block"))
                                    {
                                        textWritingApps.WriteStartElement("Block");

                                        // Name, Type, DBNum, Start and Channels are required on
                                        // each block. If any one is missing, .Value throws and the
                                        // driver ends in the catch.
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value);
                                        textWritingApps.WriteAttributeString("DBNum", link.Attributes["DBNum"].Value);
                                        textWritingApps.WriteAttributeString("Start", link.Attributes["Start"].Value);
                                        textWritingApps.WriteAttributeString("Channels", link.Attributes["Channels"].Value);
                                        // Every Block gets a Tags element. A block with no tags
                                        // gets one with no content, which the writer emits as
                                        // self-closing.
                                        textWritingApps.WriteStartElement("Tags");

                                        // Only direct children named S7Tags are searched, and
                                        // inside them only direct Tag children are written. Tags
                                        // nested deeper are not written.
                                        foreach (XmlNode link1 in link.ChildNodes)
                                        {
                                            if (link1.Name == "S7Tags")
                                            {
                                                foreach (XmlNode link2 in link1.ChildNodes)
                                                {
                                                    if (link2.Name == "Tag")
                                                    {
                                                        textWritingApps.WriteStartElement("Tag");

                                                        // The block name is prefixed to each tag name, so
                                                        // tags in different blocks stay apart. For example,
                                                        // block "DB1" with tag "Temp" gives "DB1.Temp".
                                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value + "." + link2.Attributes["Name"].Value);
                                                        // Address and Init are copied unchanged. Unlike the
                                                        // name, they get no block prefix.
                                                        textWritingApps.WriteAttributeString("Address", link2.Attributes["Address"].Value);
                                                        textWritingApps.WriteAttributeString("Init", link2.Attributes["Init"].Value);

                                                        textWritingApps.WriteEndElement();
                                                    }
                                                }
                                            }
                                        }

                                        // The first end closes the block's Tags element and the
                                        // second closes the Block itself, so the next Block
                                        // becomes a sibling inside Devices.
                                        textWritingApps.WriteEndElement();
                                        textWritingApps.WriteEndElement();

                                    }
                                    // Closing Devices and then the driver element leaves Depth at
                                    // 1 again.
                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\S7Tags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;

                                }
                            // Writes a long options element from options.xml, including the DNP_
                            // group of settings, then copies the first Devices element of
                            // CANMTags.xml into the section with its whole subtree.
                            case "pbsCANMaster":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\CANMTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // None of these CAN options gets a default. Each attribute
                                    // holds exactly the text GetOption returns for it, empty or
                                    // not.
                                    textWritingApps.WriteAttributeString("CanPort", theService.GetOption("CanPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("CANLoopDelay", theService.GetOption("CANLoopDelay"));
                                    textWritingApps.WriteAttributeString("CANTimeout", theService.GetOption("CANTimeout"));
                                    textWritingApps.WriteAttributeString("TimeSyncPeriod", theService.GetOption("TimeSyncPeriod"));
                                    textWritingApps.WriteAttributeString("ReadSlotPeriod", theService.GetOption("ReadSlotPeriod"));
                                    textWritingApps.WriteAttributeString("DebugMode", theService.GetOption("DebugMode"));
                                    textWritingApps.WriteAttributeString("GatewayMode", theService.GetOption("GatewayMode"));

                                    textWritingApps.WriteAttributeString("ReadStatusPeriod", theService.GetOption("ReadStatusPeriod"));
                                    // The DNP_ options keep that prefix as part of the attribute
                                    // name, so they sit on the same options element as the CAN
                                    // settings without a name clash.
                                    textWritingApps.WriteAttributeString("LoadDNPSlave", theService.GetOption("LoadDNPSlave"));
                                    textWritingApps.WriteAttributeString("DNP_PhysicalLayer", theService.GetOption("DNP_PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("DNP_COMPort", theService.GetOption("DNP_COMPort"));
                                    textWritingApps.WriteAttributeString("DNP_COMPortName", theService.GetOption("DNP_COMPortName"));
                                    textWritingApps.WriteAttributeString("DNP_BaudRate", theService.GetOption("DNP_BaudRate"));
                                    textWritingApps.WriteAttributeString("DNP_MasterAddress", theService.GetOption("DNP_MasterAddress"));
                                    textWritingApps.WriteAttributeString("DNP_SlaveAddress", theService.GetOption("DNP_SlaveAddress"));
                                    textWritingApps.WriteAttributeString("DNP_MasterIPAddress", theService.GetOption("DNP_MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("DNP_TCPIPPort", theService.GetOption("DNP_TCPIPPort"));
                                    textWritingApps.WriteAttributeString("DNP_AppFrameSize", theService.GetOption("DNP_AppFrameSize"));
                                    textWritingApps.WriteAttributeString("DNP_SBOTimeOut", theService.GetOption("DNP_SBOTimeOut"));
                                    textWritingApps.WriteAttributeString("DNP_NoCommTimeout", theService.GetOption("DNP_NoCommTimeout"));
                                    textWritingApps.WriteAttributeString("DNP_SendUnsolicitedAtStartup", theService.GetOption("DNP_SendUnsolicitedAtStartup"));
                                    textWritingApps.WriteAttributeString("DNP_UnsolicitedSendRetries", theService.GetOption("DNP_UnsolicitedSendRetries"));
                                    textWritingApps.WriteAttributeString("DNP_ConfirmationTimeout", theService.GetOption("DNP_ConfirmationTimeout"));
                                    textWritingApps.WriteAttributeString("DNP_UseLocalTime", theService.GetOption("DNP_UseLocalTime"));
                                    textWritingApps.WriteAttributeString("DNP_DiagMode", theService.GetOption("DNP_DiagMode"));
                                    textWritingApps.WriteAttributeString("DNP_AIInUnsolicited", theService.GetOption("DNP_AIInUnsolicited"));
                                    textWritingApps.WriteAttributeString("DNP_DIVariation", theService.GetOption("DNP_DIVariation"));
                                    textWritingApps.WriteAttributeString("DNP_DIEventVariation", theService.GetOption("DNP_DIEventVariation"));
                                    textWritingApps.WriteAttributeString("DNP_AIVariation", theService.GetOption("DNP_AIVariation"));
                                    textWritingApps.WriteAttributeString("DNP_AIEventVariation", theService.GetOption("DNP_AIEventVariation"));
                                    textWritingApps.WriteAttributeString("DNP_FIVariation", theService.GetOption("DNP_FIVariation"));
                                    textWritingApps.WriteAttributeString("DNP_FIEventVariation", theService.GetOption("DNP_FIEventVariation"));
                                    textWritingApps.WriteAttributeString("DNP_DPIVariation", theService.GetOption("DNP_DPIVariation"));
                                    textWritingApps.WriteAttributeString("DNP_DPIEventVariation", theService.GetOption("DNP_DPIEventVariation"));
                                    textWritingApps.WriteAttributeString("DNP_CNTVariation", theService.GetOption("DNP_CNTVariation"));
                                    textWritingApps.WriteAttributeString("DNP_CNTEventVariation", theService.GetOption("DNP_CNTEventVariation"));
                                    textWritingApps.WriteAttributeString("DNP_CNTFVariation", theService.GetOption("DNP_CNTFVariation"));
                                    textWritingApps.WriteAttributeString("DNP_CNTEFVariation", theService.GetOption("DNP_CNTEFVariation"));
                                    textWritingApps.WriteAttributeString("DNP_ClockValidPeriod", theService.GetOption("DNP_ClockValidPeriod"));
                                    textWritingApps.WriteAttributeString("DNP_DLLAckConfirmation", theService.GetOption("DNP_DLLAckConfirmation"));
                                    textWritingApps.WriteAttributeString("DNP_DLLAckConfirmationTimeout", theService.GetOption("DNP_DLLAckConfirmationTimeout"));
                                    textWritingApps.WriteAttributeString("DNP_CloseTripOperation", theService.GetOption("DNP_CloseTripOperation"));
                                    textWritingApps.WriteAttributeString("DNP_PhysicalLayerScanTime", theService.GetOption("DNP_PhysicalLayerScanTime"));
                                    // Here the qualifier is copied as returned, even when it is
                                    // empty. The DNP3Slave section further down puts a default in
                                    // for an empty qualifier.
                                    textWritingApps.WriteAttributeString("DNP_Class0Qualifire", theService.GetOption("DNP_Class0Qualifire"));

                                    // Here Instance is written last, after the DNP_ group, while
                                    // most other sections write it near the start. XML does not
                                    // give the order of attributes any meaning.
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));

                                    // options is closed before the copy. No Devices start element
                                    // is written by hand in this case, because WriteNode writes
                                    // the Devices element itself.
                                    textWritingApps.WriteEndElement();

                                    XmlDocument table = new XmlDocument();
                                    // The CAN tag file is loaded as a whole document, but only its
                                    // first Devices element is used below.
                                    table.Load(Drvpath + "\\CANMTags.xml");
                                    // Only the first Devices element in CanMTags.xml is copied,
                                    // and it is copied whole, with its full subtree, into the
                                    // output.
                                    var tableReader = new XmlNodeReader(table.GetElementsByTagName("Devices")[0]);
                                    // With the second argument set to true, WriteNode also copies
                                    // default attributes from the source document.
                                    textWritingApps.WriteNode(tableReader, true);
                                    // WriteNode has already written Devices with its end tag, so
                                    // this end closes the driver element.
                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\CANMTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes options such as ServerUrl, the user settings and the security
                            // settings, then copies the first Tags element of OPCUaTags.xml whole,
                            // with all its child elements and attributes.
                            case "OPCUaClient":
                                {

                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        // The tag file name is the same one the OPCUaServer
                                        // section reads. Two such drivers whose paths lead to the
                                        // same folder would therefore read the same tags.
                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\OPCUaTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // These seven options are copied as returned. None of them
                                    // gets a default for empty text.
                                    textWritingApps.WriteAttributeString("ServerUrl", theService.GetOption("ServerUrl"));
                                    textWritingApps.WriteAttributeString("ServerUserName", theService.GetOption("ServerUserName"));
                                    textWritingApps.WriteAttributeString("ServerUserPass", theService.GetOption("ServerUserPass"));
                                    textWritingApps.WriteAttributeString("SessionSampleRate", theService.GetOption("SessionSampleRate"));
                                    textWritingApps.WriteAttributeString("SecurityMode", theService.GetOption("SecurityMode"));
                                    textWritingApps.WriteAttributeString("SecurityPolicy", theService.GetOption("SecurityPolicy"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    // options is closed before the copy, which keeps the copied
                                    // Tags element a sibling of options inside the driver element.
                                    textWritingApps.WriteEndElement();

                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\OPCUaTags.xml");
                                    // Only the first Tags element in OPCUaTags.xml is copied, and
                                    // it is copied whole.
                                    var tableReader = new XmlNodeReader(table.GetElementsByTagName("Tags")[0]);
                                    // WriteNode writes the Tags element with its whole subtree and
                                    // its end tag, so no WriteStartElement for Tags is needed in
                                    // this case.
                                    textWritingApps.WriteNode(tableReader, true);
                                    // This end closes the driver element, not Tags, because Tags
                                    // was closed by the copy.
                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\OPCUaTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes options with defaults for COMPortName and DiagMode, then a
                            // Devices list from IECMDevices.xml. Each Device carries link
                            // parameters and its own Tags.
                            case "IEC8705Master":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        // The device file for this driver is IECMDevices.xml. The
                                        // catch's "*Devices.xml" pattern matches that name if the
                                        // section fails.
                                        pbstempsecurity.decrypt_File(Drvpath + "\\IECMDevices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // These eight options are copied as returned. Only COMPortName
                                    // and DiagMode below get special handling for empty text.
                                    textWritingApps.WriteAttributeString("PhysicalLayer", theService.GetOption("PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("MasterAddress", theService.GetOption("MasterAddress"));
                                    textWritingApps.WriteAttributeString("MasterIPAddress", theService.GetOption("MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("TCPIPPort", theService.GetOption("TCPIPPort"));
                                    textWritingApps.WriteAttributeString("BalanceMode", theService.GetOption("BalanceMode"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));

                                    // An empty COMPortName is written as an empty attribute, so
                                    // the attribute is always present.
                                    if (theService.GetOption("COMPortName") == "")
                                        textWritingApps.WriteAttributeString("COMPortName", "");
                                    else
                                        textWritingApps.WriteAttributeString("COMPortName", theService.GetOption("COMPortName"));


                                    // DiagMode falls back to "0" when options.xml has no value for
                                    // it.
                                    if (theService.GetOption("DiagMode") == "")
                                        textWritingApps.WriteAttributeString("DiagMode", "0");
                                    else
                                        textWritingApps.WriteAttributeString("DiagMode", theService.GetOption("DiagMode"));

                                    // options is complete at this point. The device list that
                                    // follows is written as its sibling.
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Devices");
                                    XmlDocument table = new XmlDocument();
                                    // If IECMDevices.xml holds no Device element, the loop below
                                    // does nothing and Devices is written with no content.
                                    table.Load(Drvpath + "\\IECMDevices.xml");
                                    // Device elements are taken from any depth of the file, in
                                    // document order.
                                    foreach (XmlNode link in table.GetElementsByTagName("Device"))
                                    {
                                        textWritingApps.WriteStartElement("Device");

                                        // RTUAddress is used twice: here as an attribute, and
                                        // below as the prefix of each tag name. It is therefore
                                        // required on every device.
                                        textWritingApps.WriteAttributeString("RTUAddress", link.Attributes["RTUAddress"].Value);
                                        textWritingApps.WriteAttributeString("RTUIP", link.Attributes["RTUIP"].Value);

                                        // LAZ through Class2Period are all required. If any one is
                                        // missing, .Value throws, and the section ends in the
                                        // catch partway through the device.
                                        textWritingApps.WriteAttributeString("LAZ", link.Attributes["LAZ"].Value);
                                        textWritingApps.WriteAttributeString("COTZ", link.Attributes["COTZ"].Value);
                                        textWritingApps.WriteAttributeString("CAOAZ", link.Attributes["CAOAZ"].Value);
                                        textWritingApps.WriteAttributeString("IOZ", link.Attributes["IOZ"].Value);
                                        textWritingApps.WriteAttributeString("KParam", link.Attributes["KParam"].Value);
                                        textWritingApps.WriteAttributeString("WParam", link.Attributes["WParam"].Value);
                                        textWritingApps.WriteAttributeString("NParam", link.Attributes["NParam"].Value);


                                        textWritingApps.WriteAttributeString("T0Param", link.Attributes["T0Param"].Value);
                                        textWritingApps.WriteAttributeString("T1Param", link.Attributes["T1Param"].Value);
                                        textWritingApps.WriteAttributeString("T2Param", link.Attributes["T2Param"].Value);
                                        textWritingApps.WriteAttributeString("T3Param", link.Attributes["T3Param"].Value);
                                        textWritingApps.WriteAttributeString("GITParam", link.Attributes["GITParam"].Value);

                                        textWritingApps.WriteAttributeString("CITParam", link.Attributes["CITParam"].Value);
                                        textWritingApps.WriteAttributeString("Class1Period", link.Attributes["Class1Period"].Value);
                                        textWritingApps.WriteAttributeString("Class2Period", link.Attributes["Class2Period"].Value);
                                        // Older device files may lack TSTParam, FCNTPeriod,
                                        // SBOTimeout or CmdDefualtMode, so defaults of "0", "0",
                                        // "10" and "DO" are written instead.
                                        if (link.Attributes["TSTParam"] == null)
                                            textWritingApps.WriteAttributeString("TSTParam", "0");
                                        else
                                            textWritingApps.WriteAttributeString("TSTParam", link.Attributes["TSTParam"].Value);
                                        // These checks test the attribute for null before reading
                                        // .Value, so a missing attribute gets its default without
                                        // an exception. An attribute that is present but empty is
                                        // copied as empty.
                                        if (link.Attributes["FCNTPeriod"] == null)
                                            textWritingApps.WriteAttributeString("FCNTPeriod", "0");
                                        else
                                            textWritingApps.WriteAttributeString("FCNTPeriod", link.Attributes["FCNTPeriod"].Value);
                                        if (link.Attributes["SBOTimeout"] == null)
                                            textWritingApps.WriteAttributeString("SBOTimeout", "10");
                                        else
                                            textWritingApps.WriteAttributeString("SBOTimeout", link.Attributes["SBOTimeout"].Value);


                                        // The source attribute and the output attribute use the
                                        // same name string. The lookup only finds the attribute
                                        // when it is spelled exactly as written here.
                                        if (link.Attributes["CmdDefualtMode"] == null)
                                            textWritingApps.WriteAttributeString("CmdDefualtMode", "DO");
                                        else
                                            textWritingApps.WriteAttributeString("CmdDefualtMode", link.Attributes["CmdDefualtMode"].Value);

                                        // LinkAddress defaults to "0" when the attribute is
                                        // absent.
                                        try
                                        {
                                            // An empty LinkAddress is copied as empty, and only an
                                            // absent one becomes "0". DisconnectTime below
                                            // differs: there an empty value also becomes the
                                            // default.
                                            if (link.Attributes["LinkAddress"] == null)
                                                textWritingApps.WriteAttributeString("LinkAddress", "0");
                                            else
                                                textWritingApps.WriteAttributeString("LinkAddress", link.Attributes["LinkAddress"].Value);
                                        }
                                        catch
                                        {
                                            textWritingApps.WriteAttributeString("LinkAddress", "0");
                                        }
                                        // DisconnectTime defaults to "30" both when the attribute
                                        // is empty and when it is absent. An absent attribute
                                        // makes .Value throw, and the catch writes the default.
                                        try
                                        {
                                            if (link.Attributes["DisconnectTime"].Value == "")
                                                textWritingApps.WriteAttributeString("DisconnectTime", "30");
                                            else
                                                textWritingApps.WriteAttributeString("DisconnectTime", link.Attributes["DisconnectTime"].Value);
                                        }
                                        catch
                                        {
                                            textWritingApps.WriteAttributeString("DisconnectTime", "30");
                                        }
                                        // SendLinkStatusPeriod defaults to "0" when the attribute
                                        // is empty or absent.
                                        try
                                        {
                                            if (link.Attributes["SendLinkStatusPeriod"].Value == "")
                                                textWritingApps.WriteAttributeString("SendLinkStatusPeriod", "0");
                                            else
                                                textWritingApps.WriteAttributeString("SendLinkStatusPeriod", link.Attributes["SendLinkStatusPeriod"].Value);
                                        }
                                        catch
                                        {
                                            textWritingApps.WriteAttributeString("SendLinkStatusPeriod", "0");
                                        }
                                        // Each device gets its own Tags element, which is written
                                        // even when the device has no tags.
                                        textWritingApps.WriteStartElement("Tags");

                                        // Only the device's direct Tags children are searched, and
                                        // within them only direct Tag children are written.
                                        foreach (XmlNode link1 in link.ChildNodes)
                                        {
                                            if (link1.Name == "Tags")
                                            {
                                                foreach (XmlNode link2 in link1.ChildNodes)
                                                {
                                                    if (link2.Name == "Tag")
                                                    {
                                                        textWritingApps.WriteStartElement("Tag");

                                                        // The tag name is prefixed with the device's
                                                        // RTUAddress. For example, address "5" with tag "P1"
                                                        // gives "5.P1".
                                                        textWritingApps.WriteAttributeString("Name", link.Attributes["RTUAddress"].Value + "." + link2.Attributes["Name"].Value);

                                                        // Type and Address are copied without any change of
                                                        // case.
                                                        textWritingApps.WriteAttributeString("Type", link2.Attributes["Type"].Value);
                                                        textWritingApps.WriteAttributeString("Address", link2.Attributes["Address"].Value);
                                                        textWritingApps.WriteEndElement();
                                                    }
                                                }
                                            }
                                        }

                                        // This end closes the device's Tags element. The next end
                                        // closes the Device itself.
                                        textWritingApps.WriteEndElement();

                                        textWritingApps.WriteEndElement();
                                    }
                                    // This end closes Devices. The following end closes the driver
                                    // element and brings Depth back to 1.
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\IECMDevices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }

                            // Writes many options from options.xml, of which only COMPortName is
                            // tested for empty text. It then writes one flat Tags list gathered
                            // from every Tags element in DNPTags.xml.
                            case "DNP3Master":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\DNPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // Apart from COMPortName, every option in this case is copied
                                    // as returned, so an empty value reaches the file as an empty
                                    // attribute.
                                    textWritingApps.WriteAttributeString("PhysicalLayer", theService.GetOption("PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("SerialPort", theService.GetOption("SerialPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("MasterID", theService.GetOption("MasterID"));
                                    if (theService.GetOption("COMPortName") == "")
                                        textWritingApps.WriteAttributeString("COMPortName", "");
                                    else
                                        textWritingApps.WriteAttributeString("COMPortName", theService.GetOption("COMPortName"));

                                    textWritingApps.WriteAttributeString("RTUID", theService.GetOption("RTUID"));
                                    textWritingApps.WriteAttributeString("RTUIP", theService.GetOption("RTUIP"));
                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));
                                    textWritingApps.WriteAttributeString("LinkStatus", theService.GetOption("LinkStatus"));
                                    textWritingApps.WriteAttributeString("IPPeriod", theService.GetOption("IPPeriod"));
                                    textWritingApps.WriteAttributeString("RBEPeriod", theService.GetOption("RBEPeriod"));
                                    textWritingApps.WriteAttributeString("TSPeriod", theService.GetOption("TSPeriod"));
                                    textWritingApps.WriteAttributeString("Class0Period", theService.GetOption("Class0Period"));
                                    textWritingApps.WriteAttributeString("Class1Period", theService.GetOption("Class1Period"));
                                    textWritingApps.WriteAttributeString("Class2Period", theService.GetOption("Class2Period"));
                                    textWritingApps.WriteAttributeString("Class3Period", theService.GetOption("Class3Period"));
                                    textWritingApps.WriteAttributeString("FCNTPeriod", theService.GetOption("FCNTPeriod"));
                                    textWritingApps.WriteAttributeString("EnableUnsolicited", theService.GetOption("EnableUnsolicited"));
                                    textWritingApps.WriteAttributeString("TimeOut", theService.GetOption("TimeOut"));
                                    textWritingApps.WriteAttributeString("UseUTC", theService.GetOption("UseUTC"));
                                    textWritingApps.WriteAttributeString("SBOTimeout", theService.GetOption("SBOTimeout"));
                                    textWritingApps.WriteAttributeString("DefualtCommand", theService.GetOption("DefualtCommand"));
                                    textWritingApps.WriteAttributeString("DNPLog", theService.GetOption("DNPLog"));
                                    textWritingApps.WriteAttributeString("RTUName", theService.GetOption("RTUName"));
                                    textWritingApps.WriteEndElement();

                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\DNPTags.xml");
                                    // options was closed before the load, and Tags is opened only
                                    // after the load has succeeded. A failed load therefore leaves
                                    // only the driver element open for the catch to close.
                                    textWritingApps.WriteStartElement("Tags");
                                    // Tags are collected from every Tags element in DNPTags.xml,
                                    // and only from their direct Tag children.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tags"))
                                    {
                                        // ChildNodes also holds text and comment nodes. Their
                                        // names do not equal "Tag", so the test below skips them.
                                        foreach (XmlNode link1 in link.ChildNodes)
                                        {
                                            if (link1.Name == "Tag")
                                            {
                                                textWritingApps.WriteStartElement("Tag");
                                                // Name, Type and Address are copied as written.
                                                // Unlike several other sections, Type is not
                                                // upper-cased here, and no Init or Log attribute is
                                                // written.
                                                textWritingApps.WriteAttributeString("Name", link1.Attributes["Name"].Value);
                                                textWritingApps.WriteAttributeString("Type", link1.Attributes["Type"].Value);
                                                textWritingApps.WriteAttributeString("Address", link1.Attributes["Address"].Value);

                                                textWritingApps.WriteEndElement();
                                            }
                                        }
                                    }
                                    // The first end closes Tags and the second closes the driver
                                    // element.
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\DNPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes options with a default for MaxLogFileNum, then a Tags list
                            // from GSPTags.xml in which Type and Address are upper-cased.
                            case "GSPClient":
                                {

                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\GSPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // Every option in this case except MaxLogFileNum is copied as
                                    // returned, with no default for empty text.
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("MasterIPAddress", theService.GetOption("MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("RTUID", theService.GetOption("RTUID"));
                                    textWritingApps.WriteAttributeString("SendGSPPeriod", theService.GetOption("SendGSPPeriod"));
                                    textWritingApps.WriteAttributeString("SendbyChanges", theService.GetOption("SendbyChanges"));
                                    textWritingApps.WriteAttributeString("LogPath", theService.GetOption("LogPath"));

                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));
                                    textWritingApps.WriteAttributeString("OfflineSec", theService.GetOption("OfflineSec"));
                                    // MaxLogFileNum defaults to "1000" when empty.
                                    if (theService.GetOption("MaxLogFileNum") != "")
                                        textWritingApps.WriteAttributeString("MaxLogFileNum", theService.GetOption("MaxLogFileNum"));
                                    else
                                        textWritingApps.WriteAttributeString("MaxLogFileNum", "1000");
                                    textWritingApps.WriteEndElement();


                                    // Tags is opened before the load. If the load fails, the catch
                                    // closes Tags and then the driver element.
                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\GSPTags.xml");
                                    // Each Tag element at any depth of GSPTags.xml becomes one
                                    // output Tag carrying five attributes.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        // Type and Address are upper-cased so the runtime sees one
                                        // case form.
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        // ToUpper with no argument follows the current culture, so
                                        // the result can vary with the culture of the machine that
                                        // saves the file.
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value.ToUpper());

                                        // Init and Log are copied without any change of case, and
                                        // both are required. A missing one stops this driver
                                        // through the catch.
                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);
                                        textWritingApps.WriteEndElement();

                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\GSPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;

                                }
                            // Writes publish settings and Sub-prefixed subscribe settings, all
                            // copied as returned with no defaults, then a Tags list from
                            // MQTTTags.xml.
                            case "MQTT":
                                {

                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\MQTTTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // The publish settings come first, then the subscribe
                                    // settings, then DiagMode and PubCyclicAtSec. None of them
                                    // gets a fallback for empty text.
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));
                                    textWritingApps.WriteAttributeString("BrokerIP", theService.GetOption("BrokerIP"));
                                    textWritingApps.WriteAttributeString("Topic", theService.GetOption("Topic"));
                                    textWritingApps.WriteAttributeString("User", theService.GetOption("User"));
                                    textWritingApps.WriteAttributeString("Password", theService.GetOption("Password"));
                                    textWritingApps.WriteAttributeString("QOS", theService.GetOption("QOS"));
                                    textWritingApps.WriteAttributeString("PubTagChangeOnly", theService.GetOption("PubTagChangeOnly"));
                                    textWritingApps.WriteAttributeString("PubJsonFormat", theService.GetOption("PubJsonFormat"));


                                    textWritingApps.WriteAttributeString("SubEnable", theService.GetOption("SubEnable"));
                                    textWritingApps.WriteAttributeString("SubTCPPort", theService.GetOption("SubTCPPort"));
                                    textWritingApps.WriteAttributeString("SubBrokerIP", theService.GetOption("SubBrokerIP"));
                                    textWritingApps.WriteAttributeString("SubTopic", theService.GetOption("SubTopic"));
                                    textWritingApps.WriteAttributeString("SubUser", theService.GetOption("SubUser"));
                                    textWritingApps.WriteAttributeString("SubPassword", theService.GetOption("SubPassword"));
                                    textWritingApps.WriteAttributeString("SubJsonFormat", theService.GetOption("SubJsonFormat"));
                                    textWritingApps.WriteAttributeString("SubQOS", theService.GetOption("SubQOS"));
                                    textWritingApps.WriteAttributeString("OfflineSec", theService.GetOption("OfflineSec"));


                                    textWritingApps.WriteAttributeString("DiagMode", theService.GetOption("DiagMode"));
                                    textWritingApps.WriteAttributeString("PubCyclicAtSec", theService.GetOption("PubCyclicAtSec"));

                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\MQTTTags.xml");
                                    // Tags in this case carry Name, Type, Init and Log but no
                                    // Address, unlike the GSPClient section.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        // Only Type is upper-cased. Name, Init and Log are copied
                                        // unchanged.
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());

                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);
                                        textWritingApps.WriteEndElement();
                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\MQTTTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }

                                    break;
                                }
                            // Has the same shape as the GSPClient section: options with a
                            // MaxLogFileNum default, then Tags from Dnp4GTags.xml with Type and
                            // Address upper-cased.
                            case "Dnp4GClient":
                                {

                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\Dnp4GTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("MasterIPAddress", theService.GetOption("MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("RTUID", theService.GetOption("RTUID"));
                                    // MasterID and ConnectionPeriod appear here where the
                                    // GSPClient section writes SendGSPPeriod and SendbyChanges.
                                    // The remaining options match that section.
                                    textWritingApps.WriteAttributeString("MasterID", theService.GetOption("MasterID"));
                                    textWritingApps.WriteAttributeString("ConnectionPeriod", theService.GetOption("ConnectionPeriod"));
                                    textWritingApps.WriteAttributeString("LogPath", theService.GetOption("LogPath"));

                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));
                                    textWritingApps.WriteAttributeString("OfflineSec", theService.GetOption("OfflineSec"));
                                    // MaxLogFileNum defaults to "1000" when empty, as it does for
                                    // the GSP client.
                                    if (theService.GetOption("MaxLogFileNum") != "")
                                        textWritingApps.WriteAttributeString("MaxLogFileNum", theService.GetOption("MaxLogFileNum"));
                                    else
                                        textWritingApps.WriteAttributeString("MaxLogFileNum", "1000");
                                    textWritingApps.WriteEndElement();


                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\Dnp4GTags.xml");
                                    // Each Tag gets its Name, an upper-cased Type and Address, and
                                    // Init and Log as written. All five are required.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value.ToUpper());

                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);
                                        textWritingApps.WriteEndElement();

                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\Dnp4GTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;

                                }
                            // Writes options that include Key, SourcePort and GroupID, then a Tags
                            // list from QEPTags.xml in the same form as the GSPClient section.
                            case "AmsQEP":
                                {

                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\QEPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // All nine options in this case are copied as returned, so an
                                    // empty option becomes an empty attribute.
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("MasterIPAddress", theService.GetOption("MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("RTUID", theService.GetOption("RTUID"));
                                    textWritingApps.WriteAttributeString("SendPeriod", theService.GetOption("SendPeriod"));


                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));
                                    textWritingApps.WriteAttributeString("OfflineSec", theService.GetOption("OfflineSec"));

                                    textWritingApps.WriteAttributeString("Key", theService.GetOption("Key"));
                                    textWritingApps.WriteAttributeString("SourcePort", theService.GetOption("SourcePort"));
                                    textWritingApps.WriteAttributeString("GroupID", theService.GetOption("GroupID"));

                                    textWritingApps.WriteEndElement();


                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\QEPTags.xml");
                                    // Tags are taken from any depth of QEPTags.xml and written in
                                    // document order, with Type and Address upper-cased.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value.ToUpper());

                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);
                                        textWritingApps.WriteEndElement();

                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\QEPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes network and serial options, all without defaults, then a Tags
                            // list from SDPTags.xml.
                            case "SDPClient":
                                {

                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\SDPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // All thirteen options are copied as returned, so both the
                                    // network settings and the serial settings are written
                                    // whatever PhysicalLayer holds.
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("MasterIPAddress", theService.GetOption("MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("RTUID", theService.GetOption("RTUID"));
                                    textWritingApps.WriteAttributeString("SendSDPPeriod", theService.GetOption("SendSDPPeriod"));


                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));
                                    textWritingApps.WriteAttributeString("OfflineSec", theService.GetOption("OfflineSec"));
                                    textWritingApps.WriteAttributeString("PhysicalLayer", theService.GetOption("PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("DataBit", theService.GetOption("DataBit"));
                                    textWritingApps.WriteAttributeString("StopBit", theService.GetOption("StopBit"));
                                    textWritingApps.WriteAttributeString("Parity", theService.GetOption("Parity"));
                                    textWritingApps.WriteAttributeString("HN210Mode", theService.GetOption("HN210Mode"));

                                    textWritingApps.WriteEndElement();


                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\SDPTags.xml");
                                    // Tags follow the same five-attribute form, with Type and
                                    // Address upper-cased.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value.ToUpper());

                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);
                                        textWritingApps.WriteEndElement();

                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\SDPTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes logging and database options, with the later options guarded
                            // by a fallback, then a Tags list from SQLiteTags.xml that holds only
                            // tag names.
                            case "SQLite":
                                {

                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\SQLiteTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // These first four options sit outside the inner try. A
                                    // failure in any of them ends the whole driver through the
                                    // outer catch instead of using the fallback below.
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("LogCyclicAtMin", theService.GetOption("LogCyclicAtMin"));
                                    textWritingApps.WriteAttributeString("LogChanges", theService.GetOption("LogChanges"));
                                    textWritingApps.WriteAttributeString("SQLDatabase", theService.GetOption("SQLDatabase"));
                                    // If any of these later options throws, the fallback writes
                                    // defaults for the whole group: empty strings, "1" for
                                    // SQLiteRTULogEnable, "0" for NewSqliteFileMonthly, "10" for
                                    // OfflineMin and "5000" for MaxLogFileNum.
                                    try
                                    {
                                        textWritingApps.WriteAttributeString("SQLSyncUrl", theService.GetOption("SQLSyncUrl"));
                                        textWritingApps.WriteAttributeString("RTUName", theService.GetOption("RTUName"));
                                        textWritingApps.WriteAttributeString("OfflinePath", theService.GetOption("OfflinePath"));
                                        textWritingApps.WriteAttributeString("OfflinePath2", theService.GetOption("OfflinePath2"));
                                        textWritingApps.WriteAttributeString("SQLServerName", theService.GetOption("SQLServerName"));
                                        textWritingApps.WriteAttributeString("SQLServerName2", theService.GetOption("SQLServerName2"));
                                        textWritingApps.WriteAttributeString("SQLServerUser", theService.GetOption("SQLServerUser"));
                                        textWritingApps.WriteAttributeString("SQLServerPassword", theService.GetOption("SQLServerPassword"));
                                        textWritingApps.WriteAttributeString("SQLServerDBName", theService.GetOption("SQLServerDBName"));
                                        textWritingApps.WriteAttributeString("SQLiteRTULogEnable", theService.GetOption("SQLiteRTULogEnable"));
                                        textWritingApps.WriteAttributeString("NewSqliteFileMonthly", theService.GetOption("NewSqliteFileMonthly"));
                                        textWritingApps.WriteAttributeString("OfflineMin", theService.GetOption("OfflineMin"));

                                        textWritingApps.WriteAttributeString("MaxLogFileNum", theService.GetOption("MaxLogFileNum"));
                                    }
                                    catch
                                    {
                                        textWritingApps.WriteAttributeString("SQLSyncUrl", "");
                                        textWritingApps.WriteAttributeString("RTUName", "");
                                        textWritingApps.WriteAttributeString("OfflinePath", "");
                                        textWritingApps.WriteAttributeString("OfflinePath2", "");
                                        textWritingApps.WriteAttributeString("SQLServerName", "");
                                        textWritingApps.WriteAttributeString("SQLServerName2", "");
                                        textWritingApps.WriteAttributeString("SQLServerUser", "");
                                        textWritingApps.WriteAttributeString("SQLServerPassword", "");
                                        textWritingApps.WriteAttributeString("SQLServerDBName", "");
                                        textWritingApps.WriteAttributeString("SQLiteRTULogEnable", "1");
                                        textWritingApps.WriteAttributeString("NewSqliteFileMonthly", "0");
                                        textWritingApps.WriteAttributeString("OfflineMin", "10");
                                        textWritingApps.WriteAttributeString("MaxLogFileNum", "5000");
                                    }
                                    // options is closed after either the full group or the
                                    // fallback group has been written.
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\SQLiteTags.xml");
                                    // Only Name is copied for each tag. Any other attributes of
                                    // the source tags are not written.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        // A tag without a Name attribute still stops the driver,
                                        // because .Value on a missing attribute throws.
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);

                                        textWritingApps.WriteEndElement();

                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\SQLiteTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes serial options, then a Devices list from IEC103Devices.xml in
                            // which each Device carries poll settings and its own Tags.
                            case "IEC103Master":
                                {

                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\IEC103Devices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // The six options in this case are copied as returned, with no
                                    // defaults.
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("DataBit", theService.GetOption("DataBit"));
                                    textWritingApps.WriteAttributeString("StopBit", theService.GetOption("StopBit"));
                                    textWritingApps.WriteAttributeString("Parity", theService.GetOption("Parity"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));

                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Devices");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\IEC103Devices.xml");
                                    foreach (XmlNode link in table.GetElementsByTagName("Device"))
                                    {
                                        textWritingApps.WriteStartElement("Device");

                                        // Name, Address, ResetLinkFC, PollPeriod, CommTimeOutSecSP
                                        // and SendGIPeriod are all required. Name is also used
                                        // below as the prefix of the device's tag names.
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                        textWritingApps.WriteAttributeString("ResetLinkFC", link.Attributes["ResetLinkFC"].Value);
                                        textWritingApps.WriteAttributeString("PollPeriod", link.Attributes["PollPeriod"].Value);
                                        textWritingApps.WriteAttributeString("CommTimeOutSecSP", link.Attributes["CommTimeOutSecSP"].Value);
                                        textWritingApps.WriteAttributeString("SendGIPeriod", link.Attributes["SendGIPeriod"].Value);

                                        textWritingApps.WriteStartElement("Tags");

                                        foreach (XmlNode link1 in link.ChildNodes)
                                        {
                                            // Tags are searched for only in the device's direct
                                            // IEC103Tags children, and only their direct Tag
                                            // children are written.
                                            if (link1.Name == "IEC103Tags")
                                            {
                                                foreach (XmlNode link2 in link1.ChildNodes)
                                                {
                                                    if (link2.Name == "Tag")
                                                    {
                                                        textWritingApps.WriteStartElement("Tag");



                                                        // TypeInd, FunType, InfNum and Position are copied
                                                        // unchanged and written before Name, so Name is the
                                                        // last attribute on each Tag.
                                                        textWritingApps.WriteAttributeString("TypeInd", link2.Attributes["TypeInd"].Value);
                                                        textWritingApps.WriteAttributeString("FunType", link2.Attributes["FunType"].Value);
                                                        textWritingApps.WriteAttributeString("InfNum", link2.Attributes["InfNum"].Value);
                                                        textWritingApps.WriteAttributeString("Position", link2.Attributes["Position"].Value);
                                                        // The device name is prefixed to each tag name. For
                                                        // example, "Relay1" with tag "Trip" gives
                                                        // "Relay1.Trip".
                                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value + "." + link2.Attributes["Name"].Value);


                                                        textWritingApps.WriteEndElement();
                                                    }
                                                }
                                            }
                                        }

                                        textWritingApps.WriteEndElement();

                                        textWritingApps.WriteEndElement();
                                    }
                                    // This end closes Devices. The next end closes the driver
                                    // element and leaves Depth at 1.
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\IEC103Devices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes serial and TCP options with several defaults, then two
                            // sibling lists: Blocks from ModbusBlocks.xml and Tags from
                            // ModbusTags.xml, in which each tag names its block.
                            case "ModbusMaster":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        // Modbus master uses three files, and all three are
                                        // decrypted before reading and encrypted again afterwards.
                                        pbstempsecurity.decrypt_File(Drvpath + "\\ModbusBlocks.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\ModbusTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // PhysicalLayer through TCPPort are copied as returned. The
                                    // defaults come afterwards, for COMPortName, ContPoll,
                                    // DiagMode and WriteByChange.
                                    textWritingApps.WriteAttributeString("PhysicalLayer", theService.GetOption("PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("DataBit", theService.GetOption("DataBit"));
                                    textWritingApps.WriteAttributeString("StopBit", theService.GetOption("StopBit"));
                                    textWritingApps.WriteAttributeString("Parity", theService.GetOption("Parity"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));

                                    if (theService.GetOption("COMPortName") == "")
                                        textWritingApps.WriteAttributeString("COMPortName", "");
                                    else
                                        textWritingApps.WriteAttributeString("COMPortName", theService.GetOption("COMPortName"));
                                    // ContPoll defaults to "1" when empty. WakeUpString is copied
                                    // in both cases.
                                    if (theService.GetOption("ContPoll") != "")
                                    {
                                        textWritingApps.WriteAttributeString("ContPoll", theService.GetOption("ContPoll"));
                                        textWritingApps.WriteAttributeString("WakeUpString", theService.GetOption("WakeUpString"));
                                    }
                                    else
                                    {
                                        textWritingApps.WriteAttributeString("ContPoll", "1");
                                        textWritingApps.WriteAttributeString("WakeUpString", theService.GetOption("WakeUpString"));
                                    }
                                    // An empty DiagMode becomes "0", the same fallback that
                                    // several other sections use.
                                    if (theService.GetOption("DiagMode") != "")
                                        textWritingApps.WriteAttributeString("DiagMode", theService.GetOption("DiagMode"));
                                    else
                                        textWritingApps.WriteAttributeString("DiagMode", "0");



                                    // WriteByChange defaults to "1" when empty.
                                    if (theService.GetOption("WriteByChange") != "")
                                        textWritingApps.WriteAttributeString("WriteByChange", theService.GetOption("WriteByChange"));
                                    else
                                        textWritingApps.WriteAttributeString("WriteByChange", "1");

                                    textWritingApps.WriteEndElement();

                                    // Blocks is written before Tags, and both sit directly inside
                                    // the driver element as siblings of options.
                                    textWritingApps.WriteStartElement("Blocks");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\ModbusBlocks.xml");
                                    // Blocks are taken from any depth of the blocks file, in
                                    // document order.
                                    foreach (XmlNode link in table.GetElementsByTagName("Block"))
                                    {
                                        textWritingApps.WriteStartElement("Block");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        // Type is upper-cased, and Name, SlaveID, StartAdd, Count
                                        // and Wait are copied as written. All six are required.
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("SlaveID", link.Attributes["SlaveID"].Value);
                                        // The IP attribute is optional on a block. When it is
                                        // missing, an empty IP is written.
                                        try
                                        {
                                            // If IP is missing, .Value throws, and the catch below
                                            // writes an empty IP instead.
                                            textWritingApps.WriteAttributeString("IP", link.Attributes["IP"].Value);
                                        }
                                        catch
                                        {
                                            textWritingApps.WriteAttributeString("IP", "");
                                        }
                                        textWritingApps.WriteAttributeString("StartAdd", link.Attributes["StartAdd"].Value);
                                        textWritingApps.WriteAttributeString("Count", link.Attributes["Count"].Value);
                                        textWritingApps.WriteAttributeString("Wait", link.Attributes["Wait"].Value);
                                        // Only the exact text "True" maps to "1". Any other value,
                                        // including "true", maps to "0".
                                        if (link.Attributes["Enable"].Value == "True")
                                            textWritingApps.WriteAttributeString("Enable", "1");
                                        else
                                            textWritingApps.WriteAttributeString("Enable", "0");

                                        textWritingApps.WriteEndElement();
                                    }
                                    textWritingApps.WriteEndElement();

                                    // The tag file is loaded into a document of its own, so the
                                    // blocks document and the tags document stay separate.
                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table1 = new XmlDocument();
                                    table1.Load(Drvpath + "\\ModbusTags.xml");
                                    // Every Tag in ModbusTags.xml is written with its BlockName,
                                    // Address and Name. Nothing here checks that BlockName matches
                                    // a block written above.
                                    foreach (XmlNode link in table1.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("BlockName", link.Attributes["BlockName"].Value);
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteEndElement();
                                    }
                                    // This end closes Tags. The next end closes the driver
                                    // element.
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\ModbusBlocks.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\ModbusTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes options in which many empty values are replaced by fixed
                            // defaults and two values are fixed outright, then a Tags list from
                            // DNP3Tags.xml that includes a Class for each tag.
                            case "DNP3Slave":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\DNP3Tags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // The options up to ConfirmationTimeout are copied as
                                    // returned, with the fixed TCPIPMode written in among them.
                                    textWritingApps.WriteAttributeString("PhysicalLayer", theService.GetOption("PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("MasterIPAddress", theService.GetOption("MasterIPAddress"));
                                    // TCPIPMode is fixed at "0" and does not come from
                                    // options.xml.
                                    textWritingApps.WriteAttributeString("TCPIPMode", "0");
                                    textWritingApps.WriteAttributeString("SlaveAddress", theService.GetOption("SlaveAddress"));
                                    textWritingApps.WriteAttributeString("TCPIPPort", theService.GetOption("TCPIPPort"));
                                    textWritingApps.WriteAttributeString("MasterAddress", theService.GetOption("MasterAddress"));
                                    textWritingApps.WriteAttributeString("LocalIPAddress", theService.GetOption("LocalIPAddress"));
                                    textWritingApps.WriteAttributeString("PhysicalLayerScanTime", theService.GetOption("PhysicalLayerScanTime"));
                                    textWritingApps.WriteAttributeString("AppFrameSize", theService.GetOption("AppFrameSize"));
                                    textWritingApps.WriteAttributeString("SBOTimeOut", theService.GetOption("SBOTimeOut"));
                                    textWritingApps.WriteAttributeString("NoCommTimeout", theService.GetOption("NoCommTimeout"));
                                    textWritingApps.WriteAttributeString("SendUnsolicitedAtStartup", theService.GetOption("SendUnsolicitedAtStartup"));
                                    textWritingApps.WriteAttributeString("UnsolicitedSendRetries", theService.GetOption("UnsolicitedSendRetries"));
                                    textWritingApps.WriteAttributeString("ConfirmationTimeout", theService.GetOption("ConfirmationTimeout"));
                                    if (theService.GetOption("COMPortName") == "")
                                        textWritingApps.WriteAttributeString("COMPortName", "");
                                    else
                                        textWritingApps.WriteAttributeString("COMPortName", theService.GetOption("COMPortName"));
                                    // From here on, each option is tested for empty text. For
                                    // example, an empty UseLocalTime is written as "0" and an
                                    // empty AIInUnsolicited as "1".
                                    if (theService.GetOption("UseLocalTime") == "")
                                        textWritingApps.WriteAttributeString("UseLocalTime", "0");
                                    else
                                        textWritingApps.WriteAttributeString("UseLocalTime", theService.GetOption("UseLocalTime"));
                                    if (theService.GetOption("DiagMode") == "")
                                        textWritingApps.WriteAttributeString("DiagMode", "0");
                                    else
                                        textWritingApps.WriteAttributeString("DiagMode", theService.GetOption("DiagMode"));
                                    if (theService.GetOption("AIInUnsolicited") == "")
                                        textWritingApps.WriteAttributeString("AIInUnsolicited", "1");
                                    else
                                        textWritingApps.WriteAttributeString("AIInUnsolicited", theService.GetOption("AIInUnsolicited"));
                                    // TMWStack is fixed at "0" and does not come from options.xml.
                                    textWritingApps.WriteAttributeString("TMWStack", "0");
                                    // Each empty variation option is replaced with a fixed
                                    // default, so the runtime always receives a value.
                                    if (theService.GetOption("DIVariation") == "")
                                        textWritingApps.WriteAttributeString("DIVariation", "2");
                                    else
                                        textWritingApps.WriteAttributeString("DIVariation", theService.GetOption("DIVariation"));
                                    if (theService.GetOption("DIEventVariation") == "")
                                        textWritingApps.WriteAttributeString("DIEventVariation", "2");
                                    else
                                        textWritingApps.WriteAttributeString("DIEventVariation", theService.GetOption("DIEventVariation"));
                                    if (theService.GetOption("AIVariation") == "")
                                        textWritingApps.WriteAttributeString("AIVariation", "2");
                                    else
                                        textWritingApps.WriteAttributeString("AIVariation", theService.GetOption("AIVariation"));
                                    // The variation defaults differ from option to option. An
                                    // empty AIEventVariation becomes "4", FIEventVariation "7",
                                    // FIVariation "5", the four CNT options "1", and the DI, AI,
                                    // DPI and their event options "2".
                                    if (theService.GetOption("AIEventVariation") == "")
                                        textWritingApps.WriteAttributeString("AIEventVariation", "4");
                                    else
                                        textWritingApps.WriteAttributeString("AIEventVariation", theService.GetOption("AIEventVariation"));
                                    if (theService.GetOption("CNTEFVariation") == "")
                                        textWritingApps.WriteAttributeString("CNTEFVariation", "1");
                                    else
                                        textWritingApps.WriteAttributeString("CNTEFVariation", theService.GetOption("CNTEFVariation"));
                                    if (theService.GetOption("CNTFVariation") == "")
                                        textWritingApps.WriteAttributeString("CNTFVariation", "1");
                                    else
                                        textWritingApps.WriteAttributeString("CNTFVariation", theService.GetOption("CNTFVariation"));
                                    if (theService.GetOption("CNTEventVariation") == "")
                                        textWritingApps.WriteAttributeString("CNTEventVariation", "1");
                                    else
                                        textWritingApps.WriteAttributeString("CNTEventVariation", theService.GetOption("CNTEventVariation"));
                                    if (theService.GetOption("CNTVariation") == "")
                                        textWritingApps.WriteAttributeString("CNTVariation", "1");
                                    else
                                        textWritingApps.WriteAttributeString("CNTVariation", theService.GetOption("CNTVariation"));
                                    if (theService.GetOption("DPIEventVariation") == "")
                                        textWritingApps.WriteAttributeString("DPIEventVariation", "2");
                                    else
                                        textWritingApps.WriteAttributeString("DPIEventVariation", theService.GetOption("DPIEventVariation"));
                                    if (theService.GetOption("DPIVariation") == "")
                                        textWritingApps.WriteAttributeString("DPIVariation", "2");
                                    else
                                        textWritingApps.WriteAttributeString("DPIVariation", theService.GetOption("DPIVariation"));
                                    if (theService.GetOption("FIEventVariation") == "")
                                        textWritingApps.WriteAttributeString("FIEventVariation", "7");
                                    else
                                        textWritingApps.WriteAttributeString("FIEventVariation", theService.GetOption("FIEventVariation"));
                                    if (theService.GetOption("FIVariation") == "")
                                        textWritingApps.WriteAttributeString("FIVariation", "5");
                                    else
                                        textWritingApps.WriteAttributeString("FIVariation", theService.GetOption("FIVariation"));
                                    // MaxEventNum falls back to "100" and ClockValidPeriod to "60"
                                    // when empty.
                                    if (theService.GetOption("MaxEventNum") == "")
                                        textWritingApps.WriteAttributeString("MaxEventNum", "100");
                                    else
                                        textWritingApps.WriteAttributeString("MaxEventNum", theService.GetOption("MaxEventNum"));
                                    if (theService.GetOption("ClockValidPeriod") == "")
                                        textWritingApps.WriteAttributeString("ClockValidPeriod", "60");
                                    else
                                        textWritingApps.WriteAttributeString("ClockValidPeriod", theService.GetOption("ClockValidPeriod"));
                                    // DLLAckConfirmation and CloseTripOperation fall back to "0",
                                    // and DLLAckConfirmationTimeout falls back to "2000".
                                    if (theService.GetOption("DLLAckConfirmation") == "")
                                        textWritingApps.WriteAttributeString("DLLAckConfirmation", "0");
                                    else
                                        textWritingApps.WriteAttributeString("DLLAckConfirmation", theService.GetOption("DLLAckConfirmation"));
                                    if (theService.GetOption("CloseTripOperation") == "")
                                        textWritingApps.WriteAttributeString("CloseTripOperation", "0");
                                    else
                                        textWritingApps.WriteAttributeString("CloseTripOperation", theService.GetOption("CloseTripOperation"));
                                    if (theService.GetOption("DLLAckConfirmationTimeout") == "")
                                        textWritingApps.WriteAttributeString("DLLAckConfirmationTimeout", "2000");
                                    else
                                        textWritingApps.WriteAttributeString("DLLAckConfirmationTimeout", theService.GetOption("DLLAckConfirmationTimeout"));
                                    // The qualifier default is written as the text "0x28", not as
                                    // a number.
                                    if (theService.GetOption("Class0Qualifire") == "")
                                        textWritingApps.WriteAttributeString("Class0Qualifire", "0x28");
                                    else
                                        textWritingApps.WriteAttributeString("Class0Qualifire", theService.GetOption("Class0Qualifire"));



                                    // options is closed only after all the defaulted values, so
                                    // every one of them is present on the element.
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\DNP3Tags.xml");
                                    // Each tag carries Class in addition to the usual fields.
                                    // Class is required and copied as written.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        // Only Type is upper-cased. Address, Init, Class and Log
                                        // keep their case.
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Class", link.Attributes["Class"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);


                                        textWritingApps.WriteEndElement();
                                    }
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\DNP3Tags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }

                            // Writes the ADS options, then a Tags list from ADSTags.xml in which
                            // the source attributes are renamed and fixed values are added.
                            case "BEC_ADS":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\ADSTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // The option names keep their txt prefix, so the output
                                    // attributes are named txtNetID and txtPLCPortNo.
                                    textWritingApps.WriteAttributeString("txtNetID", theService.GetOption("txtNetID"));
                                    textWritingApps.WriteAttributeString("txtPLCPortNo", theService.GetOption("txtPLCPortNo"));
                                    textWritingApps.WriteAttributeString("TCWritePollTime", theService.GetOption("TCWritePollTime"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\ADSTags.xml");
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        // Dots are removed from ADS tag names. For example,
                                        // "MAIN.Counter" becomes "MAINCounter".
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["TagName"].Value.Replace(".", ""));

                                        // The output Type comes from the source pbsType attribute,
                                        // upper-cased, and not from the source Type attribute.
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["pbsType"].Value.ToUpper());
                                        // Group, GroupOffset and Grouplen are upper-cased as well,
                                        // so any letters a to f in them come out as A to F.
                                        textWritingApps.WriteAttributeString("Group", link.Attributes["Group"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("GroupOffset", link.Attributes["GroupOffset"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Grouplen", link.Attributes["Grouplen"].Value.ToUpper());
                                        // The ADS data type from the source "Type" attribute goes
                                        // out as AdsType, because "Type" in the output carries the
                                        // pbsType value.
                                        textWritingApps.WriteAttributeString("AdsType", link.Attributes["Type"].Value.ToUpper());
                                        // Address, Init and log are fixed at "0" for every ADS
                                        // tag.
                                        textWritingApps.WriteAttributeString("Address", "0");

                                        textWritingApps.WriteAttributeString("Init", "0");
                                        // XML names are case-sensitive, so this lower-case log is
                                        // a different attribute name from the Log written in other
                                        // sections. Keep the spelling exactly as it is when
                                        // changing this line.
                                        textWritingApps.WriteAttributeString("log", "0");
                                        textWritingApps.WriteEndElement();
                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\ADSTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;

                                }
                            // Writes serial and TCP options with defaults for TimeOut and
                            // DiagMode, then a Tags list from ModbusTags.xml.
                            case "ModbusSlave":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        // This section reads a file named ModbusTags.xml from its
                                        // own driver folder. The ModbusMaster section reads a file
                                        // of the same name.
                                        pbstempsecurity.decrypt_File(Drvpath + "\\ModbusTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // These thirteen options are copied as returned, with no
                                    // defaults.
                                    textWritingApps.WriteAttributeString("PhysicalLayer", theService.GetOption("PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("Protocol", theService.GetOption("Protocol"));
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("DataBit", theService.GetOption("DataBit"));
                                    textWritingApps.WriteAttributeString("StopBit", theService.GetOption("StopBit"));
                                    textWritingApps.WriteAttributeString("Parity", theService.GetOption("Parity"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("FlowControl", theService.GetOption("FlowControl"));
                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));

                                    textWritingApps.WriteAttributeString("SlaveAddress", theService.GetOption("SlaveAddress"));
                                    textWritingApps.WriteAttributeString("ShiftAddress", theService.GetOption("ShiftAddress"));
                                    textWritingApps.WriteAttributeString("PhysicalLayerScanTime", theService.GetOption("PhysicalLayerScanTime"));
                                    // TimeOut defaults to "20" when empty.
                                    if (theService.GetOption("TimeOut") == "")
                                        textWritingApps.WriteAttributeString("TimeOut", "20");
                                    else
                                        textWritingApps.WriteAttributeString("TimeOut", theService.GetOption("TimeOut"));
                                    if (theService.GetOption("COMPortName") == "")
                                        textWritingApps.WriteAttributeString("COMPortName", "");
                                    else
                                        textWritingApps.WriteAttributeString("COMPortName", theService.GetOption("COMPortName"));

                                    if (theService.GetOption("DiagMode") == "")
                                        textWritingApps.WriteAttributeString("DiagMode", "0");
                                    else
                                        textWritingApps.WriteAttributeString("DiagMode", theService.GetOption("DiagMode"));

                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\ModbusTags.xml");
                                    // Tags at any depth give Name, an upper-cased Type, Address,
                                    // Init and Log. All five are required.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);
                                        textWritingApps.WriteEndElement();

                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\ModbusTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes one options element holding a DNP group and a GSP group of
                            // settings plus Instance, then a Tags list from DRGTags.xml with a
                            // Class for each tag.
                            case "DRGSlave":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\DRGTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // Option names keep their "DNP." and "GSP." prefixes, so both
                                    // groups can sit on one options element.
                                    textWritingApps.WriteAttributeString("DNP.PhysicalLayer", theService.GetOption("DNP.PhysicalLayer"));
                                    // A dot is allowed inside an XML name, so attribute names such
                                    // as "DNP.COMPort" are written as they stand.
                                    textWritingApps.WriteAttributeString("DNP.COMPort", theService.GetOption("DNP.COMPort"));
                                    textWritingApps.WriteAttributeString("DNP.BaudRate", theService.GetOption("DNP.BaudRate"));
                                    textWritingApps.WriteAttributeString("DNP.MasterIPAddress", theService.GetOption("DNP.MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("DNP.SlaveAddress", theService.GetOption("DNP.SlaveAddress"));
                                    textWritingApps.WriteAttributeString("DNP.TCPIPPort", theService.GetOption("DNP.TCPIPPort"));
                                    textWritingApps.WriteAttributeString("DNP.MasterAddress", theService.GetOption("DNP.MasterAddress"));
                                    textWritingApps.WriteAttributeString("DNP.LocalIPAddress", theService.GetOption("DNP.LocalIPAddress"));
                                    textWritingApps.WriteAttributeString("DNP.PhysicalLayerScanTime", theService.GetOption("DNP.PhysicalLayerScanTime"));
                                    textWritingApps.WriteAttributeString("DNP.AppFrameSize", theService.GetOption("DNP.AppFrameSize"));
                                    textWritingApps.WriteAttributeString("DNP.SBOTimeOut", theService.GetOption("DNP.SBOTimeOut"));
                                    textWritingApps.WriteAttributeString("DNP.NoCommTimeout", theService.GetOption("DNP.NoCommTimeout"));
                                    textWritingApps.WriteAttributeString("DNP.SendUnsolicitedAtStartup", theService.GetOption("DNP.SendUnsolicitedAtStartup"));
                                    textWritingApps.WriteAttributeString("DNP.UnsolicitedSendRetries", theService.GetOption("DNP.UnsolicitedSendRetries"));
                                    textWritingApps.WriteAttributeString("DNP.ConfirmationTimeout", theService.GetOption("DNP.ConfirmationTimeout"));
                                    textWritingApps.WriteAttributeString("DNP.UseLocalTime", theService.GetOption("DNP.UseLocalTime"));
                                    textWritingApps.WriteAttributeString("DNP.DiagMode", theService.GetOption("DNP.DiagMode"));

                                    // The GSP group follows the DNP group. No value in either
                                    // group gets a default.
                                    textWritingApps.WriteAttributeString("GSP.MasterIPAddress", theService.GetOption("GSP.MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("GSP.RTUID", theService.GetOption("GSP.RTUID"));
                                    textWritingApps.WriteAttributeString("GSP.SendGSPPeriod", theService.GetOption("GSP.SendGSPPeriod"));
                                    textWritingApps.WriteAttributeString("GSP.LogPath", theService.GetOption("GSP.LogPath"));
                                    textWritingApps.WriteAttributeString("GSP.TCPPort", theService.GetOption("GSP.TCPPort"));
                                    textWritingApps.WriteAttributeString("GSP.OfflineSec", theService.GetOption("GSP.OfflineSec"));
                                    textWritingApps.WriteAttributeString("GSP.MaxLogFileNum", theService.GetOption("GSP.MaxLogFileNum"));


                                    // Instance has no prefix and is written after both groups.
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));

                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\DRGTags.xml");
                                    // Tags use the same six attributes as the DNP3Slave section,
                                    // with Type upper-cased.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Class", link.Attributes["Class"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);


                                        textWritingApps.WriteEndElement();
                                    }
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\DRGTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes a long options element with fixed defaults for empty values
                            // from UseFlash4Buffering onward, then a Tags list from IECSTags.xml.
                            case "IEC8705Slave":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\IECSTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // PhysicalLayer through AutoCNTSend are copied as returned,
                                    // with no defaults.
                                    textWritingApps.WriteAttributeString("PhysicalLayer", theService.GetOption("PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("MasterIPAddress", theService.GetOption("MasterIPAddress"));
                                    textWritingApps.WriteAttributeString("SlaveAddress", theService.GetOption("SlaveAddress"));
                                    textWritingApps.WriteAttributeString("TCPIPPort", theService.GetOption("TCPIPPort"));
                                    textWritingApps.WriteAttributeString("MasterAddress", theService.GetOption("MasterAddress"));
                                    textWritingApps.WriteAttributeString("LocalIPAddress", theService.GetOption("LocalIPAddress"));
                                    textWritingApps.WriteAttributeString("PhysicalLayerScanTime", theService.GetOption("PhysicalLayerScanTime"));
                                    textWritingApps.WriteAttributeString("LAZ", theService.GetOption("LAZ"));
                                    textWritingApps.WriteAttributeString("COTZ", theService.GetOption("COTZ"));
                                    textWritingApps.WriteAttributeString("CAOAZ", theService.GetOption("CAOAZ"));
                                    textWritingApps.WriteAttributeString("IOZ", theService.GetOption("IOZ"));
                                    textWritingApps.WriteAttributeString("MODE", theService.GetOption("MODE"));
                                    textWritingApps.WriteAttributeString("KParam", theService.GetOption("KParam"));
                                    textWritingApps.WriteAttributeString("WParam", theService.GetOption("WParam"));
                                    textWritingApps.WriteAttributeString("NParam", theService.GetOption("NParam"));
                                    textWritingApps.WriteAttributeString("T0Param", theService.GetOption("T0Param"));
                                    textWritingApps.WriteAttributeString("T1Param", theService.GetOption("T1Param"));
                                    textWritingApps.WriteAttributeString("T2Param", theService.GetOption("T2Param"));
                                    textWritingApps.WriteAttributeString("T3Param", theService.GetOption("T3Param"));
                                    textWritingApps.WriteAttributeString("AutoCNTSend", theService.GetOption("AutoCNTSend"));
                                    // Each empty option here falls back to a fixed default. For
                                    // example, LocalPort1 and LocalPort2 default to "19001" and
                                    // "19002".
                                    if (theService.GetOption("UseFlash4Buffering") == "")
                                        textWritingApps.WriteAttributeString("UseFlash4Buffering", "0");
                                    else
                                        textWritingApps.WriteAttributeString("UseFlash4Buffering", theService.GetOption("UseFlash4Buffering"));
                                    // BufferPath, COMPortName and MasterIPAddress2 fall back to
                                    // empty text, which is the same as the empty value they
                                    // replace. For these three the test does not change the
                                    // output.
                                    if (theService.GetOption("BufferPath") == "")
                                        textWritingApps.WriteAttributeString("BufferPath", "");
                                    else
                                        textWritingApps.WriteAttributeString("BufferPath", theService.GetOption("BufferPath"));
                                    if (theService.GetOption("BufferFlushMin") == "")
                                        textWritingApps.WriteAttributeString("BufferFlushMin", "0");
                                    else
                                        textWritingApps.WriteAttributeString("BufferFlushMin", theService.GetOption("BufferFlushMin"));
                                    if (theService.GetOption("COMPortName") == "")
                                        textWritingApps.WriteAttributeString("COMPortName", "");
                                    else
                                        textWritingApps.WriteAttributeString("COMPortName", theService.GetOption("COMPortName"));
                                    if (theService.GetOption("DiagMode") != "")
                                        textWritingApps.WriteAttributeString("DiagMode", theService.GetOption("DiagMode"));
                                    else
                                        textWritingApps.WriteAttributeString("DiagMode", "0");
                                    if (theService.GetOption("UseUTC") != "")
                                        textWritingApps.WriteAttributeString("UseUTC", theService.GetOption("UseUTC"));
                                    else
                                        textWritingApps.WriteAttributeString("UseUTC", "0");
                                    // An empty Version option becomes "1". This driver option is
                                    // separate from the Version element written at the top of the
                                    // file.
                                    if (theService.GetOption("Version") != "")
                                        textWritingApps.WriteAttributeString("Version", theService.GetOption("Version"));
                                    else
                                        textWritingApps.WriteAttributeString("Version", "1");
                                    if (theService.GetOption("LocalPort1") != "")
                                        textWritingApps.WriteAttributeString("LocalPort1", theService.GetOption("LocalPort1"));
                                    else
                                        textWritingApps.WriteAttributeString("LocalPort1", "19001");
                                    if (theService.GetOption("LocalPort2") != "")
                                        textWritingApps.WriteAttributeString("LocalPort2", theService.GetOption("LocalPort2"));
                                    else
                                        textWritingApps.WriteAttributeString("LocalPort2", "19002");
                                    // RedMode and TestFrameMode fall back to "1" when empty.
                                    if (theService.GetOption("RedMode") != "")
                                        textWritingApps.WriteAttributeString("RedMode", theService.GetOption("RedMode"));
                                    else
                                        textWritingApps.WriteAttributeString("RedMode", "1");
                                    if (theService.GetOption("MasterIPAddress2") != "")
                                        textWritingApps.WriteAttributeString("MasterIPAddress2", theService.GetOption("MasterIPAddress2"));
                                    else
                                        textWritingApps.WriteAttributeString("MasterIPAddress2", "");
                                    if (theService.GetOption("TestFrameMode") != "")
                                        textWritingApps.WriteAttributeString("TestFrameMode", theService.GetOption("TestFrameMode"));
                                    else
                                        textWritingApps.WriteAttributeString("TestFrameMode", "1");
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\IECSTags.xml");
                                    // Tags follow the six-attribute form with Class, and Type is
                                    // upper-cased.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value.ToUpper());
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                        textWritingApps.WriteAttributeString("Class", link.Attributes["Class"].Value);
                                        textWritingApps.WriteAttributeString("Log", link.Attributes["Log"].Value);
                                        textWritingApps.WriteEndElement();

                                    }

                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\IECSTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Reads both its settings and its tags from OPCTags.xml alone. Five
                            // settings go on options, and each TagNode becomes a Tag.
                            case "OPCClient":
                                {


                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    // The XmlDocument is created before the path is known and is
                                    // loaded once. Both the settings and the tag loop below read
                                    // from it.
                                    XmlDocument table = new XmlDocument();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\OPCTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    // OPC client settings are read from OPCTags.xml itself, not
                                    // from options.xml. That is why only that one file is
                                    // decrypted and encrypted again.
                                    table.Load(Drvpath + "\\OPCTags.xml");

                                    // Each setting is taken from the first element with that name.
                                    // If the element is missing, the indexer gives null and the
                                    // driver fails with a message.
                                    textWritingApps.WriteAttributeString("MachineName", table.GetElementsByTagName("MachineName")[0].InnerText);
                                    // InnerText joins all the text inside an element. If a setting
                                    // element had child elements, their text would be run together
                                    // in the attribute.
                                    textWritingApps.WriteAttributeString("Instance", table.GetElementsByTagName("Instance")[0].InnerText);
                                    textWritingApps.WriteAttributeString("OPCServerName", table.GetElementsByTagName("OPCServerName")[0].InnerText);
                                    textWritingApps.WriteAttributeString("OPCGroupRefreshTime", table.GetElementsByTagName("OPCGroupRefreshTime")[0].InnerText);
                                    textWritingApps.WriteAttributeString("OPCGroupDeadband", table.GetElementsByTagName("OPCGroupDeadband")[0].InnerText);
                                    textWritingApps.WriteEndElement();



                                    textWritingApps.WriteStartElement("Tags");
                                    // TagNode elements are found at any depth and written in
                                    // document order.
                                    foreach (XmlNode link in table.GetElementsByTagName("TagNode"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        // A Tag gets only the Name, Type and Access children that
                                        // are present. Other child elements are ignored.
                                        foreach (XmlNode link1 in link.ChildNodes)
                                        {
                                            // A TagNode with no Name child gives a Tag with no
                                            // Name attribute, and no error is raised.
                                            if (link1.Name == "Name")
                                                textWritingApps.WriteAttributeString("Name", link1.InnerText);
                                            if (link1.Name == "Type")
                                                textWritingApps.WriteAttributeString("Type", link1.InnerText);
                                            if (link1.Name == "Access")
                                                textWritingApps.WriteAttributeString("Access", link1.InnerText);
                                        }


                                        textWritingApps.WriteEndElement();
                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\OPCTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;

                                }
                            // Writes a section whose content depends on the TargetH combo text: a
                            // Type attribute mapped from the target, one or more options elements,
                            // and a Slots or Tags list built from Local_IO.xml.
                            case "LOCAL_IO":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    // The LOCAL_IO Type is taken from the target hardware, not
                                    // from the driver. Targets not listed here get an empty Type.
                                    if (ComboTargetH.Text == "APAX-5620" || ComboTargetH.Text == "APAX-5522LX" || ComboTargetH.Text == "APAX-5522LXR")
                                    {
                                        // The Type attribute goes on the driver element itself,
                                        // before any child element. Attributes can be written only
                                        // while the start tag is still open.
                                        textWritingApps.WriteAttributeString("Type", "APAX-5000");
                                    }
                                    else
                                    if (ComboTargetH.Text == "AMS-IDL2000")
                                    {
                                        textWritingApps.WriteAttributeString("Type", "IDL2000");
                                    }
                                    else
                                    if (ComboTargetH.Text == "AMS-MDL1000")
                                    {
                                        textWritingApps.WriteAttributeString("Type", "MDL1000");
                                    }
                                    else
                                    if (ComboTargetH.Text == "AMS-R4000-RTU")
                                    {
                                        textWritingApps.WriteAttributeString("Type", "R4000-RTU");
                                    }
                                    else
                                    if (ComboTargetH.Text == "MRT" || ComboTargetH.Text == "CRM455")
                                    {
                                        textWritingApps.WriteAttributeString("Type", "MRT");
                                    }
                                    else
                                    if (ComboTargetH.Text == "MRTR")
                                    {
                                        textWritingApps.WriteAttributeString("Type", "MRTR");
                                    }
                                    else
                                    {
                                        // An unlisted target gets an empty Type attribute instead
                                        // of no Type attribute at all.
                                        textWritingApps.WriteAttributeString("Type", "");
                                    }
                                    // Both APAX-5522 variants repeat the node network settings
                                    // inside the driver section. RedMod is "1" for the LXR target
                                    // and "0" for LX.
                                    if (ComboTargetH.Text == "APAX-5522LXR")
                                    {
                                        // This options element repeats the form's network settings
                                        // and sets RedMod to "1". It carries no Lan2 addresses.
                                        textWritingApps.WriteStartElement("options");
                                        textWritingApps.WriteAttributeString("CIP", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text);
                                        textWritingApps.WriteAttributeString("RCIP", txtIP1R.Text + "." + txtIP2R.Text + "." + txtIP3R.Text + "." + txtIP4R.Text);
                                        textWritingApps.WriteAttributeString("MIP", txtIP1M.Text + "." + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text);
                                        textWritingApps.WriteAttributeString("SubMask", txtSub1.Text + "." + txtSub2.Text + "." + txtSub3.Text + "." + txtSub4.Text);
                                        textWritingApps.WriteAttributeString("Gateway", txtGIP1.Text + "." + txtGIP2.Text + "." + txtGIP3.Text + "." + txtGIP4.Text);
                                        textWritingApps.WriteAttributeString("RedMod", "1");
                                        textWritingApps.WriteEndElement();
                                    }
                                    if (ComboTargetH.Text == "APAX-5522LX")
                                    {
                                        // This form is the same as the one above except that
                                        // RedMod is "0".
                                        textWritingApps.WriteStartElement("options");
                                        textWritingApps.WriteAttributeString("CIP", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text);
                                        textWritingApps.WriteAttributeString("RCIP", txtIP1R.Text + "." + txtIP2R.Text + "." + txtIP3R.Text + "." + txtIP4R.Text);
                                        textWritingApps.WriteAttributeString("MIP", txtIP1M.Text + "." + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text);
                                        textWritingApps.WriteAttributeString("SubMask", txtSub1.Text + "." + txtSub2.Text + "." + txtSub3.Text + "." + txtSub4.Text);
                                        textWritingApps.WriteAttributeString("Gateway", txtGIP1.Text + "." + txtGIP2.Text + "." + txtGIP3.Text + "." + txtGIP4.Text);
                                        textWritingApps.WriteAttributeString("RedMod", "0");
                                        textWritingApps.WriteEndElement();
                                    }


                                    // APAX targets and unlisted targets get a placeholder options
                                    // element holding only dummy1 and dummy2.
                                    if (ComboTargetH.Text != "AMS-IDL2000" && ComboTargetH.Text != "AMS-MDL1000" && ComboTargetH.Text != "AMS-R4000-RTU" &&
                                        ComboTargetH.Text != "MRT" && ComboTargetH.Text != "CRM455" && ComboTargetH.Text != "MRTR")
                                    {
                                        // For the two targets handled just above, this is a second
                                        // options element in the section, written after the one
                                        // with the network settings.
                                        textWritingApps.WriteStartElement("options");
                                        // Drvpath is set here but then set again below before use.
                                        if (DrvTemp.Path.StartsWith("\\"))
                                        {
                                            Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                        }
                                        else
                                        {
                                            Drvpath = DrvTemp.Path;
                                        }

                                        // dummy1 and dummy2 hold fixed values. Nothing in this
                                        // method reads them back.
                                        textWritingApps.WriteAttributeString("dummy1", "1");
                                        textWritingApps.WriteAttributeString("dummy2", "2");
                                        textWritingApps.WriteEndElement();
                                    }




                                    // The driver path is worked out again here, because the block
                                    // above sets it only for some targets.
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    // The layout of Local_IO.xml depends on the target. APAX
                                    // targets have Slot elements with S and Type; IDL2000 and
                                    // MDL1000 have Base and chatter settings; MRT-family targets
                                    // copy slot attributes as they are; R4000 uses ID and Scan;
                                    // all others use a flat Tag list.
                                    if (ComboTargetH.Text == "APAX-5620" || ComboTargetH.Text == "APAX-5522LX" || ComboTargetH.Text == "APAX-5522LXR")
                                    {
                                        textWritingApps.WriteStartElement("Slots");
                                        XmlDocument table = new XmlDocument();
                                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                        {
                                            var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                            // Each branch decrypts Local_IO.xml itself before
                                            // loading it, and the single re-encryption after all
                                            // the branches covers every one of them.
                                            pbstempsecurity.decrypt_File(Drvpath + "\\Local_IO.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        }
                                        table.Load(Drvpath + "\\Local_IO.xml");
                                        // Slot elements are taken from any depth. S and Type are
                                        // required on each one.
                                        foreach (XmlNode link in table.GetElementsByTagName("Slot"))
                                        {
                                            textWritingApps.WriteStartElement("Slot");
                                            textWritingApps.WriteAttributeString("S", link.Attributes["S"].Value);
                                            textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value);
                                            // Enumerating an XmlNode directly walks its child
                                            // nodes, so only the direct Tag children of the slot
                                            // are written.
                                            foreach (XmlNode link1 in link)
                                            {
                                                if (link1.Name == "Tag")
                                                {
                                                    textWritingApps.WriteStartElement("Tag");
                                                    // The slot number is prefixed with "S". For example,
                                                    // slot S="3" with tag "AI0" gives "S3.AI0".
                                                    textWritingApps.WriteAttributeString("Name", "S" + link.Attributes["S"].Value + "." + link1.Attributes["Name"].Value);
                                                    textWritingApps.WriteAttributeString("Address", link1.Attributes["Address"].Value);

                                                    // Range, SafeValue and Filter are optional per tag.
                                                    // A missing one throws on .Value, the empty catch
                                                    // swallows it, and the attribute is then left out.
                                                    try
                                                    {
                                                        // GetAPAXRangeCode turns the stored Range into the
                                                        // value that is written. If that call throws, the
                                                        // empty catch leaves Range out, just as when the
                                                        // attribute is missing.
                                                        textWritingApps.WriteAttributeString("Range", GetAPAXRangeCode(link1.Attributes["Range"].Value));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        textWritingApps.WriteAttributeString("SafeValue", link1.Attributes["SafeValue"].Value);
                                                    }
                                                    catch
                                                    {

                                                    }

                                                    try
                                                    {
                                                        textWritingApps.WriteAttributeString("Filter", link1.Attributes["Filter"].Value);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    textWritingApps.WriteEndElement();
                                                }
                                            }
                                            // This end closes the Slot. The end after the loop
                                            // closes Slots.
                                            textWritingApps.WriteEndElement();
                                        }
                                        textWritingApps.WriteEndElement();
                                    }
                                    else
                                    if (ComboTargetH.Text == "AMS-IDL2000" || ComboTargetH.Text == "AMS-MDL1000")
                                    {
                                        XmlDocument table23 = new XmlDocument();
                                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                        {
                                            var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                            pbstempsecurity.decrypt_File(Drvpath + "\\Local_IO.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        }
                                        table23.Load(Drvpath + "\\Local_IO.xml");

                                        textWritingApps.WriteStartElement("options");
                                        // ScanTime is taken from the first Target element of the
                                        // file. A file without a Target element or without this
                                        // attribute makes this driver fail.
                                        textWritingApps.WriteAttributeString("ScanTime", table23.GetElementsByTagName("Target")[0].Attributes["ScanTime"].Value);
                                        textWritingApps.WriteEndElement();

                                        // Slots follows the options element as its sibling inside
                                        // the driver element.
                                        textWritingApps.WriteStartElement("Slots");
                                        foreach (XmlNode link in table23.GetElementsByTagName("Slot"))
                                        {
                                            textWritingApps.WriteStartElement("Slot");
                                            // Values without the prefix are copied as they stand,
                                            // so the output always holds either decimal text or
                                            // the original text.
                                            if (link.Attributes["Base"].Value.StartsWith("0x") || link.Attributes["Base"].Value.StartsWith("0X"))
                                            {
                                                string ss = link.Attributes["Base"].Value.Substring(2);
                                                // A Base written in hex with a "0x" or "0X" prefix
                                                // is turned into decimal text. For example, "0x1A"
                                                // becomes "26". Convert.ToInt32 throws on a non-hex
                                                // remainder, and the per-driver catch then reports
                                                // it.
                                                textWritingApps.WriteAttributeString("Base", Convert.ToInt32(ss, 16).ToString());
                                            }
                                            else
                                            {
                                                textWritingApps.WriteAttributeString("Base", link.Attributes["Base"].Value);

                                            }
                                            // Type and Scan are required on every slot, and both
                                            // are copied unchanged.
                                            textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value);
                                            textWritingApps.WriteAttributeString("Scan", link.Attributes["Scan"].Value);
                                            // A missing chatter attribute throws partway through,
                                            // after some chatter attributes may already have been
                                            // written.
                                            try
                                            {
                                                // Only the exact text "True" turns chatter on. If
                                                // any of the four chatter attributes is missing, all
                                                // four are written as "0".
                                                if (link.Attributes["ChatterEnable"].Value == "True")
                                                    textWritingApps.WriteAttributeString("ChatterEnable", "1");
                                                else
                                                    textWritingApps.WriteAttributeString("ChatterEnable", "0");
                                                textWritingApps.WriteAttributeString("ChatterBaseTime", link.Attributes["ChatterBaseTime"].Value);
                                                textWritingApps.WriteAttributeString("ChatterFreezeTime", link.Attributes["ChatterFreezeTime"].Value);
                                                textWritingApps.WriteAttributeString("ChatterNum", link.Attributes["ChatterNum"].Value);
                                            }
                                            catch
                                            {
                                                textWritingApps.WriteAttributeString("ChatterEnable", "0");
                                                textWritingApps.WriteAttributeString("ChatterBaseTime", "0");
                                                textWritingApps.WriteAttributeString("ChatterFreezeTime", "0");
                                                textWritingApps.WriteAttributeString("ChatterNum", "0");
                                            }
                                            // Tags in this branch carry only Name and Address,
                                            // with no slot prefix on the name.
                                            foreach (XmlNode link1 in link)
                                            {
                                                if (link1.Name == "Tag")
                                                {
                                                    textWritingApps.WriteStartElement("Tag");
                                                    textWritingApps.WriteAttributeString("Name", link1.Attributes["Name"].Value);
                                                    textWritingApps.WriteAttributeString("Address", link1.Attributes["Address"].Value);
                                                    textWritingApps.WriteEndElement();
                                                }
                                            }
                                            textWritingApps.WriteEndElement();
                                        }
                                        textWritingApps.WriteEndElement();
                                    }
                                    else
                                    if (ComboTargetH.Text == "MRT" || ComboTargetH.Text == "CRM455" || ComboTargetH.Text == "MRTR")
                                    {
                                        XmlDocument table23 = new XmlDocument();
                                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                        {
                                            var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                            pbstempsecurity.decrypt_File(Drvpath + "\\Local_IO.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        }
                                        table23.Load(Drvpath + "\\Local_IO.xml");

                                        textWritingApps.WriteStartElement("options");
                                        // ScanTime comes from the first Target element and is
                                        // required. CPU is optional and defaults to "RTU450".
                                        textWritingApps.WriteAttributeString("ScanTime", table23.GetElementsByTagName("Target")[0].Attributes["ScanTime"].Value);
                                        try
                                        {
                                            textWritingApps.WriteAttributeString("CPU", table23.GetElementsByTagName("Target")[0].Attributes["CPU"].Value);
                                        }
                                        catch
                                        {
                                            textWritingApps.WriteAttributeString("CPU", "RTU450");
                                        }
                                        // Unlike the network options in the first branch, this
                                        // options element also carries the form's second network
                                        // pair, as Lan2IP and Lan2IPR.
                                        textWritingApps.WriteAttributeString("CIP", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text);
                                        textWritingApps.WriteAttributeString("RCIP", txtIP1R.Text + "." + txtIP2R.Text + "." + txtIP3R.Text + "." + txtIP4R.Text);
                                        textWritingApps.WriteAttributeString("MIP", txtIP1M.Text + "." + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text);
                                        textWritingApps.WriteAttributeString("SubMask", txtSub1.Text + "." + txtSub2.Text + "." + txtSub3.Text + "." + txtSub4.Text);
                                        textWritingApps.WriteAttributeString("Gateway", txtGIP1.Text + "." + txtGIP2.Text + "." + txtGIP3.Text + "." + txtGIP4.Text);
                                        textWritingApps.WriteAttributeString("Lan2IP", Lan2IP1.Text + "." + Lan2IP2.Text + "." + Lan2IP3.Text + "." + Lan2IP4.Text);
                                        textWritingApps.WriteAttributeString("Lan2IPR", Lan2IP1R.Text + "." + Lan2IP2R.Text + "." + Lan2IP3R.Text + "." + Lan2IP4R.Text);

                                        // RedMod is always "1" for the MRT, CRM455 and MRTR
                                        // targets.
                                        textWritingApps.WriteAttributeString("RedMod", "1");
                                        textWritingApps.WriteEndElement();

                                        textWritingApps.WriteStartElement("Slots");
                                        foreach (XmlNode link in table23.GetElementsByTagName("Slot"))
                                        {
                                            textWritingApps.WriteStartElement("Slot");

                                            // Every attribute of the source Slot is copied under
                                            // its own name and value, so new slot attributes reach
                                            // the output with no change here.
                                            foreach (XmlAttribute sAttr in link.Attributes)
                                            {
                                                // The attributes are written in the order they have
                                                // on the source Slot, under the same names.
                                                textWritingApps.WriteAttributeString(sAttr.Name, sAttr.Value);
                                            }

                                            foreach (XmlNode link1 in link)
                                            {
                                                if (link1.Name == "Tag")
                                                {
                                                    textWritingApps.WriteStartElement("Tag");
                                                    // These tags keep only Name and Address, with no
                                                    // slot prefix on the name.
                                                    textWritingApps.WriteAttributeString("Name", link1.Attributes["Name"].Value);
                                                    textWritingApps.WriteAttributeString("Address", link1.Attributes["Address"].Value);
                                                    textWritingApps.WriteEndElement();
                                                }
                                            }
                                            textWritingApps.WriteEndElement();
                                        }
                                        textWritingApps.WriteEndElement();
                                    }
                                    else
                                    if (ComboTargetH.Text == "AMS-R4000-RTU")
                                    {
                                        XmlDocument tableR = new XmlDocument();
                                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                        {
                                            var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                            pbstempsecurity.decrypt_File(Drvpath + "\\Local_IO.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        }
                                        tableR.Load(Drvpath + "\\Local_IO.xml");
                                        textWritingApps.WriteStartElement("options");
                                        // IOScan is read from the first Target element. If the
                                        // element or the attribute is missing, this driver fails.
                                        textWritingApps.WriteAttributeString("IOScan", tableR.GetElementsByTagName("Target")[0].Attributes["IOScan"].Value);
                                        textWritingApps.WriteEndElement();

                                        textWritingApps.WriteStartElement("Slots");
                                        foreach (XmlNode link in tableR.GetElementsByTagName("Slot"))
                                        {
                                            textWritingApps.WriteStartElement("Slot");
                                            // ID, Type and Scan are required on every slot. If one
                                            // is missing, .Value throws and the driver ends in the
                                            // catch.
                                            textWritingApps.WriteAttributeString("ID", link.Attributes["ID"].Value);
                                            textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value);
                                            textWritingApps.WriteAttributeString("Scan", link.Attributes["Scan"].Value);

                                            foreach (XmlNode link1 in link)
                                            {
                                                if (link1.Name == "Tag")
                                                {
                                                    textWritingApps.WriteStartElement("Tag");
                                                    textWritingApps.WriteAttributeString("Name", link1.Attributes["Name"].Value);
                                                    textWritingApps.WriteAttributeString("Address", link1.Attributes["Address"].Value);
                                                    // When a tag has no Init, "0" is written.
                                                    try
                                                    {
                                                        textWritingApps.WriteAttributeString("Init", link1.Attributes["Init"].Value);
                                                    }
                                                    catch
                                                    {
                                                        textWritingApps.WriteAttributeString("Init", "0");
                                                    }
                                                    textWritingApps.WriteEndElement();
                                                }
                                            }
                                            textWritingApps.WriteEndElement();
                                        }
                                        textWritingApps.WriteEndElement();
                                    }
                                    else
                                    {
                                        // Tags is opened before Local_IO.xml is loaded, as Slots
                                        // is in the first branch, so a failed load leaves it open
                                        // for the catch to close.
                                        textWritingApps.WriteStartElement("Tags");
                                        XmlDocument table = new XmlDocument();
                                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                        {
                                            var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                            pbstempsecurity.decrypt_File(Drvpath + "\\Local_IO.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        }
                                        table.Load(Drvpath + "\\Local_IO.xml");
                                        foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                        {
                                            textWritingApps.WriteStartElement("Tag");
                                            // Name, Type, Address and Init are required. Slot and
                                            // Range are handled by the try blocks below.
                                            textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                            textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value);
                                            textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                            // Slot is optional and is left out when absent. Range
                                            // is written as empty when absent.
                                            try
                                            {
                                                textWritingApps.WriteAttributeString("Slot", link.Attributes["Slot"].Value);
                                            }
                                            catch { }

                                            try
                                            {
                                                textWritingApps.WriteAttributeString("Range", link.Attributes["Range"].Value);

                                            }
                                            catch
                                            {
                                                textWritingApps.WriteAttributeString("Range", "");

                                            }
                                            // Init is read last and is required, so a tag without
                                            // it stops the driver after its other attributes have
                                            // already been written.
                                            textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);
                                            textWritingApps.WriteEndElement();

                                        }

                                        textWritingApps.WriteEndElement();
                                    }
                                    // This end closes the driver element. Every options, Slots and
                                    // Tags element above was closed inside its own branch.
                                    textWritingApps.WriteEndElement();

                                    // Only Local_IO.xml is encrypted again here. It is the one
                                    // file this driver decrypts.
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\Local_IO.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes three named options plus one attribute for each Param element
                            // in options.xml, then a Tags list from pbsSDKTags.xml.
                            case "pbsSDK":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\pbsSDKTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("DriverDirName", theService.GetOption("DriverDirName"));
                                    textWritingApps.WriteAttributeString("DriverLibName", theService.GetOption("DriverLibName"));
                                    XmlDocument table1 = new XmlDocument();
                                    // options.xml is loaded a second time as a plain XmlDocument
                                    // because the Param elements are read directly, not through
                                    // GetOption.
                                    table1.Load(Drvpath + "\\options.xml");
                                    // GetElementsByTagName finds Param elements at any depth of
                                    // options.xml, and each becomes an attribute in document
                                    // order.
                                    foreach (XmlNode link in table1.GetElementsByTagName("Param"))
                                    {
                                        // Each Param element in options.xml becomes an attribute
                                        // on options, named by its Name and set to its Value.
                                        textWritingApps.WriteAttributeString(link.Attributes["Name"].Value, link.Attributes["Value"].Value);
                                    }


                                    textWritingApps.WriteEndElement();


                                    textWritingApps.WriteStartElement("Tags");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\pbsSDKTags.xml");
                                    // Each tag gives Name, Address and Init, all copied as written
                                    // and all required.
                                    foreach (XmlNode link in table.GetElementsByTagName("Tag"))
                                    {
                                        textWritingApps.WriteStartElement("Tag");
                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                        textWritingApps.WriteAttributeString("Init", link.Attributes["Init"].Value);

                                        textWritingApps.WriteEndElement();

                                    }

                                    textWritingApps.WriteEndElement();
                                    textWritingApps.WriteEndElement();
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\pbsSDKTags.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes serial options, then a Devices list from ADAM4000Devices.xml
                            // in which each device carries Type, Address, Wait and any tags it
                            // has.
                            case "ADAM4000":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\ADAM4000Devices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // The six options in this case are copied as returned.
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("DataBit", theService.GetOption("DataBit"));
                                    textWritingApps.WriteAttributeString("StopBit", theService.GetOption("StopBit"));
                                    textWritingApps.WriteAttributeString("Parity", theService.GetOption("Parity"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));

                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Devices");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\ADAM4000Devices.xml");
                                    foreach (XmlNode link in table.GetElementsByTagName("Device"))
                                    {
                                        textWritingApps.WriteStartElement("Device");

                                        // Type, Address and Wait are required on each device.
                                        textWritingApps.WriteAttributeString("Type", link.Attributes["Type"].Value);
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);
                                        textWritingApps.WriteAttributeString("Wait", link.Attributes["Wait"].Value);

                                        foreach (XmlNode link1 in link.ChildNodes)
                                        {
                                            // A Tags element is written only for devices that have
                                            // an ADAM4000Tags child. Devices without one get no
                                            // Tags element.
                                            if (link1.Name == "ADAM4000Tags")
                                            {
                                                // A device with two ADAM4000Tags children gets two
                                                // Tags elements, one for each child.
                                                textWritingApps.WriteStartElement("Tags");
                                                foreach (XmlNode link2 in link1.ChildNodes)
                                                {
                                                    if (link2.Name == "Tag")
                                                    {
                                                        textWritingApps.WriteStartElement("Tag");
                                                        textWritingApps.WriteAttributeString("Name", link2.Attributes["Name"].Value);
                                                        // Channel is copied as written. Tag names get no
                                                        // device prefix in this section.
                                                        textWritingApps.WriteAttributeString("Channel", link2.Attributes["Channel"].Value);
                                                        // Init is always "0" for ADAM4000 tags.
                                                        textWritingApps.WriteAttributeString("Init", "0");


                                                        textWritingApps.WriteEndElement();
                                                    }
                                                }
                                                textWritingApps.WriteEndElement();
                                            }
                                        }

                                        textWritingApps.WriteEndElement();
                                    }
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\ADAM4000Devices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }
                            // Writes serial and TCP options, then a Devices list from
                            // RFIDDevices.xml in which each device carries its Name, its Address
                            // and its tags.
                            case "pbsACS":
                                {
                                    textWritingApps.WriteStartElement(DrvTemp.Name);
                                    textWritingApps.WriteStartElement("options");
                                    ReadOptions theService = new ReadOptions();
                                    if (DrvTemp.Path.StartsWith("\\"))
                                    {
                                        Drvpath = utility.GetFilePath(_ViewName) + DrvTemp.Path;
                                    }
                                    else
                                    {
                                        Drvpath = DrvTemp.Path;
                                    }
                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.decrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.decrypt_File(Drvpath + "\\RFIDDevices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    theService.ReadXml(Drvpath + "\\options.xml");
                                    // All ten options in this case are copied as returned, with no
                                    // defaults.
                                    textWritingApps.WriteAttributeString("PhysicalLayer", theService.GetOption("PhysicalLayer"));
                                    textWritingApps.WriteAttributeString("COMPort", theService.GetOption("COMPort"));
                                    textWritingApps.WriteAttributeString("BaudRate", theService.GetOption("BaudRate"));
                                    textWritingApps.WriteAttributeString("DataBit", theService.GetOption("DataBit"));
                                    textWritingApps.WriteAttributeString("StopBit", theService.GetOption("StopBit"));
                                    textWritingApps.WriteAttributeString("Parity", theService.GetOption("Parity"));
                                    textWritingApps.WriteAttributeString("Instance", theService.GetOption("Instance"));
                                    textWritingApps.WriteAttributeString("TCPPort", theService.GetOption("TCPPort"));
                                    textWritingApps.WriteAttributeString("PhysicalLayerScanTime", theService.GetOption("PhysicalLayerScanTime"));
                                    textWritingApps.WriteAttributeString("RFIDType", theService.GetOption("RFIDType"));

                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteStartElement("Devices");
                                    XmlDocument table = new XmlDocument();
                                    table.Load(Drvpath + "\\RFIDDevices.xml");
                                    foreach (XmlNode link in table.GetElementsByTagName("Device"))
                                    {
                                        textWritingApps.WriteStartElement("Device");

                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value);
                                        textWritingApps.WriteAttributeString("Address", link.Attributes["Address"].Value);

                                        // Each device gets a Tags element, even one with no
                                        // RFIDTags child.
                                        textWritingApps.WriteStartElement("Tags");

                                        foreach (XmlNode link1 in link.ChildNodes)
                                        {
                                            // Only the device's direct RFIDTags children, and
                                            // their direct Tag children, are read.
                                            if (link1.Name == "RFIDTags")
                                            {
                                                foreach (XmlNode link2 in link1.ChildNodes)
                                                {
                                                    if (link2.Name == "Tag")
                                                    {
                                                        textWritingApps.WriteStartElement("Tag");

                                                        textWritingApps.WriteAttributeString("Type", link2.Attributes["Type"].Value);
                                                        textWritingApps.WriteAttributeString("Address", link2.Attributes["Address"].Value);
                                                        // The device name is prefixed to each tag name, as
                                                        // in the other device-based drivers.
                                                        textWritingApps.WriteAttributeString("Name", link.Attributes["Name"].Value + "." + link2.Attributes["Name"].Value);

                                                        textWritingApps.WriteEndElement();
                                                    }
                                                }
                                            }
                                        }

                                        textWritingApps.WriteEndElement();

                                        textWritingApps.WriteEndElement();
                                    }
                                    textWritingApps.WriteEndElement();

                                    textWritingApps.WriteEndElement();

                                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                                    {
                                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();

                                        pbstempsecurity.encrypt_File(Drvpath + "\\options.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                        pbstempsecurity.encrypt_File(Drvpath + "\\RFIDDevices.xml", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                                    }
                                    break;
                                }

                            // Unknown driver types are still listed as Drv elements, but they get
                            // no section.
                            default:
                                {
                                    // No element is written for an unmatched type, and Drvpath
                                    // stays empty, so nothing is decrypted or encrypted for that
                                    // driver.
                                    break;
                                }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // The elements the failed section left open are closed, so the next driver's
                    // section stands beside this one and not inside it.
                    while (textWritingApps.Depth > 1)
                    {
                        // Each end closes one open element and lowers Depth. For example, if a tag
                        // attribute fails while a Tag is open, Depth is 4 (Options, driver, Tags,
                        // Tag), so three ends run and Options stays open.
                        textWritingApps.WriteEndElement();
                    }
                    // The driver's files that the section decrypted (options.xml and its tag,
                    // device and block files) are encrypted again, as the section does when it
                    // succeeds.
                    if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable() && Directory.Exists(Drvpath))
                    {
                        // Re-encryption here goes by file-name pattern in the driver folder, not
                        // by the list of files the case decrypted, because the catch cannot tell
                        // how far the case got.
                        var pbstempsecurity = new softLogic_Security_Function.Security_Class();
                        // The patterns cover every file name the cases above decrypt: options.xml,
                        // the tag files ending in Tags.xml, the device files ending in
                        // Devices.xml, ModbusBlocks.xml and Local_IO.xml.
                        foreach (string DrvFiles in new string[] { "options.xml", "*Tags.xml", "*Devices.xml", "*Blocks.xml", "Local_IO.xml" })
                        {
                            // Directory.GetFiles returns an empty array when nothing matches, so a
                            // pattern with no match adds no calls. A folder holding options.xml,
                            // ModbusBlocks.xml and ModbusTags.xml gets three encrypt calls.
                            foreach (string DrvFile in Directory.GetFiles(Drvpath, DrvFiles))
                            {
                                pbstempsecurity.encrypt_File(DrvFile, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                            }
                        }
                    }
                    // The driver name comes first so the user can tell which driver's files failed
                    // to load or convert.
                    MessageBox.Show(DrvTemp.Name + "   " + ex.Message);
                }

            }
            // This closes the Options root element that was opened at the start.
            textWritingApps.WriteEndElement();

            // Options is already closed at this point, so this call only finishes the document.
            textWritingApps.WriteEndDocument();
            // Close flushes the writer and releases the file.
            textWritingApps.Close();

            // The beep is the only sign to the user that the save has finished.
            Console.Beep();

        }

        /// <summary>
        /// The .lx writer, counting the elements it holds open so that a driver section that fails
        /// part way can be closed.
        /// </summary>
        private class LxWriter : XmlTextWriter
        {
            /// <summary>
            /// Depth starts at 0 and is changed only by the two overrides below. The per-driver
            /// catch reads it to decide how many elements to close.
            /// </summary>
            public int Depth;

            /// <summary>
            /// Passing a null encoding makes XmlTextWriter write UTF-8 and leave the encoding
            /// attribute out of the XML declaration.
            /// </summary>
            public LxWriter(Stream w) : base(w, null)
            {
            }

            /// <summary>
            /// The one-argument and two-argument WriteStartElement overloads of XmlWriter call this
            /// three-argument one, so the calls in SaveOptionsforLx that pass only a name are
            /// counted as well.
            /// </summary>
            public override void WriteStartElement(string prefix, string localName, string ns)
            {
                base.WriteStartElement(prefix, localName, ns);
                // Depth goes up only after the base call returns, so a start that throws is not
                // counted.
                Depth++;
            }

            /// <summary>
            /// Of the writer's end-element methods, only this override lowers Depth.
            /// </summary>
            public override void WriteEndElement()
            {
                base.WriteEndElement();
                // As with the start, Depth goes down only after the base call has closed the
                // element.
                Depth--;
            }
        }
    }
}
