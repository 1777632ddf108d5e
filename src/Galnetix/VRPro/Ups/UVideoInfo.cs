using System.Collections.Generic;
using LitJson;

namespace Galnetix.VRPro.Ups
{
    /// <summary>
    /// The resolved streams of a video, with the trial terms and the user's VIP state, or an error.
    /// Filled by LitJson, or from the "data" object of a stream-service reply.
    /// </summary>
    public class UVideoInfo
    {
        public class Error
        {
            public string note;
        }

        public class Trial
        {
            public string type;
            public string time;
            public string episodes;
        }

        public class User
        {
            public bool vip;
        }

        public List<UStream> stream;
        public Error error;
        public Trial trial;
        public User user;

        public UVideoInfo()
        {
        }

        public UVideoInfo(JsonData data)
        {
            UVideoInfo info = JsonMapper.ToObject<UVideoInfo>(data.ToJson());
            stream = info.stream;
            error = info.error;
            trial = info.trial;
            user = info.user;
        }

        public UStream GetUpsUrlByFormat(string format)
        {
            if (stream == null)
            {
                return null;
            }
            foreach (UStream s in stream)
            {
                if (s.stream_type == format)
                {
                    return s;
                }
            }
            return null;
        }
    }
}
