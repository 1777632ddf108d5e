/*
 * Typed wrappers over the non-generic Deferred and Promise. Each typed method casts the stored
 * object argument to T, or to the given type, before calling the callback, and leaves storage and
 * invocation to the base classes. Deferred<T> creates its Promise<T> when it is constructed. Fail,
 * Finally, Progress and the same-type Then overloads return this for chaining.
 */
using System;

namespace uPromise
{
    public class Deferred<T> : Deferred
    {
        public Deferred()
        {
            Promise = new Promise<T>(this);
        }

        /// <summary>
        /// Hides the base Promise property; the constructor assigns only this typed one.
        /// </summary>
        public new Promise<T> Promise { get; protected set; }

        public void Resolve(T arg)
        {
            base.Resolve(arg);
        }

        public void Notify(T arg)
        {
            base.Notify(arg);
        }
    }

    public class Promise<T> : Promise
    {
        public Promise(Deferred deferred)
            : base(deferred)
        {
        }

        public void Done(Action<T> callback)
        {
            // A value that is not a T makes the cast throw when the callback runs.
            base.Done(o => callback((T) o));
        }

        public new Promise<T> Fail(Action callback)
        {
            Deferred.Fail(callback);
            return this;
        }

        public new Promise<T> Fail(Action<object> callback)
        {
            Deferred.Fail(callback);
            return this;
        }

        public new Promise<T> Fail<TFail>(Action<TFail> callback)
        {
            base.Fail(callback);
            return this;
        }

        public new Promise<T> Finally(Action callback)
        {
            base.Finally(callback);
            return this;
        }

        public new Promise<T> Finally(Action<object> callback)
        {
            base.Finally(callback);
            return this;
        }

        public new Promise<T> Progress(Action<T> callback)
        {
            base.Progress(o => callback((T) o));
            return this;
        }

        public new Promise<T> Progress<TInput>(Action<TInput> callback)
        {
            base.Progress(o => callback((TInput) o));
            return this;
        }

        public Promise<T> Then(Func<T, T> callback)
        {
            Func<object, object> next = o => callback((T) o);
            base.Then(next);
            return this;
        }

        public Promise<T> Then(Action<T> callback)
        {
            Action<object> next = x => callback((T) x);
            base.Then(next);
            return this;
        }

        public Promise<TResult> Then<TResult>(Func<T, TResult> callback)
        {
            // The returned promise is built on this promise's own Deferred, not on a new one.
            var promise = new Promise<TResult>(Deferred);

            Func<object, object> next = o => callback((T) o);

            base.Then(next);

            return promise;
        }

        /// <summary>
        /// Same shape as above: the Promise&lt;TResult&gt; returned by the callback is passed to
        /// base.Then as a plain object.
        /// </summary>
        public Promise<TResult> Then<TResult>(Func<T, Promise<TResult>> callback)
        {
            var promise = new Promise<TResult>(Deferred);

            Func<object, object> next = o => callback((T) o);

            base.Then(next);

            return promise;
        }

        public Promise Then(Func<T, Promise> callback)
        {
            var promise = new Promise(Deferred);

            Func<object, object> next = o => callback((T) o);

            base.Then(next);

            return promise;
        }
    }
}
