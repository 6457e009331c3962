/*
 * Steps timer and signal-generator blocks that are meant to be called again and again, each call
 * advancing one block instance by one scan. Every method reads its inputs from Obji and reloads
 * its previous state from an XML file in the folder given by Obji[0]. It acts on the edge between
 * the stored and current trigger and on wall-clock milliseconds since a stored timestamp, then
 * rewrites the file and appends outputs to Objo. The file name joins a per-method prefix with
 * Obji[1] and Obji[2], so equal names share one state. Timing resolution depends on how often the
 * caller runs each block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Timers
{
    /// <summary>
    /// Derives from MarshalByRefObject but declares no fields and only static methods, so nothing
    /// survives between calls except what each method writes to its state file.
    /// </summary>
    public class TimerBlocks : MarshalByRefObject 
    {

        /// <summary>
        /// On-delay timer: Q turns true once the trigger has been held true for Delay milliseconds,
        /// and stays true until the trigger falls. Example with Delay 1000 and a rising edge at
        /// t=0: the call at 0 enters state 1, records the start and outputs false, 0. The call at
        /// 400 is in state 2 and outputs false, 400. The call at 1050 outputs true, 1050 and
        /// latches state 3. Later calls output true, 0, because Pass is only set in state 2.
        /// </summary>
        public static  void OnTimer(List<object> Obji, ref List<object> Objo)
        {
          //Обработка входых параметров 
            string FilePath = Obji[0].ToString();
            // Obji[1] and Obji[2] only name the state file. Obji[3] goes through bool.Parse, so
            // its text must read True or False. Obji[4] is the delay in milliseconds.
            string ClassName = Obji[1].ToString();
            string InstanceName = Obji[2].ToString();
            // Defaults used when no state file exists yet; with OldTrg false, a first call that
            // already has TrgIn true counts as a rising edge.
            bool OldTrg = false;
            DateTime OldDT = DateTime.Now;
            int CurState = 0;
            bool Q = false;
            bool TrgIn = bool.Parse(Obji[3].ToString());
            long Delay = long.Parse(Obji[4].ToString());
            // Pass is never read back from the file, so it starts at 0 on every call and is only
            // given a value in state 2.
            int Pass = 0;
          //Определение пути и имени временного файла 
            string Path= FilePath+@"\OnTimer_"+ClassName+"_"+InstanceName;
            
          //Чтение временного файла 
            if (File.Exists(Path))
            {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path);
            // Tags are matched by their Name attribute only; tags this method does not know, such
            // as PassTimer and Q, are skipped, and a missing tag leaves the default from above.
            XmlNodeList items = doc.GetElementsByTagName("Tag");
            foreach(XmlNode item in items)
           {
           switch (item.Attributes["Name"].InnerText )
           {
               case "OldTrg":
                    OldTrg = bool.Parse(item.Attributes["Value"].InnerText);
                    break;
               case "OldDT":
                    // The timestamp is stored with ToFileTime and restored with FromFileTime, so
                    // it comes back in local time, matching DateTime.Now used for the comparisons.
                    OldDT = DateTime.FromFileTime(long.Parse(item.Attributes["Value"].InnerText));
                    break;
               case "CurState":
                    CurState = int.Parse(item.Attributes["Value"].InnerText);
                    break;
           }
           }
            }
            
          //Выпонение алгоритма работы таймера 
            if (TrgIn == true && OldTrg == false) CurState = 1; //Появление переднего фронта входных данных
            // While the trigger stays false and was already false, CurState is left as loaded, so
            // state 0 from the last falling edge persists.
            if (TrgIn == false) { if (OldTrg==true) CurState=0 ; } //Пропажа входных данных
            // States: 0 idle, 1 just started, 2 counting, 3 elapsed. State 1 lasts only for the
            // rising-edge call, because it moves straight on to 2.
            switch (CurState)
            {
                case 0: //Состояние ожидания
                    Q = false;
                    break;
                case 1: //Входные данные в начальном состоянии
                    Q = false;
                    // The count starts at the call that saw the rising edge, not at the moment the
                    // trigger actually changed between calls.
                    OldDT = DateTime.Now;
                    Pass = 0;
                    CurState = 2;
                    break;
                case 2: //Обработка входных данных
                    Q = true;
                    DateTime TmpDt = DateTime.Now;
                    TimeSpan TmpTs = TmpDt.Subtract(OldDT);
                    // Pass and the comparison below each read DateTime.Now separately; Pass is the
                    // elapsed time reported to the caller.
                    Pass = (int)TmpTs.TotalMilliseconds;
                    // The test is inclusive, so an elapsed time of exactly Delay already sets Q.
                    if ((DateTime.Now - OldDT).TotalMilliseconds >= Delay ) 
                    { 
                        Q = true; 
                        CurState = 3; 
                    }
                    else 
                    { 
                        Q = false;
                        CurState = 2;
                    }
                    break;
                case 3: //Конец работы.
                    Q = true;
                    // State 3 is left only by the falling-edge check before the switch; a rising
                    // edge cannot occur without a falling one first.
                    CurState = 3;
                    break;
            }
            // Stored after the state machine so the next call compares its trigger against this
            // call's value to find edges.
            OldTrg = TrgIn;
          //Запись временного файла. 
            FileStream fs = new FileStream(Path, FileMode.Create);
            XmlTextWriter w = new XmlTextWriter(fs, null);
            w.Formatting = Formatting.Indented;
            w.Indentation = 5;
            w.WriteStartDocument();
            w.WriteStartElement("StaticData");
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "OldTrg"); w.WriteAttributeString("Value", OldTrg.ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "OldDT"); w.WriteAttributeString("Value", OldDT.ToFileTime().ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "CurState"); w.WriteAttributeString("Value", CurState.ToString()); w.WriteEndElement();
            // PassTimer and Q are written out but never read back by this method.
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "PassTimer"); w.WriteAttributeString("Value", Pass.ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "Q"); w.WriteAttributeString("Value", Q.ToString()); w.WriteEndElement();
            w.WriteEndElement();
            w.Close();
          //Обработка выходных данных
            Objo.Add(Q);
            Objo.Add(Pass);
        }

        /// <summary>
        /// Square-wave generator: while the trigger is held true, Q flips every Delay milliseconds;
        /// while it is false, Q is false. Example with Delay 500 and a toggle at t=0: the next
        /// flips happen at the first calls at or after 500 and 1000, giving a period of about twice
        /// Delay. Q is read back from the file, because each flip depends on its previous value.
        /// </summary>
        public static void PulseGen(List<object> Obji, ref List<object> Objo)
        {
            //Обработка входых параметров 
            string FilePath = Obji[0].ToString();
            string ClassName = Obji[1].ToString();
            string InstanceName = Obji[2].ToString();
            bool OldTrg = false;
            DateTime OldDT = DateTime.Now;
            int CurState = 0;
            bool Q = false;
            bool TrgIn = bool.Parse(Obji[3].ToString());
            // Obji layout matches OnTimer: folder, class name, instance name, trigger text, delay
            // in milliseconds.
            long Delay = long.Parse(Obji[4].ToString());
            //Определение пути и имени временного файла 
            string Path= FilePath+@"\PulseGen_"+ClassName+"_"+InstanceName;

            //Чтение временного файла 
            if (File.Exists(Path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path);
                XmlNodeList items = doc.GetElementsByTagName("Tag");
                foreach (XmlNode item in items)
                {
                    switch (item.Attributes["Name"].InnerText)
                    {
                        case "OldTrg":
                            OldTrg = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "OldDT":
                            OldDT = DateTime.FromFileTime(long.Parse(item.Attributes["Value"].InnerText));
                            break;
                        case "CurState":
                            CurState = int.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "Q":
                            Q = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            //Выпонение алгоритма работы таймера 
            if (TrgIn == true && OldTrg == false) CurState = 1; //Появление переднего фронта входных данных
            if (TrgIn == false) { if (OldTrg == true) CurState = 0; } //Пропажа входных данных
            // Together with the line above, any call with TrgIn false ends in state 0. With TrgIn
            // true and OldTrg true, CurState stays 1 as loaded, so only states 0 and 1 occur.
            if (TrgIn == false && OldTrg == false) CurState = 0; //Состояние покоя
            switch (CurState)
            {
                case 0: //Состояние ожидания
                    Q = false;
                    break;
                case 1: //Входные данные в начальном состоянии
                    // The rising edge does not reset OldDT. The first flip of a run is therefore
                    // timed from the stored time of the last flip, or from this call if no file
                    // exists. After a long idle period, the first call of a new run flips Q at
                    // once.
                    if ((DateTime.Now - OldDT).TotalMilliseconds >= Delay)
                    {
                        if (Q == false) Q = true; else Q = false;                         
                        // The next half period is measured from the call that flipped, not from
                        // the ideal deadline, so each flip can come later by up to one call
                        // interval.
                        OldDT = DateTime.Now;              
                    }
                    break;
            }
            // As in OnTimer, the trigger is saved after the state machine so the next call can
            // detect edges.
            OldTrg = TrgIn;
            //Запись временного файла. 
            FileStream fs = new FileStream(Path, FileMode.Create);
            XmlTextWriter w = new XmlTextWriter(fs, null);
            w.Formatting = Formatting.Indented;
            w.Indentation = 5;
            w.WriteStartDocument();
            w.WriteStartElement("StaticData");
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "OldTrg"); w.WriteAttributeString("Value", OldTrg.ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "OldDT"); w.WriteAttributeString("Value", OldDT.ToFileTime().ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "CurState"); w.WriteAttributeString("Value", CurState.ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "Q"); w.WriteAttributeString("Value", Q.ToString()); w.WriteEndElement();
            w.WriteEndElement();
            w.Close();
            //Обработка выходных данных
            Objo.Add(Q);
        }

        /// <summary>
        /// Off-delay block: once the trigger falls, TmpQ becomes true after more than Delay
        /// milliseconds and stays true until the next rising edge. Example with Delay 2000 and a
        /// falling edge at t=0: calls at 0 and 1500 output false, 0 and false, 1500. The call at
        /// 2100 outputs true, 2100 and enters state 2. Later calls keep true, 2100, since ETime is
        /// only updated in state 1.
        /// </summary>
        public static void OffTimer(List<object> Obji, ref List<object> Objo)
        {
            //Обработка входных параметров 
            string FilePath = Obji[0].ToString();
            string ClassName = Obji[1].ToString();
            string InstanceName = Obji[2].ToString();
            bool TrgOld = false;
            DateTime TmpTime = DateTime.Now;
            double ETime = 0;
            // State 0 means the trigger is held or idle. It has no case in the switch below, so
            // TmpQ keeps the false set at the rising edge.
            int State = 0;
            bool TmpQ = false;
            bool TrgIn = bool.Parse(Obji[3].ToString());
            // Inputs are laid out as in the other blocks: folder, class name, instance name,
            // trigger text, delay in milliseconds.
            long Delay = long.Parse(Obji[4].ToString());

            //Определение пути и имени временного файла 
            string Path = FilePath + @"\OffTimer_" + ClassName + "_" + InstanceName;

            //Чтение временного файла 
            if (File.Exists(Path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path);
                XmlNodeList items = doc.GetElementsByTagName("Tag");
                foreach (XmlNode item in items)
                {
                    switch (item.Attributes["Name"].InnerText)
                    {
                        case "TrgOld":
                            TrgOld = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(item.Attributes["Value"].InnerText));
                            break;
                        case "ETime":
                            // ETime is written with ToString and read with double.Parse, both
                            // using the current culture.
                            ETime = double.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "State":
                            State = int.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "TmpQ":
                            TmpQ = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            //Выпонение алгоритма работы таймера
            if (TrgIn == true && TrgOld == false) //Появление переднего фронта входных данных
            {
                TmpQ = false;
                ETime = 0;
                State = 0;
            }
            else if (TrgIn == false)
            {
                if (TrgOld == true) //Пропажа входных данных
                {
                    TmpQ = false;
                    ETime = 0;
                    State = 1;
                    // The off-delay is measured from the call that saw the falling edge.
                    TmpTime = DateTime.Now;
                }
            }
            switch (State)
            {
                case 1: //Входные данные пропали
                    ETime = (DateTime.Now - TmpTime).TotalMilliseconds;
                    // A strict comparison: an elapsed time of exactly Delay still outputs false.
                    if (ETime > Delay)
                    {
                        TmpQ = true; 
                        State = 2;
                    }
                    else 
                    { 
                        TmpQ = false;
                        State = 1;
                    }
                    break;
                case 2: //Конец работы.
                    TmpQ = true;
                    break;
            }
            TrgOld = TrgIn;
            //Запись временного файла. 
            FileStream fs = new FileStream(Path, FileMode.Create);
            XmlTextWriter w = new XmlTextWriter(fs, null);
            w.Formatting = Formatting.Indented;
            w.Indentation = 5;
            w.WriteStartDocument();
            w.WriteStartElement("StaticData");
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TrgOld"); w.WriteAttributeString("Value", TrgOld.ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpTime"); w.WriteAttributeString("Value", TmpTime.ToFileTime().ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpQ"); w.WriteAttributeString("Value", TmpQ.ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "ETime"); w.WriteAttributeString("Value", ETime.ToString()); w.WriteEndElement();
            w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "State"); w.WriteAttributeString("Value", State.ToString()); w.WriteEndElement();
            w.WriteEndElement();
            w.Close();
            //Обработка выходных данных
            Objo.Add(TmpQ);
            Objo.Add(ETime);
        }

        /// <summary>
        /// Pulse train with separate on and off lengths. The rising edge sets TmpQ true at once.
        /// While the trigger is held, TmpQ stays true for Delay1 milliseconds, then false for
        /// Delay2, and repeats. Example with Delay1 200, Delay2 800 and calls every 100 ms from
        /// t=0: true at 0 and 100, false from 200, true again at 1000, so the period is 1000 ms.
        /// </summary>
        public static void PulseGen2(List<object> Obji, ref List<object> Objo)
        {
            //Обработка входых параметров 
            string FilePath = Obji[0].ToString();
            string ClassName = Obji[1].ToString();
            string InstanceName = Obji[2].ToString();
            bool TrgOld = false;
            DateTime TmpTime = DateTime.Now;
            bool TmpQ = false;
            bool TrgIn = bool.Parse(Obji[3].ToString());
            long Delay1 = long.Parse(Obji[4].ToString());
            // This block needs six inputs: Obji[5] is the length of the false phase in
            // milliseconds.
            long Delay2 = long.Parse(Obji[5].ToString());

            TimeSpan Temp;
            //Определение пути и имени временного файла 
            string Path = FilePath + @"\PulseGen2_" + ClassName + "_" + InstanceName;

            //Чтение временного файла 
            if (File.Exists(Path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path);
                XmlNodeList items = doc.GetElementsByTagName("Tag");
                foreach (XmlNode item in items)
                {
                    switch (item.Attributes["Name"].InnerText)
                    {
                        case "TrgOld":
                            TrgOld = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(item.Attributes["Value"].InnerText));
                            break;
                        case "TmpQ":
                            TmpQ = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            //Выпонение алгоритма работы таймера
            if (!TrgOld && TrgIn != false) //Появление переднего фронта входных данных
            {
                TmpTime = DateTime.Now;
                TmpQ = true;
            }
            else if (TrgOld && TrgIn != false) 
            {
                // The current phase is held only in TmpQ, which is why TmpQ is read back from the
                // file.
                if (TmpQ) //состояние формирования сигнала
                {
                    Temp = DateTime.Now - TmpTime;
                    if (Temp.TotalMilliseconds >= Delay1) //формирование сигнала закончено
                    {
                        TmpQ = false;
                        // The timestamp restarts at the switching call, so each phase is timed
                        // from the call that began it.
                        TmpTime = DateTime.Now;
                    }
                }
                else //состаяние формирования нулевого сигнала
                {
                    if ((DateTime.Now - TmpTime).TotalMilliseconds >= Delay2) //формирование нуля закончено
                    {
                        TmpQ = true;
                        TmpTime = DateTime.Now;
                    }
                }
            }
            else if (TrgOld && !TrgIn) //состояние покоя
            {
                TmpQ = false;
            }
            else //по всем остальным условиям
            {
                TmpQ = false;
            }
            TrgOld = TrgIn;
            //Запись временного файла. 
            FileStream fs = new FileStream(Path, FileMode.Create);
            {
                XmlTextWriter w = new XmlTextWriter(fs, null);
                w.Formatting = Formatting.Indented;
                w.Indentation = 5;
                w.WriteStartDocument();
                w.WriteStartElement("StaticData");
                w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TrgOld"); w.WriteAttributeString("Value", TrgOld.ToString()); w.WriteEndElement();
                w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpTime"); w.WriteAttributeString("Value", TmpTime.ToFileTime().ToString()); w.WriteEndElement();
                w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpQ"); w.WriteAttributeString("Value", TmpQ.ToString()); w.WriteEndElement();
                w.WriteEndElement();
                w.Close();
            }
            //Обработка выходных данных
            Objo.Add(TmpQ);
        }

        public static void RampGen(List<object> Obji, ref List<object> Objo)
        {
            //Обработка входых параметров 
            string FilePath = Obji[0].ToString();
            string ClassName = Obji[1].ToString();
            string InstanceName = Obji[2].ToString();
            bool TrgOld = false;
            DateTime TmpTime = DateTime.Now;
            bool TrgIn = bool.Parse(Obji[3].ToString());
            long DealyTime = long.Parse(Obji[4].ToString());
            // Angle is in degrees; the formula below turns it into radians with 2π/360.
            double Angle = double.Parse(Obji[5].ToString());

            // Every branch below assigns TmpQ, so the value loaded from the file never reaches the
            // output.
            double TmpQ = 0;
            //Определение пути и имени временного файла 
            string Path = FilePath + @"\RampGen_" + ClassName + "_" + InstanceName;

            //Чтение временного файла 
            if (File.Exists(Path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path);
                XmlNodeList items = doc.GetElementsByTagName("Tag");
                foreach (XmlNode item in items)
                {
                    switch (item.Attributes["Name"].InnerText)
                    {
                        case "TrgOld":
                            TrgOld = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(item.Attributes["Value"].InnerText));
                            break;
                        case "TmpQ":
                            TmpQ = double.Parse(item.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            //Выпонение алгоритма работы таймера
            {
                if (!TrgOld && TrgIn != false) //Появление переднего фронта входных данных
                {
                    TmpTime = DateTime.Now;
                    TmpQ = 0;
                }
                else if (TrgOld && TrgIn != false)
                {
                    double tmpTime = (DateTime.Now - TmpTime).TotalMilliseconds;
                    if (tmpTime >= DealyTime) //формирование отрезка времени
                    {
                        // The call that closes a segment outputs 0 and becomes the start of the
                        // next segment.
                        TmpQ = 0;
                        TmpTime = DateTime.Now;
                    }
                    else TmpQ = Math.Tan(2 * Math.PI * Angle / 360) * (tmpTime / 1000);
                }
                else if (TrgOld && !TrgIn) //состояние покоя
                {
                    TmpQ = 0;
                }
                else //по всем остальным условиям
                {
                    TmpQ = 0;
                }
                TrgOld = TrgIn;
                //Запись временного файла. 
                FileStream fs = new FileStream(Path, FileMode.Create);
                {
                    XmlTextWriter w = new XmlTextWriter(fs, null);
                    w.Formatting = Formatting.Indented;
                    w.Indentation = 5;
                    w.WriteStartDocument();
                    w.WriteStartElement("StaticData");
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TrgOld"); w.WriteAttributeString("Value", TrgOld.ToString()); w.WriteEndElement();
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpTime"); w.WriteAttributeString("Value", TmpTime.ToFileTime().ToString()); w.WriteEndElement();
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpQ"); w.WriteAttributeString("Value", TmpQ.ToString()); w.WriteEndElement();
                    w.WriteEndElement();
                    w.Close();
                }
                //Обработка выходных данных
                Objo.Add(TmpQ);
            }
        }

        /// <summary>
        /// Triangle generator: while the trigger is held, it rises with slope tan(Angle) per second
        /// for DealyTime milliseconds, then falls back at the same rate for another DealyTime.
        /// State 0 marks the rising leg and 1 the falling leg.
        /// </summary>
        public static void RampGen2(List<object> Obji, ref List<object> Objo)
        {
            //Обработка входых параметров 
            string FilePath = Obji[0].ToString();
            string ClassName = Obji[1].ToString();
            string InstanceName = Obji[2].ToString();
            bool TrgOld = false;
            DateTime TmpTime = DateTime.Now;
            bool TrgIn = bool.Parse(Obji[3].ToString());
            long DealyTime = long.Parse(Obji[4].ToString());
            double Angle = double.Parse(Obji[5].ToString());
            int State = 0;
            double TmpQ = 0;
            //Определение пути и имени временного файла 
            string Path = FilePath + @"\RampGen2_" + ClassName + "_" + InstanceName;

            //Чтение временного файла 
            if (File.Exists(Path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path);
                XmlNodeList items = doc.GetElementsByTagName("Tag");
                foreach (XmlNode item in items)
                {
                    switch (item.Attributes["Name"].InnerText)
                    {
                        case "TrgOld":
                            TrgOld = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(item.Attributes["Value"].InnerText));
                            break;
                        case "TmpQ":
                            TmpQ = double.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "State":
                            State = int.Parse(item.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            //Выпонение алгоритма работы таймера
            {
                // State is reset on a rising edge, so the first leg of a new run is always the
                // rising leg.
                if (!TrgOld && TrgIn != false) //Появление переднего фронта входных данных
                {
                    TmpTime = DateTime.Now;
                    TmpQ = 0;
                    State = 0;
                }
                else if (TrgOld && TrgIn != false)
                {
                    double tmpTime = (DateTime.Now - TmpTime).TotalMilliseconds;
                    if (tmpTime >= DealyTime) //формирование отрезка времени
                    {
                        // On the call that switches legs, TmpQ is not assigned, so the value
                        // loaded from the file, the previous call's output, is repeated once.
                        if (State == 0) State = 1; else State = 0;
                        TmpTime = DateTime.Now;
                    }
                    else
                    {
                        if (State == 0) TmpQ = Math.Tan(2 * Math.PI * Angle / 360) * (tmpTime / 1000);
                        else
                        {
                            // The falling leg starts from the peak the rising leg reaches at
                            // DealyTime. Example with Angle 45 and DealyTime 2000: the peak is
                            // 2.0, and 500 ms into the falling leg the output is 2.0 minus 0.5,
                            // which is 1.5.
                            TmpQ = Math.Tan(2 * Math.PI * Angle / 360) * ((double)DealyTime / 1000);
                            TmpQ -= Math.Tan(2 * Math.PI * Angle / 360) * ((DateTime.Now - TmpTime).TotalMilliseconds / 1000);
                        }
                    }
                }
                else if (TrgOld && !TrgIn) //состояние покоя
                {
                    TmpQ = 0;
                }
                else //по всем остальным условиям
                {
                    // Any call with the trigger false outputs 0; State is only reset at the next
                    // rising edge.
                    TmpQ = 0;
                }
                TrgOld = TrgIn;
                //Запись временного файла. 
                FileStream fs = new FileStream(Path, FileMode.Create);
                {
                    XmlTextWriter w = new XmlTextWriter(fs, null);
                    w.Formatting = Formatting.Indented;
                    w.Indentation = 5;
                    w.WriteStartDocument();
                    w.WriteStartElement("StaticData");
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TrgOld"); w.WriteAttributeString("Value", TrgOld.ToString()); w.WriteEndElement();
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpTime"); w.WriteAttributeString("Value", TmpTime.ToFileTime().ToString()); w.WriteEndElement();
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpQ"); w.WriteAttributeString("Value", TmpQ.ToString()); w.WriteEndElement();
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "State"); w.WriteAttributeString("Value", State.ToString()); w.WriteEndElement();
                    w.WriteEndElement();
                    w.Close();
                }
                //Обработка выходных данных
                Objo.Add(TmpQ);
            }
        }

        /// <summary>
        /// Sine generator: while the trigger is held, the output is sin(Fs·π·t), with t in seconds
        /// since the rising edge, so it swings between -1 and 1 with a frequency of Fs/2 hertz.
        /// </summary>
        public static void SinGen(List<object> Obji, ref List<object> Objo)
        {
            //Обработка входых параметров 
            string FilePath = Obji[0].ToString();
            string ClassName = Obji[1].ToString();
            string InstanceName = Obji[2].ToString();
            bool TrgOld = false;
            DateTime TmpTime = DateTime.Now;
            bool TrgIn = bool.Parse(Obji[3].ToString());
            // Fs is parsed with float.Parse under the current culture.
            float Fs = float.Parse(Obji[4].ToString());
            double TmpQ = 0;
            //Определение пути и имени временного файла 
            string Path = FilePath + @"\SinGen_" + ClassName + "_" + InstanceName;

            //Чтение временного файла 
            if (File.Exists(Path))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path);
                XmlNodeList items = doc.GetElementsByTagName("Tag");
                foreach (XmlNode item in items)
                {
                    switch (item.Attributes["Name"].InnerText)
                    {
                        case "TrgOld":
                            TrgOld = bool.Parse(item.Attributes["Value"].InnerText);
                            break;
                        case "TmpTime":
                            TmpTime = DateTime.FromFileTime(long.Parse(item.Attributes["Value"].InnerText));
                            // As in RampGen, every branch assigns TmpQ, so the loaded value is not
                            // used.
                            break;
                        case "TmpQ":
                            TmpQ = double.Parse(item.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            //Выпонение алгоритма работы таймера
            {
                if (!TrgOld && TrgIn != false) //Появление переднего фронта входных данных
                {
                    TmpTime = DateTime.Now;
                    // The rising-edge call outputs 0, the sine's value at t=0.
                    TmpQ = 0;
                }
                else if (TrgOld && TrgIn != false)
                {
                    double tmpTime = (DateTime.Now - TmpTime).TotalMilliseconds;
                    // Example: Fs 2 gives sin(2π·t), one cycle per second, so 250 ms after the
                    // rising edge the output is 1. The curve is only sampled at call times.
                    TmpQ = Math.Sin(Fs * Math.PI * (tmpTime / 1000));
                }
                else if (TrgOld && !TrgIn) //состояние покоя
                {
                    TmpQ = 0;
                }
                else //по всем остальным условиям
                {
                    TmpQ = 0;
                }
                TrgOld = TrgIn;
                //Запись временного файла. 
                FileStream fs = new FileStream(Path, FileMode.Create);
                {
                    XmlTextWriter w = new XmlTextWriter(fs, null);
                    w.Formatting = Formatting.Indented;
                    w.Indentation = 5;
                    w.WriteStartDocument();
                    w.WriteStartElement("StaticData");
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TrgOld"); w.WriteAttributeString("Value", TrgOld.ToString()); w.WriteEndElement();
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpTime"); w.WriteAttributeString("Value", TmpTime.ToFileTime().ToString()); w.WriteEndElement();
                    w.WriteStartElement("Tag"); w.WriteAttributeString("Name", "TmpQ"); w.WriteAttributeString("Value", TmpQ.ToString()); w.WriteEndElement();
                    w.WriteEndElement();
                    w.Close();
                }
                //Обработка выходных данных
                Objo.Add(TmpQ);
            }
        }
    }
}
