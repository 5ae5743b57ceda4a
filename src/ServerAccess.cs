/*
 * Fetches and prepares channel and program data from a remote service. The constructor loads
 * settings into a static ROVIDATA, and Start_Click must run before the other requests because it
 * authenticates and derives the token that they send in a header. Each request method builds a GET
 * URL from a ROVIDATA prefix, reads the body as UTF-8, saves it as a .json file beside the
 * executable and hands it to GarneliaJsonParser, which fills the static JSonParserCollection
 * lists. getToday also downloads zip archives and runs an external unzip program, and
 * CallJSONChannelParser ties the gallery, today and program parsing together. The remaining
 * methods filter those lists, hand them to WriteChannelXML and hide, unhide or delete the .json
 * files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
namespace SolnoLin
{
    /// <summary>
    /// Request methods share state through instance fields (token, last response, folder path) and
    /// through static lists in JSonParserCollection, so their call order matters.
    /// </summary>
    public class ServerAccess
    {
        /// <summary>
        /// Static, so every instance reads the same settings; each new ServerAccess replaces them
        /// through LoadGarneliaConfig.
        /// </summary>
        private static ROVIDATA rovidata_val;
        /// <summary>
        /// Receives the body of the most recent successful request from any method; methods that
        /// declare a local named response write this one through this.response.
        /// </summary>
        private string response = null;
        /// <summary>
        /// Folder of the running assembly, set in the constructor; every log .json file is written
        /// here.
        /// </summary>
        private string EXEPath = string.Empty;
        /// <summary>
        /// Lowercase 40-character hex SHA-1 set by calculateTOKEN and used as the last part of the
        /// token.
        /// </summary>
        private string GeneratedHash;
        /// <summary>
        /// Null until Start_Click succeeds; every later request sends it as the token header.
        /// </summary>
        private string TokenKey;
        XmlDocument XDoc = new XmlDocument();

        public static ROVIDATA rovidata
        {
            get { return rovidata_val; }
            set { rovidata_val = value; }
        }

        public string generatedhash
        {
            get { return GeneratedHash; }
            set { GeneratedHash = value; }
        }

        public string tokenKey
        {
            get { return TokenKey; }
            set { TokenKey = value; }
        }

        /// <summary>
        /// Settings are loaded first so rovidata is ready, the certificate check is registered
        /// before any HTTPS call, and EXEPath is filled last for the log files.
        /// </summary>
        public ServerAccess()
        {
            LoadGarneliaConfig();
            BypassCertificateError();
            getPathLocation(ref EXEPath);
        }

        /// <summary>
        /// Adds a handler to the process-wide ServicePointManager callback, so every ServerAccess
        /// constructed adds one more handler.
        /// </summary>
        public static void BypassCertificateError()
        {
            ServicePointManager.ServerCertificateValidationCallback += delegate(
            Object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
            {
                // Accepts a server certificate only when no SSL policy error is reported; any
                // error makes the connection fail.
                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            };
        }        

        /// <summary>
        /// This method is used to read the garnelia configuration from the constants.
        /// </summary>
        /// <returns></returns>
        public ROVIDATA LoadGarneliaConfig()
        {
            // Builds a fresh ROVIDATA from Constants, stores it in the static property and also
            // returns it.
            try
            {
                Logs.WriteDebugLog("ServerAccess::LoadGarneliaConfig::Starts", DebugLogType.Service);

                rovidata = new ROVIDATA();

                rovidata.AuthURL = Constants.CONST_AUTHURL;
                rovidata.duid = Constants.CONST_DUID;
                rovidata.seckey = Constants.CONST_SECKEY;
                rovidata.ModelId = Constants.CONST_MODELID;
                rovidata.country = Constants.CONST_COUNTRY;
                rovidata.Appkey = Constants.CONST_APPKEY;
                rovidata.Hedendurl = Constants.CONST_HEDENDURL;
                rovidata.Genurl = Constants.CONST_GENERURL;
                rovidata.todayurl = Constants.CONST_TODAYURL;
                rovidata.galleryurl = Constants.CONST_GALLERYURL;
                rovidata.HendendCountry = Constants.CONST_HEDENDCOUNTRYURL;
               
                Logs.WriteDebugLog("ServerAccess::LoadGarneliaConfig::Ends", DebugLogType.Service);
                
                return rovidata;
            }
            catch
            {
                // Rethrows unchanged, keeping the original exception type and stack.
                throw;
            }
        }

        /// <summary>
        /// This method used to prepare an HTTP GET request for GARNELIA Authentication Server to generat XML document.
        /// </summary>
        public void Start_Click()
        {
            Logs.WriteDebugLog("ServerAccess::Start_Click::Starts", DebugLogType.Service);
            // Authenticates against AuthURL with the application key, device, model and country
            // headers, saves the reply to Authlog.json and then derives tokenKey through
            // calculateTOKEN.
            HttpWebRequest Authrequest = null;
            HttpWebResponse Authresponse = null;            
            try
            {
                Authrequest = (HttpWebRequest)WebRequest.Create(rovidata.AuthURL);
                Authrequest.Method = "GET";
                Authrequest.ContentType = "text/xml; encoding='utf-8'";
                Authrequest.Headers.Add("appkey", rovidata.Appkey);
                Authrequest.Headers.Add("duid", rovidata.duid);
                Authrequest.Headers.Add("modelid", rovidata.ModelId);
                Authrequest.Headers.Add("countrycode", rovidata.country);
                Authrequest.Accept = "text/xml; encoding='utf-8'";
                // Sends the process's default Windows credentials if the server asks for
                // authentication.
                Authrequest.UseDefaultCredentials = true;

                // GetResponse throws WebException for error statuses such as 401 or 500, which
                // ends in the NetworkIssue message below.
                Authresponse = (HttpWebResponse)Authrequest.GetResponse();

                // Only 200 continues; any other success status, such as 204, falls to the else
                // branch.
                if (Authresponse.StatusCode == HttpStatusCode.OK)
                {
                    /* Writing response in TEXT format. */
                    StreamReader sr = new StreamReader(Authresponse.GetResponseStream(), System.Text.Encoding.UTF8);
                    response = sr.ReadToEnd();
                   
                    // The false argument overwrites any earlier Authlog.json rather than
                    // appending.
                    using (StreamWriter log = new StreamWriter(EXEPath + "\\Authlog.json", false))
                    {
                        log.WriteLine(response);
                        log.Close();
                        log.Dispose();
                    }
                    Authresponse.Close();
                    // After the file is confirmed, the response text is parsed and hashed into
                    // tokenKey.
                    if (File.Exists(EXEPath + "\\Authlog.json"))
                    {
                        Logs.WriteDebugLog("GarneliaJsonParser::Start_Click::" + EXEPath + "\\Authlog.json", DebugLogType.Service);
                    }
                    /* Calculate TOKEN */
                    calculateTOKEN(response);
                    
                }
                else
                {
                    // The message comes from entry 107 of ErrorDictionary; the catch below wraps
                    // it again with the same text.
                    throw new System.Exception(ErrorDictionary.errorDescriptions[107]);
                }
            }
            catch (WebException)
            {
                // Every network failure, including error status codes, reaches callers only as a
                // plain Exception with the NetworkIssue text.
                throw new Exception(MessageConstants.NetworkIssue);
            }
            catch (Exception ex)
            {
                // Rewraps as a plain Exception carrying only the message, so callers cannot tell
                // the original type.
                throw new Exception(ex.Message);
            }
            finally
            {
                Authrequest = null; Authresponse = null;
                Logs.WriteDebugLog("ServerAccess::Start_Click::Ends", DebugLogType.Service);
            }
        }

        public List<List<GalleryInfo>> GetGalleryCollection()
        {
            // Returns whatever list GalleryInformation last stored, or null if no gallery has been
            // parsed.
            return JSonParserCollection.list_GalleryInfo;
        }

        /// <summary>
        /// This method used calculate TOKEN key.
        /// </summary>
        /// <param name="authJson">The input json will be received from GARNELIA Authentication.</param>
        private void calculateTOKEN(string authJson)
        {
            // Parses the auth JSON into JSonParserCollection.listAuthenticate, then reads its
            // first entry; an empty list throws and is rewrapped below.
            string seedKey = null; string sessionID = null; string userId = null; 

            try
            {
                Logs.WriteDebugLog("ServerAccess::calculateTOKEN::starts", DebugLogType.Service);
                GarneliaJsonParser.Authenticate_JSON(authJson);
                // Example: session "s1", user "u7" and a seed whose hash is h give the token
                // "s1+u7+h"; the seed is hashed together with rovidata.seckey.
                seedKey = JSonParserCollection.listAuthenticate[0].strSeedkey.ToString();
                sessionID = JSonParserCollection.listAuthenticate[0].strSessionID.ToString();
                userId = JSonParserCollection.listAuthenticate[0].strUserID.ToString();
                /* Converting the seedkey value to SHA-1 with join of seckey */
                generatedhash = GenerateSHA1(seedKey, rovidata.seckey);
                /* Generating the Tokenkey with join of Session - userID - CalculatedHash */
                tokenKey = sessionID + "+" + userId + "+" + generatedhash;
                Logs.WriteDebugLog("ServerAccess::calculateTOKEN::Ends", DebugLogType.Service);
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// We will compute the SHA-1 hash of the concatenated SeedKey and secret key.
        /// </summary>
        /// <param name="seedKey"></param>
        /// <param name="seckey"></param>
        /// <returns></returns>
        public string GenerateSHA1(string seedKey, string seckey)
        {
            Logs.WriteDebugLog("ServerAccess::GenerateSHA1::Starts", DebugLogType.Service);
            string Temp = string.Empty;
            string Hex = string.Empty;

            try
            {
                // Seed and secret are joined with a plus sign, so seed "abc" and secret "k" hash
                // the text "abc+k"; a null argument throws here and is rewrapped.
                string rawValue = seedKey.ToString() + "+" + seckey.ToString();
                SHA1 sha = SHA1.Create();
                // Encoding.Default depends on the platform (the ANSI code page on .NET Framework,
                // UTF-8 on .NET Core), so non-ASCII input may hash differently between them.
                byte[] input = System.Text.Encoding.Default.GetBytes(rawValue);
                byte[] output = sha.ComputeHash(input);
                // Builds lowercase hex two digits per byte: 0x0A formats as "A", lowers to "a" and
                // is padded to "0a", while 0xFF gives "ff"; the 20 hash bytes give 40 characters.
                foreach (byte b in output)
                {
                    Temp = b.ToString("X").ToLower();
                    Hex += (Temp.Length == 1 ? "0" : "") + Temp;
                }
                Logs.WriteDebugLog("ServerAccess::GenerateSHA1::Ends", DebugLogType.Service);
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.Message);
            }
            // On success this is the 40-character hex string; on failure the exception leaves
            // before reaching here.
            return Hex;
        }        

        /// <summary>
        /// This method is used to the HTTP Get request to GARNELIA genres Service server to generat XML document.
        /// </summary>
        /// <param name="country"></param>        
        public void getGenre(string country)
        {
            // The country is appended as-is to Genurl, so for "US" the request URL is Genurl
            // followed by "US".
            string request = rovidata.Genurl + country;
            HttpWebResponse getGenrResponse = null;
            HttpWebRequest genrequest = null;
            try
            {
                genrequest = (HttpWebRequest)WebRequest.Create(request);
                genrequest.Method = "GET";
                genrequest.ContentType = "text/xml; encoding='utf-8'";
                genrequest.Headers.Add("appkey", rovidata.Appkey);
                // Relies on tokenKey from an earlier Start_Click.
                genrequest.Headers.Add("token", tokenKey);
                getGenrResponse = (HttpWebResponse)genrequest.GetResponse();
                // A success status other than 200 neither parses nor throws, leaving the genre
                // data from any earlier call in place.
                if (getGenrResponse.StatusCode == HttpStatusCode.OK)
                {
                    /* Writing response in TEXT format. */
                    StreamReader sr = new StreamReader(getGenrResponse.GetResponseStream(), System.Text.Encoding.UTF8);
                    response = sr.ReadToEnd();
                                        
                    // Overwrites Genrelog.json in the executable folder on each successful call.
                    using (StreamWriter log = new StreamWriter(EXEPath + "\\Genrelog.json", false))
                    {
                        log.WriteLine(response);
                        log.Close();
                        log.Dispose();
                    }
                    // The response is closed before parsing; the body has already been read into
                    // the response field.
                    getGenrResponse.Close();
                    if (File.Exists(EXEPath + "\\Genrelog.json"))
                    {
                        Logs.WriteDebugLog("GarneliaJsonParser::getGenre::" + EXEPath + "\\Genrelog.json", DebugLogType.Service);
                    }
                    /* Converting Json response to object library.*/
                    GarneliaJsonParser.GenerLog_JSON(response);
                 
                }
            }
            catch (WebException)
            {
                throw new Exception(MessageConstants.NetworkIssue);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                genrequest = null; getGenrResponse = null;
            }
        }

        /// <summary>
        /// This method is used to the HTTP Get request to GARNELIA HeadEnd Service server to generat XML document.
        /// </summary>
        /// <param name="country">It contains the countryCode</param>
        /// <param name="zipCode">It contains the postalCode</param>
        public void getHeadend(string country, string zipCode)
        {
            Logs.WriteDebugLog("SolnoLin::ServerAccess::getHeadend() starts,", DebugLogType.Service);
            // Example: country "US" and zip "10001" give Hedendurl + "US&zipcode=10001"; both
            // values are appended without encoding.
            string URLPath = rovidata.Hedendurl + country + "&zipcode=" + zipCode;
            // This local hides the response field, which is why the body is stored through
            // this.response below.
            HttpWebResponse response = null;
            HttpWebRequest request = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(URLPath);
                request.Method = "GET";
                request.ContentType = "text/xml; encoding='utf-8'";
                request.Headers.Add("appkey", rovidata.Appkey);
                request.Headers.Add("token", tokenKey);
                response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    /* Writing response in TEXT format. */
                    StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                    // The field keeps this body until the next request overwrites it.
                    this.response = sr.ReadToEnd();
                    
                    using (StreamWriter log = new StreamWriter(EXEPath + "\\Headendlog.json", false))
                    {
                        log.WriteLine(this.response);
                        log.Close();
                        log.Dispose();
                    }
                    response.Close();
                    if (File.Exists(EXEPath + "\\Headendlog.json"))
                    {
                        Logs.WriteDebugLog("GarneliaJsonParser::getHeadend::" + EXEPath + "\\Headendlog.json", DebugLogType.Service);
                    }
                    /* Converting Json response to object library.*/
                    GarneliaJsonParser.HeadendLog_JSON(this.response);
                    
                }
            }
            catch (WebException)
            {
                throw new Exception(MessageConstants.NetworkIssue);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                request = null; response = null; Logs.WriteDebugLog("SolnoLin::ServerAccess::getHeadend() Ends,", DebugLogType.Service);
            }
        }

        /// <summary>
        /// This method is used to prepare an HTTP GET request for fetching program schedule data.
        /// </summary>
        /// <param name="country">This param will specify which country has specified in the HTTP GET Request</param>
        /// <param name="headend">This param will specify HeadendId which is received from getHeadend()</param>
        /// <param name="device">This param will specify whether it is IP/Non-IP.</param>
        public void getToday(string country, string headend, string device)
        {
            Logs.WriteDebugLog("ServerAccess::getToday::starts", DebugLogType.Service);
            // Example: country "US", headend "H1", device "IP" give todayurl +
            // "US&headend=H1&device=IP".
            string URLPath = rovidata.todayurl + country + "&headend=" + headend + "&device=" + device;
            HttpWebResponse response = null;
            HttpWebRequest todayrequest = null;
           
            try
            {
                todayrequest = (HttpWebRequest)WebRequest.Create(URLPath);
                todayrequest.Method = "GET";
                todayrequest.ContentType = "text/xml; encoding='utf-8'";
                todayrequest.Headers.Add("appkey", rovidata.Appkey);
                todayrequest.Headers.Add("token", tokenKey);
                response = (HttpWebResponse)todayrequest.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                     /* Writing response in TEXT format. */
                    StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                    // This body lists the archives to fetch; it is saved to Todaylog.json and then
                    // passed to DownloadData.
                    this.response = sr.ReadToEnd();
                   
                    using (StreamWriter log = new StreamWriter(EXEPath + "\\Todaylog.json", false))
                    {
                        log.WriteLine(this.response);
                        log.Close();
                        log.Dispose();
                    }
                   
                    response.Close();
                    // Archive download and extraction happen inside this request, so getToday
                    // returns only after the external unzip program has exited.
                    if (File.Exists(EXEPath + "\\Todaylog.json"))
                    {
                        Logs.WriteDebugLog("GarneliaJsonParser::getToday::" + EXEPath + "\\Todaylog.json", DebugLogType.Service);
                    }
                    /* Download ZIPFiles */
                    DownloadData(this.response);
                }
            }
            catch (WebException)
            {
                throw new Exception(MessageConstants.NetworkIssue);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Logs.WriteDebugLog("ServerAccess::getToday::Ends", DebugLogType.Service);
                todayrequest = null; response = null;
            }
        }

        /// <summary>
        /// It will make the http get request and store the response in the response.json file.
        /// </summary>
        /// <param name="country">This param will specify which country has specified in the HTTP GET Request</param>
        /// <param name="headend">This param will specify HeadendId which is received from getHeadend()</param>
        /// <param name="device">This param will specify whether it is IP/Non-IP.</param>
        public void getgallery(string country, string headend, string device)
        {           
            // Built the same way as the getToday URL, with galleryurl as the prefix.
            string request = rovidata.galleryurl + country + "&headend=" + headend + "&device=" + device;                       
            HttpWebResponse response = null;
            HttpWebRequest galleryrequest = null;
            try
            {   Logs.WriteDebugLog("ServerAccess::getgallery::starts", DebugLogType.Service);               
                    galleryrequest = (HttpWebRequest)WebRequest.Create(request);
                galleryrequest.Method = "GET";
                galleryrequest.ContentType = "text/xml; encoding='utf-8'";
                galleryrequest.Headers.Add("appkey", rovidata.Appkey);
                galleryrequest.Headers.Add("token", tokenKey);
                response = (HttpWebResponse)galleryrequest.GetResponse();

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    /* Writing response in TEXT format. */
                    StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                    // Saved to gallerylog.json, then parsed by GalleryInformation into the gallery
                    // list used by the update and save methods.
                    this.response = sr.ReadToEnd();
                   
                    using (StreamWriter log = new StreamWriter(EXEPath + "\\gallerylog.json", false))
                    {
                        log.WriteLine(this.response);
                        log.Close();
                        log.Dispose();
                    }
                    response.Close();
                    if (File.Exists(EXEPath + "\\gallerylog.json"))
                    {
                        Logs.WriteDebugLog("GarneliaJsonParser::getgallery::" + EXEPath + "\\gallerylog.json", DebugLogType.Service);
                    }
                    /* ParssJsonValue */
                    GarneliaJsonParser.GalleryInformation(this.response);
                    // The end of the method is logged only when the status was 200.
                    Logs.WriteDebugLog("ServerAccess::getgallery::Ends", DebugLogType.Service);
                }
            }
            catch (WebException)
            {
                throw new Exception(MessageConstants.NetworkIssue);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                galleryrequest = null; response = null;
            }
        }

        /// <summary>
        /// Parses the today JSON, downloads each listed archive into the executable folder, clears
        /// the .json files there and runs unzipexe.exe in that folder to extract the archives.
        /// </summary>
        public void DownloadData(string strResponse)
        {
            string FilePath = string.Empty;
            string sFileName = string.Empty;            
            try
            {
                Logs.WriteDebugLog("ServerAccess::DownloadData::starts", DebugLogType.Service);
                // Archives go into the same folder that getPathLocation gives every other method,
                // which is also EXEPath.
                getPathLocation(ref FilePath);

                // Today_JSON fills JSonParserCollection.todaydata; the loop below and
                // CallJSONChannelParser both read that list.
                GarneliaJsonParser.Today_JSON(strResponse);

                int iTodayCount = JSonParserCollection.todaydata.Count;

                // An empty todaydata list downloads nothing but still clears the .json files and
                // runs the unzip program.
                for (int iLoopCounter = 0; iLoopCounter < iTodayCount; iLoopCounter++)
                {
                    /* Downloading vod zip files from GARNELIA servers to SetupBox */
                    string strUrl = JSonParserCollection.todaydata[iLoopCounter].Url;

                    /* Fetching File name and converting to ProgramxxxxJSN */
                    sFileName = JSonParserCollection.todaydata[iLoopCounter].FileName;

                    /* Download from URL to SetupKit Path.*/
                    string strPath = Path.GetFileName(strUrl);
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            client.DownloadFile(strUrl, FilePath + "\\" + strPath);
                        }
                    }
                    catch (WebException)
                    {
                        // A failed download stops the loop, so later archives are not fetched and
                        // no extraction runs.
                        throw new Exception(MessageConstants.NetworkIssue);
                    }                    
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                }
                /* To unzip the data into json formats */
                UnHideJSONFile();
                // Unhides the .json files that HideJSONFile marked on an earlier run, then deletes
                // every .json in the folder, including the log files written earlier, so only
                // freshly extracted files remain.
                unzipData();
                Process myProcess = new Process();
                Logs.WriteDebugLog("SolnoLin::ServerAccess::DownloadData::unzipexe.exe", DebugLogType.Service);
                // The unzip program is started with the executable folder as its working
                // directory, and no window is shown.
                myProcess.StartInfo.FileName = "unzipexe.exe";

                Logs.WriteDebugLog("SolnoLin::ServerAccess::DownloadData" +FilePath, DebugLogType.Service);
                myProcess.StartInfo.WorkingDirectory = FilePath;
                myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                myProcess.Start();
                // Blocks until the program exits, so the extracted files exist before callers go
                // on to parse them.
                myProcess.WaitForExit();
                myProcess.Dispose();
                Logs.WriteDebugLog("ServerAccess::DownloadData::Ends", DebugLogType.Service);
            }
            catch (WebException)
            {
                throw new Exception(MessageConstants.NetworkIssue);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Despite its name, deletes every .json file in the executable folder and extracts
        /// nothing.
        /// </summary>
        public void unzipData()
        {
            try
            {
                Logs.WriteDebugLog("ServerAccess::unzipData::starts", DebugLogType.Service);
                string FilePath = string.Empty;

                /* Get the path of the final json files. */
                getPathLocation(ref FilePath);

                /* Create the directory info */
                DirectoryInfo dir = new DirectoryInfo(FilePath);

                /* Get the files in the directory and remove json files*/
                foreach (FileInfo fi in dir.GetFiles("*.json"))
                {
                    /* Delete json File */
                    fi.Delete();
                }
                Logs.WriteDebugLog("ServerAccess::unzipData::Ends", DebugLogType.Service);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Extracts every entry of the zip into the zip's own folder, overwriting files of the same
        /// name.
        /// </summary>
        public void Decompress(FileInfo fi)
        {
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(fi.FullName))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // Entry names are joined directly to the folder, so an entry with
                        // subfolders in its name needs those folders to exist already.
                        entry.ExtractToFile(fi.DirectoryName + "\\" + entry.FullName, true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// It read the exe files current location and return the path through referenced variable.
        /// </summary>
        /// <param name="ExecutablePath"></param>
        public void getPathLocation(ref string ExecutablePath)
        {
            try
            {
                // The folder comes from the full path of the executing assembly's first module.
                string path = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
                ExecutablePath = Path.GetDirectoryName(path);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when fileName, joined to baseFolder and fully resolved, lies under
        /// baseFolder; null or empty names return false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return false;
            // Trailing separators are trimmed and exactly one added back, so "C:\app" and
            // "C:\app\" both become "C:\app\"; without it "C:\appdata\x" would match "C:\app".
            string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." segments: base "C:\app" with "..\other\p.json" becomes
            // "C:\other\p.json" and fails the test, while "sub\p.json" becomes "C:\app\sub\p.json"
            // and passes.
            string fullPath = Path.GetFullPath(baseFolder + "\\" + fileName);
            // The comparison ignores case because Windows paths are case-insensitive.
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// This method is used to get the complete headend for the specified country and added to the datatable.
        /// </summary>
        /// <param name="country">It contains the countryCode</param>
        public void getheadend_country(string country)
        {
            Logs.WriteDebugLog("ServerAccess::getheadend_country::starts", DebugLogType.Service);
            // Unlike getHeadend, this request takes only the country, appended to the
            // HendendCountry prefix.
            string request = rovidata.HendendCountry + country;
            HttpWebResponse response = null;
            HttpWebRequest HeadendRequest = null;
            try
            {
                HeadendRequest = (HttpWebRequest)WebRequest.Create(request);
                HeadendRequest.Method = "GET";
                HeadendRequest.ContentType = "text/xml; encoding='utf-8'";
                HeadendRequest.Headers.Add("appkey", rovidata.Appkey);
                HeadendRequest.Headers.Add("token", tokenKey);
                response = (HttpWebResponse)HeadendRequest.GetResponse();

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    /* Writing response in TEXT format. */
                    StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                    this.response = sr.ReadToEnd();
                    /* Stores the JSON file in the executable folder. */                   
                    using (StreamWriter log = new StreamWriter(EXEPath + "\\headend_country.json", false))
                    {
                        log.WriteLine(this.response);
                        log.Close();
                        log.Dispose();
                    }
                    response.Close();
                    if (File.Exists(EXEPath + "\\headend_country.json"))
                    {
                        Logs.WriteDebugLog("GarneliaJsonParser::getheadend_country::" + EXEPath + "\\headend_country.json", DebugLogType.Service);
                    }
                    // Headend_country_JSON parses the saved response text into the parser's
                    // collections.
                    GarneliaJsonParser.Headend_country_JSON(this.response);
                }
            }
            catch (WebException)
            {
                throw new Exception(MessageConstants.NetworkIssue);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                HeadendRequest = null; response = null; Logs.WriteDebugLog("ServerAccess::getheadend_country::Ends", DebugLogType.Service);
            }
        }

        /// <summary>
        /// This method is used to delete all the json files. 
        /// The json files location is got from the getPathLocation().
        /// </summary>
        public void DeleteJSONFile()
        {
            // Deletes every .json file in the executable folder, the same step unzipData performs.
            try
            {
                string folderPath = string.Empty;
                getPathLocation(ref folderPath);
                DirectoryInfo hdDirectoryInWhichToSearch = new DirectoryInfo(folderPath);
                foreach (FileInfo fiJSONFile in hdDirectoryInWhichToSearch.GetFiles("*.json"))
                {
                    fiJSONFile.Delete();
                }
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// To hide the json files.
        /// The json files location is got from the getPathLocation().
        /// </summary>
        public void HideJSONFile()
        {
            try
            {
                string folderPath = string.Empty;
                getPathLocation(ref folderPath);
                DirectoryInfo hdDirectoryInWhichToSearch = new DirectoryInfo(folderPath);
                foreach (FileInfo fiJSONFile in hdDirectoryInWhichToSearch.GetFiles("*.json"))
                {
                    // Adds the Hidden flag with a bitwise OR, keeping every other attribute the
                    // file already has.
                    fiJSONFile.Attributes = fiJSONFile.Attributes | FileAttributes.Hidden;
                }
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// To unhide the json file.
        /// The json files location is got from the getPathLocation().
        /// </summary>
        public void UnHideJSONFile()
        {
            try
            {
                string folderPath = string.Empty;
                getPathLocation(ref folderPath);
                DirectoryInfo hdDirectoryInWhichToSearch = new DirectoryInfo(folderPath);
                foreach (FileInfo fiJSONFile in hdDirectoryInWhichToSearch.GetFiles("*.json"))
                {
                    // Clears only the Hidden bit; other attributes such as ReadOnly remain.
                    fiJSONFile.Attributes = fiJSONFile.Attributes & ~FileAttributes.Hidden;
                }
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// This method is to upate the gallery info list.
        /// </summary>
        public void UpdateGalleryInfoList()
        {
            try
            {
                // A gallery that was never parsed leaves the list null, and then nothing is
                // filtered, deleted or written.
                if (JSonParserCollection.list_GalleryInfo == null) return;
                // Walks backwards so RemoveAt shifts only the entries already checked.
                for (int iCount = JSonParserCollection.list_GalleryInfo.Count - 1; iCount >= 0 ; iCount--)
                {                   
                    // Drops a channel only when both major and number are empty or "0": major "0"
                    // with number "" is removed, while major "0" with number "5" stays; each inner
                    // list needs at least one entry.
                    if ((JSonParserCollection.list_GalleryInfo[iCount][0].major == string.Empty || JSonParserCollection.list_GalleryInfo[iCount][0].major == "0")
                        && (JSonParserCollection.list_GalleryInfo[iCount][0].number == string.Empty || JSonParserCollection.list_GalleryInfo[iCount][0].number == "0"))
                    {
                        JSonParserCollection.list_GalleryInfo.RemoveAt(iCount);
                    }
                }

                /* The manual update file will be deleted */
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + Constants.MANUAL_UPDATE))
                {
                    // The manual update file is looked for in the application base directory,
                    // which is not necessarily the assembly folder used elsewhere.
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "\\" + Constants.MANUAL_UPDATE);
                }

                // Writes the channel map from the filtered list, so filtering must come first.
                new WriteChannelXML().fill_channelmap();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// This method is to save the manual operation.
        /// </summary>
        /// <param name="collection"></param>
        public void SaveManualOperation(System.Collections.ObjectModel.ObservableCollection<ChannelInfo> collection)
        {
            try
            {
                // Replaces any earlier manual list, so only the channels in this collection are
                // written.
                JSonParserCollection.list_GalleryInfoManual = new List<List<GalleryInfo>>();
                // Each channel becomes its own one-element list, matching the list-of-lists shape
                // of list_GalleryInfo.
                for (int i = 0; i < collection.Count; i++)
                {
                    GalleryInfo info = new GalleryInfo();
                    List<GalleryInfo> info1 = new List<GalleryInfo>();
                    info.source = collection[i].source;
                    // Numeric fields are stored as text so they can be compared the way the
                    // gallery filter compares them, e.g. major 0 becomes "0".
                    info.number = collection[i].number.ToString();
                    info.name = collection[i].channelName;
                    info.alias = collection[i].alias;
                    info.major = collection[i].majorNumber.ToString();
                    info.minor = collection[i].minorNumber.ToString();
                    info.ptc = collection[i].ptcNumber.ToString();
                    info.modulation = collection[i].modulation.ToString();
                    info1.Add(info);
                    JSonParserCollection.list_GalleryInfoManual.Add(info1);
                }

                // The manual channel map is written from list_GalleryInfoManual just built.
                new WriteChannelXML().fill_channelmapManual();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// This method to save temp epg xml file.
        /// </summary>
        public void SaveTempEPGXmlFile()
        {
            try
            {
                // Only delegates; the epg content comes entirely from
                // WriteChannelXML.fill_EPGchannelmap.
                new WriteChannelXML().fill_EPGchannelmap();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// This method is to write the final xml file.
        /// </summary>
        public void SaveEPGXmlFile()
        {
            try
            {
                // With no parsed gallery neither file is written.
                if (JSonParserCollection.list_GalleryInfo == null) return;
                // The temporary service map is written before filtering, so it still includes
                // channels whose major and number are empty or "0".
                new WriteChannelXML().fill_channelmapTempService();
                
                // Same backward filter as UpdateGalleryInfoList; the list is changed in place, so
                // later readers see only the kept channels.
                for (int iCount = JSonParserCollection.list_GalleryInfo.Count - 1; iCount >= 0; iCount--)
                {
                    if ((JSonParserCollection.list_GalleryInfo[iCount][0].major == string.Empty || JSonParserCollection.list_GalleryInfo[iCount][0].major == "0")
                        && (JSonParserCollection.list_GalleryInfo[iCount][0].number == string.Empty || JSonParserCollection.list_GalleryInfo[iCount][0].number == "0"))
                    {
                        JSonParserCollection.list_GalleryInfo.RemoveAt(iCount);
                    }
                }
                // The final service map is written from the filtered list.
                new WriteChannelXML().fill_channelmapService();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }        

        /// <summary>
        /// This method is to call the methods in order to read the json files.
        /// </summary>
        public void CallJSONChannelParser()
        {
            // Runs the full refresh: gallery request, today request with download and extraction,
            // parsing of each extracted program file, then hiding the .json files.
            string FilePath = string.Empty;
            string sFileName = string.Empty;
            Logs.WriteDebugLog("ServerAccess::CallJSONChannelParser::Starts", DebugLogType.Service);
            try
            {
                getPathLocation(ref FilePath);
                /* Calling ParseProgramInformation() to read all json files to JSonParserCollection */                
                Logs.WriteDebugLog("ServerAccess::CallJSONChannelParser::getgallery", DebugLogType.Service);
                // Both requests use the country, headend and device stored in GarneliaSession, and
                // need tokenKey from Start_Click.
                getgallery(GarneliaSession.Country, GarneliaSession.HeadEndId, GarneliaSession.DeviceType);                
                Logs.WriteDebugLog("ServerAccess::CallJSONChannelParser::getToday", DebugLogType.Service);
                // getToday finishes extraction before returning, so the files named in todaydata
                // exist when the loop below reads them.
                getToday(GarneliaSession.Country, GarneliaSession.HeadEndId, GarneliaSession.DeviceType);

                // todaydata was just refilled by DownloadData inside getToday.
                int iTodayCount = JSonParserCollection.todaydata.Count;
                // Clearing the old list also empties it for any code still holding that reference,
                // before a new empty list replaces it.
                if (JSonParserCollection.list_ProgramInfo != null)
                    JSonParserCollection.list_ProgramInfo.Clear();
                JSonParserCollection.list_ProgramInfo = new List<List<ProgramInfo>>();
                // Each listed file is parsed from the executable folder; afterwards every .json
                // there is hidden, and the next DownloadData unhides and deletes them.
                for (int iLoopCounter = 0; iLoopCounter < iTodayCount; iLoopCounter++)
                {
                    sFileName = JSonParserCollection.todaydata[iLoopCounter].FileName;                    
                    // Names that resolve outside the executable folder, such as "..\x.json", or
                    // empty names are logged and skipped instead of parsed.
                    if (!IsInsideFolder(FilePath, sFileName))
                    {
                        Logs.WriteDebugLog("ServerAccess::CallJSONChannelParser::Skipped::" + sFileName, DebugLogType.Service);
                        continue;
                    }
                    // ParseProgramInformation reads the file at this path into the parser's
                    // collections.
                    GarneliaJsonParser.ParseProgramInformation(FilePath + "\\" + sFileName);
                }

                /* After parsing the JSON information for both ch map and program info then json file will be hidden */
                
                HideJSONFile();

                // Reached only when every step succeeded; any failure leaves the .json files
                // unhidden.
                Logs.WriteDebugLog("ServerAccess::CallJSONChannelParser::Ends", DebugLogType.Service);
            }            
            catch (WebException)
            {
                throw new Exception(MessageConstants.NetworkIssue);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
