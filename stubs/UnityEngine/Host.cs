// Stand-in for the Unity player loop (not Unity API): the host's clock, frames, timers, coroutines and scene list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ChartboostSDK;

namespace UnityEngine
{
    public static class Host
    {
        public static float frameTime = 0.05f;
        public static readonly List<string> log = new List<string>();
        public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        // Unity's Script Execution Order setting: these scripts start before the others of their frame.
        public static readonly List<Type> executionOrder = new List<Type>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(float at, MonoBehaviour owner, Action action)> timers = new List<(float, MonoBehaviour, Action)>();
        internal static float time;
        internal static int loadedLevel = -1, pendingLevel = -1;
        static bool building;

        public static void Reset()
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList())
                Remove(go);
            timers.Clear();
            scenes.Clear();
            executionOrder.Clear();
            log.Clear();
            time = 0;
            loadedLevel = pendingLevel = -1;
            PlayerPrefs.values = null;
            GoogleMobileAd.fill = Chartboost.fill = true;
        }

        public static GameObject Prefab(GameObject go)
        {
            Remove(go);
            return go;
        }

        public static void Run(float seconds)
        {
            // Time here moves only by the fixed frameTime each Frame, unlike Unity's real-time
            // clock. The end is pulled back half a frame so float drift adds no frame: Run(2) at
            // 0.05 s makes exactly 40 frames.
            for (float end = time + seconds - frameTime / 2; time < end; )
                Frame();
        }

        public static void Frame()
        {
            time += frameTime;
            foreach (MonoBehaviour b in Scripts().Where(b => !b.started).OrderByDescending(b => executionOrder.Contains(b.GetType()))) {
                b.started = true;
                Call(b, "Start", new object[0]);
            }
            foreach (MonoBehaviour b in Scripts().Where(b => b.started))
                Call(b, "Update", new object[0]);
            var due = timers.FindAll(t => t.at <= time);
            timers.RemoveAll(t => t.at <= time);
            foreach (var t in due)
                if (t.owner == null || t.owner.gameObject.activeInHierarchy) t.action();
            if (pendingLevel >= 0) Load();
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Load()
        {
            int level = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToList())
                Object.Destroy(go);
            loadedLevel = level;
            int first = objects.Count;
            building = true;
            scenes[level].Value();
            building = false;
            foreach (GameObject go in objects.Skip(first).Where(go => go.transform.parent == null).ToList())
                Wake(go);
        }

        internal static void Later(float delay, MonoBehaviour owner, Action action) => timers.Add((time + delay, owner, action));

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try {
                if (!routine.MoveNext()) return;
            } catch (Exception e) {
                Debug.LogError(e.GetBaseException());
                return;
            }
            // Every yielded value other than WaitForSeconds resumes the routine on the next frame,
            // WWW and async operations included, whereas Unity waits for those to finish.
            Later((routine.Current as WaitForSeconds)?.seconds ?? 0, owner, () => Step(owner, routine));
        }

        internal static bool Call(MonoBehaviour target, string name, object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == name && x.GetParameters().Length <= args.Length)
                .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            if (m == null) return false;
            // An argument of another type is converted to the parameter's type, for example the
            // string "3" to the int 3, which Unity's SendMessage does not do.
            object[] values = m.GetParameters().Select((p, i) =>
                p.ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
            try {
                if (m.Invoke(target, values) is IEnumerator routine) Step(target, routine);
            } catch (Exception e) {
                Debug.LogError(e.GetBaseException());
            }
            return true;
        }

        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
                if (!go.inScene) return;
                if (!b.awoken) {
                    b.awoken = true;
                    Call(b, "Awake", new object[0]);
                }
                if (!b.enabled && go.inScene) {
                    b.enabled = true;
                    Call(b, "OnEnable", new object[0]);
                }
            }
            foreach (Transform child in go.transform)
                Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                Sleep(c);
            foreach (Transform child in go.transform)
                Sleep(child.gameObject);
        }

        internal static void Sleep(Component c)
        {
            if (c is MonoBehaviour b && b.enabled) {
                b.enabled = false;
                Call(b, "OnDisable", new object[0]);
            }
        }

        internal static void Remove(GameObject go)
        {
            Sleep(go);
            objects.Remove(go);
            go.inScene = false;
            foreach (Transform child in go.transform)
                Remove(child.gameObject);
        }
    }
}
