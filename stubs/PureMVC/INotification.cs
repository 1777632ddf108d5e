// Stand-in for PureMVC's INotification (the single-core C# port the app is written against), written from the calls.
namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }

        object Body { get; set; }
    }
}
