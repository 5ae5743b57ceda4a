/*
 * Builds a channel_lineup object graph from the gallery and program lists in JSonParserCollection
 * and serializes it with XmlSerializer into an EPG XML file. The temp variants write a separate
 * file in the application base directory. The main variants write the EPG file in
 * GarneliaSession.FileLocationPath. There, an empty marker file named by Constants.MANUAL_UPDATE
 * in the base directory chooses between plain overwrite and merging with the existing document
 * through CompareDeserializeData. writeHeadendtoXml creates that marker, so once a manual or
 * merged write has happened, every later automatic run merges instead of overwriting. Each failure
 * is rethrown as a new Exception whose message begins with the method name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SolnoLin
{
    class WriteChannelXML
    {
        /// <summary>
        /// fill_EPGchannelmap: Fills a 'channel_lineup' object from the parsed collections
        /// and calls 'writeHeadendtoTEMPXml' to create the temporary EPG xml document.
        /// </summary>
        public void fill_EPGchannelmap()
        {
            Logs.WriteDebugLog("WriteChannelXML::fill_EPGchannelmap::STARTS", DebugLogType.Service);
            // This prefix leads the wrapped exception message, so the caller can see which entry
            // point failed. The original exception survives only as text from e.ToString(), not as
            // InnerException.
            const string CONST_WRITESTREAM_FILLEPGCHANNELMAP_NAME = "WriteChannelXML::fill_EPGchannelmap()::";
            try
            {
                channel_lineup objChannel_lineup = fill_channelMapCollection();
                // The lineup is fully built before the file is opened. If building throws, the
                // temporary file is left as it was.
                writeHeadendtoTEMPXml(ref objChannel_lineup);
                Logs.WriteDebugLog("WriteChannelXML::fill_EPGchannelmap::ENDS", DebugLogType.Service);
            }
            catch (Exception e)
            {
                // Any failure here, including an IO error from writing, gets the "Invalid JSON
                // File." text. The inner text already carries the prefix of the method that
                // failed, so nested prefixes appear.
                throw new Exception(CONST_WRITESTREAM_FILLEPGCHANNELMAP_NAME + "\nInvalid JSON File.\n" + e.ToString());
            }


        }
        /// <summary>
        /// fill_channelmap: Fills a 'channel_lineup' object from the parsed collections and writes the EPG xml document.
        /// Without the manual update marker file the lineup is written as is, otherwise it is merged with the existing document first.
        /// </summary>
        public void fill_channelmap()
        {
            Logs.WriteDebugLog("WriteChannelXML::fill_channelmap::STARTS", DebugLogType.Service);
            const string CONST_WRITESTREAM_FILLCHANNELMAP_NAME = "WriteChannelXML::fill_channelmap()::";
            try
            {
                channel_lineup objChannel_lineup = fill_channelMapCollection();
                // The marker's existence is the only switch. Without it the new lineup replaces
                // the EPG file outright.
                if(!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\" + Constants.MANUAL_UPDATE))
                {
                   writeHeadendtoXmlAutoUpdate(ref objChannel_lineup);
                }
                else
                {
                    // Merges the freshly built lineup with the existing document named by
                    // EPG_XML_FILENAME. The merged result, not the new lineup, is what gets
                    // written.
                    channel_lineup objSourceChannelLineup = SolnoLin.CompareDeserializeData(Constants.EPG_XML_FILENAME, objChannel_lineup);
                    // This write also creates the marker if it is missing. The merge path keeps it
                    // in place for later runs.
                    writeHeadendtoXml(ref objSourceChannelLineup);
                }
               
                Logs.WriteDebugLog("WriteChannelXML::fill_channelmap::ENDS", DebugLogType.Service);
            }
            catch (Exception e)
            {
                throw new Exception(CONST_WRITESTREAM_FILLCHANNELMAP_NAME + "\nInvalid JSON File.\n" + e.ToString());
            }


        }
        /// <summary>
        /// fill_channelmapTempService: Fills a 'channel_lineup' object from the parsed collections
        /// and calls 'writeHeadendtoTEMPXml' to create the temporary EPG xml document.
        /// </summary>
        public void fill_channelmapTempService()
        {
            Logs.WriteDebugLog("WriteChannelXML::fill_channelmapTempService::STARTS", DebugLogType.Service);
            const string CONST_WRITESTREAM_FILLCHANNELMAP_NAME = "WriteChannelXML::fill_channelmapTempService()::";
            try
            {
                channel_lineup objChannel_lineup = fill_channelMapCollection();

                // Follows the same steps as fill_EPGchannelmap. Only the name in the log and error
                // text differs.
                writeHeadendtoTEMPXml(ref objChannel_lineup);
                Logs.WriteDebugLog("WriteChannelXML::fill_channelmapTempService::ENDS", DebugLogType.Service);
            }
            catch (Exception e)
            {
                throw new Exception(CONST_WRITESTREAM_FILLCHANNELMAP_NAME + "\nInvalid JSON File.\n" + e.ToString());
            }


        }
        /// <summary>
        /// fill_channelmapService: Fills a 'channel_lineup' object from the parsed collections and writes the EPG xml document.
        /// Without the manual update marker file the lineup is written as is, otherwise it is merged with the existing document first.
        /// </summary>
        public void fill_channelmapService()
        {
            Logs.WriteDebugLog("WriteChannelXML::fill_channelmapService::STARTS", DebugLogType.Service);
            const string CONST_WRITESTREAM_FILLCHANNELMAP_NAME = "WriteChannelXML::fill_channelmapService()::";
            try
            {
                channel_lineup objChannel_lineup = fill_channelMapCollection();

                // Uses the same marker decision as fill_channelmap, so the two methods produce
                // identical files from identical input.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\" + Constants.MANUAL_UPDATE))
                {
                    writeHeadendtoXmlAutoUpdate(ref objChannel_lineup);
                }
                else
                {
                    channel_lineup objSourceChannelLineup = SolnoLin.CompareDeserializeData(Constants.EPG_XML_FILENAME, objChannel_lineup);
                    writeHeadendtoXml(ref objSourceChannelLineup);
                }

                Logs.WriteDebugLog("WriteChannelXML::fill_channelmapService::ENDS", DebugLogType.Service);
            }
            catch (Exception e)
            {
                throw new Exception(CONST_WRITESTREAM_FILLCHANNELMAP_NAME + "\nInvalid JSON File.\n" + e.ToString());
            }


        }

        /// <summary>
        /// fill_channelMapCollection:   Creates 'class channel_lineup object' and assigns all required initial
        /// parameters which will be used in all the functions. This function is called from all various overloaded functions.
        /// </summary>
        private channel_lineup fill_channelMapCollection()
        {
            Logs.WriteDebugLog("WriteChannelXML::fill_channelMapCollection::STARTS", DebugLogType.Service);
            const string CONST_WRITESTREAM_FILLCHANNEL_NAME = "WriteChannelXML::fill_channelMapCollection()::";
            // Created outside the try block. Any failure is rethrown, so the return at the end is
            // reached only after a complete build.
            channel_lineup collectn_ChannelMap = new channel_lineup();
            try
            {
                // x is never changed and stays 0, so each inner gallery list contributes only its
                // first item. y counts the channels added so far.
                int x = 0;
                int y = 0;
                // sp, rt, pd, tp and tpt are single instances shared by all channels. Each of them
                // goes into the lineup once, after the loop.
                ServiceProvider sp = new ServiceProvider();
                sp.name = Constants.CONST_SERVICEPROVIDER;
                roomtype rt = new roomtype();
                rt.name = Constants.CONST_ROOMTYPE;
                program prog;
                program_data pd = new program_data();
                type tp = new type();
                type_map tpt = new type_map();
                channel ch = null;
                channel chMain = null;
                foreach (List<GalleryInfo> yLst in JSonParserCollection.list_GalleryInfo)
                {
                    // One null inner list aborts the whole build, and the exception is wrapped
                    // again at the end of this method.
                    if (yLst == null)
                        throw new Exception("Invalid object y.");


                    if (yLst.Count == 0)
                    {
                    }
                    else
                    {
                        // Each source gets two channel objects. chMain carries the program
                        // schedule and goes into program_data. ch carries tuning details and goes
                        // into the room type.
                        chMain = new channel();
                        chMain.id = Convert.ToString(yLst[x].source);

                        // Every program list is scanned for every channel. When several lists
                        // start with the same source, all their programs collect in the same
                        // chMain.
                        foreach (List<ProgramInfo> yLstInfo in JSonParserCollection.list_ProgramInfo)
                        {
                            if (yLstInfo == null)
                                throw new Exception("Invalid object yLst.");

                            // Program lists are matched to the channel by the source of their
                            // first item; a list that shares that source from the second item on
                            // never matches. Empty program lists are skipped, so [0] cannot throw.
                            if (yLstInfo.Count == 0)
                            {

                            }
                            else if (yLst[x].source == yLstInfo[0].source)
                            {
                                foreach (var prog_info in yLstInfo)
                                {
                                    // genre_id "0" and an empty rating are fixed values. Only
                                    // title, duration, synopsis, id and start time come from the
                                    // parsed item.
                                    prog = new program();
                                    prog.title = prog_info.title;
                                    prog.duration = prog_info.duration;
                                    prog.genre_id = "0";
                                    prog.synopsis = prog_info.synopsis;
                                    prog.id = prog_info.ProgramID;
                                    prog.rating = "";
                                    // Start is stored as whatever text Convert.ToString gives for
                                    // starttime, so its format follows that conversion.
                                    prog.start = Convert.ToString(prog_info.starttime);
                                    chMain.Program.Add(prog);
                                }
                            }
                        }
                        ch = new channel();
                        // The automatic lineup always uses "64QAM", whereas fill_channelmapManual
                        // takes the modulation from each item.
                        ch.modulation = "64QAM";
                        ch.antenna_type = Constants.CONST_ANTENNA;
                        ch.frequency = Convert.ToString(yLst[x].number);
                        ch.qam_major = yLst[x].major;
                        ch.qam_minor = yLst[x].minor;
                        ch.channel_desc = yLst[x].name;
                        ch.channel_name = yLst[x].name;
                        ch.channel_number = Convert.ToString(yLst[x].number);
                        ch.id = Convert.ToString(yLst[x].source);
                        // Derives the display number and frequency, and overwrites the frequency
                        // set from number above on every path. Number "0" with major "7" and minor
                        // "2" gives channel_number "7" + CONST_HYPHEN + "2" and frequency "7".
                        // Minor "0" instead gives channel_number "7". Number "12" with an empty
                        // major gives qam_major and frequency "12". Number "12" with major "7"
                        // keeps "12" as the number and uses "7" as the frequency.
                        if (ch.channel_number.ToString() == string.Empty || ch.channel_number.ToString() == "0")
                        {
                            if (ch.qam_minor.ToString() == string.Empty || ch.qam_minor.ToString() == "0")
                            {
                                ch.channel_number = ch.qam_major;
                            }
                            else
                            {
                                ch.channel_number = ch.qam_major + Constants.CONST_HYPHEN + ch.qam_minor;
                            }
                            ch.frequency = ch.qam_major;
                        }
                        else
                        {
                            if (ch.qam_major.ToString() == string.Empty || ch.qam_major.ToString() == "0")
                            {
                                ch.qam_major = ch.channel_number;
                                ch.frequency = ch.channel_number;
                            }
                            else
                            {
                                ch.frequency = ch.qam_major;
                            }
                        }
                        // Clearing Program leaves the tuning channel with no schedule, because
                        // programs are kept only in chMain under program_data.
                        ch.Program = null;
                        // tp is one shared object, so Type ends up holding the same instance once
                        // for each of the first CONST_PROGRAMNO channels. Each pass rewrites the
                        // same two values.
                        if (y < Constants.CONST_PROGRAMNO)
                        {
                            tp.name = Constants.CONST_PROGRAM;
                            tp.genre_id = "0";
                            tpt.Type.Add(tp);
                        }
                        // Both objects are added in the same pass, so RoomType channels and
                        // program_data channels keep the same count and order.
                        rt.Channel.Add(ch);
                        pd.Channel1.Add(chMain);
                        y++;
                    }
                   
                }
                // These are added even when no channel was produced. An empty source therefore
                // still gives a lineup with one provider, room type and program_data whose lists
                // are empty.
                pd.Type_map.Add(tpt);
                collectn_ChannelMap.ServiceProvider.Add(sp);
                collectn_ChannelMap.RoomType.Add(rt);
                collectn_ChannelMap.Program_data.Add(pd);
                Logs.WriteDebugLog("WriteChannelXML::fill_channelMapCollection::ENDS", DebugLogType.Service);
            }
            catch (Exception e)
            {
                // fill_EPGchannelmap and the other callers wrap this exception again, so the final
                // message holds two method prefixes.
                throw new Exception(CONST_WRITESTREAM_FILLCHANNEL_NAME + "\nInvalid JSON File.\n" + e.ToString());
            }
            return collectn_ChannelMap;
        }

        /// <summary>
        /// Builds the lineup like fill_channelMapCollection but reads list_GalleryInfoManual and
        /// skips empty lists with continue. It always writes through writeHeadendtoXml without
        /// merging, which also creates the marker, so later automatic runs switch to the merge
        /// path.
        /// </summary>
        public void fill_channelmapManual()
        {
            Logs.WriteDebugLog("WriteChannelXML::fill_channelmapManual::STARTS", DebugLogType.Service);
            const string CONST_WRITESTREAM_FILLCHANNELMAP_NAME = "WriteChannelXML::fill_channelmapManual()::";
            try
            {
                channel_lineup collectn_ChannelMap = new channel_lineup();
                int x = 0;
                int y = 0;
                ServiceProvider sp = new ServiceProvider();
                sp.name = Constants.CONST_SERVICEPROVIDER;
                roomtype rt = new roomtype();
                rt.name = Constants.CONST_ROOMTYPE;
                program prog;
                program_data pd = new program_data();
                type tp = new type();
                type_map tpt = new type_map();
                channel ch = null;
                channel chMain = null;
                // As in the automatic list, an empty inner list is skipped with no channel added.
                foreach (List<GalleryInfo> yLst in JSonParserCollection.list_GalleryInfoManual)
                {
                    if (yLst == null)
                        throw new Exception("Invalid object y.");
                    if (yLst.Count == 0)
                        continue;
                    chMain = new channel();
                    chMain.id = Convert.ToString(yLst[x].source);

                    foreach (List<ProgramInfo> yLstInfo in JSonParserCollection.list_ProgramInfo)
                    {
                        if (yLstInfo == null)
                            throw new Exception("Invalid object yLst.");
                        if (yLstInfo.Count == 0)
                        {

                        }
                        else if (yLst[x].source == yLstInfo[0].source)
                        {
                            foreach (var prog_info in yLstInfo)
                            {
                                prog = new program();
                                prog.title = prog_info.title;
                                prog.duration = prog_info.duration;
                                prog.genre_id = "0";
                                prog.synopsis = prog_info.synopsis;
                                prog.id = prog_info.ProgramID;
                                prog.rating = "";
                                prog.start = Convert.ToString(prog_info.starttime);
                                chMain.Program.Add(prog);
                            }
                        }
                    }
                    ch = new channel();
                    // Modulation comes from the item here rather than the fixed value used by the
                    // automatic build.
                    ch.modulation = yLst[x].modulation;
                    ch.antenna_type = Constants.CONST_ANTENNA;
                    ch.frequency = Convert.ToString(yLst[x].number);
                    ch.qam_major = yLst[x].major;
                    ch.qam_minor = yLst[x].minor;
                    ch.channel_desc = yLst[x].name;
                    ch.channel_name = yLst[x].name;
                    ch.channel_number = Convert.ToString(yLst[x].number);
                    ch.id = Convert.ToString(yLst[x].source);
                    // Follows the same number and frequency rules as the automatic build, with the
                    // same worked cases.
                    if (ch.channel_number.ToString() == string.Empty || ch.channel_number.ToString() == "0")
                    {
                        if (ch.qam_minor.ToString() == string.Empty || ch.qam_minor.ToString() == "0")
                        {
                            ch.channel_number = ch.qam_major;
                        }
                        else
                        {
                            ch.channel_number = ch.qam_major + Constants.CONST_HYPHEN + ch.qam_minor;
                        }
                        ch.frequency = ch.qam_major;
                    }
                    else
                    {
                        if (ch.qam_major.ToString() == string.Empty || ch.qam_major.ToString() == "0")
                        {
                            ch.qam_major = ch.channel_number;
                            ch.frequency = ch.channel_number;
                        }
                        else
                        {
                            ch.frequency = ch.qam_major;
                        }
                    }
                    ch.Program = null;
                    if (y < Constants.CONST_PROGRAMNO)
                    {
                        tp.name = Constants.CONST_PROGRAM;
                        tp.genre_id = "0";
                        tpt.Type.Add(tp);
                    }
                    rt.Channel.Add(ch);
                    pd.Channel1.Add(chMain);
                    y++;
                }
                pd.Type_map.Add(tpt);
                collectn_ChannelMap.ServiceProvider.Add(sp);
                collectn_ChannelMap.RoomType.Add(rt);
                collectn_ChannelMap.Program_data.Add(pd);
                // Writing here always replaces the EPG file with the manual lineup and ensures the
                // marker exists.
                writeHeadendtoXml(ref collectn_ChannelMap);
                Logs.WriteDebugLog("WriteChannelXML::fill_channelmap::ENDS", DebugLogType.Service);
            }
             catch (Exception e)
            {
                throw new Exception(CONST_WRITESTREAM_FILLCHANNELMAP_NAME  + "\nInvalid JSON File.\n" + e.ToString());
            }
        }
        /// <summary>
        /// writeHeadendtoXml: to modify/create the EPG xml document in the session file location path
        /// and create the manual update marker file if it does not exist.
        /// <param name="channeldata">channel_lineup object</param>
        /// </summary>
        private void writeHeadendtoXml(ref channel_lineup channeldata)
        {
            Logs.WriteDebugLog("WriteChannelXML::writeHeadendtoXml::STARTS", DebugLogType.Service);
            const string CONST_WRITESTREAM_WRITEHEADEND_EBROKER_NAME = "WriteChannelXML::writeHeadendtoXml()::";
            try
            {
                // A new serializer is built on every call for the channel_lineup type.
                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(channel_lineup));

                // This StreamWriter constructor overwrites any existing file at that path rather
                // than appending.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(GarneliaSession.FileLocationPath + @"\" + Constants.EPG_XML_FILENAME))
                {
                    writer.Serialize(file, channeldata);
                    file.Close();
                    file.Dispose();
                }
                // The marker is created only after the XML was written, so a failed serialization
                // leaves no new marker. The stream from File.Create is closed at once so the empty
                // file is not held open.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\" + Constants.MANUAL_UPDATE))
                {
                    FileStream fs = File.Create(AppDomain.CurrentDomain.BaseDirectory + @"\" + Constants.MANUAL_UPDATE);
                    fs.Close();
                }
                  Logs.WriteDebugLog("WriteChannelXML::writeHeadendtoXml::ENDS", DebugLogType.Service);
            }
             catch (Exception e)
            {
                throw new Exception(CONST_WRITESTREAM_WRITEHEADEND_EBROKER_NAME + e.ToString());
            }
        }
        /// <summary>
        /// Performs the same overwrite of the session EPG file as writeHeadendtoXml but never
        /// creates the marker, so automatic runs keep overwriting. Its log and error text use the
        /// writeHeadendtoXml name.
        /// </summary>
        private void writeHeadendtoXmlAutoUpdate(ref channel_lineup channeldata)
        {
            Logs.WriteDebugLog("WriteChannelXML::writeHeadendtoXml::STARTS", DebugLogType.Service);
            const string CONST_WRITESTREAM_WRITEHEADEND_EBROKER_NAME = "WriteChannelXML::writeHeadendtoXml()::";
            try
            {
                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(channel_lineup));

                using (System.IO.StreamWriter file = new System.IO.StreamWriter(GarneliaSession.FileLocationPath + @"\" + Constants.EPG_XML_FILENAME))
                {
                    writer.Serialize(file, channeldata);
                    file.Close();
                    file.Dispose();
                }
                Logs.WriteDebugLog("WriteChannelXML::writeHeadendtoXml::ENDS", DebugLogType.Service);
            }
            catch (Exception e)
            {
                throw new Exception(CONST_WRITESTREAM_WRITEHEADEND_EBROKER_NAME + e.ToString());
            }
        }

        /// <summary>
        /// writeHeadendtoTEMPXml: to modify/create the temporary EPG xml document in the application base directory.
        /// <param name="channeldata">channel_lineup object</param>
        /// </summary>
        private void writeHeadendtoTEMPXml(ref channel_lineup channeldata)
        {
            Logs.WriteDebugLog("WriteChannelXML::writeHeadendtoTEMPXml::STARTS", DebugLogType.Service);
            const string CONST_WRITESTREAM_WRITEHEADEND_EBROKER_NAME = "WriteChannelXML::writeHeadendtoTEMPXml()::";
            try
            {
                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(channel_lineup));

                // The temp document goes to the application base directory under
                // TEMP_EPG_XML_FILENAME. It leaves the session EPG file and the marker untouched.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\" + Constants.TEMP_EPG_XML_FILENAME))
                {
                    writer.Serialize(file, channeldata);
                    file.Close();
                    file.Dispose();
                }
                Logs.WriteDebugLog("WriteChannelXML::writeHeadendtoTEMPXml::ENDS", DebugLogType.Service);
            }
             catch (Exception e)
            {
                throw new Exception(CONST_WRITESTREAM_WRITEHEADEND_EBROKER_NAME + e.ToString());
            }
        }
    }
}
