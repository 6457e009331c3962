namespace VSFBEditor
{
    partial class FrmOptions
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteDriverToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel flowButtons;
        private System.Windows.Forms.FolderBrowserDialog FolderBrowse;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.FlowLayoutPanel flowOptions;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.FlowLayoutPanel flowLan;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.FlowLayoutPanel flow3G;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.FlowLayoutPanel flowController;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.FlowLayoutPanel flowTime;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.FlowLayoutPanel flowLicense;
        private System.Windows.Forms.Label lblTargetH;
        private System.Windows.Forms.ComboBox ComboTargetH;
        private System.Windows.Forms.Label lblScanTime;
        private System.Windows.Forms.TextBox txtScanTime;
        private System.Windows.Forms.Label lblWDT;
        private System.Windows.Forms.TextBox txtWDT;
        private System.Windows.Forms.Label lblTempPath;
        private System.Windows.Forms.TextBox txtTempPath;
        private System.Windows.Forms.CheckBox chVSLEOPC;
        private System.Windows.Forms.Label lblInstance;
        private System.Windows.Forms.TextBox txtInstance;
        private System.Windows.Forms.Label lblDeadTime;
        private System.Windows.Forms.TextBox DrvDeadTime;
        private System.Windows.Forms.Label lblCIP;
        private System.Windows.Forms.TextBox txtIP1;
        private System.Windows.Forms.TextBox txtIP2;
        private System.Windows.Forms.TextBox txtIP3;
        private System.Windows.Forms.TextBox txtIP4;
        private System.Windows.Forms.Label lblRCIP;
        private System.Windows.Forms.TextBox txtIP1R;
        private System.Windows.Forms.TextBox txtIP2R;
        private System.Windows.Forms.TextBox txtIP3R;
        private System.Windows.Forms.TextBox txtIP4R;
        private System.Windows.Forms.Label lblMIP;
        private System.Windows.Forms.TextBox txtIP1M;
        private System.Windows.Forms.TextBox txtIP2M;
        private System.Windows.Forms.TextBox txtIP3M;
        private System.Windows.Forms.TextBox txtIP4M;
        private System.Windows.Forms.Label lblSubMask;
        private System.Windows.Forms.TextBox txtSub1;
        private System.Windows.Forms.TextBox txtSub2;
        private System.Windows.Forms.TextBox txtSub3;
        private System.Windows.Forms.TextBox txtSub4;
        private System.Windows.Forms.Label lblGateway;
        private System.Windows.Forms.TextBox txtGIP1;
        private System.Windows.Forms.TextBox txtGIP2;
        private System.Windows.Forms.TextBox txtGIP3;
        private System.Windows.Forms.TextBox txtGIP4;
        private System.Windows.Forms.Label lblLAN2ControllerIP;
        private System.Windows.Forms.TextBox Lan2IP1;
        private System.Windows.Forms.TextBox Lan2IP2;
        private System.Windows.Forms.TextBox Lan2IP3;
        private System.Windows.Forms.TextBox Lan2IP4;
        private System.Windows.Forms.Label lblLan2CIPR;
        private System.Windows.Forms.TextBox Lan2IP1R;
        private System.Windows.Forms.TextBox Lan2IP2R;
        private System.Windows.Forms.TextBox Lan2IP3R;
        private System.Windows.Forms.TextBox Lan2IP4R;
        private System.Windows.Forms.DataGridView DGVDrv;
        private System.Windows.Forms.Button BtnReadLan;
        private System.Windows.Forms.Button BtnWriteLan;
        private System.Windows.Forms.Button BtnReadLANCfg;
        private QWhale.Editor.SyntaxEdit syntaxEdit1;
        private System.Windows.Forms.Button BtnUno1110LAN1R;
        private System.Windows.Forms.Button BtnUno1110LAN2R;
        private System.Windows.Forms.Button BtnUno1110LAN1W;
        private System.Windows.Forms.Button BtnUno1110LAN2W;
        private System.Windows.Forms.FlowLayoutPanel flowUno1110;
        private QWhale.Editor.SyntaxEdit txtUNO1110Lan;
        private System.Windows.Forms.Button BtnRead3G;
        private System.Windows.Forms.Button BtnWrite3G;
        private QWhale.Editor.SyntaxEdit syntaxEdit3;
        private System.Windows.Forms.Button BtnIRTU2020ReadLAN;
        private System.Windows.Forms.Button BtnIRTU2020WriteLAN;
        private System.Windows.Forms.Button BtnIRTU2020ReadLANCFG;
        private System.Windows.Forms.Button BtnIRTU2020ReadLANW;
        private System.Windows.Forms.Button BtnIRTU2020WriteLANW;
        private System.Windows.Forms.Button BtnIRTU2020Read3G;
        private System.Windows.Forms.Button BtnIRTU2020Write3G;
        private System.Windows.Forms.Button BtnIRTU2020Read3GStatus;
        private System.Windows.Forms.FlowLayoutPanel flowIRTU2020;
        private System.Windows.Forms.Button btnReadStartup;
        private System.Windows.Forms.Button BtnWriteStartup;
        private System.Windows.Forms.Button BtnReadOPCUACfg;
        private System.Windows.Forms.Button BtnWriteOPCUACfg;
        private System.Windows.Forms.Button BtnMakeOPCUACert;
        private QWhale.Editor.SyntaxEdit txtIRT2020;
        private System.Windows.Forms.Button BtnTop;
        private System.Windows.Forms.Button btnuname;
        private System.Windows.Forms.Button btnCPUFreq;
        private System.Windows.Forms.Button btnlsusbv;
        private System.Windows.Forms.Button lsusbt;
        private System.Windows.Forms.Button lsusbv2;
        private System.Windows.Forms.Button btnuptime;
        private System.Windows.Forms.Button btndevices;
        private Janus.Windows.EditControls.UIButton BtnIfconfig;
        private Janus.Windows.EditControls.UIButton BtnDate;
        private System.Windows.Forms.Button btnhwclock;
        private QWhale.Editor.SyntaxEdit syntaxEdit2;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button BtnDelLogic;
        private System.Windows.Forms.Button BtnDelCfg;
        private System.Windows.Forms.Button KillKernel;
        private System.Windows.Forms.Button BtnSyncronizCtrl;
        private System.Windows.Forms.Label lblKernelPath;
        private System.Windows.Forms.TextBox txtKernelPath;
        private System.Windows.Forms.Button KernelBrowse;
        private System.Windows.Forms.Button BtnTransferKernel;
        private System.Windows.Forms.Label lblControllerDT;
        private System.Windows.Forms.TextBox txtControllerDT;
        private Janus.Windows.EditControls.UIButton BtnReadTime;
        private System.Windows.Forms.Label lblNTPServer;
        private System.Windows.Forms.TextBox txtNTPServer;
        private System.Windows.Forms.Button BtnSetTime;
        private System.Windows.Forms.Button BtnSetTimeWithPC;
        private Janus.Windows.EditControls.UIButton BtnSetPCUtcTime;
        private Janus.Windows.EditControls.UIButton BtnHwclockW;
        private Janus.Windows.EditControls.UIButton BtnHwclockWUtc;
        private System.Windows.Forms.Label lblTimeZone;
        private System.Windows.Forms.ComboBox ComboTimeZone;
        private System.Windows.Forms.Button BtnTimeZone;
        private System.Windows.Forms.Label lblLicense;
        private System.Windows.Forms.TextBox txtLicense;
        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.TextBox txtSite;
        private System.Windows.Forms.Label lblMACID;
        private System.Windows.Forms.TextBox txtMACID;
        private System.Windows.Forms.CheckBox chModbus;
        private System.Windows.Forms.CheckBox chDNP3;
        private System.Windows.Forms.CheckBox chIEC8705;
        private System.Windows.Forms.CheckBox chBACNET;
        private System.Windows.Forms.Button BtnGetLicense;
        private System.Windows.Forms.Button BtnGetLicenseOffline;
        private System.Windows.Forms.Button BtnMoveLicense;
        private Janus.Windows.EditControls.UIButton uiButton2;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button BtnApply;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.flowOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.flowLan = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.flow3G = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.flowController = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.flowTime = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.flowLicense = new System.Windows.Forms.FlowLayoutPanel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDriverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.FolderBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.lblTargetH = new System.Windows.Forms.Label();
            this.ComboTargetH = new System.Windows.Forms.ComboBox();
            this.lblScanTime = new System.Windows.Forms.Label();
            this.txtScanTime = new System.Windows.Forms.TextBox();
            this.lblWDT = new System.Windows.Forms.Label();
            this.txtWDT = new System.Windows.Forms.TextBox();
            this.lblTempPath = new System.Windows.Forms.Label();
            this.txtTempPath = new System.Windows.Forms.TextBox();
            this.chVSLEOPC = new System.Windows.Forms.CheckBox();
            this.lblInstance = new System.Windows.Forms.Label();
            this.txtInstance = new System.Windows.Forms.TextBox();
            this.lblDeadTime = new System.Windows.Forms.Label();
            this.DrvDeadTime = new System.Windows.Forms.TextBox();
            this.lblCIP = new System.Windows.Forms.Label();
            this.txtIP1 = new System.Windows.Forms.TextBox();
            this.txtIP2 = new System.Windows.Forms.TextBox();
            this.txtIP3 = new System.Windows.Forms.TextBox();
            this.txtIP4 = new System.Windows.Forms.TextBox();
            this.lblRCIP = new System.Windows.Forms.Label();
            this.txtIP1R = new System.Windows.Forms.TextBox();
            this.txtIP2R = new System.Windows.Forms.TextBox();
            this.txtIP3R = new System.Windows.Forms.TextBox();
            this.txtIP4R = new System.Windows.Forms.TextBox();
            this.lblMIP = new System.Windows.Forms.Label();
            this.txtIP1M = new System.Windows.Forms.TextBox();
            this.txtIP2M = new System.Windows.Forms.TextBox();
            this.txtIP3M = new System.Windows.Forms.TextBox();
            this.txtIP4M = new System.Windows.Forms.TextBox();
            this.lblSubMask = new System.Windows.Forms.Label();
            this.txtSub1 = new System.Windows.Forms.TextBox();
            this.txtSub2 = new System.Windows.Forms.TextBox();
            this.txtSub3 = new System.Windows.Forms.TextBox();
            this.txtSub4 = new System.Windows.Forms.TextBox();
            this.lblGateway = new System.Windows.Forms.Label();
            this.txtGIP1 = new System.Windows.Forms.TextBox();
            this.txtGIP2 = new System.Windows.Forms.TextBox();
            this.txtGIP3 = new System.Windows.Forms.TextBox();
            this.txtGIP4 = new System.Windows.Forms.TextBox();
            this.lblLAN2ControllerIP = new System.Windows.Forms.Label();
            this.Lan2IP1 = new System.Windows.Forms.TextBox();
            this.Lan2IP2 = new System.Windows.Forms.TextBox();
            this.Lan2IP3 = new System.Windows.Forms.TextBox();
            this.Lan2IP4 = new System.Windows.Forms.TextBox();
            this.lblLan2CIPR = new System.Windows.Forms.Label();
            this.Lan2IP1R = new System.Windows.Forms.TextBox();
            this.Lan2IP2R = new System.Windows.Forms.TextBox();
            this.Lan2IP3R = new System.Windows.Forms.TextBox();
            this.Lan2IP4R = new System.Windows.Forms.TextBox();
            this.DGVDrv = new System.Windows.Forms.DataGridView();
            this.BtnReadLan = new System.Windows.Forms.Button();
            this.BtnWriteLan = new System.Windows.Forms.Button();
            this.BtnReadLANCfg = new System.Windows.Forms.Button();
            this.syntaxEdit1 = new QWhale.Editor.SyntaxEdit();
            this.BtnUno1110LAN1R = new System.Windows.Forms.Button();
            this.BtnUno1110LAN2R = new System.Windows.Forms.Button();
            this.BtnUno1110LAN1W = new System.Windows.Forms.Button();
            this.BtnUno1110LAN2W = new System.Windows.Forms.Button();
            this.flowUno1110 = new System.Windows.Forms.FlowLayoutPanel();
            this.txtUNO1110Lan = new QWhale.Editor.SyntaxEdit();
            this.BtnRead3G = new System.Windows.Forms.Button();
            this.BtnWrite3G = new System.Windows.Forms.Button();
            this.syntaxEdit3 = new QWhale.Editor.SyntaxEdit();
            this.BtnIRTU2020ReadLAN = new System.Windows.Forms.Button();
            this.BtnIRTU2020WriteLAN = new System.Windows.Forms.Button();
            this.BtnIRTU2020ReadLANCFG = new System.Windows.Forms.Button();
            this.BtnIRTU2020ReadLANW = new System.Windows.Forms.Button();
            this.BtnIRTU2020WriteLANW = new System.Windows.Forms.Button();
            this.BtnIRTU2020Read3G = new System.Windows.Forms.Button();
            this.BtnIRTU2020Write3G = new System.Windows.Forms.Button();
            this.BtnIRTU2020Read3GStatus = new System.Windows.Forms.Button();
            this.flowIRTU2020 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnReadStartup = new System.Windows.Forms.Button();
            this.BtnWriteStartup = new System.Windows.Forms.Button();
            this.BtnReadOPCUACfg = new System.Windows.Forms.Button();
            this.BtnWriteOPCUACfg = new System.Windows.Forms.Button();
            this.BtnMakeOPCUACert = new System.Windows.Forms.Button();
            this.txtIRT2020 = new QWhale.Editor.SyntaxEdit();
            this.BtnTop = new System.Windows.Forms.Button();
            this.btnuname = new System.Windows.Forms.Button();
            this.btnCPUFreq = new System.Windows.Forms.Button();
            this.btnlsusbv = new System.Windows.Forms.Button();
            this.lsusbt = new System.Windows.Forms.Button();
            this.lsusbv2 = new System.Windows.Forms.Button();
            this.btnuptime = new System.Windows.Forms.Button();
            this.btndevices = new System.Windows.Forms.Button();
            this.BtnIfconfig = new Janus.Windows.EditControls.UIButton();
            this.BtnDate = new Janus.Windows.EditControls.UIButton();
            this.btnhwclock = new System.Windows.Forms.Button();
            this.syntaxEdit2 = new QWhale.Editor.SyntaxEdit();
            this.btnReset = new System.Windows.Forms.Button();
            this.BtnDelLogic = new System.Windows.Forms.Button();
            this.BtnDelCfg = new System.Windows.Forms.Button();
            this.KillKernel = new System.Windows.Forms.Button();
            this.BtnSyncronizCtrl = new System.Windows.Forms.Button();
            this.lblKernelPath = new System.Windows.Forms.Label();
            this.txtKernelPath = new System.Windows.Forms.TextBox();
            this.KernelBrowse = new System.Windows.Forms.Button();
            this.BtnTransferKernel = new System.Windows.Forms.Button();
            this.lblControllerDT = new System.Windows.Forms.Label();
            this.txtControllerDT = new System.Windows.Forms.TextBox();
            this.BtnReadTime = new Janus.Windows.EditControls.UIButton();
            this.lblNTPServer = new System.Windows.Forms.Label();
            this.txtNTPServer = new System.Windows.Forms.TextBox();
            this.BtnSetTime = new System.Windows.Forms.Button();
            this.BtnSetTimeWithPC = new System.Windows.Forms.Button();
            this.BtnSetPCUtcTime = new Janus.Windows.EditControls.UIButton();
            this.BtnHwclockW = new Janus.Windows.EditControls.UIButton();
            this.BtnHwclockWUtc = new Janus.Windows.EditControls.UIButton();
            this.lblTimeZone = new System.Windows.Forms.Label();
            this.ComboTimeZone = new System.Windows.Forms.ComboBox();
            this.BtnTimeZone = new System.Windows.Forms.Button();
            this.lblLicense = new System.Windows.Forms.Label();
            this.txtLicense = new System.Windows.Forms.TextBox();
            this.lblSite = new System.Windows.Forms.Label();
            this.txtSite = new System.Windows.Forms.TextBox();
            this.lblMACID = new System.Windows.Forms.Label();
            this.txtMACID = new System.Windows.Forms.TextBox();
            this.chModbus = new System.Windows.Forms.CheckBox();
            this.chDNP3 = new System.Windows.Forms.CheckBox();
            this.chIEC8705 = new System.Windows.Forms.CheckBox();
            this.chBACNET = new System.Windows.Forms.CheckBox();
            this.BtnGetLicense = new System.Windows.Forms.Button();
            this.BtnGetLicenseOffline = new System.Windows.Forms.Button();
            this.BtnMoveLicense = new System.Windows.Forms.Button();
            this.uiButton2 = new Janus.Windows.EditControls.UIButton();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnApply = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DGVDrv)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tabPage1,
            this.tabPage2,
            this.tabPage3,
            this.tabPage4,
            this.tabPage5,
            this.tabPage6});
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.flowOptions);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Options";
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // flowOptions
            // 
            this.flowOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblTargetH,
            this.ComboTargetH,
            this.lblScanTime,
            this.txtScanTime,
            this.lblWDT,
            this.txtWDT,
            this.lblTempPath,
            this.txtTempPath,
            this.chVSLEOPC,
            this.lblInstance,
            this.txtInstance,
            this.lblDeadTime,
            this.DrvDeadTime,
            this.lblCIP,
            this.txtIP1,
            this.txtIP2,
            this.txtIP3,
            this.txtIP4,
            this.lblRCIP,
            this.txtIP1R,
            this.txtIP2R,
            this.txtIP3R,
            this.txtIP4R,
            this.lblMIP,
            this.txtIP1M,
            this.txtIP2M,
            this.txtIP3M,
            this.txtIP4M,
            this.lblSubMask,
            this.txtSub1,
            this.txtSub2,
            this.txtSub3,
            this.txtSub4,
            this.lblGateway,
            this.txtGIP1,
            this.txtGIP2,
            this.txtGIP3,
            this.txtGIP4,
            this.lblLAN2ControllerIP,
            this.Lan2IP1,
            this.Lan2IP2,
            this.Lan2IP3,
            this.Lan2IP4,
            this.lblLan2CIPR,
            this.Lan2IP1R,
            this.Lan2IP2R,
            this.Lan2IP3R,
            this.Lan2IP4R,
            this.DGVDrv});
            this.flowOptions.AutoScroll = true;
            this.flowOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowOptions.Name = "flowOptions";
            this.flowOptions.SetFlowBreak(this.ComboTargetH, true);
            this.flowOptions.SetFlowBreak(this.txtWDT, true);
            this.flowOptions.SetFlowBreak(this.txtTempPath, true);
            this.flowOptions.SetFlowBreak(this.DrvDeadTime, true);
            this.flowOptions.SetFlowBreak(this.txtIP4, true);
            this.flowOptions.SetFlowBreak(this.txtIP4R, true);
            this.flowOptions.SetFlowBreak(this.txtIP4M, true);
            this.flowOptions.SetFlowBreak(this.txtSub4, true);
            this.flowOptions.SetFlowBreak(this.txtGIP4, true);
            this.flowOptions.SetFlowBreak(this.Lan2IP4, true);
            this.flowOptions.SetFlowBreak(this.Lan2IP4R, true);
            this.flowOptions.SetFlowBreak(this.DGVDrv, true);
            this.lblTargetH.Name = "lblTargetH";
            this.lblTargetH.Size = new System.Drawing.Size(120, 23);
            this.lblTargetH.Text = "Target Hardware";
            this.lblTargetH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ComboTargetH.Name = "ComboTargetH";
            this.ComboTargetH.Size = new System.Drawing.Size(160, 21);
            this.ComboTargetH.Items.AddRange(new object[] {
            "ADAM-3600",
            "AMS-IDL2000",
            "AMS-MDL1000",
            "AMS-R4000-RTU",
            "AMS-R4009-GW",
            "AMS-RTU100",
            "APAX-5522LX",
            "APAX-5522LXR",
            "APAX-5620",
            "ARK-2020-RTU",
            "CRM455",
            "Durban-100",
            "ECU-1911",
            "IA-240",
            "iRTU2020",
            "Linux",
            "mini2440",
            "MFM560",
            "MPC453",
            "MPU431",
            "MRT",
            "MRTR",
            "PBS-2008RTU",
            "PBS-2008RTUP",
            "PBS-2020-GW",
            "UC-7122",
            "UC-7124",
            "UNO-1019",
            "UNO-1110",
            "UNO-1110LX",
            "UNO-1140",
            "UNO-1150",
            "UNO-1252G",
            "UNO-220",
            "WP5147",
            "WP5238"});
            this.ComboTargetH.SelectedIndexChanged += new System.EventHandler(this.ComboTargetH_SelectedIndexChanged);
            this.lblScanTime.Name = "lblScanTime";
            this.lblScanTime.Size = new System.Drawing.Size(120, 23);
            this.lblScanTime.Text = "Scan Time (ms)";
            this.lblScanTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtScanTime.Name = "txtScanTime";
            this.txtScanTime.Size = new System.Drawing.Size(60, 20);
            this.lblWDT.Name = "lblWDT";
            this.lblWDT.Size = new System.Drawing.Size(60, 23);
            this.lblWDT.Text = "WDT";
            this.lblWDT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtWDT.Name = "txtWDT";
            this.txtWDT.Size = new System.Drawing.Size(60, 20);
            this.lblTempPath.Name = "lblTempPath";
            this.lblTempPath.Size = new System.Drawing.Size(120, 23);
            this.lblTempPath.Text = "Temp Path";
            this.lblTempPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTempPath.Name = "txtTempPath";
            this.txtTempPath.Size = new System.Drawing.Size(300, 20);
            this.chVSLEOPC.Name = "chVSLEOPC";
            this.chVSLEOPC.AutoSize = true;
            this.chVSLEOPC.Text = "OPC Server";
            this.lblInstance.Name = "lblInstance";
            this.lblInstance.Size = new System.Drawing.Size(60, 23);
            this.lblInstance.Text = "Instance";
            this.lblInstance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstance.Name = "txtInstance";
            this.txtInstance.Size = new System.Drawing.Size(40, 20);
            this.lblDeadTime.Name = "lblDeadTime";
            this.lblDeadTime.Size = new System.Drawing.Size(70, 23);
            this.lblDeadTime.Text = "Dead Time";
            this.lblDeadTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DrvDeadTime.Name = "DrvDeadTime";
            this.DrvDeadTime.Size = new System.Drawing.Size(60, 20);
            this.lblCIP.Name = "lblCIP";
            this.lblCIP.Size = new System.Drawing.Size(120, 23);
            this.lblCIP.Text = "Controller IP";
            this.lblCIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtIP1.Name = "txtIP1";
            this.txtIP1.Size = new System.Drawing.Size(36, 20);
            this.txtIP2.Name = "txtIP2";
            this.txtIP2.Size = new System.Drawing.Size(36, 20);
            this.txtIP3.Name = "txtIP3";
            this.txtIP3.Size = new System.Drawing.Size(36, 20);
            this.txtIP4.Name = "txtIP4";
            this.txtIP4.Size = new System.Drawing.Size(36, 20);
            this.lblRCIP.Name = "lblRCIP";
            this.lblRCIP.Size = new System.Drawing.Size(120, 23);
            this.lblRCIP.Text = "RCIP";
            this.lblRCIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtIP1R.Name = "txtIP1R";
            this.txtIP1R.Size = new System.Drawing.Size(36, 20);
            this.txtIP2R.Name = "txtIP2R";
            this.txtIP2R.Size = new System.Drawing.Size(36, 20);
            this.txtIP3R.Name = "txtIP3R";
            this.txtIP3R.Size = new System.Drawing.Size(36, 20);
            this.txtIP4R.Name = "txtIP4R";
            this.txtIP4R.Size = new System.Drawing.Size(36, 20);
            this.lblMIP.Name = "lblMIP";
            this.lblMIP.Size = new System.Drawing.Size(120, 23);
            this.lblMIP.Text = "MIP";
            this.lblMIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtIP1M.Name = "txtIP1M";
            this.txtIP1M.Size = new System.Drawing.Size(36, 20);
            this.txtIP2M.Name = "txtIP2M";
            this.txtIP2M.Size = new System.Drawing.Size(36, 20);
            this.txtIP3M.Name = "txtIP3M";
            this.txtIP3M.Size = new System.Drawing.Size(36, 20);
            this.txtIP4M.Name = "txtIP4M";
            this.txtIP4M.Size = new System.Drawing.Size(36, 20);
            this.lblSubMask.Name = "lblSubMask";
            this.lblSubMask.Size = new System.Drawing.Size(120, 23);
            this.lblSubMask.Text = "Subnet Mask";
            this.lblSubMask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSub1.Name = "txtSub1";
            this.txtSub1.Size = new System.Drawing.Size(36, 20);
            this.txtSub2.Name = "txtSub2";
            this.txtSub2.Size = new System.Drawing.Size(36, 20);
            this.txtSub3.Name = "txtSub3";
            this.txtSub3.Size = new System.Drawing.Size(36, 20);
            this.txtSub4.Name = "txtSub4";
            this.txtSub4.Size = new System.Drawing.Size(36, 20);
            this.lblGateway.Name = "lblGateway";
            this.lblGateway.Size = new System.Drawing.Size(120, 23);
            this.lblGateway.Text = "Gateway";
            this.lblGateway.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtGIP1.Name = "txtGIP1";
            this.txtGIP1.Size = new System.Drawing.Size(36, 20);
            this.txtGIP2.Name = "txtGIP2";
            this.txtGIP2.Size = new System.Drawing.Size(36, 20);
            this.txtGIP3.Name = "txtGIP3";
            this.txtGIP3.Size = new System.Drawing.Size(36, 20);
            this.txtGIP4.Name = "txtGIP4";
            this.txtGIP4.Size = new System.Drawing.Size(36, 20);
            this.lblLAN2ControllerIP.Name = "lblLAN2ControllerIP";
            this.lblLAN2ControllerIP.Size = new System.Drawing.Size(120, 23);
            this.lblLAN2ControllerIP.Text = "LAN2 Controller IP";
            this.lblLAN2ControllerIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLAN2ControllerIP.Click += new System.EventHandler(this.lblLAN2ControllerIP_Click);
            this.Lan2IP1.Name = "Lan2IP1";
            this.Lan2IP1.Size = new System.Drawing.Size(36, 20);
            this.Lan2IP2.Name = "Lan2IP2";
            this.Lan2IP2.Size = new System.Drawing.Size(36, 20);
            this.Lan2IP3.Name = "Lan2IP3";
            this.Lan2IP3.Size = new System.Drawing.Size(36, 20);
            this.Lan2IP4.Name = "Lan2IP4";
            this.Lan2IP4.Size = new System.Drawing.Size(36, 20);
            this.lblLan2CIPR.Name = "lblLan2CIPR";
            this.lblLan2CIPR.Size = new System.Drawing.Size(120, 23);
            this.lblLan2CIPR.Text = "LAN2 RCIP";
            this.lblLan2CIPR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Lan2IP1R.Name = "Lan2IP1R";
            this.Lan2IP1R.Size = new System.Drawing.Size(36, 20);
            this.Lan2IP2R.Name = "Lan2IP2R";
            this.Lan2IP2R.Size = new System.Drawing.Size(36, 20);
            this.Lan2IP3R.Name = "Lan2IP3R";
            this.Lan2IP3R.Size = new System.Drawing.Size(36, 20);
            this.Lan2IP4R.Name = "Lan2IP4R";
            this.Lan2IP4R.Size = new System.Drawing.Size(36, 20);
            this.DGVDrv.Name = "DGVDrv";
            this.DGVDrv.Size = new System.Drawing.Size(720, 150);
            this.DGVDrv.AllowUserToAddRows = false;
            this.DGVDrv.ContextMenuStrip = this.contextMenuStrip1;
            this.DGVDrv.MultiSelect = false;
            this.DGVDrv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGVDrv.DoubleClick += new System.EventHandler(this.DGVDrv_DoubleClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.flowLan);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "LAN";
            // 
            // flowLan
            // 
            this.flowLan.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnReadLan,
            this.BtnWriteLan,
            this.BtnReadLANCfg,
            this.syntaxEdit1,
            this.flowUno1110,
            this.txtUNO1110Lan});
            this.flowLan.AutoScroll = true;
            this.flowLan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLan.Name = "flowLan";
            this.flowLan.SetFlowBreak(this.BtnReadLANCfg, true);
            this.flowLan.SetFlowBreak(this.syntaxEdit1, true);
            this.flowLan.SetFlowBreak(this.flowUno1110, true);
            this.flowLan.SetFlowBreak(this.txtUNO1110Lan, true);
            this.flowUno1110.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnUno1110LAN1R,
            this.BtnUno1110LAN2R,
            this.BtnUno1110LAN1W,
            this.BtnUno1110LAN2W});
            this.flowUno1110.AutoSize = true;
            this.flowUno1110.Name = "flowUno1110";
            this.BtnReadLan.Name = "BtnReadLan";
            this.BtnReadLan.AutoSize = true;
            this.BtnReadLan.Text = "Read LAN File";
            this.BtnReadLan.Click += new System.EventHandler(this.BtnReadLan_Click);
            this.BtnWriteLan.Name = "BtnWriteLan";
            this.BtnWriteLan.AutoSize = true;
            this.BtnWriteLan.Text = "Write LAN File";
            this.BtnWriteLan.Click += new System.EventHandler(this.BtnWriteLan_Click);
            this.BtnReadLANCfg.Name = "BtnReadLANCfg";
            this.BtnReadLANCfg.AutoSize = true;
            this.BtnReadLANCfg.Text = "Read LAN Config";
            this.BtnReadLANCfg.Click += new System.EventHandler(this.BtnReadLANCfg_Click);
            this.syntaxEdit1.Name = "syntaxEdit1";
            this.syntaxEdit1.Size = new System.Drawing.Size(720, 170);
            this.BtnUno1110LAN1R.Name = "BtnUno1110LAN1R";
            this.BtnUno1110LAN1R.AutoSize = true;
            this.BtnUno1110LAN1R.Text = "Read LAN1";
            this.BtnUno1110LAN1R.Click += new System.EventHandler(this.BtnUno1110LAN1R_Click);
            this.BtnUno1110LAN2R.Name = "BtnUno1110LAN2R";
            this.BtnUno1110LAN2R.AutoSize = true;
            this.BtnUno1110LAN2R.Text = "Read LAN2";
            this.BtnUno1110LAN2R.Click += new System.EventHandler(this.BtnUno1110LAN2R_Click);
            this.BtnUno1110LAN1W.Name = "BtnUno1110LAN1W";
            this.BtnUno1110LAN1W.AutoSize = true;
            this.BtnUno1110LAN1W.Text = "Write LAN1";
            this.BtnUno1110LAN1W.Click += new System.EventHandler(this.BtnUno1110LAN1W_Click);
            this.BtnUno1110LAN2W.Name = "BtnUno1110LAN2W";
            this.BtnUno1110LAN2W.AutoSize = true;
            this.BtnUno1110LAN2W.Text = "Write LAN2";
            this.BtnUno1110LAN2W.Click += new System.EventHandler(this.BtnUno1110LAN2W_Click);
            this.txtUNO1110Lan.Name = "txtUNO1110Lan";
            this.txtUNO1110Lan.Size = new System.Drawing.Size(720, 150);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.flow3G);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "3G / iRTU2020";
            // 
            // flow3G
            // 
            this.flow3G.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnRead3G,
            this.BtnWrite3G,
            this.syntaxEdit3,
            this.flowIRTU2020,
            this.btnReadStartup,
            this.BtnWriteStartup,
            this.BtnReadOPCUACfg,
            this.BtnWriteOPCUACfg,
            this.BtnMakeOPCUACert,
            this.txtIRT2020});
            this.flow3G.AutoScroll = true;
            this.flow3G.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow3G.Name = "flow3G";
            this.flow3G.SetFlowBreak(this.BtnWrite3G, true);
            this.flow3G.SetFlowBreak(this.syntaxEdit3, true);
            this.flow3G.SetFlowBreak(this.flowIRTU2020, true);
            this.flow3G.SetFlowBreak(this.BtnMakeOPCUACert, true);
            this.flow3G.SetFlowBreak(this.txtIRT2020, true);
            this.flowIRTU2020.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnIRTU2020ReadLAN,
            this.BtnIRTU2020WriteLAN,
            this.BtnIRTU2020ReadLANCFG,
            this.BtnIRTU2020ReadLANW,
            this.BtnIRTU2020WriteLANW,
            this.BtnIRTU2020Read3G,
            this.BtnIRTU2020Write3G,
            this.BtnIRTU2020Read3GStatus});
            this.flowIRTU2020.AutoSize = true;
            this.flowIRTU2020.Name = "flowIRTU2020";
            this.BtnRead3G.Name = "BtnRead3G";
            this.BtnRead3G.AutoSize = true;
            this.BtnRead3G.Text = "Read 3G";
            this.BtnRead3G.Click += new System.EventHandler(this.BtnRead3G_Click);
            this.BtnWrite3G.Name = "BtnWrite3G";
            this.BtnWrite3G.AutoSize = true;
            this.BtnWrite3G.Text = "Write 3G";
            this.BtnWrite3G.Click += new System.EventHandler(this.BtnWrite3G_Click);
            this.syntaxEdit3.Name = "syntaxEdit3";
            this.syntaxEdit3.Size = new System.Drawing.Size(720, 120);
            this.BtnIRTU2020ReadLAN.Name = "BtnIRTU2020ReadLAN";
            this.BtnIRTU2020ReadLAN.AutoSize = true;
            this.BtnIRTU2020ReadLAN.Text = "Read LAN";
            this.BtnIRTU2020ReadLAN.Click += new System.EventHandler(this.BtnIRTU2020ReadLAN_Click);
            this.BtnIRTU2020WriteLAN.Name = "BtnIRTU2020WriteLAN";
            this.BtnIRTU2020WriteLAN.AutoSize = true;
            this.BtnIRTU2020WriteLAN.Text = "Write LAN";
            this.BtnIRTU2020WriteLAN.Click += new System.EventHandler(this.BtnIRTU2020WriteLAN_Click);
            this.BtnIRTU2020ReadLANCFG.Name = "BtnIRTU2020ReadLANCFG";
            this.BtnIRTU2020ReadLANCFG.AutoSize = true;
            this.BtnIRTU2020ReadLANCFG.Text = "Read LAN Config";
            this.BtnIRTU2020ReadLANCFG.Click += new System.EventHandler(this.BtnIRTU2020ReadLANCFG_Click);
            this.BtnIRTU2020ReadLANW.Name = "BtnIRTU2020ReadLANW";
            this.BtnIRTU2020ReadLANW.AutoSize = true;
            this.BtnIRTU2020ReadLANW.Text = "Read WLAN";
            this.BtnIRTU2020ReadLANW.Click += new System.EventHandler(this.BtnIRTU2020ReadLANW_Click);
            this.BtnIRTU2020WriteLANW.Name = "BtnIRTU2020WriteLANW";
            this.BtnIRTU2020WriteLANW.AutoSize = true;
            this.BtnIRTU2020WriteLANW.Text = "Write WLAN";
            this.BtnIRTU2020WriteLANW.Click += new System.EventHandler(this.BtnIRTU2020WriteLANW_Click);
            this.BtnIRTU2020Read3G.Name = "BtnIRTU2020Read3G";
            this.BtnIRTU2020Read3G.AutoSize = true;
            this.BtnIRTU2020Read3G.Text = "Read 3G";
            this.BtnIRTU2020Read3G.Click += new System.EventHandler(this.BtnIRTU2020Read3G_Click);
            this.BtnIRTU2020Write3G.Name = "BtnIRTU2020Write3G";
            this.BtnIRTU2020Write3G.AutoSize = true;
            this.BtnIRTU2020Write3G.Text = "Write 3G";
            this.BtnIRTU2020Write3G.Click += new System.EventHandler(this.BtnIRTU2020Write3G_Click);
            this.BtnIRTU2020Read3GStatus.Name = "BtnIRTU2020Read3GStatus";
            this.BtnIRTU2020Read3GStatus.AutoSize = true;
            this.BtnIRTU2020Read3GStatus.Text = "3G Status";
            this.BtnIRTU2020Read3GStatus.Click += new System.EventHandler(this.BtnIRTU2020Read3GStatus_Click);
            this.btnReadStartup.Name = "btnReadStartup";
            this.btnReadStartup.AutoSize = true;
            this.btnReadStartup.Text = "Read Startup";
            this.btnReadStartup.Click += new System.EventHandler(this.btnReadStartup_Click);
            this.BtnWriteStartup.Name = "BtnWriteStartup";
            this.BtnWriteStartup.AutoSize = true;
            this.BtnWriteStartup.Text = "Write Startup";
            this.BtnWriteStartup.Click += new System.EventHandler(this.BtnWriteStartup_Click);
            this.BtnReadOPCUACfg.Name = "BtnReadOPCUACfg";
            this.BtnReadOPCUACfg.AutoSize = true;
            this.BtnReadOPCUACfg.Text = "Read OPC UA Cfg";
            this.BtnReadOPCUACfg.Click += new System.EventHandler(this.BtnReadOPCUACfg_Click);
            this.BtnWriteOPCUACfg.Name = "BtnWriteOPCUACfg";
            this.BtnWriteOPCUACfg.AutoSize = true;
            this.BtnWriteOPCUACfg.Text = "Write OPC UA Cfg";
            this.BtnWriteOPCUACfg.Click += new System.EventHandler(this.BtnWriteOPCUACfg_Click);
            this.BtnMakeOPCUACert.Name = "BtnMakeOPCUACert";
            this.BtnMakeOPCUACert.AutoSize = true;
            this.BtnMakeOPCUACert.Text = "Make OPC UA Cert";
            this.BtnMakeOPCUACert.Click += new System.EventHandler(this.BtnMakeOPCUACert_Click);
            this.txtIRT2020.Name = "txtIRT2020";
            this.txtIRT2020.Size = new System.Drawing.Size(720, 170);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.flowController);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Controller";
            // 
            // flowController
            // 
            this.flowController.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnTop,
            this.btnuname,
            this.btnCPUFreq,
            this.btnlsusbv,
            this.lsusbt,
            this.lsusbv2,
            this.btnuptime,
            this.btndevices,
            this.BtnIfconfig,
            this.BtnDate,
            this.btnhwclock,
            this.syntaxEdit2,
            this.btnReset,
            this.BtnDelLogic,
            this.BtnDelCfg,
            this.KillKernel,
            this.BtnSyncronizCtrl,
            this.lblKernelPath,
            this.txtKernelPath,
            this.KernelBrowse,
            this.BtnTransferKernel});
            this.flowController.AutoScroll = true;
            this.flowController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowController.Name = "flowController";
            this.flowController.SetFlowBreak(this.btnhwclock, true);
            this.flowController.SetFlowBreak(this.syntaxEdit2, true);
            this.flowController.SetFlowBreak(this.BtnSyncronizCtrl, true);
            this.flowController.SetFlowBreak(this.BtnTransferKernel, true);
            this.BtnTop.Name = "BtnTop";
            this.BtnTop.AutoSize = true;
            this.BtnTop.Text = "Process";
            this.btnuname.Name = "btnuname";
            this.btnuname.AutoSize = true;
            this.btnuname.Text = "uname";
            this.btnuname.Click += new System.EventHandler(this.btnuname_Click);
            this.btnCPUFreq.Name = "btnCPUFreq";
            this.btnCPUFreq.AutoSize = true;
            this.btnCPUFreq.Text = "CPU Freq";
            this.btnCPUFreq.Click += new System.EventHandler(this.btnCPUFreq_Click);
            this.btnlsusbv.Name = "btnlsusbv";
            this.btnlsusbv.AutoSize = true;
            this.btnlsusbv.Text = "lsusb";
            this.btnlsusbv.Click += new System.EventHandler(this.btnlsusbv_Click);
            this.lsusbt.Name = "lsusbt";
            this.lsusbt.AutoSize = true;
            this.lsusbt.Text = "lsusb -t";
            this.lsusbt.Click += new System.EventHandler(this.lsusbt_Click);
            this.lsusbv2.Name = "lsusbv2";
            this.lsusbv2.AutoSize = true;
            this.lsusbv2.Text = "lsusb -v";
            this.lsusbv2.Click += new System.EventHandler(this.lsusbv2_Click);
            this.btnuptime.Name = "btnuptime";
            this.btnuptime.AutoSize = true;
            this.btnuptime.Text = "uptime";
            this.btnuptime.Click += new System.EventHandler(this.btnuptime_Click);
            this.btndevices.Name = "btndevices";
            this.btndevices.AutoSize = true;
            this.btndevices.Text = "Devices";
            this.btndevices.Click += new System.EventHandler(this.btndevices_Click);
            this.BtnIfconfig.Name = "BtnIfconfig";
            this.BtnIfconfig.AutoSize = true;
            this.BtnIfconfig.Text = "ifconfig";
            this.BtnIfconfig.Click += new System.EventHandler(this.BtnIfconfig_Click);
            this.BtnDate.Name = "BtnDate";
            this.BtnDate.AutoSize = true;
            this.BtnDate.Text = "date";
            this.BtnDate.Click += new System.EventHandler(this.BtnDate_Click);
            this.btnhwclock.Name = "btnhwclock";
            this.btnhwclock.AutoSize = true;
            this.btnhwclock.Text = "hwclock";
            this.btnhwclock.Click += new System.EventHandler(this.btnhwclock_Click);
            this.syntaxEdit2.Name = "syntaxEdit2";
            this.syntaxEdit2.Size = new System.Drawing.Size(720, 250);
            this.btnReset.Name = "btnReset";
            this.btnReset.AutoSize = true;
            this.btnReset.Text = "Reset Controller";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            this.BtnDelLogic.Name = "BtnDelLogic";
            this.BtnDelLogic.AutoSize = true;
            this.BtnDelLogic.Text = "Delete Logic";
            this.BtnDelLogic.Click += new System.EventHandler(this.BtnDelLogic_Click);
            this.BtnDelCfg.Name = "BtnDelCfg";
            this.BtnDelCfg.AutoSize = true;
            this.BtnDelCfg.Text = "Delete Configuration";
            this.BtnDelCfg.Click += new System.EventHandler(this.BtnDelCfg_Click);
            this.KillKernel.Name = "KillKernel";
            this.KillKernel.AutoSize = true;
            this.KillKernel.Text = "Kill Kernel";
            this.KillKernel.Click += new System.EventHandler(this.KillKernel_Click);
            this.BtnSyncronizCtrl.Name = "BtnSyncronizCtrl";
            this.BtnSyncronizCtrl.AutoSize = true;
            this.BtnSyncronizCtrl.Text = "Synchronize Controller";
            this.BtnSyncronizCtrl.Click += new System.EventHandler(this.BtnSyncronizCtrl_Click);
            this.lblKernelPath.Name = "lblKernelPath";
            this.lblKernelPath.Size = new System.Drawing.Size(120, 23);
            this.lblKernelPath.Text = "Kernel Folder";
            this.lblKernelPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtKernelPath.Name = "txtKernelPath";
            this.txtKernelPath.Size = new System.Drawing.Size(300, 20);
            this.KernelBrowse.Name = "KernelBrowse";
            this.KernelBrowse.AutoSize = true;
            this.KernelBrowse.Text = "...";
            this.KernelBrowse.Click += new System.EventHandler(this.KernelBrowse_Click);
            this.BtnTransferKernel.Name = "BtnTransferKernel";
            this.BtnTransferKernel.AutoSize = true;
            this.BtnTransferKernel.Text = "Transfer Kernel";
            this.BtnTransferKernel.Click += new System.EventHandler(this.BtnTransferKernel_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.flowTime);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Time";
            // 
            // flowTime
            // 
            this.flowTime.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblControllerDT,
            this.txtControllerDT,
            this.BtnReadTime,
            this.lblNTPServer,
            this.txtNTPServer,
            this.BtnSetTime,
            this.BtnSetTimeWithPC,
            this.BtnSetPCUtcTime,
            this.BtnHwclockW,
            this.BtnHwclockWUtc,
            this.lblTimeZone,
            this.ComboTimeZone,
            this.BtnTimeZone});
            this.flowTime.AutoScroll = true;
            this.flowTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowTime.Name = "flowTime";
            this.flowTime.SetFlowBreak(this.BtnReadTime, true);
            this.flowTime.SetFlowBreak(this.BtnSetTime, true);
            this.flowTime.SetFlowBreak(this.BtnSetPCUtcTime, true);
            this.flowTime.SetFlowBreak(this.BtnHwclockWUtc, true);
            this.flowTime.SetFlowBreak(this.BtnTimeZone, true);
            this.lblControllerDT.Name = "lblControllerDT";
            this.lblControllerDT.Size = new System.Drawing.Size(120, 23);
            this.lblControllerDT.Text = "Controller Time";
            this.lblControllerDT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtControllerDT.Name = "txtControllerDT";
            this.txtControllerDT.Size = new System.Drawing.Size(200, 20);
            this.BtnReadTime.Name = "BtnReadTime";
            this.BtnReadTime.AutoSize = true;
            this.BtnReadTime.Text = "Read Time";
            this.BtnReadTime.Click += new System.EventHandler(this.BtnReadTime_Click);
            this.lblNTPServer.Name = "lblNTPServer";
            this.lblNTPServer.Size = new System.Drawing.Size(120, 23);
            this.lblNTPServer.Text = "NTP Server";
            this.lblNTPServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNTPServer.Name = "txtNTPServer";
            this.txtNTPServer.Size = new System.Drawing.Size(200, 20);
            this.BtnSetTime.Name = "BtnSetTime";
            this.BtnSetTime.AutoSize = true;
            this.BtnSetTime.Text = "Set Time by NTP";
            this.BtnSetTime.Click += new System.EventHandler(this.BtnSetTime_Click);
            this.BtnSetTimeWithPC.Name = "BtnSetTimeWithPC";
            this.BtnSetTimeWithPC.AutoSize = true;
            this.BtnSetTimeWithPC.Text = "Set PC Local Time";
            this.BtnSetTimeWithPC.Click += new System.EventHandler(this.BtnSetTimeWithPC_Click);
            this.BtnSetPCUtcTime.Name = "BtnSetPCUtcTime";
            this.BtnSetPCUtcTime.AutoSize = true;
            this.BtnSetPCUtcTime.Text = "Set PC UTC Time";
            this.BtnSetPCUtcTime.Click += new System.EventHandler(this.BtnSetPCUtcTime_Click);
            this.BtnHwclockW.Name = "BtnHwclockW";
            this.BtnHwclockW.AutoSize = true;
            this.BtnHwclockW.Text = "hwclock -w";
            this.BtnHwclockW.Click += new System.EventHandler(this.BtnHwclockW_Click);
            this.BtnHwclockWUtc.Name = "BtnHwclockWUtc";
            this.BtnHwclockWUtc.AutoSize = true;
            this.BtnHwclockWUtc.Text = "hwclock -w --utc";
            this.BtnHwclockWUtc.Click += new System.EventHandler(this.BtnHwclockWUtc_Click);
            this.lblTimeZone.Name = "lblTimeZone";
            this.lblTimeZone.Size = new System.Drawing.Size(120, 23);
            this.lblTimeZone.Text = "Time Zone";
            this.lblTimeZone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ComboTimeZone.Name = "ComboTimeZone";
            this.ComboTimeZone.Size = new System.Drawing.Size(200, 21);
            this.BtnTimeZone.Name = "BtnTimeZone";
            this.BtnTimeZone.AutoSize = true;
            this.BtnTimeZone.Text = "Set Time Zone";
            this.BtnTimeZone.Click += new System.EventHandler(this.BtnTimeZone_Click);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.flowLicense);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "License";
            // 
            // flowLicense
            // 
            this.flowLicense.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblLicense,
            this.txtLicense,
            this.lblSite,
            this.txtSite,
            this.lblMACID,
            this.txtMACID,
            this.chModbus,
            this.chDNP3,
            this.chIEC8705,
            this.chBACNET,
            this.BtnGetLicense,
            this.BtnGetLicenseOffline,
            this.BtnMoveLicense,
            this.uiButton2});
            this.flowLicense.AutoScroll = true;
            this.flowLicense.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLicense.Name = "flowLicense";
            this.flowLicense.SetFlowBreak(this.txtLicense, true);
            this.flowLicense.SetFlowBreak(this.txtSite, true);
            this.flowLicense.SetFlowBreak(this.txtMACID, true);
            this.flowLicense.SetFlowBreak(this.chBACNET, true);
            this.flowLicense.SetFlowBreak(this.uiButton2, true);
            this.lblLicense.Name = "lblLicense";
            this.lblLicense.Size = new System.Drawing.Size(120, 23);
            this.lblLicense.Text = "License Key";
            this.lblLicense.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtLicense.Name = "txtLicense";
            this.txtLicense.Size = new System.Drawing.Size(300, 20);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(120, 23);
            this.lblSite.Text = "Site";
            this.lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSite.Name = "txtSite";
            this.txtSite.Size = new System.Drawing.Size(300, 20);
            this.lblMACID.Name = "lblMACID";
            this.lblMACID.Size = new System.Drawing.Size(120, 23);
            this.lblMACID.Text = "MAC ID";
            this.lblMACID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtMACID.Name = "txtMACID";
            this.txtMACID.Size = new System.Drawing.Size(150, 20);
            this.chModbus.Name = "chModbus";
            this.chModbus.AutoSize = true;
            this.chModbus.Text = "Modbus";
            this.chDNP3.Name = "chDNP3";
            this.chDNP3.AutoSize = true;
            this.chDNP3.Text = "DNP3";
            this.chIEC8705.Name = "chIEC8705";
            this.chIEC8705.AutoSize = true;
            this.chIEC8705.Text = "IEC 870-5";
            this.chBACNET.Name = "chBACNET";
            this.chBACNET.AutoSize = true;
            this.chBACNET.Text = "BACnet";
            this.BtnGetLicense.Name = "BtnGetLicense";
            this.BtnGetLicense.AutoSize = true;
            this.BtnGetLicense.Text = "Get License";
            this.BtnGetLicense.Click += new System.EventHandler(this.BtnGetLicense_Click);
            this.BtnGetLicenseOffline.Name = "BtnGetLicenseOffline";
            this.BtnGetLicenseOffline.AutoSize = true;
            this.BtnGetLicenseOffline.Text = "Get License Offline";
            this.BtnGetLicenseOffline.Click += new System.EventHandler(this.BtnGetLicenseOffline_Click);
            this.BtnMoveLicense.Name = "BtnMoveLicense";
            this.BtnMoveLicense.AutoSize = true;
            this.BtnMoveLicense.Text = "Move License";
            this.BtnMoveLicense.Click += new System.EventHandler(this.BtnMoveLicense_Click);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.AutoSize = true;
            this.uiButton2.Text = "Read License";
            this.uiButton2.Click += new System.EventHandler(this.uiButton2_Click_1);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteDriverToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            this.deleteDriverToolStripMenuItem.Name = "deleteDriverToolStripMenuItem";
            this.deleteDriverToolStripMenuItem.Text = "&Delete Driver";
            this.deleteDriverToolStripMenuItem.Click += new System.EventHandler(this.deleteDriverToolStripMenuItem_Click);
            // 
            // flowButtons
            // 
            this.flowButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnCancel,
            this.BtnApply});
            this.flowButtons.AutoSize = true;
            this.flowButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowButtons.Name = "flowButtons";
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.AutoSize = true;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            this.BtnApply.Name = "BtnApply";
            this.BtnApply.AutoSize = true;
            this.BtnApply.Text = "Apply";
            this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
            // 
            // FrmOptions
            // 
            this.ClientSize = new System.Drawing.Size(780, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.flowButtons);
            this.Name = "FrmOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Options";
            ((System.ComponentModel.ISupportInitialize)(this.DGVDrv)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
