// Stand-in for uPromise's non-generic Deferred (namespace uPromise), written from the calls in
// src/uPromise/Promise.cs. Resolve runs the callbacks registered through its promise in
// the order registered (also those registered later): a Then function's result becomes the value the
// following callbacks get, and if that result is a Promise they wait until it is resolved. Notify hands
// a progress value to the Progress callbacks while it is still pending.
using System;
using System.Collections.Generic;

namespace uPromise
{
    public class Deferred
    {
        private readonly List<(Func<object, object> Call, bool Chains)> steps = new List<(Func<object, object> Call, bool Chains)>();
        private readonly List<Action<object>> progress = new List<Action<object>>();
        private readonly List<Action<object>> failures = new List<Action<object>>();
        private bool resolved;
        private bool waiting;
        private bool running;
        private int next;
        private object value;

        public Deferred()
        {
            Promise = new Promise(this);
        }

        public Promise Promise { get; protected set; }

        public void Resolve(object arg)
        {
            if (resolved)
            {
                return;
            }
            resolved = true;
            value = arg;
            Run();
        }

        public void Notify(object arg)
        {
            if (resolved)
            {
                return;
            }
            foreach (Action<object> callback in progress.ToArray())
            {
                callback(arg);
            }
        }

        /// <summary>Keeps a callback for a failure; nothing here rejects, so it runs only if one is added that does.</summary>
        public void Fail(Action callback)
        {
            failures.Add(o => callback());
        }

        public void Fail(Action<object> callback)
        {
            failures.Add(callback);
        }

        internal void AddProgress(Action<object> callback)
        {
            progress.Add(callback);
        }

        /// <summary>Adds a step that gets the value; chains says whether its result replaces the value.</summary>
        internal void AddStep(Func<object, object> step, bool chains)
        {
            steps.Add((step, chains));
            Run();
        }

        private void Run()
        {
            if (!resolved || waiting || running)
            {
                return;
            }
            running = true;
            try
            {
                while (next < steps.Count && !waiting)
                {
                    (Func<object, object> Call, bool Chains) step = steps[next++];
                    object result = step.Call(value);
                    if (!step.Chains)
                    {
                        continue;
                    }
                    Promise inner = result as Promise;
                    if (inner != null && !ReferenceEquals(inner.Deferred, this))
                    {
                        waiting = true;
                        inner.Deferred.AddStep(o =>
                        {
                            value = o;
                            waiting = false;
                            Run();
                            return o;
                        }, false);
                    }
                    else if (inner == null)
                    {
                        value = result;
                    }
                }
            }
            finally
            {
                running = false;
            }
        }
    }
}
