// Stand-in for the app's backend (the server behind Constants.GetBelteTecDomain()): a plain
// HttpListener on 127.0.0.1 that serves the paths HttpAPIManager, CgiManager and the search requests
// call, computing each reply from the request and data.json (see Api for the paths). Replies are
// encrypted the way HttpAPIManager.DesDecryptFromServer decrypts (DesCodec with the key "").
//
// Paths beyond the app's own, for the other stand-ins:
//   GET|POST /ups/streams?vid=<video id>[&stoken=<P_sck token>]  the streams of a video, as plain
//     (unencrypted) JSON in UVideoInfo's shape: {"stream":[{"stream_type":"mp4hd2","m3u8_url":...},
//     ...], "user":{"vip":false}, "trial":{"type":"time","time":"<the item's trial seconds>",
//     "episodes":"0"} for paid content and a non-VIP session, whose streams are then cut to the
//     trial (else null), "error":{"note":...} for an unknown id (else null)}.
//   GET /media/...  the images (PNG), playlists (m3u8) and background music (WAV) the replies name;
//     a stream's address carries its length for the decoder stand-in (?duration=<ms>).
//
// In tests: `var b = new BackendServer(); string url = b.Start(0);` (0 = a free port), then
// b.Users.SetVip("10001", true) to make the data file's user a VIP, b.Fail to fail chosen requests,
// and b.Stop().
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace Backend
{
    public class BackendServer
    {
        private HttpListener listener;
        private Api api;

        public UserStore Users { get { return api.Users; } }

        /// <summary>A test's switch: a request it answers true for (path, parameters) gets a 404.</summary>
        public Func<string, Dictionary<string, string>, bool> Fail;

        /// <summary>Starts serving on 127.0.0.1:port (0: a free port) and returns the base URL.</summary>
        public string Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            string baseUrl = "http://127.0.0.1:" + port;
            api = new Api(new Catalog(), baseUrl);
            listener = new HttpListener();
            listener.Prefixes.Add(baseUrl + "/");
            listener.Start();
            Task.Run(Serve);
            return baseUrl;
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        private async Task Serve()
        {
            HttpListener l = listener;
            while (l.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await l.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                NameValueCollection ps = HttpUtility.ParseQueryString(context.Request.Url.Query);
                if (context.Request.HasEntityBody)
                {
                    using (StreamReader r = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        ps.Add(HttpUtility.ParseQueryString(r.ReadToEnd()));
                    }
                }
                Dictionary<string, string> p = new Dictionary<string, string>();
                foreach (string key in ps.AllKeys)
                {
                    if (key != null)
                    {
                        p[key] = ps[key];
                    }
                }
                Api.Reply reply = Fail != null && Fail(context.Request.Url.AbsolutePath, p) ? null : api.Handle(context.Request.Url.AbsolutePath, p);
                byte[] body;
                if (reply == null)
                {
                    response.StatusCode = 404;
                    body = Encoding.UTF8.GetBytes("not found");
                }
                else if (reply.Bytes != null)
                {
                    response.ContentType = reply.ContentType;
                    body = reply.Bytes;
                }
                else
                {
                    response.ContentType = "text/plain; charset=utf-8";
                    string text = reply.Json.ToJsonString();
                    body = Encoding.UTF8.GetBytes(reply.Plain ? text : DesCodec.Encrypt(text, ""));
                }
                if (reply != null && reply.Cookie != null)
                {
                    response.AddHeader("Set-Cookie", reply.Cookie);
                }
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("backend: " + context.Request.Url + ": " + e);
                try { response.StatusCode = 500; } catch (Exception) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }
    }
}
