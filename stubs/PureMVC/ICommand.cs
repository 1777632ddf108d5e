// Stand-in for PureMVC's ICommand (the single-core C# port the app is written against), written from the calls.
namespace PureMVC.Interfaces
{
    public interface ICommand : INotifier
    {
        void Execute(INotification notification);
    }
}
