// Part of the Unity engine stand-in: the engine loop on a virtual clock, the one entry for a host
// program (stubs/Player) and tests. A frame advances Time by 1/30 s and sends, in Unity's order,
// Start to new scripts, FixedUpdate (each fixedDeltaTime step), Update, resumes coroutines, fires Invoke timers, LateUpdate,
// resumes WaitForEndOfFrame coroutines, then destroys what Destroy queued. Messages are found by
// name; an exception in one is logged and the frame goes on. The host also says what the headset
// user does: what they look at, taps, swipes, keys and the back key, what network the device has, and
// the messages the Android host sends to an object by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const float FrameSeconds = 1f / 30f;
        // A WWW request holds the frames back at most this long (real time), so a reply from the
        // local backend arrives on the next frame whatever the machine's speed.
        internal static readonly TimeSpan WwwFrameWait = TimeSpan.FromSeconds(5);

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<WWW> s_PendingWww = new List<WWW>();
        internal static GameObject s_LookTarget;
        private static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();

        private sealed class InvokeTimer
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Repeat;
            public bool Cancelled;
        }

        /// <summary>Set when the app calls Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The device's network, as the host says (Application.internetReachability answers it).</summary>
        public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Runs one frame of 1/30 s.</summary>
        public static void RunFrame()
        {
            FinishWww();
            Time.Advance(FrameSeconds);
            EngineInput.NextFrame();
            RunStarts();
            while (Time.NextFixedStep())
                Broadcast("FixedUpdate");
            Broadcast("Update");
            ResumeCoroutines(false);
            RunInvokes();
            Broadcast("LateUpdate");
            ResumeCoroutines(true);
            RunDestroyQueue();
        }

        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++)
                RunFrame();
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameSeconds - 0.001));
        }

        /// <summary>Runs frames until the condition holds (checked before each frame) or
        /// maxSeconds of virtual time have passed; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            int frames = (int)Math.Ceiling(maxSeconds / FrameSeconds - 0.001);
            for (int i = 0; i < frames; i++)
            {
                if (condition())
                    return true;
                RunFrame();
            }
            return condition();
        }

        /// <summary>Destroys every object (sending OnDisable/OnDestroy) and clears the engine's
        /// state: clock, input, coroutines, timers, loaded resources, PlayerPrefs read from the file.</summary>
        public static void Reset()
        {
            // OnDestroy may make new objects: they go too.
            for (int pass = 0; pass < 3 && s_Objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                        DestroyNow(go);
                }
            }
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component component in go.m_Components)
                    component.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_StartQueue.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_PendingWww.Clear();
            s_LookTarget = null;
            QuitRequested = false;
            InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.Reset();
            EngineInput.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Application.Reset();
        }

        /// <summary>The user looks at this object (null: at nothing). Physics.Raycast then hits it
        /// while it is active and its collider enabled; it gets a BoxCollider if it has no collider.</summary>
        public static void LookAt(GameObject target)
        {
            s_LookTarget = target;
            if (target != null && target.GetComponentNoBlank(typeof(Collider)) == null)
                target.AddComponent<BoxCollider>();
        }

        /// <summary>A tap on the touchpad: over the next two frames the button (mouse button 0,
        /// "Fire1") goes down, then up.</summary>
        public static void Tap()
        {
            EngineInput.Tap();
        }

        /// <summary>A swipe "left", "right", "up" or "down" on the touchpad: over the next two frames
        /// the button goes down, then moves 100 pixels that way and goes up.</summary>
        public static void Swipe(string direction)
        {
            EngineInput.Swipe(direction);
        }

        /// <summary>The back key: over the next two frames KeyCode.Escape goes down, then up.</summary>
        public static void Back()
        {
            EngineInput.Key(KeyCode.Escape);
        }

        /// <summary>A key: over the next two frames it goes down (GetKeyDown for that frame), then up.</summary>
        public static void Key(KeyCode key)
        {
            EngineInput.Key(key);
        }

        /// <summary>The host sends a message to the active object of that name, as the Android host's
        /// UnitySendMessage does: each of its scripts' methods of that name that takes a string is
        /// called with the value, or else one that takes no value; an exception is logged. Tells
        /// whether the object was found.</summary>
        public static bool SendMessage(string objectName, string methodName, string value)
        {
            GameObject target = s_Objects.Find(go => !go.m_Destroyed && go.name == objectName && go.activeInHierarchy);
            if (target == null)
                return false;
            foreach (Component component in target.m_Components.ToArray())
            {
                System.Reflection.MethodInfo method = component is MonoBehaviour ? component.GetType().GetMethod(methodName,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                    null, new[] { typeof(string) }, null) : null;
                if (method != null)
                    EngineMessages.Call(component, method, value);
                else if (component is MonoBehaviour && (method = EngineMessages.Find(component.GetType(), methodName)) != null)
                    EngineMessages.Call(component, method);
            }
            return true;
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Started && behaviour.m_EnableSent && !behaviour.m_Destroyed)
                    EngineMessages.Send(behaviour, message);
            }
        }

        private static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                MonoBehaviour[] batch = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (MonoBehaviour behaviour in batch)
                {
                    if (behaviour.m_Destroyed || behaviour.m_Started || !behaviour.m_EnableSent)
                        continue;
                    behaviour.m_Started = true;
                    IEnumerator routine = EngineMessages.Send(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                        StartCoroutine(behaviour, routine, "Start");
                }
            }
        }

        // Awake once, then OnEnable if enabled and active; Start comes before its first Update.
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.m_Destroyed)
                return;
            if (!behaviour.m_Awoken)
            {
                behaviour.m_Awoken = true;
                EngineMessages.Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.m_EnableSent && !behaviour.m_Destroyed && behaviour.m_GameObject.IsLive)
            {
                behaviour.m_EnableSent = true;
                EngineMessages.Send(behaviour, "OnEnable");
                if (!behaviour.m_Started)
                    s_StartQueue.Add(behaviour);
            }
        }

        private static void Sleep(MonoBehaviour behaviour)
        {
            if (!behaviour.m_EnableSent)
                return;
            behaviour.m_EnableSent = false;
            EngineMessages.Send(behaviour, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour behaviour)
        {
            if (behaviour.m_GameObject == null || behaviour.m_Destroyed)
                return;
            if (!behaviour.enabled)
                Sleep(behaviour);
            else if (behaviour.m_GameObject.IsLive)
                Wake(behaviour);
        }

        // After SetActive or SetParent: wakes or puts to sleep the objects whose state changed.
        internal static void LiveChanged(GameObject go, bool wasLive)
        {
            bool live = go.IsLive;
            if (live == wasLive)
                return;
            if (live)
                Activate(go);
            else
                Deactivate(go);
        }

        private static void Activate(GameObject go)
        {
            if (!go.IsLive)
                return;
            foreach (Component component in go.m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.m_Destroyed)
                    Wake(behaviour);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                Activate(child.m_GameObject);
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Component component in go.m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.m_Destroyed)
                {
                    Sleep(behaviour);
                    StopCoroutines(behaviour, null, null);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                Deactivate(child.m_GameObject);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.time + delay : -1f));
        }

        private static void RunDestroyQueue()
        {
            while (true)
            {
                List<Object> due = new List<Object>();
                for (int i = 0; i < s_DestroyQueue.Count; i++)
                {
                    if (s_DestroyQueue[i].Value <= Time.time)
                    {
                        due.Add(s_DestroyQueue[i].Key);
                        s_DestroyQueue.RemoveAt(i--);
                    }
                }
                if (due.Count == 0)
                    return;
                foreach (Object obj in due)
                {
                    if (!Object.IsNull(obj))
                        DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
                DestroyGameObject(go);
            else if (component is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (component != null)
                DestroyComponent(component);
            else
                obj.m_Destroyed = true;
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Objects.RemoveAll(g => g.m_Destroyed);
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroying)
                return;
            List<GameObject> tree = new List<GameObject>();
            CollectTree(go, tree);
            foreach (GameObject g in tree)
                g.m_Destroying = true;
            foreach (GameObject g in tree)
            {
                foreach (Component component in g.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null)
                        Sleep(behaviour);
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component component in g.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour == null)
                        continue;
                    StopCoroutines(behaviour, null, null);
                    CancelInvokes(behaviour, null);
                    if (behaviour.m_Awoken)
                        EngineMessages.Send(behaviour, "OnDestroy");
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null)
                parent.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
            foreach (GameObject g in tree)
            {
                g.m_Destroyed = true;
                foreach (Component component in g.m_Components)
                    component.m_Destroyed = true;
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
                CollectTree(child.m_GameObject, tree);
        }

        private static void DestroyComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                Sleep(behaviour);
                StopCoroutines(behaviour, null, null);
                CancelInvokes(behaviour, null);
                if (behaviour.m_Awoken)
                    EngineMessages.Send(behaviour, "OnDestroy");
            }
            component.m_Destroyed = true;
            if (component.m_GameObject != null)
                component.m_GameObject.m_Components.Remove(component);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null");
                return null;
            }
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine();
            coroutine.m_Owner = owner;
            coroutine.m_MethodName = methodName;
            coroutine.m_Stack.Push(routine);
            s_Coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        // Runs the coroutine to its next wait; a yielded IEnumerator runs nested at once.
        private static void Step(Coroutine coroutine)
        {
            while (!coroutine.m_Done)
            {
                IEnumerator top = coroutine.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutine.m_Done = true;
                    return;
                }
                if (coroutine.m_Done)
                    return;
                if (!moved)
                {
                    coroutine.m_Stack.Pop();
                    if (coroutine.m_Stack.Count == 0)
                        coroutine.m_Done = true;
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    coroutine.m_Stack.Push(nested);
                    continue;
                }
                coroutine.m_Wait = current;
                coroutine.m_WaitFrame = Time.frameCount;
                WaitForSeconds seconds = current as WaitForSeconds;
                if (seconds != null)
                    coroutine.m_WaitUntil = Time.time + seconds.m_Seconds;
                return;
            }
        }

        private static bool IsReady(Coroutine coroutine, bool endOfFrame)
        {
            object wait = coroutine.m_Wait;
            if (wait is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (wait is WaitForSeconds)
                return Time.time >= coroutine.m_WaitUntil && Time.frameCount > coroutine.m_WaitFrame;
            if (wait is Coroutine)
                return ((Coroutine)wait).m_Done;
            if (wait is AsyncOperation)
                return ((AsyncOperation)wait).isDone;
            return Time.frameCount > coroutine.m_WaitFrame;
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (coroutine.m_Done)
                    continue;
                if (coroutine.m_Owner.m_Destroyed)
                    coroutine.m_Done = true;
                else if (IsReady(coroutine, endOfFrame))
                    Step(coroutine);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // Stops the owner's coroutines: the one given, those started by that method name, or all.
        internal static void StopCoroutines(MonoBehaviour owner, Coroutine routine, string methodName)
        {
            foreach (Coroutine coroutine in s_Coroutines)
            {
                if (coroutine.m_Owner != owner)
                    continue;
                if (routine != null ? coroutine == routine : methodName == null || coroutine.m_MethodName == methodName)
                    coroutine.m_Done = true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay, float repeatRate)
        {
            InvokeTimer timer = new InvokeTimer();
            timer.Owner = owner;
            timer.Method = methodName;
            timer.Time = Time.time + delay;
            timer.Repeat = repeatRate;
            s_Invokes.Add(timer);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeTimer timer in s_Invokes)
            {
                if (timer.Owner == owner && (methodName == null || timer.Method == methodName))
                    timer.Cancelled = true;
            }
        }

        private static void RunInvokes()
        {
            foreach (InvokeTimer timer in s_Invokes.ToArray())
            {
                if (timer.Cancelled || timer.Time > Time.time)
                    continue;
                if (timer.Owner.m_Destroyed)
                {
                    timer.Cancelled = true;
                    continue;
                }
                if (timer.Repeat > 0f)
                    timer.Time += timer.Repeat;
                else
                    timer.Cancelled = true;
                System.Reflection.MethodInfo method = EngineMessages.Find(timer.Owner.GetType(), timer.Method);
                if (method == null)
                    Debug.LogError("Trying to Invoke method: " + timer.Owner.GetType().Name + "." + timer.Method + " couldn't be called.");
                else
                    EngineMessages.Call(timer.Owner, method);
            }
            s_Invokes.RemoveAll(t => t.Cancelled);
        }

        // Waits (real time, bounded) for the requests in flight, then lets each finished one be
        // seen as done.
        private static void FinishWww()
        {
            foreach (WWW www in s_PendingWww.ToArray())
            {
                TimeSpan left = www.m_WaitDeadline - DateTime.UtcNow;
                if (!www.m_Task.IsCompleted && left > TimeSpan.Zero)
                {
                    try
                    {
                        www.m_Task.Wait(left);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (www.m_Task.IsCompleted)
                {
                    www.m_Done = true;
                    s_PendingWww.Remove(www);
                }
            }
        }
    }
}
