// Stand-in for the Umeng analytics SDK's Umeng.Analytics, written from the calls. Nothing is sent
// anywhere: the app key and channel it is started with are kept, and each event is kept in Sent (event
// id, then the label or a copy of the attributes, then the value), where a test can read them.
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<object[]> Sent = new List<object[]>();

        public static string AppKey { get; private set; }

        public static string ChannelId { get; private set; }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
        }

        public static void Event(string eventId, string label)
        {
            Keep(eventId, label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Keep(eventId, Copy(attributes));
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Keep(eventId, Copy(attributes), value);
        }

        private static Dictionary<string, string> Copy(Dictionary<string, string> attributes)
        {
            return attributes == null ? null : new Dictionary<string, string>(attributes);
        }

        private static void Keep(params object[] call)
        {
            lock (Sent)
            {
                Sent.Add(call);
            }
        }
    }
}
