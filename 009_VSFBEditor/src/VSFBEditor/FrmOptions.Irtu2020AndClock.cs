/*
 * Handlers on the options form that read and write settings on a Linux controller, whose IPv4
 * address comes from the four octet text boxes. Each handler branches on _UseSFTP. When it is
 * false, files move through MngFtp and shell commands go over the form-level Telnet connection tc,
 * which is created on first use and then reused by later handlers. When it is true, each click
 * opens its own SFTP or SSH client and commands run through ExecuteSSH. Reads have the controller
 * append a command's output to a file under /mnt/ramdisk, then download that file and load it into
 * an editor; writes save editor text to the local Temp folder, pass it through RemoveCR and upload
 * it over a controller config file.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;



namespace VSFBEditor
{
    /// <summary>
    /// For manupulating options.
    /// </summary>
    public partial class FrmOptions : Form
    {
        /// <summary>
        /// Writes the 3G dialer configuration after a Yes/No confirmation. The text of txtIRT2020
        /// replaces /etc/wvdial.conf on the controller, and nothing is restarted here, so the user
        /// is told the change applies after a controller restart.
        /// </summary>
        private void BtnIRTU2020Write3G_Click(object sender, EventArgs e)
        {
            if (_UseSFTP == false)
            {
                try
                {
                    if (MessageBox.Show("Are You Sure for changing 3G Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                        // Any leftover temp copy is deleted so SaveFile starts from a fresh file.
                        if (File.Exists(Application.StartupPath + "\\Temp\\W3gLan.txt"))
                        {
                            File.Delete(Application.StartupPath + "\\Temp\\W3gLan.txt");
                        }
                        this.txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\W3gLan.txt");
                        // RemoveCR runs on the saved copy before the upload, so the file sent is
                        // the processed one, not the raw SaveFile output.
                        RemoveCR(Application.StartupPath + "\\Temp\\W3gLan.txt");
                        // upload takes the remote path first and the local file second.
                        ftp.upload("/etc/wvdial.conf", Application.StartupPath + "\\Temp\\W3gLan.txt");
                        MessageBox.Show("New setting will be activate after restarting Controller");
                    }
                }
                catch (Exception ex)
                {
                    // Every failure in this branch, whether connection, local file or transfer,
                    // ends as a message box and the handler returns normally.
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                try
                {
                    if (MessageBox.Show("Are You Sure for changing 3G Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // This ConnectionInfo overload takes no port, so SSH.NET uses its default
                        // port 22; _FTPPort plays no part in SFTP mode.
                        var Sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser,
                                                                                        new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                        // The connection is opened before the temp file is touched, so an
                        // unreachable controller fails before any local file work.
                        Sftp.Connect();
                        if (File.Exists(Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect"))
                        {
                            File.Delete(Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect");
                        }
                        // The SFTP branch uses its own local temp name; the remote name is set by
                        // the last argument of SendFileToServer.Send.
                        this.txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect");
                        RemoveCR(Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect");
                        // Send gets a bare remote file name, so this working directory decides
                        // that the upload lands at /etc/wvdial.conf.
                        Sftp.ChangeDirectory("/etc/");
                        SendFileToServer.Send(Sftp, Application.StartupPath + "\\Temp\\Chat-Module-UC15-connect", "wvdial.conf");
                        MessageBox.Show("New setting will be activate after restarting Controller");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the controller's wpa_supplicant configuration into txtIRT2020. The file is not
        /// downloaded from /etc directly; a shell command first appends it to
        /// /mnt/ramdisk/wlan.txt, and that copy is then fetched.
        /// </summary>
        private void BtnIRTU2020ReadLANW_Click(object sender, EventArgs e)
        {
            if (_UseSFTP == false)
            {
                MngFtp _ftp;
                _ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                // The remote output file is removed first because the command appends with >>; a
                // leftover file would show the old contents followed by the new.
                _ftp.delete("/mnt/ramdisk/wlan.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\wlan.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\wlan.txt");
                }
                try
                {
                    // tc is shared across handlers. It is created and logged in on port 23 only
                    // when null; the text Login returns is written only to the console.
                    if (tc == null)
                    {
                        tc = new TelnetConnection(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    // An existing tc that has dropped is not reconnected; the user gets the
                    // not-connected message instead.
                    if (tc.IsConnected)
                    {
                        tc.WriteLine("cat /etc/wpa_supplicant/wpa_supplicant.conf  >> /mnt/ramdisk/wlan.txt");
                        // WriteLine does not wait for the command to finish, so the fixed 2-second
                        // pause gives the controller time to write the file before the FTP
                        // download reads it.
                        System.Threading.Thread.Sleep(2000);
                        _ftp.download("/mnt/ramdisk/wlan.txt", Application.StartupPath + "\\Temp\\wlan.txt");
                        this.txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\wlan.txt");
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
            }
            else
            {
                try
                {
                    var Sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser,
                                                                                      new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    Sftp.Connect();
                    try
                    {
                        // Removing the old remote file is best effort. Any error, such as the file
                        // not existing on the first run, is swallowed so the read still goes
                        // ahead.
                        Sftp.ChangeDirectory("/mnt/ramdisk/");
                        Sftp.Delete("wlan.txt");
                    }
                    catch
                    { }
                    // ExecuteSSH receives the host address rather than this SFTP client, and the
                    // command appends the config to the ramdisk file that is downloaded next.
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "cat /etc/wpa_supplicant/wpa_supplicant.conf  >> /mnt/ramdisk/wlan.txt", "Read WLAN Setting");
                    if (File.Exists(Application.StartupPath + "\\Temp\\wlan.txt"))
                    {
                        // File.OpenWrite does not truncate an existing file, so the old copy is
                        // deleted first; otherwise a shorter download would leave stale bytes at
                        // the end.
                        File.Delete(Application.StartupPath + "\\Temp\\wlan.txt");
                    }
                    var destinationfile = File.OpenWrite(Application.StartupPath + "\\Temp\\wlan.txt");
                    Sftp.DownloadFile("/mnt/ramdisk/wlan.txt", destinationfile);
                    // The stream is closed after the transfer so that LoadFile can open the
                    // finished file.
                    Sftp.Disconnect();
                    destinationfile.Close();

                    if (File.Exists(Application.StartupPath + "\\Temp\\wlan.txt"))
                    {
                        this.txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\wlan.txt");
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
            }
        }

        /// <summary>
        /// Writes the WLAN configuration the same way the 3G write does, but the target is
        /// /etc/wpa_supplicant/wpa_supplicant.conf.
        /// </summary>
        private void BtnIRTU2020WriteLANW_Click(object sender, EventArgs e)
        {
            if (_UseSFTP == false)
            {
                try
                {
                    if (MessageBox.Show("Are You Sure for changing WLAN Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        MngFtp _ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                        if (File.Exists(Application.StartupPath + "\\Temp\\WLanw.txt"))
                        {
                            File.Delete(Application.StartupPath + "\\Temp\\WLanw.txt");
                        }
                        this.txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\WLanw.txt");
                        RemoveCR(Application.StartupPath + "\\Temp\\WLanw.txt");
                        // The FTP branch uploads to the full remote path, while the SFTP branch
                        // below sets the directory first and passes only the file name.
                        _ftp.upload("/etc/wpa_supplicant/wpa_supplicant.conf", Application.StartupPath + "\\Temp\\WLanw.txt");
                        MessageBox.Show("New setting will be activate after restarting Controller");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                try
                {
                    if (MessageBox.Show("Are You Sure for changing WLAN Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        var Sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser,
                                                                                          new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                        Sftp.Connect();
                        if (File.Exists(Application.StartupPath + "\\Temp\\interfaces"))
                        {
                            File.Delete(Application.StartupPath + "\\Temp\\interfaces");
                        }
                        // The SFTP branch saves to a local temp file named "interfaces"; the name
                        // it gets on the controller is given separately to Send.
                        this.txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\interfaces");
                        RemoveCR(Application.StartupPath + "\\Temp\\interfaces");
                        Sftp.ChangeDirectory("/etc/wpa_supplicant/");
                        SendFileToServer.Send(Sftp, Application.StartupPath + "\\Temp\\interfaces", "wpa_supplicant.conf");
                        MessageBox.Show("New setting will be activate after restarting Controller");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs when the tab changes. Only when the tab at index 3 is selected does it relabel
        /// BtnTop: "RTU Test" for a target of exactly MRT, CRM455 or MRTR (case-sensitive), and
        /// "Process" for any other value. Other tabs leave the label as it is.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 3)
            {
                if (ComboTargetH.Text == "MRT" || ComboTargetH.Text == "CRM455" || ComboTargetH.Text == "MRTR")
                {
                    BtnTop.Text = "RTU Test";
                }
                else
                {
                    BtnTop.Text = "Process";
                }
            }

        }

        /// <summary>
        /// Reads modem status by running ModemManager's mmcli for modem index 0. The output is
        /// appended to /mnt/ramdisk/3glanstatus.txt, downloaded, and shown in txtIRT2020, using the
        /// same delete, run, wait or download sequence as the WLAN read.
        /// </summary>
        private void BtnIRTU2020Read3GStatus_Click(object sender, EventArgs e)
        {
            if (_UseSFTP == false)
            {
                MngFtp _ftp;
                _ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                _ftp.delete("/mnt/ramdisk/3glanstatus.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\3glanstatus.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\3glanstatus.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // The command appends, so clearing the remote file above decides whether
                        // only this run's output is shown.
                        tc.WriteLine("mmcli -m 0  >> /mnt/ramdisk/3glanstatus.txt");
                        System.Threading.Thread.Sleep(2000);
                        _ftp.download("/mnt/ramdisk/3glanstatus.txt", Application.StartupPath + "\\Temp\\3glanstatus.txt");
                        this.txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\3glanstatus.txt");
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
            }
            else
            {
                try
                {
                    var Sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser,
                                                                                      new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    Sftp.Connect();
                    try
                    {
                        Sftp.ChangeDirectory("/mnt/ramdisk/");
                        Sftp.Delete("3glanstatus.txt");
                    }
                    catch
                    { }
                    // The third argument differs per handler; here it is "Read 3G Status".
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "mmcli -m 0  >> /mnt/ramdisk/3glanstatus.txt", "Read 3G Status");
                    if (File.Exists(Application.StartupPath + "\\Temp\\3glanstatus.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\3glanstatus.txt");
                    }
                    var destinationfile = File.OpenWrite(Application.StartupPath + "\\Temp\\3glanstatus.txt");
                    Sftp.DownloadFile("/mnt/ramdisk/3glanstatus.txt", destinationfile);
                    Sftp.Disconnect();
                    destinationfile.Close();

                    if (File.Exists(Application.StartupPath + "\\Temp\\3glanstatus.txt"))
                    {
                        this.txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\3glanstatus.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no 3G status File .");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the controller's hardware clock with hwclock into hwclockinfo.txt. Unlike the
        /// network reads, the result goes to syntaxEdit2, not txtIRT2020.
        /// </summary>
        private void btnhwclock_Click(object sender, EventArgs e)
        {
            if (_UseSFTP == false)
            {
                MngFtp _ftp;
                _ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                _ftp.delete("/mnt/ramdisk/hwclockinfo.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\hwclockinfo.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\hwclockinfo.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        tc.WriteLine("hwclock   >> /mnt/ramdisk/hwclockinfo.txt");
                        System.Threading.Thread.Sleep(2000);
                        _ftp.download("/mnt/ramdisk/hwclockinfo.txt", Application.StartupPath + "\\Temp\\hwclockinfo.txt");
                        this.syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\hwclockinfo.txt");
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
            }
            else
            {
                try
                {
                    var Sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser,
                                                                                      new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    Sftp.Connect();
                    try
                    {
                        Sftp.ChangeDirectory("/mnt/ramdisk/");
                        Sftp.Delete("hwclockinfo.txt");
                    }
                    catch
                    { }
                    // ExecuteSSH gets an empty third argument here, as in the device listing
                    // below.
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "hwclock   >> /mnt/ramdisk/hwclockinfo.txt", "");
                    if (File.Exists(Application.StartupPath + "\\Temp\\hwclockinfo.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\hwclockinfo.txt");
                    }
                    var destinationfile = File.OpenWrite(Application.StartupPath + "\\Temp\\hwclockinfo.txt");
                    Sftp.DownloadFile("/mnt/ramdisk/hwclockinfo.txt", destinationfile);
                    Sftp.Disconnect();
                    destinationfile.Close();

                    if (File.Exists(Application.StartupPath + "\\Temp\\hwclockinfo.txt"))
                    {
                        this.syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\hwclockinfo.txt");
                        // Only the SSH path confirms a successful read with a message; the Telnet
                        // path just loads the file.
                        MessageBox.Show("Read hwclockinfo by SSH");
                    }
                    else
                    {
                        MessageBox.Show("There is no unhwclockinfomeinfo File .");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the controller's system clock to the PC's current UTC time with date -s 'yyyy-MM-dd
        /// HH:mm:ss'. No file transfer is involved; the command goes over Telnet or over a
        /// short-lived SSH session.
        /// </summary>
        private void BtnSetPCUtcTime_Click(object sender, EventArgs e)
        {
            try
            {
                if (_UseSFTP == false)
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // Month, day, hour, minute and second are padded to two digits, so month 3
                        // and hour 7 become 03 and 07, and the result is a value of the form
                        // "-03-05 07:04:09" after the year.
                        string SetTime = DateTime.UtcNow.Year.ToString() + "-" + DateTime.UtcNow.Month.ToString().PadLeft(2, '0') + "-" + DateTime.UtcNow.Day.ToString().PadLeft(2, '0') + " " + DateTime.UtcNow.Hour.ToString().PadLeft(2, '0') + ":" + DateTime.UtcNow.Minute.ToString().PadLeft(2, '0') + ":" + DateTime.UtcNow.Second.ToString().PadLeft(2, '0');
                        tc.WriteLine("date -s '" + SetTime + "'");
                        // Success is reported as soon as the line is sent; the controller's reply
                        // is never read.
                        MessageBox.Show("controller Time Set successfuly ");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }
                else
                {
                    // Unlike the SFTP handlers, this passes port 22 explicitly. It allows a
                    // 10-second connection timeout and sends keep-alives every 5 seconds while
                    // connected.
                    var Session = new Renci.SshNet.SshClient(new Renci.SshNet.ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, 22, _LinuxUser,
                                                                      new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    Session.ConnectionInfo.Timeout = new TimeSpan(0, 0, 10);
                    Session.KeepAliveInterval = new TimeSpan(0, 0, 5);
                    Session.Connect();
                    if (Session.IsConnected)
                    {

                        // If RunCommand throws, the exception is swallowed, so neither message
                        // appears and the user gets no feedback.
                        try
                        {
                            string SetTime = DateTime.UtcNow.Year.ToString() + "-" + DateTime.UtcNow.Month.ToString().PadLeft(2, '0') + "-" + DateTime.UtcNow.Day.ToString().PadLeft(2, '0') + " " + DateTime.UtcNow.Hour.ToString().PadLeft(2, '0') + ":" + DateTime.UtcNow.Minute.ToString().PadLeft(2, '0') + ":" + DateTime.UtcNow.Second.ToString().PadLeft(2, '0');
                            Session.RunCommand("date -s '" + SetTime + "'");
                            // The exact timestamp sent is shown before the success message.
                            MessageBox.Show(SetTime);
                            MessageBox.Show("controller Time Set successfuly by SSH");
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to RTU by SSH");
                    }
                    // Disconnect runs after both the connected and the not-connected branches.
                    Session.Disconnect();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Lists the controller's /dev entries into devicesinfo.txt and shows them in syntaxEdit2,
        /// using the same delete, run and download steps as the other reads.
        /// </summary>
        private void btndevices_Click(object sender, EventArgs e)
        {
            if (_UseSFTP == false)
            {
                MngFtp _ftp;
                _ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                _ftp.delete("/mnt/ramdisk/devicesinfo.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\devicesinfo.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\devicesinfo.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // The 2-second sleep that follows assumes ls finishes in that time; a
                        // longer run would leave the downloaded file incomplete.
                        tc.WriteLine("ls /dev/   >> /mnt/ramdisk/devicesinfo.txt");
                        System.Threading.Thread.Sleep(2000);
                        _ftp.download("/mnt/ramdisk/devicesinfo.txt", Application.StartupPath + "\\Temp\\devicesinfo.txt");
                        this.syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\devicesinfo.txt");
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
            }
            else
            {
                try
                {
                    var Sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser,
                                                                                      new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, _rootPass)));
                    Sftp.Connect();
                    try
                    {
                        Sftp.ChangeDirectory("/mnt/ramdisk/");
                        Sftp.Delete("devicesinfo.txt");
                    }
                    catch
                    { }
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "ls /dev/   >> /mnt/ramdisk/devicesinfo.txt", "");
                    if (File.Exists(Application.StartupPath + "\\Temp\\devicesinfo.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\devicesinfo.txt");
                    }
                    var destinationfile = File.OpenWrite(Application.StartupPath + "\\Temp\\devicesinfo.txt");
                    Sftp.DownloadFile("/mnt/ramdisk/devicesinfo.txt", destinationfile);
                    Sftp.Disconnect();
                    destinationfile.Close();

                    if (File.Exists(Application.StartupPath + "\\Temp\\devicesinfo.txt"))
                    {
                        this.syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\devicesinfo.txt");
                        // As with hwclock, only the SSH path confirms the read with a message.
                        MessageBox.Show("Read  devices  by SSH");
                    }
                    else
                    {
                        MessageBox.Show("There is no devicesinfo File .");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }


        /// <summary>
        /// Gets license data from a web service for the entered license key, MAC ID and site, then
        /// hands the four protocol fields to GenLicenseFile. Key and site each get a prompt when
        /// empty, but an empty MAC ID makes the handler do nothing, with no message.
        /// </summary>
        private void BtnGetLicenseOffline_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtLicense.Text != "")
                {
                    if (txtSite.Text != "")
                    {
                        if (txtMACID.Text != "")
                        {
                            PSLEWsir.PSLELICWSSoapClient ws = new PSLEWsir.PSLELICWSSoapClient();
                            // The endpoint address is replaced in code, so the service URL comes
                            // from here and not from configuration.
                            ws.Endpoint.Address = new System.ServiceModel.EndpointAddress("https://licensing.example/HMIUpdate/LicenseService.asmx");

                            string xmldata = ws.GetLicense(txtLicense.Text, txtMACID.Text, txtSite.Text);
                            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                            // With XmlResolver set to null, external resources such as DTDs are
                            // not fetched while the reply is parsed.
                            doc.XmlResolver = null;
                            doc.LoadXml(xmldata);
                            // Each of the four elements must be present. A missing one makes the
                            // [0] index return null, so InnerText throws and the outer catch
                            // reports it.
                            string Mod = doc.GetElementsByTagName("Modbus")[0].InnerText;
                            string Dnp3 = doc.GetElementsByTagName("Dnp3")[0].InnerText;
                            string IEC = doc.GetElementsByTagName("IEC")[0].InnerText;
                            string Bac = doc.GetElementsByTagName("Bacnet")[0].InnerText;
                            ws.Close();
                            // Only when all four fields are empty is the reply treated as an
                            // error; if any one has a value, the license file is generated with
                            // the others passed as received, possibly empty.
                            if (Mod == "" && Dnp3 == "" && IEC == "" && Bac == "")
                            {
                                MessageBox.Show("Error in Getting License");
                            }
                            else
                            {
                                GenLicenseFile(txtLicense.Text, txtMACID.Text, Mod, Dnp3, IEC, Bac);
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
            catch (Exception ex)
            {
                // The prefix is joined directly to the exception text with no separator between
                // them.
                MessageBox.Show("Error at Getting License" + ex.Message);
            }
        }

    }
}
