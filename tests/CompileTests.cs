/*
 * Tests the editor's compile step from end to end. Each test builds a project folder in the temp
 * directory with a .cfg and one tag file per driver, draws diagrams in GraphDoc objects and saves
 * them beside the .cfg. It then runs FrmCompile's private load handler and reads the messages it
 * puts in its tree view. The compiled Plant.c11 holds LogicTagNode elements, and each one is
 * flattened into a single string so that whole results can be compared at once. Block, Signal and
 * Link must act on the same document, and Store must run before Compile, because the compile reads
 * the saved files from the project folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Northwoods.Go;
using VSFBEditor;
using Xunit;

namespace Tests
{
    public class CompileTests
    {
        /// <summary>
        /// Reaches the form's private handler and control fields by reflection, so the compile runs
        /// without showing the form.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// The catalogue of block groups is read once from the FB folder beside the test assembly
        /// and shared by every test. Block looks groups and blocks up in it by name, so a name it
        /// lacks makes First throw.
        /// </summary>
        static readonly List<FBGroupStruct> Groups = MainForm.ReadCatalogue(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FB") + "/");

        /// <summary>
        /// Adds a catalogue block to doc and then sets its execution number, so the number given
        /// here replaces any set while adding. These numbers set the order of the .c11 lines; for
        /// example, AND2 at 1 and 2 and OnTimer at 3 and 4 interleave the main and POU blocks.
        /// </summary>
        static InfoNode8 Block(GraphDoc doc, string group, string name, int exeSeq)
        {
            var fg = Groups.First(g => g.Name == group);
            var fb = MainForm.NewFB(fg, fg.FbList.First(f => f.Name == name), doc);
            doc.Add(fb);
            fb.ExeSeq = exeSeq;
            return fb;
        }

        /// <summary>
        /// The top label carries the signal kind (DRV, VAR, LNK and CNT in these tests) and the
        /// bottom label carries its name. For DRV and LNK, the .c11 shows them as Kind:Name, e.g.
        /// DRV:Drv1:DI1.DITag0.
        /// </summary>
        static T Signal<T>(GraphDoc doc, string type, string text) where T : GoGeneralNode, new()
        {
            var s = new T();
            s.TopLabel.Text = type;
            s.BottomLabel.Text = text;
            doc.Add(s);
            return s;
        }

        static GoObject Link(GraphDoc doc, GoGeneralNodePort from, GoGeneralNodePort to, GoObject link = null)
        {
            // A GraphLink is made only when no link is passed in. A passed link, such as a
            // TwoColorLink, gets its ports set only if it is a GoLink.
            link = link ?? new GraphLink { FromPort = from, ToPort = to };
            if (link is GoLink l) { l.FromPort = from; l.ToPort = to; }
            doc.Add(link);
            return link;
        }

        /// <summary>A project folder: a .cfg naming the drivers, and one folder per driver holding its tag file.</summary>
        static string Project(params (string name, string type, string file, string tags)[] drivers)
        {
            // The project sits in a Plant folder inside a temp folder of its own, so deleting that
            // parent removes everything a test wrote.
            string dir = Path.Combine(Path.GetTempPath(), "compile-" + Guid.NewGuid().ToString("N"), "Plant");
            Directory.CreateDirectory(dir);
            // Writes one enabled Drv element per driver; its Path is a backslash followed by the
            // driver name, which is also the name of the folder created below.
            File.WriteAllText(Path.Combine(dir, "Plant.cfg"), "<Options><Version>1.0.0</Version><Node><Name>Drivers</Name><Desc/><Value>" +
                string.Concat(drivers.Select(d => $"<Drv name=\"{d.name}\" Path=\"\\{d.name}\" Type=\"{d.type}\" Enable=\"True\"/>")) + "</Value></Node></Options>");
            foreach (var d in drivers)
            {
                Directory.CreateDirectory(Path.Combine(dir, d.name));
                // d.file is the tag file name that the driver type reads, e.g. ModbusTags.xml for
                // ModbusMaster.
                File.WriteAllText(Path.Combine(dir, d.name, d.file), d.tags);
            }
            return dir;
        }

        static void Store(GraphDoc doc, string file)
        {
            // The stream is closed before Compile runs, so the saved diagram is complete on disk.
            using (var fs = File.Create(file))
                doc.Store(fs, file);
        }

        /// <summary>Runs the compile of the project whose main diagram is doc and returns the messages of its tree.</summary>
        static List<string> Compile(GraphDoc doc)
        {
            // Gives the form a view on doc and the shared catalogue as its block definitions. The
            // compile runs inside the load handler invoked next.
            using (var frm = new FrmCompile { View = new GraphView { Document = doc }, FBIODef = Groups })
            {
                typeof(FrmCompile).GetMethod("FrmCompile_Load", Private).Invoke(frm, new object[] { frm, EventArgs.Empty });
                var tree = (TreeView)typeof(FrmCompile).GetField("treeView1", Private).GetValue(frm);
                // Only top-level tree nodes are read; child nodes are not compared.
                return tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
            }
        }

        /// <summary>
        /// Reads Plant.c11 beside the .cfg and writes each LogicTagNode as name=value pairs in
        /// attribute order, so the order of blocks and of attributes is checked together.
        /// </summary>
        static List<string> C11(string dir) =>
            XDocument.Load(Path.Combine(dir, "Plant.c11")).Root.Elements("LogicTagNode")
                .Select(n => string.Join(" ", n.Attributes().Select(a => a.Name + "=" + a.Value))).ToList();

        /// <summary>
        /// Modbus tags: DITag0 in block DI1 and AITag0 in block AI1. Signals name them as
        /// Driver:Block.Tag, e.g. Drv1:DI1.DITag0.
        /// </summary>
        const string Modbus = "<OPCSrvTags><Version>1.0.0</Version><Tag BlockName=\"DI1\" Address=\"0\" Name=\"DITag0\"/><Tag BlockName=\"AI1\" Address=\"0\" Name=\"AITag0\"/></OPCSrvTags>";

        [Fact]
        public void CompileWritesTheBlocksOfTheMainDiagramAndItsPOUsInExecutionOrder()
        {
            string dir = Project(("Drv1", "ModbusMaster", "ModbusTags.xml", Modbus));
            var main = new GraphDoc(Groups, AppDomain.CurrentDomain.BaseDirectory);
            var timer = Block(main, "Timers.TimerBlocks", "OnTimer", 3);
            var and = Block(main, "Logical.LogicGates", "AND2", 1);
            // Main diagram: a driver input feeds AND2, AND2 feeds the timer, the variable Level
            // feeds the timer's second input, and the timer's outputs go to LNK Alarm and to a
            // driver tag.
            Link(main, Signal<InputSignalCls>(main, "DRV", "Drv1:DI1.DITag0").GetRightPort(0), and.GetLeftPort(0));
            // The PartID of this block-to-block link names the interlock in the output as
            // MainPOU-{l1}.
            int l1 = ((GraphLink)Link(main, and.GetRightPort(0), timer.GetLeftPort(0))).PartID;
            Link(main, Signal<InputSignalCls>(main, "VAR", "Level").GetRightPort(0), timer.GetLeftPort(1));
            Link(main, timer.GetRightPort(0), Signal<OutputSignalCls>(main, "LNK", "Alarm").GetLeftPort(0));
            Link(main, timer.GetRightPort(1), Signal<OutputSignalCls>(main, "DRV", "Drv1:AI1.AITag0").GetLeftPort(0));
            Store(main, dir + "\\Plant.xml");

            // A second diagram, saved as Pump.pou in the project folder, is compiled along with
            // the main one. Its block IDs get a Pump_ prefix and its links are named
            // Pump-{PartID}.
            var pou = new GraphDoc(Groups, AppDomain.CurrentDomain.BaseDirectory);
            var pAnd = Block(pou, "Logical.LogicGates", "AND2", 2);
            var pTimer = Block(pou, "Timers.TimerBlocks", "OnTimer", 4);
            Link(pou, Signal<InputSignalCls>(pou, "LNK", "Alarm").GetRightPort(0), pAnd.GetLeftPort(0));
            int l2 = ((GraphLink)Link(pou, pAnd.GetRightPort(0), pTimer.GetLeftPort(0))).PartID;
            Store(pou, Path.Combine(dir, "Pump.pou"));

            Assert.Equal(new[] { "Compiled Successfully" }, Compile(main));
            // The lines follow execution numbers 1 to 4 across both diagrams. Inputs without a
            // link appear as Init values (True on AND2's second input, 1000 on the POU timer's),
            // and an output with no link gives POutNum 0 and no Out entry.
            Assert.Equal(new[] {
                $"FBGroup=Logical.LogicGates FBName=AND2 StaticTagID=and2_1 InNum=2 In0=DRV:Drv1:DI1.DITag0 In1=Init:True OutNum=1 Out0_0=Interlock:MainPOU-{l1} POutNum0=1",
                $"FBGroup=Logical.LogicGates FBName=AND2 StaticTagID=Pump_and2_1 InNum=2 In0=LNK:Alarm In1=Init:True OutNum=1 Out0_0=Interlock:Pump-{l2} POutNum0=1",
                $"FBGroup=Timers.TimerBlocks FBName=OnTimer StaticTagID=ontimer_1 InNum=2 In0=Interlock:MainPOU-{l1} In1=LNK:Level OutNum=2 Out0_0=LNK:Alarm POutNum0=1 Out1_0=DRV:Drv1:AI1.AITag0 POutNum1=1",
                $"FBGroup=Timers.TimerBlocks FBName=OnTimer StaticTagID=Pump_ontimer_1 InNum=2 In0=Interlock:Pump-{l2} In1=Init:1000 OutNum=2 POutNum0=0 POutNum1=0" }, C11(dir));
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        [Fact]
        public void SignalsMissingFromTheDriversAndBlockErrorsAreReported()
        {
            // Three driver types, each with its own tag file layout. A local IO tag is named by
            // slot and tag, S0.S0_AITag0, and the SDP tag by its name alone.
            string dir = Project(("Drv1", "ModbusMaster", "ModbusTags.xml", Modbus),
                ("IO", "LOCAL_IO", "Local_IO.xml", "<LocalIO><Target Type=\"APAX-5000\"/><Slots><Slot S=\"0\" Type=\"APAX-5017\"><Tag Name=\"S0_AITag0\" Address=\"0\"/></Slot></Slots></LocalIO>"),
                ("Sdp", "SDPClient", "SDPTags.xml", "<Tags><Tag Name=\"T1\"/></Tags>"));
            var main = new GraphDoc(Groups, AppDomain.CurrentDomain.BaseDirectory);
            var and = Block(main, "Logical.LogicGates", "AND2", 1);
            var timer = Block(main, "Timers.TimerBlocks", "OnTimer", 2);
            Link(main, Signal<InputSignalCls>(main, "DRV", "IO:S0.S0_AITag0").GetRightPort(0), and.GetLeftPort(0));
            Link(main, Signal<InputSignalCls>(main, "DRV", "Sdp:T1").GetRightPort(0), and.GetLeftPort(1));
            // One signal names a tag the driver lacks and the other names an unknown tag; both are
            // removed later to isolate the next case.
            var bad = new GoObject[] { Signal<InputSignalCls>(main, "DRV", "Drv1:DI1.Nope"), Signal<OutputSignalCls>(main, "DRV", "Drv1:AI1.AITag9") };
            Store(main, dir + "\\Plant.xml");
            // Each missing signal gives its own message, worded differently for input and output,
            // followed by the general logic error. No .c11 is written.
            Assert.Equal(new[] { "Drv1:DI1.Nope ==>(Input) Not in Driver List", "Drv1:AI1.AITag9 ==> (Output)Not in Driver List", "Error  in Logic " }, Compile(main));
            Assert.False(File.Exists(Path.Combine(dir, "Plant.c11")));

            // A block joined to another by a link the compile cannot name is left out, and no success is claimed.
            foreach (var o in bad)
                main.Remove(o);
            Link(main, and.GetRightPort(0), timer.GetLeftPort(0), new TwoColorLink());
            // Both blocks at the ends of the unnamed link are reported as Group:Name.
            Assert.Equal(new[] { "Error At Logical.LogicGates:AND2", "Error At Timers.TimerBlocks:OnTimer" }, Compile(main));
            // The .c11 exists this time but holds no LogicTagNode.
            Assert.Empty(C11(dir));

            // A compiled file that cannot be written is reported.
            main.Remove(main.OfType<TwoColorLink>().Single());
            File.Delete(Path.Combine(dir, "Plant.c11"));
            // A directory at the .c11 path makes writing the compiled file fail.
            Directory.CreateDirectory(Path.Combine(dir, "Plant.c11"));
            Assert.Equal(new[] { "Error at Saving Compiled File" }, Compile(main));

            // So is a constant whose value does not parse as its type, and nothing is compiled.
            Directory.Delete(Path.Combine(dir, "Plant.c11"));
            // A CNT constant with the I# prefix whose value is not a number.
            Link(main, Signal<InputSignalCls>(main, "CNT", "I#abc").GetRightPort(0), timer.GetLeftPort(1));
            var messages = Compile(main);
            // The first message ends with the constant's text, and the second is the logic error.
            Assert.Equal(("I#abc", "Error  in Logic "), (messages[0].Substring(messages[0].Length - 5), messages[1]));
            Assert.False(File.Exists(Path.Combine(dir, "Plant.c11")));
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        [Fact]
        public void CompileLeavesEncryptedFilesEncryptedWhenReadingFails()
        {
            // The compile reads every driver's tag file, so this malformed one and the unparsable
            // POU below both give read failures.
            string dir = Project(("Drv1", "ModbusMaster", "ModbusTags.xml", "<OPCSrvTags><Tag Address=\"0\" Name=\"DITag0\"/></OPCSrvTags>"));   // no BlockName
            var main = new GraphDoc(Groups, AppDomain.CurrentDomain.BaseDirectory);
            Store(main, dir + "\\Plant.xml");
            File.WriteAllText(Path.Combine(dir, "Pump.pou"), "<GoDiagram");   // does not parse
            var files = new[] { Path.Combine(dir, "Plant.cfg"), Path.Combine(dir, "Drv1", "ModbusTags.xml"), Path.Combine(dir, "Pump.pou") };
            // The plain texts are kept so the files can be checked afterwards.
            var plain = files.Select(File.ReadAllText).ToList();
            var sc = new softLogic_Security_Function.Security_Class();
            // Secured puts key k in options.xml, so the compile decrypts with the same key the
            // files are encrypted with here.
            NewDriverTests.Secured(() =>
            {
                foreach (var f in files)
                    sc.encrypt_File(f, "k");
                // The unparsable POU ends the compile with a message that begins by naming it as a
                // POU error.
                Assert.StartsWith("Error at POU ", Compile(main)[0]);
                // Each file must still differ from its plain text, which shows it was left
                // encrypted after the failed read.
                Assert.All(files.Zip(plain, (f, p) => (f, p)), t => Assert.NotEqual(t.p, File.ReadAllText(t.f)));
            });
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }
    }
}
