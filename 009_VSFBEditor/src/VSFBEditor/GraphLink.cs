using System;
using System.Windows.Forms;
using Northwoods.Go;

namespace VSFBEditor
{

    /// <summary>
    /// Orthogonal link with a middle text label. It is marked Serializable so it can be copied.
    /// </summary>
    [Serializable()]
    public class GraphLink : GoLabeledLink
    {

        public GraphLink()  // constructor
        {
            GoText txt = new GoText();
            txt.Alignment = GoObject.Middle;
            txt.Selectable = false;
            Orthogonal = true; // set the following properties to affect new instances of this class
            // Every instance carries a label object, and its text is cleared once the link enters
            // a document.
            MidLabel = (GoObject)txt;  
        }

        // Called when a link is copied from the Palette to a Diagram, so that a new label can be created.
        protected override void OnLayerChanged(GoLayer oldlayer, GoLayer newlayer, GoObject mainobj)
        {
            base.OnLayerChanged(oldlayer, newlayer, mainobj);
            // Only the first placement into a document layer clears the text. Later moves between
            // layers keep it.
            if (oldlayer == null && newlayer != null && newlayer.IsInDocument)
            {
                GoText txt = MidLabel as GoText;
                if (txt != null)
                {
                    txt.Text = "";  // get rid of copy of "text" that is copied from the Palette
                }
            }
        }

        // For the custom context menu without Cut/Paste
        public override GoContextMenu GetContextMenu(GoView view)
        {
            // The menu offers only Properties, with no Cut, Copy or Paste entries.
            GoContextMenu contextMenu = new GoContextMenu(view);
            contextMenu.MenuItems.Add(new MenuItem("Properties", new EventHandler(Properties_Command)));
            return contextMenu;
        }
        public void Properties_Command(object sender, System.EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            // FindView gives null when the item does not belong to a view's context menu, and then
            // nothing is shown.
            if (view != null)
            {
                MainForm.App.ShowProperties(view, this);
            }
        }
    }
}
