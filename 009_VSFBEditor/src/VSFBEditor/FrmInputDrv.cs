/*
 * Lets the user pick a driver signal from a tree and assign it to the input-signal object being
 * edited in a GoView. On load, the form reads the project's security configuration and adds one
 * root node for each enabled driver. When security is enabled, that file is decrypted before the
 * read and encrypted again afterwards. Expanding a root loads that driver's tag XML file, chosen
 * by the driver Type, and lists its tags, filtered by the text box. Double-clicking a tag writes
 * "driver:tag" into the object's labels. View and MainPOUName must be set before the form loads,
 * and Object after View, because setting View clears the edited object.
 */
using System;
using System.Windows.Forms;
using Northwoods.Go;
using System.Xml;
using softLogic_Security_Function;

namespace VSFBEditor
{
    /// <summary>
    /// A form that acts as a controller over a GoView. It keeps the view and the edited
    /// input-signal object. The only change it makes to that object is the pair of labels written
    /// in SignalTree_DoubleClick.
    /// </summary>
    public class FrmInputDrv : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the controls only. The tree stays empty until the Load event, which reads myView
        /// and _MainPOUName, so both must be assigned between construction and showing the form.
        /// </summary>
        public FrmInputDrv()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The object whose labels a double-click rewrites. It starts as a fresh InputSignalCls so
        /// the form has something to edit without an Object assignment. The View setter replaces it
        /// with null, so a caller that sets View must assign Object afterwards.
        /// </summary>
        private InputSignalCls _InputObj = new InputSignalCls();
        
        #region Model-View-Controller Properties
        //
        // properties to define the Model-View-Controller semantics
        //

        private GoView myView;
        //+ The view that the controller is working on
        /// <summary>
        /// Gets or sets the GoView that the controller is working on.
        /// </summary>
        public GoView View
        {
            get { return myView; }
            // Assigning any view, including null, first clears the edited object through the
            // Object setter and only then stores the view. Calling View then Object leaves both
            // set; calling Object then View leaves _InputObj null.
            set
            {
                this.Object = null;
                myView = value;
            }
        }
        /// <summary>
        /// For most controllers, changes to the view require a transaction.
        /// This starts a transaction when this form has the focus.
        /// </summary>
        protected override void OnActivated(System.EventArgs evt)
        {
            // Each activation opens a transaction on the view, so label changes made while this
            // form has focus are grouped together. Activation and deactivation alternate, so each
            // start is paired with the finish in OnDeactivate, or in OnClosed if the form closes
            // first.
            if (View != null) View.StartTransaction();
            base.OnActivated(evt);
        }
        /// <summary>
        /// For most controllers, changes to the view require a transaction.
        /// This finishes that transaction when this form no longer has the focus.
        /// </summary>
        protected override void OnDeactivate(System.EventArgs evt)
        {
            // The base handler runs first, then the open transaction is finished under the same
            // name that OnClosed uses. With no view assigned, both the start and the finish are
            // skipped, so no transaction is left half open.
            base.OnDeactivate(evt);
            if (View != null) View.FinishTransaction("InputSignal Form Changes");
        }
        /// <summary>
        /// This disconnects from the GoView.
        /// </summary>
        protected override void OnClosed(System.EventArgs evt)
        {
            // Closing finishes any transaction still open and then clears View. Through the View
            // setter, that also sets the edited object to null, so after closing the form refers
            // to neither.
            base.OnClosed(evt);
            if (View != null) View.FinishTransaction("InputSignal Form Changes");
            this.View = null;
        }
        /// <summary>
        /// Gets or sets the Node or Link that will be edited by this controller.
        /// </summary>
        public object Object
        {
            // Returns the stored object typed as object. This is null after View has been
            // assigned, or after an assignment of a value that is not an InputSignalCls.
            get { return _InputObj; }
            set
            {
                // The as-cast stores null, with no exception, both for null and for any value that
                // is not an InputSignalCls. An assignment of the wrong type therefore leaves
                // nothing for a double-click to edit.
                _InputObj = value as InputSignalCls;

            }
        }

        /// <summary>
        /// Holds the text of the driver root most recently expanded. GroupExpanded sets it before
        /// loading that driver's tag file, even if the load later fails.
        /// </summary>
        private string SelectedDriver="";
        #endregion //MVC

        #region MainPOU NameProperty
        private string _MainPOUName = "";
        /// <summary>
        /// Name used to locate the security configuration. FrmInputDrv_Load passes it to
        /// utility.GetFileName and appends ".cfg", so it must be set before the form loads; the
        /// empty default is used as is otherwise.
        /// </summary>
        public string MainPOUName
        {
            set
            {
                _MainPOUName = value;
            }
            get
            {
                return _MainPOUName;
            }

        }
        #endregion

        #region Form Event Handlers

