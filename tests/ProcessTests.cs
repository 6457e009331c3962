using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class ProcessTests
    {
        static List<object> P(BlockHost h, string block, params string[] inputs)
            => h.Call("Process", "ControlBlocks", block, inputs);

        // AAlarm: enable, signal, HH 90, H 80, L 20, LL 10, hysteresis 2, delay 20 ms, reset.
        // It also keeps a copy of its settings under C:\TELRAFEN\SRAM (relative folder under Mono).
        static List<object> AAlarm(BlockHost h, string enable, string signal, string reset)
        {
            Directory.CreateDirectory("C:/TELRAFEN/SRAM");
            return P(h, "AAlarm", enable, signal, "90", "80", "20", "10", "2", "20", reset);
        }

        // DAlarm: enable, input, delay ms, reset.
        static List<object> DAlarm(BlockHost h, string input, string delay, string reset)
            => P(h, "DAlarm", "true", input, delay, reset);

        [Fact]
        public void Alarms()
        {
            using (var h = new BlockHost())
            {
                // Outputs HH, H, L, LL: high-high is immediate, high waits for its delay.
                Assert.Equal(new object[] { true, false, false, false }, AAlarm(h, "true", "95", "false"));
                Assert.Equal(new object[] { true }, DAlarm(h, "true", "0", "false"));
            }
        }

        [Fact]
        public void AlarmsWaitForTheirDelayLatchAndResetOnlyWhenBackToNormal()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { false, false, false, false }, AAlarm(h, "true", "85", "false"));
                Thread.Sleep(30);
                Assert.Equal(new object[] { false, true, false, false }, AAlarm(h, "true", "85", "false"));
                // 79 is above 80 - 2: the reset edge is spent without clearing.
                Assert.Equal(new object[] { false, true, false, false }, AAlarm(h, "true", "79", "true"));
                Assert.Equal(new object[] { false, true, false, false }, AAlarm(h, "true", "50", "false"));
                Assert.Equal(new object[] { false, false, false, false }, AAlarm(h, "true", "50", "true"));
            }
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { false, false, false, true }, AAlarm(h, "true", "5", "false"));
                Thread.Sleep(30);
                Assert.Equal(new object[] { false, false, true, true }, AAlarm(h, "true", "5", "false"));
                Assert.Equal(new object[] { false, false, false, false }, AAlarm(h, "false", "5", "false"));
            }
            using (var h = new BlockHost())
            {
                // DAlarm clears only on a reset edge while its input is off.
                Assert.Equal(new object[] { false }, DAlarm(h, "true", "20", "false"));
                Thread.Sleep(30);
                Assert.Equal(new object[] { true }, DAlarm(h, "true", "20", "false"));
                Assert.Equal(new object[] { true }, DAlarm(h, "true", "20", "true"));
                Assert.Equal(new object[] { true }, DAlarm(h, "false", "20", "false"));
                Assert.Equal(new object[] { false }, DAlarm(h, "false", "20", "true"));
            }
            using (var h = new BlockHost())
            {
                // Disabled while timing, DAlarm raises nothing; enabled again, its delay starts over.
                Assert.Equal(new object[] { false }, DAlarm(h, "true", "20", "false"));
                Thread.Sleep(30);
                Assert.Equal(new object[] { false }, P(h, "DAlarm", "false", "true", "20", "false"));
                Assert.Equal(new object[] { false }, DAlarm(h, "true", "20", "false"));
            }
        }

        [Fact]
        public void Control()
        {
            using (var h = new BlockHost())
            {
                // PID: enable, PV, SP, Kc, Ki, Kd, bias, out low, out high. 2 x (50 - 40) + 10.
                Assert.Equal(new object[] { 30.0, true }, P(h, "PID", "true", "40", "50", "2", "0", "0", "10", "0", "100"));
                // Integral: enable, input, offset; the offset is added to the output.
                Assert.Equal(new object[] { 5.0 }, P(h, "Integral", "true", "0", "5"));
                // Filter: enable, input, dead band %, span 0..200. 50 is 25 % off, 53 only 1.5 %.
                Assert.Equal(new object[] { 50f }, P(h, "Filter", "true", "50", "2", "0", "200"));
                Assert.Equal(new object[] { 50f }, P(h, "Filter", "true", "53", "2", "0", "200"));
                Assert.Equal(new object[] { 60f }, P(h, "Filter", "true", "60", "2", "0", "200"));
            }
        }

        [Fact]
        public void IntegralAndDerivativeUseTheTimeBetweenCalls()
        {
            using (var h = new BlockHost())
            {
                P(h, "Integral", "true", "100", "0");
                P(h, "Derivative", "true", "10");
                Thread.Sleep(20);
                // 100 x dt with dt >= 0.02 s; the derivative is new minus old: (12 - 10) / dt.
                Assert.InRange((double)P(h, "Integral", "true", "100", "0")[0], 2.0, 500.0);
                Assert.InRange((double)P(h, "Derivative", "true", "12")[0], 0.1, 100.0);
                Assert.Equal(new object[] { 0.0 }, P(h, "Integral", "false", "100", "0"));
            }
        }

        static readonly string[] Curve = { "0", "0", "10", "100", "20", "150", "30", "200", "40", "250",
            "50", "300", "60", "350", "70", "400", "80", "450", "90", "500" };

        static List<object> NLScale(BlockHost h, string input)
            => P(h, "NLScale", new[] { "true", input }.Concat(Curve).ToArray());

        [Fact]
        public void Scaling()
        {
            using (var h = new BlockHost())
            {
                // Scale: enable, input, in low, in high, out low, out high.
                Assert.Equal(new object[] { 50.0, true }, P(h, "Scale", "true", "12", "4", "20", "0", "100"));
                Assert.Equal(new object[] { 125.0, true }, NLScale(h, "15"));
            }
        }

        [Fact]
        public void ResultsOutsideTheirRangeAreClampedAndFlagged()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { 100.0, false }, P(h, "Scale", "true", "30", "4", "20", "0", "100"));
                Assert.Equal(new object[] { 0.0, false }, P(h, "Scale", "true", "0", "4", "20", "0", "100"));
                Assert.Equal(new object[] { 500.0, false }, NLScale(h, "95"));
                Assert.Equal(new object[] { 0.0, false }, NLScale(h, "-5"));
                Assert.Equal(new object[] { 100.0, false }, P(h, "PID", "true", "0", "100", "2", "0", "0", "10", "0", "100"));
                Assert.Equal(new object[] { 0.0, false }, P(h, "PID", "false", "0", "100", "2", "0", "0", "10", "0", "100"));
            }
        }

        // Drive1: enable, auto, man (true = auto pair), AStart, AStop, HStart, HStop, IStart, IStop,
        // local stop, run, reset, delay.
        static List<object> Drive1(BlockHost h, string start, string run, string reset)
            => P(h, "Drive1", "true", "true", "true", start, "false", "false", "false", "false", "false", "false", run, reset, "10");

        // Drive1V2: enable, auto, man, auto start/stop, hand start/stop, local stop, run, reset, delay.
        static List<object> Drive1V2(BlockHost h, string startStop, string run)
            => P(h, "Drive1V2", "true", "true", "true", startStop, "false", "false", run, "false", "10");

        // Drive2: enable, auto, man, AStart1, AStart2, HStart1, HStart2, IStart1, IStart2, local stop, run 1, run 2, reset, delay.
        static List<object> Drive2Start2(BlockHost h, string run2)
            => P(h, "Drive2", "true", "true", "true", "false", "true", "false", "false", "false", "false", "false", "false", run2, "false", "10");

        [Fact]
        public void Drives()
        {
            using (var h = new BlockHost())
            {
                // Outputs command(s), start alarm, stop alarm, state; run feedback moves to state 2.
                Assert.Equal(new object[] { true, false, false, 2 }, Drive1(h, "true", "true", "false"));
                Assert.Equal(new object[] { true, true, false, false, 2 }, Drive1V2(h, "true", "true"));
                Assert.Equal(new object[] { true, false, false, false, 2 }, P(h, "Drive2", "true", "true", "true",
                    "true", "false", "false", "false", "false", "false", "false", "true", "false", "false", "1000"));
            }
        }

        [Fact]
        public void DrivesAlarmWhenFeedbackDoesNotFollowAndResetClears()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { true, false, false, 1 }, Drive1(h, "true", "false", "false"));
                Thread.Sleep(20);
                Assert.Equal(new object[] { false, true, false, 5 }, Drive1(h, "true", "false", "false"));
                Assert.Equal(new object[] { false, false, false, 0 }, Drive1(h, "true", "false", "true"));
            }
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { true, true, false, false, 2 }, Drive1V2(h, "true", "true"));
                // The falling edge stops; the pump still running after the delay raises the stop alarm.
                Assert.Equal(new object[] { true, false, false, false, 10 }, Drive1V2(h, "false", "true"));
                Thread.Sleep(20);
                Assert.Equal(new object[] { true, false, false, true, 15 }, Drive1V2(h, "false", "true"));
            }
            using (var h = new BlockHost())
            {
                // Drive2, output 2: its run feedback confirms the start; without it the alarm latches and output 2 drops.
                Assert.Equal(new object[] { false, true, false, false, 0 }, Drive2Start2(h, "true"));
            }
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { false, true, false, false, 10 }, Drive2Start2(h, "false"));
                Thread.Sleep(20);
                Assert.Equal(new object[] { false, false, false, true, 15 }, Drive2Start2(h, "false"));
            }
        }

        // AWatch: enable, value, min 0, max 100, time ms, reset. DWatch: enable, input, type, time s, count, reset.
        static List<object> AWatch(BlockHost h, string value, string reset)
            => P(h, "AWatch", "true", value, "0", "100", "10", reset);

        static List<object> DWatch(BlockHost h, string input, string type, string reset)
            => P(h, "DWatch", "true", input, type, "0", "2", reset);

        [Fact]
        public void Watchdogs()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { false }, AWatch(h, "50", "false"));
                Thread.Sleep(20);
                Assert.Equal(new object[] { true }, AWatch(h, "50", "false"));
                Assert.Equal(new object[] { true }, DWatch(h, "false", "0", "false"));
            }
        }

        [Fact]
        public void WatchdogsNeedContinuousTimeOrEnoughEdgesAndLatchUntilReset()
        {
            using (var h = new BlockHost())
            {
                AWatch(h, "50", "false");
                Thread.Sleep(20);
                Assert.Equal(new object[] { false }, AWatch(h, "150", "false"));
                Assert.Equal(new object[] { false }, AWatch(h, "50", "false"));
                Thread.Sleep(20);
                Assert.Equal(new object[] { true }, AWatch(h, "50", "false"));
                Assert.Equal(new object[] { true }, AWatch(h, "150", "false"));
                Assert.Equal(new object[] { false }, AWatch(h, "150", "true"));
            }
            using (var h = new BlockHost())
            {
                // Type 1: stuck true is judged from the second true cycle on.
                Assert.Equal(new object[] { false }, DWatch(h, "true", "1", "false"));
                Assert.Equal(new object[] { true }, DWatch(h, "true", "1", "false"));
                Assert.Equal(new object[] { true }, DWatch(h, "false", "1", "false"));
                Assert.Equal(new object[] { false }, DWatch(h, "false", "1", "true"));
            }
            using (var h = new BlockHost())
            {
                // Type 2 with a window of 0 s: each call is a window of its own, and one edge a window stays below 2.
                Assert.Equal(new object[] { false }, DWatch(h, "true", "2", "false"));
                Assert.Equal(new object[] { false }, DWatch(h, "false", "2", "false"));
                Assert.Equal(new object[] { false }, DWatch(h, "true", "2", "false"));
            }
            using (var h = new BlockHost())
            {
                // A window of 1 s: the second rising edge in it reaches the count of 2 when the window ends.
                foreach (var input in new[] { "true", "false", "true" })
                    Assert.Equal(new object[] { false }, P(h, "DWatch", "true", input, "2", "1", "2", "false"));
                Thread.Sleep(1000);
                Assert.Equal(new object[] { true }, P(h, "DWatch", "true", "true", "2", "1", "2", "false"));
            }
        }

        [Fact]
        public void RunHoursAndAverage()
        {
            using (var h = new BlockHost())
            {
                // RunHours: enable, reset, today, yesterday, maintenance, total seed the counters.
                Assert.Equal(new object[] { 5L, 6L, 7L, 8L }, P(h, "RunHours", "false", "false", "5", "6", "7", "8"));
            }
            using (var h = new BlockHost())
            {
                // The first sample closes the (empty) hour unless the clock is at hour 0 or minute 0.
                DateTime now = DateTime.Now;
                object first = now.Hour != 0 && now.Minute != 0 ? 42f : 0f;
                Assert.Equal(new object[] { first }, P(h, "Avrage", "true", "42"));
                Assert.Equal(new object[] { first }, P(h, "Avrage", "true", "99"));
            }
            using (var h = new BlockHost())
            {
                // 59 samples of 10 stored in the stored hour (the clock came back to it): the 60th fills the buffer.
                DateTime now = DateTime.Now;
                new XElement("StaticData", new[] { ("OldHour", now.Hour), ("OldTimeunit", (now.Minute + 30) % 60), ("TmpCurBufferIndex", 59) }
                    .Concat(Enumerable.Range(0, 59).Select(i => ("TmpSignalBuffer" + i, 10)))
                    .Select(t => new XElement("Tag", new XAttribute("Name", t.Item1), new XAttribute("Value", t.Item2))))
                    .Save(Path.Combine(h.State, "Avrage_T1_I1"));
                Assert.Equal(new object[] { 11f }, P(h, "Avrage", "true", "70"));
            }
        }

        [Fact]
        public void RunHoursKeepsItsCountsAndResetClearsOnlyMaintenance()
        {
            using (var h = new BlockHost())
            {
                P(h, "RunHours", "false", "false", "5", "6", "7", "8");
                Assert.Equal(new object[] { 5L, 6L, 0L, 8L }, P(h, "RunHours", "false", "true", "0", "0", "0", "0"));
            }
        }

        [Fact]
        public void Conversions()
        {
            using (var h = new BlockHost())
            {
                // pi is 0x40490FDB: words 4059 and 16457, bytes 219, 15, 73, 64.
                float pi = (float)System.Math.PI;
                Assert.Equal(new object[] { pi }, P(h, "int2Float", "4059", "16457", "false"));
                Assert.Equal(new object[] { pi }, P(h, "int2Float", "16457", "4059", "true"));
                Assert.Equal(new object[] { (ushort)4059, (ushort)16457 }, P(h, "Float2int", "3.1415927", "false"));
                Assert.Equal(new object[] { (ushort)16457, (ushort)4059 }, P(h, "Float2int", "3.1415927", "true"));
                Assert.Equal(new object[] { pi }, P(h, "byte2Float", "219", "15", "73", "64"));
                Assert.Equal(new object[] { (byte)219, (byte)15, (byte)73, (byte)64 }, P(h, "Float2byte", "3.1415927"));
            }
        }

        [Fact]
        public void TwoOutOfThreeAverageSkipsTheMarker()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { 15.0 }, P(h, "TwoOutOfThreeAverage", "10", "-1", "20", "-1"));
                Assert.Equal(new object[] { -1.0 }, P(h, "TwoOutOfThreeAverage", "-1", "-1", "-1", "-1"));
            }
        }

        // StationCtrl2: enable, mode, remote, pressure control, pressure, local, stop, duty, auto1, auto2,
        // manual1, manual2, low 2, high 4, change-over wait ms, stop wait 10 ms.
        static List<object> Station(BlockHost h, string mode, string remote, string pressure, string duty)
            => P(h, "StationCtrl2", "true", mode, remote, "true", pressure, "false", "false", duty,
                "true", "true", "false", "false", "2", "4", "10", "10");

        [Fact]
        public void StationCtrl2()
        {
            using (var h = new BlockHost())
            {
                // Outputs pump 1, pump 2, state: a remote duty edge selects the mode's preferred pump.
                Assert.Equal(new object[] { true, false, 1 }, Station(h, "1", "true", "3", "true"));
            }
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { false, true, 1 }, Station(h, "2", "true", "3", "true"));
            }
        }

        [Fact]
        public void StationCtrl2StopsAfterItsWaitAndAlternatesInMode10()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(new object[] { true, false, 1 }, Station(h, "10", "false", "5", "false"));
                Assert.Equal(new object[] { true, false, 10 }, Station(h, "10", "false", "1", "false"));
                Thread.Sleep(20);
                Assert.Equal(new object[] { false, false, 0 }, Station(h, "10", "false", "1", "false"));
                Assert.Equal(new object[] { false, true, 1 }, Station(h, "10", "false", "5", "false"));
            }
        }

        [Fact]
        public void BadInputsThrow()
        {
            using (var h = new BlockHost())
            {
                Assert.Throws<FormatException>(() => P(h, "Scale", "true", "abc", "4", "20", "0", "100"));
                Assert.Throws<OverflowException>(() => P(h, "int2Float", "70000", "1", "false"));
                Assert.Throws<ArgumentOutOfRangeException>(() => P(h, "Scale", "true", "12", "4"));
            }
        }
    }
}
