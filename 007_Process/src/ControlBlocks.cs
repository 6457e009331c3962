/*
 * Implements a set of control blocks that a caller runs once per scan: analog and digital alarms,
 * PID, integral, derivative, scaling, filtering, drive start/stop supervision, watchdogs, run-time
 * counting, hourly averaging, number-format conversion and a two-unit station controller. Each
 * block is a static method that reads its inputs by position from Obji and appends its outputs by
 * position to Objo, so the caller must read results in the order the method adds them. Stateful
 * blocks use Obji[0] as a folder and Obji[1] and Obji[2] as group and block names to build one XML
 * file per block instance. They read that file at the start of a call, compute, and rewrite the
 * whole file before returning. Because state lives only in those files, timers compare
 * DateTime.Now with saved timestamps, and edge detection compares each input with its value saved
 * on the previous call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace Process
{
    /// <summary>
    /// All members are static, so instances of this class carry no data. Block state is keyed only
    /// by folder, group and block name, so two calls that pass the same three names read and
    /// overwrite one shared file.
    /// </summary>
    public class ControlBlocks : MarshalByRefObject
    {
        /// <summary>
        /// Analog limit alarm with four levels. HH and LL set as soon as the signal reaches their
        /// limits, while H and L set only after the signal has stayed strictly beyond HSP or LSP
        /// for at least Obji[10] milliseconds. State 0 is idle, 100 is a high excursion being
        /// timed, 200 is a low one, and 500 means the delayed alarm has fired. The flags latch
        /// until the block is disabled or a reset edge arrives with the signal back inside the
        /// hysteresis band. Outputs are HH, H, L and LL, in that order.
        /// </summary>
        public static void AAlarm(List<object> Obji, ref List<object> Objo)
        {
            // Obji[0] to Obji[2] only name the state files. The remaining inputs go through
            // bool.Parse, float.Parse and long.Parse, which throw on text they cannot read, so a
            // malformed input ends the call before any file is read or written.
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            // When Obji[3] is false the limit checks are skipped and all four flags are cleared,
            // but reset handling and the settings save below still run.
            bool TmpFBEn = bool.Parse(Obji[3].ToString());
            float TmpSignalIn = float.Parse(Obji[4].ToString());
            float TmpSettingHHSPIn = float.Parse(Obji[5].ToString());
            float TmpSettingHSPIn = float.Parse(Obji[6].ToString());
            float TmpSettingLSPIn = float.Parse(Obji[7].ToString());
            float TmpSettingLLSPIn = float.Parse(Obji[8].ToString());
            float TmpHysIn = float.Parse(Obji[9].ToString());
            // The delay is compared with TotalMilliseconds below, so it is in milliseconds; 5000
            // means five seconds.
            long TmpDelayIn = long.Parse(Obji[10].ToString());
            bool TmpResetIn = bool.Parse(Obji[11].ToString());
            // These defaults apply when neither file exists: state 0, all flags clear, and every
            // Old setting 0. As a result, any non-zero setting counts as changed on that first
            // call and causes the settings file to be written.
            int TmpState = 0;
            bool TmpHHAlmIn = false;
            bool TmpHAlmIn = false;
            bool TmpLAlmIn = false;
            bool TmpLLAlmIn = false;
            // The timer marks when the current excursion began. It restarts only on entry into
            // state 100 or 200 and when the signal falls back from them to state 0.
            DateTime TmpDelayDT = DateTime.Now;
            float TmpHHSPOld = 0;
            float TmpHSPOld = 0;
            float TmpLSPOld = 0;
            float TmpLLSPOld = 0;
            float TmpHysOld = 0;
            long TmpDelayOld = 0;
            bool TmpResetOld = false;
            bool flg = false;
            //Read Data in PS Directory
            String FileName = PFName + "\\AAlarm_" + PGName + "_" + FBName;
            // A second file with the same name pattern under a fixed directory holds only the six
            // settings. It is read only when the per-instance file is missing, and it is rewritten
            // whenever a setting input differs from its saved Old value.
            String FileNameC = "C:\\TELRAFEN\\SRAM\\AAlarm_" + PGName + "_" + FBName;
            // The per-instance file takes precedence. When it exists, the settings file is not
            // read and the setting inputs from Obji are used as given.
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                // With XmlResolver set to null, the loader does not fetch external resources such
                // as a referenced DTD. Every reader in this class does the same.
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                // Every element named Tag is visited: its Name attribute selects the variable and
                // its Value attribute holds the text. Unknown names are ignored, and a repeated
                // name keeps the last value read. A Tag without a Name attribute makes the
                // attribute indexer return null, and reading InnerText then throws.
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "State":
                            TmpState = int.Parse(node.Attributes["Value"].InnerText);
                            break;

                        case "TmpDelayDT":
                            // Timestamps are stored as Windows file times and converted back to
                            // local time here, so a running timer carries over between calls and
                            // across restarts of the process.
                            TmpDelayDT = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "TmpHHSPOld":
                            TmpHHSPOld = float.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpHSPOld":
                            TmpHSPOld = float.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpLSPOld":
                            TmpLSPOld = float.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpLLSPOld":
                            TmpLLSPOld = float.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpHysOld":
                            TmpHysOld = float.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpDelayOld":
                            TmpDelayOld = long.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpResetOld":
                            TmpResetOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpHHAlm":
                            TmpHHAlmIn = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpHAlm":
                            TmpHAlmIn = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpLAlm":
                            TmpLAlmIn = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpLLAlm":
                            TmpLLAlmIn = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            else if (File.Exists(FileNameC))
            {
                //read data from C:
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileNameC);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        // Settings loaded here overwrite the values just parsed from Obji and also
                        // set the matching Old values. On this one call no change is detected for
                        // them, and the saved settings, not the inputs, drive the alarm logic.
                        // From the next call on, the per-instance file exists and the Obji
                        // settings apply again.
                        case "TmpDelay":
                            TmpDelayIn = long.Parse(node.Attributes["Value"].InnerText);
                            TmpDelayOld = TmpDelayIn;
                            break;
                        case "TmpHys":
                            TmpHysIn = float.Parse(node.Attributes["Value"].InnerText);
                            TmpHysOld = TmpHysIn;
                            break;
                        case "TmpHHSP":
                            TmpSettingHHSPIn = float.Parse(node.Attributes["Value"].InnerText);
                            TmpHHSPOld = TmpSettingHHSPIn;
                            break;
                        case "TmpHSP":
                            TmpSettingHSPIn = float.Parse(node.Attributes["Value"].InnerText);
                            TmpHSPOld = TmpSettingHSPIn;
                            break;
                        case "TmpLLSP":
                            TmpSettingLLSPIn = float.Parse(node.Attributes["Value"].InnerText);
                            TmpLLSPOld = TmpSettingLLSPIn;
                            break;
                        case "TmpLSP":
                            TmpSettingLSPIn = float.Parse(node.Attributes["Value"].InnerText);
                            TmpLSPOld = TmpSettingLSPIn;
                            break;
                    }
                }
            }
            // While enabled, the limit checks run before the state switch, so a state set by them
            // is acted on in the same call.
            if (TmpFBEn)
            {
                // Entering state 100 restarts the timer, and the state != 100 test keeps it
                // running while the excursion lasts. A latched 500 is not 100, so if the signal is
                // still high it moves back to 100 with a fresh timer. The H flag stays set because
                // nothing in that path clears it.
                if ((TmpSignalIn >= TmpSettingHSPIn) && (TmpState != 100))
                {
                    TmpDelayDT = DateTime.Now;
                    TmpState = 100;
                }
                // HH needs no delay. It also forces state 100 without touching the timer; when
                // HHSP is above HSP, the HSP test above has already started the timer as the
                // signal rose.
                if (TmpSignalIn >= TmpSettingHHSPIn)
                {
                    TmpHHAlmIn = true;
                    TmpState = 100;
                }
                // This mirrors the high side for state 200. These tests run after the high ones,
                // so if a high and a low limit are both met in one call, the low side decides the
                // state.
                if ((TmpSignalIn <= TmpSettingLSPIn) && (TmpState != 200))
                {
                    TmpDelayDT = DateTime.Now;
                    TmpState = 200;
                }
                if (TmpSignalIn <= TmpSettingLLSPIn)
                {
                    TmpLLAlmIn = true;
                    TmpState = 200;
                }
                // Example for state 100 with HSP 80 and a delay of 5000: the signal reaches 85 at
                // t = 0, so the state becomes 100 and the timer starts. Calls at 2 s and 4 s keep
                // waiting, and the first call at or after 5 s sets H and moves to 500. A drop to
                // 80 or below before then returns to 0 with no alarm.
                switch (TmpState)
                {
                    case 100:
                        // The test is strictly greater. A signal exactly equal to HSP enters 100
                        // above and then leaves to 0 here in the same call, so it never times out
                        // into an H alarm. States 0 and 500 have no case and leave the flags as
                        // they are.
                        if (TmpSignalIn > TmpSettingHSPIn)
                        {
                            TmpState = 100;
                            if ((DateTime.Now - TmpDelayDT).TotalMilliseconds >= TmpDelayIn)
                            {
                                TmpHAlmIn = true;
                                TmpState = 500;
                            }
                        }
                        else
                        {
                            TmpDelayDT = DateTime.Now;
                            TmpState = 0;
                        }
                        break;
                    case 200:
                        // The low side follows the same rule: only a signal strictly below LSP
                        // keeps timing, and equality resets to 0.
                        if (TmpSignalIn < TmpSettingLSPIn)
                        {
                            TmpState = 200;
                            if ((DateTime.Now - TmpDelayDT).TotalMilliseconds >= TmpDelayIn)
                            {
                                TmpLAlmIn = true;
                                TmpState = 500;
                            }
                        }
                        else
                        {
                            TmpDelayDT = DateTime.Now;
                            TmpState = 0;
                        }
                        break;
                }
            }
            else
            {
                // Disabling clears the four flags but keeps TmpState and the timer, which are
                // saved unchanged.
                TmpHHAlmIn = false;
                TmpHAlmIn = false;
                TmpLAlmIn = false;
                TmpLLAlmIn = false;
            }
            //Alarm Reset when signal is between Setting Limit
            if (TmpResetIn && !TmpResetOld)
            {
                // Reset acts on the rising edge of Obji[11], and it runs even while the block is
                // disabled. H and L clear only if the signal is inside the band narrowed by the
                // hysteresis on both sides. For LSP 20, HSP 80 and Hys 2 that band is 22 to 78, so
                // a reset at 79 leaves both flags and the state as they were.
                if ((TmpSignalIn >= TmpSettingLSPIn + TmpHysIn) && (TmpSignalIn <= TmpSettingHSPIn - TmpHysIn))
                {
                    TmpLAlmIn = false;
                    TmpHAlmIn = false;
                    TmpState = 0;
                }
                // HH and LL clear independently of the band, each only once the signal is back
                // past its own limit by the hysteresis. For HHSP 90 and Hys 2, the signal must be
                // below 88.
                if (TmpSignalIn < TmpSettingHHSPIn - TmpHysIn)
                {
                    TmpHHAlmIn = false;
                }
                if (TmpSignalIn > TmpSettingLLSPIn + TmpHysIn)
                {
                    TmpLLAlmIn = false;
                }
            }
            //Save settings when Setting Limit changes
            if (TmpHHSPOld != TmpSettingHHSPIn)
            {
                // Any difference between a setting input and its saved Old value raises flg, which
                // causes one rewrite of the settings file. Floats are compared exactly, so even a
                // change in the last digit counts.
                flg = true;
            }
            if (TmpHSPOld != TmpSettingHSPIn)
            {
                flg = true;
            }
            if (TmpLSPOld != TmpSettingLSPIn)
            {
                flg = true;
            }
            if (TmpLLSPOld != TmpSettingLLSPIn)
            {
                flg = true;
            }
            if (TmpDelayOld != TmpDelayIn)
            {
                flg = true;
            }
            if (TmpHysOld != TmpHysIn)
            {
                flg = true;
            }
            if (flg)
            {
                // FileMode.Create creates or truncates the settings file and throws if the fixed
                // directory does not exist. Only the six settings are written, under the names the
                // fallback reader above recognises.
                FileStream file_Setting_C = new FileStream(FileNameC, FileMode.Create);
                XmlTextWriter xmltw_Setting_C = new XmlTextWriter(file_Setting_C, null);
                xmltw_Setting_C.Formatting = Formatting.Indented;
                xmltw_Setting_C.Indentation = 5;
                xmltw_Setting_C.WriteStartDocument();
                xmltw_Setting_C.WriteStartElement("StaticData");
                xmltw_Setting_C.WriteStartElement("Tag");
                xmltw_Setting_C.WriteAttributeString("Name", "TmpHHSP");
                // Numbers are written with ToString and read back with Parse, both under the
                // current culture. A file is therefore read correctly only under a culture with
                // the same number format.
                xmltw_Setting_C.WriteAttributeString("Value", TmpSettingHHSPIn.ToString());
                xmltw_Setting_C.WriteEndElement();
                xmltw_Setting_C.WriteStartElement("Tag");
                xmltw_Setting_C.WriteAttributeString("Name", "TmpHSP");
                xmltw_Setting_C.WriteAttributeString("Value", TmpSettingHSPIn.ToString());
                xmltw_Setting_C.WriteEndElement();
                xmltw_Setting_C.WriteStartElement("Tag");
                xmltw_Setting_C.WriteAttributeString("Name", "TmpLSP");
                xmltw_Setting_C.WriteAttributeString("Value", TmpSettingLSPIn.ToString());
                xmltw_Setting_C.WriteEndElement();
                xmltw_Setting_C.WriteStartElement("Tag");
                xmltw_Setting_C.WriteAttributeString("Name", "TmpLLSP");
                xmltw_Setting_C.WriteAttributeString("Value", TmpSettingLLSPIn.ToString());
                xmltw_Setting_C.WriteEndElement();
                xmltw_Setting_C.WriteStartElement("Tag");
                xmltw_Setting_C.WriteAttributeString("Name", "TmpDelay");
                xmltw_Setting_C.WriteAttributeString("Value", TmpDelayIn.ToString());
                xmltw_Setting_C.WriteEndElement();
                xmltw_Setting_C.WriteStartElement("Tag");
                xmltw_Setting_C.WriteAttributeString("Name", "TmpHys");
                xmltw_Setting_C.WriteAttributeString("Value", TmpHysIn.ToString());
                xmltw_Setting_C.WriteEndElement();
                xmltw_Setting_C.WriteEndElement();
                xmltw_Setting_C.Close();
            }
            // The Old values come from the settings actually used in this call and are saved in
            // the per-instance file. The next call detects a change only if Obji brings a
            // different setting.
            TmpHHSPOld = TmpSettingHHSPIn;
            TmpHSPOld = TmpSettingHSPIn;
            TmpLSPOld = TmpSettingLSPIn;
            TmpLLSPOld = TmpSettingLLSPIn;
            TmpHysOld = TmpHysIn;
            TmpDelayOld = TmpDelayIn;
            // Saving the reset input means the next call sees a rising edge only after the input
            // has been false in between.
            TmpResetOld = TmpResetIn;

            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            // The whole per-instance state is rewritten on every call. A variable left out of this
            // list would fall back to its default on the next call.
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "State");
            xmltw_Data.WriteAttributeString("Value", TmpState.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpDelayDT");
            // The timer is saved as a file-time integer, the form FromFileTime expects when the
            // file is read back.
            xmltw_Data.WriteAttributeString("Value", TmpDelayDT.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpHHSPOld");
            xmltw_Data.WriteAttributeString("Value", TmpHHSPOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpHSPOld");
            xmltw_Data.WriteAttributeString("Value", TmpHSPOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpLSPOld");
            xmltw_Data.WriteAttributeString("Value", TmpLSPOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpLLSPOld");
            xmltw_Data.WriteAttributeString("Value", TmpLLSPOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpHysOld");
            xmltw_Data.WriteAttributeString("Value", TmpHysOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpDelayOld");
            xmltw_Data.WriteAttributeString("Value", TmpDelayOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpResetOld");
            xmltw_Data.WriteAttributeString("Value", TmpResetOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpHHAlm");
            xmltw_Data.WriteAttributeString("Value", TmpHHAlmIn.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpHAlm");
            xmltw_Data.WriteAttributeString("Value", TmpHAlmIn.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpLAlm");
            xmltw_Data.WriteAttributeString("Value", TmpLAlmIn.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpLLAlm");
            xmltw_Data.WriteAttributeString("Value", TmpLLAlmIn.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            // Close flushes the XML writer and closes the FileStream under it, so the file is
            // complete before the outputs are returned.
            xmltw_Data.Close();

            // Outputs are appended rather than set by index. Objo must arrive without earlier
            // items for the four flags to land at positions 0 to 3.
            Objo.Add(TmpHHAlmIn);
            Objo.Add(TmpHAlmIn);
            Objo.Add(TmpLAlmIn);
            Objo.Add(TmpLLAlmIn);
        }
        /// <summary>
        /// Delayed digital alarm. When Obji[4] is true with the block in state 0, a timer starts in
        /// state 100. If the input is still true after Obji[5] milliseconds, the alarm sets and the
        /// state becomes 500, where it stays; a false input before then returns to 0. A rising edge
        /// of Obji[6] clears the alarm only while the input is false. The single output is the
        /// alarm flag.
        /// </summary>
        public static void DAlarm(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            bool Tmp_BI = bool.Parse(Obji[4].ToString());
            long Tmp_TDL = long.Parse(Obji[5].ToString());
            bool Tmp_LatchIn = bool.Parse(Obji[6].ToString());
            // Without a state file, the block starts with no alarm, state 0, a timer at now, and
            // both edge memories false.
            bool Tmp_LatchOld = false;
            int tmpState = 0;
            bool TmpAlarm = false;
            bool Tmp_In_Old = false;
            DateTime TmpDDT = DateTime.Now;

            //Read Data in PS Directory
            String FileName = PFName + "\\DAlarm_" + PGName + "_" + FBName;
            // The reset memory is stored under the name TmpResetOld and loaded into Tmp_LatchOld.
            // The reader names must match the writer below.
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "State":
                            tmpState = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpAlm":
                            TmpAlarm = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpInOld":
                            Tmp_In_Old = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpDDT":
                            TmpDDT = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "TmpResetOld":
                            Tmp_LatchOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            if (TmpFbEn)
            {
                // Tmp_In_Old is loaded and saved back by this method but never assigned from
                // Tmp_BI. The test therefore reduces to the input being true with the state at 0,
                // unless a state file supplies true. Requiring state 0 means a latched 500 is
                // never restarted.
                if ((!Tmp_In_Old) & Tmp_BI & (tmpState == 0))  //Rising Edge
                {
                    TmpDDT = DateTime.Now;
                    tmpState = 100;
                }
            }
            else
            {
                // Disabling clears the alarm and returns to state 0. The timer stays as saved and
                // is restarted on the next start anyway.
                TmpAlarm = false;
                tmpState = 0;
            }
            //State = 100
            switch (tmpState)
            {
                // Example with a delay of 3000: the input turns true at t = 0 and the state
                // becomes 100. A call at 1 s finds 1000 below 3000 and stays, and the first call
                // at or after 3 s sets the alarm and state 500. State 500 has no case, so the
                // alarm holds.
                case 100:
                    if (Tmp_BI)
                    {
                        if ((DateTime.Now - TmpDDT).TotalMilliseconds >= Tmp_TDL)
                        {
                            TmpAlarm = true;
                            tmpState = 500;
                        }
                        else
                        {
                            tmpState = 100;
                        }
                    }
                    else
                    {
                        tmpState = 0;           //If BI false before Delay ,go back to initial state
                    }
                    break;
            }
            //Reset Alarm Function
            if (Tmp_LatchIn & (!Tmp_LatchOld) & (!Tmp_BI))   //When Reset becomes TRUE and BI is FALSE
            {
                // Because reset needs the input to be false, a reset edge while the condition is
                // still present does nothing. A fresh edge is needed after the input clears.
                TmpAlarm = false;
                tmpState = 0;
            }
            // The reset memory is saved on every call, including while disabled, so holding reset
            // across several calls counts as a single edge.
            Tmp_LatchOld = Tmp_LatchIn;

            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "State");
            xmltw_Data.WriteAttributeString("Value", tmpState.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpAlm");
            xmltw_Data.WriteAttributeString("Value", TmpAlarm.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpInOld");
            xmltw_Data.WriteAttributeString("Value", Tmp_In_Old.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpDDT");
            xmltw_Data.WriteAttributeString("Value", TmpDDT.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpResetOld");
            xmltw_Data.WriteAttributeString("Value", Tmp_LatchOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            // The alarm flag is the only output, at position 0.
            Objo.Add(TmpAlarm);
        }
        /// <summary>
        /// Reads no inputs and always appends true as its single output.
        /// </summary>
        public static void Save8SD(List<object> Obji, ref List<object> Objo)
        {
            Objo.Add(true);
        }
        /// <summary>
        /// Like Save8SD, ignores Obji and appends true.
        /// </summary>
        public static void Save8SDV2(List<object> Obji, ref List<object> Objo)
        {
            Objo.Add(true);
        }
        /// <summary>
        /// Runs one PID step per call. The error is the setpoint Obji[5] minus the measurement
        /// Obji[4], and the integral uses the trapezoid rule over the real time since the previous
        /// call. The derivative term uses the previous error minus the current one, divided by that
        /// time. The output, Kc*E + Ki*I + Kd*D + Bias, is clamped to Obji[10] and Obji[11]. The
        /// error, integral and last call time persist in the state file.
        /// </summary>
        public static void PID(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            double Tmp_XA = double.Parse(Obji[4].ToString());
            double Tmp_WAH = double.Parse(Obji[5].ToString());
            double Tmp_Kc = double.Parse(Obji[6].ToString());
            double Tmp_Ki = double.Parse(Obji[7].ToString());
            double Tmp_Kd = double.Parse(Obji[8].ToString());
            double Tmp_Bias = double.Parse(Obji[9].ToString());
            double Tmp_OPL = double.Parse(Obji[10].ToString());
            double Tmp_OPH = double.Parse(Obji[11].ToString());
            // Tmp_V ends up true only while the unclamped output lies strictly inside the two
            // limits.
            double Tmp_OP = 0;

            bool Tmp_V = false;
            // Without a file, error and integral start at zero and the last call time is now. The
            // first dt is then only the time spent parsing inputs and checking for the file.
            double Tmp_ErrorOld = 0;
            DateTime TmpTimeOld = DateTime.Now;
            double TmpIntegralOld = 0;
            double Tmp_E = 0;
            //Read Data in PS Directory
            String FileName = PFName + "\\PID_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "pidV":
                            // The saved validity flag is loaded, but both the enabled and disabled
                            // paths reassign it before it is output.
                            Tmp_V = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "ErrorOld":
                            Tmp_ErrorOld = double.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "IntegralOld":
                            TmpIntegralOld = double.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpTimeOld":
                            TmpTimeOld = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                    }
                }
            }
            if (TmpFbEn)
            {
                // Example: setpoint 50 and measurement 45 give E = 5. With ErrorOld 3, dt 0.5 s
                // and IntegralOld 10, the integral becomes (3 + 5) / 2 * 0.5 + 10 = 12 and the
                // derivative is (3 - 5) / 0.5 = -4. With Kc 2, Ki 0.5, Kd 0.1 and Bias 0, the
                // output is 10 + 6 - 0.4 = 15.6.
                Tmp_E = Tmp_WAH - Tmp_XA;
                // An error smaller than 0.010 in magnitude counts as zero. The proportional term
                // then vanishes, and in that call the integral gains only half of the previous
                // error times dt.
                if (Math.Abs(Tmp_E) < 0.010)
                {
                    Tmp_E = 0;
                }
                // The difference is previous minus current, so a growing error gives a negative
                // derivative term for a positive Kd. The Derivative block below uses the opposite
                // order.
                double Tmp1 = Tmp_ErrorOld - Tmp_E;
                // dt is measured in seconds from the last saved call time. If two calls fall
                // within the same clock tick, as the first call with no state file can, dt is 0
                // and the derivative term is taken as 0 instead of dividing by zero.
                double Tmp2 = (DateTime.Now - TmpTimeOld).TotalMilliseconds / 1000;
                double Tmp3 = 0;
                if (Tmp2 != 0)
                {
                    Tmp3 = Tmp1 / Tmp2;
                }
                // The integral is updated before clamping and is stored even when the output ends
                // at a limit, so it keeps accumulating while the output is held there.
                double Tmp4 = (Tmp_ErrorOld + Tmp_E) / 2 * Tmp2 + TmpIntegralOld;
                TmpIntegralOld = Tmp4;
                Tmp_OP = Tmp_E * Tmp_Kc + Tmp4 * Tmp_Ki + Tmp3 * Tmp_Kd + Tmp_Bias;
                // Both bounds are exclusive: an output exactly equal to Obji[10] or Obji[11] is
                // returned unchanged, but with Tmp_V false.
                if ((Tmp_OP > Tmp_OPL) && (Tmp_OP < Tmp_OPH))
                {
                    Tmp_V = true;
                }
                else
                {
                    Tmp_V = false;
                    if (Tmp_OP < Tmp_OPL)
                    {
                        Tmp_OP = Tmp_OPL;
                    }
                    else
                    {
                        if (Tmp_OP > Tmp_OPH)
                        {
                            Tmp_OP = Tmp_OPH;
                        }
                    }
                }
                // Only the enabled branch updates ErrorOld. While disabled, the error and the
                // integral keep their saved values.
                Tmp_ErrorOld = Tmp_E;
            }
            else
            {
                // When disabled, the output is 0 whatever the limits are.
                Tmp_OP = 0;
                Tmp_V = false;
            }
            // The call time is saved on every call, enabled or not. After re-enabling, dt
            // therefore spans only the time since the last disabled call, not the whole pause.
            TmpTimeOld = DateTime.Now;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "pidV");
            xmltw_Data.WriteAttributeString("Value", Tmp_V.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "ErrorOld");
            xmltw_Data.WriteAttributeString("Value", Tmp_ErrorOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "IntegralOld");
            xmltw_Data.WriteAttributeString("Value", TmpIntegralOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTimeOld");
            xmltw_Data.WriteAttributeString("Value", TmpTimeOld.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            // The outputs are the clamped value first, then the in-range flag.
            Objo.Add(Tmp_OP);
            Objo.Add(Tmp_V);
        }
        /// <summary>
        /// Trapezoid-rule integrator of Obji[4] over real time in seconds. Obji[5] is added to the
        /// output as a constant offset only. The running integral, the last input and the last call
        /// time persist in the state file. Disabling outputs 0 but keeps the accumulated value.
        /// </summary>
        public static void Integral(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            double Tmp_In = double.Parse(Obji[4].ToString());
            double Tmp_COS = double.Parse(Obji[5].ToString());
            double Tmp_Out = 0;
            // Without a file, the previous input is 0. The first enabled step integrates from 0 to
            // the current input over the short time since these defaults were set.
            double Tmp_In_Old = 0;
            DateTime TmpTimeOld = DateTime.Now;
            double TmpIntegralOld = 0;
            //Read Data in PS Directory
            String FileName = PFName + "\\Integral_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "SignalOld":
                            Tmp_In_Old = double.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "IntegralOld":
                            TmpIntegralOld = double.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpTimeOld":
                            TmpTimeOld = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                    }
                }
            }
            if (TmpFbEn)
            {
                double Tmp2 = (DateTime.Now - TmpTimeOld).TotalMilliseconds / 1000;
                // Example: previous input 2, current input 4, 3 s elapsed and a stored integral of
                // 10 give 10 + (2 + 4) / 2 * 3 = 19, which is saved. With an offset of 5, the
                // output is 24.
                Tmp_Out = (Tmp_In_Old + Tmp_In) / 2 * Tmp2 + TmpIntegralOld;
                TmpIntegralOld = Tmp_Out;
                // The offset is added after the integral is stored, so it does not accumulate from
                // one call to the next.
                Tmp_Out = Tmp_Out + Tmp_COS;
            }
            else
            {
                Tmp_Out = 0;
            }
            // The previous input and time are updated even while disabled, so re-enabling does not
            // integrate over the disabled period.
            Tmp_In_Old = Tmp_In;
            TmpTimeOld = DateTime.Now;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "SignalOld");
            xmltw_Data.WriteAttributeString("Value", Tmp_In_Old.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "IntegralOld");
            xmltw_Data.WriteAttributeString("Value", TmpIntegralOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTimeOld");
            xmltw_Data.WriteAttributeString("Value", TmpTimeOld.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(Tmp_Out);
        }
        /// <summary>
        /// Rate of change of Obji[4] per second between consecutive calls, using the saved previous
        /// input and call time. Disabling outputs 0, but the previous input and time still advance
        /// on each call.
        /// </summary>
        public static void Derivative(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            double Tmp_In = double.Parse(Obji[4].ToString());
            double Tmp_Out = 0;
            // Without a file, the previous input is 0. The first enabled call can then report a
            // very large value: the whole input divided by the short time since these defaults
            // were set.
            double Tmp_In_Old = 0;
            DateTime TmpTimeOld = DateTime.Now;
            //Read Data in PS Directory
            String FileName = PFName + "\\Derivative_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "SignalOld":
                            Tmp_In_Old = double.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpTimeOld":
                            TmpTimeOld = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                    }
                }
            }
            if (TmpFbEn)
            {
                double Tmp2 = (DateTime.Now - TmpTimeOld).TotalMilliseconds / 1000;
                // The difference is new minus old, so a rising input gives a positive output. For
                // example, going from 10 to 14 over 2 s gives (14 - 10) / 2 = 2.
                double Tmp1 = Tmp_In - Tmp_In_Old;
                // If two calls happen within the same clock tick, as the first call with no state
                // file can, dt is 0 and the output is 0 instead of infinity or NaN.
                if (Tmp2 != 0)
                {
                    Tmp_Out = Tmp1 / Tmp2;
                }
            }
            else
            {
                Tmp_Out = 0;
            }
            // Saved even while disabled, so after re-enabling the rate covers only the last
            // interval, not the whole pause.
            Tmp_In_Old = Tmp_In;
            TmpTimeOld = DateTime.Now;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "SignalOld");
            xmltw_Data.WriteAttributeString("Value", Tmp_In_Old.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTimeOld");
            xmltw_Data.WriteAttributeString("Value", TmpTimeOld.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(Tmp_Out);
        }
        /// <summary>
        /// Piecewise-linear lookup through ten breakpoints, with no state file. Obji[5 + 2i] is the
        /// i-th input breakpoint and Obji[6 + 2i] its output, for i from 0 to 9, so Obji must hold
        /// at least 25 items when enabled. The segment search expects the input breakpoints in
        /// ascending order. The outputs are the mapped value and a flag that is true only for an
        /// input strictly between the first and last breakpoints.
        /// </summary>
        public static void NLScale(List<object> Obji, ref List<object> Objo)
        {
            double Tmp_X1 = 0;
            bool Tmp_QA = false;
            double[] TmpInput = new double[10];
            double[] TmpOutput = new double[10];

            // Obji[0] to Obji[2] are not read. When disabled, neither the input nor the table is
            // parsed, and the outputs are 0 and false.
            bool Tmp_FbEn = bool.Parse(Obji[3].ToString());
            if (Tmp_FbEn)
            {
                double Tmp_IN = double.Parse(Obji[4].ToString());
                for (int i = 0; i < 10; i++)
                {
                    TmpInput[i] = double.Parse(Obji[5 + i * 2].ToString());
                    TmpOutput[i] = double.Parse(Obji[5 + (i * 2 + 1)].ToString());
                }

                // An input at or below the first breakpoint, or at or above the last one, is
                // clamped to the matching table output, and the flag stays false.
                if (Tmp_IN <= TmpInput[0])
                {
                    Tmp_X1 = TmpOutput[0];
                }
                else
                {
                    if (Tmp_IN >= TmpInput[9])
                    {
                        Tmp_X1 = TmpOutput[9];
                    }
                    else
                    {
                        Tmp_QA = true;
                        for (int i = 0; i < 10; i++)
                        {
                            // Example with breakpoints (0, 0) and (10, 50): an input of 4 gives 0
                            // + (50 - 0) / (10 - 0) * (4 - 0) = 20. The first matching segment
                            // wins, so an input equal to an inner breakpoint uses the segment to
                            // its left, which gives the same value at that point.
                            if ((Tmp_IN >= TmpInput[i]) && (Tmp_IN <= TmpInput[i + 1]))
                            {
                                Tmp_X1 = TmpOutput[i] + (TmpOutput[i + 1] - TmpOutput[i]) / (TmpInput[i + 1] - TmpInput[i]) * (Tmp_IN - TmpInput[i]);
                                break;
                            }
                        }
                    }
                }
            }
            Objo.Add(Tmp_X1);
            Objo.Add(Tmp_QA);
        }
        /// <summary>
        /// Linear scaling of Obji[4] from the input range Obji[5] to Obji[6] onto the output range
        /// Obji[7] to Obji[8], with clamping and no state file. The second output is true when the
        /// scaled value lies inside the output range, bounds included.
        /// </summary>
        public static void Scale(List<object> Obji, ref List<object> Objo)
        {
            double OP = 0;
            bool Tmp_Qa = false;
            bool Tmp_FbEn = bool.Parse(Obji[3].ToString());
            if (Tmp_FbEn)
            {
                double Tmp_X1 = double.Parse(Obji[4].ToString());
                double Tmp_XIL = double.Parse(Obji[5].ToString());
                double Tmp_XIH = double.Parse(Obji[6].ToString());
                double Tmp_OPL = double.Parse(Obji[7].ToString());
                double Tmp_OPH = double.Parse(Obji[8].ToString());
                // Example: mapping 4 to 20 onto 0 to 100 turns 12 into 0 + 100 / 16 * 8 = 50, and
                // turns 24 into 125, which is clamped to 100 with the flag false. Equal input
                // bounds make the double division give infinity, which the clamps catch, or NaN
                // when the input equals the bound; NaN fails every comparison and is returned with
                // the flag false.
                OP = Tmp_OPL + (Tmp_OPH - Tmp_OPL) / (Tmp_XIH - Tmp_XIL) * (Tmp_X1 - Tmp_XIL);
                // If Obji[7] is above Obji[8], this range test can never pass and both clamps run
                // in turn, so the result is always Obji[7].
                if (OP >= Tmp_OPL && OP <= Tmp_OPH)
                {
                    Tmp_Qa = true;
                }
                else
                {
                    Tmp_Qa = false;
                    if (OP > Tmp_OPH)
                    {
                        OP = Tmp_OPH;
                    }
                    if (OP < Tmp_OPL)
                    {
                        OP = Tmp_OPL;
                    }
                }
            }
            else
            {
                OP = 0;
                Tmp_Qa = false;
            }
            Objo.Add(OP);
            Objo.Add(Tmp_Qa);
        }
        /// <summary>
        /// Deadband filter on changes between consecutive inputs. The change from the previous
        /// input is taken as a percentage of the span between Obji[6] and Obji[7]. If it reaches
        /// the deadband Obji[5], the new input passes through; otherwise the previous input is
        /// returned. Only the previous input matters between calls.
        /// </summary>
        public static void Filter(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool Tmp_FbEn = bool.Parse(Obji[3].ToString());
            float Tmp_In = float.Parse(Obji[4].ToString());
            float TmpDead = float.Parse(Obji[5].ToString());
            float Tmp_InLimit = float.Parse(Obji[6].ToString());
            float Tmp_InHLimit = float.Parse(Obji[7].ToString());
            float Tmp_Out = 0;
            // Tmp_Out is loaded from the file, but every branch below assigns it before it is
            // used, so the saved output does not affect the result.
            float Tmp_InOld = 0;
            //Read Data in PS Directory
            String FileName = PFName + "\\Filter_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "InSignalOld":
                            Tmp_InOld = float.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpQ":
                            Tmp_Out = float.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            if (Tmp_FbEn)
            {
                // Example with limits 0 and 200 and a deadband of 1: moving from 50 to 51.5 is 1.5
                // / 200 * 100 = 0.75 percent, below 1, so 50 is output. Moving on from 51.5 to 54
                // is 1.25 percent, so 54 passes. Equal limits make any non-zero change infinite,
                // so it always passes.
                double Tmp1 = Math.Abs(Tmp_In - Tmp_InOld) / Math.Abs(Tmp_InHLimit - Tmp_InLimit) * 100;
                if (Tmp1 >= TmpDead)
                {
                    Tmp_Out = Tmp_In;
                }
                else
                {
                    // The held value is the previous input, not the previous output, and the
                    // previous input is replaced on every call. A slow drift made of steps each
                    // under the deadband is therefore followed one call late rather than blocked.
                    Tmp_Out = Tmp_InOld;
                }
            }
            else
            {
                // When disabled the output is 0, but the previous input still advances.
                Tmp_Out = 0;
            }
            Tmp_InOld = Tmp_In;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "InSignalOld");
            xmltw_Data.WriteAttributeString("Value", Tmp_InOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpQ");
            xmltw_Data.WriteAttributeString("Value", Tmp_Out.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(Tmp_Out);
        }
        /// <summary>
        /// Start/stop supervision for one drive with run feedback. Rising edges of start and stop
        /// commands switch the command output. After a start, run feedback Obji[13] must appear
        /// within Obji[15] milliseconds or a start alarm latches; after a stop, it must disappear
        /// within that time or a stop alarm latches. States: 0 idle, 1 starting, 2 running, 5 start
        /// alarm, 10 stopping, 15 stop alarm, 100 stopped by the local stop flag. Outputs are
        /// command, start alarm, stop alarm and state.
        /// </summary>
        public static void Drive1(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            bool TmpAutoIn = bool.Parse(Obji[4].ToString());
            bool TmpManIn = bool.Parse(Obji[5].ToString());
            bool TmpAStart = bool.Parse(Obji[6].ToString());
            bool TmpAStop = bool.Parse(Obji[7].ToString());
            bool TmpHStart = bool.Parse(Obji[8].ToString());
            bool TmpHStop = bool.Parse(Obji[9].ToString());
            bool TmpIStart = bool.Parse(Obji[10].ToString());
            bool TmpIStop = bool.Parse(Obji[11].ToString());
            bool LocalStopFl = bool.Parse(Obji[12].ToString());
            bool TmpRun = bool.Parse(Obji[13].ToString());
            bool ResetAlmFlIn = bool.Parse(Obji[14].ToString());
            long TmpDelay = long.Parse(Obji[15].ToString());
            //Internal Variable
            bool TmpCMD = false;
            // Without a file, the command is off, both alarms are clear, the state is 0, every
            // edge memory is false and the timer is now.
            bool TmpStartAlm = false;
            bool TmpStopAlm = false;
            int TmpState = 0;
            //Old Value
            bool AStartOld = false;
            bool AStopOld = false;
            bool HStartOld = false;
            bool HStopOld = false;
            bool ResetOld = false;
            bool StatusOldStop = false;
            bool StatusOldStart = false;
            DateTime TmpTime = DateTime.Now;
            //Read Data in PS Directory
            String FileName = PFName + "\\Drive1_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        // Each edge memory is loaded under its own name. IStartOld and IStopOld
                        // map to StatusOldStart and StatusOldStop, matching the writer below.
                        case "ResetOld":
                            ResetOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "CMD":
                            TmpCMD = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "State":
                            TmpState = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "StartAlm":
                            TmpStartAlm = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "StopAlm":
                            TmpStopAlm = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "AStartOld":
                            AStartOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "AStopOld":
                            AStopOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "HStartOld":
                            HStartOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "HStopOld":
                            HStopOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "IStartOld":
                            StatusOldStart = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "IStopOld":
                            StatusOldStop = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            //Mode Select
            if (TmpFbEn)
            {
                // Outside auto mode, the command, both alarms and the state are forced off on
                // every call, so none of them survives a switch out of auto.
                if (TmpAutoIn)
                {
                    // Obji[5] true selects the A commands and false selects the H commands. The
                    // edge memories of both pairs are updated on every call whichever pair is
                    // active, so a signal already high when the selection changes does not count
                    // as a new edge.
                    if (TmpManIn)          //Auto Start/Stop
                    {
                        // A start edge sets state 1 from any state, including the alarm states 5
                        // and 15, so a new start retries without a reset. The alarm flags stay as
                        // they were until state 1 resolves.
                        if (TmpAStart && !AStartOld && !LocalStopFl)
                        {
                            TmpState = 1;
                            TmpCMD = true;
                            TmpTime = DateTime.Now;
                        }
                        // Stop edges are checked after start edges, so a start edge and a stop
                        // edge in the same call leave the drive stopping, in state 10.
                        if (TmpAStop && !AStopOld && !LocalStopFl)
                        {
                            TmpState = 10;
                            TmpCMD = false;
                            TmpTime = DateTime.Now;
                        }
                    }
                    else
                    {                                        //Hand Start/Stop
                        if (TmpHStart && !HStartOld && !LocalStopFl)
                        {
                            TmpState = 1;
                            TmpCMD = true;
                            TmpTime = DateTime.Now;
                        }
                        if (TmpHStop && !HStopOld && !LocalStopFl)
                        {
                            TmpState = 10;
                            TmpCMD = false;
                            TmpTime = DateTime.Now;
                        }
                    }
                    if (TmpIStart && !StatusOldStart)                 //Remote Start
                    {
                        TmpState = 1;
                        TmpCMD = true;
                        TmpTime = DateTime.Now;
                    }
                    if (TmpIStop && !StatusOldStop)                   //Remote Stop
                    {
                        TmpState = 10;
                        TmpCMD = false;
                        TmpTime = DateTime.Now;
                    }
                }
                else
                {
                    TmpCMD = false;
                    TmpStartAlm = false;
                    TmpStopAlm = false;
                    TmpState = 0;
                }
                //State
                switch (TmpState)
                {
                    case 1:
                        // Example with a delay of 5000: a start edge at t = 0 gives state 1 with
                        // the command on. Run feedback at 2 s moves the state to 2 at once. If no
                        // feedback has come by the first call after 5 s, the start alarm latches
                        // in state 5 and the command drops. The elapsed time must be strictly
                        // greater than the delay.
                        if ((DateTime.Now - TmpTime).TotalMilliseconds > TmpDelay)
                        {
                            if (TmpRun)
                            {
                                TmpState = 2;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                            else
                            {
                                TmpState = 5;        //Start Alarm
                                TmpStartAlm = true;
                                TmpStopAlm = false;
                                TmpCMD = false;
                            }
                        }
                        else
                        {
                            if (TmpRun)
                            {
                                TmpState = 2;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                        }
                        break;
                    case 2:
                        // In state 2 the command is re-asserted on every call. Apart from a new
                        // command edge, leaving auto, a reset edge or disabling, only the local
                        // stop flag leads out of this state.
                        if (LocalStopFl)
                        {
                            TmpState = 100;
                            TmpCMD = false;
                        }
                        else
                        {
                            TmpCMD = true;
                            TmpState = 2;
                        }
                        break;
                    case 5:            //Start Alarm
                        // State 5 holds the start alarm with the command off until a reset edge,
                        // leaving auto, disabling, or a new start edge.
                        TmpCMD = false;
                        TmpState = 5;
                        TmpStartAlm = true;
                        TmpStopAlm = false;
                        break;
                    case 10:
                        // Stopping mirrors starting: run feedback must go false within the delay.
                        // If it is still true after the delay, the stop alarm latches in state 15
                        // and the command stays off.
                        if ((DateTime.Now - TmpTime).TotalMilliseconds > TmpDelay)
                        {
                            if (!TmpRun)
                            {
                                TmpState = 0;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                            else
                            {
                                TmpState = 15;                 //Stop Alarm
                                TmpStartAlm = false;
                                TmpStopAlm = true;
                                TmpCMD = false;
                            }
                        }
                        else
                        {
                            if (!TmpRun)
                            {
                                TmpState = 0;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                        }
                        break;
                    case 15:                         //Stop Alarm
                        TmpCMD = false;
                        TmpState = 15;
                        TmpStartAlm = false;
                        TmpStopAlm = true;
                        break;
                    case 100:
                        // State 100 keeps the drive off after a local stop until a new start edge,
                        // leaving auto, a reset edge or disabling.
                        TmpCMD = false;
                        TmpState = 100;
                        TmpStartAlm = false;
                        TmpStopAlm = false;
                        break;
                }
                //Reset Alarm
                if (ResetAlmFlIn && !ResetOld)
                {
                    // Reset acts on the rising edge of Obji[14] after the state logic, so it
                    // overrides whatever state this call reached. It is seen only while enabled,
                    // though its edge memory is updated either way.
                    TmpCMD = false;
                    TmpState = 0;
                    TmpStartAlm = false;
                    TmpStopAlm = false;
                    TmpTime = DateTime.Now;
                }
            }
            else
            {
                TmpCMD = false;
                TmpStartAlm = false;
                TmpStopAlm = false;
                TmpState = 0;
            }
            // Every edge memory is stored from this call's inputs regardless of mode or enable, so
            // each edge is seen once and an edge that occurs while disabled is lost.
            ResetOld = ResetAlmFlIn;
            AStartOld = TmpAStart;
            HStartOld = TmpHStart;
            AStopOld = TmpAStop;
            HStopOld = TmpHStop;
            StatusOldStop = TmpIStop;
            StatusOldStart = TmpIStart;

            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "ResetOld");
            xmltw_Data.WriteAttributeString("Value", ResetOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTime");
            xmltw_Data.WriteAttributeString("Value", TmpTime.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "CMD");
            xmltw_Data.WriteAttributeString("Value", TmpCMD.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "State");
            xmltw_Data.WriteAttributeString("Value", TmpState.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "StartAlm");
            xmltw_Data.WriteAttributeString("Value", TmpStartAlm.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "StopAlm");
            xmltw_Data.WriteAttributeString("Value", TmpStopAlm.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "AStartOld");
            xmltw_Data.WriteAttributeString("Value", AStartOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "AStopOld");
            xmltw_Data.WriteAttributeString("Value", AStopOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "HStartOld");
            xmltw_Data.WriteAttributeString("Value", HStartOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "HStopOld");
            xmltw_Data.WriteAttributeString("Value", HStopOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "IStartOld");
            xmltw_Data.WriteAttributeString("Value", StatusOldStart.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "IStopOld");
            xmltw_Data.WriteAttributeString("Value", StatusOldStop.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            // The state is appended as an int, unlike the boolean outputs before it.
            Objo.Add(TmpCMD);
            Objo.Add(TmpStartAlm);
            Objo.Add(TmpStopAlm);
            Objo.Add(TmpState);
        }
        public static void Drive1V2(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            bool TmpAutoIn = bool.Parse(Obji[4].ToString());
            bool TmpManIn = bool.Parse(Obji[5].ToString());
            bool TmpAStSp = bool.Parse(Obji[6].ToString());
            bool TmpHStSp = bool.Parse(Obji[7].ToString());
            bool LocalStopFl = bool.Parse(Obji[8].ToString());
            bool TmpRun = bool.Parse(Obji[9].ToString());
            bool ResetAlmFlIn = bool.Parse(Obji[10].ToString());
            long TmpDelay = long.Parse(Obji[11].ToString());
            //Internal Variable
            bool StatusOldStop = false;
            bool TmpCMD = false;
            bool TmpStartAlm = false;
            bool TmpStopAlm = false;
            int TmpState = 0;
            //Old Value
            bool AStSpOld = false;
            bool HStSpOld = false;
            bool ResetOld = false;

            DateTime TmpTime = DateTime.Now;

            //Read Data in PS Directory
            String FileName = PFName + "\\Drive1V2_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "ResetOld":
                            ResetOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "CMD":
                            TmpCMD = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "State":
                            TmpState = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "StartAlm":
                            TmpStartAlm = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "StopAlm":
                            TmpStopAlm = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "AStSpOld":
                            AStSpOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "HStSpOld":
                            HStSpOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        // StatusOldStop is stored under the name Enb. Every path below assigns it,
                        // so the loaded value never reaches the outputs.
                        case "Enb":
                            StatusOldStop = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            //Mode Select
            if (TmpFbEn)
            {
                if (TmpAutoIn)
                {
                    // In auto this flag is true; leaving auto, a reset edge or disabling sets it
                    // false.
                    StatusOldStop = true;
                    if (TmpManIn)          //Auto Start/Stop signal
                    {
                        // Example: Obji[6] going from false to true starts the drive (state 1,
                        // command on), and later going from true to false stops it (state 10).
                        // While LocalStopFl is set neither edge acts, and because the memory still
                        // updates, an edge that happens during a local stop is lost rather than
                        // delayed.
                        if (TmpAStSp && !AStSpOld && !LocalStopFl)      //Rising edge: start
                        {
                            TmpState = 1;
                            TmpCMD = true;
                            TmpTime = DateTime.Now;
                        }
                        if (!TmpAStSp)
                        {
                            if (AStSpOld && !LocalStopFl)                //Falling edge: stop
                            {
                                TmpState = 10;
                                TmpCMD = false;
                                TmpTime = DateTime.Now;
                            }
                        }
                    }
                    else
                    {                                        //Hand Start/Stop signal
                        // The H signal behaves the same way when Obji[5] is false; its memory is
                        // kept up to date even while the A signal is selected.
                        if (TmpHStSp && !HStSpOld && !LocalStopFl)
                        {
                            TmpState = 1;
                            TmpCMD = true;
                            TmpTime = DateTime.Now;
                        }
                        if (!TmpHStSp)
                        {
                            if (HStSpOld && !LocalStopFl)
                            {
                                TmpState = 10;
                                TmpCMD = false;
                                TmpTime = DateTime.Now;
                            }
                        }
                    }
                }
                else
                {
                    StatusOldStop = false;
                    TmpCMD = false;
                    TmpStartAlm = false;
                    TmpStopAlm = false;
                    TmpState = 0;
                }
                //State
                switch (TmpState)
                {
                    // The state cases match those of Drive1, including the strictly-greater
                    // comparison with the delay.
                    case 1:
                        if ((DateTime.Now - TmpTime).TotalMilliseconds > TmpDelay)
                        {
                            if (TmpRun)
                            {
                                TmpState = 2;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                            else
                            {
                                TmpState = 5;        //Start Alarm
                                TmpStartAlm = true;
                                TmpStopAlm = false;
                                TmpCMD = false;
                            }
                        }
                        else
                        {
                            if (TmpRun)
                            {
                                TmpState = 2;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                        }
                        break;
                    case 2:
                        if (LocalStopFl)
                        {
                            TmpState = 100;
                            TmpCMD = false;
                        }
                        else
                        {
                            TmpCMD = true;
                            TmpState = 2;
                        }
                        break;
                    case 5:            //Start Alarm
                        TmpCMD = false;
                        TmpState = 5;
                        TmpStartAlm = true;
                        TmpStopAlm = false;
                        break;
                    case 10:
                        if ((DateTime.Now - TmpTime).TotalMilliseconds > TmpDelay)
                        {
                            if (!TmpRun)
                            {
                                TmpState = 0;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                            else
                            {
                                TmpState = 15;                 //Stop Alarm
                                TmpStartAlm = false;
                                TmpStopAlm = true;
                                TmpCMD = false;
                            }
                        }
                        else
                        {
                            if (!TmpRun)
                            {
                                TmpState = 0;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                        }
                        break;
                    case 15:                         //Stop Alarm
                        TmpCMD = false;
                        TmpState = 15;
                        TmpStartAlm = false;
                        TmpStopAlm = true;
                        break;
                    case 100:
                        TmpCMD = false;
                        TmpState = 100;
                        TmpStartAlm = false;
                        TmpStopAlm = false;
                        break;
                }
                //Reset Alarm
                if (ResetAlmFlIn && !ResetOld)
                {
                    // A reset edge clears the enable-and-auto flag for this call only; the next
                    // call in auto sets it again.
                    StatusOldStop = false;
                    TmpCMD = false;
                    TmpState = 0;
                    TmpStartAlm = false;
                    TmpStopAlm = false;
                    TmpTime = DateTime.Now;
                }
            }
            else
            {
                StatusOldStop = false;
                TmpCMD = false;
                TmpStartAlm = false;
                TmpStopAlm = false;
                TmpState = 0;
            }
            ResetOld = ResetAlmFlIn;
            // Both signal memories are saved on every call, so switching between A and H does not
            // create an edge from a signal that is already high.
            AStSpOld = TmpAStSp;
            HStSpOld = TmpHStSp;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "ResetOld");
            xmltw_Data.WriteAttributeString("Value", ResetOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTime");
            xmltw_Data.WriteAttributeString("Value", TmpTime.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "CMD");
            xmltw_Data.WriteAttributeString("Value", TmpCMD.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "State");
            xmltw_Data.WriteAttributeString("Value", TmpState.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "StartAlm");
            xmltw_Data.WriteAttributeString("Value", TmpStartAlm.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "StopAlm");
            xmltw_Data.WriteAttributeString("Value", TmpStopAlm.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "AStSpOld");
            xmltw_Data.WriteAttributeString("Value", AStSpOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "HStSpOld");
            xmltw_Data.WriteAttributeString("Value", HStSpOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "Enb");
            xmltw_Data.WriteAttributeString("Value", StatusOldStop.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            // The flag comes first here, so the command, alarm and state outputs sit one position
            // later than in Drive1.
            Objo.Add(StatusOldStop);
            Objo.Add(TmpCMD);
            Objo.Add(TmpStartAlm);
            Objo.Add(TmpStopAlm);
            Objo.Add(TmpState);
        }
        /// <summary>
        /// Supervises two mutually exclusive commands, CMD1 and CMD2, which share one timer and
        /// state. An edge of the first command of the active pair, or of Obji[10], turns CMD1 on
        /// and CMD2 off and enters state 1, which checks Obji[13] within Obji[16] milliseconds. An
        /// edge of the second command, or of Obji[11], does the reverse and enters state 10, which
        /// checks Obji[14]. A failed check latches the start alarm (state 5) or the stop alarm
        /// (state 15). Outputs are CMD1, CMD2, both alarms and the state.
        /// </summary>
        public static void Drive2(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            bool TmpAutoIn = bool.Parse(Obji[4].ToString());
            bool TmpManIn = bool.Parse(Obji[5].ToString());
            bool TmpAStart1 = bool.Parse(Obji[6].ToString());
            bool TmpAStart2 = bool.Parse(Obji[7].ToString());
            bool TmpHStart1 = bool.Parse(Obji[8].ToString());
            bool TmpHStart2 = bool.Parse(Obji[9].ToString());
            bool TmpIStart1 = bool.Parse(Obji[10].ToString());
            bool TmpIStart2 = bool.Parse(Obji[11].ToString());
            bool LocalStopFl = bool.Parse(Obji[12].ToString());
            bool TmpRun = bool.Parse(Obji[13].ToString());
            bool TmpRun2 = bool.Parse(Obji[14].ToString());
            bool ResetAlmFlIn = bool.Parse(Obji[15].ToString());
            long TmpDelay = long.Parse(Obji[16].ToString());

            //Internal Variable
            bool TmpCMD1 = false;
            bool TmpCMD2 = false;
            bool TmpStartAlm = false;
            bool TmpStopAlm = false;
            //Old Value
            bool AStartOld1 = false;
            bool AStartOld2 = false;
            bool HStartOld1 = false;
            bool HStartOld2 = false;
            bool ResetOld = false;
            bool StatusOldStop1 = false;
            bool StatusOldStop2 = false;
            int TmpState = 0;
            DateTime TmpTime = DateTime.Now;
            //Read Data in PS Directory
            String FileName = PFName + "\\Drive2_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "ResetOld":
                            ResetOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "CMD1":
                            TmpCMD1 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "CMD2":
                            TmpCMD2 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "State":
                            TmpState = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "StartAlm":
                            TmpStartAlm = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "StopAlm":
                            TmpStopAlm = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        // The memories for the second commands use the other names: AStart2 is
                        // stored under AStopOld, HStart2 under HStopOld, IStart1 under IStartOld
                        // and IStart2 under IStopOld. The reader and writer must keep this
                        // mapping.
                        case "AStartOld":
                            AStartOld1 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "AStopOld":
                            AStartOld2 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "HStartOld":
                            HStartOld1 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "HStopOld":
                            HStartOld2 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "IStartOld":
                            StatusOldStop1 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "IStopOld":
                            StatusOldStop2 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            //Mode Select
            if (TmpFbEn)
            {
                // Outside auto, both commands, both alarms and the state are cleared on every
                // call.
                if (TmpAutoIn)
                {
                    if (TmpManIn)          //Auto commands
                    {
                        if (TmpAStart1 && !AStartOld1 && !LocalStopFl)
                        {
                            TmpState = 1;
                            TmpCMD1 = true;
                            TmpCMD2 = false;
                            TmpTime = DateTime.Now;
                        }
                        // Later edges override earlier ones in the same call, so with both edges
                        // at once the second command wins and state 10 is entered.
                        if (TmpAStart2 && !AStartOld2 && !LocalStopFl)
                        {
                            TmpState = 10;
                            TmpCMD2 = true;
                            TmpCMD1 = false;
                            TmpTime = DateTime.Now;
                        }
                    }
                    else
                    {                                        //Hand commands
                        if (TmpHStart1 && !HStartOld1 && !LocalStopFl)
                        {
                            TmpState = 1;
                            TmpCMD1 = true;
                            TmpCMD2 = false;
                            TmpTime = DateTime.Now;
                        }
                        if (TmpHStart2 && !HStartOld2 && !LocalStopFl)
                        {
                            TmpState = 10;
                            TmpCMD2 = true;
                            TmpCMD1 = false;
                            TmpTime = DateTime.Now;
                        }
                    }
                    // The Obji[10] and Obji[11] edges are checked whichever pair is selected, and
                    // LocalStopFl does not block them.
                    if (TmpIStart1 && !StatusOldStop1)                                    //Remote commands
                    {
                        TmpState = 1;
                        TmpCMD2 = false;
                        TmpCMD1 = true;
                        TmpTime = DateTime.Now;
                    }
                    if (TmpIStart2 && !StatusOldStop2)
                    {
                        TmpState = 10;
                        TmpCMD2 = true;
                        TmpCMD1 = false;
                        TmpTime = DateTime.Now;
                    }
                }
                else
                {
                    TmpCMD1 = false;
                    TmpCMD2 = false;
                    TmpStartAlm = false;
                    TmpStopAlm = false;
                    TmpState = 0;
                }
                //State
                switch (TmpState)
                {
                    // State 1 confirms CMD1 with Obji[13]. On failure after the delay it latches
                    // the start alarm and drops CMD1 only.
                    case 1:
                        if ((DateTime.Now - TmpTime).TotalMilliseconds > TmpDelay)
                        {
                            if (TmpRun)
                            {
                                TmpState = 2;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                            else
                            {
                                TmpState = 5;        //Start Alarm
                                TmpStartAlm = true;
                                TmpStopAlm = false;
                                TmpCMD1 = false;
                            }
                        }
                        else
                        {
                            if (TmpRun)
                            {
                                TmpState = 2;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                        }
                        break;
                    case 2:
                        // State 2 re-asserts CMD1 on each call and leaves CMD2 as it is. A local
                        // stop moves to state 100, which clears CMD1 at once and CMD2 from the
                        // next call on.
                        if (LocalStopFl)
                        {
                            TmpState = 100;
                            TmpCMD1 = false;
                        }
                        else
                        {
                            TmpCMD1 = true;
                            TmpState = 2;
                        }
                        break;
                    case 5:            //Start Alarm
                        TmpCMD1 = false;
                        TmpState = 5;
                        TmpStartAlm = true;
                        TmpStopAlm = false;
                        break;
                    // In this block, state 10 is the start confirmation for output 2. It succeeds
                    // when TmpRun2 is true. When TmpRun2 is still false after the delay, the stop
                    // alarm latches and output 2 drops.
                    case 10:
                        if ((DateTime.Now - TmpTime).TotalMilliseconds > TmpDelay)
                        {
                            if (TmpRun2)
                            {
                                // On confirmation the state returns to 0 with CMD2 left on. State
                                // 0 has no case, so CMD2 stays on in later calls until a CMD1
                                // edge, leaving auto, a reset edge or disabling.
                                TmpState = 0;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                            else
                            {
                                TmpState = 15;                 //Stop Alarm
                                TmpStartAlm = false;
                                TmpStopAlm = true;
                                TmpCMD2 = false;
                            }
                        }
                        else
                        {
                            if (TmpRun2)
                            {
                                TmpState = 0;
                                TmpStartAlm = false;
                                TmpStopAlm = false;
                            }
                        }
                        break;
                    case 15:                         //Stop Alarm
                        TmpCMD2 = false;
                        TmpState = 15;
                        TmpStartAlm = false;
                        TmpStopAlm = true;
                        break;
                    case 100:
                        TmpCMD1 = false;
                        TmpCMD2 = false;
                        TmpState = 100;
                        TmpStartAlm = false;
                        TmpStopAlm = false;
                        break;
                }
                //Reset Alarm
                if (ResetAlmFlIn && !ResetOld)
                {
                    // Reset acts on the rising edge of Obji[15], clears both commands and both
                    // alarms, and restarts the timer. It is seen only while enabled.
                    TmpCMD1 = false;
                    TmpCMD2 = false;
                    TmpState = 0;
                    TmpStartAlm = false;
                    TmpStopAlm = false;
                    TmpTime = DateTime.Now;
                }
            }
            else
            {
                TmpCMD1 = false;
                TmpCMD2 = false;
                TmpStartAlm = false;
                TmpStopAlm = false;
                TmpState = 0;
            }
            // All edge memories are saved from this call's inputs regardless of mode or enable.
            ResetOld = ResetAlmFlIn;
            AStartOld1 = TmpAStart1;
            HStartOld1 = TmpHStart1;
            AStartOld2 = TmpAStart2;
            HStartOld2 = TmpHStart2;
            StatusOldStop1 = TmpIStart1;
            StatusOldStop2 = TmpIStart2;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "ResetOld");
            xmltw_Data.WriteAttributeString("Value", ResetOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTime");
            xmltw_Data.WriteAttributeString("Value", TmpTime.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "CMD1");
            xmltw_Data.WriteAttributeString("Value", TmpCMD1.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "CMD2");
            xmltw_Data.WriteAttributeString("Value", TmpCMD2.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "State");
            xmltw_Data.WriteAttributeString("Value", TmpState.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "StartAlm");
            xmltw_Data.WriteAttributeString("Value", TmpStartAlm.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "StopAlm");
            xmltw_Data.WriteAttributeString("Value", TmpStopAlm.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "AStartOld");
            xmltw_Data.WriteAttributeString("Value", AStartOld1.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "AStopOld");
            xmltw_Data.WriteAttributeString("Value", AStartOld2.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "HStartOld");
            xmltw_Data.WriteAttributeString("Value", HStartOld1.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "HStopOld");
            xmltw_Data.WriteAttributeString("Value", HStartOld2.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "IStartOld");
            xmltw_Data.WriteAttributeString("Value", StatusOldStop1.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "IStopOld");
            xmltw_Data.WriteAttributeString("Value", StatusOldStop2.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(TmpCMD1);
            Objo.Add(TmpCMD2);
            Objo.Add(TmpStartAlm);
            Objo.Add(TmpStopAlm);
            Objo.Add(TmpState);
        }
        /// <summary>
        /// Analog dwell watchdog that raises a latched alarm when Obji[4] stays inside the band
        /// from Obji[5] to Obji[6], bounds included, for longer than Obji[7] milliseconds. State 0
        /// is idle, 1 is timing and 10 is alarmed. The single output is the alarm flag.
        /// </summary>
        public static void AWatch(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            double DI_1 = double.Parse(Obji[4].ToString());
            double AI_MIN = double.Parse(Obji[5].ToString());
            double AI_MAX = double.Parse(Obji[6].ToString());
            long PT = long.Parse(Obji[7].ToString());
            bool ResetAlmFlIn = bool.Parse(Obji[8].ToString());

            DateTime TmpTime = DateTime.Now;
            //Old Value
            bool ResetOld = false;
            bool AlmQ = false;
            int State = 0;

            //Read Data in PS Directory
            String FileName = PFName + "\\AWatch_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "ResetOld":
                            ResetOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "AlmQ":
                            AlmQ = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "State":
                            State = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            //Alarm Logic
            if (TmpFbEn)
            {
                if (State != 10)
                {
                    if (DI_1 >= AI_MIN && DI_1 <= AI_MAX)
                    {
                        // The first in-range call only starts the timer, so the alarm can come no
                        // earlier than the first call after the period. Example with band 10 to 20
                        // and a period of 3000: readings of 15 at 0 s, 2 s and 3.5 s start the
                        // timer, wait, then raise the alarm. A reading of 25 at 2 s would have
                        // sent the state back to 0.
                        if (State == 0)
                        {
                            State = 1;
                            TmpTime = DateTime.Now;
                        }
                        else
                        {
                            if ((DateTime.Now - TmpTime).TotalMilliseconds > PT)
                            {
                                State = 10;
                                AlmQ = true;
                            }
                        }
                    }
                    else
                    {
                        State = 0;
                    }
                }
                else
                {
                    // State 10 holds the alarm whatever the input does. Only the reset edge below
                    // or disabling leaves it.
                    State = 10;
                    AlmQ = true;
                }
                if (ResetAlmFlIn && !ResetOld)
                {
                    // After a reset with the input still in the band, the next call restarts the
                    // timer from state 0, so the alarm returns after another full period.
                    AlmQ = false;
                    State = 0;
                    TmpTime = DateTime.Now;
                }
            }
            else
            {
                AlmQ = false;
                State = 0;
            }
            // The reset memory is saved even while disabled, so a reset held through a disable
            // does not count as an edge later.
            ResetOld = ResetAlmFlIn;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTime");
            xmltw_Data.WriteAttributeString("Value", TmpTime.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "ResetOld");
            xmltw_Data.WriteAttributeString("Value", ResetOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "AlmQ");
            xmltw_Data.WriteAttributeString("Value", AlmQ.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "State");
            xmltw_Data.WriteAttributeString("Value", State.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(AlmQ);
        }
        /// <summary>
        /// Digital watchdog with three modes chosen by Obji[5]. Mode 0 alarms when the input has
        /// stayed false for Obji[6] seconds, mode 1 when it has stayed true that long, and mode 2
        /// when at least Obji[7] rising edges are counted in a window of Obji[6] seconds. Unlike
        /// the other timed blocks, this period is compared with TotalSeconds. The alarm latches in
        /// state 10 until a rising edge of Obji[8], and it is the single output.
        /// </summary>
        public static void DWatch(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            bool DI_1 = bool.Parse(Obji[4].ToString());
            int TmpType = int.Parse(Obji[5].ToString());
            long PT = long.Parse(Obji[6].ToString());
            int CyclicNum = int.Parse(Obji[7].ToString());
            bool ResetAlmFlIn = bool.Parse(Obji[8].ToString());

            bool InSignalOld = false;
            DateTime TmpTime = DateTime.Now;
            bool AlmQ = false;

            bool ResetOld = false;
            int State = 0;
            // FirstRun and the counter persist. FirstRun is true only through these defaults, so
            // only a missing state file makes mode 2 start a fresh window through it.
            bool FirstRun = true;
            int CyclicCounter = 0;
            //Read Data in PS Directory
            String FileName = PFName + "\\DWatch_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);
                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "ResetOld":
                            ResetOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "AlmQ":
                            AlmQ = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "State":
                            State = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "InSignalOld":
                            InSignalOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "FirstRun":
                            FirstRun = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "CyclicCounter":
                            CyclicCounter = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            //Logic
            if (TmpFbEn)
            {
                // A mode value other than 0, 1 or 2 matches no case and leaves the alarm and state
                // unchanged, except for the reset below.
                switch (TmpType)
                {
                    case 0:                   //--BI
                        if (State != 10)
                        {
                            // In mode 0, a falling edge restarts the timer, and while the input
                            // stays false the elapsed time is checked on each call. The time
                            // counts from the last falling edge, from a reset, or, with no state
                            // file, from the first call. Example with a period of 10: if the input
                            // falls at 0 s and never rises again, the alarm comes on the first
                            // call at or after 10 s.
                            if (!DI_1 && InSignalOld)
                            {
                                TmpTime = DateTime.Now;
                                State = 1;
                            }
                            if (!DI_1 && !InSignalOld)
                            {
                                if ((DateTime.Now - TmpTime).TotalSeconds >= PT)
                                {
                                    AlmQ = true;
                                    State = 10;
                                }
                            }
                        }
                        else
                        {
                            AlmQ = true;
                        }
                        break;
                    case 1:    //-- BI1
                        if (State != 10)
                        {
                            // Mode 1 mirrors mode 0 with the input inverted: a rising edge starts
                            // the timer, and an input that stays true long enough raises the
                            // alarm.
                            if (DI_1 && !InSignalOld)
                            {
                                TmpTime = DateTime.Now;
                                State = 2;
                            }
                            if (DI_1)
                            {
                                if (InSignalOld)
                                {
                                    if ((DateTime.Now - TmpTime).TotalSeconds >= PT)
                                    {
                                        AlmQ = true;
                                        State = 10;
                                    }
                                }
                            }
                        }
                        else
                        {
                            AlmQ = true;
                        }
                        break;
                    case 2:          //--Cyclic
                        // Mode 2 starts its first window when FirstRun is still true, which
                        // happens once per state file.
                        if (FirstRun)
                        {
                            FirstRun = false;
                            TmpTime = DateTime.Now;
                        }
                        if (State != 10)
                        {
                            if (DI_1 && !InSignalOld)
                            {
                                // Edges are only counted here; the limit is checked when the
                                // window ends, so reaching Obji[7] early still waits for the
                                // window to end. Example with a 60 s window and a limit of 5: six
                                // rising edges raise the alarm on the first call at or after 60 s,
                                // while four edges restart the window with the count at 0.
                                CyclicCounter += 1;
                            }
                            // When the window ends below the count limit, the timer restarts and
                            // the count starts again from zero, as it does on reset.
                            if ((DateTime.Now - TmpTime).TotalSeconds >= PT)
                            {
                                if (CyclicCounter >= CyclicNum)
                                {
                                    AlmQ = true;
                                    State = 10;
                                }
                                else
                                {
                                    TmpTime = DateTime.Now;
                                    CyclicCounter = 0;
                                }
                            }
                        }
                        else
                        {
                            AlmQ = true;
                        }
                        break;
                }
                // The reset edge is seen only while enabled. It clears the counter but not
                // FirstRun.
                if (ResetAlmFlIn && !ResetOld)
                {
                    AlmQ = false;
                    State = 0;
                    TmpTime = DateTime.Now;
                    CyclicCounter = 0;
                }
            }
            // These memories are updated even while disabled. When disabled, AlmQ and State are
            // saved and the stored alarm is output unchanged.
            InSignalOld = DI_1;
            ResetOld = ResetAlmFlIn;

            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTime");
            xmltw_Data.WriteAttributeString("Value", TmpTime.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "ResetOld");
            xmltw_Data.WriteAttributeString("Value", ResetOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "AlmQ");
            xmltw_Data.WriteAttributeString("Value", AlmQ.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "State");
            xmltw_Data.WriteAttributeString("Value", State.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "InSignalOld");
            xmltw_Data.WriteAttributeString("Value", InSignalOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "FirstRun");
            xmltw_Data.WriteAttributeString("Value", FirstRun.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "CyclicCounter");
            xmltw_Data.WriteAttributeString("Value", CyclicCounter.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(AlmQ);
        }
        /// <summary>
        /// Reads no inputs and appends nothing to Objo.
        /// </summary>
        public static void Totalizer(List<object> Obji, ref List<object> Objo)
        {
        }
        /// <summary>
        /// Running-time counter for the enable input Obji[3]. While it is true, TodayHour grows by
        /// one for each 60 s elapsed, so it counts minutes; every 60 of those within one continuous
        /// run add one to TotalHour and one to MaintenancorHour. When the day of month changes
        /// during a run, today's count becomes yesterday's and today restarts at 0. A rising edge
        /// of Obji[4] clears the maintenance counter. Outputs are today, yesterday, maintenance and
        /// total.
        /// </summary>
        public static void RunHours(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            bool Reset = bool.Parse(Obji[4].ToString());
            // Obji[5] to Obji[8] seed the four counters only when no state file exists. int.Parse
            // means they must arrive as whole numbers.
            int TodayHourSignulin = int.Parse(Obji[5].ToString());
            int YesterdayHourSignulin = int.Parse(Obji[6].ToString());
            int MaintenanceHourSignulin = int.Parse(Obji[7].ToString());
            int TotalHourSignulin = int.Parse(Obji[8].ToString());
            //----InternalVariant---
            long TodayHour = 0;
            bool On_Off_Old = false;
            DateTime snap_time = DateTime.Now;
            long YesterdayHour = 0;
            long MaintenancorHour = 0;
            long TotalHour = 0;
            int mints = 0;
            bool ResetOld = false;
            int OldDay = 0;
            //Read Data in PS Directory
            String FileName = PFName + "\\RunHours_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);

                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "TmpTime":
                            snap_time = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "ResetOld":
                            ResetOld = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpTodayTotal":
                            TodayHour = long.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "OldInSignal":
                            On_Off_Old = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpyesterdayTotal":
                            YesterdayHour = long.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpMaintenanceHour":
                            MaintenancorHour = long.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpTotalHour":
                            TotalHour = long.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpMints":
                            mints = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "OldDay":
                            OldDay = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            else
            {
                DateTime udt = DateTime.Now;
                // Seeding also records today's day of month, so the first rollover is detected
                // against the day the file was created.
                OldDay = udt.Day;

                TodayHour = TodayHourSignulin;
                YesterdayHour = YesterdayHourSignulin;
                MaintenancorHour = MaintenanceHourSignulin;
                TotalHour = TotalHourSignulin;
            }
            // On the transition to enabled, the minute timer restarts and the partial-hour count
            // returns to 0. Minutes from a run shorter than an hour are counted in TodayHour but
            // never reach TotalHour.
            if (TmpFbEn && !On_Off_Old)
            {
                snap_time = DateTime.Now;
                mints = 0;
            }
            else if (TmpFbEn && On_Off_Old != false)
            {
                // The timer is reset to now, not advanced by 60 s, so each counted minute lasts 60
                // s plus up to one call interval. With calls every 2 s, a count comes every 60 to
                // 62 s.
                if ((DateTime.Now - snap_time).TotalSeconds >= 60)
                {
                    TodayHour = TodayHour + 1;
                    snap_time = DateTime.Now;
                    mints = mints + 1;
                    if (mints >= 60)
                    {
                        TotalHour = TotalHour + 1;
                        MaintenancorHour = MaintenancorHour + 1;
                        mints = 0;
                    }
                }
                // The day check runs only while running, so a day change during a stop is applied
                // on the second running call after enabling. Only the day of month is compared.
                if (DateTime.Now.Day != OldDay)
                {
                    OldDay = DateTime.Now.Day;
                    YesterdayHour = TodayHour;
                    TodayHour = 0;
                }
            }
            else if (!TmpFbEn)
            {
                // On the call that sees the enable drop, at least 30 s since the last counted
                // minute adds one more minute, rounding the last partial minute. With 45 s elapsed
                // one minute is added; with 20 s none is.
                if (On_Off_Old)
                {
                    if ((DateTime.Now - snap_time).TotalSeconds >= 30)
                    {
                        TodayHour = TodayHour + 1;
                        mints = mints + 1;
                        if (mints >= 60)
                        {
                            TotalHour = TotalHour + 1;
                            MaintenancorHour = MaintenancorHour + 1;
                            mints = 0;
                        }
                    }
                }
            }
            if (Reset && !ResetOld)
            {
                // The maintenance counter clears on a rising edge whether or not the block is
                // enabled. The other counters have no reset here.
                MaintenancorHour = 0;
            }
            ResetOld = Reset;
            // The enable input is saved as the previous on/off value, and the minute timer is
            // saved under the name TmpTime.
            On_Off_Old = TmpFbEn;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTime");
            xmltw_Data.WriteAttributeString("Value", snap_time.ToFileTime().ToString());

            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "ResetOld");
            xmltw_Data.WriteAttributeString("Value", ResetOld.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTodayTotal");
            xmltw_Data.WriteAttributeString("Value", TodayHour.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpyesterdayTotal");
            xmltw_Data.WriteAttributeString("Value", YesterdayHour.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTotalHour");
            xmltw_Data.WriteAttributeString("Value", TotalHour.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpMaintenanceHour");
            xmltw_Data.WriteAttributeString("Value", MaintenancorHour.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "OldInSignal");
            xmltw_Data.WriteAttributeString("Value", On_Off_Old.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpMints");
            xmltw_Data.WriteAttributeString("Value", mints.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "OldDay");
            xmltw_Data.WriteAttributeString("Value", OldDay.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(TodayHour);
            Objo.Add(YesterdayHour);
            Objo.Add(MaintenancorHour);
            Objo.Add(TotalHour);
        }
        /// <summary>
        /// Hourly mean of Obji[4], sampled once per clock minute. Samples go into a 60-slot buffer
        /// that the state file stores as TmpSignalBuffer0 to TmpSignalBuffer59. When the clock hour
        /// changes or the buffer fills, the mean of the stored samples becomes the output and the
        /// buffer restarts. Between those moments, and while disabled, the output holds the last
        /// mean.
        /// </summary>
        public static void Avrage(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            float TmpSignalIn = float.Parse(Obji[4].ToString());
            //Internal Variable
            int OldTimeunit = 0;
            // TmpTime is loaded and saved but not used in the calculation.
            DateTime TmpTime = DateTime.Now;
            float[] TmpSignalBuffe = new float[60];
            int TmpCurBufferIndex = 0;
            int OldHour = 0;
            float TmpQ = 0;
            //Read Data in PS Directory
            String FileName = PFName + "\\Avrage_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);

                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "TmpQ":
                            TmpQ = float.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "OldTimeunit":
                            OldTimeunit = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpCurBufferIndex":
                            TmpCurBufferIndex = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "OldHour":
                            OldHour = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                    // Buffer slots are matched by exact name, so a slot missing from the file
                    // stays 0. Slots at or beyond the current index may still hold samples from
                    // earlier hours, but they are not summed.
                    if (node.Attributes["Name"].InnerText.StartsWith("TmpSignalBuffer"))
                    {
                        for (int i = 0; i < 60; i++)
                        {
                            if (node.Attributes["Name"].InnerText == "TmpSignalBuffer" + i.ToString())
                            {
                                TmpSignalBuffe[i] = float.Parse(node.Attributes["Value"].InnerText);
                                break;
                            }
                        }
                    }
                }
            }
            if (TmpFbEn)
            {
                // OldTimeunit is updated only while enabled. After a pause, the first enabled call
                // stores a sample whenever the minute differs from the one last seen.
                if (DateTime.Now.Minute != OldTimeunit)
                {
                    // One sample is stored per new clock minute, and the index advances after the
                    // store. Over a normal hour this fills slots 0 to 59. The array holds exactly
                    // 60 values, so the average below is also taken, and the index reset, once
                    // all 60 are filled.
                    TmpSignalBuffe[TmpCurBufferIndex++] = TmpSignalIn;
                }
                OldTimeunit = DateTime.Now.Minute;
                // The hourly average is taken when the clock hour differs from the stored hour, or
                // when the buffer is full because the clock came back to the stored hour, and at
                // least one sample exists. The index check prevents dividing by zero.
                // If the block is first enabled at minute 30, the first average covers about 30
                // samples, not 60.
                if (((DateTime.Now.Hour != OldHour) || (TmpCurBufferIndex == 60)) && (TmpCurBufferIndex != 0))
                { 
                    // With no state file, OldHour and OldTimeunit start at 0. A first call at
                    // 10:30 stores one sample, sees hour 10 differ from 0, outputs that single
                    // sample as the mean and records hour 10. Later, samples of 1.0, 2.0 and 3.0
                    // would give (1 + 2 + 3) / 3 = 2.
                    float Tmp = 0;
                    for (int i = 0; i < TmpCurBufferIndex; i++)
                    {
                        Tmp = Tmp + TmpSignalBuffe[i];
                    }
                    TmpQ = (float)(Tmp / TmpCurBufferIndex);
                    TmpCurBufferIndex = 0;
                    OldHour = DateTime.Now.Hour;
                }
            }
            
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTime");
            xmltw_Data.WriteAttributeString("Value", TmpTime.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpQ");
            xmltw_Data.WriteAttributeString("Value", TmpQ.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "OldTimeunit");
            xmltw_Data.WriteAttributeString("Value", OldTimeunit.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpCurBufferIndex");
            xmltw_Data.WriteAttributeString("Value", TmpCurBufferIndex.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "OldHour");
            xmltw_Data.WriteAttributeString("Value", OldHour.ToString());
            xmltw_Data.WriteEndElement();
            // All 60 slots are written on every call so the reader finds each one on the next
            // call.
            for (int i = 0; i < 60; i++)
            {
                xmltw_Data.WriteStartElement("Tag");
                xmltw_Data.WriteAttributeString("Name", "TmpSignalBuffer" + i.ToString());
                xmltw_Data.WriteAttributeString("Value", TmpSignalBuffe[i].ToString());
                xmltw_Data.WriteEndElement();
            }
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(TmpQ);
        }
        /// <summary>
        /// Places Obji[3] and Obji[4], in an order chosen by Obji[5], into the i1 and i2 members of
        /// a Float2ShortUnion and appends its f member. No state file is used, and Obji[0] to
        /// Obji[2] are not read.
        /// </summary>
        public static void int2Float(List<object> Obji, ref List<object> Objo)
        {
            //由16位整數Ints轉為32位浮點數Float Objo[0]
            Float2ShortUnion Value = new Float2ShortUnion();
            bool TmpSwap = bool.Parse(Obji[5].ToString());            //Obji[5] 高低字交換
            // ushort.Parse accepts only 0 to 65535 and throws otherwise, so each word must arrive
            // as an unsigned value.
            ushort Input1 = ushort.Parse(Obji[3].ToString());         //Obji[3] 32位浮點數(1-16位) in1
            ushort Input2 = ushort.Parse(Obji[4].ToString());         //Obji[4] 32位浮點數(16-32位) in2
            if (TmpSwap)
            {
                Value.i1 = Input2;
                Value.i2 = Input1;
            }
            else
            {
                Value.i1 = Input1;
                Value.i2 = Input2;
            }
            Objo.Add(Value.f);                                        //Objo[0] 32位浮點數
        }

        /// <summary>
        /// Assigns the parsed Obji[3] to the f member of a Float2ShortUnion and appends its i1 and
        /// i2 members, i2 first when Obji[4] is true. No state file is used.
        /// </summary>
        public static void Float2int(List<object> Obji, ref List<object> Objo)
        {
            Float2ShortUnion Value = new Float2ShortUnion();
            Value.f = float.Parse(Obji[3].ToString());

            bool TmpSwap = bool.Parse(Obji[4].ToString());
            if (TmpSwap)
            {
                Objo.Add(Value.i2);
                Objo.Add(Value.i1);
            }
            else
            {
                Objo.Add(Value.i1);
                Objo.Add(Value.i2);
            }
        }

        /// <summary>
        /// Assigns Obji[3] to Obji[6], in order, to b1 to b4 of a Float2ByteUnion and appends its f
        /// member. byte.Parse accepts only 0 to 255 and throws otherwise.
        /// </summary>
        public static void byte2Float(List<object> Obji, ref List<object> Objo)
        {
            Float2ByteUnion Value = new Float2ByteUnion();
            Value.b1 = byte.Parse(Obji[3].ToString());
            Value.b2 = byte.Parse(Obji[4].ToString());
            Value.b3 = byte.Parse(Obji[5].ToString());
            Value.b4 = byte.Parse(Obji[6].ToString());

            Objo.Add(Value.f);
        }
        /// <summary>
        /// Assigns the parsed Obji[3] to f and appends b1 to b4 in that fixed order. Unlike the
        /// word conversions, it has no swap flag.
        /// </summary>
        public static void Float2byte(List<object> Obji, ref List<object> Objo)
        {
            Float2ByteUnion Value = new Float2ByteUnion();
            Value.f = float.Parse(Obji[3].ToString());
            Objo.Add(Value.b1);
            Objo.Add(Value.b2);
            Objo.Add(Value.b3);
            Objo.Add(Value.b4);
        }
        /// <summary>
        /// Averages up to three inputs, leaving out any that equal the marker value Obji[6]. No
        /// state file is used, and the result is a double.
        /// </summary>
        public static void TwoOutOfThreeAverage(List<object> Obji, ref List<object> Objo)
        {
            double TmpInput1 = double.Parse(Obji[3].ToString());
            double TmpInput2 = double.Parse(Obji[4].ToString());
            double TmpInput3 = double.Parse(Obji[5].ToString());
            double TmpDTPoint = double.Parse(Obji[6].ToString());
            int TmpQNum = 0;
            double TmpOutput = 0;
            // Exclusion uses exact equality. Example with a marker of -1: inputs 10, 12 and -1
            // give (10 + 12) / 2 = 11, and a single valid input is returned as it is.
            if (TmpInput1 != TmpDTPoint)
            {
                TmpOutput = TmpInput1;
                TmpQNum = TmpQNum + 1;
            }
            if (TmpInput2 != TmpDTPoint)
            {
                TmpOutput = TmpOutput + TmpInput2;
                TmpQNum = TmpQNum + 1;
            }
            if (TmpInput3 != TmpDTPoint)
            {
                TmpOutput = TmpOutput + TmpInput3;
                TmpQNum = TmpQNum + 1;
            }
            // When all three equal the marker the count is 0, so this branch returns the marker
            // itself instead of dividing by zero.
            if ((TmpInput1 == TmpDTPoint) && (TmpInput2 == TmpDTPoint) && (TmpInput3 == TmpDTPoint))
            {
                Objo.Add(TmpDTPoint);
            }
            else
            {
                Objo.Add(TmpOutput / TmpQNum);
            }
        }
        /// <summary>
        /// Two-unit controller that drives P1CMD and P2CMD through a request state machine. When
        /// Obji[5] is true, requests come from edges of StopFl and Duty1Fl. Otherwise, with Obji[6]
        /// true, they come from the value in Obji[7] compared with two thresholds while Obji[8] is
        /// false, and from the same flags while it is true. Obji[4] sets the preferred unit: 0
        /// none, 1 unit 1, 2 unit 2, 10 alternating. States: 0 idle, 1 select a unit, 2 watch the
        /// preferred unit, 3 wait Obji[17] ms, 10 stop after Obji[18] ms.
        /// </summary>
        public static void StationCtrl2(List<object> Obji, ref List<object> Objo)
        {
            string PFName = Obji[0].ToString();
            string PGName = Obji[1].ToString();
            string FBName = Obji[2].ToString();
            bool TmpFbEn = bool.Parse(Obji[3].ToString());
            int TmpMode = int.Parse(Obji[4].ToString());
            bool TmpRemoteIn = bool.Parse(Obji[5].ToString());
            bool TmpPressureIn = bool.Parse(Obji[6].ToString());
            float TmpPressureSet = float.Parse(Obji[7].ToString());
            bool TmpLocalIn = bool.Parse(Obji[8].ToString());
            bool StopFl = bool.Parse(Obji[9].ToString());
            bool Duty1Fl = bool.Parse(Obji[10].ToString());
            bool TmpAuto1 = bool.Parse(Obji[11].ToString());
            bool TmpAuto2 = bool.Parse(Obji[12].ToString());
            bool TmpManual1 = bool.Parse(Obji[13].ToString());
            bool TmpManual2 = bool.Parse(Obji[14].ToString());
            float Parameter210 = float.Parse(Obji[15].ToString());
            float Parameter220 = float.Parse(Obji[16].ToString());
            long Parameter230 = long.Parse(Obji[17].ToString());
            long Parameter250 = long.Parse(Obji[18].ToString());
            //Internal Variable
            bool P1CMDIn = false;
            bool P2CMDIn = false;

            // AlmFl2 and AlmFl3 hold the previous StopFl and Duty1Fl, saved as StopFlOld and
            // Duty1FlOld, for edge detection. State1 holds the previous final State, saved as
            // StateOld.
            bool AlmFl2 = false;
            bool AlmFl3 = false;
            int State = 0;

            int State1 = 0;
            // TmpIntNum counts the units reported in manual and starts from 0 on every call.
            int TmpIntNum = 0;
            // CyclicDuty, 1 or 2, picks the preferred unit in mode 10 and defaults to 1 when there
            // is no state file.
            int CyclicDuty = 1;
            DateTime TmpTime = DateTime.Now;
            //Read Data in PS Directory
            String FileName = PFName + "\\StationCtrl2s_" + PGName + "_" + FBName;
            if (File.Exists(FileName))
            {
                XmlDocument Readxml = new XmlDocument();
                Readxml.XmlResolver = null;
                Readxml.Load(FileName);

                XmlNodeList LoadData = Readxml.GetElementsByTagName("Tag");
                foreach (XmlNode node in LoadData)
                {
                    switch (node.Attributes["Name"].InnerText)
                    {
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(node.Attributes["Value"].InnerText));
                            break;
                        case "P1CMD":
                            P1CMDIn = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "P2CMD":
                            P2CMDIn = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "State":
                            State = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "StopFlOld":
                            AlmFl2 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "Duty1FlOld":
                            AlmFl3 = bool.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "TmpCyclicDuty":
                            CyclicDuty = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                        case "StateOld":
                            State1 = int.Parse(node.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            if (TmpFbEn)
            {
                if (TmpRemoteIn)
                {
                    // A rising edge of Duty1Fl requests selection (state 1). Otherwise a rising
                    // edge of StopFl starts the stop delay (state 10); if both edges arrive
                    // together, only Duty1Fl acts. With Duty1Fl held, state 1 moves to 2 and state
                    // 3 moves to 1. State1 was saved from the previous final State, so here it
                    // equals the State loaded for this call.
                    if (Duty1Fl && !AlmFl3)
                    {
                        State = 1;
                    }
                    else if (StopFl && !AlmFl2)
                    {
                        State = 10;
                        TmpTime = DateTime.Now;
                    }
                    else if (Duty1Fl)
                    {
                        if (AlmFl3)
                        {
                            if (State1 == 1)
                            {
                                State = 2;
                            }
                            else if (State1 == 3)
                            {
                                State = 1;
                            }
                        }
                    }
                }
                else if (TmpPressureIn)
                {
                    // With Obji[8] false, the thresholds decide. Example with Parameter210 1.5 and
                    // Parameter220 3.0: a value of 3.2 requests selection from state 0 or 3, and
                    // 1.0 enters state 10. Values between 1.5 and 3.0 change nothing, which leaves
                    // a band between start and stop.
                    if (!TmpLocalIn)
                    {
                        if (TmpPressureSet >= Parameter220)
                        {
                            if (State == 0 || State == 3)
                            {
                                State = 1;
                            }
                        }
                        else if (TmpPressureSet <= Parameter210)
                        {
                            // The stop timer starts only on entry to state 10, so repeated low
                            // readings do not extend the delay. After the delay the state returns
                            // to 0, and if the value is still at or below Parameter210, the next
                            // call enters state 10 again with a new timer.
                            if (State != 10)
                                TmpTime = DateTime.Now;
                            State = 10;
                        }
                    }
                    else if (Duty1Fl && !AlmFl3)
                    {
                        State = 1;
                    }
                    else if (StopFl && !AlmFl2)
                    {
                        State = 10;
                        TmpTime = DateTime.Now;
                    }
                    else if (Duty1Fl)
                    {
                        if (AlmFl3)
                        {
                            if (State1 == 1)
                            {
                                State = 2;
                            }
                            else if (State1 == 3)
                            {
                                State = 1;
                            }
                        }
                    }
                }
            }
            else
            {
                // When disabled, the state is forced to 0 and both commands off; the switch below
                // then finds no case for state 0.
                State = 0;
                P1CMDIn = false;
                P2CMDIn = false;
            }
            switch (State)
            {
                case 1:
                    // State 1 chooses a unit according to the mode; mode 0 turns both units off.
                    switch (TmpMode)
                    {
                        case 0:
                            P1CMDIn = false;
                            P2CMDIn = false;
                            break;
                        case 1:
                            // If either unit reports manual, TmpIntNum is at least 1 and the
                            // commands are left as they are. Otherwise the preferred unit runs if
                            // it is in auto, falling back to the other unit in auto; if neither is
                            // in auto, nothing changes. The state stays 1 until a request path
                            // above moves it.
                            if (TmpManual1)
                                TmpIntNum++;
                            if (TmpManual2)
                                TmpIntNum++;
                            if (TmpIntNum < 1)
                            {
                                if (TmpAuto1 && !TmpManual1)
                                {
                                    P1CMDIn = true;
                                    P2CMDIn = false;
                                }
                                else if (TmpAuto2 && !TmpManual2)
                                {
                                    P1CMDIn = false;
                                    P2CMDIn = true;
                                }
                            }
                            break;
                        case 2:
                            // Mode 2 works like mode 1 with the preference reversed.
                            if (TmpManual1)
                                TmpIntNum++;
                            if (TmpManual2)
                                TmpIntNum++;
                            if (TmpIntNum < 1)
                            {
                                if (TmpAuto2 && !TmpManual2)
                                {
                                    P1CMDIn = false;
                                    P2CMDIn = true;
                                }
                                else if (TmpAuto1 && !TmpManual1)
                                {
                                    P1CMDIn = true;
                                    P2CMDIn = false;
                                }
                            }
                            break;
                        case 10:
                            // Mode 10 takes its preference from CyclicDuty, which toggles each
                            // time a stop delay completes in state 10.
                            switch (CyclicDuty)
                            {
                                case 1:
                                    if (TmpManual1)
                                        TmpIntNum++;
                                    if (TmpManual2)
                                        TmpIntNum++;
                                    if (TmpIntNum < 1)
                                    {
                                        if (TmpAuto1 && !TmpManual1)
                                        {
                                            P1CMDIn = true;
                                            P2CMDIn = false;
                                        }
                                        else if (TmpAuto2 && !TmpManual2)
                                        {
                                            P1CMDIn = false;
                                            P2CMDIn = true;
                                        }
                                    }
                                    break;
                                case 2:
                                    if (TmpManual1)
                                        TmpIntNum++;
                                    if (TmpManual2)
                                        TmpIntNum++;
                                    if (TmpIntNum < 1)
                                    {
                                        if (TmpAuto2 && !TmpManual2)
                                        {
                                            P1CMDIn = false;
                                            P2CMDIn = true;
                                        }
                                        else if (TmpAuto1 && !TmpManual1)
                                        {
                                            P1CMDIn = true;
                                            P2CMDIn = false;
                                        }
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
                case 2:
                    switch (TmpMode)
                    {
                        case 1:
                            // In state 2 and mode 1, if unit 1 is in auto but not commanded, for
                            // example because unit 2 was chosen as fallback, the reselection delay
                            // starts. The later pass through state 3 back to 1 lets the preference
                            // pick unit 1 again.
                            if (TmpAuto1 && !P1CMDIn)
                            {
                                TmpTime = DateTime.Now;
                                State = 3;
                            }
                            break;
                        case 2:
                            if (TmpAuto2 && !P2CMDIn)
                            {
                                TmpTime = DateTime.Now;
                                State = 3;
                            }
                            break;
                        case 10:
                            switch (CyclicDuty)
                            {
                                case 1:
                                    if (TmpAuto1 && !P1CMDIn)
                                    {
                                        TmpTime = DateTime.Now;
                                        State = 3;
                                    }
                                    break;
                                case 2:
                                    if (TmpAuto2 && !P2CMDIn)
                                    {
                                        TmpTime = DateTime.Now;
                                        State = 3;
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
                case 3:
                    // After Obji[17] milliseconds, state 3 returns to 1 for a new selection.
                    if ((DateTime.Now - TmpTime).TotalMilliseconds > Parameter230)
                    {
                        State = 1;
                    }
                    break;
                case 10:
                    // Example with Parameter250 5000: a stop request at t = 0 keeps the commands
                    // as they are. The first call after 5 s turns both off and returns to state 0,
                    // and in mode 10 it also switches the preference to the other unit.
                    if ((DateTime.Now - TmpTime).TotalMilliseconds > Parameter250)
                    {
                        P1CMDIn = false;
                        P2CMDIn = false;
                        State = 0;
                        if (TmpMode == 10)
                        {
                            if (CyclicDuty == 1)
                            {
                                CyclicDuty = 2;
                            }
                            else
                            {
                                CyclicDuty = 1;
                            }
                        }
                    }
                    break;
            }
            // After the state logic, a commanded unit whose auto flag is false is switched off,
            // and the reselection delay starts in state 3; after Obji[17] milliseconds, state 1
            // can hand over to the other unit. This runs in every state, including 10, and
            // overrides the state chosen above.
            if (!TmpAuto1)
            {
                if (P1CMDIn)
                {
                    TmpTime = DateTime.Now;
                    P1CMDIn = false;
                    State = 3;
                }
            }
            if (!TmpAuto2)
            {
                if (P2CMDIn)
                {
                    TmpTime = DateTime.Now;
                    P2CMDIn = false;
                    State = 3;
                }
            }
            // The previous flag values and the final state are saved for the next call's edge
            // checks.
            AlmFl2 = StopFl;
            AlmFl3 = Duty1Fl;
            State1 = State;
            //Save Data in PS Directory
            FileStream file_Data = new FileStream(FileName, FileMode.Create);
            XmlTextWriter xmltw_Data = new XmlTextWriter(file_Data, null);
            xmltw_Data.Formatting = Formatting.Indented;
            xmltw_Data.Indentation = 5;
            xmltw_Data.WriteStartDocument();
            xmltw_Data.WriteStartElement("StaticData");
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpTime");
            xmltw_Data.WriteAttributeString("Value", TmpTime.ToFileTime().ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "P1CMD");
            xmltw_Data.WriteAttributeString("Value", P1CMDIn.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "P2CMD");
            xmltw_Data.WriteAttributeString("Value", P2CMDIn.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "State");
            xmltw_Data.WriteAttributeString("Value", State.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "StopFlOld");
            xmltw_Data.WriteAttributeString("Value", AlmFl2.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "Duty1FlOld");
            xmltw_Data.WriteAttributeString("Value", AlmFl3.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "TmpCyclicDuty");
            xmltw_Data.WriteAttributeString("Value", CyclicDuty.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteStartElement("Tag");
            xmltw_Data.WriteAttributeString("Name", "StateOld");
            xmltw_Data.WriteAttributeString("Value", State1.ToString());
            xmltw_Data.WriteEndElement();
            xmltw_Data.WriteEndElement();
            xmltw_Data.Close();

            Objo.Add(P1CMDIn);
            Objo.Add(P2CMDIn);
            Objo.Add(State);
        }
        /// <summary>
        /// Reads no inputs and appends nothing to Objo.
        /// </summary>
        public static void StationCtrl3(List<object> Obji, ref List<object> Objo)
        {
        }
        /// <summary>
        /// Reads no inputs and appends nothing to Objo.
        /// </summary>
        public static void StationCtrl4(List<object> Obji, ref List<object> Objo)
        {
        }
        /// <summary>
        /// Ignores Obji and appends four int zeros.
        /// </summary>
        public static void ReadSysInfo(List<object> Obji, ref List<object> Objo)
        {
            Objo.Add(0);
            Objo.Add(0);
            Objo.Add(0);
            Objo.Add(0);
        }
        /// <summary>
        /// Reads no inputs and appends nothing to Objo.
        /// </summary>
        public static void AHU(List<object> Obji, ref List<object> Objo)
        {

        }
    }
}
