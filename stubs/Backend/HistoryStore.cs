// Stand-in for the app's backend: watch history, kept per user (or per device when signed out) while
// the server runs: one record per card (a series or album, or else the video), the latest first;
// and, apart from it, where the user last left each video.
using System.Collections.Generic;

namespace Backend
{
    public class HistoryStore
    {
        public class Record
        {
            public string CardId;
            public string BoxId;
            public int BoxType;
            public int Seq;
            public double Percent;
        }

        private readonly Dictionary<string, List<Record>> byUser = new Dictionary<string, List<Record>>();
        private readonly Dictionary<string, int> lastQuit = new Dictionary<string, int>();

        public void Add(string user, Record r)
        {
            lock (this)
            {
                List<Record> list = Of(user);
                list.RemoveAll(x => x.CardId == r.CardId);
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

        public void SetLastQuit(string user, string videoId, int seconds)
        {
            lock (this)
            {
                lastQuit[user + "\n" + videoId] = seconds;
            }
        }

        /// <summary>Where the user last left the video, in seconds (0 if never watched).</summary>
        public int LastQuit(string user, string videoId)
        {
            lock (this)
            {
                int seconds;
                return lastQuit.TryGetValue(user + "\n" + videoId, out seconds) ? seconds : 0;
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
