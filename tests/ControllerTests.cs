using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using Renci.SshNet;
using VSFBEditor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The controller's file and command links, against the stand-in controller (stubs/controller) that
    /// .ci/run starts on 127.0.0.1 before the tests, with the login of the editor's options.xml.
    /// </summary>
    public class ControllerTests
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Static initializers run in textual order, so Bin must come before Opt (Settings reads
        /// Bin), and Opt must come before User and Pass.
        /// </summary>
        static readonly ReadOptions Opt = Settings();
        static readonly string User = Opt.GetOption("LinuxUser"), Pass = Opt.GetOption("RootPass");

        static ReadOptions Settings()
        {
            var o = new ReadOptions();
            o.ReadXml(Path.Combine(Bin, "options.xml"));
            return o;
        }

        static MngFtp Ftp() => new MngFtp("ftp://127.0.0.1:" + Opt.GetOption("FTPPort"), User, Pass);

        /// <summary>
        /// Returns the path of a new temp file that holds text, ready to be uploaded or sent.
        /// </summary>
        static string Local(string text)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, text);
            return f;
        }

        [Fact]
        public void FtpUploadsDownloadsAndDeletes()
        {
            // back starts out longer than the downloaded text, so the equality check shows that
            // download replaces the whole local file rather than writing over its start.
            string remote = "/mnt/ramdisk/ftp-" + Guid.NewGuid().ToString("N"), back = Local("old and longer");
            var ftp = Ftp();
            ftp.upload(remote, Local("line 1\nline 2\n"));
            ftp.download(remote, back);
            Assert.Equal("line 1\nline 2\n", File.ReadAllText(back));
            Assert.True(ftp.delete(remote));
            // A second delete of a file that is already gone is still expected to report true;
            // only a download of the missing file throws WebException.
            Assert.True(ftp.delete(remote));
            Assert.Throws<WebException>(() => ftp.download(remote, back));
        }

        [Fact]
        public void TelnetLogsInAndRunsACommand()
        {
            var tc = new TelnetConnection("127.0.0.1", 23);
            // Login is given a timeout of 1000 and must return the text up to and including the
            // shell prompt.
            Assert.EndsWith("plc@controller:/# ", tc.Login(User, Pass, 1000));
            Assert.True(tc.IsConnected);
            tc.WriteLine("echo hello controller");
            // Read is expected to start with the echoed output, not with the command line itself.
            Assert.StartsWith("hello controller", tc.Read());
        }

        [Fact]
        public void SftpSendOverwritesInTheCurrentFolderAndStaysConnected()
        {
            using (var sftp = new SftpClient(new ConnectionInfo("127.0.0.1", User, new PasswordAuthenticationMethod(User, Pass))))
            {
                sftp.Connect();
                sftp.ChangeDirectory("/mnt/ramdisk/");
                string name = "sftp-" + Guid.NewGuid().ToString("N");
                // The first text is longer than the second, so reading back exactly "second" shows
                // that Send replaces the whole file; IsConnected then shows Send leaves the client
                // connected.
                SendFileToServer.Send(sftp, Local("a longer first text"), name);
                SendFileToServer.Send(sftp, Local("second"), name);
                Assert.True(sftp.IsConnected);
                Assert.Equal("second", sftp.ReadAllText("/mnt/ramdisk/" + name));
                // A relative name, resolved against the folder set by ChangeDirectory.
                sftp.Delete(name);
            }
        }

        // Read LAN File over FTP + Telnet: the controller's /etc/network/interfaces lands in the LAN box.
        [Fact]
        public void ReadLanShowsTheControllersInterfacesFile()
        {
            // A random last octet, so the text read back can only match what this run wrote to the
            // interfaces file.
            string text = "auto eth0\niface eth0 inet static\n    address 10.1.2." + new Random().Next(2, 250) + "\n";
            Ftp().upload("/etc/network/interfaces", Local(text));
            string temp = Path.Combine(Application.StartupPath, "Temp");
            // made records whether the test created Temp, so the finally block deletes it only in
            // that case.
            bool made = !Directory.Exists(temp);
            Directory.CreateDirectory(temp);
            try
            {
                using (var frm = new FrmOptions(Path.Combine(Path.GetTempPath(), "none", "Plant.xml")))
                {
                    var t = typeof(FrmOptions);
                    // Private fields are set by reflection to the login and FTP port from
                    // options.xml. GetField gives null for a field that does not exist, and the
                    // SetValue call would then throw NullReferenceException.
                    foreach (var (name, value) in new[] { ("_LinuxUser", User), ("_rootPass", Pass), ("_FTPPort", Opt.GetOption("FTPPort")) })
                        t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, value);
                    var ip = new[] { "127", "0", "0", "1" };
                    // Fills txtIP1 to txtIP4 with the four parts of 127.0.0.1.
                    for (int i = 0; i < 4; i++)
                        ((Control)t.GetField("txtIP" + (i + 1), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).Text = ip[i];
                    // The click handler is invoked directly, with a null sender and
                    // EventArgs.Empty.
                    t.GetMethod("BtnReadLan_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
                    // Carriage returns are removed before comparing, so a control that holds \r\n
                    // line ends still matches the \n text that was uploaded.
                    Assert.Equal(text, ((Control)t.GetField("syntaxEdit1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).Text.Replace("\r", ""));
                }
            }
            finally
            {
                if (made)
                    Directory.Delete(temp, true);
            }
        }

        // The licence client, with the binding of the editor's .config, asks the service the code names:
        // it is not reachable from here and nothing stands in for it, so no licence comes back.
        [Fact]
        public void LicenceRequestIsRefused()
        {
            // A separate AppDomain whose configuration file is VSFBEditor.exe.config, so the
            // generated client reads its binding from the editor's config; DoCallBack runs
            // AskLicence inside it and the finally block unloads it.
            var domain = AppDomain.CreateDomain("licence", null, new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = Path.Combine(Bin, "VSFBEditor.exe.config") });
            try
            {
                // ThrowsAny also passes for subclasses of CommunicationException, such as
                // EndpointNotFoundException.
                Assert.ThrowsAny<CommunicationException>(() => domain.DoCallBack(AskLicence));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Static, so the callback delegate carries no test instance into the other domain.
        /// </summary>
        static void AskLicence()
        {
            var ws = new VSFBEditor.PSLEWsir.PSLELICWSSoapClient();
            // The endpoint address is replaced before the call, so the binding comes from the
            // config while the address comes from here.
            ws.Endpoint.Address = new EndpointAddress("https://licensing.example/HMIUpdate/PSLELICWS.asmx");
            ws.GetLicense("ABCD-1234", "02:00:00:00:00:01", "Plant");
        }
    }
}
