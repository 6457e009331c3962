/*
 * Generates starter configuration folders for three communication drivers: an S7 connect client,
 * an IEC slave and a DNP master. Each of the three methods builds a folder path from
 * utility.GetFilePath(_LogicFullName) and the driver name, and creates the folder only when it
 * does not already exist. It then writes an options.xml file through MakeOptionNode and a second
 * XML file of default tags with fixed names, types and addresses, and reports the outcome in a
 * message box. The only form state the methods read is _LogicFullName. Each method uses one local
 * XmlTextWriter variable, which is closed on the options file before it is reassigned to the tag
 * file. If the folder exists, nothing is written and only a message is shown.
 */
using Northwoods.Go;
using Renci.SshNet;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


namespace VSFBEditor
{
    public partial class FrmNewDrivercs:System.Windows.Forms.Form
    {

        /// <summary>
        /// Writes the S7 client template: options.xml with five options, and S7Tags.xml with seven
        /// Block elements that each hold their own S7Tags list. pInstance is written unchanged as
        /// the Instance option value. Every other option and tag value is a fixed literal, so two
        /// generated templates differ only in that value and their folder.
        /// </summary>
        private void MakeS7ConnectClient(string pDriverName, String pInstance)
        {
            // The driver name is appended directly to the value returned by GetFilePath, with no
            // separator added here, so the folder path is exactly that returned text followed by
            // pDriverName.
            string DirectoryPath = utility.GetFilePath(_LogicFullName) + pDriverName;
            // The existence check is the only guard against overwriting an earlier template: a
            // second call with the same name writes nothing and takes the else branch. Because it
            // tests only the folder, a folder left from an earlier run, even an empty one, also
            // counts as already defined.
            if (!System.IO.Directory.Exists(DirectoryPath))
            {
                // The folder must exist before the XmlTextWriter below is constructed, since that
                // constructor opens the file for writing inside it.
                System.IO.Directory.CreateDirectory(DirectoryPath);

                XmlTextWriter m_xttw;
                // The file path is joined with a backslash literal. Passing null as the encoding
                // makes XmlTextWriter write UTF-8 and leave the encoding attribute out of the XML
                // declaration.
                m_xttw = new XmlTextWriter(DirectoryPath + @"\options.xml", null);

                // Indented output puts each nested element on its own line, five indent characters
                // deeper per level, so the generated file can be read and edited by hand.
                m_xttw.Formatting = Formatting.Indented;
                m_xttw.Indentation = 5;


                // WriteStartDocument emits the XML declaration and must come before the root
                // element is started.
                m_xttw.WriteStartDocument();
                m_xttw.WriteStartElement("Options");
                // Each MakeOptionNode call passes the writer plus three strings that read as the
                // option key, a help text and the default value. Entries are added under the
                // Options root in call order; Rack defaults to 0 and Slot to 1.
                MakeOptionNode(m_xttw, "PLCIP", "PLC IP address", "191.168.0.1");
                MakeOptionNode(m_xttw, "Rack", "PLC Rack", "0");
                MakeOptionNode(m_xttw, "Slot", "PLC Slot", "1");
                // Its help text gives BlockScanTime in milliseconds, with a default of 50.
                MakeOptionNode(m_xttw, "BlockScanTime", "BlockScanTime(ms)", "50");
                // Instance is the only option whose value comes from the caller; this method
                // passes an empty pInstance on as is, with no check.
                MakeOptionNode(m_xttw, "Instance", "Instance", pInstance);
                m_xttw.WriteEndElement();
                m_xttw.WriteEndDocument();
                // Closing here completes options.xml on disk before the same variable is pointed
                // at the tag file below.
                m_xttw.Close();

                //make tags.xml
                m_xttw = new XmlTextWriter(DirectoryPath + @"\S7Tags.xml", null);

                // The tag file gets a new writer object, so the formatting properties have to be
                // set again to match options.xml.
                m_xttw.Formatting = Formatting.Indented;
                m_xttw.Indentation = 5;   

                m_xttw.WriteStartDocument();
                // Root element for all blocks. Each Block carries Name, Type, DBNum, Start and
                // Channels attributes and one S7Tags child, whose Tag elements each have Name,
                // Address and Init.
                m_xttw.WriteStartElement("Blocks");
                //----------------------------------
                m_xttw.WriteStartElement("Block");
                // The status block is the only one of Type SYS. Its Channels value of 4 matches
                // the four tags written inside it, at addresses 0 to 3.
                m_xttw.WriteAttributeString("Name", "StatusBlock");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("DBNum", "0");
                m_xttw.WriteAttributeString("Start", "0");
                m_xttw.WriteAttributeString("Channels", "4");
                m_xttw.WriteStartElement("S7Tags");
                {
          
                    // Status tags are written one by one rather than in a loop because each has
                    // its own name. Address counts from 0, and Init is 0 for all four.
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "Online");
                    m_xttw.WriteAttributeString("Address", "0");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement(); 

                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "ReadNum");
                    m_xttw.WriteAttributeString("Address", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement(); 

                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "WriteNum");
                    m_xttw.WriteAttributeString("Address", "2");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement(); 

                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "ErrorNum");
                    m_xttw.WriteAttributeString("Address", "3");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement(); 
                                
                }
                // Two end calls are needed after each block: the first closes S7Tags and the
                // second closes Block. Dropping either would nest the next Block inside this one.
                m_xttw.WriteEndElement();
                m_xttw.WriteEndElement();
                //----------------------------
                m_xttw.WriteStartElement("Block");
                // Block1 is the only block with DBNum 1 and Block2 the only one with DBNum 2;
                // every other block writes DBNum 0.
                m_xttw.WriteAttributeString("Name", "Block1");
                m_xttw.WriteAttributeString("Type", "DBR");
                m_xttw.WriteAttributeString("DBNum", "1");
                m_xttw.WriteAttributeString("Start", "0");
                m_xttw.WriteAttributeString("Channels", "8");
                m_xttw.WriteStartElement("S7Tags");
                // Generates eight tags, a count that matches Channels 8. For i = 0 the tag is
                // DB1_0 at Address 0, and for i = 7 it is DB1_7 at Address 7, so addresses are
                // zero-based and equal to the name suffix.
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DB1_" + i.ToString());
                    m_xttw.WriteAttributeString("Address", i.ToString());
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement();       
                }
                m_xttw.WriteEndElement();
                m_xttw.WriteEndElement();
                //--------------------------
                m_xttw.WriteStartElement("Block");
                // Same shape as Block1, with Type DBW and DBNum 2. Names DB2_0 to DB2_7 reuse
                // addresses 0 to 7, so an Address value is unique only within one block.
                m_xttw.WriteAttributeString("Name", "Block2");
                m_xttw.WriteAttributeString("Type", "DBW");
                m_xttw.WriteAttributeString("DBNum", "2");
                m_xttw.WriteAttributeString("Start", "0");
                m_xttw.WriteAttributeString("Channels", "8");
                m_xttw.WriteStartElement("S7Tags");
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DB2_" + i.ToString());
                    m_xttw.WriteAttributeString("Address", i.ToString());
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement();
                }
                m_xttw.WriteEndElement();
                m_xttw.WriteEndElement();
                //-------------------------
                m_xttw.WriteStartElement("Block");
                // Blocks 3 to 7 differ only in Name, Type and the tag name prefix. Each has DBNum
                // 0, Start 0 and eight tags at addresses 0 to 7, and the Type strings are written
                // verbatim.
                m_xttw.WriteAttributeString("Name", "Block3");
                m_xttw.WriteAttributeString("Type", "PI");
                m_xttw.WriteAttributeString("DBNum", "0");
                m_xttw.WriteAttributeString("Start", "0");
                m_xttw.WriteAttributeString("Channels", "8");
                m_xttw.WriteStartElement("S7Tags");
                // The loop bound and the Channels attribute above must stay equal if either is
                // changed, since nothing here derives one from the other.
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "PI_" + i.ToString());
                    m_xttw.WriteAttributeString("Address", i.ToString());
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement();
                }
                m_xttw.WriteEndElement();
                m_xttw.WriteEndElement();
                //--------------------------
                m_xttw.WriteStartElement("Block");
                m_xttw.WriteAttributeString("Name", "Block4");
                m_xttw.WriteAttributeString("Type", "POR");
                m_xttw.WriteAttributeString("DBNum", "0");
                m_xttw.WriteAttributeString("Start", "0");
                m_xttw.WriteAttributeString("Channels", "8");
                m_xttw.WriteStartElement("S7Tags");
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "POR_" + i.ToString());
                    m_xttw.WriteAttributeString("Address", i.ToString());
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement();
                }
                m_xttw.WriteEndElement();
                m_xttw.WriteEndElement();
                //--------------------------
                m_xttw.WriteStartElement("Block");
                m_xttw.WriteAttributeString("Name", "Block5");
                m_xttw.WriteAttributeString("Type", "POW");
                m_xttw.WriteAttributeString("DBNum", "0");
                m_xttw.WriteAttributeString("Start", "0");
                m_xttw.WriteAttributeString("Channels", "8");
                m_xttw.WriteStartElement("S7Tags");
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "POW_" + i.ToString());
                    m_xttw.WriteAttributeString("Address", i.ToString());
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement();
                }
                m_xttw.WriteEndElement();
                m_xttw.WriteEndElement();
                //--------------------------
                m_xttw.WriteStartElement("Block");
                // In Blocks 3 to 7 the tag prefix is the Type text plus an underscore, giving
                // MBR_0 to MBR_7 here. Only Block1 and Block2 use the DB1_ and DB2_ prefixes
                // instead.
                m_xttw.WriteAttributeString("Name", "Block6");
                m_xttw.WriteAttributeString("Type", "MBR");
                m_xttw.WriteAttributeString("DBNum", "0");
                m_xttw.WriteAttributeString("Start", "0");
                m_xttw.WriteAttributeString("Channels", "8");
                m_xttw.WriteStartElement("S7Tags");
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "MBR_" + i.ToString());
                    m_xttw.WriteAttributeString("Address", i.ToString());
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement();
                }
                m_xttw.WriteEndElement();
                m_xttw.WriteEndElement();
                //-------------------------
                m_xttw.WriteStartElement("Block");
                m_xttw.WriteAttributeString("Name", "Block7");
                m_xttw.WriteAttributeString("Type", "MBW");
                m_xttw.WriteAttributeString("DBNum", "0");
                m_xttw.WriteAttributeString("Start", "0");
                m_xttw.WriteAttributeString("Channels", "8");
                m_xttw.WriteStartElement("S7Tags");
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "MBW_" + i.ToString());
                    m_xttw.WriteAttributeString("Address", i.ToString());
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteEndElement();
                }
                m_xttw.WriteEndElement();
                m_xttw.WriteEndElement();
                //-------------------------
                m_xttw.WriteEndElement();
                // The root Blocks was closed just above. Close then flushes the writer and
                // releases S7Tags.xml; no WriteEndDocument call is made, and Close ends any
                // element still open.
                m_xttw.Close();
                // The confirmation appears only after both files have been written and closed.
                MessageBox.Show("S7Connect  client Driver Template  Generated");
            }
            else
            {
                // Shown instead of generating when the folder already exists; the existing files
                // are left untouched.
                MessageBox.Show(pDriverName + " is defined before");
            }


        }

        /// <summary>
        /// Writes the IEC slave template. options.xml gets a Version element followed by serial,
        /// TCP, IEC101 sizing, timer, redundancy and OPC server options. IECSTags.xml then gets two
        /// SYS tags and 664 data tags in fixed-size groups. pInstance is the only caller-supplied
        /// value written into either file.
        /// </summary>
        private void MakeIEC8705Slave(string pDriverName, string pInstance)
        {
            string DirectoryPath = utility.GetFilePath(_LogicFullName) + pDriverName;

            // Same guard as the S7 template: an existing folder of this name stops all writing.
            if (!System.IO.Directory.Exists(DirectoryPath))
            {
                System.IO.Directory.CreateDirectory(DirectoryPath);
                XmlTextWriter m_xttw;
                // options.xml is created inside the new folder, again with a null encoding so that
                // it is written as UTF-8.
                m_xttw = new XmlTextWriter( DirectoryPath + @"\options.xml", null);

                m_xttw.Formatting = Formatting.Indented;
                m_xttw.Indentation = 5;   

                m_xttw.WriteStartDocument();
                m_xttw.WriteStartElement("Options");

                // A Version element with the text 1.0.0 is written directly as the first child of
                // Options, before any option.
                m_xttw.WriteStartElement("Version");
                m_xttw.WriteString("1.0.0");
                m_xttw.WriteEndElement();

                // DiagMode defaults to 0, which its help text gives as disabled.
                MakeOptionNode(m_xttw, "DiagMode", "1= Enable , 0 = Disble", "0");
                // The help text pairs RS232 with IEC101 and TCP with IEC104, and the default is
                // TCP. The serial options below are still written, so both layers have a full set
                // of values.
                MakeOptionNode(m_xttw, "PhysicalLayer", "RS232=IEC101 , TCP =IEC104 ", "TCP");
                MakeOptionNode(m_xttw, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
                // COMPortName defaults to an empty string; its help text says a blank name means
                // the numeric COMPort value is used instead.
                MakeOptionNode(m_xttw, "COMPortName", "Serial Port  Name for Communication , if Blank Use COMPort Num", "");
                MakeOptionNode(m_xttw, "BaudRate", "9600,19200,36400,52700,115200", "19200");
                MakeOptionNode(m_xttw, "SlaveAddress", "SlaveAddress", "3");
                // MasterIPAddress defaults to empty, as does MasterIPAddress2 below. SlaveAddress
                // defaults to 3 and TCPIPPort to 2404.
                MakeOptionNode(m_xttw, "MasterIPAddress", "MasterIPAddress", "");
                MakeOptionNode(m_xttw, "UseUTC", "UseUTC", "0");
                MakeOptionNode(m_xttw, "UseFlash4Buffering", "Use RTU Flash for Buffering not RAM", "0");
                MakeOptionNode(m_xttw, "BufferPath", "BufferPath", "/home/iecdata/");
                MakeOptionNode(m_xttw, "BufferFlushMin", "BufferFlushMin", "2");
                MakeOptionNode(m_xttw, "TestFrameMode", "TestFrameMode", "1");
                MakeOptionNode(m_xttw, "TCPIPPort", "TCPIPPort", "2404");
                MakeOptionNode(m_xttw, "MasterAddress", "MasterAddress", "1");
                MakeOptionNode(m_xttw, "LocalIPAddress", "LocalIPAddress", "127.0.0.1");
                MakeOptionNode(m_xttw, "PhysicalLayerScanTime", "PhysicalLayerScanTime", "100");
                MakeOptionNode(m_xttw, "Instance", "Instance", pInstance);

                // The five options from LAZ to MODE are labelled as IEC101 parameters, and their
                // help texts give the allowed sizes. For example, COTZ takes 1 or 2 with a default
                // of 2, IOZ takes 1 to 3 with a default of 3, and MODE takes B or U with a default
                // of B.
                MakeOptionNode(m_xttw, "LAZ", "IEC101 Param , Link Address  Size 0,1,2 ", "1");
                MakeOptionNode(m_xttw, "COTZ", "IEC101 Param , Cause of Transmition Size 1,2 ", "2");
                MakeOptionNode(m_xttw, "CAOAZ", "IEC101 Param , Common Address of ASDU Size 1,2 ", "2");
                MakeOptionNode(m_xttw, "IOZ", "IEC101 Param , Information Object Size Size 1,2,3", "3");
                MakeOptionNode(m_xttw, "MODE", "IEC101 Param , Communication Mode Balance(B) , Unbalan(U)  ", "B");


                // K, W and N each carry a help-text range of 1 to 32767. N is written at the top
                // of that range, while K is 12 and W is 8.
                MakeOptionNode(m_xttw, "KParam", "KParameter  1~ 32767 max difference recive sequence number to send state variable", "12");
                MakeOptionNode(m_xttw, "WParam", "WParameter  1~ 32767 Latest ACK after reciving W I-format APDUs", "8");
                MakeOptionNode(m_xttw, "NParam", "NParam  1~ 32767 ", "32767");
                // T0 to T3 are timeouts in seconds according to their help texts, written as 30,
                // 15, 10 and 20.
                MakeOptionNode(m_xttw, "T0Param", "T0Parameter  Timeout of Connection establishment(sec)", "30");
                MakeOptionNode(m_xttw, "T1Param", "T1Parameter  Timeout of Send test APDU(sec)", "15");
                MakeOptionNode(m_xttw, "T2Param", "T2Parameter  Timeout for ACK in case of no data message  (sec)", "10");
                MakeOptionNode(m_xttw, "T3Param", "T3Parameter  Timeout for sending test frames in case of a long idle state  (sec)", "20");
                // AutoCNTSend is given in seconds, with 0 meaning disabled per its help text; the
                // default is 0.
                MakeOptionNode(m_xttw, "AutoCNTSend", "Automatic sending Counters to Master SCADA in IEC104  Mode in Sec,0 = Disable  ", "0");

                //For Redundent Mode and Multimaster
                MakeOptionNode(m_xttw,"Version","1,2",  "1");
                // LocalPort1 and LocalPort2 default to 19001 and 19002. RedMode defaults to 1,
                // which its help text names Redundant, as opposed to 2 for Multimaster.
                MakeOptionNode(m_xttw, "LocalPort1", "V2 Local Port for instance1", "19001");
                MakeOptionNode(m_xttw, "LocalPort2", "V2 Local Port for instance2", "19002");
                MakeOptionNode(m_xttw, "RedMode", " 1= Redundant , 2 = Multimaster ","1");
                MakeOptionNode(m_xttw, "MasterIPAddress2", "MasterIPAddress2", "");
                //For OPC Server

                MakeOptionNode(m_xttw, "GITParam", "GITParameter only used by IEC104 Master OPC Server Period for sending GI command to RTU  (sec)  , 0 = disable periodic GI  Requesting. Just send at each connection  ", "60");
                // GITParam defaults to 60 and CITParam to 0. Per the help texts, 0 turns periodic
                // requests off and leaves only the request sent on each connection.
                MakeOptionNode(m_xttw, "CITParam", "CITParameter only used by IEC104 Master OPC Server Period for sending CI command to RTU  (sec)  , 0 = disable periodic CI  Requesting. Just send at each connection", "0");
                // Enable is written as the text True, unlike the other flags in this file, which
                // use 0 and 1.
                MakeOptionNode(m_xttw, "Enable", "RTU Enable only used by IEC104 Master OPC Server", "True");

                // Closes the Options root. No WriteEndDocument call follows; Close finishes the
                // document and releases options.xml before the writer variable is reused.
                m_xttw.WriteEndElement();
                m_xttw.Close();

                //Slave Tags 
                m_xttw = new XmlTextWriter( DirectoryPath + @"\IECSTags.xml", null);

                // A second writer for IECSTags.xml, with the same indentation settings. Its root
                // element is OPCSrvTags, and it also starts with a Version element of 1.0.0.
                m_xttw.Formatting = Formatting.Indented;
                m_xttw.Indentation = 5;   

                m_xttw.WriteStartDocument();
                m_xttw.WriteStartElement("OPCSrvTags");

                m_xttw.WriteStartElement("Version");
                m_xttw.WriteString("1.0.0");
                m_xttw.WriteEndElement();


                m_xttw.WriteStartElement("Tag");
                // The two SYS tags sit at addresses 1 and 2 with Class 0, whereas every data tag
                // written by the loops below uses Class 1.
                m_xttw.WriteAttributeString("Name", "SYS.MasterIsOnline");
                m_xttw.WriteAttributeString("Address", "1");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Class", "0");
                m_xttw.WriteAttributeString("Init", "0");
                m_xttw.WriteAttributeString("Log", "0");
                m_xttw.WriteEndElement();


                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "SYS.MasterIsOnline2");
                m_xttw.WriteAttributeString("Address", "2");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Class", "0");
                m_xttw.WriteAttributeString("Init", "0");
                m_xttw.WriteAttributeString("Log", "0");
                m_xttw.WriteEndElement();

                //Class Tags
                for (int i = 0; i < 124; i++)
                {
                    // Each group numbers from 1: with i running from 0 to 123 the names are DITag1
                    // to DITag124 and the addresses 1 to 124. Addresses restart at 1 in every
                    // group, so the same Address value appears once per Type and also on
                    // SYS.MasterIsOnline.
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "DI");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                // Group sizes are 124 for DI and DPI, 64 each for AI, AI11, FI and CNT, and 32 for
                // each of the five output types. That gives 664 data tags plus the two SYS tags,
                // 666 in all.
                for (int i = 0; i < 64; i++)
                {
                    // Attributes are written in a different order from the SYS tags, but every tag
                    // in this file gets the same six attributes: Name, Type, Class, Init, Address
                    // and Log.
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "AI");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 64; i++)
                {
                    // Here the name prefix AISCTag and the Type AI11 differ, as AOSCTag and AO49
                    // do below; both strings are written exactly as given.
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "AISCTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "AI11");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 64; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "FITag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "FI");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 64; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "CNTTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "CNT");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 124; i++)
                {
                    // DPI is the second group of 124, numbered DPITag1 to DPITag124.
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DPITag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "DPI");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 32; i++)
                {
                    // The output groups from DO to DPO each hold 32 tags, numbered 1 to 32.
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "DO");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 32; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "AO");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 32; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "AOSCTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "AO49");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 32; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "FOTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "FO");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 32; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DPOTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "DPO");
                    m_xttw.WriteAttributeString("Class", "1");
                    m_xttw.WriteAttributeString("Init", "0");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteAttributeString("Log", "0");
                    m_xttw.WriteEndElement();
                }
 


                // Closes OPCSrvTags; Close then flushes and releases IECSTags.xml before the
                // confirmation is shown.
                m_xttw.WriteEndElement();
                m_xttw.Close();
                MessageBox.Show("IEC Slave  Driver Template  Generated");
            }
            else
            {
                // The folder is already present, so neither XML file is touched.
                MessageBox.Show(pDriverName + " is defined before");
            }

        }
        /// <summary>
        /// Writes the DNP master template: options.xml with a Version element and polling, link and
        /// logging options, then DNPTags.xml with sixteen SYS tags and ten groups of eight data
        /// tags. Unlike the IEC tag file, these tags carry only Name, Type and Address.
        /// </summary>
        private void MakeDNPMaster(string pDriverName, String pInstance)
        {
            string DirectoryPath = utility.GetFilePath(_LogicFullName) + pDriverName;

            // As in the other two methods, an existing folder means nothing is written.
            if (!System.IO.Directory.Exists(DirectoryPath))
            {

                System.IO.Directory.CreateDirectory(DirectoryPath);
                XmlTextWriter m_xttw;
                // The file name options.xml is shared with the other templates, but it is written
                // into this driver's own folder, so two templates never write the same file.
                m_xttw = new XmlTextWriter(DirectoryPath + @"\options.xml", null);

                m_xttw.Formatting = Formatting.Indented;
                m_xttw.Indentation = 5;

                m_xttw.WriteStartDocument();
                m_xttw.WriteStartElement("Options");

                // Written before any option, as in the IEC slave template.
                m_xttw.WriteStartElement("Version");
                m_xttw.WriteString("1.0.0");
                m_xttw.WriteEndElement();


                // PhysicalLayer accepts RS232 or TCP per its help text and defaults to TCP. The
                // serial keys here are SerialPort and COMPortName, not COMPort as in the IEC
                // template.
                MakeOptionNode(m_xttw, "PhysicalLayer", "RS232 , TCP", "TCP");
                MakeOptionNode(m_xttw, "SerialPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
                MakeOptionNode(m_xttw, "COMPortName", "Serial Port Name  for Communication .When Set To Blank COMPort Num will use", "");
                // BaudRate defaults to 9600 here, against 19200 in the IEC slave template, though
                // both list the same choices.
                MakeOptionNode(m_xttw, "BaudRate", "9600,19200,36400,52700,115200", "9600");
                // MasterID 1 and RTUID 3 are the default addresses; RTUIP and TCPPort also get
                // fixed literal defaults.
                MakeOptionNode(m_xttw, "MasterID", "MasterAddress", "1");
                MakeOptionNode(m_xttw, "RTUID", "RTUID", "3");
                MakeOptionNode(m_xttw, "RTUIP", "RTUIP", "192.168.1.10");
                MakeOptionNode(m_xttw, "TCPPort", "TCPPort", "20000");
                MakeOptionNode(m_xttw, "LinkStatus", "LinkStatus", "20");
                // IPPeriod is 1 and RBEPeriod is 2, while TSPeriod, the four class period options
                // and FCNTPeriod all start at 0. No unit is stated, because their help texts only
                // repeat the keys.
                MakeOptionNode(m_xttw, "IPPeriod", "IPPeriod", "1");
                MakeOptionNode(m_xttw, "RBEPeriod", "RBEPeriod", "2");
                MakeOptionNode(m_xttw, "TSPeriod", "TSPeriod", "0");
                MakeOptionNode(m_xttw, "Class0Period", "Class0Period", "0");
                MakeOptionNode(m_xttw, "Class1Period", "Class1Period", "0");
                MakeOptionNode(m_xttw, "Class2Period", "Class2Period", "0");
                MakeOptionNode(m_xttw, "Class3Period", "Class3Period", "0");
                MakeOptionNode(m_xttw, "FCNTPeriod", "FCNTPeriod", "0");
                // EnableUnsolicited defaults to 0. The tag file below also has EnableUnsolicited
                // and DisableUnsolicited SYS tags.
                MakeOptionNode(m_xttw, "EnableUnsolicited", "EnableUnsolicited", "0");
                MakeOptionNode(m_xttw, "TimeOut", "TimeOut", "30");
                MakeOptionNode(m_xttw, "UseUTC", "UseUTC", "0");
                MakeOptionNode(m_xttw, "SBOTimeout", "SBOTimeout", "20");
                // The key DefualtCommand is written verbatim with that spelling. Its help text
                // gives 1 for Direct Operate and 2 for SBO, with 1 as the default.
                MakeOptionNode(m_xttw, "DefualtCommand", "DefualtCommand , 1 = Direct Operate , 2 = SBO", "1");
                // DNPLog takes one of the levels listed in its help text: 0 to disable, or 1, 100,
                // 200, 300 or 400. The default is 0.
                MakeOptionNode(m_xttw, "DNPLog", "0 = Diable , 1 = Physical ,100 = DLL , 200 = Transport , 300 = APP , 400 Tags ", "0");
                // RTUName defaults to RTU3, which matches the default RTUID of 3 only through the
                // literal text chosen here.
                MakeOptionNode(m_xttw, "RTUName", "RTU name for Debuging", "RTU3");

                MakeOptionNode(m_xttw, "Instance", "Instance", pInstance);



                m_xttw.WriteEndElement();
                // The Options root was closed just above; Close completes options.xml before the
                // tag file is opened.
                m_xttw.Close();

                //Tags
                m_xttw = new XmlTextWriter(DirectoryPath + @"\DNPTags.xml", null);

                // DNPTags.xml uses the same indentation and has the root Tags, with no Version
                // element, unlike the IEC tag file.
                m_xttw.Formatting = Formatting.Indented;
                m_xttw.Indentation = 5;

                m_xttw.WriteStartDocument();
                m_xttw.WriteStartElement("Tags");

                m_xttw.WriteStartElement("Tag");
                // Sixteen SYS tags follow, written one by one with addresses 1 to 10, 16 to 19, 35
                // and 36. The gaps are written as given, and none of these tags has a Class, Init
                // or Log attribute.
                m_xttw.WriteAttributeString("Name", "RTUStatus");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "1");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "SendTS");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "2");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "SendIP");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "3");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "SendRBE");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "4");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                // The names SenClass0 to SenClass3 are written verbatim with that spelling, at
                // addresses 5 to 8.
                m_xttw.WriteAttributeString("Name", "SenClass0");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "5");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "SenClass1");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "6");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "SenClass2");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "7");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "SenClass3");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "8");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "EnableUnsolicited");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "9");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "DisableUnsolicited");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "10");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                // The address jumps from 10 to 16 here, and from 19 to 35 at IIN1; all of these
                // values are fixed literals.
                m_xttw.WriteAttributeString("Name", "EnableDNPLog");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "16");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "DisableDNPLog");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "17");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "SendFreezeCNT");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "18");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "TagsUpdating");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "19");
                m_xttw.WriteEndElement();

                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "IIN1");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "35");
                m_xttw.WriteEndElement();


                m_xttw.WriteStartElement("Tag");
                m_xttw.WriteAttributeString("Name", "IIN2");
                m_xttw.WriteAttributeString("Type", "SYS");
                m_xttw.WriteAttributeString("Address", "36");
                m_xttw.WriteEndElement();

                // Ten loops of eight follow, 80 data tags in all; for i = 0 the first tag is
                // DITag1 at Address 1. Each type restarts at 1, so an Address value repeats across
                // types and also overlaps SYS addresses 1 to 8.
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "DI");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "AI");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "FITag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "FI");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DPITag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "DPI");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "CNTTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "CNT");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    // CNTF is a separate type from CNT, with its own names CNTFTag1 to CNTFTag8.
                    m_xttw.WriteAttributeString("Name", "CNTFTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "CNTF");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }


                for (int i = 0; i < 8; i++)
                {
                    // The output groups DO, AO, DOB and AOB follow the same pattern, each numbered
                    // 1 to 8.
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "DO");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "AO");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "DOBTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "DOB");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    m_xttw.WriteStartElement("Tag");
                    m_xttw.WriteAttributeString("Name", "AOBTag" + (i + 1).ToString());
                    m_xttw.WriteAttributeString("Type", "AOB");
                    m_xttw.WriteAttributeString("Address", (i + 1).ToString());
                    m_xttw.WriteEndElement();
                }

                // Closes the Tags root; Close then writes out DNPTags.xml before the confirmation
                // is shown.
                m_xttw.WriteEndElement();
                m_xttw.Close();
                MessageBox.Show("DNP Master   Driver Template  Generated");
            }
            else
            {
                // The folder is already present, so no files are created or changed.
                MessageBox.Show(pDriverName + " is defined before");
            }




        }

    }
}
