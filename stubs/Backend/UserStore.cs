// Stand-in for the app's backend: its accounts (from data.json), sessions and captchas. Every user is
// ordinary (not VIP) unless a test's own call sets otherwise with SetVip. A wrong password asks for a
// captcha, which the next attempt of that passport must answer.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Backend
{
    public class UserStore
    {
        private class Account
        {
            public string Passport;
            public string PasswordMd5;
            public JsonObject User;
            public bool Vip;
        }

        private readonly List<Account> accounts = new List<Account>();
        private readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
        private readonly Dictionary<string, string> captchas = new Dictionary<string, string>();
        private readonly HashSet<string> needCaptcha = new HashSet<string>();
        private readonly Random random = new Random();

        public UserStore(Catalog catalog)
        {
            foreach (JsonNode u in catalog.Setting("users").AsArray())
            {
                accounts.Add(new Account
                {
                    Passport = (string)u["passport"],
                    PasswordMd5 = DesCodec.Md5Hex((string)u["password"]),
                    User = u["user"].AsObject()
                });
            }
        }

        /// <summary>Makes the user (by id or passport) a VIP, or ordinary again.</summary>
        public void SetVip(string userIdOrPassport, bool vip)
        {
            lock (this)
            {
                Find(userIdOrPassport).Vip = vip;
            }
        }

        /// <summary>The answer of a captcha the backend sent (what its image shows).</summary>
        public string CaptchaAnswer(string captchaKey)
        {
            lock (this)
            {
                return captchas[captchaKey];
            }
        }

        private Account Find(string userIdOrPassport)
        {
            foreach (Account a in accounts)
            {
                if (a.Passport == userIdOrPassport || (string)a.User["id"] == userIdOrPassport)
                {
                    return a;
                }
            }
            throw new ArgumentException("no such user: " + userIdOrPassport);
        }

        /// <summary>A new captcha: its key, and its answer drawn as a PNG (base64).</summary>
        public JsonObject NewCaptcha()
        {
            lock (this)
            {
                string key = Guid.NewGuid().ToString("N");
                string answer = random.Next(1000, 10000).ToString();
                captchas[key] = answer;
                return new JsonObject
                {
                    ["captchaKey"] = key,
                    ["captchaData"] = Convert.ToBase64String(CaptchaImage.Draw(answer))
                };
            }
        }

        /// <summary>
        /// Checks a sign-in. On success returns the user and its session cookie; otherwise the code
        /// (2005: a captcha is needed or was wrong, with a new one in result; 2002: unknown passport)
        /// and message.
        /// </summary>
        public JsonObject Login(string passport, string passwordMd5, string captchaKey, string captchaCode, out string cookie)
        {
            cookie = null;
            lock (this)
            {
                Account account = accounts.Find(a => a.Passport == passport);
                if (account == null)
                {
                    return Reply(2002, "账号不存在", null);
                }
                if (needCaptcha.Contains(passport))
                {
                    string answer;
                    bool right = captchaKey != null && captchas.TryGetValue(captchaKey, out answer) && answer == captchaCode;
                    if (captchaKey != null)
                    {
                        captchas.Remove(captchaKey);
                    }
                    if (!right)
                    {
                        return Reply(2005, "验证码错误", NewCaptcha());
                    }
                }
                if (account.PasswordMd5 != passwordMd5)
                {
                    needCaptcha.Add(passport);
                    return Reply(2005, "账号或密码错误", NewCaptcha());
                }
                needCaptcha.Remove(passport);
                cookie = NewSession(account);
                JsonObject user = account.User.DeepClone().AsObject();
                user["ivip"] = account.Vip ? 1 : 0;
                return Reply(1, "ok", new JsonObject { ["user"] = user });
            }
        }

        /// <summary>Renews a session given either token; null when neither is known.</summary>
        public string Refresh(string stoken, string ptoken)
        {
            lock (this)
            {
                Account a = Session(stoken) ?? Session(ptoken);
                if (a == null)
                {
                    return null;
                }
                sessions.Remove(stoken ?? string.Empty);
                sessions.Remove(ptoken ?? string.Empty);
                return NewSession(a);
            }
        }

        /// <summary>The membership id of the signed-in user with this ytid: 100002 for a VIP, 0 otherwise; -1 unknown.</summary>
        public int MembershipOf(string ytid)
        {
            lock (this)
            {
                Account a = accounts.Find(x => (string)x.User["id"] == ytid);
                return a == null ? -1 : a.Vip ? 100002 : 0;
            }
        }

        /// <summary>Whether the session token belongs to a VIP.</summary>
        public bool IsVipSession(string token)
        {
            lock (this)
            {
                Account a = Session(token);
                return a != null && a.Vip;
            }
        }

        private Account Session(string token)
        {
            Account a;
            return token != null && sessions.TryGetValue(token, out a) ? a : null;
        }

        private string NewSession(Account account)
        {
            string s = Guid.NewGuid().ToString("N");
            string p = Guid.NewGuid().ToString("N");
            sessions[s] = account;
            sessions[p] = account;
            return "P_sck=" + s + "; P_pck_rm=" + p + "; ytid=" + (string)account.User["id"] + "; Path=/; HttpOnly";
        }

        private static JsonObject Reply(int code, string msg, JsonNode result)
        {
            return new JsonObject { ["code"] = code, ["msg"] = msg, ["result"] = result };
        }
    }
}
