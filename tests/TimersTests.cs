/*
 * These tests exercise the time-based blocks of Timers.TimerBlocks, which compare the time elapsed
 * between calls on one host with delays and periods given in milliseconds. Each sleep is longer
 * than the delay under test, so a check depends only on a minimum elapsed time, never an exact
 * one.
 */
using System;
using System.Threading;
using Xunit;

namespace Tests
{
    public class TimersTests
    {
        /// <summary>
        /// The result is returned as an array so that single outputs can be indexed.
        /// </summary>
        static object[] T(BlockHost h, string m, params string[] i) => h.Call("Timers", "TimerBlocks", m, i).ToArray();

        [Fact]
        public void OnTimerRisesAfterTheDelayAndFallsWithTheTrigger()
        {
            using (var h = new BlockHost())
            {
                // The delay is read on every call, so a long one holds Q low and a short one lets it rise.
                Assert.Equal(false, T(h, "OnTimer", "true", "60000")[0]);
                Assert.Equal(false, T(h, "OnTimer", "true", "60000")[0]);
                Thread.Sleep(30);
                // At least 30 ms have passed since the rising edge, which is more than the new 20
                // ms delay.
                Assert.Equal(true, T(h, "OnTimer", "true", "20")[0]);
                Assert.Equal(false, T(h, "OnTimer", "false", "20")[0]);
            }
        }

        [Fact]
        public void OffTimerRisesAfterTheTriggerHasBeenLowForTheDelay()
        {
            using (var h = new BlockHost())
            {
                T(h, "OffTimer", "true", "20");
                Assert.Equal(false, T(h, "OffTimer", "false", "20")[0]);
                Thread.Sleep(30);
                var o = T(h, "OffTimer", "false", "20");
                Assert.Equal(true, o[0]);
                // The second output is the elapsed time in milliseconds, as a double.
                Assert.True((double)o[1] > 20);
                Assert.Equal(false, T(h, "OffTimer", "true", "20")[0]);
            }
        }

        [Fact]
        public void PulseGeneratorsToggleWhileTriggered()
        {
            using (var h = new BlockHost())
            {
                // The output is high on the call that raises the trigger.
                Assert.Equal(true, T(h, "PulseGen2", "true", "10", "10")[0]);
                Thread.Sleep(15);
                // Each check comes at least 15 ms after the last, which is longer than one 10 ms
                // phase, so the output is expected to flip on every call.
                Assert.Equal(false, T(h, "PulseGen2", "true", "10", "10")[0]);
                Thread.Sleep(15);
                Assert.Equal(true, T(h, "PulseGen2", "true", "10", "10")[0]);
                Assert.Equal(false, T(h, "PulseGen2", "false", "10", "10")[0]);

                T(h, "PulseGen", "true", "10");
                Thread.Sleep(15);
                var q1 = (bool)T(h, "PulseGen", "true", "10")[0];
                Thread.Sleep(15);
                // The starting phase is not asserted here; the test only checks that two readings
                // 15 ms apart differ.
                Assert.Equal(!q1, T(h, "PulseGen", "true", "10")[0]);
                Assert.Equal(false, T(h, "PulseGen", "false", "10")[0]);
            }
        }

        [Fact]
        public void RampAndSineFollowTheTimeSinceTheEdge()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(0.0, T(h, "RampGen", "true", "10000", "45")[0]);
                Thread.Sleep(20);
                double r = (double)T(h, "RampGen", "true", "10000", "45")[0];
                Assert.InRange(r, 0.015, 0.5);                  // slope 1 per second

                Assert.Equal(0.0, T(h, "RampGen2", "true", "10000", "45")[0]);
                Thread.Sleep(20);
                Assert.InRange((double)T(h, "RampGen2", "true", "10000", "45")[0], 0.015, 0.5);
                // A run stopped on the falling leg starts again on the rising leg.
                Thread.Sleep(20);
                T(h, "RampGen2", "true", "10", "45");
                T(h, "RampGen2", "false", "10", "45");
                // Raising the trigger again after the stop must restart the ramp from zero, so 20
                // ms later the value is back in the small rising range.
                T(h, "RampGen2", "true", "10000", "45");
                Thread.Sleep(20);
                Assert.InRange((double)T(h, "RampGen2", "true", "10000", "45")[0], 0.015, 0.5);

                Assert.Equal(0.0, T(h, "SinGen", "true", "1")[0]);
                Thread.Sleep(20);
                double s = (double)T(h, "SinGen", "true", "1")[0];
                // After at least 20 ms, the output must be above sin(π × 0.015), about 0.047, and
                // no higher than 1.
                Assert.InRange(s, System.Math.Sin(System.Math.PI * 0.015), 1.0);
                // Dropping the trigger returns the output to 0.
                Assert.Equal(0.0, T(h, "SinGen", "false", "1")[0]);
            }
        }

        [Fact]
        public void DelayThatDoesNotParseThrows()
        {
            using (var h = new BlockHost())
                Assert.Throws<FormatException>(() => T(h, "OnTimer", "true", "1.5"));
        }
    }
}
