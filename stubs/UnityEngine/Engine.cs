// Stand-in for Unity's player loop, the host's part: it keeps the scene, and runs a frame as Unity does
// (pending destroys, Start, Update, invokes and coroutines, LateUpdate).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static float time;
        public static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();

        // Empties the scene; what it held now equals null.
        public static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.comps.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            timers.Clear();
            doomed.Clear();
            Input.axes.Clear();
            ETCInput.axes.Clear();
            time = 0f;
        }

        public static void Frame(float seconds)
        {
            frame++;
            time += seconds;
            foreach (KeyValuePair<GameObject, float> d in doomed.Where(d => d.Value <= time).ToArray())
            {
                doomed.Remove(d.Key);
                if (!d.Key.destroyed) d.Key.Kill();
            }
            Component[] all = objects.SelectMany(g => g.comps).ToArray();
            foreach (Component c in all)
                if (c.live && !c.started)
                {
                    c.started = true;
                    if (c.Send("Start") is IEnumerator routine) ((MonoBehaviour)c).Run(routine);
                }
            Each(all, "Update");
            foreach (Timer t in timers.ToArray()) Tick(t);
            Each(all, "LateUpdate");
        }

        // What the physics reports when two objects touch: OnCollisionEnter on each, with the other.
        public static void Collide(GameObject a, GameObject b, Vector3 relativeVelocity, Vector3 point)
        {
            // Both sides get OnCollisionEnter whether or not either holds a collider or a
            // rigidbody; in Unity the physics reports a collision only when the colliders touch
            // and at least one of them has a non-kinematic rigidbody.
            Touch(a, b, relativeVelocity, point);
            Touch(b, a, relativeVelocity, point);
        }

        static void Touch(GameObject self, GameObject other, Vector3 relativeVelocity, Vector3 point)
        {
            Collision c = new Collision { gameObject = other, relativeVelocity = relativeVelocity, contacts = new[] { new ContactPoint { point = point, thisCollider = self.GetComponent<Collider>() } } };
            foreach (Component k in self.comps.ToArray()) k.Send("OnCollisionEnter", c);
        }

        static void Each(Component[] all, string message)
        {
            foreach (Component c in all)
                if (c.live && c.started) c.Send(message);
        }

        static void Tick(Timer t)
        {
            if (!timers.Contains(t) || t.due > time) return;
            if (t.owner.destroyed) timers.Remove(t);
            else if (t.routine != null) Step(t);
            else
                do
                {
                    if (t.every < 0f) timers.Remove(t);
                    else t.due += t.every;
                    t.owner.Send(t.name);
                } while (t.due <= time && timers.Contains(t));
        }

        // Runs a coroutine to its next yield: a WaitForSeconds resumes it that much later, anything else next frame.
        internal static void Step(Timer t)
        {
            // Any yield other than WaitForSeconds resumes on the next frame here, while Unity
            // resumes a WaitForEndOfFrame later in the same frame.
            if (!t.routine.MoveNext()) timers.Remove(t);
            else t.due = time + (t.routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }
    }

    internal class Timer
    {
        public MonoBehaviour owner;
        public string name;
        public float due, every;
        public IEnumerator routine;
    }
}
