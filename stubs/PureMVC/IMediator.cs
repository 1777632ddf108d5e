// Stand-in for PureMVC's IMediator (the single-core C# port the app is written against, where the
// interests are an IEnumerable<string> property), written from the calls.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    public interface IMediator
    {
        string MediatorName { get; }

        IEnumerable<string> ListNotificationInterests { get; }

        void HandleNotification(INotification notification);

        void OnRegister();

        void OnRemove();
    }
}
