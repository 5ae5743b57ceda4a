/*
 * Reads and writes the configuration file path in the local-machine registry, loads that
 * configuration XML into the shared GarneliaSession settings, and derives the next timer interval
 * from them. It also turns channel_lineup guide XML into a DataTable, typed grid rows, or the
 * gallery and programme lists held in JSonParserCollection. SetTimerInterval and
 * CompareDeserializeData depend on session values that ReadEPGConfigFile fills, and
 * GetLaunchEPGData calls ReadEPGConfigFile itself. Every guide reader deserializes its file the
 * same way, then walks each room-type channel and finds its programmes by id in each program_data
 * block. All state here is static, so the registry fields and the session are shared by every
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Web.Script.Serialization;
using System.Globalization;

namespace SolnoLin
{
    public class SolnoLin
    {
        /// <summary>
        /// Base Key for LocalMachine
        /// </summary>
        private static RegistryKey baseKey = Registry.LocalMachine;
        /// <summary>
        /// For 32 bit Registry
        /// </summary>
        private static string subKey32Bit = @"SOFTWARE\Quavilor\EPG Broker";
        /// <summary>
        /// For 64 bit Registry
        /// </summary>
        private static string subKey64Bit = @"SOFTWARE\WOW6432Node\Quavilor\EPG Broker";

        /// <summary>
        /// Get &amp; Set Base Key
        /// </summary>
        public RegistryKey BaseKey
        {
            // The instance accessor writes the static field, so setting BaseKey on any instance
            // changes the key used by every static registry method.
            get { return SolnoLin.baseKey; }
            set { SolnoLin.baseKey = value; }
        }

        /// <summary>
        /// Get &amp; Set 32Bit Sub Key
        /// </summary>
        public string SubKey32Bit
        {
            // Changes the path that ReadRegistry and WritetoRegistry use on 32-bit Windows; on
            // 64-bit Windows this value is not consulted.
            get { return SolnoLin.subKey32Bit; }
            set { SolnoLin.subKey32Bit = value; }
        }

        /// <summary>
        /// Get &amp; Set 64Bit Sub Key
        /// </summary>
        public string SubKey
        {
            // Holds the 64-bit path, which is the one used whenever
            // Environment.Is64BitOperatingSystem is true.
            get { return SolnoLin.subKey64Bit; }
            set { SolnoLin.subKey64Bit = value; }
        }

        /// <summary>
        /// Settings for reading XML files without resolving external entities.
        /// </summary>
        private static XmlReaderSettings GetSafeXmlReaderSettings()
        {
            // Any DOCTYPE in the input is skipped rather than processed, and with no resolver
            // nothing outside the file is fetched; every XML read in this class goes through these
            // settings.
            return new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
        }

        /// <summary>
        /// For Reading Registry Values
        /// </summary>
        /// <param name="KeyName">
        /// For Registry Name for Key
        /// </param>
        /// <returns>
        /// Registry Value
        /// </returns>
        public static string ReadRegistry(string KeyName)
        {
            // Three outcomes: the string value; null when the key exists but holds no value of
            // that name, since GetValue returns null then; or an empty string when the key is
            // missing or any exception occurs, including a non-string value failing the cast.
            try
            {
                //Read OS Type And AssignSub Key AccordinglyFor Eg. For 64 Bit use SubKey and for 32 Bit Sub Key 
                string strSubKey = string.Empty;
                // The choice follows the operating system's bitness, not the process's, so even a
                // 32-bit process on 64-bit Windows opens the WOW6432Node path explicitly.
                if (Environment.Is64BitOperatingSystem)
                    strSubKey = SolnoLin.subKey64Bit;
                else
                    strSubKey = SolnoLin.subKey32Bit;

                //AssignRegistry Key by opening
                RegistryKey key = baseKey.OpenSubKey(strSubKey);

                //If Registry key is not FoundThen return blank string
                if (key == null)
                {
                    return string.Empty;
                }

                //If Registry key IsFoundThen Get Key Value
                using (key)
                {
                    return (string)key.GetValue(KeyName);
                }
            }
            catch
            {
                //return blank string
                return string.Empty;
            }
        }


        /// <summary>
        /// For Writing to Registry at All Time
        /// </summary>
        /// <param name="strPath">
        /// For Saving Xml Pathname
        /// </param>
        public static void WritetoRegistry(string strPath)
        {
            // A failed write throws, and the old registry value stays.
            try
            {
                /// For Checking Xml file Path
                if (File.Exists(strPath))
                {
                    //Read OS Type And AssignSub Key AccordinglyFor Eg. For 64 Bit use SubKey and for 32 Bit Sub Key 
                    string strSubKey = string.Empty;
                    // Nothing is written when strPath does not name an existing file, and the call
                    // then returns without any signal to the caller.
                    if (Environment.Is64BitOperatingSystem)
                        strSubKey = SolnoLin.subKey64Bit;
                    else
                        strSubKey = SolnoLin.subKey32Bit;

                    //If Configegistry does not exitsThen Create Registry
                    RegistryKey key = baseKey.CreateSubKey(strSubKey);

                    // CreateSubKey opens the key if it exists or creates it, and needs write
                    // access to HKEY_LOCAL_MACHINE; a denied write throws and is rethrown below.
                    if (key != null)
                    {
                        //Set Value into ConfigPathRegistry
                        key.SetValue(Constants.CONFIGPATH, strPath, RegistryValueKind.String);
                        //Close Registry
                        key.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing as a plain Exception keeps only the message, so callers cannot catch
                // by the original exception type or see its stack; ReadEPGConfigFile and
                // SetTimerInterval do the same.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// For Reading Value from Registry   
        /// </summary>
        public static string GetConfigFilePath
        {
            // The registry is read on every access with no caching, so a value stored by
            // WritetoRegistry is seen by the next read.
            get
            {
                //read Value From Registry
                return (ReadRegistry(Constants.CONFIGPATH));
            }
        }

        /// <summary>
        /// Reads the EPGConfig File.
        /// </summary>
        public static void ReadEPGConfigFile()
        {
            try
            {
                Logs.WriteDebugLog("SolnoLin::SolnoLin::ReadEPGConfigFile starts.", DebugLogType.Service);
                // An empty or unreadable registry value makes File.Exists false, and the method
                // returns without changing GarneliaSession.
                string strConfigLocation = GetConfigFilePath;
                if (!File.Exists(strConfigLocation))
                    return;

                XDocument epgConfigXML;               
                
                // A malformed file makes XDocument.Load throw, which reaches the catch below and
                // leaves any session values already set untouched.
                using (XmlReader configReader = XmlReader.Create(strConfigLocation, GetSafeXmlReaderSettings()))
                    epgConfigXML = XDocument.Load(configReader);

                //Read Node ChannelLineup to get ServiceProvider and List of Attributes
                foreach (var element in epgConfigXML.Root.Elements())
                {
                    // Only attributes of the root's direct children are read; the root's own
                    // attributes and deeper elements are ignored, and element names play no part.
                    IEnumerable<XAttribute> attribs = element.Attributes();
                    foreach (XAttribute attributeVal in attribs)
                    {
                        // ToUpper makes the match case-insensitive, so zipCode and ZIPCODE both
                        // fill ZipCode; unrecognised names fall to default and are dropped.
                        switch (attributeVal.Name.ToString().ToUpper())
                        {
                            // A setting absent from the file keeps whatever value GarneliaSession
                            // already had, so each call only overwrites the values the file names.
                            case "COUNTRY":
                                GarneliaSession.Country = attributeVal.Value;
                                break;
                            case "CITY":
                                GarneliaSession.City = attributeVal.Value;
                                break;
                            case "ZIPCODE":
                                GarneliaSession.ZipCode = attributeVal.Value;
                                break;
                            case "CATEGORY1":
                                GarneliaSession.Category1 = attributeVal.Value;
                                break;
                            case "CATEGORY2":
                                // CATEGORY2 and HEADENDID both set HeadEndId, so whichever comes
                                // later in document order wins; CATEGORY2="12" followed by
                                // HeadEndId="34" leaves 34.
                                GarneliaSession.HeadEndId = attributeVal.Value;
                                break;
                            case "CATEGORY3":
                                GarneliaSession.DeviceType = attributeVal.Value;
                                break;
                            case "DATETIME":
                                GarneliaSession.StartTime = attributeVal.Value;
                                break;
                            case "INTERVAL":
                                GarneliaSession.UpdateInterval = attributeVal.Value;
                                break;
                            case "PATH":
                                GarneliaSession.FileLocationPath = attributeVal.Value;
                                break;
                            case "HEADENDID":
                                GarneliaSession.HeadEndId = attributeVal.Value;
                                break;
                            default:
                                break;
                        }
                    }
                }

                Logs.WriteDebugLog("SolnoLin::SolnoLin::ReadEPGConfigFile Ends.", DebugLogType.Service);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Set GarneliaSession.TimerInterval
        /// </summary>
        public static void SetTimerInterval()
        {
            try
            {
                Logs.WriteDebugLog("SolnoLin::SolnoLin::SetTimerInterval starts", DebugLogType.Service);

                if (string.IsNullOrEmpty(GarneliaSession.StartTime)) throw new Exception("Invalid GarneliaSession.StartTime value.");

                // DateTime.Parse uses the current culture; an unparsable StartTime throws
                // FormatException, which is rethrown as a plain Exception.
                DateTime starttimeForTimer = DateTime.Parse(GarneliaSession.StartTime);
                ///For Setting First Time Interval
                if ((starttimeForTimer > DateTime.Now) && (GarneliaSession.LastStartTime != starttimeForTimer))
                {
                    // First branch: StartTime is still ahead and not yet scheduled. With now 10:00
                    // and StartTime 10:05 the interval is 300000 ms; recording LastStartTime keeps
                    // the same StartTime from taking this branch again.
                    Logs.WriteDebugLog("SolnoLin::SolnoLin::SetTimerInterval starts Ist", DebugLogType.Service);
                    GarneliaSession.TimerInterval = (starttimeForTimer.Subtract(DateTime.Now)).TotalMilliseconds;
                    GarneliaSession.LastStartTime = starttimeForTimer;
                    GarneliaSession.IsTimerChanged = true;
                }
                    ///For Setting Optional Time Interval
                else if ((starttimeForTimer < DateTime.Now) && (GarneliaSession.LastStartTime < DateTime.Now))
                {
                    // Second branch: StartTime has passed and the last scheduled run is also past,
                    // so runs repeat every UpdateInterval minutes counted from LastStartTime.
                    Logs.WriteDebugLog("SolnoLin::SolnoLin::SetTimerInterval starts IInd", DebugLogType.Service);
                    DateTime previousStartTime = GarneliaSession.LastStartTime;

                    // A LastStartTime of DateTime.MinValue is replaced by now plus 10 seconds, so
                    // the next run is counted from the present rather than from year 1.
                    if (previousStartTime == DateTime.MinValue)
                    {
                        Logs.WriteDebugLog("SolnoLin::SolnoLin::SetTimerInterval starts IInd::Checking MinValue", DebugLogType.Service);
                        GarneliaSession.LastStartTime = DateTime.Now.AddSeconds(10);
                        previousStartTime = GarneliaSession.LastStartTime;
                    }

                    // An UpdateInterval containing N is refused before parsing; any other
                    // non-numeric text fails in double.Parse instead.
                    if(GarneliaSession.UpdateInterval.Contains("N"))throw new Exception("Value of GarneliaSession.UpdateInterval is N.");

                    double nextInterval = double.Parse(GarneliaSession.UpdateInterval);
                    // Example: UpdateInterval "60" moves LastStartTime forward 60 minutes and the
                    // difference from previousStartTime is 3600000 ms, so this branch yields the
                    // UpdateInterval minutes converted to milliseconds.
                    GarneliaSession.LastStartTime = GarneliaSession.LastStartTime.AddMinutes(nextInterval);
                    Logs.WriteDebugLog("SolnoLin::SolnoLin::SetTimerInterval starts IInd::Checking GarneliaSession.LastStartTime"
                        + GarneliaSession.LastStartTime, DebugLogType.Service);

                    // IsTimerChanged is set only when the interval differs from the current one;
                    // an unchanged interval leaves the flag as it was rather than clearing it.
                    if (GarneliaSession.TimerInterval != GarneliaSession.LastStartTime.Subtract(previousStartTime).TotalMilliseconds)
                    {
                        GarneliaSession.TimerInterval = GarneliaSession.LastStartTime.Subtract(previousStartTime).TotalMilliseconds;
                        GarneliaSession.IsTimerChanged = true;
                    }
                }
                else
                {
                    // Third branch: StartTime is ahead but already recorded, LastStartTime is
                    // still in the future, or StartTime equals now exactly; nothing is
                    // rescheduled.
                    Logs.WriteDebugLog("SolnoLin::SolnoLin::SetTimerInterval starts IIIrd", DebugLogType.Service);
                    GarneliaSession.IsTimerChanged = false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Gets the EPG Data Table From XML.
        /// </summary>
        /// <returns>DataTable for Grid.</returns>
        public static DataTable GetEPGDataTableFromXML(string epgXMLPath)
        {
            // Starts with no columns; the schema is applied only when the lineup has RoomType and
            // Program_data, so otherwise the caller gets an empty table with no columns.
            DataTable dtEPGData = new DataTable();

            XmlSerializer serializer = new XmlSerializer(typeof(channel_lineup));
            // FileShare.ReadWrite allows reading while another process is still writing the file.
            channel_lineup cLineup;
            using (FileStream fs = new FileStream(epgXMLPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // A file that does not match channel_lineup makes Deserialize throw
                // InvalidOperationException, and this method does not catch it.
                cLineup = (channel_lineup)serializer.Deserialize(XmlReader.Create(fs, GetSafeXmlReaderSettings()));
                fs.Close();
            }

            if (cLineup != null &&
                cLineup.RoomType != null &&
                cLineup.Program_data != null)
            {
                dtEPGData = GetGuideTableSchema();
                List<program_data> programDataList = cLineup.Program_data;

                foreach (roomtype rt in cLineup.RoomType)
                {
                    if (rt.Channel != null)
                    {
                        // Rows come out grouped by room type, then channel, then program_data
                        // block; a channel listed under two room types gets its programmes added
                        // twice.
                        foreach (channel channelItemDefault in rt.Channel)
                        {
                            foreach (program_data pgData in programDataList)
                            {
                                if (pgData.Channel1 != null)
                                {
                                    // Only the first channel with a matching id in each block is
                                    // used, but a channel present in several blocks adds rows from
                                    // each of them.
                                    channel channelItemProg = pgData.Channel1.FirstOrDefault(c => c.id == channelItemDefault.id);
                                    if (channelItemProg != null)
                                    {
                                        foreach (program prgDetail in channelItemProg.Program)
                                        {
                                            // start holds Unix seconds as text, so a non-numeric
                                            // value throws here; ToShortTimeString and
                                            // ToShortDateString follow the current culture.
                                            DateTime dtPgTime = ConvertUnixEpochTime(Convert.ToInt64(prgDetail.start));
                                            // Values are positional and must stay in the column
                                            // order set by GetGuideTableSchema.
                                            dtEPGData.Rows.Add(channelItemDefault.id, channelItemDefault.channel_name,
                                                               prgDetail.id, prgDetail.title, dtPgTime.ToShortTimeString(),
                                                               dtPgTime.ToShortDateString(), dtPgTime);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return dtEPGData;
        }

        /// <summary>
        /// Gets the EPG Grid Rows From XML.
        /// </summary>
        /// <returns>List of rows for Grid.</returns>
        public static List<EPGGridRow> GetEPGDataTableFromXMLExt(string epgXMLPath)
        {
            // Same walk as GetEPGDataTableFromXML, but yields typed rows, skips channels whose
            // channel_number is empty, and formats the time independently of culture.
            List<EPGGridRow> epgRows = new List<EPGGridRow>();

            XmlSerializer serializer = new XmlSerializer(typeof(channel_lineup));
            channel_lineup cLineup;
            using (FileStream fs = new FileStream(epgXMLPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                cLineup = (channel_lineup)serializer.Deserialize(XmlReader.Create(fs, GetSafeXmlReaderSettings()));
                fs.Close();
            }

            if (cLineup != null &&
                cLineup.RoomType != null &&
                cLineup.Program_data != null)
            {
                List<program_data> programDataList = cLineup.Program_data;

                foreach (roomtype rt in cLineup.RoomType)
                {
                    if (rt.Channel != null)
                    {
                        foreach (channel channelItemDefault in rt.Channel)
                        {
                            foreach (program_data pgData in programDataList)
                            {
                                if (pgData.Channel1 != null)
                                {
                                    channel channelItemProg = pgData.Channel1.FirstOrDefault(c => c.id == channelItemDefault.id);
                                    if (channelItemProg != null)
                                    {
                                        foreach (program prgDetail in channelItemProg.Program)
                                        {
                                            // The check runs per programme, so a channel with an
                                            // empty number adds nothing; a null channel_number
                                            // does not equal string.Empty and is kept.
                                            if (channelItemDefault.channel_number == string.Empty)
                                            {
                                                continue;
                                            }
                                            EPGGridRow gridRow = new EPGGridRow();
                                            DateTime dtPgTime = ConvertUnixEpochTime(Convert.ToInt64(prgDetail.start));
                                            gridRow.ChannelId = channelItemDefault.id;
                                            gridRow.channelName = channelItemDefault.channel_name;
                                            gridRow.channelNumber = channelItemDefault.channel_number;
                                            gridRow.ProgramId = prgDetail.id;
                                            gridRow.ProgramTitle = prgDetail.title;
                                            // Invariant 24-hour format with a dot: 19:05 becomes
                                            // "19.05"; the date on the next line stays
                                            // culture-dependent.
                                            gridRow.ProgramTime = dtPgTime.ToString("HH.mm", CultureInfo.InvariantCulture);
                                            gridRow.ProgramDate = dtPgTime.ToShortDateString();
                                            // MinorNo takes qam_minor; the channel's major number
                                            // is not copied into the row.
                                            gridRow.MinorNo = channelItemDefault.qam_minor;
                                            
                                            epgRows.Add(gridRow);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            return epgRows;
        }

        /// <summary>
        /// Gets the guide table schema.
        /// </summary>
        /// <returns>DataTable for grid columns.</returns>
        private static DataTable GetGuideTableSchema()
        {
            // Seven columns, all strings except the last, which keeps the full local DateTime
            // alongside the formatted time and date strings.
            return new DataTable
            {
                Columns = { { "ChannelID", Type.GetType("System.String") },
							{ "ChannelName", Type.GetType("System.String") },
							{ "ProgramID", Type.GetType("System.String") },
							{ "ProgramName", Type.GetType("System.String") },
							{ "Time", Type.GetType("System.String") },
							{ "Date", Type.GetType("System.String") },
							{ "DateTime", Type.GetType("System.DateTime") }
						}
            };
        }

        /// <summary>
        /// The value is added as seconds: 3600 gives 01:00 UTC on 1 January 1970, then it is
        /// converted to local time.
        /// </summary>
        public static DateTime ConvertUnixEpochTime(long seconds)
        {
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
            // The Utc kind on the base value makes ConvertTime treat it as UTC; the result is in
            // the machine's local zone, with daylight saving applied for that date.
            DateTime convertedDateTime = TimeZoneInfo.ConvertTime(dateTime, TimeZoneInfo.Local);

            return convertedDateTime;
        }

        public static void GetLaunchEPGData()
        {
            // Loads GarneliaSession from the config, then reads the temp guide file from the
            // application folder, not from FileLocationPath.
            ReadEPGConfigFile();

            // Null when no config has supplied a Path attribute, including after an earlier call
            // cleared it below.
            if (GarneliaSession.FileLocationPath == null)
                return;

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + Constants.TEMP_EPG_XML_FILENAME))
            {
                // Only the file name is passed; DeSerializeInfo rebuilds the same base-directory
                // path from it.
                DeSerializeInfo(Constants.TEMP_EPG_XML_FILENAME);
            }
            else
            {
                // Clearing the path signals that no launch data was loaded; the next call returns
                // early unless the config supplies Path again.
                GarneliaSession.FileLocationPath = null; 
            }
        }

        /// <summary>
        /// Replaces both JSonParserCollection lists with data from the named file in the
        /// application folder. list_GalleryInfo gets one single-item list per room-type channel,
        /// including channels without a number or programmes; list_ProgramInfo gets one list per
        /// program_data block holding the channel, so the two lists are not index-aligned in
        /// general.
        /// </summary>
        public static void DeSerializeInfo(string xmlFileName)
        {
            channel_lineup cLineup = null;
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "\\" + xmlFileName;

            XmlSerializer serializer = new XmlSerializer(typeof(channel_lineup));
            using (FileStream fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                cLineup = (channel_lineup)serializer.Deserialize(XmlReader.Create(fs, GetSafeXmlReaderSettings()));
                fs.Close();
            }
            #region "For Getting Gallery List"
            // The lists are replaced only after deserialization succeeds; if the lineup lacks
            // RoomType or Program_data they are left empty.
            JSonParserCollection.list_GalleryInfo = new List<List<GalleryInfo>>();
            JSonParserCollection.list_ProgramInfo = new List<List<ProgramInfo>>();

            // Get basic channels just to list them in tabs at bottom
            if (cLineup != null &&
                cLineup.RoomType != null &&cLineup.Program_data != null)
            {
                List<program_data> programDataList = cLineup.Program_data;
               
                foreach (roomtype rt in cLineup.RoomType)
                {
                    if (rt.Channel != null)
                    {
                        foreach (channel channelItemDefault in rt.Channel)
                        {
                            GalleryInfo ginfo = new GalleryInfo();
                            List<GalleryInfo> list_GalleryInfo_nested = new List<GalleryInfo>();

                            ginfo.source = channelItemDefault.id;
                            ginfo.number = channelItemDefault.channel_number;
                            ginfo.name = channelItemDefault.channel_name;
                            ginfo.alias = channelItemDefault.channel_desc;
                            ginfo.major = channelItemDefault.qam_major;
                            ginfo.minor = channelItemDefault.qam_minor;
                            // ptc is filled from qam_major, the same value given to major.
                            ginfo.ptc = channelItemDefault.qam_major;
                            list_GalleryInfo_nested.Add(ginfo);
                            JSonParserCollection.list_GalleryInfo.Add(list_GalleryInfo_nested);

                            #region "Get Program Detail"
                            foreach (program_data pgData in programDataList)
                            {
                                if (pgData.Channel1 != null)
                                {
                                    channel channelItemProg = pgData.Channel1.FirstOrDefault(c => c.id == channelItemDefault.id);
                                    if (channelItemProg != null)
                                    {
                                        List<ProgramInfo> list_ProgramInfo_nested = new List<ProgramInfo>();
                                        foreach (program prgDetail in channelItemProg.Program)
                                        {
                                            // An empty channel_number still adds an empty
                                            // programme list for this block, and its gallery entry
                                            // was already added above.
                                            if (channelItemDefault.channel_number == string.Empty)
                                            {
                                                continue;
                                            }

                                            ProgramInfo pinfo = new ProgramInfo();
                                            pinfo.source = channelItemDefault.id;
                                            pinfo.title = prgDetail.title;
                                            pinfo.ProgramID = prgDetail.id;
                                            pinfo.GenreId_Show = prgDetail.genre_id;
                                            pinfo.starttime = prgDetail.start;
                                            pinfo.duration = prgDetail.duration;

                                            list_ProgramInfo_nested.Add(pinfo);
                                        }
                                        JSonParserCollection.list_ProgramInfo.Add(list_ProgramInfo_nested);
                                    }
                                }
                            }
                            #endregion "Get Program Detail"

                        }
                    }
                }
            }
            #endregion
        }


        /// <summary>
        /// Returns the lineup read from FileLocationPath; Channel1 entries whose id also appears in
        /// compareChannelLineUp are replaced in place by copies of the stored channel that carry
        /// the programmes of compareChannelLineUp's channel.
        /// </summary>
        public static channel_lineup CompareDeserializeData(string xmlFileName, channel_lineup compareChannelLineUp)
        {
            channel_lineup cLineup = null;
            // FileLocationPath comes from ReadEPGConfigFile; when it is null the concatenation
            // yields a backslash followed by the file name.
            string xmlPath = GarneliaSession.FileLocationPath + "\\" + xmlFileName;

            XmlSerializer serializer = new XmlSerializer(typeof(channel_lineup));
            using (FileStream fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                cLineup = (channel_lineup)serializer.Deserialize(XmlReader.Create(fs, GetSafeXmlReaderSettings()));
                fs.Close();
            }

            // Returned with default fields when the stored lineup lacks RoomType or Program_data.
            channel_lineup newChannelLineup = new channel_lineup();

            // Get basic channels just to list them in tabs at bottom
            if (cLineup != null &&
                cLineup.RoomType != null && cLineup.Program_data != null)
            {
                List<program_data> programDataList = cLineup.Program_data;
                newChannelLineup.RoomType = cLineup.RoomType;
                newChannelLineup.ServiceProvider = cLineup.ServiceProvider;
                // Program_data is the same list object as cLineup's, so the replacements below
                // change the lineup that the loops are walking.
                newChannelLineup.Program_data = cLineup.Program_data;
                foreach (roomtype rt in cLineup.RoomType)
                {
                    if (rt.Channel != null)
                    {
                        foreach (channel channelItemDefault in rt.Channel)
                        {
                            foreach (program_data pgData in programDataList)
                            {
                                if (pgData.Channel1 != null)
                                {
                                    // A program_data block that lacks the room-type channel is
                                    // skipped for it.
                                    channel prevChannelItem = pgData.Channel1.FirstOrDefault(d => d.id == channelItemDefault.id);
                                    if (prevChannelItem != null)
                                    {
                                        // Every block of compareChannelLineUp that holds the
                                        // channel produces a replacement, for each stored block
                                        // that holds it, so the last one processed is what
                                        // remains.
                                        List<program_data> compProgramDataList = compareChannelLineUp.Program_data;
                                        foreach (program_data pdata in compProgramDataList)
                                        {
                                            if (pdata.Channel1 != null)
                                            {
                                                if (pdata.Channel1.Any(d => d.id == channelItemDefault.id))
                                                {
                                                    channel compChannelData = pdata.Channel1.First(d => d.id == channelItemDefault.id);
                                                    if (compChannelData != null)
                                                    {
                                                        // The new channel takes its tuning and naming fields
                                                        // from the stored channel and only the programmes
                                                        // from the compared one; fields not set here keep
                                                        // their defaults.
                                                        channel channelData = new channel();
                                                        channelData.modulation = prevChannelItem.modulation;
                                                        channelData.antenna_type = prevChannelItem.antenna_type;
                                                        channelData.frequency = prevChannelItem.frequency;
                                                        channelData.qam_major = prevChannelItem.qam_major;
                                                        channelData.qam_minor = prevChannelItem.qam_minor;
                                                        channelData.channel_desc = prevChannelItem.channel_desc;
                                                        channelData.channel_name = prevChannelItem.channel_name;
                                                        channelData.channel_number = prevChannelItem.channel_number;
                                                        channelData.id = prevChannelItem.id;
                                                        foreach (program prgDetail in compChannelData.Program)
                                                        {
                                                            // Each programme is copied field by field, so the
                                                            // result shares no program objects with
                                                            // compareChannelLineUp.
                                                            program prg = new program();
                                                            prg.title = prgDetail.title;
                                                            prg.id = prgDetail.id;
                                                            prg.genre_id = prgDetail.genre_id;
                                                            prg.start = prgDetail.start;
                                                            prg.rating = prgDetail.rating;
                                                            prg.duration = prgDetail.duration;
                                                            channelData.Program.Add(prg);
                                                        }
                                                        // Replacement happens only in the first program_data
                                                        // block, at the last entry with this id; a channel
                                                        // found only in later blocks is left unchanged.
                                                        // Example: Channel1 [A, B, C] with B replaced:
                                                        // Insert at 1 gives [A, B', B, C], then RemoveAt(2)
                                                        // gives [A, B', C].
                                                        int nIndex = newChannelLineup.Program_data[0].Channel1.FindLastIndex(d => d.id == compChannelData.id);
                                                        if (nIndex != -1)
                                                        {
                                                            newChannelLineup.Program_data[0].Channel1.Insert(nIndex, channelData);
                                                            newChannelLineup.Program_data[0].Channel1.RemoveAt(nIndex + 1);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return newChannelLineup;
        }
    }
}
