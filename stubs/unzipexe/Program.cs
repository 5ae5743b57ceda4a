// Stand-in for the outside tool unzipexe.exe that ServerAccess.DownloadData starts, with no
// arguments, in the library's folder: it extracts every *.zip file in the current directory into
// that directory, replacing files of the same name.
using System.IO;
using System.IO.Compression;

namespace unzipexe
{
    public static class Program
    {
        public static void Main()
        {
            foreach (string zipFile in Directory.GetFiles(Directory.GetCurrentDirectory(), "*.zip"))
            {
                using (ZipArchive archive = ZipFile.OpenRead(zipFile))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                        entry.ExtractToFile(Path.Combine(Path.GetDirectoryName(zipFile), entry.FullName), true);
                }
            }
        }
    }
}
