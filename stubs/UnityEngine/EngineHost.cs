// The engine stand-in's frame loop, as the host (the start, a test) drives it: scenes, lifecycle messages, Time, destroys.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static List<Component> pendingAwake;
        static (string name, AsyncOperation op)? pendingLoad;
        static readonly List<(float due, Action run)> later = new List<(float, Action)>();
        internal static bool BuildingAsset;

        /// <summary>Runs once a frame after the scripts' Update: tweens, network callbacks and other stand-ins hook in here.</summary>
        public static event Action Frame;
        /// <summary>Exceptions that scripts threw; the loop logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Runs a stand-in SDK's callback on the frame loop after the given simulated seconds.</summary>
        public static void Later(float seconds, Action run) => later.Add((Time.time + seconds, run));

        public static void AddScene(int buildIndex, string name, Action build) => scenes[name] = (buildIndex, build);
        internal static string SceneName(int buildIndex) => scenes.FirstOrDefault(s => s.Value.index == buildIndex).Key;
        internal static int SceneIndex(string name) => scenes.TryGetValue(name, out var s) ? s.index : -1;

        /// <summary>Builds a prefab or other asset: objects made inside it belong to no scene and get no messages.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            BuildingAsset = true;
            try
            {
                var root = build();
                Serialization.FillReferences(new[] { root });
                return root;
            }
            finally { BuildingAsset = false; }
        }

        /// <summary>Raised when the host starts the game anew (a test): stand-ins drop what a new process would not have.</summary>
        public static event Action Resetting;

        public static void Reset()
        {
            Resetting?.Invoke();
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            later.Clear();
            scenes.Clear();
            pendingLoad = null;
            Exceptions.Clear();
            Frame = null;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            SceneManager.active = default;
        }

        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed).ToList();

        internal static void ComponentAdded(Component c)
        {
            if (c.owner.isAsset) return;
            if (pendingAwake != null) pendingAwake.Add(c);
            else if (c.owner.activeInHierarchy) Awake(c);
        }

        static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            Messages.Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed && c.owner.activeInHierarchy) Messages.Call(c, "OnEnable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool now)
        {
            if (go.isAsset || pendingAwake != null) return;
            foreach (var c in go.components.ToArray())
            {
                if (now)
                {
                    if (!c.awoken) Awake(c);
                    else if (c is Behaviour b && b.enabled) Messages.Call(c, "OnEnable");
                }
                else if (c.awoken)
                {
                    if (c is Behaviour b && b.enabled) Messages.Call(c, "OnDisable");
                    if (c is MonoBehaviour m) m.StopAllCoroutines();
                }
                if (go.activeInHierarchy != now) return;
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) HierarchyActiveChanged(child.gameObject, now);
        }

        /// <summary>Makes objects whose components wake together, after all of them exist (a scene, an Instantiate).</summary>
        internal static void Batch(Action build)
        {
            if (pendingAwake != null) { build(); return; }
            pendingAwake = new List<Component>();
            List<Component> wake;
            try { build(); }
            finally { wake = pendingAwake; pendingAwake = null; }
            foreach (var c in wake) if (!c.destroyed && c.owner.activeInHierarchy) Awake(c);
        }

        internal static void ScheduleDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToArray()) DestroyComponent(c, active);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                DestroyComponent(comp, comp.owner.activeInHierarchy);
                comp.owner.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.awoken && active && c is Behaviour b && b.enabled) Messages.Call(c, "OnDisable");
            if (c.awoken) Messages.Call(c, "OnDestroy");
            if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.invocations.Clear(); }
            c.destroyed = true;
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            var op = new AsyncOperation();
            pendingLoad = (name, op);
            return op;
        }

        /// <summary>Loads a scene now: what is not kept on load goes, the host's build makes the new scene's objects, then they wake.</summary>
        public static void LoadSceneNow(string name)
        {
            var scene = scenes[name];
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToArray()) DestroyNow(go);
            SceneManager.active = new Scene(name, scene.index);
            Time.levelLoadTime = Time.time;
            var before = new HashSet<GameObject>(objects);
            Batch(() =>
            {
                scene.build();
                Serialization.FillReferences(objects.Where(o => !before.Contains(o) && o.transform.parent == null).ToList());
            });
            SceneManager.RaiseSceneLoaded();
        }

        /// <summary>Runs one frame of the loop.</summary>
        public static void Step()
        {
            // Simulated time moves a fixed FrameTime per Step, unlike Unity, whose frame length
            // follows real time.
            Time.Advance(FrameTime);
            if (pendingLoad != null)
            {
                var (name, op) = pendingLoad.Value;
                pendingLoad = null;
                LoadSceneNow(name);
                op.Complete();
            }
            try { StandIn.ServerClient.Dispatch(); } catch (Exception e) { Debug.LogException(e); }
            var behaviours = Live();
            foreach (var b in behaviours)
                if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Messages.Call(b, "Start"); }
            // FixedUpdate and physics run exactly once per Step, whatever the fixed time step;
            // Unity runs zero or more fixed steps a frame, as elapsed time requires.
            Each("FixedUpdate");
            Physics.Simulate(Time.fixedDeltaTime);
            Each("Update");
            try { Frame?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            foreach (var item in later.Where(l => l.due <= Time.time).ToList())
            {
                later.Remove(item);
                try { item.run(); } catch (Exception e) { Debug.LogException(e); }
            }
            foreach (var m in Live().OfType<MonoBehaviour>())
            {
                foreach (var c in m.coroutines.ToArray()) c.Resume(false);
                m.RunInvocations();
            }
            Each("LateUpdate");
            foreach (var m in Live().OfType<MonoBehaviour>())
                foreach (var c in m.coroutines.ToArray()) c.Resume(true);
            foreach (var d in destroyQueue.Where(d => d.due <= Time.time).ToArray())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i < n; i++) Step();
        }

        static List<Behaviour> Live() =>
            SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.awoken).ToList();

        static void Each(string message)
        {
            foreach (var b in Live())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Messages.Call(b, message);
        }
    }
}
