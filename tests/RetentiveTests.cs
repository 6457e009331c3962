/*
 * These tests check the set/reset latch blocks of PlcRetentive.RetainedStateStore. The single
 * output of each latch is expected to persist between calls on one host and to change only on
 * rising edges of its inputs.
 */
using Xunit;

namespace Tests
{
    public class RetentiveTests
    {
        static object L(BlockHost h, string m, string s, string r) => h.Call("PlcRetentive", "RetainedStateStore", m, s, r)[0];

        [Fact]
        public void LatchesHoldTheirOutputAcrossCalls()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(true, L(h, "RunSrLatch", "true", "false"));
                Assert.Equal(true, L(h, "RunSrLatch", "false", "false"));
                Assert.Equal(false, L(h, "RunSrLatch", "false", "true"));
                Assert.Equal(true, L(h, "RunSrLatch", "true", "true"));   // only the set edge is new
            }
        }

        [Fact]
        public void BothInputsRisingTogether()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(false, L(h, "RunRsLatch", "true", "true")); // reset wins
                // This runs on the same host after the RS call, so it expects RunSrLatch to keep
                // its own edge memory and to see both of its inputs as rising.
                Assert.Equal(true, L(h, "RunSrLatch", "true", "true"));  // set wins
            }
        }
    }
}
