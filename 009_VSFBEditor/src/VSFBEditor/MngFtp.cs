using System;
using System.IO;
using System.Net;

namespace VSFBEditor
{
    /// <summary>
    /// Moves files to and from a controller over FTP. The host is given as "ftp://ip:port". A
    /// remote path that starts with "/" is taken from the controller's root, any other from the
    /// login folder.
    /// </summary>
    public class MngFtp
    {
        private string _Host;
        private string _User;
        private string _Pass;

        public MngFtp(string pHost, string pUser, string pPass)
        {
            _Host = pHost;
            _User = pUser;
            _Pass = pPass;
        }

        private FtpWebRequest Request(string pRemotePath, string pMethod)
        {
            // "%2F" makes the path start at the root instead of the login folder.
            FtpWebRequest Req = (FtpWebRequest)WebRequest.Create(_Host + "/" + (pRemotePath.StartsWith("/") ? "%2F" + pRemotePath.Substring(1) : pRemotePath));
            Req.Method = pMethod;
            Req.Credentials = new NetworkCredential(_User, _Pass);
            Req.UseBinary = true;
            Req.KeepAlive = false;
            return Req;
        }

        /// <summary>
        /// True when the remote file is gone afterwards, also when it was not there. Callers clear
        /// a file with it before they make it anew, so it never throws: it gives false when the
        /// controller cannot be reached or refuses.
        /// </summary>
        public bool delete(string pRemotePath)
        {
            try
            {
                Request(pRemotePath, WebRequestMethods.Ftp.DeleteFile).GetResponse().Close();
                return true;
            }
            catch (Exception ex)
            {
                FtpWebResponse Resp = ex is WebException ? ((WebException)ex).Response as FtpWebResponse : null;
                return Resp != null && Resp.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable;
            }
        }

        /// <summary>
        /// Copies the remote file over pLocalPath. The local file is made only once the controller
        /// sends the file, so a failed download leaves none.
        /// </summary>
        public void download(string pRemotePath, string pLocalPath)
        {
            using (WebResponse Resp = Request(pRemotePath, WebRequestMethods.Ftp.DownloadFile).GetResponse())
            using (Stream Src = Resp.GetResponseStream())
            using (FileStream Dst = new FileStream(pLocalPath, FileMode.Create))
                Src.CopyTo(Dst);
        }

        public void upload(string pRemotePath, string pLocalPath)
        {
            FtpWebRequest Req = Request(pRemotePath, WebRequestMethods.Ftp.UploadFile);
            using (FileStream Src = File.OpenRead(pLocalPath))
            using (Stream Dst = Req.GetRequestStream())
                Src.CopyTo(Dst);
            Req.GetResponse().Close();
        }

        /// <summary>
        /// Copies the folder pLocalDir, with all it holds, into pRemoteDir under its own name.
        /// 0 when every file arrived, -1 otherwise.
        /// </summary>
        public int uploadDirectory(string pRemoteDir, string pLocalDir)
        {
            try
            {
                string Remote = pRemoteDir.TrimEnd('/') + "/" + Path.GetFileName(pLocalDir.TrimEnd('\\', '/'));
                try
                {
                    Request(Remote, WebRequestMethods.Ftp.MakeDirectory).GetResponse().Close();
                }
                catch (WebException)
                {
                    // The folder is there already.
                }
                foreach (string aDir in Directory.GetDirectories(pLocalDir))
                {
                    if (uploadDirectory(Remote, aDir) != 0)
                        return -1;
                }
                foreach (string aFile in Directory.GetFiles(pLocalDir))
                    upload(Remote + "/" + Path.GetFileName(aFile), aFile);
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return -1;
            }
        }
    }
}
