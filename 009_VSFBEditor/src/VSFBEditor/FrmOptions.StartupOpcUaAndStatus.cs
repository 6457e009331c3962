/*
 * Reads and writes text files on a Linux controller whose IPv4 address is typed into four boxes,
 * and runs diagnostic commands there, showing the results in two editors. Every read handler runs
 * a shell command that appends its output to a staging file under /mnt/ramdisk. It then copies
 * that file into the Temp folder under the application directory and loads it into an editor. Each
 * write handler saves the editor text to a Temp file, passes it through RemoveCR, and uploads it
 * over the remote original. The _UseSFTP flag chooses the transport: FTP through MngFtp with
 * commands sent over the Telnet connection held in tc, or an SftpClient with commands run through
 * ExecuteSSH.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.IO.Ports;
using System.ServiceModel;
using Renci.SshNet;


namespace VSFBEditor
{
    public partial class FrmOptions : Form
    {
        #region Option Tab


        /// <summary>
        /// Loads the controller's startup.sh into txtIRT2020 by having the controller copy it to
        /// /mnt/ramdisk/startup.txt and then downloading that copy. The other read handlers below
        /// repeat these steps with different commands, staging names and target editors.
        /// </summary>
        private void btnReadStartup_Click(object sender, EventArgs e)
        {
           

            // When _UseSFTP is false, file transfer uses FTP on _FTPPort and the command goes over
            // Telnet on port 23. When it is true, both go through SSH.NET and ExecuteSSH.
            if (_UseSFTP == false)
            {

                MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "."+ this.txtIP2.Text + "." +this.txtIP3.Text + "." + this.txtIP4.Text+":"+_FTPPort, _LinuxUser, _rootPass);

                // The remote command appends with >>, so the old staging file is removed first;
                // otherwise a second click would show the earlier text followed by the new. This
                // call and the local delete sit before the try, so exceptions from them do not
                // reach the message box below.
                ftp.delete("/mnt/ramdisk/startup.txt");
                // The old local copy is removed so that what gets loaded comes from this run's
                // download.
                if (File.Exists(Application.StartupPath + "\\Temp\\startup.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\startup.txt");
                }


                try
                {

                    // tc is created and logged in only when it is null, using the address in the
                    // boxes at that moment. Later clicks in this handler and in every other Telnet
                    // branch here reuse it without a new login. The login reply is written only to
                    // the console.
                    if (tc == null)
                    {
                        tc = new TelnetConnection(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }


                    // IsConnected is checked on each click, so a dropped connection produces the
                    // message instead of sending a command.
                    if (tc.IsConnected)
                    {
                        // WriteLine only sends the command and does not wait for it to finish. The
                        // fixed two-second pause gives the remote shell time to write the staging
                        // file before FTP fetches it.
                        tc.WriteLine("cat /home/velvatixLX/startup.sh  >> /mnt/ramdisk/startup.txt");
                        Thread.Sleep(2000);
                        ftp.download("/mnt/ramdisk/startup.txt", Application.StartupPath + "\\Temp\\startup.txt");
                        // The editor is filled from the local Temp copy, not read directly from
                        // the controller.
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\startup.txt");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }
                
                catch (Exception ex2)
                {
                    // Any exception from login, command, download or load is reported only by its
                    // message text.
                    MessageBox.Show(ex2.Message);
                }
             
            }
            else
            {
                // A new SftpClient is built on every click with password authentication for
                // _LinuxUser. The host is a.b.c.d as above, and no port is given, so the library's
                // default SSH port applies.
                try
                {
                    SftpClient sftp;
                    sftp = new SftpClient(new ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, _rootPass) }));
                    sftp.Connect();
                    // Deleting the previous staging file is best effort. If the directory or file
                    // is missing, the empty catch lets the read go on, because the append below
                    // creates the file again.
                    try
                    {
                        sftp.ChangeDirectory("/mnt/ramdisk/");
                        sftp.Delete("startup.txt");

                    }
                    catch
                    {

                    }

                    // ExecuteSSH receives the host, the command and a label. No pause follows it
                    // here, so the download below runs as soon as ExecuteSSH returns.
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "cat  /home/velvatixLX/startup.sh >> /mnt/ramdisk/startup.txt", "Read Startup  Setting");
                    // The local file is deleted before opening because File.OpenWrite does not
                    // truncate. A shorter download written over a longer old file would otherwise
                    // keep the old trailing bytes.
                    if (File.Exists(Application.StartupPath + "\\Temp\\startup.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\startup.txt");
                    }


                    // DownloadFile streams the remote file into fs. The client is disconnected and
                    // the stream closed before LoadFile opens the same path.
                    FileStream fs = File.OpenWrite(Application.StartupPath + "\\Temp\\startup.txt");
                    sftp.DownloadFile("/mnt/ramdisk/startup.txt", fs);
                    sftp.Disconnect();
                    fs.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\startup.txt"))
                    {
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\startup.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no LAN Configuration File .");

                    }

                }


                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }

        }

        /// <summary>
        /// Replaces the controller's startup.sh with the text of txtIRT2020 after a Yes/No
        /// confirmation. The closing message tells the user the change applies only after the
        /// controller restarts.
        /// </summary>
        private void BtnWriteStartup_Click(object sender, EventArgs e)
        {


            if (_UseSFTP == false)
            {
                try
                {

                    // Answering No skips everything: no MngFtp is created and no local or remote
                    // file is touched.
                    if (MessageBox.Show("Are You Sure for changing Startup Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." +
                                this.txtIP2.Text + "." + this.txtIP3.Text + "."
                                + this.txtIP4.Text + ":"+_FTPPort, _LinuxUser, _rootPass);
                        // The old staging file is deleted so that SaveFile writes a fresh file.
                        if (File.Exists(Application.StartupPath + "\\Temp\\WStartup.txt"))
                        {
                            File.Delete(Application.StartupPath + "\\Temp\\WStartup.txt");
                        }

                        // The editor text is saved to the Temp file first and RemoveCR is then
                        // given that path. The upload that follows sends the file at the same
                        // path, so these three steps must keep this order.
                        txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\WStartup.txt");
                        RemoveCR(Application.StartupPath + "\\Temp\\WStartup.txt");

                  
                        // The upload goes directly to startup.sh in the controller home directory,
                        // overwriting the live script rather than a copy in the ramdisk.
                        ftp.upload("/home/velvatixLX/startup.sh", Application.StartupPath + "\\Temp\\WStartup.txt");
                        MessageBox.Show("New setting will be activate after restarting Controller");

                    }
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }
            }
            else
            {

                try
                {
                    if (MessageBox.Show("Are You Sure for changing Startup  Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SftpClient sftp;
                        // Connect runs before anything is prepared locally, so an unreachable host
                        // fails before the Temp file is written.
                        sftp = new SftpClient(new ConnectionInfo(this.txtIP1.Text + "." +
                               this.txtIP2.Text + "." + this.txtIP3.Text + "."
                              + this.txtIP4.Text, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, _rootPass) }));
                        sftp.Connect();

                        if (File.Exists(Application.StartupPath + "\\Temp\\WStartup.txt"))
                        {
                            File.Delete(Application.StartupPath + "\\Temp\\WStartup.txt");
                        }
                        txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\WStartup.txt");
                        RemoveCR(Application.StartupPath + "\\Temp\\WStartup.txt");
                        // The home directory is made the working directory before Send, which is
                        // given only the bare name startup.sh.
                        sftp.ChangeDirectory("/home/velvatixLX/");

                        // SendFileToServer.Send receives the connected client, the processed local
                        // file and the remote name.
                        SendFileToServer.Send(sftp, Application.StartupPath + "\\Temp\\WStartup.txt", "startup.sh");


                        MessageBox.Show("New setting will be activate after restarting Controller");

                    }
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }
            }
        }

        #endregion

        #region melteLio
        /// <summary>
        /// Follows the startup read steps for cert/localhost.cnf under the controller home
        /// directory, staged as /mnt/ramdisk/opcuacfg.txt. It fills txtIRT2020, the same editor the
        /// startup read uses, and both write handlers save that editor's current text.
        /// </summary>
        private void BtnReadOPCUACfg_Click(object sender, EventArgs e)
        {

            if (_UseSFTP == false)
            {

                MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                // As in the startup read, removing the old staging file keeps the >> append from
                // piling up earlier output.
                ftp.delete("/mnt/ramdisk/opcuacfg.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\opcuacfg.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\opcuacfg.txt");
                }


                try
                {

                    // This is the same lazily created tc, so a connection opened by another
                    // handler is reused here.
                    if (tc == null)
                    {
                        tc = new TelnetConnection(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }


                    if (tc.IsConnected)
                    {
                        // The two-second pause that follows has the same purpose as in the startup
                        // read: the file must exist before the FTP download.
                        tc.WriteLine("cat /home/velvatixLX/cert/localhost.cnf  >> /mnt/ramdisk/opcuacfg.txt");
                        Thread.Sleep(2000);
                        ftp.download("/mnt/ramdisk/opcuacfg.txt", Application.StartupPath + "\\Temp\\opcuacfg.txt");
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\opcuacfg.txt");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }

                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }
            else
            {
                try
                {
                    SftpClient sftp;
                    sftp = new SftpClient(new ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, _rootPass) }));
                    sftp.Connect();
                    // A missing staging file or directory is ignored here too, since the append
                    // recreates the file.
                    try
                    {
                        sftp.ChangeDirectory("/mnt/ramdisk/");
                        sftp.Delete("opcuacfg.txt");

                    }
                    catch
                    {

                    }

                    // The label passed here is "Read OPC UA Setting". As in the startup read, no
                    // pause follows the command.
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "cat  /home/velvatixLX/cert/localhost.cnf >> /mnt/ramdisk/opcuacfg.txt", "Read OPC UA Setting");
                    if (File.Exists(Application.StartupPath + "\\Temp\\opcuacfg.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\opcuacfg.txt");
                    }
                    // This open comes after the local delete for the same no-truncation reason as
                    // in the startup read.
                    FileStream fs = File.OpenWrite(Application.StartupPath + "\\Temp\\opcuacfg.txt");
                    sftp.DownloadFile("/mnt/ramdisk/opcuacfg.txt", fs);
                    sftp.Disconnect();
                    fs.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\opcuacfg.txt"))
                    {
                        txtIRT2020.LoadFile(Application.StartupPath + "\\Temp\\opcuacfg.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no OPC UA  Configuration File .");

                    }

                }


                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }

        }
        /// <summary>
        /// Uploads txtIRT2020's text over cert/localhost.cnf after confirmation, following the
        /// startup write steps with Wopcuacfg.txt as the staging file.
        /// </summary>
        private void BtnWriteOPCUACfg_Click(object sender, EventArgs e)
        {


            if (_UseSFTP == false)
            {
                try
                {

                    if (MessageBox.Show("Are You Sure for changing OPC UA  Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." +
                                this.txtIP2.Text + "." + this.txtIP3.Text + "."
                                + this.txtIP4.Text + ":"+_FTPPort, _LinuxUser, _rootPass);
                        if (File.Exists(Application.StartupPath + "\\Temp\\Wopcuacfg.txt"))
                        {
                            File.Delete(Application.StartupPath + "\\Temp\\Wopcuacfg.txt");
                        }

                        txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\Wopcuacfg.txt");
                        // RemoveCR runs on the saved file before the upload, as in the startup
                        // write.
                        RemoveCR(Application.StartupPath + "\\Temp\\Wopcuacfg.txt");


                        // The FTP target is the full path of localhost.cnf in the cert folder
                        // under the controller home directory.
                        ftp.upload("/home/velvatixLX/cert/localhost.cnf", Application.StartupPath + "\\Temp\\Wopcuacfg.txt");
                        MessageBox.Show("New setting will be activate after restarting Controller");

                    }
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }
            }
            else
            {

                try
                {
                    if (MessageBox.Show("Are You Sure for changing OPC UA  Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SftpClient sftp;
                        sftp = new SftpClient(new ConnectionInfo(this.txtIP1.Text + "." +
                               this.txtIP2.Text + "." + this.txtIP3.Text + "."
                              + this.txtIP4.Text, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, _rootPass) }));
                        sftp.Connect();

                        if (File.Exists(Application.StartupPath + "\\Temp\\Wopcuacfg.txt"))
                        {
                            File.Delete(Application.StartupPath + "\\Temp\\Wopcuacfg.txt");
                        }
                        txtIRT2020.SaveFile(Application.StartupPath + "\\Temp\\Wopcuacfg.txt");
                        RemoveCR(Application.StartupPath + "\\Temp\\Wopcuacfg.txt");
                        // The cert folder is made the working directory before Send, which is
                        // given only the bare name localhost.cnf.
                        sftp.ChangeDirectory("/home/velvatixLX/cert/");

                        SendFileToServer.Send(sftp, Application.StartupPath + "\\Temp\\Wopcuacfg.txt", "localhost.cnf");


                        MessageBox.Show("New setting will be activate after restarting Controller");

                    }
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }
            }
        }

        /// <summary>
        /// Runs create_self-signed.py on the controller with the cert folder as its argument. The
        /// script's appended output is staged in /mnt/ramdisk/makeopcuacert.txt and shown in
        /// syntaxEdit2 rather than txtIRT2020.
        /// </summary>
        private void BtnMakeOPCUACert_Click(object sender, EventArgs e)
        {


            if (_UseSFTP == false)
            {

                MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":"+_FTPPort, _LinuxUser, _rootPass);

                // Clearing the old output keeps results from earlier certificate runs out of the
                // display.
                ftp.delete("/mnt/ramdisk/makeopcuacert.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\makeopcuacert.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\makeopcuacert.txt");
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
                        // The script path is run directly as a command, so the shell needs it to
                        // be executable. Only the standard output redirected by >> reaches the
                        // staging file.
                        tc.WriteLine("/home/velvatixLX/cert/create_self-signed.py /home/velvatixLX/cert/ >> /mnt/ramdisk/makeopcuacert.txt");

                        // The wait is five seconds here instead of two, giving the script longer
                        // to finish writing its output before FTP downloads the file.
                        Thread.Sleep(5000);
                        ftp.download("/mnt/ramdisk/makeopcuacert.txt", Application.StartupPath + "\\Temp\\makeopcuacert.txt");
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\makeopcuacert.txt");

                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }

                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }
            else
            {
                try
                {
                    SftpClient sftp;
                    sftp = new SftpClient(new ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, _rootPass) }));
                    sftp.Connect();
                    try
                    {
                        sftp.ChangeDirectory("/mnt/ramdisk/");
                        sftp.Delete("makeopcuacert.txt");

                    }
                    catch
                    {

                    }

                    // The label is empty here, and unlike the startup and OPC UA reads, the
                    // handler waits five seconds after ExecuteSSH before downloading.
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "/home/velvatixLX/cert/create_self-signed.py  /home/velvatixLX/cert/ >> /mnt/ramdisk/makeopcuacert.txt", "");

                    Thread.Sleep(5000);
                    if (File.Exists(Application.StartupPath + "\\Temp\\makeopcuacert.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\makeopcuacert.txt");
                    }


                    // The delete-then-OpenWrite order matches the other reads, so output from an
                    // earlier, longer run leaves no trailing bytes.
                    FileStream fs = File.OpenWrite(Application.StartupPath + "\\Temp\\makeopcuacert.txt");
                    sftp.DownloadFile("/mnt/ramdisk/makeopcuacert.txt", fs);
                    sftp.Disconnect();
                    fs.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\makeopcuacert.txt"))
                    {
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\makeopcuacert.txt");
                        // The success message appears only in the SFTP branch; the Telnet branch
                        // loads the output without one.
                        MessageBox.Show("Make OPC UA Certificate  by SSH");
                    }
                    else
                    {
                        MessageBox.Show("There is no makeopcuacert File .");

                    }

                }


                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }

        }

        #endregion

        #region Linux Info

        /// <summary>
        /// Runs cpufreq-info on the controller and shows its output in syntaxEdit2, staged through
        /// /mnt/ramdisk/cpufreq.txt with the same delete, append, wait and download steps as the
        /// other reads.
        /// </summary>
        private void btnCPUFreq_Click(object sender, EventArgs e)
        {

            if (_UseSFTP == false)
            {

                MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                // Without this delete, the appended output of each click would follow the previous
                // run's output.
                ftp.delete("/mnt/ramdisk/cpufreq.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\cpufreq.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\cpufreq.txt");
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
                        // Output is appended; with the old file removed above, the staging file
                        // holds only this run.
                        tc.WriteLine("cpufreq-info  >> /mnt/ramdisk/cpufreq.txt");
                        Thread.Sleep(2000);
                        ftp.download("/mnt/ramdisk/cpufreq.txt", Application.StartupPath + "\\Temp\\cpufreq.txt");
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\cpufreq.txt");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }

                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }
            else
            {
                try
                {
                    SftpClient sftp;
                    sftp = new SftpClient(new ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, _rootPass) }));
                    sftp.Connect();
                    try
                    {
                        // Absence of the staging file on the first run is absorbed by the empty
                        // catch.
                        sftp.ChangeDirectory("/mnt/ramdisk/");
                        sftp.Delete("cpufreq.txt");

                    }
                    catch
                    {

                    }

                    // An empty label is passed, and no pause follows before the download.
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "cpufreq-info  >> /mnt/ramdisk/cpufreq.txt", "");
                    if (File.Exists(Application.StartupPath + "\\Temp\\cpufreq.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\cpufreq.txt");
                    }


                    FileStream fs = File.OpenWrite(Application.StartupPath + "\\Temp\\cpufreq.txt");
                    sftp.DownloadFile("/mnt/ramdisk/cpufreq.txt", fs);
                    sftp.Disconnect();
                    fs.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\cpufreq.txt"))
                    {
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\cpufreq.txt");
                        // As in the certificate handler, only the SFTP branch confirms with a
                        // message.
                        MessageBox.Show("Read CPU Freq  by SSH");
                    }
                    else
                    {
                        MessageBox.Show("There is no cpufreq File .");

                    }

                }


                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }

        }

        /// <summary>
        /// Runs lsusb on the controller and shows its listing in syntaxEdit2. The staging name
        /// lsusbv.txt is used for both the remote and local copies, even though the command is
        /// plain lsusb.
        /// </summary>
        private void btnlsusbv_Click(object sender, EventArgs e)
        {

            if (_UseSFTP == false)
            {

                MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                // Removing the old remote listing keeps the >> append from adding a second device
                // list after the first.
                ftp.delete("/mnt/ramdisk/lsusbv.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\lsusbv.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\lsusbv.txt");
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
                        // The command goes through the shared tc connection, then the fixed
                        // two-second pause runs before FTP fetches lsusbv.txt.
                        tc.WriteLine("lsusb   >> /mnt/ramdisk/lsusbv.txt");
                        Thread.Sleep(2000);
                        ftp.download("/mnt/ramdisk/lsusbv.txt", Application.StartupPath + "\\Temp\\lsusbv.txt");
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\lsusbv.txt");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }

                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }
            else
            {
                try
                {
                    SftpClient sftp;
                    sftp = new SftpClient(new ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, _rootPass) }));
                    sftp.Connect();
                    try
                    {
                        sftp.ChangeDirectory("/mnt/ramdisk/");
                        sftp.Delete("lsusbv.txt");

                    }
                    catch
                    {

                    }

                    // The command runs with an empty label, and the download follows at once, as
                    // in the CPU frequency read.
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "lsusb   >> /mnt/ramdisk/lsusbv.txt", "");
                    if (File.Exists(Application.StartupPath + "\\Temp\\lsusbv.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\lsusbv.txt");
                    }


                    // The delete-then-OpenWrite order matches the reads above, so a shorter
                    // listing leaves none of an older one behind.
                    FileStream fs = File.OpenWrite(Application.StartupPath + "\\Temp\\lsusbv.txt");
                    sftp.DownloadFile("/mnt/ramdisk/lsusbv.txt", fs);
                    sftp.Disconnect();
                    fs.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\lsusbv.txt"))
                    {
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\lsusbv.txt");
                        MessageBox.Show("Read lsusb by SSH");
                    }
                    else
                    {
                        MessageBox.Show("There is no lsusbv File .");

                    }

                }


                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }

        }

        /// <summary>
        /// Shows the output of uptime, staged as /mnt/ramdisk/uptimeinfo.txt, in syntaxEdit2
        /// through the same read steps as the handlers above.
        /// </summary>
        private void btnuptime_Click(object sender, EventArgs e)
        {

            if (_UseSFTP == false)
            {

                MngFtp ftp = new MngFtp("ftp://" + this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);

                // The staging file is deleted first because the command below appends to it.
                ftp.delete("/mnt/ramdisk/uptimeinfo.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\uptimeinfo.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\uptimeinfo.txt");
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
                        // This goes to whichever controller tc was first created for, while the
                        // FTP download uses the address currently in the boxes.
                        tc.WriteLine("uptime   >> /mnt/ramdisk/uptimeinfo.txt");
                        Thread.Sleep(2000);
                        ftp.download("/mnt/ramdisk/uptimeinfo.txt", Application.StartupPath + "\\Temp\\uptimeinfo.txt");
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\uptimeinfo.txt");
                    }
                    else
                    {
                        MessageBox.Show("Not Connected to Linux Controller by Telnet");
                    }
                }

                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }
            else
            {
                try
                {
                    SftpClient sftp;
                    sftp = new SftpClient(new ConnectionInfo(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, _LinuxUser, new AuthenticationMethod[] { new PasswordAuthenticationMethod(_LinuxUser, _rootPass) }));
                    sftp.Connect();
                    try
                    {
                        sftp.ChangeDirectory("/mnt/ramdisk/");
                        sftp.Delete("uptimeinfo.txt");

                    }
                    catch
                    {

                    }

                    // The label is empty, and no pause follows before the download.
                    ExecuteSSH(this.txtIP1.Text + "." + this.txtIP2.Text + "." + this.txtIP3.Text + "." + this.txtIP4.Text, "uptime   >> /mnt/ramdisk/uptimeinfo.txt", "");
                    if (File.Exists(Application.StartupPath + "\\Temp\\uptimeinfo.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\uptimeinfo.txt");
                    }


                    // As in the other reads, the local file was deleted just before this open,
                    // because OpenWrite keeps any existing bytes past the new end.
                    FileStream fs = File.OpenWrite(Application.StartupPath + "\\Temp\\uptimeinfo.txt");
                    sftp.DownloadFile("/mnt/ramdisk/uptimeinfo.txt", fs);
                    sftp.Disconnect();
                    fs.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\uptimeinfo.txt"))
                    {
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\uptimeinfo.txt");
                        // Only the SFTP branch reports success with a message.
                        MessageBox.Show("Read uptimeinfo by SSH");
                    }
                    else
                    {
                        MessageBox.Show("There is no uptimeinfo File .");

                    }

                }


                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                }

            }

        }

        #endregion

    }
}
