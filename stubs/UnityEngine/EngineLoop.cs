// Stands in for the Unity engine, which can't run here: the frame loop. This is the stand-in's own
// and no Unity API; the start and the tests run the frames through it.
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<(float time, GameObject owner, Action action)> due = new List<(float, GameObject, Action)>();
        static float now;

        /// <summary>Every object in the scene, roots and children.</summary>
        public static IReadOnlyList<GameObject> objects => all;

        /// <summary>Set by Application.Quit.</summary>
        public static bool hasQuit { get; internal set; }

        internal static void Schedule(float delay, GameObject owner, Action action) => due.Add((now + delay, owner, action));

        /// <summary>
        /// One frame: Start where due, Update on each behaviour whose object is active in the
        /// hierarchy, then due Invokes and animation events; the presses last this frame only.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            List<MonoBehaviour> behaviours = all.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Run(() => behaviour.Call("Start"));
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.gameObject.destroyed && b.gameObject.activeInHierarchy))
                Run(() => behaviour.Call("Update"));
            while (due.Count > 0)
            {
                var next = due.OrderBy(d => d.time).First();
                if (next.time > now)
                    break;
                due.Remove(next);
                if (!next.owner.destroyed)
                    Run(next.action);
            }
            Input.ClearPresses();
        }

        /// <summary>Empties the scene, the clock and the input, and forgets unsaved PlayerPrefs.</summary>
        public static void Reset()
        {
            all.Clear();
            due.Clear();
            now = 0;
            hasQuit = false;
            Input.ClearPresses();
            Input.mousePosition = default;
            RenderTexture.active = null;
            PlayerPrefs.Forget();
        }

        /// <summary>An exception from a script is printed and the frame goes on, as in Unity.</summary>
        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
