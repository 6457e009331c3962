/*
 * Generates starter configuration folders for new communication drivers. Each of the five methods
 * builds a folder path from the current logic file's location plus the requested driver name. If
 * that folder already exists it stops; otherwise it creates the folder and writes two indented XML
 * files into it. The first file is always options.xml: a Version element, then option entries
 * written through MakeOptionNode, ending with an Instance entry that carries the caller's instance
 * value. The second file lists the driver's tags with fixed default names, types and initial
 * values, and the number of tags per type differs by driver kind. Each writer is opened, filled
 * and closed in turn, so options.xml is complete on disk before the tag file is started, and a
 * message box reports success only after both files are closed.
 */
using Northwoods.Go;
using System;
using System.IO;
using System.IO.Ports;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml;

namespace VSFBEditor
{
    public partial class FrmNewDrivercs : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds an IEC master driver folder containing options.xml and IECMDevices.xml. The
        /// device file holds one Device element whose attributes are default link parameters. Its
        /// nested Tags element lists 10 SYS tags followed by 13 groups of 8 numbered tags, 114 Tag
        /// elements in total. The method returns without touching disk when the folder already
        /// exists.
        /// </summary>
        private void MakeIEC8705Master(string pDriverName, string pInstance)
        {
            // The driver name is appended directly to the string returned by GetFilePath. No
            // separator is inserted here, so the last path segment depends on what GetFilePath
            // returns.
            string lfpa = utility.GetFilePath(this._LogicFullName) + pDriverName;
            // An existing folder means this driver name is already taken. The method reports it
            // and returns before any directory or file is created, so an earlier driver's files
            // are never overwritten by this template.
            if (Directory.Exists(lfpa)) { MessageBox.Show(pDriverName + " is defined before"); return; }

            // The folder has to exist before the FileStream below is opened, because
            // FileMode.Create creates the file but not missing directories.
            Directory.CreateDirectory(lfpa);

            // The backslash separator produces a Windows-style path inside the new driver folder.
            string lfpaopt = lfpa + "\\options.xml";

            // A null encoding makes XmlTextWriter emit UTF-8 and leave the encoding attribute out
            // of the XML declaration. The writer takes the FileStream with it when xm.Close is
            // called below. FileMode.Create would truncate an existing file, but the freshly
            // created folder contains none.
            XmlTextWriter xm = new XmlTextWriter(new FileStream(lfpaopt, FileMode.Create), null);
            // Indented formatting puts each element on its own line, five indent characters per
            // nesting level. For example, Version inside Options starts 5 characters in.
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            // WriteStartDocument writes the XML declaration and must come before the root element.
            // Options stays open until the WriteEndElement after the last option.
            xm.WriteStartDocument();
            xm.WriteStartElement("Options");
            // Version is the first child of Options and is written as the plain text value 1.0.0.
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();

            // Each MakeOptionNode call receives the open writer, so these calls must stay between
            // the Options start element and its closing WriteEndElement. Each call passes an
            // option name, a hint string and a value.
            MakeOptionNode(xm, "PhysicalLayer", "RS232 , TCP", "RS232");
            MakeOptionNode(xm, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
            MakeOptionNode(xm, "BaudRate", "9600,19200,36400,52700,115200", "9600");
            MakeOptionNode(xm, "MasterAddress", "MasterAddress", "1");
            MakeOptionNode(xm, "MasterIPAddress", "MasterIPAddress", "127.0.0.1");
            MakeOptionNode(xm, "DiagMode", "DiagMode 0 = Disable , 1 = Enable ", "0");
            // COMPortName is written with an empty value. Its hint text says the COMPort number is
            // used when it is blank.
            MakeOptionNode(xm, "COMPortName", "COMPortName like /dev/ttyS0 if Blank use COMPort Num", "");
            MakeOptionNode(xm, "TCPIPPort", "TCPIPPort", "2404");
            MakeOptionNode(xm, "BalanceMode", "IEC101 Balance Mode =1 , Unbalance = 0", "1");
            // Instance is the only option taken from the caller; every other option in this list
            // is a fixed default.
            MakeOptionNode(xm, "Instance", "Instance", pInstance);

            // Closes Options. Close then flushes and releases the file, so options.xml is complete
            // before the second file is opened.
            xm.WriteEndElement();
            xm.Close();

            // The same variable is reused for a new writer. The first writer was already closed,
            // so no handle to options.xml remains open.
            string lfpades = lfpa + "\\IECMDevices.xml";
            xm = new XmlTextWriter(new FileStream(lfpades, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            // The Devices root holds a single Device in this template. A second device would need
            // another Device element with its own Tags block.
            xm.WriteStartElement("Devices");

            // All device parameters are written as string attributes in this fixed order, and
            // nothing here checks their values.
            xm.WriteStartElement("Device");
            xm.WriteAttributeString("RTUAddress", "3");
            xm.WriteAttributeString("LinkAddress", "0");
            xm.WriteAttributeString("DisconnectTime", "30");
            xm.WriteAttributeString("SendLinkStatusPeriod", "10");
            xm.WriteAttributeString("GITParam", "60");
            xm.WriteAttributeString("CITParam", "0");
            xm.WriteAttributeString("TSTParam", "0");
            xm.WriteAttributeString("FCNTPeriod", "0");
            xm.WriteAttributeString("LAZ", "1");
            xm.WriteAttributeString("COTZ", "2");
            xm.WriteAttributeString("CAOAZ", "2");
            xm.WriteAttributeString("IOZ", "3");
            xm.WriteAttributeString("RTUIP", "127.0.0.1");
            xm.WriteAttributeString("KParam", "12");
            xm.WriteAttributeString("WParam", "8");
            xm.WriteAttributeString("NParam", "32767");
            xm.WriteAttributeString("T0Param", "30");
            xm.WriteAttributeString("T1Param", "15");
            xm.WriteAttributeString("T2Param", "20");
            xm.WriteAttributeString("T3Param", "30");
            xm.WriteAttributeString("Class1Period", "0");
            xm.WriteAttributeString("Class2Period", "500");
            xm.WriteAttributeString("SBOTimeout", "10");
            xm.WriteAttributeString("CmdDefualtMode", "DO");

            // Tags is nested inside Device, so it has to be closed before Device is.
            xm.WriteStartElement("Tags");

            // The 10 SYS tags are written out one by one, using addresses 0 through 9.
            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "RTUConnected");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "RTUOnline");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "1");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "VRNum");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "2");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "VSNum");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "3");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "GINum");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "4");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "CINum");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "5");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "SendGI");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "6");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "SendCI");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "7");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "SendTimeSync");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "8");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "SendFreezCNT");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Address", "9");
            xm.WriteEndElement();
            // Each of these loops writes 8 tags numbered from 1. For i = 0 the tag is DITag1 with
            // Address 1; for i = 7 it is DITag8 with Address 8. Changing the loop bound changes
            // the name suffixes and the addresses together.
            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DI");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            // The _S companions reuse addresses 1 to 8 from their base tags and differ only in
            // Name and Type. For example, DITag3 is type DI at address 3, and DITag3_S is type DIS
            // at address 3.
            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DITag" + (i + 1).ToString() + "_S");
                xm.WriteAttributeString("Type", "DIS");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "AI");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AITag" + (i + 1).ToString() + "_S");
                xm.WriteAttributeString("Type", "AIS");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }


            // FI follows the same pattern: 8 base tags here and 8 FIS companions in the next loop.
            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "FITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "FI");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "FITag" + (i + 1).ToString() + "_S");
                xm.WriteAttributeString("Type", "FIS");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            // Addresses restart at 1 in every group, so an address is unique only when combined
            // with its Type.
            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DPITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DPI");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DPITag" + (i + 1).ToString() + "_S");
                xm.WriteAttributeString("Type", "DPIS");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }


            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "CNTTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "CNT");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "CNTTag" + (i + 1).ToString() + "_S");
                xm.WriteAttributeString("Type", "CNTS");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            // The output groups DO, AO and FO have no _S companions, unlike the input groups
            // above.
            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DO");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "AO");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }
            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "FOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "FO");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteEndElement();
            }

            // These three calls close Tags, Device and Devices in that order, the reverse of the
            // order in which they were opened.
            xm.WriteEndElement();

            xm.WriteEndElement();
            xm.WriteEndElement();
            xm.Close();

            // This modal message box appears only on the path where both files were written.
            MessageBox.Show("IEC Master   Driver Template  Generated");
        }
        /// <summary>
        /// Builds an OPC UA server driver folder with options.xml and OPCUaTags.xml. The tag file
        /// places 11 groups of 16 Tag elements directly under its root after Version, 176 tags in
        /// total. Each tag has Name, Type, Init and Log attributes but no Address.
        /// </summary>
        private void MakeOPCUaSrv(string pDriverName, string pInstance)
        {
            // Uses the same folder path and existing-folder guard as the IEC master template:
            // nothing is written if the folder exists.
            string lfpa = utility.GetFilePath(this._LogicFullName) + pDriverName;
            if (Directory.Exists(lfpa)) { MessageBox.Show(pDriverName + " is defined before"); return; }

            Directory.CreateDirectory(lfpa);

            string lfpaopt = lfpa + "\\options.xml";

            XmlTextWriter xm = new XmlTextWriter(new FileStream(lfpaopt, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            xm.WriteStartElement("Options");
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();

            // TCPPort, ServerName and the credential options are fixed defaults; only Instance
            // comes from the caller.
            MakeOptionNode(xm, "TCPPort", "TCPPort", "16664");
            MakeOptionNode(xm, "ServerName", "ServerName", "PsleUaTags");
            // User name and password are written empty. The hint says user-name security is
            // enabled only when the user name is not blank.
            MakeOptionNode(xm, "ServerUserName", "ServerUserName ,if not blank , user name security is enabled", "");
            MakeOptionNode(xm, "ServerPassword", "ServerPassword", "");
            MakeOptionNode(xm, "Instance", "Instance", pInstance);


            xm.WriteEndElement();
            xm.Close();

            // The tag file is started only after options.xml has been closed.
            string lfpaTags = lfpa + "\\OPCUaTags.xml";

            xm = new XmlTextWriter(new FileStream(lfpaTags, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            // Unlike the OPC UA client file, there is no Tags wrapper here. The Tag elements sit
            // next to Version directly under OPCSrvTags.
            xm.WriteStartElement("OPCSrvTags");
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();

            // Each group has sixteen tags: i = 0 gives DITag1 and i = 15 gives DITag16.
            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DI");
                // The digital groups DI and DO start with Init set to False, while every numeric
                // group below starts with 0.
                xm.WriteAttributeString("Init", "False");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }
            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DO");
                xm.WriteAttributeString("Init", "False");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }

          
            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "AI");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }
            // Every group has its own name prefix, so names stay unique across groups even though
            // numbering restarts; AITag1 and UAITag1 are different tags.
            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "UAITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "UAI");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }

            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "AO");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "FITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "FI");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }
           

            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "FOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "FO");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }
           

            // The LI, ULI, DBI and DBO groups follow the same 16-tag pattern with Init 0 and Log
            // 0.
            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "LITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "LI");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }
        

            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "ULITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "ULI");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }
           

            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DBITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DBI");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }
           

            for (int i = 0; i < 16; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DBOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DBO");
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }
           

            // Only the root is still open at this point, so one WriteEndElement closes OPCSrvTags.
            xm.WriteEndElement();
            xm.Close();
            MessageBox.Show("OPC UA   Server  Driver Template  Generated");
        }
        /// <summary>
        /// Builds an OPC UA client driver folder with options.xml and OPCUaTags.xml. The tag file
        /// wraps eleven hand-written sample tags in a Tags element: one SYS tag and one tag for
        /// each of ten data types. Every tag carries a namespace index ns of 1 and an Address
        /// string.
        /// </summary>
        private void MakeOPCUaClient(string pDriverName, string pInstance)
        {
            string lfpa = utility.GetFilePath(this._LogicFullName) + pDriverName;
            if (Directory.Exists(lfpa)) { MessageBox.Show(pDriverName + " is defined before"); return; }

            Directory.CreateDirectory(lfpa);

            string lfpaopt = lfpa + "\\options.xml";

            XmlTextWriter xm = new XmlTextWriter(new FileStream(lfpaopt, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            xm.WriteStartElement("Options");
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();

            // The default endpoint points at the local host. The user name and password options
            // are written empty.
            MakeOptionNode(xm, "ServerUrl", "ServerUrl", "opc.tcp://127.0.0.1:4840/");
            MakeOptionNode(xm, "ServerUserName", "ServerUserName", "");
            MakeOptionNode(xm, "ServerUserPass", "ServerUserPass", "");
            // The SecurityMode and SecurityPolicy hints list the accepted names, and both default
            // to None.
            MakeOptionNode(xm, "SecurityMode", "None,Sign,SignEncrypt", "None");
            MakeOptionNode(xm, "SecurityPolicy", "None,Basic256,Basic256Rsa15,Basic256Sha256,Basic128Rsa15", "None");
            // The hint names the unit as seconds, and the default is 1.
            MakeOptionNode(xm, "SessionSampleRate", "SessionSampleRateSec", "1");
            MakeOptionNode(xm, "Instance", "Instance", pInstance);

            xm.WriteEndElement();
            xm.Close();

            string lfpaTags = lfpa + "\\OPCUaTags.xml";

            xm = new XmlTextWriter(new FileStream(lfpaTags, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            // The root element is named OPCSrvTags, the same as in the server template, even
            // though this file is for a client.
            xm.WriteStartElement("OPCSrvTags");
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();
            // The Tags element sits between the root and the Tag elements. It is closed by the
            // first of the two final WriteEndElement calls.
            xm.WriteStartElement("Tags");


            // The SYS status tag uses the numeric Address 0. The data tags below use their own
            // name as Address; for example, DITag1 has Address DITag1.
            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "ServerConnectionStatus");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "0");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();


            // Each data tag is written out by hand with a 1 suffix rather than in a loop, so
            // adding more sample tags means repeating a block.
            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "DITag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "DITag1");
            xm.WriteAttributeString("Type", "DI");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "AITag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "AITag1");
            xm.WriteAttributeString("Type", "AI");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "FITag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "FITag1");
            xm.WriteAttributeString("Type", "FI");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "LITag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "LITag1");
            xm.WriteAttributeString("Type", "LI");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();


            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "DBITag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "DBITag1");
            xm.WriteAttributeString("Type", "DBI");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "DOTag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "DOTag1");
            xm.WriteAttributeString("Type", "DO");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "AIOag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "AOTag1");
            xm.WriteAttributeString("Type", "AO");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "FOTag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "FOTag1");
            xm.WriteAttributeString("Type", "FO");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "LOTag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "LOTag1");
            xm.WriteAttributeString("Type", "LO");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "DBOTag1");
            xm.WriteAttributeString("ns", "1");
            xm.WriteAttributeString("Address", "DBOTag1");
            xm.WriteAttributeString("Type", "DBO");
            xm.WriteAttributeString("Init", "0");
            xm.WriteEndElement();

            // Closes Tags; the next call closes the OPCSrvTags root.
            xm.WriteEndElement();

            xm.WriteEndElement();
            xm.Close();
            MessageBox.Show("OPC UA   Client  Driver Template  Generated");
        }
        /// <summary>
        /// Builds an SDP client driver folder with options.xml and SDPTags.xml. The tag file holds
        /// one SYS tag and four groups of 32 data tags, 129 tags in total, placed directly under
        /// the root.
        /// </summary>
        private void MakeSDPClient(string pDriverName, string pInstance)
        {
            string lfpa = utility.GetFilePath(this._LogicFullName) + pDriverName;
            if (Directory.Exists(lfpa)) { MessageBox.Show(pDriverName + " is defined before"); return; }

            Directory.CreateDirectory(lfpa);

            string lfpaopt = lfpa + "\\options.xml";

            XmlTextWriter xm = new XmlTextWriter(new FileStream(lfpaopt, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            xm.WriteStartElement("Options");
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();

            // Both the TCP settings and the serial settings are written, whatever the
            // PhysicalLayer default is.
            MakeOptionNode(xm, "PhysicalLayer", "RS232 ,TCP", "RS232");
            MakeOptionNode(xm, "MasterIPAddress", "MasterIPAddress", "127.0.0.1");
            MakeOptionNode(xm, "RTUID", "RTUID", "1");
            MakeOptionNode(xm, "TCPPort", "TCPPort", "900");
            // SendSDPPeriod is in milliseconds according to its hint, while OfflineSec is in
            // seconds. The defaults are 1000 and 10.
            MakeOptionNode(xm, "SendSDPPeriod", "Send SDP Message Period in msec", "1000");
            MakeOptionNode(xm, "OfflineSec", "time for not communicating with master (sec) to set SYS.CommOnline Tag to 0", "10");
            MakeOptionNode(xm, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
            MakeOptionNode(xm, "BaudRate", "9600,19200,36400,52700,115200", "9600");
            MakeOptionNode(xm, "DataBit", "7,8", "8");
            MakeOptionNode(xm, "StopBit", "1,2", "1");
            MakeOptionNode(xm, "Parity", "None,Even,Odd", "None");
            MakeOptionNode(xm, "HN210Mode", "HN210=1,HN211=0", "1");
            // Instance is again the last option and the only one taken from the caller.
            MakeOptionNode(xm, "Instance", "Instance", pInstance);

            xm.WriteEndElement();
            xm.Close();

            // The file is named SDPTags.xml but uses the same OPCSrvTags root as the OPC UA
            // templates.
            string lfpaTags = lfpa + "\\SDPTags.xml";

            xm = new XmlTextWriter(new FileStream(lfpaTags, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            xm.WriteStartElement("OPCSrvTags");
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();

            // CommOnline is the SYS tag that the OfflineSec hint refers to, at Address 1. The data
            // groups below also number from 1, so Type is what tells them apart.
            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "CommOnline");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Init", "0");
            xm.WriteAttributeString("Address", "1");
            xm.WriteAttributeString("Log", "0");
            xm.WriteEndElement();

            // Each group has 32 tags; for i = 31 the last one is DITag32 at address 32.
            for (int i = 0; i < 32; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DI");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            for (int i = 0; i < 32; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "AI");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            for (int i = 0; i < 32; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DO");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            for (int i = 0; i < 32; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "AO");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            // Closes the root. There is no separate Tags element to close in this file.
            xm.WriteEndElement();
            xm.Close();
            MessageBox.Show("SDP   Client  Driver Template  Generated");
        }
        /// <summary>
        /// Builds a QEP client driver folder with options.xml and QEPTags.xml. The tag file has two
        /// SYS tags at addresses 1 and 2, followed by four groups of 8 data tags, 34 tags in total.
        /// </summary>
        private void MakeQEPClient(string pDriverName, string pInstance)
        {
            string lfpa = utility.GetFilePath(this._LogicFullName) + pDriverName;
            if (Directory.Exists(lfpa)) { MessageBox.Show(pDriverName + " is defined before"); return; }

            Directory.CreateDirectory(lfpa);

            string lfpaopt = lfpa + "\\options.xml";

            XmlTextWriter xm = new XmlTextWriter(new FileStream(lfpaopt, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            xm.WriteStartElement("Options");
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();

            MakeOptionNode(xm, "MasterIPAddress", "MasterIPAddress", "127.0.0.1");
            MakeOptionNode(xm, "RTUID", "RTUID", "1");
            MakeOptionNode(xm, "TCPPort", "TCPPort", "18000");
            // The Key option is written with an empty value.
            MakeOptionNode(xm, "Key", "En Key", "");
            MakeOptionNode(xm, "SourcePort", "SourcePort", "30000");
            MakeOptionNode(xm, "GroupID", "GroupID", "1");
            // SendPeriod is in seconds here, unlike the SDP template's millisecond SendSDPPeriod.
            // Its default is 60, with OfflineSec at 180.
            MakeOptionNode(xm, "SendPeriod", "Send QEP Message Period in Sec", "60");
            MakeOptionNode(xm, "OfflineSec", "time for not communicating with master (sec) to set SYS.CommOnline Tag to 0", "180");
            MakeOptionNode(xm, "Instance", "Instance", pInstance);

            xm.WriteEndElement();
            xm.Close();

            // As in the SDP template, the tag file uses the OPCSrvTags root with Tag elements
            // directly beneath it.
            string lfpaTags = lfpa + "\\QEPTags.xml";

            xm = new XmlTextWriter(new FileStream(lfpaTags, FileMode.Create), null);
            xm.Formatting = Formatting.Indented;
            xm.Indentation = 5;

            xm.WriteStartDocument();
            xm.WriteStartElement("OPCSrvTags");
            xm.WriteStartElement("Version");
            xm.WriteString("1.0.0");
            xm.WriteEndElement();


            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "CommOnline");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Init", "0");
            xm.WriteAttributeString("Address", "1");
            xm.WriteAttributeString("Log", "0");
            xm.WriteEndElement();

            // SendByEvent takes the next SYS address, 2, after CommOnline at 1.
            xm.WriteStartElement("Tag");
            xm.WriteAttributeString("Name", "SendByEvent");
            xm.WriteAttributeString("Type", "SYS");
            xm.WriteAttributeString("Init", "0");
            xm.WriteAttributeString("Address", "2");
            xm.WriteAttributeString("Log", "0");
            xm.WriteEndElement();
            // This template uses eight tags per group, like the IEC template rather than SDP's 32.
            // The result is DITag1 to DITag8 at addresses 1 to 8.
            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DI");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "AI");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "DO");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            for (int i = 0; i < 8; i++)
            {
                xm.WriteStartElement("Tag");
                xm.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                xm.WriteAttributeString("Type", "AO");
                xm.WriteAttributeString("Address", (i + 1).ToString());
                xm.WriteAttributeString("Init", "0");
                xm.WriteAttributeString("Log", "0");
                xm.WriteEndElement();
            }


            // Closes the OPCSrvTags root; no other element is still open.
            xm.WriteEndElement();
            xm.Close();
            // This message is shown only after QEPTags.xml has been closed.
            MessageBox.Show("QEP   Client  Driver Template  Generated");
        }
    }
}
