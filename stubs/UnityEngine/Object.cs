// Stand-in for Unity's engine (UnityEngine): objects, components and the hierarchy, only as far as
// the game's scripts use them. Not Unity's code; there is no world space and no renderer.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Dead => destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent, null);

        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, position);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.Destroy(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Unity names an unnamed new object "New Game Object", not "GameObject".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Sync(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Sync(this);
            return c;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.Find(Engine.roots, name);

        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour b) Engine.Send(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Dead => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the local values.</summary>
        public Transform parent { get => parentTransform; set => Engine.SetParent(this, value); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only direct children with exactly this name match. Unity's Transform.Find also accepts a
        /// slash-separated path.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);

        public void SetSiblingIndex(int index)
        {
            var siblings = parentTransform is null ? Engine.roots : parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(index, this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal double resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
