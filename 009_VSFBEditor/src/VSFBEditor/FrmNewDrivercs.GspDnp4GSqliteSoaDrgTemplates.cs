/*
 * Generates starter driver folders for several driver kinds, each holding two XML files. Each
 * method takes a driver name and an instance value and builds a folder path from
 * GetFilePath(_LogicFullName) plus the name. Only when that folder does not yet exist does it
 * create the folder, write options.xml (a Version element followed by MakeOptionNode entries that
 * include the given Instance), and then write a tag file. The tag file has an OPCSrvTags root, a
 * Version element and Tag elements produced by fixed-count loops. Each method ends with a message
 * box that either confirms generation or reports that the name is already defined. The methods
 * share only _LogicFullName, and none of them calls another, so their call order does not matter.
 */
using System;
using System.Windows.Forms;
using QWhale.Editor;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VSFBEditor
{
    public partial class FrmNewDrivercs : Form
    {
        /// <summary>
        /// Builds a GSP client template: options.xml with connection, send period, logging and
        /// instance settings, and GSPTags.xml with four SYS tags followed by seven numbered tag
        /// groups. When the folder already exists nothing is written, so a second call with the
        /// same name leaves the first template as it is and only shows the "defined before"
        /// message.
        /// </summary>
        private void MakeGSPClient(string pDriverName , string pInstance)
        {
             
            // The driver name is appended directly to the GetFilePath result, with no separator
            // inserted here. The folder therefore lands inside that path only if the returned
            // string already ends with a separator. For example, a returned "C:\Proj\" and the
            // name "GSP1" give "C:\Proj\GSP1".
            string lPath = utility.GetFilePath(_LogicFullName) + pDriverName ;
            // This existence check is the only guard. Any folder with this name, even an empty
            // one, makes the method skip generation, so files in an existing folder are never
            // overwritten by this method.
            if (!Directory.Exists(lPath))
            {
                Directory.CreateDirectory(lPath);
                // With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding
                // attribute out of the XML declaration. FileMode.Create would replace an existing
                // file, but the folder was created just above, so the file is new. The file name
                // is joined with a literal backslash.
                XmlTextWriter xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\options.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                // Indented output puts each nested level five spaces deeper. This changes only the
                // layout of the file, not the elements or values a reader gets from it.
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Options");
                // A fixed Version element with the text 1.0.0 comes before the options, so every
                // generated options.xml carries the same version string.
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();
                // Each MakeOptionNode call passes the writer, a key, a descriptive text and a
                // default value, in that order. The longer third arguments, such as the one for
                // SendGSPPeriod, show that the third position holds the description and the fourth
                // the value.
                MakeOptionNode(xmlWriter , "MasterIPAddress" , "MasterIPAddress" , "127.0.0.1");
                MakeOptionNode(xmlWriter, "RTUID", "RTUID", "1");
                MakeOptionNode(xmlWriter, "TCPPort", "TCPPort", "18000");
                MakeOptionNode(xmlWriter, "SendGSPPeriod", "Send GSP Message Period in Sec", "60");
                // SendbyChanges defaults to 0, and its description refers to the SYS tags written
                // into GSPTags.xml below, so the option and the tag file are meant to be read
                // together.
                MakeOptionNode(xmlWriter, "SendbyChanges", "Save  GSP Message  in EventPath When SYS GSP Tag change from 0 to 1 ", "0");
                MakeOptionNode(xmlWriter, "LogPath", "Path for logging not send GSP Data Files for backfilling in master OPC , Blank Disable", "/home/gspdata/");
                MakeOptionNode(xmlWriter, "OfflineSec", "time for not communicating with master (sec) to set SYS.CommOnline Tag to 0", "180");
                MakeOptionNode(xmlWriter, "MaxLogFileNum", "Maximum Number of Log Files ", "1000");
                // The caller's instance value is stored unchanged as the last option. It is the
                // only value in this file that is not a constant.
                MakeOptionNode(xmlWriter, "Instance", "Instance", pInstance);
                // Closing Options and then the writer completes the document and releases the file
                // stream before the variable is reused for the tag file. Without Close,
                // options.xml would stay incomplete and its handle open.
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
              
                // The same variable now holds a second writer with identical formatting settings,
                // aimed at GSPTags.xml in the same folder.
                xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\GSPTags.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("OPCSrvTags");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();

                // The four SYS tags get fixed addresses 0, 1, 2 and 3, in the order SendByChange,
                // CommOnline, SaveByChange, NumOfLogFiles. Here Init is written before Address,
                // while the loops write Address first; attribute order does not change what a
                // reader finds by attribute name.
                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "SendByChange");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "0");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "CommOnline");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "1");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "SaveByChange");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "2");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "NumOfLogFiles");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "3");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

                

                // Each loop turns a zero-based counter into one-based names and addresses: i = 0
                // gives DITag1 with Address 1, and i = 127 gives DITag128 with Address 128. Every
                // type restarts its addresses at 1, so an Address value repeats once per type, and
                // only Type and Address together are unique in this file.
                for (int i = 0; i < 128; i++ )
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DI");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");
                    
                    xmlWriter.WriteEndElement();
                }
                // AI follows the same scheme as DI, with 128 tags at addresses 1 to 128 and names
                // AITag1 to AITag128.
                for (int i = 0; i < 128; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AI");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // DO and AO follow as well, each with 128 tags at addresses 1 to 128, so the four
                // large groups together add 512 tags.
                for (int i = 0; i < 128; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DO");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                for (int i = 0; i < 128; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AO");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }

                // FI, LI and ULI are half the size, 64 tags each at addresses 1 to 64. The file
                // therefore holds 4 + 4 × 128 + 3 × 64 = 708 Tag elements.
                for (int i = 0; i < 64; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "FITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "FI");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                for (int i = 0; i < 64; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "LITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "LI");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                for (int i = 0; i < 64; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "ULITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "ULI");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // Version and every Tag were closed one by one, so this call closes only the
                // OPCSrvTags root and completes the document before Close releases the file.
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
                // The confirmation appears only after both files have been written and closed. An
                // exception from Directory, FileStream or the writer skips it and passes to the
                // caller, leaving behind the folder that was already created, which later calls
                // then treat as defined.
                MessageBox.Show("GSP   Client  Driver Template  Generated");
             
            }
            else
                MessageBox.Show(pDriverName + " is defined before");

        }

        /// <summary>
        /// Builds a Dnp4G client template in the same two-step way as the GSP client. It writes
        /// MasterID and ConnectionPeriod options in place of the GSP send settings, a Dnp4GTags.xml
        /// tag file, and groups of 32 tags whose address ranges are offset for some types.
        /// </summary>
        private void MakeDnp4Glient(string pDriverName, string pInstance)
        {

            string lPath = utility.GetFilePath(_LogicFullName) + pDriverName;
            if (!Directory.Exists(lPath))
            {
                Directory.CreateDirectory(lPath);
                XmlTextWriter xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\options.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Options");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();
                MakeOptionNode(xmlWriter, "MasterIPAddress", "MasterIPAddress", "127.0.0.1");
                // RTUID defaults to 3, MasterID to 1 and TCPPort to 20000, compared with RTUID 1
                // and port 18000 in the GSP template. No SendbyChanges option is written here,
                // although the SYS tags below include SendByChange.
                MakeOptionNode(xmlWriter, "RTUID", "RTUID", "3");
                MakeOptionNode(xmlWriter, "MasterID", "MasterID", "1");
                MakeOptionNode(xmlWriter, "TCPPort", "TCPPort", "20000");
                MakeOptionNode(xmlWriter, "ConnectionPeriod", "ConnectionPeriod in Sec", "60"); 
                // According to its description, a blank LogPath disables logging. The default is
                // the folder /home/dnp4gdata/, separate from the GSP template's /home/gspdata/.
                MakeOptionNode(xmlWriter, "LogPath", "Path for logging not send  Data Files for backfilling in master  , Blank Disable", "/home/dnp4gdata/");
                MakeOptionNode(xmlWriter, "OfflineSec", "time for not communicating with master (sec) to set SYS.CommOnline Tag to 0", "180");
                MakeOptionNode(xmlWriter, "MaxLogFileNum", "Maximum Number of Log Files ", "1000");
                MakeOptionNode(xmlWriter, "Instance", "Instance", pInstance);
                xmlWriter.WriteEndElement();
                xmlWriter.Close();

                // The tag file uses the same OPCSrvTags root and Version element as GSPTags.xml,
                // so both files share one layout and differ only in their Tag lists.
                xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\Dnp4GTags.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("OPCSrvTags");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();

                // The SYS block matches the GSP client's: the same four names at addresses 0 to 3,
                // each with Init and Log set to 0.
                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "SendByChange");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "0");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "CommOnline");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "1");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "SaveByChange");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "2");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "NumOfLogFiles");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "3");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();



                // DI starts at address 1, computed as i + 1, giving DITag1 to DITag32.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DI");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // AI also uses addresses 1 to 32. It forms the first part of the input range that
                // FI, LI and DBI continue below.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AI");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
               
                // FI, LI and DBI are offset so that AI, FI, LI and DBI together cover addresses 1
                // to 128 without overlap: AI 1–32, FI 33–64, LI 65–96, DBI 97–128. With i + 33, i
                // = 0 gives FITag33 and i = 31 gives FITag64. If a group size changes, the offsets
                // of the groups after it must move to keep the ranges apart.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "FITag" + (i + 33).ToString());
                    xmlWriter.WriteAttributeString("Type", "FI");
                    xmlWriter.WriteAttributeString("Address", (i + 33).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // i + 65 makes LITag65 to LITag96, which start directly after the FI range that
                // ends at 64.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "LITag" + (i + 65).ToString());
                    xmlWriter.WriteAttributeString("Type", "LI");
                    xmlWriter.WriteAttributeString("Address", (i + 65).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                
                // i + 97 makes DBITag97 to DBITag128, the last part of the continuous 1–128 input
                // range. The tag name always carries the same number as the address.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DBITag" + (i + 97).ToString());
                    xmlWriter.WriteAttributeString("Type", "DBI");
                    xmlWriter.WriteAttributeString("Address", (i + 97).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // DPI is not part of the offset scheme and restarts at address 1, so DPITag1
                // shares Address 1 with DITag1 and AITag1 and differs from them only by Type.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DPITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DPI");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }


                // DO and AO restart at 1 with 32 tags each, at addresses 1 to 32.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DO");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AO");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
               
                // FO is offset by 33, giving FOTag33 to FOTag64, directly after AO's 1–32, in the
                // same way FI follows AI on the input side. In total the file has 4 + 9 × 32 = 292
                // Tag elements.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "FOTag" + (i + 33).ToString());
                    xmlWriter.WriteAttributeString("Type", "FO");
                    xmlWriter.WriteAttributeString("Address", (i + 33).ToString());
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // Only the OPCSrvTags root is still open here. Closing it and then the writer
                // finishes Dnp4GTags.xml and releases its file.
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
                // Reached only when both files have been written without an exception. Otherwise
                // the created folder remains and a repeat call reports the name as defined.
                MessageBox.Show("Dnp4G   Client  Driver Template  Generated");

            }
            else
                MessageBox.Show(pDriverName + " is defined before");

        }
        /// <summary>
        /// Builds a SQLite logging template. Its options cover synchronisation with a master SCADA,
        /// a local SQLite database and offline folders. Its tag file lists names only: three SYS
        /// tags and 32 generic signals, with no Type, Address, Init or Log attributes.
        /// </summary>
        private void MakeSQLite(string pDriverName, string pInstance)
        {

            string lPath = utility.GetFilePath(_LogicFullName) + pDriverName ;
            if (!Directory.Exists(lPath))
            {
                Directory.CreateDirectory(lPath);
                XmlTextWriter xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\options.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Options");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();

                // SQLSyncUrl and every SQL Server connection entry default to an empty string, so
                // those options start blank. Only the folder paths, the database path, the RTU
                // name and the numeric switches get non-empty defaults.
                MakeOptionNode(xmlWriter, "SQLSyncUrl", "Web Service Path in Master SCADA  for synchronization of Sqlite and  RDBMS in Master SCADA", "");
                MakeOptionNode(xmlWriter, "RTUName", "UniqueRTUName or pbsHMI Prefix ", "RTU1");
                MakeOptionNode(xmlWriter, "OfflinePath", "Save Data in this path when couldnt syncronized with master SCADA ", "/home/sqlsynclog/");
                // Two offline folders, and further down two SQL server names, are written, so each
                // of these settings comes as a primary entry and a second one whose description
                // names master SCADA2.
                MakeOptionNode(xmlWriter, "OfflinePath2", "Save Data in this path when couldnt syncronized with master SCADA2 ", "/home/sqlsynclog2/");
                // LogCyclicAtMin defaults to 5, the same five minutes named in its description.
                // LogChanges defaults to 0.
                MakeOptionNode(xmlWriter, "LogCyclicAtMin", "Log Data exactly at each 5 Min", "5");
                MakeOptionNode(xmlWriter, "LogChanges", "Log Signal when its value changes", "0");
                MakeOptionNode(xmlWriter, "SQLDatabase", "Path and Name of SQLite Database", "/home/sqldb/sqllog.db");
                // The SQL Server entries (name, second name, user, password, database name) all
                // default to empty strings here; the only values in them are the descriptions.
                MakeOptionNode(xmlWriter, "SQLServerName", "Name or IP address of SQL server in master scada for direct insertion of data ", "");
                MakeOptionNode(xmlWriter, "SQLServerName2", "Name or IP address of Second SQL server in master scada2 for direct insertion of data ", "");
                MakeOptionNode(xmlWriter, "SQLServerUser", "User Name for SQL Server  in master scada for direct insertion of data ", "");
                MakeOptionNode(xmlWriter, "SQLServerPassword", "Password for SQL Server  in master scada for direct insertion of data ", "");
                MakeOptionNode(xmlWriter, "SQLServerDBName", "Database Name in  SQL Server  in master scada for direct insertion of data ", "");
                // These 0/1 switches work as their descriptions state. SQLiteRTULogEnable starts
                // at 1, which logs inside the RTU, and NewSqliteFileMonthly at 0, which keeps a
                // single file.
                MakeOptionNode(xmlWriter, "SQLiteRTULogEnable", "1 = Data Will log to SQLite File inside RTU , 0 = Data is not log to SQLite inside RTU and only will send data to Master SCADA ", "1");
                MakeOptionNode(xmlWriter, "NewSqliteFileMonthly", "1 = Every Month one new SQLite file will make in RTU and Close old file 0 = Only One File exist in RTU ", "0");
                // OfflineMin is in minutes, unlike the OfflineSec seconds used in the GSP and
                // Dnp4G templates. MaxLogFileNum defaults to 5000 here instead of 1000.
                MakeOptionNode(xmlWriter, "OfflineMin", "When RTU couldnt send Data to master SCADA in OfflineMin , it will change SYS.Online to 0  (min)  ", "10");
                MakeOptionNode(xmlWriter, "MaxLogFileNum", "Maximum Number of Log Files ", "5000");
                MakeOptionNode(xmlWriter, "Instance", "Instance", pInstance);
                xmlWriter.WriteEndElement();
                xmlWriter.Close();

                // The tag file SQLiteTags.xml keeps the OPCSrvTags root and Version element used
                // by the other tag files, even though its Tag elements carry fewer attributes.
                xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\SQLiteTags.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("OPCSrvTags");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();

                // Because these elements have no Type attribute, the SYS category is part of the
                // Name string itself, as in SYS.Online1, SYS.Online2 and SYS.SendByChange.
                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "SYS.Online1");
                
                xmlWriter.WriteEndElement();
                
                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "SYS.Online2");
                
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "SYS.SendByChange");
                
                xmlWriter.WriteEndElement();

                
                // Signal names are one-based: i = 0 writes Signal_1 and i = 31 writes Signal_32.
                // With the three SYS tags this gives 35 Tag elements.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "Signal_" + (i + 1).ToString());
                    
                    xmlWriter.WriteEndElement();
                }
               
                // Closing the root and then the writer completes SQLiteTags.xml. The confirmation
                // below is reached only if both files were written.
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
                MessageBox.Show("SQLite Driver Template  Generated");

            }
            else
                MessageBox.Show(pDriverName + " is defined before");

        }
        /// <summary>
        /// Builds a pbsSOA slave template with seven options and an SOATags.xml holding one SYS tag
        /// and four groups of eight tags. Unlike the other templates, no tag here has an Address
        /// attribute, so names are the only per-tag distinction.
        /// </summary>
        private void MakeSOASlave(string pDriverName, string pInstance)
        {

            string lPath = utility.GetFilePath(_LogicFullName) + pDriverName;
            if (!Directory.Exists(lPath))
            {
                Directory.CreateDirectory(lPath);
                XmlTextWriter xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\options.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Options");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();
                MakeOptionNode(xmlWriter, "MasterIPAddress", "MasterIPAddress", "127.0.0.1");
                MakeOptionNode(xmlWriter, "SlaveName", "SlaveName", "RTU1");
                // Instance is written third, between SlaveName and SendSOAPeriod, and not at the
                // end as in the other templates.
                MakeOptionNode(xmlWriter, "Instance", "Instance", pInstance);
                MakeOptionNode(xmlWriter, "SendSOAPeriod", "Send SOA XML Message Period in Sec", "60");
                MakeOptionNode(xmlWriter, "SendbyChanges", "Send SOA XML Message When SYS SOA Tag change", "0"); 
                // The C# literal "\\SD\\log" produces the path \SD\log with backslashes, while the
                // other templates default to forward-slash paths such as /home/gspdata/.
                MakeOptionNode(xmlWriter, "LogPath", "Path for logging not send XML Data Files , Blank Disable", "\\SD\\log");
                // Type is a free-text option that defaults to Dispenser. Its description says any
                // string is accepted.
                MakeOptionNode(xmlWriter, "Type", "can be any string  , will use in pbsSOAOPC Server - for HHM it is Dispenser or Bed", "Dispenser");
                xmlWriter.WriteEndElement();
                xmlWriter.Close();

                // The tag file keeps the shared layout of an OPCSrvTags root followed by a Version
                // element of 1.0.0.
                xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\SOATags.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("OPCSrvTags");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();

                // The single SYS tag has Type, Init and Log but no Address, the same attribute set
                // that the loops below use.
                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "SendByChange");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

               

                // DI, AI, DO and AO each get eight tags numbered from 1; i = 0 gives DITag1 and i
                // = 7 gives DITag8. The file holds 1 + 4 × 8 = 33 Tag elements.
                for (int i = 0; i < 8; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DI");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AI");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }


                for (int i = 0; i < 8; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DO");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                for (int i = 0; i < 8; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AO");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }

               
                
                // Closing the root and then the writer completes SOATags.xml before the
                // confirmation is shown.
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
                MessageBox.Show("pbsSOA  Slave  Driver Template  Generated");

            }
            else
                MessageBox.Show(pDriverName + " is defined before");

        }

        /// <summary>
        /// Builds a DRG slave template. Its options.xml holds a DNP-prefixed block and a
        /// GSP-prefixed block together. Its DRGTags.xml adds a Class attribute to every tag: 0 for
        /// the two SYS tags and 1 for every data tag.
        /// </summary>
        private void MakeDRGSlave(string pDriverName,string pInstance)
        {

            string lPath = utility.GetFilePath(_LogicFullName) + pDriverName;
            if (!Directory.Exists(lPath))
            {
                Directory.CreateDirectory(lPath);
                XmlTextWriter xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\options.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Options");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();
                // The DNP. options come first, and several descriptions list the accepted values,
                // such as RS232 or TCP for PhysicalLayer. TCP is the default, yet the serial
                // entries COMPort and BaudRate are still written, with defaults 1 and 19200.
                MakeOptionNode(xmlWriter, "DNP.PhysicalLayer", "RS232 , TCP", "TCP");
                MakeOptionNode(xmlWriter, "DNP.COMPort", "Serial Port for Communication 1,2,3,4,5,...", "1");
                MakeOptionNode(xmlWriter, "DNP.BaudRate", "9600,19200,36400,52700,115200", "19200");
                MakeOptionNode(xmlWriter, "DNP.MasterAddress", "DNP3MasterAddress", "1");
                MakeOptionNode(xmlWriter, "DNP.SlaveAddress", "RTUDNP3Address", "3");
                // DNP.MasterIPAddress defaults to an empty string and DNP.LocalIPAddress to
                // 127.0.0.1. The GSP block below has its own MasterIPAddress, which defaults to
                // 127.0.0.1.
                MakeOptionNode(xmlWriter, "DNP.MasterIPAddress", "MasterIPAddress", ""); 
                MakeOptionNode(xmlWriter, "DNP.LocalIPAddress", "RTU IP Address", "127.0.0.1");
                MakeOptionNode(xmlWriter, "DNP.TCPIPPort", "TCPIPPort", "20000");
                // Units appear only in the descriptions: AppFrameSize is in bytes (1900), and
                // SBOTimeOut, NoCommTimeout and ConfirmationTimeout are in seconds (10, 60 and
                // 30).
                MakeOptionNode(xmlWriter, "DNP.AppFrameSize", "AppFrameSize(Bytes)", "1900");
                MakeOptionNode(xmlWriter, "DNP.SBOTimeOut", "SBOTimeOut(Sec)", "10");
                MakeOptionNode(xmlWriter, "DNP.NoCommTimeout", "NoCommTimeout(Sec)", "60");
                MakeOptionNode(xmlWriter, "DNP.SendUnsolicitedAtStartup", "SendUnsolicitedAtStartup", "0");
                MakeOptionNode(xmlWriter, "DNP.UnsolicitedSendRetries", "UnsolicitedSendRetries", "3");
                MakeOptionNode(xmlWriter, "DNP.ConfirmationTimeout", "ConfirmationTimeout(Sec)", "30");
                // The 0/1 switches follow their descriptions: UseLocalTime 1 means local time,
                // DiagMode 0 means no frame printing, and AIInUnsolicited 1 means AI, FI and CNT
                // values are included.
                MakeOptionNode(xmlWriter, "DNP.UseLocalTime", "1 = LocalTime , 0=UTC", "1");
                MakeOptionNode(xmlWriter, "DNP.DiagMode", "1 = Print DNP Frames , 0=Not Print DNP Frames", "0");
                MakeOptionNode(xmlWriter, "DNP.AIInUnsolicited", "1 = AI , FI , CNT are send in Unsolicited  , 0=Not Send ", "1");
                MakeOptionNode(xmlWriter, "DNP.PhysicalLayerScanTime", "PhysicalLayerScanTime", "100");
               
                // The GSP. entries reuse the GSP client's keys and defaults with a GSP. prefix,
                // except SendbyChanges, which is not written in this template.
                MakeOptionNode(xmlWriter, "GSP.MasterIPAddress", "MasterIPAddress", "127.0.0.1");
                MakeOptionNode(xmlWriter, "GSP.RTUID", "RTUID", "1");
                MakeOptionNode(xmlWriter, "GSP.TCPPort", "TCPPort", "18000");
                MakeOptionNode(xmlWriter, "GSP.SendGSPPeriod", "Send GSP Message Period in Sec", "60");
                MakeOptionNode(xmlWriter, "GSP.LogPath", "Path for logging not send GSP Data Files for backfilling in master OPC , Blank Disable", "/home/gspdata/");
                MakeOptionNode(xmlWriter, "GSP.OfflineSec", "time for not communicating with master (sec) to set SYS.CommOnline Tag to 0", "180");
                MakeOptionNode(xmlWriter, "GSP.MaxLogFileNum", "Maximum Number of Log Files ", "1000");
                // Instance has no prefix and is written once, after both blocks.
                MakeOptionNode(xmlWriter, "Instance", "Instance", pInstance);
                xmlWriter.WriteEndElement();
                xmlWriter.Close();

                // DRGTags.xml keeps the shared OPCSrvTags root and Version element, and adds a
                // Class attribute to each Tag element written below.
                xmlWriter = new XmlTextWriter(new FileStream(lPath + "\\DRGTags.xml", FileMode.Create), null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 5;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("OPCSrvTags");
                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString("1.0.0");
                xmlWriter.WriteEndElement();

                // There are only two SYS tags, one per protocol block: MasterOnlineDNP at address
                // 0 and MasterOnlineGSP at address 1, both with Class 0.
                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "MasterOnlineDNP");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Class", "0");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "0");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Tag");
                xmlWriter.WriteAttributeString("Name", "MasterOnlineGSP");
                xmlWriter.WriteAttributeString("Type", "SYS");
                xmlWriter.WriteAttributeString("Class", "0");
                xmlWriter.WriteAttributeString("Init", "0");
                xmlWriter.WriteAttributeString("Address", "1");
                xmlWriter.WriteAttributeString("Log", "0");

                xmlWriter.WriteEndElement();

               

                // Group sizes differ by type: 64 DI, 32 AI, 16 FI, 24 CNT and 32 each of DOB, AOB,
                // DO and AO. The file therefore holds 2 + 64 + 32 + 16 + 24 + 4 × 32 = 266 Tag
                // elements.
                for (int i = 0; i < 64; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DI");
                    xmlWriter.WriteAttributeString("Class", "1");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // AI uses addresses 1 to 32, and the FI group below starts just after this range.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AITag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AI");
                    xmlWriter.WriteAttributeString("Class", "1");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }

                // FI starts at 33, right after AI's 1–32. i = 0 gives FITag33 and i = 15 gives
                // FITag48, so addresses 49 to 64 are not assigned in this template.
                for (int i = 0; i < 16; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "FITag" + (i + 33).ToString());
                    xmlWriter.WriteAttributeString("Type", "FI");
                    xmlWriter.WriteAttributeString("Class", "1");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Address", (i + 33).ToString());
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // CNT restarts at 1 as a separate type, with addresses 1 to 24 and names CNTTag1
                // to CNTTag24.
                for (int i = 0; i < 24; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "CNTTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "CNT");
                    xmlWriter.WriteAttributeString("Class", "1");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                // The DOB and AOB groups come before DO and AO. All four use addresses 1 to 32
                // within their own type, so only Type tells DOBTag1 and DOTag1 apart.
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DOBTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DOB");
                    xmlWriter.WriteAttributeString("Class", "1");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AOBTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AOB");
                    xmlWriter.WriteAttributeString("Class", "1");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }

                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "DOTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "DO");
                    xmlWriter.WriteAttributeString("Class", "1");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }
                for (int i = 0; i < 32; i++)
                {
                    xmlWriter.WriteStartElement("Tag");
                    xmlWriter.WriteAttributeString("Name", "AOTag" + (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Type", "AO");
                    xmlWriter.WriteAttributeString("Class", "1");
                    xmlWriter.WriteAttributeString("Init", "0");
                    xmlWriter.WriteAttributeString("Address", (i + 1).ToString());
                    xmlWriter.WriteAttributeString("Log", "0");

                    xmlWriter.WriteEndElement();
                }

                
                // Every Tag element is closed, so this closes only the OPCSrvTags root, and the
                // writer then releases DRGTags.xml.
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
                // The confirmation is shown only after both DRG files are complete. An exception
                // before this point leaves the folder in place, and a later call then reports the
                // name as already defined.
                MessageBox.Show("DRG Slave  Driver Template  Generated");

            }
            else
                MessageBox.Show(pDriverName + " is defined before");

        }
    }
}
