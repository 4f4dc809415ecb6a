// Stand-in for Unity's UnityEngine.Object: names, "destroyed equals null", Destroy at the end of
// the frame, Instantiate as a deep copy of a GameObject hierarchy (the engine is not rebuilt).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string m_Name = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed;
            bool yNull = ReferenceEquals(y, null) || y.destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj); }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            var found = new List<T>();
            // Only components are matched, so FindObjectsOfType<GameObject> finds nothing here,
            // while Unity returns the loaded GameObjects.
            foreach (GameObject go in Engine.SceneObjects())
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public static Object Instantiate(Object original) => Instantiate(original, null);

        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            // An original that is neither a GameObject nor a Component, such as a Sprite or
            // TextAsset, comes back itself, uncopied; Unity returns a new copy.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            Engine.Awaken(copy);
            return map[original];
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source, source.name);
            map[source] = copy;
            foreach (Component from in source.components)
            {
                var to = (Component)Activator.CreateInstance(from.GetType(), true);
                to.gameObject = copy;
                copy.components.Add(to);
                map[from] = to;
            }
            copy.transform = (Transform)map[source.transform];
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.AttachTo(copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field except [NonSerialized] and readonly ones is copied, private
            // ones included; Unity copies only serialized fields (public or [SerializeField]), so
            // the rest keep their initial values there.
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        // A copied value: references into the copied hierarchy point at the copies; arrays, lists and
        // events are new containers so that the copy and the original do not share them.
        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                // Delegate fields and listeners added with AddListener are copied and retargeted
                // here; Unity serializes neither, so in a Unity copy they start empty and only
                // persistent event listeners carry over.
                case Delegate d:
                    return RemapDelegate(d, map);
                case Events.UnityEventBase e:
                    return e.Copy(call => (Events.UnityAction)RemapDelegate(call, map));
                case Array a:
                    var array = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < array.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                default:
                    return value;
            }
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate call in d.GetInvocationList())
            {
                Delegate one = call;
                if (call.Target is Object o && map.TryGetValue(o, out Object target))
                    one = Delegate.CreateDelegate(call.GetType(), target, call.Method);
                result = Delegate.Combine(result, one);
            }
            return result;
        }
    }
}
