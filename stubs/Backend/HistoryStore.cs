// Stand-in for the app's backend: watch history, kept per user (or per device when signed out) while
// the server runs: one record per box (series/album) or per video, the latest first.
using System.Collections.Generic;

namespace Backend
{
    public class HistoryStore
    {
        public class Record
        {
            public string ObjId;
            public string BoxId;
            public int BoxType;
            public int Seq;
            public int Seconds;
            public double Percent;
        }

        private readonly Dictionary<string, List<Record>> byUser = new Dictionary<string, List<Record>>();

        public void Add(string user, Record r)
        {
            lock (this)
            {
                List<Record> list = Of(user);
                list.RemoveAll(x => string.IsNullOrEmpty(r.BoxId) ? x.ObjId == r.ObjId && string.IsNullOrEmpty(x.BoxId) : x.BoxId == r.BoxId);
                list.Insert(0, r);
            }
        }

        public List<Record> List(string user)
        {
            lock (this)
            {
                return new List<Record>(Of(user));
            }
        }

        public void Clear(string user)
        {
            lock (this)
            {
                Of(user).Clear();
            }
        }

        /// <summary>Where the user last left the video, in seconds (0 if never watched).</summary>
        public int LastQuit(string user, string videoId)
        {
            lock (this)
            {
                Record r = Of(user).Find(x => x.ObjId == videoId);
                return r == null ? 0 : r.Seconds;
            }
        }

        private List<Record> Of(string user)
        {
            List<Record> list;
            if (!byUser.TryGetValue(user ?? string.Empty, out list))
            {
                list = new List<Record>();
                byUser[user ?? string.Empty] = list;
            }
            return list;
        }
    }
}
