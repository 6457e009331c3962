using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace PumpControl
{
    [Serializable]
    public class PumpProcessor : MarshalByRefObject
    {
        public static void Encode2BI(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            bool i0 = bool.Parse(Obji[3].ToString());
            bool i1 = bool.Parse(Obji[4].ToString());
            int s0 = int.Parse(Obji[5].ToString());
            int s1 = int.Parse(Obji[6].ToString());
            int s2 = int.Parse(Obji[7].ToString());
            int s3 = int.Parse(Obji[8].ToString());

            int output = 0;

            // The two bits select one of four values: neither gives s0, i1 alone gives s1, i0
            // alone gives s2, and both give s3.
            if ((!i0) && (!i1)) { output = s0; }
            if ((i0) && (!i1)) { output = s2; }
            if ((!i0) && (i1)) { output = s1; }
            if ((i0) && (i1)) { output = s3; }

            Objo.Add(output);
        }

        public static void PumpMonitor(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            bool cmd = bool.Parse(Obji[3].ToString());
            int offAlmDly = int.Parse(Obji[4].ToString());
            int onAlmDly = int.Parse(Obji[5].ToString());
            int cycStartNum = int.Parse(Obji[6].ToString());
            int maintHrs = int.Parse(Obji[7].ToString());
            int reset = int.Parse(Obji[8].ToString());
            int resetValue = int.Parse(Obji[9].ToString());
            int hrs_today = int.Parse(Obji[10].ToString());
            int hrs_yesterday = int.Parse(Obji[11].ToString());
            int hrs_total = int.Parse(Obji[12].ToString());
            int hrs_maitainance = int.Parse(Obji[13].ToString());

            int today = 0;
            int yesterday = 0;
            int total = 0;
            int maitainence = 0;

            bool StopAlm = false;
            bool RunAlm = false;
            bool CycAlm = false;
            bool MaintenanceAlm = false;

            bool run_old = false;

            int state = 0;
            int TmpReset = 0;
            DateTime start = DateTime.Now;
            DateTime Today1MTimer = DateTime.Now;
            int TmpCounter = 0;
            DateTime OffTime = DateTime.Now;
            DateTime CyclicTimer = DateTime.Now;
            DateTime YesterdayDT = DateTime.Now;
            int StartNum = 0;

            // One state file per project and instance inside the folder named by id. Two blocks
            // sharing the same prjid and mod_lib_inst would overwrite each other's state.
            string filePathName = id + "\\PumpMonitor" + prjid + "_" + mod_lib_inst;


            if (File.Exists(filePathName))
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpRun_Old":
                            run_old = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "YesterdayDT":
                            YesterdayDT = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;

                        case "StartTime":
                            start = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "Today1MTimer":
                            Today1MTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpHrs_Today_Counter":
                            TmpCounter = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "CyclicTimer":
                            CyclicTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "state":
                            state = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpReset_Old":
                            TmpReset = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "StartNum":
                            StartNum = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "OffTime":
                            OffTime = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpHrs_Today":
                            today = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpHrs_Yesterday":
                            yesterday = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpHrs_Total":
                            total = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpHrs_Maintenace":
                            maitainence = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpOffAlm":
                            StopAlm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpOnAlm":
                            RunAlm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpCycAlm":
                            CycAlm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpMaintenanceAlm":
                            MaintenanceAlm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            else
            {
                // Without a state file, the counters are seeded from the caller's inputs. After
                // the first write, those inputs are ignored.
                today = hrs_today;
                yesterday = hrs_yesterday;
                total = hrs_total;
                maitainence = hrs_maitainance;
            }



            // The start and stop edges come from comparing cmd with the stored previous command.
            // On the first run with no file, run_old is false, so a true cmd counts as a start.
            if ((!run_old) && (cmd))
            {
                state = 1;     //start
            }
            else if ((run_old) && (!cmd))
            {
                state = 2;     //stop
            }
            // Reset fires only on the cycle where reset changes to resetValue. It overrides a
            // start or stop edge from the same cycle, and that edge is lost because run_old is
            // updated below regardless.
            if ((TmpReset != reset) && (reset == resetValue))
            {
                state = 4;
            }


            switch (state)
            {
                case 1:
                    // Start marks the beginning of running time. The one-minute timer starts with
                    // it, so a fraction of a minute from before a stop is not carried over.
                    start = DateTime.Now;
                    Today1MTimer = DateTime.Now;
                    // State 100 is the running state that later cycles stay in until a stop edge
                    // moves it to 1 or 2.
                    state = 100;
                    StartNum++;
                    // Cyclic start check: starts are counted in windows of at least 60 minutes,
                    // judged only at the moment of a start.
                    TimeSpan spCycly = DateTime.Now - CyclicTimer;
                    if (spCycly.TotalMinutes >= 60)
                    {
                        // The start that closes the window counts toward the limit. With
                        // cycStartNum 4, a fourth start arriving 60 minutes or more after the
                        // window began raises CycAlm.
                        if (StartNum >= cycStartNum)
                        {
                            CycAlm = true;
                        }
                        else
                        {
                            // The count is cleared only when the limit was not reached. After an
                            // alarm it keeps growing until the reset path zeroes it.
                            StartNum = 0;
                        }
                        CyclicTimer = DateTime.Now;
                    }
                    break;
                case 2:
                    OffTime = DateTime.Now;
                    state = 200;
                    break;
                // After a reset, state stays 4, and no case advances it. Hours stop accumulating
                // until the next start or stop edge.
                case 4:
                    StartNum = 0;
                    StopAlm = false;
                    RunAlm = false;
                    CycAlm = false;
                    MaintenanceAlm = false;
                    break;
                case 100:
                    TimeSpan sp1 = DateTime.Now - start;
                    // The run alarm is set once running continuously longer than onAlmDly minutes.
                    // It stays set until a reset.
                    if (sp1.TotalMinutes > onAlmDly)
                    {
                        RunAlm = true;
                    }
                    TimeSpan sp2 = DateTime.Now - Today1MTimer;
                    // Each full minute is counted from the last tick, not from the start, so a
                    // slow cycle loses the overshoot. For example, ticks at 61 s and 122 s count
                    // two minutes, not two minutes plus two seconds.
                    if (sp2.TotalSeconds >= 60)
                    {
                        Today1MTimer = DateTime.Now;
                        // today counts minutes, even though the input and output names say hours.
                        today++;
                        TmpCounter++;
                    }
                    // Every 60 counted minutes adds one unit to total and to the maintenance
                    // counter. With maintHrs 500, the alarm sets when the maintenance counter
                    // reaches 500.
                    if (TmpCounter >= 60)
                    {
                        total++;
                        maitainence++;
                        if (maitainence >= maintHrs)
                        {
                            MaintenanceAlm = true;
                        }
                        TmpCounter = 0;
                    }
                    break;
                case 200:
                    TimeSpan sp3 = DateTime.Now - OffTime;
                    // The stop alarm is set once stopped for more than offAlmDly minutes.
                    if (sp3.TotalMinutes > offAlmDly)
                    {
                        StopAlm = true;
                    }

                    break;
                case 3:
                    break;
            }

            // The day rollover compares only the day of the month. A gap of exactly one month on
            // the same date does not roll over. The first cycle after any date change moves today
            // into yesterday.
            if (DateTime.Now.Day != YesterdayDT.Day)
            {
                yesterday = today;
                today = 0;
                YesterdayDT = DateTime.Now;
            }


            // The command and the reset input are stored after use, so the next cycle sees this
            // cycle's values as its previous ones.
            run_old = cmd;
            TmpReset = reset;
            // FileMode.Create truncates any existing file. A failure between here and Close leaves
            // a partial file, which the next Load would fail to parse.
            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpRun_Old");
            writer.WriteAttributeString("Value", run_old.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "YesterdayDT");
            writer.WriteAttributeString("Value", YesterdayDT.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "StartTime");
            writer.WriteAttributeString("Value", start.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "Today1MTimer");
            writer.WriteAttributeString("Value", Today1MTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpHrs_Today_Counter");
            writer.WriteAttributeString("Value", TmpCounter.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "CyclicTimer");
            writer.WriteAttributeString("Value", CyclicTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "state");
            writer.WriteAttributeString("Value", state.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpReset_Old");
            writer.WriteAttributeString("Value", TmpReset.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "StartNum");
            writer.WriteAttributeString("Value", StartNum.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "OffTime");
            writer.WriteAttributeString("Value", OffTime.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpHrs_Today");
            writer.WriteAttributeString("Value", today.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpHrs_Yesterday");
            writer.WriteAttributeString("Value", yesterday.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpHrs_Total");
            writer.WriteAttributeString("Value", total.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpHrs_Maintenace");
            writer.WriteAttributeString("Value", maitainence.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpOffAlm");
            writer.WriteAttributeString("Value", StopAlm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpOnAlm");
            writer.WriteAttributeString("Value", RunAlm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpCycAlm");
            writer.WriteAttributeString("Value", CycAlm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpMaintenanceAlm");
            writer.WriteAttributeString("Value", MaintenanceAlm.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();

            Objo.Add(today);
            Objo.Add(yesterday);
            Objo.Add(total);
            Objo.Add(maitainence);

            Objo.Add(StopAlm);
            Objo.Add(RunAlm);
            Objo.Add(CycAlm);
            Objo.Add(MaintenanceAlm);


        }

        public static void DutySel4Pump(List<object> Obji, ref List<object> Objo)
        {
            
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            int output = 0;
            bool disabled = bool.Parse(Obji[3].ToString());
            bool disable_duty_1 = bool.Parse(Obji[4].ToString());
            bool disable_duty_2 = bool.Parse(Obji[5].ToString());
            bool disable_duty_3 = bool.Parse(Obji[6].ToString());
            bool disable_duty_4 = bool.Parse(Obji[7].ToString());

            // Disabled yields 10. Otherwise, the first set flag in order 1 to 4 gives its number,
            // and none gives 0. Earlier flags win when several are set.
            if (disabled)
            {
                output = 10;
            }
            else
            {
                if (disable_duty_1)
                {
                    output = 1;
                }
                else if (disable_duty_2)
                {
                    output = 2;
                }
                else if (disable_duty_3)
                {
                    output = 3;
                }
                else if (disable_duty_4)
                {
                    output = 4;
                }
                else
                {
                    output = 0;
                }
            }

            Objo.Add(output);
        }

        public static void PMngCurrent(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            float current = float.Parse(Obji[3].ToString());
            int currentlow = int.Parse(Obji[4].ToString());
            int delaylow = int.Parse(Obji[5].ToString());
            int currenthigh = int.Parse(Obji[6].ToString());
            int delayhigh = int.Parse(Obji[7].ToString());
            float rate = float.Parse(Obji[8].ToString());
            float offset = float.Parse(Obji[9].ToString());
            int restrt = int.Parse(Obji[10].ToString());
            int reset = int.Parse(Obji[11].ToString());

            int output = 0;
            bool AlmLow = false;
            bool AlmHigh = false;

            string filePathName = id + "\\PMngCurrent" + prjid + "_" + mod_lib_inst;
            int tmpstate = 0;
            DateTime tmpdt = DateTime.Now;
            int OldReset = 0;

            if (File.Exists(filePathName))      //有檔案讀出來(用來保持重開電延遲到的時間)
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpState":
                            tmpstate = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpDT":
                            tmpdt = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpReset_Old":
                            OldReset = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpDNPCurrent":
                            output = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpLowAlm":
                            AlmLow = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpHighAlm":
                            AlmHigh = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            // Whatever current value was loaded from the file is replaced here; only the timer
            // state and the alarms survive between cycles.
            output = (int)(current * rate + offset);
            // Readings below 2 after scaling are forced to 0. The low-current branch then skips
            // them, so a stopped pump never raises the low alarm.
            if (output < 2)
            {
                output = 0;
            }
            // The order of the checks matters. If currentlow >= currenthigh, the low branch wins,
            // because it is tested first.
            if ((output <= currentlow) && (output != 0))
            {
                // The first cycle in a band only records when the band was entered. The alarm can
                // fire only on a later cycle, so a single sample never alarms.
                if (tmpstate != 1)
                {
                    tmpstate = 1;
                    tmpdt = DateTime.Now;
                }
                else
                {
                    TimeSpan sp = DateTime.Now - tmpdt;
                    // A delay of zero or less still needs two consecutive cycles in the band,
                    // because the first cycle only arms the timer.
                    if (sp.TotalSeconds >= delaylow)
                    {
                        AlmLow = true;
                        // Low and high alarms are made mutually exclusive whenever either one
                        // latches.
                        AlmHigh = false;
                    }
                }
            }
            else if (output >= currenthigh)
            {
                if (tmpstate != 2)
                {
                    tmpstate = 2;
                    tmpdt = DateTime.Now;
                }
                else
                {
                    TimeSpan sp = DateTime.Now - tmpdt;
                    if (sp.TotalSeconds >= delayhigh)
                    {
                        AlmLow = false;
                        AlmHigh = true;
                    }
                }
            }
            else
            {
                // Leaving both bands rearms the timer but does not clear latched alarms. Only the
                // reset edge below clears them.
                tmpstate = 0;
            }

            // Alarms clear only on the cycle where restrt changes and reset already equals it. A
            // reset held at the same value clears nothing more.
            if ((OldReset != restrt) && (reset == restrt))          //reset 用
            {
                AlmLow = false;
                AlmHigh=false;
            }
            // The previous value tracked here is restrt, not reset. So the edge detection above
            // follows changes of restrt.
            OldReset = restrt;


            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpState");
            writer.WriteAttributeString("Value", tmpstate.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpDT");
            writer.WriteAttributeString("Value", tmpdt.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpReset_Old");
            writer.WriteAttributeString("Value", OldReset.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpDNPCurrent");
            writer.WriteAttributeString("Value", output.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpLowAlm");
            writer.WriteAttributeString("Value", AlmLow.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpHighAlm");
            writer.WriteAttributeString("Value", AlmHigh.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();
            
            
            Objo.Add(output);
            Objo.Add(AlmLow);
            Objo.Add(AlmHigh);
        }

        public static void ManagePumpStatus(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            int statusW = int.Parse(Obji[3].ToString());
            int manualW = int.Parse(Obji[4].ToString());
            bool Rbk = bool.Parse(Obji[5].ToString());
            int feedbackDLY = int.Parse(Obji[6].ToString());
            bool manual = bool.Parse(Obji[7].ToString());
            bool AutoRbk = bool.Parse(Obji[8].ToString());

            bool enbCmd = false;
            bool StCmd = false;
            bool StFalm = false;
            bool SpFalm = false;
            bool started = false;

            int status = 0;
            int manualCmd = 0;

            string filePathName = id + "\\PMng" + prjid + "_" + mod_lib_inst;
            int statusWold = 0;
            int ManualW_old = 0;
            DateTime Stop_DT = DateTime.Now;
            DateTime Start_DT = DateTime.Now;
            int stat = 0;

            if (File.Exists(filePathName))      //有檔案讀出來
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpStatusW_Old":
                            statusWold = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "stop_DT":
                            Stop_DT = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "start_DT":
                            Start_DT = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpState":
                            stat = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpManulaW_old":
                            ManualW_old = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpEnbCmd":
                            enbCmd = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStSpCmd":
                            StCmd = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStFAlm":
                            StFalm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpSptFAlm":
                            SpFalm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStarted":
                            started = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStatus":
                            status = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpManual":
                            manualCmd = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;

                    }
                }

            }
            if (manual)        //manual mode
            {
                // The mode word is acted on only when it changes. A value held steady is not
                // re-applied each cycle.
                if (statusW != statusWold)
                {
                    // Mode 3 enables commands and blocks the manual word below while stat stays 3.
                    // Mode 1 disables commands.
                    if (statusW == 3)
                    {
                        enbCmd = true;
                        status = 3;
                        stat = 3;
                    }
                    else if (statusW == 1)
                    {
                        enbCmd = false;
                        status = 1;
                        stat = 1;
                    }
                }

                // Manual commands are edge-triggered on manualW and are ignored while stat is 3.
                if ((stat != 3) && (ManualW_old != manualW))
                {
                    switch (manualW)
                    {
                        // Manual word 1 is a stop. It arms the stop-feedback timer in state 200
                        // and keeps commands enabled.
                        case 1:
                            StCmd = false;
                            stat = 200;
                            Stop_DT = DateTime.Now;
                            status = 5;
                            manualCmd = 1;
                            enbCmd = true;
                            break;
                        // Manual word 0 clears the enable and the command state without touching
                        // the alarms.
                        case 0:
                            enbCmd = false;
                            manualCmd = 0;
                            status = 0;
                            stat = 0;
                            break;
                        // Manual word 2 is a start. The inner stat check always passes, because
                        // the outer condition already excludes stat 3.
                        case 2:
                            if (stat != 3)
                            {
                                StCmd = true;
                                Start_DT = DateTime.Now;
                                stat = 100;
                                status = 4;
                            }

                            break;
                    }
                }
                switch (stat)
                {
                    case 100:
                        // Feedback is checked on every cycle of state 100. Once feedback is
                        // present, the start alarm is cleared, and stat stays 100 so the pump
                        // keeps being supervised.
                        if (Rbk)        //feedback status太快回復會把立即狀態抓進去
                        {
                            started = true;
                            StFalm = false;
                            status = 2;
                        }
                        else
                        {
                            TimeSpan sp = DateTime.Now - Start_DT;
                            // The start alarm is raised once feedback has been missing for
                            // feedbackDLY milliseconds after the start command. stat remains 100,
                            // so arriving feedback clears it later.
                            if (sp.TotalMilliseconds >= feedbackDLY)
                            {
                                StFalm = true;
                                started = false;
                            }
                        }
                        break;
                    case 200:
                        // Losing feedback completes the stop and returns to idle. Feedback still
                        // present after feedbackDLY milliseconds raises the stop alarm instead.
                        if (!Rbk)
                        {
                            started = false;
                            StFalm = false;
                            status = 1;
                            stat = 0;

                        }
                        else
                        {
                            TimeSpan sp = DateTime.Now - Stop_DT;
                            if (sp.TotalMilliseconds >= feedbackDLY)
                            {
                                SpFalm = true;
                                started = false;
                                stat = 0;
                            }
                        }
                        break;
                }
                // With AutoRbk set, status is forced to 0 every cycle, overriding the status
                // worked out above.
                if (AutoRbk)          //暫存狀態切換~~
                {
                    status = 0;
                }
                else
                {
                    // Without AutoRbk, status follows the feedback: no feedback gives 1 and
                    // feedback gives 2. Status 4 and 5 (starting and stopping) are left alone.
                    if ((status == 0) && (Rbk == false))
                    {
                        status = 1;
                        StCmd = false;
                    }
                    else if ((status == 2) && (Rbk == false))
                    {
                        status = 1;
                        StCmd = false;
                    }
                    else if ((status == 1) && (Rbk == true))   //rbk change to started
                    {
                        status = 2;
                    }
                    else if ((status == 0) && (Rbk == true))
                    {
                        status = 2;
                    }
                }
            }
            else
            {
                // Outside manual mode, commands are enabled and the start command is dropped. The
                // edge memories below are still updated, so a word changed in auto is not acted on
                // later.
                enbCmd = true;
                StCmd = false;
            }
            // Storing the current words after processing is what makes the changes above
            // edge-triggered.
            statusWold = statusW;
            ManualW_old = manualW;

            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStatusW_Old");
            writer.WriteAttributeString("Value", statusWold.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "stop_DT");
            writer.WriteAttributeString("Value", Stop_DT.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "start_DT");
            writer.WriteAttributeString("Value", Start_DT.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpState");
            writer.WriteAttributeString("Value", stat.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpManulaW_old");
            writer.WriteAttributeString("Value", ManualW_old.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpEnbCmd");
            writer.WriteAttributeString("Value", enbCmd.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStSpCmd");
            writer.WriteAttributeString("Value", StCmd.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStFAlm");
            writer.WriteAttributeString("Value", StFalm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpSptFAlm");
            writer.WriteAttributeString("Value", SpFalm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStarted");
            writer.WriteAttributeString("Value", started.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStatus");
            writer.WriteAttributeString("Value", status.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpManual");
            writer.WriteAttributeString("Value", manualCmd.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.Close();


            Objo.Add(enbCmd);
            Objo.Add(StCmd);
            Objo.Add(StFalm);
            Objo.Add(SpFalm);
            Objo.Add(started);
            Objo.Add(status);
            Objo.Add(manualCmd);

            
        }
        public static void PAutoMng(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            int statusW = int.Parse(Obji[3].ToString());
            int manualW = int.Parse(Obji[4].ToString());
            bool Rbk = bool.Parse(Obji[5].ToString());
            long feedbackDLY = long.Parse(Obji[6].ToString());
            bool stopFB = bool.Parse(Obji[7].ToString());
            bool AutoRbk = bool.Parse(Obji[8].ToString());
            bool autoEnable = bool.Parse(Obji[9].ToString());
            bool autoCmd = bool.Parse(Obji[10].ToString());

            bool enbCmd = false;
            bool StCmd = false;
            bool StFalm = false;
            bool SpFalm = false;
            bool started = false;

            int status = 0;
            int manualCmd = 0;

            string filePathName = id + "\\PAutoMng" + prjid + "_" + mod_lib_inst;
            int statusWold = 0;
            int ManualW_old = 0;
            bool stopFB_old = false;
            bool autoCmd_old = false;
            bool autoEnable_old = false;
            DateTime Stop_DT = DateTime.Now;
            DateTime Start_DT = DateTime.Now;
            int stat = 0;

            if (File.Exists(filePathName))      //有檔案讀出來
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpStatusW_Old":
                            statusWold = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStopFB_Old":
                            stopFB_old = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpAutoCmd_old":
                            autoCmd_old = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpAutoEnbale_old":
                            autoEnable_old = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "stop_DT":
                            Stop_DT = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "start_DT":
                            Start_DT = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpState":
                            stat = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpManulaW_old":
                            ManualW_old = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpEnbCmd":
                            enbCmd = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStSpCmd":
                            StCmd = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStFAlm":
                            StFalm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpSptFAlm":
                            SpFalm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStarted":
                            started = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStatus":
                            status = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpManual":
                            manualCmd = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;

                    }
                }
            }
            #region manual
            // The mode word is edge-triggered as in ManagePumpStatus. Here mode 3 does not touch
            // enbCmd.
            if (statusW != statusWold)
            {
                if (statusW == 3)
                {
                    status = 3;
                    stat = 3;
                }
                else if (statusW == 1)
                {
                    enbCmd = false;
                    status = 1;
                    stat = 1;
                }
            }
            #endregion

            // While stat is 3, both the manual word and the auto commands are ignored.
            if (stat != 3)
            {
                if (ManualW_old != manualW)
                {
                    switch (manualW)
                    {
                        case 1:
                            StCmd = false;
                            stat = 200;
                            Stop_DT = DateTime.Now;
                            status = 5;
                            manualCmd = 1;
                            enbCmd = true;
                            break;
                        case 0:
                            enbCmd = false;
                            manualCmd = 0;
                            status = 0;
                            stat = 0;
                            break;
                        case 2:
                            // A manual start is refused while stopFB is true.
                            if ((stat != 3) && (!stopFB))
                            {
                                StCmd = true;
                                Start_DT = DateTime.Now;
                                stat = 100;
                                status = 4;
                            }
                            break;
                    }
                }
                #region auto
                // Auto acts only from the second cycle that autoEnable is true. The cycle it turns
                // on just records it, so an autoCmd already high is not seen as a rising edge.
                if (autoEnable && autoEnable_old)
                {
                    enbCmd = true;
                    // Auto start and stop are edges of autoCmd. A command held steady does not
                    // re-issue the start after a failed feedback.
                    if (autoCmd && !autoCmd_old)
                    {
                        StCmd = true;
                        Start_DT = DateTime.Now;
                        stat = 100;
                        status = 4;
                    }
                    if (!autoCmd && autoCmd_old)
                    {
                        StCmd = false;
                        stat = 200;
                        Stop_DT = DateTime.Now;
                        status = 5;
                    }
                }
                else if (!autoEnable)
                {
                    if (autoEnable_old)
                    {
                        enbCmd = false;
                        StCmd = false;
                        status = 1;
                    }
                }
                #endregion
            }


            switch (stat)
            {
                case 100:
                    if (Rbk)        //feedback status太快回復會把立即狀態抓進去
                    {
                        started = true;
                        StFalm = false;
                        status = 2;
                        // A new stopFB edge while running under a manual stop (manualCmd 1) turns
                        // into a stop sequence and clears manualCmd.
                        if (stopFB && !stopFB_old && (manualCmd==1))     //手動停止後auto rbk回復
                        {
                            StCmd = false;
                            stat = 200;
                            Stop_DT = DateTime.Now;
                            status = 5;
                            manualCmd = 0;
                            enbCmd = false;
                        }
                    }
                    else
                    {
                        TimeSpan sp = DateTime.Now - Start_DT;
                        if (sp.TotalMilliseconds >= feedbackDLY)
                        {
                            StFalm = true;
                            started = false;
                            // Unlike ManagePumpStatus, a start-feedback timeout here returns stat
                            // to 0, so later feedback no longer clears the alarm by itself.
                            stat = 0;
                        }
                    }
                    break;
                case 200:
                    if (!Rbk)
                    {
                        started = false;
                        StFalm = false;
                        status = 1;
                        stat = 0;

                    }
                    else
                    {
                        TimeSpan sp = DateTime.Now - Stop_DT;
                        if (sp.TotalMilliseconds >= feedbackDLY)
                        {
                            SpFalm = true;
                            started = false;
                            stat = 0;
                        }
                    }
                    break;
            }

            if (AutoRbk)          //暫存狀態切換~~
            {
                status = 0;
            }
            else
            {
                if ((status == 0) && (Rbk == false))
                {
                    status = 1;
                    StCmd = false;
                }
                else if ((status == 2) && (Rbk == false))
                {
                    status = 1;
                    StCmd = false;
                }
                else if ((status == 1) && (Rbk == true))   //rbk change to started
                {
                    status = 2;
                }
                else if ((status == 0) && (Rbk == true) && (manualCmd == 0))
                {
                    status = 2;
                }
            }

            // This repeats the auto-disable edge after the status mapping, so a falling autoEnable
            // ends with status 1 even if AutoRbk forced it to 0.
            if (!autoEnable)
            {
                if (autoEnable_old)
                {
                    enbCmd = false;
                    StCmd = false;
                    status = 1;
                }
            }

            // All edge memories are written last, after every use in this cycle.
            statusWold = statusW;
            ManualW_old = manualW;
            autoCmd_old = autoCmd;
            autoEnable_old = autoEnable;
            stopFB_old = stopFB;

            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStatusW_Old");
            writer.WriteAttributeString("Value", statusWold.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStopFB_Old");
            writer.WriteAttributeString("Value", stopFB_old.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpAutoCmd_old");
            writer.WriteAttributeString("Value", autoCmd_old.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpAutoEnbale_old");
            writer.WriteAttributeString("Value", autoEnable_old.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "stop_DT");
            writer.WriteAttributeString("Value", Stop_DT.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "start_DT");
            writer.WriteAttributeString("Value", Start_DT.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpState");
            writer.WriteAttributeString("Value", stat.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpManulaW_old");
            writer.WriteAttributeString("Value", ManualW_old.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpEnbCmd");
            writer.WriteAttributeString("Value", enbCmd.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStSpCmd");
            writer.WriteAttributeString("Value", StCmd.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStFAlm");
            writer.WriteAttributeString("Value", StFalm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpSptFAlm");
            writer.WriteAttributeString("Value", SpFalm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStarted");
            writer.WriteAttributeString("Value", started.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStatus");
            writer.WriteAttributeString("Value", status.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpManual");
            writer.WriteAttributeString("Value", manualCmd.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();


            Objo.Add(enbCmd);
            Objo.Add(StCmd);
            Objo.Add(StFalm);
            Objo.Add(SpFalm);
            Objo.Add(started);
            Objo.Add(status);
            Objo.Add(manualCmd);
        }

        public static void DMScale(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            float input = float.Parse(Obji[3].ToString());
            float slop = float.Parse(Obji[4].ToString());
            float offset = float.Parse(Obji[5].ToString());
            int para = int.Parse(Obji[6].ToString());

            int output = 0;
            // The scaled value is multiplied by para before truncation to keep decimals as integer
            // digits. For example, 4.5 × slope 2 + 1 = 10, with para 10 gives 100.
            output = (int)((input * slop + offset) * para);
            Objo.Add(output);
        }

        public static void DMScale2(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            float input = float.Parse(Obji[3].ToString());
            float slop = float.Parse(Obji[4].ToString());
            float offset = float.Parse(Obji[5].ToString());
            int para = int.Parse(Obji[6].ToString());
            float high = float.Parse(Obji[7].ToString());
            float low = float.Parse(Obji[8].ToString());

            int output = 0;
            float OutTmp = 0;
            bool err = false;

            output = (int)((input * slop + offset) * para);
            OutTmp=(float)(input*slop+offset);
            // The range check uses the unscaled float, so high and low are in engineering units,
            // not in units multiplied by para.
            if ((OutTmp>high) ||(OutTmp<low) )
            {
                err = true;
            }
            else
            {
                err = false;
            }
            Objo.Add(output);
            Objo.Add(OutTmp);
            Objo.Add(err);
        }
        
        
        public static void DMScale3(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            float input = float.Parse(Obji[3].ToString());
            float slop = float.Parse(Obji[4].ToString());
            float offset = float.Parse(Obji[5].ToString());
            int delta = int.Parse(Obji[6].ToString());

            int TmpOut = 0;
            int outTemp = 0;
            int OutTmp2 = 0;
            string filePathName = id + "\\DMScale3" + prjid + "_" + mod_lib_inst;

            if (File.Exists(filePathName))      //有檔案讀出來，用來保持重開電延遲到的時間
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpOut0Old":
                            outTemp = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            // The cast truncates toward zero before the deadband compare, so 9.9 becomes 9.
            TmpOut =(int)(input * slop + offset);
            // Deadband: the published value moves only when the new scaled reading differs from
            // the last published one by at least delta. For example, with delta 5 and last 100, a
            // reading of 103 still outputs 100 and 105 outputs 105.
            int delt = Math.Abs(outTemp - TmpOut);
            // Because of >=, a delta of zero or less publishes every reading unchanged.
            if(delt>=delta)
            {
                OutTmp2 = TmpOut;
            }
            else
            {
                OutTmp2 = outTemp;
            }
            // The stored value is the published one, not the raw reading. Slow drift below delta
            // therefore never accumulates into a step.
            outTemp=OutTmp2;

            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpOut0Old");
            writer.WriteAttributeString("Value", outTemp.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            // Delta is written for inspection only; the read loop ignores every tag except
            // TmpOut0Old.
            writer.WriteAttributeString("Name", "Delta");
            writer.WriteAttributeString("Value", delt.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.Close();
            
            Objo.Add(OutTmp2);
        }
        public static void PowMng(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            int watt = int.Parse(Obji[3].ToString());

            int output = 0;

            string filePathName = id + "\\PowMng" + prjid + "_" + mod_lib_inst;
            int wattOld = 0;
            DateTime tmpDT = DateTime.Now;
            double TmpSum = 0;
            if (File.Exists(filePathName))      //有檔案讀出來，用來保持重開電延遲到的時間
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpIn0Old":
                            wattOld = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpDT":
                            tmpDT = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpTotalIntegral":
                            TmpSum = double.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            // Elapsed milliseconds divided by 3,600,000,000 gives hours times one thousand. For
            // example, 1000 W held for 3,600,000 ms integrates to 1000 × 0.001 = 1 unit, which is
            // watt-hours divided by 1000 (kWh) when watt is in watts.
            double deltaTime = (DateTime.Now-tmpDT).TotalMilliseconds / 3600000000;
            // Trapezoidal step: the mean of this cycle's and last cycle's power times the elapsed
            // interval. The first cycle without a file has wattOld 0 and a near-zero interval, so
            // it adds almost nothing.
            double integral = ((double)(watt + wattOld)) / 2 * deltaTime;
            // The running sum stays a double so fractions below one unit carry over between
            // cycles; only the output is truncated.
            TmpSum = TmpSum + integral;
            // The cast truncates toward zero, so 12.9 reports as 12 until the sum reaches 13.
            output = (int)TmpSum;
            wattOld = watt;
            // The timestamp is taken after the integral, so the next cycle measures from this
            // point. Any time spent writing the file below falls into the next interval.
            tmpDT = DateTime.Now;

            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpIn0Old");
            writer.WriteAttributeString("Value", wattOld.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpDT");
            writer.WriteAttributeString("Value", tmpDT.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpTotalIntegral");
            writer.WriteAttributeString("Value", TmpSum.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();
            
            Objo.Add(output);
            
        }
        public static void PowMng2(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            double watt = double.Parse(Obji[3].ToString());
            int offset=int.Parse(Obji[4].ToString());

            int output = 0;

            string filePathName = id + "\\PowMng2" + prjid + "_" + mod_lib_inst;
            double wattOld = 0;
            DateTime tmpDT = DateTime.Now;
            double TmpSum = 0;
            if (File.Exists(filePathName))      //有檔案讀出來，用來保持重開電延遲到的時間
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpIn0Old":
                            wattOld = double.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpDT":
                            tmpDT = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpTotalIntegral":
                            TmpSum = double.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            else
            {
                // When no file exists yet, the total is seeded from the caller's offset. This lets
                // a meter reading be carried in once. After the first write, the offset input is
                // never read again.
                TmpSum = offset;
            }
            // Same scaling as PowMng: milliseconds / 3,600,000,000 turns watts × time into
            // thousandths of watt-hours per hour, i.e. kWh for watt input.
            double deltaTime = (DateTime.Now-tmpDT).TotalMilliseconds / 3600000000;
            // Here power is a double, so fractional watts are kept in the trapezoid. Example: 1.5
            // kW then 2.5 kW over a 0.5 h gap adds (1500+2500)/2 × 0.0005 = 1.
            double integral = ((double)(watt + wattOld)) / 2 * deltaTime;
            TmpSum = TmpSum + integral;
            output = (int)TmpSum;
            wattOld = watt;
            tmpDT = DateTime.Now;

            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpIn0Old");
            writer.WriteAttributeString("Value", wattOld.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpDT");
            writer.WriteAttributeString("Value", tmpDT.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpTotalIntegral");
            writer.WriteAttributeString("Value", TmpSum.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();

            Objo.Add(output);
            
        }
        public static void ConvShort2Float(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
          
            float data = 0;
            int q0= int.Parse(Obji[3].ToString());
            int q1 = int.Parse(Obji[4].ToString());
            // Inputs are narrowed to 16 bits, so only the low 16 bits of each register value
            // survive.
            short s0=(short)q0;
            short s1 = (short)q1;

            Float2ShortUnion tmp=new Float2ShortUnion();
            tmp.i1=s0;
            tmp.i2=s1;
            data=tmp.f;
            Objo.Add(data);
        }
        public static void ConvShort2FloatV2(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
          
            float data = 0;
            int q0= int.Parse(Obji[3].ToString());
            int q1 = int.Parse(Obji[4].ToString());
            short s0=(short)q0;
            short s1 = (short)q1;

            byte b1 = 0;
            byte b2 = 0;
            byte b3 = 0;
            byte b4 = 0;

            short2ByteUnion tmp=new short2ByteUnion();
            // The second register supplies the first two bytes and the first register the last
            // two. The Byte2FloatUnion fields are filled in reverse order.
            tmp.s=s1;
            b1=tmp.b1;
            b2=tmp.b2;
            tmp.s=s0;
            b3=tmp.b1;
            b4=tmp.b2;

            Byte2FloatUnion tmp2=new Byte2FloatUnion();
            tmp2.b4=b1;
            tmp2.b3=b2;
            tmp2.b2=b3;
            tmp2.b1=b4;

            data=tmp2.f;
            Objo.Add(data);
        }
        public static void ConvShort2FloatR(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
          
            float data = 0;
            int q0= int.Parse(Obji[3].ToString());
            int q1 = int.Parse(Obji[4].ToString());
            short s0=(short)q0;
            short s1 = (short)q1;

            Float2ShortUnion tmp=new Float2ShortUnion();
            // Same as ConvShort2Float with the two registers swapped, for the opposite word order.
            tmp.i1=s1;
            tmp.i2=s0;
            data=tmp.f;
            Objo.Add(data);
        }
        public static void AutoMng(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            bool pAuto = bool.Parse(Obji[3].ToString());
            int pDUTY = int.Parse(Obji[4].ToString());
            bool Level_EnableON = bool.Parse(Obji[5].ToString());
            bool AnalogEnable = bool.Parse(Obji[6].ToString());
            float AnalogLevel = float.Parse(Obji[7].ToString());
            bool AnalogFault = bool.Parse(Obji[8].ToString());
            bool lvl1 = bool.Parse(Obji[9].ToString());
            bool lvl2 = bool.Parse(Obji[10].ToString());
            bool lvl3 = bool.Parse(Obji[11].ToString());
            bool lvl4 = bool.Parse(Obji[12].ToString());
            bool lvl5 = bool.Parse(Obji[13].ToString());
            bool lvl6 = bool.Parse(Obji[14].ToString());
            bool lvl7 = bool.Parse(Obji[15].ToString());
            bool p1ON = bool.Parse(Obji[16].ToString());
            bool p2ON = bool.Parse(Obji[17].ToString());
            bool p3ON = bool.Parse(Obji[18].ToString());
            bool p4ON = bool.Parse(Obji[19].ToString());
            bool cp1FBS = bool.Parse(Obji[20].ToString());
            bool cp2FBS = bool.Parse(Obji[21].ToString());
            bool cp3FBS = bool.Parse(Obji[22].ToString());
            bool cp4FBS = bool.Parse(Obji[23].ToString());
            float mA_2_level = float.Parse(Obji[24].ToString());
            float lvrange1 = float.Parse(Obji[25].ToString());
            float lvrange2 = float.Parse(Obji[26].ToString());
            float lvrange3 = float.Parse(Obji[27].ToString());
            float lvrange4 = float.Parse(Obji[28].ToString());
            float lvrange5 = float.Parse(Obji[29].ToString());
            float lvrange6 = float.Parse(Obji[30].ToString());

            DateTime TmpTimer = DateTime.Now;

            bool[] P1P2P3P4 = new bool[4];
            bool p1 = false;
            bool p2 = false;
            bool p3 = false;
            bool p4 = false;
            bool p5 = false;
            bool p6 = false;
            bool p7 = false;
            int strt = 0;
            int lsstpm = 0;
            int TDuty1PumpStarted=0;
            int TDuty2PumpStarted = 0;
            int TDuty3PumpStarted = 0;
            int TDuty4PumpStarted = 0;
            List<int> numlist = new List<int>();




            //*******讀檔*************//
            string filePathName = id + "\\AutoMng" + prjid + "_" + mod_lib_inst;

            if (File.Exists(filePathName))      //有檔案讀出來
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpP1Cmd":
                            P1P2P3P4[0] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP2Cmd":
                            P1P2P3P4[1] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP3Cmd":
                            P1P2P3P4[2] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP4Cmd":
                            P1P2P3P4[3] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStartDT":
                            TmpTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpLastPumpStarted":
                            lsstpm = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpState":
                            strt = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TDuty1PumpStarted":
                            TDuty1PumpStarted=int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TDuty2PumpStarted":
                            TDuty2PumpStarted = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TDuty3PumpStarted":
                            TDuty3PumpStarted = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TDuty4PumpStarted":
                            TDuty4PumpStarted = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }


            }
            //********結束******************//
            if (pAuto)
            {
                #region level
                // The analog level is used only when discrete switches are not selected and the
                // analog signal is enabled and healthy. Otherwise the seven level switches decide.
                if (!Level_EnableON && AnalogEnable && !AnalogFault)
                {
                    // The thresholds are checked from highest to lowest, so they must rise from
                    // lvrange1 to lvrange6. Otherwise a higher band hides a lower one.
                    if (AnalogLevel >= lvrange6)
                    {
                        p1 = true;
                        strt = 700;
                    }
                    else if (AnalogLevel >= lvrange5)
                    {
                        p2 = true;
                        strt = 600;
                    }
                    else if (AnalogLevel >= lvrange4)
                    {
                        p3 = true;
                        strt = 500;
                    }
                    else if (AnalogLevel >= lvrange3)
                    {
                        p4 = true;
                        strt = 400;
                    }
                    else if (AnalogLevel >= lvrange2)
                    {
                        p5 = true;
                        strt = 300;
                    }
                    else if (AnalogLevel >= lvrange1)
                    {
                        p6 = true;
                        strt = 200;
                    }
                    else
                    {
                        p7 = true;
                        strt = 100;
                    }
                }
                else
                {
                    p1 = lvl7;
                    p2 = lvl6;
                    p3 = lvl5;
                    p4 = lvl4;
                    p5 = lvl3;
                    p6 = lvl2;
                    p7 = lvl1;
                    // With switches, each level needs every switch below it. A pattern with a gap,
                    // such as lvl1 and lvl3 without lvl2, matches no rule and keeps strt from the
                    // last cycle.
                    if (!p7)
                    {
                        strt = 100;
                    }
                    if (p7 && !p6)
                    {
                        strt = 200;
                    }
                    if (p7 && p6 && p5 && !p4 && !p3 && !p2 && !p1)
                    {
                        strt = 300;
                    }
                    if (p7 && p6 && p5 && p4 && !p3 && !p2 && !p1)
                    {
                        strt = 400;
                    }
                    if (p7 && p6 && p5 && p4 && p3 && !p2 && !p1)
                    {
                        strt = 500;
                    }
                    if (p7 && p6 && p5 && p4 && p3 && p2 && !p1)
                    {
                        strt = 600;
                    }
                    if (p7 && p6 && p5 && p4 && p3 && p2 && p1)
                    {
                        strt = 700;
                    }
                }
                // Each band asks for a number of running pumps: 300 one, 400 two, 500 three, and
                // 600 and 700 all four. 100 and 200 drop all commands.
                switch (strt)     //strt牽扯到後面的auto cmd。
                {
                    case 100:
                    case 200:
                        P1P2P3P4[0] = false;
                        P1P2P3P4[1] = false;
                        P1P2P3P4[2] = false;
                        P1P2P3P4[3] = false;
                        break;
                    case 300:
                        // Starts are spaced at least 60 seconds apart, measured from the last
                        // command issued. Every check in the band waits on that same timer.
                        if ((DateTime.Now - TmpTimer).TotalSeconds > 60)     //間隔時間1分鐘再次開pump
                        {
                            int numcnt1 = 0;
                            // The running count comes from feedback, not from the commands stored
                            // in the file.
                            if (cp1FBS) numcnt1++;
                            if (cp2FBS) numcnt1++;
                            if (cp3FBS) numcnt1++;
                            if (cp4FBS) numcnt1++;
                            if (numcnt1 < 1)           //少開~~~~
                            {
                                // Duty 1 to 4 fixes the lead pump and tries the others in rotation
                                // after it. Duty 10 rotates the lead every time a start list is
                                // built.
                                switch (pDUTY)          //決定到底要開哪台
                                {
                                    case 1:
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        break;
                                    case 2:
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        break;
                                    case 3:
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        break;
                                    case 4:
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        break;
                                    case 10:
                                        switch (lsstpm)     
                                        {
                                            case 0:
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                break;
                                            case 1:
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                break;
                                            case 2:
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                break;
                                            case 3:
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                break;
                                        }
                                        // The rotation index advances even when no pump can be
                                        // started, so the lead moves on regardless.
                                        lsstpm++;
                                        if (lsstpm > 3)
                                        {
                                            lsstpm = 0;
                                        }
                                        break;

                                }
                                if (numlist.Count > 0)    //啟動泵浦會使用到duty模式轉換問題，因為啟動泵浦會佔兩秒以上的時間，在這裡修改。
                                {
                                    TmpTimer = DateTime.Now;
                                    // Only the first eligible pump is commanded per pass. The next
                                    // pump waits for the 60-second spacing.
                                    P1P2P3P4[numlist[0]] = true;
                                    // The pump picked for the first duty slot is remembered, so
                                    // the band checks below can tell which one is running.
                                    TDuty1PumpStarted = numlist[0];
                                }
                            }
                            else if (numcnt1 > 1)      //多開~~~~~~~~
                            {
                                // With too many pumps running, the command for the pump recorded
                                // in the next slot is dropped. The index defaults to 0 when
                                // nothing has been recorded yet.
                                P1P2P3P4[TDuty2PumpStarted] = false;
                            }
                            else if (numcnt1 == 1)     //判斷目前開的是否正確
                            {
                                switch (pDUTY)
                                {
                                    case 1:
                                        // With the right count running, a running pump that is not
                                        // the configured lead is swapped for the lead once the
                                        // lead is available. Duty 10 has no case here, so rotation
                                        // never swaps.
                                        if (p1ON && TDuty1PumpStarted != 0)
                                        {
                                            P1P2P3P4[TDuty1PumpStarted] = false;
                                            TDuty1PumpStarted = 0;
                                            P1P2P3P4[TDuty1PumpStarted] = true;
                                        }
                                        break;
                                    case 2:
                                        if (p2ON && TDuty1PumpStarted != 1)
                                        {
                                            P1P2P3P4[TDuty1PumpStarted] = false;
                                            TDuty1PumpStarted = 1;
                                            P1P2P3P4[TDuty1PumpStarted] = true;
                                        }
                                        break;
                                    case 3:
                                        if (p3ON && TDuty1PumpStarted != 2)
                                        {
                                            P1P2P3P4[TDuty1PumpStarted] = false;
                                            TDuty1PumpStarted = 2;
                                            P1P2P3P4[TDuty1PumpStarted] = true;
                                        }
                                        break;
                                    case 4:
                                        if (p4ON && TDuty1PumpStarted != 3)
                                        {
                                            P1P2P3P4[TDuty1PumpStarted] = false;
                                            TDuty1PumpStarted = 3;
                                            P1P2P3P4[TDuty1PumpStarted] = true;
                                        }
                                        break;
                                }
                            }
                        }
                        break;

                    case 400:
                        if ((DateTime.Now - TmpTimer).TotalSeconds > 60)     //間隔時間1分鐘再次開pump
                        {
                            int numcnt1 = 0;
                            if (cp1FBS) numcnt1++;
                            if (cp2FBS) numcnt1++;
                            if (cp3FBS) numcnt1++;
                            if (cp4FBS) numcnt1++;
                            // Band 400 wants two pumps. The swap check below expects the second
                            // slot to be the pump after the lead.
                            if (numcnt1 < 2)           //少開~~~~
                            {
                                switch (pDUTY)          //決定到底要開哪台
                                {
                                    case 1:
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        break;
                                    case 2:
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        break;
                                    case 3:
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        break;
                                    case 4:
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        break;
                                    case 10:
                                        switch (lsstpm)
                                        {
                                            case 0:
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                break;
                                            case 1:
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                break;
                                            case 2:
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                break;
                                            case 3:
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                break;
                                        }
                                        lsstpm++;
                                        if (lsstpm > 3)
                                        {
                                            lsstpm = 0;
                                        }
                                        break;
                                }
                                if (numlist.Count > 0)    //啟動泵浦會使用到duty模式轉換問題，因為啟動泵浦會佔兩秒以上的時間，在這裡修改。
                                {
                                    TmpTimer = DateTime.Now;
                                    P1P2P3P4[numlist[0]] = true;
                                    TDuty2PumpStarted = numlist[0];
                                }

                            }
                            else if (numcnt1 > 2)      //多開~~~~~~~~
                            {
                                P1P2P3P4[TDuty3PumpStarted] = false;
                            }
                            else if (numcnt1 == 2)     //判斷目前開的是否正確
                            {
                                switch (pDUTY)
                                {
                                    case 1:
                                        if (p2ON && TDuty2PumpStarted != 1)
                                        {
                                            P1P2P3P4[TDuty2PumpStarted] = false;
                                            TDuty2PumpStarted = 1;
                                            P1P2P3P4[TDuty2PumpStarted] = true;
                                        }
                                        break;
                                    case 2:
                                        if (p3ON && TDuty2PumpStarted != 2)
                                        {
                                            P1P2P3P4[TDuty2PumpStarted] = false;
                                            TDuty2PumpStarted = 2;
                                            P1P2P3P4[TDuty2PumpStarted] = true;
                                        }
                                        break;
                                    case 3:
                                        if (p4ON && TDuty2PumpStarted != 3)
                                        {
                                            P1P2P3P4[TDuty2PumpStarted] = false;
                                            TDuty2PumpStarted = 3;
                                            P1P2P3P4[TDuty2PumpStarted] = true;
                                        }
                                        break;
                                    case 4:
                                        if (p1ON && TDuty2PumpStarted != 0)
                                        {
                                            P1P2P3P4[TDuty2PumpStarted] = false;
                                            TDuty2PumpStarted = 0;
                                            P1P2P3P4[TDuty2PumpStarted] = true;
                                        }
                                        break;
                                }
                            }
                        }

                        break;

                    case 500:
                        if ((DateTime.Now - TmpTimer).TotalSeconds > 60)     //間隔時間1分鐘再次開pump
                        {
                            int numcnt1 = 0;
                            if (cp1FBS) numcnt1++;
                            if (cp2FBS) numcnt1++;
                            if (cp3FBS) numcnt1++;
                            if (cp4FBS) numcnt1++;
                            if (numcnt1 < 3)           //少開~~~~
                            {
                                switch (pDUTY)          //決定到底要開哪台
                                {
                                    case 1:
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        break;
                                    case 2:
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        break;
                                    case 3:
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        break;
                                    case 4:
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        break;
                                    case 10:
                                        switch (lsstpm)
                                        {
                                            case 0:
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                break;
                                            case 1:
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                break;
                                            case 2:
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                break;
                                            case 3:
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                break;
                                        }
                                        lsstpm++;
                                        if (lsstpm > 3)
                                        {
                                            lsstpm = 0;
                                        }
                                        break;
                                }
                                if (numlist.Count > 0)    //啟動泵浦會使用到duty模式轉換問題，因為啟動泵浦會佔兩秒以上的時間，在這裡修改。
                                {
                                    TmpTimer = DateTime.Now;
                                    P1P2P3P4[numlist[0]] = true;
                                    TDuty3PumpStarted = numlist[0];
                                }

                            }
                            else if (numcnt1 > 3)      //多開~~~~~~~~
                            {
                                P1P2P3P4[TDuty4PumpStarted] = false;
                            }
                            else if (numcnt1 == 3)     //判斷目前開的是否正確
                            {
                                switch (pDUTY)
                                {
                                    case 1:
                                        if (p3ON && TDuty3PumpStarted != 2)
                                        {
                                            P1P2P3P4[TDuty3PumpStarted] = false;
                                            TDuty3PumpStarted = 2;
                                            P1P2P3P4[TDuty3PumpStarted] = true;
                                        }
                                        break;
                                    case 2:
                                        if (p4ON && TDuty3PumpStarted != 3)
                                        {
                                            P1P2P3P4[TDuty3PumpStarted] = false;
                                            TDuty3PumpStarted = 3;
                                            P1P2P3P4[TDuty3PumpStarted] = true;
                                        }
                                        break;
                                    case 3:
                                        if (p1ON && TDuty3PumpStarted != 0)
                                        {
                                            P1P2P3P4[TDuty3PumpStarted] = false;
                                            TDuty3PumpStarted = 0;
                                            P1P2P3P4[TDuty3PumpStarted] = true;
                                        }
                                        break;
                                    case 4:
                                        if (p2ON && TDuty3PumpStarted != 1)
                                        {
                                            P1P2P3P4[TDuty3PumpStarted] = false;
                                            TDuty3PumpStarted = 1;
                                            P1P2P3P4[TDuty3PumpStarted] = true;
                                        }
                                        break;
                                }
                            }
                        }

                        break;
                    case 600:
                        if ((DateTime.Now - TmpTimer).TotalSeconds > 60)     //間隔時間1分鐘再次開pump
                        {
                            int numcnt1 = 0;
                            if (cp1FBS) numcnt1++;
                            if (cp2FBS) numcnt1++;
                            if (cp3FBS) numcnt1++;
                            if (cp4FBS) numcnt1++;
                            // Bands 600 and 700 both aim for all four pumps and only ever add. No
                            // surplus or swap handling applies.
                            if (numcnt1 < 4)
                            {
                                switch (pDUTY)          //決定到底要開哪台
                                {
                                    case 1:
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        break;
                                    case 2:
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        break;
                                    case 3:
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        break;
                                    case 4:
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        break;
                                    case 10:
                                        switch (lsstpm)
                                        {
                                            case 0:
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                break;
                                            case 1:
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                break;
                                            case 2:
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                break;
                                            case 3:
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                break;
                                        }
                                        lsstpm++;
                                        if (lsstpm > 3)
                                        {
                                            lsstpm = 0;
                                        }
                                        break;
                                }
                                if (numlist.Count > 0)    //啟動泵浦會使用到duty模式轉換問題，因為啟動泵浦會佔兩秒以上的時間，在這裡修改。
                                {
                                    TmpTimer = DateTime.Now;
                                    P1P2P3P4[numlist[0]] = true;
                                    TDuty4PumpStarted = numlist[0];
                                }

                            }
                        }

                        break;
                    case 700:
                        if ((DateTime.Now - TmpTimer).TotalSeconds > 60)     //間隔時間1分鐘再次開pump
                        {
                            int numcnt1 = 0;
                            if (cp1FBS) numcnt1++;
                            if (cp2FBS) numcnt1++;
                            if (cp3FBS) numcnt1++;
                            if (cp4FBS) numcnt1++;
                            if (numcnt1 < 4)
                            {
                                switch (pDUTY)          //決定到底要開哪台
                                {
                                    case 1:
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        break;
                                    case 2:
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        break;
                                    case 3:
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        break;
                                    case 4:
                                        if (p4ON && !cp4FBS)
                                            numlist.Add(3);
                                        if (p1ON && !cp1FBS)
                                            numlist.Add(0);
                                        if (p2ON && !cp2FBS)
                                            numlist.Add(1);
                                        if (p3ON && !cp3FBS)
                                            numlist.Add(2);
                                        break;
                                    case 10:
                                        switch (lsstpm)
                                        {
                                            case 0:
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                break;
                                            case 1:
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                break;
                                            case 2:
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                break;
                                            case 3:
                                                if (p4ON && !cp4FBS)
                                                    numlist.Add(3);
                                                if (p1ON && !cp1FBS)
                                                    numlist.Add(0);
                                                if (p2ON && !cp2FBS)
                                                    numlist.Add(1);
                                                if (p3ON && !cp3FBS)
                                                    numlist.Add(2);
                                                break;
                                        }
                                        lsstpm++;
                                        if (lsstpm > 3)
                                        {
                                            lsstpm = 0;
                                        }
                                        break;
                                }
                                if (numlist.Count > 0)    //啟動泵浦會使用到duty模式轉換問題，因為啟動泵浦會佔兩秒以上的時間，在這裡修改。
                                {
                                    TmpTimer = DateTime.Now;
                                    // Band 700 does not record which pump filled a slot.
                                    P1P2P3P4[numlist[0]] = true;
                                }

                            }
                        }


                        break;
                }

                #endregion   
            }
            else
            {
                // Leaving auto drops every pump command. The stored timer and rotation survive
                // until auto returns.
                P1P2P3P4[0] = false;
                P1P2P3P4[1] = false;
                P1P2P3P4[2] = false;
                P1P2P3P4[3] = false;

            }
            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP1Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[0].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP2Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[1].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP3Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[2].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP4Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[3].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStartDT");
            writer.WriteAttributeString("Value", TmpTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpLastPumpStarted");
            writer.WriteAttributeString("Value", lsstpm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpState");
            writer.WriteAttributeString("Value", strt.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TDuty1PumpStarted");
            writer.WriteAttributeString("Value", TDuty1PumpStarted.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TDuty2PumpStarted");
            writer.WriteAttributeString("Value", TDuty2PumpStarted.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TDuty3PumpStarted");
            writer.WriteAttributeString("Value", TDuty3PumpStarted.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TDuty4PumpStarted");
            writer.WriteAttributeString("Value", TDuty4PumpStarted.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "DeltaTime");
            // DeltaTime is written for inspection only; the read loop does not load it.
            writer.WriteAttributeString("Value", ((DateTime.Now - TmpTimer).TotalSeconds).ToString());
            writer.WriteEndElement();



            writer.WriteEndElement();
            writer.Close();


            Objo.Add(P1P2P3P4[0]);
            Objo.Add(P1P2P3P4[1]);
            Objo.Add(P1P2P3P4[2]);
            Objo.Add(P1P2P3P4[3]);

        }

        public static void AutoMngV2(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            bool pAuto = bool.Parse(Obji[3].ToString());
            int pDUTY = int.Parse(Obji[4].ToString());
            bool Level_EnableON = bool.Parse(Obji[5].ToString());
            bool AnalogEnable = bool.Parse(Obji[6].ToString());
            float AnalogLevel = float.Parse(Obji[7].ToString());
            bool AnalogFault = bool.Parse(Obji[8].ToString());
            bool lvl1 = bool.Parse(Obji[9].ToString());
            bool lvl2 = bool.Parse(Obji[10].ToString());
            bool lvl3 = bool.Parse(Obji[11].ToString());
            bool lvl4 = bool.Parse(Obji[12].ToString());
            bool lvl5 = bool.Parse(Obji[13].ToString());
            bool lvl6 = bool.Parse(Obji[14].ToString());
            bool lvl7 = bool.Parse(Obji[15].ToString());
            bool[] pON = new bool[4];
            bool[] cpFBS = new bool[4];
            for (int i = 0; i < 4; i++)
            {
                pON[i] = bool.Parse(Obji[16 + i].ToString());
            }
            for (int i = 0; i < 4; i++)
            {
                cpFBS[i] = bool.Parse(Obji[20 + i].ToString());
            }
            float mA_2_level = float.Parse(Obji[24].ToString());
            float lvrange1 = float.Parse(Obji[25].ToString());
            float lvrange2 = float.Parse(Obji[26].ToString());
            float lvrange3 = float.Parse(Obji[27].ToString());
            float lvrange4 = float.Parse(Obji[28].ToString());
            float lvrange5 = float.Parse(Obji[29].ToString());
            float lvrange6 = float.Parse(Obji[30].ToString());
            int outputpumpsNo = int.Parse(Obji[31].ToString());
            long feedbackDLY = int.Parse(Obji[32].ToString());

            DateTime TmpTimer = DateTime.Now;
            DateTime DeltaTimer = DateTime.Now;
            int ldy = 0;
            bool holdlevalset = false;
            DateTime OffTime = DateTime.Now;
            bool[] P1P2P3P4 = new bool[4];
            bool p1 = false;
            bool p2 = false;
            bool p3 = false;
            bool p4 = false;
            bool p5 = false;
            bool p6 = false;
            bool p7 = false;

            int strt = 0;
            bool[] Rptp = new bool[4];
            int lastpmprst = 1;
            bool levelrstop = false;
            int sumPump = 0;

            string filePathName = id + "\\AutoMngV2" + prjid + "_" + mod_lib_inst;

            if (File.Exists(filePathName))      //有檔案讀出來
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "PumpOffTimer":
                            TmpTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "PumpStopTimer":
                            DeltaTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpP1Cmd":
                            P1P2P3P4[0] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP2Cmd":
                            P1P2P3P4[1] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP3Cmd":
                            P1P2P3P4[2] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP4Cmd":
                            P1P2P3P4[3] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStartDT":
                            OffTime = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpState":
                            strt = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpCyclicDuty":
                            lastpmprst = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpOffPumpNum":
                            ldy = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "StopLevelDetected":
                            holdlevalset = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP1RunStateOld":
                            Rptp[0] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP2RunStateOld":
                            Rptp[1] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP3RunStateOld":
                            Rptp[2] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP4RunStateOld":
                            Rptp[3] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }

            }
            if (pAuto)
            {
                #region pump status update
                // sumPump counts the pumps with run feedback this cycle. Every band decision below
                // is made against it.
                for (int i = 0; i < 4; i++)
                {
                    if (cpFBS[i])
                    {
                        sumPump++;
                    }
                }
                for (int i = 0; i < 4; i++)
                {
                    // A rising run feedback on an available pump restarts the start spacing timer.
                    // It also raises ldy, the highest number of pumps seen running since the last
                    // stop level, so a fall in level does not shed pumps that were needed.
                    if (cpFBS[i] && !Rptp[i])
                    {
                        if (pON[i])
                        {
                            OffTime = DateTime.Now;
                            if (ldy < sumPump)
                            {
                                ldy = sumPump;
                            }
                        }
                    }
                }
                for (int i = 0; i < 4; i++)
                {
                    // Any falling run feedback restarts the 10-second pacing used for the stop
                    // steps.
                    if (!cpFBS[i] && Rptp[i])
                    {
                        DeltaTimer = DateTime.Now;
                    }
                }
                #endregion

                #region level
                if (!Level_EnableON && AnalogEnable && !AnalogFault)
                {
                    // Bands go 600, 500, 400, 300, 200 from high to low. At or above lvrange1
                    // (band 100), holdlevalset is kept, so a level dipping into that band does not
                    // rearm the stop sequence.
                    if (AnalogLevel >= lvrange6)
                    {
                        strt = 600;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange5)
                    {
                        strt = 500;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange4)
                    {
                        strt = 400;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange3)
                    {
                        strt = 300;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange2)
                    {
                        strt = 200;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange1)
                    {
                        strt = 100;
                    }
                    else
                    {
                        strt = 10;
                    }
                }
                else
                {
                    p1 = lvl7;
                    p2 = lvl6;
                    p3 = lvl5;
                    p4 = lvl4;
                    p5 = lvl3;
                    // The two lowest switches are inverted: lvl1 or lvl2 being false means the
                    // level is below the stop point.
                    p6 = !lvl2;
                    p7 = !lvl1;
                    // Below the bottom switch, or between it and the second, the station goes to
                    // the stop band 10.
                    if (p7)
                    {
                        strt = 10;
                    }
                    if (!p7 && p6)
                    {
                        strt = 10;
                    }
                    //lowest level 
                    if (!p7 && !p6 && !p5 && !p4 && !p3 && !p2 && !p1)
                    {
                        strt = 100;
                        holdlevalset = false;
                    }
                    // Rules are checked in order of rising level and the last match wins. With
                    // several upper switches true, the highest one sets the band.
                    if (!p7 && !p6 && p5)
                    {
                        strt = 200;
                        holdlevalset = false;
                    }
                    if (!p7 && !p6 && p4)
                    {
                        strt = 300;
                        holdlevalset = false;
                    }
                    if (!p7 && !p6 && p3)
                    {
                        strt = 400;
                        holdlevalset = false;
                    }
                    if (!p7 && !p6 && p2)
                    {
                        strt = 500;
                        holdlevalset = false;
                    }
                    if (!p7 && !p6 && p1)
                    {
                        strt = 600;
                        holdlevalset = false;
                    }
                }
                switch (strt)     //strt牽扯到後面的auto cmd。
                {
                    case 10:
                        // Entering the stop band once resets the peak count and the pacing timer.
                        // With duty 10, it advances the lead to the next pump, wrapping after 4.
                        if (holdlevalset == false)
                        {
                            ldy = 0;
                            DeltaTimer = DateTime.Now;
                            holdlevalset = true;
                            if (pDUTY == 10)
                            {
                                lastpmprst++;
                                if (lastpmprst > 4)
                                {
                                    lastpmprst = 1;
                                }

                            }
                        }
                        levelrstop = false;
                        if (sumPump > 0)
                        {
                            // In the stop band, running pumps are shed one per 10 seconds, lowest
                            // index first.
                            if (P1P2P3P4[0])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[0] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                            else if (P1P2P3P4[1])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[1] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                            else if (P1P2P3P4[2])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[2] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                            else if (P1P2P3P4[3])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[3] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                        }
                        else
                        {
                            ldy = 0;
                        }
                        break;
                    case 100:
                        // Band 100 only restores the peak count if it dropped. It never starts a
                        // pump from zero.
                        if (ldy > 0 && sumPump < ldy)
                        {
                            levelrstop = true;                         //要開泵浦
                        }
                        break;
                    case 200:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 1)
                        {
                            levelrstop = true;
                        }
                        break;
                    case 300:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                            else if (sumPump < 2 & outputpumpsNo >= 2)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 2 & outputpumpsNo >= 2)
                        {
                            levelrstop = true;
                        }
                        break;
                    case 400:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                            else if (sumPump < 3 & outputpumpsNo >= 3)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 3 & outputpumpsNo >= 3)
                        {
                            levelrstop = true;
                        }
                        break;
                    case 500:
                    case 600:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                            else if (sumPump < 4 & outputpumpsNo >= 4)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 4 & outputpumpsNo >= 4)
                        {
                            levelrstop = true;
                        }
                        break;
                }
                if (levelrstop)
                {
                    bool cmdrun = false;
                    // A new start waits until feedbackDLY milliseconds have passed since the last
                    // rising feedback, so one start is confirmed before the next.
                    if ((DateTime.Now - OffTime).TotalMilliseconds >= feedbackDLY)
                    {
                        // The lead is 0-based. A duty value outside 1 to 4 (other than 10) gives a
                        // lead out of range, and then no pump is started.
                        int lead = (pDUTY == 10 ? lastpmprst : pDUTY) - 1;
                        if (lead >= 0 && lead < 4)
                        {
                            // The backup is the pump just before the lead in rotation. It stands
                            // in when a pump in the first three slots is unavailable and not
                            // running.
                            int backup = (lead + 3) % 4;
                            // The lead and the next two pumps are scanned, then the backup, with
                            // at most one start per cycle.
                            for (int i = 0; i < 3; i++)
                            {
                                int j = (lead + i) % 4;
                                if (!cmdrun)
                                {
                                    if (pON[j] && !cpFBS[j])
                                    {
                                        P1P2P3P4[j] = true;
                                        cmdrun = true;
                                    }
                                    else if (!pON[j] && !cpFBS[j])
                                    {
                                        if (pON[backup] && !cpFBS[backup])
                                        {
                                            P1P2P3P4[backup] = true;
                                            cmdrun = true;
                                        }
                                    }
                                }
                            }
                            // If none of the first three slots could start, the backup is tried
                            // directly.
                            if (!cmdrun && pON[backup] && !cpFBS[backup])
                            {
                                P1P2P3P4[backup] = true;
                                cmdrun = true;
                            }
                        }
                    }
                }
                #endregion
                #region stop
                if (sumPump > 0 && strt > 10)
                {
                    int lead = (pDUTY == 10 ? lastpmprst : pDUTY) - 1;
                    // Pump shedding in a running band waits until the running count equals the
                    // peak and 10 seconds have passed since the last stop. This avoids shedding
                    // while starts are still being confirmed.
                    if (lead >= 0 && lead < 4 && sumPump == ldy && (DateTime.Now - DeltaTimer).TotalSeconds >= 10)
                    {
                        int next = (lead + 1) % 4;
                        int third = (lead + 2) % 4;
                        int last = (lead + 3) % 4;
                        bool leadFree = pON[lead] & !cpFBS[lead];
                        bool nextFree = pON[next] & !cpFBS[next];
                        bool thirdFree = pON[third] & !cpFBS[third];
                        // If the lead is free while one pump runs, every non-lead command is
                        // dropped. The lead is not started here, because the start logic handles
                        // it.
                        if (sumPump == 1 && leadFree)
                        {
                            P1P2P3P4[next] = false;
                            P1P2P3P4[third] = false;
                            P1P2P3P4[last] = false;
                        }
                        // With two running and a preferred pump free, the third is dropped if it
                        // runs, else the last one.
                        if (sumPump == 2 && (leadFree || nextFree))
                        {
                            if (cpFBS[third])
                                P1P2P3P4[third] = false;
                            else
                                P1P2P3P4[last] = false;
                        }
                        if (sumPump == 3 && (leadFree || nextFree || thirdFree))
                        {
                            P1P2P3P4[last] = false;
                        }
                    }
                }
                #endregion
                // Commands for pumps taken out of service are withdrawn one per 10 seconds. The
                // break stops at the first such pump, even before the timer has expired.
                if (strt > 10)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (!pON[i] && P1P2P3P4[i])
                        {
                            if ((DateTime.Now - TmpTimer).TotalSeconds > 10)
                            {
                                P1P2P3P4[i] = false;
                                TmpTimer = DateTime.Now;
                            }
                            break;
                        }
                    }
                }
                // The previous feedback is saved only in auto. When auto returns, edges are
                // compared against the state from before it was left.
                for (int i = 0; i < 4; i++)
                {
                    Rptp[i] = cpFBS[i];
                }

            }
            else
            {

                P1P2P3P4[0] = false;
                P1P2P3P4[1] = false;
                P1P2P3P4[2] = false;
                P1P2P3P4[3] = false;
                // Leaving auto forgets the peak count, so the restart does not try to restore the
                // earlier number of pumps.
                ldy = 0;

            }

            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP1Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[0].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP2Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[1].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP3Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[2].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP4Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[3].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStartDT");
            writer.WriteAttributeString("Value", OffTime.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpState");
            writer.WriteAttributeString("Value", strt.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "DeltaTime2");
            writer.WriteAttributeString("Value", ((DateTime.Now - DeltaTimer).TotalSeconds).ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpCyclicDuty");
            writer.WriteAttributeString("Value", lastpmprst.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "PumpOffTimer");
            writer.WriteAttributeString("Value", TmpTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "PumpStopTimer");
            writer.WriteAttributeString("Value", DeltaTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpOffPumpNum");
            writer.WriteAttributeString("Value", ldy.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "StopLevelDetected");
            writer.WriteAttributeString("Value", holdlevalset.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP1RunStateOld");
            writer.WriteAttributeString("Value", Rptp[0].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP2RunStateOld");
            writer.WriteAttributeString("Value", Rptp[1].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP3RunStateOld");
            writer.WriteAttributeString("Value", Rptp[2].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP4RunStateOld");
            writer.WriteAttributeString("Value", Rptp[3].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpDuty");
            // TmpDuty is written for inspection only; it is not read back.
            writer.WriteAttributeString("Value", pDUTY.ToString());
            writer.WriteEndElement();



            writer.WriteEndElement();
            writer.Close();


            Objo.Add(P1P2P3P4[0]);
            Objo.Add(P1P2P3P4[1]);
            Objo.Add(P1P2P3P4[2]);
            Objo.Add(P1P2P3P4[3]);

        }
        public static void AutoMngV2P2(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            bool pAuto = bool.Parse(Obji[3].ToString());
            int pDUTY = int.Parse(Obji[4].ToString());
            bool Level_EnableON = bool.Parse(Obji[5].ToString());
            bool AnalogEnable = bool.Parse(Obji[6].ToString());
            float AnalogLevel = float.Parse(Obji[7].ToString());
            bool AnalogFault = bool.Parse(Obji[8].ToString());
            bool lvl1 = bool.Parse(Obji[9].ToString());
            bool lvl2 = bool.Parse(Obji[10].ToString());
            bool lvl3 = bool.Parse(Obji[11].ToString());
            bool lvl4 = bool.Parse(Obji[12].ToString());
            bool lvl5 = bool.Parse(Obji[13].ToString());
            bool[] pON = new bool[2];
            bool[] cpFBS = new bool[2];
            for (int i = 0; i < 2; i++)
            {
                pON[i] = bool.Parse(Obji[14 + i].ToString());
            }
            for (int i = 0; i < 2; i++)
            {
                cpFBS[i] = bool.Parse(Obji[16 + i].ToString());
            }
            float mA_2_level = float.Parse(Obji[18].ToString());
            float lvrange1 = float.Parse(Obji[19].ToString());
            float lvrange2 = float.Parse(Obji[20].ToString());
            float lvrange3 = float.Parse(Obji[21].ToString());
            float lvrange4 = float.Parse(Obji[22].ToString());

            int outputpumpsNo = int.Parse(Obji[23].ToString());
            long feedbackDLY = int.Parse(Obji[24].ToString());
            DateTime TmpTimer = DateTime.Now;
            DateTime DeltaTimer = DateTime.Now;
            int ldy = 0;
            bool holdlevalset = false;
            DateTime OffTime = DateTime.Now;
            bool[] P1P2P3P4 = new bool[2];
            bool p1 = false;
            bool p2 = false;
            bool p3 = false;
            bool p4 = false;
            bool p5 = false;

            int strt = 0;
            bool[] Rptp = new bool[2];
            int lastpmprst = 1;
            bool levelrstop = false;
            int sumPump = 0;

            string filePathName = id + "\\AutoMngV2P2" + prjid + "_" + mod_lib_inst;

            if (File.Exists(filePathName))      //有檔案讀出來
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "PumpOffTimer":
                            TmpTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "PumpStopTimer":
                            DeltaTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpP1Cmd":
                            P1P2P3P4[0] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP2Cmd":
                            P1P2P3P4[1] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStartDT":
                            OffTime = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpState":
                            strt = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpCyclicDuty":
                            lastpmprst = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpOffPumpNum":
                            ldy = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "StopLevelDetected":
                            holdlevalset = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP1RunStateOld":
                            Rptp[0] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP2RunStateOld":
                            Rptp[1] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }

            }

            if (pAuto)
            {
                #region pump status update
                for (int i = 0; i < 2; i++)
                {
                    if (cpFBS[i])
                    {
                        sumPump++;
                    }
                }
                for (int i = 0; i < 2; i++)
                {
                    if (cpFBS[i] && !Rptp[i])
                    {
                        if (pON[i])
                        {
                            OffTime = DateTime.Now;
                            if (ldy < sumPump)
                            {
                                ldy = sumPump;
                            }
                        }
                    }
                }
                for (int i = 0; i < 2; i++)
                {
                    if (!cpFBS[i] && Rptp[i])
                    {
                        DeltaTimer = DateTime.Now;
                    }
                }
                #endregion

                #region level
                if (!Level_EnableON && AnalogEnable && !AnalogFault)
                {
                    // With two pumps, bands 300 and 600 both ask for two pumps, and 200 asks for
                    // one.
                    if (AnalogLevel >= lvrange4)
                    {
                        strt = 600;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange3)
                    {
                        strt = 300;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange2)
                    {
                        strt = 200;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange1)
                    {
                        strt = 100;
                    }
                    else
                    {
                        strt = 10;
                    }
                }
                else
                {
                    p1 = lvl5;
                    p2 = lvl4;
                    p3 = lvl3;
                    // As with four pumps, the lowest two switches are inverted stop-level
                    // contacts.
                    p4 = !lvl2;
                    p5 = !lvl1;
                    if (p5)
                    {
                        strt = 10;
                    }
                    if (!p5 && p4)
                    {
                        strt = 10;
                    }
                    if (!p5 && !p4 && !p3 && !p2 && !p1)
                    {
                        strt = 100;
                        holdlevalset = false;
                    }
                    if (!p5 && !p4 && p3)
                    {
                        strt = 200;
                        holdlevalset = false;
                    }
                    if (!p5 && !p4 && p2)
                    {
                        strt = 300;
                        holdlevalset = false;
                    }
                    if (!p5 && !p4 && p1)
                    {
                        strt = 600;
                        holdlevalset = false;
                    }
                }
                switch (strt)     //strt牽扯到後面的auto cmd。
                {
                    case 10:
                        if (holdlevalset == false)
                        {
                            ldy = 0;
                            DeltaTimer = DateTime.Now;
                            holdlevalset = true;
                            if (pDUTY == 10)
                            {
                                lastpmprst++;
                                // Rotation wraps after pump 2.
                                if (lastpmprst > 2)
                                {
                                    lastpmprst = 1;
                                }

                            }
                        }
                        levelrstop = false;
                        if (sumPump > 0)
                        {
                            if (P1P2P3P4[0])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[0] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                            else if (P1P2P3P4[1])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[1] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                        }
                        else
                        {
                            ldy = 0;
                        }
                        break;
                    case 100:
                        if (ldy > 0 && sumPump < ldy)
                        {
                            levelrstop = true;                         //要開泵浦
                        }
                        break;
                    case 200:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 1)
                        {
                            levelrstop = true;
                        }
                        break;
                    case 300:
                    case 600:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                            else if (sumPump < 2 & outputpumpsNo >= 2)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 2 & outputpumpsNo >= 2)
                        {
                            levelrstop = true;
                        }
                        break;
                }
                if (levelrstop)
                {
                    if ((DateTime.Now - OffTime).TotalMilliseconds >= feedbackDLY)
                    {
                        int lead = (pDUTY == 10 ? lastpmprst : pDUTY) - 1;
                        if (lead >= 0 && lead < 2)
                        {
                            // With two pumps, the fallback is simply the other pump. It is used
                            // only when the lead is unavailable and not running.
                            int other = 1 - lead;
                            if (pON[lead] && !cpFBS[lead])
                            {
                                P1P2P3P4[lead] = true;
                            }
                            else if (!pON[lead] && !cpFBS[lead])
                            {
                                if (pON[other] && !cpFBS[other])
                                {
                                    P1P2P3P4[other] = true;
                                }
                            }
                        }
                    }
                }
                #endregion
                #region stop
                if (sumPump > 0 && strt > 10)
                {
                    int lead = (pDUTY == 10 ? lastpmprst : pDUTY) - 1;
                    // With two pumps, shedding happens only when one pump runs, the lead is free,
                    // and 10 seconds have passed. The non-lead command is then dropped.
                    if (lead >= 0 && lead < 2 && sumPump == ldy && sumPump == 1 && pON[lead] & !cpFBS[lead])
                    {
                        if ((DateTime.Now - DeltaTimer).TotalSeconds >= 10)
                        {
                            P1P2P3P4[1 - lead] = false;
                        }
                    }
                }
                #endregion
                if (strt > 10)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        if (!pON[i] && P1P2P3P4[i])
                        {
                            if ((DateTime.Now - TmpTimer).TotalSeconds > 10)
                            {
                                P1P2P3P4[i] = false;
                                TmpTimer = DateTime.Now;
                            }
                            break;
                        }
                    }
                }
                Rptp[0] = cpFBS[0];
                Rptp[1] = cpFBS[1];
            }
            else
            {
                P1P2P3P4[0] = false;
                P1P2P3P4[1] = false;
                ldy = 0;
            }




            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP1Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[0].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP2Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[1].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStartDT");
            writer.WriteAttributeString("Value", OffTime.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpState");
            writer.WriteAttributeString("Value", strt.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "DeltaTime2");
            writer.WriteAttributeString("Value", ((DateTime.Now - DeltaTimer).TotalSeconds).ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpCyclicDuty");
            writer.WriteAttributeString("Value", lastpmprst.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "PumpOffTimer");
            writer.WriteAttributeString("Value", TmpTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "PumpStopTimer");
            writer.WriteAttributeString("Value", DeltaTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpOffPumpNum");
            writer.WriteAttributeString("Value", ldy.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "StopLevelDetected");
            writer.WriteAttributeString("Value", holdlevalset.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP1RunStateOld");
            writer.WriteAttributeString("Value", Rptp[0].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP2RunStateOld");
            writer.WriteAttributeString("Value", Rptp[1].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpDuty");
            writer.WriteAttributeString("Value", pDUTY.ToString());
            writer.WriteEndElement();



            writer.WriteEndElement();
            writer.Close();


            Objo.Add(P1P2P3P4[0]);
            Objo.Add(P1P2P3P4[1]);

        }
        public static void AutoMngV2P3(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            bool pAuto = bool.Parse(Obji[3].ToString());
            int pDUTY = int.Parse(Obji[4].ToString());
            bool Level_EnableON = bool.Parse(Obji[5].ToString());
            bool AnalogEnable = bool.Parse(Obji[6].ToString());
            float AnalogLevel = float.Parse(Obji[7].ToString());
            bool AnalogFault = bool.Parse(Obji[8].ToString());
            bool lvl1 = bool.Parse(Obji[9].ToString());
            bool lvl2 = bool.Parse(Obji[10].ToString());
            bool lvl3 = bool.Parse(Obji[11].ToString());
            bool lvl4 = bool.Parse(Obji[12].ToString());
            bool lvl5 = bool.Parse(Obji[13].ToString());
            bool lvl6 = bool.Parse(Obji[14].ToString());
            bool[] pON = new bool[3];
            bool[] cpFBS = new bool[3];
            for (int i = 0; i < 3; i++)
            {
                pON[i] = bool.Parse(Obji[15 + i].ToString());
            }
            for (int i = 0; i < 3; i++)
            {
                cpFBS[i] = bool.Parse(Obji[18 + i].ToString());
            }
            float mA_2_level = float.Parse(Obji[21].ToString());
            float lvrange1 = float.Parse(Obji[22].ToString());
            float lvrange2 = float.Parse(Obji[23].ToString());
            float lvrange3 = float.Parse(Obji[24].ToString());
            float lvrange4 = float.Parse(Obji[25].ToString());
            float lvrange5 = float.Parse(Obji[26].ToString());
            int outputpumpsNo = int.Parse(Obji[27].ToString());
            long feedbackDLY = int.Parse(Obji[28].ToString());
            DateTime TmpTimer = DateTime.Now;
            DateTime DeltaTimer = DateTime.Now;
            int ldy = 0;
            bool holdlevalset = false;
            DateTime OffTime = DateTime.Now;
            bool[] P1P2P3P4 = new bool[3];
            bool p1 = false;
            bool p2 = false;
            bool p3 = false;
            bool p4 = false;
            bool p5 = false;
            bool p6 = false;

            int strt = 0;
            bool[] Rptp = new bool[3];
            int lastpmprst = 1;
            bool levelrstop = false;
            int sumPump = 0;
            string filePathName = id + "\\AutoMngV2P3" + prjid + "_" + mod_lib_inst;

            if (File.Exists(filePathName))      //有檔案讀出來
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "PumpOffTimer":
                            TmpTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "PumpStopTimer":
                            DeltaTimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpP1Cmd":
                            P1P2P3P4[0] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP2Cmd":
                            P1P2P3P4[1] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP3Cmd":
                            P1P2P3P4[2] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStartDT":
                            OffTime = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpState":
                            strt = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpCyclicDuty":
                            lastpmprst = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpOffPumpNum":
                            ldy = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "StopLevelDetected":
                            holdlevalset = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP1RunStateOld":
                            Rptp[0] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP2RunStateOld":
                            Rptp[1] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpP3RunStateOld":
                            Rptp[2] = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                    }
                }

            }

            if (pAuto)
            {
                #region pump status update
                for (int i = 0; i < 3; i++)
                {
                    if (cpFBS[i])
                    {
                        sumPump++;
                    }
                }
                for (int i = 0; i < 3; i++)
                {
                    if (cpFBS[i] && !Rptp[i])
                    {
                        if (pON[i])
                        {
                            OffTime = DateTime.Now;
                            if (ldy < sumPump)
                            {
                                ldy = sumPump;
                            }
                        }
                    }
                }
                for (int i = 0; i < 3; i++)
                {
                    if (!cpFBS[i] && Rptp[i])
                    {
                        DeltaTimer = DateTime.Now;
                    }
                }
                #endregion


                #region level
                if (!Level_EnableON && AnalogEnable && !AnalogFault)
                {
                    if (AnalogLevel >= lvrange5)
                    {
                        strt = 600;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange4)
                    {
                        strt = 400;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange3)
                    {
                        strt = 300;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange2)
                    {
                        strt = 200;
                        holdlevalset = false;
                    }
                    else if (AnalogLevel >= lvrange1)
                    {
                        strt = 100;
                    }
                    else
                    {
                        strt = 10;
                    }
                }
                else
                {
                    p1 = lvl6;
                    p2 = lvl5;
                    p3 = lvl4;
                    p4 = lvl3;
                    p5 = !lvl2;
                    p6 = !lvl1;
                    if (p6)
                    {
                        strt = 10;
                    }
                    if (!p6 && p5)
                    {
                        strt = 10;
                    }
                    //lowest level 
                    if (!p6 && !p5 && !p4 && !p3 && !p2 && !p1)
                    {
                        strt = 100;
                        holdlevalset = false;
                    }
                    if (!p6 && !p5 && p4)
                    {
                        strt = 200;
                        holdlevalset = false;
                    }
                    if (!p6 && !p5 && p3)
                    {
                        strt = 300;
                        holdlevalset = false;
                    }
                    if (!p6 && !p5 && p2)
                    {
                        strt = 400;
                        holdlevalset = false;
                    }
                    if (!p6 && !p5 && p1)
                    {
                        strt = 600;
                        holdlevalset = false;
                    }
                }
                switch (strt)     //strt牽扯到後面的auto cmd。
                {
                    case 10:
                        if (holdlevalset == false)
                        {
                            ldy = 0;
                            DeltaTimer = DateTime.Now;
                            holdlevalset = true;
                            if (pDUTY == 10)
                            {
                                lastpmprst++;
                                // Rotation wraps after pump 3.
                                if (lastpmprst > 3)
                                {
                                    lastpmprst = 1;
                                }

                            }
                        }
                        levelrstop = false;
                        if (sumPump > 0)
                        {
                            if (P1P2P3P4[0])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[0] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                            else if (P1P2P3P4[1])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[1] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                            else if (P1P2P3P4[2])
                            {
                                if ((DateTime.Now - DeltaTimer).TotalSeconds > 10)
                                {
                                    P1P2P3P4[2] = false;
                                    DeltaTimer = DateTime.Now;
                                }
                            }
                        }
                        else
                        {
                            ldy = 0;
                        }
                        break;
                    case 100:
                        if (ldy > 0 && sumPump < ldy)
                        {
                            levelrstop = true;                         //要開泵浦
                        }
                        break;
                    case 200:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 1)
                        {
                            levelrstop = true;
                        }
                        break;
                    case 300:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                            else if (sumPump < 2 & outputpumpsNo >= 2)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 2 & outputpumpsNo >= 2)
                        {
                            levelrstop = true;
                        }
                        break;
                    case 400:
                    case 600:
                        if (ldy > 0)
                        {
                            if (sumPump < ldy)
                            {
                                levelrstop = true;
                            }
                            else if (sumPump < 3 & outputpumpsNo >= 3)
                            {
                                levelrstop = true;
                            }
                        }
                        else if (sumPump < 3 & outputpumpsNo >= 3)
                        {
                            levelrstop = true;
                        }
                        break;
                }
                if (levelrstop)
                {
                    bool cmdrun = false;
                    if ((DateTime.Now - OffTime).TotalMilliseconds >= feedbackDLY)
                    {
                        int lead = (pDUTY == 10 ? lastpmprst : pDUTY) - 1;
                        if (lead >= 0 && lead < 3)
                        {
                            // The backup is the pump before the lead in rotation.
                            int backup = (lead + 2) % 3;
                            for (int i = 0; i < 2; i++)
                            {
                                int j = (lead + i) % 3;
                                if (!cmdrun)
                                {
                                    if (pON[j] && !cpFBS[j])
                                    {
                                        P1P2P3P4[j] = true;
                                        cmdrun = true;
                                    }
                                    else if (!pON[j] && !cpFBS[j])
                                    {
                                        if (pON[backup] && !cpFBS[backup])
                                        {
                                            P1P2P3P4[backup] = true;
                                            cmdrun = true;
                                        }
                                    }
                                }
                            }
                            // If neither of the first two slots could start, the backup is tried
                            // directly.
                            if (!cmdrun && pON[backup] && !cpFBS[backup])
                            {
                                P1P2P3P4[backup] = true;
                                cmdrun = true;
                            }
                        }
                    }
                }
                #endregion
                #region stop
                if (sumPump > 0 && strt > 10)
                {
                    int lead = (pDUTY == 10 ? lastpmprst : pDUTY) - 1;
                    if (lead >= 0 && lead < 3 && sumPump == ldy && (DateTime.Now - DeltaTimer).TotalSeconds >= 10)
                    {
                        int next = (lead + 1) % 3;
                        int last = (lead + 2) % 3;
                        bool leadFree = pON[lead] & !cpFBS[lead];
                        bool nextFree = pON[next] & !cpFBS[next];
                        if (sumPump == 1 && leadFree)
                        {
                            P1P2P3P4[next] = false;
                            P1P2P3P4[last] = false;
                        }
                        // With two running, the last pump is dropped only if it is actually
                        // running.
                        if (sumPump == 2 && (leadFree || nextFree) && cpFBS[last])
                        {
                            P1P2P3P4[last] = false;
                        }
                    }
                }
                #endregion
                if (strt > 10)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (!pON[i] && P1P2P3P4[i])
                        {
                            if ((DateTime.Now - TmpTimer).TotalSeconds > 10)
                            {
                                P1P2P3P4[i] = false;
                                TmpTimer = DateTime.Now;
                            }
                            break;
                        }
                    }
                }
                Rptp[0] = cpFBS[0];
                Rptp[1] = cpFBS[1];
                Rptp[2] = cpFBS[2];
            }
            else
            {
                P1P2P3P4[0] = false;
                P1P2P3P4[1] = false;
                P1P2P3P4[2] = false;
                ldy = 0;
            }




            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP1Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[0].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP2Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[1].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP3Cmd");
            writer.WriteAttributeString("Value", P1P2P3P4[2].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStartDT");
            writer.WriteAttributeString("Value", OffTime.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpState");
            writer.WriteAttributeString("Value", strt.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "DeltaTime2");
            writer.WriteAttributeString("Value", ((DateTime.Now - DeltaTimer).TotalSeconds).ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpCyclicDuty");
            writer.WriteAttributeString("Value", lastpmprst.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "PumpOffTimer");
            writer.WriteAttributeString("Value", TmpTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "PumpStopTimer");
            writer.WriteAttributeString("Value", DeltaTimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpOffPumpNum");
            writer.WriteAttributeString("Value", ldy.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "StopLevelDetected");
            writer.WriteAttributeString("Value", holdlevalset.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP1RunStateOld");
            writer.WriteAttributeString("Value", Rptp[0].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP2RunStateOld");
            writer.WriteAttributeString("Value", Rptp[1].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpP3RunStateOld");
            writer.WriteAttributeString("Value", Rptp[2].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpDuty");
            writer.WriteAttributeString("Value", pDUTY.ToString());
            writer.WriteEndElement();



            writer.WriteEndElement();
            writer.Close();


            Objo.Add(P1P2P3P4[0]);
            Objo.Add(P1P2P3P4[1]);
            Objo.Add(P1P2P3P4[2]);

        }
        public static void UnPack16(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            UInt16 data = UInt16.Parse(Obji[3].ToString());

            for (int n = 0; n < 16; n++)
            {
                // Bit n of the word becomes output n, least significant bit first. The input must
                // fit in 0 to 65535, or UInt16.Parse throws.
                Objo.Add((data & (1 << n)) != 0);
            }
        }
        public static void Pack16(List<object> Obji, ref List<object> Objo)
        {

            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();

            int data = 0;
            for (int o = 0; o < 16; o++)
            {
                // Input 3 + o sets bit o. For example, only inputs 3 and 5 true gives 1 + 4 = 5.
                // The result ranges from 0 to 65535.
                if (bool.Parse(Obji[3 + o].ToString()))
                    data += (int)Math.Pow(2, o);
            }

            Objo.Add(data);
        }
        public static void DMDrive2(List<object> Obji, ref List<object> Objo)
        {
            string id = Obji[0].ToString();
            string prjid = Obji[1].ToString();
            string mod_lib_inst = Obji[2].ToString();
            bool enable = bool.Parse(Obji[3].ToString());
            bool drive_enable = bool.Parse(Obji[4].ToString());
            bool maual = bool.Parse(Obji[5].ToString());
            bool Astart = bool.Parse(Obji[6].ToString());
            bool AStop = bool.Parse(Obji[7].ToString());
            bool Hstart = bool.Parse(Obji[8].ToString());
            bool HStop = bool.Parse(Obji[9].ToString());
            bool cmd1 = bool.Parse(Obji[10].ToString());
            // Output 0 and 1 of each function block are read by position, so the order of the
            // inputs must match the caller's.
            bool cmd2 = bool.Parse(Obji[11].ToString());
            bool mfb = bool.Parse(Obji[12].ToString());
            bool mfb2 = bool.Parse(Obji[13].ToString());
            bool fball = bool.Parse(Obji[14].ToString());
            bool clear = bool.Parse(Obji[15].ToString());
            long timer = long.Parse(Obji[16].ToString());

            bool Cmd1 = false;
            bool Cmd2 = false;
            bool StartAlm = false;
            bool StopAlm = false;

            int state = 0;
            DateTime sstimer = DateTime.Now;

            bool ResetOld = false;
            bool AStartOld = false;
            bool AStopOld = false;
            bool HStartOld = false;
            bool HStopOld = false;


            //********Reading old **********//*********//
            string filePathName = id + "\\DM_Drive2_" + prjid + "_" + mod_lib_inst;
            if (File.Exists(filePathName))      //有檔案讀出來
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePathName);
                XmlNodeList xNodes = xDoc.GetElementsByTagName("Tag");
                foreach (XmlNode xNode in xNodes)           //一個一個找
                {
                    switch (xNode.Attributes["Name"].InnerText)
                    {
                        case "TmpResetOld":
                            ResetOld = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpAStartOld":
                            AStartOld = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpAStopOld":
                            AStopOld = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpHStartOld":
                            HStartOld = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpHStopOld":
                            HStopOld = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpCMD1":
                            Cmd1 = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpCMD2":
                            Cmd2 = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStartAlm":
                            StartAlm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpStopAlm":
                            StopAlm = bool.Parse(xNode.Attributes["Value"].InnerText);
                            break;
                        case "StartStopDT":
                            sstimer = DateTime.FromFileTime(long.Parse(xNode.Attributes["Value"].InnerText));
                            break;
                        case "TmpState":
                            state = int.Parse(xNode.Attributes["Value"].InnerText);
                            break;

                    }
                }
            }
            //********Reading end**********//*********//
            if (enable)
            {
                if (drive_enable)
                {
                    // The maual flag selects the A start/stop pair, and otherwise the H pair. Both
                    // act only on rising edges.
                    if (maual)
                    {
                        // A start is refused while mfb is true, and mfb also ends a start in the
                        // alarm state below.
                        if (Astart && !AStartOld && !mfb)
                        {
                            state = 1;
                            sstimer = DateTime.Now;
                        }
                        else if (AStop && !AStopOld)
                        {
                            state = 10;
                            sstimer = DateTime.Now;
                        }

                    }
                    else
                    {
                        if (Hstart && !HStartOld && !mfb)
                        {
                            state = 1;
                            sstimer = DateTime.Now;
                        }
                        else if (HStop && !HStopOld)
                        {
                            state = 10;
                            sstimer = DateTime.Now;
                        }
                    }
                    // A rising clear returns to idle, which also drops both commands and both
                    // alarms in case 0.
                    if (clear && !ResetOld)
                    {
                        state = 0;
                    }
                }
                else
                {
                    // Disabling either enable input forces idle each cycle, so no sequence
                    // survives a disable.
                    state = 0;
                }
            }
            else
            {
                state = 0;

            }
            switch (state)
            {
                case 0:
                    Cmd1 = false;
                    Cmd2 = false;
                    StartAlm = false;
                    StopAlm = false;
                    break;
                // The start command is issued for one cycle before supervision begins in state 2.
                case 1:
                    Cmd1 = true;
                    Cmd2 = false;

                    state = 2;
                    break; ;
                case 2:
                    TimeSpan sp = DateTime.Now - sstimer;
                    // After timer milliseconds, mfb2 confirms the start. Otherwise the start alarm
                    // latches in state 100.
                    if (sp.TotalMilliseconds >= timer)
                    {
                        if (mfb2)
                        {
                            StartAlm = false;
                            StopAlm = false;
                            state = 3;
                        }
                        else
                        {
                            StartAlm = true;
                            StopAlm = false;
                            state = 100;
                        }
                    }
                    else if (mfb)
                    {
                        StartAlm = true;
                        StopAlm = false;
                        state = 100;
                    }
                    else if (mfb2)
                    {
                        StartAlm = false;
                        StopAlm = false;
                        state = 3;
                    }
                    break;
                case 3:
                    Cmd1 = true;
                    Cmd2 = false;
                    state = 3;
                    // While running, mfb moves the drive to the alarm state, dropping both
                    // commands.
                    if (mfb)
                    {
                        state = 100;
                    }


                    break;
                //*****stop*****//
                case 10:
                    Cmd1 = false;
                    Cmd2 = true;
                    state = 11;
                    break;
                case 11:
                    // The stop is confirmed by fball within timer milliseconds, and mfb during the
                    // stop latches the stop alarm.
                    if ((DateTime.Now - sstimer).TotalMilliseconds >= timer)
                    {
                        if (fball)
                        {
                            StartAlm = false;
                            StopAlm = false;
                            state = 12;
                        }
                        else
                        {
                            StartAlm = false;
                            StopAlm = true;
                            state = 100;
                        }
                    }
                    else if (mfb)
                    {
                        StartAlm = false;
                        StopAlm = true;
                        state = 100;
                    }
                    else if (fball)
                    {
                        StartAlm = false;
                        StopAlm = false;
                        state = 12;
                    }
                    break;
                case 12:
                    Cmd1 = false;
                    Cmd2 = true;
                    if (mfb)
                    {
                        state = 100;
                    }
                    else
                    {
                        state = 12;
                    }
                    break;
                //***********alarm************//
                case 100:
                    // State 100 holds both commands off until clear or a disable. A start or stop
                    // edge can still replace it with 1 or 10.
                    Cmd1 = false;
                    Cmd2 = false;
                    state = 100;
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;







            }

            // The inputs are stored after the state step, which gives edge detection on the next
            // cycle.
            AStartOld = Astart;
            AStopOld = AStop;
            HStartOld = Hstart;
            HStopOld = HStop;
            ResetOld = clear;

            

            FileStream fs = new FileStream(filePathName, FileMode.Create);     //設定存取方式
            XmlTextWriter writer = new XmlTextWriter(fs, null);     //透過XmlTextWriter把XML文件寫到檔案系統
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartDocument();
            writer.WriteStartElement("StaticData");
            //第一個Node-Row1
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpResetOld");
            writer.WriteAttributeString("Value", ResetOld.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpAStartOld");
            writer.WriteAttributeString("Value", AStartOld.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpAStopOld");
            writer.WriteAttributeString("Value", AStopOld.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpHStartOld");
            writer.WriteAttributeString("Value", HStartOld.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpHStopOld");
            writer.WriteAttributeString("Value", HStopOld.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpCMD1");
            writer.WriteAttributeString("Value", Cmd1.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpCMD2");
            writer.WriteAttributeString("Value", Cmd2.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStartAlm");
            writer.WriteAttributeString("Value", StartAlm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpStopAlm");
            writer.WriteAttributeString("Value", StopAlm.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "StartStopDT");
            writer.WriteAttributeString("Value", sstimer.ToFileTime().ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Name", "TmpState");
            writer.WriteAttributeString("Value", state.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();
            Objo.Add(Cmd1);
            Objo.Add(Cmd2);
            Objo.Add(StartAlm); 
            Objo.Add(StopAlm);
            Objo.Add(state);

        }
    }
}
