// Stand-in for PureMVC's SimpleCommand (the single-core C# port the app is written against), written from the calls.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
