/*
 * Creates a new driver folder next to the logic file and fills it with a Local_IO.xml tag template
 * chosen by the form's _TargetType. MakeLocalIO builds the folder path from
 * utility.GetFilePath(_LogicFullName) and the driver name. Only when that folder does not exist
 * yet does it create the folder and stream the XML through a single XmlTextWriter. The output is
 * an OPCSrvTags root holding a Version element, an optional fallback SYS.Reset tag, and then
 * whatever the matching target branch writes. The branches after the fallback are separate if
 * statements whose strings all differ, so at most one of them runs for any target. Each branch
 * must close every element it opens before the final end call closes the root, and a message box
 * reports either success or an existing driver.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace VSFBEditor
{
    public partial class FrmNewDrivercs : Form
    {
        /// <summary>
        /// Runs start to finish in one call and reports through modal message boxes, so it returns
        /// only after the user dismisses the message. The folder name is the only duplicate check.
        /// A second call with the same pDriverName finds the folder and writes nothing, even if
        /// Local_IO.xml inside it is missing or out of date. _TargetType and _LogicFullName are
        /// read from form fields, so they must hold the intended values before this method is
        /// called.
        /// </summary>
        private void MakeLocalIO(string pDriverName, string pInstance)
        {
            // The driver name is appended straight onto whatever GetFilePath returns, with no
            // separator added here, so the new folder sits inside that path only if the returned
            // text already ends in one. With an empty pDriverName, LDir is just the returned path,
            // and if that exists the method takes the "defined before" branch below.
            string LDir = utility.GetFilePath(_LogicFullName) + pDriverName;

            // An existing folder is treated as an existing driver. Nothing is created or
            // overwritten, and control goes to the else branch, which only shows a message. This
            // test is what keeps a second run from replacing an earlier driver's template.
            if (Directory.Exists(LDir) == false)
            {
                // CreateDirectory also creates any missing parent folders, so the FileStream
                // opened next always has a folder to write into.
                Directory.CreateDirectory(LDir);
                {
                    // The file name is joined with a literal backslash, so Windows path separators
                    // are assumed. FileMode.Create would truncate an existing file, but the folder
                    // was created just above, so normally there is nothing to truncate. A null
                    // encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute
                    // out of the XML declaration. The writer takes over the FileStream, and the
                    // Close call at the end of this block releases both.
                    var withBlock = new XmlTextWriter(new FileStream(LDir + @"\Local_IO.xml", FileMode.Create), null);
                    // Indented output with an Indentation of 5 adds five spaces per nesting level.
                    // A Slot's Tag inside Slots inside the root therefore starts 15 spaces in: 5
                    // for Slots, 10 for Slot, 15 for Tag. The layout only affects readability, not
                    // the data.
                    withBlock.Formatting = Formatting.Indented;
                    withBlock.Indentation = 5;
                    // WriteStartDocument must come before any element because it writes the XML
                    // declaration at the very top of the file. Moving it after the first element
                    // would make the writer throw.
                    withBlock.WriteStartDocument();
                    // OPCSrvTags stays open through every branch below and is closed only by the
                    // end call just before Close. If a branch left one of its own elements open,
                    // that final call would close the branch element instead of the root.
                    withBlock.WriteStartElement("OPCSrvTags");

                    // Version is the first child in every generated file, whatever the target, and
                    // comes before any Tag or Target element. Its text is the fixed string 1.0.0.
                    withBlock.WriteStartElement("Version");
                    withBlock.WriteString("1.0.0");
                    withBlock.WriteEndElement();

                    // All comparisons must be non-zero, so this fallback SYS.Reset tag is written
                    // for every target except AMS-R4000-RTU, MRT and MRTR. Those write their own
                    // SYS.Reset inside a SYS slot, at address 35 and 0.
                    // The single & evaluates every comparison but gives the same result
                    // as && for these booleans. An unknown target type still gets a valid file
                    // holding only Version and this tag.
                    if (Operators.CompareString(_TargetType, "AMS-R4000-RTU", false) != 0 & Operators.CompareString(_TargetType, "MRT", false) != 0 & Operators.CompareString(_TargetType, "MRTR", false) != 0)
                    {
                        // The fallback tag uses the flat layout most branches use: a Tag directly
                        // under the root with Name, Type, Init and Address. It takes address 0,
                        // and every flat branch that writes SYS tags numbers them from 1 or
                        // higher. Those SYS addresses therefore never coincide with this one.
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.Reset");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "0");
                        withBlock.WriteEndElement();
                    }

                    // Operators.CompareString with false as the third argument does a binary,
                    // case-sensitive, whole-string comparison and returns 0 only on an exact
                    // match. A null _TargetType is compared as an empty string, so it matches no
                    // branch and yields a file with only Version and the fallback tag. In this
                    // branch the target gets 17 digital inputs and 8 digital outputs as flat tags
                    // after the fallback SYS.Reset.
                    if (Operators.CompareString(_TargetType, "MFM560", false) == 0)
                    {
                        // Each branch declares its own i inside its block. Sibling blocks may
                        // reuse the name, and every for header resets the counter, so no value
                        // carries over between loops or branches.
                        int i;

                        {
                            // loopTo holds the inclusive upper bound, one less than the tag count.
                            // Here 17 - 1 = 16, and i running from 0 to 16 writes 17 tags. The
                            // (int) cast on a constant leaves the value unchanged.
                            var loopTo = (int)(17 - 1);
                            for (i = 0; i <= loopTo; i++)
                            {
                                // Each Tag is opened, given its four attributes, and closed within
                                // one pass. All attributes must be written while the start tag is
                                // still open, before the end call.
                                withBlock.WriteStartElement("Tag");
                                // Conversions.ToString gives the plain decimal text of i with no
                                // padding. The last tag is therefore DITag16, and when sorted as
                                // text DITag10 comes before DITag2. Name and Address both come
                                // from the same i, so the number in each name equals its address.
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // The 8 output tags, DOTag0 to DOTag7, start again at address 0
                            // instead of continuing after the inputs at 17. In this file an
                            // address is therefore unique only together with the Type attribute.
                            var loopTo1 = (int)(8 - 1);
                            for (i = 0; i <= loopTo1; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    // This target uses the slot layout instead of flat tags. A Target element
                    // describes the controller, then a Slots element holds one Slot per module,
                    // and each Slot holds Tags that carry only Name and Address. This string is
                    // not excluded by the fallback test, so the file also contains the flat
                    // SYS.Reset tag ahead of the Target element.
                    if (Operators.CompareString(_TargetType, "CRM455", false) == 0)
                    {
                        // The Target element is closed right after its attributes, so it is an
                        // empty sibling of Slots rather than their parent. Its Type text is the
                        // same one the later two-target branch writes, and only the CPU attribute
                        // differs between them.
                        withBlock.WriteStartElement("Target");
                        withBlock.WriteAttributeString("Type", "MRT");
                        withBlock.WriteAttributeString("ScanTime", "100");
                        withBlock.WriteAttributeString("CPU", "CRM455");
                        withBlock.WriteEndElement();

                        // Slots stays open across all three Slot elements. The last end call of
                        // this branch closes it, which brings the writer back to root level.
                        withBlock.WriteStartElement("Slots");

                        // Each Slot gets six attributes before any child Tag. XmlTextWriter
                        // accepts attributes only while the start tag is still open, so all of
                        // them must be written before the first Tag is started inside the slot.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0");
                        withBlock.WriteAttributeString("Type", "DI530");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "1");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");

                        int i;

                        {
                            // 32 input tags, DI_0 to DI_31 at addresses 0 to 31. Unlike the flat
                            // tags, they have no Type or Init attribute, so the Slot's Type
                            // attribute is the only type information for this group in the file.
                            var loopTo2 = (int)(32 - 1);
                            for (i = 0; i <= loopTo2; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                // The name prefix here is DI_ with an underscore, a different
                                // pattern from the DITag names of the flat branches. Tag names are
                                // therefore not shared between the two layouts.
                                withBlock.WriteAttributeString("Name", "DI_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        // Closes the first Slot. If the next Slot were started before this call,
                        // it would be nested inside the first one instead of sitting beside it
                        // under Slots.
                        withBlock.WriteEndElement();

                        // The second module slot has SlotIndex 2 and holds 16 output tags.
                        // Addresses restart at 0 in every Slot, so they are only distinct within a
                        // single slot.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0");
                        withBlock.WriteAttributeString("Type", "DO571");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "2");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");
                        {
                            // 16 - 1 = 15, so the loop writes DO_0 to DO_15 at addresses 0 to 15.
                            var loopTo3 = (int)(16 - 1);
                            for (i = 0; i <= loopTo3; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DO_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // The third slot has SlotIndex 3. All three slots share Base 0 and the
                        // same OHLimit and OHHystersis values, so only Type, SlotIndex and the
                        // tags differ between them.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0");
                        withBlock.WriteAttributeString("Type", "AI622");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "3");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");
                        {
                            // Eight tags, AI_0 to AI_7 at addresses 0 to 7.
                            var loopTo4 = (int)(8 - 1);
                            for (i = 0; i <= loopTo4; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "AI_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // Closes Slots, returning the writer to root level. Every branch must end
                        // in this state.
                        withBlock.WriteEndElement();
                    }

                    // Three target strings share one template, joined with || so the first match
                    // ends the test. The template uses the slot layout: a Target element with only
                    // a Type attribute, a status slot, and four module slots numbered 0 to 3 by
                    // their S attribute. None of these strings is excluded from the fallback test,
                    // so the root-level SYS.Reset tag also precedes this output.
                    if (Operators.CompareString(_TargetType, "APAX-5620", false) == 0 || Operators.CompareString(_TargetType, "APAX-5522LXR", false) == 0 || Operators.CompareString(_TargetType, "APAX-5522LX", false) == 0)
                    {
                        // The Type written here is a shared literal, not the matched target
                        // string, so all three targets produce identical files.
                        withBlock.WriteStartElement("Target");
                        withBlock.WriteAttributeString("Type", "APAX-5000");
                        withBlock.WriteEndElement();

                        // Slots is opened once and holds five Slot elements. It is closed by the
                        // last end call before the next target test.
                        withBlock.WriteStartElement("Slots");

                        // The status slot gets S = 100, which is outside the 0 to 3 range the
                        // module slots below use. Its Type is SYS.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("S", "100");
                        withBlock.WriteAttributeString("Type", "SYS");

                        // RedStatus takes address 0 of the status slot. That is why the per-slot
                        // status tags that follow are shifted up by one.
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "RedStatus");
                        withBlock.WriteAttributeString("Address", "0");
                        withBlock.WriteEndElement();

                        int i;

                        {
                            // 32 status tags, one for each i from 0 to 31.
                            var loopTo5 = (int)(32 - 1);
                            for (i = 0; i <= loopTo5; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "S" + Conversions.ToString(i) + "Status");
                                // The name uses i but the address uses i + 1. So S0Status is at
                                // address 1 and S31Status at address 32, leaving 0 to RedStatus
                                // and giving the slot 33 tags at 0 to 32.
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i + 1));
                                withBlock.WriteEndElement();
                            }
                        }
                        // Closes the status slot before the module slots start, so the module
                        // slots sit beside it rather than inside it.
                        withBlock.WriteEndElement();

                        // Every tag in a module slot carries that slot's number as a name prefix,
                        // S0_ here. Tag names therefore stay distinct across slots even though
                        // each slot's addresses restart at 0. The prefix is a literal, not taken
                        // from the S attribute, so changing one does not change the other.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("S", "0");
                        withBlock.WriteAttributeString("Type", "APAX-5017");

                        {
                            // 12 - 1 = 11, so twelve tags are written, S0_AITag0 to S0_AITag11 at
                            // addresses 0 to 11. Each carries the extra attribute Range with the
                            // text 4-20.
                            var loopTo6 = (int)(12 - 1);
                            for (i = 0; i <= loopTo6; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "S0_AITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteAttributeString("Range", "4-20");
                                withBlock.WriteEndElement();
                            }
                        }
                        // Closes slot 0. Each module slot follows the same open, attributes, tags,
                        // close order.
                        withBlock.WriteEndElement();

                        // Slot 1 holds the tags with the S1_ prefix.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("S", "1");
                        withBlock.WriteAttributeString("Type", "APAX-5028");
                        {
                            // Eight tags, S1_AOTag0 to S1_AOTag7. Each carries Range 4-20 and a
                            // SafeValue of 4, both fixed text.
                            var loopTo7 = (int)(8 - 1);
                            for (i = 0; i <= loopTo7; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "S1_AOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteAttributeString("Range", "4-20");
                                // SafeValue is written after Range. The attributes appear in the
                                // output in the order of these calls.
                                withBlock.WriteAttributeString("SafeValue", "4");
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // Slot 2 holds the tags with the S2_ prefix.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("S", "2");
                        withBlock.WriteAttributeString("Type", "APAX-5040");
                        {
                            // 24 tags, S2_DITag0 to S2_DITag23 at addresses 0 to 23, each with
                            // Filter set to 1.
                            var loopTo8 = (int)(24 - 1);
                            for (i = 0; i <= loopTo8; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "S2_DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteAttributeString("Filter", "1");
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // Slot 3 holds the tags with the S3_ prefix.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("S", "3");
                        withBlock.WriteAttributeString("Type", "APAX-5046");
                        {
                            // 24 tags, S3_DOTag0 to S3_DOTag23, each with SafeValue 0 and no Range
                            // attribute.
                            var loopTo9 = (int)(24 - 1);
                            for (i = 0; i <= loopTo9; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "S3_DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteAttributeString("SafeValue", "0");
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // Closes Slots, the last element this branch opened, so the writer is back
                        // at root level for any later branch.
                        withBlock.WriteEndElement();

                    }





                    // only for IA-240
                    if (Operators.CompareString(_TargetType, "IA-240", false) == 0)
                    {
                        // Flat layout: 4 DI tags and 4 DO tags, each group at addresses 0 to 3,
                        // written after the fallback SYS.Reset at 0.
                        int i;

                        {
                            // 4 - 1 = 3, so the loop writes DITag0 to DITag3.
                            var loopTo10 = (int)(4 - 1);
                            for (i = 0; i <= loopTo10; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // The output loop reuses i from 0, writing DOTag0 to DOTag3 at
                            // addresses 0 to 3.
                            var loopTo11 = (int)(4 - 1);
                            for (i = 0; i <= loopTo11; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    // This flat template has SYS tags at addresses 1 to 13, 18 and 19, followed by
                    // DI, DO and AI tags. Addresses 14 to 17 are not used by any SYS tag here. The
                    // I/O tags in this branch are numbered from 1, not 0, in both name and
                    // address.
                    if (Operators.CompareString(_TargetType, "iRTU2020", false) == 0)
                    {
                        int i;
                        {
                            // The counter runs from 0 to 3, but the LED number and the address
                            // both use i + 1. That gives SYS.LED1 to SYS.LED4 at addresses 1 to 4,
                            // right after the fallback SYS.Reset at 0.
                            var loopTo12 = (int)(4 - 1);
                            for (i = 0; i <= loopTo12; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "SYS.LED" + Conversions.ToString(i + 1));
                                withBlock.WriteAttributeString("Type", "SYS");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i + 1));
                                withBlock.WriteEndElement();
                            }
                        }

                        // The fixed SYS tags continue the numbering at 5. Each is written with
                        // literal values, so inserting one in the middle means renumbering every
                        // later address literal as well.
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "5");
                        withBlock.WriteEndElement();

                        // The modem tags take 6, 7 and 8, one address each, in the order they are
                        // written.
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.3GModemON");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "6");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.3GModemRSSI");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "7");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.3GConnected");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "8");
                        withBlock.WriteEndElement();

                        // SYS.IOScan, at address 9, is the only SYS tag in this branch whose Init
                        // is 100. The others start at 0, apart from the two sensor-type tags
                        // below.
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.IOScan");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "100");
                        withBlock.WriteAttributeString("Address", "9");
                        withBlock.WriteEndElement();

                        // Addresses 10 to 13 go to four more SYS tags with Init 0. After these,
                        // numbering jumps.
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.TempInstalled");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "10");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.CPUTemp");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "11");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.CPUUsage");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "12");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.3GModemInstalled");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "13");
                        withBlock.WriteEndElement();

                        // The two sensor-type tags sit at 18 and 19, leaving 14 to 17 unassigned
                        // in this template. Their Init of 22 is written as text, like every
                        // attribute value.
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.Temp1SensorType");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "22"); // type, +22 degree C as default
                        withBlock.WriteAttributeString("Address", "18");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.Temp2SensorType");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "22"); // type, +22 degree C as default
                        withBlock.WriteAttributeString("Address", "19");
                        withBlock.WriteEndElement();

                        {
                            // These tags count from 1: TagDI1 to TagDI4 at addresses 1 to 4. Name
                            // number and address are both i + 1.
                            var loopTo13 = (int)(4 - 1);
                            for (i = 0; i <= loopTo13; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "TagDI" + Conversions.ToString(i + 1));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i + 1));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // 2 - 1 = 1, so two outputs are written, TagDO1 and TagDO2 at
                            // addresses 1 and 2.
                            var loopTo14 = (int)(2 - 1);
                            for (i = 0; i <= loopTo14; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "TagDO" + Conversions.ToString(i + 1));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i + 1));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // TagTemp1 and TagTemp2 are AI tags at addresses 1 and 2.
                            var loopTo15 = (int)(2 - 1);
                            for (i = 0; i <= loopTo15; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "TagTemp" + Conversions.ToString(i + 1));
                                withBlock.WriteAttributeString("Type", "AI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i + 1));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // The humidity tags share Type AI with the temperature tags.
                            var loopTo16 = (int)(2 - 1);
                            for (i = 0; i <= loopTo16; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "TagHumidity" + Conversions.ToString(i + 1));
                                withBlock.WriteAttributeString("Type", "AI");
                                withBlock.WriteAttributeString("Init", "0");
                                // Using i + 3 continues after the temperature addresses.
                                // TagHumidity1 lands at 3 and TagHumidity2 at 4, so the four AI
                                // tags use addresses 1 to 4 without overlap.
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i + 3));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    // This flat template holds only five LED tags and a buzzer, all Type SYS. With
                    // the fallback SYS.Reset at 0, addresses 1 and 2 stay unused, the LEDs take 3
                    // to 7 and the buzzer takes 8.
                    if (Operators.CompareString(_TargetType, "ARK-2020-RTU", false) == 0)
                    {
                        int i;

                        {
                            // LED Indicator
                            var loopTo17 = (int)(5 - 1);
                            // i runs from 0 to 4. The name uses i + 1 and the address uses i + 3,
                            // so SYS.LED1 is at 3 and SYS.LED5 at 7, with name number and address
                            // always 2 apart.
                            for (i = 0; i <= loopTo17; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "SYS.LED" + Conversions.ToString(i + 1));
                                withBlock.WriteAttributeString("Type", "SYS");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i + 3));
                                withBlock.WriteEndElement();
                            }
                        }

                        //Buzzer

                        withBlock.WriteStartElement("Tag");
                        // The buzzer takes address 8, the first one after the last LED at 7.
                        withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "8");
                        withBlock.WriteEndElement();
                    }
                    // Flat template with 4 DI, 2 DO and 4 LED tags, each group addressed from 0.
                    // LED is a Type value of its own here, not SYS.
                    if (Operators.CompareString(_TargetType, "UNO-1110", false) == 0)
                    {
                        int i;

                        {
                            // DITag0 to DITag3 at addresses 0 to 3.
                            var loopTo18 = (int)(4 - 1);
                            for (i = 0; i <= loopTo18; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // 2 - 1 = 1, so the loop writes just DOTag0 and DOTag1.
                            var loopTo19 = (int)(2 - 1);
                            for (i = 0; i <= loopTo19; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // LEDTag0 to LEDTag3 at addresses 0 to 3, Type LED, Init 0.
                            var loopTo20 = (int)(4 - 1);
                            for (i = 0; i <= loopTo20; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "LEDTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "LED");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    // Writes the same DI and DO tags as the previous branch, without the LED tags.
                    // The comparison is exact and whole-string, so this longer target string never
                    // also satisfies the previous branch's test, and the reverse holds too.
                    if (Operators.CompareString(_TargetType, "UNO-1110LX", false) == 0)
                    {
                        int i;

                        {
                            // Four inputs, DITag0 to DITag3.
                            var loopTo21 = (int)(4 - 1);
                            for (i = 0; i <= loopTo21; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo22 = (int)(2 - 1);
                            for (i = 0; i <= loopTo22; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }


                    }

                    // Two DI tags and two DO tags, each pair at addresses 0 and 1.
                    if (Operators.CompareString(_TargetType, "UNO-220", false) == 0)
                    {
                        int i;

                        {
                            var loopTo23 = (int)(2 - 1);
                            for (i = 0; i <= loopTo23; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo24 = (int)(2 - 1);
                            for (i = 0; i <= loopTo24; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }



                    // Flat tags that each carry an extra Slot attribute: 8 AI, 8 DI and 4 DO, with
                    // each group addressed from 0.
                    if (Operators.CompareString(_TargetType, "ADAM-3600", false) == 0)

                    {
                        int i;

                        {
                            
                            var loopTo25 = (int)(8 -1);
                            for (i = 0; i <= loopTo25; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "AITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "AI");
                                withBlock.WriteAttributeString("Init", "0");
                                // Slot is the literal -1 on every tag in this branch. It is
                                // written between Init and Address, and the attributes appear in
                                // the file in call order.
                                withBlock.WriteAttributeString("Slot", "-1");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                // Only the AI tags get a Range attribute, fixed at 4-20. The DI
                                // and DO loops below leave it out.
                                withBlock.WriteAttributeString("Range", "4-20");

                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // DITag0 to DITag7 at addresses 0 to 7, with the same Slot attribute.
                            var loopTo26 = (int)(8 - 1);
                            for (i = 0; i <= loopTo26; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Slot", "-1");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // 4 - 1 = 3, so the loop writes DOTag0 to DOTag3.
                            var loopTo27 = (int)(4 - 1);
                            for (i = 0; i <= loopTo27; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Slot", "-1");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                    }

                    // 2 DI, 2 DO and 3 LED tags, laid out like the earlier branch with LED tags
                    // but with one LED fewer. Each group is addressed from 0.
                    if (Operators.CompareString(_TargetType, "UNO-1019", false) == 0)
                    {
                        int i;

                        {
                            var loopTo28 = (int)(2 - 1);
                            for (i = 0; i <= loopTo28; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo29 = (int)(2 - 1);
                            for (i = 0; i <= loopTo29; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // 3 - 1 = 2, so the loop writes LEDTag0 to LEDTag2 at addresses 0 to
                            // 2.
                            var loopTo30 = (int)(3 - 1);
                            for (i = 0; i <= loopTo30; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "LEDTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "LED");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }


                    //wp5147
                    if (Operators.CompareString(_TargetType, "WP5147", false) == 0)
                    {
                        // vpn connected indicator
                        withBlock.WriteStartElement("Tag");
                        // Flat template with five SYS tags at addresses 1 to 5, then three LEDTag
                        // entries typed DO at 0 to 2. SYS.ConnectVPN takes address 1, right after
                        // the fallback SYS.Reset at 0.
                        withBlock.WriteAttributeString("Name", "SYS.ConnectVPN");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "1");
                        withBlock.WriteEndElement();

                        // buzzer ,NA now, put it here for furture
                        withBlock.WriteStartElement("Tag");
                        // This tag takes address 2, so the next three SYS tags start at 3.
                        withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "2");
                        withBlock.WriteEndElement();

                        {
                            // Three more SYS tags take addresses 3, 4 and 5 and close the SYS
                            // range for this target.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.XW107DI");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "3");
                            withBlock.WriteEndElement();

                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.XW107DO");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "4");
                            withBlock.WriteEndElement();
                            // This start call opens the SYS.XW107DOS tag. The attributes after the
                            // comment still attach to it, because its start tag stays open until
                            // the next element or end call.
                            withBlock.WriteStartElement("Tag");

                            //tag for XW107[8] LED On/Off
                            withBlock.WriteAttributeString("Name", "SYS.XW107DOS");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "5");
                            withBlock.WriteEndElement();
                        }

                        // DO
                        {
                            // No counter was declared at branch level here, so the for statement
                            // declares i itself. 3 - 1 = 2 gives three tags.
                            var loopTo31 = (int)(3 - 1);
                            for (int i = 0; i <= loopTo31; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "LEDTag" + Conversions.ToString(i));
                                // These tags are named LEDTag but typed DO. Their addresses 0 to 2
                                // count separately from the SYS addresses 1 to 5 above.
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    //wp5238
                    if (Operators.CompareString(_TargetType, "WP5238", false) == 0)
                    {
                        // vpn connected indicator
                        withBlock.WriteStartElement("Tag");
                        // Same as the previous target minus its three extra SYS tags:
                        // SYS.ConnectVPN at 1, SYS.Buzzer at 2, then LEDTag0 to LEDTag2 typed DO
                        // at 0 to 2.
                        withBlock.WriteAttributeString("Name", "SYS.ConnectVPN");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "1");
                        withBlock.WriteEndElement();

                        // buzzer ,NA now, put it here for furture
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Init", "0");
                        withBlock.WriteAttributeString("Address", "2");
                        withBlock.WriteEndElement();

                        // DO
                        {
                            // The loop counter is declared in the for statement, as in the
                            // previous branch, and runs from 0 to 2.
                            var loopTo32 = (int)(3 - 1);
                            for (int i = 0; i <= loopTo32; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "LEDTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }


                    }

                    // 4 AI, 8 DI and 4 DO flat tags, each group addressed from 0. The only SYS tag
                    // is the fallback SYS.Reset.
                    if (Operators.CompareString(_TargetType, "AMS-RTU100", false) == 0)
                    {
                        int i;

                        {
                            // AITag0 to AITag3 at addresses 0 to 3, all with Init 0.
                            var loopTo33 = (int)(4 - 1);
                            for (i = 0; i <= loopTo33; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "AITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "AI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo34 = (int)(8 - 1);
                            for (i = 0; i <= loopTo34; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo35 = (int)(4 - 1);
                            for (i = 0; i <= loopTo35; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    // Four SYS tags at addresses 1 to 4, then 4 DI and 2 DO tags addressed from 0.
                    // The same SYS names appear in other branches at different addresses;
                    // SYS.IOScan is 4 here but 8 or 9 in some others. A tag's address can't be
                    // carried over from one target to another by name.
                    if (Operators.CompareString(_TargetType, "Durban-100", false) == 0)
                    {
                        int i;

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemON");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "1");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSignallevel");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "2");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GConnected");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "3");
                            withBlock.WriteEndElement();
                        }

                        {
                            // SYS.IOScan takes the last SYS address, 4, and starts at 100, the
                            // only nonzero Init in this branch.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.IOScan");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "100");
                            withBlock.WriteAttributeString("Address", "4");
                            withBlock.WriteEndElement();
                        }

                        {
                            // DITag0 to DITag3 at 0 to 3, followed by two DO tags at 0 and 1.
                            var loopTo36 = (int)(4 - 1);
                            for (i = 0; i <= loopTo36; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo37 = (int)(2 - 1);
                            for (i = 0; i <= loopTo37; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                    }

                    // only for 2008
                    if (Operators.CompareString(_TargetType, "PBS-2008RTU", false) == 0)
                    {
                        // The largest flat template: 24 SYS tags filling addresses 1 to 24 with no
                        // gaps, then 4 AI, 4 + 4 DI/DO... namely 4 AI, 8 DI, 4 DO, 4 CNT and one
                        // AO tag, each typed group addressed from 0. Several gateway branches
                        // further down reuse these SYS names at these same addresses.
                        int i;
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemON");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "1");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSignallevel");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "2");
                            withBlock.WriteEndElement();
                        }

                        {
                            // SYS.Temp1 and SYS.Temp2 are Type SYS at 3 and 4, not AI tags. They
                            // are written individually, with no loop.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Temp1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "3");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Temp2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "4");
                            withBlock.WriteEndElement();
                        }


                        {
                            // SYS.CNTTimer at 5 starts at 2000. Like every Init it is plain text,
                            // and nothing here checks its range.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.CNTTimer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "2000");
                            withBlock.WriteAttributeString("Address", "5");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.AORange");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "1"); // range0 =0~20, range1= 4~20
                            withBlock.WriteAttributeString("Address", "6");
                            withBlock.WriteEndElement();
                        }

                        {
                            // SYS.Buzzer takes 7 and SYS.IOScan takes 8 with Init 100, continuing
                            // the unbroken SYS numbering.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "7");
                            withBlock.WriteEndElement();
                        }

                        {
                            // The only SYS tags here with a nonzero Init are SYS.IOScan,
                            // SYS.CNTTimer and SYS.AORange.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.IOScan");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "100");
                            withBlock.WriteAttributeString("Address", "8");
                            withBlock.WriteEndElement();
                        }

                        {
                            // The four totals at 9 to 12 pair by number with the reset tags at 13
                            // to 16. Each reset sits four addresses after its total: SYS.Total1 at
                            // 9 goes with SYS.Total1RST at 13, and SYS.Total4 at 12 with
                            // SYS.Total4RST at 16.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "9");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "10");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total3");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "11");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total4");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "12");
                            withBlock.WriteEndElement();
                        }


                        {
                            // The reset tags all start at 0, the same as the totals they pair
                            // with.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total1RST");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "13");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total2RST");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "14");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total3RST");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "15");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total4RST");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "16");
                            withBlock.WriteEndElement();
                        }

                        {
                            // Three chatter filter tags take 17 to 19, all with Init 0.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterCount");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "17");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterBaseTimeMs");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "18");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterFreezeTimeMs");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "19");
                            withBlock.WriteEndElement();
                        }

                        {
                            // SYS.3GConnected and the four SecIP tags fill 20 to 24, the end of
                            // the SYS range. The later gateway branches keep these five addresses.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GConnected");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "20");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "21");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "22");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP3");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "23");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP4");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "24");
                            withBlock.WriteEndElement();
                        }

                        {
                            // AITag0 to AITag3 at 0 to 3. From here on, each Type restarts at
                            // address 0, independent of the SYS numbering above.
                            var loopTo38 = (int)(4 - 1);
                            for (i = 0; i <= loopTo38; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "AITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "AI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // Eight inputs, DITag0 to DITag7, at addresses 0 to 7.
                            var loopTo39 = (int)(8 - 1);
                            for (i = 0; i <= loopTo39; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo40 = (int)(4 - 1);
                            for (i = 0; i <= loopTo40; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // Four CNT tags, CNTTag0 to CNTTag3, Type CNT, at addresses 0 to 3.
                            var loopTo41 = (int)(4 - 1);
                            for (i = 0; i <= loopTo41; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "CNTTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "CNT");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // A single analog output is written without a loop: AOTag0 at address
                            // 0.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "AOTag0");
                            withBlock.WriteAttributeString("Type", "AO");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "0");
                            withBlock.WriteEndElement();
                        }

                    }

                    // only for 2020
                    if (Operators.CompareString(_TargetType, "PBS-2020-GW", false) == 0)
                    {
                        // A subset of the 24-tag SYS layout above that keeps each tag's address
                        // from there: 1, 2, 5, 7 to 10, 13, 14 and 17 to 24. Gaps remain where the
                        // dropped tags sat. After the SYS tags come 2 DI, 2 DO and 2 CNT tags
                        // addressed from 0.
                        int i;
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemON");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "1");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSignallevel");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "2");
                            withBlock.WriteEndElement();
                        }


                        {
                            // SYS.CNTTimer keeps address 5 and Init 2000 even though 3 and 4 are
                            // not written in this branch.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.CNTTimer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "2000");
                            withBlock.WriteAttributeString("Address", "5");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "7");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.IOScan");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "100");
                            withBlock.WriteAttributeString("Address", "8");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "9");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "10");
                            withBlock.WriteEndElement();
                        }


                        {
                            // The reset tags keep 13 and 14 rather than moving up to 11 and 12.
                            // SYS.Total1 and SYS.Total1RST therefore stay four addresses apart, as
                            // in the full layout.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total1RST");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "13");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Total2RST");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "14");
                            withBlock.WriteEndElement();
                        }

                        {
                            // The chatter filter tags again sit at 17 to 19, and the modem tags
                            // after them at 20 to 24, unchanged from the full layout.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterCount");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "17");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterBaseTimeMs");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "18");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterFreezeTimeMs");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "19");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GConnected");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "20");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "21");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "22");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP3");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "23");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP4");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "24");
                            withBlock.WriteEndElement();
                        }


                        {
                            // DITag0 and DITag1 at 0 and 1, then two DO tags and two CNT tags with
                            // the same addresses under their own Types.
                            var loopTo43 = (int)(2 - 1);
                            for (i = 0; i <= loopTo43; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo44 = (int)(2 - 1);
                            for (i = 0; i <= loopTo44; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            // CNTTag0 and CNTTag1, Type CNT. No AI or AO tags are written for this
                            // target.
                            var loopTo45 = (int)(2 - 1);
                            for (i = 0; i <= loopTo45; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "CNTTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "CNT");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    // only for AMS R4009-GW
                    if (Operators.CompareString(_TargetType, "AMS-R4009-GW", false) == 0)
                    {
                        {
                            // SYS tags only, 11 in all, at addresses 1 to 4, 7, 8 and 20 to 24,
                            // the same addresses these names have in the 24-tag layout. No I/O
                            // tags are written and no loop counter is declared in this branch.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemON");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "1");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSignallevel");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "2");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Temp1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "3");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Temp2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "4");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "7");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.IOScan");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "100");
                            withBlock.WriteAttributeString("Address", "8");
                            withBlock.WriteEndElement();
                        }
                        {
                            // The jump from 8 to 20 matches the full layout, where 9 to 19 hold
                            // the totals and filter tags that this target omits.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GConnected");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "20");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "21");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "22");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP3");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "23");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP4");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "24");
                            withBlock.WriteEndElement();
                        }
                    }

                    // only for AMS4000-GW
                    if (Operators.CompareString(_TargetType, "AMS-R4000-GW", false) == 0)
                    {
                        {
                            // Nine SYS tags numbered 1 to 9 without gaps, unlike the previous
                            // branch. The same names sit at different addresses than in the 24-tag
                            // layout: SYS.Buzzer is at 3 here instead of 7, and SYS.IOScan at 4
                            // instead of 8.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemON");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "1");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSignallevel");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "2");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "3");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.IOScan");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "100");
                            withBlock.WriteAttributeString("Address", "4");
                            withBlock.WriteEndElement();
                        }
                        {
                            // SYS.3GConnected and the four SecIP tags take 5 to 9 here, not 20 to
                            // 24.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GConnected");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "5");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "6");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "7");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP3");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "8");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSecIP4");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "9");
                            withBlock.WriteEndElement();
                        }
                    }

                    // only for 2008P
                    if (Operators.CompareString(_TargetType, "PBS-2008RTUP", false) == 0)
                    {
                        // 19 SYS-typed tags at addresses 1 to 19: five named with the SYS. prefix
                        // and fourteen with the DNPS. prefix. These are followed by 4 AI, 8 DI and
                        // 4 DO tags addressed from 0. Two counters are easy to mix up: DNPS
                        // addresses start at 6, and I/O addresses start again at 0.
                        int i;

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "1");
                            withBlock.WriteEndElement();
                        }

                        {
                            // SYS.IOScan starts at 1 in this branch, where other branches give it
                            // 100. It sits at address 2, right after the buzzer.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.IOScan");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "1");
                            withBlock.WriteAttributeString("Address", "2");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterCount");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "3");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterBaseTimeMs");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "4");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.ChatterFilterFreezeTimeMs");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "5");
                            withBlock.WriteEndElement();
                        }

                        {
                            // DNPS.-prefixed tags are still Type SYS. Within this file, only the
                            // name prefix separates them from the SYS.-prefixed group. They
                            // continue the address sequence from 6 up to 19.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.Enable");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "1");
                            withBlock.WriteAttributeString("Address", "6");
                            withBlock.WriteEndElement();
                        }

                        {
                            // The slave and master address tags at 7 and 8 start with different
                            // values, 3 and 1.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.SlaveAddress");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "3"); // default 3
                            withBlock.WriteAttributeString("Address", "7");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.MasterAddress");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "1");
                            withBlock.WriteAttributeString("Address", "8");
                            withBlock.WriteEndElement();
                        }

                        {
                            // The port value 20000 lies inside the 0 to 65535 TCP port range, but
                            // like the other Init values it is written as text and not checked
                            // here.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.TCPIPPort");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "20000"); // default:20000
                            withBlock.WriteAttributeString("Address", "9");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.AppFrameSize");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "1900"); // default:1900
                            withBlock.WriteAttributeString("Address", "10");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.SBOTimeOut");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "10"); // default:10 seconds
                            withBlock.WriteAttributeString("Address", "11");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.NoCommTimeout");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "60"); // default : 60 seconds
                            withBlock.WriteAttributeString("Address", "12");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.UseLocalTime");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "1"); // default: 1 local time
                            withBlock.WriteAttributeString("Address", "13");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.DiagMode");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "1"); // default: 1 ison, 0 = off
                            withBlock.WriteAttributeString("Address", "14");
                            withBlock.WriteEndElement();
                        }
                        {
                            // Four DNPS.DO tags take 15 to 18. That is the same count as the DO
                            // tags written below, but the two sets are separate tags at separate
                            // addresses and Types.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.DO0");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0"); // default: OFF
                            withBlock.WriteAttributeString("Address", "15");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.DO1");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0"); // default: OFF
                            withBlock.WriteAttributeString("Address", "16");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.DO2");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0"); // default: OFF
                            withBlock.WriteAttributeString("Address", "17");
                            withBlock.WriteEndElement();
                        }
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.DO3");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0"); // default: OFF
                            withBlock.WriteAttributeString("Address", "18");
                            withBlock.WriteEndElement();
                        }

                        {
                            // DNPS.AIInUnsolicited takes 19, the last address in this branch's
                            // SYS-typed range.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "DNPS.AIInUnsolicited");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0"); // default: OFF
                            withBlock.WriteAttributeString("Address", "19");
                            withBlock.WriteEndElement();
                        }

                        {
                            // AITag0 to AITag3, then DITag0 to DITag7 and DOTag0 to DOTag3, each
                            // group counted from 0.
                            var loopTo46 = (int)(4 - 1);
                            for (i = 0; i <= loopTo46; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "AITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "AI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo47 = (int)(8 - 1);
                            for (i = 0; i <= loopTo47; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo48 = (int)(4 - 1);
                            for (i = 0; i <= loopTo48; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    

                    //only for 1252G
                    if (Operators.CompareString(_TargetType, "UNO-1252G", false) == 0)
                    {
                        // Four SYS tags at 1 to 4, then 4 DI and 4 DO tags addressed from 0.
                        int i;
                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemON");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "1");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSignallevel");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "2");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "3");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.IOScan");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "100");
                            withBlock.WriteAttributeString("Address", "4");
                            withBlock.WriteEndElement();
                        }
                        {
                            // DITag0 to DITag3, followed by DOTag0 to DOTag3 at the same four
                            // addresses under Type DO.
                            var loopTo49 = (int)(4 - 1);
                            for (i = 0; i <= loopTo49; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DI");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }

                        {
                            var loopTo50 = (int)(4 - 1);
                            for (i = 0; i <= loopTo50; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Type", "DO");
                                withBlock.WriteAttributeString("Init", "0");
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                    }

                    // only for 2012
                    if (Operators.CompareString(_TargetType, "PBS-2012GW", false) == 0)
                    {
                        {
                            // The same four SYS tags at the same addresses as the previous branch,
                            // but with no I/O tags. No loop counter is needed.
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemON");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "1");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.3GModemSignallevel");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "2");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.Buzzer");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "0");
                            withBlock.WriteAttributeString("Address", "3");
                            withBlock.WriteEndElement();
                        }

                        {
                            withBlock.WriteStartElement("Tag");
                            withBlock.WriteAttributeString("Name", "SYS.IOScan");
                            withBlock.WriteAttributeString("Type", "SYS");
                            withBlock.WriteAttributeString("Init", "100");
                            withBlock.WriteAttributeString("Address", "4");
                            withBlock.WriteEndElement();
                        }
                    }

                    



                    // Slot layout again, with a Target element carrying ScanTime 10 and six Slot
                    // elements identified by a Base attribute written in hexadecimal. The fallback
                    // SYS.Reset is also written for this target, since it is not excluded.
                    if (Operators.CompareString(_TargetType, "AMS-IDL2000", false) == 0)
                    {
                        withBlock.WriteStartElement("Target");
                        withBlock.WriteAttributeString("Type", "AMS-IDL2000");
                        // This Target element has no CPU attribute, unlike the other Target
                        // elements that carry ScanTime.
                        withBlock.WriteAttributeString("ScanTime", "10");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Slots");

                        withBlock.WriteStartElement("Slot");
                        // Base is written as text with a 0x prefix, and nothing here parses it.
                        // The slots are written in the order shown, not in order of Base value.
                        withBlock.WriteAttributeString("Base", "0x1600");
                        withBlock.WriteAttributeString("Type", "IDL2610");
                        withBlock.WriteAttributeString("Scan", "1");

                        int i;
                        {
                            var loopTo51 = (int)(8 - 1);
                            for (i = 0; i <= loopTo51; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                // Each tag name starts with a prefix built from the Base text,
                                // B1600H_ for 0x1600, so tags from different slots stay distinct
                                // even though addresses restart at 0. The prefix is typed
                                // separately from Base, so changing one does not change the other.
                                withBlock.WriteAttributeString("Name", "B1600H_DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // B1200 > 0x1200
                        withBlock.WriteStartElement("Slot");
                        // Eight tags, B1200H_DITag0 to B1200H_DITag7, at addresses 0 to 7.
                        withBlock.WriteAttributeString("Base", "0x1200");
                        withBlock.WriteAttributeString("Type", "IDL2510");
                        withBlock.WriteAttributeString("Scan", "1");

                        {
                            var loopTo52 = (int)(8 - 1);
                            for (i = 0; i <= loopTo52; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "B1200H_DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        //B0E00 >> 0xE00
                        withBlock.WriteStartElement("Slot");
                        // Only two tags in this slot: 2 - 1 = 1 gives BE00H_AOTag0 and
                        // BE00H_AOTag1.
                        withBlock.WriteAttributeString("Base", "0xE00");
                        withBlock.WriteAttributeString("Type", "IDL2430");
                        withBlock.WriteAttributeString("Scan", "1");
                        {
                            var loopTo53 = (int)(2 - 1);
                            for (i = 0; i <= loopTo53; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "BE00H_AOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // B0A00 >> OxA00
                        withBlock.WriteStartElement("Slot");
                        // Four tags, BA00H_AOTag0 to BA00H_AOTag3, at addresses 0 to 3.
                        withBlock.WriteAttributeString("Base", "0xA00");
                        withBlock.WriteAttributeString("Type", "IDL2420");
                        withBlock.WriteAttributeString("Scan", "1");
                        {
                            var loopTo54 = (int)(4 - 1);
                            for (i = 0; i <= loopTo54; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "BA00H_AOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        //B0200 >> 0x200
                        withBlock.WriteStartElement("Slot");
                        // Eight tags, B200H_AITag0 to B200H_AITag7.
                        withBlock.WriteAttributeString("Base", "0x200");
                        withBlock.WriteAttributeString("Type", "IDL2310");
                        withBlock.WriteAttributeString("Scan", "1");
                        {
                            var loopTo55 = (int)(8 - 1);
                            for (i = 0; i <= loopTo55; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "B200H_AITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        //B0600 >> 0x600
                        withBlock.WriteStartElement("Slot");
                        // Four tags, B600H_AITag0 to B600H_AITag3. In total the six slots hold 8 +
                        // 8 + 2 + 4 + 8 + 4 = 34 tags.
                        withBlock.WriteAttributeString("Base", "0x600");
                        withBlock.WriteAttributeString("Type", "IDL2330");
                        withBlock.WriteAttributeString("Scan", "1");
                        {
                            var loopTo56 = (int)(4 - 1);
                            for (i = 0; i <= loopTo56; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "B600H_AITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // Closes Slots. Every Slot was closed right after its tags, so this single
                        // end call is enough to return to root level.
                        withBlock.WriteEndElement();
                    }

                    // ams-R4000-RTU
                    if (Operators.CompareString(_TargetType, "AMS-R4000-RTU", false) == 0)
                    {
                        // Here the Target element carries IOScan where other slot-layout targets
                        // use ScanTime. The slot is identified by an ID attribute rather than
                        // Base, S or SlotIndex.
                        withBlock.WriteStartElement("Target");
                        withBlock.WriteAttributeString("Type", "AMS-RTU4000-RTU");
                        withBlock.WriteAttributeString("IOScan","10");
                        withBlock.WriteEndElement();

                        // Only one Slot is written, a SYS slot holding 41 tags at addresses 0 to
                        // 40.
                        withBlock.WriteStartElement("Slots");
                        withBlock.WriteStartElement("Slot");
                        // Slots and the single Slot are opened together and stay open until the
                        // two end calls at the bottom of this branch.
                        withBlock.WriteAttributeString("ID", "0");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Scan", "1");


                        int i;

                        // SlotStatus Tag
                        {
                            // 32 - 1 = 31, so i runs from 0 to 31 and writes 32 status tags.
                            var loopTo57 = (int)(32 - 1);
                            for (i = 0; i <= loopTo57; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                // Names count from 1 while addresses count from 0.
                                // SYS.SlotStatusTag1 is at address 0 and SYS.SlotStatusTag32 at
                                // 31.
                                withBlock.WriteAttributeString("Name", "SYS.SlotStatusTag"+ Conversions.ToString(i + 1));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }


                        {
                            // withBlock1 is a second variable holding the same writer object. The
                            // tags written through it go into the still-open SYS slot, in order,
                            // right after the status tags. Addresses continue from 32 to 40 with
                            // no gap.
                            var withBlock1 = withBlock;
                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.3GModemON");
                            withBlock1.WriteAttributeString("Address", "32");
                            withBlock1.WriteEndElement();

                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.3GModemSignalLevel");
                            withBlock1.WriteAttributeString("Address", "33");
                            withBlock1.WriteEndElement();

                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.Buzzer");
                            withBlock1.WriteAttributeString("Address", "34");
                            withBlock1.WriteEndElement();

                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.Reset");
                            withBlock1.WriteAttributeString("Address", "35");
                            withBlock1.WriteEndElement();

                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.3GConnected");
                            withBlock1.WriteAttributeString("Address", "36");
                            withBlock1.WriteEndElement();

                            // Only the four SecIP tags get an Init attribute, written after
                            // Address. The other tags in this slot have just Name and Address.
                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.3GModemSecIP1");
                            withBlock1.WriteAttributeString("Address", "37");
                            withBlock1.WriteAttributeString("Init", "0");
                            withBlock1.WriteEndElement();

                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.3GModemSecIP2");
                            withBlock1.WriteAttributeString("Address", "38");
                            withBlock1.WriteAttributeString("Init", "0");
                            withBlock1.WriteEndElement();

                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.3GModemSecIP3");
                            withBlock1.WriteAttributeString("Address", "39");
                            withBlock1.WriteAttributeString("Init", "0");
                            withBlock1.WriteEndElement();

                            withBlock1.WriteStartElement("Tag");
                            withBlock1.WriteAttributeString("Name", "SYS.3GModemSecIP4");
                            withBlock1.WriteAttributeString("Address", "40");
                            withBlock1.WriteAttributeString("Init", "0");
                            withBlock1.WriteEndElement();
                            
                        }
                        // The first end call closes the SYS slot and the second closes Slots. Both
                        // must run before the root can be closed at the end of the method.
                        withBlock.WriteEndElement();
                        withBlock.WriteEndElement();
                    }

                    // Slot layout like the earlier hex-Base target, but each Slot also carries a
                    // Slot attribute numbered 1 to 6 in writing order, and the module mix differs.
                    // The six slots hold 8 + 4 + 16 + 32 + 16 + 16 = 92 tags.
                    if (Operators.CompareString(_TargetType, "AMS-MDL1000", false) == 0)
                    {
                        withBlock.WriteStartElement("Target");
                        withBlock.WriteAttributeString("Type", "AMS-MDL1000");
                        withBlock.WriteAttributeString("ScanTime", "10");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Slots");

                        withBlock.WriteStartElement("Slot");
                        // The Base values and tag prefixes repeat those of the earlier hex-Base
                        // target, but the slot types and tag kinds differ. B1600H_ here names AO
                        // tags, not DO tags.
                        withBlock.WriteAttributeString("Base", "0x1600");
                        withBlock.WriteAttributeString("Type", "MDL1410");
                        withBlock.WriteAttributeString("Scan", "1");
                        // Slot numbers are literals. Reordering the slot blocks leaves them
                        // unchanged.
                        withBlock.WriteAttributeString("Slot", "1");

                        int i;
                        {
                            var loopTo58 = (int)(8 - 1);
                            for (i = 0; i <= loopTo58; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                // Eight tags, B1600H_AOTag0 to B1600H_AOTag7, at addresses 0 to 7.
                                withBlock.WriteAttributeString("Name", "B1600H_AOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();


                        // B1200 > 0x1200
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0x1200");
                        withBlock.WriteAttributeString("Type", "MDL1430");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("Slot", "2");
                        {
                            // 4 - 1 = 3, so four tags are written, B1200H_AOTag0 to B1200H_AOTag3.
                            var loopTo59 = (int)(4 - 1);
                            for (i = 0; i <= loopTo59; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "B1200H_AOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        //B0E00 >> 0xE00
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0xE00");
                        withBlock.WriteAttributeString("Type", "MDL1330");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("Slot", "3");
                        {
                            // Sixteen tags, BE00H_AITag0 to BE00H_AITag15.
                            var loopTo60 = (int)(16 - 1);
                            for (i = 0; i <= loopTo60; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "BE00H_AITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // B0A00 >> OxA00
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0xA00");
                        withBlock.WriteAttributeString("Type", "MDL1520");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("Slot", "4");
                        {
                            // The largest slot in this branch: 32 tags, BA00H_DITag0 to
                            // BA00H_DITag31, at addresses 0 to 31.
                            var loopTo61 = (int)(32 - 1);
                            for (i = 0; i <= loopTo61; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "BA00H_DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        //B0200 >> 0x200
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0x200");
                        withBlock.WriteAttributeString("Type", "MDL1610");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("Slot", "5");
                        {
                            // Sixteen tags, B200H_DOTag0 to B200H_DOTag15.
                            var loopTo62 = (int)(16 - 1);
                            for (i = 0; i <= loopTo62; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "B200H_DOTag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        //B0600 >> 0x600
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0x600");
                        withBlock.WriteAttributeString("Type", "MDL1510");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("Slot", "6");
                        {
                            // Sixteen tags, B600H_DITag0 to B600H_DITag15, in the sixth slot.
                            var loopTo63 = (int)(16 - 1);
                            for (i = 0; i <= loopTo63; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "B600H_DITag" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // Closes Slots, leaving the writer at root level.
                        withBlock.WriteEndElement();
                    }

                    // RTU450 USP assign 
                    if (Operators.CompareString(_TargetType, "MRT", false) == 0 || Operators.CompareString(_TargetType, "MRTR", false) == 0)
                    {
                        // Two target strings share this template, joined with || so either one
                        // selects it. Six slots follow: a SYS slot, then DI, AO and DO slots on
                        // Base 0, and two AI slots on Base 1.
                        int i;
                        // This Target element matches the one in the earlier three-slot branch in
                        // Type and ScanTime and differs only in the CPU text.
                        withBlock.WriteStartElement("Target");
                        withBlock.WriteAttributeString("Type", "MRT");
                        withBlock.WriteAttributeString("ScanTime", "100");
                        withBlock.WriteAttributeString("CPU", "RTU450");
                        withBlock.WriteEndElement();

                        withBlock.WriteStartElement("Slots");

                        // Every slot in this branch repeats the same fourteen attributes, and only
                        // Base, Type and SlotIndex change from slot to slot. A change to one of
                        // the shared values has to be made in all six blocks.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0");
                        withBlock.WriteAttributeString("Type", "SYS");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "1");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");
                        // The eight attributes from FilterType to sensorName appear only in this
                        // branch's slots. All of them are written as the fixed text shown,
                        // whatever the slot's Type.
                        withBlock.WriteAttributeString("FilterType", "0");
                        withBlock.WriteAttributeString("ambientType", "0");
                        withBlock.WriteAttributeString("sensorType", "0");
                        withBlock.WriteAttributeString("Freq", "50");
                        withBlock.WriteAttributeString("Voltage", "60");
                        withBlock.WriteAttributeString("DigFilt", "10");
                        withBlock.WriteAttributeString("ChattFrq", "1"); // default 1
                        withBlock.WriteAttributeString("sensorName", "0");

                        // SYS.Reset takes address 0 of the SYS slot, which is why the status loop
                        // below starts at 1.
                        withBlock.WriteStartElement("Tag");
                        withBlock.WriteAttributeString("Name", "SYS.Reset");
                        withBlock.WriteAttributeString("Address", "0");
                        withBlock.WriteEndElement();

                        {
                            // This loop starts at i = 1 and stops at 31, so it writes 31 tags,
                            // SYS.SlotStatus_1 to SYS.SlotStatus_31 at addresses 1 to 31, each
                            // name number equal to its address. Together with SYS.Reset the slot
                            // holds 32 tags at 0 to 31.
                            var loopTo64 = (int)(32 - 1);
                            for (i = 1; i <= loopTo64; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "SYS.SlotStatus_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        
                        // Closes the SYS slot before the module slots start.
                        withBlock.WriteEndElement();

                        // The first module slot, Base 0 with SlotIndex 1.
                        withBlock.WriteStartElement("Slot");
                        withBlock.WriteAttributeString("Base", "0");
                        withBlock.WriteAttributeString("Type", "DI530");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "1");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");
                        withBlock.WriteAttributeString("FilterType", "0");
                        withBlock.WriteAttributeString("ambientType", "0");
                        withBlock.WriteAttributeString("sensorType", "0");
                        withBlock.WriteAttributeString("Freq", "50");
                        withBlock.WriteAttributeString("Voltage", "60");
                        withBlock.WriteAttributeString("DigFilt", "10");
                        withBlock.WriteAttributeString("ChattFrq", "1"); // default 1
                        withBlock.WriteAttributeString("sensorName", "0");
                        {
                            // 32 input tags, DI_B0_S0_0 to DI_B0_S0_31, at addresses 0 to 31. The
                            // B and S digits in these names are part of literal prefixes and are
                            // not taken from the Base or SlotIndex attributes.
                            var loopTo65 = (int)(32 - 1);
                            for (i = 0; i <= loopTo65; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DI_B0_S0_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // AO673 default now
                        withBlock.WriteStartElement("Slot");
                        // The AO slot, Base 0 with SlotIndex 2.
                        withBlock.WriteAttributeString("Base", "0");
                        withBlock.WriteAttributeString("Type", "AO673");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "2");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");
                        withBlock.WriteAttributeString("FilterType", "0");
                        withBlock.WriteAttributeString("ambientType", "0");
                        withBlock.WriteAttributeString("sensorType", "0");
                        withBlock.WriteAttributeString("Freq", "50");
                        withBlock.WriteAttributeString("Voltage", "60");
                        withBlock.WriteAttributeString("DigFilt", "10");
                        withBlock.WriteAttributeString("ChattFrq", "1"); // default 1
                        withBlock.WriteAttributeString("sensorName", "0");
                        {
                            // Eight tags, AO_B0_S1_0 to AO_B0_S1_7, at addresses 0 to 7.
                            var loopTo66 = (int)(8 - 1);
                            for (i = 0; i <= loopTo66; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "AO_B0_S1_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // DO571 default now
                        withBlock.WriteStartElement("Slot");
                        // The DO slot, Base 0 with SlotIndex 3.
                        withBlock.WriteAttributeString("Base", "0");
                        withBlock.WriteAttributeString("Type", "DO571");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "3");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");
                        withBlock.WriteAttributeString("FilterType", "0");
                        withBlock.WriteAttributeString("ambientType", "0");
                        withBlock.WriteAttributeString("sensorType", "0");
                        withBlock.WriteAttributeString("Freq", "50");
                        withBlock.WriteAttributeString("Voltage", "60");
                        withBlock.WriteAttributeString("DigFilt", "10");
                        withBlock.WriteAttributeString("ChattFrq", "1"); // default 1
                        withBlock.WriteAttributeString("sensorName", "0");
                        {
                            // Sixteen tags, DO_B1_S0_0 to DO_B1_S0_15, at addresses 0 to 15.
                            var loopTo67 = (int)(16 - 1);
                            for (i = 0; i <= loopTo67; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "DO_B1_S0_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // AI622 default now
                        withBlock.WriteStartElement("Slot");
                        // The first slot on Base 1, with SlotIndex 0, holding eight tags
                        // AI_B1_S1_0 to AI_B1_S1_7.
                        withBlock.WriteAttributeString("Base", "1");
                        withBlock.WriteAttributeString("Type", "AI622");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "0");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");
                        withBlock.WriteAttributeString("FilterType", "0");
                        withBlock.WriteAttributeString("ambientType", "0");
                        withBlock.WriteAttributeString("sensorType", "0");
                        withBlock.WriteAttributeString("Freq", "50");
                        withBlock.WriteAttributeString("Voltage", "60");
                        withBlock.WriteAttributeString("DigFilt", "10");
                        withBlock.WriteAttributeString("ChattFrq", "1"); // default 1
                        withBlock.WriteAttributeString("sensorName", "0");
                        {
                            var loopTo68 = (int)(8 - 1);
                            for (i = 0; i <= loopTo68; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "AI_B1_S1_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // AI621 default now
                        withBlock.WriteStartElement("Slot");
                        // The second Base 1 slot, SlotIndex 1, uses a different Type from the slot
                        // before it and holds eight tags AI_B1_S2_0 to AI_B1_S2_7. This branch
                        // writes 32 + 32 + 8 + 16 + 8 + 8 = 104 tags in all.
                        withBlock.WriteAttributeString("Base", "1");
                        withBlock.WriteAttributeString("Type", "AI621");
                        withBlock.WriteAttributeString("Scan", "1");
                        withBlock.WriteAttributeString("SlotIndex", "1");
                        withBlock.WriteAttributeString("OHLimit", "65");
                        withBlock.WriteAttributeString("OHHystersis", "5");
                        withBlock.WriteAttributeString("FilterType", "0");
                        withBlock.WriteAttributeString("ambientType", "0");
                        withBlock.WriteAttributeString("sensorType", "0");
                        withBlock.WriteAttributeString("Freq", "50");
                        withBlock.WriteAttributeString("Voltage", "60");
                        withBlock.WriteAttributeString("DigFilt", "10");
                        withBlock.WriteAttributeString("ChattFrq", "1"); // default 1
                        withBlock.WriteAttributeString("sensorName", "0");
                        {
                            var loopTo69 = (int)(8 - 1);
                            for (i = 0; i <= loopTo69; i++)
                            {
                                withBlock.WriteStartElement("Tag");
                                withBlock.WriteAttributeString("Name", "AI_B1_S2_" + Conversions.ToString(i));
                                withBlock.WriteAttributeString("Address", Conversions.ToString(i));
                                withBlock.WriteEndElement();
                            }
                        }
                        withBlock.WriteEndElement();

                        // Closes Slots, the last element opened by any branch.
                        withBlock.WriteEndElement();
                    }

                    // Closes the OPCSrvTags root opened at the top. It runs for every target,
                    // including one that matched no branch, and relies on each branch having
                    // closed everything it opened.
                    withBlock.WriteEndElement();
                    // Close flushes the buffered XML and closes the FileStream, so the file is
                    // complete and no longer held open by the time the message appears.
                    withBlock.Close();
                    // This message is reached only after every write call above has returned. It
                    // appears once for each newly created driver folder.
                    MessageBox.Show("Local_IO Template  Generated");
                }
            }

            else
            {
                // Reached when the driver folder already exists. The message names the driver, and
                // nothing on disk is created or changed.
                MessageBox.Show(pDriverName + " is defined before");
            }
        }
    }
}
