/*
 * Checks how a manual edit of channel tuning survives later guide updates. SaveManualOperation
 * writes the edited rows into the final guide and creates the MANUAL_UPDATE marker. While the
 * marker exists, SaveEPGXmlFile keeps the edited channel data but takes programmes from
 * JSonParserCollection. UpdateGalleryInfoList then removes the marker and writes the guide again
 * from the gallery data. Both tests start from GuideFileTests.LoadLineup and so share its static
 * state and output folder.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace SolnoLin.Tests
{
    public class ManualEditTests
    {
        /// <summary>
        /// The gallery rows as the UI hands them, with the modulation edited.
        /// </summary>
        private static ObservableCollection<ChannelInfo> EditedRows()
        {
            // One ChannelInfo is built from the first entry of each gallery channel, with the
            // modulation set to "256QAM" so that edited rows can be told apart from the gallery's
            // "64QAM".
            return new ObservableCollection<ChannelInfo>(JSonParserCollection.list_GalleryInfo.Select(l => new ChannelInfo
            {
                source = l[0].source, number = int.Parse(l[0].number), channelName = l[0].name, alias = l[0].alias,
                majorNumber = int.Parse(l[0].major), minorNumber = int.Parse(l[0].minor), ptcNumber = int.Parse(l[0].ptc),
                modulation = "256QAM"
            }));
        }

        [Fact]
        public void ManualEdit_KeepsTheEditedTuningAndTakesNewProgrammesUntilUpdateGalleryInfoList()
        {
            ServerAccess access = GuideFileTests.LoadLineup();
            access.SaveEPGXmlFile();
            string guide = Path.Combine(GarneliaSession.FileLocationPath, Constants.EPG_XML_FILENAME);
            string marker = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, Constants.MANUAL_UPDATE);

            access.SaveManualOperation(EditedRows());
            Assert.True(File.Exists(marker));
            // Index 1 is S102, whose channel number stays "7-2" after the edit while its
            // modulation takes the edited value.
            channel seven = GuideFileTests.ReadLineup(guide).RoomType[0].Channel[1];
            Assert.Equal("7-2", seven.channel_number);
            Assert.Equal("256QAM", seven.modulation);

            // The next update brings other programmes.
            JSonParserCollection.list_ProgramInfo[0][0].ProgramID = "P1019";
            JSonParserCollection.list_ProgramInfo[0][0].title = "Evening News";
            access.SaveEPGXmlFile();

            channel_lineup merged = GuideFileTests.ReadLineup(guide);
            // With the marker present, every channel keeps the edited modulation while the
            // programme titles and id follow the changed list.
            Assert.All(merged.RoomType[0].Channel, c => Assert.Equal("256QAM", c.modulation));
            Assert.Equal(new[] { "Evening News", "Weather" }, merged.Program_data[0].Channel1[0].Program.Select(p => p.title));
            Assert.Equal("P1019", merged.Program_data[0].Channel1[0].Program[0].id);

            access.UpdateGalleryInfoList();
            Assert.False(File.Exists(marker));
            channel_lineup fresh = GuideFileTests.ReadLineup(guide);
            // Once the marker is gone, the tuning comes back to the gallery's 64QAM and the
            // changed programme remains.
            Assert.All(fresh.RoomType[0].Channel, c => Assert.Equal("64QAM", c.modulation));
            Assert.Equal("Evening News", fresh.Program_data[0].Channel1[0].Program[0].title);
        }

        [Fact]
        public void SaveEPGXmlFile_MergesAGuideWhoseProgrammeDataLacksAChannel()
        {
            ServerAccess access = GuideFileTests.LoadLineup();
            access.SaveEPGXmlFile();
            access.SaveManualOperation(EditedRows());
            string guide = Path.Combine(GarneliaSession.FileLocationPath, Constants.EPG_XML_FILENAME);
            channel_lineup edited = GuideFileTests.ReadLineup(guide);
            // S102's entry is removed from the guide's programme data on disk; after the merge the
            // programme data lists only S101 and S103, so the merge follows the channels present
            // in that file.
            edited.Program_data[0].Channel1.RemoveAt(1);
            using (StreamWriter writer = new StreamWriter(guide))
                new XmlSerializer(typeof(channel_lineup)).Serialize(writer, edited);

            JSonParserCollection.list_ProgramInfo[0][0].title = "Evening News";
            access.SaveEPGXmlFile();

            channel_lineup merged = GuideFileTests.ReadLineup(guide);
            Assert.Equal(new[] { "S101", "S103" }, merged.Program_data[0].Channel1.Select(c => c.id));
            Assert.Equal("Evening News", merged.Program_data[0].Channel1[0].Program[0].title);
            Assert.All(merged.RoomType[0].Channel, c => Assert.Equal("256QAM", c.modulation));
        }
    }
}
