// Stand-in for android.content.Intent, the launch intent of the hosting activity: the string extras
// it carries (none on a plain launch; the Player or a test's own call may put some), read with
// hasExtra/getStringExtra as HandleInitIntentCommand does.
using System.Collections.Generic;

namespace Android
{
    public class Intent
    {
        private readonly Dictionary<string, string> m_Extras = new Dictionary<string, string>();

        public Intent putExtra(string name, string value)
        {
            m_Extras[name] = value;
            return this;
        }

        public bool hasExtra(string name)
        {
            return m_Extras.ContainsKey(name);
        }

        // Android answers null for an extra the intent doesn't carry.
        public string getStringExtra(string name)
        {
            string value;
            return m_Extras.TryGetValue(name, out value) ? value : null;
        }
    }
}
