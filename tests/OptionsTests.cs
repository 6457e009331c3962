/*
 * Tests FrmOptions, the project options form, by setting its private controls and driver list
 * through reflection and invoking its Apply handler. Apply writes Plant.cfg, with scan time,
 * target, IP addresses and driver list, and Plant.lx, which gathers each driver's options and tag
 * files into a section named after that driver. The tests read both files back and reopen the form
 * to see the saved values. Failures during Apply are counted as message boxes closed by
 * NewDriverTests.MessageBoxCloser. The last test calls the private MakeOPCUaServerCfgFile directly
 * on a driver folder.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using VSFBEditor;
using Xunit;

namespace Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Reads a private instance field of the form by name; it throws if no field has that name.
        /// </summary>
        static object Field(FrmOptions frm, string name) =>
            typeof(FrmOptions).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);

        /// <summary>
        /// Writes an options file from name/value pairs. Each Node gets the name as both Name and
        /// Desc and the value as Value. Integer division drops an odd last name, so five strings
        /// give two nodes.
        /// </summary>
        static void Options(string file, params string[] nameValues) =>
            new XElement("Options", Enumerable.Range(0, nameValues.Length / 2).Select(i => new XElement("Node",
                new XElement("Name", nameValues[2 * i]), new XElement("Desc", nameValues[2 * i]), new XElement("Value", nameValues[2 * i + 1])))).Save(file);

        [Fact]
        public void ApplyWritesCfgAndLxThatTheReopenedFormShows()
        {
            string dir = Path.Combine(Path.GetTempPath(), "options-" + Guid.NewGuid().ToString("N"));
            string project = Path.Combine(dir, "Plant.xml");
            // One folder each for a CAN master, an OPC UA client and a Modbus master, each filled
            // with its options and tag files below.
            foreach (var d in new[] { "CAN1", "UA1", "MB1" })
                Directory.CreateDirectory(Path.Combine(dir, d));
            Options(Path.Combine(dir, "CAN1", "options.xml"), "CanPort", "can0", "Instance", "1");
            // CAN tags are nested as Root/Devices/Device/Tag.
            new XElement("Root", new XElement("Devices", new XElement("Device", new XAttribute("Name", "Dev1"),
                new XElement("Tag", new XAttribute("Name", "T1"))))).Save(Path.Combine(dir, "CAN1", "CANMTags.xml"));
            Options(Path.Combine(dir, "UA1", "options.xml"), "ServerUrl", "opc.tcp://10.0.0.9:4840");
            new XElement("Root", new XElement("Tags", new XElement("Tag", new XAttribute("Name", "U1")))).Save(Path.Combine(dir, "UA1", "OPCUaTags.xml"));
            Options(Path.Combine(dir, "MB1", "options.xml"), "PhysicalLayer", "TCP", "TCPPort", "502");
            // One Modbus block, B1, and the tag Level addressed within it.
            new XElement("Blocks", new XElement("Block", new XAttribute("Name", "B1"), new XAttribute("Type", "hr"), new XAttribute("SlaveID", "1"),
                new XAttribute("StartAdd", "0"), new XAttribute("Count", "2"), new XAttribute("Wait", "100"), new XAttribute("Enable", "True")))
                .Save(Path.Combine(dir, "MB1", "ModbusBlocks.xml"));
            new XElement("Tags", new XElement("Tag", new XAttribute("BlockName", "B1"), new XAttribute("Address", "0"), new XAttribute("Name", "Level")))
                .Save(Path.Combine(dir, "MB1", "ModbusTags.xml"));

            using (var frm = new FrmOptions(project))
            {
                // With no .cfg beside the project, the form opens with an empty driver list.
                var drivers = (BindingList<DrvStruct>)Field(frm, "DrvList");
                Assert.Empty(drivers);
                drivers.Add(new DrvStruct { Name = "CAN1", Path = "\\CAN1", Type = "pbsCANMaster", Enable = true });
                drivers.Add(new DrvStruct { Name = "UA1", Path = "\\UA1", Type = "OPCUaClient", Enable = true });
                drivers.Add(new DrvStruct { Name = "MB1", Path = "\\MB1", Type = "ModbusMaster", Enable = true });
                ((ComboBox)Field(frm, "ComboTargetH")).Text = "UNO-1110";
                ((Control)Field(frm, "txtScanTime")).Text = "250";
                // The IP is entered as four octets in the boxes txtIP1 to txtIP4.
                var ip = new[] { "192", "168", "1", "50" };
                for (int i = 0; i < 4; i++)
                    ((Control)Field(frm, "txtIP" + (i + 1))).Text = ip[i];
                typeof(FrmOptions).GetMethod("BtnApply_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
            }

            var cfg = new ReadOptions();
            cfg.ReadXml(Path.Combine(dir, "Plant.cfg"));
            // CIP joins the four octets with dots. The M boxes were left empty, so MIP comes out
            // as three dots alone.
            Assert.Equal(("250", "UNO-1110", "192.168.1.50", "..."), (cfg.GetOption("LogicScanTime"), cfg.GetOption("TargetH"), cfg.GetOption("CIP"), cfg.GetOption("MIP")));
            Assert.Equal(new[] { "CAN1 \\CAN1 pbsCANMaster True", "UA1 \\UA1 OPCUaClient True", "MB1 \\MB1 ModbusMaster True" },
                cfg.GetDrvList().Select(d => d.Name + " " + d.Path + " " + d.Type + " " + d.Enable));

            // Each driver is a section of its own beside the others, holding its tags.
            var lx = XElement.Load(Path.Combine(dir, "Plant.lx"));
            // Below the root come Version, one Node, one Drv per driver, and then one section per
            // driver named after it, in list order.
            Assert.Equal(new[] { "Version", "Node", "Drv", "Drv", "Drv", "CAN1", "UA1", "MB1" }, lx.Elements().Select(e => e.Name.LocalName));
            // Each section holds its tag file's content below that file's root: CAN under
            // Devices/Device, the others under Tags.
            Assert.Equal("T1", lx.Element("CAN1").Element("Devices").Element("Device").Element("Tag").Attribute("Name").Value);
            Assert.Equal("U1", lx.Element("UA1").Element("Tags").Element("Tag").Attribute("Name").Value);
            Assert.Equal("Level", lx.Element("MB1").Element("Tags").Element("Tag").Attribute("Name").Value);

            using (var frm = new FrmOptions(project))
            {
                // The reopened form shows 50 in the fourth IP box and leaves txtIP1M empty. Of the
                // two target panels checked, UNO-1110's is enabled and IRTU2020's is not,
                // following the saved target.
                Assert.Equal(("UNO-1110", "250", "50", "", true, false),
                    (((Control)Field(frm, "ComboTargetH")).Text, ((Control)Field(frm, "txtScanTime")).Text, ((Control)Field(frm, "txtIP4")).Text,
                     ((Control)Field(frm, "txtIP1M")).Text, ((Control)Field(frm, "flowUno1110")).Enabled, ((Control)Field(frm, "flowIRTU2020")).Enabled));
                Assert.Equal(new[] { "CAN1", "UA1", "MB1" }, ((BindingList<DrvStruct>)Field(frm, "DrvList")).Select(d => d.Name));
            }
            Directory.Delete(dir, true);
        }

        static int Apply(string project, string target, params DrvStruct[] drivers)
        {
            int boxes = 0;
            // The form is disposed before the closer, so boxes raised while the form closes are
            // still dismissed and counted.
            using (NewDriverTests.MessageBoxCloser(() => boxes++))
            using (var frm = new FrmOptions(project))
            {
                foreach (var d in drivers)
                    ((BindingList<DrvStruct>)Field(frm, "DrvList")).Add(d);
                ((ComboBox)Field(frm, "ComboTargetH")).Text = target;
                typeof(FrmOptions).GetMethod("BtnApply_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
            }
            // The number of boxes closed is the number of failures Apply reported.
            return boxes;
        }

        [Fact]
        public void ApplyReportsFailuresAndKeepsAFailedDriverSectionClosedAndEncrypted()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lxfail-" + Guid.NewGuid().ToString("N"));
            string project = Path.Combine(dir, "Plant.xml");
            Directory.CreateDirectory(Path.Combine(dir, "MB1"));
            Directory.CreateDirectory(Path.Combine(dir, "IO"));
            Options(Path.Combine(dir, "MB1", "options.xml"), "PhysicalLayer", "TCP");
            new XElement("Blocks").Save(Path.Combine(dir, "MB1", "ModbusBlocks.xml"));
            // The tag has no BlockName, so reading the Modbus section fails inside a Tag.
            new XElement("Tags", new XElement("Tag", new XAttribute("Address", "0"))).Save(Path.Combine(dir, "MB1", "ModbusTags.xml"));   // no BlockName
            // Local IO whose Target carries ScanTime 100, with one slot holding one tag.
            new XElement("LocalIO", new XElement("Target", new XAttribute("ScanTime", "100")), new XElement("Slots", new XElement("Slot", new XAttribute("S", "0"),
                new XElement("Tag", new XAttribute("Name", "S0_DI0"), new XAttribute("Address", "0"))))).Save(Path.Combine(dir, "IO", "Local_IO.xml"));
            var sc = new softLogic_Security_Function.Security_Class();
            NewDriverTests.Secured(() =>
            {
                // Encrypts the Modbus files with k, the key Secured places in options.xml.
                foreach (var f in Directory.GetFiles(Path.Combine(dir, "MB1")))
                    sc.encrypt_File(f, "k");
                // The Modbus section fails inside a Tag: one message, its files stay encrypted, and LOCAL_IO's section stands beside it.
                Assert.Equal(1, Apply(project, "CRM455", new DrvStruct { Name = "MB1", Path = "\\MB1", Type = "ModbusMaster", Enable = true },
                    new DrvStruct { Name = "IO", Path = "\\IO", Type = "LOCAL_IO", Enable = true }));
                // Files written by XElement.Save begin with an XML declaration, so its absence
                // shows the files are still encrypted.
                Assert.All(Directory.GetFiles(Path.Combine(dir, "MB1")), f => Assert.DoesNotContain("<?xml", File.ReadAllText(f)));
                // With security on, Plant.lx is written encrypted, so it is decrypted before the
                // checks below.
                sc.decrypt_File(Path.Combine(dir, "Plant.lx"), "k");
            });
            var lx = XElement.Load(Path.Combine(dir, "Plant.lx"));
            // The failed Modbus section still appears as an element, beside the IO one.
            Assert.Equal(new[] { "Version", "Node", "Drv", "Drv", "MB1", "IO" }, lx.Elements().Select(e => e.Name.LocalName));
            // CRM455 is an MRT-family target: one options element, the MRT one.
            Assert.Equal("100", lx.Element("IO").Elements("options").Single().Attribute("ScanTime").Value);

            // A .cfg that cannot be written is reported too.
            File.Delete(Path.Combine(dir, "Plant.cfg"));
            // A directory at the .cfg path makes writing it fail.
            Directory.CreateDirectory(Path.Combine(dir, "Plant.cfg"));
            // With no drivers to add, the single box counted is the failed .cfg write.
            Assert.Equal(1, Apply(project, "CRM455"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void OpcUaServerModelAndSubsystemUseOneNamespace()
        {
            string dir = Path.Combine(Path.GetTempPath(), "uaserver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // An OPC UA server folder with a TCP port and an empty tag list.
            Options(Path.Combine(dir, "options.xml"), "TCPPort", "4840");
            new XElement("Root", new XElement("Tags")).Save(Path.Combine(dir, "OPCUaTags.xml"));
            using (var frm = new FrmOptions(Path.Combine(dir, "Plant.xml")))
                typeof(FrmOptions).GetMethod("MakeOPCUaServerCfgFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { dir });
            // Reads the first Uri element at any depth by local name, so namespaces do not affect
            // the match.
            Func<string, string> uri = f => XElement.Load(Path.Combine(dir, f)).Descendants().First(e => e.Name.LocalName == "Uri").Value;
            // Both generated files must carry the same namespace URI.
            Assert.Equal(uri("pslemodel.xml"), uri("pslemodelsub.xml"));
            Directory.Delete(dir, true);
        }
    }
}
