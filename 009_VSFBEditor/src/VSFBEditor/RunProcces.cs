using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace VSFBEditor
{
    /// <summary>
    /// Starts the outside programs that edit a driver's files.
    /// </summary>
    public static class RunProcces
    {
        /// <summary>
        /// Starts pExeName from the folder pDir with pArgs and does not wait for it. When it
        /// cannot start, a message names the program and its arguments; the result is false.
        /// </summary>
        public static bool ExecuteProgram(string pDir, string pExeName, string pArgs)
        {
            ProcessStartInfo Info = new ProcessStartInfo(pDir + "\\" + pExeName, pArgs);
            Info.WorkingDirectory = pDir;
            Info.UseShellExecute = false;
            try
            {
                Process.Start(Info);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot start " + Info.FileName + " " + pArgs + "\n" + ex.Message, "Driver Editor");
                return false;
            }
        }
    }
}
