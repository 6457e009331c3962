using System.Drawing;
using Northwoods.Go;

namespace VSFBEditor
{
    /// <summary>
    /// The view of a GraphDoc. Links the user draws between ports are GraphLinks, the only link
    /// class the diagram files keep.
    /// </summary>
    public class GraphView : GoView
    {
        public GraphView()
        {
            NewLinkClass = typeof(GraphLink);
        }

        protected override GoDocument CreateDocument()
        {
            return new GraphDoc();
        }

        public GraphDoc Doc
        {
            get { return Document as GraphDoc; }
        }

        private Brush _PortHighlightBrush;
        public Brush PortHighlightBrush
        {
            get { return _PortHighlightBrush; }
            set { _PortHighlightBrush = value; }
        }
    }
}
