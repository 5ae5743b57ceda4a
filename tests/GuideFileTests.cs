/*
 * Checks the path of guide data from the service into SolnoLin's static lists and on into the
 * temporary and final EPG XML files. LoadLineup signs in through StandIn and sets the
 * GarneliaSession fields for country, headend, device type "Y" and output folder. It then removes
 * the manual-update marker and calls CallJSONChannelParser. The tests save the guide and read it
 * back into channel_lineup with XmlSerializer. Each test begins with LoadLineup, which resets the
 * shared static state, so the tests do not depend on the order they run in.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace SolnoLin.Tests
{
    public class GuideFileTests
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Signs in to the stand-in and loads a headend's channels and today's programmes (HE100 unless named).
        /// </summary>
        public static ServerAccess LoadLineup(string country = "us", string headEndId = "HE100")
        {
            ServerAccess access = StandIn.SignedIn();
            GarneliaSession.Country = country;
            GarneliaSession.HeadEndId = headEndId;
            GarneliaSession.DeviceType = "Y";
            // The final guide goes to this subfolder, while the temporary guide, the downloaded
            // zip and today's JSON file stay in the base folder, as the later asserts show.
            GarneliaSession.FileLocationPath = Path.Combine(Folder, "guide-out");
            Directory.CreateDirectory(GarneliaSession.FileLocationPath);
            // The marker is deleted because, while it exists, SaveEPGXmlFile keeps edited tuning
            // from the guide on disk (see ManualEditTests), which would break the expected values
            // here.
            File.Delete(Path.Combine(Folder, Constants.MANUAL_UPDATE));
            access.CallJSONChannelParser();
            return access;
        }

        public static channel_lineup ReadLineup(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                return (channel_lineup)new XmlSerializer(typeof(channel_lineup)).Deserialize(stream);
        }

        [Fact]
        public void CallJSONChannelParser_LoadsTheGalleryAndTodaysProgrammes()
        {
            LoadLineup();

            // The gallery holds one list per channel, and each assert reads its first element; the
            // channels keep the service's order S101 to S104.
            Assert.Equal(new[] { "S101", "S102", "S103", "S104" }, JSonParserCollection.list_GalleryInfo.Select(l => l[0].source));
            GalleryInfo seven = JSonParserCollection.list_GalleryInfo[1][0];
            Assert.Equal("Seven Movies", seven.name);
            // S102's number is "0" while its major and minor are 7 and 2, which is the case the
            // number fallback in the next test covers.
            Assert.Equal("0", seven.number);
            Assert.Equal("7", seven.major);
            Assert.Equal("2", seven.minor);

            Assert.Equal(4, JSonParserCollection.list_ProgramInfo.Count);
            ProgramInfo[] five = JSonParserCollection.list_ProgramInfo[0].ToArray();
            Assert.Equal(new[] { "P1011", "P1012" }, five.Select(p => p.ProgramID));
            Assert.Equal("Morning News", five[0].title);
            Assert.Equal("60", five[0].duration);
            Assert.Equal("5", five[0].number);
            // starttime is a string of whole seconds since 1970-01-01; the expected value is the
            // plain difference of two DateTimes, so no time-zone shift enters it.
            long seconds = (long)(new DateTime(2026, 12, 13, 6, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
            Assert.Equal(seconds.ToString(), five[0].starttime);
        }

        [Fact]
        public void SaveEPGXmlFile_WritesTheTempAndFinalGuideWithNumberFallbacks()
        {
            LoadLineup().SaveEPGXmlFile();

            channel_lineup temp = ReadLineup(Path.Combine(Folder, Constants.TEMP_EPG_XML_FILENAME));
            // The temporary file keeps all four channels, including S104, which the final file
            // drops.
            Assert.Equal(new[] { "S101", "S102", "S103", "S104" }, temp.RoomType[0].Channel.Select(c => c.id));

            // S104 has neither number nor major and is left out of the final file.
            channel_lineup final = ReadLineup(Path.Combine(GarneliaSession.FileLocationPath, Constants.EPG_XML_FILENAME));
            channel[] channels = final.RoomType[0].Channel.ToArray();
            Assert.Equal(new[] { "S101", "S102", "S103" }, channels.Select(c => c.id));
            // S101 and S103 keep their numbers, and S102, whose number is "0", gets its major and
            // minor joined as "7-2".
            Assert.Equal(new[] { "5", "7-2", "9" }, channels.Select(c => c.channel_number));
            Assert.Equal(new[] { "5", "7", "9" }, channels.Select(c => c.qam_major));
            Assert.Equal(new[] { "5", "7", "9" }, channels.Select(c => c.frequency));
            Assert.Equal("64QAM", channels[0].modulation);
            Assert.Equal(new[] { "Morning News", "Weather" }, final.Program_data[0].Channel1[0].Program.Select(p => p.title));
            // With no marker present before the save, SaveEPGXmlFile does not leave one behind.
            Assert.False(File.Exists(Path.Combine(Folder, Constants.MANUAL_UPDATE)));
        }

        [Fact]
        public void SaveEPGXmlFile_WritesAChannelWithNoProgrammesTodayBesideTheOthers()
        {
            // S302 is off air today: its list in today's file is empty.
            LoadLineup("ca", "HE300").SaveEPGXmlFile();

            // The temporary and the final file must agree on channels and programmes for this
            // headend.
            foreach (string path in new[] { Path.Combine(Folder, Constants.TEMP_EPG_XML_FILENAME), Path.Combine(GarneliaSession.FileLocationPath, Constants.EPG_XML_FILENAME) })
            {
                channel_lineup lineup = ReadLineup(path);
                Assert.Equal(new[] { "S301", "S302" }, lineup.RoomType[0].Channel.Select(c => c.id));
                Assert.Equal(new[] { "S301", "S302" }, lineup.Program_data[0].Channel1.Select(c => c.id));
                Assert.Equal(new[] { "Hockey Night" }, lineup.Program_data[0].Channel1[0].Program.Select(p => p.title));
                // A channel with an empty programme list is still written, with no program
                // elements, instead of being dropped.
                Assert.Empty(lineup.Program_data[0].Channel1[1].Program);
            }
        }

        [Fact]
        public void GetLaunchEPGData_LoadsTheListsBackFromTheTempGuide()
        {
            ServerAccess access = LoadLineup();
            access.SaveTempEPGXmlFile();
            string settings = Path.Combine(Folder, "LaunchTest.xml");
            // The settings name only the output folder; after WritetoRegistry, GetLaunchEPGData
            // takes FileLocationPath from this PATH attribute.
            File.WriteAllText(settings, "<EPGUIConfig><ChannelLineup PATH=\"" + GarneliaSession.FileLocationPath + "\" /></EPGUIConfig>");
            SolnoLin.WritetoRegistry(settings);
            // The lists are nulled so that the asserts below can pass only if GetLaunchEPGData
            // refills them from the temporary guide.
            JSonParserCollection.list_GalleryInfo = null;
            JSonParserCollection.list_ProgramInfo = null;

            SolnoLin.GetLaunchEPGData();
            Assert.Equal(new[] { "S101", "S102", "S103", "S104" }, access.GetGalleryCollection().Select(l => l[0].source));
            Assert.Equal("Seven Movies", access.GetGalleryCollection()[1][0].name);
            Assert.Equal(new[] { "P1011", "P1012" }, JSonParserCollection.list_ProgramInfo[0].Select(p => p.ProgramID));
            Assert.NotNull(GarneliaSession.FileLocationPath);

            // Without the temporary guide file, GetLaunchEPGData leaves FileLocationPath null.
            File.Delete(Path.Combine(Folder, Constants.TEMP_EPG_XML_FILENAME));
            SolnoLin.GetLaunchEPGData();
            Assert.Null(GarneliaSession.FileLocationPath);
        }

        [Fact]
        public void JsonHousekeeping_KeepsTheJsonFilesThroughHideAndUnhideAndDeletesThemAll()
        {
            ServerAccess access = LoadLineup();
            string today = Path.Combine(Folder, "today_HE100.json");

            access.UnHideJSONFile();
            // After UnHideJSONFile the Hidden attribute bit is clear, and masking with Hidden
            // gives zero.
            Assert.Equal((FileAttributes)0, File.GetAttributes(today) & FileAttributes.Hidden);
            Assert.True(File.Exists(today));
            access.HideJSONFile();
            Assert.True(File.Exists(today));

            access.DeleteJSONFile();
            // DeleteJSONFile removes every *.json file in the base folder but keeps the downloaded
            // HE100.zip.
            Assert.Empty(Directory.GetFiles(Folder, "*.json"));
            Assert.True(File.Exists(Path.Combine(Folder, "HE100.zip")));
        }
    }
}
