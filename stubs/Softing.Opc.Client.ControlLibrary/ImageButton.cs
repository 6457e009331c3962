// Stand-in for Softing.Opc.Client.ControlLibrary's ImageButton, not the real library.
using System.Windows.Controls;

namespace Softing.Opc.Client.ControlLibrary
{
    public class ImageButton : Button
    {
    }
}
