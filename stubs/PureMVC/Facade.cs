// Stand-in for PureMVC's Facade (the single-core C# port the app is written against), written from the calls.
// It holds the proxies, the mediators and the command map itself. Observers of a notification name are
// told in the order they were registered; a command is made anew for each notification and executed.
// The facade built last is the one Notifier.Facade hands to mediators, proxies and commands.
using System;
using System.Collections.Generic;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade : IFacade
    {
        internal static IFacade current;

        private readonly Dictionary<string, IProxy> proxyMap = new Dictionary<string, IProxy>();
        private readonly Dictionary<string, IMediator> mediatorMap = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, Type> commandMap = new Dictionary<string, Type>();
        private readonly Dictionary<string, List<Observer>> observerMap = new Dictionary<string, List<Observer>>();

        protected Facade()
        {
            current = this;
            InitializeModel();
            InitializeController();
            InitializeView();
        }

        protected virtual void InitializeModel()
        {
        }

        protected virtual void InitializeController()
        {
        }

        protected virtual void InitializeView()
        {
        }

        public virtual void RegisterCommand(string notificationName, Type commandType)
        {
            if (!commandMap.ContainsKey(notificationName))
            {
                AddObserver(notificationName, new Observer(ExecuteCommand, this));
            }
            commandMap[notificationName] = commandType;
        }

        private void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (!commandMap.TryGetValue(notification.Name, out commandType))
            {
                return;
            }
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            command.Execute(notification);
        }

        public virtual void RegisterProxy(IProxy proxy)
        {
            // This stub never calls the proxy's OnRegister; PureMVC's Model calls it right after
            // putting the proxy in its map.
            proxyMap[proxy.ProxyName] = proxy;
        }

        public virtual IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            return proxyMap.TryGetValue(proxyName, out proxy) ? proxy : null;
        }

        public virtual IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy;
            if (!proxyMap.TryGetValue(proxyName, out proxy))
            {
                return null;
            }
            // The removed proxy's OnRemove is not called in this stub, unlike PureMVC's Model,
            // which calls it once the proxy leaves the map.
            proxyMap.Remove(proxyName);
            return proxy;
        }

        public virtual void RegisterMediator(IMediator mediator)
        {
            if (mediatorMap.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            mediatorMap[mediator.MediatorName] = mediator;
            IEnumerable<string> interests = mediator.ListNotificationInterests;
            if (interests != null)
            {
                foreach (string name in interests)
                {
                    AddObserver(name, new Observer(mediator.HandleNotification, mediator));
                }
            }
            mediator.OnRegister();
        }

        public virtual IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            return mediatorMap.TryGetValue(mediatorName, out mediator) ? mediator : null;
        }

        public virtual IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (!mediatorMap.TryGetValue(mediatorName, out mediator))
            {
                return null;
            }
            foreach (List<Observer> observers in observerMap.Values)
            {
                observers.RemoveAll(o => o.Context == mediator);
            }
            mediatorMap.Remove(mediatorName);
            mediator.OnRemove();
            return mediator;
        }

        public virtual void SendNotification(string notificationName)
        {
            NotifyObservers(new Notification(notificationName, null));
        }

        public virtual void SendNotification(string notificationName, object body)
        {
            NotifyObservers(new Notification(notificationName, body));
        }

        private void AddObserver(string notificationName, Observer observer)
        {
            List<Observer> observers;
            if (!observerMap.TryGetValue(notificationName, out observers))
            {
                observers = new List<Observer>();
                observerMap[notificationName] = observers;
            }
            observers.Add(observer);
        }

        private void NotifyObservers(INotification notification)
        {
            List<Observer> observers;
            if (notification.Name == null || !observerMap.TryGetValue(notification.Name, out observers))
            {
                return;
            }
            // A copy, so an observer may register or remove mediators while the notification runs.
            foreach (Observer observer in observers.ToArray())
            {
                observer.Notify(notification);
            }
        }
    }
}
