// Engine stand-in: objects, components, scripts and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public string name { get { return Name; } set { Name = value; } }
        internal virtual string Name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        /// <summary>
        /// Only components are searched, so asking for GameObject finds none in this stub, unlike
        /// Unity, which returns the game objects themselves.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        bool selfActive = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf => selfActive;
        public bool activeInHierarchy =>
            selfActive && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            selfActive = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
            if (was && !activeInHierarchy) Engine.coroutines.RemoveAll(c => c.owner.transform.IsChildOf(transform));
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t) { transform = t; components.Insert(0, t); }
            else components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(RectTransform) && !(transform is RectTransform))
            {
                var old = transform;
                var rt = new RectTransform();
                components.Remove(old);
                old.destroyed = true;
                Attach(rt);
                rt.CopyFrom(old);
                return rt as T;
            }
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (activeInHierarchy) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Each object gives at most one match through GetComponent, unlike Unity, which returns
        /// every component of the type on each object in the tree.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            transform.Tree().Where(t => t.gameObject.activeInHierarchy).Select(t => t.GetComponent<T>()).Where(c => c != null).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T c) return c;
            return default;
        }
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            return Engine.Live().FirstOrDefault(g =>
            {
                var t = g.transform;
                for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != path[i]) return false;
                return !name.StartsWith("/") || t == null;
            });
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub (and null from FindWithTag),
        /// unlike Unity, which throws a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override string Name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public void SendMessageUpwards(string methodName, object value = null) => gameObject.SendMessageUpwards(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain property here, so changing it calls no OnEnable or OnDisable, unlike Unity,
        /// which calls them when a behaviour is enabled or disabled.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 lossyScale => parent == null ? localScl : Vector3.Scale(parent.lossyScale, localScl);

        public Vector3 position
        {
            get { return parent == null ? localPos : parent.TransformPoint(localPos); }
            set { localPos = parent == null ? value : parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRot : parent.rotation * localRot; }
            set { localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// There is no check against making a transform the child of its own descendant, unlike
        /// Unity, which refuses such a parent and logs an error.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScl = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
            if (gameObject.activeInHierarchy) Engine.Wake(gameObject);
        }

        internal void CopyFrom(Transform old)
        {
            localPos = old.localPos; localRot = old.localRot; localScl = old.localScl;
            parentTransform = old.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (var c in children) c.parentTransform = this;
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        internal bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parent)
                if (t == p) return true;
            return false;
        }

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public void GetLocalCorners(Vector3[] corners)
        {
            float x0 = -pivot.x * sizeDelta.x, y0 = -pivot.y * sizeDelta.y, x1 = x0 + sizeDelta.x, y1 = y0 + sizeDelta.y;
            corners[0] = new Vector3(x0, y0);
            corners[1] = new Vector3(x0, y1);
            corners[2] = new Vector3(x1, y1);
            corners[3] = new Vector3(x1, y0);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>
    /// The type argument is discarded, so AddComponent in this stub adds no required components,
    /// unlike Unity, which adds them first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
