// Stand-in for UnityEngine's objects, game objects, components and transforms, written from the
// game's calls: a destroyed object compares equal to null, and activation runs the lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;
        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : o is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Only the name is returned, whereas Unity adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// A child passed here makes the stub walk up and keep its whole root, whereas Unity keeps
        /// only root objects and just warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);
        public static Object FindAnyObjectByType(Type type) => Engine.FindAny(type);

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, false, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, default);
        /// <summary>
        /// The rotation argument is ignored here, so the clone keeps the original's rotation,
        /// unlike Unity, which applies it.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var clone = Engine.Instantiate(original, parent, true, position);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeHandled;   // the activeInHierarchy that the lifecycle last acted on
        internal bool kept;
        [SerializeField] bool m_Active = true;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, typeof(Transform)) { }
        public GameObject(string name, Type transformType)
        {
            this.name = name;
            transform = (Transform)Activator.CreateInstance(transformType);
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.InitDefaults(c);
            Engine.components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeHandled) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
        internal T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => go.TryGetComponent(out component);
        // Called by the stand-in when the object becomes active or inactive in the hierarchy.
        internal virtual void OnEngineEnable() { }
        internal virtual void OnEngineDisable() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only stores the flag and calls neither OnEnable nor OnDisable,
        /// whereas Unity calls them when the value changes.
        /// </summary>
        [field: SerializeField] public bool enabled { get; set; } = true;
        internal bool isActiveAndEnabled => enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalEuler;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        [SerializeField] Vector3 m_Forward = Vector3.forward;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        /// <summary>
        /// World position is the parent's position plus the local one, ignoring the parent's
        /// rotation and scale, and world rotation adds Euler angles, whereas Unity composes full
        /// transforms.
        /// </summary>
        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
            set => m_LocalPosition = m_Parent is null ? value : value - m_Parent.position;
        }
        public Quaternion localRotation { get => Quaternion.Euler(m_LocalEuler); set => m_LocalEuler = value.eulerAngles; }
        public Quaternion rotation
        {
            get => m_Parent is null ? localRotation : Quaternion.Euler(m_Parent.rotation.eulerAngles + m_LocalEuler);
            set => m_LocalEuler = m_Parent is null ? value.eulerAngles : value.eulerAngles - m_Parent.rotation.eulerAngles;
        }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        /// <summary>
        /// Forward is a stored value set on its own and does not follow rotation, whereas in Unity
        /// it is derived from the rotation.
        /// </summary>
        public Vector3 forward { get => m_Forward; set => m_Forward = value; }
        public Transform parent { get => m_Parent; set => SetParent(value); }

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            var euler = rotation.eulerAngles;
            m_Parent?.children.Remove(this);
            m_Parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = world; rotation = Quaternion.Euler(euler); }
            Engine.RefreshActive(gameObject);
        }

        public void Translate(Vector3 translation) => position += translation;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        [field: SerializeField] public Rect rect { get; set; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int lastFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
