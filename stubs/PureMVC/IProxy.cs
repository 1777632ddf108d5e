// Stand-in for PureMVC's IProxy (the single-core C# port the app is written against), written from the calls.
namespace PureMVC.Interfaces
{
    public interface IProxy
    {
        string ProxyName { get; }
    }
}
