/*
 * Creates the starting configuration for a new CAN master driver: a folder named after the driver,
 * an options.xml with fixed option defaults plus the caller's instance string, and a CANMTags.xml
 * describing one device with five slots and their tags. All the work happens in MakeCANMaster. It
 * first checks that the target folder does not exist yet, and if it does, it only reports that the
 * driver is already defined. Otherwise it writes the two files in sequence with XmlTextWriter,
 * reusing one writer variable and closing the first writer before the second file is opened. The
 * method returns nothing and reports its outcome to the user through message boxes.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Xml;

namespace VSFBEditor
{
    public partial class FrmNewDrivercs : Form
    {

        /// <summary>
        /// Takes the driver name, which becomes the folder name, and an instance string that is
        /// written into options.xml. If a folder with that name already exists, the method stops
        /// before any file is created or changed.
        /// </summary>
        private void MakeCANMaster(string pDriverName, string pInstance)
        {
               // Holds the full folder path. Both output file names are built by appending a
               // backslash and a file name to it.
               string DriverFolder;

               // The driver name is appended directly to whatever utility.GetFilePath returns for
               // _LogicFullName. No separator is added here, so the result is a subfolder only if
               // that returned path already ends with one.
               DriverFolder = utility.GetFilePath(this._LogicFullName) + pDriverName;
               // This existence test is the only guard against overwriting. Both files below are
               // opened with FileMode.Create, which truncates an existing file, so without this
               // check a driver's edited configuration would be replaced by the defaults.
               if ( !Directory.Exists(DriverFolder) )
               {
             // CreateDirectory also creates any missing parent folders. It must run before the
             // FileStream below, because FileMode.Create creates the file but not its folder, and
             // a missing folder makes the stream constructor throw.
             Directory.CreateDirectory(DriverFolder);
             // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute
             // out of the XML declaration. Exceptions while writing options.xml are not caught in
             // this method; only the tags file further down is wrapped in try/catch.
             XmlTextWriter Wr = new XmlTextWriter(new FileStream(DriverFolder + "\\options.xml", FileMode.Create), null);
             // Indented output puts each nesting level five spaces further in. It changes only the
             // whitespace between elements, not any element or attribute value.
             Wr.Formatting = System.Xml.Formatting.Indented;
             Wr.Indentation = 5;

              // WriteStartDocument emits the XML declaration and has to come before the root
              // element; calling it after content has been written throws
              // InvalidOperationException.
              Wr.WriteStartDocument();
            // Options is the root element of the file, and every node written by MakeOptionNode
            // below ends up inside it.
            Wr.WriteStartElement("Options");
            Wr.WriteStartElement("Version");
            Wr.WriteString("1.0.0");
            // Version is closed before the first option, so the option nodes become siblings of
            // Version under Options rather than children of Version.
            Wr.WriteEndElement();



            // Each call passes the open writer, an option key, a descriptive text and a value, all
            // as strings, and the calls write their nodes in this order. These first keys hold the
            // CAN-side settings: port 0, 500000 baud, and timings whose units appear only in the
            // descriptive text, e.g. a 5 msec loop delay and a 20 sec timeout.
            MakeOptionNode(Wr, "CanPort", "CAN Port for Communication 0,1,2", "0");
                            MakeOptionNode(Wr, "BaudRate", "Baudrate", "500000");
                               MakeOptionNode(Wr, "CANLoopDelay", "CANLoopDelayMsec", "5");
                               MakeOptionNode(Wr, "CANTimeout", "CANTimeoutSec", "20");
                               // The time sync period defaults to 0, while the slot read period is
                               // 100 msec, the same figure as the ScanTime written on the I/O
                               // slots in CANMTags.xml.
                               MakeOptionNode(Wr, "TimeSyncPeriod", "TimeSyncPeriodSec", "0");
                               MakeOptionNode(Wr, "ReadSlotPeriod", "ReadSlotPeriodMsec", "100");
             // DebugMode and GatewayMode are flags. Their allowed values are listed in the
             // descriptive text, and both default to 0.
             MakeOptionNode(Wr, "DebugMode", "DebugMode 0 = Disable 1 = Enable", "0");
             MakeOptionNode(Wr, "GatewayMode", "GatewayMode  0 = Nomal Mode , 1 = Gateway M0de", "0");

             MakeOptionNode(Wr, "ReadStatusPeriod", "ReadStatusPeriodSec", "10");
             // LoadDNPSlave defaults to 0, but the DNP_ options that follow are written
             // unconditionally, so options.xml carries the full DNP set whatever this value is.
             MakeOptionNode(Wr, "LoadDNPSlave", "LoadDNPSlave", "0");



             // The text lists RS232 and TCP as choices, and the default is TCP. Both the serial
             // group and the TCP group below are written whichever layer is chosen here.
             MakeOptionNode(Wr, "DNP_PhysicalLayer", "RS232 , TCP", "TCP");


             // The serial group holds a port number defaulting to 1 and a port name defaulting to
             // empty. How these two interact is described only in the option text.
             MakeOptionNode(Wr, "DNP_COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
             MakeOptionNode(Wr, "DNP_COMPortName", "Serial Port  Name for Communication , if Blank Use COMPort Num", "");
             // The baud rate choices exist only as descriptive text. 19200 is one of them, and
             // nothing here checks a value against that list.
             MakeOptionNode(Wr, "DNP_BaudRate", "9600,19200,36400,52700,115200", "19200");
             MakeOptionNode(Wr, "DNP_MasterAddress", "DNP3MasterAddress", "1");
             MakeOptionNode(Wr, "DNP_SlaveAddress", "RTUDNP3Address", "3");

             MakeOptionNode(Wr, "DNP_MasterIPAddress", "MasterIPAddress", "");
             // The TCP port default is 20000, the port number registered for DNP3 over TCP. The
             // master IP address option is written with no address filled in.
             MakeOptionNode(Wr, "DNP_TCPIPPort", "TCPIPPort", "20000");

             // Sizes and timeouts carry their units only in the descriptive text: frame size in
             // bytes, and the select-before-operate, no-communication and confirmation timeouts in
             // seconds, with defaults 1900, 10, 60 and 30.
             MakeOptionNode(Wr, "DNP_AppFrameSize", "AppFrameSize(Bytes)", "1900");
             MakeOptionNode(Wr, "DNP_SBOTimeOut", "SBOTimeOut(Sec)", "10");
             MakeOptionNode(Wr, "DNP_NoCommTimeout", "NoCommTimeout(Sec)", "60");
             // Unsolicited sending at startup defaults to off (0), while the retry count is still
             // written with a default of 3.
             MakeOptionNode(Wr, "DNP_SendUnsolicitedAtStartup", "SendUnsolicitedAtStartup", "0");
             MakeOptionNode(Wr, "DNP_UnsolicitedSendRetries", "UnsolicitedSendRetries", "3");
             MakeOptionNode(Wr, "DNP_ConfirmationTimeout", "ConfirmationTimeout(Sec)", "30");


             // Both flags default by their text to local time (1) and to not printing frames (0).
             MakeOptionNode(Wr, "DNP_UseLocalTime", "1 = LocalTime , 0=UTC", "1");
             MakeOptionNode(Wr, "DNP_DiagMode", "1 = Print DNP Frames , 0=Not Print DNP Frames", "0");


             // With the default of 1, the text states that AI, FI and CNT values are sent in
             // unsolicited responses.
             MakeOptionNode(Wr, "DNP_AIInUnsolicited", "1 = AI , FI , CNT are send in Unsolicited  , 0=Not Send ", "1");


             // Variation options come in pairs for each point kind: a static variation and an
             // event variation, each naming its DNP3 object group in the text. The defaults here
             // are DI with flag (2) and DI events with absolute time (2).
             MakeOptionNode(Wr, "DNP_DIVariation", "DNP3 Group 1  ,Variation 1 = Packed ,2 = with Flag", "2");
             MakeOptionNode(Wr, "DNP_DIEventVariation", "DNP3 Group 2 , Variation 1 = Without Time ,2 = with Absolute Time , 3 = With relative Time", "2");

             // By their texts, the AI defaults are static variation 2, 16 bit with flag, and event
             // variation 4, 16 bit with time. Both static and event AI values are therefore 16 bit
             // by default.
             MakeOptionNode(Wr, "DNP_AIVariation", "DNP3 Group 30  ,Variation 1 = 32 Bit with Flag ,2 = 16 Bit with Flag ,3 = 32 Bit Without Flag ,4 = 16 Bit Without Flag", "2");

             MakeOptionNode(Wr, "DNP_AIEventVariation", "DNP3 Group 32  ,Variation 1 = 32 Bit without Time ,2 = 16 Bit without Time ,3 = 32 Bit With time ,4 = 16 Bit With Time", "4");


             // FI shares groups 30 and 32 with AI but uses variations 5 and up. The defaults are a
             // 4-byte float (5) and 4-byte float events with time (7).
             MakeOptionNode(Wr, "DNP_FIVariation", "DNP3 Group 30  ,Variation 5 = 4 Bytes Float  ,6 = 8 Bytes Floats", "5");
             MakeOptionNode(Wr, "DNP_FIEventVariation", "DNP3 Group 32  ,Variation 5 = 4 Bytes Float  ,6 = 8 Bytes Floats , 7 = 4 Bytes With time ,8= 8 Bytes with time", "7");

             // DPI follows the same pattern as DI, using groups 3 and 4, and has the same defaults
             // of 2 for both static and event variations.
             MakeOptionNode(Wr, "DNP_DPIVariation", "DNP3 Group 3  ,Variation 1 = Packed ,2 = with Flag", "2");
             MakeOptionNode(Wr, "DNP_DPIEventVariation", "DNP3 Group 4 , Variation 1 = Without Time ,2 = with Absolute Time , 3 = With relative Time", "2");


             // The four counter options (groups 20, 22, 21 and 23) share one list of variations 1,
             // 2, 5 and 6, and all four default to 1, which the text describes as 32 bit with
             // flag.
             MakeOptionNode(Wr, "DNP_CNTVariation", "DNP3 Group 20  ,Variation 1 = 32 Bit with Flag  ,2 = 16 Bit with Flag  ,5 = 32 Bit Without Flag  6= 16 Bit Without Flag ", "1");

             MakeOptionNode(Wr, "DNP_CNTEventVariation", "DNP3 Group 22  ,Variation 1 = 32 Bit with Flag  ,2 = 16 Bit with Flag  ,5 = 32 Bit Without Flag  6= 16 Bit Without Flag ", "1");

             MakeOptionNode(Wr, "DNP_CNTFVariation", "DNP3 Group 21  ,Variation 1 = 32 Bit with Flag  ,2 = 16 Bit with Flag  ,5 = 32 Bit Without Flag  6= 16 Bit Without Flag ", "1");

             MakeOptionNode(Wr, "DNP_CNTEFVariation", "DNP3 Group 23  ,Variation 1 = 32 Bit with Flag  ,2 = 16 Bit with Flag  ,5 = 32 Bit Without Flag  6= 16 Bit Without Flag ", "1");

             // ClockValidPeriod has no unit in its text, and 60 is written unchanged.
             MakeOptionNode(Wr, "DNP_ClockValidPeriod", "ClockValidPeriod", "60");
             // Data link acknowledgement defaults to 0, which the text maps to Never. Its 2000
             // msec timeout is still written, and its unit appears only in the descriptive text.
             MakeOptionNode(Wr, "DNP_DLLAckConfirmation", "DLLAckConfirmation  0= Never ,1 = Always , 2 = Somtimes", "0");
             MakeOptionNode(Wr, "DNP_DLLAckConfirmationTimeout", "DLLAckConfirmationTimeout 2000 msec", "2000");

             // The default of 0 follows the text's rule of close on even addresses and trip on odd
             // ones, while 1 allows close and trip on any address.
             MakeOptionNode(Wr, "DNP_CloseTripOperation", "CloseTripOperation 0 = Only Close on Event and Trip on Odd Address 1 = Close and Trip can be on any/same address", "0");


             MakeOptionNode(Wr, "DNP_PhysicalLayerScanTime", "PhysicalLayerScanTime", "100");


             // The qualifier default is stored as text in hex notation, unlike the plain decimal
             // strings used for every other numeric option in this file.
             MakeOptionNode(Wr, "DNP_Class0Qualifire", "Class0Qualifire", "0x28");

             // Instance is the only option filled from a parameter; every other value in
             // options.xml is a fixed default.
             MakeOptionNode(Wr, "Instance", "Instance", pInstance);


             // This closes Options, the root. Close then flushes the writer and closes the
             // FileStream it wraps, releasing options.xml before the second file is opened.
             Wr.WriteEndElement();
             Wr.Close();



             // The same variable now receives a new writer over CANMTags.xml with the same
             // encoding and formatting. The previous writer is already closed, so dropping its
             // reference loses nothing.
             Wr = new XmlTextWriter(new FileStream(DriverFolder + "\\CANMTags.xml", FileMode.Create), null);
             Wr.Formatting = System.Xml.Formatting.Indented;
             Wr.Indentation = 5;


            // Only the tags file is protected. Any exception while it is being written closes the
            // writer and shows the exception message instead of passing the exception to the
            // caller.
            try
            {
                    // The tree written below is Devices, then Device, then Slots, then five Slot
                    // elements, each carrying attributes and a Tags child that holds Tag elements.
                    // Every WriteStartElement is matched by exactly one WriteEndElement, and the
                    // trailing comment labels name the element being closed.
                    Wr.WriteStartDocument();
                    Wr.WriteStartElement("Devices");
                   
                    Wr.WriteStartElement("Device");
                            // A single device is generated, named Device1 with ID 1. Any further
                            // devices would be added as Device siblings inside Devices.
                            Wr.WriteAttributeString("DeviceName", "Device1");
                            Wr.WriteAttributeString("DeviceID", "1");

                            // Slots receives five slots in this order: DI, AI, DO, DOS and DNP.
                            Wr.WriteStartElement("Slots");
                            //---------------DI
                                    Wr.WriteStartElement("Slot");
                                            // All attributes must be written while the Slot start
                                            // tag is still open, so they all come before the Tags
                                            // child; writing an attribute after the Tags start tag
                                            // throws InvalidOperationException. The DI slot
                                            // declares 16 channels starting at address 0, matching
                                            // the 16 DI tags generated below.
                                            Wr.WriteAttributeString("SlotID", "10");
                                            Wr.WriteAttributeString("SlotType", "DI");

                                            Wr.WriteAttributeString("StartAddress", "0");
                                            Wr.WriteAttributeString("NumberOfChannels", "16");
                                            Wr.WriteAttributeString("ScanTime", "100");


                                            // OutPutWriteModeDOB is 0 on every slot.
                                            // InputReadModeWithTime is 1 on the four I/O slots and
                                            // 0 only on the DNP slot.
                                            Wr.WriteAttributeString("OutPutWriteModeDOB", "0");
                                            Wr.WriteAttributeString("InputReadModeWithTime", "1");
                                            // P1 to P5 have no meaning defined in this method.
                                            // Only the DI slot writes non-zero values (3, 333 and
                                            // 10000 for P1 to P3); every other slot writes 0 for
                                            // all five.
                                            Wr.WriteAttributeString("P1", "3");
                                            Wr.WriteAttributeString("P2", "333");
                                            Wr.WriteAttributeString("P3", "10000");
                                            Wr.WriteAttributeString("P4", "0");
                                            Wr.WriteAttributeString("P5", "0");

                                            Wr.WriteStartElement("Tags");//-----------Tags

                                                    // The DI, AI and DO slots each start with SYS tags
                                                    // named SlotStatus1 to SlotStatus3 at addresses 1, 2
                                                    // and 3. The DI tags below also use addresses 1 to
                                                    // 3, differing only in Type and Name.
                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus1");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "1");
                                                            // Every tag outside the DNP slot gets DNPAddress -1
                                                            // and DNPClass 0. Only the DNP slot's point tags
                                                            // receive the positive, 1-based numbers.
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus2");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "2");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus3");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "3");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                            // x is declared once and reused by every loop in
                                                            // this block. Each loop resets it to 0 in its
                                                            // initializer, so no loop depends on where the
                                                            // previous one stopped.
                                                            int x;
                                                             // x runs from 0 to 15 inclusive, which is 16 passes,
                                                             // so the tag count equals the NumberOfChannels value
                                                             // of 16 written above. Changing one of these without
                                                             // the other leaves them unequal.
                                                             for ( x = 0; x <= 15; x++ )
                                                             {
                                                                    Wr.WriteStartElement("Tag");
                                                                            // For non-negative integers x.ToString() gives plain
                                                                            // digits, so x = 12 yields the Name DI12 and the
                                                                            // Address 12.
                                                                            Wr.WriteAttributeString("Name", "DI" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "DI");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag

                                                              

                                                                
                                                            }
                                                        // WriteEndElement always closes the innermost open
                                                        // element, so Tags must be closed before Slot. An
                                                        // extra or missing call here would shift every later
                                                        // closing call onto the wrong element.
                                                        Wr.WriteEndElement();//--------Tags
                                            Wr.WriteEndElement();//--------Slot
                                    //---------------AI
                                    Wr.WriteStartElement("Slot");
                                            // The AI slot, with ID 30, 8 channels, and the same
                                            // scan time and read mode as DI, but with all P values
                                            // set to 0.
                                            Wr.WriteAttributeString("SlotID", "30");
                                            Wr.WriteAttributeString("SlotType", "AI");

                                            Wr.WriteAttributeString("StartAddress", "0");
                                            Wr.WriteAttributeString("NumberOfChannels", "8");
                                            Wr.WriteAttributeString("ScanTime", "100");


                                            Wr.WriteAttributeString("OutPutWriteModeDOB", "0");
                                            Wr.WriteAttributeString("InputReadModeWithTime", "1");
                                            Wr.WriteAttributeString("P1", "0");
                                            Wr.WriteAttributeString("P2", "0");
                                            Wr.WriteAttributeString("P3", "0");
                                            Wr.WriteAttributeString("P4", "0");
                                            Wr.WriteAttributeString("P5", "0");

                                            Wr.WriteStartElement("Tags");//-----------Tags

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus1");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "1");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus2");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "2");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus3");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "3");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                            
                                                             // Running from 0 to 7 inclusive gives 8 tags, AI0 to
                                                             // AI7 at addresses 0 to 7, matching NumberOfChannels
                                                             // 8.
                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                    Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "AI" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "AI");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag

                                                              

                                                                
                                                            }




                                                
                              
                                                        Wr.WriteEndElement();//--------Tags
                                            Wr.WriteEndElement();//--------Slot

                                             //---------------DO
                                    Wr.WriteStartElement("Slot");
                                            // The DO slot, with ID 50 and 8 channels. It differs
                                            // from DI and AI by four extra SYS tags that follow
                                            // the three status tags.
                                            Wr.WriteAttributeString("SlotID", "50");
                                            Wr.WriteAttributeString("SlotType", "DO");

                                            Wr.WriteAttributeString("StartAddress", "0");
                                            Wr.WriteAttributeString("NumberOfChannels", "8");
                                            Wr.WriteAttributeString("ScanTime", "100");


                                            Wr.WriteAttributeString("OutPutWriteModeDOB", "0");
                                            Wr.WriteAttributeString("InputReadModeWithTime", "1");
                                            Wr.WriteAttributeString("P1", "0");
                                            Wr.WriteAttributeString("P2", "0");
                                            Wr.WriteAttributeString("P3", "0");
                                            Wr.WriteAttributeString("P4", "0");
                                            Wr.WriteAttributeString("P5", "0");

                                            Wr.WriteStartElement("Tags");//-----------Tags

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus1");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "1");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus2");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "2");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "SlotStatus3");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "3");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                     // The four DOB SYS tags sit at addresses 4 to 7, so
                                                     // SYS addresses in this slot run from 1 to 7 with no
                                                     // gaps. Unlike the status tags, their init values
                                                     // are non-zero: DOBCount and DOBFC start at 1, and
                                                     // the on and off times start at 10000.
                                                     Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "DOBCount");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "4");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "1");
                                                    Wr.WriteEndElement();//--------Tag

                                                     Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "DOBFC");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "5");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "1");
                                                    Wr.WriteEndElement();//--------Tag

                                                      Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "DOBOnTime");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "6");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "10000");
                                                    Wr.WriteEndElement();//--------Tag

                                                      Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "DOBOffTime");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "7");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "10000");
                                                    Wr.WriteEndElement();//--------Tag



                                                            
                                                             // Eight DO tags, DO0 to DO7, are written at
                                                             // addresses 0 to 7, each with an init value of 0.
                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                    Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "DO" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "DO");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag
                                                            }




                                                
                              
                                                        Wr.WriteEndElement();//--------Tags
                                            Wr.WriteEndElement();//--------Slot

                                        
                                        //---------------DOS
                                        Wr.WriteStartElement("Slot");
                                            // The DOS slot, with 8 channels starting at address 0.
                                            // Its status tags carry a DOS_ prefix, while DI, AI
                                            // and DO all reuse the names SlotStatus1 to
                                            // SlotStatus3.
                                            Wr.WriteAttributeString("SlotID", "50");
                                            Wr.WriteAttributeString("SlotType", "DOS");

                                            Wr.WriteAttributeString("StartAddress", "0");
                                            Wr.WriteAttributeString("NumberOfChannels", "8");
                                            Wr.WriteAttributeString("ScanTime", "100");


                                            Wr.WriteAttributeString("OutPutWriteModeDOB", "0");
                                            Wr.WriteAttributeString("InputReadModeWithTime", "1");
                                            Wr.WriteAttributeString("P1", "0");
                                            Wr.WriteAttributeString("P2", "0");
                                            Wr.WriteAttributeString("P3", "0");
                                            Wr.WriteAttributeString("P4", "0");
                                            Wr.WriteAttributeString("P5", "0");

                                            Wr.WriteStartElement("Tags");//-----------Tags

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "DOS_SlotStatus1");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "1");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "DOS_SlotStatus2");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "2");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "DOS_SlotStatus3");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "3");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                         

                                                            
                                                             // Tags DOS0 to DOS7 with Type DOS at addresses 0 to
                                                             // 7, built the same way as the DO loop.
                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                    Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "DOS" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "DOS");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag
                                                            }




                                                
                              
                                                        Wr.WriteEndElement();//--------Tags
                                            Wr.WriteEndElement();//--------Slot

                                        //---------------DNP
                                        Wr.WriteStartElement("Slot");
                                            // The DNP slot writes 0 for NumberOfChannels and
                                            // ScanTime, and 0 for InputReadModeWithTime where the
                                            // other slots write 1. It is the only slot whose tags
                                            // receive DNP point numbers.
                                            Wr.WriteAttributeString("SlotID", "60");
                                Wr.WriteAttributeString("SlotType", "DNP");

                                            Wr.WriteAttributeString("StartAddress", "0");
                                            Wr.WriteAttributeString("NumberOfChannels", "0");
                                            Wr.WriteAttributeString("ScanTime", "0");


                                            Wr.WriteAttributeString("OutPutWriteModeDOB", "0");
                                            Wr.WriteAttributeString("InputReadModeWithTime", "0");
                                            Wr.WriteAttributeString("P1", "0");
                                            Wr.WriteAttributeString("P2", "0");
                                            Wr.WriteAttributeString("P3", "0");
                                            Wr.WriteAttributeString("P4", "0");
                                            Wr.WriteAttributeString("P5", "0");

                                            Wr.WriteStartElement("Tags");//-----------Tags

                                                    // MasterIsOnline is the only SYS tag in this slot
                                                    // and the only SYS tag in the file at address 0. It
                                                    // keeps DNPAddress -1 like the tags of the other
                                                    // slots.
                                                    Wr.WriteStartElement("Tag");
                                                            Wr.WriteAttributeString("Name", "MasterIsOnline");
                                                            Wr.WriteAttributeString("Type", "SYS");
                                                            Wr.WriteAttributeString("Address", "0");
                                                            Wr.WriteAttributeString("DNPAddress", "-1");
                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                            Wr.WriteAttributeString("init", "0");
                                                    Wr.WriteEndElement();//--------Tag

                                                         

                                                             // Each DNP group gets eight tags at local addresses
                                                             // 0 to 7 and DNP addresses x + 1, so DNP numbering
                                                             // is 1-based. For example, x = 0 gives DNP_DI0 at
                                                             // DNP address 1, and x = 7 gives DNP_DI7 at 8.
                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                    Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "DNP_DI" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "DI");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", (x+1).ToString());
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag
                                                            }


                                                             // The AI tags also use DNP addresses 1 to 8, the
                                                             // same numbers as the DI tags, with only Type and
                                                             // Name differing.
                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                 Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "DNP_AI" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "AI");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", (x+1).ToString());
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag
                                                            }

                                                             // FI adds 8 to the offset, so DNP_FI0 gets 9 and
                                                             // DNP_FI7 gets 16. This places the FI numbers after
                                                             // the AI numbers 1 to 8 instead of on them, and FI
                                                             // is the only group shifted this way.
                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                 Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "DNP_FI" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "FI");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", (x+1+8).ToString());
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag
                                                            }

                                                             // DOB, DOBS and AOB go back to x + 1, so each of
                                                             // these groups is numbered 1 to 8.
                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                 Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "DNP_DOB" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "DOB");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", (x+1).ToString());
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag
                                                            }

                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                 Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "DNP_DOBS" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "DOBS");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", (x+1).ToString());
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag
                                                            }


                                                             // AOB is the last group, bringing the DNP slot to 1
                                                             // + 6 × 8 = 49 tags, all with DNPClass 0 and an init
                                                             // value of 0.
                                                             for ( x = 0; x <= 7; x++ )
                                                             {
                                                                 Wr.WriteStartElement("Tag");
                                                                            Wr.WriteAttributeString("Name", "DNP_AOB" + x.ToString());
                                                                            Wr.WriteAttributeString("Type", "AOB");
                                                                            Wr.WriteAttributeString("Address", x.ToString());
                                                                            Wr.WriteAttributeString("DNPAddress", (x+1).ToString());
                                                                            Wr.WriteAttributeString("DNPClass", "0");
                                                                            Wr.WriteAttributeString("init", "0");
                                                                    Wr.WriteEndElement();//--------Tag
                                                            }






                                                
                              
                                                        // Closing continues from the innermost element
                                                        // outward: Tags, then Slot, then Slots, Device and
                                                        // Devices below.
                                                        Wr.WriteEndElement();//--------Tags
                                            Wr.WriteEndElement();//--------Slot



                                        
                                        


                                    Wr.WriteEndElement();//--------Slots
                    Wr.WriteEndElement();//--------Device

                    Wr.WriteEndElement();//--------Devices

                    // WriteEndDocument would also close any element still open, but every element
                    // has already been closed explicitly here.
                    Wr.WriteEndDocument();
                    // Close flushes buffered output and closes the FileStream, so CANMTags.xml is
                    // fully written and released at this point.
                    Wr.Close();

                }
                catch ( Exception ex )
                {
                    // Closing the writer in the catch releases the CANMTags.xml stream, so the
                    // file is not held open after the failure.
                    Wr.Close();
                    // Only the exception's message text is shown; its type and stack trace are not
                    // reported anywhere.
                    MessageBox.Show(ex.Message );
                }
                MessageBox.Show("velvatixCAN Master   Driver Template  Generated");
               }
               else
               {
                   // The existing folder is left untouched, and no file is read or written. The
                   // user sees only the driver name followed by the notice.
                   MessageBox.Show(pDriverName + " is defined before" );
               }
            
        }

    }
}
