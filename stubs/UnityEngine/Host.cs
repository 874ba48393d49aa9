// A plain stand-in for the Unity engine's player loop, which can't be had here: a host makes the
// scene's objects, says which keys are held and runs one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator body, int frame)> routines = new List<(IEnumerator, int)>();
        static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly HashSet<(Collider box, Collider other)> inside = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static float time;

        // Empties the scene, so that a new one can be built.
        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            inside.Clear();
            // no key held, this frame or the last
            Input.Hold(new KeyCode[0]);
            Input.Hold(new KeyCode[0]);
            frame = 0;
            time = 0;
        }

        // One frame: Start, triggers, Update, coroutines, Invoke, then OnDrawGizmos.
        public static void Frame(params KeyCode[] held)
        {
            Input.Hold(held);
            frame++;
            time += Time.deltaTime;
            Call(null);
            CheckTriggers();
            Call("Update");
            foreach (var routine in routines.ToArray())
            {
                // Any yielded value waits exactly one frame, since body.Current is never read; in
                // Unity a WaitForSeconds waits that many seconds.
                if (routine.frame < frame)
                {
                    routines.Remove(routine);
                    if (routine.body.MoveNext())
                    {
                        routines.Add((routine.body, frame));
                    }
                }
            }
            foreach (var pending in invokes.ToArray())
            {
                if (pending.due <= time)
                {
                    invokes.Remove(pending);
                    Send(pending.target, pending.method);
                }
            }
            // Unity calls OnDrawGizmos only in the editor, never in a built game; here it runs
            // every frame.
            Call("OnDrawGizmos");
        }

        // Start runs once, before the first Update, also for a behaviour switched on this frame.
        static void Call(string message)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (IsRunning(b) && !b.started && message != "OnDrawGizmos")
                {
                    b.started = true;
                    Send(b, "Start");
                }
                if (message != null && IsRunning(b))
                {
                    Send(b, message);
                }
            }
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        running.Add(b);
                    }
                }
            }
            return running;
        }

        static bool IsRunning(MonoBehaviour b)
        {
            return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled)
            {
                Send(b, "OnEnable");
            }
        }

        // Runs Awake and OnEnable, or OnDisable, through an object and its active children.
        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    if (active)
                    {
                        Wake(b);
                    }
                    else if (b.enabled)
                    {
                        Send(b, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            // Only the flag is set: no OnDisable or OnDestroy is sent, and a destroyed GameObject
            // stays in the scene list, so its behaviours still get Update, unlike Unity's
            // DestroyImmediate.
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        internal static void StartCoroutine(IEnumerator body)
        {
            if (body.MoveNext())
            {
                // A routine here belongs to no behaviour, so it keeps running after its object is
                // switched off or destroyed, where Unity stops it.
                routines.Add((body, frame));
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, time + delay));
        }

        // A collider whose position comes inside another collider's box (its position plus or
        // minus half its scale) sends OnTriggerEnter to the box's behaviours; leaving sends
        // OnTriggerExit.
        static void CheckTriggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    colliders.AddRange(go.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
                }
            }
            foreach (Collider box in colliders)
            {
                foreach (Collider other in colliders)
                {
                    bool now = box != other && Inside(other.transform.position, box.transform);
                    if (now == inside.Contains((box, other)))
                    {
                        continue;
                    }
                    if (now)
                    {
                        inside.Add((box, other));
                    }
                    else
                    {
                        inside.Remove((box, other));
                    }
                    foreach (Component c in box.gameObject.components.ToArray())
                    {
                        if (c is MonoBehaviour b)
                        {
                            Send(b, now ? "OnTriggerEnter" : "OnTriggerExit", other);
                        }
                    }
                }
            }
        }

        static bool Inside(Vector3 point, Transform box)
        {
            Vector3 centre = box.position;
            Vector3 size = box.localScale;
            return Math.Abs(point.x - centre.x) <= Math.Abs(size.x) / 2
                && Math.Abs(point.y - centre.y) <= Math.Abs(size.y) / 2
                && Math.Abs(point.z - centre.z) <= Math.Abs(size.z) / 2;
        }

        // Messages are found by name on the class and its base classes, private ones included.
        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                messages[(type, message)] = method;
            }
            // With DoNotWrapExceptions an exception thrown by a message passes straight out of
            // Frame and ends the frame, whereas Unity logs it and goes on with the other scripts.
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }
}
