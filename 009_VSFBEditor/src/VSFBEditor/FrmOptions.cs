/*
 * Edits a project's options in a dialog. The constructor reads editor-wide settings from
 * options.xml beside the executable and lists the files of the TimeZone folder. It then loads the
 * project's .cfg when one exists and binds the driver list to the grid. SaveOptions writes back
 * the same Node/Name/Value layout that LoadOptions reads, so the key names in the two must agree.
 * The FTP delete helpers build a server address from the controller IP boxes and log in with the
 * account from options.xml. MakeOPCUaServerCfgFile turns a driver folder's OPCUaTags.xml into
 * three XML files whose numeric node ids must agree with each other.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Xml.Xsl;
using System.IO.Ports;




namespace VSFBEditor
{
	public partial class FrmOptions : System.Windows.Forms.Form
	{
		// The project file; the .cfg and .lx are named after it and the drivers' "\" paths start
		// in its folder.
		private string _ViewName;
		/// <summary>
		/// Rows of the driver grid and of the Drivers node in the .cfg. LoadOptions replaces this
		/// list object, so the grid has to be bound after loading, which is the order the
		/// constructor uses.
		/// </summary>
		private BindingList<DrvStruct> DrvList = new BindingList<DrvStruct>();
		// The controller login and the choice of FTP/Telnet or SFTP/SSH are the editor's settings.
		private bool _UseSFTP;
		/// <summary>
		/// These three come from options.xml in the constructor and stay null when that file is
		/// missing. deletebyFTP4ECU1911 uses all three to reach and log in to the controller.
		/// </summary>
		private string _LinuxUser;
		private string _rootPass;
		private string _FTPPort;
		private TelnetConnection tc;

		/// <summary>
		/// The options of the project saved as pViewName: what its .cfg holds, or empty fields
		/// when it has none yet.
		/// </summary>
		public FrmOptions(string pViewName)
		{
			// Creates the designer controls. Every later step fills them, so this call has to run
			// first.
			InitializeComponent();
			_ViewName = pViewName;
			// Editor-wide settings, kept apart from the per-project .cfg read further down. When
			// this file is missing, the login fields stay null, SFTP stays off and no controller
			// list is filled.
			string OptPath = Application.StartupPath + "\\options.xml";
			if (File.Exists(OptPath))
			{
				ReadOptions Opts = new ReadOptions();
				Opts.ReadXml(OptPath);
				_LinuxUser = Opts.GetOption("LinuxUser");
				_rootPass = Opts.GetOption("RootPass");
				_FTPPort = Opts.GetOption("FTPPort");
				// Only the exact text "True" turns SFTP on. Any other text, such as "true", leaves
				// it off.
				_UseSFTP = Opts.GetOption("UseSFTP") == "True";
				// An edition offers only its own controllers (keys as in FrmNewDrivercs.SetIDEType).
				switch (Opts.GetOption("IDEType"))
				{
					// An IDEType that matches none of these four keys leaves the controller list
					// unfilled.
					case "12D1D59A-DA09-4b1a-97CE-A3B802905192": FillcontrollerRennetix(); break;
					case "5D796853-B131-4d20-8570-8BFF01210A44": FillcontrollerAMS(); break;
					case "851CF225-EAEB-4cfe-B418-887E44507BA6": FillcontrollerTakin(); break;
					case "349932E3-4FC2-4CCA-8F65-768EAF5CC03C": FillcontrollerBec(); break;
				}
			}
			// Every file below this folder, at any depth, becomes a combo entry named by its path
			// relative to the folder. For example, with TZPath C:\App\TimeZone, the file
			// C:\App\TimeZone\Europe\Berlin is listed as Europe\Berlin; the +1 drops the
			// separating backslash.
			string TZPath = Application.StartupPath + "\\TimeZone";
			if (Directory.Exists(TZPath))
			{
				foreach (string aFile in Directory.GetFiles(TZPath, "*", SearchOption.AllDirectories))
					ComboTimeZone.Items.Add(aFile.Substring(TZPath.Length + 1));
			}
			// The .cfg takes its name from what utility.GetFileName derives from _ViewName.
			// Without that file, the fields keep their designer defaults and DrvList stays empty.
			string CfgPath = utility.GetFileName(_ViewName) + ".cfg";
			if (File.Exists(CfgPath))
				LoadOptions(CfgPath);
			// Bound only after LoadOptions, because that call swaps in a new DrvList object. A
			// binding made earlier would keep showing the old, empty list.
			DGVDrv.DataSource = DrvList;
			// Run last so that it tests the target read from the .cfg rather than the designer
			// default.
			EnableItems();
		}

		/// <summary>
		/// Fills the form from a .cfg as SaveOptions writes it.
		/// </summary>
		private void LoadOptions(string pPath)
		{
			ReadOptions Opts = new ReadOptions();
			// ReadProjectXml reads the project file, where the constructor used ReadXml for
			// options.xml. Each key asked for below matches a Name element that SaveOptions
			// writes.
			Opts.ReadProjectXml(pPath);
			// Checked only when the stored text is exactly "True", which is what bool.ToString
			// produces in SaveOptions.
			chVSLEOPC.Checked = Opts.GetOption("VSLEOPCEnable") == "True";
			txtScanTime.Text = Opts.GetOption("LogicScanTime");
			txtInstance.Text = Opts.GetOption("VSLEOPCInstance");
			ComboTargetH.Text = Opts.GetOption("TargetH");
			DrvDeadTime.Text = Opts.GetOption("OPCSRVDeadTime");
			txtWDT.Text = Opts.GetOption("WDT");
			txtTempPath.Text = Opts.GetOption("TempPath");
			// The address values are stored as dotted strings, and SetIP splits each back into its
			// four boxes.
			SetIP(Opts.GetOption("CIP"), txtIP1, txtIP2, txtIP3, txtIP4);
			SetIP(Opts.GetOption("SubMask"), txtSub1, txtSub2, txtSub3, txtSub4);
			SetIP(Opts.GetOption("Gateway"), txtGIP1, txtGIP2, txtGIP3, txtGIP4);
			SetIP(Opts.GetOption("RCIP"), txtIP1R, txtIP2R, txtIP3R, txtIP4R);
			SetIP(Opts.GetOption("MIP"), txtIP1M, txtIP2M, txtIP3M, txtIP4M);
			SetIP(Opts.GetOption("Lan2CIP"), Lan2IP1, Lan2IP2, Lan2IP3, Lan2IP4);
			SetIP(Opts.GetOption("Lan2CIPR"), Lan2IP1R, Lan2IP2R, Lan2IP3R, Lan2IP4R);
			// Replaces the list object instead of filling the bound one, which is why the
			// constructor binds the grid after this call.
			DrvList = Opts.GetDrvList();
		}

		/// <summary>
		/// Splits on dots and gives box i the i-th part, or an empty string when there are fewer
		/// parts. So "10.0.1" fills three boxes and clears the fourth, and parts beyond the fourth
		/// are dropped. The "..." that SaveOptions writes for four empty boxes splits into four
		/// empty strings, so blanks round-trip.
		/// </summary>
		private static void SetIP(string pIP, params TextBox[] pOctets)
		{
			string[] Parts = pIP.Split('.');
			for (int i = 0; i < pOctets.Length; i++)
				pOctets[i].Text = i < Parts.Length ? Parts[i] : "";
		}

		/// <summary>
		/// Enables the file buttons of the UNO-1110 and the iRTU2020 only for that target.
		/// </summary>
		private void EnableItems()
		{
			// Exact, case-sensitive comparisons against the combo text. The panels keep the state
			// set here until this method is called again.
			flowUno1110.Enabled = ComboTargetH.Text == "UNO-1110" || ComboTargetH.Text == "UNO-1110LX";
			flowIRTU2020.Enabled = ComboTargetH.Text == "iRTU2020";
		}

		/// <summary>
		/// Deletes a logic file by FTP from a controller of the ECU-1911 family, which has no shell
		/// to do it: pFile is taken from the FTP login folder. 0 when the file is gone.
		/// </summary>
		private int deletebyFTP4ECU1911(string pFile)
		{
			return new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass).delete(pFile) ? 0 : 1;
		}

		/// <summary>
		/// The same for a UC-7122/7124, whose logic lies in StorageDisk/PSLE under the login folder.
		/// </summary>
		private int deletebyFTP4UC7122(string pFile)
		{
			// Same server, account and return codes. pFile is passed through unchanged, so any
			// subfolder must already be part of it.
			return deletebyFTP4ECU1911(pFile);
		}

		/// <summary>
		/// Writes the form to the project's .cfg: a root Options element with a Version, then one
		/// Node per setting, each holding Name, Desc and Value. LoadOptions reads the values back
		/// by Name, so renaming a Name here would stop that setting from loading.
		/// </summary>
		private void SaveOptions()
		{

            // FileMode.Create truncates an existing .cfg, so the file holds only what this call
            // writes. A null encoding makes XmlTextWriter write UTF-8 without an encoding
            // attribute.
            XmlTextWriter wr = new XmlTextWriter(new FileStream(utility.GetFileName(_ViewName) + ".cfg", FileMode.Create), null);
            wr.Formatting = Formatting.Indented;
            wr.Indentation = 5;
            wr.WriteStartDocument();

            // Root
            wr.WriteStartElement("Options");

            // Version
            wr.WriteStartElement("Version");
            // Fixed format version; LoadOptions does not ask for it.
            wr.WriteString("1.0.0");
            wr.WriteEndElement();

            // VSLEOPCEnable
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("VSLEOPCEnable");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("VSLEOPCEnable");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");
            // bool.ToString writes "True" or "False", the forms LoadOptions compares against.
            wr.WriteString(chVSLEOPC.Checked.ToString());
            wr.WriteEndElement();

            wr.WriteEndElement();

            // LogicScanTime
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("LogicScanTime");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("LogicScanTime");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");
            // Numeric settings are stored exactly as typed, with no parsing or range check, so any
            // text in the box reaches the file.
            wr.WriteString(txtScanTime.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // VSLEOPCInstance
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("VSLEOPCInstance");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("VSLEOPCInstance");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");
            wr.WriteString(txtInstance.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // TargetH
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("TargetH");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("TargetH");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");
            // The target text saved here is what EnableItems tests after the next load.
            wr.WriteString(ComboTargetH.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // OPCSRVDeadTime
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("OPCSRVDeadTime");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("OPCSRVDeadTime");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");
            wr.WriteString(DrvDeadTime.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // WDT
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("WDT");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("WDT");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");
            wr.WriteString(txtWDT.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // TempPath
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("TempPath");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("TempPath");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");
            wr.WriteString(txtTempPath.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // CIP
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("CIP");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("CIP");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");

            wr.WriteString(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // SubMask
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("SubMask");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("SubMask");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");

            wr.WriteString(txtSub1.Text + "." + txtSub2.Text + "." + txtSub3.Text + "." + txtSub4.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // GIP
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            // Stored under the key Gateway, the name LoadOptions asks for.
            wr.WriteString("Gateway");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("Gateway");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");

            wr.WriteString(txtGIP1.Text + "." + txtGIP2.Text + "." + txtGIP3.Text + "." + txtGIP4.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // RCIP
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("RCIP");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("RCIP");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");

            wr.WriteString(txtIP1R.Text + "." + txtIP2R.Text + "." + txtIP3R.Text + "." + txtIP4R.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();


            // MIP
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("MIP");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("MIP");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");

            wr.WriteString(txtIP1M.Text + "." + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();

            // Lan2CIP
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("Lan2CIP");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("Lan2CIP");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");

            wr.WriteString(Lan2IP1.Text + "." + Lan2IP2.Text + "." + Lan2IP3.Text + "." + Lan2IP4.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();



            // Lan2CIPR
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("Lan2CIPR");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("Lan2CIPR");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");

            wr.WriteString(Lan2IP1R.Text + "." + Lan2IP2R.Text + "." + Lan2IP3R.Text + "." + Lan2IP4R.Text);
            wr.WriteEndElement();

            wr.WriteEndElement();


            // Drivers
            wr.WriteStartElement("Node");

            wr.WriteStartElement("Name");
            wr.WriteString("Drivers");
            wr.WriteEndElement();

            wr.WriteStartElement("Desc");
            wr.WriteString("Drivers");
            wr.WriteEndElement();

            wr.WriteStartElement("Value");

            // One Drv element per list entry, in list order. Driver data goes into attributes
            // inside this Node's Value instead of being text.
            foreach ( DrvStruct aDS in DrvList)
            {
                // Drv
                wr.WriteStartElement("Drv");

                // The first attribute is spelled lower-case "name" and the rest are capitalised.
                // Whatever reads the drivers back must use the same spellings.
                wr.WriteAttributeString("name", aDS.Name);

                wr.WriteAttributeString("Path", aDS.Path);

                wr.WriteAttributeString("Type", aDS.Type);

                // Written as "True" or "False".
                wr.WriteAttributeString("Enable", aDS.Enable.ToString());

                wr.WriteEndElement();
            }

            // Closes Value, then the Drivers Node; the next end closes the root Options.
            wr.WriteEndElement();
 
            wr.WriteEndElement();

            // Root End

            wr.WriteEndElement();

            // Write to file
            wr.Close();
		}

        /// <summary>
        /// Maps a range label to its code as a decimal string. The label is trimmed but must
        /// otherwise match a case exactly, including letter case. For example, " 4-20 " trims to
        /// "4-20" and gives "384", while "4-20mA" matches nothing.
        /// </summary>
        private string GetAPAXRangeCode(string pRangeStr)
        {
            // Returned for any label no case matches, including empty or whitespace-only input.
            string Code = "0";

            // Trim removes only surrounding whitespace. A null label throws here instead of
            // returning "0".
            switch (pRangeStr.Trim())
            {
                case "-15TO+15mv":
                    Code = "256";
                    break;
                case "-50TO+50mv":
                    Code = "257";
                    break;
                case "-100TO+100mv":
                    Code = "258";
                    break;
                case "-150TO+150mv":
                    Code = "259";
                    break;
                case "-500TO+500mv":
                    Code = "260";
                    break;
                case "0TO+150mv":
                    Code = "261";
                    break;
                case "0TO+500mv":
                    Code = "262";
                    break;
                case "4-20":
                    Code = "384";
                    break;
                case "-20TO+20":
                    Code = "385";
                    break;
                case "0-20":
                    Code = "386";
                    break;
                case "-1TO+1V":
                    Code = "320";
                    break;
                case "-2.5TO+2.5V":
                    Code = "321";
                    break;
                case "-5TO+5V":
                    Code = "322";
                    break;
                case "-10TO+10V":
                    Code = "323";
                    break;
                case "-15TO+15V":
                    Code = "324";
                    break;
                case "0TO+1V":
                    Code = "325";
                    break;
                case "0TO+2.5V":
                    Code = "326";
                    break;
                case "0TO+5V":
                    Code = "327";
                    break;
                case "0TO+10V":
                    Code = "328";
                    break;
                case "0TO+15V":
                    Code = "329";
                    break;
                // Labels for the same sensor differ only in their range text, so each needs its
                // own exact case. "PT100(3851)-0TO+100" gives "517", but "PT100(3851)-0TO100"
                // gives "0".
                case "PT100(3851)-200TO+850":
                    Code = "512";
                    break;
                case "PT100(3851)-120TO+130":
                    Code = "513";
                    break;
                case "PT100(3851)-200TO+200":
                    Code = "514";
                    break;
                case "PT100(3851)-100TO+100":
                    Code = "515";
                    break;
                case "PT100(3851)-50TO+150":
                    Code = "516";
                    break;
                case "PT100(3851)-0TO+100":
                    Code = "517";
                    break;
                case "PT100(3851)-0TO+200":
                    Code = "518";
                    break;
                case "PT100(3851)-0TO+400":
                    Code = "519";
                    break;
                case "PT100(3851)-0TO+600":
                    Code = "520";
                    break;
                case "PT200(3851)-200TO+850":
                    Code = "544";
                    break;
                case "PT200(3851)-120TO+130":
                    Code = "545";
                    break;
                case "PT500(3851)-200TO+850":
                    Code = "576";
                    break;
                case "PT500(3851)-120TO+130":
                    Code = "577";
                    break;
                case "PT1000(3851)-200TO+850":
                    Code = "608";
                    break;
                case "PT1000(3851)-120TO+130":
                    Code = "609";
                    break;
                case "PT1000(3851)-40TO+160":
                    Code = "610";
                    break;
                case "PT100(3916)-200TO+850":
                    Code = "640";
                    break;
                case "PT100(3916)-120TO+130":
                    Code = "641";
                    break;
                case "PT100(3916)-200TO+200":
                    Code = "642";
                    break;
                case "PT100(3916)-100TO+100":
                    Code = "643";
                    break;
                case "PT100(3916)-50TO+150":
                    Code = "644";
                    break;
                case "PT100(3916)-0TO+100":
                    Code = "645";
                    break;
                case "PT100(3916)-0TO+200":
                    Code = "646";
                    break;
                case "PT100(3916)-0TO+400":
                    Code = "647";
                    break;
                case "PT100(3916)-0TO+600":
                    Code = "648";
                    break;
                case "PT200(3916)-200TO+850":
                    Code = "672";
                    break;
                case "PT200(3916)-120TO+130":
                    Code = "673";
                    break;
                case "PT500(3916)-200TO+850":
                    Code = "704";
                    break;
                case "PT500(3916)-120TO+130":
                    Code = "705";
                    break;
                case "PT1000(3916)-200TO+850":
                    Code = "736";
                    break;
                case "PT1000(3916)-120TO+130":
                    Code = "737";
                    break;
                case "PT1000(3916)-40TO+160":
                    Code = "738";
                    break;
                case "BALCO(500)-30TO120":
                    Code = "768";
                    break;
                case "NI(518)-80TO100":
                    Code = "800";
                    break;
                case "NI(518)-0TO100":
                    Code = "801";
                    break;
                case "NI(508)-0TO100":
                    Code = "832";
                    break;
                case "NI(508)-50TO200":
                    Code = "833";
                    break;
                case "TH(3K)-0TO100":
                    Code = "864";
                    break;
                case "TH(10K)-0TO100":
                    Code = "896";
                    break;
                case "TH(10K)-05TO100":
                    Code = "897";
                    break;
                // Letter case is part of the match: "TCJ-0TO760" gives "1024", while "tcj-0TO760"
                // falls through to "0".
                case "TCJ-0TO760":
                    Code = "1024";
                    break;
                case "TCJ-200TO1200":
                    Code = "1025";
                    break;
                case "TCK-0TO1370":
                    Code = "1056";
                    break;
                case "TCK-270TO1372":
                    Code = "1057";
                    break;
                case "TCT-100TO400":
                    Code = "1088";
                    break;
                case "TCT-270TO400":
                    Code = "1089";
                    break;
                case "TCE-0TO1000":
                    Code = "1120";
                    break;
                case "TCE-270TO1000":
                    Code = "1121";
                    break;
                case "TCR+500TO1750":
                    Code = "1152";
                    break;
                case "TCR-0TO1768":
                    Code = "1153";
                    break;
                case "TCS+500TO1750":
                    Code = "1184";
                    break;
                case "TCS-0TO1768":
                    Code = "1185";
                    break;
                case "TCB+500TO1800":
                    Code = "1216";
                    break;
                case "TCB+300TO1820":
                    Code = "1217";
                    break;
            }

            return Code;
        }

        /// <summary>
        /// Builds three linked XML files in the driver folder pFullDrvPath from its options.xml and
        /// OPCUaTags.xml. They are a server config, a node set with one object and one variable per
        /// tag, and a sub-system file that gives each variable an address. Any exception, such as a
        /// missing file or tag attribute, stops the work at that point, and files already finished
        /// stay on disk.
        /// </summary>
        private void MakeOPCUaServerCfgFile(string pFullDrvPath)
        {
            try
            {
                ReadOptions Opts = new ReadOptions();

                // The driver folder's own options.xml, not the editor-wide one read in the
                // constructor.
                Opts.ReadXml(pFullDrvPath + "\\options.xml");

                string StrInstance = Opts.GetOption("Instance");

                // Becomes the Port of the Binding element exactly as read, with no check.
                string StrTcpPort = Opts.GetOption("TCPPort");

                // Data type name chosen for the current tag in the switch below. It is reused as
                // the element name for the tag's initial value.
                string StrType = "";

                // FileMode.Create replaces any earlier file of this name in the driver folder.
                XmlTextWriter wr = new XmlTextWriter(new FileStream(pFullDrvPath + "\\ConfigOpenOpcUa.xml", FileMode.Create), null);

                wr.Formatting = Formatting.Indented;

                wr.Indentation = 5;

                wr.WriteStartDocument();

                wr.WriteStartElement("ServerConfig");
                wr.WriteAttributeString("xmlns", "./ServerConfig.xsd");

                wr.WriteAttributeString("ServerName", "psleUAServer1");


                wr.WriteStartElement("Trace");
                wr.WriteAttributeString("Level", "ERROR");
                wr.WriteAttributeString("Output", "CONSOLE");
                wr.WriteEndElement();

                wr.WriteStartElement("Binding");
                wr.WriteAttributeString("Protocol", "TCP");
                wr.WriteAttributeString("Port", StrTcpPort);
                wr.WriteAttributeString("Encoding", "Binary");
                wr.WriteEndElement();

                // Node-set files the server loads, referenced by relative name. The last one and
                // the FileSubsystem entry name the two files this method writes next, so those
                // names must match the paths used below.
                wr.WriteStartElement("FileNodeSet");
                wr.WriteAttributeString("FullFileName", "./Opc.Ua.NodeSet2.Part3.xml");

                wr.WriteEndElement();


                wr.WriteStartElement("FileNodeSet");
                wr.WriteAttributeString("FullFileName", "./Opc.Ua.NodeSet2.Part4.xml");

                wr.WriteEndElement();

                wr.WriteStartElement("FileNodeSet");
                wr.WriteAttributeString("FullFileName", "./Opc.Ua.NodeSet2.Part5.xml");

                wr.WriteEndElement();

                wr.WriteStartElement("FileNodeSet");
                wr.WriteAttributeString("FullFileName", "./pslemodel.xml");

                wr.WriteEndElement();

                wr.WriteStartElement("FileSubsystem");
                wr.WriteAttributeString("FullFileName", "./pslemodelsub.xml");

                wr.WriteEndElement();

                // Closes ServerConfig; WriteEndDocument and Close then finish and release the
                // file.
                wr.WriteEndElement();

                wr.WriteEndDocument();

                // Closing releases this file before the writer variable is reused for the next
                // file.
                wr.Close();

                #region pslemodel.xml

                //Write pslemodel.xml

                wr = new XmlTextWriter(new FileStream(pFullDrvPath + "\\pslemodel.xml", FileMode.Create),null);

                wr.Formatting = Formatting.Indented;

                wr.Indentation = 5;

                wr.WriteStartDocument();


                // Root of the node set. The single Uri written next is namespace index 1, which
                // every ns=1 id in this file refers to.
                wr.WriteStartElement("UANodeSet");
                wr.WriteAttributeString("xmlns:uax", "http://opcfoundation.org/UA/2008/02/Types.xsd");
                wr.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                wr.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                wr.WriteAttributeString("xmlns", "http://opcfoundation.org/UA/2011/03/UANodeSet.xsd");

                wr.WriteStartElement("NamespaceUris");
                wr.WriteStartElement("Uri");

                // The same Uri is written into pslemodelsub.xml, so the ns=1 ids there refer to
                // the nodes defined here.
                wr.WriteString("https://www.controlvendor.example/pslemodel/");

                wr.WriteEndElement();
                wr.WriteEndElement();



                // Aliases give symbolic names to the standard numeric ids. Later elements can then
                // write DataType Int16 or ReferenceType HasComponent by name, so every name used
                // that way below needs an entry here.
                wr.WriteStartElement("Aliases");

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Boolean");
                wr.WriteString("i=1");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "SByte");
                wr.WriteString("i=2");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Byte");
                wr.WriteString("i=3");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Int16");
                wr.WriteString("i=4");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "UInt16");
                wr.WriteString("i=5");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Int32");
                wr.WriteString("i=6");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "UInt32");
                wr.WriteString("i=7");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Int64");
                wr.WriteString("i=8");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "UInt64");
                wr.WriteString("i=9");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Float");
                wr.WriteString("i=10");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Double");
                wr.WriteString("i=11");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "NodeId");
                wr.WriteString("i=17");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "StatusCode");
                wr.WriteString("i=19");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Number");
                wr.WriteString("i=26");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Integer");
                wr.WriteString("i=27");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "UInteger");
                wr.WriteString("i=28");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "Organizes");
                wr.WriteString("i=35");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasTypeDefinition");
                wr.WriteString("i=40");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasComponent");
                wr.WriteString("i=47");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasProperty");
                wr.WriteString("i=46");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasEventSource");
                wr.WriteString("i=36");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasNotifier");
                wr.WriteString("i=48");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasSubtype");
                wr.WriteString("i=45");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasModellingRule");
                wr.WriteString("i=37");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasEncoding");
                wr.WriteString("i=38");
                wr.WriteEndElement();

                wr.WriteStartElement("Alias");
                wr.WriteAttributeString("Alias", "HasDescription");
                wr.WriteString("i=39");
                wr.WriteEndElement();


                wr.WriteEndElement();

                // Parent object of all tags, fixed at ns=1;i=5001; each tag object written later
                // points back to this id.
                wr.WriteStartElement("UAObject");
                wr.WriteAttributeString("NodeId", "ns=1;i=5001");
                wr.WriteAttributeString("BrowseName", "PsleUaTags");

                wr.WriteStartElement("DisplayName");
                wr.WriteString("PsleUaTags");
                wr.WriteEndElement();

                wr.WriteStartElement("References");

                wr.WriteStartElement("Reference");

                wr.WriteAttributeString("ReferenceType", "HasTypeDefinition");
                wr.WriteString("i=61");
                wr.WriteEndElement();


                //Organizes
                wr.WriteStartElement("Reference");

                // IsForward false makes this an inverse reference, hanging the parent object under
                // the referenced node.
                wr.WriteAttributeString("ReferenceType", "Organizes");
                wr.WriteAttributeString("IsForward", "false");
                wr.WriteString("i=85");
                wr.WriteEndElement();


                //HasComponent
                XmlDocument OPCUaDoc = new XmlDocument();

                OPCUaDoc.Load(pFullDrvPath + "\\OPCUaTags.xml");

                int TagIndex = 6002;

                foreach (XmlNode aNode in OPCUaDoc.GetElementsByTagName("Tag"))
                {

                    // The test is case-sensitive while the type switches use ToUpper, so only
                    // exactly "SYS" is skipped. A tag without a Type attribute throws here and
                    // ends the method through the catch.
                    if (aNode.Attributes["Type"].Value != "SYS")
                    {

                        wr.WriteStartElement("Reference");

                        wr.WriteAttributeString("ReferenceType", "HasComponent");
                        // Forward HasComponent from the parent object to each tag object. With
                        // tags A (SYS), B and C, B gets ns=1;i=6002 and C gets ns=1;i=6003.
                        wr.WriteString("ns=1;i=" + TagIndex.ToString());
                        wr.WriteEndElement();

                        TagIndex++;
                    }
                }


                // Closes References, then the parent UAObject, so the tag objects that follow are
                // its siblings in the file.
                wr.WriteEndElement();
                wr.WriteEndElement();

                //Tag
                OPCUaDoc = new XmlDocument();

                OPCUaDoc.Load(pFullDrvPath + "\\OPCUaTags.xml");

                // Restarted so that the object ids match those listed by the first pass.
                TagIndex = 6002;

                foreach (XmlNode aNode in OPCUaDoc.GetElementsByTagName("Tag"))
                {

                    if (aNode.Attributes["Type"].Value != "SYS")
                    {
                        #region 集q
                        //UAObject
                        wr.WriteStartElement("UAObject");
                        wr.WriteAttributeString("NodeId", "ns=1;i=" + TagIndex.ToString());
                        wr.WriteAttributeString("BrowseName", aNode.Attributes["Name"].Value);
                        wr.WriteStartElement("References");

                        wr.WriteStartElement("Reference");
                        wr.WriteAttributeString("ReferenceType", "HasComponent");
                        wr.WriteAttributeString("IsForward", "false");
                        // Inverse link back to the parent object, pairing the forward HasComponent
                        // written in the first pass.
                        wr.WriteValue("ns=1;i=5001");
                        wr.WriteEndElement();

                        wr.WriteStartElement("Reference");
                        wr.WriteAttributeString("ReferenceType", "HasProperty");
                        // Forward HasProperty from the tag object to its variable.
                        wr.WriteValue("ns=1;i=" + (TagIndex + 200000).ToString());
                        wr.WriteEndElement();
                        // Closes References and the tag's UAObject before its variable is written
                        // as a sibling.
                        wr.WriteEndElement();
                        wr.WriteEndElement();

                        //UAVariable
                        wr.WriteStartElement("UAVariable");
                        wr.WriteAttributeString("NodeId", "ns=1;i=" + (TagIndex + 200000).ToString());
                        wr.WriteAttributeString("BrowseName", aNode.Attributes["Name"].Value);
                        // Concatenating the int gives the same text as TagIndex.ToString(),
                        // matching the object's NodeId.
                        wr.WriteAttributeString("ParentNodeId", "ns=1;i=" + TagIndex);

                        // Maps the upper-cased tag type to a data type and access level. DI, AI,
                        // UAI, FI, LI, ULI, LLI, ULLI and DBI get level 1; DO, AO, FO and DBO get
                        // level 3. ULI and ULLI map to Int32 and Int64, like LI and LLI. A type
                        // matching no case writes no DataType or access attributes and leaves
                        // StrType at the previous tag's value, or empty for the first tag.
                        switch (aNode.Attributes["Type"].Value.ToUpper())
                        {
                            case "DI":
                                wr.WriteAttributeString("DataType", "Boolean");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "Boolean";
                                break;
                            case "DO":
                                wr.WriteAttributeString("DataType", "Boolean");
                                wr.WriteAttributeString("UserAccessLevel", "3");
                                wr.WriteAttributeString("AccessLevel", "3");
                                StrType = "Boolean";
                                break;
                            case "AI":
                                wr.WriteAttributeString("DataType", "Int16");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "Int16";
                                break;
                            case "AO":
                                wr.WriteAttributeString("DataType", "Int16");
                                wr.WriteAttributeString("UserAccessLevel", "3");
                                wr.WriteAttributeString("AccessLevel", "3");
                                StrType = "Int16";
                                break;
                            case "UAI":
                                wr.WriteAttributeString("DataType", "UInt16");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "UInt16";
                                break;
                            case "FI":
                                wr.WriteAttributeString("DataType", "Float");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "Float";
                                break;
                            case "FO":
                                wr.WriteAttributeString("DataType", "Float");
                                wr.WriteAttributeString("UserAccessLevel", "3");
                                wr.WriteAttributeString("AccessLevel", "3");
                                StrType = "Float";
                                break;
                            case "LI":
                                wr.WriteAttributeString("DataType", "Int32");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "Int32";
                                break;
                            case "ULI":
                                wr.WriteAttributeString("DataType", "Int32");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "Int32";
                                break;
                            case "LLI":
                                wr.WriteAttributeString("DataType", "Int64");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "Int64";
                                break;
                            case "ULLI":
                                wr.WriteAttributeString("DataType", "Int64");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "Int64";
                                break;
                            case "DBI":
                                wr.WriteAttributeString("DataType", "Double");
                                wr.WriteAttributeString("UserAccessLevel", "1");
                                wr.WriteAttributeString("AccessLevel", "1");
                                StrType = "Double";
                                break;
                            case "DBO":
                                wr.WriteAttributeString("DataType", "Double");
                                wr.WriteAttributeString("UserAccessLevel", "3");
                                wr.WriteAttributeString("AccessLevel", "3");
                                StrType = "Double";
                                break;

                        }

                        wr.WriteStartElement("DisplayName");
                        wr.WriteString(aNode.Attributes["Name"].Value);
                        wr.WriteEndElement();

                        //References
                        wr.WriteStartElement("References");
                        // Type definition of the variable, plus an inverse HasProperty back to its
                        // object that pairs the forward reference written above.
                        wr.WriteStartElement("Reference");
                        wr.WriteAttributeString("ReferenceType", "HasTypeDefinition");
                        wr.WriteString("i=63");
                        wr.WriteEndElement();

                        wr.WriteStartElement("Reference");
                        wr.WriteAttributeString("ReferenceType", "HasProperty");
                        wr.WriteAttributeString("IsForward", "false");
                        wr.WriteString("ns=1;i=" + TagIndex);
                        wr.WriteEndElement();

                        wr.WriteEndElement();

                        //Value
                        wr.WriteStartElement("Value");

                        // The initial value goes in an element named after the data type. Init "0"
                        // on an AI tag gives an Int16 element holding 0 inside Value. A tag
                        // without an Init attribute throws here.
                        wr.WriteStartElement(StrType);

                        wr.WriteString(aNode.Attributes["Init"].Value);
                        wr.WriteEndElement();

                        wr.WriteEndElement();

                        // Closes the UAVariable of this tag.
                        wr.WriteEndElement();
                        #endregion
                        
                        TagIndex++;
                    }

                }

                // Closes UANodeSet; WriteEndDocument would also close any element still open.
                wr.WriteEndElement();

                wr.WriteEndDocument();

                wr.Close();



                #endregion

                //Write pslemodelsub.xml

                #region pslemodelsub.xml


                wr = new XmlTextWriter(new FileStream(pFullDrvPath + "\\pslemodelsub.xml", FileMode.Create),null);

                wr.Formatting = Formatting.Indented;

                wr.Indentation = 5;

                wr.WriteStartDocument();

                #region XML subsystem
                // The sub-system file gives each tag variable an address and an access right,
                // under the library named in VpiName with AccessMode Poll.
                wr.WriteStartElement("SubSystems");
                wr.WriteAttributeString("xmlns", "http://www.openopcua.org/SubSystem.xsd");

                wr.WriteStartElement("NamespaceUris");
                wr.WriteStartElement("Uri");

                wr.WriteString("https://www.controlvendor.example/pslemodel/");

                wr.WriteEndElement();
                wr.WriteEndElement();

                // One sub-system, fixed at ns=1;i=1000, holding every non-SYS tag.
                wr.WriteStartElement("SubSystem");
                wr.WriteAttributeString("SubSystemId", "ns=1;i=1000");
                wr.WriteAttributeString("SubSystemName", "pslemodelsub");
                wr.WriteAttributeString("VpiName", "libpbsOpenOpcUaVpi");
                wr.WriteAttributeString("AccessMode", "Poll");


                OPCUaDoc = new XmlDocument();

                OPCUaDoc.Load(pFullDrvPath + "\\OPCUaTags.xml");

                // Third pass, restarted at 6002 so that each Id equals the variable id written in
                // pslemodel.xml.
                TagIndex = 6002;

                foreach (XmlNode aNode in OPCUaDoc.GetElementsByTagName("Tag"))
                {

                    if (aNode.Attributes["Type"].Value != "SYS")
                    {

                        wr.WriteStartElement("Tag");

                        // The variable's id, TagIndex + 200000, not the object's id.
                        wr.WriteAttributeString("Id", "ns=1;i=" + (TagIndex + 200000).ToString());

                        wr.WriteAttributeString("Name", aNode.Attributes["Name"].Value);

                        wr.WriteAttributeString("Description", aNode.Attributes["Name"].Value);

                        // Zero-based position among the non-SYS tags: 6002 gives 0 and 6003 gives
                        // 1. SYS tags use up no address.
                        wr.WriteAttributeString("Address", (TagIndex - 6002).ToString());

                        // Same type mapping as in the node-set pass, with Input for the read-only
                        // types and Input_Output for DO, AO, FO and DBO; both switches must be
                        // kept in step. Some cases write the attributes in a different order,
                        // which XML does not treat as significant.
                        switch (aNode.Attributes["Type"].Value.ToUpper())
                        {
                            case "DI":
                                wr.WriteAttributeString("Type", "Boolean");
                                wr.WriteAttributeString("AccessRight", "Input");
                                break;
                            case "DO":
                                wr.WriteAttributeString("Type", "Boolean");
                                wr.WriteAttributeString("AccessRight", "Input_Output");
                                break;
                            case "AI":
                                wr.WriteAttributeString("Type", "Int16");
                                wr.WriteAttributeString("AccessRight", "Input");
                                break;
                            case "AO":
                                wr.WriteAttributeString("Type", "Int16");
                                wr.WriteAttributeString("AccessRight", "Input_Output");
                                break;
                            case "UAI":
                                wr.WriteAttributeString("Type", "UInt16");
                                wr.WriteAttributeString("AccessRight", "Input");
                                break;
                            case "FI":
                                wr.WriteAttributeString("Type", "Float");
                                wr.WriteAttributeString("AccessRight", "Input");
                                break;
                            case "FO":
                                wr.WriteAttributeString("Type", "Float");
                                wr.WriteAttributeString("AccessRight", "Input_Output");
                                break;
                            case "LI":
                                wr.WriteAttributeString("Type", "Int32");
                                wr.WriteAttributeString("AccessRight", "Input");
                                break;
                            case "ULI":
                                wr.WriteAttributeString("Type", "Int32");
                                wr.WriteAttributeString("AccessRight", "Input");
                                break;
                            case "LLI":

                                wr.WriteAttributeString("AccessRight", "Input");
                                wr.WriteAttributeString("Type", "Int64");
                                break;
                            case "ULLI":
                                wr.WriteAttributeString("AccessRight", "Input");
                                wr.WriteAttributeString("Type", "Int64");
                                break;
                            case "DBI":
                                wr.WriteAttributeString("AccessRight", "Input");
                                wr.WriteAttributeString("Type", "Double");
                                break;

                            case "DBO":
                                wr.WriteAttributeString("Type", "Double");
                                wr.WriteAttributeString("AccessRight", "Input_Output");
                                break;
                        }



                        wr.WriteEndElement();

                        TagIndex++;
                    }
                }
                // Closes SubSystem, then SubSystems.
                wr.WriteEndElement();

                wr.WriteEndElement();
                #endregion

                wr.WriteEndDocument();
                wr.Close();
                #endregion

            }
            catch (Exception ex)
            {
                // The exception is not rethrown; this message box, prefixed with the method name,
                // is the only report of it.
                System.Windows.Forms.MessageBox.Show("MakeOPCUaServerCfgFile-->" + ex.Message);
            }
        }


  
    }
}
