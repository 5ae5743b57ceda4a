// The host's part, as the EPG broker's service does it: settings, timer, sign in, guide data and
// the EPG XML file, against the guide service whose base address is the first argument.
using System;
using SolnoLin;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string api = args[0].TrimEnd('/') + "/openapi/service/slive/";
            Constants.CONST_AUTHURL = api + "auth/seedkey";
            Constants.CONST_HEDENDURL = api + "channel/headend?country=";
            Constants.CONST_GENERURL = api + "conf/genre?country=";
            Constants.CONST_TODAYURL = api + "channel/today?country=";
            Constants.CONST_GALLERYURL = api + "channel/gallery?country=";
            Constants.CONST_HEDENDCOUNTRYURL = api + "channel/headend_country?country=";
            // The stand-in's app key and device.
            Constants.CONST_APPKEY = "stand-in-app-key";
            Constants.CONST_DUID = "stand-in-device";
            Constants.CONST_SECKEY = "stand-in-security-key";

            // The settings file beside the executable is handed to WritetoRegistry before
            // ReadEPGConfigFile and SetTimerInterval load the configuration and the update
            // interval.
            SolnoLin.SolnoLin.WritetoRegistry(AppDomain.CurrentDomain.BaseDirectory + "\\" + Constants.UICONFIG_FILENAME);
            SolnoLin.SolnoLin.ReadEPGConfigFile();
            SolnoLin.SolnoLin.SetTimerInterval();

            // Start_Click signs in first, because the service refuses any later call that lacks a
            // valid token (see ServiceTests).
            ServerAccess access = GarneliaSession.GetServerAccessInstance;
            access.Start_Click();
            access.getGenre(GarneliaSession.Country);
            access.getHeadend(GarneliaSession.Country, GarneliaSession.ZipCode);
            access.getheadend_country(GarneliaSession.Country);
            // CallJSONChannelParser loads the gallery and today's programmes for
            // GarneliaSession.HeadEndId, and SaveEPGXmlFile writes them as the temporary and final
            // EPG XML files.
            access.CallJSONChannelParser();
            access.SaveEPGXmlFile();

            Console.WriteLine("Genres: " + JSonParserCollection.listGenerInfo.Count + ", rep genres: " + JSonParserCollection.lstRep_Gener.Count);
            // listHeadend holds only the headends matching the zip code, while listHeadend_Country
            // holds all of the country's headends.
            Console.WriteLine("Headends for " + GarneliaSession.ZipCode + ": " + JSonParserCollection.listHeadend.Count
                + ", headends of the country: " + JSonParserCollection.listHeadend_Country.Count);
            Console.WriteLine("Channels: " + JSonParserCollection.list_GalleryInfo.Count + ", programme lists: " + JSonParserCollection.list_ProgramInfo.Count);
            // TimerInterval is printed as milliseconds divided by 60000, so 1800000 shows as 30.
            Console.WriteLine("Next update in " + GarneliaSession.TimerInterval / 60000 + " minutes");
            Console.WriteLine("Guide of headend " + GarneliaSession.HeadEndId + ":");
            // The final guide is read back from FileLocationPath; channels with an empty number
            // give no rows, and each programme gives one row with its time as "HH.mm".
            foreach (EPGGridRow row in SolnoLin.SolnoLin.GetEPGDataTableFromXMLExt(GarneliaSession.FileLocationPath + "\\" + Constants.EPG_XML_FILENAME))
                Console.WriteLine("  " + row.channelNumber + "  " + row.channelName + "  " + row.ProgramDate + " " + row.ProgramTime + "  " + row.ProgramTitle);
        }
    }
}
