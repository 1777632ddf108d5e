// Stand-in for PureMVC's observer (PureMVC.Core side of the single-core C# port): one interest of a
// mediator or of the command map in a notification name. Also gives PureMVC.Core, which the app
// imports, its content.
using System;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    internal class Observer
    {
        internal Observer(Action<INotification> notify, object context)
        {
            Notify = notify;
            Context = context;
        }

        internal Action<INotification> Notify { get; private set; }

        internal object Context { get; private set; }
    }
}
