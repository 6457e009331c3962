/*
 * Builds starter configuration folders for four driver kinds (DNP3 slave, ADS, MQTT and IEC 61850
 * slave) under the folder derived from _LogicFullName. Each method creates one subfolder named
 * after the driver and writes two XML files into it. The first is options.xml: an Options root
 * holding a version string and option entries emitted through MakeOptionNode. The second is a tags
 * file: an OPCSrvTags root listing default Tag elements. Each method checks for the subfolder
 * first; if it already exists nothing is written and the user is told the name is already defined.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
namespace VSFBEditor
{
	public partial class FrmNewDrivercs : Form
	{
		/// <summary>
		/// Writes the DNP3 slave template: options.xml with the protocol settings, then
		/// DNP3Tags.xml with 610 Tag elements (2 SYS plus the 128, 128, 128, 64, 64, 32, 32 and 32
		/// entries of the eight loops). The caller's pInstance is the only option value that is not
		/// a fixed literal.
		/// </summary>
		private void MakeDNP3Slave(string pDriverName, string pInstance)
		{
			// The driver name is concatenated directly onto whatever GetFilePath returns; no
			// separator is inserted here, so any separator must already end that string.
			string filePath = utility.GetFilePath(this._LogicFullName) + pDriverName;
			// An existing folder is treated as an existing driver, so a second call with the same
			// name writes nothing and only shows the message at the end of the method.
			if (!Directory.Exists(filePath))
			{
				// The folder must exist before the FileStream below is opened inside it, otherwise
				// opening the file fails.
				Directory.CreateDirectory(filePath);
				// A null encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute
				// out of the XML declaration; FileMode.Create would truncate an existing
				// options.xml, though the folder was just created.
				XmlTextWriter xmlTextWriter = new XmlTextWriter(new FileStream(filePath + "\\options.xml", FileMode.Create), null);
				// With Indented formatting each nesting level is indented by 5 of the default
				// indent character, a space.
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.Indentation = 5;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("Options");
				xmlTextWriter.WriteStartElement("Version");
				xmlTextWriter.WriteString("1.0.0");
				xmlTextWriter.WriteEndElement();
				// MakeOptionNode receives the open writer while Options is the current element, so
				// every option entry it writes lands inside Options in call order.
				MakeOptionNode(xmlTextWriter, "PhysicalLayer", "RS232 , TCP", "TCP");
				MakeOptionNode(xmlTextWriter, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
				MakeOptionNode(xmlTextWriter, "COMPortName", "Serial Port  Name for Communication , if Blank Use COMPort Num", "");
				MakeOptionNode(xmlTextWriter, "BaudRate", "9600,19200,36400,52700,115200", "19200");
				MakeOptionNode(xmlTextWriter, "MasterAddress", "DNP3MasterAddress", "1");
				MakeOptionNode(xmlTextWriter, "SlaveAddress", "RTUDNP3Address", "3");
				MakeOptionNode(xmlTextWriter, "MasterIPAddress", "MasterIPAddress", "");
				MakeOptionNode(xmlTextWriter, "LocalIPAddress", "RTU IP Address", "127.0.0.1");
				MakeOptionNode(xmlTextWriter, "TCPIPPort", "TCPIPPort", "20000");
				MakeOptionNode(xmlTextWriter, "AppFrameSize", "AppFrameSize(Bytes)", "1900");
				MakeOptionNode(xmlTextWriter, "SBOTimeOut", "SBOTimeOut(Sec)", "10");
				MakeOptionNode(xmlTextWriter, "NoCommTimeout", "NoCommTimeout(Sec)", "60");
				MakeOptionNode(xmlTextWriter, "SendUnsolicitedAtStartup", "SendUnsolicitedAtStartup", "0");
				MakeOptionNode(xmlTextWriter, "UnsolicitedSendRetries", "UnsolicitedSendRetries", "3");
				MakeOptionNode(xmlTextWriter, "ConfirmationTimeout", "ConfirmationTimeout(Sec)", "30");
				MakeOptionNode(xmlTextWriter, "UseLocalTime", "1 = LocalTime , 0=UTC", "1");
				MakeOptionNode(xmlTextWriter, "DiagMode", "1 = Print DNP Frames , 0=Not Print DNP Frames", "0");
				MakeOptionNode(xmlTextWriter, "AIInUnsolicited", "1 = AI , FI , CNT are send in Unsolicited  , 0=Not Send ", "1");
				MakeOptionNode(xmlTextWriter, "DIVariation", "DNP3 Group 1  ,Variation 1 = Packed ,2 = with Flag", "2");
				MakeOptionNode(xmlTextWriter, "DIEventVariation", "DNP3 Group 2 , Variation 1 = Without Time ,2 = with Absolute Time , 3 = With relative Time", "2");
				MakeOptionNode(xmlTextWriter, "AIVariation", "DNP3 Group 30  ,Variation 1 = 32 Bit with Flag ,2 = 16 Bit with Flag ,3 = 32 Bit Without Flag ,4 = 16 Bit Without Flag", "2");
				MakeOptionNode(xmlTextWriter, "AIEventVariation", "DNP3 Group 32  ,Variation 1 = 32 Bit without Time ,2 = 16 Bit without Time ,3 = 32 Bit With time ,4 = 16 Bit With Time", "4");
				MakeOptionNode(xmlTextWriter, "FIVariation", "DNP3 Group 30  ,Variation 5 = 4 Bytes Float  ,6 = 8 Bytes Floats", "5");
				MakeOptionNode(xmlTextWriter, "FIEventVariation", "DNP3 Group 32  ,Variation 5 = 4 Bytes Float  ,6 = 8 Bytes Floats , 7 = 4 Bytes With time ,8= 8 Bytes with time", "7");
				MakeOptionNode(xmlTextWriter, "DPIVariation", "DNP3 Group 3  ,Variation 1 = Packed ,2 = with Flag", "2");
				MakeOptionNode(xmlTextWriter, "DPIEventVariation", "DNP3 Group 4 , Variation 1 = Without Time ,2 = with Absolute Time , 3 = With relative Time", "2");
				MakeOptionNode(xmlTextWriter, "CNTVariation", "DNP3 Group 20  ,Variation 1 = 32 Bit with Flag  ,2 = 16 Bit with Flag  ,5 = 32 Bit Without Flag  6= 16 Bit Without Flag ", "1");
				MakeOptionNode(xmlTextWriter, "CNTEventVariation", "DNP3 Group 22  ,Variation 1 = 32 Bit with Flag  ,2 = 16 Bit with Flag  ,5 = 32 Bit Without Flag  6= 16 Bit Without Flag ", "1");
				MakeOptionNode(xmlTextWriter, "CNTFVariation", "DNP3 Group 21  ,Variation 1 = 32 Bit with Flag  ,2 = 16 Bit with Flag  ,5 = 32 Bit Without Flag  6= 16 Bit Without Flag ", "1");
				MakeOptionNode(xmlTextWriter, "CNTEFVariation", "DNP3 Group 23  ,Variation 1 = 32 Bit with Flag  ,2 = 16 Bit with Flag  ,5 = 32 Bit Without Flag  6= 16 Bit Without Flag ", "1");
				MakeOptionNode(xmlTextWriter, "MaxEventNum", "MaxEventNum", "100");
				MakeOptionNode(xmlTextWriter, "ClockValidPeriod", "ClockValidPeriod", "60");
				MakeOptionNode(xmlTextWriter, "DLLAckConfirmation", "DLLAckConfirmation  0= Never ,1 = Always , 2 = Somtimes", "0");
				MakeOptionNode(xmlTextWriter, "DLLAckConfirmationTimeout", "DLLAckConfirmationTimeout 2000 msec", "2000");
				MakeOptionNode(xmlTextWriter, "CloseTripOperation", "CloseTripOperation 0 = Only Close on Event and Trip on Odd Address 1 = Close and Trip can be on any/same address", "0");
				// The caller-supplied instance value is stored as an ordinary option entry, placed
				// among the fixed defaults.
				MakeOptionNode(xmlTextWriter, "Instance", "Instance", pInstance);
				MakeOptionNode(xmlTextWriter, "PhysicalLayerScanTime", "PhysicalLayerScanTime", "100");
				MakeOptionNode(xmlTextWriter, "Class0Qualifire", "Class0Qualifire", "0x28");
				// Closes the Options root; any MakeOptionNode call placed after this line would
				// write outside the document element.
				xmlTextWriter.WriteEndElement();
				// Close flushes the writer and closes its FileStream before the variable is
				// reassigned, so options.xml is complete and released before the tags file is
				// opened.
				xmlTextWriter.Close();
				// The second file reuses the same writer settings; its root is OPCSrvTags rather
				// than Options.
				xmlTextWriter = new XmlTextWriter(new FileStream(filePath + "\\DNP3Tags.xml", FileMode.Create), null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.Indentation = 5;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("OPCSrvTags");
				xmlTextWriter.WriteStartElement("Version");
				xmlTextWriter.WriteString("1.0.0");
				xmlTextWriter.WriteEndElement();
				// MasterOnline is a SYS tag with Class 0 and Address 0. It is the only tag in this
				// file with Class 0; every other tag written here gets Class 1.
				xmlTextWriter.WriteStartElement("Tag");
				xmlTextWriter.WriteAttributeString("Name", "MasterOnline");
				xmlTextWriter.WriteAttributeString("Type", "SYS");
				xmlTextWriter.WriteAttributeString("Class", "0");
				xmlTextWriter.WriteAttributeString("Init", "0");
				xmlTextWriter.WriteAttributeString("Address", "0");
				xmlTextWriter.WriteAttributeString("Log", "0");
				xmlTextWriter.WriteEndElement();
				// RemoteLocal is the second SYS tag, at Address 1 with Class 1.
				xmlTextWriter.WriteStartElement("Tag");
				xmlTextWriter.WriteAttributeString("Name", "RemoteLocal");
				xmlTextWriter.WriteAttributeString("Type", "SYS");
				xmlTextWriter.WriteAttributeString("Class", "1");
				xmlTextWriter.WriteAttributeString("Init", "0");
				xmlTextWriter.WriteAttributeString("Address", "1");
				xmlTextWriter.WriteAttributeString("Log", "0");
				xmlTextWriter.WriteEndElement();
				// DI tags are numbered from 1: i = 0 gives Name DITag1, Address 1; i = 127 gives
				// DITag128, Address 128.
				for (int i = 0; i < 128; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "DI");
					xmlTextWriter.WriteAttributeString("Class", "1");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Address", (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// AI tags restart at Address 1, so an address is unique only together with its
				// Type; for example, DI and AI both use addresses 1 to 128.
				for (int i = 0; i < 128; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "AI");
					xmlTextWriter.WriteAttributeString("Class", "1");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Address", (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// FI tags are offset by 128 so their names and addresses continue after the AI
				// range: i = 0 gives FITag129 at Address 129, and i = 127 gives FITag256 at
				// Address 256.
				for (int i = 0; i < 128; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "FITag" + (i + 128 + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "FI");
					xmlTextWriter.WriteAttributeString("Class", "1");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Address", (i + 128 + 1).ToString());
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// 64 counter tags, CNTTag1 to CNTTag64, at addresses 1 to 64.
				for (int i = 0; i < 64; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "CNTTag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "CNT");
					xmlTextWriter.WriteAttributeString("Class", "1");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Address", (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// 64 DOB tags at addresses 1 to 64; these addresses overlap the DO and AO ranges
				// below, which are distinguished only by Type.
				for (int i = 0; i < 64; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "DOBTag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "DOB");
					xmlTextWriter.WriteAttributeString("Class", "1");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Address", (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// 32 AOB tags, AOBTag1 to AOBTag32, at addresses 1 to 32.
				for (int i = 0; i < 32; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "AOBTag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "AOB");
					xmlTextWriter.WriteAttributeString("Class", "1");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Address", (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// 32 DO tags at addresses 1 to 32, written in the same attribute order as every
				// other Tag in this file.
				for (int i = 0; i < 32; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "DO");
					xmlTextWriter.WriteAttributeString("Class", "1");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Address", (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// 32 AO tags at addresses 1 to 32; this is the last group before the root closes.
				for (int i = 0; i < 32; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "AO");
					xmlTextWriter.WriteAttributeString("Class", "1");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Address", (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// Closes OPCSrvTags, so every Tag element written above is a direct child of that
				// root.
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
				// The success message is reached only on the path that created the folder; the
				// return keeps the "defined before" message from also showing.
				MessageBox.Show("DNP3 Slave  Driver Template  Generated");
				return;
			}
			// Reached only when the folder already existed; no file is created or changed in that
			// case.
			MessageBox.Show(pDriverName + " is defined before");
		}
		/// <summary>
		/// Writes the ADS template. Its options.xml holds three fixed settings plus Instance, and
		/// ADSTags.xml contains only the version element, with no Tag entries.
		/// </summary>
		private void MakeBEC_ADS(string pDriverName, string pInstance)
		{
			// The folder path is built the same way as in the other generators, so driver names
			// share one namespace of subfolders.
			string filePath = utility.GetFilePath(this._LogicFullName) + pDriverName;
			// An existing folder stops the method before any file is written.
			if (!Directory.Exists(filePath))
			{
				Directory.CreateDirectory(filePath);
				// A null encoding gives UTF-8 output without an encoding attribute, as in the DNP3
				// writer.
				XmlTextWriter xmlTextWriter = new XmlTextWriter(new FileStream(filePath + "\\options.xml", FileMode.Create), null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.Indentation = 5;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("Options");
				xmlTextWriter.WriteStartElement("Version");
				xmlTextWriter.WriteString("1.0.0");
				xmlTextWriter.WriteEndElement();
				// The four MakeOptionNode calls run while Options is the open element, so their
				// entries are its children in this order.
				MakeOptionNode(xmlTextWriter, "txtNetID", "txtNetID", "203.0.113.1.1.1");
				MakeOptionNode(xmlTextWriter, "txtPLCPortNo", "txtPLCPortNo", "801");
				MakeOptionNode(xmlTextWriter, "TCWritePollTime", "TCWritePollTime", "50");
				// Instance carries the caller's pInstance, the only value here not fixed in code.
				MakeOptionNode(xmlTextWriter, "Instance", "Instance", pInstance);
				// Closes Options; Close then flushes options.xml before the variable is reused.
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
				// ADSTags.xml is opened only after options.xml is closed, so the two files are
				// never open at the same time.
				xmlTextWriter = new XmlTextWriter(new FileStream(filePath + "\\ADSTags.xml", FileMode.Create), null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.Indentation = 5;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("OPCSrvTags");
				xmlTextWriter.WriteStartElement("Version");
				xmlTextWriter.WriteString("1.0.0");
				xmlTextWriter.WriteEndElement();
				// Closing the root right after the version element leaves the tag list empty; any
				// tags must be added to this file later.
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
				MessageBox.Show("ADS Tag  Driver Template  Generated");
				return;
			}
			// Shown only when the driver folder was found already present.
			MessageBox.Show(pDriverName + " is defined before");
		}
		/// <summary>
		/// Writes the MQTT template. options.xml holds separate publish and subscribe settings plus
		/// Instance. MQTTTags.xml holds 66 Tag elements: 2 SYS tags and 16 each of DI, AI, DO and
		/// AO.
		/// </summary>
		private void MakeMQTT(string pDriverName, string pInstance)
		{
			// Same path rule as the other generators: GetFilePath output followed directly by the
			// driver name.
			string filePath = utility.GetFilePath(this._LogicFullName) + pDriverName;
			// The existence check makes generation one-shot per driver name; nothing is
			// overwritten.
			if (!Directory.Exists(filePath))
			{
				Directory.CreateDirectory(filePath);
				// Opened with FileMode.Create inside the folder created on the line above.
				XmlTextWriter xmlTextWriter = new XmlTextWriter(new FileStream(filePath + "\\options.xml", FileMode.Create), null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.Indentation = 5;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("Options");
				xmlTextWriter.WriteStartElement("Version");
				xmlTextWriter.WriteString("1.0.0");
				xmlTextWriter.WriteEndElement();
				// Publish options come first, then the Sub-prefixed subscribe options, then
				// OfflineSec, DiagMode, PubCyclicAtSec and Instance; MakeOptionNode writes them in
				// exactly this order.
				MakeOptionNode(xmlTextWriter, "TCPPort", "TCP Port", "8883");
				MakeOptionNode(xmlTextWriter, "BrokerIP", "BrokerIP", "192.168.1.144");
				MakeOptionNode(xmlTextWriter, "Topic", "Topic", "RTU1");
				MakeOptionNode(xmlTextWriter, "User", "User", "");
				MakeOptionNode(xmlTextWriter, "Password", "Password", "");
				MakeOptionNode(xmlTextWriter, "QOS", "Publish QOS = 0 , QOS = 1, QOS = 2", "0");
				MakeOptionNode(xmlTextWriter, "PubTagChangeOnly", "PubTagChangeOnly  = 0 , 1 = Publish  all tags at each pub ", "0");
				MakeOptionNode(xmlTextWriter, "PubJsonFormat", "1 = PubJsonFormat ,0 = Pub XML Format", "1");
				MakeOptionNode(xmlTextWriter, "SubEnable", "SubEnable  0 = Disable ,1 = Enable ", "1");
				MakeOptionNode(xmlTextWriter, "SubTCPPort", "Sub TCP Port", "8883");
				MakeOptionNode(xmlTextWriter, "SubBrokerIP", "SubBrokerIP", "192.168.1.144");
				MakeOptionNode(xmlTextWriter, "SubTopic", "SubTopic", "RTU1");
				MakeOptionNode(xmlTextWriter, "SubUser", "SubUser", "");
				MakeOptionNode(xmlTextWriter, "SubPassword", "SubPassword", "");
				MakeOptionNode(xmlTextWriter, "SubJsonFormat", "1 = SubJsonFormat ,0 = Sub XML Format", "1");
				MakeOptionNode(xmlTextWriter, "SubQOS", "Sub  QOS = 0 , QOS = 1, QOS = 2", "0");
				MakeOptionNode(xmlTextWriter, "OfflineSec", "OfflineSec", "180");
				MakeOptionNode(xmlTextWriter, "DiagMode", "1 = Show Debug Messages  , 0 = Disable ", "0");
				MakeOptionNode(xmlTextWriter, "PubCyclicAtSec", "Publish Data cyclic in sec , more than 60 sec will send exact on min , 0 = disable", "60");
				MakeOptionNode(xmlTextWriter, "Instance", "Instance", pInstance);
				// Ends Options; Close after it flushes and releases options.xml.
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
				// MQTTTags.xml uses the same OPCSrvTags root and writer settings as the other tag
				// files.
				xmlTextWriter = new XmlTextWriter(new FileStream(filePath + "\\MQTTTags.xml", FileMode.Create), null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.Indentation = 5;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("OPCSrvTags");
				xmlTextWriter.WriteStartElement("Version");
				xmlTextWriter.WriteString("1.0.0");
				xmlTextWriter.WriteEndElement();
				// Unlike the DNP3 tags, MQTT Tag elements carry only Name, Type, Init and Log,
				// with no Class or Address attributes.
				xmlTextWriter.WriteStartElement("Tag");
				xmlTextWriter.WriteAttributeString("Name", "SendByChange");
				xmlTextWriter.WriteAttributeString("Type", "SYS");
				xmlTextWriter.WriteAttributeString("Init", "0");
				xmlTextWriter.WriteAttributeString("Log", "0");
				xmlTextWriter.WriteEndElement();
				// CommOnline is the second of the two SYS tags.
				xmlTextWriter.WriteStartElement("Tag");
				xmlTextWriter.WriteAttributeString("Name", "CommOnline");
				xmlTextWriter.WriteAttributeString("Type", "SYS");
				xmlTextWriter.WriteAttributeString("Init", "0");
				xmlTextWriter.WriteAttributeString("Log", "0");
				xmlTextWriter.WriteEndElement();
				// Each of the four loops writes 16 tags numbered 1 to 16 within its own Type:
				// DITag1 to DITag16, then AITag, DOTag and AOTag in turn.
				for (int i = 0; i < 16; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "DI");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				for (int i = 0; i < 16; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "AI");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				for (int i = 0; i < 16; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "DO");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				for (int i = 0; i < 16; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "AO");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// Closes OPCSrvTags after the last AO tag, so all 66 tags sit under the root.
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
				// The return after the success message keeps the "defined before" message from
				// also being shown.
				MessageBox.Show("MQTT   Driver Template  Generated");
				return;
			}
			// Shown only if the folder existed before the call.
			MessageBox.Show(pDriverName + " is defined before");
		}
		/// <summary>
		/// Writes the IEC 61850 slave template. IEC61850STags.xml holds 89 Tag elements: 1 SYS, 16
		/// DI, 8 DPI, 16 FI, 32 DO and 16 QUALITY. Several of these are named with object paths
		/// rather than plain numbered names.
		/// </summary>
		private void MakeIEC61850Slave(string pDriverName, string pInstance)
		{
			// The path is built as in the other generators, so an IEC 61850 driver cannot reuse
			// the folder name of any other driver kind.
			string filePath = utility.GetFilePath(this._LogicFullName) + pDriverName;
			// An existing folder stops generation, leaving its files untouched.
			if (!Directory.Exists(filePath))
			{
				Directory.CreateDirectory(filePath);
				// UTF-8 output with no encoding attribute in the declaration, because the encoding
				// argument is null.
				XmlTextWriter xmlTextWriter = new XmlTextWriter(new FileStream(filePath + "\\options.xml", FileMode.Create), null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.Indentation = 5;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("Options");
				xmlTextWriter.WriteStartElement("Version");
				xmlTextWriter.WriteString("1.0.0");
				xmlTextWriter.WriteEndElement();
				// Option entries are written in call order inside the open Options element;
				// boolean-style options here take the text True or False rather than 1 or 0.
				MakeOptionNode(xmlTextWriter, "TCPPort", "TCP Port", "102");
				MakeOptionNode(xmlTextWriter, "APTitle", "AP Title", "1,1,1,999,1");
				MakeOptionNode(xmlTextWriter, "AEQualifier", "AE Qualifier", "12");
				MakeOptionNode(xmlTextWriter, "PSelector", "Presentation Address", "1");
				MakeOptionNode(xmlTextWriter, "SSelector", "Session Address", "1");
				MakeOptionNode(xmlTextWriter, "TSelector", "Transport Address", "1");
				MakeOptionNode(xmlTextWriter, "PassEnable", "Password Enable", "False");
				MakeOptionNode(xmlTextWriter, "MPassword", "Monitoring Password", "61850");
				MakeOptionNode(xmlTextWriter, "CPassword", "Control Password", "@61850");
				MakeOptionNode(xmlTextWriter, "ReportEnable", "Report Enable At Startup", "True");
				MakeOptionNode(xmlTextWriter, "GooseEnable", "Goose Enable At Startup", "False");
				MakeOptionNode(xmlTextWriter, "GooseInterfaceID", "eth0 , eth1,eth2", "eth0");
				MakeOptionNode(xmlTextWriter, "LoggingEnable", "Logging Enable", "False");
				MakeOptionNode(xmlTextWriter, "LoggingPath", "Path for logging Database inside RTU", "/home/IEC61850data/");
				MakeOptionNode(xmlTextWriter, "NoCommTimeout", "NoCommTimeout(Sec)", "60");
				MakeOptionNode(xmlTextWriter, "DiagMode", "1=Enable , 0=Disble", "0");
				// Instance is the only option taken from the caller.
				MakeOptionNode(xmlTextWriter, "Instance", "Instance", pInstance);
				// Ends Options; Close then flushes the file before the tags file is opened.
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
				// The tags file name differs from the other drivers: IEC61850STags.xml.
				xmlTextWriter = new XmlTextWriter(new FileStream(filePath + "\\IEC61850STags.xml", FileMode.Create), null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.Indentation = 5;
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("OPCSrvTags");
				xmlTextWriter.WriteStartElement("Version");
				xmlTextWriter.WriteString("1.0.0");
				xmlTextWriter.WriteEndElement();
				// MasterOnline is the single SYS tag in this file.
				xmlTextWriter.WriteStartElement("Tag");
				xmlTextWriter.WriteAttributeString("Name", "MasterOnline");
				xmlTextWriter.WriteAttributeString("Type", "SYS");
				xmlTextWriter.WriteAttributeString("Init", "0");
				xmlTextWriter.WriteAttributeString("Log", "0");
				xmlTextWriter.WriteEndElement();
				// Each iteration writes two DI tags for the same index, EnaOpn then EnaCls. For
				// example, i = 0 gives BayControllerCTRL/QA1CILO1.EnaOpn.stVal and
				// BayControllerCTRL/QA1CILO1.EnaCls.stVal, so 8 iterations give 16 tags.
				for (int i = 0; i < 8; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "BayControllerCTRL/QA1CILO" + (i + 1).ToString() + ".EnaOpn.stVal");
					xmlTextWriter.WriteAttributeString("Type", "DI");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "BayControllerCTRL/QA1CILO" + (i + 1).ToString() + ".EnaCls.stVal");
					xmlTextWriter.WriteAttributeString("Type", "DI");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// 8 DPI tags, from BayControllerCTRL/QA1CSWI1.Pos.stVal to QA1CSWI8.Pos.stVal, one
				// per index.
				for (int i = 0; i < 8; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "BayControllerCTRL/QA1CSWI" + (i + 1).ToString() + ".Pos.stVal");
					xmlTextWriter.WriteAttributeString("Type", "DPI");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// FI names are offset by 32: i = 0 gives FITag33 and i = 15 gives FITag48.
				for (int i = 0; i < 16; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "FITag" + (i + 32 + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "FI");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// 32 DO tags, DOTag1 to DOTag32, with plain numbered names.
				for (int i = 0; i < 32; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
					xmlTextWriter.WriteAttributeString("Type", "DO");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// Mirrors the first DI loop with the suffix .q instead of .stVal, so each EnaOpn
				// and EnaCls status tag has a matching QUALITY tag with the same index.
				for (int i = 0; i < 8; i++)
				{
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "BayControllerCTRL/QA1CILO" + (i + 1).ToString() + ".EnaOpn.q");
					xmlTextWriter.WriteAttributeString("Type", "QUALITY");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
					xmlTextWriter.WriteStartElement("Tag");
					xmlTextWriter.WriteAttributeString("Name", "BayControllerCTRL/QA1CILO" + (i + 1).ToString() + ".EnaCls.q");
					xmlTextWriter.WriteAttributeString("Type", "QUALITY");
					xmlTextWriter.WriteAttributeString("Init", "0");
					xmlTextWriter.WriteAttributeString("Log", "0");
					xmlTextWriter.WriteEndElement();
				}
				// Closes OPCSrvTags; Close then flushes and releases IEC61850STags.xml.
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
				MessageBox.Show("IEC61850 Slave  Driver Template  Generated");
				return;
			}
			// Reached only when the folder already existed; no file is written.
			MessageBox.Show(pDriverName + " is defined before");
		}
	}
}
