// Stand-in for the guide web service that SolnoLin's ServerAccess calls; not the real service.
// An HttpListener on http://127.0.0.1:PORT/ that answers the /openapi/service/slive/ paths of
// Constants from data/guide.json (kept in a subfolder, where unzipData's *.json clean-up of the
// library's folder does not reach), in the JSON shapes that GarneliaJsonParser reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace GuideService
{
    public class GuideListener : IDisposable
    {
        private const string Root = "/openapi/service/slive/";
        private const string Files = "/files/";
        private static readonly Dictionary<int, string> Errors = new Dictionary<int, string>
        {
            { 101, "Invalid AppKey" }, { 103, "Invalid DUID" }, { 104, "Invalid Session Token" },
            { 107, "Invalid Service Request" }, { 110, "Invalid Country" }, { 610, "Invalid Headend ID or Device Type" }
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly JavaScriptSerializer json = new JavaScriptSerializer();
        private readonly Dictionary<string, object> data;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private int sessionCount;

        public string BaseAddress { get; private set; }

        public GuideListener(int port)
        {
            string folder = Path.GetDirectoryName(typeof(GuideListener).Assembly.Location);
            data = (Dictionary<string, object>)json.DeserializeObject(File.ReadAllText(Path.Combine(folder, "data", "guide.json")));
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            byte[] body;
            if (path.StartsWith(Files))
            {
                body = TodayZip(path.Substring(Files.Length).Split('/'));
                context.Response.ContentType = "application/zip";
            }
            else
            {
                object reply = path.StartsWith(Root) ? Reply(path.Substring(Root.Length), request) : Fail(107);
                body = Encoding.UTF8.GetBytes(json.Serialize(new Dictionary<string, object> { { "slive", reply } }));
                context.Response.ContentType = "application/json; charset=utf-8";
            }
            if (body == null)
                context.Response.StatusCode = 404;
            else
                context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Reply(string call, HttpListenerRequest request)
        {
            if (call == "auth/seedkey")
                return SeedKey(request.Headers["appkey"], request.Headers["duid"]);
            lock (tokens)
                if (!tokens.Contains(request.Headers["token"] ?? ""))
                    return Fail(104);

            Dictionary<string, object> country;
            if (!Countries().TryGetValue(request.QueryString["country"] ?? "", out object found))
                return Fail(110);
            country = (Dictionary<string, object>)found;
            IEnumerable<Dictionary<string, object>> msos = List(country["mso"]);
            switch (call)
            {
                case "conf/genre":
                    return new Dictionary<string, object> { { "genre", country["genre"] }, { "rep_genre", country["rep_genre"] } };
                case "channel/headend":
                    return new Dictionary<string, object>
                    {
                        { "mso", msos.Where(m => List<object>(m["zipcodes"]).Contains(request.QueryString["zipcode"]))
                            .Select(m => new Dictionary<string, object>
                            {
                                { "id", m["id"] }, { "name", m["name"] }, { "headend", m["headend"] },
                                { "device", List<object>(m["device"]).Select(t => new Dictionary<string, object> { { "type", t } }).ToArray() }
                            }).ToArray() }
                    };
                case "channel/headend_country":
                    return new Dictionary<string, object>
                    {
                        { "mso", msos.Select(m => new Dictionary<string, object>
                            {
                                { "id", m["id"] }, { "name", m["name"] }, { "service_type", m["service_type"] }, { "headend", m["headend"] }
                            }).ToArray() }
                    };
                case "channel/gallery":
                case "channel/today":
                    Dictionary<string, object> mso = Mso(country, request.QueryString["headend"], request.QueryString["device"]);
                    if (mso == null)
                        return Fail(610);
                    if (call == "channel/gallery")
                        return new Dictionary<string, object>
                        {
                            { "channel", List(mso["channels"]).Select(c => c.Where(p => p.Key != "programs").ToDictionary(p => p.Key, p => p.Value)).ToArray() }
                        };
                    string headend = request.QueryString["headend"];
                    string url = BaseAddress + Files.TrimStart('/') + request.QueryString["country"] + "/" + headend + "/" + request.QueryString["device"] + "/" + headend + ".zip";
                    return new Dictionary<string, object>
                    {
                        { "SLIVE_url", new[] { new Dictionary<string, object> { { "time", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss") }, { "url", url }, { "filename", TodayFileName(headend) } } } }
                    };
                default:
                    return Fail(107);
            }
        }

        private object SeedKey(string appKey, string duid)
        {
            if (appKey != (string)data["appkey"])
                return Fail(101);
            Dictionary<string, object> device = List(data["devices"]).FirstOrDefault(d => (string)d["duid"] == duid);
            if (device == null)
                return Fail(103);

            string seedKey = Guid.NewGuid().ToString("N");
            string sessionId = Guid.NewGuid().ToString("N");
            string userId = Interlocked.Increment(ref sessionCount).ToString();
            lock (tokens)
                tokens.Add(sessionId + "+" + userId + "+" + Sha1Hex(seedKey + "+" + (string)device["seckey"]));
            return new Dictionary<string, object>
            {
                { "session", new Dictionary<string, object>
                    {
                        { "id", sessionId }, { "user", new Dictionary<string, object> { { "id", userId } } },
                        { "seedkey", seedKey }, { "expired", DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ss") }
                    } }
            };
        }

        /// <summary>
        /// The zip that a today url names: one file holding the headend's channels with their programmes.
        /// </summary>
        private byte[] TodayZip(string[] parts)
        {
            if (parts.Length != 4 || !Countries().TryGetValue(parts[0], out object country))
                return null;
            Dictionary<string, object> mso = Mso((Dictionary<string, object>)country, parts[1], parts[2]);
            if (mso == null)
                return null;
            var channels = List(mso["channels"]).Select(c => new Dictionary<string, object>
            {
                { "source", c["source"] }, { "number", c["number"] }, { "content", c["programs"] }
            }).ToArray();
            string content = json.Serialize(new Dictionary<string, object> { { "slive", new Dictionary<string, object> { { "channel", channels } } } });

            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry(TodayFileName(parts[1])).Open()))
                    writer.Write(content);
                return stream.ToArray();
            }
        }

        private static string TodayFileName(string headend)
        {
            return "today_" + headend + ".json";
        }

        private Dictionary<string, object> Countries()
        {
            return (Dictionary<string, object>)data["countries"];
        }

        private static Dictionary<string, object> Mso(Dictionary<string, object> country, string headend, string device)
        {
            return List(country["mso"]).FirstOrDefault(m =>
                (string)((Dictionary<string, object>)m["headend"])["id"] == headend && List<object>(m["device"]).Contains(device));
        }

        private static IEnumerable<Dictionary<string, object>> List(object array)
        {
            return List<Dictionary<string, object>>(array);
        }

        private static IEnumerable<T> List<T>(object array)
        {
            return ((System.Collections.IEnumerable)array).Cast<T>();
        }

        private static Dictionary<string, object> Fail(int code)
        {
            return new Dictionary<string, object>
            {
                { "stat", "fail" }, { "err", new Dictionary<string, object> { { "code", code }, { "msg", Errors[code] } } }
            };
        }

        private static string Sha1Hex(string text)
        {
            using (SHA1 sha = SHA1.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }
    }
}
