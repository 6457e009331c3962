namespace VSFBEditor {
  using System;
  using System.Drawing;
  using System.Drawing.Printing;
  using System.Windows.Forms;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Sequential layout keeps fields in declared order so the struct matches the native layout
  /// passed to the rich edit control.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  internal struct CHARRANGE {
    public int cpMin;         //First character of range (0 for start of doc)
    public int cpMax;           //Last character of range (-1 for end of doc)
  }

  /// <summary>
  /// Field order and types must match the native FORMATRANGE layout; reordering breaks printing.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  internal struct FORMATRANGE {
    public IntPtr hdc;            //Actual DC to draw on
    public IntPtr hdcTarget;          //Target DC for determining text formatting
    public RECT rc;  //Region of the DC to draw to (in twips)
    public RECT rcPage;  //Region of the whole DC (page size) (in twips)
    public CHARRANGE chrg;  //Range of text to draw (see earlier declaration)
  }

  /// <summary>
  /// An enum for telnet verbs
  /// </summary>
  internal enum Verbs {
    /// <summary>
    /// Values are the fixed telnet protocol byte codes; IAC precedes every command.
    /// </summary>
    WILL = 251,
    WONT = 252,
    DO = 253,
    DONT = 254,
    IAC = 255
  }

  /// <summary>
  /// An enum for telnet options
  /// </summary>
  internal enum Options {
    /// <summary>
    /// Suppress-go-ahead option code.
    /// </summary>
    SGA = 3
  }

  [StructLayout(LayoutKind.Sequential)]
  internal struct RECT {
    public int left;
    public int top;
    public int right;
    public int bottom;
  }
}
