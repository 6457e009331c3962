/*
 * Shows a picker window that lists the enabled drivers from the main program's configuration file
 * as a tree. When a driver node is expanded, it loads that driver's tags from the driver's own XML
 * tag file. Double-clicking a tag writes it into the labels of an output signal object.
 * FrmOutputDrv_Load reads the configuration file and adds one node per enabled driver, each with a
 * "*" placeholder child; GroupExpanded later replaces those children with the tags that pass the
 * filter box. View and MainPOUName must be set before the form loads, because Load uses both and
 * GroupExpanded builds every tag path from myView.Document. When SecurityAPI reports security
 * enabled, each file is passed to decrypt_File before it is read and to encrypt_File afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Northwoods;
using Northwoods.Go;
using pbsSecurityEditor;
using System.Xml;
using System.IO;
using softLogic_Security_Function;

namespace VSFBEditor
{
    /// <summary>
    /// The form holds one target signal object in _InputObj and one GoView. Everything it writes
    /// goes into the target's TopLabel and BottomLabel. The view supplies the document location
    /// used for tag file paths and brackets the form's changes in a transaction.
    /// </summary>
    public class FrmOutputDrv : Form
    {
        /// <summary>
        /// The diagram view this form works for. Its Document, taken as a GraphDoc, supplies the
        /// Location from which driver tag file paths are built, so it must be assigned before any
        /// driver node is expanded.
        /// </summary>
        private Northwoods.Go.GoView myView;
        /// <summary>
        /// The signal object whose labels receive the chosen tag. It starts as a fresh
        /// OutputSignalCls, but assigning Object replaces it, and assigning View sets it to null.
        /// </summary>
        private OutputSignalCls _InputObj = new OutputSignalCls();
        /// <summary>
        /// Holds the text of the driver node most recently expanded. GroupExpanded sets it before
        /// reading any file, so it keeps that name even when loading the tags then fails.
        /// </summary>
        private string SelectedDriver = "";

        /// <summary>
        /// Designer component container. InitializeComponent never fills it, so it can stay null,
        /// which is why Dispose checks it first.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TreeView SignalTree;

        /// <summary>
        /// Setting a view first clears Object, so a newly attached view never keeps the signal
        /// object picked for the previous one. Callers therefore have to assign Object after View,
        /// not before.
        /// </summary>
        public Northwoods.Go.GoView View
        {
            get { return this.myView; }
            set
            {
                // Going through the Object setter stores null in _InputObj, since null is not an
                // OutputSignalCls.
                this.Object = null;
                this.myView = value;
            }
        }

        private string _MainPOUName = "";
        /// <summary>
        /// The program name from which FrmOutputDrv_Load builds the configuration path: the result
        /// of utility.GetFileName for this value with ".cfg" appended. It must be assigned before
        /// the form loads, because Load reads it once and the tree is not rebuilt afterwards.
        /// </summary>
        public string MainPOUName
        {
            get
            {
                return _MainPOUName;
            }
            set
            {
                _MainPOUName = value;
            }
        }
        /// <summary>
        /// Each activation opens a transaction on the view, so label edits made through this form
        /// are grouped together. OnDeactivate and OnClosed finish that transaction under the name
        /// "InputSignal Form Changes". With no view attached, only the base handler runs.
        /// </summary>
        protected override void OnActivated(EventArgs evt)
        {
            if (this.View != null)
            {
                this.View.StartTransaction();
            }
            base.OnActivated(evt);
        }

        /// <summary>
        /// The base handler runs first, then the transaction opened in OnActivated is finished.
        /// Activation and deactivation alternate, so each StartTransaction is normally matched by
        /// one FinishTransaction here.
        /// </summary>
        protected override void OnDeactivate(EventArgs evt)
        {
            base.OnDeactivate(evt);
            if (this.View != null)
            {
                this.View.FinishTransaction("InputSignal Form Changes");
            }
        }

        /// <summary>
        /// Finishes the open transaction and then drops the view. Because the View setter also
        /// clears Object, a closed form keeps neither a view nor a target signal object.
        /// </summary>
        protected override void OnClosed(EventArgs evt)
        {
            base.OnClosed(evt);
            if (this.View != null)
            {
                this.View.FinishTransaction("InputSignal Form Changes");
            }
            // This assignment goes through the View setter, so it clears the target signal object
            // as well as the view.
            this.View = null;
        }

        /// <summary>
        /// Untyped access to the target signal. Assigning anything that is not an OutputSignalCls,
        /// null included, leaves _InputObj null.
        /// </summary>
        public object Object
        {
            get { return this._InputObj; }
            set
            {
                this._InputObj = value as OutputSignalCls;
            }
        }

        /// <summary>
        /// All controls are built in InitializeComponent, which also wires Load, AfterSelect and
        /// DoubleClick. The AfterExpand handler is added later, in FrmOutputDrv_Load.
        /// </summary>
        public FrmOutputDrv()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the tree with one top-level node per enabled driver from the program's
        /// configuration file. Each node carries a DrvTagStruct in its Tag and a single "*" child.
        /// That child makes the tree draw an expand button without reading any tag file yet.
        /// </summary>
        private void FrmOutputDrv_Load(object sender, EventArgs e)
        {
            // myView is used here outside the try block, so a form shown without a view throws
            // before any driver is listed.
            GraphDoc _ParentGpDoc = myView.Document as GraphDoc;
            // Example: if utility.GetFileName returns "Main" for the program name, the
            // configuration path becomes "Main.cfg".
            string _ParentGpPath = utility.GetFileName(_MainPOUName) + ".cfg";
            // When security is on, the configuration file goes through decrypt_File before it is
            // read. The finally block below passes it to encrypt_File again whether parsing
            // succeeds or throws.
            if (SecurityAPI.IsSecurityEnable())
            {
                Security_Class g_Security = new Security_Class();
                // decrypt_File gets the same key that encrypt_File receives in the finally block;
                // both come from SecurityAPI.pbsGetKey.
                g_Security.decrypt_File(_ParentGpPath, SecurityAPI.pbsGetKey());
            }

            // The handler is attached here rather than in InitializeComponent, and before the try
            // block, so driver expansion is wired even when the configuration file fails to parse.
            // Load runs once per form instance, so the handler is attached only once.
            SignalTree.AfterExpand += new TreeViewEventHandler(GroupExpanded);
            
            try
            {
            // A missing configuration file is not treated as an error: the tree stays empty and no
            // message is shown.
            if (File.Exists(_ParentGpPath))
            {
                XmlDocument xm = new XmlDocument();
                // With no resolver, XmlDocument does not fetch external DTDs or entities
                // referenced by the file.
                xm.XmlResolver = null;
                // A file that is not well-formed XML throws here, and the catch reports it as a
                // configuration error.
                xm.Load(_ParentGpPath);

                // Searches every element named "Node" at any depth. Only those whose "Name" child
                // has exactly the text "Drivers" are used. A "Node" element without a "Name" child
                // throws, and the catch turns that into the error message.
                foreach (XmlNode x in xm.GetElementsByTagName("Node"))
                {
                    if (x["Name"].InnerText == "Drivers")
                    {
                        // Walks the children of the Drivers node and keeps only those named
                        // "Value". Each child of a Value element describes one driver.
                        foreach (XmlNode y in x)
                        {
                            if (y.Name == "Value")
                            {
                                foreach (XmlNode z in y)
                                {
                                    // The comparison is exact and case-sensitive, so "true" or
                                    // "TRUE" leaves the driver out. A driver element missing
                                    // Enable, Path, Type or name throws and stops the rest of the
                                    // load. Drivers added before that point stay in the tree.
                                    if (z.Attributes["Enable"].InnerText == "True")
                                    {
                                        TreeNode oNode = new TreeNode();
                                        DrvTagStruct sTS = new DrvTagStruct();
                                        sTS.Path = z.Attributes["Path"].InnerText;
                                        sTS.Type = z.Attributes["Type"].InnerText;
                                        // The display name comes from the lowercase "name"
                                        // attribute, while the other attributes are capitalized.
                                        // Example: a Value child with Enable="True", name="MB1",
                                        // Type="ModbusMaster" and Path="Drv1" becomes node "MB1".
                                        // That node's Tag holds Path "Drv1" and Type
                                        // "ModbusMaster".
                                        oNode.Text = z.Attributes["name"].InnerText; oNode.Tag = sTS;
                                        // GroupExpanded removes this placeholder on the first
                                        // expansion, and SignalTree_DoubleClick ignores any node
                                        // whose text is "*".
                                        oNode.Nodes.Add("*");
                                        // Drivers appear in file order and are not merged, so two
                                        // enabled entries with the same name give two separate
                                        // nodes.
                                        SignalTree.Nodes.Add(oNode);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            }
            catch
            {
                // Any exception while reading or parsing ends here. It is not rethrown, so the
                // form still opens with whatever driver nodes were added before the failure.
                MessageBox.Show("Error in Config File");
            }
            finally
            {
                // Runs after both success and failure, so the configuration file that went through
                // decrypt_File above goes through encrypt_File before Load returns.
                if (SecurityAPI.IsSecurityEnable())
                {
                    Security_Class g_Security = new Security_Class();
                    g_Security.encrypt_File(_ParentGpPath, SecurityAPI.pbsGetKey());
                }
            }
        }

        /// <summary>
        /// Rebuilds a driver node's children from that driver's tag file every time the node
        /// expands, so the current filter text is applied on each expansion. The driver's Type
        /// selects three things: the tag file name, how the path is formed, and how each tag's
        /// display text and Tag value are built. The Tag value is what SignalTree_DoubleClick later
        /// writes into the signal.
        /// </summary>
        private void GroupExpanded(object sender, TreeViewEventArgs e)
        {
            TreeNode oNode = e.Node;
            string DrvName = oNode.Text;
            // Clearing first removes the "*" placeholder or the previous tag list. If the type
            // matches no case, or the filter matches no tag, the node is left with no children.
            oNode.Nodes.Clear();
            // Stays empty until a case builds a path. This lets the catch tell whether a tag file
            // may already have gone through decrypt_File.
            string _DrvTagPath = "";
            try
            {
                SelectedDriver = DrvName;
                // An unboxing cast. Only driver nodes have children to expand, and
                // FrmOutputDrv_Load gives each of them a DrvTagStruct.
                DrvTagStruct sTS = (DrvTagStruct)oNode.Tag;
                XmlDocument xm = new XmlDocument();
                xm.XmlResolver = null;
                XmlNodeList x = null;

                // The configuration's Type string selects the case by exact, case-sensitive match.
                // An unknown type adds nothing and shows no message.
                switch (sTS.Type)
                {
                    case "ModbusMaster":
                        // Paths in this style put a backslash between the GetFilePath result and
                        // sTS.Path. Example: a GetFilePath result of "P" and Path "Drv1" give
                        // "P\Drv1\ModbusTags.xml".
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\ModbusTags.xml";
                        // Each case passes its tag file to decrypt_File before loading and to
                        // encrypt_File after its loop. If anything in between throws, the catch at
                        // the end makes the encrypt_File call instead.
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        // A missing tag file or folder throws here, after the path has already
                        // been passed to decrypt_File.
                        xm.Load (_DrvTagPath);
                        // GetElementsByTagName finds "Tag" elements at any depth in the file, not
                        // only the direct children of one parent.
                        x = xm.GetElementsByTagName("Tag");
                        foreach (XmlNode x1 in x)
                        {
                            TreeNode oSubNode = new TreeNode();
                            // Example: BlockName "B1", Name "T1" and Address "40001" give the text
                            // "B1.T1 (B1_40001)" and the Tag "B1.T1". The block name appears twice
                            // in the text.
                            oSubNode.Text = (x1.Attributes["BlockName"].InnerText + "." + x1.Attributes["Name"].InnerText + " (" + x1.Attributes["BlockName"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")");
                            oSubNode.Tag = (x1.Attributes["BlockName"].InnerText + "." + x1.Attributes["Name"].InnerText);
                            // The filter is a case-sensitive substring test on the display text,
                            // so it can match the block, the name or the address part. With filter
                            // "4000" the example above is kept; with "b1" it is not.
                            if (textBox1.Text != "")
                            {
                                if (oSubNode.Text.Contains(textBox1.Text))
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            else
                            {
                                oNode.Nodes.Add(oSubNode);
                            }
                        }
                        // This call runs only when the loop finishes without throwing; the catch
                        // covers the other path.
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "ModbusSlave":
                        // Same folder layout and file name as the "ModbusMaster" case, but tags
                        // are shown without a block prefix.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\ModbusTags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        x = xm.GetElementsByTagName("Tag");
                        foreach (XmlNode x1 in x)
                        {
                            TreeNode oSubNode = new TreeNode();
                            // Example: Name "T1", Type "HR" and Address "3" give the text "T1
                            // (HR_3)" and the Tag "T1". Several later cases share this Name
                            // (Type_Address) pattern.
                            oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")");
                            oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                            if (textBox1.Text != "")
                            {
                                if (oSubNode.Text.Contains(textBox1.Text))
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            else
                            {
                                oNode.Nodes.Add(oSubNode);
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "DNP3Slave":
                        // Reads "DNP3Tags.xml" from the driver's folder. Text and Tag follow the
                        // Name (Type_Address) pattern.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\DNP3Tags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        x = xm.GetElementsByTagName("Tag");
                        foreach (XmlNode x1 in x)
                        {
                            TreeNode oSubNode = new TreeNode();
                            oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")");
                            oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                            if (textBox1.Text != "")
                            {
                                if (oSubNode.Text.Contains(textBox1.Text))
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            else
                            {
                                oNode.Nodes.Add(oSubNode);
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "BEC_ADS":
                        // Reads "ADSTags.xml". The tag name comes from the "TagName" attribute,
                        // and the second part inside the parentheses is the "pbsType" attribute
                        // rather than an address.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\ADSTags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        x = xm.GetElementsByTagName("Tag");
                        foreach (XmlNode x1 in x)
                        {
                            TreeNode oSubNode = new TreeNode();
                            // Every dot is removed from the tag name in both text and Tag.
                            // Example: TagName "MAIN.Speed", Type "INT" and pbsType "Int16" give
                            // "MAINSpeed (INT_Int16)" and the Tag "MAINSpeed".
                            oSubNode.Text = (x1.Attributes["TagName"].InnerText.Replace(".","") + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["pbsType"].InnerText + ")");
                            oSubNode.Tag = (x1.Attributes["TagName"].InnerText.Replace(".",""));
                            if (textBox1.Text != "")
                            {
                                if (oSubNode.Text.Contains(textBox1.Text))
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            else
                            {
                                oNode.Nodes.Add(oSubNode);
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "OPCUaClient":
                        // Builds the path relative to the document folder, as in the cases above,
                        // and reads "OPCUaTags.xml". The "OPCUaServer" case reads a file of the
                        // same name but builds its path differently.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\OPCUaTags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        x = xm.GetElementsByTagName("Tag");
                        foreach (XmlNode x1 in x)
                        {
                            TreeNode oSubNode = new TreeNode();
                            oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")");
                            oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                            if (textBox1.Text != "")
                            {
                                if (oSubNode.Text.Contains(textBox1.Text))
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            else
                            {
                                oNode.Nodes.Add(oSubNode);
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "pbsCANMaster":
                        // Reads "CANMTags.xml". Its tags sit under devices and slots, so they are
                        // walked level by level instead of found by a flat "Tag" search.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\CANMTags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        foreach (XmlNode x1 in xm.GetElementsByTagName("Device"))
                        {
                            string sDeviceName = x1.Attributes["DeviceName"].InnerText;
                            // Only the first child of each Device is examined. A device whose
                            // first child is not named "Slots" contributes no tags.
                            if (x1.ChildNodes[0].Name == "Slots")
                            {
                                foreach (XmlNode y1 in x1.ChildNodes[0].ChildNodes)
                                {
                                    string sSlotID = y1.Attributes["SlotID"].InnerText;
                                    // The tags are the children of each slot's first child,
                                    // whatever that child is named. Every one of them must carry
                                    // Name and Address attributes, or the expansion stops with the
                                    // error message.
                                    foreach (XmlNode y2 in y1.ChildNodes[0].ChildNodes)
                                    {
                                        string sStr = y2.Attributes["Name"].InnerText;

                                        TreeNode oSubNode = new TreeNode();
                                        // Example: DeviceName "D1", SlotID "2", Name "In1" and
                                        // Address "5" give the text "D1.2 (In1_5)" and the Tag
                                        // "D1.2.In1". The tag name follows the slot in the Tag,
                                        // but in the text it appears only inside the parentheses.
                                        oSubNode.Text = (sDeviceName + "." + sSlotID + " (" + y2.Attributes["Name"].InnerText + "_" + y2.Attributes["Address"].InnerText + ")");
                                        oSubNode.Tag = (sDeviceName + "." + sSlotID + "." + sStr);
                                        if (textBox1.Text != "")
                                        {
                                            if (oSubNode.Text.Contains(textBox1.Text))
                                            {
                                                oNode.Nodes.Add(oSubNode);
                                            }
                                        }
                                        else
                                        {
                                            oNode.Nodes.Add(oSubNode);
                                        }
                                    }
                                }
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "DRGSlave":
                        // Reads "DRGTags.xml" from the driver's folder, using the Name
                        // (Type_Address) pattern.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\DRGTags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        x = xm.GetElementsByTagName("Tag");
                        foreach (XmlNode x1 in x)
                        {
                            TreeNode oSubNode = new TreeNode();
                            oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")");
                            oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                            if (textBox1.Text != "")
                            {
                                if (oSubNode.Text.Contains(textBox1.Text))
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            else
                            {
                                oNode.Nodes.Add(oSubNode);
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "OPCUaServer":
                        {
                            // The braces give this case its own scope, so later cases can declare
                            // a local named _DrvPjDoc again.
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            // From here on, several cases accept two path forms. A Path starting
                            // with a backslash is appended directly to the GetFilePath result,
                            // with no extra separator. Any other Path is used on its own. Example:
                            // with a GetFilePath result of "P", Path "\Drv\UA" gives
                            // "P\Drv\UA\OPCUaTags.xml", while Path "D\UA" gives
                            // "D\UA\OPCUaTags.xml".
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\OPCUaTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\OPCUaTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                            xm.Load(_DrvTagPath);
                            x = xm.GetElementsByTagName("Tag");
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                // Only the type appears in the parentheses, for example "T1
                                // (Bool)", because this case reads no address.
                                oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + ")");
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "DNP3Master":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "DNPTags.xml", which is a different file from the
                                // "DNP3Tags.xml" used by the "DNP3Slave" case.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\DNPTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\DNPTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                            xm.Load(_DrvTagPath);
                            // Only direct children named "Tag" of each "Tags" element are listed.
                            // Other kinds of children, and Tag elements nested deeper, are
                            // skipped.
                            foreach (XmlNode y in xm.GetElementsByTagName("Tags"))
                            {
                                foreach (XmlNode x1 in y.ChildNodes)
                                {
                                    if (x1.Name == "Tag")
                                    {
                                        TreeNode oSubNode = new TreeNode();
                                        oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")");
                                        oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                                        if (textBox1.Text != "")
                                        {
                                            if (oSubNode.Text.Contains(textBox1.Text))
                                            {
                                                oNode.Nodes.Add(oSubNode);
                                            }
                                        }
                                        else
                                        {
                                            oNode.Nodes.Add(oSubNode);
                                        }
                                    }
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "IEC8705Slave":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "IECSTags.xml", with the two path forms and the Name
                                // (Type_Address) pattern.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\IECSTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\IECSTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                            xm.Load(_DrvTagPath);
                            x = xm.GetElementsByTagName("Tag");
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                oSubNode.Text = x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")";
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "SQLite":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "SQLiteTags.xml" using the two path forms.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\SQLiteTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\SQLiteTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                            xm.Load(_DrvTagPath);
                            x = xm.GetElementsByTagName("Tag");
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                // Text and Tag are both just the Name attribute, so for this
                                // driver the filter can match only the name.
                                oSubNode.Text = (x1.Attributes["Name"].InnerText);
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText);

                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "GSPClient":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "GSPTags.xml" using the two path forms.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\GSPTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\GSPTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }

                            xm.Load(_DrvTagPath);
                            x = xm.GetElementsByTagName("Tag");
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                // This case and the "Dnp4GClient", "AmsQEP" and "SDPClient" cases
                                // separate type and address with a comma. Example: Name "T1", Type
                                // "F" and Address "7" give "T1 (F,7)".
                                oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText +
                                                 "," + x1.Attributes["Address"].InnerText + ")");
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "MQTT":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "MQTTTags.xml". The display shows only the type, as in the
                                // "OPCUaServer" case.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\MQTTTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\MQTTTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }

                            xm.Load(_DrvTagPath);
                            x = xm.GetElementsByTagName("Tag");
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + ")");
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "Dnp4GClient":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "Dnp4GTags.xml" using the two path forms.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\Dnp4GTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\Dnp4GTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                            xm.Load(_DrvTagPath);
                            x = xm.GetElementsByTagName("Tag");
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "," + x1.Attributes["Address"].InnerText + ")");
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "AmsQEP":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "QEPTags.xml" using the two path forms.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\QEPTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\QEPTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                            xm.Load(_DrvTagPath);
                            x = xm.GetElementsByTagName("Tag");
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "," + x1.Attributes["Address"].InnerText + ")");
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "SDPClient":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "SDPTags.xml" using the two path forms.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\SDPTags.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\SDPTags.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                            xm.Load(_DrvTagPath);
                            x = xm.GetElementsByTagName("Tag");
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                oSubNode.Text = (x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "," + x1.Attributes["Address"].InnerText + ")");
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "IEC8705Master":
                        {
                            GraphDoc _DrvPjDoc = myView.Document as GraphDoc;
                            if (sTS.Path.StartsWith("\\")) //Local Path
                            {
                                // Reads "IECMDevices.xml", where tags are grouped under Device
                                // elements.
                                _DrvTagPath = utility.GetFilePath(_DrvPjDoc.Location) + sTS.Path + "\\IECMDevices.xml";
                            }
                            else //Network Path
                            {
                                _DrvTagPath = sTS.Path + "\\IECMDevices.xml";
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }

                            xm.Load(_DrvTagPath);
                            foreach (XmlNode y in xm.GetElementsByTagName("Device"))
                            {
                                foreach (XmlNode x2 in y.ChildNodes)
                                {
                                    // Only the "Tags" children of a Device are searched, and
                                    // within them only "Tag" elements.
                                    if (x2.Name == "Tags")
                                    {
                                        foreach (XmlNode x1 in x2.ChildNodes)
                                        {
                                            if (x1.Name == "Tag")
                                            {
                                                TreeNode oSubNode = new TreeNode();
                                                // The device's RTUAddress prefixes both text and
                                                // Tag. Example: RTUAddress "3", Name "T1", Type "M"
                                                // and Address "100" give "3.T1 (M_100)" and the Tag
                                                // "3.T1". Equal tag names on different devices
                                                // therefore stay distinct.
                                                oSubNode.Text = (y.Attributes["RTUAddress"].InnerText + "." + x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")");
                                                oSubNode.Tag = (y.Attributes["RTUAddress"].InnerText + "." + x1.Attributes["Name"].InnerText);
                                                if (textBox1.Text != "")
                                                {
                                                    if (oSubNode.Text.Contains(textBox1.Text))
                                                    {
                                                        oNode.Nodes.Add(oSubNode);
                                                    }
                                                }
                                                else
                                                {
                                                    oNode.Nodes.Add(oSubNode);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (SecurityAPI.IsSecurityEnable())
                            {
                                Security_Class g_Security = new Security_Class();
                                g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                            }
                        }
                        break;
                    case "OPCClient":
                        // Reads "OPCTags.xml". Here each tag is a "TagNode" element whose name and
                        // type are child elements rather than attributes.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\OPCTags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        x = xm.GetElementsByTagName("TagNode");
                        foreach (XmlNode x1 in x)
                        {
                            TreeNode oSubNode = new TreeNode();
                            // The result depends on child order. A Name child sets the text and
                            // the Tag; a later Type child appends two spaces and the type in
                            // parentheses, as in "T1  (R4)". If Type comes before Name, the Name
                            // assignment overwrites the text and the type is lost. A TagNode with
                            // no Name child produces a node with no Tag.
                            foreach (XmlNode x2 in x1)
                            {
                                switch (x2.Name)
                                {
                                    case "Name":
                                        oSubNode.Text = x2.InnerText;
                                        oSubNode.Tag = (x2.InnerText);
                                        break;
                                    case "Type":
                                        oSubNode.Text = oSubNode.Text + "  (" + x2.InnerText + ")";
                                        break;
                                }
                            }
                            if (textBox1.Text != "")
                            {
                                if (oSubNode.Text.Contains(textBox1.Text))
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            else
                            {
                                oNode.Nodes.Add(oSubNode);
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "pbsSDK":
                        // Reads "pbsSDKTags.xml". The text shows only the address in parentheses,
                        // as "Name (Address)".
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\pbsSDKTags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        x = xm.GetElementsByTagName("Tag");
                        foreach (XmlNode x1 in x)
                        {
                            TreeNode oSubNode = new TreeNode();
                            oSubNode.Text = ( x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Address"].InnerText + ")");
                            oSubNode.Tag = (x1.Attributes["Name"].InnerText);
                            if (textBox1.Text != "")
                            {
                                if (oSubNode.Text.Contains(textBox1.Text))
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                            else
                            {
                                oNode.Nodes.Add(oSubNode);
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "LOCAL_IO":
                        // Reads "Local_IO.xml". Whether the file holds a "Target" element decides
                        // between a flat tag list and the target-specific slot layouts below.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\Local_IO.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        
                        x = xm.GetElementsByTagName("Tag");
                        // With no Target element, every "Tag" element in the file is listed using
                        // the Name (Type_Address) pattern.
                        if (xm.GetElementsByTagName("Target").Count == 0)
                        {
                            foreach (XmlNode x1 in x)
                            {
                                TreeNode oSubNode = new TreeNode();
                                oSubNode.Text = ( x1.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x1.Attributes["Address"].InnerText + ")");
                                oSubNode.Tag = (x1.Attributes["Name"].InnerText );

                                if (textBox1.Text != "")
                                {
                                    if (oSubNode.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNode);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNode);
                                }
                            }
                        }
                        else
                        {
                            // Only the first Target element is considered, and it must have a
                            // "Type" attribute. A Target type not named in the branches below adds
                            // no tags and shows no message.
                            string _Target = xm.GetElementsByTagName("Target")[0].Attributes["Type"].Value;
                            if (_Target == "APAX-5000")
                            {
                                // For this target, only slots whose Type is one of the four listed
                                // values contribute tags; slots of any other type are skipped
                                // silently. Text and Tag both start with "S" plus the slot's "S"
                                // attribute. Example: slot S "1", tag Name "T1" and Address "5"
                                // give "S1.T1 (<slot type>_5)" and the Tag "S1.T1".
                                foreach (XmlNode xSlot in xm.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode xTag in xSlot.ChildNodes)
                                    {
                                        if (xTag.Name == "Tag")
                                        {
                                            if (xSlot.Attributes["Type"].Value == "APAX-5046" || xSlot.Attributes["Type"].Value == "APAX-5028"
                                                || xSlot.Attributes["Type"].Value == "APAX-5045" || xSlot.Attributes["Type"].Value == "APAX-5060")
                                            {
                                                TreeNode oSubNode = new TreeNode();
                                                oSubNode.Text = ("S" + xSlot.Attributes["S"].InnerText + "." + xTag.Attributes["Name"].InnerText + " (" + xSlot.Attributes["Type"].InnerText + "_" + xTag.Attributes["Address"].InnerText + ")");
                                                oSubNode.Tag = ("S" + xSlot.Attributes["S"].InnerText + "." + xTag.Attributes["Name"].InnerText);
                                                if (textBox1.Text != "")
                                                {
                                                    if (oSubNode.Text.Contains(textBox1.Text))
                                                    {
                                                        oNode.Nodes.Add(oSubNode);
                                                    }
                                                }
                                                else
                                                {
                                                    oNode.Nodes.Add(oSubNode);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (_Target == "AMS-IDL2000")
                            {
                                // This target gets a fixed "SYS.Reset" entry ahead of the slot
                                // tags. It passes the same filter test as any other tag.
                                TreeNode oSubNodeReset = new TreeNode();
                                oSubNodeReset.Text = ("SYS.Reset");
                                oSubNodeReset.Tag = ("SYS.Reset");
                                if (textBox1.Text != "")
                                {
                                    if (oSubNodeReset.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNodeReset);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNodeReset);
                                }

                                // Only slots of the three listed types contribute. The text starts
                                // with "B" plus the slot's Base attribute, but the Tag is the bare
                                // tag name. Two slots with the same tag name therefore produce the
                                // same link value.
                                foreach (XmlNode xSlot in xm.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode xTag in xSlot.ChildNodes)
                                    {
                                        if (xTag.Name == "Tag")
                                        {
                                            if (xSlot.Attributes["Type"].Value == "IDL2610" || xSlot.Attributes["Type"].Value == "IDL2430" ||
                                                xSlot.Attributes["Type"].Value == "IDL2420")
                                            {
                                                TreeNode oSubNode = new TreeNode();
                                                oSubNode.Text = ("B" + xSlot.Attributes["Base"].InnerText + "." + xTag.Attributes["Name"].InnerText + " (" + xSlot.Attributes["Type"].InnerText + "_" + xTag.Attributes["Address"].InnerText + ")");
                                                oSubNode.Tag = (xTag.Attributes["Name"].InnerText);
                                                if (textBox1.Text != "")
                                                {
                                                    if (oSubNode.Text.Contains(textBox1.Text))
                                                    {
                                                        oNode.Nodes.Add(oSubNode);
                                                    }
                                                }
                                                else
                                                {
                                                    oNode.Nodes.Add(oSubNode);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (_Target == "AMS-MDL1000")
                            {
                                TreeNode oSubNodeReset = new TreeNode();
                                oSubNodeReset.Text = ("SYS.Reset");
                                oSubNodeReset.Tag = ("SYS.Reset");
                                if (textBox1.Text != "")
                                {
                                    if (oSubNodeReset.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNodeReset);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNodeReset);
                                }

                                // Same layout as the previous target, with five accepted slot
                                // types and the same "SYS.Reset" entry.
                                foreach (XmlNode xSlot in xm.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode xTag in xSlot.ChildNodes)
                                    {
                                        if (xTag.Name == "Tag")
                                        {
                                            if (xSlot.Attributes["Type"].Value == "MDL1410" || xSlot.Attributes["Type"].Value == "MDL1420" ||
                                                xSlot.Attributes["Type"].Value == "MDL1430" || xSlot.Attributes["Type"].Value == "MDL1610" ||
                                                xSlot.Attributes["Type"].Value == "MDL1620" 
                                                )
                                            {
                                                TreeNode oSubNode = new TreeNode();
                                                oSubNode.Text = ("B" + xSlot.Attributes["Base"].InnerText + "." + xTag.Attributes["Name"].InnerText + " (" + xSlot.Attributes["Type"].InnerText + "_" + xTag.Attributes["Address"].InnerText + ")");
                                                oSubNode.Tag = (xTag.Attributes["Name"].InnerText );
                                                if (textBox1.Text != "")
                                                {
                                                    if (oSubNode.Text.Contains(textBox1.Text))
                                                    {
                                                        oNode.Nodes.Add(oSubNode);
                                                    }
                                                }
                                                else
                                                {
                                                    oNode.Nodes.Add(oSubNode);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (_Target == "MRT")
                            {
                                // Every slot is accepted here: there is no type check and no
                                // "SYS.Reset" entry. The text uses the "B" plus Base prefix, and
                                // the Tag is the bare name.
                                foreach (XmlNode xSlot in xm.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode xTag in xSlot.ChildNodes)
                                    {
                                        if (xTag.Name == "Tag")
                                        {
                                            TreeNode oSubNode = new TreeNode();
                                            oSubNode.Text = ("B" + xSlot.Attributes["Base"].InnerText + "." + xTag.Attributes["Name"].InnerText + " (" + xSlot.Attributes["Type"].InnerText + "_" + xTag.Attributes["Address"].InnerText + ")");
                                            oSubNode.Tag = (xTag.Attributes["Name"].InnerText );
                                            if (textBox1.Text != "")
                                            {
                                                if (oSubNode.Text.Contains(textBox1.Text))
                                                {
                                                    oNode.Nodes.Add(oSubNode);
                                                }
                                            }
                                            else
                                            {
                                                oNode.Nodes.Add(oSubNode);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (_Target == "AMS-RTU4000-RTU")
                            {
                                // This target gets the "SYS.Reset" entry and accepts every slot
                                // without a type check.
                                TreeNode oSubNodeReset = new TreeNode();
                                oSubNodeReset.Text = ("SYS.Reset");
                                oSubNodeReset.Tag = ("SYS.Reset");
                                if (textBox1.Text != "")
                                {
                                    if (oSubNodeReset.Text.Contains(textBox1.Text))
                                    {
                                        oNode.Nodes.Add(oSubNodeReset);
                                    }
                                }
                                else
                                {
                                    oNode.Nodes.Add(oSubNodeReset);
                                }

                                foreach (XmlNode xSlot in xm.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode xTag in xSlot.ChildNodes)
                                    {
                                        if (xTag.Name == "Tag")
                                        {
                                            TreeNode oSubNode = new TreeNode();
                                            // The prefix is the slot's "ID" attribute with no
                                            // added letter. Example: ID "4", Name "T1" and Address
                                            // "2" give "4.T1 (<slot type>_2)", while the Tag stays
                                            // "T1".
                                            oSubNode.Text = (xSlot.Attributes["ID"].InnerText + "." + xTag.Attributes["Name"].InnerText + " (" + xSlot.Attributes["Type"].InnerText + "_" + xTag.Attributes["Address"].InnerText + ")");
                                            oSubNode.Tag = (xTag.Attributes["Name"].InnerText );
                                            if (textBox1.Text != "")
                                            {
                                                if (oSubNode.Text.Contains(textBox1.Text))
                                                {
                                                    oNode.Nodes.Add(oSubNode);
                                                }
                                            }
                                            else
                                            {
                                                oNode.Nodes.Add(oSubNode);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                        // Runs after every branch of this case, including a Target type that
                        // matched nothing.
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                    case "S7ConnectClient":
                        // Reads "S7Tags.xml". The tags are "Tag" children of an "S7Tags" element
                        // inside each Block.
                        _DrvTagPath = utility.GetFilePath((myView.Document as GraphDoc).Location) + "\\" + sTS.Path + "\\S7Tags.xml";
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.decrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        xm.Load(_DrvTagPath);
                        foreach (XmlNode x1 in xm.GetElementsByTagName("Block"))
                        {
                            foreach (XmlNode x2 in x1.ChildNodes)
                            {
                                if (x2.Name == "S7Tags")
                                {
                                    foreach (XmlNode x3 in x2.ChildNodes)
                                    {
                                        if (x3.Name == "Tag")
                                        {
                                            TreeNode oSubNode = new TreeNode();
                                            // The block's Name prefixes both text and Tag, and the
                                            // block's Type, not the tag's, fills the parentheses.
                                            // Example: block Name "DB1" and Type "DB" with tag
                                            // Name "T1" and Address "4" give "DB1.T1 (DB_4)" and
                                            // the Tag "DB1.T1".
                                            oSubNode.Text = (x1.Attributes["Name"].InnerText + "." + x3.Attributes["Name"].InnerText + " (" + x1.Attributes["Type"].InnerText + "_" + x3.Attributes["Address"].InnerText + ")");
                                            oSubNode.Tag = (x1.Attributes["Name"].InnerText + "." + x3.Attributes["Name"].InnerText);
                                            if (textBox1.Text != "")
                                            {
                                                if (oSubNode.Text.Contains(textBox1.Text))
                                                {
                                                    oNode.Nodes.Add(oSubNode);
                                                }
                                            }
                                            else
                                            {
                                                oNode.Nodes.Add(oSubNode);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class g_Security = new Security_Class();
                            g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                        }
                        break;
                }
            }
            catch
            {
                // Any failure, whether a missing tag file, a missing attribute or unreadable XML,
                // ends here with the same message. Tags added to the node before the failure stay
                // in the tree. A tag file decrypted for reading is encrypted again.
                if (_DrvTagPath != "" && SecurityAPI.IsSecurityEnable())
                {
                    Security_Class g_Security = new Security_Class();
                    g_Security.encrypt_File(_DrvTagPath, SecurityAPI.pbsGetKey());
                }
                // This is the same text FrmOutputDrv_Load shows for the configuration file, so the
                // message alone does not tell a bad tag file from a bad configuration file.
                MessageBox.Show("Error in Config File");
            }
        }

        /// <summary>
        /// Links the double-clicked tag to the target signal by writing the signal's two labels.
        /// Nothing is written unless the selection is a tag under a driver node.
        /// </summary>
        private void SignalTree_DoubleClick(object sender, EventArgs e)
        {
            // Driver nodes have no parent, so they are excluded. The "*" placeholder does have a
            // parent, so it is excluded by its text instead; a tag whose display text is exactly
            // "*" would be ignored the same way.
            if (SignalTree.Nodes.Count > 0 && SignalTree.SelectedNode != null && SignalTree.SelectedNode.Parent != null &&
                SignalTree.SelectedNode.Text != "*")
            {
                // The link is written as driver name, a colon, then the tag's Tag value, never its
                // display text. For driver "MB1" and a Modbus master tag linked as "B1.T1", the
                // bottom label becomes "MB1:B1.T1" and the top label "DRV". The driver part is the
                // clicked tag's driver node.
                _InputObj.BottomLabel.Text = SignalTree.SelectedNode.Parent.Text + ":" + SignalTree.SelectedNode.Tag;
                // The top label always gets the fixed text "DRV", whatever the driver type.
                _InputObj.TopLabel.Text = "DRV";
            }
        }

        /// <summary>
        /// This empty handler is wired in InitializeComponent. Selecting a node has no effect; only
        /// a double-click links a tag.
        /// </summary>
        private void SignalTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Releases the designer components when disposing is true, then lets the base Form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 302 by 415 window split horizontally. The upper panel, 61 pixels high, holds
        /// the "Filter" label and textBox1, and SignalTree fills the lower panel. The filter box
        /// has no event of its own; GroupExpanded reads its text on each expansion. A changed
        /// filter therefore takes effect only when a driver node is collapsed and expanded again.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SignalTree = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.textBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.SignalTree);
            this.splitContainer1.Size = new System.Drawing.Size(302, 415);
            this.splitContainer1.SplitterDistance = 61;
            this.splitContainer1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Filter";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(74, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(220, 20);
            this.textBox1.TabIndex = 2;
            // 
            // SignalTree
            // 
            this.SignalTree.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.SignalTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignalTree.Location = new System.Drawing.Point(0, 0);
            this.SignalTree.Name = "SignalTree";
            this.SignalTree.Size = new System.Drawing.Size(302, 350);
            this.SignalTree.TabIndex = 2;
            this.SignalTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SignalTree_AfterSelect);
            this.SignalTree.DoubleClick += new System.EventHandler(this.SignalTree_DoubleClick);
            // 
            // FrmOutputDrv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 415);
            this.Controls.Add(this.splitContainer1);
            this.Name = "FrmOutputDrv";
            this.Text = "Driver Output Signal";
            this.Load += new System.EventHandler(this.FrmOutputDrv_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
