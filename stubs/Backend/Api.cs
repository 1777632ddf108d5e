// Stand-in for the app's backend: the replies to each path the app calls, computed from the request
// and the catalog (paging by pn/pl or start/end, filters, search, next/previous, history per user,
// live status and streams, captcha and sign-in). See BackendServer for the extra paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace Backend
{
    public class Api
    {
        public class Reply
        {
            public JsonNode Json;
            public bool Plain;
            public string Cookie;
            public byte[] Bytes;
            public string ContentType;
        }

        private const string HistoryCategory = "2004000998";
        private readonly Catalog catalog;
        private readonly string baseUrl;
        private readonly HistoryStore history = new HistoryStore();

        public UserStore Users { get; private set; }

        public Api(Catalog catalog, string baseUrl)
        {
            this.catalog = catalog;
            this.baseUrl = baseUrl;
            Users = new UserStore(catalog);
        }

        /// <summary>The reply to a path with its query and form parameters; null (a 404) for an unknown path or live show.</summary>
        public Reply Handle(string path, Dictionary<string, string> p)
        {
            switch (path)
            {
                case "/v1/global/defaultTab": return Ok(catalog.Setting("defaultTab").DeepClone());
                case "/v1/global/bgm": return Ok(Url((string)catalog.Setting("bgm")));
                case "/v1/global/getBootstrapJsonConfig": return Ok("{}");
                case "/v1/home/vr":
                case "/discover/getBullets": return Ok(Page(catalog.Ids("homeVr"), p));
                case "/v1/home/movie": return Ok(Page(catalog.Ids("homeMovie"), p));
                case "/discover/getLockerContents":
                    return Get(p, "lockerID") == HistoryCategory ? Ok(HistoryPage(p)) : ListPage(Get(p, "lockerID"), p);
                case "/category/getVideosOfCategory":
                    // A show without clips (tidbits or previewRecommend 0) asks for list 0: an empty list.
                    return Get(p, "categoryID") == "0" ? Ok(Page(new List<string>(), p)) : ListPage(Get(p, "categoryID"), p);
                case "/category/getCategories": return ListPage("channel:" + Get(p, "channelId"), p);
                case "/v1/ykmedia/findEpisodes": return ListPage(Get(p, "showId"), p);
                case "/v1/ykmedia/findQueryConditions":
                    JsonNode conditions = catalog.Setting("conditions")[Get(p, "category") ?? string.Empty];
                    return conditions == null ? Fail(1004, "没有这个片库") : Ok(conditions.DeepClone());
                case "/v1/ykmedia/queryShow": return QueryShow(p);
                case "/v1/ykmedia/getShow": return ItemReply(Get(p, "showId"));
                case "/category/getCategoryContent": return ItemReply(Get(p, "categoryId"));
                case "/video/getVideoByVid": return ItemReply(Get(p, "vid"));
                case "/live/detail":
                    JsonObject live = catalog.Item(Get(p, "zid"));
                    return live == null ? null : new Reply { Json = live };
                case "/v1/pro/his/getRecords": return Ok(HistoryPage(p));
                case "/v1/pro/his/delAllRecords":
                    history.Clear(UserOf(p));
                    return Ok(null);
                case "/v1/pro/his/watch": return Watch(p);
                case "/playlog/playVideo":
                    history.SetLastQuit(UserOf(p), Get(p, "videoID"), Int(p, "seconds", 0));
                    return Ok(null);
                case "/playlog/findLastQuit": return Ok(new JsonObject { ["lastQuit"] = history.LastQuit(UserOf(p), Get(p, "videoID")) });
                case "/playlog/exposedVideo":
                case "/playlog/proPlayLog": return Ok(null);
                case "/v1/recommand/playShow": return Ok(Page(Recommend(catalog.List(Get(p, "moduleId")) ?? new List<string>(), null), p));
                case "/v1/recommand/playVideo": return Ok(Page(Recommend(catalog.List(catalog.ListHolding(Get(p, "videoID"))), Get(p, "videoID")), p));
                case "/v1/ykmedia/findRecommendShows": return Ok(Page(Recommend(catalog.List(catalog.ListHolding(Get(p, "showId"), "library:")), Get(p, "showId")), p));
                case "/recommand/recommandonly/next": return Neighbour(p, 1);
                case "/recommand/recommandonly/previous": return Neighbour(p, -1);
                case "/v1.1/home/live": return LiveWindow(Int(p, "start", 0), Int(p, "end", 5));
                case "/v1/home/live": return Ok(Page(catalog.Ids("lives"), p));
                case "/live/stream":
                    JsonObject show = catalog.Item(Get(p, "zid"));
                    // A show on air (1) streams live, a finished one (3) its replay.
                    int? showStatus = show == null ? null : (int?)show["data"]["liveStatus"];
                    return new Reply { Json = new JsonObject { ["code"] = 1, ["data"] = showStatus == 1 || showStatus == 3 ? new JsonObject { ["stream"] = StreamUrl("/media/live/" + Get(p, "zid") + ".m3u8", Get(p, "zid"), 0) } : null } };
                case "/playlog/playLive":
                    JsonObject status = catalog.Item(Get(p, "zid"));
                    return status == null ? Fail(1004, "直播不存在") : Ok(new JsonObject { ["liveStatus"] = (int)status["data"]["liveStatus"] });
                case "/livehouse/findNewest": return ItemReply((string)catalog.Setting("liveHouse"));
                case "/livehouse/report":
                    JsonObject house = catalog.Item(Get(p, "lhID"));
                    return house == null ? Fail(1004, "直播不存在") : Ok(new JsonObject { ["status"] = (int)house["data"]["status"] });
                case "/video/getPlayUrl": return PlayUrl(Get(p, "vid"));
                case "/video/getPreviews": return Previews(Get(p, "videoID"));
                case "/galnetix/user/refreshCaptcha": return Ok(Users.NewCaptcha());
                case "/galnetix/user/login": return Login(p);
                case "/galnetix/user/verifyCookie":
                    string cookie = Users.Refresh(Get(p, "stoken"), Get(p, "ptoken"));
                    return cookie == null ? Fail(515, "登录已失效") : new Reply { Json = Code(1, "ok"), Cookie = cookie };
                case "/v1/vip/info":
                    int mmid = Users.MembershipOf(Get(p, "ytid"));
                    return mmid < 0 ? Fail(1007, "未登录") : Ok(new JsonObject { ["mmid"] = mmid });
                case "/search/hotWords": return Ok(catalog.Setting("hotWords").DeepClone());
                case "/search/byText": return Search(p, false);
                case "/search/byPinyin": return Search(p, true);
                case "/ups/streams": return Streams(p);
            }
            return path.StartsWith("/media/", StringComparison.Ordinal) ? Media(path, p) : null;
        }

        private static string Get(Dictionary<string, string> p, string name)
        {
            string v;
            return p.TryGetValue(name, out v) && !string.IsNullOrEmpty(v) ? v : null;
        }

        private static int Int(Dictionary<string, string> p, string name, int def)
        {
            int v;
            return int.TryParse(Get(p, name), out v) ? v : def;
        }

        private static double Double(Dictionary<string, string> p, string name)
        {
            double v;
            return double.TryParse(Get(p, name), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        private static string UserOf(Dictionary<string, string> p)
        {
            return Get(p, "userID") ?? "guest:" + Get(p, "guid");
        }

        private string Url(string path)
        {
            return baseUrl + path;
        }

        /// <summary>The item's length in seconds: its duration, else (a live house) its show's length; 0 if unknown.</summary>
        private double Duration(string id)
        {
            JsonNode d = catalog.Has(id) ? catalog.Field(id, "duration") : null;
            double lasts;
            return d != null && (double)d > 0 ? (double)d : catalog.Has(id) && double.TryParse(catalog.Tag(id, "lasts"), out lasts) ? lasts : 0;
        }

        /// <summary>A stream's address, carrying its length in ms as the decoder reads it: the trial's seconds if given, else the item's.</summary>
        private string StreamUrl(string path, string id, int trialSeconds)
        {
            double seconds = trialSeconds > 0 ? trialSeconds : Duration(id);
            return Url(path) + (seconds > 0 ? "?duration=" + (long)(seconds * 1000) : string.Empty);
        }

        private static JsonObject Code(int code, string msg)
        {
            return new JsonObject { ["code"] = code, ["msg"] = msg };
        }

        private static Reply Ok(JsonNode result)
        {
            JsonObject o = Code(1, "ok");
            o["result"] = result;
            return new Reply { Json = o };
        }

        private static Reply Fail(int code, string msg)
        {
            return new Reply { Json = Code(code, msg) };
        }

        /// <summary>The item, with image paths made absolute.</summary>
        private JsonObject Item(string id)
        {
            JsonObject item = catalog.Item(id);
            if (item == null)
            {
                return null;
            }
            JsonObject data = item["data"].AsObject();
            foreach (string key in data.Select(kv => kv.Key).ToList())
            {
                string s = data[key] is JsonValue v && v.TryGetValue(out string str) ? str : null;
                if (s != null && s.StartsWith("/media/", StringComparison.Ordinal))
                {
                    data[key] = Url(s);
                }
            }
            if (data["pics"] != null)
            {
                data["pics"]["thumb_448_252"] = Url((string)data["pics"]["thumb_448_252"]);
            }
            foreach (JsonNode stream in data["streams"] == null ? new JsonArray() : data["streams"].AsArray())
            {
                stream["address"] = StreamUrl((string)stream["address"], id, 0);
            }
            return item;
        }

        private Reply ItemReply(string id)
        {
            JsonObject item = Item(id);
            return item == null ? Fail(1004, "内容不存在") : Ok(item);
        }

        private int Plays(string id)
        {
            JsonNode n = catalog.Field(id, "playCount");
            return n == null ? 0 : (int)n;
        }

        /// <summary>Page pn (from 1) of pl items: {contents, pn, pl, total}.</summary>
        private JsonObject Page(List<string> ids, Dictionary<string, string> p)
        {
            int pn = Math.Max(Int(p, "pn", 1), 1);
            int pl = Math.Max(Int(p, "pl", 20), 1);
            JsonArray contents = new JsonArray();
            foreach (string id in ids.Skip((pn - 1) * pl).Take(pl))
            {
                contents.Add(Item(id));
            }
            return new JsonObject { ["contents"] = contents, ["pn"] = pn, ["pl"] = pl, ["total"] = ids.Count };
        }

        private Reply ListPage(string listId, Dictionary<string, string> p)
        {
            List<string> ids = catalog.List(listId);
            return ids == null ? Fail(1004, "栏目不存在") : Ok(Page(ids, p));
        }

        /// <summary>The most watched of the ids (other than the one given), eight at most.</summary>
        private List<string> Recommend(List<string> ids, string except)
        {
            return (ids ?? new List<string>()).Where(id => id != except).OrderByDescending(Plays).Take(8).ToList();
        }

        private Reply QueryShow(Dictionary<string, string> p)
        {
            List<string> shows = catalog.List("library:" + Get(p, "category"));
            if (shows == null)
            {
                return Fail(1004, "没有这个片库");
            }
            IEnumerable<string> found = shows;
            foreach (string filter in new[] { "area", "genre", "age", "pay" })
            {
                string wanted = Get(p, filter);
                if (wanted != null)
                {
                    found = found.Where(id => catalog.Tag(id, filter) == wanted);
                }
            }
            switch (Get(p, "orderBy"))
            {
                case "new": found = found.OrderByDescending(id => (long)catalog.Field(id, "publishedTimestamp")); break;
                case "score": found = found.OrderByDescending(id => catalog.Field(id, "score") == null ? 0 : (double)catalog.Field(id, "score")); break;
                case "hot": found = found.OrderByDescending(Plays); break;
            }
            return Ok(Page(found.ToList(), p));
        }

        /// <summary>The video after (or before) the given one in its category, or a null result at the end.</summary>
        private Reply Neighbour(Dictionary<string, string> p, int step)
        {
            string vid = Get(p, "videoID");
            List<string> ids = catalog.List(Get(p, "categoryID")) ?? catalog.List(catalog.ListHolding(vid)) ?? new List<string>();
            int at = ids.IndexOf(vid);
            string other = at < 0 ? null : at + step >= 0 && at + step < ids.Count ? ids[at + step] : null;
            JsonObject o = Code(1, "ok");
            o["result"] = other == null ? null : Item(other);
            o["entryVideoID"] = Get(p, "entryVideoID") ?? vid;
            return new Reply { Json = o };
        }

        /// <summary>Lives start..end (inclusive indexes), the live ones counted in liveNum.</summary>
        private Reply LiveWindow(int start, int end)
        {
            List<JsonObject> lives = catalog.Ids("lives").Select(Item).ToList();
            start = Math.Max(start, 0);
            end = Math.Min(end, lives.Count - 1);
            JsonArray contents = new JsonArray();
            for (int i = start; i <= end; i++)
            {
                contents.Add(lives[i]);
            }
            return Ok(new JsonObject
            {
                ["contents"] = contents, ["start"] = start, ["end"] = end, ["total"] = lives.Count,
                ["liveNum"] = lives.Count(l => (int?)l["data"]["liveStatus"] == 1)
            });
        }

        private JsonObject HistoryPage(Dictionary<string, string> p)
        {
            List<HistoryStore.Record> records = history.List(UserOf(p)).Where(r => catalog.Has(r.CardId)).ToList();
            int pn = Math.Max(Int(p, "pn", 1), 1);
            int pl = Math.Max(Int(p, "pl", 12), 1);
            JsonArray contents = new JsonArray();
            foreach (HistoryStore.Record r in records.Skip((pn - 1) * pl).Take(pl))
            {
                JsonObject item = Item(r.CardId);
                item["history"] = new JsonObject { ["seq"] = r.Seq, ["boxId"] = r.BoxId, ["boxType"] = r.BoxType, ["percent"] = r.Percent };
                contents.Add(item);
            }
            return new JsonObject { ["contents"] = contents, ["pn"] = pn, ["pl"] = pl, ["total"] = records.Count };
        }

        private Reply Watch(Dictionary<string, string> p)
        {
            string obj = Get(p, "objId");
            if (!catalog.Has(obj))
            {
                return Fail(1004, "内容不存在");
            }
            // A series or album (a category that is a selection) is one card; a video in a plain category is its own.
            string box = Get(p, "boxId");
            bool boxCard = catalog.Has(box) && (catalog.Type(box) == 6 || catalog.Type(box) == 10 || catalog.Field(box, "selectionType") != null);
            history.Add(UserOf(p), new HistoryStore.Record
            {
                CardId = boxCard ? box : obj, BoxId = box, BoxType = Int(p, "boxType", 0),
                Seq = Int(p, "seq", 0), Percent = Double(p, "percent")
            });
            return Ok(null);
        }

        private Reply PlayUrl(string vid)
        {
            if (!catalog.Has(vid))
            {
                return Fail(1004, "视频不存在");
            }
            JsonObject result = new JsonObject();
            foreach (string def in new[] { "sd", "hd", "hd2", "hd3" })
            {
                result[def] = new JsonObject { ["path"] = StreamUrl("/media/video/" + vid + "/" + def + ".m3u8", vid, 0) };
            }
            JsonObject o = Code(1, "ok");
            o["result"] = result;
            return new Reply { Json = o };
        }

        /// <summary>One preview sheet of 10 x 10 cells, 10 s each, per 1000 s of the video.</summary>
        private Reply Previews(string vid)
        {
            if (!catalog.Has(vid))
            {
                return Fail(1004, "视频不存在");
            }
            double duration = Duration(vid);
            JsonArray sheets = new JsonArray();
            for (int i = 0; i * 1000 < duration; i++)
            {
                sheets.Add(Url("/media/previews/" + vid + "/" + i + ".png"));
            }
            return Ok(new JsonObject { ["previews"] = sheets, ["sectiontime"] = 10 });
        }

        private Reply Login(Dictionary<string, string> p)
        {
            string passport;
            try
            {
                passport = DesCodec.Decrypt(Get(p, "passport") ?? string.Empty, "YOUR_DES_KEY");
            }
            catch (Exception)
            {
                return Fail(2002, "账号不存在");
            }
            string cookie;
            JsonObject reply = Users.Login(passport, Get(p, "password"), Get(p, "captchaKey"), Get(p, "captchaCode"), out cookie);
            if (reply["result"] is JsonObject r && r["user"] != null)
            {
                JsonObject user = r["user"].AsObject();
                foreach (string key in new[] { "avatar", "avatar_large" })
                {
                    user[key] = Url((string)user[key]);
                }
            }
            return new Reply { Json = reply, Cookie = cookie };
        }

        /// <summary>Videos, series and shows whose title holds the text (or whose pinyin holds the letters).</summary>
        private Reply Search(Dictionary<string, string> p, bool pinyin)
        {
            string keyword = (Get(p, "keyword") ?? string.Empty).Trim().ToLowerInvariant();
            List<string> found = catalog.AllIds().Where(id => new[] { 1, 6, 10, 11 }.Contains(catalog.Type(id)) && keyword.Length > 0 &&
                (pinyin ? PinyinMatches(id, keyword) : ((string)catalog.Field(id, "name")).ToLowerInvariant().Contains(keyword))).ToList();
            JsonObject page = Page(found, p);
            JsonObject o = Code(1, "ok");
            if (found.Count == 0)
            {
                page["contents"] = null;
                JsonArray recommended = new JsonArray();
                foreach (string id in catalog.AllIds().Where(id => catalog.Type(id) == 1).OrderByDescending(Plays).Take(6))
                {
                    recommended.Add(Item(id));
                }
                o["recommended"] = recommended;
            }
            o["result"] = page;
            return new Reply { Json = o };
        }

        /// <summary>Whether the letters begin the title's pinyin initials, or its pinyin from some word on ("gaokong tiaosan": "gt", "tiaos").</summary>
        private bool PinyinMatches(string id, string letters)
        {
            string[] words = (catalog.Tag(id, "py") ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (string.Concat(words.Select(w => w[0])).StartsWith(letters, StringComparison.Ordinal))
            {
                return true;
            }
            return Enumerable.Range(0, words.Length).Any(i => string.Concat(words.Skip(i)).StartsWith(letters, StringComparison.Ordinal));
        }

        private Reply Streams(Dictionary<string, string> p)
        {
            string vid = Get(p, "vid");
            JsonObject info = new JsonObject();
            bool vip = Users.IsVipSession(Get(p, "stoken"));
            info["user"] = new JsonObject { ["vip"] = vip };
            if (!catalog.Has(vid))
            {
                info["error"] = new JsonObject { ["note"] = "视频不存在" };
                return new Reply { Json = info, Plain = true };
            }
            // An ordinary user gets a paid item's streams cut to the item's trial.
            JsonNode payable = catalog.Field(vid, "isPayable");
            int trial = payable != null && (bool)payable && !vip ? int.Parse(catalog.Tag(vid, "trial")) : 0;
            JsonArray streams = new JsonArray();
            foreach (string format in new[] { "3gphd", "flvhd", "mp4hd", "mp4hd2", "mp4hd3" })
            {
                streams.Add(new JsonObject { ["stream_type"] = format, ["m3u8_url"] = StreamUrl("/media/video/" + vid + "/" + format + ".m3u8", vid, trial) });
            }
            info["stream"] = streams;
            if (trial > 0)
            {
                info["trial"] = new JsonObject { ["type"] = "time", ["time"] = trial.ToString(), ["episodes"] = "0" };
            }
            return new Reply { Json = info, Plain = true };
        }

        /// <summary>Generated media: PNG images, m3u8 playlists of 10 s segments (as long as the address says), a second of silent WAV.</summary>
        private Reply Media(string path, Dictionary<string, string> p)
        {
            if (path.EndsWith(".png", StringComparison.Ordinal))
            {
                int hue = path.GetHashCode() & 0xFFFFFF;
                return new Reply { Bytes = PngImage.Encode(16, 9, (x, y) => hue), ContentType = "image/png" };
            }
            if (path.EndsWith(".m3u8", StringComparison.Ordinal))
            {
                double duration = Double(p, "duration") > 0 ? Double(p, "duration") / 1000 : 60;
                StringBuilder sb = new StringBuilder("#EXTM3U\n#EXT-X-TARGETDURATION:10\n");
                for (int i = 0; i * 10 < duration; i++)
                {
                    sb.Append("#EXTINF:10,\n").Append(path.Replace(".m3u8", "/" + i + ".ts")).Append('\n');
                }
                sb.Append("#EXT-X-ENDLIST\n");
                return new Reply { Bytes = Encoding.UTF8.GetBytes(sb.ToString()), ContentType = "application/vnd.apple.mpegurl" };
            }
            if (path.EndsWith(".wav", StringComparison.Ordinal))
            {
                byte[] wav = new byte[44 + 8000];
                Encoding.ASCII.GetBytes("RIFF").CopyTo(wav, 0);
                BitConverter.GetBytes(36 + 8000).CopyTo(wav, 4);
                Encoding.ASCII.GetBytes("WAVEfmt ").CopyTo(wav, 8);
                BitConverter.GetBytes(16).CopyTo(wav, 16);
                BitConverter.GetBytes((short)1).CopyTo(wav, 20);
                BitConverter.GetBytes((short)1).CopyTo(wav, 22);
                BitConverter.GetBytes(8000).CopyTo(wav, 24);
                BitConverter.GetBytes(8000).CopyTo(wav, 28);
                BitConverter.GetBytes((short)1).CopyTo(wav, 32);
                BitConverter.GetBytes((short)8).CopyTo(wav, 34);
                Encoding.ASCII.GetBytes("data").CopyTo(wav, 36);
                BitConverter.GetBytes(8000).CopyTo(wav, 40);
                for (int i = 44; i < wav.Length; i++)
                {
                    wav[i] = 128;
                }
                return new Reply { Bytes = wav, ContentType = "audio/wav" };
            }
            return null;
        }
    }
}
