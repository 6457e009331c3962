using System.Collections.Generic;

namespace VSFBEditor
{
    /// <summary>
    /// One block of the program being compiled, with the POU it comes from ("MainPOU" for the
    /// main diagram, else the .pou file name).
    /// </summary>
    public class FBListCls
    {
        private InfoNode8 _FbObj;
        public InfoNode8 FbObj { get { return _FbObj; } set { _FbObj = value; } }
        private FBAssmCls _FbAss;
        public FBAssmCls FbAss { get { return _FbAss; } set { _FbAss = value; } }
        private string _POUName = "";
        public string POUName { get { return _POUName; } set { _POUName = value; } }
    }

    /// <summary>
    /// The compile gives every block one; it holds nothing yet.
    /// </summary>
    public class FBAssmCls
    {
    }

    /// <summary>
    /// Orders the blocks to compile by their execution order, ExeSeq.
    /// </summary>
    public class FBSortCls : IComparer<FBListCls>
    {
        public int Compare(FBListCls x, FBListCls y)
        {
            return x.FbObj.ExeSeq.CompareTo(y.FbObj.ExeSeq);
        }
    }

    /// <summary>
    /// A link that joins two blocks directly, named in the compiled file by its PartID.
    /// </summary>
    public class InterlockListCls
    {
        private GraphLink _InterlockLink;
        public GraphLink InterlockLink { get { return _InterlockLink; } set { _InterlockLink = value; } }
    }
}
