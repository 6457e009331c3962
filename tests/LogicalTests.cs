/*
 * Checks the LogicGates blocks of the Logical library through BlockHost: plain gates, edge-driven
 * blocks whose state lives in the host's folder, and 16-bit packing.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class LogicalTests
    {
        /// <summary>
        /// Casts the first output to bool, so a block that returns anything else fails with
        /// InvalidCastException.
        /// </summary>
        static bool B(BlockHost h, string m, params string[] i) => (bool)h.Call("Logical", "LogicGates", m, i)[0];

        [Fact]
        public void GatesCombineEveryInput()
        {
            using (var h = new BlockHost())
            {
                Assert.False(B(h, "NOT", "true"));
                Assert.True(B(h, "AND3", "true", "true", "true"));
                Assert.False(B(h, "AND8", "true", "true", "false", "true", "true", "true", "true", "true"));
                Assert.True(B(h, "OrOfInputs2", "false", "true"));
                Assert.False(B(h, "OrOfInputs4", "false", "false", "false", "false"));
                Assert.True(B(h, "XOR3", "true", "true", "true"));
                Assert.False(B(h, "XOR2", "true", "true"));
                // SELECTOR2 gives its second value when the selector is true and its first when it
                // is false.
                Assert.Equal("b", h.Call("Logical", "LogicGates", "SELECTOR2", "true", "a", "b")[0]);
                Assert.Equal("a", h.Call("Logical", "LogicGates", "SELECTOR2", "false", "a", "b")[0]);
            }
        }

        [Fact]
        public void EdgeBlocksKeepStateAcrossCalls()
        {
            using (var h = new BlockHost())
            {
                // Latch toggles on each rising edge only.
                var latch = new[] { "true", "true", "false", "true", "false" }.Select(i => B(h, "Latch", i));
                // Select is lazy, so the five Latch calls run while Assert.Equal enumerates latch,
                // in order and before the MAP_RE calls. Traced: the first true rises and sets the
                // latch; the second true holds it; the third call (false) holds it; the fourth
                // call rises again and toggles it off; the fifth call (false) holds it off.
                Assert.Equal(new[] { true, true, true, false, false }, latch);
                // MAP_RE gives its first value only on the call where the trigger rises.
                Assert.Equal("1", h.Call("Logical", "LogicGates", "MAP_RE", "true", "1", "0")[0]);
                // The trigger is still true, so there is no rising edge and the second value "0"
                // comes back.
                Assert.Equal("0", h.Call("Logical", "LogicGates", "MAP_RE", "true", "1", "0")[0]);
            }
        }

        [Fact]
        public void FlipFlopsResolveSimultaneousEdges()
        {
            using (var h = new BlockHost())
            {
                Assert.True(B(h, "RS_FF", "false", "true"));
                Assert.True(B(h, "RS_FF", "false", "true"));
                // Both inputs true with the latch set gives false.
                Assert.False(B(h, "RS_FF", "true", "true"));
            }
            // A fresh host, so these blocks start with no stored state and both inputs count as
            // rising on the first call.
            using (var h = new BlockHost())
            {
                Assert.False(B(h, "RS_FF", "true", "true"));   // reset wins a tie
                Assert.True(B(h, "SR_FF", "true", "true"));    // set wins a tie
                Assert.True(B(h, "JK_FF", "true", "true"));    // both rising toggles false to true
                Assert.True(B(h, "JK_FF", "false", "false"));  // no edge holds Q
                Assert.False(B(h, "JK_FF", "false", "true"));  // K rising alone clears it
                // J rising alone sets Q again.
                Assert.True(B(h, "JK_FF", "true", "false"));
            }
        }

        [Fact]
        public void PackAndUnpackAreInverse()
        {
            using (var h = new BlockHost())
            {
                // 5 is binary 101, so the bits come back lowest first as true, false, true, false,
                // followed by twelve false.
                var bits = h.Call("Logical", "LogicGates", "UnPack16", "5");
                Assert.Equal(16, bits.Count);
                Assert.Equal(new object[] { true, false, true, false }, bits.Take(4));
                // bool.ToString gives "True" or "False"; Pack16 is expected to parse those back
                // into 5.
                Assert.Equal(5, h.Call("Logical", "LogicGates", "Pack16", bits.Select(b => b.ToString()).ToArray())[0]);
            }
        }

        [Fact]
        public void InputThatDoesNotParseThrows()
        {
            using (var h = new BlockHost())
            {
                Assert.Throws<FormatException>(() => B(h, "AND2", "false", "maybe"));
                // -1 is expected to throw OverflowException rather than FormatException.
                Assert.Throws<OverflowException>(() => h.Call("Logical", "LogicGates", "UnPack16", "-1"));
            }
        }
    }
}
