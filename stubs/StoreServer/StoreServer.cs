// Stand-in for the headset store's server that the IVR store SDK (src/IVR ISDK) posts to: an HTTP
// server on 127.0.0.1 serving ISDK's paths from its data file store.json (users, apps). Replies are
// JSON with a "code" (200 success, 400 not logged in, 403 wrong password, 404 no such user or app,
// 402 refused). It is a store with nothing paid: no app is owned and every purchase is refused,
// unless a test's own call to SetPurchase says otherwise.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace Store
{
    public class StoreServer
    {
        private readonly JsonObject[] m_Users;
        private readonly JsonObject[] m_Apps;
        // session id (the "ivrsid" cookie) -> user
        private readonly Dictionary<string, JsonObject> m_Sessions = new Dictionary<string, JsonObject>();
        // "user_id/app_id" of purchases a test has set
        private readonly HashSet<string> m_Purchases = new HashSet<string>();
        private HttpListener m_Listener;
        private Thread m_Thread;

        public StoreServer()
        {
            using (Stream data = typeof(StoreServer).Assembly.GetManifestResourceStream("store.json"))
            {
                JsonNode store = JsonNode.Parse(data);
                m_Users = store["users"].AsArray().Select(u => u.AsObject()).ToArray();
                m_Apps = store["apps"].AsArray().Select(a => a.AsObject()).ToArray();
            }
        }

        public string BaseUrl { get; private set; }

        /// <summary>
        /// Starts serving on 127.0.0.1 at the port (0: a free one) and returns the base URL.
        /// </summary>
        public string Start(int port = 0)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = "http://127.0.0.1:" + port;
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add(BaseUrl + "/");
            m_Listener.Start();
            m_Thread = new Thread(Serve) { IsBackground = true, Name = "StoreServer" };
            m_Thread.Start();
            return BaseUrl;
        }

        public void Stop()
        {
            m_Listener.Close();
            m_Thread.Join(2000);
        }

        /// <summary>
        /// Records that the user (user_id) has bought the app: only a test's own call does this.
        /// </summary>
        public void SetPurchase(string userId, string appId)
        {
            lock (m_Purchases) m_Purchases.Add(userId + "/" + appId);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("store: " + e);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            NameValueCollection form;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                form = HttpUtility.ParseQueryString(reader.ReadToEnd());
            }
            JsonObject user;
            string sessionID = SessionID(request, out user);
            JsonObject app = m_Apps.FirstOrDefault(a => Str(a, "app_id") == form["app_id"]);

            JsonObject reply;
            switch (request.Url.AbsolutePath)
            {
                case "/user/login":
                    reply = Login(form["mobile"], form["passwd"], response);
                    break;
                case "/user/logout":
                    if (sessionID != null) lock (m_Sessions) m_Sessions.Remove(sessionID);
                    reply = Reply(200, "ok");
                    break;
                case "/user/check_login":
                    reply = user != null && IsNamed(user, form["username"]) ? Reply(200, "ok") : Reply(400, "not logged in");
                    break;
                case "/applist":
                    reply = Reply(200, "ok");
                    reply["applist"] = new JsonArray(m_Apps
                        .Where(a => string.IsNullOrEmpty(form["app_type"]) || a["app_type"].ToString() == form["app_type"])
                        .Select(a => (JsonNode)AppItem(a, user)).ToArray());
                    break;
                case "/appinfo":
                    reply = app == null ? Reply(404, "no such app") : Reply(200, "ok");
                    if (app != null) reply["appinfo"] = AppItem(app, user);
                    break;
                case "/app/checkifown":
                    reply = user == null ? Reply(400, "not logged in") : app == null ? Reply(404, "no such app") : Reply(200, "ok");
                    if (reply["code"].GetValue<int>() == 200)
                    {
                        reply["app_id"] = Str(app, "app_id");
                        reply["app_owned"] = Owns(user, app) ? 1 : 0;
                    }
                    break;
                case "/app/buy":
                    reply = user == null ? Reply(400, "not logged in") : app == null ? Reply(404, "no such app")
                        : Owns(user, app) ? Reply(200, "bought") : Reply(402, "purchase refused");
                    break;
                case "/app/dl":
                    reply = user == null ? Reply(400, "not logged in") : app == null ? Reply(404, "no such app")
                        : Owns(user, app) ? Reply(200, "ok") : Reply(402, "not bought");
                    if (reply["code"].GetValue<int>() == 200) reply["url"] = BaseUrl + "/apk/" + Str(app, "package") + ".apk";
                    break;
                case "/api/payinfo":
                    reply = user == null ? Reply(400, "not logged in") : Reply(200, "ok");
                    if (user != null) reply["sign_alipay_user_id"] = Str(user, "pay_id");
                    break;
                default:
                    response.StatusCode = 404;
                    return;
            }
            Console.WriteLine("store: " + request.Url.AbsolutePath + " -> " + reply["code"]);
            byte[] body = Encoding.UTF8.GetBytes(reply.ToJsonString());
            response.ContentType = "application/json; charset=utf-8";
            response.OutputStream.Write(body, 0, body.Length);
        }

        private JsonObject Login(string name, string password, HttpListenerResponse response)
        {
            JsonObject user = m_Users.FirstOrDefault(u => IsNamed(u, name));
            if (user == null) return Reply(404, "no such user");
            if (Str(user, "password") != password) return Reply(403, "wrong password");

            string sessionID = Guid.NewGuid().ToString("N");
            lock (m_Sessions) m_Sessions[sessionID] = user;
            response.AppendHeader("Set-Cookie", "ivrsid=" + sessionID + "; Path=/");
            JsonObject reply = Reply(200, "ok");
            foreach (string key in new[] { "user_id", "mobile", "email", "name", "photo", "photo_big", "user_addr" })
            {
                reply[key] = user[key].DeepClone();
            }
            return reply;
        }

        private JsonObject AppItem(JsonObject app, JsonObject user)
        {
            JsonObject item = app.DeepClone().AsObject();
            item["app_owned"] = user != null && Owns(user, app) ? 1 : 0;
            return item;
        }

        private bool Owns(JsonObject user, JsonObject app)
        {
            lock (m_Purchases) return m_Purchases.Contains(Str(user, "user_id") + "/" + Str(app, "app_id"));
        }

        // The SDK logs in with a phone number or an e-mail address.
        private static bool IsNamed(JsonObject user, string name)
        {
            return !string.IsNullOrEmpty(name) && (Str(user, "mobile") == name || Str(user, "email") == name);
        }

        // The "ivrsid" cookie of a session this server knows, and its user.
        private string SessionID(HttpListenerRequest request, out JsonObject user)
        {
            user = null;
            string cookie = request.Headers["Cookie"];
            if (cookie == null) return null;
            foreach (string part in cookie.Split(';', ','))
            {
                string p = part.Trim();
                if (!p.StartsWith("ivrsid=")) continue;
                string sessionID = p.Substring("ivrsid=".Length);
                lock (m_Sessions)
                {
                    if (m_Sessions.TryGetValue(sessionID, out user)) return sessionID;
                }
            }
            return null;
        }

        private static string Str(JsonObject o, string key)
        {
            return o[key] == null ? "" : o[key].ToString();
        }

        private static JsonObject Reply(int code, string msg)
        {
            return new JsonObject { ["code"] = code, ["msg"] = msg };
        }
    }
}
