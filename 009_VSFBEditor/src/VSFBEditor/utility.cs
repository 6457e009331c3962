/*
 * Static helpers: RTUOnline reports whether a host answers a single ping, and GetFileName and
 * GetFilePath build path strings from a file name using a backslash separator.
 */
using Renci.SshNet;
using System;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace VSFBEditor
{
    class utility
    {
        public static bool RTUOnline(string pIP)
        {
            bool bOnline = false;
            try
            {
                Ping pingSender = new Ping();
                // A string that is not a valid IP address makes Parse throw. That case and any
                // ping exception show a message box and return false, while a reply other than
                // Success returns false with no message.
                PingReply reply = pingSender.Send(System.Net.IPAddress.Parse(pIP));
                if (reply.Status == IPStatus.Success)
                {
                    bOnline = true;
                }
                else
                {
                    bOnline = false;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("RTUOnline Error =>  " + ex.Message + "==> " + pIP);
                bOnline = false;
            }
            return bOnline;
        }

        public static string GetFileName(string pFileName)
        {
            return System.IO.Path.GetDirectoryName(pFileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(pFileName);
        }

        public static string GetFilePath(string pFileName)
        {
            return System.IO.Path.GetDirectoryName(pFileName) + "\\";
        }



    }
}
