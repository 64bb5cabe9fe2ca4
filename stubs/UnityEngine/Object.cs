// stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform; the engine is not rebuilt, Host runs the scene and its frames
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool alive(Object o) { return (object)o != null && !o.destroyed; }

        // a destroyed object compares equal to null, as in the engine
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return !alive(a) && !alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return alive(o); }

        /// <summary>
        /// Only a GameObject can be copied in this stub, so passing a component fails the cast;
        /// Unity's Instantiate also accepts a component and clones its game object.
        /// </summary>
        public static Object Instantiate(Object original) { return Host.instantiate((GameObject)original); }

        /// <summary>
        /// The rotation argument is ignored and only the position is set, whereas Unity gives the
        /// copy that rotation too.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.instantiate((GameObject)original);
            copy.transform.position = position;
            return copy;
        }

        // takes effect at the end of the frame
        public static void Destroy(Object obj) { Host.doomed.Add(obj); }

        internal Object copy() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool activeSelfValue = true;
        internal bool inScene = true;
        internal List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!inScene) return;
            if (!was && activeInHierarchy) Host.enable(this);
            if (was && !activeInHierarchy) Host.stopInactiveCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            // public strings, lists and arrays start empty, as the engine's serializer leaves them
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (typeof(IList).IsAssignableFrom(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            components.Add(c);
            if (inScene && activeInHierarchy && c is MonoBehaviour) Host.send(c as MonoBehaviour, "OnEnable", null);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return Host.scene.Find(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null) { Host.message(this, methodName, value); }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool active { get { return gameObject.activeSelf; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so switching it sends no OnEnable or OnDisable, which Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName, object value = null) { Host.startCoroutine(this, methodName, value); }
        public void StopCoroutine(string methodName) { Host.stopCoroutine(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    // positions add up along the parents; no rotation and no scale in the sums
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // setting the parent keeps the world position
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if ((object)parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Transform FindChild(string name) { return children.Find(c => c.name == name); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
