using System.Collections.Generic;

namespace WelriRex
{
    /// <summary>
    /// Data handed to a page with ShowPage or ExchangePage, read back there through Intent.
    /// </summary>
    public class WelriRexIntent
    {
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public void PutData(string key, object value)
        {
            _data[key] = value;
        }

        /// <summary>
        /// Null for a key that was never put.
        /// </summary>
        public object GetData(string key)
        {
            object value;
            _data.TryGetValue(key, out value);
            return value;
        }
    }
}
