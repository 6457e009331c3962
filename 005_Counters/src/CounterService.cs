/*
 * Three counter routines that remember their state between calls by keeping it in a small XML file
 * for each counter instance. Each call reads its inputs by position from Obji and builds a file
 * path from a directory and identifiers. It loads any saved state, falling back to defaults when
 * no file exists, and applies one evaluation step. Rising edges are found by comparing each input
 * with the value stored on the previous call. The state file is then fully rewritten, and the
 * outputs are appended to Objo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Counters
{
    /// <summary>
    /// Holds only static methods and no fields, so all state between calls lives in the files.
    /// </summary>
    public class CounterService : MarshalByRefObject
    {
        /// <summary>
        /// Obji layout: [0] directory, [1] and [2] identifiers in the file name, [3] count input,
        /// [4] preset input, [5] upper limit, [6] value loaded on preset. Each entry goes through
        /// ToString and then Parse, so the bools must read as "true" or "false" in any case, or a
        /// FormatException is thrown before any file is touched. Objo receives Out_Q and then the
        /// count, added after any existing entries.
        /// </summary>
        public static void UpCounter(List<object> Obji, ref List<object> Objo)
        {
            string Sys = Obji[0].ToString();
            string CU = Obji[1].ToString();
            string Tag = Obji[2].ToString();
            bool Trigger = bool.Parse(Obji[3].ToString());
            bool PreSetType = bool.Parse(Obji[4].ToString());
            int CntMax = int.Parse(Obji[5].ToString());
            int CntReset = int.Parse(Obji[6].ToString());

            // With no file, the counter starts at 0 with the output off and both previous inputs
            // false, so an input already true on the first call counts as a rising edge.
            bool Out_Q = false;
            int Out_OutCnt = 0;
            bool TmpTrg_Old = false;
            bool TmpReset_Old = false;

            string filePath;

            // The name has no extension and a different prefix per counter kind, so Up and Down
            // counters with the same identifiers use separate files. For example, Sys "D:\\s", CU
            // "A", Tag "T1" gives "D:\\s\\UpCounter_A_T1".
            filePath = Sys + "\\UpCounter_" + CU + "_" + Tag;
            if (File.Exists(filePath))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, loading does not fetch external resources that the file refers
                // to.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(filePath);

                // Only Tag elements are read, wherever they sit; the root name is not checked.
                // Unknown names are ignored, missing ones keep their defaults, and a later
                // duplicate overrides an earlier one.
                XmlNodeList nodeList = xmlDocument.GetElementsByTagName("Tag");
                foreach (XmlNode xmlNode in nodeList)
                {
                    switch (xmlNode.Attributes["Name"].InnerText)
                    {
                        case "Out_Q":
                            Out_Q = bool.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "Out_OutCnt":
                            Out_OutCnt = int.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpTrg_Old":
                            TmpTrg_Old = bool.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpReset_Old":
                            TmpReset_Old = bool.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }


            // A count happens only when the input is true now but was false on the previous call,
            // and only while the output is off. Once latched, further edges are ignored until a
            // preset. From 0 with CntMax 3, the fourth edge gives 4 > 3 and turns the output on.
            if ((Out_Q == false) && (Trigger == true) && (TmpTrg_Old == false))
            {
                Out_OutCnt++;
                if (Out_OutCnt > CntMax)
                {
                    Out_Q = true;
                }
            }

            // The preset also acts only on its rising edge and runs after counting. If both edges
            // arrive together, the preset wins and the count becomes CntReset. Holding the preset
            // true does not freeze the count.
            if ((PreSetType == true) && (TmpReset_Old == false))
            {
                Out_OutCnt = CntReset;
                Out_Q = false;
            }

            // The previous inputs are stored whether or not any branch ran; the next call's edge
            // test depends on this.
            TmpTrg_Old = Trigger;
            TmpReset_Old = PreSetType;
            // FileMode.Create truncates any existing file, so the whole state is rewritten on
            // every call.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                using (XmlTextWriter textWriter = new XmlTextWriter(fs, null))
                {
                    textWriter.Formatting = Formatting.Indented;
                    textWriter.Indentation = 5;

                    textWriter.WriteStartDocument();
                    textWriter.WriteStartElement("StaticData"); /// Start of all document

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "Out_Q");
                    // bool.ToString writes "True" or "False", which bool.Parse reads back on the
                    // next call.
                    textWriter.WriteAttributeString("Value", Out_Q.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "Out_OutCnt");
                    textWriter.WriteAttributeString("Value", Out_OutCnt.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "TmpTrg_Old");
                    textWriter.WriteAttributeString("Value", TmpTrg_Old.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "TmpReset_Old");
                    textWriter.WriteAttributeString("Value", TmpReset_Old.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteEndElement(); // End of all document
                    textWriter.Close();

                    // The outputs are added only after the file has been written. An exception
                    // earlier in the call leaves Objo unchanged.
                    Objo.Add(Out_Q);
                    Objo.Add(Out_OutCnt);
                }
            }
        }

        /// <summary>
        /// Same Obji layout, state file format and Objo order as UpCounter, but with its own file
        /// prefix. Each counted edge lowers the value, and CntMax acts as a lower limit.
        /// </summary>
        public static void DownCounter(List<object> Obji, ref List<object> Objo)
        {
            string Sys = Obji[0].ToString();
            string CU = Obji[1].ToString();
            string Tag = Obji[2].ToString();
            bool Trigger = bool.Parse(Obji[3].ToString());
            bool PreSetType = bool.Parse(Obji[4].ToString());
            int CntMax = int.Parse(Obji[5].ToString());
            int CntReset = int.Parse(Obji[6].ToString());

            bool Out_Q = false;
            int Out_OutCnt = 0;
            bool TmpTrg_Old = false;
            bool TmpReset_Old = false;

            string filePath;

            filePath = Sys + "\\DownCounter_" + CU + "_" + Tag;
            if (File.Exists(filePath))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(filePath);

                XmlNodeList nodeList = xmlDocument.GetElementsByTagName("Tag");
                foreach (XmlNode xmlNode in nodeList)
                {
                    switch (xmlNode.Attributes["Name"].InnerText)
                    {
                        case "Out_Q":
                            Out_Q = bool.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "Out_OutCnt":
                            Out_OutCnt = int.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpTrg_Old":
                            TmpTrg_Old = bool.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpReset_Old":
                            TmpReset_Old = bool.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            // With CntReset 5 and CntMax 3, the edges give 4, 3 and then 2, and 2 < 3 turns the
            // output on. Starting from the default 0 with no preset, the first edge gives -1,
            // which already falls below any CntMax of 0 or more.
            if ((Out_Q == false) && (Trigger == true) && (TmpTrg_Old == false))
            {
                Out_OutCnt--;
                if (Out_OutCnt < CntMax)
                {
                    Out_Q = true;
                }
            }

            // Same preset rule as in UpCounter: a preset edge reloads CntReset and clears the
            // output, even after latching.
            if ((PreSetType == true) && (TmpReset_Old == false))
            {
                Out_OutCnt = CntReset;
                Out_Q = false;
            }

            TmpTrg_Old = Trigger;
            TmpReset_Old = PreSetType;
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                using (XmlTextWriter textWriter = new XmlTextWriter(fs, null))
                {
                    textWriter.Formatting = Formatting.Indented;
                    textWriter.Indentation = 5;
                    // Add them to the document.
                    textWriter.WriteStartDocument();
                    textWriter.WriteStartElement("StaticData");  /// Start of all document

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "Out_Q");
                    textWriter.WriteAttributeString("Value", Out_Q.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "Out_OutCnt");
                    textWriter.WriteAttributeString("Value", Out_OutCnt.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "TmpTrg_Old");
                    textWriter.WriteAttributeString("Value", TmpTrg_Old.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "TmpReset_Old");
                    textWriter.WriteAttributeString("Value", TmpReset_Old.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteEndElement(); // End of all document

                    textWriter.Close();

                    Objo.Add(Out_Q);
                    Objo.Add(Out_OutCnt);
                }
            }
        }

        /// <summary>
        /// Counts rising edges of Obji[3] over a time window and reports the count of the last
        /// completed window. Obji[1] and Obji[2] name the file, and Obji[4] sets the window length.
        /// Objo receives the running count and then the previous window's count.
        /// </summary>
        public static void UpCounterWT(List<object> Obji, ref List<object> Objo)
        {
            string Sys = Obji[0].ToString();
            string Uni = Obji[1].ToString();
            string CU = Obji[2].ToString();
            bool DN_DNTMP = bool.Parse(Obji[3].ToString());
            // Integer division: 2500 gives 2, and anything under 1000 gives 0. The result is
            // compared with elapsed seconds.
            long DN_PT = long.Parse(Obji[4].ToString()) / 1000;

            int DN_OutCnt = 0;
            int DN_OutCnt_Old = 0;
            bool DN_DNTMP_Old = false;
            // Without a file, the first window starts at this call.
            DateTime DN_LastDT = DateTime.Now;

            string filePath;

            // Note that the path joins Uni before CU, unlike the other counters.
            filePath = Sys + "\\UpCounterWT_" + Uni + "_" + CU;
            if (File.Exists(filePath))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(filePath);

                XmlNodeList nodeList = xmlDocument.GetElementsByTagName("Tag");
                foreach (XmlNode xmlNode in nodeList)
                {
                    switch (xmlNode.Attributes["Name"].InnerText)
                    {
                        case "Out_Cnt":
                            DN_OutCnt = int.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "Out_CntOld":
                            DN_OutCnt_Old = int.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpTrg_Old":
                            DN_DNTMP_Old = bool.Parse(xmlNode.Attributes["Value"].InnerText);
                            break;
                        case "TmpLastDT":
                            // The timestamp is stored as a Windows file time, and FromFileTime
                            // turns it back into local time.
                            DN_LastDT = DateTime.FromFileTime(long.Parse(xmlNode.Attributes["Value"].InnerText));
                            break;
                    }
                }
            }

            // When the window has run out, the current count moves to Out_CntOld, the count
            // restarts at 0 and the window restarts at this call rather than at its planned end.
            // The input is not checked for an edge on that call. With a window of 0, every call
            // rolls over, so the count never rises above 0.
            if ((DateTime.Now - DN_LastDT).TotalSeconds >= DN_PT)
            {
                DN_OutCnt_Old = DN_OutCnt;
                DN_OutCnt = 0;
                DN_LastDT = DateTime.Now;
            }
            else
            {
                // Same rising-edge test as the other counters: true now and false on the previous
                // call.
                if ((DN_DNTMP == true) && (DN_DNTMP_Old == false))
                {
                    DN_OutCnt++;
                }
            }

            // Updated in both branches, including on the call that closes the window.
            DN_DNTMP_Old = DN_DNTMP;

            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                using (XmlTextWriter textWriter = new XmlTextWriter(fs, null))
                {
                    textWriter.Formatting = Formatting.Indented;
                    textWriter.Indentation = 5;
                    // Add them to the document.
                    textWriter.WriteStartDocument();
                    textWriter.WriteStartElement("StaticData");  /// Start of all document

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "Out_Cnt");
                    textWriter.WriteAttributeString("Value", DN_OutCnt.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "Out_CntOld");
                    textWriter.WriteAttributeString("Value", DN_OutCnt_Old.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "TmpTrg_Old");
                    textWriter.WriteAttributeString("Value", DN_DNTMP_Old.ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteStartElement("Tag");
                    textWriter.WriteAttributeString("Name", "TmpLastDT");
                    // ToFileTime turns the local time back into the file-time number that
                    // FromFileTime reads on the next call.
                    textWriter.WriteAttributeString("Value", DN_LastDT.ToFileTime().ToString());
                    textWriter.WriteEndElement();

                    textWriter.WriteEndElement(); // End of all document

                    textWriter.Close();

                    // Both values are added only after the state file has been written.
                    Objo.Add(DN_OutCnt);
                    Objo.Add(DN_OutCnt_Old);
                }
            }
        }
    }
}
