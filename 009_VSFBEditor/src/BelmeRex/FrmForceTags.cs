/*
 * Shows one input signal's tag name and the value on its outgoing link, and turns the Lock, Force
 * and Release buttons into ForceReadEvent notifications. Setting Object fills both text boxes from
 * the signal. Each click finds the function block at the far end of the signal's first link. It
 * builds that block's instance id and finds which of its left ports the link enters, then raises
 * the event with the typed value and a command word. Activation starts a View transaction, while
 * deactivation and closing finish it. Closing also clears View, which in turn clears Object.
 */
using Northwoods.Go;
using System;
using System.Windows.Forms;
using VSFBEditor;

namespace BelmeRex
{
    public partial class FrmForceTags : Form
    {
        public GoView View
        {
            get { return myView; }
            set
            {
                // The setter stores `value as InputSignalCls`, so this leaves _InputObj null. Any
                // later button click then ends in the empty catch without raising the event.
                this.Object = null;
                myView = value;
            }
        }

        /// <summary>
        /// Raised by the three button handlers. If nothing is subscribed, Invoke fails and the
        /// handler's catch swallows it, so the click does nothing.
        /// </summary>
        public event ForceReadEventHandler ForceReadEvent; 

        // Whenever we activate this form we need to start a transaction.
        protected override void OnActivated(System.EventArgs evt)
        {
            if (this.View != null)
                this.View.StartTransaction();
            base.OnActivated(evt);
        }
        // Whenever we deactivate this form we need to end the transaction.
        protected override void OnDeactivate(System.EventArgs evt)
        {
            base.OnDeactivate(evt);
            if (this.View != null)
                this.View.FinishTransaction("InputSignal Form Changes");
        }
        // Also, whenever we close we need to end any unfinished transaction.
        // Null out the View property and our Object property, so we don't
        // try to start a transaction if we are reactivated.
        protected override void OnClosed(System.EventArgs evt)
        {
            base.OnClosed(evt);
            if (this.View != null)
                this.View.FinishTransaction("InputSignal Form Changes");
            View = null;
        }


        private GoView myView;

        /// <summary>
        /// Starts as a fresh, unlinked signal until a caller assigns Object.
        /// </summary>
        private InputSignalCls _InputObj = new InputSignalCls();
        public object Object
        {
            get { return _InputObj; }

            set
            {
                _InputObj = value as InputSignalCls;
                // Any value that is not an InputSignalCls leaves _InputObj null and the text boxes
                // unchanged.
                if (this.txtTagName != null && _InputObj != null)
                {
                    this.txtTagName.Text = _InputObj.BottomLabel.Text;

                    // The displayed value is the middle label of the first link leaving right port
                    // 0. This cast expects that link to be a GoLabeledLink whose MidLabel is a
                    // GoText.
                    GoText XL = (_InputObj.GetRightPort(0).Links.First as GoLabeledLink).MidLabel as GoText;
                    this.txtForceValue.Text = XL.Text;
                }
            }

        }

        public FrmForceTags()
        {
            InitializeComponent();
        }

        private void BtnLock_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = "";
                int FBLeftIndex = 0;
                string inst = "";
                // If the first link's target is not an InfoNode8, fb is null and no event is
                // raised.
                InfoNode8 fb = _InputObj.GetRightPort(0).Links.First.ToNode as InfoNode8;
                // Builds an id prefix from the document name by dropping its last four characters.
                // For example, "Line1.vsd" (length 9) gives Substring(0, 5) = "Line1" plus "_", so
                // "Line1_". ".xml" documents get no prefix.
                if (System.IO.Path.GetExtension(myView.Document.Name).ToLower() != ".xml")
                {
                    int l = myView.Document.Name.Length;
                    fileName = myView.Document.Name.Substring(0, l - 4) + "_";
                }
                else
                    fileName = "";

