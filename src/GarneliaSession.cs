/*
 * Keeps process-wide state in static members, so all code in the program reads and writes one
 * shared copy. GarneliaSession holds a ServerAccess created on first use, the loaded
 * channel_lineup tree, a failure flag with its message, location and category settings, and timer
 * and timestamp values. JSonParserCollection holds lists of the record classes declared below,
 * plus nested lists of ProgramInfo and GalleryInfo. No member here validates, copies or parses
 * what it stores. Every field therefore keeps its default (null, false, 0 or DateTime.MinValue)
 * until something assigns it, and afterwards returns exactly what the last setter stored.
 */
using System;
using System.Collections.Generic;

namespace SolnoLin
{
    /// <summary>
    /// Has no instance state; every member is static, so setting a property anywhere changes what
    /// all other readers see for the rest of the process.
    /// </summary>
    public class GarneliaSession
    {
        /// <summary>
        /// Backing field for GetServerAccessInstance; stays null until that getter is first read.
        /// </summary>
        private static ServerAccess _serverAccess = null;
        public static ServerAccess GetServerAccessInstance
        {
            get
            {
                // Creates the ServerAccess on the first read and hands back that same object on
                // every later read, so all callers share whatever state it keeps.
                if (_serverAccess == null) _serverAccess = new ServerAccess();
                return _serverAccess;
            }
        }

