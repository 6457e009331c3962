/*
 * Handles the options form's apply and cancel buttons, plus the buttons that act on a Linux
 * controller: restart it, delete its logic or configuration, set its time zone or clock, and read
 * or write its network settings. The _UseSFTP flag picks the transport for each remote action.
 * When it is false, the handlers drive a shared telnet session held in tc together with plain FTP
 * through MngFtp; when it is true, each click opens its own SSH or SFTP session using _LinuxUser
 * and _rootPass. In these handlers tc is created by whichever one first finds it null and is then
 * reused, so the address it was built with sticks. The controller address is the four octet text
 * boxes joined with dots, and one target model uses the txtIP1M to txtIP4M boxes instead.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Windows.Forms;
using softLogic_Security_Function;
using Renci.SshNet;

namespace VSFBEditor
{
    public partial class FrmOptions : Form
    {
        #region Button2_Click
        /// <summary>
        /// Saves both option sets and then, only when security is enabled, encrypts the view's .cfg
        /// and .lx files with the key from the security API. Any exception in saving or encrypting
        /// is shown in a message box and stops the remaining steps.
        /// </summary>
        private void BtnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // The two save calls run before any encryption, so an exception from either one
                // means neither file gets encrypted.
                SaveOptions();
                SaveOptionsforLx();
                // The file names come from utility.GetFileName(_ViewName) plus a fixed extension.
                // Both files are encrypted with the same key, fetched separately for each call.
                if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                {
                    softLogic_Security_Function.Security_Class af = new softLogic_Security_Function.Security_Class();
                    af.encrypt_File(utility.GetFileName(_ViewName) + ".cfg", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                    af.encrypt_File(utility.GetFileName(_ViewName) + ".lx", pbsSecurityEditor.SecurityAPI.pbsGetKey());
                }
            }
            catch (Exception ee) { MessageBox.Show(ee.Message); }
        }
        #endregion
        #region Button3_Click
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        #region SyncCtrl
        private void BtnSyncronizCtrl_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region Reset
        /// <summary>
        /// Restarts the controller after a yes/no confirmation. In telnet mode the restart command
        /// depends on ComboTargetH. In SSH mode one fixed pair of commands is sent over a fresh
        /// connection.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure to Reset Controller ? ", "Alert", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // Telnet path: tc is built only when still null. An existing session is reused
                    // even if the target or address fields have changed since it was opened.
                    if (!this._UseSFTP)
                    {
                        if (tc == null)
                        {
                            // This target model is reached through the second set of address
                            // boxes; every other model uses txtIP1 to txtIP4. The login uses a
                            // 1000 timeout value, and its returned text is only echoed to the
                            // console.
                            if (this.ComboTargetH.Text == "APAX-5522LXR")
                            {
                                tc = new TelnetConnection(txtIP1M.Text + "."  + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text, 23);
                                Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                            }
                            else
                            {
                                tc = new TelnetConnection(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                                Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                            }
                        }
                        // The IsConnected check follows creation, so a failed login leads to the
                        // "Not Connected" message rather than to writing commands.
                        if (this.tc.IsConnected)
                        {
                            // Every model in this list gets plain "reboot". The single model in
                            // the next branch gets "init 6", and any other target text, including
                            // an empty one, falls through to "shutdown -r now".
                            if (this.ComboTargetH.Text == "APAX-5522LX" || this.ComboTargetH.Text == "UNO-1110LX" || this.ComboTargetH.Text == "ECU-1911" || this.ComboTargetH.Text == "APAX-5620" || this.ComboTargetH.Text == "UNO-1110" || this.ComboTargetH.Text== "UNO-1140"|| this.ComboTargetH.Text == "APAX-5522LXR"
                                || this.ComboTargetH.Text == "UNO-1019" || this.ComboTargetH.Text == "WP5147" || this.ComboTargetH.Text == "WP5238" || this.ComboTargetH.Text == "MPU431" || this.ComboTargetH.Text == "AMS-RTU100" || this.ComboTargetH.Text == "AMS-IDL2000" || this.ComboTargetH.Text == "PBS-2008RTU" || this.ComboTargetH.Text == "MFM560"
                                || this.ComboTargetH.Text == "ARK-2020-RTU" || this.ComboTargetH.Text == "PBS-2020-GW" || this.ComboTargetH.Text == "AMS-R4009-GW" || this.ComboTargetH.Text == "Durban-100" || this.ComboTargetH.Text == "UNO-220" || this.ComboTargetH.Text == "PBS-2008RTUP" || this.ComboTargetH.Text == "AMS-MDL1000")
                            {
                                // WriteLine only sends the command and does not read back a reply,
                                // so no confirmation message is shown on this path.
                                this.tc.WriteLine("reboot");
                            }
                            else if (this.ComboTargetH.Text == "ADAM-3600")
                            {
                                this.tc.WriteLine("init 6");
                            }
                            else
                            {
                                this.tc.WriteLine("shutdown -r now");
                            }
                        }
                        else
                        {
                            MessageBox.Show("Not Connected to Linux Controller by Telnet");
                        }
                    }
                    else
                    {
                        // SSH path: always connects on port 22 to txtIP1 to txtIP4, whatever the
                        // target model. The using block disposes the client even if Connect
                        // throws.
                        using (var client = new SshClient(new ConnectionInfo(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 22, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, this._rootPass) })))
                        {
                            // Sets a 10-second connect timeout and a keep-alive every 5 seconds.
                            client.ConnectionInfo.Timeout = new System.TimeSpan(0, 0, 10);
                            client.KeepAliveInterval = new System.TimeSpan(0, 0, 5);
                            client.Connect();
                            if (client.IsConnected)
                            {
                                try
                                {
                                    // Stops the pbsSLKLX process before rebooting. Exceptions from
                                    // either command are ignored, so the success message appears
                                    // even if the reboot drops the session mid-call.
                                    client.RunCommand("killall pbsSLKLX");
                                    client.RunCommand("reboot");
                                }
                                catch
                                {
                                }
                                MessageBox.Show("RTU Is Restarted by SSH");
                            }
                            else
                            {
                                MessageBox.Show("Not Connected to RTU by SSH");
                            }
                            client.Disconnect();
                        }
                    }
                }
                catch (Exception ee) { MessageBox.Show(ee.Message); }
            }
        }
        #endregion
        #region Delete_Logic
        /// <summary>
        /// Deletes the logic.c11 file from the controller after confirmation. Three routes exist:
        /// one FTP helper for the first group of models, another FTP helper with a longer remote
        /// path for the second group, and telnet or SSH running rm for everything else.
        /// </summary>
        private void BtnDelLogic_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure to delete logic ? ", "Alert", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // This model group is the same one that the configuration delete below sends
                    // to deletebyFTP4ECU1911. A return value of 0 counts as success and anything
                    // else as failure.
                    if (this.ComboTargetH.Text == "ECU-1911" || this.ComboTargetH.Text == "UNO-1019" || this.ComboTargetH.Text == "WP5147" || this.ComboTargetH.Text == "WP5238" || this.ComboTargetH.Text == "UNO-1150" || this.ComboTargetH.Text == "UNO-1110" || this.ComboTargetH.Text == "UNO-1140" || this.ComboTargetH.Text == "MPU431" || this.ComboTargetH.Text == "APAX-5620" || this.ComboTargetH.Text=="mini2440")
                    {
                        if (deletebyFTP4ECU1911("logic.c11") == 0)
                        {
                            MessageBox.Show("Logic deleted");
                        }
                        else
                        {
                            MessageBox.Show("error at deleting logic");
                        }
                        // Returns early so the telnet/SSH branch is never reached for FTP-handled
                        // models.
                        return;

                    }
                    else if (this.ComboTargetH.Text == "UC-7122" || this.ComboTargetH.Text == "UC-7124")
                    {
                        // These models keep the file under StorageDisk/PSLE/ rather than at the
                        // FTP root.
                        if (deletebyFTP4UC7122("StorageDisk/PSLE/logic.c11") == 0)
                        {
                            MessageBox.Show("Logic deleted");
                        }
                        else
                        {
                            MessageBox.Show("error at deleting logic");
                        }
                        return;

                    }
                    else
                    {
                        // The telnet session is set up exactly as in the reset handler, with the
                        // same reuse of an already-open tc.
                        if (!this._UseSFTP)
                        {
                            if (tc == null)
                            {
                                if (ComboTargetH.Text == "APAX-5522LXR")
                                {
                                    tc = new TelnetConnection(txtIP1M.Text + "."  + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text, 23);
                                    Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                                }
                                else
                                {
                                    tc = new TelnetConnection(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                                    Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                                }
                            }
                            if (tc.IsConnected)
                            {
                                
                                // rm -f succeeds quietly when the file is already absent, so
                                // deleting twice still ends with the "Deleted" message.
                                tc.WriteLine("rm -f /home/pbsLX/logic.c11");

                                // Read pulls the shell's reply off the session so it is not left
                                // waiting in front of the next command's output.
                                tc.Read();
                                MessageBox.Show("Logic  Deleted from Controller");
                            }
                            else
                            {
                                MessageBox.Show("Not Connected to  Controller by Telnet");
                            }
                        }
                        else
                        {
                            // ExecuteSSH receives the host, the command, and the text to report.
                            // Unlike the reset handler, there is no per-model address choice here.
                            ExecuteSSH(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, "rm -f /home/pbsLX/logic.c11", "Logic  Deleted from RTU");
                        }
                    }
                }
                catch (Exception ee) { MessageBox.Show(ee.Message); }
            }
        }
        #endregion
        #region Delete Cfg
        /// <summary>
        /// Mirrors the logic delete, but removes logic.cfg. It uses the same model groups, the same
        /// two FTP helpers with their 0-means-success result, and the same telnet/SSH fallback.
        /// </summary>
        private void BtnDelCfg_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure to delete  hardware configuration ? ", "Alert", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // This list holds the same models as the logic-delete group, in a different
                    // order.
                    if (this.ComboTargetH.Text == "ECU-1911" || this.ComboTargetH.Text == "UNO-1019" || this.ComboTargetH.Text == "WP5147" || this.ComboTargetH.Text == "WP5238" || this.ComboTargetH.Text == "UNO-1110" || this.ComboTargetH.Text == "UNO-1150" || this.ComboTargetH.Text == "MPU431" || this.ComboTargetH.Text == "APAX-5620" || this.ComboTargetH.Text == "UNO-1140" || this.ComboTargetH.Text=="mini2440")
                    {
                        if(deletebyFTP4ECU1911("logic.cfg") == 0)
                        {
                            MessageBox.Show("Configuration deleted");
                        }
                        else
                        {
                            MessageBox.Show("error at deleting configuration");
                        }
                        return;

                    }
                    else if (this.ComboTargetH.Text == "UC-7122" || this.ComboTargetH.Text == "UC-7124")
                    {
                        if (deletebyFTP4UC7122("StorageDisk/PSLE/logic.cfg") == 0)
                        {
                            MessageBox.Show("Configuration deleted");
                        }
                        else
                        {
                            MessageBox.Show("error at deleting configuration");
                        }
                        return;

                    }
                    else
                    {
                        if (!this._UseSFTP)
                        {
                            if (tc == null)
                            {
                                if (ComboTargetH.Text == "APAX-5522LXR")
                                {
                                    tc = new TelnetConnection(txtIP1M.Text + "."  + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text, 23);
                                    Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                                }
                                else
                                {
                                    tc = new TelnetConnection(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                                    Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                                }
                            }
                            if (tc.IsConnected)
                            {
                                // The same rm -f followed by a Read as the logic delete, so a
                                // missing file is not reported as an error.
                                tc.WriteLine("rm -f /home/pbsLX/logic.cfg");
                                tc.Read();
                                MessageBox.Show("Configuration Deleted from Controller");
                            }
                            else
                            {
                                MessageBox.Show("Not Connected to Linux Controller by Telnet");
                            }
                        }
                        else
                        {
                            // Runs the delete over SSH through ExecuteSSH, always addressed
                            // through txtIP1 to txtIP4.
                            ExecuteSSH(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "."  + txtIP4.Text, "rm -f /home/pbsLX/logic.cfg", "Configuration Deleted from RTU");
                        }
                    }
                }
                catch (Exception ee) { MessageBox.Show(ee.Message); }
            }
        }
        #endregion
        #region Btn_TimeZone
        /// <summary>
        /// Replaces the controller's /etc/localtime with a zone file from the local TimeZone
        /// folder, named by the ComboTimeZone selection. It goes over FTP in telnet mode or SFTP in
        /// SSH mode.
        /// </summary>
        private void BtnTimeZone_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this._UseSFTP)
                {
                    // An empty selection stops the FTP path with a prompt instead of trying to
                    // upload a file with no name.
                    if (ComboTimeZone.Text != "")
                    {
                        new MngFtp("ftp://" + this.txtIP1.Text + "."  + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + this._FTPPort, this._LinuxUser, this._rootPass).upload("/etc/localtime", Application.StartupPath + "\\TimeZone\\" + ComboTimeZone.Text);
                        MessageBox.Show("TimeZone Setting Done");
                    }
                    else
                    {
                        MessageBox.Show("Please Select Time Zone");
                    }

                }
                else
                {
                    try
                    {
                       
                        // The SFTP client is built from a ConnectionInfo with no explicit port, so
                        // SSH.NET's default port is used.
                        Renci.SshNet.SftpClient sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, this._LinuxUser, new Renci.SshNet.AuthenticationMethod[] { new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, this._rootPass) }));
                        sftp.Connect();
                        // Moving into /etc/ first lets SendFileToServer write the file by its bare
                        // name, localtime.
                        sftp.ChangeDirectory("/etc/");
                        SendFileToServer.Send(sftp, Application.StartupPath+"\\TimeZone\\" + ComboTimeZone.Text, "localtime");
                        sftp.Disconnect();
                        MessageBox.Show("TimeZone Setting Done by SSH");
                    }
                    catch (Exception ee) { MessageBox.Show(ee.Message); } 
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }
        #endregion
        #region readDatetTime
        /// <summary>
        /// Reads the controller's current date and time into txtControllerDT. The controller runs
        /// date into /mnt/ramdisk/d.txt, that file is copied into the local Temp folder, and its
        /// first line is shown.
        /// </summary>
        private void BtnReadTime_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this._UseSFTP)
                {
                    if (tc == null)
                    {
                        if (ComboTargetH.Text == "APAX-5522LXR")
                        {
                            tc = new TelnetConnection(txtIP1M.Text + "."  + txtIP2M.Text + "." + txtIP3M.Text + "." + txtIP4M.Text, 23);
                            Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                        }
                        else
                        {
                            tc = new TelnetConnection(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                            Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                        }
                    }
                    // The FTP address follows the same per-model choice of address boxes as the
                    // telnet session, so both reach the same controller.
                    if (tc.IsConnected)
                    {
                        MngFtp m_ftp;
                        if (ComboTargetH.Text == "APAX-5522LXR")
                        {
                            m_ftp = new MngFtp("ftp://" + this.txtIP1M.Text + "." + this.txtIP2M.Text + "." + this.txtIP3M.Text + "." + this.txtIP4M.Text + ":" + this._FTPPort, this._LinuxUser, this._rootPass);
                        }
                        else
                        {
                            m_ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + this._FTPPort, this._LinuxUser, this._rootPass);
                        }
                        // The remote and local copies are both deleted first. Because the command
                        // appends with >>, a leftover file would otherwise keep the old date as
                        // its first line, and ReadLine would show a stale time.
                        m_ftp.delete("/mnt/ramdisk/d.txt");
                        if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\d.txt"))
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\Temp\\d.txt");
                        }
                        // The command goes over telnet, while the file comes back over FTP.
                        tc.WriteLine("date >> /mnt/ramdisk/d.txt");
                        // WriteLine returns without waiting for the shell, so the 2-second pause
                        // gives date time to write the file before the download starts.
                        System.Threading.Thread.Sleep(2000);
                        m_ftp.download("/mnt/ramdisk/d.txt", Application.StartupPath + "\\Temp\\d.txt");
                        // Only the first line is read. After the deletes above, that first line is
                        // the output of this run's date command.
                        System.IO.StreamReader read = new System.IO.StreamReader(new System.IO.FileStream(Application.StartupPath + "\\Temp\\d.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read));
                        txtControllerDT.Text = read.ReadLine();
                        read.Close();
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }
                else
                {
                    // SSH path: each RunCommand finishes before it returns, so no sleep is needed
                    // between writing the file and downloading it.
                    using (var client = new SshClient(new ConnectionInfo(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 22, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, this._rootPass) })))
                    {
                        client.ConnectionInfo.Timeout = new System.TimeSpan(0, 0, 10);
                        client.KeepAliveInterval = new System.TimeSpan(0, 0, 5);
                        client.Connect();
                        if (client.IsConnected)
                        {
                            try
                            {
                                // Removes any old d.txt so the append below leaves a single line.
                                // This rm has no -f, and its failure does not stop the next
                                // command.
                                client.RunCommand("rm  /mnt/ramdisk/d.txt");
                                client.RunCommand("date >> /mnt/ramdisk/d.txt");
                                // A second ConnectionInfo, using the default port, is built for
                                // the separate SFTP session that fetches the file.
                                Renci.SshNet.ConnectionInfo ConnNfo = new Renci.SshNet.ConnectionInfo(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, this._LinuxUser, new Renci.SshNet.AuthenticationMethod[] { new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, this._rootPass) });
                                if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\d.txt"))
                                {
                                    System.IO.File.Delete(Application.StartupPath + "\\Temp\\d.txt");
                                }
                                var sftp = new Renci.SshNet.SftpClient(ConnNfo);
                                sftp.Connect();
                                // The download goes into a write stream that is closed only after
                                // the SFTP disconnect. The same path is then reopened for reading.
                                System.IO.FileStream fs = System.IO.File.OpenWrite(Application.StartupPath + "\\Temp\\d.txt");
                                sftp.DownloadFile("/mnt/ramdisk/d.txt", fs);
                                sftp.Disconnect();
                                fs.Close();
                                StreamReader read = new StreamReader(new System.IO.FileStream(Application.StartupPath + "\\Temp\\d.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read));
                                txtControllerDT.Text = read.ReadLine();
                                // Any failure from the commands through the read is ignored here,
                                // leaving txtControllerDT unchanged with no message.
                                read.Close();
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            MessageBox.Show("Not Connected to RTU by SSH");
                        }
                        client.Disconnect();
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
             
        }
        #endregion
        #region setsystime
        /// <summary>
        /// Synchronises the controller clock from the server typed in txtNTPServer using ntpdate,
        /// then stores the result in the hardware clock with hwclock -w. Order matters: writing the
        /// hardware clock first would save the time from before the sync.
        /// </summary>
        private void BtnSetTime_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this._UseSFTP)
                {

                    // Unlike the reset and delete handlers, a new tc here is always built from
                    // txtIP1 to txtIP4. An already-open tc is reused as it stands.
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // The server text is quoted before it reaches the shell, so spaces or
                        // shell symbols in it stay part of one ntpdate argument.
                        tc.WriteLine("ntpdate " + QuoteShellArgument(txtNTPServer.Text));
                        tc.Read();
                        // Each command is followed by a Read so its reply is drained before the
                        // next command or the success message.
                        tc.WriteLine("hwclock -w");
                        tc.Read();
                        MessageBox.Show("controller Time Set successfuly ");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }
                else
                {
                    using (var client = new SshClient(new ConnectionInfo(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 22, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, this._rootPass) })))
                    {
                        client.ConnectionInfo.Timeout = new System.TimeSpan(0, 0, 10);
                        client.KeepAliveInterval = new System.TimeSpan(0, 0, 5);
                        client.Connect();
                        if (client.IsConnected)
                        {
                            try
                            {
                                // Over SSH the same two commands run in order. An exception in
                                // either skips the success message without showing any error.
                                client.RunCommand("ntpdate " + QuoteShellArgument(txtNTPServer.Text));
                                client.RunCommand("hwclock -w");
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
                        client.Disconnect();

                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
            
        }

        /// <summary>
        /// Wraps a value as a single POSIX shell word. For example, the input a'b becomes 'a'\''b':
        /// the quote closes, an escaped quote follows, and the quote reopens. Null is treated as
        /// empty and yields two quotes with nothing between them.
        /// </summary>
        private static string QuoteShellArgument(string value)
        {
            return "'" + (value ?? "").Replace("'", "'\\''") + "'";
        }
        #endregion
        #region btnSetTimeWithPC
        /// <summary>
        /// Sets the controller clock to this PC's local time with date -s, over telnet or over SSH.
        /// The hardware clock is not written here.
        /// </summary>
        private void BtnSetTimeWithPC_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this._UseSFTP)
                {

                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // Builds "yyyy-MM-dd HH:mm:ss" by padding each part to two digits. For
                        // example, month 3 and minute 7 become 03 and 07. Each part reads
                        // DateTime.Now separately.
                        string d_t = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString().PadLeft(2, '0') + "-" + System.DateTime.Now.Day.ToString().PadLeft(2, '0') + " " + System.DateTime.Now.Hour.ToString().PadLeft(2, '0') + ":" + System.DateTime.Now.Minute.ToString().PadLeft(2, '0') + ":" + System.DateTime.Now.Second.ToString().PadLeft(2, '0');
                        // The timestamp is wrapped in single quotes so date sees it as one
                        // argument despite the space between date and time.
                        tc.WriteLine("date -s '" + d_t + "'");
                        MessageBox.Show("controller Time Set successfuly ");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }
                else
                {
                    using (var client = new SshClient(new ConnectionInfo(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text , 22, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, this._rootPass) })))
                    {
                        client.ConnectionInfo.Timeout = new System.TimeSpan(0, 0, 10);
                        client.KeepAliveInterval = new System.TimeSpan(0, 0, 5);
                        client.Connect();
                        if (client.IsConnected)
                        {
                            try
                            {
                                // Same formatting as the telnet branch. In SSH mode the string is
                                // also shown in a message box before the success message.
                                string d_t = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString().PadLeft(2, '0') + "-" + System.DateTime.Now.Day.ToString().PadLeft(2, '0') + " " + System.DateTime.Now.Hour.ToString().PadLeft(2, '0') + ":" + System.DateTime.Now.Minute.ToString().PadLeft(2, '0') + ":" + System.DateTime.Now.Second.ToString().PadLeft(2, '0');
                                client.RunCommand("date -s '" + d_t + "'");
                                MessageBox.Show(d_t);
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
                        client.Disconnect();

                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

        }
        #endregion
        #region readlan
        /// <summary>
        /// Fetches the controller's network configuration into syntaxEdit1 for editing. The file is
        /// catted into /mnt/ramdisk/lan.txt on the controller and then downloaded to Temp\lan.txt.
        /// </summary>
        private void BtnReadLan_Click(object sender, EventArgs e)
        {
            if (!this._UseSFTP)
            {
                MngFtp m_ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "."  + this.txtIP4.Text + ":" + this._FTPPort, this._LinuxUser, this._rootPass);
                // The remote and local copies are cleared first because the cat below appends.
                // These calls sit outside the try block that guards the telnet part.
                m_ftp.delete("/mnt/ramdisk/lan.txt");
                if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\lan.txt"))
                {
                    System.IO.File.Delete(Application.StartupPath + "\\Temp\\lan.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(this._LinuxUser, this._rootPass, 1000));
                    }
                    if (tc.IsConnected)
                    {
                        // One model keeps its network setup in /etc/init.d/rcS rather than
                        // /etc/network/interfaces. The write handler uses the same split, so the
                        // file edited here is the one written back.
                        if (ComboTargetH.Text != "AMS-RTU100")
                        {
                            tc.WriteLine("cat /etc/network/interfaces  >> /mnt/ramdisk/lan.txt");
                            // The same 2-second wait as the time read, because the telnet write
                            // does not wait for cat to finish before the FTP download.
                            System.Threading.Thread.Sleep(2000);
                            m_ftp.download("/mnt/ramdisk/lan.txt", Application.StartupPath + "\\Temp\\lan.txt");
                            syntaxEdit1.LoadFile(Application.StartupPath + "\\Temp\\lan.txt");
                        }
                        else
                        {
                            tc.WriteLine("cat /etc/init.d/rcS  >> /mnt/ramdisk/lan.txt");
                            System.Threading.Thread.Sleep(2000);
                            m_ftp.download("/mnt/ramdisk/lan.txt", Application.StartupPath + "\\Temp\\lan.txt");
                            syntaxEdit1.LoadFile(Application.StartupPath + "\\Temp\\lan.txt");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message);
                }

            }
            else
            {

                try
                {
                    // SSH path: this SFTP session deletes the old remote file and later downloads
                    // the new one, while the cat command runs over a separate ExecuteSSH call.
                    Renci.SshNet.SftpClient sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, this._LinuxUser, new Renci.SshNet.AuthenticationMethod[] { new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, this._rootPass) }));
                    sftp.Connect();
                    // Deleting lan.txt throws when the file is absent, which is expected on a
                    // first read, so any failure here is ignored.
                    try
                    {
                        sftp.ChangeDirectory("/mnt/ramdisk/");
                        sftp.Delete("lan.txt");
                    }
                    catch { }
                    // This branch always reads /etc/network/interfaces, with no per-model rcS
                    // choice as in the telnet branch.
                    ExecuteSSH(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, "cat /etc/network/interfaces  >> /mnt/ramdisk/lan.txt", "Read LAN Setting");
                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\lan.txt"))
                    {
                        System.IO.File.Delete(Application.StartupPath + "\\Temp\\lan.txt");
                    }
                    // OpenWrite creates Temp\lan.txt before the download, so the Exists check
                    // below finds a file whenever the download call returns without an exception.
                    System.IO.FileStream fs = System.IO.File.OpenWrite(Application.StartupPath + "\\Temp\\lan.txt");
                    sftp.DownloadFile("/mnt/ramdisk/lan.txt", fs);
                    sftp.Disconnect();
                    fs.Close();
                    if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\lan.txt"))
                    {
                        syntaxEdit1.LoadFile(Application.StartupPath + "\\Temp\\lan.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no LAN Configuration File .");
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message);
                }

            }
        }
        #endregion
        #region WriteLanFile
        /// <summary>
        /// Writes the editor's text back as the controller's network configuration after a
        /// confirmation. The text is saved to a Temp file, its carriage returns are stripped, and
        /// the file is uploaded. Changes take effect only after the controller restarts.
        /// </summary>
        private void BtnWriteLan_Click(object sender, EventArgs e)
        {
            if (!this._UseSFTP)
            {
                try
                {
                    if(MessageBox.Show("Are You Sure for changing LAN Setting?","Warning",MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        MngFtp m_ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + this._FTPPort, this._LinuxUser, this._rootPass);
                        if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\WLan.txt"))
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\Temp\\WLan.txt");
                        }
                        // The editor saves Windows line endings. RemoveCR then leaves only line
                        // feeds, which the Linux configuration files use.
                        syntaxEdit1.SaveFile(Application.StartupPath + "\\Temp\\WLan.txt");
                        this.RemoveCR(Application.StartupPath + "\\Temp\\WLan.txt");
                        // Uses the same per-model target file as the read handler: rcS for one
                        // model, /etc/network/interfaces for all others.
                        if (ComboTargetH.Text == "AMS-RTU100")
                        {
                            m_ftp.upload("/etc/init.d/rcS", Application.StartupPath + "\\Temp\\WLan.txt");
                        }
                        else
                        {
                            m_ftp.upload("/etc/network/interfaces", Application.StartupPath + "\\Temp\\WLan.txt");
                        }
                        MessageBox.Show("New setting will be activate after restarting Controller");

                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message);
                }
            }
            else
            {
                
                try
                {
                    if (MessageBox.Show("Are You Sure for changing LAN Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // SSH path: the file is always sent to /etc/network/interfaces, and the
                        // local temp file carries that same name.
                        Renci.SshNet.SftpClient sftp = new Renci.SshNet.SftpClient(new Renci.SshNet.ConnectionInfo(txtIP1.Text + "."  + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, this._LinuxUser, new Renci.SshNet.AuthenticationMethod[] { new Renci.SshNet.PasswordAuthenticationMethod(_LinuxUser, this._rootPass) }));
                        sftp.Connect();
                        if (System.IO.File.Exists(Application.StartupPath + "\\Temp\\interfaces"))
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\Temp\\interfaces");
                        }
                        syntaxEdit1.SaveFile(Application.StartupPath + "\\Temp\\interfaces");
                        this.RemoveCR(Application.StartupPath + "\\Temp\\interfaces");
                        // Changing directory first lets SendFileToServer write the file by its
                        // bare name, interfaces.
                        sftp.ChangeDirectory("/etc/network");
                        SendFileToServer.Send(sftp, Application.StartupPath + "\\Temp\\interfaces", "interfaces");
                        MessageBox.Show("New setting will be activate after restarting Controller");
                        
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message);
                }
            }
        }
        #endregion
        #region Remove Cr
        /// <summary>
        /// Rewrites the file with every byte 13 (carriage return) removed and all other bytes kept
        /// in order. For example, "auto eth0\r\n" becomes "auto eth0\n". The file must already
        /// exist, because it is opened with FileMode.Open.
        /// </summary>
        private void RemoveCR(string pFileName)
        {

            // The whole file is read into one buffer. wb has the same length because the output
            // can only be the same size or shorter.
            System.IO.FileStream fs = System.IO.File.Open(pFileName, System.IO.FileMode.Open);
            byte[] b = new byte[(int)fs.Length];
            byte[] wb = new byte[(int)fs.Length];
            int b_in_n = 0;
            fs.Read(b, 0, (int)fs.Length);
            // b_in_n counts the kept bytes, so only that many bytes of wb are written out.
            for (int i = 0; i < fs.Length; i++)
            {
                if (b[i] != 13)
                {
                    wb[b_in_n] = b[i];
                    b_in_n++;
                }
            }
            fs.Close();
            // The old file is deleted before CreateNew reopens the path, because CreateNew fails
            // if a file already exists there.
            System.IO.File.Delete(pFileName);
            System.IO.FileStream fw = System.IO.File.Open(pFileName, System.IO.FileMode.CreateNew);
            fw.Write(wb, 0, b_in_n);
            fw.Close();

        }
        #endregion
    }
}
