// Stand-in for Unity's UnityEngine core objects (Object, GameObject, Component, Behaviour, MonoBehaviour):
// only what the scripts call, with the scene kept by Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object
        {
            // The cast means only a GameObject can be copied here; Unity also takes a component,
            // copies its object and returns the copy's matching component.
            Transform t = ((GameObject)(Object)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) copy.Live(true);
            return (T)(Object)copy;
        }

        // The object goes at the start of the first frame that is t seconds on.
        public static void Destroy(Object obj, float t = 0f) => Engine.doomed[(GameObject)obj] = Engine.time + t;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            comps.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)comps[0];
        public bool activeInHierarchy => activeSelf && (transform.p is null || transform.p.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Live(value);
        }

        internal void Live(bool on)
        {
            foreach (Component c in comps.ToArray()) c.Live(on);
            foreach (Transform t in transform.children.ToArray())
                if (t.gameObject.activeSelf) t.gameObject.Live(on);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            comps.Add(c);
            if (activeInHierarchy) c.Live(true);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T c = GetComponent<T>();
            foreach (Transform t in transform.children)
                if (c == null) c = t.gameObject.GetComponentInChildren<T>(includeInactive);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // A copy with its children and components, not yet awake.
        internal GameObject Copy()
        {
            GameObject g = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            foreach (Component c in comps.Skip(1))
            {
                Component k = c.Clone();
                k.gameObject = g;
                k.awoken = k.started = false;
                g.comps.Add(k);
            }
            foreach (Transform t in transform.children)
            {
                Transform k = t.gameObject.Copy().transform;
                k.p = g.transform;
                g.transform.children.Add(k);
            }
            return g;
        }

        internal void Kill()
        {
            foreach (Component c in comps)
            {
                if (c.live) c.Send("OnDisable");
                // Every component gets OnDestroy here, even on an object that never became active;
                // Unity sends it only to objects that were active once.
                c.Send("OnDestroy");
                c.destroyed = true;
            }
            foreach (Transform t in transform.children.ToArray()) t.gameObject.Kill();
            destroyed = true;
            Engine.objects.Remove(this);
            transform.p?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        internal bool awoken, started;
        internal virtual bool on => true;
        internal bool live => !destroyed && gameObject.activeInHierarchy && on;
        /// <summary>
        /// A shallow copy: lists, arrays and object references are shared with the original, unlike
        /// Unity, which copies serialized fields deeply and remaps references inside the copied
        /// hierarchy.
        /// </summary>
        internal Component Clone() => (Component)MemberwiseClone();

        internal void Live(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (on) Send(active ? "OnEnable" : "OnDisable");
        }

        // Calls a message by name, public or not, as Unity does.
        internal object Send(string message, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;
        internal override bool on => enabledSelf;

        public bool enabled
        {
            get => enabledSelf;
            set
            {
                if (value == enabledSelf) return;
                enabledSelf = value;
                if (gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Later(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Later(methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == (object)this && t.name == methodName);
        public void StartCoroutine(string methodName, object value) => Run((IEnumerator)Send(methodName, value));
        public void StopAllCoroutines() => Engine.timers.RemoveAll(t => t.owner == (object)this && t.routine != null);

        void Later(string methodName, float time, float every) =>
            Engine.timers.Add(new Timer { owner = this, name = methodName, due = Engine.time + time, every = every });

        internal void Run(IEnumerator routine)
        {
            Timer t = new Timer { owner = this, routine = routine };
            Engine.timers.Add(t);
            Engine.Step(t);
        }
    }
}
