// Stand-in for the Unity engine: the host side that Unity's player does, for the example and the tests.
// One scene a process: scene builders by name, frames, messages, the back key, taps, focus, the text screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour target; public string method; public float due; }
        internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; public float started = Time.time; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static bool backPressed;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        private static bool building;

        /// <summary>Game time of one frame.</summary>
        public static float frameTime = 1f / 30f;

        /// <summary>The scene that the last load built.</summary>
        public static string sceneName { get; private set; }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>An object outside the scene, to be copied with Instantiate, as a prefab is.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            roots.Remove(prefab);
            prefab.inScene = false;
            return prefab;
        }

        /// <summary>Loads the scene at the end of the frame: every object not kept is destroyed first.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            AsyncOperation load = new AsyncOperation { scene = name };
            loads.Add(load);
            return load;
        }

        /// <summary>Destroys everything, kept objects too, and loads the scene now.</summary>
        public static void Open(string scene)
        {
            DestroyAll(roots.ToList());
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            Time.time = 0;
            Build(scene);
        }

        /// <summary>Runs that much game time in frames.</summary>
        public static void Run(float seconds)
        {
            // Game time goes up by the fixed frameTime each frame, while Unity measures real time
            // between frames.
            for (float t = 0; t < seconds; t += frameTime) Frame();
        }

        /// <summary>One frame: Start, Update, due Invokes, coroutines, then destroys and scene loads; true when a scene loaded.</summary>
        public static bool Frame()
        {
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            List<Component> live = Active().SelectMany(go => go.components).ToList();
            foreach (Component c in live.Where(c => !c.started && c.awake))
            {
                c.started = true;
                Send(c, "Start");
            }
            foreach (Component c in live.Where(c => c.started && !c.destroyed)) Send(c, "Update");
            foreach (Pending p in invokes.Where(p => p.due <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(p);
                if (p.target) Send(p.target, p.method);
            }
            // The yielded value is never read, so a WaitForSeconds, or a coroutine yielded from
            // inside another, waits one frame here, while Unity waits for it. A coroutine on a
            // deactivated object also keeps running here, while Unity stops it.
            foreach (Coroutine c in coroutines.ToList())
            {
                // A yield resumes on the next frame, not on the one that started the coroutine.
                if (c.started < Time.time && (!c.owner || !Step(c))) coroutines.Remove(c);
            }
            foreach (AsyncOperation load in loads.ToList())
            {
                // Progress goes up by a fixed 0.3 a frame until it reaches 0.9, and the next frame
                // finishes the load, so loading takes no real time: 0.3, 0.6, 0.9, then done.
                if (load.progress >= 0.9f)
                {
                    load.progress = 1f;
                    load.isDone = true;
                    loads.Remove(load);
                    pendingScene = load.scene;
                }
                else load.progress = Math.Min(0.9f, load.progress + 0.3f);
            }
            backPressed = false;
            while (destroyQueue.Count > 0)
            {
                List<Object> queue = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                DestroyAll(roots.Where(r => !r.keep).ToList());
                Build(scene);
                return true;
            }
            return false;
        }

        /// <summary>The back key, pressed for the next frame.</summary>
        public static void PressBack()
        {
            backPressed = true;
        }

        /// <summary>Sends OnApplicationFocus to every active component that has it.</summary>
        public static void Focus(bool focus)
        {
            foreach (Component c in Active().SelectMany(go => go.components).ToList())
                Send(c, "OnApplicationFocus", focus);
        }

        /// <summary>Sends OnMouseDown to the front active object with one whose position lies in the cell.</summary>
        public static bool Tap(int row, int col)
        {
            // Unity sends OnMouseDown only to an object with a Collider that a ray from the camera
            // hits. This needs no collider and matches the whole world-unit cell of the object's
            // position: y 2.5 and x -0.5 give row -3, column -1.
            Component hit = Active()
                .Where(go => Cell(go.transform.position) == (row, col))
                .SelectMany(go => go.components.Where(c => Message(c.GetType(), "OnMouseDown") != null))
                .OrderBy(c => c.transform.position.z)
                .ThenByDescending(c => c.GetComponent<SpriteRenderer>()?.sortingOrder ?? 0)
                .FirstOrDefault();
            if (hit is null) return false;
            Send(hit, "OnMouseDown");
            return true;
        }

        /// <summary>
        /// The active Texts, Buttons, Toggles and Sliders by name and value, then the visible sprites on a
        /// grid of one character a world unit, each the first letter of its sprite's name.
        /// </summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            List<GameObject> shown = Active().ToList();
            foreach (Component c in shown.SelectMany(go => go.components))
            {
                switch (c)
                {
                    case Text text: screen.AppendLine(c.name + ": " + text.text); break;
                    case Button button:
                        Image image = c.GetComponent<Image>();
                        screen.AppendLine("[" + c.name + "]" + (button.interactable ? "" : " locked") + (image?.sprite is null ? "" : " " + image.sprite.name));
                        break;
                    case Toggle toggle: screen.AppendLine(c.name + ": " + (toggle.isOn ? "on" : "off")); break;
                    case Slider slider: screen.AppendLine(c.name + ": " + slider.value.ToString("0.00")); break;
                }
            }
            var sprites = shown.Select(go => go.GetComponent<SpriteRenderer>())
                .Where(s => s != null && s.sprite != null && s.color.a > 0)
                .OrderByDescending(s => s.transform.position.z).ThenBy(s => s.sortingOrder)
                .Select(s => (cell: Cell(s.transform.position), letter: s.sprite.name[0])).ToList();
            if (sprites.Count == 0) return screen.ToString();
            Dictionary<(int, int), char> grid = new Dictionary<(int, int), char>();
            foreach (var s in sprites) grid[s.cell] = s.letter;
            int top = grid.Keys.Min(k => k.Item1), bottom = grid.Keys.Max(k => k.Item1);
            int left = Math.Min(0, grid.Keys.Min(k => k.Item2)), right = grid.Keys.Max(k => k.Item2);
            screen.AppendLine("   " + string.Concat(Enumerable.Range(left, right - left + 1).Select(c => (char)('0' + Math.Abs(c) % 10))));
            for (int row = top; row <= bottom; row++)
            {
                screen.Append(row.ToString().PadLeft(2) + " ");
                for (int col = left; col <= right; col++) screen.Append(grid.TryGetValue((row, col), out char ch) ? ch : '.');
                screen.AppendLine();
            }
            return screen.ToString();
        }

        private static (int, int) Cell(Vector3 position)
        {
            return ((int)Math.Floor(-position.y), (int)Math.Floor(position.x));
        }

        internal static void AddRoot(GameObject go)
        {
            roots.Add(go);
            go.inScene = true;
        }

        /// <summary>Every object in the scene, in tree order.</summary>
        internal static IEnumerable<GameObject> Objects()
        {
            return roots.ToList().SelectMany(Tree);
        }

        private static IEnumerable<GameObject> Active()
        {
            return Objects().Where(go => go.activeInHierarchy);
        }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
        }

        /// <summary>Awake for each component that first exists on an active object in the scene.</summary>
        internal static void Wake(GameObject go)
        {
            // Only Awake is sent. Unity also sends OnEnable after Awake and again on each
            // activation, and OnDisable on deactivation, and this stub never sends them.
            if (building || !go.live || !go.activeInHierarchy) return;
            foreach (GameObject o in Tree(go).Where(o => o.activeInHierarchy).ToList())
            {
                foreach (Component c in o.components.ToList().Where(c => !c.awake && !c.destroyed))
                {
                    c.awake = true;
                    Send(c, "Awake");
                }
            }
        }

        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, copies);
            building = wasBuilding;
            foreach (Component c in copies.Values.OfType<Component>())
            {
                // Only fields that hold an Object directly are pointed at the copies. References
                // inside arrays or lists still point at the originals, while Unity remaps those
                // too.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    }
                }
            }
            copy.transform.localPosition = position;
            Wake(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name as it is, while Unity adds "(Clone)" to the name
            // of the copied root.
            GameObject copy = new GameObject(original.name) { active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and unserialized ones too, while
                // Unity's Instantiate copies only serialized fields.
                Component cc = (Component)c.Clone();
                cc.gameObject = copy;
                cc.awake = cc.started = cc.destroyed = false;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, copies);
                Vector3 local = childCopy.transform.localPosition;
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = local;
            }
            return copy;
        }

        private static void Build(string scene)
        {
            building = true;
            try
            {
                scenes[scene]();
            }
            finally
            {
                building = false;
            }
            sceneName = scene;
            foreach (GameObject root in roots.ToList()) Wake(root);
        }

        private static void DestroyAll(List<GameObject> objects)
        {
            foreach (GameObject go in objects) DestroyNow(go);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is Component component)
            {
                if (component.awake) Send(component, "OnDestroy");
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (GameObject o in Tree(go).ToList())
            {
                foreach (Component c in o.components.ToList())
                {
                    if (c.awake && !c.destroyed) Send(c, "OnDestroy");
                    c.destroyed = true;
                }
                o.destroyed = true;
            }
            if (go.transform.parent is null) roots.Remove(go);
            else go.transform.parent.children.Remove(go.transform);
            go.inScene = false;
        }

        internal static bool Step(Coroutine c)
        {
            try
            {
                return c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        /// <summary>The message method on the runtime type or its bases, at any access level.</summary>
        private static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            return messages[(type, name)] = found;
        }

        /// <summary>Calls a message; what it throws is logged and the frame goes on, as in Unity.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            MethodInfo method = Message(c.GetType(), name);
            if (method == null) return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
