// Stand-in for PureMVC's Mediator (the single-core C# port the app is written against, interests as an
// IEnumerable<string> property), written from the calls.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName, object viewComponent)
        {
            MediatorName = mediatorName ?? NAME;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; private set; }

        public object ViewComponent { get; set; }

        public virtual IEnumerable<string> ListNotificationInterests
        {
            get { return new List<string>(); }
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
