// Stand-in for the QWhale SyntaxEdit control (not the real library): a multi-line text box whose
// LoadFile and SaveFile read and write plain text.
using System.IO;
using System.Windows.Forms;

namespace QWhale.Editor
{
    public class SyntaxEdit : TextBox
    {
        public SyntaxEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
        }

        public void LoadFile(string fileName)
        {
            Text = File.ReadAllText(fileName);
        }

        public void SaveFile(string fileName)
        {
            File.WriteAllText(fileName, Text);
        }
    }
}
