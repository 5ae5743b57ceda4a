/*
 * Checks settings persistence. A config XML is written next to the test binaries, and its path is
 * stored with WritetoRegistry and read back through GetConfigFilePath. ReadEPGConfigFile then
 * copies the ChannelLineup attributes into GarneliaSession's static fields. Both tests write the
 * same file name, so whichever runs second overwrites the other's content.
 */
using System;
using System.IO;
using Xunit;

namespace SolnoLin.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ReadEPGConfigFile_FillsSessionFromTheFileNamedInTheRegistry()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SettingsTest.xml");
            // Each attribute holds a distinct value, so a swapped mapping makes an assertion fail.
            // CATEGORY3 is expected in DeviceType.
            File.WriteAllText(path, "<EPGUIConfig><ChannelLineup COUNTRY=\"us\" CITY=\"Springfield\" ZIPCODE=\"10001\" CATEGORY1=\"Cable\" HEADENDID=\"HE100\" CATEGORY3=\"Y\" DATETIME=\"2026-01-01 06:00:00\" INTERVAL=\"60\" PATH=\"/tmp\" /></EPGUIConfig>");

            SolnoLin.WritetoRegistry(path);
            Assert.Equal(path, SolnoLin.GetConfigFilePath);

            SolnoLin.ReadEPGConfigFile();
            Assert.Equal("us", GarneliaSession.Country);
            Assert.Equal("Springfield", GarneliaSession.City);
            Assert.Equal("10001", GarneliaSession.ZipCode);
            Assert.Equal("Cable", GarneliaSession.Category1);
            Assert.Equal("HE100", GarneliaSession.HeadEndId);
            Assert.Equal("Y", GarneliaSession.DeviceType);
            Assert.Equal("2026-01-01 06:00:00", GarneliaSession.StartTime);
            Assert.Equal("60", GarneliaSession.UpdateInterval);
            Assert.Equal("/tmp", GarneliaSession.FileLocationPath);
        }

        [Fact]
        public void WritetoRegistry_KeepsTheOldPathWhenTheFileIsMissing()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SettingsTest.xml");
            File.WriteAllText(path, "<EPGUIConfig />");
            SolnoLin.WritetoRegistry(path);

            // Storing the path of a file that does not exist must be ignored, leaving the path
            // stored just before it in place.
            SolnoLin.WritetoRegistry(path + ".missing");
            Assert.Equal(path, SolnoLin.GetConfigFilePath);
        }
    }
}
