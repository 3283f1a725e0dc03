// Stand-in for Unity's engine (UnityEngine): the object model. GameObjects with a Transform
// hierarchy, components and scripts; no renderer and no physics engine. Only what the game's
// scripts and the start (example/) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        internal virtual bool IsDestroyed { get { return destroyed; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.IsDestroyed; }

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }

        public static void Destroy(Object obj, float t = 0f) { Runtime.ScheduleDestroy(obj, t); }

        /// <summary>
        /// The rotation argument is ignored, and original must be a GameObject or the cast throws.
        /// Unity applies the rotation, and for a component it clones that component's object and
        /// returns the component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).Copy(null);
            copy.transform.position = position;
            Runtime.Activate(copy);
            return (T)(Object)copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Runtime.ActiveObjects().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Runtime.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Runtime.Activate(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = Attach(new T());
            if (activeInHierarchy && c is MonoBehaviour script) Runtime.Wake(script);
            return c;
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the method on every script of this object, private ones too.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Runtime.Send(script, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's GameObject.Find also follows a path with
            // slashes through the hierarchy.
            return Runtime.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        // Instantiate's copy: the object with its children and scripts, its scripts not yet awake.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.MemberwiseCopy();
                if (clone is MonoBehaviour script) script.awake = script.started = false;
                copy.Attach(clone);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => s.awake)) Runtime.Send(script, "OnDestroy", null);
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal override bool IsDestroyed { get { return destroyed || gameObject == null; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        internal object MemberwiseCopy() { return MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public static void print(object message) { Console.WriteLine(message); }

        public void StartCoroutine(IEnumerator routine) { Runtime.Resume(this, routine); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition, eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keep = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Runtime.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Runtime.roots.Add(gameObject);
                position = keep;
            }
        }

        // Positions add up along the parents; their rotation and scale are left out.
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        // Within [0, 360); a -0 turns into 0.
        static float Wrap(float angle) { angle %= 360f; return angle < 0 ? angle + 360f : angle == 0f ? 0f : angle; }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Looks only at direct children, by exact name; Unity's Transform.Find also follows a path
        /// with slashes.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

        // The object's own axes, from yaw (y) and pitch (x) in Unity's order; roll is left out.
        static double Rad(float degrees) { return degrees * Math.PI / 180.0; }
        public Vector3 forward
        {
            get
            {
                double p = Rad(eulerAngles.x), y = Rad(eulerAngles.y);
                return new Vector3((float)(Math.Cos(p) * Math.Sin(y)), (float)-Math.Sin(p), (float)(Math.Cos(p) * Math.Cos(y)));
            }
        }
        public Vector3 right
        {
            get { double y = Rad(eulerAngles.y); return new Vector3((float)Math.Cos(y), 0f, (float)-Math.Sin(y)); }
        }
        public Vector3 up
        {
            get
            {
                double p = Rad(eulerAngles.x), y = Rad(eulerAngles.y);
                return new Vector3((float)(Math.Sin(p) * Math.Sin(y)), (float)Math.Cos(p), (float)(Math.Sin(p) * Math.Cos(y)));
            }
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.magnitude == 0f) return;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI);
            float pitch = (float)(-Math.Asin(d.y / d.magnitude) * 180.0 / Math.PI);
            localEulerAngles = new Vector3(pitch, yaw, 0f);
        }

        public void Translate(Vector3 v) { position = position + right * v.x + up * v.y + forward * v.z; }

        /// <summary>
        /// Adds the angles to the stored Euler angles. Unity's Rotate turns about the object's own
        /// axes, so a turn about y gives different angles once pitch is not zero.
        /// </summary>
        public void Rotate(float x, float y, float z) { localEulerAngles = eulerAngles + new Vector3(x, y, z); }
    }
}
