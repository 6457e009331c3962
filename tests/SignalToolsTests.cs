/*
 * Builds a small plant in a temporary folder and a diagram around it, then drives the editor's
 * signal pickers and diagram tools by calling their private handlers through reflection. The
 * folder holds a Plant.cfg listing three Modbus drivers, two of them enabled, and a ModbusTags.xml
 * for each enabled one. The diagram holds an AND2 block, an input signal wired to its left port 1,
 * and a LNK output signal. Each test reads back what a handler wrote into the signal labels or
 * form trees. xUnit builds a fresh instance per test, so every test starts from this same diagram
 * and folder, and Dispose removes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Northwoods.Go;
using VSFBEditor;
using Xunit;

namespace Tests
{
    /// <summary>The signal pickers and diagram tools, driven through their own handlers.</summary>
    public class SignalToolsTests : IDisposable
    {
        /// <summary>
        /// A GUID per instance keeps concurrent tests from sharing files; Dispose deletes this
        /// folder recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));
        readonly GraphView view = new GraphView();
        readonly InputSignalCls input = new InputSignalCls();
        readonly OutputSignalCls output = new OutputSignalCls();
        readonly InfoNode8 fb;

        public SignalToolsTests()
        {
            // Only the enabled drivers get folders; the disabled "Off" entry must never show up in
            // the picker trees.
            Directory.CreateDirectory(Path.Combine(dir, "Drv1"));
            Directory.CreateDirectory(Path.Combine(dir, "Drv2"));
            File.WriteAllText(Path.Combine(dir, "Plant.cfg"), "<Options><Node><Name>Drivers</Name><Value>" +
                "<Drv name=\"Drv1\" Path=\"\\Drv1\" Type=\"ModbusMaster\" Enable=\"True\" />" +
                "<Drv name=\"Drv2\" Path=\"\\Drv2\" Type=\"ModbusMaster\" Enable=\"True\" />" +
                "<Drv name=\"Off\" Path=\"\\Off\" Type=\"ModbusMaster\" Enable=\"False\" /></Value></Node></Options>");
            foreach (var d in new[] { "Drv1", "Drv2" })
                File.WriteAllText(Path.Combine(dir, d, "ModbusTags.xml"),
                    "<ModbusTags><Tag BlockName=\"B1\" Name=\"Start\" Address=\"1\" /><Tag BlockName=\"B1\" Name=\"Level\" Address=\"2\" /></ModbusTags>");
            // The catalogue is read from the FB folder beside the test binaries, and AND2 is
            // looked up in its second group.
            var groups = MainForm.ReadCatalogue(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FB") + "/");
            fb = MainForm.NewFB(groups[1], groups[1].FbList.First(f => f.Name == "AND2"), view.Doc);
            input.BottomLabel.Text = "Drv1:B1.Start";
            output.TopLabel.Text = "LNK";
            output.BottomLabel.Text = "Pump1Run";
            foreach (GoObject o in new GoObject[] { fb, input, output })
                view.Doc.Add(o);
            // Port 1 on the block's left is the index the force test later expects as FBLeftIndex.
            view.Doc.Add(new GraphLink { FromPort = input.GetRightPort(0), ToPort = fb.GetLeftPort(1) });
            GraphDoc doc = view.Doc;
            // The pickers receive view.Doc.Location as MainPOUName, so the document location must
            // point into dir before any test runs.
            GraphDoc.SetDoc(ref doc, Path.Combine(dir, "Plant.xml"));
        }

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// A wrong method name makes GetMethod return null, so Invoke fails with
        /// NullReferenceException; exceptions thrown inside the handler arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        static object Call(object form, string method, params object[] args) =>
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        /// <summary>
        /// Reads a private designer field; the cast throws if the control type differs.
        /// </summary>
        static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        static TreeNode Expand(Form form, string root)
        {
            // First throws if no root node has that text, for example when a driver is disabled or
            // its file is missing.
            var node = Field<TreeView>(form, "SignalTree").Nodes.Cast<TreeNode>().First(n => n.Text == root);
            // Raises the expand handler as a user would; the tests then read the children from the
            // same node.
            Call(form, "GroupExpanded", null, new TreeViewEventArgs(node, TreeViewAction.Expand));
            return node;
        }

        /// <summary>Double-clicks the tag-th tag under a driver or OPC file node.</summary>
        static void Pick(Form form, TreeNode root, int tag)
        {
            // Nodes whose text is "*" are skipped, so the index counts real tags only: index 1
            // under Drv1 is B1.Level, the second tag in its file.
            Field<TreeView>(form, "SignalTree").SelectedNode = root.Nodes.Cast<TreeNode>().Where(n => n.Text != "*").ElementAt(tag);
            Call(form, "SignalTree_DoubleClick", null, EventArgs.Empty);
        }

        [Fact]
        public void DriverPickersListEnabledDriversAndWriteTheClickedDriversTag()
        {
            var fin = new FrmInputDrv { View = view, Object = input, MainPOUName = view.Doc.Location };
            Call(fin, "FrmInputDrv_Load", fin, EventArgs.Empty);
            // Only the two enabled drivers appear, in file order.
            Assert.Equal(new[] { "Drv1", "Drv2" }, Field<TreeView>(fin, "SignalTree").Nodes.Cast<TreeNode>().Select(n => n.Text));
            Pick(fin, Expand(fin, "Drv1"), 1);
            // The picker rewrites both labels: the type goes in the top one and driver:block.tag
            // in the bottom one.
            Assert.Equal(("DRV", "Drv1:B1.Level"), (input.TopLabel.Text, input.BottomLabel.Text));

            var fout = new FrmOutputDrv { View = view, Object = output, MainPOUName = view.Doc.Location };
            Call(fout, "FrmOutputDrv_Load", fout, EventArgs.Empty);
            var drv1 = Expand(fout, "Drv1");
            Expand(fout, "Drv2");
            Pick(fout, drv1, 0);   // the tag's own driver, not the one expanded last
            Assert.Equal(("DRV", "Drv1:B1.Start"), (output.TopLabel.Text, output.BottomLabel.Text));
        }

        [Fact]
        public void OpcPickerWritesFileAndTagFromTheOpcFolder()
        {
            string opc = Path.Combine(Application.StartupPath, "OPC");
            // Records whether this test created the OPC folder, so cleanup removes only a folder
            // it made.
            bool made = !Directory.Exists(opc);
            // The GUID file name avoids clashing with real OPC files; the expected label uses this
            // name without its extension.
            string file = Path.Combine(Directory.CreateDirectory(opc).FullName, "Plant" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<VISIONOPCXML><TagNode><Name>Tank.Level</Name><Type>R4</Type></TagNode></VISIONOPCXML>");
            try
            {
                var frm = new FrmSignals { View = view, Object = input };
                Call(frm, "FrmSignals_Load", frm, EventArgs.Empty);
                Pick(frm, Expand(frm, Path.GetFileName(file)), 0);
                Assert.Equal(("OPC", Path.GetFileNameWithoutExtension(file) + ":Tank.Level"), (input.TopLabel.Text, input.BottomLabel.Text));
            }
            finally
            {
                File.Delete(file);
                if (made)
                    Directory.Delete(opc);
            }
        }

        [Fact]
        public void SearchListsMatchingSignalsAndReplaceChangesOnlyTheSelection()
        {
            var search = new FrmSearch { View = view };
            Field<TextBox>(search, "txtSearch").Text = "Start";
            // A carriage-return key press runs the search as Enter would; only the input's label
            // contains "Start".
            Call(search, "txtSearch_KeyPress", null, new KeyPressEventArgs('\r'));
            Assert.Same(input, Field<TreeView>(search, "treeView1").Nodes.Cast<TreeNode>().Single().Tag);

            var replace = new FrmReplace { View = view };
            Field<TextBox>(replace, "txtFindWhat").Text = "1";
            Field<TextBox>(replace, "txtReplaceWith").Text = "2";
            // With only the output selected, the input's "Drv1:B1.Start" keeps its "1", while
            // Pump1Run becomes Pump2Run.
            Field<RadioButton>(replace, "RAdioSelected").Checked = true;
            view.Selection.Select(output);
            Call(replace, "BtnReplace_Click", null, EventArgs.Empty);
            Assert.Equal(("Drv1:B1.Start", "Pump2Run"), (input.BottomLabel.Text, output.BottomLabel.Text));
            // An empty search text must leave the labels as they are.
            Field<TextBox>(replace, "txtFindWhat").Text = "";
            Call(replace, "BtnReplace_Click", null, EventArgs.Empty);
            Assert.Equal("Pump2Run", output.BottomLabel.Text);
        }

        [Fact]
        public void DriverPickersLeaveEncryptedFilesEncryptedWhenReadingFails()
        {
            // Security is on; message boxes close as they open.
            string cfg = Path.Combine(dir, "Plant.cfg"), tags = Path.Combine(dir, "Drv1", "ModbusTags.xml");
            var sc = new softLogic_Security_Function.Security_Class();
            Func<Form[]> pickers = () => new Form[] { new FrmInputDrv { View = view, Object = input, MainPOUName = view.Doc.Location },
                                                      new FrmOutputDrv { View = view, Object = output, MainPOUName = view.Doc.Location } };
            // The closer is disposed after Secured returns, so dialogs raised on every path inside
            // are dismissed.
            using (NewDriverTests.MessageBoxCloser())
                NewDriverTests.Secured(() =>
                {
                    sc.encrypt_File(cfg, "k");
                    // Malformed XML, so the picker's read of this tag file fails after it is
                    // decrypted.
                    File.WriteAllText(tags, "<ModbusTags><Tag Name=");     // does not parse
                    sc.encrypt_File(tags, "k");
                    foreach (Form form in pickers())
                    {
                        Call(form, form.GetType().Name + "_Load", form, EventArgs.Empty);
                        Expand(form, "Drv1");
                        // After the failed read, the tag file on disk must still be encrypted and
                        // not left as plain XML.
                        Assert.DoesNotContain("<ModbusTags>", File.ReadAllText(tags));
                    }
                    // A driver entry without an Enable attribute exercises the other failing path,
                    // this time in the config read.
                    File.WriteAllText(cfg, "<Options><Node><Name>Drivers</Name><Value><Drv name=\"Drv1\" /></Value></Node></Options>");
                    sc.encrypt_File(cfg, "k");                              // a driver without Enable
                    foreach (Form form in pickers())
                    {
                        Call(form, form.GetType().Name + "_Load", form, EventArgs.Empty);
                        // The config must also stay encrypted after each picker has loaded it.
                        Assert.DoesNotContain("<Drv ", File.ReadAllText(cfg));
                    }
                });
        }

        [Fact]
        public void LinkAndInstanceListsShowWhatTheDiagramHolds()
        {
            var links = new FrmLinks { View = view };
            Call(links, "FrmLinks_Load", null, EventArgs.Empty);
            // Only the output signal, whose top label is LNK, is listed, by its bottom label.
            Assert.Equal(new[] { "Pump1Run" }, Field<TreeView>(links, "treeView1").Nodes.Cast<TreeNode>().Select(n => n.Text));
            var instances = new BelmeRex.FrmFBInstanceList { View = view };
            Call(instances, "FrmFBInstanceList_Load", null, EventArgs.Empty);
            // AND2_1 is the instance name the catalogue gave the block built in the constructor.
            Assert.Equal(new[] { "AND2_1" }, Field<TreeView>(instances, "treeView1").Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void ForceRaisesTheRequestWithBlockPortValueAndAction()
        {
            var force = new BelmeRex.FrmForceTags { View = view, Object = input };
            BelmeRex.ForceReadEventArgs got = null;
            // Keeps the last event, so the release below overwrites the force.
            force.ForceReadEvent += e => got = e;
            Field<TextBox>(force, "txtForceValue").Text = "True";
            Call(force, "BtnForce_Click", null, EventArgs.Empty);
            // The block and port come from the link to the input, and the tag name comes from the
            // input's bottom label.
            Assert.Equal(("Force", "AND2_1", 1, "True", "Drv1:B1.Start"), (got.Cmd, got.FBid, got.FBLeftIndex, got.ForcedValue, got.TagName));
            Call(force, "btnRelease_Click", null, EventArgs.Empty);
            Assert.Equal("Release", got.Cmd);
        }
    }
}
