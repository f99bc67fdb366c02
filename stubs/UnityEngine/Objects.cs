// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform, Collider,
// AudioSource): a plain hierarchy of objects and components, with no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _Name;
        internal bool Destroyed;

        public virtual string name { get { return _Name; } set { _Name = value; } }

        /// <summary>Destroys a GameObject with its children, or the GameObject of a component.</summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (go != null) { Engine.Destroy(go); }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            go.Kept = true;
        }

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Destroyed, bNull = (object)b == null || b.Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool Kept;
        private bool _Active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Objects.Add(this);
        }

        public bool activeSelf => _Active;
        public bool activeInHierarchy => _Active && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        /// <summary>An object that becomes active in the hierarchy for the first time wakes (Awake).</summary>
        public void SetActive(bool value)
        {
            _Active = value;
            if (value) { Engine.Wake(this); }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in Components) { if (c is T t) { return t; } }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.Wake(this);
            return c;
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            Components.Add(c);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name => gameObject.name;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    /// <summary>Scripts: the engine sends Awake, Start, Update and OnTriggerEnter by name.</summary>
    public class MonoBehaviour : Component
    {
        internal bool Awoken, Started;
    }

    public class Transform : Component
    {
        private Transform _Parent;
        private readonly List<Transform> _Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>Positions add up along the hierarchy; rotation and scale play no part.</summary>
        public Vector3 position
        {
            get { return _Parent == null ? localPosition : _Parent.position + localPosition; }
            set { localPosition = _Parent == null ? value : value - _Parent.position; }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return _Parent; }
            set
            {
                Vector3 p = position;
                _Parent?._Children.Remove(this);
                _Parent = value;
                _Parent?._Children.Add(this);
                position = p;
                if (value != null) { Engine.Wake(gameObject); }
            }
        }

        public int childCount => _Children.Count;
        public Transform GetChild(int index) => _Children[index];

        /// <summary>Moves along the world axes: the stand-in ignores the object's rotation.</summary>
        public void Translate(float x, float y, float z) => position = position + new Vector3(x, y, z);
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal bool Overlaps(Collider o)
        {
            Vector3 d = transform.position - o.transform.position;
            return Mathf.Abs(d.x) * 2f < size.x + o.size.x && Mathf.Abs(d.y) * 2f < size.y + o.size.y && Mathf.Abs(d.z) * 2f < size.z + o.size.z;
        }
    }

    /// <summary>Plays nothing: prints the sound's object name when it starts.</summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("sound: " + name);
        }

        public void Stop() { isPlaying = false; }
    }
}
