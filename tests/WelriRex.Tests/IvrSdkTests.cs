/*
 * Exercises the headset SDK's singleton client over real HTTP against a store server run in this
 * process, whose address is put in ISDKServerConfig.ServerAddress before any call. Each SDK call
 * goes through Answer, which registers a response callback, runs engine frames and returns the
 * result code for the matching request type. The constructor also adds an ISDKPoster component to
 * a new scene object. Dispose stops the server and clears the address. Some tests switch the
 * address to a second server or to a one-shot HttpListener, to check a restart, a non-JSON reply
 * and a reply with null fields.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IVR;
using UnityEngine;
using Xunit;

namespace WelriRex.Tests
{
    /// <summary>
    /// The headset SDK's store client (ISDK) against the store server stand-in, started in this
    /// process on a free port with the SDK's server setting pointed at it.
    /// </summary>
    public class IvrSdkTests : TestHost
    {
        /// <summary>
        /// A new server for each test, since xUnit creates one class instance per test. Start(0)
        /// picks a free port and returns the address.
        /// </summary>
        private readonly Store.StoreServer m_Store = new Store.StoreServer();

        public IvrSdkTests()
        {
            ISDKServerConfig.ServerAddress = m_Store.Start(0);
            new GameObject("ISDKPoster").AddComponent<ISDKPoster>();
        }

        public override void Dispose()
        {
            m_Store.Stop();
            // Clearing the address keeps a later test that sets no address of its own from
            // reaching this stopped server.
            ISDKServerConfig.ServerAddress = null;
            base.Dispose();
        }

        // Makes the call and runs frames until ISDK answers for that request type.
        private static int Answer(ISDK.PostMsgType type, Action call)
        {
            // Stays null until a callback for this exact request type arrives. Answers to other
            // types are ignored.
            int? code = null;
            ISDKCallback.RespondCallback callback = (t, c) => { if (t == type) code = c; };
            ISDKCallback.RegisterRespondCallback(callback);
            try
            {
                call();
                // ISDK parses replies on a worker thread, so frames run until it answers in real time.
                Stopwatch clock = Stopwatch.StartNew();
                // Gives up after 20 seconds of wall time, so a request that is never answered
                // fails the assertion below instead of hanging.
                while (code == null && clock.Elapsed < TimeSpan.FromSeconds(20))
                {
                    EngineHost.RunFrame();
                    // The short sleep yields between frames so the reply can arrive.
                    Thread.Sleep(1);
                }
            }
            finally
            {
                // Unregistering in finally stops a late callback from writing into this closure
                // after the method returns, even when the call throws.
                ISDKCallback.UnregisterRespondCallback(callback);
            }
            // A timeout leaves code null and fails here, with the request type named in the
            // message.
            Assert.True(code.HasValue, "no answer to " + type);
            return code.Value;
        }

        private static void LogIn()
        {
            // Logs the fixed test account in and requires code 200. Tests that need a signed-in
            // user call this first.
            Assert.Equal(200, Answer(ISDK.PostMsgType.PMT_LOGIN, () => ISDK.Instance.DoLogin("10000000001", "demo123")));
        }

        [Fact]
        public void LoginWithTheRightPasswordSignsTheUserIn()
        {
            LogIn();

            Assert.True(ISDK.Instance.IsLogin());
            Assert.Equal("Demo User", ISDK.Instance.GetAccountInfo().Name);
            Assert.Equal("1 Example Road", ISDK.Instance.GetAccountInfo().Address);
        }

        [Fact]
        public void LoginWithAWrongPasswordIsRefused()
        {
            int code = Answer(ISDK.PostMsgType.PMT_LOGIN, () => ISDK.Instance.DoLogin("10000000001", "wrong"));

            // A wrong password is answered with the SDK's WRONG_PW code instead of 200, and the
            // client stays signed out.
            Assert.Equal((int)ISDKProperty.ResultCode.WRONG_PW, code);
            Assert.False(ISDK.Instance.IsLogin());
        }

        [Fact]
        public void AppListOfOneTypeHoldsThatTypesApps()
        {
            LogIn();

            // Asking for the Video type only, so the list read below holds a single app.
            Assert.Equal(200, Answer(ISDK.PostMsgType.PMT_REFRESH_APP_LIST, () => ISDK.Instance.RefreshAppList(ISDK.ApplicationType.Video)));

            ISDKAppItem app = Assert.Single(ISDK.Instance.GetOnlineAppList());
            Assert.Equal("Ocean Theatre", app.AppName);
            Assert.Equal((int)ISDK.ApplicationType.Video, app.AppType);
        }

        [Fact]
        public void OwnershipCheckAnswersOwnedForABoughtApp()
        {
            // The purchase of app 2001 for user 10001 is recorded on the server before the login.
            m_Store.SetPurchase("10001", "2001");
            LogIn();

            Assert.Equal(200, Answer(ISDK.PostMsgType.PMT_APP_CHECK, () => ISDK.Instance.CheckAppInfo("2001")));

            // An Ownship of 1 on the listed app marks it as owned after the check.
            Assert.Equal(1, ISDK.Instance.GetOnlineAppList().Single(a => a.AppID == "2001").Ownship);
        }

        [Fact]
        public void AppBoughtBeforeHandGivesItsDownloadAddress()
        {
            m_Store.SetPurchase("10001", "2003");
            LogIn();

            // Buying an app that is already bought still answers 200. The download address is a
            // separate request made afterwards.
            Assert.Equal(200, Answer(ISDK.PostMsgType.PMT_BUY_APP, () => ISDK.Instance.BuyApp("2003", "123456")));
            Assert.Equal(200, Answer(ISDK.PostMsgType.PMT_APP_DOWNLOAD, () => ISDK.Instance.RequestAppDownloadUrl("2003")));

            Assert.EndsWith("/test.store.skynotes.apk", ISDK.Instance.GetAppDownloadUrl());
        }

        [Fact]
        public void LoginCheckThatFailsLogsInAgainWithTheStoredPassword()
        {
            LogIn();
            // The store restarts and no longer knows the session.
            Store.StoreServer restarted = new Store.StoreServer();
            // The SDK now talks to a second server that has no session. DoVerifyLogin's check
            // fails there, and the SDK logs in again with the password kept from LogIn, answering
            // as a PMT_LOGIN request.
            ISDKServerConfig.ServerAddress = restarted.Start(0);
            try
            {
                Assert.Equal(200, Answer(ISDK.PostMsgType.PMT_LOGIN, () => ISDK.Instance.DoVerifyLogin()));

                Assert.True(ISDK.Instance.IsLogin());
            }
            finally
            {
                // Only the second server is stopped here; Dispose then stops the first one and
                // clears the address.
                restarted.Stop();
            }
        }

        [Fact]
        public void ReplyThatIsNotJsonTakesTheErrorPath()
        {
            // A server that answers with a web page instead of JSON.
            HttpListener page = AnswerOnceWith("text/html", "<html><body>Please sign in to the network</body></html>");
            try
            {
                // RefreshAppList is called with no type argument. The HTML body is not JSON, so
                // the answer is SERVER_INTERNAL_ERROR_CODE.
                int code = Answer(ISDK.PostMsgType.PMT_REFRESH_APP_LIST, () => ISDK.Instance.RefreshAppList());

                Assert.Equal(ISDKHandler.SERVER_INTERNAL_ERROR_CODE, code);
            }
            finally
            {
                page.Close();
            }
        }

        [Fact]
        public void LoginReplyWithUnsetFieldsStillSignsTheUserIn()
        {
            // A store that answers the login with the user's e-mail and photos left null.
            HttpListener store = AnswerOnceWith("application/json", "{\"code\":200,\"msg\":\"ok\",\"user_id\":\"10001\",\"mobile\":\"10000000001\","
                + "\"email\":null,\"name\":\"Demo User\",\"photo\":null,\"photo_big\":null,\"user_addr\":[]}");
            try
            {
                // LogIn still requires code 200, so the null email and photo fields must not break
                // the reply's handling.
                LogIn();

                Assert.Equal("Demo User", ISDK.Instance.GetAccountInfo().Name);
            }
            finally
            {
                store.Close();
            }
        }

        // A server on a free port, which the store address points at, answering one request with the body.
        private static HttpListener AnswerOnceWith(string contentType, string body)
        {
            // Port 0 lets the system choose a free port. The probe is stopped right away so
            // HttpListener can bind that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // BeginGetContext is called only once, so only the first request gets this body.
            server.BeginGetContext(pending =>
            {
                HttpListenerContext context = server.EndGetContext(pending);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = contentType;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }, null);
            // Points the SDK here, replacing the store server's address for the rest of the test.
            ISDKServerConfig.ServerAddress = "http://127.0.0.1:" + port;
            return server;
        }
    }
}
