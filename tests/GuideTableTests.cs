/*
 * Writes a small fixed guide XML and checks its two readers. GetEPGDataTableFromXML gives a
 * DataTable row per programme of every channel. GetEPGDataTableFromXMLExt gives EPGGridRow objects
 * and leaves out channels whose channel_number is empty. The file also checks how the three
 * comparers group those rows under Distinct.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace SolnoLin.Tests
{
    public class GuideTableTests
    {
        // Channel 7 carries two programmes; channel S2 has an empty number.
        private const string Guide =
            "<channel_lineup><ServiceProvider name=\"GARNELIA\" /><roomtype name=\"Default\">" +
            "<channel modulation=\"64QAM\" qam_minor=\"1\" qam_major=\"7\" channel_name=\"Seven\" channel_number=\"7\" id=\"S1\" />" +
            "<channel qam_major=\"9\" channel_name=\"Nine\" channel_number=\"\" id=\"S2\" />" +
            "</roomtype><program_data>" +
            "<channel id=\"S1\"><program title=\"News\" id=\"P1\" start=\"3600\" duration=\"30\" /><program title=\"Film\" id=\"P2\" start=\"5400\" duration=\"90\" /></channel>" +
            "<channel id=\"S2\"><program title=\"Talk\" id=\"P3\" start=\"3600\" duration=\"60\" /></channel>" +
            "</program_data></channel_lineup>";

        public static string WriteGuide()
        {
            // Each call writes the same file again, so each test reads the constant Guide whatever
            // ran before it.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GuideTableTest.xml");
            File.WriteAllText(path, Guide);
            return path;
        }

        [Fact]
        public void GetEPGDataTableFromXML_GivesARowPerProgrammeWithTimesFromSecondsSince1970()
        {
            DataTable table = SolnoLin.GetEPGDataTableFromXML(WriteGuide());

            // There are three rows: P1 and P2 from S1, and P3 from S2, which this reader keeps
            // even though its number is empty.
            Assert.Equal(3, table.Rows.Count);
            DataRow first = table.Rows[0];
            Assert.Equal("S1", first["ChannelID"]);
            Assert.Equal("Seven", first["ChannelName"]);
            Assert.Equal("P1", first["ProgramID"]);
            Assert.Equal("News", first["ProgramName"]);
            // start="3600" is 01:00 UTC on 1970-01-01, shown in local time; building the expected
            // value the same way keeps the test true in any time zone.
            DateTime expected = new DateTime(1970, 1, 1, 1, 0, 0, DateTimeKind.Utc).ToLocalTime();
            Assert.Equal(expected, (DateTime)first["DateTime"]);
            Assert.Equal(expected, SolnoLin.ConvertUnixEpochTime(3600));
            Assert.Equal("S2", table.Rows[2]["ChannelID"]);
        }

        [Fact]
        public void GetEPGDataTableFromXMLExt_SkipsChannelsWithAnEmptyNumber()
        {
            var rows = SolnoLin.GetEPGDataTableFromXMLExt(WriteGuide());

            // Only S1's programmes remain, because S2 has channel_number="" and is skipped.
            Assert.Equal(new[] { "P1", "P2" }, rows.Select(r => r.ProgramId));
            Assert.Equal("7", rows[0].channelNumber);
            Assert.Equal("1", rows[0].MinorNo);
            DateTime expected = new DateTime(1970, 1, 1, 1, 30, 0, DateTimeKind.Utc).ToLocalTime();
            // P2 starts at 5400 seconds, which is 01:30 UTC; it is formatted in local time as
            // "HH.mm" with a dot, and its date uses the short date pattern.
            Assert.Equal(expected.ToString("HH.mm"), rows[1].ProgramTime);
            Assert.Equal(expected.ToShortDateString(), rows[1].ProgramDate);
        }
        [Fact]
        public void Comparers_DistinctGivesOneRowPerChannelButKeepsEachProgramme()
        {
            var rows = SolnoLin.GetEPGDataTableFromXMLExt(WriteGuide());

            // Both channel comparers count S1's two rows as equal, so Distinct keeps the first of
            // them, P1, while UserComparer keeps both programmes.
            Assert.Equal("P1", Assert.Single(rows.Distinct(new ChannelComparer())).ProgramId);
            Assert.Equal("P1", Assert.Single(rows.Distinct(new ChannelComparerSecond())).ProgramId);
            Assert.Equal(new[] { "P1", "P2" }, rows.Distinct(new UserComparer()).Select(r => r.ProgramId));
        }
    }
}
