// Not Unity API: the host-facing driver of this engine stand-in. It keeps the active scene's objects,
// the registered scene set-ups and prefabs, and runs frames (Start, Update, Invoke calls, coroutines,
// LateUpdate, Destroy) with input that the host sets for one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Invocation
        {
            public MonoBehaviour target;
            public string methodName;
            public double due;
        }

        const double Epsilon = 1e-6;

        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool inFrame;
        static bool loading;
        static string pendingScene;

        internal static string activeScene = "";
        internal static double now;
        internal static int frameCount;

        // Exceptions thrown by game code that the engine caught and logged, as Unity does (cleared by Reset).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void RegisterScene(string name, Action setup) { scenes[name] = setup; }

        // The object stops being a scene object: an asset that Resources.Load(path) returns.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            if (prefab.transform.parent != null) prefab.transform.SetParent(null, false);
            MakeAsset(prefab);
            prefabs[path] = prefab;
        }

        internal static GameObject Prefab(string path) => prefabs.TryGetValue(path, out GameObject go) ? go : null;

        public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }

        // One frame: Start (once), Update, due Invoke calls and coroutines, LateUpdate, then Destroy.
        public static void Frame()
        {
            inFrame = true;
            try
            {
                frameCount++;
                now += Time.deltaTime;
                List<MonoBehaviour> behaviours = Behaviours();
                StartNew(behaviours);
                foreach (MonoBehaviour b in behaviours)
                    if (Runs(b) && b.started) SendEngineMessage(b, "Update");
                RunInvocations();
                RunCoroutines();
                foreach (MonoBehaviour b in behaviours)
                    if (Runs(b) && b.started) SendEngineMessage(b, "LateUpdate");
                RunDestroys();
            }
            finally
            {
                Input.keysDown.Clear();
                inFrame = false;
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        // Start, once, for the behaviours given that have not started yet.
        static void StartNew(List<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour b in behaviours)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    SendEngineMessage(b, "Start");
                }
        }

        // Runs frames for the given time, at least one.
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        // Mouse down and up on the object: OnMouseDown/OnMouseUp, pointer handlers, then the Button's
        // onClick. Runs no frame (but, as in Unity, behaviours not started yet, e.g. of a scene just
        // loaded, start first: an object they hide gets no click); a scene load it asks for happens
        // at the end of the next frame.
        public static void Click(GameObject target)
        {
            var data = new PointerEventData { position = Input.mousePosition };
            inFrame = true;
            try
            {
                StartNew(Behaviours());
                if (!target.activeInHierarchy) return;
                Component[] components = target.components.ToArray();
                foreach (Component c in components) SendEngineMessage(c, "OnMouseDown");
                foreach (Component c in components) SendEngineMessage(c, "OnMouseUp");
                foreach (Component c in components)
                    if (c is IPointerDownHandler h) Safe(() => h.OnPointerDown(data));
                foreach (Component c in components)
                    if (c is IPointerClickHandler h) Safe(() => h.OnPointerClick(data));
                UI.Button button = target.GetComponent<UI.Button>();
                if (button != null && button.enabled && button.interactable) Safe(() => button.onClick.Invoke());
            }
            finally { inFrame = false; }
        }

        // Ends every scene object at once and forgets invokes, coroutines, input and caught exceptions.
        // Registered scenes and prefabs stay.
        public static void Reset()
        {
            EndScene();
            activeScene = "";
            pendingScene = null;
            inFrame = false;
            loading = false;
            now = 0;
            frameCount = 0;
            Input.keysDown.Clear();
            Input.mousePosition = Vector3.zero;
            Exceptions.Clear();
        }

        // Sends OnApplicationQuit to the scene's behaviours.
        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) SendEngineMessage(b, "OnApplicationQuit");
        }

        internal static void LoadScene(string name)
        {
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            EndScene();
            activeScene = name;
            if (!scenes.TryGetValue(name, out Action setup))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            loading = true;
            try { Safe(setup); }
            finally { loading = false; }
            foreach (GameObject go in sceneObjects.ToArray())
                if (go.transform.parent == null) Awaken(go);
        }

        static void EndScene()
        {
            foreach (GameObject go in sceneObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            sceneObjects.Clear();
            invocations.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
        }

        internal static List<GameObject> SceneObjects() => sceneObjects;

        internal static void AddToScene(GameObject go) { sceneObjects.Add(go); }

        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            sceneObjects.Remove(go);
            foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
        }

        // Awake, once, for the components of an active scene object and its active children
        // (deferred to the end of a scene set-up, so that the set-up's references are in place).
        internal static void Awaken(GameObject go)
        {
            if (loading || go.isAsset || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (!c.awoken && !c.destroyed)
                {
                    c.awoken = true;
                    SendEngineMessage(c, "Awake");
                }
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in sceneObjects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // The method of that name declared by the most derived type (public or not), cached per type.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        // Calls a method found by reflection; the exception the method threw comes out as it is.
        public static object Call(MethodInfo method, object target, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static void SendEngineMessage(Component c, string message)
        {
            if (c.destroyed) return;
            MethodInfo method = FindMethod(c.GetType(), message, 0);
            if (method != null) Safe(() => Call(method, c, null));
        }

        // Runs game code; an exception is logged (type, message, first stack line) and the engine goes on.
        public static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exceptions.Add(e);
                string stack = e.StackTrace ?? "";
                int end = stack.IndexOf('\n');
                Console.Out.WriteLine("ERROR: " + e.GetType().Name + ": " + e.Message + " " + (end < 0 ? stack : stack.Substring(0, end)).Trim());
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay)
        {
            invocations.Add(new Invocation { target = target, methodName = methodName, due = now + delay });
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            invocations.RemoveAll(i => i.target == target && (methodName == null || i.methodName == methodName));
        }

        internal static bool IsInvoking(MonoBehaviour target, string methodName)
        {
            return invocations.Exists(i => i.target == target && i.methodName == methodName);
        }

        // Due Invoke calls, in the order they fall due. As in Unity, they also reach inactive objects.
        static void RunInvocations()
        {
            while (true)
            {
                Invocation next = null;
                foreach (Invocation i in invocations)
                    if (i.due <= now + Epsilon && (next == null || i.due < next.due)) next = i;
                if (next == null) return;
                invocations.Remove(next);
                if (next.target == null) continue;
                MethodInfo method = FindMethod(next.target.GetType(), next.methodName, 0);
                if (method == null)
                    Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.methodName + " couldn't be called.");
                else
                    Safe(() => Call(method, next.target, null));
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.resumeAt = 0;
            co.resumeFrame = 0;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved = false, failed = true;
                Safe(() => { moved = top.MoveNext(); failed = false; });
                if (failed) break;
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        co.resumeAt = now + wait.seconds;
                        return;
                    case Coroutine other:
                        co.waitFor = other;
                        return;
                    default:
                        co.resumeFrame = frameCount + 1;
                        return;
                }
            }
            co.done = true;
        }

        // Coroutines of destroyed or inactive objects stop, as in Unity.
        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
                if (co.done) continue;
                if (co.waitFor != null ? !co.waitFor.done : co.resumeAt > now + Epsilon || co.resumeFrame > frameCount) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (obj is null) return;
            pendingDestroys.Add(obj);
        }

        static void RunDestroys()
        {
            foreach (Object obj in pendingDestroys) DestroyNow(obj);
            pendingDestroys.Clear();
        }

        static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go:
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    DestroyTree(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component c:
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            sceneObjects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) DestroyTree(child.gameObject);
        }
    }
}