                if (fb != null)
                {

                    // An instance whose name equals its FB name is identified by prefix plus
                    // PartID, e.g. "Line1_42". Otherwise its own InstanceName is used.
                    if (fb.InstanceName == fb.FBName)
                        inst = fileName + fb.PartID.ToString();
                    else
                        inst = fb.InstanceName;

                    // Finds which left port of fb the signal's link enters. If none matches,
                    // FBLeftIndex stays 0.
                    for (int j = 0; j < fb.LeftPortsCount; j++)
                    {
                        if (fb.GetLeftPort(j).Links.First == _InputObj.GetRightPort(0).Links.First)
                        {
                            FBLeftIndex = j;
                            break;
                        }
                    }

                    // The Lock, Force and Release handlers build identical arguments and differ
                    // only in this command word.
                    ForceReadEventArgs E = new ForceReadEventArgs(inst, FBLeftIndex, this.txtForceValue.Text, "Lock", this.txtTagName.Text);
                    this.ForceReadEvent.Invoke(E);
                }
            }
            catch
            { }
        }

        private void BtnForce_Click(object sender, EventArgs e)
        {
            try
            {


                string fileName = "";
                int FBLeftIndex = 0;
                string inst = "";
                // Same lookup as BtnLock_Click, with the command "Force".
                InfoNode8 fb = _InputObj.GetRightPort(0).Links.First.ToNode as InfoNode8;

                if (System.IO.Path.GetExtension(myView.Document.Name).ToLower() != ".xml")
                {
                    int l = myView.Document.Name.Length;
                    fileName = myView.Document.Name.Substring(0, l - 4) + "_";
                }
                else
                    fileName = "";
                if (fb != null)
                {

                    if (fb.InstanceName == fb.FBName)
                        inst = fileName + fb.PartID.ToString();
                    else
                        inst = fb.InstanceName;

                    for (int j = 0; j < fb.LeftPortsCount; j++)
                    {
                        if (fb.GetLeftPort(j).Links.First == _InputObj.GetRightPort(0).Links.First)
                        {
                            FBLeftIndex = j;
                            break;
                        }
                    }

                    ForceReadEventArgs E = new ForceReadEventArgs(inst, FBLeftIndex, this.txtForceValue.Text, "Force", this.txtTagName.Text);
                    this.ForceReadEvent.Invoke(E);
                }
            }
            catch
            { }
        }

        private void btnRelease_Click(object sender, EventArgs e)
        {
            try
            {


                string fileName = "";
                int FBLeftIndex = 0;
                string inst = "";
                // Same lookup as BtnLock_Click, with the command "Release".
                InfoNode8 fb = _InputObj.GetRightPort(0).Links.First.ToNode as InfoNode8;

                if (System.IO.Path.GetExtension(myView.Document.Name).ToLower() != ".xml")
                {
                    int l = myView.Document.Name.Length;
                    fileName = myView.Document.Name.Substring(0, l - 4) + "_";
                }
                else
                    fileName = "";
                if (fb != null)
                {
                    if (fb.InstanceName == fb.FBName)
                        inst = fileName + fb.PartID.ToString();
                    else
                        inst = fb.InstanceName;

                    for (int j = 0; j < fb.LeftPortsCount; j++)
                    {
                        if (fb.GetLeftPort(j).Links.First == _InputObj.GetRightPort(0).Links.First)
                        {
                            FBLeftIndex = j;
                            break;
                        }
                    }

                    ForceReadEventArgs E = new ForceReadEventArgs(inst, FBLeftIndex, this.txtForceValue.Text, "Release", this.txtTagName.Text);
                    this.ForceReadEvent.Invoke(E);
                }
            }
            catch
            { }
        }
    }

    /// <summary>
    /// Payload for ForceReadEvent. It holds the block id, the left-port index the signal feeds, the
    /// text typed in txtForceValue, the command word and the tag name.
    /// </summary>
    public class ForceReadEventArgs : EventArgs
    {
        public string FBid;
        public int FBLeftIndex;
        public string ForcedValue;
        public string Cmd;
        public string TagName;
        public ForceReadEventArgs(string pFBid, int pFBLeftIndex, string pForcedValue, string pCmd, string pTagName)
        {
            FBid = pFBid;
            FBLeftIndex = pFBLeftIndex;
            ForcedValue = pForcedValue;
            Cmd = pCmd;
            TagName = pTagName;
        }
    }
}
