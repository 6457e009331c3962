/*
 * Retrieves licensing and system information from a Linux controller reached at the four-part IP
 * address in the form, and builds, reads and transfers license files for it. Each controller
 * operation chooses between plain FTP plus a shared telnet session and SSH/SFTP according to
 * _UseSFTP. A license request reads the controller's MAC address, sends it to a web service with
 * the license key and site text, and then writes the returned feature flags into an XOR-encoded
 * local file. That file can later be uploaded to the controller, or downloaded back and decoded to
 * fill the form. Kernel buttons upload a folder over FTP or stop the kernel process over telnet.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Linq;

using System.Threading;
using System.Management;
using System.Xml;
using System.ServiceModel.Description;
using System.ServiceModel;
using VSFBEditor.PSLEWsir;


namespace VSFBEditor
{
    public partial class FrmOptions : Form
    {

        /// <summary>
        /// Returns the controller's MAC address in lower case, or an empty string on any failure.
        /// The FTP path runs a remote script through telnet and fetches its output. The SFTP path
        /// runs the same script through ExecuteSSH and downloads the output over SFTP.
        /// </summary>
        private string getMACID()
        {
            string _MAC = "";
            // With plain FTP, the script is run over the shared telnet session and its output is
            // read back over FTP.
            if (_UseSFTP == false)        //If Normal FTP
            {
                MngFtp ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                    + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                // The remote command appends with >>, so both remote output files are deleted
                // first so that only this run's output is read.
                ftp.delete("/mnt/ramdisk/cfglan.txt");


                ftp.delete("/mnt/ramdisk/macid.txt");


                if (File.Exists(Application.StartupPath + "\\Temp\\cfglan.txt"))
                    File.Delete(Application.StartupPath + "\\Temp\\cfglan.txt");

                try
                {
                    // tc is a form-level telnet session created lazily and reused by other
                    // handlers. If a login fails, the object stays assigned, and later calls only
                    // check IsConnected.
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }

                    if (tc.IsConnected == true)
                    {
                        tc.WriteLine(" sh /home/velvatixLX/getmac.sh >> /mnt/ramdisk/cfglan.txt");
                        // The telnet write returns without waiting for the command, so this
                        // two-second pause gives the script time to write the file before it is
                        // downloaded.
                        System.Threading.Thread.Sleep(2000);
                        ftp.download("/mnt/ramdisk/cfglan.txt", Application.StartupPath + "\\Temp\\cfglan.txt");

                        syntaxEdit1.LoadFile(Application.StartupPath + "\\Temp\\cfglan.txt");
                        // Takes the first 17 characters, the length of six hex pairs joined by
                        // five separators. Output shorter than that throws, and the catch below
                        // turns it into an empty result.
                        _MAC = syntaxEdit1.Text.Substring(0, 17);
                    }
                    else
                    {
                        _MAC = "";
                    }

                }
                catch (Exception)
                {
                    _MAC = "";
                }
            }
            else //------- Use SSH Command
            {
                try
                {
                   
                    var sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, _LinuxUser, 
                            new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    sftp.Connect();
                    sftp.ChangeDirectory("/mnt/ramdisk/");
                    // The remote delete is allowed to fail silently, for example when the file
                    // does not exist yet.
                    try
                    {
                        sftp.Delete("macid.txt");
                    }
                    catch
                    {
                    }
                   
                        ExecuteSSH(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, "/home/velvatixLX/getmac.sh >> /mnt/ramdisk/macid.txt","");
                   
                
                    // File.OpenWrite does not truncate an existing file, so the old local copy is
                    // deleted first to keep stale trailing bytes out of the result.
                    if (File.Exists(Application.StartupPath + "\\Temp\\macid.txt"))
                        File.Delete(Application.StartupPath + "\\Temp\\macid.txt");

                    FileStream file = File.OpenWrite(Application.StartupPath + "\\Temp\\macid.txt");
                    sftp.DownloadFile("/mnt/ramdisk/macid.txt", file);
                    sftp.Disconnect();
                    file.Close();
                    
                    syntaxEdit1.LoadFile(Application.StartupPath + "\\Temp\\macid.txt");
                    // Unlike the FTP path, the whole trimmed file text is used as the MAC, not a
                    // fixed 17-character prefix.
                    _MAC = syntaxEdit1.Text.Trim();
                }
                catch (Exception ex)
                {

                    // On SFTP failure the error is shown, and _MAC keeps its empty initial value,
                    // so callers see an empty result.
                    MessageBox.Show(ex.Message);
                }
     
                
            }

            // Lower-casing keeps the MAC in one form for the web request and the license record,
            // whichever path produced it.
            return _MAC.ToLower();
        }
     
        
         /// <summary>
         /// Checks the license key first and then the site text. After the user confirms, it reads
         /// the MAC and asks the web service for feature flags. When any flag is non-empty, it
         /// passes them to GenLicenseFile. Any exception, including one from a missing XML element,
         /// ends in the outer message box.
         /// </summary>
         private void BtnGetLicense_Click(object sender, EventArgs e)
        {
             try
             {
                 if (txtLicense.Text != "")
                 {

                     // Get License  ---------------------
                     if (txtSite.Text != "")
                     {
                         if (MessageBox.Show("Are You sure  your PC is connected to internet and Controller with IP Address " +
                      txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                         {

                             //---------- Get MACID from IP Specified ---
                             txtMACID.Text = getMACID();


                             //----------- if MACID is there Then check number  ----------

                             if (txtMACID.Text != "")
                             {
                                 // The generated SOAP client's endpoint address is replaced before
                                 // the call, so the configured default address is not used.
                                 PSLEWsir.PSLELICWSSoapClient _gw = new PSLEWsir.PSLELICWSSoapClient();
                                 ServiceEndpoint se = _gw.Endpoint;

                                 EndpointAddress ea = new EndpointAddress("https://licensing.example/HMIUpdate/PSLELICWS.asmx");
                                 se.Address = ea;

                                 // The service returns an XML string that is expected to contain
                                 // Modbus, Dnp3, IEC and Bacnet elements.
                                 string rslt = _gw.GetLicense(txtLicense.Text, txtMACID.Text, txtSite.Text);

                                 //------------ Parse XML Result---------

                                 XmlDocument xmld = new XmlDocument();
                                 // Clearing the resolver stops LoadXml from fetching external DTDs
                                 // or entities named in the response.
                                 xmld.XmlResolver = null;
                                 xmld.LoadXml(rslt);

                                 // Indexing [0] on a tag that is absent yields null, and
                                 // .InnerText then throws, so a response without these tags
                                 // reaches the outer catch.
                                 string _Modbus = xmld.GetElementsByTagName("Modbus")[0].InnerText;
                                 string _Dnp3 = xmld.GetElementsByTagName("Dnp3")[0].InnerText;
                                 string _IEC = xmld.GetElementsByTagName("IEC")[0].InnerText;
                                 string _Bacnet = xmld.GetElementsByTagName("Bacnet")[0].InnerText;


                                 //------------- Create License -------------

                                 _gw.Close();

                                 // A response with all four flags empty is treated as a refused
                                 // license, and no file is written.
                                 if (_Modbus == "" && _Dnp3 == "" && _IEC == "" && _Bacnet == "")
                                 {
                                     MessageBox.Show("Error in Getting License");
                                 }
                                 else
                                 {
                                     GenLicenseFile(txtLicense.Text, txtMACID.Text, _Modbus, _Dnp3, _IEC, _Bacnet);
                                 }
                             }
                             else
                             {
                                 MessageBox.Show("Error in Communicating with Controller.Please check Network Parameters");
                             }
                         }
                     }
                     else
                     {
                         MessageBox.Show("Please Write Site Description");
                     }
                 }
                 else
                 {
                     MessageBox.Show("Please Write License Key");
                 }
 
             }
             catch (System.Exception ex)
             {

                 MessageBox.Show("Error at Getting License" + ex.Message);
             }
        }

        /// <summary>
        /// Ticks a protocol checkbox when its flag is exactly "1". It then writes the
        /// semicolon-joined record, XOR-encoded, to License\&lt;key&gt;.lic under the startup
        /// folder. DecriptFile reverses the same encoding.
        /// </summary>
        void GenLicenseFile(string pLicense, string pMACID, string pModbus, string pDnp3,string pIEC ,string pBacnet)
        {
            try
            {
                if (pModbus == "1")
                    chModbus.Checked = true;
                else
                    chModbus.Checked = false;

                if (pDnp3 == "1")
                    chDNP3.Checked = true;
                else
                    chDNP3.Checked = false;

                if (pIEC == "1")
                    chIEC8705.Checked = true;
                else
                    chIEC8705.Checked = false;

                if (pBacnet == "1")
                    chBACNET.Checked = true;
                else
                    chBACNET.Checked = false;


                
                 // The field order (key, MAC, Modbus, DNP3, IEC, BACnet) is what DecriptFile
                 // relies on when it splits on ';'.
                 string _Key = pLicense.Trim() + ";" + pMACID.Trim() + ";" + pModbus.Trim() + ";" + pDnp3.Trim()+";" + pIEC.Trim()+";" +pBacnet.Trim();
                 // Pads to a multiple of six so the six-byte XOR blocks never run past the end.
                 // For example, a 41-character record gives (41/6+1)*6 = 42, adding one 'x'.
                 if (_Key.Length % 6 != 0)
                     _Key = _Key.PadRight((_Key.Length / 6 + 1) * 6, 'x');

                 char[] _Key3 = _Key.ToCharArray();
                 // A fixed six-character key that is applied block by block and also used by
                 // DecriptFile. Applying it twice restores the original bytes.
                 char[] _Key2 = "SECRET".ToCharArray();

                 byte[] _Key5 = new byte[_Key3.Length];

                 

                 int l = 0, m = 0;
                 for (l = 0; l < _Key3.Length; l += 6)
                 {
                     for (m = 0; m < _Key2.Length; m++)
                     {
                         // Each character is XORed with the key character at the same offset
                         // within its six-byte block, and the result is truncated to one byte.
                         _Key5[l + m] = (byte)(_Key2[m] ^ (byte)(_Key3[l + m]));
                     }

                     
                
                 }

                 // Dashes in the key become underscores in the file name. For example, key AB-12
                 // gives AB_12.lic. FileMode.Create below overwrites any earlier file for the same
                 // key.
                 string _LicensePath = Application.StartupPath  + "\\License\\" + pLicense.Replace("-","_") + ".lic";
                 if (!Directory.Exists(Application.StartupPath + "\\License"))
                     Directory.CreateDirectory(Application.StartupPath + "\\License");

                 FileStream _Fs = File.Open(_LicensePath, FileMode.Create);
                 _Fs.Write(_Key5,0,_Key5.Length);
                 _Fs.Close();


                MessageBox.Show("License file is generated at License Directory");

                
            }
            catch 
            {

                MessageBox.Show("Error in  Making License file");

            }
  
        }

        
        /// <summary>
        /// Uploads the locally generated license for the key in txtLicense to the controller as
        /// license.lic in the controller home directory. An empty key does nothing.
        /// </summary>
        private void BtnMoveLicense_Click(object sender, EventArgs e)
        {
            if (txtLicense.Text != "")
            {
                try
                {
                     if (_UseSFTP == false)        //If Normal FTP
                     {

                         MngFtp ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text
                             + ":" + _FTPPort, _LinuxUser, _rootPass);

                         if (System.IO.File.Exists(Application.StartupPath + "\\License\\" + txtLicense.Text.Replace("-","_")+ ".lic"))
                         {
                             // Over FTP, the local key-named file is sent directly under the
                             // remote name license.lic and stays in place locally.
                             ftp.upload(@"/home/velvatixLX/license.lic", Application.StartupPath + "\\License\\" + txtLicense.Text.Replace("-", "_")+ ".lic");
                             MessageBox.Show("License is Transfered to controller ");
                         }
                         else
                         {
                             MessageBox.Show("no License File");
                         }

                     }

                    else//----------- SFTP is Used -------------------------
                    {

                        var sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, _LinuxUser, new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                        sftp.Connect();
                        sftp.ChangeDirectory("/home/velvatixLX/");

                        if (System.IO.File.Exists(Application.StartupPath + "\\License\\" + txtLicense.Text.Replace("-", "_") + ".lic"))
                        {
                            // Over SFTP, the local file is first renamed to license.lic. The old
                            // copy is deleted because File.Move throws when the target exists.
                            // After this, the key-named file is gone, so a repeat click reports no
                            // license file.
                            System.IO.File.Delete(Application.StartupPath + "\\License\\license.lic");
                            System.IO.File.Move(Application.StartupPath + "\\License\\"+txtLicense.Text.Replace("-", "_") + ".lic"
                                , Application.StartupPath + "\\License\\license.lic");

                            SendFileToServer.Send(sftp, Application.StartupPath + "\\License\\license.lic", "license.lic");
                            MessageBox.Show("License is Transfered to controller ");
                        }
                        else
                        {
                            MessageBox.Show("no License File");
                        }
                        
                        

                        // Disconnect runs only on the normal path. An exception above jumps
                        // straight to the message box.
                        sftp.Disconnect();


                    }
                }
                catch (Exception ex)
                {

                    MessageBox.Show(ex.Message);
                }
            }
         }

        /// <summary>
        /// Downloads license.lic from the controller into Temp and decodes it with DecriptFile. On
        /// success it fills the key, the MAC and the protocol checkboxes. Any transfer or file
        /// error is shown as a message.
        /// </summary>
        private void uiButton2_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (_UseSFTP == false)        //If Normal FTP
                {


                    MngFtp ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                        + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                    // The local copy is removed first so that a failed download cannot leave an
                    // older file to be decoded below.
                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\license.lic"))
                        System.IO.File.Delete(Application.StartupPath +"\\Temp\\license.lic");

                    ftp.download(@"/home/velvatixLX/license.lic", Application.StartupPath + "\\Temp\\license.lic");

                }
                else//----------- Connect to SFTP Server and transfer files---------------
                {



                    var connectionInfo = new Renci.SshNet.ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, _LinuxUser,
                            new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass));

                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\license.lic"))
                        System.IO.File.Delete(Application.StartupPath + "\\Temp\\license.lic");

                    var sftp = new Renci.SshNet.SftpClient(connectionInfo);
                    sftp.Connect();
                    sftp.ChangeDirectory("/home/velvatixLX/");



                    // As with the MAC file, OpenWrite would keep old trailing bytes, which the
                    // earlier delete prevents.
                    FileStream file = File.OpenWrite(Application.StartupPath + "\\Temp\\license.lic");
                    sftp.DownloadFile(@"/home/velvatixLX/license.lic", file);

                    sftp.Disconnect();
                    file.Close();

                }


                string _LicKey="";
                string _MACID="";
                string _Modbus = "";
                string _DNP3 = "";
                string _IEC = "";
                string _BACNET = "";

                // The ref locals receive the decoded fields only when DecriptFile returns true.
                // Otherwise they stay empty and only the error message is shown.
                if (DecriptFile(Application.StartupPath + "\\Temp\\license.lic", ref _LicKey, ref _MACID, ref _Modbus, ref _DNP3, ref _IEC, ref _BACNET))
                {
                    txtLicense.Text = _LicKey;
                    txtMACID.Text = _MACID;
                    if (_Modbus == "1")
                        chModbus.Checked = true;
                    else
                        chModbus.Checked = false;

                    if (_DNP3 == "1")
                        chDNP3.Checked = true;
                    else
                        chDNP3.Checked = false;

                    if (_IEC == "1")
                        chIEC8705.Checked = true;
                    else
                        chIEC8705.Checked = false;

                    if (_BACNET == "1")
                        chBACNET.Checked = true;
                    else
                        chBACNET.Checked = false;

                    MessageBox.Show("Read License File");
                }
                else
                {
                    MessageBox.Show("Error in Reading License File");
                }

            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reverses GenLicenseFile. It XORs the file bytes with the same six-character key in
        /// six-byte blocks and splits the text on ';' into six fields. It returns false on an empty
        /// file or any exception in decoding.
        /// </summary>
        private bool DecriptFile(string pPath, ref string pLicenseKey, ref string pMACID, ref string pModbus, ref string pDNP3,ref string pIEC,ref string pBACNet)
        {
            bool _ret = true;
            
           
            // The open happens outside the try, so a missing file throws to the caller instead of
            // returning false.
            FileStream _Fs = File.Open(pPath, FileMode.Open);
            // Only the first 124 bytes are read, so only that prefix of a file is decoded.
            byte[] _bt = new byte[62*2];
            try
            {
                int _l  = _Fs.Read(_bt, 0, 62*2);

                if (_l > 0)
                {
                    char[] _Key2 = "SECRET".ToCharArray();

                    byte[] _Key5 = new byte[_l];

                    int m = 0,p=0;
                    string strMsg = "";


                    // Steps in blocks of six, mirroring the encoder's padded block layout.
                    for (m = 0; m < _l; m += 6)
                    {
                        for (p = 0; p < _Key2.Length; p++)
                        {
                            _Key5[m + p] = (byte)(_Key2[p] ^ (byte)(_bt[m + p]));
                            // Builds the plain text one character per decoded byte.
                            strMsg += ((char)_Key5[m + p]).ToString();

                        }
                  
                    }
                    //------------- Extract Key and MACID----------
                    
                    string[] ss = strMsg.Split(';');

                    // A record with fewer than six ';' fields throws IndexOutOfRange here, and the
                    // catch reports false.
                    pLicenseKey = ss[0];
                    pMACID = ss[1];
                    pModbus = ss[2];
                    pDNP3 = ss[3];
                    pIEC = ss[4];
                    // Keeps only the first character of the last field, which drops the encoder's
                    // 'x' padding. For example, "1xx" becomes "1".
                    pBACNet = ss[5].Substring(0,1);
       
                }
                else
                {
                    _ret = false;
                }

                _Fs.Close();

            }
            catch 
            {
                _ret = false;
                // The stream is closed on both paths before the result is returned.
                _Fs.Close();
            }

            return _ret;
            
        }

        /// <summary>
        /// Runs uname -a on the controller, writing to a file in /mnt/ramdisk, then downloads that
        /// file and shows it in syntaxEdit2. It uses the same FTP/telnet or SFTP/SSH split as
        /// getMACID.
        /// </summary>
        private void btnuname_Click(object sender, EventArgs e)
        {

                   if (_UseSFTP == false)        //If Normal FTP
                   {

                       MngFtp ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                           + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);


                       // The remote command appends, so the old output file is deleted to keep
                       // earlier runs out of the display.
                       ftp.delete("/mnt/ramdisk/unameinfo.txt");

                       if (File.Exists(Application.StartupPath + "\\Temp\\unameinfo.txt"))
                           File.Delete(Application.StartupPath + "\\Temp\\unameinfo.txt");

                       try
                       {

                           if (tc == null)
                           {
                               tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, 23);
                               Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                           }

                           if (tc.IsConnected == true)
                           {
                               tc.WriteLine("uname -a  >> /mnt/ramdisk/unameinfo.txt");
                               // Gives the telnet command two seconds to finish before the file is
                               // fetched.
                               System.Threading.Thread.Sleep(2000);
                               ftp.download("/mnt/ramdisk/unameinfo.txt", Application.StartupPath + "\\Temp\\unameinfo.txt");

                               syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\unameinfo.txt");

                           }
                           else
                               MessageBox.Show("Not Connected to Linux Controller by Telnet");


                       }
                       catch (Exception ex)
                       {
                           MessageBox.Show(ex.Message);

                       }

                   }


                   else//----------- Connect to SFTP Server and transfer files---------------
                   {

                       try
                       {

                           var connectionInfo = new Renci.SshNet.ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, _LinuxUser,
                            new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass));

                           var sftp = new Renci.SshNet.SftpClient(connectionInfo);
                           sftp.Connect();


                           // If changing directory fails, the delete is skipped as well. Both
                           // failures are ignored so the command can still run.
                           try
                           {
                               sftp.ChangeDirectory("/mnt/ramdisk/");
                               sftp.Delete("unameinfo.txt");
                           }
                           catch
                           {

                           }

                           ExecuteSSH(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, "uname -a  >> /mnt/ramdisk/unameinfo.txt", "");


                           if (File.Exists(Application.StartupPath + "\\Temp\\unameinfo.txt"))
                               File.Delete(Application.StartupPath + "\\Temp\\unameinfo.txt");

                           FileStream file = File.OpenWrite(Application.StartupPath + "\\Temp\\unameinfo.txt");
                           sftp.DownloadFile("/mnt/ramdisk/unameinfo.txt", file);
                           sftp.Disconnect();
                           file.Close();

                           // Only shows the output when the local file exists after the download.
                           if (File.Exists(Application.StartupPath + "\\Temp\\unameinfo.txt"))
                           {
                               syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\unameinfo.txt");

                               MessageBox.Show("Read unameinfo by SSH");
                           }
                           else
                           {
                               MessageBox.Show("There is no unameinfo File .");
                           }

                       }
                       catch (Exception ex)
                       {

                           MessageBox.Show(ex.Message);
                       }


                   }
        }



        /// <summary>
        /// The dialog result is not checked, so the text box receives whatever SelectedPath holds
        /// after the dialog closes.
        /// </summary>
        private void KernelBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowse.ShowDialog();
            txtKernelPath.Text = FolderBrowse.SelectedPath;
        }

        /// <summary>
        /// Always uses FTP, whatever _UseSFTP is set to. It uploads the selected local folder under
        /// /home, and uploadDirectory returning 0 is treated as success.
        /// </summary>
        private void BtnTransferKernel_Click(object sender, EventArgs e)
        {
            MngFtp ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                        + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

            int l = ftp.uploadDirectory("/home",txtKernelPath.Text);
            
            if (l==0)
                MessageBox.Show ("Kernel is transfered to Controller");
            else
                MessageBox.Show ("Error in Transfering Kernel");
                
        }

        /// <summary>
        /// After confirmation, sends a killall for the kernel process over the shared telnet
        /// session, logging in first if no session exists. The command is sent without waiting for
        /// or checking its output.
        /// </summary>
        private void KillKernel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you Sure you want to Shutdown RTU Kernel?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "."
                            + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }

                    if (tc.IsConnected == true)
                    {
                        tc.WriteLine("killall velvatixSLKLX");
                    }
                    else
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");


                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);

                }

            }
        }

        /// <summary>
        /// Re-runs EnableItems whenever the target selection changes, so dependent controls follow
        /// the new choice.
        /// </summary>
        private void ComboTargetH_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableItems(); 
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

     


    }
}
