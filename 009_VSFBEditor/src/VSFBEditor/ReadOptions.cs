using System.ComponentModel;
using System.Xml;

namespace VSFBEditor
{
    /// <summary>
    /// One driver of a project, as the .cfg keeps it in a Drv element (name, Path, Type, Enable).
    /// </summary>
    public class DrvStruct
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
        public bool Enable { get; set; }
    }

    /// <summary>
    /// Reads an options file: Options/Node{Name, Desc, Value}, as the project's .cfg and the
    /// editor's options.xml are written.
    /// </summary>
    public class ReadOptions
    {
        private XmlDocument _Doc = new XmlDocument();

        public void ReadXml(string pPath)
        {
            _Doc = new XmlDocument();
            _Doc.XmlResolver = null;
            _Doc.Load(pPath);
        }

        /// <summary>
        /// Reads a project file that is kept encrypted while security is on: it is decrypted for
        /// the reading and encrypted again.
        /// </summary>
        public void ReadProjectXml(string pPath)
        {
            string Key = pbsSecurityEditor.SecurityAPI.pbsGetKey();
            var Sec = new softLogic_Security_Function.Security_Class();
            if (Key != "")
                Sec.decrypt_File(pPath, Key);
            try
            {
                ReadXml(pPath);
            }
            finally
            {
                if (Key != "")
                    Sec.encrypt_File(pPath, Key);
            }
        }

        private XmlNode GetNode(string pName)
        {
            XmlNodeList nodes = _Doc.GetElementsByTagName("Node");
            foreach (XmlNode aNode in nodes)
            {
                if (aNode["Name"] != null && aNode["Name"].InnerText == pName)
                    return aNode;
            }
            return null;
        }

        /// <summary>
        /// The Value text of the named option, or "" when the file has no such option.
        /// </summary>
        public string GetOption(string pName)
        {
            XmlNode aNode = GetNode(pName);
            if (aNode == null || aNode["Value"] == null)
                return "";
            return aNode["Value"].InnerText;
        }

        /// <summary>
        /// The drivers listed under the Drivers option.
        /// </summary>
        public BindingList<DrvStruct> GetDrvList()
        {
            BindingList<DrvStruct> list = new BindingList<DrvStruct>();
            XmlNode aNode = GetNode("Drivers");
            if (aNode == null || aNode["Value"] == null)
                return list;
            foreach (XmlNode drv in aNode["Value"].ChildNodes)
            {
                if (drv.Name != "Drv")
                    continue;
                DrvStruct aDS = new DrvStruct();
                aDS.Name = drv.Attributes["name"].Value;
                aDS.Path = drv.Attributes["Path"].Value;
                aDS.Type = drv.Attributes["Type"].Value;
                aDS.Enable = bool.Parse(drv.Attributes["Enable"].Value);
                list.Add(aDS);
            }
            return list;
        }
    }
}
