/*
 * Each test drives blocks of PumpControl.PumpProcessor through BlockHost.Call, passing every input
 * as a string and comparing the returned list of outputs with the expected values. Each test opens
 * its own host and disposes it at the end. Several tests call one block more than once on the same
 * host and expect outputs that depend on earlier calls or on the time slept between them. Helpers
 * fix the long argument lists of the monitor, status and level-control blocks, so each test varies
 * only a few inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    public class PumpControlTests
    {
        /// <summary>
        /// The whole output list is compared, so the count and the boxed types (int, float, bool)
        /// of the outputs must match as well as their values.
        /// </summary>
        static List<object> P(BlockHost h, string block, params string[] inputs)
        {
            return h.Call("PumpControl", "PumpProcessor", block, inputs);
        }

        [Fact]
        public void Scaling()
        {
            using (var h = new BlockHost())
            {
                // input, slope, offset, multiplier (DMScale2: + high, low; DMScale3: dead band).
                Assert.Equal(new object[] { 100 }, P(h, "DMScale", "4.5", "2", "1", "10"));
                // The scaled value 10 lies inside the limits 20 and 0, so the out-of-range flag is
                // false; the middle output is the value before the multiplier.
                Assert.Equal(new object[] { 100, 10f, false }, P(h, "DMScale2", "4.5", "2", "1", "10", "20", "0"));
                // Here the fourth input 5 is the dead band rather than a multiplier: 50 × 2 + 0 =
                // 100.
                Assert.Equal(new object[] { 100 }, P(h, "DMScale3", "50", "2", "0", "5"));
            }
        }

        [Fact]
        public void ScalingFlagsOutOfRangeAndHoldsInsideTheDeadBand()
        {
            using (var h = new BlockHost())
            {
                // 15 × 2 + 1 = 31 is above the high limit 20, so the flag is true; 31 × 10 = 310.
                Assert.Equal(new object[] { 310, 31f, true }, P(h, "DMScale2", "15", "2", "1", "10", "20", "0"));
                // Sets the held value to 100 for the next two calls on this host.
                P(h, "DMScale3", "50", "2", "0", "5");
                // 51.5 × 2 = 103 is only 3 away from the held 100, less than the band of 5, so 100
                // is kept.
                Assert.Equal(new object[] { 100 }, P(h, "DMScale3", "51.5", "2", "0", "5"));
                // 52.5 × 2 = 105 differs by exactly 5, and that is enough to pass, so a change
                // equal to the band is not held.
                Assert.Equal(new object[] { 105 }, P(h, "DMScale3", "52.5", "2", "0", "5"));
            }
        }

        // PumpMonitor: cmd, off alarm min, on alarm min, starts, maintenance, reset, reset value,
        // then today, yesterday, total, maintenance seeds.
        static List<object> Monitor(BlockHost h, string cmd, string reset)
        {
            // Alarm delays of 0 minutes let the alarms fire on the first call after any time has
            // passed; the seeds 1 to 4 come back as the first four outputs.
            return P(h, "PumpMonitor", cmd, "0", "0", "4", "500", reset, "1", "1", "2", "3", "4");
        }

        // ManagePumpStatus: status word, manual word (2 start, 1 stop), feedback, delay ms, manual, AutoRbk.
        static List<object> Status(BlockHost h, string manualW, string feedback, string delay)
        {
            // Status word 0, manual mode on and AutoRbk off are fixed; only the manual word,
            // feedback and delay vary.
            return P(h, "ManagePumpStatus", "0", manualW, feedback, delay, "true", "false");
        }

        [Fact]
        public void PumpStatus()
        {
            using (var h = new BlockHost())
            {
                // A first call with the pump commanded on returns the seeds unchanged and raises
                // no alarms.
                Assert.Equal(new object[] { 1, 2, 3, 4, false, false, false, false }, Monitor(h, "true", "0"));
                // Outputs enable, start, start alarm, stop alarm, started, status, manual.
                Assert.Equal(new object[] { false, true, false, false, false, 4, 0 }, Status(h, "2", "false", "1000"));
                // With feedback present, the started flag rises and the status code moves from 4
                // to 2.
                Assert.Equal(new object[] { false, true, false, false, true, 2, 0 }, Status(h, "2", "true", "1000"));
            }
        }

        [Fact]
        public void PumpAlarmsFollowTheirDelaysAndResetClearsThem()
        {
            using (var h = new BlockHost())
            {
                // Outputs 4 and 5 are the stop and run alarms (delays of 0 minutes).
                Monitor(h, "true", "0");
                // The sleep makes the elapsed time nonzero, so the 0-minute run delay is passed on
                // the next call.
                Thread.Sleep(5);
                Assert.Equal(new object[] { false, true }, Monitor(h, "true", "0").GetRange(4, 2));
                // Dropping the command leaves the run alarm set; the stop alarm waits for its own
                // delay to elapse.
                Assert.Equal(new object[] { false, true }, Monitor(h, "false", "0").GetRange(4, 2));
                Thread.Sleep(5);
                Assert.Equal(new object[] { true, true }, Monitor(h, "false", "0").GetRange(4, 2));
                // A reset input of 1 clears both alarms at once.
                Assert.Equal(new object[] { false, false }, Monitor(h, "false", "1").GetRange(4, 2));
            }
            using (var h = new BlockHost())
            {
                Status(h, "2", "false", "10");
                Thread.Sleep(20);
                // The 10 ms feedback delay runs out during the 20 ms sleep without feedback, so
                // the start alarm rises.
                Assert.Equal(new object[] { false, true, true, false, false, 4, 0 }, Status(h, "2", "false", "10"));
                // A stop command (manual word 1) with feedback still on gives status 5 and manual
                // 1, while the start alarm stays set.
                Assert.Equal(new object[] { true, false, true, false, false, 5, 1 }, Status(h, "1", "true", "10"));
                Thread.Sleep(20);
                // Feedback still present 20 ms after the stop raises the stop alarm as well.
                Assert.Equal(new object[] { true, false, true, true, false, 5, 1 }, Status(h, "1", "true", "10"));
            }
        }

        [Fact]
        public void DutySelection()
        {
            using (var h = new BlockHost())
            {
                // Three input patterns and the duty code each is expected to give; with all inputs
                // false the code is 0.
                Assert.Equal(new object[] { 2 }, P(h, "DutySel4Pump", "false", "false", "true", "true", "false"));
                Assert.Equal(new object[] { 10 }, P(h, "DutySel4Pump", "true", "true", "false", "false", "false"));
                Assert.Equal(new object[] { 0 }, P(h, "DutySel4Pump", "false", "false", "false", "false", "false"));
            }
        }

        // AutoMngV2P2: auto, duty, level switches on, analog on, level, analog fault, switches 1-5,
        // pumps 1/2 available, pumps 1/2 running, mA, ranges 1-4, pumps, feedback delay ms.
        static List<object> Auto(BlockHost h, string auto, string duty, string level, string on1 = "true")
        {
            // Level switches are off and the analog level is on, so the level argument decides;
            // the ranges are 1 to 4 for 2 pumps, neither pump is running and the feedback delay is
            // 0.
            return P(h, "AutoMngV2P2", auto, duty, "false", "true", level, "false", "false", "false", "false",
                "false", "false", on1, "true", "false", "false", "0", "1", "2", "3", "4", "2", "0");
        }

        [Fact]
        public void AutoLevelControl()
        {
            using (var h = new BlockHost())
            {
                // Level 3.5 is in the two-pump band; one call starts the duty pump.
                Assert.Equal(new object[] { true, false }, Auto(h, "true", "1", "3.5"));
            }
        }

        [Fact]
        public void AutoLevelControlRotatesFallsBackAndStopsOutOfAuto()
        {
            using (var h = new BlockHost())
            {
                // Duty 10 moves the lead on at each stop level.
                Assert.Equal(new object[] { false, false }, Auto(h, "true", "10", "0.5"));
                // After the 0.5 stop level the lead has moved on, so at 3.5 pump 2 starts instead
                // of pump 1.
                Assert.Equal(new object[] { false, true }, Auto(h, "true", "10", "3.5"));
            }
            using (var h = new BlockHost())
            {
                // With pump 1 unavailable, the same level starts pump 2.
                Assert.Equal(new object[] { false, true }, Auto(h, "true", "1", "3.5", "false"));
                // Leaving auto drops both start outputs.
                Assert.Equal(new object[] { false, false }, Auto(h, "false", "1", "3.5", "false"));
            }
            using (var h = new BlockHost())
            {
                // AutoMngV2 (as above, with seven switches, four pumps and six ranges) in its top
                // band: the lead and the next two run, so the fourth pump starts.
                var run = P(h, "AutoMngV2", "true", "1", "false", "true", "10", "false", "false", "false", "false", "false", "false", "false", "false",
                    "true", "true", "true", "true", "true", "true", "true", "false", "0", "1", "2", "3", "4", "5", "6", "4", "0");
                // Level 10 is above the top range of 6. Pumps 1 to 3 already report running, so
                // only the fourth gets a start output.
                Assert.Equal(new object[] { false, false, false, true }, run);
            }
        }

        [Fact]
        public void EnergyTotals()
        {
            using (var h = new BlockHost())
            {
                // A new instance has had no time to integrate, so its total starts at 0.
                Assert.Equal(new object[] { 0 }, P(h, "PowMng", "1000"));
                // The offset seeds the total of a new instance.
                Assert.Equal(new object[] { 100 }, P(h, "PowMng2", "1000", "100"));
            }
        }

        [Fact]
        public void EnergyIntegratesOverTheTimeBetweenCalls()
        {
            using (var h = new BlockHost())
            {
                // 3.6e9 W adds one unit per ms; 1e9 W about 0.28 per ms. Sleeps are >= 20 ms.
                P(h, "PowMng2", "3600000000", "100");
                P(h, "PowMng", "1000000000");
                Thread.Sleep(20);
                // 3.6e9 W for 1 ms is 3.6e6 J, which is 1 kWh, so 20 ms or more adds at least 20
                // to the seeded 100; the offset of 0 here does not reset an existing total.
                Assert.InRange((int)P(h, "PowMng2", "3600000000", "0")[0], 120, 10000);
                // 1e9 W over at least 20 ms gives about 5.6, which must reach at least 5 as an
                // int.
                Assert.InRange((int)P(h, "PowMng", "1000000000")[0], 5, 10000);
            }
        }

        [Fact]
        public void RegisterConversions()
        {
            using (var h = new BlockHost())
            {
                // pi is 0x40490FDB: low word 4059 (0x0FDB), high word 16457 (0x4049).
                float pi = (float)System.Math.PI;
                Assert.Equal(new object[] { pi }, P(h, "ConvShort2Float", "4059", "16457"));
                // The R variant takes the high word first.
                Assert.Equal(new object[] { pi }, P(h, "ConvShort2FloatR", "16457", "4059"));
                // V2 takes each word byte-swapped: 0xDB0F and 0x4940.
                Assert.Equal(new object[] { pi }, P(h, "ConvShort2FloatV2", "56079", "18752"));
            }
        }

        [Fact]
        public void PackAndUnpack()
        {
            using (var h = new BlockHost())
            {
                string[] bits = Enumerable.Range(0, 16).Select(i => i == 0 || i == 15 ? "true" : "false").ToArray();
                // Bits 0 and 15 are set: 1 + 32768 = 32769, with the first input as bit 0.
                Assert.Equal(new object[] { 32769 }, P(h, "Pack16", bits));
                // Unpacking returns the same sixteen flags in the same order.
                Assert.Equal(bits.Select(b => (object)(b == "true")), P(h, "UnPack16", "32769"));
            }
        }

        [Fact]
        public void Encode2BI()
        {
            using (var h = new BlockHost())
            {
                // The first flag is the high bit of the selector, so (true, false) picks the third
                // value, 12.
                Assert.Equal(new object[] { 10 }, P(h, "Encode2BI", "false", "false", "10", "11", "12", "13"));
                Assert.Equal(new object[] { 11 }, P(h, "Encode2BI", "false", "true", "10", "11", "12", "13"));
                Assert.Equal(new object[] { 12 }, P(h, "Encode2BI", "true", "false", "10", "11", "12", "13"));
                Assert.Equal(new object[] { 13 }, P(h, "Encode2BI", "true", "true", "10", "11", "12", "13"));
            }
        }

        [Fact]
        public void BadInputsThrow()
        {
            using (var h = new BlockHost())
            {
                Assert.Throws<FormatException>(() => P(h, "DMScale", "4.5x", "2", "1", "10"));
                // 65536 is one past the 16-bit range.
                Assert.Throws<OverflowException>(() => P(h, "UnPack16", "65536"));
                // Pack16 is given two flags instead of sixteen.
                Assert.Throws<ArgumentOutOfRangeException>(() => P(h, "Pack16", "true", "false"));
            }
        }
    }
}
