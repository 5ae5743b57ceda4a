/*
 * Turns JSON replies from a REST service, and one programme file on disk, into lists of model
 * objects held in static fields of JSonParserCollection. Each method deserializes with
 * JavaScriptSerializer into nested dictionaries and object arrays, then walks the top-level
 * entries. Every method except GenerLog_JSON first throws the service's err.msg when an entry has
 * both err and stat keys and stat is "fail". Every method except ParseProgramInformation assigns a
 * fresh list to its field, and ParseProgramInformation appends instead. A failure stops parsing at
 * once, leaves the field holding whatever was added before it, and reaches the caller as a plain
 * Exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using System.Web;
using System.Web.Script.Serialization;
using System.Collections;


namespace SolnoLin
{
   internal class GarneliaJsonParser
    {
        /// <summary>
        /// sJson is the reply's JSON text. The top level is an object whose values are each objects
        /// holding an "mso" array.
        /// </summary>
        public static List<Headend> HeadendLog_JSON(string sJson)
        {
            try
            {
                Logs.WriteDebugLog("GarneliaJsonParser::HeadendLog_JSON::Starts", DebugLogType.Service);
                
                // The list is replaced before the JSON is even deserialized. If the reply then
                // turns out to be malformed, the previous result is already gone and the field
                // holds an empty or partly filled list.
                JSonParserCollection.listHeadend = new List<Headend>();

                var oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // To increase the maximum acceptable length for string content
                oSerializer.MaxJsonLength = Int32.MaxValue;

                // DeserializeObject gives nested Dictionary<string, object> for JSON objects and
                // object[] for JSON arrays, and every cast below relies on that shape.
                var oObject_X = oSerializer.DeserializeObject(sJson);

///***********************  oObjectRow ***********************************

                if (oObject_X == null)
                    throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object x.");

                // This is a direct cast, so a top-level JSON array or scalar throws
                // InvalidCastException here rather than reaching the null test, and the catch
                // below rewraps it.
                var oObjectRow = (IDictionary<string, object>)oObject_X;
                if (oObjectRow == null)
                    throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object s.");

/*******************************************************************************/

                IDictionary<string, object> oObjRow, oObjError;
                object oObjV1;
                Headend oReadHeadend;
                IDictionary<string, object> oObjHeadEnd;
                object oObjHeaden;
                IDictionary<string, object> oObjHead;
                object oObjDevice;
                IDictionary<string, object> oObjDevice1;
                string sDevType;
                string sTVType;

                // Each top-level value is handled as one reply entry. The mso items of all entries
                // go into the same list, so several entries produce one combined result.
                foreach (var oMSOList in oObjectRow)
                {
                    oObjRow = (IDictionary<string, object>)oMSOList.Value;

//// ********** Error and Status check from REST call [ Start ] **********
                    if (null != oObjRow)
                    {
                        // A reply counts as failed only when it has both err and stat and stat
                        // equals "fail" exactly. An entry with err but no stat, or with any other
                        // stat, is parsed as ordinary data.
                        if (oObjRow.ContainsKey("err") && oObjRow.ContainsKey("stat"))
                        {
                            if (oObjRow["stat"].ToString() == "fail")
                            {
                                oObjError = (IDictionary<string, object>)oObjRow["err"];
                                // Only err.msg is kept. It becomes the message of the exception
                                // the caller finally receives, and the rest of err is dropped.
                                throw new Exception(oObjError["msg"].ToString());
                            }
                        }
                    }
//// ********** Error and Status check from REST call [ END ] **********

                    if (oObjRow["mso"] == null)
                        throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object mso.");

                    // The indexer throws KeyNotFoundException when a key is absent. The == null
                    // tests in these methods therefore catch only a key that is present with a
                    // JSON null value. Both cases end in the catch and are rewrapped.
                    oObjV1 = oObjRow["mso"];

/************************ Mso [ START ] **************************/

                    #region for MSOID and NAME
                    foreach (var oObjV in (oObjV1 as object[]))
                    {
                        // Each mso item gets a fresh Headend. lstDevType starts empty and is
                        // filled only by the device loop further down, so an item without Y or P
                        // devices keeps an empty list.
                        oReadHeadend = new Headend();
                        oReadHeadend.lstDevType = new List<string>();
                        oReadHeadend.strMsoID = string.Empty;
                        oObjHeadEnd = (IDictionary<string, object>)oObjV;
                        if (oObjHeadEnd == null)
                            throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object v1.");
                        if (oObjHeadEnd["id"] == null)
                            throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object id.");
                        if (oObjHeadEnd["name"] == null)
                            throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object name.");

                        // Convert.ToString renders a JSON number as its text, so id and name may
                        // arrive either as numbers or as strings.
                        oReadHeadend.strMsoID = Convert.ToString(oObjHeadEnd["id"]);
                        oReadHeadend.strName = Convert.ToString(oObjHeadEnd["name"]);
                        #endregion

/************************ Mso [ END ] **************************/

///************************ Headend [ START ]**************************

                        #region for HeadendID

                        if (oObjHeadEnd["headend"] == null)
                            throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object headend.");

                        // headend must be a JSON object holding id, dtv and city. Its values are
                        // copied onto the same Headend as the mso id and name, not onto a separate
                        // object.
                        oObjHeaden = oObjHeadEnd["headend"];
                        oObjHead = (IDictionary<string, object>)oObjHeaden;
                        if (oObjHead["id"] == null)
                            throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object id.");
                        if (oObjHead["dtv"] == null)
                            throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object dtv.");
                        if (oObjHead["city"] == null)
                            throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object city.");

                        oReadHeadend.strHeadendID = Convert.ToString(oObjHead["id"]);
                        oReadHeadend.strDtv = Convert.ToString(oObjHead["dtv"]);
                        oReadHeadend.strCity = Convert.ToString(oObjHead["city"]);
                        #endregion

///************************ Headend [ END ]**************************

///************************ Device [ START ]**************************

                        
                        #region for DVR Devices

                        if (oObjHeadEnd["device"] == null)
                            throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object device.");

                        oObjDevice = oObjHeadEnd["device"];
                        // sDevType joins every device type of this mso item end to end, and it
                        // drives the filter after the loop. The headend is skipped only when
                        // device has exactly one entry and that joined text contains an upper-case
                        // X. One device typed X is dropped. Devices X and Y are kept, one device
                        // typed x is kept, and an empty device array (length 0) is kept.
                        sDevType = string.Empty;
                        // If device is not a JSON array, the as-cast gives null and this foreach
                        // throws NullReferenceException, which ends the whole parse.
                        foreach (var oObjList_Device in (oObjDevice as object[]))
                        {

                            oObjDevice1 = (IDictionary<string, object>)oObjList_Device;

                            if (oObjDevice1["type"] == null)
                                throw new Exception("GarneliaJsonParse::HeadendLog_JSON()::Invalid object device type.");
                            
                            sTVType = Convert.ToString(oObjDevice1["type"]);
                            sDevType += sTVType;
                            // Y and P are compared case-insensitively through ToUpper, but the
                            // type is stored in its original case. For devices typed y, X and P,
                            // lstDevType becomes [y, P].
                            if (sTVType != string.Empty && (sTVType.ToUpper() == "Y" || sTVType.ToUpper() == "P"))
                                oReadHeadend.lstDevType.Add(sTVType);
                        }

                      /// Check DVR type and add to the list                          
                        if((oObjDevice as object[]).Length != 1 || !sDevType.Contains("X"))
                            JSonParserCollection.listHeadend.Add(oReadHeadend);
                        #endregion
                    }
                }
