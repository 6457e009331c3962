/*
 * Four click handlers each run one diagnostic command (ifconfig, date, lsusb -t, lsusb -v) on the
 * Linux controller whose address is typed into four boxes, copy the command's output file into the
 * local Temp folder and show it in syntaxEdit2. The _UseSFTP flag picks the transport: when false,
 * the command goes over a Telnet session cached in the shared tc field and the file comes back by
 * FTP; when true, an SFTP client clears and fetches the file while ExecuteSSH runs the command.
 * Both paths delete the remote file under /mnt/ramdisk before the command appends to it.
 */
using Renci.SshNet;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace VSFBEditor
{
    public partial class FrmOptions : Form
    {
        /// <summary>
        /// Shows the controller's ifconfig output in syntaxEdit2. The remote file is cleared first
        /// because the command appends with &gt;&gt;, so stale output from an earlier click would
        /// otherwise stay at the top of the file.
        /// </summary>
        private void BtnIfconfig_Click(object sender, EventArgs e)
        {
            if (!_UseSFTP)
            {
                MngFtp Ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + this._FTPPort, _LinuxUser, _rootPass);
                // This call sits outside the try block below, so the catch there does not cover
                // it.
                Ftp.delete("/mnt/ramdisk/ifconfiginfo.txt");
                // Removes the previous local copy so that syntaxEdit2 shows only what this click
                // downloads.
                if (File.Exists(Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt");
                }
                try
                {
                    // The Telnet session is created and logged in only while tc is null, then kept
                    // in the field and reused by every handler in this file. A session that has
                    // since dropped is not rebuilt here; it reaches the else branch instead.
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        // The login result is written to the console only. It is not checked
                        // before IsConnected is tested.
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected == true)
                    {
                        // The command runs on the controller and writes into the ramdisk file.
                        // WriteLine returns without waiting for the command to finish.
                        tc.WriteLine("ifconfig  >> /mnt/ramdisk/ifconfiginfo.txt");
                        // The fixed two-second pause is the only thing that orders the remote
                        // command before the download. If ifconfig takes longer, the download may
                        // fetch a partial or missing file.
                        Thread.Sleep(2000);
                        Ftp.download("/mnt/ramdisk/ifconfiginfo.txt", Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt");
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt");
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
                // The SFTP branch connects with the same user and password as the FTP and Telnet
                // paths, using the default SSH port that ConnectionInfo picks when no port is
                // given.
                try
                {
                    var sftpPassword = new PasswordAuthenticationMethod(_LinuxUser, this._rootPass);
                    SftpClient sftp_channel = null;
                    sftp_channel = new SftpClient(new ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, _LinuxUser, sftpPassword));
                    sftp_channel.Connect();
                    // The empty catch lets the handler go on when the ramdisk file does not exist
                    // yet, for example on the first click, since Delete throws in that case. The
                    // final ChangeDirectory is skipped whenever Delete fails.
                    try
                    {
                        sftp_channel.ChangeDirectory("/mnt/ramdisk/");
                        sftp_channel.Delete("ifconfiginfo.txt");
                        sftp_channel.ChangeDirectory("/mnt/custdisk/");
                    }
                    catch
                    {

                    }
                    // ExecuteSSH runs the command on the same host. Its third argument is the text
                    // passed for this call; the date and lsusb handlers pass an empty string.
                    ExecuteSSH(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, "ifconfig  >> /mnt/ramdisk/ifconfiginfo.txt", "Read LAN Configuration");
                    // The delete matters because File.OpenWrite does not truncate an existing
                    // file. Without it, a download shorter than the old file would leave the old
                    // file's trailing bytes after the new text.
                    if (File.Exists(Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt");
                    }
                    FileStream fileStream = File.OpenWrite(Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt");
                    // The remote path is absolute, so the working directory set above does not
                    // affect it. The download is written into the stream opened just before.
                    sftp_channel.DownloadFile("/mnt/ramdisk/ifconfiginfo.txt", fileStream);
                    sftp_channel.Disconnect();
                    // The stream is closed before the existence check and LoadFile, so the editor
                    // reads a complete file. A failure in DownloadFile jumps to the catch and
                    // leaves both the stream and the connection open.
                    fileStream.Close();
                    // The file was created by OpenWrite just above, so this check passes whenever
                    // that call succeeded, even if the download wrote nothing. The else message
                    // appears only if something else removes the file in between.
                    if (File.Exists(Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt"))
                    {
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\" + "ifconfiginfo.txt");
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
        /// Follows the same steps as BtnIfconfig_Click, but runs date into dateinfo.txt. On the
        /// SFTP path it also confirms the read with a message box.
        /// </summary>
        private void BtnDate_Click(object sender, EventArgs e)
        {
            if (!_UseSFTP)
            {
                MngFtp Ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + this._FTPPort, _LinuxUser, _rootPass);
                Ftp.delete("/mnt/ramdisk/dateinfo.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\" + "dateinfo.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\" + "dateinfo.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected == true)
                    {
                        // Appends the controller's current date and time. Deleting the file first
                        // keeps one line per click instead of a growing history.
                        tc.WriteLine("date   >> /mnt/ramdisk/dateinfo.txt");
                        Thread.Sleep(2000);
                        Ftp.download("/mnt/ramdisk/dateinfo.txt", Application.StartupPath + "\\Temp\\" + "dateinfo.txt");
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\" + "dateinfo.txt");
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
                    var sftpPassword = new PasswordAuthenticationMethod(_LinuxUser, this._rootPass);
                    SftpClient sftp_channel = null;
                    sftp_channel = new SftpClient(new ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, _LinuxUser, sftpPassword));
                    sftp_channel.Connect();
                    try
                    {
                        sftp_channel.ChangeDirectory("/mnt/ramdisk/");
                        sftp_channel.Delete("dateinfo.txt");
                        sftp_channel.ChangeDirectory("/mnt/custdisk/");
                    }
                    catch
                    {

                    }
                    // The empty third argument is the only difference from the ifconfig call's
                    // arguments, apart from the command itself.
                    ExecuteSSH(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, "date    >> /mnt/ramdisk/dateinfo.txt", "");
                    if (File.Exists(Application.StartupPath + "\\Temp\\" + "dateinfo.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\" + "dateinfo.txt");
                    }
                    // Same non-truncating OpenWrite as above; the local delete just before keeps
                    // an earlier, longer dateinfo.txt from leaving leftover bytes.
                    FileStream fileStream = File.OpenWrite(Application.StartupPath + "\\Temp\\" + "dateinfo.txt");
                    sftp_channel.DownloadFile("/mnt/ramdisk/dateinfo.txt", fileStream);
                    sftp_channel.Disconnect();
                    fileStream.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\" + "dateinfo.txt"))
                    {
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\" + "dateinfo.txt");
                        MessageBox.Show("Read dateinfo by SSH");
                    }
                    else
                    {
                        MessageBox.Show("There is no dateinfo File .");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

        }

        /// <summary>
        /// Runs lsusb -t, which prints the USB device tree, and uses the same steps as the handlers
        /// above.
        /// </summary>
        private void lsusbt_Click(object sender, EventArgs e)
        {
            if (!_UseSFTP)
            {
                MngFtp Ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + this._FTPPort, _LinuxUser, _rootPass);
                // This handler and lsusbv2_Click share the file name lsusbv.txt on both the
                // controller and the PC. Because each deletes it before writing, whichever button
                // was clicked last decides what is shown.
                Ftp.delete("/mnt/ramdisk/lsusbv.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\" + "lsusbv.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected == true)
                    {
                        // Output is appended to the shared file, which was just deleted, so only
                        // this tree listing is in it.
                        tc.WriteLine("lsusb  -t  >> /mnt/ramdisk/lsusbv.txt");
                        Thread.Sleep(2000);
                        Ftp.download("/mnt/ramdisk/lsusbv.txt", Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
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
                    var sftpPassword = new PasswordAuthenticationMethod(_LinuxUser, this._rootPass);
                    SftpClient sftp_channel = null;
                    sftp_channel = new SftpClient(new ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, _LinuxUser, sftpPassword));
                    sftp_channel.Connect();
                    try
                    {
                        sftp_channel.ChangeDirectory("/mnt/ramdisk/");
                        sftp_channel.Delete("lsusbv.txt");
                        sftp_channel.ChangeDirectory("/mnt/custdisk/");
                    }
                    catch
                    {

                    }
                    // The command string differs in spacing from the Telnet variant but has the
                    // same arguments and redirection.
                    ExecuteSSH(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, "lsusb  -t >> /mnt/ramdisk/lsusbv.txt", "");
                    if (File.Exists(Application.StartupPath + "\\Temp\\" + "lsusbv.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                    }
                    FileStream fileStream = File.OpenWrite(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                    sftp_channel.DownloadFile("/mnt/ramdisk/lsusbv.txt", fileStream);
                    sftp_channel.Disconnect();
                    fileStream.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\" + "lsusbv.txt"))
                    {
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                        MessageBox.Show("Read lsusb by SSH");
                    }
                    else
                    {
                        // This text is reached when the local file is missing after the download,
                        // as in the other SFTP branches.
                        MessageBox.Show("There is no cpufreq File .");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

        }

        /// <summary>
        /// Same as lsusbt_Click but with lsusb -v, the verbose per-device listing, which is usually
        /// much longer than the tree. A long listing makes the fixed two-second wait on the Telnet
        /// path more likely to cut the file short.
        /// </summary>
        private void lsusbv2_Click(object sender, EventArgs e)
        {
            if (!_UseSFTP)
            {
                MngFtp Ftp = new MngFtp("ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + this._FTPPort, _LinuxUser, _rootPass);
                Ftp.delete("/mnt/ramdisk/lsusbv.txt");
                if (File.Exists(Application.StartupPath + "\\Temp\\" + "lsusbv.txt"))
                {
                    File.Delete(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                }
                try
                {
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    if (tc.IsConnected == true)
                    {
                        // Writes into the same lsusbv.txt as lsusbt_Click. The delete at the start
                        // of this handler keeps the two listings from being concatenated.
                        tc.WriteLine("lsusb  -v  >> /mnt/ramdisk/lsusbv.txt");
                        Thread.Sleep(2000);
                        Ftp.download("/mnt/ramdisk/lsusbv.txt", Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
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
                    var sftpPassword = new PasswordAuthenticationMethod(_LinuxUser, this._rootPass);
                    SftpClient sftp_channel = null;
                    sftp_channel = new SftpClient(new ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, _LinuxUser, sftpPassword));
                    sftp_channel.Connect();
                    try
                    {
                        sftp_channel.ChangeDirectory("/mnt/ramdisk/");
                        sftp_channel.Delete("lsusbv.txt");
                        sftp_channel.ChangeDirectory("/mnt/custdisk/");
                    }
                    catch
                    {

                    }
                    ExecuteSSH(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, "lsusb  -v  >> /mnt/ramdisk/lsusbv.txt", "");
                    if (File.Exists(Application.StartupPath + "\\Temp\\" + "lsusbv.txt"))
                    {
                        File.Delete(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                    }
                    FileStream fileStream = File.OpenWrite(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                    // Fetched into a local file that was deleted just before, so OpenWrite starts
                    // from an empty file.
                    sftp_channel.DownloadFile("/mnt/ramdisk/lsusbv.txt", fileStream);
                    sftp_channel.Disconnect();
                    fileStream.Close();
                    if (File.Exists(Application.StartupPath + "\\Temp\\" + "lsusbv.txt"))
                    {
                        syntaxEdit2.LoadFile(Application.StartupPath + "\\Temp\\" + "lsusbv.txt");
                        MessageBox.Show("Read lsusb by SSH");
                    }
                    else
                    {
                        MessageBox.Show("There is no cpufreq File .");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Standard form disposal: the designer's components container is released only when
        /// disposing is true, meaning managed cleanup was requested. The base Form then releases
        /// its own resources in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the components held in the designer container. The cached Telnet
                // session in tc is not touched here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
