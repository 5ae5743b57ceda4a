using System;

namespace SolnoLin
{
    public class Constants
    {
        public Constants()
        {
        }
        /// <summary>
        /// For UI Error Log File name in string
        /// </summary>
        public static string UI_ERROR_LOG_FILENAME = "UI_ErrorLog.txt";
        /// <summary>
        /// For UI Debug Log File name in string
        /// </summary>
        public static string UI_DEBUG_LOG_FILENAME = "UI_DebugLog.txt";
        /// <summary>
        /// For EPGUIService File name in string 
        /// </summary>
        public static string SERVICE_ERROR_LOG_FILENAME = "Service_ErrorLog.txt";
        /// <summary>
        /// For EPGUIService File name in string 
        /// </summary>
        public static string SERVICE_DEBUG_LOG_FILENAME = "Service_DebugLog.txt";
        /// <summary>
        /// For User Manual file name in string as File name in string
        /// </summary>
        public static string USERMANUAL_FILENAME = "EPGBrokerUserManual.pdf";

        /// <summary>
        /// For Configuration File Name.
        /// </summary>
        public static string UICONFIG_FILENAME = "EPGUIConfig.xml";
        /// <summary>
        /// For Solution Type Name.
        /// </summary>
        public static string SOLUTION_TYPE = "HotelSolution";
        /// <summary>
        /// For License Type Name.
        /// </summary>
        public static string LICENSE = "ValidLicense";
        /// <summary>
        /// For ConfigPath Type Name.
        /// </summary>
        public static string CONFIGPATH = "ConfigPath";

        /// <summary>
        /// For Default Room Type Name.
        /// </summary>
        public static string CONST_ROOMTYPE = "Default";
        /// <summary>
        /// For Default Antenna
        /// </summary>
        public static string CONST_ANTENNA = "Cable";
        /// <summary>
        /// For Default ProgramName
        /// </summary>
        public static string CONST_PROGRAM = "NONE";
        /// <summary>
        /// For Default ProgramNumber 
        /// </summary>
        public static int CONST_PROGRAMNO = 1;
        /// <summary>
        /// For joining major and minor into a channel number, such as 7-2
        /// </summary>
        public static string CONST_HYPHEN = "-";

        /// <summary>
        /// For Main EPG File Name 
        /// </summary>
        public static string EPG_XML_FILENAME = "Quavilor_epg.xml";

        /// <summary>
        /// For Temp EPG File Name 
        /// </summary>
        public static string TEMP_EPG_XML_FILENAME = "Temp_epg.xml";

        /// <summary>
        /// For ManualUpdate.txt 
        /// </summary>
        public static string MANUAL_UPDATE = "ManualUpdate.txt";

        /// <summary>
        /// Registry path read on 32-bit Windows; SolnoLin keeps its own copy of this path, so a
        /// change here alone does not move where the config path is stored.
        /// </summary>
        public static string SUBKEY32Bit = @"SOFTWARE\Quavilor\EPG Broker";
        /// <summary>
        /// Registry path read on 64-bit Windows, under the WOW6432Node redirection branch;
        /// SolnoLin keeps its own copy of this path as well.
        /// </summary>
        public static string SUBKEY64BIT = @"SOFTWARE\WOW6432Node\Quavilor\EPG Broker";

        /// <summary>
        /// For Service first at time of start &amp; Stop
        /// </summary>
        public static double CONST_FIRSTTIMERINTERVAL = 300000;

        /// <summary>
        /// Provider name, device identity and country used when calling the guide service.
        /// </summary>
        public static string CONST_SERVICEPROVIDER = "GARNELIA";
        public static string CONST_AUTHURL = "https://guide.epgservice.example/openapi/service/slive/auth/seedkey";
        public static string CONST_DUID = "YOUR_DEVICE_ID";
        public static string CONST_SECKEY = "YOUR_SECURITY_KEY";
        public static string CONST_MODELID = "LN40M82BDKR";
        public static string CONST_COUNTRY = "us";
        public static string CONST_APPKEY = "YOUR_APP_KEY";

        /// <summary>
        /// Each service URL ends with "country=", so the caller must append a country code, such as
        /// CONST_COUNTRY.
        /// </summary>
        public static string CONST_HEDENDURL = "https://guide.epgservice.example/openapi/service/slive/channel/headend?country=";
        public static string CONST_GENERURL = "https://guide.epgservice.example/openapi/service/slive/conf/genre?country=";
        public static string CONST_TODAYURL = "https://guide.epgservice.example/openapi/service/slive/channel/today?country=";
        public static string CONST_GALLERYURL = "https://guide.epgservice.example/openapi/service/slive/channel/gallery?country=";
        public static string CONST_HEDENDCOUNTRYURL = "https://guide.epgservice.example/openapi/service/slive/channel/headend_country?country=";

        /// <summary>
        /// Maximum path length used by the broker, in characters.
        /// </summary>
        public static int CONST_MAX_PATH_LENGTH = 200;
    }
}
