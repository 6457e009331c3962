/*
 * Reads and writes network settings files on a Linux-based controller and sets its hardware clock.
 * The controller address is built from the four octet text boxes. Each handler picks its transport
 * from _UseSFTP: either FTP through MngFtp plus the shared Telnet session in tc, or SSH.NET
 * clients opened anew on each click. A read deletes the old copy in /mnt/ramdisk, runs a shell
 * command that appends the wanted file or ifconfig output to it, downloads that into the local
 * Temp folder and loads it into an editor control. A write saves the editor to a Temp file, passes
 * it through RemoveCR, and uploads it over the remote settings file once the user confirms.
 */
using System;
using System.Windows.Forms;
using System.IO;
using QWhale.Editor;

using System.Linq;

using System.ServiceModel;  //WCF
using Renci.SshNet;

using System.Management;
using System.Security.Cryptography;


namespace VSFBEditor
{
	/// <summary>
	/// Summary description for FrmOptions.
	/// </summary>
	public partial class FrmOptions : System.Windows.Forms.Form
	{
        /// <summary>
        /// Shows the modem chat script from /etc/ppp/peers in syntaxEdit3. It is fetched over FTP
        /// with a Telnet command, or over SFTP with an SSH command, depending on _UseSFTP.
        /// </summary>
        private void BtnRead3G_Click(object sender, EventArgs e)
        {

            if (!_UseSFTP)
            {
                #region FTP
                MngFtp mng = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                // The remote file is removed first because the cat below appends with >>, so a
                // leftover file would keep its old text ahead of the new copy. This call sits
                // outside the try below, so anything it throws is not handled by that catch.
                mng.delete("/mnt/ramdisk/3glan.txt");
                if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\3glan.txt"))
                {
                    System.IO.File.Delete(Application.StartupPath + "\\Temp\\3glan.txt");
                }
                try
                {
                    // tc is shared by every Telnet handler in this form. It is created and logged
                    // in only when null, so later clicks reuse the first session even if the
                    // address boxes have since changed.
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // Both branches run the same command, download and load, so which model is
                        // selected does not change the result here.
                        if (ComboTargetH.Text == "VELVATIX-2008RTU" || ComboTargetH.Text == "VELVATIX-2008RTUP" || ComboTargetH.Text == "AMS-R4009-GW")
                        {
                            tc.WriteLine("cat /etc/ppp/peers/Chat-Module-UC15-connect  >> /mnt/ramdisk/3glan.txt");
                            // The command is followed by a fixed 2000 ms pause so the cat can
                            // finish before the download. Nothing else here confirms that the
                            // remote file is complete.
                            System.Threading.Thread.Sleep(2000);
                            mng.download("/mnt/ramdisk/3glan.txt", Application.StartupPath + "\\Temp\\3glan.txt");
                            syntaxEdit3.LoadFile(Application.StartupPath + "\\Temp\\3glan.txt");
                        }
                        else
                        {
                            tc.WriteLine("cat /etc/ppp/peers/Chat-Module-UC15-connect  >> /mnt/ramdisk/3glan.txt");
                            System.Threading.Thread.Sleep(2000);
                            mng.download("/mnt/ramdisk/3glan.txt", Application.StartupPath + "\\Temp\\3glan.txt");
                            syntaxEdit3.LoadFile(Application.StartupPath + "\\Temp\\3glan.txt");
                        }


                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
            else
            {
                #region SSH

                try
                {
                    string pHost = txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text;
                    // A new SFTP client is built for each click with the same user and password as
                    // the Telnet path. It is not stored in a field.
                    SftpClient _sftp = new SftpClient(new ConnectionInfo(pHost, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    _sftp.Connect();

                    // Deleting the old ramdisk file is best effort. When it does not exist the
                    // exception is swallowed, so the first read on a fresh controller still goes
                    // on.
                    try
                    {

                        _sftp.ChangeDirectory("/mnt/ramdisk/");
                        _sftp.Delete("3glan.txt");
                    }
                    catch
                    {
                    }

                    // ExecuteSSH opens a second, separate SSH session for the cat while this SFTP
                    // session stays open. Its message box ("RTU Is Read 3G Setting by SSH") blocks
                    // until dismissed, and the download only starts after that.
                    ExecuteSSH(pHost, "cat /etc/ppp/peers/Chat-Module-UC15-connect  >> /mnt/ramdisk/3glan.txt", "Read 3G Setting");

                    // The local copy must be deleted before File.OpenWrite, because OpenWrite does
                    // not truncate an existing file. Without this, a longer old file would leave
                    // its trailing bytes after the new content.
                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\3glan.txt"))
                    {
                        System.IO.File.Delete(Application.StartupPath + "\\Temp\\3glan.txt");
                    }

                    System.IO.FileStream fs = System.IO.File.OpenWrite(Application.StartupPath + "\\Temp\\3glan.txt");
                    _sftp.DownloadFile("/mnt/ramdisk/3glan.txt", fs);
                    // The SFTP session is closed before the local stream. Both must finish before
                    // LoadFile reads the file.
                    _sftp.Disconnect();
                    fs.Close();

                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\3glan.txt"))
                    {
                        syntaxEdit3.LoadFile(Application.StartupPath + "\\Temp\\3glan.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no 3G Configuration File .");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);

                }
                #endregion
            }
        }
        /// <summary>
        /// After a Yes answer, replaces the controller's chat script with the text of syntaxEdit3.
        /// The message says the change applies only after the controller restarts.
        /// </summary>
        private void BtnWrite3G_Click(object sender, EventArgs e)
        {
            if (!_UseSFTP)
            {
                #region Useftp
                try
                {
                    if (MessageBox.Show("Are You Sure for changing 3G Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        MngFtp mng = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                        if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\W3gLan.txt"))
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\Temp\\W3gLan.txt");
                        }
                        // The editor is saved to a fresh Temp file, and RemoveCR then rewrites it.
                        // The uploaded bytes are therefore RemoveCR's output, not the raw editor
                        // save.
                        syntaxEdit3.SaveFile(Application.StartupPath + "\\Temp\\W3gLan.txt");

                        RemoveCR(Application.StartupPath + "\\Temp\\W3gLan.txt");
                        // Both branches upload to the same remote path, so the selected model
                        // makes no difference here.
                        if (ComboTargetH.Text == "VELVATIX-2008RTU" || ComboTargetH.Text == "VELVATIX-2008RTUP" || ComboTargetH.Text == "AMS-R4009-GW")
                        {
                            mng.upload("/etc/ppp/peers/Chat-Module-UC15-connect", Application.StartupPath + "\\Temp\\W3gLan.txt");
                        }
                        else
                        {
                            mng.upload("/etc/ppp/peers/Chat-Module-UC15-connect", Application.StartupPath + "\\Temp\\W3gLan.txt");
                        }
                        MessageBox.Show("New setting will be activate after restarting Controller");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
            else
            {
                #region SSH
                try
                {
                    if (MessageBox.Show("Are You Sure for changing 3G Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        string pHost = txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text;
                        // The SFTP connection opens only after the user confirms, so answering No
                        // never touches the network.
                        SftpClient _sftp = new SftpClient(new ConnectionInfo(pHost, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                        _sftp.Connect();
                        if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect"))
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect");
                        }
                        // The local file name differs from the FTP path's W3gLan.txt. The remote
                        // name is set by the third argument of SendFileToServer.Send, relative to
                        // the directory chosen just before.
                        syntaxEdit3.SaveFile(Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect");

                        RemoveCR(Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect");

                        _sftp.ChangeDirectory("/etc/ppp/peers/");
                        SendFileToServer.Send(_sftp, Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect", "Chat-Module-UC15-connect");
                        MessageBox.Show("New setting will be activate after restarting Controller");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
        }
        /// <summary>
        /// Runs hwclock -w on the controller, which copies the system time into the hardware
        /// real-time clock. It uses the shared Telnet session or a one-off SSH session.
        /// </summary>
        private void BtnHwclockW_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_UseSFTP)
                {
                    #region FTP
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // The Read calls before and after the write take in whatever the session
                        // has buffered. The success message is shown without looking at what was
                        // read, so a failing hwclock still reports success.
                        tc.Read();
                        tc.WriteLine("hwclock -w ");
                        tc.Read();
                        MessageBox.Show("Write To RTC successfuly ");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                    #endregion
                }
                else
                {
                    #region NOT FTP
                    SshClient _ssh = new SshClient(new ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 22, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    // Connect gives up after 10 seconds, and a keep-alive is sent every 5 seconds
                    // while connected. A Connect failure is caught by the outer catch and shown as
                    // a message.
                    _ssh.ConnectionInfo.Timeout = new TimeSpan(0, 0, 10);
                    _ssh.KeepAliveInterval = new TimeSpan(0, 0, 5);

                    _ssh.Connect();
                    if (_ssh.IsConnected)
                    {
                        // The SshCommand that RunCommand returns is not checked, so a nonzero exit
                        // still shows the success box. If RunCommand throws, the empty catch skips
                        // the message and the user sees nothing.
                        try
                        {

                            _ssh.RunCommand("hwclock -w ");
                            MessageBox.Show("Write To RTC successfuly y SSH");
                        }
                        catch
                        {
                        }

                    }
                    else
                    {
                        MessageBox.Show("Not Connected to RTU by SSH");
                    }
                    _ssh.Disconnect();

                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same as BtnHwclockW_Click, but with --utc, which tells hwclock to store UTC in the
        /// hardware clock instead of local time.
        /// </summary>
        private void BtnHwclockWUtc_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_UseSFTP)
                {
                    #region FTP
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        tc.Read();
                        tc.WriteLine("hwclock -w --utc ");
                        tc.Read();
                        MessageBox.Show("Write To RTC successfuly ");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");

                    }
                    #endregion
                }
                else
                {
                    #region NOT FTP
                    SshClient _ssh = new SshClient(new ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 22, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    _ssh.ConnectionInfo.Timeout = new TimeSpan(0, 0, 10);
                    _ssh.KeepAliveInterval = new TimeSpan(0, 0, 5);

                    _ssh.Connect();
                    if (_ssh.IsConnected)
                    {
                        try
                        {

                            _ssh.RunCommand("hwclock -w --utc ");
                            MessageBox.Show("Write To RTC successfuly y SSH");
                        }
                        catch
                        {
                        }

                    }
                    else
                    {
                        MessageBox.Show("Not Connected to RTU by SSH");
                    }
                    _ssh.Disconnect();

                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Each Fill method clears ComboTargetH before adding, so the combo only ever holds one
        /// family's model names.
        /// </summary>
        private void FillcontrollerRennetix()
        {
            this.ComboTargetH.Items.Clear();
            this.ComboTargetH.Items.Add("MRT");
            this.ComboTargetH.Items.Add("MRTR");
            this.ComboTargetH.Items.Add("CRM455");
            this.ComboTargetH.Items.Add("MFM560");
        }
        /// <summary>
        /// Replaces the combo items with a single model.
        /// </summary>
        private void FillcontrollerBec()
        {
            this.ComboTargetH.Items.Clear();
            this.ComboTargetH.Items.Add("BEC_CX");
        }
        /// <summary>
        /// Replaces the combo items with a single model.
        /// </summary>
        private void FillcontrollerTakin()
        {
            this.ComboTargetH.Items.Clear();
            this.ComboTargetH.Items.Add("Durban-100");
        }
        /// <summary>
        /// The names "VELVATIX-2008RTU", "VELVATIX-2008RTUP" and "AMS-R4009-GW" are compared
        /// literally in the 3G handlers. Renaming them here changes which branch those handlers
        /// take.
        /// </summary>
        private void FillcontrollerAMS()
        {
            // Only three of these seven names are compared in the 3G handlers. The rest fall to
            // the else branches there.
            this.ComboTargetH.Items.Clear();
            this.ComboTargetH.Items.Add("VELVATIX-2008RTU");
            this.ComboTargetH.Items.Add("VELVATIX-2008RTUP");
            this.ComboTargetH.Items.Add("AMS-R4000-RTU");
            this.ComboTargetH.Items.Add("AMS-R4009-GW");
            this.ComboTargetH.Items.Add("AMS-RTU100");
            this.ComboTargetH.Items.Add("AMS-MDL1000");
            this.ComboTargetH.Items.Add("AMS-IDL2000");
        }

        /// <summary>
        /// Opens a fresh SSH session on port 22, runs one command and disconnects. Errors from the
        /// command are swallowed, and the pComment message still appears, so it does not prove
        /// success. An empty pComment shows no box. A failure in Connect goes back to the caller's
        /// catch. Example: pComment "Read LAN Setting" shows "RTU Is Read LAN Setting by SSH".
        /// </summary>
        private void ExecuteSSH(string pHost, string pCommand, string pComment)
        {
            SshClient _ssh = new SshClient(new ConnectionInfo(pHost, 22, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
            _ssh.ConnectionInfo.Timeout = new TimeSpan(0, 0, 10);
            _ssh.KeepAliveInterval = new TimeSpan(0, 0, 5);

            _ssh.Connect();
            if (_ssh.IsConnected)
            {
                try
                {

                    _ssh.RunCommand(pCommand);
                }
                catch
                {
                }

                if (pComment != "")
                {
                    MessageBox.Show("RTU Is " + pComment + " by SSH");
                }
            }
            else
            {
                MessageBox.Show("Not Connected to RTU by SSH");
            }
            _ssh.Disconnect();
        }
        /// <summary>
        /// Removes the driver of the first selected row from DrvList, and so from the grid bound to
        /// it, after the user confirms.
        /// </summary>
        private void deleteDriverToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (DGVDrv.RowCount > 0)
                {
                    if (MessageBox.Show("Are You Sure to Delete Driver?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // The first selected row's grid index is used as the DrvList index, which
                        // relies on the grid rows keeping the list's order. If no row is selected,
                        // SelectedRows[0] throws and the empty catch ignores it.
                        DrvList.RemoveAt(DGVDrv.SelectedRows[0].Index);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// A double-click on the driver grid does the same as the Edit menu item.
        /// </summary>
        private void DGVDrv_DoubleClick(object sender, EventArgs e)
        {
            editToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Loads the controller's /etc/dhcpcd.conf into txtIRT2020. It follows the same delete,
        /// cat, download and load sequence as the 3G read.
        /// </summary>
        private void BtnIRTU2020ReadLAN_Click(object sender, EventArgs e)
        {
            if (!_UseSFTP)
            {
                #region FTP
                // The ramdisk file is cleared first because the cat appends. This delete is
                // outside the try, like the 3G read.
                MngFtp mng = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                mng.delete("/mnt/ramdisk/lan.txt");
                if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\lan.txt"))
                {
                    System.IO.File.Delete(Application.StartupPath + "\\Temp\\lan.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // A fixed 2000 ms wait follows the Telnet command. The download then picks
                        // up whatever the cat has written by then.
                        tc.WriteLine("cat /etc/dhcpcd.conf  >> /mnt/ramdisk/lan.txt");
                        System.Threading.Thread.Sleep(2000);
                        mng.download("/mnt/ramdisk/lan.txt", Application.StartupPath + "\\Temp\\lan.txt");
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\lan.txt");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
            else
            {
                #region SSH
                try
                {
                    string pHost = txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text;
                    SftpClient _sftp = new SftpClient(new ConnectionInfo(pHost, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    _sftp.Connect();
                    try
                    {

                        _sftp.ChangeDirectory("/mnt/ramdisk/");
                        _sftp.Delete("lan.txt");
                    }
                    catch
                    {
                    }

                    // ExecuteSSH runs the cat in its own SSH session and shows a blocking "Read
                    // LAN Setting" message before the download.
                    ExecuteSSH(pHost, "cat /etc/dhcpcd.conf  >> /mnt/ramdisk/lan.txt", "Read LAN Setting");

                    // The local file is deleted so File.OpenWrite starts from an empty file, since
                    // OpenWrite does not truncate.
                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\lan.txt"))
                    {
                        System.IO.File.Delete(Application.StartupPath + "\\Temp\\lan.txt");
                    }

                    System.IO.FileStream fs = System.IO.File.OpenWrite(Application.StartupPath + "\\Temp\\lan.txt");
                    _sftp.DownloadFile("/mnt/ramdisk/lan.txt", fs);
                    _sftp.Disconnect();
                    fs.Close();
                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\lan.txt"))
                    {
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\lan.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no LAN Configuration File .");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);

                }
                #endregion
            }
        }
        /// <summary>
        /// Loads ifconfig output into txtIRT2020, replacing whatever the LAN or 3G read put there.
        /// It uses its own ramdisk and Temp file, cfglan.txt.
        /// </summary>
        private void BtnIRTU2020ReadLANCFG_Click(object sender, EventArgs e)
        {
            if (!_UseSFTP)
            {
                #region FTP
                MngFtp mng = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                mng.delete("/mnt/ramdisk/cfglan.txt");
                if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\cfglan.txt"))
                {
                    System.IO.File.Delete(Application.StartupPath + "\\Temp\\cfglan.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // ifconfig output is appended to the ramdisk file, so the delete above
                        // keeps earlier runs out of it.
                        tc.WriteLine("ifconfig  >> /mnt/ramdisk/cfglan.txt");
                        System.Threading.Thread.Sleep(2000);
                        mng.download("/mnt/ramdisk/cfglan.txt", Application.StartupPath + "\\Temp\\cfglan.txt");
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\cfglan.txt");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
            else
            {
                #region SSH
                // The catch of this SSH branch is empty, so any failure, including a failed
                // connect, ends with no message at all.
                try
                {
                    string pHost = txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text;
                    SftpClient _sftp = new SftpClient(new ConnectionInfo(pHost, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    _sftp.Connect();
                    try
                    {

                        _sftp.ChangeDirectory("/mnt/ramdisk/");
                        _sftp.Delete("cfglan.txt");
                    }
                    catch
                    {
                    }

                    // ExecuteSSH's blocking message box comes before the download, so the download
                    // only runs after the user dismisses it.
                    ExecuteSSH(pHost, "ifconfig  >> /mnt/ramdisk/cfglan.txt", "Read LAN Configuration");

                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\cfglan.txt"))
                    {
                        System.IO.File.Delete(Application.StartupPath + "\\Temp\\cfglan.txt");
                    }

                    System.IO.FileStream fs = System.IO.File.OpenWrite(Application.StartupPath + "\\Temp\\cfglan.txt");
                    _sftp.DownloadFile("/mnt/ramdisk/cfglan.txt", fs);
                    _sftp.Disconnect();
                    fs.Close();
                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\cfglan.txt"))
                    {
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\cfglan.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no LAN Configuration File .");
                    }

                }
                catch
                {
                }
                #endregion
            }
        }
        /// <summary>
        /// After a Yes answer, uploads whatever txtIRT2020 currently holds as /etc/dhcpcd.conf, no
        /// matter which read last filled the editor. After an ifconfig or wvdial read, that output
        /// would be written as the DHCP settings.
        /// </summary>
        private void BtnIRTU2020WriteLAN_Click(object sender, EventArgs e)
        {
            if (!_UseSFTP)
            {
                #region FTP
                try
                {
                    if (MessageBox.Show("Are You Sure for changing LAN Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        MngFtp mng = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                        if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\WLan.txt"))
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\Temp\\WLan.txt");
                        }
                        // The editor is saved, then passed through RemoveCR, before the upload.
                        // The upload sends RemoveCR's output.
                        txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\WLan.txt");

                        RemoveCR(Application.StartupPath + "\\Temp\\WLan.txt");
                        mng.upload("/etc/dhcpcd.conf", Application.StartupPath + "\\Temp\\WLan.txt");
                        MessageBox.Show("New setting will be activate after restarting Controller");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
            else
            {
                #region SSH
                try
                {
                    if (MessageBox.Show("Are You Sure for changing LAN Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        string pHost = txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text;
                        // The connection opens only after confirmation, and it is kept in a local
                        // variable, not a field.
                        SftpClient _sftp = new SftpClient(new ConnectionInfo(pHost, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                        _sftp.Connect();
                        if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\interfaces"))
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\Temp\\interfaces");
                        }
                        // The local Temp name is "interfaces", but the third argument to
                        // SendFileToServer.Send makes the remote file /etc/dhcpcd.conf, because of
                        // the ChangeDirectory just before.
                        txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\interfaces");

                        RemoveCR(Application.StartupPath + "\\Temp\\interfaces");

                        _sftp.ChangeDirectory("/etc/");
                        SendFileToServer.Send(_sftp, Application.StartupPath + "\\Temp\\interfaces", "dhcpcd.conf");
                        MessageBox.Show("New setting will be activate after restarting Controller");

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
        }
        /// <summary>
        /// Loads /etc/wvdial.conf into txtIRT2020. It reuses the same ramdisk file and Temp file,
        /// 3glan.txt, as BtnRead3G_Click, which reads a different remote file into syntaxEdit3.
        /// </summary>
        private void BtnIRTU2020Read3G_Click(object sender, EventArgs e)
        {

            if (!_UseSFTP)
            {
                #region FTP
                MngFtp mng = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                // Clears the shared ramdisk file first, so output from BtnRead3G_Click's append is
                // not mixed into this read.
                mng.delete("/mnt/ramdisk/3glan.txt");
                if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\3glan.txt"))
                {
                    System.IO.File.Delete(Application.StartupPath + "\\Temp\\3glan.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // Same fixed-delay pattern as the other Telnet reads. Only the source file
                        // and the target editor differ.
                        tc.WriteLine("cat /etc/wvdial.conf  >> /mnt/ramdisk/3glan.txt");
                        System.Threading.Thread.Sleep(2000);
                        mng.download("/mnt/ramdisk/3glan.txt", Application.StartupPath + "\\Temp\\3glan.txt");
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\3glan.txt");



                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
            else
            {
                #region SSH

                try
                {
                    string pHost = txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text;
                    SftpClient _sftp = new SftpClient(new ConnectionInfo(pHost, _LinuxUser, new PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    _sftp.Connect();

                    try
                    {

                        // Deleting the shared 3glan.txt is best effort. A missing file is ignored,
                        // so the read still goes ahead.
                        _sftp.ChangeDirectory("/mnt/ramdisk/");
                        _sftp.Delete("3glan.txt");
                    }
                    catch
                    {
                    }

                    ExecuteSSH(pHost, "cat /etc/wvdial.conf  >> /mnt/ramdisk/3glan.txt", "Read 3G Setting");

                    // The Temp file is deleted before OpenWrite so no bytes from an earlier,
                    // longer 3G read remain after the new content.
                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\3glan.txt"))
                    {
                        System.IO.File.Delete(Application.StartupPath + "\\Temp\\3glan.txt");
                    }

                    System.IO.FileStream fs = System.IO.File.OpenWrite(Application.StartupPath + "\\Temp\\3glan.txt");
                    _sftp.DownloadFile("/mnt/ramdisk/3glan.txt", fs);
                    _sftp.Disconnect();
                    fs.Close();

                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\3glan.txt"))
                    {
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\3glan.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no 3G Configuration File .");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);

                }
                #endregion
            }
        }
    }
}
