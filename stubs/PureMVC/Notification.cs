// Stand-in for PureMVC's Notification (the single-core C# port the app is written against), written from the calls.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; private set; }

        public object Body { get; set; }
    }
}
