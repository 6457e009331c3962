/*
 * Maps each GoComment to a Comment XML element and back, storing its position as xy and its text
 * as text. On reading, a missing text becomes an empty string and a missing xy places the comment
 * at (110, 110).
 */
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace VSFBEditor
{
    public class TransformComment : GoXmlTransformer
    {
        public TransformComment()
        {
            TransformerType = typeof(GoComment);
            ElementName = "Comment";
        }

        public override void GenerateAttributes(object obj)
        {
            base.GenerateAttributes(obj);
            GoComment comment = (GoComment)obj;
            WriteAttrVal("xy", comment.Position);
            WriteAttrVal("text", comment.Text);
        }

        public override void ConsumeAttributes(object obj)
        {
            base.ConsumeAttributes(obj);
            GoComment comment = (GoComment)obj;
            comment.Text = StringAttr("text", "");
            comment.Position = PointFAttr("xy", new PointF(110, 110));
        }

    }
}