        /// <summary>
        /// Builds the root level of the tree from the drivers section of the configuration file.
        /// When security is enabled, the file is decrypted in place before reading, and the finally
        /// block encrypts it again whether parsing succeeds or throws. A parse error is shown in a
        /// message box, and roots added before the error stay in the tree.
        /// </summary>
        private void FrmInputDrv_Load(object sender, EventArgs e)
        {

            // This reads myView outside the try block, so a View left unassigned makes Load throw
            // instead of showing a message box.
            GraphDoc GraphObj = myView.Document as GraphDoc;
            // Only the ".cfg" suffix is fixed here; the rest of the path is whatever
            // utility.GetFileName returns for the POU name. Example: if it returns "Main", the
            // configuration path is "Main.cfg".
            string SecurityCfgPath = utility.GetFileName(_MainPOUName) + ".cfg";
            // Decryption runs before the try, so an exception thrown here skips both the reading
            // and the re-encryption in the finally block.
            if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
            {
                Security_Class ss = new Security_Class();
                ss.decrypt_File(SecurityCfgPath, pbsSecurityEditor.SecurityAPI.pbsGetKey());
            }

            // The expand handler is attached here rather than in InitializeComponent. Load runs
            // once per form instance, so each expand of a root triggers GroupExpanded once.
            SignalTree.AfterExpand += new TreeViewEventHandler(GroupExpanded);
            try
            {
            // A missing configuration file raises no message and leaves the tree empty. The
            // finally block still runs its encryption step when security is enabled.
            if (System.IO.File.Exists(SecurityCfgPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(SecurityCfgPath);
                // GetElementsByTagName returns Node elements at any depth, in document order. For
                // each one, xn["Name"] is its first child element called Name. A Node without such
                // a child yields null, and the InnerText call throws, which ends the load in the
                // catch block.
                foreach (XmlNode xn in doc.GetElementsByTagName("Node"))
                {
                    if (xn["Name"].InnerText == "Drivers")
                    {
                        // Only children named Value of the drivers Node are read. Each child
                        // element of a Value is one driver entry, so several Value elements simply
                        // add their entries in order.
                        foreach (XmlNode tmpxn in xn)
                        {
                            if (tmpxn.Name == "Value")
                            {
                                foreach (XmlNode UserPermissionNode in tmpxn)
                                {
                                    // A driver is listed only when its Enable attribute equals
                                    // "True" exactly; the comparison is case-sensitive, so "true"
                                    // hides the driver. An entry with no Enable attribute makes
                                    // Attributes["Enable"] null, and the access throws.
                                    if (UserPermissionNode.Attributes["Enable"].InnerText == "True")
                                    {
                                        TreeNode newNode = new TreeNode();
                                        // The driver's Path and Type travel in the root node's
                                        // Tag. GroupExpanded casts the Tag back to DrvTagStruct to
                                        // pick the tag file and decide how to read it.
                                        DrvTagStruct ss = new DrvTagStruct();
                                        ss.Path = UserPermissionNode.Attributes["Path"].InnerText;
                                        ss.Type = UserPermissionNode.Attributes["Type"].InnerText;
                                        // The display name comes from the lowercase name
                                        // attribute, while Path, Type and Enable are capitalized.
                                        // XML attribute names are case-sensitive, so the file must
                                        // use these exact spellings. This text also becomes the
                                        // driver part of the label written on double-click.
                                        newNode.Text = UserPermissionNode.Attributes["name"].InnerText;
                                        newNode.Tag = ss;
                                        // A placeholder child with the text "*" gives the root an
                                        // expand button, so AfterExpand can fire before any tags
                                        // are loaded. GroupExpanded removes it on the first
                                        // expand.
                                        newNode.Nodes.Add("*");
                                        SignalTree.Nodes.Add(newNode);
                                    }
                                }
                            }
                        }

                    }

                }





            }

            }
            catch (System.Exception ex)
            {
                // Any failure while reading or parsing is reported only by its message text. Roots
                // created before the failure are kept, so the tree may show some of the drivers.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs even when the try block threw, encrypting again the configuration that was
                // decrypted before the try.
                if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                {
                    Security_Class ss = new Security_Class();
                    ss.encrypt_File(SecurityCfgPath, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                }
            }

        }


        //Expand Node
        private void GroupExpanded(object sender, TreeViewEventArgs e)
        {
            // Runs on every expand of a root. It clears the root's children and reloads them from
            // the driver's tag file, so collapsing and expanding again picks up a changed filter
            // or a changed file. The driver Type chooses the file name, the XML shape and the
            // label format. A Type with no matching case adds nothing and leaves the root with no
            // children.
            TreeNode selectedNode = e.Node;

            string nStr = selectedNode.Text;
            // Clearing happens before the try block, so on any failure the placeholder is already
            // gone. The root then shows only the children added before the exception.
            selectedNode.Nodes.Clear();
            // Stays empty until a case chooses a file. The catch block uses that to decide whether
            // there is a file to encrypt again.
            string tmpFileName = "";
            try
            {
                SelectedDriver = nStr;
                // The cast expects the Tag set by FrmInputDrv_Load. A node whose Tag is not a
                // DrvTagStruct throws here, before any file is chosen, and the error goes to the
                // message box.
                DrvTagStruct tmpSettings = (DrvTagStruct)selectedNode.Tag;
                XmlDocument doc = new XmlDocument();
                string tmpSignalType = tmpSettings.Type;
                // All switch sections share one declaration space. That is why GraphObj, declared
                // in the first section, is only assigned in later ones. It is also why the
                // sections that declare their own document variable use distinct names such as
                // GraphDoc1.
                switch (tmpSignalType)
                {
                    // The tag file sits in the driver folder, and the folder is found by the
                    // conditional path rule. A Path starting with a backslash is appended directly
                    // to what utility.GetFilePath returns for the document location. Any other
                    // Path is taken as the folder itself, for example an absolute folder.
                    case "SQLite":
                        GraphDoc GraphObj = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            // Example: Path "\Drv1" and a document folder string F give F +
                            // "\Drv1" + "\SQLiteTags.xml". No separator is inserted, so the
                            // leading backslash of Path supplies it.
                            tmpFileName = utility.GetFilePath(GraphObj.Location) + tmpSettings.Path + "\\SQLiteTags.xml";
                        }
                        else
                        {
                            // Example: Path "C:\Drv" gives "C:\Drv\SQLiteTags.xml", independent of
                            // where the document is stored.
                            tmpFileName = tmpSettings.Path + "\\SQLiteTags.xml";
                        }

                        // The tag file is decrypted in place before it is loaded and encrypted
                        // again after the loop. If the load or the loop throws, the catch block
                        // does the re-encryption instead.
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        // Every Tag element at any depth becomes one child node. Both the label
                        // and the value written on double-click are the Name attribute, so a Tag
                        // without Name throws and ends the expand.
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText;
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            // Filtering is a case-sensitive substring test on the node text, not
                            // on the Tag. In cases whose text includes details in parentheses,
                            // those details can be matched too. The filter is read only at expand
                            // time, so later typing has no effect until the root is collapsed and
                            // expanded again. An empty box lists every tag.
                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }

                        // Runs only after all children are built; between decryption and this
                        // point, the file stays decrypted on disk.
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }



                        break;

                    // Unlike the first case, Path is always joined to the document folder with an
                    // inserted separator. The file name is F + "\" + Path + "\ModbusTags.xml",
                    // where F is what utility.GetFilePath returns.
                    case "ModbusMaster":
                        GraphObj = myView.Document as GraphDoc;
                        // Example: Path "Drv1" gives F\Drv1\ModbusTags.xml.
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\ModbusTags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        // Every Tag element at any depth is read. BlockName, Name and Address must
                        // all be present on each one, or the label line throws.
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            // Example: BlockName "B1", Name "Speed" and Address "40001" give the
                            // text "B1.Speed (B1_40001)" and the Tag "B1.Speed". Double-clicking
                            // it under a root named "Drv" then writes "Drv:B1.Speed".
                            childNode.Text = tmpxn.Attributes["BlockName"].InnerText + "." + tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["BlockName"].InnerText + "_" + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["BlockName"].InnerText + "." + tmpxn.Attributes["Name"].InnerText;

                            // The block and address appear in the text, so a filter such as "_400"
                            // matches tags by address as well as by name.
                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;
                    // Reads Device elements and expects the first child node of each to be named
                    // Slots. Within it, each slot's first child should hold the signals. A Device
                    // or slot with no child nodes makes ChildNodes[0] null, and the exception that
                    // follows ends the expand.
                    case "pbsCANMaster":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\CANMTags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Device"))
                        {
                            string TagName = tmpxn.Attributes["DeviceName"].InnerText;
                            // A Device whose first child is not named Slots is skipped entirely,
                            // even if a Slots element appears later among its children.
                            if (tmpxn.ChildNodes[0].Name == "Slots")
                            {
                                foreach (XmlNode tmpxn1 in tmpxn.ChildNodes[0].ChildNodes)
                                {
                                    string SlotNo = tmpxn1.Attributes["SlotID"].InnerText;
                                    // Only the first child of each slot is searched for signals.
                                    // Any further children of the slot are not read.
                                    foreach (XmlNode tmpxn2 in tmpxn1.ChildNodes[0].ChildNodes)
                                    {
                                        string SignalName = tmpxn2.Attributes["Name"].InnerText;
                                        TreeNode childNode = new TreeNode();
                                        // Example: DeviceName "Dev1", SlotID "2", signal Name
                                        // "DI1" and Address "5" give the text "Dev1.2 (DI1_5)" and
                                        // the Tag "Dev1.2.DI1". The signal name appears inside the
                                        // parentheses of the text but as the last part of the Tag.
                                        childNode.Text = TagName + "." + SlotNo + " (" + tmpxn2.Attributes["Name"].InnerText + "_" + tmpxn2.Attributes["Address"].InnerText + ")";
                                        childNode.Tag = TagName + "." + SlotNo + "." + SignalName;

                                        if (textBox1.Text != "")
                                        {
                                            if (childNode.Text.Contains(textBox1.Text))
                                            {
                                                selectedNode.Nodes.Add(childNode);
                                            }
                                        }
                                        else
                                        {
                                            selectedNode.Nodes.Add(childNode);
                                        }

                                    }
                                }

                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;
                    // Each Device element contributes the Tag children of its IEC103Tags children.
                    // Tag elements elsewhere in the device are ignored, and child names must match
                    // exactly.
                    case "IEC103Master":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\IEC103Devices.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        // Matches Device elements at any depth. A device must carry a Name
                        // attribute, because every label under it starts with that name.
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Device"))
                        {
                            foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                            {
                                if (tmpxn1.Name == "IEC103Tags")
                                {
                                    foreach (XmlNode tmpxn2 in tmpxn1.ChildNodes)
                                    {
                                        if (tmpxn2.Name == "Tag")
                                        {
                                            TreeNode childNode = new TreeNode();
                                            // Example: device Name "R1" and tag Name "Trip" with
                                            // TypeInd 1, FunType 2, InfNum 3 and Position 4 give
                                            // the text "R1.Trip (1_2_3_4)" and the Tag "R1.Trip".
                                            // All four numbers must be present as attributes.
                                            childNode.Text = tmpxn.Attributes["Name"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText + " (" + tmpxn2.Attributes["TypeInd"].InnerText + "_" + tmpxn2.Attributes["FunType"].InnerText + "_" + tmpxn2.Attributes["InfNum"].InnerText + "_" + tmpxn2.Attributes["Position"].InnerText + ")";
                                            childNode.Tag = tmpxn.Attributes["Name"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText;

                                            if (textBox1.Text != "")
                                            {
                                                if (childNode.Text.Contains(textBox1.Text))
                                                {
                                                    selectedNode.Nodes.Add(childNode);
                                                }
                                            }
                                            else
                                            {
                                                selectedNode.Nodes.Add(childNode);
                                            }
                                        }
                                    }



                                }

                            }



                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;

                    // Uses the same device-then-tag-list walk as the previous case, with
                    // ADAM4000Tags as the list element. The device part of each name comes from
                    // the device's Type and Address attributes rather than a device name.
                    case "ADAM4000":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\ADAM4000Devices.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Device"))
                        {
                            foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                            {
                                if (tmpxn1.Name == "ADAM4000Tags")
                                {
                                    foreach (XmlNode tmpxn2 in tmpxn1.ChildNodes)
                                    {
                                        if (tmpxn2.Name == "Tag")
                                        {
                                            TreeNode childNode = new TreeNode();
                                            // Example: device Type "M1", Address "3", tag Name
                                            // "AI0" and Channel "0" give the text "M1.3.AI0 (0)"
                                            // and the Tag "M1.3.AI0".
                                            childNode.Text = tmpxn.Attributes["Type"].InnerText + "." + tmpxn.Attributes["Address"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText + " (" + tmpxn2.Attributes["Channel"].InnerText + ")";
                                            childNode.Tag = tmpxn.Attributes["Type"].InnerText + "." + tmpxn.Attributes["Address"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText;

                                            if (textBox1.Text != "")
                                            {
                                                if (childNode.Text.Contains(textBox1.Text))
                                                {
                                                    selectedNode.Nodes.Add(childNode);
                                                }
                                            }
                                            else
                                            {
                                                selectedNode.Nodes.Add(childNode);
                                            }
                                        }
                                    }



                                }

                            }



                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        break;

                    // Walks Block elements rather than devices. Each block's S7Tags children
                    // supply the Tag elements, and the block's own Type attribute goes into the
                    // part in parentheses.
                    case "S7ConnectClient":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\S7Tags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }
                        // Unlike the other cases, there is no blank line between decryption and
                        // loading, but the order is the same: the file is decrypted first and then
                        // parsed.
                        doc.Load(tmpFileName);

                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Block"))
                        {
                            foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                            {
                                if (tmpxn1.Name == "S7Tags")
                                {
                                    foreach (XmlNode tmpxn2 in tmpxn1.ChildNodes)
                                    {
                                        if (tmpxn2.Name == "Tag")
                                        {
                                            TreeNode childNode = new TreeNode();
                                            // Example: block Name "DB1", Type "DB", tag Name
                                            // "Level" and Address "4" give the text "DB1.Level
                                            // (DB_4)" and the Tag "DB1.Level".
                                            childNode.Text = tmpxn.Attributes["Name"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn2.Attributes["Address"].InnerText + ")";
                                            childNode.Tag = tmpxn.Attributes["Name"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText;

                                            if (textBox1.Text != "")
                                            {
                                                if (childNode.Text.Contains(textBox1.Text))
                                                {
                                                    selectedNode.Nodes.Add(childNode);
                                                }
                                            }
                                            else
                                            {
                                                selectedNode.Nodes.Add(childNode);
                                            }
                                        }
                                    }



                                }

                            }



                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        break;
                    // Reads a file with the same name as the master case, found by the same
                    // always-joined path rule, but as a flat list. It takes every Tag at any
                    // depth, labels it by the tag's own Name, Type and Address, and puts no block
                    // prefix in the Tag.
                    case "ModbusSlave":

                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\ModbusTags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            // Example: Name "Run", Type "Coil" and Address "1" give the text "Run
                            // (Coil_1)" and the Tag "Run". Several of the flat cases below build
                            // labels the same way.
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;
                    // Same flat Name (Type_Address) layout as the previous case, read from
                    // DNP3Tags.xml in a folder always joined to the document folder.
                    case "DNP3Slave":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\DNP3Tags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;
                    // Labels come from the TagName, Type and pbsType attributes. Both the label
                    // and the Tag have every dot removed from TagName, so names that differ only
                    // in dots collapse to the same text.
                    case "BEC_ADS":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\ADSTags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            // Example: TagName "MAIN.Motor.On", Type "BOOL" and pbsType "X" give
                            // the text "MAINMotorOn (BOOL_X)" and the Tag "MAINMotorOn".
                            // String.Replace removes every occurrence, not just the first.
                            childNode.Text = tmpxn.Attributes["TagName"].InnerText.Replace(".","") + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn.Attributes["pbsType"].InnerText  +")";
                            childNode.Tag = tmpxn.Attributes["TagName"].InnerText.Replace(".", "");
                            
                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;
                    // A flat Name (Type_Address) list from OPCUaTags.xml, with Path always joined
                    // to the document folder. The server case further down reads a file of the
                    // same name, but with the conditional path rule and no address in the label.
                    case "OPCUaClient":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\OPCUaTags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;
                    // Another flat Name (Type_Address) list, read from DRGTags.xml in a folder
                    // always joined to the document folder.
                    case "DRGSlave":

                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\DRGTags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;


                    // Uses the conditional path rule of the first case. Only Tag elements that are
                    // direct children of a Tags element are read, so a Tag nested one level deeper
                    // is not listed, unlike the cases that search all Tag elements.
                    case "DNP3Master":
                        GraphDoc GraphDoc1 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc1.Location) + tmpSettings.Path + "\\DNPTags.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\DNPTags.xml";
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        // Tags elements are found at any depth, and each contributes only its own
                        // direct Tag children. Two Tags elements therefore simply add their lists
                        // one after the other.
                        foreach (XmlNode doc2 in doc.GetElementsByTagName("Tags"))
                        {
                            foreach (XmlNode tmpxn in doc2.ChildNodes)
                            {
                                if (tmpxn.Name == "Tag")
                                {
                                    TreeNode childNode = new TreeNode();
                                    childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn.Attributes["Address"].InnerText + ")";
                                    childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                                    if (textBox1.Text != "")
                                    {
                                        if (childNode.Text.Contains(textBox1.Text))
                                        {
                                            selectedNode.Nodes.Add(childNode);
                                        }
                                    }
                                    else
                                    {
                                        selectedNode.Nodes.Add(childNode);
                                    }
                                }

                            }


                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }


                        break;

                    // Uses the conditional path rule. It lists every Tag at any depth in the Name
                    // (Type_Address) layout.
                    case "IEC8705Slave":
                        GraphDoc GraphDoc2 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc2.Location) + tmpSettings.Path + "\\IECSTags.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\IECSTags.xml";
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;
                    // Uses the conditional path rule. The label separates Type and Address with a
                    // comma instead of an underscore.
                    case "GSPClient":
                        GraphDoc GraphDoc4 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc4.Location) + tmpSettings.Path + "\\GSPTags.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\GSPTags.xml";
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            // Example: Name "P1", Type "F" and Address "10" give the text "P1
                            // (F,10)". A filter written with an underscore between type and
                            // address will not match in this case.
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "," + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;

                    // Uses the conditional path rule. The label carries only the Type in
                    // parentheses, so no Address attribute is read and a filter cannot match by
                    // address.
                    case "MQTT":
                        GraphDoc GraphDoc5 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc5.Location) + tmpSettings.Path + "\\MQTTTags.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\MQTTTags.xml";
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;

                    // Uses the conditional path rule and the comma-separated label of the
                    // GSPClient case, read from Dnp4GTags.xml.
                    case "Dnp4GClient":
                        GraphDoc GraphDoc6 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc6.Location) + tmpSettings.Path + "\\Dnp4GTags.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\Dnp4GTags.xml";
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "," + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }



                        break;



                    // Also uses the conditional path rule with a comma-separated label; only the
                    // file name differs from the previous case.
                    case "AmsQEP":
                        GraphDoc GraphDoc7 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc7.Location) + tmpSettings.Path + "\\QEPTags.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\QEPTags.xml";
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "," + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }



                        break;



                    // Uses the conditional path rule and the comma label again. A Tag missing any
                    // of Name, Type or Address throws, ending the expand with only the children
                    // added so far.
                    case "SDPClient":
                        GraphDoc GraphDoc8 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc8.Location) + tmpSettings.Path + "\\SDPTags.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\SDPTags.xml";
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "," + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }


                        break;


                    // Uses the conditional path rule with the same file name as the client case.
                    // Labels show Name and Type only, so tags carry no Address requirement here.
                    case "OPCUaServer":
                        GraphDoc GraphDoc9 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc9.Location) + tmpSettings.Path + "\\OPCUaTags.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\OPCUaTags.xml";
                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }


