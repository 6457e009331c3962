/*
 * Drives the New Driver form without showing it. Form builds it as MainForm would, loading the
 * target and driver list from the project's .cfg when one exists. Make sets the type and name
 * controls by reflection and invokes the make button's handler. Each call may create a driver
 * folder from a template and append to the form's DrvList, which the tests write back to the .cfg
 * with MainForm.SaveDrvList and read again. MessageBoxCloser and Secured are also used by the
 * other test classes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using VSFBEditor;
using Xunit;

namespace Tests
{
    public class NewDriverTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        // The New Driver form as MainForm sets it up, not shown, offering the public edition's types
        // as Load does (Load reads options.xml beside the test host); message boxes close as they open.
        static FrmNewDrivercs Form(string project, string cfg)
        {
            // The closer starts before the form exists, so any box raised during setup or a test
            // is dismissed instead of blocking. Disposing the form disposes the closer with it.
            var closer = MessageBoxCloser();
            var frm = new FrmNewDrivercs { LogicFullName = project };
            frm.Disposed += (s, e) => closer.Dispose();
            // Without a .cfg, the form keeps its own target and driver list.
            if (File.Exists(cfg))
            {
                var opt = new ReadOptions();
                opt.ReadXml(cfg);
                frm.TargetType = opt.GetOption("TargetH");
                frm.DrvList = opt.GetDrvList();
            }
            typeof(FrmNewDrivercs).GetMethod("OtherFiledDriver", Private).Invoke(frm, null);
            return frm;
        }

        /// <summary>A started timer that closes message boxes as they open, calling closed for each.</summary>
        internal static Timer MessageBoxCloser(Action closed = null)
        {
            // A Windows Forms timer ticks only while a message loop runs; the modal loop of an
            // open message box provides one.
            var closer = new Timer { Interval = 20 };
            closer.Tick += (s, e) =>
            {
                // Message boxes are recognised by their form type name. ToList copies the matches
                // first, because closing a form changes Application.OpenForms during enumeration.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    f.Close();
                    // The callback runs once per closed box; OptionsTests.Apply counts failures
                    // this way.
                    closed?.Invoke();
                }
            };
            closer.Start();
            return closer;
        }

        /// <summary>Runs test with security on: the editor's options.xml beside the test host holds SecurityKey "k".</summary>
        internal static void Secured(Action test)
        {
            string options = Path.Combine(Application.StartupPath, "options.xml");
            // null records that no options file existed, so the finally block deletes the one
            // written instead of restoring it.
            string saved = File.Exists(options) ? File.ReadAllText(options) : null;
            try
            {
                // The file holds only the SecurityKey node; any other options the host had are
                // absent while test runs.
                File.WriteAllText(options, "<Options><Node><Name>SecurityKey</Name><Value>k</Value></Node></Options>");
                test();
            }
            finally
            {
                // The previous options file is restored even when test throws, so later tests see
                // it unchanged.
                if (saved == null)
                    File.Delete(options);
                else
                    File.WriteAllText(options, saved);
            }
        }

        static void Make(FrmNewDrivercs frm, string type, string name)
        {
            ((ComboBox)typeof(FrmNewDrivercs).GetField("ComboDriverType", Private).GetValue(frm)).Text = type;
            ((TextBox)typeof(FrmNewDrivercs).GetField("txtDriverName", Private).GetValue(frm)).Text = name;
            // The handler is given a null sender, the same way the compile and options tests call
            // their handlers.
            typeof(FrmNewDrivercs).GetMethod("BtnMakeDriver_Click", Private).Invoke(frm, new object[] { null, EventArgs.Empty });
        }

        static int Count(string file, string element)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            // Counts matching elements at any depth, not only children of the root.
            return doc.GetElementsByTagName(element).Count;
        }

        static string NewProject()
        {
            string dir = Path.Combine(Path.GetTempPath(), "newdrv-" + Guid.NewGuid().ToString("N"), "Plant");
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void NewDriversGetTheirTemplateFoldersAndJoinTheCfgDriverList()
        {
            string dir = NewProject();
            string cfg = Path.Combine(dir, "Plant.cfg");
            // The .cfg holds target MRT and a disabled SQLite driver Old, so the test can show
            // that existing entries and options are kept.
            File.WriteAllText(cfg, "<Options><Version>1.0.0</Version>" +
                "<Node><Name>TargetH</Name><Desc>TargetH</Desc><Value>MRT</Value></Node>" +
                "<Node><Name>Drivers</Name><Desc>Drivers</Desc><Value><Drv name=\"Old\" Path=\"\\Old\" Type=\"SQLite\" Enable=\"False\"/></Value></Node></Options>");
            using (var frm = Form(Path.Combine(dir, "Plant.xml"), cfg))
            {
                Make(frm, "ModbusMaster", "MB");
                Make(frm, "DNP3Master", "DNP");
                Make(frm, "LOCAL_IO", "IO");
                // A snapshot of the tags, to show that a second driver with the same name writes
                // nothing.
                string tags = File.ReadAllText(Path.Combine(dir, "MB", "ModbusTags.xml"));
                Make(frm, "ModbusSlave", "MB");                  // taken: nothing written, nothing added
                Assert.Equal(tags, File.ReadAllText(Path.Combine(dir, "MB", "ModbusTags.xml")));

                // A Modbus driver folder gets a block file, a tag file and an options file from
                // its template.
                Assert.Equal(new[] { "ModbusBlocks.xml", "ModbusTags.xml", "options.xml" }, Directory.GetFiles(Path.Combine(dir, "MB")).Select(Path.GetFileName).OrderBy(f => f));
                // Template sizes: 100 Modbus tags, 96 DNP3 tags and 6 local IO slots.
                Assert.Equal(100, Count(Path.Combine(dir, "MB", "ModbusTags.xml"), "Tag"));
                Assert.Equal(96, Count(Path.Combine(dir, "DNP", "DNPTags.xml"), "Tag"));
                Assert.True(Count(Path.Combine(dir, "DNP", "options.xml"), "Node") > 0);
                Assert.Equal(6, Count(Path.Combine(dir, "IO", "Local_IO.xml"), "Slot"));
                // Writes the form's driver list into the existing .cfg.
                MainForm.SaveDrvList(cfg, frm.DrvList);
            }
            var back = new ReadOptions();
            back.ReadXml(cfg);
            // Saving the driver list leaves the TargetH option in place.
            Assert.Equal("MRT", back.GetOption("TargetH"));
            // The old entry stays first, as it was; new drivers follow in the order they were
            // made, enabled, each with a Path of a backslash plus its name. The duplicate MB was
            // not added.
            Assert.Equal(new[] { ("Old", "\\Old", "SQLite", false), ("MB", "\\MB", "ModbusMaster", true), ("DNP", "\\DNP", "DNP3Master", true), ("IO", "\\IO", "LOCAL_IO", true) },
                         back.GetDrvList().Select(d => (d.Name, d.Path, d.Type, d.Enable)));
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        [Fact]
        public void LocalIONeedsATargetThatHasOneAndAProjectWithoutCfgGetsOne()
        {
            string dir = NewProject();
            string cfg = Path.Combine(dir, "Plant.cfg");
            using (var frm = Form(Path.Combine(dir, "Plant.xml"), cfg))
            {
                Make(frm, "LOCAL_IO", "IO");                     // no target in the project
                // Without a target, LOCAL_IO creates no folder.
                Assert.False(Directory.Exists(Path.Combine(dir, "IO")));
                Make(frm, "SQLite", "DB");
                // Only DB is in the list; the failed LOCAL_IO added nothing.
                Assert.Equal(new[] { "DB" }, frm.DrvList.Select(d => d.Name));
                // SaveDrvList creates the .cfg here, since none existed.
                MainForm.SaveDrvList(cfg, frm.DrvList);
            }
            var back = new ReadOptions();
            back.ReadXml(cfg);
            Assert.Equal("SQLite", back.GetDrvList().Single().Type);
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }
    }
}
