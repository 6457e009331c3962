/*
 * Creates a folder and starter XML files for a new field-bus driver, and records the driver in the
 * form's driver list. The click handler checks that a type and a name are given and that no folder
 * of that name exists. It then calls the Make method chosen by the driver type text, which creates
 * the folder and writes its option and tag files, and appends a DrvStruct to _DrvList. On load,
 * the IDE type read from the startup options.xml sets the version flags, and those flags and
 * _TargetType decide which driver types the combo box offers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.Management;

namespace VSFBEditor
{
    public partial class FrmNewDrivercs : System.Windows.Forms.Form
    {
        #region " FildBusWrite "

        /// <summary>
        /// Creates the Modbus slave template: an options.xml with the serial, TCP and timing
        /// settings, and a ModbusTags.xml with one system tag and blocks of DI, AI, DO and AO tags.
        /// The folder is created before any file is written. If a folder of that name already
        /// exists, nothing is created or overwritten and only a message is shown.
        /// </summary>
        private void MakeModbusSlave(string pDriverName, string pInstance)
        {

            // The driver folder is named after pDriverName and placed under the path that
            // utility.GetFilePath derives from _LogicFullName. The Make methods shown here all
            // build their target path the same way.
            string mPath = utility.GetFilePath(_LogicFullName) + pDriverName;

            // The folder's existence is the only duplicate test at this level, so a name that
            // already exists never reaches the writers below, and no file in it gets replaced.
            if (!System.IO.Directory.Exists(mPath))
            {
                System.IO.Directory.CreateDirectory(mPath);

                // FileMode.Create would truncate an existing file, but here the folder was just
                // created, so the file is new. With a null encoding, XmlTextWriter writes UTF-8
                // and leaves the encoding attribute out of the XML declaration.
                XmlTextWriter wr = new XmlTextWriter(new System.IO.FileStream(mPath + "\\options.xml", System.IO.FileMode.Create), null);

                //// ''''''ایجاد فایل کانفیگ  درایور
                wr.Formatting = Formatting.Indented;
                // Indented output with five spaces per level keeps the generated file easy to read
                // and edit by hand.
                wr.Indentation = 5;
                wr.WriteStartDocument();

                // Options is the root element, and each option node below becomes one of its
                // children. The root is closed by the WriteEndElement after the last option.
                wr.WriteStartElement("Options");


                wr.WriteStartElement("Version");
                wr.WriteString("1.0.0");
                wr.WriteEndElement();

                // In each MakeOptionNode call, the second argument is the option name and the last
                // is the value the template starts with. For example, PhysicalLayer starts as
                // RS232 and Protocol starts as RTU.
                MakeOptionNode(wr, "PhysicalLayer", "RS232 , RS485 , RS422 ,TCP", "RS232");
                MakeOptionNode(wr, "Protocol", "RTU,ASCII", "RTU");
                MakeOptionNode(wr, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
                MakeOptionNode(wr, "COMPortName", "Serial Port  Name for Communication , if Blank Use COMPort Num", "");
                MakeOptionNode(wr, "BaudRate", "9600,19200,36400,52700,115200", "9600");
                MakeOptionNode(wr, "DataBit", "7,8", "8");
                MakeOptionNode(wr, "StopBit", "1,2", "1");
                MakeOptionNode(wr, "Parity", "None,Even,Odd", "None");
                MakeOptionNode(wr, "SlaveAddress", "SlaveAddress", "3");
                MakeOptionNode(wr, "FlowControl", "NO_FLOW_CONTROL,HW_FLOW_CONTROL,SW_FLOW_CONTROL", "NO_FLOW_CONTROL");
                MakeOptionNode(wr, "PhysicalLayerScanTime", "PhysicalLayerScanTime", "100");
                // Instance is the only option taken from the form rather than fixed. It gets the
                // text of ComboInstance, which is set to "1" whenever the driver type changes.
                MakeOptionNode(wr, "Instance", "Instance", pInstance);
                MakeOptionNode(wr, "TCPPort", "TCPPort", "502");
                MakeOptionNode(wr, "ShiftAddress", "ShiftAddress", "0");
                MakeOptionNode(wr, "TimeOut", "TimeOut", "20");
                MakeOptionNode(wr, "DiagMode", "DiagMode", "0");
                wr.WriteEndElement();

                wr.Close();

                // The second writer reuses the variable only after the first one is closed. The
                // first file is therefore flushed and released before the tag file is opened.
                wr = new XmlTextWriter(new System.IO.FileStream(mPath + "\\ModbusTags.xml", System.IO.FileMode.Create), null);
                //// ''''''ایجاد فایل کانفیگ  درایور
                wr.Formatting = Formatting.Indented;
                wr.Indentation = 5;
                wr.WriteStartDocument();

                // The tag file's root is OPCSrvTags. Every Tag element carries the attributes
                // Name, Type, Init, Address and Log.
                wr.WriteStartElement("OPCSrvTags");


                wr.WriteStartElement("Version");
                wr.WriteString("1.0.0");
                wr.WriteEndElement();

                // MasterOnline is a single SYS-type tag at address 0. It is written ahead of the
                // numbered I/O tags.
                wr.WriteStartElement("Tag");
                wr.WriteAttributeString("Name", "MasterOnline");
                wr.WriteAttributeString("Type", "SYS");
                wr.WriteAttributeString("Init", "0");
                wr.WriteAttributeString("Address", "0");
                wr.WriteAttributeString("Log", "0");
                wr.WriteEndElement();

                // Writes 64 DI tags, DITag0 through DITag63, with addresses 0 to 63. Each name's
                // number equals its address.
                for (int iii = 0; iii < 64; iii++)
                {
                    wr.WriteStartElement("Tag");
                    wr.WriteAttributeString("Name", "DITag" + iii.ToString());
                    wr.WriteAttributeString("Type", "DI");
                    wr.WriteAttributeString("Init", "0");
                    wr.WriteAttributeString("Address", iii.ToString());
                    wr.WriteAttributeString("Log", "0");
                    wr.WriteEndElement();
                }

                // The AI addresses start again at 0, so AITag5 and DITag5 both have address 5. The
                // tag Type is what tells them apart.
                for (int iii = 0; iii < 64; iii++)
                {
                    wr.WriteStartElement("Tag");
                    wr.WriteAttributeString("Name", "AITag" + iii.ToString());
                    wr.WriteAttributeString("Type", "AI");
                    wr.WriteAttributeString("Init", "0");
                    wr.WriteAttributeString("Address", iii.ToString());
                    wr.WriteAttributeString("Log", "0");
                    wr.WriteEndElement();
                }

                // DO and AO blocks hold 32 tags each. Together with the 64 DI, 64 AI and the
                // MasterOnline tag, the file has 1 + 64 + 64 + 32 + 32 = 193 Tag elements.
                for (int iii = 0; iii < 32; iii++)
                {
                    wr.WriteStartElement("Tag");
                    wr.WriteAttributeString("Name", "DOTag" + iii.ToString());
                    wr.WriteAttributeString("Type", "DO");
                    wr.WriteAttributeString("Init", "0");
                    wr.WriteAttributeString("Address", iii.ToString());
                    wr.WriteAttributeString("Log", "0");
                    wr.WriteEndElement();
                }

                for (int iii = 0; iii < 32; iii++)
                {
                    wr.WriteStartElement("Tag");
                    wr.WriteAttributeString("Name", "AOTag" + iii.ToString());
                    wr.WriteAttributeString("Type", "AO");
                    wr.WriteAttributeString("Init", "0");
                    wr.WriteAttributeString("Address", iii.ToString());
                    wr.WriteAttributeString("Log", "0");
                    wr.WriteEndElement();
                }

                // Closes the OPCSrvTags root. Close on the next line then ends the document and
                // closes the file stream.
                wr.WriteEndElement();

                wr.Close();
                // The confirmation appears only after both files are closed, so by the time the
                // user sees it the files are complete on disk.
                MessageBox.Show("Modbus  Slave  Driver Template  Generated");

            }
            else
            {
                // This branch runs only when the folder already exists. The click handler refuses
                // a taken name before calling a Make method, so that call path never reaches it.
                MessageBox.Show(pDriverName + " is defined before");
            }
        }

        /// <summary>
        /// Creates an OPC client folder holding an OPCTags.xml with only a VISIONOPCXML root and
        /// its Version element. No tags or options file are written, so the folder starts with that
        /// single file.
        /// </summary>
        private void MakeOPCClient(string pDriverName, string pInstance)
        {

            string mPath = utility.GetFilePath(_LogicFullName) + pDriverName;

            if (!System.IO.Directory.Exists(mPath))
            {
                System.IO.Directory.CreateDirectory(mPath);

                XmlTextWriter wr = new XmlTextWriter(new System.IO.FileStream(mPath + "\\OPCTags.xml", System.IO.FileMode.Create), null);

                //// ''''''ایجاد فایل کانفیگ  درایور
                wr.Formatting = Formatting.Indented;
                wr.Indentation = 5;
                wr.WriteStartDocument();

                // The root here is VISIONOPCXML rather than the OPCSrvTags used by the Modbus
                // slave and pbsSDK tag files.
                wr.WriteStartElement("VISIONOPCXML");


                wr.WriteStartElement("Version");
                wr.WriteString("1.0.0");
                wr.WriteEndElement();

                wr.WriteEndElement();

                wr.Close();

                // As in the other Make methods, the message is shown after Close, so the file is
                // complete when it appears.
                MessageBox.Show("OPC Client  Driver Template  Generated");

            }
            else
            {
                MessageBox.Show(pDriverName + " is defined before");
            }
        }

        /// <summary>
        /// Creates the pbsACS template. It writes an options.xml of serial, TCP and RFID settings
        /// without a Version element, and an RFIDDevices.xml describing one device with 16 tags.
        /// </summary>
        private void MakepbsACS(string pDriverName, string pInstance)
        {

            string mPath = utility.GetFilePath(_LogicFullName) + pDriverName;

            if (!System.IO.Directory.Exists(mPath))
            {
                System.IO.Directory.CreateDirectory(mPath);

                XmlTextWriter wr = new XmlTextWriter(new System.IO.FileStream(mPath + "\\options.xml", System.IO.FileMode.Create), null);

                //// ''''''ایجاد فایل کانفیگ  درایور
                wr.Formatting = Formatting.Indented;
                wr.Indentation = 5;
                wr.WriteStartDocument();

                wr.WriteStartElement("Options");

           
                // This option set is smaller than the Modbus slave one. It has no Protocol,
                // SlaveAddress, FlowControl, TimeOut or DiagMode, but adds RFIDType with a
                // starting value of RFM130.
                MakeOptionNode(wr, "PhysicalLayer", "RS232 , RS485 , RS422 ,TCP", "RS232");
                MakeOptionNode(wr, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
                MakeOptionNode(wr, "BaudRate", "9600,19200,36400,52700,115200", "9600");
                MakeOptionNode(wr, "DataBit", "7,8", "8");
                MakeOptionNode(wr, "StopBit", "1,2", "1");
                MakeOptionNode(wr, "Parity", "None,Even,Odd", "None");
                MakeOptionNode(wr, "PhysicalLayerScanTime", "PhysicalLayerScanTime", "100");
                MakeOptionNode(wr, "Instance", "Instance", pInstance);
                MakeOptionNode(wr, "TCPPort", "TCPPort", "502");
                MakeOptionNode(wr, "RFIDType", "RFIDType", "RFM130");
                wr.WriteEndElement();

                wr.Close();
                // The device file has a nested structure of Devices, then Device, then RFIDTags,
                // then Tag. It uses no Version element and no Init or Log attributes.
                wr = new XmlTextWriter(new System.IO.FileStream(mPath + "\\RFIDDevices.xml", System.IO.FileMode.Create), null);
                //// ''''''ایجاد فایل تگ  درایور
                wr.Formatting = Formatting.Indented;
                wr.Indentation = 5;
                wr.WriteStartDocument();

                // The single Device element starts as RFID1 with address 0. Its attributes must be
                // written before its first child element is started.
                wr.WriteStartElement("Devices");
                wr.WriteStartElement("Device");
                wr.WriteAttributeString("Name", "RFID1");
                wr.WriteAttributeString("Address", "0");
                // RFIDTags is a child of the Device element, so the tag list belongs to that one
                // device.
                wr.WriteStartElement("RFIDTags");

                // Writes 16 tags of type long.
                for (int iii = 0; iii < 16; iii++)
                {
                    wr.WriteStartElement("Tag");
                    // Names count from 1 while addresses count from 0, so TAG1 has address 0 and
                    // TAG16 has address 15.
                    wr.WriteAttributeString("Name", "TAG" + (iii + 1).ToString());
                    wr.WriteAttributeString("Type", "long");
                    wr.WriteAttributeString("Address", iii.ToString());
                    wr.WriteEndElement();
                }
                wr.WriteEndElement();
                // The two WriteEndElement calls close RFIDTags and then Device. The Devices root
                // is still open at this point and is ended when Close runs on the next line, since
                // Close ends any open elements.
                wr.WriteEndElement();

                wr.Close();

                MessageBox.Show("pbsACS  Driver Template  Generated");

            }
            else
            {
                MessageBox.Show(pDriverName + " is defined before");
            }
        }

        /// <summary>
        /// Creates the pbsSDK template: an options.xml naming the controller-side driver folder and
        /// library, plus five parameters, and a pbsSDKTags.xml with eight tags.
        /// </summary>
        private void MakepbsSDK(string pDriverName, string pInstance)
        {

            string mPath = utility.GetFilePath(_LogicFullName) + pDriverName;

            if (!System.IO.Directory.Exists(mPath))
            {
                System.IO.Directory.CreateDirectory(mPath);

                XmlTextWriter wr = new XmlTextWriter(new System.IO.FileStream(mPath + "\\options.xml", System.IO.FileMode.Create), null);
                //// ''''''ایجاد فایل کانفیگ  درایور
                wr.Formatting = Formatting.Indented;
                wr.Indentation = 5;
                wr.WriteStartDocument();

                wr.WriteStartElement("Options");

                wr.WriteStartElement("Version");
                wr.WriteString("1.0.0");
                wr.WriteEndElement();

                // DriverDirName and DriverLibName start as pbsSDK1 and pbsSDKLib1. Their
                // descriptions refer to names inside the controller.
                MakeOptionNode(wr, "DriverDirName", "Driver Directory name  Inside Controller", "pbsSDK1");
                MakeOptionNode(wr, "DriverLibName", "Name of Driver Library inside controller", "pbsSDKLib1");
                MakeOptionNode(wr, "Instance", "Instance", pInstance);
                // The five parameters use MakeOptionParam rather than MakeOptionNode. Param1
                // through Param5 start with the values 1 through 5.
                MakeOptionParam(wr, "Param1", "Param1", "1");
                MakeOptionParam(wr, "Param2", "Param2", "2");
                MakeOptionParam(wr, "Param3", "Param3", "3");
                MakeOptionParam(wr, "Param4", "Param4", "4");
                MakeOptionParam(wr, "Param5", "Param5", "5");
                wr.WriteEndElement();

                wr.Close();

                // The tag file uses the same OPCSrvTags root and Version element as the Modbus
                // slave tag file.
                wr = new XmlTextWriter(new System.IO.FileStream(mPath + "\\pbsSDKTags.xml", System.IO.FileMode.Create), null);
                //// ''''''ایجاد فایل تگ  درایور
                wr.Formatting = Formatting.Indented;
                wr.Indentation = 5;
                wr.WriteStartDocument();

                wr.WriteStartElement("OPCSrvTags");

                wr.WriteStartElement("Version");
                wr.WriteString("1.0.0");
                wr.WriteEndElement();

                // Writes Tag1 through Tag8. Unlike the Modbus and RFID tags, these carry no Type
                // attribute.
                for (int iii = 0; iii < 8; iii++)
                {
                    wr.WriteStartElement("Tag");
                    // Both name and address count from 1 here, so Tag1 has address 1 and Tag8 has
                    // address 8.
                    wr.WriteAttributeString("Name", "Tag" + (iii + 1).ToString());
                    wr.WriteAttributeString("Init", "0");
                    wr.WriteAttributeString("Address", (iii + 1).ToString());
                    wr.WriteEndElement();
                }

                wr.WriteEndElement();

                wr.Close();

                MessageBox.Show("pbsSDK  Driver Template  Generated");

            }
            else
            {
                MessageBox.Show(pDriverName + " is defined before");
            }
        }

        /// <summary>
        /// Handles the create button. When either the driver type or the name is empty it does
        /// nothing. Otherwise it creates the driver folder through the matching Make method and
        /// adds the new entry to _DrvList.
        /// </summary>
        private void BtnMakeDriver_Click(object sender, EventArgs e)
        {
            // Both texts must be non-empty. A whitespace-only name is not empty, so it passes this
            // test.
            if (ComboDriverType.Text != "" && txtDriverName.Text != "")
            {
                // A taken name is refused before any Make method runs, so it adds no entry.
                if (System.IO.Directory.Exists(utility.GetFilePath(_LogicFullName) + txtDriverName.Text))
                {
                    MessageBox.Show(txtDriverName.Text + " is defined before");
                    return;
                }
                // The match is by exact, case-sensitive text. A type typed into the combo that
                // matches no case, such as a lowercase spelling, creates nothing and adds nothing
                // to _DrvList.
                switch (ComboDriverType.Text)
                {
                    case "MQTT":
                        MakeMQTT(this.txtDriverName.Text, this.ComboInstance.Text);
                        // Every case builds its DrvStruct the same way: enabled, named after the
                        // text box, with a path that is a backslash followed by the name, and a
                        // type equal to the case label. For a name Drv1, the path becomes \Drv1.
                        var MQTT = new DrvStruct();
                        MQTT.Enable = true;
                        MQTT.Name = txtDriverName.Text;
                        // The entry is added after the Make call returns. If that call throws, for
                        // example because the folder cannot be created, the entry is not added.
                        MQTT.Path = "\\" + txtDriverName.Text;
                        MQTT.Type = "MQTT";
                        _DrvList.Add(MQTT);
                        break;
                    case "IEC61850Slave":
                        MakeIEC61850Slave(this.txtDriverName.Text, this.ComboInstance.Text);
                        var IEC61850Slave = new DrvStruct();
                        IEC61850Slave.Enable = true;
                        IEC61850Slave.Name = txtDriverName.Text;
                        IEC61850Slave.Path = "\\" + txtDriverName.Text;
                        IEC61850Slave.Type = "IEC61850Slave";
                        _DrvList.Add(IEC61850Slave);
                        break;
                    case "SQLite":
                        MakeSQLite(this.txtDriverName.Text, this.ComboInstance.Text);
                        var SQLite = new DrvStruct();
                        SQLite.Enable = true;
                        SQLite.Name = txtDriverName.Text;
                        SQLite.Path = "\\" + txtDriverName.Text;
                        SQLite.Type = "SQLite";
                        _DrvList.Add(SQLite);
                        break;
                    case "OPCUaServer":
                        MakeOPCUaSrv(this.txtDriverName.Text, this.ComboInstance.Text);
                        var OPCUaServer = new DrvStruct();
                        OPCUaServer.Enable = true;
                        OPCUaServer.Name = txtDriverName.Text;
                        OPCUaServer.Path = "\\" + txtDriverName.Text;
                        OPCUaServer.Type = "OPCUaServer";
                        _DrvList.Add(OPCUaServer);
                        break;
                    case "OPCUaClient":
                        MakeOPCUaClient(this.txtDriverName.Text, this.ComboInstance.Text);
                        var OPCUaClient = new DrvStruct();
                        OPCUaClient.Enable = true;
                        OPCUaClient.Name = txtDriverName.Text;
                        OPCUaClient.Path = "\\" + txtDriverName.Text;
                        OPCUaClient.Type = "OPCUaClient";
                        _DrvList.Add(OPCUaClient);
                        break;
                    case "SDPClient":
                        MakeSDPClient(this.txtDriverName.Text, this.ComboInstance.Text);
                        var SDPClient = new DrvStruct();
                        SDPClient.Enable = true;
                        SDPClient.Name = txtDriverName.Text;
                        SDPClient.Path = "\\" + txtDriverName.Text;
                        SDPClient.Type = "SDPClient";
                        _DrvList.Add(SDPClient);
                        break;
                    case "AmsQEP":
                        MakeQEPClient(this.txtDriverName.Text, this.ComboInstance.Text);
                        var AmsQEP = new DrvStruct();
                        AmsQEP.Enable = true;
                        AmsQEP.Name = txtDriverName.Text;
                        AmsQEP.Path = "\\" + txtDriverName.Text;
                        AmsQEP.Type = "AmsQEP";
                        _DrvList.Add(AmsQEP);
                        break;
                    case "Dnp4GClient":
                        MakeDnp4Glient(this.txtDriverName.Text, this.ComboInstance.Text);
                        var Dnp4GClient = new DrvStruct();
                        Dnp4GClient.Enable = true;
                        Dnp4GClient.Name = txtDriverName.Text;
                        Dnp4GClient.Path = "\\" + txtDriverName.Text ;
                        Dnp4GClient.Type = "Dnp4GClient";
                        _DrvList.Add(Dnp4GClient);
                        break;
                    case "GSPClient":
                        MakeGSPClient(this.txtDriverName.Text, this.ComboInstance.Text);
                        var GSPClient = new DrvStruct();
                        GSPClient.Enable = true;
                        GSPClient.Name = txtDriverName.Text;
                        GSPClient.Path = "\\" + txtDriverName.Text;
                        GSPClient.Type = "GSPClient";
                        _DrvList.Add(GSPClient);
                        break;

                    case "pbsSOA":
                        MakeSOASlave(this.txtDriverName.Text, this.ComboInstance.Text);
                        var pbsSOA = new DrvStruct();
                        pbsSOA.Enable = true;
                        pbsSOA.Name = txtDriverName.Text;
                        pbsSOA.Path = "\\" + txtDriverName.Text;
                        pbsSOA.Type = "pbsSOA";
                        _DrvList.Add(pbsSOA);
                        break;
                    case "S7ConnectClient":
                        MakeS7ConnectClient(this.txtDriverName.Text, this.ComboInstance.Text);
                        var S7ConnectClient = new DrvStruct();
                        S7ConnectClient.Enable = true;
                        S7ConnectClient.Name = txtDriverName.Text;
                        S7ConnectClient.Path = "\\" + txtDriverName.Text;
                        S7ConnectClient.Type = "S7ConnectClient";
                        _DrvList.Add(S7ConnectClient);
                        break;
                    case "IEC103Master":
                        MakeIEC103Master(this.txtDriverName.Text, this.ComboInstance.Text);
                        var IEC103Master = new DrvStruct();
                        IEC103Master.Enable = true;
                        IEC103Master.Name = txtDriverName.Text;
                        IEC103Master.Path = "\\" + txtDriverName.Text;
                        IEC103Master.Type = "IEC103Master";
                        _DrvList.Add(IEC103Master);
                        break;
                    case "ADAM4000":
                        MakeADAM4000(this.txtDriverName.Text, this.ComboInstance.Text);
                        var AdamDrv = new DrvStruct();
                        AdamDrv.Enable = true;
                        AdamDrv.Name = txtDriverName.Text;
                        AdamDrv.Path = "\\" + txtDriverName.Text;
                        AdamDrv.Type = "ADAM4000";
                        _DrvList.Add(AdamDrv);
                        break;
                    case "ModbusMaster":
                        MakeModbusMaster(this.txtDriverName.Text, this.ComboInstance.Text);
                        var ModbusMasterDrv = new DrvStruct();
                        ModbusMasterDrv.Enable = true;
                        ModbusMasterDrv.Name = txtDriverName.Text;
                        ModbusMasterDrv.Path = "\\" + txtDriverName.Text;
                        ModbusMasterDrv.Type = "ModbusMaster";
                        _DrvList.Add(ModbusMasterDrv);
                        break;
                    case "pbsCANMaster":
                        MakeCANMaster(this.txtDriverName.Text, this.ComboInstance.Text);
                        var pbsCANMasterDrv = new DrvStruct();
                        pbsCANMasterDrv.Enable = true;
                        pbsCANMasterDrv.Name = txtDriverName.Text;
                        pbsCANMasterDrv.Path = "\\" + txtDriverName.Text;
                        pbsCANMasterDrv.Type = "pbsCANMaster";
                        _DrvList.Add(pbsCANMasterDrv);
                        break;
                    case "DNP3Master":
                        MakeDNPMaster(this.txtDriverName.Text, this.ComboInstance.Text);
                        var DNP3MasterDrv = new DrvStruct();
                        DNP3MasterDrv.Enable = true;
                        DNP3MasterDrv.Name = txtDriverName.Text;
                        DNP3MasterDrv.Path = "\\" + txtDriverName.Text;
                        DNP3MasterDrv.Type = "DNP3Master";
                        _DrvList.Add(DNP3MasterDrv);
                        break;
                    case "IEC8705Master":
                        MakeIEC8705Master(this.txtDriverName.Text, this.ComboInstance.Text);
                        var IEC8705MasterDrv = new DrvStruct();
                        IEC8705MasterDrv.Enable = true;
                        IEC8705MasterDrv.Name = txtDriverName.Text;
                        IEC8705MasterDrv.Path = "\\" + txtDriverName.Text;
                        IEC8705MasterDrv.Type = "IEC8705Master";
                        _DrvList.Add(IEC8705MasterDrv);
                        break;
                    case "IEC8705Slave":
                        MakeIEC8705Slave(this.txtDriverName.Text, this.ComboInstance.Text);
                        var IEC8705SlaveDrv = new DrvStruct();
                        IEC8705SlaveDrv.Enable = true;
                        IEC8705SlaveDrv.Name = txtDriverName.Text;
                        IEC8705SlaveDrv.Path = "\\" + txtDriverName.Text;
                        IEC8705SlaveDrv.Type = "IEC8705Slave";
                        _DrvList.Add(IEC8705SlaveDrv);
                        break;
                    case "DNP3Slave":
                        MakeDNP3Slave(this.txtDriverName.Text, this.ComboInstance.Text);
                        var DNP3SlaveDrv = new DrvStruct();
                        DNP3SlaveDrv.Enable = true;
                        DNP3SlaveDrv.Name = txtDriverName.Text;
                        DNP3SlaveDrv.Path = "\\" + txtDriverName.Text;
                        DNP3SlaveDrv.Type = "DNP3Slave";
                        _DrvList.Add(DNP3SlaveDrv);
                        break;
                    case "BEC_ADS":
                        MakeBEC_ADS(this.txtDriverName.Text, this.ComboInstance.Text);
                        var BEC_ADSDrv = new DrvStruct();
                        BEC_ADSDrv.Enable = true;
                        BEC_ADSDrv.Name = txtDriverName.Text;
                        BEC_ADSDrv.Path = "\\" + txtDriverName.Text;
                        BEC_ADSDrv.Type = "BEC_ADS";
                        _DrvList.Add(BEC_ADSDrv);
                        break;
                    case "DRGSlave":
                        MakeDRGSlave(this.txtDriverName.Text, this.ComboInstance.Text);
                        var DRGSlaveDrv = new DrvStruct();
                        DRGSlaveDrv.Enable = true;
                        DRGSlaveDrv.Name = txtDriverName.Text;
                        DRGSlaveDrv.Path = "\\" + txtDriverName.Text;
                        DRGSlaveDrv.Type = "DRGSlave";
                        _DrvList.Add(DRGSlaveDrv);
                        break;

                    case "ModbusSlave":
                        MakeModbusSlave(this.txtDriverName.Text, this.ComboInstance.Text);
                        var ModbusSlaveDrv = new DrvStruct();
                        ModbusSlaveDrv.Enable = true;
                        ModbusSlaveDrv.Name = txtDriverName.Text;
                        ModbusSlaveDrv.Path = "\\" + txtDriverName.Text;
                        ModbusSlaveDrv.Type = "ModbusSlave";
                        _DrvList.Add(ModbusSlaveDrv);
                        break;
                    case "OPCClient":
                        MakeOPCClient(this.txtDriverName.Text, this.ComboInstance.Text);
                        var OPCClientDrv = new DrvStruct();
                        OPCClientDrv.Enable = true;
                        OPCClientDrv.Name = txtDriverName.Text;
                        OPCClientDrv.Path = "\\" + txtDriverName.Text;
                        OPCClientDrv.Type = "OPCClient";
                        _DrvList.Add(OPCClientDrv);
                        break;
                    case "LOCAL_IO":

                        // Local I/O is created only when _TargetType equals one of these model
                        // strings exactly. For any other target, including Linux, no folder is
                        // made and nothing is added to the list.
                        if (
                            _TargetType == "CRM455"|| 
                            _TargetType == "APAX-5522LX" || 
                            _TargetType == "MFM560" ||
                            _TargetType == "UNO-1110" ||
                            _TargetType == "UNO-1110LX" ||
                            _TargetType == "ADAM-3600" ||
                            _TargetType == "UNO-1019" ||
                            _TargetType == "UNO-1140" ||
                            _TargetType == "APAX-5620" ||
                            _TargetType == "APAX-5522LXR" ||
                            _TargetType == "AMS-RTU100" ||
                            _TargetType == "AMS-MDL1000" ||
                            _TargetType == "AMS-IDL2000" ||
                            _TargetType == "AMS-R4000-RTU" ||
                            _TargetType == "AMS-R4000-GW" ||
                            _TargetType == "PBS-2008RTU" ||
                            _TargetType == "PBS-2008RTUP" ||
                            _TargetType == "IA-240" ||
                            _TargetType == "UNO-1252G" ||
                            _TargetType == "AMS-R4009-GW" ||
                            _TargetType == "UNO-220" ||
                            _TargetType == "MRT" ||
                            _TargetType == "WP5147" ||
                            _TargetType == "WP5238" ||
                            _TargetType == "iRTU2020" ||
                            _TargetType == "MRTR" ||
                            _TargetType == "UNO-220" ||
                            _TargetType == "PBS-2020-GW" ||
                            _TargetType == "Durban-100"||
                            _TargetType == "ARK-2020-RTU"||
                            _TargetType == "MPC453")
                        {
                            // On a supported target, the handling from here on matches every other
                            // case: the folder is made first and then the entry is added to the
                            // list.
                            MakeLocalIO(this.txtDriverName.Text, this.ComboInstance.Text);
                            var LOCAL_IOdrv = new DrvStruct();
                            LOCAL_IOdrv.Enable = true;
                            LOCAL_IOdrv.Name = txtDriverName.Text;
                            LOCAL_IOdrv.Path = "\\" + txtDriverName.Text;
                            LOCAL_IOdrv.Type = "LOCAL_IO";
                            _DrvList.Add(LOCAL_IOdrv);
                        }
                        else
                        {

                            // For an unsupported target, only this message is shown, and _DrvList
                            // is left unchanged.
                            MessageBox.Show("No Local_IO for " + this._TargetType);
                        }
                        break;
                    case "pbsSDK":
                        MakepbsSDK(this.txtDriverName.Text, this.ComboInstance.Text);
                        var pbsSDK = new DrvStruct();
                        pbsSDK.Enable = true;
                        pbsSDK.Name = txtDriverName.Text;
                        pbsSDK.Path = "\\" + txtDriverName.Text;
                        pbsSDK.Type = "pbsSDK";
                        _DrvList.Add(pbsSDK);
                        break;
                    case "pbsACS":
                        MakepbsACS(this.txtDriverName.Text, this.ComboInstance.Text);
                        var pbsACS = new DrvStruct();
                        pbsACS.Enable = true;
                        pbsACS.Name = txtDriverName.Text;
                        pbsACS.Path = "\\" + txtDriverName.Text;
                        pbsACS.Type = "pbsACS";
                        _DrvList.Add(pbsACS);
                        break;
                }
            }

        }

        /// <summary>
        /// Sets the version flags from the IDE type string. All flags are cleared first and
        /// _PublicVersion starts as true. A value that matches none of the four strings leaves only
        /// the public version set.
        /// </summary>
        private void SetIDEType(string pIDE)
        {
            // Resetting every flag first keeps values from an earlier call from carrying over.
            // Because the four strings differ, at most one specific flag ends up true.
            this._BecVersion = false;
            this._RennetixVersion = false;
            this._TakinVersion = false;
            this._AMSVersion = false;
            _PublicVersion = true;
            // Each comparison uses == on strings, so it is exact and case-sensitive. A GUID in any
            // other case or format leaves _PublicVersion true.
            if (pIDE == "12D1D59A-DA09-4b1a-97CE-A3B802905192")
            {
                _RennetixVersion = true;
                _PublicVersion = false;
            }
            if (pIDE == "5D796853-B131-4d20-8570-8BFF01210A44")
            {
                _AMSVersion = true;
                _PublicVersion = false;
            }
            if (pIDE == "851CF225-EAEB-4cfe-B418-887E44507BA6")
            {
                _TakinVersion = true;
                _PublicVersion = false;
            }
            if (pIDE == "349932E3-4FC2-4CCA-8F65-768EAF5CC03C")
            {
                _BecVersion = true;
                _PublicVersion = false;
            }


        }

        /// <summary>
        /// Runs when the form loads. It reads the IDE type, sets the version flags, and then fills
        /// the driver type list.
        /// </summary>
        private void FrmNewDrivercs_Load(object sender, EventArgs e)
        {
            string mVal = "";
            ReadOptions mOption = new ReadOptions();
            // The options file is read from the application's startup folder. It is a different
            // file from the per-driver options.xml files that the Make methods write.
            mOption.ReadXml(Application.StartupPath + "\\options.xml");

            mVal = mOption.GetOption("IDEType");
            SetIDEType(mVal);
            // OtherFiledDriver fills the default list first. Each version-specific fill below
            // clears the items before adding its own, so a matching version replaces the default
            // list instead of adding to it.
            this.OtherFiledDriver();
            // Because the flags are tested in order and each fill clears the list, the last fill
            // to run decides what the combo box offers.
            if (_RennetixVersion)
            {
                this.RennetixFillDrivers();
            }
            if (_AMSVersion)
            {
                AMSFiledDriver();
            }
            if (_TakinVersion)
            {
                TakinFiledDriver();
            }
            if (_BecVersion)
            {
                BECFiledDriver();
            }
            // The Linux check comes last, so when _TargetType is Linux its list replaces any
            // version list chosen above.
            if (_TargetType =="Linux")
            {
                LinuxFiledDriver();
            }


        }

        /// <summary>
        /// Resets the instance to "1" on every type change. The instance box and its label are
        /// visible only for types that take an instance.
        /// </summary>
        private void ComboDriverType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For these types the box is hidden but still holds "1", so the Make call receives
            // instance 1.
            if (ComboDriverType.Text == "LOCAL_IO" || ComboDriverType.Text == "SQLite" || ComboDriverType.Text == "OPCUaServer" || ComboDriverType.Text == "AdvTagLink")
            {
                ComboInstance.Text = "1";
                ComboInstance.Visible = false;
                lblInstance.Visible = false;
            }
            else
            {
                // The value is reset here as well, so an instance chosen for the previous type
                // does not carry over to the next one.
                ComboInstance.Text = "1";
                ComboInstance.Visible = true;
                lblInstance.Visible = true;
            }

        }

        /// <summary>
        /// The driver list for the Rennetix version. Unlike the default list, it omits
        /// IEC61850Slave, BEC_ADS, ADAM4000, pbsACS and OPCClient.
        /// </summary>
        private void RennetixFillDrivers()
        {
            ComboDriverType.Items.Clear();
            ComboDriverType.Items.AddRange(new object[] {
           "LOCAL_IO",
            "pbsCANMaster",
            "ModbusMaster",
            "ModbusSlave",
            "DNP3Slave",
            "DNP3Master",
            "IEC8705Master",
            "IEC8705Slave",
            "IEC103Master",
            "S7ConnectClient",
            "OPCUaServer",
            "OPCUaClient",
            "GSPClient",
            "MQTT",
            "SQLite",
            "pbsSDK"});

        }

        /// <summary>
        /// The driver list for the Takin version. It is the Rennetix list without pbsCANMaster and
        /// IEC103Master, with MQTT and SQLite in a different order.
        /// </summary>
        private void TakinFiledDriver()
        {
            ComboDriverType.Items.Clear();
            ComboDriverType.Items.AddRange(new object[] {
            "LOCAL_IO",
            "ModbusMaster",
            "ModbusSlave",
            "DNP3Slave",
            "DNP3Master",
            "IEC8705Master",
            "IEC8705Slave",
            "S7ConnectClient",
            "OPCUaServer",
            "OPCUaClient",
            "GSPClient",
            "SQLite",
            "MQTT",
            "pbsSDK"});

        }

        /// <summary>
        /// The driver list for the BEC version. It is the only list shown here that puts BEC_ADS
        /// first and that has no LOCAL_IO.
        /// </summary>
        private void BECFiledDriver()
        {
            ComboDriverType.Items.Clear();
            ComboDriverType.Items.AddRange(new object[] {
           "BEC_ADS",
            "ModbusSlave",
            "ModbusMaster",
            "DNP3Slave",
            "DNP3Master",
             "IEC8705Slave",
            "S7ConnectClient",
            "OPCUaServer",
            "OPCUaClient"});
        }


        /// <summary>
        /// The driver list for the AMS version. It is the only list shown here that offers
        /// DRGSlave, SDPClient and AmsQEP.
        /// </summary>
        private void AMSFiledDriver()
        {
            ComboDriverType.Items.Clear();
            ComboDriverType.Items.AddRange(new object[] {
            "LOCAL_IO",
            "ModbusMaster",
            "ModbusSlave",
            "DNP3Slave",
            "DNP3Master",
            "IEC8705Master",
            "IEC8705Slave",
            "IEC103Master",
            "S7ConnectClient",
            "OPCUaServer",
            "GSPClient",
            "DRGSlave",
            "SDPClient",
            "SQLite",
            "pbsSDK",
            "pbsACS",
            "AmsQEP",
            "IEC61850Slave",
            "pbsCANMaster"});

        }

        /// <summary>
        /// The driver list used when _TargetType is Linux. It has no LOCAL_IO, matching the click
        /// handler, which does not create local I/O for a Linux target.
        /// </summary>
        private void LinuxFiledDriver()
        {
            ComboDriverType.Items.Clear();
            ComboDriverType.Items.AddRange(new object[] {
           "pbsCANMaster",
            "ModbusMaster",
            "ModbusSlave",
            "DNP3Master",
            "DNP3Slave",
            "IEC8705Master",
            "IEC8705Slave",
            "OPCUaServer",
            "OPCUaClient",
            "S7ConnectClient",
            "SQLite",
            "GSPClient",
            "MQTT",
            "pbsSDK"});

        }



        /// <summary>
        /// The default driver list, loaded for every IDE type before any version-specific list.
        /// Each entry here has its own case in the click handler.
        /// </summary>
        private void OtherFiledDriver()
        {
            ComboDriverType.Items.Clear();
            ComboDriverType.Items.AddRange(new object[] {
           "LOCAL_IO",
            "pbsCANMaster",
            "ModbusMaster",
            "ModbusSlave",
            "DNP3Slave",
            "DNP3Master",
            "IEC8705Master",
            "IEC8705Slave",
            "IEC61850Slave",
            "IEC103Master",
            "S7ConnectClient",
            "OPCUaServer",
            "OPCUaClient",
            "BEC_ADS",
            "GSPClient",
            "MQTT",
            "SQLite" ,
            "ADAM4000",
            "pbsSDK",
            "pbsACS",
            "OPCClient"
        });


        }

        #endregion

      /// <summary>
      /// Releases the designer's component container when disposing is true, and then lets the base
      /// form dispose of the rest.
      /// </summary>
      protected override void Dispose(bool disposing)
        {
            // The components container may be null when the form has no components, so it is
            // checked before Dispose is called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs in both cases so that the form's own resources are always
            // released.
            base.Dispose(disposing);
        }
    }

}
