/*
 * Gives each test its own empty folder under the system temp path and runs a block through
 * BlockRunner.Program.Run. The folder path, "T1" and "I1" are put ahead of the block's inputs.
 * Calls made through one host share whatever state the block keeps in that folder. Dispose deletes
 * the folder and everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Tests
{
    /// <summary>Calls blocks the way the example runner does, each test with its own state folder.</summary>
    public sealed class BlockHost : IDisposable
    {
        public readonly string State = Path.Combine(Path.GetTempPath(), "blocks-" + Guid.NewGuid().ToString("N"));

        public BlockHost()
        {
            Directory.CreateDirectory(State);
        }

        public List<object> Call(string library, string className, string method, params string[] inputs)
        {
            // The two fixed ids appear in state file names: ProcessTests seeds a block by writing
            // Avrage_T1_I1 into State.
            var header = new List<string> { State, "T1", "I1" };
            header.AddRange(inputs);
            return BlockRunner.Program.Run(library, className, method, header.ToArray());
        }

        public void Dispose()
        {
            Directory.Delete(State, true);
        }
    }
}
