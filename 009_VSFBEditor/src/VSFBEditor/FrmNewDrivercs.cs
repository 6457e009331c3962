/*
 * Builds a new driver folder and fills it with template XML for a Modbus master, an ADAM4000 or an
 * IEC103 master driver. Each generator forms its folder path from utility.GetFilePath applied to
 * the LogicFullName set by the caller, with the driver name appended. It leaves a folder that
 * already exists untouched. Otherwise it creates the folder and writes its files one after
 * another, reusing a single XmlTextWriter variable and closing each writer before opening the
 * next. The option entries of every options.xml go through MakeOptionNode, while block, device and
 * tag files are written inline with fixed defaults. LogicFullName must therefore be set before any
 * generator runs, and the outcome is reported only through message boxes.
 */
using Janus.Windows.EditControls;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace VSFBEditor
{
    public partial class FrmNewDrivercs : Form
    {
        private bool _BecVersion = false;
        private bool _RennetixVersion = false;
        private bool _ZenteviaVersion = false;
        private bool _TakinVersion = false;
        private bool _AMSVersion = false;
        private bool _PublicVersion = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Set to DropDownList in InitializeComponent, so only entries in its item list can be
        /// chosen. InitializeComponent adds no items to it and wires its SelectedIndexChanged
        /// event.
        /// </summary>
        private System.Windows.Forms.ComboBox ComboDriverType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDriverName;
        private System.Windows.Forms.Label lblInstance;
        /// <summary>
        /// Pre-filled with "1" to "8" with "1" shown at start. Its DropDownStyle is left at the
        /// editable default, unlike ComboDriverType, so its Text can hold a value that is not in
        /// the list.
        /// </summary>
        private System.Windows.Forms.ComboBox ComboInstance;
        /// <summary>
        /// Janus UIButton whose Click event is wired to BtnMakeDriver_Click in InitializeComponent.
        /// </summary>
        private UIButton BtnMakeDriver;

        private string _TargetType="";
        /// <summary>
        /// Read by all three generators through utility.GetFilePath to find where the driver folder
        /// goes. It starts empty, so the caller has to assign LogicFullName first.
        /// </summary>
        private string _LogicFullName="";

        /// <summary>
        /// Created empty here, so DrvList returns a usable list until a caller replaces it.
        /// </summary>
        private System.ComponentModel.BindingList<DrvStruct> _DrvList = new System.ComponentModel.BindingList<DrvStruct>();
        public FrmNewDrivercs()
        {
            // All control creation, layout and event wiring happens there, including the Load,
            // driver-type change and button click handlers.
            InitializeComponent();
        }

        /// <summary>
        /// Lays out a fixed 300x145 dialog with labels at x=12 and inputs at x=100, in rows 30
        /// pixels apart. SuspendLayout and ResumeLayout keep the control additions from triggering
        /// a relayout for each one.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ComboDriverType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDriverName = new System.Windows.Forms.TextBox();
            this.lblInstance = new System.Windows.Forms.Label();
            this.ComboInstance = new System.Windows.Forms.ComboBox();
            this.BtnMakeDriver = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Driver Type";
            // 
            // ComboDriverType
            // 
            this.ComboDriverType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboDriverType.Location = new System.Drawing.Point(100, 12);
            this.ComboDriverType.Name = "ComboDriverType";
            this.ComboDriverType.Size = new System.Drawing.Size(180, 21);
            this.ComboDriverType.TabIndex = 0;
            this.ComboDriverType.SelectedIndexChanged += new System.EventHandler(this.ComboDriverType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Driver Name";
            // 
            // txtDriverName
            // 
            this.txtDriverName.Location = new System.Drawing.Point(100, 42);
            this.txtDriverName.Name = "txtDriverName";
            this.txtDriverName.Size = new System.Drawing.Size(180, 20);
            this.txtDriverName.TabIndex = 1;
            // 
            // lblInstance
            // 
            this.lblInstance.Location = new System.Drawing.Point(12, 75);
            this.lblInstance.Name = "lblInstance";
            this.lblInstance.Size = new System.Drawing.Size(80, 20);
            this.lblInstance.Text = "Instance";
            // 
            // ComboInstance
            // 
            this.ComboInstance.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8" });
            this.ComboInstance.Location = new System.Drawing.Point(100, 72);
            this.ComboInstance.Name = "ComboInstance";
            this.ComboInstance.Size = new System.Drawing.Size(80, 21);
            this.ComboInstance.TabIndex = 2;
            this.ComboInstance.Text = "1";
            // 
            // BtnMakeDriver
            // 
            this.BtnMakeDriver.Location = new System.Drawing.Point(100, 105);
            this.BtnMakeDriver.Name = "BtnMakeDriver";
            this.BtnMakeDriver.Size = new System.Drawing.Size(100, 25);
            this.BtnMakeDriver.TabIndex = 3;
            this.BtnMakeDriver.Text = "Make Driver";
            this.BtnMakeDriver.Click += new System.EventHandler(this.BtnMakeDriver_Click);
            // 
            // FrmNewDrivercs
            // 
            this.ClientSize = new System.Drawing.Size(300, 145);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ComboDriverType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDriverName);
            this.Controls.Add(this.lblInstance);
            this.Controls.Add(this.ComboInstance);
            this.Controls.Add(this.BtnMakeDriver);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNewDrivercs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Driver";
            this.Load += new System.EventHandler(this.FrmNewDrivercs_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// The generators turn this value into the parent folder of each new driver, so it has to
        /// be set before a Make method runs. The setter stores the string with no check.
        /// </summary>
        public string LogicFullName
        {
            get { return _LogicFullName; }
            set { _LogicFullName = value; }
        }

        /// <summary>
        /// The setter keeps the list object the caller passes in, so this form and the caller then
        /// share the same BindingList.
        /// </summary>
        public System.ComponentModel.BindingList<DrvStruct> DrvList
        {
            get { return _DrvList; }
            set { _DrvList = value; }
        }
        /// <summary>
        /// Stored exactly as given with no checks; it starts as an empty string.
        /// </summary>
        public string TargetType
        {
            get { return _TargetType; }
            set { _TargetType = value; }
        }

        /// <summary>
        /// Writes one option as a Node element holding three child elements in the order Name,
        /// Desc, Value. The writer must already be inside an open element, here Options. For
        /// example, ("DataBit", "7,8", "8") yields a Node whose Name is DataBit, whose Desc is 7,8
        /// and whose Value is 8. WriteString escapes any special characters in the text.
        /// </summary>
        void MakeOptionNode(XmlTextWriter pw, string pName, string pDesc, string PValue)
        {
            pw.WriteStartElement("Node");
            pw.WriteStartElement("Name");
            pw.WriteString(pName);
            pw.WriteEndElement();

            pw.WriteStartElement("Desc");
            pw.WriteString(pDesc);
            pw.WriteEndElement();

            pw.WriteStartElement("Value");
            pw.WriteString(PValue);
            pw.WriteEndElement();


            // Closes Node; each inner element was closed right after its text, so every call
            // leaves the writer back at the level it started from.
            pw.WriteEndElement();
        }
        /// <summary>
        /// Writes the same name, description and value triple as MakeOptionNode, but as three
        /// attributes of one Param element instead of child elements.
        /// </summary>
        void MakeOptionParam(XmlTextWriter pw, string pName, string pDesc, string PValue)
        {
            pw.WriteStartElement("Param");
            pw.WriteAttributeString("Name", pName);
            pw.WriteAttributeString("Desc", pDesc);
            pw.WriteAttributeString("Value", PValue);
            pw.WriteEndElement();
        }
        /// <summary>
        /// Creates the folder and three files: options.xml, ModbusBlocks.xml and ModbusTags.xml.
        /// The tag file refers to the blocks by name, so the two files must stay in step.
        /// </summary>
        void MakeModbusMaster(string pDriverName,string pInstance)
        {
            // The driver name is appended directly to whatever GetFilePath returns; no separator
            // is added here.
            string FilePath = utility.GetFilePath(_LogicFullName) + pDriverName;

            // Only a directory counts as existing here. If a file with the same name is there, the
            // check passes and CreateDirectory then throws.
            if (!Directory.Exists(FilePath))
            {
                // Once this directory exists, any later call with the same name takes the else
                // branch, even if writing the files below stops part way.
                Directory.CreateDirectory(FilePath); //making Directory in the disk
                //making Driver Option
                XmlTextWriter pw = new XmlTextWriter(new FileStream(FilePath + "\\options.xml", FileMode.Create), null);
                // With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding out of
                // the declaration. Indentation 5 with the default space character indents each
                // nesting level by five spaces.
                pw.Formatting = Formatting.Indented;
                pw.Indentation = 5;
                // Writes the XML declaration, which must come before the root element starts.
                pw.WriteStartDocument();
                pw.WriteStartElement("Options");

                // Version is the first child of Options and comes before every option Node.
                pw.WriteStartElement("Version");
                pw.WriteString("1.0.0");
                pw.WriteEndElement();    //end Version


                // Defaults come to RS232 on COM port 1 at 9600 baud, 8 data bits, 1 stop bit and
                // no parity. The Desc strings only list choices as text; nothing here limits the
                // Value to them.
                MakeOptionNode(pw,"PhysicalLayer", "RS232 , RS485 , RS424 , TCP", "RS232");
                MakeOptionNode(pw, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
                // An empty value is still written, as an empty Value element, so the option is
                // present in the file.
                MakeOptionNode(pw, "COMPortName", "Serial Port  Name for Communication , if Blank Use COMPort Num", "");
                MakeOptionNode(pw, "BaudRate", "9600,19200,36400,52700,115200", "9600");
                MakeOptionNode(pw, "DataBit", "7,8", "8");
                MakeOptionNode(pw, "StopBit", "1,2", "1");
                MakeOptionNode(pw, "Parity", "None,Even,Odd", "None");
                // pInstance is passed through exactly as received, with no range or format check.
                MakeOptionNode(pw, "Instance", "Instance", pInstance);
                // 502 is the well-known Modbus TCP port.
                MakeOptionNode(pw, "TCPPort", "TCPPort", "502");
                MakeOptionNode(pw, "ContPoll", "Continous polling of Slaves , 1= Enable , 0  = Poll Slave by System.Poll Signal", "1");
                // With ContPoll defaulting to 1 and this value empty, the wake-up feature starts
                // switched off by both conditions its own description names.
                MakeOptionNode(pw, "WakeUpString", "will send to modbus slave for  waking up device for communication .Only support for RS232 Mode ,ContPoll must be 0 and Polling control in Logic . if Blank it is disable . Example 255,255,255,255,255", "");
                MakeOptionNode(pw, "DiagMode", "1 = Print Modbus Frames , 0=Not Print Modbus Frames", "0");
                MakeOptionNode(pw, "WriteByChange", "1 = Comamnd Write only by change , 0=Commands always write to Slave", "1");






                // Ends the Options root; Close then closes the file stream, so options.xml is
                // complete before the next file is opened.
                pw.WriteEndElement();    //end Options
                pw.Close();

                //making ModbusBlocks in Drive
                pw = new XmlTextWriter(new FileStream(FilePath + "\\ModbusBlocks.xml", FileMode.Create), null);
                // Second file, ModbusBlocks.xml, with the same five-space indentation as
                // options.xml.
                pw.Formatting = Formatting.Indented;
                pw.Indentation = 5;
                pw.WriteStartDocument();
                // Same root name as ModbusTags.xml; the two files are told apart by their file
                // names and by child element names, Block against Tag.
                pw.WriteStartElement("OPCSrvTags");

                pw.WriteStartElement("Version");
                pw.WriteString("1.0.0");
                pw.WriteEndElement();    //end Version

                // Every Block carries the same attributes in the same order. Only Name, Type and
                // StartAdd differ between them. The Name must match the BlockName used by the tags
                // in ModbusTags.xml.
                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "DI1");
                pw.WriteAttributeString("Type", "DI");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "0");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "AI1");
                pw.WriteAttributeString("Type", "AI");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "0");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                // Start addresses for the inputs run 0 for DI and AI, then 10, 30, 50 and 70. The
                // output blocks below reuse the same start addresses, and Diag sits at 100.
                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "FI1");
                pw.WriteAttributeString("Type", "FI");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "10");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "LI1");
                pw.WriteAttributeString("Type", "LI");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "30");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "SFI1");
                pw.WriteAttributeString("Type", "SFI");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "50");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "SLI1");
                pw.WriteAttributeString("Type", "SLI");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "70");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                // The output blocks mirror the input blocks one for one: DO, AO, FO, LO, SFO, SLO
                // with the same start addresses.
                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "DO1");
                pw.WriteAttributeString("Type", "DO");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "0");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "AO1");
                pw.WriteAttributeString("Type", "AO");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "0");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "FO1");
                pw.WriteAttributeString("Type", "FO");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "10");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "LO1");
                pw.WriteAttributeString("Type", "LO");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "30");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "SFO1");
                pw.WriteAttributeString("Type", "SFO");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "50");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "SLO1");
                pw.WriteAttributeString("Type", "SLO");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "70");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block

                // Diag starts at 100 with Count 8, which covers the four diagnostic tags written
                // at addresses 100 to 103.
                pw.WriteStartElement("Block");
                pw.WriteAttributeString("Name", "Diag");
                pw.WriteAttributeString("Type", "SYS");
                pw.WriteAttributeString("SlaveID", "1");
                pw.WriteAttributeString("IP", "");
                pw.WriteAttributeString("StartAdd", "100");
                pw.WriteAttributeString("Count", "8");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteAttributeString("Enable", "True");

                pw.WriteEndElement();    //end block


                // Closes the OPCSrvTags root opened for the block file.
                pw.WriteEndElement();    //endBlocks
                pw.Close();

                //making modbus tags
                pw = new XmlTextWriter(new FileStream(FilePath + "\\ModbusTags.xml", FileMode.Create), null);
                // Third file, ModbusTags.xml. Each Tag names its block, its address and its own
                // tag name.
                pw.Formatting = Formatting.Indented;
                pw.Indentation = 5;
                pw.WriteStartDocument();
                pw.WriteStartElement("OPCSrvTags");

                pw.WriteStartElement("Version");
                pw.WriteString("1.0.0");
                pw.WriteEndElement();    //end Version

                // Address and name suffix both equal the loop index. For example, i=5 gives
                // Address 5 and name DITag5, so DI tags cover addresses 0 to 7 of block DI1.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName","DI1");
                    pw.WriteAttributeString("Address",i.ToString());
                    pw.WriteAttributeString("Name", "DITag"+i.ToString());

                    pw.WriteEndElement();    //end Tag
                }
                // Same pattern as DI, giving AITag0 to AITag7 at addresses 0 to 7.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "AI1");
                    pw.WriteAttributeString("Address", i.ToString());
                    pw.WriteAttributeString("Name", "AITag" + i.ToString());

                    pw.WriteEndElement();    //end Tag
                }

                // Addresses step by two from the block start, and the name carries the address,
                // not the index. For example, i=3 gives 10+6=16 and the name FITag16, so the eight
                // tags sit at 10, 12 and so on up to 24.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "FI1");
                    pw.WriteAttributeString("Address",( 10 + i * 2).ToString());
                    pw.WriteAttributeString("Name", "FITag" + (10 + i * 2).ToString());

                    pw.WriteEndElement();    //end Tag
                }

                // Same step-two pattern from 30, giving LITag30 to LITag44.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "LI1");
                    pw.WriteAttributeString("Address", ( 30+ i*2).ToString());
                    pw.WriteAttributeString("Name", "LITag" + (30 + i * 2).ToString());

                    pw.WriteEndElement();    //end Tag
                }

                // Same step-two pattern from 50, giving SFITag50 to SFITag64.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "SFI1");
                    pw.WriteAttributeString("Address", (50 + i * 2).ToString());
                    pw.WriteAttributeString("Name", "SFITag" + (50 + i * 2).ToString());

                    pw.WriteEndElement();    //end Tag
                }

                // Same step-two pattern from 70, giving SLITag70 to SLITag84.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "SLI1");
                    pw.WriteAttributeString("Address", (70 + i * 2).ToString());
                    pw.WriteAttributeString("Name", "SLITag" + (70 + i * 2).ToString());

                    pw.WriteEndElement();    //end Tag
                }

                // Same index-as-address pattern as DI, giving DOTag0 to DOTag7.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "DO1");
                    pw.WriteAttributeString("Address", i.ToString());
                    pw.WriteAttributeString("Name", "DOTag" + i.ToString());

                    pw.WriteEndElement();    //end Tag
                }
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "AO1");
                    pw.WriteAttributeString("Address", i.ToString());
                    pw.WriteAttributeString("Name", "AOTag" + i.ToString());

                    pw.WriteEndElement();    //end Tag
                }

                // Output counterpart of the FI loop; the same addresses 10 to 24 are reused under
                // block FO1 with names FOTag10 to FOTag24.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "FO1");
                    pw.WriteAttributeString("Address", ( 10 + i * 2).ToString());
                    pw.WriteAttributeString("Name", "FOTag" + (10 + i * 2).ToString());

                    pw.WriteEndElement();    //end Tag
                }

                // Step-two pattern from 30 under LO1, giving LOTag30 to LOTag44.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "LO1");
                    pw.WriteAttributeString("Address", (30 + i*2).ToString());
                    pw.WriteAttributeString("Name", "LOTag" + (30 + i * 2).ToString());
                    
                    pw.WriteEndElement();    //end Tag
                }

                // Step-two pattern from 50 under SFO1, giving SFOTag50 to SFOTag64.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "SFO1");
                    pw.WriteAttributeString("Address", ( 50 + i*2).ToString());
                    pw.WriteAttributeString("Name", "SFOTag" + (50 + i * 2).ToString());

                    pw.WriteEndElement();    //end Tag
                }

                // Step-two pattern from 70 under SLO1, giving SLOTag70 to SLOTag84.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("BlockName", "SLO1");
                    pw.WriteAttributeString("Address", ( 70 + i*2).ToString());
                    pw.WriteAttributeString("Name", "SLOTag" + (70 + i * 2).ToString());

                    pw.WriteEndElement();    //end Tag
                }

                //Diagnostic tags
                pw.WriteStartElement("Tag");
                // The four diagnostic tags are written by hand at consecutive addresses 100 to
                // 103, the first four slots of the Diag block.
                pw.WriteAttributeString("BlockName", "Diag");
                pw.WriteAttributeString("Address", "100");
                pw.WriteAttributeString("Name", "OnLine");
                pw.WriteEndElement();    //end Tag


                pw.WriteStartElement("Tag");
                pw.WriteAttributeString("BlockName", "Diag");
                pw.WriteAttributeString("Address", "101");
                pw.WriteAttributeString("Name", "sendNum");
                pw.WriteEndElement();    //end Tag


                pw.WriteStartElement("Tag");
                pw.WriteAttributeString("BlockName", "Diag");
                pw.WriteAttributeString("Address", "102");
                pw.WriteAttributeString("Name", "RecNum");
                pw.WriteEndElement();    //end Tag

                pw.WriteStartElement("Tag");
                pw.WriteAttributeString("BlockName", "Diag");
                pw.WriteAttributeString("Address", "103");
                pw.WriteAttributeString("Name", "Poll");
                pw.WriteEndElement();    //end Tag

                // Closes the OPCSrvTags root opened for the tag file.
                pw.WriteEndElement();    //end tags
                pw.Close();

                // The method returns nothing, so success is visible only to the user through this
                // message.
                System.Windows.Forms.MessageBox.Show("Modbus Master Driver Template  Generated");

            }
            else
            {
                // No file is written or overwritten when the folder is already there.
                System.Windows.Forms.MessageBox.Show(pDriverName +" is defined before");
            }

        }

        /// <summary>
        /// Creates the folder with options.xml and ADAM4000Devices.xml, using the same existence
        /// check and path rule as the Modbus generator.
        /// </summary>
        void MakeADAM4000(string pDriverName, string pInstance)
        {
            // Built the same way as in MakeModbusMaster: the GetFilePath result with the driver
            // name appended directly.
            string FilePath = utility.GetFilePath(_LogicFullName) + pDriverName;

            if (!Directory.Exists(FilePath))
            {
                Directory.CreateDirectory(FilePath); //making Directory in the disk
                //making Driver Option
                XmlTextWriter pw = new XmlTextWriter(new FileStream(FilePath + "\\options.xml", FileMode.Create), null);
                pw.Formatting = Formatting.Indented;
                pw.Indentation = 5;
                pw.WriteStartDocument();
                pw.WriteStartElement("Options");

                pw.WriteStartElement("Version");
                pw.WriteString("1.0.0");
                pw.WriteEndElement();    //end Version



                // A serial-only option set. It has no PhysicalLayer, TCPPort or polling options,
                // only COM port, line settings and Instance.
                MakeOptionNode(pw, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
                MakeOptionNode(pw, "BaudRate", "9600,19200,36400,52700,115200", "9600");
                MakeOptionNode(pw, "DataBit", "7,8", "8");
                MakeOptionNode(pw, "StopBit", "1,2", "1");
                MakeOptionNode(pw, "Parity", "None,Even,Odd", "None");
                MakeOptionNode(pw, "Instance", "Instance", pInstance);


                pw.WriteEndElement();    //end Options
                pw.Close();

                //making ADAM4000 devices in Drive
                pw = new XmlTextWriter(new FileStream(FilePath + "\\ADAM4000Devices.xml", FileMode.Create), null);
                // ADAM4000Devices.xml has Devices as its root and, unlike options.xml, no Version
                // element.
                pw.Formatting = Formatting.Indented;
                pw.Indentation = 5;
                pw.WriteStartDocument();
                pw.WriteStartElement("Devices");



                // Each device nests as Device, then ADAM4000Tags, then Tag. Type, Address and Wait
                // go on the Device element itself.
                pw.WriteStartElement("Device");
                pw.WriteAttributeString("Type", "ADAM4018");
                pw.WriteAttributeString("Address", "1");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteStartElement("ADAM4000Tags");
            
                // Channel 0 of each device is taken by its online tag, so the data channels start
                // at 1.
                pw.WriteStartElement("Tag");
                pw.WriteAttributeString("Name", "Dev1Online");
                pw.WriteAttributeString("Channel", "0");
                pw.WriteEndElement();    //end Tag


                // Channels are shifted by one from the index. For example, i=0 gives Dev1Tag1 on
                // channel 1 and i=7 gives Dev1Tag8 on channel 8.
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("Name", "Dev1Tag" + (i + 1).ToString());
                    pw.WriteAttributeString("Channel", (i+1).ToString());

                    pw.WriteEndElement();    //end Tag
                }
                pw.WriteEndElement();    //endADAM4000Tags
                pw.WriteEndElement();    //endADAM4000Device




                // Second device, identical except for Address 2 and the Dev2 prefix on its tag
                // names.
                pw.WriteStartElement("Device");
                pw.WriteAttributeString("Type", "ADAM4018");
                pw.WriteAttributeString("Address", "2");
                pw.WriteAttributeString("Wait", "200");
                pw.WriteStartElement("ADAM4000Tags");

                pw.WriteStartElement("Tag");
                pw.WriteAttributeString("Name", "Dev2Online");
                pw.WriteAttributeString("Channel", "0");
                pw.WriteEndElement();    //end Tag


                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("Name", "Dev2Tag" + (i + 1).ToString());
                    pw.WriteAttributeString("Channel", (i + 1).ToString());

                    pw.WriteEndElement();    //end Tag
                }
                pw.WriteEndElement();    //endADAM4000Tags
                pw.WriteEndElement();    //endADAM4000Device

                // Closes the Devices root, after both Device elements and their tag lists were
                // ended in order.
                pw.WriteEndElement();    //endADAM4000Devices
         
             
                pw.Close();



                // As with the Modbus generator, this message is the only report of success.
                System.Windows.Forms.MessageBox.Show("ADAM4000 Driver Template  Generated");

            }
            else
            {
                System.Windows.Forms.MessageBox.Show(pDriverName + " is defined before");
            }

        }
        /// <summary>
        /// Creates the folder with options.xml and IEC103Devices.xml, using the same existence
        /// check and path rule as the other two generators.
        /// </summary>
        void MakeIEC103Master(string pDriverName, string pInstance)
        {
            string FilePath = utility.GetFilePath(_LogicFullName) + pDriverName;

            if (!Directory.Exists(FilePath))
            {
                Directory.CreateDirectory(FilePath); //making Directory in the disk
                //making Driver Option
                XmlTextWriter pw = new XmlTextWriter(new FileStream(FilePath + "\\options.xml", FileMode.Create), null);
                pw.Formatting = Formatting.Indented;
                pw.Indentation = 5;
                pw.WriteStartDocument();
                // This options.xml has no Version element; the option Nodes sit directly under
                // Options.
                pw.WriteStartElement("Options");
                MakeOptionNode(pw, "COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
                MakeOptionNode(pw, "BaudRate", "9600,19200,36400,52700,115200", "9600");
                MakeOptionNode(pw, "DataBit", "7,8", "8");
                MakeOptionNode(pw, "StopBit", "1,2", "1");
                MakeOptionNode(pw, "Parity", "None,Even,Odd", "None");
                MakeOptionNode(pw, "Instance", "Instance", pInstance);
                pw.WriteEndElement();    //end Options

                // WriteEndDocument closes anything still open. Options was already ended just
                // above, so this only finishes the document before Close.
                pw.WriteEndDocument();
                pw.Close();



                //making IEC103 devices in Drive
                pw = new XmlTextWriter(new FileStream(FilePath + "\\IEC103Devices.xml", FileMode.Create), null);
                // IEC103Devices.xml holds two relays, each with its own timing attributes and a
                // nested IEC103Tags list.
                pw.Formatting = Formatting.Indented;
                pw.Indentation = 5;
                pw.WriteStartDocument();
                pw.WriteStartElement("Devices");

                // Relay1 gets address 1 and fixed defaults for ResetLinkFC, PollPeriod,
                // CommTimeOutSecSP and SendGIPeriod. They are written as text, with no unit
                // conversion here.
                pw.WriteStartElement("Device");
                pw.WriteAttributeString("Name", "Relay1");
                pw.WriteAttributeString("Address", "1");
                pw.WriteAttributeString("ResetLinkFC", "0");
                pw.WriteAttributeString("PollPeriod", "300");
                pw.WriteAttributeString("CommTimeOutSecSP", "15");
                pw.WriteAttributeString("SendGIPeriod", "600");


                // Three groups of eight tags follow, each group with a fixed TypeInd and FunType.
                pw.WriteStartElement("IEC103Tags");
                // time tagged Msg without relative time
                for (int i = 0; i < 8; i++)
                {
                    // The information number follows the index while Position stays at 0. For
                    // example, i=2 gives TimeTagMsg3 with InfNum 3.
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("Name", "TimeTagMsg" + (i+1).ToString());
                    pw.WriteAttributeString("TypeInd", "1");
                    pw.WriteAttributeString("FunType", "40");
                    pw.WriteAttributeString("InfNum", (i + 1).ToString());
                    pw.WriteAttributeString("Position", "0");
                    pw.WriteEndElement();    //end Tag
                }


                //measurand-I
                for (int i = 0; i < 8; i++)
                {
                    // All eight share FunType 160 and InfNum 145 and differ only by Position 0 to
                    // 7. For example, i=4 gives MeasurandI5 at Position 4.
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("Name", "MeasurandI" + (i + 1).ToString());
                    pw.WriteAttributeString("TypeInd", "3");
                    pw.WriteAttributeString("FunType", "160");
                    pw.WriteAttributeString("InfNum", "145");
                    pw.WriteAttributeString("Position", i .ToString());
                    pw.WriteEndElement();    //end Tag
                }

                //measurand-II
                for (int i = 0; i < 8; i++)
                {
                    // Same shape as the measurand-I group, but under TypeInd 9, FunType 134 and
                    // InfNum 146, again at Positions 0 to 7.
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("Name", "MeasurandII" + (i + 1).ToString());
                    pw.WriteAttributeString("TypeInd", "9");
                    pw.WriteAttributeString("FunType", "134");
                    pw.WriteAttributeString("InfNum", "146");
                    pw.WriteAttributeString("Position", i.ToString());
                    pw.WriteEndElement();    //end Tag
                }




                // Closes IEC103Tags and then Relay1's Device, in that order, so the second relay
                // starts as a sibling under Devices.
                pw.WriteEndElement();    //endIEC103Tags
                pw.WriteEndElement();    //endIEC103Device


                //start of second relay
                pw.WriteStartElement("Device");
                // Relay2 repeats Relay1 except for Name and Address. Its tag names are the same as
                // Relay1's, so a tag is only unique together with the Device it sits under.
                pw.WriteAttributeString("Name", "Relay2");
                pw.WriteAttributeString("Address", "2");
                pw.WriteAttributeString("ResetLinkFC", "0");
                pw.WriteAttributeString("PollPeriod", "300");
                pw.WriteAttributeString("CommTimeOutSecSP", "15");
                pw.WriteAttributeString("SendGIPeriod", "600");


                pw.WriteStartElement("IEC103Tags");
                // time tagged Msg without relative time
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("Name", "TimeTagMsg" + (i + 1).ToString());
                    pw.WriteAttributeString("TypeInd", "1");
                    pw.WriteAttributeString("FunType", "40");
                    pw.WriteAttributeString("InfNum", (i + 1).ToString());
                    pw.WriteAttributeString("Position", "0");
                    pw.WriteEndElement();    //end Tag
                }


                //measurand-I
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("Name", "MeasurandI" + (i + 1).ToString());
                    pw.WriteAttributeString("TypeInd", "3");
                    pw.WriteAttributeString("FunType", "160");
                    pw.WriteAttributeString("InfNum", "145");
                    pw.WriteAttributeString("Position", i.ToString());
                    pw.WriteEndElement();    //end Tag
                }

                //measurand-II
                for (int i = 0; i < 8; i++)
                {
                    pw.WriteStartElement("Tag");
                    pw.WriteAttributeString("Name", "MeasurandII" + (i + 1).ToString());
                    pw.WriteAttributeString("TypeInd", "9");
                    pw.WriteAttributeString("FunType", "134");
                    pw.WriteAttributeString("InfNum", "146");
                    pw.WriteAttributeString("Position", i.ToString());
                    pw.WriteEndElement();    //end Tag
                }




                // Closes Relay2's tag list and Device element, in nesting order.
                pw.WriteEndElement();    //endIEC103Tags
                pw.WriteEndElement();    //endIEC103Device
                //end of second relay


                pw.WriteEndElement();    //endDevices
                // The Devices root was ended just above, so Close only flushes and closes the file
                // stream.
                pw.Close();

                // Success is again shown only to the user; the method returns nothing.
                System.Windows.Forms.MessageBox.Show("IEC103 " + " Master Driver Template  Generated");

            }
            else
            {
                // The existing folder and its contents are left as they are.
                System.Windows.Forms.MessageBox.Show(pDriverName + " is defined before");
            }

        }



    }


}
