/*
 * Implements function-block logic for a caller that passes each block's arguments as a list of
 * objects and collects results by appending them to a second list. Every method reads the first
 * three input entries as strings and takes its operands from index 3 onward. The gate, selector
 * and pack methods are pure functions of those operands. MAP_RE, Latch, RS_FF, SR_FF and JK_FF
 * keep state between calls in a small XML file, read at the start of a call and rewritten before
 * it returns. Its path joins the first input string, a per-block prefix and the second and third
 * strings. These stateful blocks detect rising edges by comparing each input with its saved value,
 * so calls for one path must run one after another, and deleting the file resets the block to
 * all-false state.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Xml;

namespace Logical
{
    /// <summary>
    /// Holds only static entry points; deriving from MarshalByRefObject lets an instance be reached
    /// by reference across application-domain boundaries. Each method adds to Objo rather than
    /// replacing it, so a caller that reuses one output list finds its earlier contents still ahead
    /// of the new results.
    /// </summary>
    public class LogicGates : MarshalByRefObject
    {
        /// <summary>
        /// The list must hold at least four entries, and the first three must be non-null because
        /// ToString is called on them.
        /// </summary>
        static public void NOT(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            // Parsing the ToString form accepts either a boxed bool or a string such as "True" or
            // "false", case-insensitive; any other text throws FormatException.
            bool aa = bool.Parse(Obji[3].ToString());
            Objo.Add(!aa);
        }

        /// <summary>
        /// Copies Obji[3] to the output without conversion, so the appended object is the same
        /// instance the caller passed in, of whatever type it was.
        /// </summary>
        static public void MAP(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            Objo.Add(Obji[3]);
        }

        /// <summary>
        /// Rising-edge selector: returns o1 only on the call where b turns from false to true, and
        /// o2 on every other call. Example, for b over five calls false, true, true, false, true:
        /// outputs o2, o1, o2, o2, o1.
        /// </summary>
        static public void MAP_RE(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();
            // Unlike the other blocks, b is unboxed by a direct cast, so Obji[3] must be a boxed
            // bool; a string such as "True" here throws InvalidCastException. Six entries are
            // required.
            bool    b = (bool )Obji[3];
            object o1 = (object)Obji[4];
            object o2 = (object)Obji[5];

            object ret = o2;
            bool trg = false;
            // The path has no extension and uses a backslash separator; each distinct combination
            // of the second and third strings gets its own edge memory.
            string fileName = sR + @"\MAP_RE_" + sT + "_" + sM;
            // With no file yet, trg stays false, so a first call with b true counts as a rising
            // edge and yields o1.
            if (File.Exists(fileName))
            {
                XmlDocument saveData = new XmlDocument();
                // With no resolver set, Load does not fetch external DTDs or entities that the
                // file refers to.
                saveData.XmlResolver = null;
                saveData.Load(fileName);
                // Only a Tag whose Name attribute is OldTrg is used and others are ignored; a Tag
                // with no Name attribute makes the indexer return null, and the call throws.
                XmlNodeList xmlTags = saveData.GetElementsByTagName("Tag");
                foreach (XmlNode tag in xmlTags)
                {
                    switch (tag.Attributes["Name"].InnerText)
                    {
                        case "OldTrg":
                            trg = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }
            // trg holds the b of the previous call here, so the condition is true only on a
            // false-to-true change.
            if (b & !trg)
            {
                ret = o1;
            }
            else
            {
                ret = o2;
            }
            // Stores the current input rather than the selection, so the next call compares
            // against this call's b.
            trg = b;

            // FileMode.Create truncates an existing file, so the saved state is replaced whole on
            // every call; a null encoding makes XmlTextWriter write UTF-8.
            FileStream sw = new FileStream(fileName, FileMode.Create);
            XmlTextWriter wr = new XmlTextWriter(sw, null);
            wr.Formatting = Formatting.Indented;
            wr.Indentation = 5;
            wr.WriteStartDocument();

            wr.WriteStartElement("StaticData");
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "OldTrg"); 
            // bool.ToString writes "True" or "False", which bool.Parse reads back on the next
            // call.
            wr.WriteAttributeString("Value", trg.ToString()); 
            wr.WriteEndElement();
            wr.WriteEndElement();
        
            // Closing the writer also closes the FileStream; this has to happen before the next
            // call can reopen the same file.
            wr.Close();

            Objo.Add(ret);
        }

        /// <summary>
        /// Needs six entries: Obji[3] is the selector, and the two candidates at Obji[4] and
        /// Obji[5] are passed through unchanged.
        /// </summary>
        static public void SELECTOR2(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();
            bool    b = bool.Parse(Obji[3].ToString());

            object ret;
            // True picks the later entry, Obji[5]; false picks Obji[4]. Example: entries false,
            // "a", "b" at indexes 3 to 5 give "a".
            if (b)
            {
                ret = Obji[5];
            }
            else
            {
                ret = Obji[4];
            }

            Objo.Add(ret);
        }

        /// <summary>
        /// The digit in the name does not limit the count: every entry from index 3 to the end is
        /// ANDed, so AND2 given five operands returns the AND of all five. With no operands past
        /// index 2 the loop does not run and the result is true.
        /// </summary>
        static public void AND2(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = true;
            // Count - 3 is the number of operands. Example: true, true, false at indexes 3 to 5
            // gives true & true & false = false. Every operand is still parsed, so a non-boolean
            // entry throws even after the result is already false.
            for (int i = 0; i < Obji.Count-3; i++)
            {
                temp &= bool.Parse(Obji[i+3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Same loop as AND2 over all operands from index 3; the count in the name is not checked.
        /// </summary>
        static public void AND3(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = true;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp &= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to AND2; the result is true only if no operand parses as false.
        /// </summary>
        static public void AND4(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = true;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp &= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to AND2, including the true result when no operands follow the first three
        /// entries.
        /// </summary>
        static public void AND5(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = true;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp &= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to AND2; each operand may be a boxed bool or its string form.
        /// </summary>
        static public void AND6(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = true;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp &= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to AND2; any unparsable operand throws FormatException.
        /// </summary>
        static public void AND7(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = true;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp &= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to AND2, over however many operands follow index 2.
        /// </summary>
        static public void AND8(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = true;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp &= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// ORs every entry from index 3 to the end, starting from false, so an empty operand list
        /// gives false. Example: false, false, true gives true.
        /// </summary>
        static public void OrOfInputs2(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            // |= on bools does not short-circuit, so every operand is still parsed after a true
            // has been found.
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp |= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Same loop as OrOfInputs2; the number in the name is not enforced.
        /// </summary>
        static public void OrOfInputs3(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp |= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to OrOfInputs2; the result is false only if every operand parses as false.
        /// </summary>
        static public void OrOfInputs4(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp |= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to OrOfInputs2, including false for no operands.
        /// </summary>
        static public void OrOfInputs5(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp |= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to OrOfInputs2; operands may be boxed bools or strings.
        /// </summary>
        static public void OrOfInputs6(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp |= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to OrOfInputs2; a bad operand throws FormatException.
        /// </summary>
        static public void OrOfInputs7(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp |= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to OrOfInputs2 over all operands after the first three entries.
        /// </summary>
        static public void OrOfInputs8(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp |= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// XOR over all operands gives parity: true when an odd number of them are true, and false
        /// when there are none. Example: true, true, true gives false^true = true, then ^true =
        /// false, then ^true = true.
        /// </summary>
        static public void XOR2(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp ^= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Same parity loop as XOR2 over every operand from index 3.
        /// </summary>
        static public void XOR3(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp ^= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to XOR2; two true operands cancel out.
        /// </summary>
        static public void XOR4(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp ^= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to XOR2; the operand count in the name is not checked.
        /// </summary>
        static public void XOR5(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp ^= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to XOR2, parsing each operand from its string form.
        /// </summary>
        static public void XOR6(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp ^= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to XOR2; any false operand leaves the running value unchanged.
        /// </summary>
        static public void XOR7(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp ^= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Identical to XOR2 over all operands after the first three entries.
        /// </summary>
        static public void XOR8(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();

            bool temp = false;
            for (int i = 0; i < Obji.Count - 3; i++)
            {
                temp ^= bool.Parse(Obji[i + 3].ToString());
            }

            Objo.Add(temp);
        }

        /// <summary>
        /// Toggles on a rising edge: each false-to-true change of In flips the saved output, while
        /// steady levels and falling edges leave it alone. Example, for In over five calls false,
        /// true, true, false, true: outputs false, true, true, true, false.
        /// </summary>
        static public void Latch(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();
            bool InOld = false;
            bool tmpQ = false;
            bool In = bool.Parse(Obji[3].ToString());

            // The state file holds InOld, the previous input, and TmpQ, the output; a missing file
            // or tag leaves that value false.
            string fileName = sR + @"\Latch_" + sT + "_" + sM;
            if (File.Exists(fileName))
            {
                XmlDocument saveData = new XmlDocument();
                saveData.XmlResolver = null;
                saveData.Load(fileName);
                XmlNodeList xmlTags = saveData.GetElementsByTagName("Tag");
                foreach (XmlNode tag in xmlTags)
                {
                    switch (tag.Attributes["Name"].InnerText)
                    {
                        case "InOld":
                            InOld = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                        case "TmpQ":
                            tmpQ = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            // Only a previous input of false together with a current input of true flips tmpQ.
            if (!InOld)
            {
                if (In)
                {
                    if (!tmpQ)
                    {
                        tmpQ = true;
                    }
                    else
                    {
                        tmpQ = false;
                    }
                }
            }
            // Updated after the edge test, so the test used the stored previous value and the next
            // call sees this one.
            InOld = In;

            FileStream sw = new FileStream(fileName, FileMode.Create);
            XmlTextWriter wr = new XmlTextWriter(sw, null);
            wr.Formatting = Formatting.Indented;
            wr.Indentation = 5;
            wr.WriteStartDocument();

            wr.WriteStartElement("StaticData");
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "InOld"); 
            wr.WriteAttributeString("Value", InOld.ToString()); 
            wr.WriteEndElement();
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "TmpQ"); 
            wr.WriteAttributeString("Value", tmpQ.ToString()); 
            wr.WriteEndElement();
            wr.WriteEndElement();
        
            wr.Close();

            // The output is the toggled or held state, not the input.
            Objo.Add(tmpQ);
        }

        /// <summary>
        /// Edge-triggered flip-flop: a rising edge of R (Obji[3]) clears the output, a rising edge
        /// of S (Obji[4]) sets it, and held levels do nothing, so the output holds until the next
        /// edge. When both rise on the same call, the clear wins.
        /// </summary>
        static public void RS_FF(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();
            bool ROld = false;
            bool SOld = false;
            bool tmpQ = false;
            bool R = bool.Parse(Obji[3].ToString());
            bool S = bool.Parse(Obji[4].ToString());

            string fileName = sR + @"\RSFF_" + sT + "_" + sM;
            if (File.Exists(fileName))
            {
                XmlDocument saveData = new XmlDocument();
                saveData.XmlResolver = null;
                saveData.Load(fileName);
                XmlNodeList xmlTags = saveData.GetElementsByTagName("Tag");
                foreach (XmlNode tag in xmlTags)
                {
                    switch (tag.Attributes["Name"].InnerText)
                    {
                        case "ROld":
                            ROld = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                        case "SOld":
                            SOld = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                        case "TmpQ":
                            tmpQ = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            // The clear edge is applied first and the set edge second, which is why the third step
            // is needed to restore clear priority when both edges arrive together.
            if (!ROld)
            {
                if (R)
                {
                    tmpQ = false;
                }
            }

            if (!SOld)
            {
                if (S)
                {
                    tmpQ = true;
                }
            }

            // Trace, with ROld and SOld false and R and S true: step one gives false, step two
            // true, this step false. If S was already high when R rose, SOld is true, this step is
            // skipped, and the false from step one stays. If R was already high when S rose, step
            // one was skipped and the set stands.
            if (!ROld)
            {
                if (R & !SOld)
                {
                    if (S)
                    {
                        tmpQ = false;
                    }
                }
            }
            // The current levels are saved so that the next call can detect new edges.
            ROld = R;
            SOld = S;

            FileStream sw = new FileStream(fileName, FileMode.Create);
            XmlTextWriter wr = new XmlTextWriter(sw, null);
            wr.Formatting = Formatting.Indented;
            wr.Indentation = 5;
            wr.WriteStartDocument();

            wr.WriteStartElement("StaticData");
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "ROld"); 
            wr.WriteAttributeString("Value", ROld.ToString()); 
            wr.WriteEndElement();
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "SOld"); 
            wr.WriteAttributeString("Value", SOld.ToString()); 
            wr.WriteEndElement();
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "TmpQ"); 
            wr.WriteAttributeString("Value", tmpQ.ToString()); 
            wr.WriteEndElement();
            wr.WriteEndElement();
        
            wr.Close();

            Objo.Add(tmpQ);
        }

        /// <summary>
        /// Like RS_FF with the roles swapped: a rising edge of R (Obji[3]) sets the output, a
        /// rising edge of S (Obji[4]) clears it, and when both rise on the same call the output
        /// ends up set.
        /// </summary>
        static public void SR_FF(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();
            bool ROld = false;
            bool SOld = false;
            bool tmpQ = false;
            bool R = bool.Parse(Obji[3].ToString());
            bool S = bool.Parse(Obji[4].ToString());

            string fileName = sR + @"\SRFF_" + sT + "_" + sM;
            if (File.Exists(fileName))
            {
                XmlDocument saveData = new XmlDocument();
                saveData.XmlResolver = null;
                saveData.Load(fileName);
                XmlNodeList xmlTags = saveData.GetElementsByTagName("Tag");
                foreach (XmlNode tag in xmlTags)
                {
                    switch (tag.Attributes["Name"].InnerText)
                    {
                        case "ROld":
                            ROld = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                        case "SOld":
                            SOld = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                        case "TmpQ":
                            tmpQ = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            // ROld holds the previous S, as saved below, so this step sees a rising edge of S and
            // clears.
            if (!ROld)
            {
                if (S)
                {
                    tmpQ = false;
                }
            }

            // SOld holds the previous R, so a rising edge of R sets the output; this runs after
            // the clear step.
            if (!SOld)
            {
                if (R)
                {
                    tmpQ = true;
                }
            }

            // For both edges together, clear then set already leaves true, and this step sets true
            // again, so set has priority. Example, with all stored values false and R and S true:
            // false, then true, then true.
            if (!ROld)
            {
                if (S & !SOld)
                {
                    if (R)
                    {
                        tmpQ = true;
                    }
                }
            }
            // Saved crosswise to match the reads above: the tag named ROld stores S and the one
            // named SOld stores R. Changing only the reads or only the writes would misread state
            // files already on disk.
            ROld = S;
            SOld = R;

            FileStream sw = new FileStream(fileName, FileMode.Create);
            XmlTextWriter wr = new XmlTextWriter(sw, null);
            wr.Formatting = Formatting.Indented;
            wr.Indentation = 5;
            wr.WriteStartDocument();

            wr.WriteStartElement("StaticData");
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "ROld"); 
            wr.WriteAttributeString("Value", ROld.ToString()); 
            wr.WriteEndElement();
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "SOld"); 
            wr.WriteAttributeString("Value", SOld.ToString()); 
            wr.WriteEndElement();
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "TmpQ"); 
            wr.WriteAttributeString("Value", tmpQ.ToString()); 
            wr.WriteEndElement();
            wr.WriteEndElement();
        
            wr.Close();

            Objo.Add(tmpQ);
        }

        /// <summary>
        /// The saved output TmpQ is held on calls without an edge and feeds the toggle case.
        /// </summary>
        static public void JK_FF(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();
            bool JOld = false;
            bool KOld = false;
            bool tmpQ = false;
            bool J = bool.Parse(Obji[3].ToString());
            bool K = bool.Parse(Obji[4].ToString());

            // The state file holds JOld, KOld and TmpQ; each defaults to false when the file or
            // its tag is absent.
            string fileName = sR + @"\JKFF_" + sT + "_" + sM;
            if (File.Exists(fileName))
            {
                XmlDocument saveData = new XmlDocument();
                saveData.XmlResolver = null;
                saveData.Load(fileName);
                XmlNodeList xmlTags = saveData.GetElementsByTagName("Tag");
                foreach (XmlNode tag in xmlTags)
                {
                    switch (tag.Attributes["Name"].InnerText)
                    {
                        case "JOld":
                            JOld = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                        case "KOld":
                            KOld = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                        case "TmpQ":
                            tmpQ = bool.Parse(tag.Attributes["Value"].InnerText);
                            break;
                    }
                }
            }

            // Because tmp starts from the previous Q, a J edge alone sets it, a K edge alone
            // clears it, and on any call without such an edge the output holds.
            bool tmp = tmpQ;
            if (!JOld)
            {
                if (J)
                {
                    tmp = true;
                }
            }

            if (!KOld)
            {
                if (K)
                {
                    tmp = false;
                }
            }

            // When J and K both rise on the same call, the two steps above would leave false, so
            // this step toggles instead. It reads tmpQ, the saved output, because tmp has already
            // been overwritten. Example: a saved Q of true gives false, and a saved Q of false
            // gives true.
            if (!JOld)
            {
                // If K was already high when J rose, KOld is true and no toggle happens, so the
                // output is simply set.
                if (J & !KOld)
                {
                    if (K)
                    {
                        if (!tmpQ)
                        {
                            tmp = true;
                        }
                        else
                        {
                            tmp = false;
                        }
                    }
                }
            }
            // tmpQ is replaced only here, after the toggle step has read the old value, and is
            // then saved with the current inputs.
            JOld = J;
            KOld = K;
            tmpQ = tmp;

            FileStream sw = new FileStream(fileName, FileMode.Create);
            XmlTextWriter wr = new XmlTextWriter(sw, null);
            wr.Formatting = Formatting.Indented;
            wr.Indentation = 5;
            wr.WriteStartDocument();

            wr.WriteStartElement("StaticData");
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "JOld"); 
            wr.WriteAttributeString("Value", JOld.ToString()); 
            wr.WriteEndElement();
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "KOld"); 
            wr.WriteAttributeString("Value", KOld.ToString()); 
            wr.WriteEndElement();
            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Name", "TmpQ"); 
            wr.WriteAttributeString("Value", tmpQ.ToString()); 
            wr.WriteEndElement();
            wr.WriteEndElement();
        
            wr.Close();

            Objo.Add(tmpQ);
        }

        /// <summary>
        /// Splits a 16-bit value into 16 bools, least significant bit first, and always adds
        /// exactly 16 entries. Example: 5 gives true, false, true, then 13 false.
        /// </summary>
        static public void UnPack16(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();
            // ushort.Parse on the string form accepts 0 to 65535; negative, larger or non-numeric
            // values throw.
            ushort l = ushort.Parse(Obji[3].ToString());

            for (int i = 0; i < 16; i++)
            {
                // Shifting 1 left by i selects bit i; a non-zero masked result means that bit is
                // set.
                Objo.Add(!((l & (0x1 << i)) == 0));
            }
        }

        /// <summary>
        /// The reverse of UnPack16: needs 19 entries, reading Obji[3] as bit 0 through Obji[18] as
        /// bit 15. The result is a boxed int from 0 to 65535, not a ushort; UnPack16 parses its
        /// input from ToString, so it can take this value back.
        /// </summary>
        static public void Pack16(List<object> Obji, ref List<object> Objo)
        {
            string sR = Obji[0].ToString();
            string sT = Obji[1].ToString();
            string sM = Obji[2].ToString();
            int l = 0;

            for(int i=0;i<16;i++)
            {
                if(bool.Parse(Obji[3+i].ToString()))
                {
                    // Math.Pow returns a double, exact for these powers of two, so the cast loses
                    // nothing. Example: true at Obji[3] and Obji[5] only gives 1 + 4 = 5.
                    l += (int)Math.Pow(2,i);
                }
            }

            Objo.Add(l);
        }
    }
}
