/*
 * Tests editor behaviour apart from compiling. It checks the block catalogue read from the FB
 * folder against the block libraries' public static methods. It checks that a diagram survives
 * GraphDoc.Store and Load, that copy and paste in a GraphView gives a new execution number, and
 * that the file encryption used for project files round-trips. Each test builds its own catalogue
 * and documents, and the file tests work in temp paths they remove.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Northwoods.Go;
using VSFBEditor;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        /// <summary>
        /// The FB folder beside the test assembly, with a trailing slash, in the same form
        /// CompileTests passes to ReadCatalogue.
        /// </summary>
        static readonly string FBPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FB") + "/";

        /// <summary>
        /// Throws if the group or block name is not in the catalogue.
        /// </summary>
        static FBListStruct Block(List<FBGroupStruct> groups, string group, string name) =>
            groups.First(g => g.Name == group).FbList.First(f => f.Name == name);

        [Fact]
        public void CatalogueListsEveryBlockOfTheLibrariesWithItsPorts()
        {
            var groups = MainForm.ReadCatalogue(FBPath);
            // The seven library types, in the order the catalogue must list its groups. Each group
            // is named by its type's full name.
            var libraries = new[] { typeof(PumpControl.PumpProcessor), typeof(Logical.LogicGates), typeof(global::Math.Calculator),
                typeof(Counters.CounterService), typeof(PlcRetentive.RetainedStateStore), typeof(Process.ControlBlocks), typeof(Timers.TimerBlocks) };
            Assert.Equal(libraries.Select(t => t.FullName), groups.Select(g => g.Name));
            foreach (var t in libraries)
            {
                var blocks = groups.First(g => g.Name == t.FullName).FbList;
                // Each block of a group must be one public static method of that library type.
                // Names are sorted on both sides, so only the sets are compared.
                Assert.Equal(t.GetMethods(BindingFlags.Public | BindingFlags.Static).Select(m => m.Name).OrderBy(n => n),
                             blocks.Select(b => b.Name).OrderBy(n => n));
                foreach (var b in blocks)
                    Assert.NotNull(VSReadFBListCls.ReadFBDetail(b.FullFBPath));
            }
            var counter = VSReadFBListCls.ReadFBDetail(Block(groups, "Counters.CounterService", "UpCounter").FullFBPath);
            // UpCounter takes two bool inputs, then two int inputs, and has two outputs.
            Assert.Equal(new[] { "bool", "bool", "int", "int" }, counter.FbInputList.Select(i => i.Type));
            Assert.Equal(2, counter.FbOutputList.Count);
        }

        [Fact]
        public void DiagramKeepsBlocksSignalsLinksAndCommentsThroughSaveAndReload()
        {
            var groups = MainForm.ReadCatalogue(FBPath);
            var doc = new GraphDoc(groups, AppDomain.CurrentDomain.BaseDirectory);
            // groups[1] and groups[6] pick groups by position, which matches the order asserted
            // above: Logical is second and Timers is seventh.
            var and = MainForm.NewFB(groups[1], Block(groups, "Logical.LogicGates", "AND2"), doc);
            doc.Add(and);
            var timer = MainForm.NewFB(groups[6], Block(groups, "Timers.TimerBlocks", "OnTimer"), doc);
            doc.Add(timer);
            // Only the bottom label is set here, yet the check after reload expects DRV as the top
            // label.
            var input = new InputSignalCls();
            input.BottomLabel.Text = "Drv1:Start";
            doc.Add(input);
            var output = new OutputSignalCls();
            output.TopLabel.Text = "LNK";
            output.BottomLabel.Text = "Alarm";
            doc.Add(output);
            // Each link is added to doc with both ports already set.
            void Link(GoGeneralNodePort from, GoGeneralNodePort to) => doc.Add(new GraphLink { FromPort = from, ToPort = to });
            Link(input.GetRightPort(0), and.GetLeftPort(0));
            Link(and.GetRightPort(0), timer.GetLeftPort(0));
            Link(timer.GetRightPort(0), output.GetLeftPort(0));
            // InsertComment returns the comment it inserts, so its text can be set directly.
            doc.InsertComment().Text = "pump start";

            string dir = Path.Combine(Path.GetTempPath(), "diagram-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "Plant.xml");
            using (var fs = File.Create(file))
                doc.Store(fs, file);
            // Storing clears the modified flag.
            Assert.False(doc.IsModified);

            GraphDoc loaded;
            using (var fs = File.OpenRead(file))
                loaded = GraphDoc.Load(fs, file);
            Directory.Delete(dir, true);

            var fbs = loaded.OfType<InfoNode8>().ToList();
            // Instance names are the block name followed by a counter, e.g. AND2_1, and the blocks
            // come back in the order they were added.
            Assert.Equal(new[] { "AND2_1", "OnTimer_1" }, fbs.Select(f => f.InstanceName));
            Assert.Equal(new[] { and.ExeSeq, timer.ExeSeq }, fbs.Select(f => f.ExeSeq));
            Assert.Equal(new[] { "Logical.LogicGates", "Timers.TimerBlocks" }, fbs.Select(f => f.FBGroup));
            // The reloaded timer's port names match the original's, in the same order.
            Assert.Equal(timer.Ports.Cast<GoGeneralNodePort>().Select(p => p.Name), fbs[1].Ports.Cast<GoGeneralNodePort>().Select(p => p.Name));
            var sigIn = loaded.OfType<InputSignalCls>().Single();
            var sigOut = loaded.OfType<OutputSignalCls>().Single();
            Assert.Equal(("DRV", "Drv1:Start"), (sigIn.TopLabel.Text, sigIn.BottomLabel.Text));
            Assert.Equal(("LNK", "Alarm"), (sigOut.TopLabel.Text, sigOut.BottomLabel.Text));
            Assert.Equal("pump start", loaded.OfType<GoComment>().Single().Text);

            var links = loaded.OfType<GraphLink>().Select(l => (l.FromPort as GoGeneralNodePort, l.ToPort as GoGeneralNodePort)).ToList();
            Assert.Equal(3, links.Count);
            // AND2's first left port is named IN1.
            Assert.Contains(links, l => l.Item1.ParentNode == sigIn && l.Item2.ParentNode == fbs[0] && l.Item2.Name == "IN1");
            Assert.Contains(links, l => l.Item1.ParentNode == fbs[0] && l.Item2.ParentNode == fbs[1] && l.Item2.Name == timer.GetLeftPort(0).Name);
            Assert.Contains(links, l => l.Item1.ParentNode == fbs[1] && l.Item2.ParentNode == sigOut);
            // The reloaded link is also listed on the timer's output port, not just in the
            // document, so traversal from either side reaches the same object.
            Assert.Same(loaded.OfType<GraphLink>().First(l => l.ToPort.GoObject.ParentNode == sigOut), fbs[1].GetRightPort(0).Links.First);
        }

        [Fact]
        public void APastedBlockTakesAnExecutionNumberOfItsOwn()
        {
            var groups = MainForm.ReadCatalogue(FBPath);
            var view = new GraphView();
            // The block is created in the view's own document, so the copy and paste below act on
            // it.
            var and = MainForm.NewFB(groups[1], Block(groups, "Logical.LogicGates", "AND2"), view.Doc);
            view.Doc.Add(and);
            view.Selection.Select(and);
            view.EditCopy();
            view.EditPaste();
            var fbs = view.Doc.OfType<InfoNode8>().ToList();
            // After the paste there are two blocks, and their execution numbers differ.
            Assert.Equal(2, fbs.Select(f => f.ExeSeq).Distinct().Count());
        }

        [Fact]
        public void ProjectFilesEncryptAndDecryptInPlaceWithTheSameKey()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<VSLE />");
            var sc = new softLogic_Security_Function.Security_Class();
            sc.decrypt_File(file, "key");                      // a plain file is left as it is
            Assert.Equal("<VSLE />", File.ReadAllText(file));
            sc.encrypt_File(file, "key");
            // The encrypted file no longer holds the plain content.
            Assert.DoesNotContain("VSLE />", File.ReadAllText(file));
            // A wrong key raises a CryptographicException or a subclass, and the file is left as
            // it was, so the right key still works on the next line.
            Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => sc.decrypt_File(file, "other"));
            sc.decrypt_File(file, "key");
            Assert.Equal("<VSLE />", File.ReadAllText(file));
            File.Delete(file);
        }
    }
}
