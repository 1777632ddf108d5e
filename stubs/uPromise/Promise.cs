// Stand-in for uPromise's non-generic Promise (namespace uPromise), written from the calls in
// src/uPromise/Promise.cs: the reading side of a Deferred, where callbacks are registered.
using System;

namespace uPromise
{
    /// <summary>
    /// Each method registers on one Deferred and returns this same promise; only a Then function's
    /// result replaces the value later callbacks get.
    /// </summary>
    public class Promise
    {
        public Promise(Deferred deferred)
        {
            Deferred = deferred;
        }

        protected internal Deferred Deferred { get; private set; }

        public Promise Done(Action<object> callback)
        {
            Deferred.AddStep(o =>
            {
                callback(o);
                return null;
            }, false);
            return this;
        }

        public Promise Fail<TFail>(Action<TFail> callback)
        {
            Deferred.Fail(o => callback((TFail)o));
            return this;
        }

        public Promise Finally(Action callback)
        {
            Deferred.AddStep(o =>
            {
                callback();
                return null;
            }, false);
            return this;
        }

        public Promise Finally(Action<object> callback)
        {
            Deferred.AddStep(o =>
            {
                callback(o);
                return null;
            }, false);
            return this;
        }

        public Promise Progress(Action<object> callback)
        {
            Deferred.AddProgress(callback);
            return this;
        }

        public Promise Then(Func<object, object> callback)
        {
            Deferred.AddStep(callback, true);
            return this;
        }

        public Promise Then(Action<object> callback)
        {
            Deferred.AddStep(o =>
            {
                callback(o);
                return null;
            }, false);
            return this;
        }
    }
}
