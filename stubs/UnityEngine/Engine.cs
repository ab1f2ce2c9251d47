// Stand-in for the game engine's player loop, which the example drives: Awake, Start, Update, invokes,
// coroutines and LateUpdate in creation order, on scaled time, plus delayed destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static int pendingScene = -1;
        static int frameCount;
        static double now;
        static readonly List<Timed> timed = new List<Timed>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Timed
        {
            public MonoBehaviour owner;
            public GameObject doomed;
            public string method;
            public IEnumerator routine;
            public double due;
            public float repeat;
            public int frame;
        }

        // One frame of the given real length: a scene load asked for since the last frame, Start once
        // before the first Update, Update, due invokes and coroutines, LateUpdate, due destroys.
        public static void Frame(float seconds)
        {
            if (pendingScene >= 0)
                LoadScene();
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started))
                if (Live(script))
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            foreach (var script in Scripts().Where(s => s.started))
                if (Live(script))
                    Call(script, "Update", null);
            foreach (var t in timed.ToList())
                Run(t);
            foreach (var script in Scripts().Where(s => s.started))
                if (Live(script))
                    Call(script, "LateUpdate", null);
            keys.Clear();
        }

        public static void Awaken()
        {
            foreach (var script in Scripts().Where(s => !s.awoken && s.gameObject.activeInHierarchy))
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
        }

        internal static object Call(MonoBehaviour script, string name, object value)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            var args = method.GetParameters().Length == 0 ? null : new[] { value };
            return method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat) =>
            timed.Add(new Timed { owner = owner, method = method, due = now + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner) => timed.RemoveAll(t => t.owner == owner && t.method != null);

        internal static void Destroy(GameObject doomed, float time) => timed.Add(new Timed { doomed = doomed, due = now + time });

        // The routine runs at once up to its first yield, as the engine does.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var t = new Timed { owner = owner, routine = routine };
            timed.Add(t);
            Step(t);
        }

        static void Step(Timed t)
        {
            t.frame = frameCount;
            if (t.routine.MoveNext())
                t.due = now + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
            else
                timed.Remove(t);
        }

        static void Run(Timed t)
        {
            if (!timed.Contains(t))
                return;
            if (t.routine != null && !t.owner.gameObject.activeInHierarchy)
                timed.Remove(t);
            else if (now + 1e-6 < t.due || t.frame == frameCount)
                return;
            else if (t.routine != null)
                Step(t);
            else if (t.doomed != null)
            {
                timed.Remove(t);
                // A destroyed object keeps its active flag and only leaves Engine.objects, so its
                // invokes and coroutines stay queued and run on. Unity stops them on destroy.
                Remove(t.doomed);
            }
            else
            {
                if (t.repeat < 0)
                    timed.Remove(t);
                else
                    t.due += t.repeat;
                Call(t.owner, t.method, null);
            }
        }

        static void Remove(GameObject doomed)
        {
            // Only the GameObject is flagged destroyed, so its components still test true, whereas
            // in Unity they compare equal to null after the destroy.
            doomed.destroyed = true;
            doomed.transform.SetParent(null);
            objects.Remove(doomed);
            while (doomed.transform.childCount > 0)
                Remove(doomed.transform.GetChild(0).gameObject);
        }

        // Destroys the current scene's objects and builds the asked-for one with the builder registered for it.
        static void LoadScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (var o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            timed.Clear();
            SceneManagement.SceneManager.builders[index]();
            Awaken();
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;
    }
}