                        break;

                    // Uses the conditional path rule. Devices come from Device elements and tags
                    // from the Tags children of each device. The device part of each name is the
                    // RTUAddress attribute.
                    case "IEC8705Master":
                        GraphDoc GraphDoc10 = myView.Document as GraphDoc;
                        if (tmpSettings.Path.StartsWith("\\") == true)
                        {
                            tmpFileName = utility.GetFilePath(GraphDoc10.Location) + tmpSettings.Path + "\\IECMDevices.xml";
                        }
                        else
                        {
                            tmpFileName = tmpSettings.Path + "\\IECMDevices.xml";
                        }
                         if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Device"))
                        {
                            foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                            {
                                if (tmpxn1.Name == "Tags")
                                {
                                    foreach (XmlNode tmpxn2 in tmpxn1.ChildNodes)
                                    {
                                        if (tmpxn2.Name == "Tag")
                                        {
                                            TreeNode childNode = new TreeNode();
                                            // Example: RTUAddress "7", tag Name "Brk", Type "SP"
                                            // and Address "100" give the text "7.Brk (SP_100)" and
                                            // the Tag "7.Brk".
                                            childNode.Text = tmpxn.Attributes["RTUAddress"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText + " (" + tmpxn2.Attributes["Type"].InnerText + "_" + tmpxn2.Attributes["Address"].InnerText + ")";
                                            childNode.Tag = tmpxn.Attributes["RTUAddress"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText;

                                            if (textBox1.Text != "")
                                            {
                                                if (childNode.Text.Contains(textBox1.Text))
                                                {
                                                    selectedNode.Nodes.Add(childNode);
                                                }
                                            }
                                            else
                                            {
                                                selectedNode.Nodes.Add(childNode);
                                            }
                                        }



                                    }



                                }

                            }



                        }

                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());

                        }