///************************ Device [ENd]**************************                
            }

            catch (Exception ex)
            {                
                // Rewrapping keeps only the message text, so callers see a plain Exception with no
                // original type, inner exception or stack trace to tell a KeyNotFoundException
                // from a service err.msg.
                throw new Exception(ex.Message);
            }
            // The end log is written only on success, because every failure leaves through the
            // throw above.
            Logs.WriteDebugLog("GarneliaJsonParser::HeadendLog_JSON::Ends", DebugLogType.Service);
            // The returned list is the same instance stored in JSonParserCollection.listHeadend,
            // so changes the caller makes to it show in the shared field. A later call assigns a
            // new list to the field and leaves this one untouched.
            return JSonParserCollection.listHeadend;
            


        }

        /// <summary>
        /// sJson is the reply's JSON text. Only entries with both a non-empty url and a non-empty
        /// filename reach todaydata, while missing or null keys throw.
        /// </summary>
        public static void Today_JSON(string sJson)
        {
            try
            {
                Logs.WriteDebugLog("GarneliaJsonParser::Today_JSON::Starts", DebugLogType.Service);

                var oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

                // To increase the maximum acceptable length for string content
                oSerializer.MaxJsonLength = Int32.MaxValue;
                var oObject_X = oSerializer.DeserializeObject(sJson);
                if (oObject_X == null)
                    throw new Exception("GarneliaJsonParse::Today_JSON()::Invalid object x.");
                // The list is replaced only after deserialization has succeeded. Malformed JSON
                // therefore throws first and leaves the previous todaydata in place.
                JSonParserCollection.todaydata = new List<TodayData>();
///***********************  oObjectRow ***********************************


                var oObjectRow = (IDictionary<string, object>)oObject_X;
                if (oObjectRow == null)
                   throw new Exception("GarneliaJsonParse::Today_JSON()::Invalid object s.");

/*******************************************************************************/

                IDictionary<string, object> oObjRow;
                IDictionary<string, object> oObjError;
                object oObjV1;
                TodayData oReadtoday;
                IDictionary<string, object> oObjT;


                // Every top-level entry contributes its SLIVE_url items to the single todaydata
                // list, in array order.
                foreach (var oMSOList in oObjectRow)
                {
                    oObjRow = (IDictionary<string, object>)oMSOList.Value;
                    if (oObjRow == null)
                        throw new Exception("GarneliaJsonParse::Today_JSON()::Invalid object slive.");

//// ********** Error and Status check from REST call [ Start ] **********
                    if (null != oObjRow)
                    {
                        if (oObjRow.ContainsKey("err") && oObjRow.ContainsKey("stat"))
                        {
                            if (oObjRow["stat"].ToString() == "fail")
                            {
                                oObjError = (IDictionary<string, object>)oObjRow["err"];
                                throw new Exception(oObjError["msg"].ToString());
                            }
                        }
                    }
//// ********** Error and Status check from REST call [ END ] **********
                    if (oObjRow["SLIVE_url"] == null)
                        throw new Exception("GarneliaJsonParse::Today_JSON()::Invalid object SLIVE_url.");
                    // SLIVE_url must be a JSON array of objects. A non-array gives null from the
                    // as-cast, and the foreach then throws NullReferenceException.
                    oObjV1 = oObjRow["SLIVE_url"];

                   /************************ SLIVE_url [ START ] **************************/
                    #region
                      foreach (var oObjList_dtDelivery_List in (oObjV1 as object[]))
                           {
                               // A TodayData is built for every item even when it is later
                               // skipped. Each of time, url and filename must be present and
                               // non-null before any field is copied.
                               oReadtoday = new TodayData();
                               oObjT = (IDictionary<string, object>)oObjList_dtDelivery_List;

                               if (oObjT == null)
                                   throw new Exception("GarneliaJsonParse::Today_JSON()::Invalid object v1.");
                               if (oObjT["time"] == null)
                                   throw new Exception("GarneliaJsonParse::Today_JSON()::Invalid object time.");
                               if (oObjT["url"] == null)
                                   throw new Exception("GarneliaJsonParse::Today_JSON()::Invalid object url.");
                               if (oObjT["filename"] == null)
                                   throw new Exception("GarneliaJsonParse::Today_JSON()::Invalid object filename.");
                               
                               // time is copied as raw text with no parsing, so any form the
                               // service sends is accepted. An empty time does not stop the item
                               // from being added.
                               oReadtoday.Time = Convert.ToString(oObjT["time"]);
                               oReadtoday.Url = Convert.ToString(oObjT["url"]);
                               oReadtoday.FileName = Convert.ToString(oObjT["filename"]);
                               if (oReadtoday.Url != string.Empty && oReadtoday.FileName != string.Empty)
                                   JSonParserCollection.todaydata.Add(oReadtoday);
                              
                           }
                    #endregion
                }
                                    
              
            }

            catch (Exception ex)
            {
                // The same rewrapping as in HeadendLog_JSON applies here, and the end log below
                // runs only when no exception was thrown.
                throw new Exception(ex.Message);
            }
            Logs.WriteDebugLog("GarneliaJsonParser::Today_JSON::Ends", DebugLogType.Service);
        }

        /// <summary>
        /// sJson is the reply's JSON text. Each top-level entry must hold "genre" and "rep_genre"
        /// arrays.
        /// </summary>
        public static void GenerLog_JSON(string sJson)
        {
            try
            {
                Logs.WriteDebugLog("GarneliaJsonParser::GenerLog_JSON::Starts", DebugLogType.Service);

                var oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                
                // To increase the maximum acceptable length for string content
                oSerializer.MaxJsonLength = Int32.MaxValue;
                var oObject_X = oSerializer.DeserializeObject(sJson);
                if (oObject_X == null)
                    throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object x.");

///***********************  oObjectRow ***********************************

                var oObjectRow = (IDictionary<string, object>)oObject_X;
                if (oObjectRow == null)
                    throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object s.");

/*******************************************************************************/

                IDictionary<string, object> oObjJson;
                object oObj_Genre;
                GenerInfo oGenerinfo;                
                rep_GenerInfo oRep_Genre;
                IDictionary<string, object> oObjGenre;
                object oObjecRep;
                IDictionary<string, object> oObjRe;
                IDictionary<string, object> oObjV1;
               
                // Both lists are created once, so the genres of every top-level entry are kept.
                JSonParserCollection.listGenerInfo = new List<GenerInfo>();
                JSonParserCollection.lstRep_Gener = new List<rep_GenerInfo>();

                // This method has no err/stat check. A failure reply that lacks a genre key
                // therefore surfaces as a key-not-found message instead of the service's err.msg.
                foreach (var inJson in oObjectRow)
                {
                    oObjJson = (IDictionary<string, object>)inJson.Value;
                    if (oObjJson == null)
                        throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object genre.");
                    // genre must be present. The null test below catches only an explicit JSON
                    // null, and an absent key has already thrown at this lookup.
                    oObj_Genre = oObjJson["genre"];
                    if (oObj_Genre == null)
                        throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object obj_gen.");


                    #region for genre
                    // genre must be a JSON array of objects, and its items are added in array
                    // order. Nothing links a genre to its rep_genre entry except the rep_id text
                    // copied onto both.
                    foreach (var inObj_Gener in (oObj_Genre as object[]))
                    {
                        oGenerinfo = new GenerInfo();
                        oObjGenre = (IDictionary<string, object>)inObj_Gener;
                        if (oObjGenre == null)
                            throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object v1.");
                        if (oObjGenre["id"] == null)
                            throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object id.");
                        // The keys are checked and copied one at a time. An item without name
                        // fails after id and rep_id have been read, and that item never reaches
                        // the list.
                        oGenerinfo.id = Convert.ToString(oObjGenre["id"]);
                        if (oObjGenre["rep_id"] == null)  
                            throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object rep_id.");
                        oGenerinfo.rep_id = Convert.ToString(oObjGenre["rep_id"]);
                        if (oObjGenre["name"] == null)
                            throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object name.");
                        oGenerinfo.Name = Convert.ToString(oObjGenre["name"]);

                        // Items from earlier entries, and earlier items of this array, stay in
                        // listGenerInfo if a later item fails.
                        JSonParserCollection.listGenerInfo.Add(oGenerinfo);
                    }
                    

                    #endregion

                    #region for rep_genre
                       // rep_genre is looked up only after every genre item of this entry has been
                       // stored. A missing rep_genre therefore fails with those genres already in
                       // listGenerInfo.
                       if (oObjJson["rep_genre"] == null)
                           throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object rep_gen.");

                       oObjecRep = oObjJson["rep_genre"];

                    // Unlike the genre items, rep_genre items are not tested for null before
                    // indexing. Each must be an object carrying rep_id and name.
                    foreach (var inObj_vod in (oObjecRep as object[]))
                    {

                        oRep_Genre = new rep_GenerInfo();
                        oObjRe = (IDictionary<string, object>)inObj_vod;
                        if (oObjRe["rep_id"] == null)
                            throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object v1_rep.");
                        if (oObjRe["name"] == null)
                            throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object name.");
                        oRep_Genre.rep_id = Convert.ToString(oObjRe["rep_id"]);
                        oRep_Genre.Name = Convert.ToString(oObjRe["name"]);
                        
                        // rep_genre entries of all top-level entries are gathered into the single
                        // lstRep_Gener list.
                        JSonParserCollection.lstRep_Gener.Add(oRep_Genre);
                    }

                    #endregion
                    #region for Checksum                
                        oObjV1 = (IDictionary<string, object>)inJson.Value;
                        if (oObjV1 == null)
                             throw new Exception("GarneliaJsonParse::GenerLog_JSON()::Invalid object checksum.");
                    
                    #endregion
                    }
                     
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            Logs.WriteDebugLog("GarneliaJsonParser::GenerLog_JSON::Ends", DebugLogType.Service);
        }

        /// <summary>
        /// sJson is the reply's JSON text. Each "mso" item becomes one Headend_Country, with the
        /// nested headend's id, dtv and city copied onto it.
        /// </summary>
        public static void Headend_country_JSON(string sJson)
        {
            try
            {
                Logs.WriteDebugLog("GarneliaJsonParser::Headend_country_JSON::Starts", DebugLogType.Service);

                var oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // To increase the maximum acceptable length for string content
                oSerializer.MaxJsonLength = Int32.MaxValue;

                var oObject_X = oSerializer.DeserializeObject(sJson);
                if (oObject_X == null)
                    throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object x.");
                // The list is replaced only after deserialization succeeds, so malformed JSON
                // keeps the previous listHeadend_Country.
                JSonParserCollection.listHeadend_Country = new List<Headend_Country>();

 ///***********************  oObjectRow ***********************************

                var oObjectRow = (IDictionary<string, object>)oObject_X;
                if (oObjectRow == null)
                    throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object s.");

/*******************************************************************************/

                IDictionary<string, object> oObjJson;
                IDictionary<string, object> oObjError;
                object oObj_HCountry;
                Headend_Country oHCountry;
                IDictionary<string, object> oObjCountry;
                object oObjcHeaden;
                IDictionary<string, object> oObjcCountry;
                #region for Authentication
                
                // Each entry first goes through the failure check, then supplies an mso array
                // whose items are all collected into the one list.
                foreach (var inJson in oObjectRow)
                {
                    oObjJson = (IDictionary<string, object>)inJson.Value;
                    if (oObjJson == null)
                        throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object genre.");

///// ********** Error and Status check from REST call [ Start ] **********
                    if (null != oObjJson)
                    {
                        if (oObjJson.ContainsKey("err") && oObjJson.ContainsKey("stat"))
                        {
                            if (oObjJson["stat"].ToString() == "fail")
                            {
                                oObjError = (IDictionary<string, object>)oObjJson["err"];
                                throw new Exception(oObjError["msg"].ToString());
                            }
                        }
                    }
///// ********** Error and Status check from REST call [ END ] **********

                    if (oObjJson["mso"] == null)
                        throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object 'mso' . ");

                    // mso must be a JSON array. Every item yields exactly one Headend_Country,
                    // with no filtering on service_type or any other field.
                    oObj_HCountry = oObjJson["mso"];

                    #region  for Channel Information
                    foreach (var obj_GenerInfo in (oObj_HCountry as object[]))
                    {
                        oHCountry = new Headend_Country();
                        // A non-object item throws InvalidCastException on this cast before the
                        // null test runs.
                        oObjCountry = (IDictionary<string, object>)obj_GenerInfo;
                        if (oObjCountry == null)
                            throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object v1.");
                        if (oObjCountry["id"] == null)
                            throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object 'id' . ");
                        if (oObjCountry["name"] == null)
                            throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object 'name' . ");
                        if (oObjCountry["service_type"] == null)
                            throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object 'service_type' . ");

                        // The mso item's own id and name fill ChannelID and ChannelName, and
                        // service_type is kept as text without any check of its value.
                        oHCountry.ChannelID = Convert.ToString(oObjCountry["id"]);
                        oHCountry.ChannelName = Convert.ToString(oObjCountry["name"]);
                        oHCountry.ServiceType = Convert.ToString(oObjCountry["service_type"]);

                           
 
                     
                        if (oObjCountry["headend"] == null)
                            throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object 'headend' . ");


                        // headend must be a JSON object. A non-object value throws
                        // InvalidCastException on the next cast.
                        oObjcHeaden = oObjCountry["headend"];

                        oObjcCountry = (IDictionary<string, object>)oObjcHeaden;
                        if (oObjcCountry["id"] == null)
                            throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object 'headend id' . ");
                        // The nested id, dtv and city are each checked and copied in turn onto
                        // HeadendID, Head_dtv and City. A missing city therefore fails after the
                        // id and dtv of the same item were read.
                        oHCountry.HeadendID = Convert.ToString(oObjcCountry["id"]);




                        if (oObjcCountry["dtv"] == null)
                            throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object 'headend dtv' . ");
                        oHCountry.Head_dtv = Convert.ToString(oObjcCountry["dtv"]);


                        if (oObjcCountry["city"] == null)
                            throw new Exception("GarneliaJsonParse::Headend_country_JSON()::Invalid object 'headend city' . ");
                        oHCountry.City = Convert.ToString(oObjcCountry["city"]);
                        

                        // The item is added only after every key has passed, so a partly read item
                        // never reaches the list.
                        JSonParserCollection.listHeadend_Country.Add(oHCountry);
                    }

                    #endregion

                }

                #endregion
                 
            }

            catch (Exception ex)
            {
                // Callers receive a plain Exception with only the original message. The end log
                // below is skipped on any failure.
                throw new Exception(ex.Message);
            }
             Logs.WriteDebugLog("GarneliaJsonParser::Headend_country_JSON::Ends", DebugLogType.Service);
        
        }

        /// <summary>
        /// sJson is the reply's JSON text. Each top-level entry supplies a session with id,
        /// user.id, seedkey and expired.
        /// </summary>
        public static void Authenticate_JSON(string sJson)
        {
            try
            {
                Logs.WriteDebugLog("GarneliaJsonParser::Authenticate_JSON::Starts", DebugLogType.Service);
                // Each top-level entry gets its own Authenticate instance in the loop below.
                Authenticate oAuth = new Authenticate();
                var oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // To increase the maximum acceptable length for string content
                oSerializer.MaxJsonLength = Int32.MaxValue;

                var oObject_X = oSerializer.DeserializeObject(sJson);
                if (oObject_X == null)
                    throw new Exception("GarneliaJsonParse::Authenticate_JSON()::Invalid object x. ");
                
                oAuth.strSessionID = string.Empty;
                oAuth.strUserID = string.Empty;
                oAuth.strSeedkey = string.Empty;
                oAuth.strExpired = string.Empty;
                // The list is replaced only after deserialization succeeds. A failure in a later
                // entry leaves the sessions of earlier entries in listAuthenticate.
                JSonParserCollection.listAuthenticate = new List<Authenticate>();

///***********************  oObjectRow ***********************************

                var oObjectRow = (IDictionary<string, object>)oObject_X;
                if (oObjectRow == null)
                    throw new Exception("GarneliaJsonParse::Authenticate_JSON()::Invalid object s. ");

/*******************************************************************************/

                {
                    IDictionary<string, object> oObjRow;
                    IDictionary<string, object> oObjError;
                    Dictionary<string, object> oSession;
                     
                    object oObjUser;
                    IDictionary<string, object> oObjV2;

                    // Every top-level entry that passes the checks adds one Authenticate, so a
                    // reply with several entries yields several sessions, in enumeration order.
                    foreach (var inAuth in oObjectRow)
                    {
                        oObjRow = (IDictionary<string, object>)inAuth.Value;
                        if (oObjRow == null)
                            throw new Exception("GarneliaJsonParse::Authenticate_JSON()::Invalid object IDictionary<string, object> channel. ");

//// ********** Error and Status check from REST call [ Start ] **********
                        if (null != oObjRow)
                        {
                            if (oObjRow.ContainsKey("err") && oObjRow.ContainsKey("stat"))
                            {
                                if (oObjRow["stat"].ToString() == "fail")
                                {
                                    oObjError = (IDictionary<string, object>)oObjRow["err"];
                                    throw new Exception(oObjError["msg"].ToString());
                                }
                            }
                        }
//// ********** Error and Status check from REST call [ END ] **********

                        if (oObjRow["session"] == null)
                            throw new Exception("GarneliaJsonParse::Authenticate_JSON()::Invalid object 'session' . ");

                        // The as-cast works because DeserializeObject builds Dictionary<string,
                        // object> for JSON objects. A session that is not an object gives null
                        // here, and the id lookup on the next line then throws
                        // NullReferenceException.
                        oSession = oObjRow["session"] as Dictionary<string, object>;
                        // Both id and user must be present and non-null. seedkey and expired are
                        // checked only later, after the session and user ids have been read.
                        if (oSession["id"] == null || oSession["user"] == null)
                            throw new Exception("GarneliaJsonParse::Authenticate_JSON()::Invalid object obj1[id] obj1[user] . ");

                        oAuth = new Authenticate();
                        oAuth.strSessionID = Convert.ToString(oSession["id"]);
                        oObjUser = oSession["user"];
                        oObjV2 = (IDictionary<string, object>)oObjUser;
                        // user must be an object with an id key. Convert.ToString turns a JSON
                        // null id into an empty string, so strUserID can end up empty without any
                        // exception.
                        oAuth.strUserID = Convert.ToString(oObjV2["id"]);
                        if (oSession["seedkey"] == null || oSession["expired"] == null)
                            throw new Exception("GarneliaJsonParse::Authenticate_JSON()::Invalid object obj1[seedkey] obj1[expired] . ");

                        // seedkey and expired are stored as text without parsing, so expired keeps
                        // whatever format the service sends.
                        oAuth.strSeedkey = Convert.ToString(oSession["seedkey"]);
                        oAuth.strExpired = Convert.ToString(oSession["expired"]);
                        // The instance is added only after all four values are read, so a session
                        // failing its seedkey or expired check is never stored.
                        JSonParserCollection.listAuthenticate.Add(oAuth);
                    }

                  }

            }

            catch (Exception ex)
            {
                // The message-only rewrap hides which lookup failed beyond the text of the message
                // itself.
                throw new Exception(ex.Message);
            }
             Logs.WriteDebugLog("GarneliaJsonParser::Authenticate_JSON::Ends", DebugLogType.Service);
        }
        
        /// <summary>
        /// sPath is the path of a programme file. The file is read using the system's default ANSI
        /// code page, not UTF-8.
        /// </summary>
        public static void ParseProgramInformation(string sPath)
        {
            try
            {
                Logs.WriteDebugLog("GarneliaJsonParser::ParseProgramInformation::Starts", DebugLogType.Service);

                // File.Exists also returns false for a null, empty or inaccessible path, so all of
                // these end with this message rather than an I/O exception.
                if (!File.Exists(sPath))
                    throw new Exception("GarneliaJsonParse::ParseProgramInformation()::File doesnt exist at this path." + sPath);

                // File.ReadAllText still honours a byte-order mark, so a UTF-8 or UTF-16 file with
                // a BOM is decoded by that mark instead of Encoding.Default.
                string sPIJson = File.ReadAllText(sPath, Encoding.Default);

                JavaScriptSerializer jss = new JavaScriptSerializer();
                // To increase the maximum acceptable length for string content
                jss.MaxJsonLength = Int32.MaxValue;

                var progInfoRow = jss.DeserializeObject(sPIJson);
                if (progInfoRow == null)
                    throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file.");

//***********************  oObjectRow ***********************************


                var oObjectRow = (IDictionary<string, object>)progInfoRow;
                if (oObjectRow == null)
                    throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Invalid IDictionary<string, object> s.");


/*******************************************************************************/
                IDictionary<string, object> oProgInfo;
                IDictionary<string, object> oObjError;
                IDictionary<string, object> progInfo;
                object channelObj;
                object osource;
                List<ProgramInfo> oReadPrograms;
                ProgramInfo oReadProgram;
                IDictionary<string, object> programInfo;
                string PIstarttime;
                string sTime;
                DateTime epochstima;
                TimeSpan t;
                UInt64 oStrTime;


                // A top-level value that is JSON null passes the status check and then throws
                // NullReferenceException at the channel lookup.
                foreach (var inProgoInfo in oObjectRow)
                {
                    oProgInfo = (IDictionary<string, object>)inProgoInfo.Value;

//// ********** Error and Status check from REST call [ Start ] **********
                    if (null != oProgInfo)
                    {
                        if (oProgInfo.ContainsKey("err") && oProgInfo.ContainsKey("stat"))
                        {
                            if (oProgInfo["stat"].ToString() == "fail")
                            {
                                oObjError = (IDictionary<string, object>)oProgInfo["err"];
                                throw new Exception(oObjError["msg"].ToString());
                            }
                        }
                    }
//// ********** Error and Status check from REST call [ END ] ********** 
                    if (oProgInfo["channel"] != null)
                        channelObj = oProgInfo["channel"];
                    else
                        throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Channel data not exists in json.");
                    #region  for Channel Information

                    // Each channel yields one inner list of its programmes, in content order. That
                    // list is appended to list_ProgramInfo even when content is empty. The field
                    // is never reset here, so repeated calls accumulate, and it must already be
                    // non-null or the Add throws.
                    foreach (var inChannel in (channelObj as object[]))
                    {
                        progInfo = (IDictionary<string, object>)inChannel;
                        if (progInfo == null)
                            throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Invalid IDictionary<string, object> v1.");
                        // A new list per channel keeps each channel's programmes separate inside
                        // list_ProgramInfo.
                        oReadPrograms = new List<ProgramInfo>();
                        if (progInfo["content"] != null)
                            osource = progInfo["content"];
                        else
                            throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. content data not exists in json.");
                        foreach (var inProgram in (osource as object[]))
                        {
                            // source and number are read through ToString, so each must exist with
                            // a non-null value: a JSON null throws NullReferenceException here.
                            // They are only read inside the content loop, so a channel with no
                            // programmes needs neither.
                            if (progInfo["source"].ToString() == null)
                                throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Invalid object 'source'.");
                            if (progInfo["number"].ToString() == null)
                                throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Invalid object 'number'.");

                            oReadProgram = new ProgramInfo();
                            // Every programme of a channel gets that channel's source and number
                            // copied onto it.
                            oReadProgram.source = progInfo["source"].ToString();
                            oReadProgram.number = progInfo["number"].ToString();
                            programInfo = (IDictionary<string, object>)inProgram;
                            PIstarttime = string.Empty;
                            if (programInfo["starttime"] == null)
                                throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Invalid object 'starttime'.");
                            // starttime must be present and non-null. It is then reshaped from
                            // fixed character positions below.
                            PIstarttime = Convert.ToString(programInfo["starttime"]);
                            sTime = string.Empty;
                            // Fixed positions are rearranged: characters 0–3 are the year, 4–6 the
                            // dash and month, 8–9 the day and 11–18 the time, joined as dd-MM-yyyy
                            // HH:mm:ss. Character 10 is ignored, so starttime must follow a
                            // yyyy-MM-dd?HH:mm:ss layout. Text shorter than 19 characters throws
                            // ArgumentOutOfRangeException, and other layouts fail in ParseExact
                            // with FormatException.
                            sTime = PIstarttime.Substring(8, 2) + PIstarttime.Substring(4, 3) + "-" + PIstarttime.Substring(0, 4) + " " + PIstarttime.Substring(11, 8);
                            epochstima = DateTime.ParseExact(sTime,
                                      "dd-MM-yyyy HH:mm:ss",
                                      System.Globalization.CultureInfo.InvariantCulture);

                            // The parsed value carries no time zone, so the subtraction counts
                            // seconds as though the wall-clock text were UTC. A starttime one day
                            // and 100 seconds after the epoch gives 86500.
                            t = (epochstima) - (new DateTime(1970, 1, 1));
                            // The cast drops any fractional part of the seconds. The whole seconds
                            // are then stored as decimal text in starttime.
                            oStrTime = (UInt64)t.TotalSeconds;

                            if (programInfo["id"] == null)
                                throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Invalid object 'id'.");

                            oReadProgram.ProgramID = Convert.ToString(programInfo["id"]);
                            oReadProgram.starttime = oStrTime.ToString();
                            // GenreId_Show is always "0" for programmes parsed here, because no
                            // genre data is read from the file.
                            oReadProgram.GenreId_Show = "0";

                            if (programInfo["duration"] == null)
                                throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Invalid object 'duration'.");
                            if (programInfo["title"] == null)
                                throw new Exception("GarneliaJsonParse::ParseProgramInformation()::Invalid JSON file. Invalid object 'title'.");
                            // duration and title are copied as text without parsing. A numeric
                            // duration becomes its digits through Convert.ToString.
                            oReadProgram.duration = Convert.ToString(programInfo["duration"]);
                            oReadProgram.title = Convert.ToString(programInfo["title"]);


                            oReadPrograms.Add(oReadProgram);
                        }

                        // The channel's list is appended only after all of its programmes parsed.
                        // A failing programme leaves earlier channels in the field but drops this
                        // channel's partial list.
                        JSonParserCollection.list_ProgramInfo.Add(oReadPrograms);
                    }

                    #endregion
                }


            }

            catch (Exception ex)
            {
                // As in the other methods, the caller gets a plain Exception with the original
                // message only, and the end log is skipped.
                throw new Exception(ex.Message);
                
            }
            Logs.WriteDebugLog("GarneliaJsonParser::ParseProgramInformation::Ends", DebugLogType.Service);
        }

        /// <summary>
        /// sJson is the reply's JSON text. Each channel becomes its own one-item list inside
        /// list_GalleryInfo.
        /// </summary>
        public static void GalleryInformation(string sJson)
        {
            try
            {
                Logs.WriteDebugLog("GarneliaJsonParser::GalleryInformation::Starts", DebugLogType.Service);

                var oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // To increase the maximum acceptable length for string content
                oSerializer.MaxJsonLength = Int32.MaxValue;

                var oObject_X = oSerializer.DeserializeObject(sJson);
                if (oObject_X == null)
                    throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file.");
                // The list is replaced only after deserialization succeeds, so malformed JSON
                // keeps the previous list_GalleryInfo.
                JSonParserCollection.list_GalleryInfo = new List<List<GalleryInfo>>();
                if (JSonParserCollection.list_GalleryInfo.Count != 0 && JSonParserCollection.list_GalleryInfo != null)
                {
                    for (int ij = 0; ij < JSonParserCollection.list_GalleryInfo.Count; ij++)
                    {
                        JSonParserCollection.list_GalleryInfo[ij].Clear(); ;

                    }
                    JSonParserCollection.list_GalleryInfo.Clear();
                }
                
///***********************  oObjectRow ***********************************

                var oObjectRow = (IDictionary<string, object>)oObject_X;
                if (oObjectRow == null)
                    throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file.Couldn't able to read IDictionary<string, object> s");

/*******************************************************************************/

                IDictionary<string, object> oGalInfo;
                IDictionary<string, object> oObjError;
                object oGalChannelInfo;
                IDictionary<string, object> oGalChannel;
                GalleryInfo oReadchannel;
                List<GalleryInfo> oReadchannels;

                
                // Each entry is checked for a failure reply. A JSON null entry skips that check
                // and throws NullReferenceException at the channel lookup.
                foreach (var inGalInfo in oObjectRow)
                {
                    oGalInfo = (IDictionary<string, object>)inGalInfo.Value;

//// ********** Error and Status check from REST call [ Start ] **********
                    if (null != oGalInfo)
                    {
                        if (oGalInfo.ContainsKey("err") && oGalInfo.ContainsKey("stat"))
                        {
                            if (oGalInfo["stat"].ToString() == "fail")
                            {
                                oObjError = (IDictionary<string, object>)oGalInfo["err"];
                                throw new Exception(oObjError["msg"].ToString());
                            }
                        }
                    }
//// ********** Error and Status check from REST call [ END ] **********

                    if (oGalInfo["channel"] == null)
                        throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file. Invalid object 'channel'.");


                    // channel must be a JSON array of objects. Channels from all top-level entries
                    // are appended in array order.
                    oGalChannelInfo = oGalInfo["channel"];
                    #region for Gallery Channel Information

                    // A new GalleryInfo and a new single-item list are created for each channel
                    // object, so channels are never grouped together.
                    foreach (var inGalChannel in (oGalChannelInfo as object[]))
                    {
                        oGalChannel = (IDictionary<string, object>)inGalChannel;
                        if (oGalChannel == null)
                            throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file.Couldn't able to read IDictionary<string, object> v1");
                        oReadchannel = new GalleryInfo();
                        oReadchannels = new List<GalleryInfo>();

                           // All seven keys are read with ToString rather than Convert.ToString,
                           // so each must exist and hold a non-null value. An absent key throws
                           // KeyNotFoundException and a null value throws NullReferenceException.
                           if (oGalChannel["source"].ToString() == null)
                               throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file. Invalid object 'source'.");
                           if (oGalChannel["number"].ToString() == null)
                               throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file. Invalid object 'number'.");
                           if (oGalChannel["name"].ToString() == null)
                               throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file. Invalid object 'name'.");
                           if (oGalChannel["alias"].ToString() == null)
                               throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file. Invalid object 'alias'.");
                           if (oGalChannel["major"].ToString() == null)
                               throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file. Invalid object 'major'.");
                           if (oGalChannel["minor"].ToString() == null)
                               throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file. Invalid object 'minor'.");
                           if (oGalChannel["ptc"].ToString() == null)
                               throw new Exception("GarneliaJsonParse::GalleryInformation()::Invalid JSON file. Invalid object 'ptc'.");

                           oReadchannel.source = oGalChannel["source"].ToString();
                           oReadchannel.number = oGalChannel["number"].ToString();
                           oReadchannel.name = oGalChannel["name"].ToString();
                           oReadchannel.alias = oGalChannel["alias"].ToString();
                           oReadchannel.major = oGalChannel["major"].ToString();
                           oReadchannel.minor = oGalChannel["minor"].ToString();
                           oReadchannel.ptc = oGalChannel["ptc"].ToString();

                        
                        // Empty major, number, minor and ptc become "0". A channel with ptc "" and
                        // minor "2" ends with ptc "0" and minor "2". source, name and alias stay
                        // empty when they are empty.
                        if (oReadchannel.major == string.Empty)
                        {
                             oReadchannel.major = "0";                            
                        }
                        if (oReadchannel.number == string.Empty)
                        {
                            oReadchannel.number = "0";
                        }
                        if (oReadchannel.minor == string.Empty)
                        {
                            oReadchannel.minor = "0";
                        }
                        if (oReadchannel.ptc == string.Empty)
                        {
                            oReadchannel.ptc = "0";
                        }
                        // The channel is added only after all seven values have been read and
                        // defaulted, so a failing channel leaves no partial entry.
                        oReadchannels.Add(oReadchannel);

                        // Each one-item list joins list_GalleryInfo immediately, so channels
                        // parsed before a later failure stay in the field.
                        JSonParserCollection.list_GalleryInfo.Add(oReadchannels);
                    }

                    #endregion
                }


            }

            catch (Exception ex)
            {
                // The rewrap keeps only the message, and the end log below runs only when parsing
                // completed.
                throw new Exception(ex.Message);
            }
            Logs.WriteDebugLog("GarneliaJsonParser::GalleryInformation::Ends", DebugLogType.Service);
        }
    
    }
}
