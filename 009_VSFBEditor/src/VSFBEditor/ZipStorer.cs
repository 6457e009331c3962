// Stands in for the public single-file ZipStorer class: the members FrmCompile.ZipProject calls,
// over System.IO.Compression's ZipArchive (which keeps no comments).
using System.IO;
using System.IO.Compression;

namespace VSFBEditor
{
    public class ZipStorer
    {
        public enum Compression { Store, Deflate }

        private ZipArchive _Archive;

        public static ZipStorer Create(string pFilename, string pComment)
        {
            ZipStorer zip = new ZipStorer();
            zip._Archive = new ZipArchive(new FileStream(pFilename, FileMode.Create), ZipArchiveMode.Create);
            return zip;
        }

        /// <summary>
        /// Adds a file under the given name; "\dir\file" is stored as "dir/file".
        /// </summary>
        public void AddFile(Compression pMethod, string pPathname, string pFilenameInZip, string pComment)
        {
            ZipArchiveEntry entry = _Archive.CreateEntry(pFilenameInZip.Replace('\\', '/').TrimStart('/'),
                pMethod == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
            using (Stream dst = entry.Open())
            using (FileStream src = File.OpenRead(pPathname))
                src.CopyTo(dst);
        }

        public void Close()
        {
            _Archive.Dispose();
        }
    }
}