                        break;
                    // Reads TagNode elements whose values are child elements, not attributes, and
                    // always joins Path to the document folder.
                    case "OPCClient":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\OPCTags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("TagNode"))
                        {
                            TreeNode childNode = new TreeNode();
                            // Child elements are read in document order. Name sets both the text
                            // and the Tag, and Type appends to the text. If Type comes before
                            // Name, the Name assignment replaces the type suffix. A TagNode
                            // without Name keeps a null Tag.
                            foreach (XmlNode tmpxn2 in tmpxn)
                            {
                                // Reuses tmpSignalType for the child element name. The outer
                                // switch has already chosen this section, so the change does not
                                // affect which case runs.
                                tmpSignalType = tmpxn2.Name;
                                switch (tmpSignalType)
                                {
                                    case "Name":
                                        childNode.Text = tmpxn2.InnerText;
                                        childNode.Tag = tmpxn2.InnerText;

                                        break;
                                    case "Type":
                                        // Example: Name "Tank.Level" followed by Type "R4" gives
                                        // the text "Tank.Level  (R4)", with two spaces before the
                                        // parenthesis, and the Tag "Tank.Level". Other child
                                        // element names are ignored.
                                        childNode.Text = childNode.Text + "  (" + tmpxn2.InnerText + ")";

                                        break;
                                }
                            }

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                         

                        }

                        break;

                    // A flat list in a folder always joined to the document folder. Labels show
                    // the Address in parentheses and no type.
                    case "pbsSDK":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\pbsSDKTags.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                        {
                            TreeNode childNode = new TreeNode();

                            // Example: Name "Out1" and Address "12" give the text "Out1 (12)" and
                            // the Tag "Out1".
                            childNode.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Address"].InnerText + ")";
                            childNode.Tag = tmpxn.Attributes["Name"].InnerText;

                            if (textBox1.Text != "")
                            {
                                if (childNode.Text.Contains(textBox1.Text))
                                {
                                    selectedNode.Nodes.Add(childNode);
                                }
                            }
                            else
                            {
                                selectedNode.Nodes.Add(childNode);
                            }

                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());                         

                        }

                        break;

                    // A device-then-list walk with RFIDTags as the list element. The device Name
                    // prefixes both the label and the Tag.
                    case "pbsACS":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\RFIDDevices.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        foreach (XmlNode tmpxn in doc.GetElementsByTagName("Device"))
                        {
                            foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                            {
                                if (tmpxn1.Name == "RFIDTags")
                                {
                                    foreach (XmlNode tmpxn2 in tmpxn1.ChildNodes)
                                    {
                                        if (tmpxn2.Name == "Tag")
                                        {
                                            TreeNode childNode = new TreeNode();
                                            // Example: device Name "Door1", tag Name "Card" and
                                            // Address "2" give the text "Door1.Card (2)" and the
                                            // Tag "Door1.Card".
                                            childNode.Text = tmpxn.Attributes["Name"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText + " (" + tmpxn2.Attributes["Address"].InnerText + ")";
                                            childNode.Tag = tmpxn.Attributes["Name"].InnerText + "." + tmpxn2.Attributes["Name"].InnerText;

                                            if (textBox1.Text != "")
                                            {
                                                if (childNode.Text.Contains(textBox1.Text))
                                                {
                                                    selectedNode.Nodes.Add(childNode);
                                                }
                                            }
                                            else
                                            {
                                                selectedNode.Nodes.Add(childNode);
                                            }
                                        }



                                    }



                                }

                            }



                        }
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss1 = new Security_Class();
                            ss1.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                           

                        }

                        break;



                    // The file layout depends on whether it contains a Target element. Without
                    // one, it is read as a flat Tag list. With one, the Type attribute of the
                    // first Target decides how Slot elements are read.
                    case "LOCAL_IO":
                        GraphObj = myView.Document as GraphDoc;
                        tmpFileName = utility.GetFilePath(GraphObj.Location) + "\\" + tmpSettings.Path + "\\Local_IO.xml";
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.decrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }

                        doc.Load(tmpFileName);
                        // Declared once for all branches below. A new node is created for each tag
                        // before it is filled, so no node object is shared between children.
                        TreeNode childNode1;
                        // With no Target element, every Tag at any depth is listed in the Name
                        // (Type_Address) layout.
                        if (doc.GetElementsByTagName("Target").Count == 0)
                        {
                            foreach (XmlNode tmpxn in doc.GetElementsByTagName("Tag"))
                            {
                                childNode1 = new TreeNode();
                                childNode1.Text = tmpxn.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn.Attributes["Address"].InnerText + ")";
                                childNode1.Tag = tmpxn.Attributes["Name"].InnerText;

                                if (textBox1.Text != "")
                                {
                                    if (childNode1.Text.Contains(textBox1.Text))
                                    {
                                        selectedNode.Nodes.Add(childNode1);
                                    }
                                }
                                else
                                {
                                    selectedNode.Nodes.Add(childNode1);
                                }
                            }

                        }
                        else
                        {
                            // Only the first Target counts. Its Type selects one of five slot
                            // layouts, and any other value adds no children before the file is
                            // encrypted again.
                            string tmpTargetType = doc.GetElementsByTagName("Target")[0].Attributes["Type"].Value;

                            if (tmpTargetType == "APAX-5000")
                            {
                                foreach (XmlNode tmpxn in doc.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                                    {
                                        if (tmpxn1.Name == "Tag")
                                        {
                                            // Only Tag children of slots whose Type is one of the
                                            // listed values are shown. Tags in slots of any other
                                            // type are skipped, as are children of a slot that are
                                            // not Tag elements.
                                            if (tmpxn.Attributes["Type"].Value == "SYS" || tmpxn.Attributes["Type"].Value == "APAX-5040" || tmpxn.Attributes["Type"].Value == "APAX-5017" || tmpxn.Attributes["Type"].Value == "APAX-5018" || tmpxn.Attributes["Type"].Value == "APAX-5045" || tmpxn.Attributes["Type"].Value == "APAX-5013" || tmpxn.Attributes["Type"].Value == "APAX-5017H")
                                            {
                                                childNode1 = new TreeNode();
                                                // Example: slot S "2", Type "SYS", tag Name "DI0"
                                                // and Address "0" give the text "S2.DI0 (SYS_0)" and
                                                // the Tag "S2.DI0". This is the only slot branch
                                                // whose Tag keeps the slot prefix.
                                                childNode1.Text = "S" + tmpxn.Attributes["S"].InnerText + "." + tmpxn1.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn1.Attributes["Address"].InnerText + ")";
                                                childNode1.Tag = "S" + tmpxn.Attributes["S"].InnerText + "." + tmpxn1.Attributes["Name"].InnerText;

                                                if (textBox1.Text != "")
                                                {
                                                    if (childNode1.Text.Contains(textBox1.Text))
                                                    {
                                                        selectedNode.Nodes.Add(childNode1);
                                                    }
                                                }
                                                else
                                                {
                                                    selectedNode.Nodes.Add(childNode1);
                                                }
                                            }



                                        }
                                    }

                                }
                            }
                            else if (tmpTargetType == "AMS-IDL2000")
                            {
                                foreach (XmlNode tmpxn in doc.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                                    {
                                        if (tmpxn1.Name == "Tag")
                                        {
                                            // Filters by slot Type as the previous branch does,
                                            // but with a different list of accepted types. The
                                            // prefix here is "B" followed by the slot's Base
                                            // attribute.
                                            if (tmpxn.Attributes["Type"].Value == "IDL2510" || tmpxn.Attributes["Type"].Value == "IDL2310" || tmpxn.Attributes["Type"].Value == "IDL2330")
                                            {
                                                childNode1 = new TreeNode();
                                                childNode1.Text = "B" + tmpxn.Attributes["Base"].InnerText + "." + tmpxn1.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn1.Attributes["Address"].InnerText + ")";
                                                // The Tag is the bare tag name, without the "B"
                                                // prefix shown in the text, so the label written on
                                                // double-click holds only the tag name after the
                                                // driver.
                                                childNode1.Tag = tmpxn1.Attributes["Name"].InnerText;

                                                if (textBox1.Text != "")
                                                {
                                                    if (childNode1.Text.Contains(textBox1.Text))
                                                    {
                                                        selectedNode.Nodes.Add(childNode1);
                                                    }
                                                }
                                                else
                                                {
                                                    selectedNode.Nodes.Add(childNode1);
                                                }
                                            }



                                        }
                                    }

                                }
                            }
                            else if (tmpTargetType == "AMS-MDL1000")
                            {
                                foreach (XmlNode tmpxn in doc.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                                    {
                                        if (tmpxn1.Name == "Tag")
                                        {
                                            // A third list of accepted slot types. The label and
                                            // the Tag are built exactly as in the previous branch.
                                            if (tmpxn.Attributes["Type"].Value == "MDL1310" || tmpxn.Attributes["Type"].Value == "MDL1330" || tmpxn.Attributes["Type"].Value == "MDL1510" || tmpxn.Attributes["Type"].Value == "MDL1520" || tmpxn.Attributes["Type"].Value == "MDL1521")
                                            {
                                                childNode1 = new TreeNode();
                                                childNode1.Text = "B" + tmpxn.Attributes["Base"].InnerText + "." + tmpxn1.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn1.Attributes["Address"].InnerText + ")";
                                                childNode1.Tag = tmpxn1.Attributes["Name"].InnerText;

                                                if (textBox1.Text != "")
                                                {
                                                    if (childNode1.Text.Contains(textBox1.Text))
                                                    {
                                                        selectedNode.Nodes.Add(childNode1);
                                                    }
                                                }
                                                else
                                                {
                                                    selectedNode.Nodes.Add(childNode1);
                                                }
                                            }



                                        }
                                    }

                                }
                            }
                            else if (tmpTargetType == "MRT")
                            {
                                foreach (XmlNode tmpxn in doc.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                                    {
                                        if (tmpxn1.Name == "Tag")
                                        {
                                            // There is no slot-type check in this branch: every
                                            // Tag child of every Slot is listed, with the Base
                                            // prefix in the text only.
                                            childNode1 = new TreeNode();
                                            childNode1.Text = "B" + tmpxn.Attributes["Base"].InnerText + "." + tmpxn1.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn1.Attributes["Address"].InnerText + ")";
                                            childNode1.Tag = tmpxn1.Attributes["Name"].InnerText;

                                            if (textBox1.Text != "")
                                            {
                                                if (childNode1.Text.Contains(textBox1.Text))
                                                {
                                                    selectedNode.Nodes.Add(childNode1);
                                                }
                                            }
                                            else
                                            {
                                                selectedNode.Nodes.Add(childNode1);
                                            }


                                        }
                                    }

                                }
                            }
                            else if (tmpTargetType == "AMS-RTU4000-RTU")
                            {
                                foreach (XmlNode tmpxn in doc.GetElementsByTagName("Slot"))
                                {
                                    foreach (XmlNode tmpxn1 in tmpxn.ChildNodes)
                                    {
                                        if (tmpxn1.Name == "Tag")
                                        {
                                            childNode1 = new TreeNode();
                                            // Example: slot ID "R1", Type "AI", tag Name "T1" and
                                            // Address "3" give the text "R1.T1 (AI_3)" and the Tag
                                            // "T1". The prefix is the ID attribute, with no letter
                                            // added.
                                            childNode1.Text = tmpxn.Attributes["ID"].InnerText + "." + tmpxn1.Attributes["Name"].InnerText + " (" + tmpxn.Attributes["Type"].InnerText + "_" + tmpxn1.Attributes["Address"].InnerText + ")";
                                            childNode1.Tag = tmpxn1.Attributes["Name"].InnerText;

                                            if (textBox1.Text != "")
                                            {
                                                if (childNode1.Text.Contains(textBox1.Text))
                                                {
                                                    selectedNode.Nodes.Add(childNode1);
                                                }
                                            }
                                            else
                                            {
                                                selectedNode.Nodes.Add(childNode1);
                                            }


                                        }
                                    }

                                }
                            }
                        }
                        // Runs after whichever branch was taken, including one that added nothing.
                        // Unlike the other cases, the encrypting instance here is named ss rather
                        // than ss1.
                        if (pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                        {
                            Security_Class ss = new Security_Class();
                            ss.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                        }
                        break;
                }

            }
            catch (System.Exception ex)
            {
                // Encrypts again only when a case had already chosen a file. An exception before
                // that point, such as a failed Tag cast, leaves tmpFileName empty and skips the
                // call.
                if (tmpFileName != "" && pbsSecurityEditor.SecurityAPI.IsSecurityEnable())
                {
                    Security_Class ss = new Security_Class();
                    ss.encrypt_File(tmpFileName, pbsSecurityEditor.SecurityAPI.pbsGetKey());
                }
                // Only the message text is shown. The children added before the failure stay under
                // the root.
                MessageBox.Show(ex.Message);
            }


        }



        #endregion
        /// <summary>
        /// Assigns the selected signal to the edited object. The three checks limit this to nodes
        /// that have a parent: roots have none, so double-clicking a driver only expands or
        /// collapses it. Example: root "Drv1" and a child whose Tag is "B1.Speed" set the bottom
        /// label to "Drv1:B1.Speed" and the top label to "DRV".
        /// </summary>
        private void SignalTree_DoubleClick(object sender, EventArgs e)
        {
            if ((SignalTree.Nodes.Count > 0) && (SignalTree.SelectedNode != null) && (SignalTree.SelectedNode.Parent != null))
            {
                // Excludes the "*" placeholder, which is a root's child until that root is first
                // expanded.
                if (SignalTree.SelectedNode.Text != "*")
                {
                    // Uses the node's Tag rather than its text, so the details in parentheses
                    // never reach the label. The parent's text is the driver name taken from the
                    // configuration file.
                    _InputObj.BottomLabel.Text = SignalTree.SelectedNode.Parent.Text + ":" + SignalTree.SelectedNode.Tag;
                    _InputObj.TopLabel.Text = "DRV";
                }
               
            }
            

        }



        #region UserProject Event 

        /// <summary>
        /// Wired to AfterSelect by the designer, but its body is empty: selecting a node changes
        /// nothing, and a double-click is what assigns a signal.
        /// </summary>
        private void SignalTree_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        #endregion

        #region Code to dispose the form if it is the last form referring to the class
        //
        // Clean up any resources being used.
        //
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit dispose. When disposing is
            // false, the call goes straight to the base.
            if( disposing )
            {
                // InitializeComponent never assigns components, so this check is what keeps the
                // call from running on null.
                if (components != null) 
				{
				    components.Dispose();
				}
            }
            base.Dispose( disposing );
        }
        #endregion

