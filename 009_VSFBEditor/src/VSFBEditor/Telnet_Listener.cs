using System.Text; //Encoding
using System.Net.Sockets; //TcpClient
using System.Threading; //Thread and Timer
using System.Windows.Forms;
using BelmeRex;

namespace VSFBEditor {
  /// <summary>
  /// Callers receive only the event arguments, with no sender.
  /// </summary>
  public delegate void ForceReadEventHandler(ForceReadEventArgs e);  
}
