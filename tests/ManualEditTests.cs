using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Xunit;

namespace SolnoLin.Tests
{
    public class ManualEditTests
    {
        [Fact]
        public void ManualEdit_KeepsTheEditedTuningAndTakesNewProgrammesUntilUpdateGalleryInfoList()
        {
            ServerAccess access = GuideFileTests.LoadLineup();
            access.SaveEPGXmlFile();
            string guide = Path.Combine(GarneliaSession.FileLocationPath, Constants.EPG_XML_FILENAME);
            string marker = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, Constants.MANUAL_UPDATE);

            // The rows as the UI hands them, with the modulation edited.
            var rows = new ObservableCollection<ChannelInfo>(JSonParserCollection.list_GalleryInfo.Select(l => new ChannelInfo
            {
                source = l[0].source, number = int.Parse(l[0].number), channelName = l[0].name, alias = l[0].alias,
                majorNumber = int.Parse(l[0].major), minorNumber = int.Parse(l[0].minor), ptcNumber = int.Parse(l[0].ptc),
                modulation = "256QAM"
            }));
            access.SaveManualOperation(rows);
            Assert.True(File.Exists(marker));
            channel seven = GuideFileTests.ReadLineup(guide).RoomType[0].Channel[1];
            Assert.Equal("7-2", seven.channel_number);
            Assert.Equal("256QAM", seven.modulation);

            // The next update brings other programmes.
            JSonParserCollection.list_ProgramInfo[0][0].ProgramID = "P1019";
            JSonParserCollection.list_ProgramInfo[0][0].title = "Evening News";
            access.SaveEPGXmlFile();

            channel_lineup merged = GuideFileTests.ReadLineup(guide);
            Assert.All(merged.RoomType[0].Channel, c => Assert.Equal("256QAM", c.modulation));
            Assert.Equal(new[] { "Evening News", "Weather" }, merged.Program_data[0].Channel1[0].Program.Select(p => p.title));
            Assert.Equal("P1019", merged.Program_data[0].Channel1[0].Program[0].id);

            access.UpdateGalleryInfoList();
            Assert.False(File.Exists(marker));
            channel_lineup fresh = GuideFileTests.ReadLineup(guide);
            Assert.All(fresh.RoomType[0].Channel, c => Assert.Equal("64QAM", c.modulation));
            Assert.Equal("Evening News", fresh.Program_data[0].Channel1[0].Program[0].title);
        }
    }
}
