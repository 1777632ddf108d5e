// Stand-in for PureMVC's Notifier (the single-core C# port the app is written against), written from the calls.
// Facade is the facade built last: the app builds its one ApplicationFacade in its Instance getter.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notifier : INotifier
    {
        protected IFacade Facade
        {
            get { return global::PureMVC.Patterns.Facade.current; }
        }

        public virtual void SendNotification(string notificationName)
        {
            Facade.SendNotification(notificationName);
        }

        public virtual void SendNotification(string notificationName, object body)
        {
            Facade.SendNotification(notificationName, body);
        }
    }
}