#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.splitContainer1.Size = new System.Drawing.Size(318, 415);
            this.splitContainer1.SplitterDistance = 61;
            this.splitContainer1.TabIndex = 0;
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
            this.textBox1.Size = new System.Drawing.Size(221, 20);
            this.textBox1.TabIndex = 2;
            // 
            // SignalTree
            // 
            this.SignalTree.BackColor = System.Drawing.SystemColors.Info;
            this.SignalTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignalTree.Location = new System.Drawing.Point(0, 0);
            this.SignalTree.Name = "SignalTree";
            this.SignalTree.Size = new System.Drawing.Size(318, 350);
            this.SignalTree.TabIndex = 2;
            this.SignalTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SignalTree_AfterSelect);
            this.SignalTree.DoubleClick += new System.EventHandler(this.SignalTree_DoubleClick);
            // 
            // FrmInputDrv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 415);
            this.Controls.Add(this.splitContainer1);
            this.Name = "FrmInputDrv";
            this.Text = "Driver Input signals";
            this.Load += new System.EventHandler(this.FrmInputDrv_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The top panel holds the filter label and text box; the bottom panel holds the signal
        /// tree.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Roots are drivers, each with a DrvTagStruct in its Tag. Children are signals whose Tag
        /// is the string written on double-click.
        /// </summary>
        private System.Windows.Forms.TreeView SignalTree;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The filter text read by GroupExpanded each time a root is expanded.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;

        /// <summary>
        /// Designer container checked in Dispose; the shown designer code leaves it null.
        /// </summary>
        private System.ComponentModel.IContainer components;
    }
}
