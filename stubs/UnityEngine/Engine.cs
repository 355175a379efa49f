// A stand-in for the Unity engine, not the engine: frames, messages, coroutines, cloning and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double until;
            public int frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static double now;
        static int frame;

        public static void Frame(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.time = (float)now;
            Time.deltaTime = deltaTime;

            List<MonoBehaviour> behaviours = GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => b.awoken && !b.started).ToList())
            {
                if (b.enabled && Alive(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && b.enabled && Alive(b))
                {
                    Send(b, "Update");
                }
            }
            foreach (Routine r in routines.ToList())
            {
                // A routine resumes at most once a frame, and never in the frame it was started or
                // last stepped. Any yielded value other than WaitForSeconds just waits one frame
                // here, including Unity's other yield instructions.
                if (!Alive(r.owner) || r.frame < frame && now >= r.until && !Step(r))
                {
                    routines.Remove(r);
                }
            }
            foreach (GameObject g in GameObject.all.Where(g => g.activeInHierarchy).ToList())
            {
                Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    // Velocity is applied once per frame after Update and coroutines, with no
                    // gravity, drag or collisions, unlike Unity's fixed-step 2D physics.
                    g.transform.position = g.transform.position + (Vector3)body.velocity * deltaTime;
                }
            }
            for (int i = 0; i < doomed.Count; i++)
            {
                if (doomed[i].at <= now)
                {
                    Object obj = doomed[i].obj;
                    doomed.RemoveAt(i--);
                    Kill(obj);
                }
            }
            if (SceneManager.loading >= 0)
            {
                foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList())
                {
                    Kill(g);
                }
                doomed.Clear();
                routines.Clear();
                int index = SceneManager.loading;
                SceneManager.loading = -1;
                SceneManager.scenes[index].build();
            }
            Input.down.Clear();
        }

        static bool Alive(MonoBehaviour b)
        {
            return b && b.gameObject.activeInHierarchy;
        }

        internal static object Send(MonoBehaviour b, string message)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                return method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Step(r))
            {
                routines.Add(r);
            }
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return false;
            }
            r.frame = frame;
            r.until = r.steps.Current is WaitForSeconds wait ? now + wait.seconds : 0;
            return true;
        }

        internal static void Wake(GameObject g)
        {
            if (g.activeInHierarchy)
            {
                foreach (Component c in g.components.ToList())
                {
                    Wake(c);
                }
                foreach (Transform child in g.transform.children.ToList())
                {
                    Wake(child.gameObject);
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            doomed.Add((obj, now + t));
        }

        static void Kill(Object obj)
        {
            // Only GameObjects are destroyed here; unlike in Unity, Destroy on a component does
            // nothing.
            if (obj is GameObject g && !g.destroyed)
            {
                foreach (Transform child in g.transform.children.ToList())
                {
                    Kill(child.gameObject);
                }
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour b && b.awoken)
                    {
                        Send(b, "OnDestroy");
                    }
                    c.destroyed = true;
                }
                g.destroyed = true;
                g.transform.parent = null;
                GameObject.all.Remove(g);
            }
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, copies);
            clone.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Copies public fields of every type and all fields of the stub's own
                        // types. Unlike in Unity, a script's private SerializeField fields keep
                        // their defaults, and a List is shared with the original instead of
                        // copied.
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                        {
                            f.SetValue(pair.Value, Map(f.GetValue(pair.Key), copies));
                        }
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Wake(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                copy.components.Add(component);
                copies[c] = component;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj && copies.TryGetValue(obj, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                Array mapped = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    mapped.SetValue(Map(array.GetValue(i), copies), i);
                }
                return mapped;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> down = new HashSet<string>();

        public static bool anyKeyDown => down.Count > 0;

        public static float GetAxis(string axisName)
        {
            return axes.GetValueOrDefault(axisName);
        }

        public static float GetAxisRaw(string axisName)
        {
            // Gives the same value as GetAxis. Unity smooths GetAxis and not GetAxisRaw, but here
            // both report what SetAxis stored, or zero for a name never set.
            return GetAxis(axisName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void PressButton(string buttonName)
        {
            down.Add(buttonName);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
