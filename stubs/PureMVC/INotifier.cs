// Stand-in for PureMVC's INotifier (the single-core C# port the app is written against), written from the calls.
namespace PureMVC.Interfaces
{
    public interface INotifier
    {
        void SendNotification(string notificationName);

        void SendNotification(string notificationName, object body);
    }
}
