/*
 * Checks that ServerAccess.Decompress extracts every entry of a zip into the folder that holds the
 * zip, writing over a file that already has the same name.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace SolnoLin.Tests
{
    public class DecompressTests
    {
        [Fact]
        public void Decompress_ExtractsEveryEntryBesideTheZip()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "decompress");
            Directory.CreateDirectory(folder);
            string zipPath = Path.Combine(folder, "programs.zip");
            // The old zip is removed first because ZipFile.Open in Create mode throws when the
            // file already exists, for example from an earlier run.
            File.Delete(zipPath);
            // first.json starts with the text "old", so the first assert passes only if extraction
            // writes over the existing file.
            File.WriteAllText(Path.Combine(folder, "first.json"), "old");
            using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                foreach (string name in new[] { "first.json", "second.json" })
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write("{\"name\":\"" + name + "\"}");
            }

            StandIn.Start();
            new ServerAccess().Decompress(new FileInfo(zipPath));

            Assert.Equal("{\"name\":\"first.json\"}", File.ReadAllText(Path.Combine(folder, "first.json")));
            Assert.Equal("{\"name\":\"second.json\"}", File.ReadAllText(Path.Combine(folder, "second.json")));
        }
    }
}
