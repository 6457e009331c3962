using System.IO;
using Renci.SshNet;

namespace VSFBEditor
{
    /// <summary>
    /// Uploads a file over a connected SFTP session.
    /// </summary>
    public static class SendFileToServer
    {
        /// <summary>
        /// Writes pLocalPath as pRemoteName into the session's current folder (callers change to
        /// it first), over any file of that name. The session stays open.
        /// </summary>
        public static void Send(SftpClient pClient, string pLocalPath, string pRemoteName)
        {
            using (FileStream Src = File.OpenRead(pLocalPath))
                pClient.UploadFile(Src, pRemoteName, true);
        }
    }
}
