// Stand-in for the Janus Windows Forms tab and button controls (not the real library): the members
// the editor uses, over the WinForms TabControl, TabPage and Button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    public enum TabVisualStyle { Standard, Office2003 }

    public class TabEventArgs : EventArgs
    {
        public TabEventArgs(UITabPage page) { Page = page; }
        public UITabPage Page { get; }
    }

    public class TabCancelEventArgs : TabEventArgs
    {
        public TabCancelEventArgs(UITabPage page) : base(page) { }
        public bool Cancel { get; set; }
    }

    public delegate void TabEventHandler(object sender, TabEventArgs e);
    public delegate void TabCancelEventHandler(object sender, TabCancelEventArgs e);

    public class UITabPage : TabPage
    {
        public string Key { get; set; }
    }

    /// <summary>A tab control whose pages can be closed from the tab's right-click menu.</summary>
    public class UITab : TabControl, ISupportInitialize
    {
        public bool ShowCloseButton { get; set; }
        public TabVisualStyle VisualStyle { get; set; }
        public event TabCancelEventHandler ClosingTab;
        public event TabEventHandler SelectedTabChanged;

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedTabChanged?.Invoke(this, new TabEventArgs(SelectedTab as UITabPage));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!ShowCloseButton || e.Button != MouseButtons.Right)
                return;
            for (int i = 0; i < TabCount; i++)
            {
                UITabPage page = TabPages[i] as UITabPage;
                if (page != null && GetTabRect(i).Contains(e.Location))
                {
                    ContextMenu menu = new ContextMenu();
                    menu.MenuItems.Add("Close", (s, a) => Close(page));
                    menu.Show(this, e.Location);
                }
            }
        }

        /// <summary>Asks ClosingTab and removes the page unless a handler cancels.</summary>
        public void Close(UITabPage page)
        {
            TabCancelEventArgs args = new TabCancelEventArgs(page);
            ClosingTab?.Invoke(this, args);
            if (args.Cancel)
                return;
            // Mono's TabControl throws when the selected last page is removed, so the page
            // before it is selected first.
            if (SelectedTab == page && TabPages.IndexOf(page) > 0)
                SelectedIndex = TabPages.IndexOf(page) - 1;
            TabPages.Remove(page);
        }
    }
}

namespace Janus.Windows.EditControls
{
    public class UIButton : Button { }
}
