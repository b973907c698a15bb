// Stand-in for the servers the program talks to (not here): the ranking site (update info, the
// download, a runner's profile by combine key), the sign-in service (anonymous sign-up, token
// refresh) and the realtime database (a JSON tree under /db/ read and changed with
// <path>.json?auth=TOKEN). One HttpListener on 127.0.0.1; the tree lives in memory.
//   ServiceStandIn.exe [--port 8765] [--version 1.0.1.0] [--message TEXT] [--url URL]
//                      [--download FILE] [--profiles profiles.json] [--token-seconds 3600]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServiceStandIn
{
    public class Options
    {
        public int Port = 8765;
        public string Version = "1.0.1.0";
        public string Message = "スタンドイン サーバーからの更新情報です。";
        /// <summary>Where the update is downloaded from; defaults to this server's /download/ when DownloadFile is given.</summary>
        public string Url;
        public string DownloadFile;
        public string ProfilesFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "profiles.json");
        public int TokenSeconds = 3600;
    }

    public class Server : IDisposable
    {
        // Tokens carry the user id and expiry, signed with the stand-in's key: "uid.ticks.sig".
        // The key is fixed, so a sign-in the program saved still holds after a restart.
        private readonly HMACSHA256 signer = new HMACSHA256(Encoding.UTF8.GetBytes("ServiceStandIn"));
        private readonly HttpListener listener = new HttpListener();
        private readonly JObject tree = new JObject();
        private readonly Options options;

        public string BaseUrl { get; }

        public static int Main(string[] args)
        {
            string Arg(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault();
            var options = new Options();
            options.Port = int.Parse(Arg("--port") ?? options.Port.ToString());
            options.Version = Arg("--version") ?? options.Version;
            options.Message = Arg("--message") ?? options.Message;
            options.Url = Arg("--url");
            options.DownloadFile = Arg("--download");
            options.ProfilesFile = Arg("--profiles") ?? options.ProfilesFile;
            options.TokenSeconds = int.Parse(Arg("--token-seconds") ?? options.TokenSeconds.ToString());
            using (var server = new Server(options))
            {
                Console.WriteLine("listening on " + server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        public Server(Options options)
        {
            this.options = options;
            BaseUrl = $"http://127.0.0.1:{options.Port}/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var request = context.Request;
                int status;
                object answer;
                try
                {
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                    (status, answer) = Handle(request.HttpMethod, request.Url.AbsolutePath, HttpUtility.ParseQueryString(request.Url.Query), body);
                }
                catch (Exception ex)
                {
                    (status, answer) = (400, new { error = ex.Message });
                }
                Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath} {status}");
                var bytes = answer as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = answer is byte[] ? "application/octet-stream" : "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private (int, object) Handle(string method, string path, System.Collections.Specialized.NameValueCollection query, string body)
        {
            if (path.StartsWith("/db/") && path.EndsWith(".json"))
            {
                var uid = UserOf(query["auth"], "id");
                if (uid == null) return (401, new { error = "Unauthorized request." });
                var keys = path.Substring(4, path.Length - 9).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                lock (tree)
                {
                    switch (method)
                    {
                        case "GET":
                            return (200, Find(keys));
                        case "PUT":
                            Set(keys, JToken.Parse(body));
                            return (200, JToken.Parse(body));
                        case "PATCH":
                            foreach (var child in JObject.Parse(body).Properties())
                            {
                                Set(keys.Concat(child.Name.Split('/')).ToArray(), child.Value);
                            }
                            return (200, JToken.Parse(body));
                        case "DELETE":
                            Set(keys, null);
                            return (200, null);
                    }
                }
            }
            if (method == "POST" && path == "/v1/accounts:signUp")
            {
                var uid = Guid.NewGuid().ToString("N").Substring(0, 28);
                return (200, new
                {
                    idToken = IdToken(uid),
                    refreshToken = Sign(uid, "refresh"),
                    expiresIn = options.TokenSeconds.ToString(),
                    localId = uid,
                });
            }
            if (method == "POST" && path == "/v1/token")
            {
                var form = HttpUtility.ParseQueryString(body);
                var uid = form["grant_type"] == "refresh_token" ? UserOf(form["refresh_token"], "refresh") : null;
                if (uid == null) return (400, new { error = new { code = 400, message = "INVALID_REFRESH_TOKEN" } });
                // The real token endpoint also answers access_token, token_type and project_id;
                // this stub leaves them out.
                return (200, new
                {
                    id_token = IdToken(uid),
                    refresh_token = form["refresh_token"],
                    expires_in = options.TokenSeconds.ToString(),
                    user_id = uid,
                });
            }
            if (method == "GET" && path == "/api/v1/user/tools/sas")
            {
                var url = options.Url ?? (options.DownloadFile == null ? "" : BaseUrl + "download/" + Path.GetFileName(options.DownloadFile));
                return (200, new { Version = options.Version, Message = options.Message, Url = url });
            }
            if (method == "GET" && path.StartsWith("/download/") && options.DownloadFile != null)
            {
                return (200, File.ReadAllBytes(options.DownloadFile));
            }
            if (method == "GET" && path == "/api/v1/user/scanUserInfo")
            {
                // An unknown key answers an empty data object.
                var profiles = JObject.Parse(File.ReadAllText(options.ProfilesFile, Encoding.UTF8));
                return (200, new { data = profiles[query["key"] ?? ""] ?? new JObject() });
            }
            return (404, new { error = "Not Found" });
        }

        private string IdToken(string uid)
        {
            // The real sign-in service issues ID tokens as signed JWTs whose claims a client can
            // decode. This stub's token is not a JWT, so code that decodes an ID token's claims
            // fails on it.
            return Sign(uid + "." + DateTime.UtcNow.AddSeconds(options.TokenSeconds).Ticks, "id");
        }

        private string Sign(string text, string kind)
        {
            var sig = signer.ComputeHash(Encoding.UTF8.GetBytes(kind + ":" + text));
            return text + "." + BitConverter.ToString(sig).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>
        /// The user id of a token this server issued, or null when it is not one or has expired.
        /// </summary>
        private string UserOf(string token, string kind)
        {
            var cut = token?.LastIndexOf('.') ?? -1;
            if (cut < 0 || Sign(token.Substring(0, cut), kind) != token) return null;
            var parts = token.Substring(0, cut).Split('.');
            if (kind == "id" && new DateTime(long.Parse(parts[1]), DateTimeKind.Utc) <= DateTime.UtcNow) return null;
            return parts[0];
        }

        private JToken Find(string[] keys)
        {
            JToken node = tree;
            foreach (var key in keys) node = (node as JObject)?[key];
            return node == tree && !tree.HasValues ? null : node;
        }

        /// <summary>
        /// Puts value at keys, making the objects on the way; null removes the node and any
        /// object left empty above it.
        /// </summary>
        private void Set(string[] keys, JToken value)
        {
            if (keys.Length == 0)
            {
                tree.RemoveAll();
                if (value is JObject all) foreach (var child in all.Properties()) tree.Add(child.Name, child.Value);
                return;
            }
            if (value == null || value.Type == JTokenType.Null)
            {
                var parent = Find(keys.Take(keys.Length - 1).ToArray()) as JObject;
                parent?.Remove(keys.Last());
                if (parent != null && !parent.HasValues && keys.Length > 1) Set(keys.Take(keys.Length - 1).ToArray(), null);
                return;
            }
            JObject node = tree;
            foreach (var key in keys.Take(keys.Length - 1))
            {
                if (!(node[key] is JObject next)) node[key] = next = new JObject();
                node = next;
            }
            // The real database keeps no empty objects and no null members, so a PUT of {} there
            // reads back as null. This stub stores the value as given, empty objects and null
            // members included, and a GET returns them.
            node[keys.Last()] = value;
        }
    }
}
