/*
 * Checks the CounterService blocks of the Counters library through BlockHost; counts carry over
 * only between calls made through the same host.
 */
using System;
using Xunit;

namespace Tests
{
    public class CountersTests
    {
        /// <summary>
        /// ToArray lets Assert.Equal compare the outputs element by element against object arrays.
        /// </summary>
        static object[] C(BlockHost h, string m, params string[] i) => h.Call("Counters", "CounterService", m, i).ToArray();

        [Fact]
        public void UpCounterCountsEdgesUntilPastMaxAndPresets()
        {
            using (var h = new BlockHost())
            {
                foreach (var t in new[] { "true", "false", "true", "false" })
                    C(h, "UpCounter", t, "false", "2", "0");
                // The four earlier calls hold two rising edges, so the count is 2 and Q is still
                // false; the next rising edge makes 3, past the 2 passed in, and sets Q.
                Assert.Equal(new object[] { false, 2 }, C(h, "UpCounter", "false", "false", "2", "0"));
                Assert.Equal(new object[] { true, 3 }, C(h, "UpCounter", "true", "false", "2", "0"));
                // Q latches: further edges do not count.
                C(h, "UpCounter", "false", "false", "2", "0");
                Assert.Equal(new object[] { true, 3 }, C(h, "UpCounter", "true", "false", "2", "0"));
                // A preset edge loads the preset value and clears Q.
                Assert.Equal(new object[] { false, 1 }, C(h, "UpCounter", "false", "true", "2", "1"));
            }
        }

        [Fact]
        public void DownCounterCountsBelowMax()
        {
            using (var h = new BlockHost())
            {
                // The preset edge loads 1; each later rising edge counts down by one, 1 to 0 and
                // then to -1, and only -1 sets Q.
                Assert.Equal(new object[] { false, 1 }, C(h, "DownCounter", "false", "true", "0", "1"));
                Assert.Equal(new object[] { false, 0 }, C(h, "DownCounter", "true", "false", "0", "1"));
                C(h, "DownCounter", "false", "false", "0", "1");
                Assert.Equal(new object[] { true, -1 }, C(h, "DownCounter", "true", "false", "0", "1"));
            }
        }

        [Fact]
        public void WindowedCounterHandsOverTheFinishedWindow()
        {
            using (var h = new BlockHost())
            {
                foreach (var t in new[] { "true", "false", "true" })
                    C(h, "UpCounterWT", t, "60000");
                // Calls true, false, true, true hold two rising edges (a true after a true is no
                // edge), so the open window holds 2 and the finished one 0.
                Assert.Equal(new object[] { 2, 0 }, C(h, "UpCounterWT", "true", "60000"));
                // A period under one second closes the window on the next call.
                Assert.Equal(new object[] { 0, 2 }, C(h, "UpCounterWT", "false", "500"));
            }
        }

        [Fact]
        public void PresetThatDoesNotParseThrows()
        {
            // The text "x" for the preset makes the parse throw, and the exception reaches the
            // test through Call.
            using (var h = new BlockHost())
                Assert.Throws<FormatException>(() => C(h, "UpCounter", "true", "false", "x", "0"));
        }
    }
}
