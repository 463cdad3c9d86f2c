// Stand-in for Unity's player loop: the scene's roots, the lifecycle messages, Instantiate, Destroy,
// coroutines and a frame step of fixed game time that the start and the tests drive. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double time;
        static int frame;

        /// <summary>Empties the scene, its coroutines and tweens.</summary>
        public static void Clear()
        {
            roots.Clear();
            pending.Clear();
            routines.Clear();
            DG.Tweening.DOTween.KillAll();
            Input.touches = new Touch[0];
            GUI.press = null;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Step();
        }

        /// <summary>One frame: Start, Update, coroutines, tweens, OnGUI, then the frame's destroys.</summary>
        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            for (var fresh = Live().FindAll(b => !b.started); fresh.Count > 0; fresh = Live().FindAll(b => !b.started))
            {
                foreach (var b in fresh)
                {
                    if (!b.live || b.started) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in Live())
            {
                if (b.live && b.started) Send(b, "Update");
            }
            foreach (var r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame != frame && time >= r.resumeAt - 1e-6) Advance(r);
            }
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            foreach (var b in Live())
            {
                if (b.live) Send(b, "OnGUI");
            }
            foreach (var g in pending.ToArray())
            {
                if (g.destroyed) continue;
                (g.transform.parent is null ? roots : g.transform.parent.children).Remove(g.transform);
                // Destroying here sends neither OnDisable nor OnDestroy, and deactivation in Sync
                // sends no OnDisable, whereas Unity calls both on destroy and OnDisable on
                // deactivation.
                MarkDestroyed(g);
                Sync(g);
            }
            pending.Clear();
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (var t in roots.ToArray()) Collect(t, list);
            return list;
        }

        static void Collect(Transform t, List<MonoBehaviour> list)
        {
            if (!t.gameObject.activeSelf) return;
            foreach (var c in t.gameObject.components)
            {
                if (c is MonoBehaviour b && b.live) list.Add(b);
            }
            foreach (var child in t.children) Collect(child, list);
        }

        /// <summary>Calls a script's message by name, as Unity does; an exception is logged and play goes on.</summary>
        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, method), out var m))
            {
                methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Awake and OnEnable for each behaviour that has become active in the hierarchy; coroutines stop for those that no longer are.</summary>
        internal static void Sync(GameObject g)
        {
            bool active = g.activeInHierarchy;
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.live == active) continue;
                b.live = active;
                if (!active)
                {
                    routines.RemoveAll(r => r.owner == b);
                    continue;
                }
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                Send(b, "OnEnable");
            }
            foreach (var child in g.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void SetParent(Transform t, Transform parent)
        {
            (t.parentTransform is null ? roots : t.parentTransform.children).Remove(t);
            t.parentTransform = parent;
            (parent is null ? roots : parent.children).Add(t);
            Sync(t.gameObject);
        }

        internal static GameObject Find(List<Transform> level, string name)
        {
            foreach (var t in level)
            {
                if (!t.gameObject.activeSelf) continue;
                if (t.name == name) return t.gameObject;
                var found = Find(t.children, name);
                if (!(found is null)) return found;
            }
            return null;
        }

        internal static void Destroy(GameObject g)
        {
            if (!pending.Contains(g)) pending.Add(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// A deep copy of the object's tree and components: references into the tree point at the
        /// copy, List and array fields are new copies, and the copy's name ends in "(Clone)".
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position)
        {
            var map = new Dictionary<object, object>();
            var copy = CopyTree(original, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            copy.name = original.name + "(Clone)";
            if (position is Vector3 p) copy.transform.localPosition = p;
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            return copy;
        }

        static GameObject CopyTree(GameObject g, Dictionary<object, object> map)
        {
            var copy = new GameObject(g.name) { activeSelf = false };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localEulerAngles = g.transform.localEulerAngles;
            copy.transform.localScale = g.transform.localScale;
            foreach (var c in g.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in g.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Every instance field is copied, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields and leaves the rest at
                // their initial values.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>Runs to the first yield at once; an inactive behaviour starts none, as in Unity.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Coroutine { owner = owner, body = body };
            if (!owner.live)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
                return r;
            }
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            r.frame = frame;
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.resumeAt = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }
}
