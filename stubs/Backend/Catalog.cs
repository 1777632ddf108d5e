// Stand-in for the app's backend: the content it serves, read from data.json (channels and
// categories, videos, series and albums with their members, movie-library shows with their filter
// conditions, live shows, the live house, hot words). Live status is computed from each show's
// "startsIn"/"lasts" seconds, counted from the moment the catalog was loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public class Catalog
    {
        private readonly JsonObject root;
        private readonly JsonObject items;
        private readonly JsonObject lists;
        private readonly DateTime loadedAt = DateTime.Now;

        public Catalog()
        {
            using (Stream s = typeof(Catalog).Assembly.GetManifestResourceStream("Backend.data.json"))
            {
                root = JsonNode.Parse(s).AsObject();
            }
            items = root["items"].AsObject();
            lists = root["lists"].AsObject();
        }

        public JsonNode Setting(string name)
        {
            return root[name];
        }

        public List<string> Ids(string setting)
        {
            JsonNode node = root[setting];
            return node == null ? new List<string>() : node.AsArray().Select(n => (string)n).ToList();
        }

        /// <summary>The members of a category, series, album, show or library; null when unknown.</summary>
        public List<string> List(string id)
        {
            JsonNode node = id == null ? null : lists[id];
            return node == null ? null : node.AsArray().Select(n => (string)n).ToList();
        }

        /// <summary>The id of the first list (in data order, its id starting with prefix) that holds the id.</summary>
        public string ListHolding(string id, string prefix = "")
        {
            foreach (KeyValuePair<string, JsonNode> l in lists)
            {
                if (l.Key.StartsWith(prefix, StringComparison.Ordinal) && l.Value.AsArray().Any(n => (string)n == id))
                {
                    return l.Key;
                }
            }
            return null;
        }

        public bool Has(string id)
        {
            return id != null && items.ContainsKey(id);
        }

        public IEnumerable<string> AllIds()
        {
            return items.Select(p => p.Key);
        }

        public string Tag(string id, string tag)
        {
            JsonNode tags = items[id]["tags"];
            JsonNode v = tags == null ? null : tags[tag];
            return v == null ? null : v.ToString();
        }

        public JsonNode Field(string id, string field)
        {
            return items[id]["data"][field];
        }

        public int Type(string id)
        {
            return (int)items[id]["type"];
        }

        /// <summary>
        /// A copy of the item as the app reads it ({type, data}), without the catalog's tags, with the
        /// live fields of the present moment.
        /// </summary>
        public JsonObject Item(string id)
        {
            if (!Has(id))
            {
                return null;
            }
            JsonObject item = items[id].DeepClone().AsObject();
            JsonNode tags = item["tags"];
            item.Remove("tags");
            if (tags != null && tags["startsIn"] != null)
            {
                JsonObject data = item["data"].AsObject();
                int startsIn = (int)tags["startsIn"];
                int lasts = (int)tags["lasts"];
                double since = (DateTime.Now - loadedAt).TotalSeconds;
                int countDown = (int)Math.Ceiling(startsIn - since);
                DateTime begin = loadedAt.AddSeconds(startsIn);
                data["beginTime"] = begin.ToString("yyyy-MM-dd HH:mm:ss");
                data["countDown"] = Math.Max(countDown, 0);
                data["pastTime"] = Math.Max(-countDown, 0);
                int phase = countDown > 0 ? 0 : since < startsIn + lasts ? 1 : 2;
                if ((int)item["type"] == 8)
                {
                    data["status"] = phase;
                }
                else
                {
                    data["liveStatus"] = phase == 2 ? 3 : phase;
                }
            }
            return item;
        }
    }
}
