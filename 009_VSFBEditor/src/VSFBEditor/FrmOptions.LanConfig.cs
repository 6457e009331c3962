/*
 * Launches external configuration editors for a selected driver row, and reads or writes a remote
 * controller's network settings for the options form. The edit handler builds a folder path from
 * the project view and the selected grid row. It picks an executable by the row's Type and, for
 * local I/O, by the target chosen in ComboTargetH. It then starts that program with the controller
 * address, the path and, when security is on, a key. The read handlers share one lazily created
 * Telnet connection in tc: a shell command writes output to a file on the controller's ramdisk,
 * and after a fixed wait the file is fetched over FTP (or SFTP when _UseSFTP is set) into the
 * local Temp folder and shown in an editor control. The write handlers save editor text to Temp
 * and upload it to an interface config path after a Yes/No confirmation.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Renci.SshNet;
namespace VSFBEditor
{
    public partial class FrmOptions : Form
    {
        /// <summary>
        /// Handles the Edit menu item for the driver grid. Every branch below passes its arguments
        /// as one space-separated string: usually "A.B.C.D &lt;editpath&gt;", built from the four
        /// IP text boxes, plus " &lt;key&gt;" when a security key was obtained. Some branches
        /// instead pass two XML file paths inside editpath. Any exception, including one from a
        /// missing selection or an empty cell, is caught at the end and shown in a message box.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty string means "no key", and every branch tests for exactly that value to
                // choose between the two argument forms.
                String secKey = "";

                // The key is fetched only when the security API reports security as enabled;
                // otherwise secKey stays empty and the key argument is left off.
                if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                // Plain concatenation with no separator added, so the Path cell text is appended
                // as is. For example, view directory C:\proj and cell text \Drv1 give
                // C:\proj\Drv1. SelectedRows[0] throws when no row is selected, and the catch
                // below reports that error.
                var editpath = Path.GetDirectoryName(_ViewName) + DGVDrv.SelectedRows[0].Cells["Path"].Value.ToString();
                // The Type cell decides which executable starts. A Type with no matching case
                // falls to the empty default, and nothing is launched.
                var geType = DGVDrv.SelectedRows[0].Cells["Type"].Value.ToString();
                // Each case below ends in break, so exactly one launch happens per click at most.
                switch (geType)
                {
                    // Local I/O needs a second choice, made by the target hardware text in the
                    // combo box, because different targets use different configuration programs.
                    case "LOCAL_IO":
                        // Matching is on the exact combo text, including case and hyphens. Text
                        // that matches no listed target falls to the inner default.
                        switch (ComboTargetH.Text)
                        {
                            // These two targets share one program, which receives the folder
                            // itself rather than a file inside it.
                            case "APAX-5522LX":
                            case "APAX-5522LXR":
                                if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "APAX5000cfg.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                                else RunProcces.ExecuteProgram(Application.StartupPath, "APAX5000cfg.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                                break;
                            // Here the argument points at Local_IO.xml inside the driver folder
                            // instead of at the folder.
                            case "AMS-MDL1000":
                                if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "mdl1000.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + "\\Local_IO.xml");
                                else RunProcces.ExecuteProgram(Application.StartupPath, "mdl1000.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + "\\Local_IO.xml  " + secKey);
                                break;
                            // This program lives in a subfolder of the startup directory, so the
                            // first argument passed to ExecuteProgram differs from the other
                            // cases.
                            case "AMS-R4000-RTU":
                                if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath + "\\AMS-R4000", "RTU4000.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + "\\Local_IO.xml");
                                else RunProcces.ExecuteProgram(Application.StartupPath + "\\AMS-R4000", "RTU4000.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + "\\Local_IO.xml " + secKey);
                                break;
                            // Like the first target group, this passes the bare folder path, not
                            // an XML file.
                            case "PBS-2008RTU":
                                if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "AMSR3010LIO.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                                else RunProcces.ExecuteProgram(Application.StartupPath, "AMSR3010LIO.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                                break;
                            // Three target names share one program, and each is given the
                            // Local_IO.xml path.
                            case "MRT":
                            case "MRTR":
                            case "CRM455":
                                if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "MapCsR1Cfg.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + "\\Local_IO.xml");
                                else RunProcces.ExecuteProgram(Application.StartupPath, "MapCsR1Cfg.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + "\\Local_IO.xml " + secKey);
                                break;
                            // The fallback target runs the generic editor with no address. It
                            // passes the same Local_IO.xml path twice, as two arguments.
                            default:
                                if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gpsleeditor.exe", editpath + "\\Local_IO.xml  " + editpath + "\\Local_IO.xml");
                                else RunProcces.ExecuteProgram(Application.StartupPath, "gpsleeditor.exe", editpath + "\\Local_IO.xml  " + editpath + "\\Local_IO.xml " + secKey);
                                break;
                        }
                        break;
                    // The remaining cases each reset secKey and ask the security API again before
                    // launching. The result matches the value read at the top of the method unless
                    // the security state changes in between.
                    case "DNP3Slave":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        // The protocol driver programs in this form take the same "address folder
                        // [key]" argument shape as the first local I/O group.
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "DNPSlave.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "DNPSlave.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    case "BEC_ADS":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "BecADSCfg.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "BecADSCfg.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    case "ModbusSlave":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        // The key is separated here by two spaces instead of one. With
                        // whitespace-separated argument parsing this still yields the same three
                        // arguments.
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "ModbusSlave.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "ModbusSlave.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + "  " + secKey);
                        break;
                    case "ModbusMaster":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "ModbusMaster.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "ModbusMaster.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    case "GSPClient":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "GSPClient.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "GSPClient.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    case "IEC8705Slave":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "IEC104Slave.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "IEC104Slave.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    case "SQLite":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "SQLite.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "SQLite.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    case "DNP3Master":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "DNPMaster.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "DNPMaster.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    case "IEC8705Master":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "IEC104Master.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "IEC104Master.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    // From here on, several Types use the generic editor with an options.xml path
                    // plus a tag or device XML file that is specific to each Type. No controller
                    // address is passed to it.
                    case "OPCUaServer":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        // The generic editor is named here with different letter case than in the
                        // local I/O default. Windows file lookup ignores case, so both refer to
                        // the same file.
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\OPCUaTags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\OPCUaTags.xml  " + secKey);
                        break;
                    case "S7ConnectClient":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\S7Tags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\S7Tags.xml  " + secKey);
                        break;
                    case "Dnp4GClient":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\Dnp4GTags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\Dnp4GTags.xml  " + secKey);
                        break;
                    case "pbsSDK":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\pbsSDKTags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\pbsSDKTags.xml  " + secKey);
                        break;
                    case "pbsACS":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\RFIDDevices.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\RFIDDevices.xml  " + secKey);
                        break;
                    case "pbsCANMaster":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\CANMTags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\CANMTags.xml  " + secKey);
                        break;
                    case "MQTT":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\MQTTTags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\MQTTTags.xml  " + secKey);
                        break;
                    // Unlike its neighbours, this client Type goes back to the address-plus-folder
                    // form with its own configuration program.
                    case "OPCUaClient":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "pbsOPCUACfg.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath);
                        else RunProcces.ExecuteProgram(Application.StartupPath, "pbsOPCUACfg.exe", txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + " " + editpath + " " + secKey);
                        break;
                    case "IEC103Master":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\IEC103Devices.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\IEC103Devices.xml  " + secKey);
                        break;
                    case "ADAM4000":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\ADAM4000Devices.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\ADAM4000Devices.xml  " + secKey);
                        break;
                    case "DRGSlave":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\DRGTags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\DRGTags.xml  " + secKey);
                        break;
                    case "SDPClient":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\SDPTags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\SDPTags.xml  " + secKey);
                        break;
                    case "AmsQEP":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\QEPTags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\QEPTags.xml  " + secKey);
                        break;
                    case "IEC61850Slave":
                        secKey = "";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable()) secKey = pbsSecurityEditor.SecurityAPI.pbsGetKey();
                        if (secKey == "") RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\IEC61850STags.xml");
                        else RunProcces.ExecuteProgram(Application.StartupPath, "gPsleEditor.exe", editpath + "\\options.xml  " + editpath + "\\IEC61850STags.xml  " + secKey);
                        break;
                    // Unknown driver types are silently ignored, and no message is shown.
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // Only the exception message is shown, with no type or stack details, and the form
                // stays open.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads the controller's live interface listing into syntaxEdit1. With FTP it runs the
        /// command over the shared Telnet session; with SFTP it runs the command through
        /// ExecuteSSH.
        /// </summary>
        private void BtnReadLANCfg_Click(object sender, EventArgs e)
        {
            // _UseSFTP chooses the whole transport. The false branch uses FTP for the file and
            // Telnet for the command, and the true branch uses SSH.NET for both.
            if (!_UseSFTP)
            {
                // The FTP URL is built from the four IP boxes and _FTPPort, with credentials from
                // _LinuxUser and _rootPass.
                MngFtp mftp = new MngFtp(@"ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                // The remote command below appends with >>, so the old output file is deleted
                // first to keep earlier runs from piling up in it. This call sits before the try,
                // so a failure here is not caught by this handler's catch.
                mftp.delete("/mnt/ramdisk/cfglan.txt");
                // Removing the local copy first keeps the editor from showing output left over
                // from an earlier read.
                if (File.Exists(Application.StartupPath + "\\Temp\\cfglan.txt")) File.Delete(Application.StartupPath + "\\Temp\\cfglan.txt");
                try
                {
                    // tc is a form field shared with the per-interface read handlers. It is
                    // created and logged in once, on port 23, then reused by every later click.
                    if (tc == null)
                    {
                        tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                        // The 1000 is the timeout argument to Login. The login response is written
                        // only to the console.
                        Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                    }
                    // If the connection was not established, only a message box appears, and no
                    // command or download is attempted.
                    if (tc.IsConnected)
                    {
                        tc.WriteLine("ifconfig  >> /mnt/ramdisk/cfglan.txt");
                        // WriteLine does not wait for the remote command to finish, so this fixed
                        // two-second pause gives ifconfig time to write the file before FTP
                        // fetches it.
                        System.Threading.Thread.Sleep(2000);
                        mftp.download("/mnt/ramdisk/cfglan.txt", Application.StartupPath + "\\Temp\\cfglan.txt");
                        syntaxEdit1.LoadFile(Application.StartupPath + "\\Temp\\cfglan.txt");
                    }
                    else MessageBox.Show("Not Connected to Linux Controller by Telnet");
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
                    // This ConnectionInfo overload uses the default SSH port, so _FTPPort has no
                    // effect on this path.
                    Renci.SshNet.ConnectionInfo connInfo = new Renci.SshNet.ConnectionInfo(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, _LinuxUser,
                                             new PasswordAuthenticationMethod(_LinuxUser, _rootPass));
                    SftpClient sftp = new SftpClient(connInfo);
                    sftp.Connect();
                    // Deleting an old output file is best effort. A missing file or a failed
                    // directory change is swallowed so the read can go on.
                    try
                    {
                        sftp.ChangeDirectory("/mnt/ramdisk/");
                        sftp.Delete("cfglan.txt");
                    }
                    catch {; }
                    // The command again appends into the ramdisk file, which is why the deletion
                    // above matters.
                    ExecuteSSH(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, "ifconfig  >> /mnt/ramdisk/cfglan.txt", "Read LAN Configuration");
                    if (File.Exists(Application.StartupPath + "\\Temp\\cfglan.txt")) File.Delete(Application.StartupPath + "\\Temp\\cfglan.txt");
                    // OpenWrite writes into the file created after the local delete just above,
                    // and DownloadFile streams the remote content into it.
                    var fileStream = File.OpenWrite(Application.StartupPath + "\\Temp\\cfglan.txt");
                    sftp.DownloadFile("/mnt/ramdisk/cfglan.txt", fileStream);
                    // Disconnect comes before the stream is closed. The local file is flushed only
                    // at Close, so it is loaded into the editor only after that.
                    sftp.Disconnect();
                    fileStream.Close();
                    // In practice the file always exists here because OpenWrite creates it, so a
                    // failed remote download shows up as an exception rather than this message.
                    if (File.Exists(Application.StartupPath + "\\Temp\\cfglan.txt"))
                    {
                        syntaxEdit1.LoadFile(Application.StartupPath + "\\Temp\\cfglan.txt");
                    }
                    else
                    {
                        MessageBox.Show("There is no LAN Configuration File .");
                    }
                }
                catch {; }
            }
        }

        /// <summary>
        /// Reads the stored configuration file for the first Ethernet interface into txtUNO1110Lan.
        /// This always uses FTP plus Telnet and ignores _UseSFTP.
        /// </summary>
        private void BtnUno1110LAN1R_Click(object sender, EventArgs e)
        {
            MngFtp mftp = new MngFtp(@"ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
            // The command appends with >>, so the remote lan1.txt is removed first to leave only
            // the current file contents. This call runs outside the try.
            mftp.delete("/mnt/ramdisk/lan1.txt");
            if (File.Exists(Application.StartupPath + "\\Temp\\lan1.txt")) File.Delete(Application.StartupPath + "\\Temp\\lan1.txt");
            try
            {
                // This reuses the same shared tc connection as the other read handlers and creates
                // it only on first use.
                if (tc == null)
                {
                    tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                    Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                }
                if (tc.IsConnected)
                {
                    // This copies the eth0 config file into the ramdisk, where FTP can fetch it as
                    // lan1.txt.
                    tc.WriteLine("cat /etc/adv.d/netcfg.eth0  >> /mnt/ramdisk/lan1.txt");
                    // This is the same fixed wait as in the LAN read above, so the cat output is
                    // on disk before the download.
                    System.Threading.Thread.Sleep(2000);
                    mftp.download("/mnt/ramdisk/lan1.txt", Application.StartupPath + "\\Temp\\lan1.txt");
                    // Both interface read handlers load into this one editor, so it shows
                    // whichever interface was read last. The matching write handler decides where
                    // the text goes back to.
                    txtUNO1110Lan.LoadFile(Application.StartupPath + "\\Temp\\lan1.txt");
                }
                else MessageBox.Show("Not Connected to Linux Controller by Telnet");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the first-interface read, but for the second interface's config file and
        /// lan2.txt.
        /// </summary>
        private void BtnUno1110LAN2R_Click(object sender, EventArgs e)
        {
            MngFtp mftp = new MngFtp(@"ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
            // The append below makes this pre-delete necessary, just as for lan1.txt.
            mftp.delete("/mnt/ramdisk/lan2.txt");
            if (File.Exists(Application.StartupPath + "\\Temp\\lan2.txt")) File.Delete(Application.StartupPath + "\\Temp\\lan2.txt");
            try
            {
                if (tc == null)
                {
                    tc = new TelnetConnection(txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text, 23);
                    Console.Write(tc.Login(_LinuxUser, _rootPass, 1000));
                }
                if (tc.IsConnected)
                {
                    // This copies the eth1 config file to the ramdisk as lan2.txt.
                    tc.WriteLine("cat /etc/adv.d/netcfg.eth1  >> /mnt/ramdisk/lan2.txt");
                    System.Threading.Thread.Sleep(2000);
                    mftp.download("/mnt/ramdisk/lan2.txt", Application.StartupPath + "\\Temp\\lan2.txt");
                    // This overwrites whatever the shared editor showed before, including text
                    // read from the other interface.
                    txtUNO1110Lan.LoadFile(Application.StartupPath + "\\Temp\\lan2.txt");
                }
                else MessageBox.Show("Not Connected to Linux Controller by Telnet");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes the editor text back as the first interface's config file. It runs only after a
        /// Yes answer to the warning prompt.
        /// </summary>
        private void BtnUno1110LAN1W_Click(object sender, EventArgs e)
        {
            try
            {
                // Any answer other than Yes leaves the controller untouched.
                if (MessageBox.Show("Are You Sure for changing LAN1 Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The upload goes over FTP only, with no Telnet step, so the shared tc
                    // connection is not needed here.
                    MngFtp mftp = new MngFtp(@"ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                    if (File.Exists(Application.StartupPath + "\\Temp\\WLan1.txt")) File.Delete(Application.StartupPath + "\\Temp\\WLan1.txt");
                    // The editor contents are first saved to a Temp file, because the FTP helper
                    // uploads from a local path.
                    txtUNO1110Lan.SaveFile(Application.StartupPath + "\\Temp\\WLan1.txt");
                    // The saved file goes through RemoveCR before it is uploaded to the
                    // controller.
                    RemoveCR(Application.StartupPath + "\\Temp\\WLan1.txt");
                    // The target is the eth0 config path that the first-interface read cats from.
                    // The editor text should therefore come from a first-interface read, since the
                    // editor is shared with the second interface.
                    mftp.upload("/etc/adv.d/netcfg.eth0", Application.StartupPath + "\\Temp\\WLan1.txt");
                    // The handler does not restart anything. It only tells the user that the new
                    // file is used after a controller restart.
                    MessageBox.Show("New setting will be activate after restarting Controller");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mirrors the first-interface write, but for the second interface. It uses the WLan2.txt
        /// temp file and uploads to the eth1 config path.
        /// </summary>
        private void BtnUno1110LAN2W_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Are You Sure for changing LAN2 Setting?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    MngFtp mftp = new MngFtp(@"ftp://" + txtIP1.Text + "." + txtIP2.Text + "." + txtIP3.Text + "." + txtIP4.Text + ":" + _FTPPort, _LinuxUser, _rootPass);
                    if (File.Exists(Application.StartupPath + "\\Temp\\WLan2.txt")) File.Delete(Application.StartupPath + "\\Temp\\WLan2.txt");
                    // This saves the shared editor, so whatever it currently holds becomes the
                    // second interface's config.
                    txtUNO1110Lan.SaveFile(Application.StartupPath + "\\Temp\\WLan2.txt");
                    RemoveCR(Application.StartupPath + "\\Temp\\WLan2.txt");
                    // This uploads to the eth1 path, the same file the second-interface read cats.
                    mftp.upload("/etc/adv.d/netcfg.eth1", Application.StartupPath + "\\Temp\\WLan2.txt");
                    MessageBox.Show("New setting will be activate after restarting Controller");
                }
            }
            catch (Exception ex)
            {
                // Errors from the save, RemoveCR or the upload are shown as a message. The remote
                // file may or may not have been replaced at that point.
                MessageBox.Show(ex.Message);
            }
        }

        private void lblLAN2ControllerIP_Click(object sender, EventArgs e)
        {

        }
    }
}
