// Stand-in for PureMVC's Proxy (the single-core C# port the app is written against), written from the calls.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Proxy : Notifier, IProxy
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName, object data)
        {
            ProxyName = proxyName ?? NAME;
            Data = data;
        }

        public string ProxyName { get; private set; }

        public virtual object Data { get; set; }
    }
}
