/*
 * Keeps two edge-triggered latches whose state lasts between calls by saving it in a small XML
 * file for each latch instance. Each method reads its inputs from Obji, loads the saved output and
 * previous input levels if the file exists, and applies rising-edge set and reset rules. It then
 * overwrites the file with the new state and appends the output to Objo. The two methods differ in
 * which edge wins when set and reset rise in the same call, and they use separate files.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

namespace PlcRetentive
{
    public class RetainedStateStore : MarshalByRefObject
    {
        /// <summary>
        /// The inputs by position are a directory, two name parts and the S and R levels; Objo
        /// receives one bool, Q1, after the state file has been written.
        /// </summary>
        public static void RunRsLatch(List<object> Obji, ref List<object> Objo)
        {
            System.String lib = Obji[0].ToString();
            System.String other = Obji[1].ToString();
            System.String vax_file = Obji[2].ToString();
            // Boolean.Parse accepts only "True" or "False" (case-insensitive), so other text in
            // Obji[3] or Obji[4] throws before any file is touched.
            System.Boolean _S = Boolean.Parse(Obji[3].ToString());
            System.Boolean _R = Boolean.Parse(Obji[4].ToString());

            // These defaults apply when no state file exists yet, so an input that is already true
            // on the first call counts as a rising edge.
            System.Boolean Q1 = false;
            System.Boolean S_Old = false;
            System.Boolean R1_Old = false;

            // The "RS_" prefix keeps this file apart from the SR latch's file for the same name
            // parts.
            String FilePath = lib + "\\RS_" + other + "_" + vax_file;

            if (File.Exists(FilePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, Load fetches no external DTDs or entities.
                xmlDoc.XmlResolver = null;

                xmlDoc.Load(FilePath);

                XmlNodeList tags = xmlDoc.GetElementsByTagName("Tag");

                // Tags with other names are skipped, and if a name appears more than once its last
                // value wins.
                foreach (XmlNode tag in tags)
                {
                    switch (tag.Attributes["Name"].InnerText)
                    {
                        case "Q1":

                            Q1 = Boolean.Parse(tag.Attributes["Value"].InnerText);

                            break;
                        case "S_Old":

                            S_Old = Boolean.Parse(tag.Attributes["Value"].InnerText);

                            break;
                        case "R1_Old":

                            R1_Old = Boolean.Parse(tag.Attributes["Value"].InnerText);

                            break;
                    }
                }
            }

            // A set acts only on a false-to-true change of _S; holding it true on later calls
            // leaves Q1 unchanged.
            if ((_S == true) && (S_Old == false))
                Q1 = true;

            // Reset is applied after set, so it wins. Saved false/false with _S and _R both true:
            // set makes Q1 true, then reset makes it false.
            if ((_R == true) && (R1_Old == false))
                Q1 = false;

            // The current levels become the previous levels for the next call's edge checks.
            S_Old = _S;
            R1_Old = _R;

            // FileMode.Create truncates or creates the file, so each call replaces the whole saved
            // state.
            using (FileStream txtOutputStream = new FileStream(FilePath, FileMode.Create))
            using (XmlTextWriter myWriter = new XmlTextWriter(txtOutputStream, null))
            {
                myWriter.Formatting = Formatting.Indented;
                myWriter.Indentation = 5;

                myWriter.WriteStartDocument();

                myWriter.WriteStartElement("StaticData");

                myWriter.WriteStartElement("Tag");
                myWriter.WriteAttributeString("Name", "Q1");
                myWriter.WriteAttributeString("Value", Q1.ToString());
                myWriter.WriteEndElement();

                myWriter.WriteStartElement("Tag");
                myWriter.WriteAttributeString("Name", "S_Old");
                myWriter.WriteAttributeString("Value", S_Old.ToString());
                myWriter.WriteEndElement();

                myWriter.WriteStartElement("Tag");
                myWriter.WriteAttributeString("Name", "R1_Old");
                myWriter.WriteAttributeString("Value", R1_Old.ToString());
                myWriter.WriteEndElement();

                myWriter.WriteEndElement();

                myWriter.Close();

                // The output is added only after the write succeeds, so a failed write leaves Objo
                // unchanged.
                Objo.Add(Q1);
            }
        }
        /// <summary>
        /// Same inputs, file handling and output as RunRsLatch, but with an "SR_" file,
        /// S1_Old/R_Old tag names and the opposite priority.
        /// </summary>
        public static void RunSrLatch(List<object> Obji, ref List<object> Objo)
        {
            System.String lib = Obji[0].ToString();
            System.String other = Obji[1].ToString();
            System.String vax_file = Obji[2].ToString();
            System.Boolean _S = Boolean.Parse(Obji[3].ToString());
            System.Boolean _R = Boolean.Parse(Obji[4].ToString());
            System.Boolean Q1 = false;
            System.Boolean S1_Old = false;
            System.Boolean R_Old = false;

            String FilePath = lib + "\\SR_" + other + "_" + vax_file;

            if (File.Exists(FilePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;

                xmlDoc.Load(FilePath);

                XmlNodeList tags = xmlDoc.GetElementsByTagName("Tag");

                foreach (XmlNode tag in tags)
                {
                    switch (tag.Attributes["Name"].InnerText)
                    {
                        case "Q1":

                            Q1 = Boolean.Parse(tag.Attributes["Value"].InnerText);

                            break;
                        case "S1_Old":

                            S1_Old = Boolean.Parse(tag.Attributes["Value"].InnerText);

                            break;
                        case "R_Old":

                            R_Old = Boolean.Parse(tag.Attributes["Value"].InnerText);

                            break;
                    }
                }
            }

            // Reset is applied before set, so set wins. Saved false/false with both inputs true
            // leaves Q1 true.
            if ((_R == true) && (R_Old == false))
                Q1 = false;

            if ((_S == true) && (S1_Old == false))
                Q1 = true;

            S1_Old = _S;
            R_Old = _R;

            using (FileStream txtOutputStream = new FileStream(FilePath, FileMode.Create))
            using (XmlTextWriter myWriter = new XmlTextWriter(txtOutputStream, null))
            {
                myWriter.Formatting = Formatting.Indented;
                myWriter.Indentation = 5;

                myWriter.WriteStartDocument();

                myWriter.WriteStartElement("StaticData");

                myWriter.WriteStartElement("Tag");
                myWriter.WriteAttributeString("Name", "Q1");
                myWriter.WriteAttributeString("Value", Q1.ToString());
                myWriter.WriteEndElement();

                myWriter.WriteStartElement("Tag");
                myWriter.WriteAttributeString("Name", "S1_Old");
                myWriter.WriteAttributeString("Value", S1_Old.ToString());
                myWriter.WriteEndElement();

                myWriter.WriteStartElement("Tag");
                myWriter.WriteAttributeString("Name", "R_Old");
                myWriter.WriteAttributeString("Value", R_Old.ToString());
                myWriter.WriteEndElement();

                myWriter.WriteEndElement();

                myWriter.Close();

                Objo.Add(Q1);
            }
        }
    }
}