        private static bool isLaunchEPG = false;
        public static bool IsLaunchEPG
        {
            get
            {
                return isLaunchEPG;
            }
            set
            {
                isLaunchEPG = value;
            }
        }
        /// <summary>
        /// Holds the root of the channel_lineup tree mapped in data_channel.cs. It is null until
        /// assigned, so readers must check it before walking ServiceProvider, RoomType or
        /// Program_data.
        /// </summary>
        public static channel_lineup ChannelLineUpCollection
        {
            get
            {
                return _ChannelLineUpCollection;
            }
            set
            {
                _ChannelLineUpCollection = value;
            }
        }
        private static channel_lineup _ChannelLineUpCollection = null;
        private static string EPGXML_savepath;
        public static string EPGXMLSavepath
        {
            get { return EPGXML_savepath; }
            set { EPGXML_savepath = value; }

        }
        /// <summary>
        /// IsFailed and Message are separate fields: setting one neither sets nor clears the other,
        /// so an old Message stays readable after IsFailed goes back to false.
        /// </summary>
        private static bool _isFailed;
        public static bool IsFailed
        {
            get { return _isFailed; }
            set { _isFailed = value; }

        }
        private static string m_strErrorMessage;
        public static string Message
        {
            get { return m_strErrorMessage; }
            set { m_strErrorMessage = value; }

        }
        private static string _Country;
        public static string Country
        {
            get { return _Country; }
            set { _Country = value; }

        }
        private static string _City;
        public static string City
        {
            get { return _City; }
            set { _City = value; }

        }
        private static string _ZipCode;
        public static string ZipCode
        {
            get { return _ZipCode; }
            set { _ZipCode = value; }

        }
        private static string _Category1;
        public static string Category1
        {
            get { return _Category1; }
            set { _Category1 = value; }

        }
        private static string _Category2;
        public static string Category2
        {
            get { return _Category2; }
            set { _Category2 = value; }

        }
        private static string _Category3;
        public static string Category3
        {
            get { return _Category3; }
            set { _Category3 = value; }

        }
        /// <summary>
        /// UpdateInterval and StartTime are kept as raw strings; nothing here parses them, so any
        /// format check falls to the code that reads them.
        /// </summary>
        private static string _UpdateInterval;
        public static string UpdateInterval
        {
            get { return _UpdateInterval; }
            set { _UpdateInterval = value; }

        }
        private static string _FileLocationPath;
        public static string FileLocationPath
        {
            get { return _FileLocationPath; }
            set { _FileLocationPath = value; }

        }
        private static string _HeadEndId;
        public static string HeadEndId
        {
            get { return _HeadEndId; }
            set { _HeadEndId = value; }

        }
        private static string _DeviceType;
        public static string DeviceType
        {
            get { return _DeviceType; }
            set { _DeviceType = value; }

        }
        private static string _StartTime;
        public static string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }

        }
        /// <summary>
        /// Stored as given, with no unit conversion or range check; zero or a negative value is
        /// kept unchanged.
        /// </summary>
        private static double _timerinterval;
        public static double TimerInterval
        {
            get { return _timerinterval; }
            set { _timerinterval = value; }

        }
        /// <summary>
        /// An unset DateTime reads as DateTime.MinValue, which lets a reader tell that no time has
        /// been recorded yet.
        /// </summary>
        private static DateTime _dtLasttime;
        public static DateTime LastStartTime
        {
            get { return _dtLasttime; }
            set { _dtLasttime = value; }
        }

        /// <summary>
        /// Exposed through XMLFileCreatedTime; the property and this field are one value, changed
        /// only when that property is assigned.
        /// </summary>
        private static DateTime _dtLastXMlModifiedTime;
        public static DateTime XMLFileCreatedTime
        {
            get { return _dtLastXMlModifiedTime; }
            set { _dtLastXMlModifiedTime = value; }
        }

        /// <summary>
        /// Only a stored flag: assigning TimerInterval does not set it, so code that changes the
        /// interval must set this itself if readers depend on it.
        /// </summary>
        private static bool _isTimerChanged;
        public static bool IsTimerChanged
        {
            get { return _isTimerChanged; }
            set { _isTimerChanged = value; }

        }
    }
   
    /// <summary>
    /// Each list starts null, and a setter stores the caller's list reference, so later changes
    /// made through either reference are seen through both.
    /// </summary>
    public class JSonParserCollection
    {
        private static List<TodayData> _todaydata;
        private static List<Authenticate> _listAuthenticate;
        private static List<GenerInfo> _listGenerInfo;
        private static List<Headend> _listHeadend;
        private static List<Headend_Country> _listHeadend_Country;
        private static List<rep_GenerInfo> _lstRep_Gener;
        /// <summary>
        /// Lists of lists: each inner list is one group of items; nothing here fixes how many
        /// groups there are or what a group stands for.
        /// </summary>
        private static List<List<ProgramInfo>> _list_ProgramInfo;
        private static List<List<GalleryInfo>> _list_GalleryInfo;
        /// <summary>
        /// Kept apart from _list_GalleryInfo, so filling one leaves the other untouched.
        /// </summary>
        private static List<List<GalleryInfo>> _list_GalleryInfoManual;
        public static List<TodayData> todaydata
        {
            get { return _todaydata; }
            set { _todaydata = value; }
        }
        public static List<Authenticate> listAuthenticate
        {
            get
            {
                return _listAuthenticate;
            }
            set
            {
                _listAuthenticate = value;
            }
        }
        public static List<GenerInfo> listGenerInfo
        {
            get
            {
                return _listGenerInfo;
            }
            set
            {
                _listGenerInfo = value;
            }
        }
        public static List<Headend> listHeadend
        {
            get
            {
                return _listHeadend;
            }
            set
            {
                _listHeadend = value;
            }
        }
        public static List<Headend_Country> listHeadend_Country
        {
            get
            {
                return _listHeadend_Country;
            }
            set
            {
                _listHeadend_Country = value;
            }
        }
        public static List<rep_GenerInfo> lstRep_Gener
        {
            get { return _lstRep_Gener; }
            set { _lstRep_Gener = value; }
        }
        public static List<List<ProgramInfo>> list_ProgramInfo
        {
            get { return _list_ProgramInfo; }
            set { _list_ProgramInfo = value; }
        }
        public static List<List<GalleryInfo>> list_GalleryInfo
        {
            get { return _list_GalleryInfo; }
            set { _list_GalleryInfo = value; }
        }
        public static List<List<GalleryInfo>> list_GalleryInfoManual
        {
            get { return _list_GalleryInfoManual; }
            set { _list_GalleryInfoManual = value; }
        }
    }

    /// <summary>
    /// Plain record with auto-properties; every value, including strExpired, is a string with no
    /// parsing or checking.
    /// </summary>
    public class Authenticate
    {
        public string strSessionID
        {
            get;
            set;
        }
        public string strUserID
        {
            get;
            set;
        }
        public string strSeedkey
        {
            get;
            set;
        }
        public string strExpired
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds two parallel sets of Time, Url and FileName, the plain ones and the _ACR ones; the
    /// class neither links nor compares them.
    /// </summary>
    public class TodayData
    {
        public string Time
        {
            get;
            set;
        }
        public string Url
        {
            get;
            set;
        }
        public string FileName
        {
            get;
            set;
        }
        public string sTime_ACR
        {
            get;
            set;
        }
        public string sUrl_ACR
        {
            get;
            set;
        }
        public string sFileName_ACR
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Shares the rep_id and Name fields with rep_GenerInfo, which has no id of its own.
    /// </summary>
    public class GenerInfo
    {
        public string id
        {
            get;
            set;
        }
        public string rep_id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
    }

    public class rep_GenerInfo
    {
        public string rep_id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
    }

    /// <summary>
    /// lstDevType has no initializer and starts null, so code adding device types must first assign
    /// a list.
    /// </summary>
    public class Headend
    {
        public string strMsoID
        {
            get;
            set;
        }
        public string strName
        {
            get;
            set;
        }
        public string strHeadendID
        {
            get;
            set;
        }
        public string strCity
        {
            get;
            set;
        }
        public string strDtv
        {
            get;
            set;
        }
        public List<string> lstDevType
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Flat record that repeats HeadendID and City on every channel row, rather than referring to a
    /// Headend object.
    /// </summary>
    public class Headend_Country
    {
        public string ChannelID
        {
            get;
            set;
        }
        public string ChannelName
        {
            get;
            set;
        }
        public string ServiceType
        {
            get;
            set;
        }
        public string HeadendID
        {
            get;
            set;
        }
        public string City
        {
            get;
            set;
        }
        public string Head_dtv
        {
            get;
            set;
        }
    }
}
