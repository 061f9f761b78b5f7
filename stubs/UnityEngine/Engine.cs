// Stand-in for the Unity engine: the engine's own loop (scenes, frames, messages, coroutines, taps, the screen as text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// The loop that the host and the tests drive: a list of scenes built in code, frames of a fixed
    /// step, taps by object name, typed keys and a text dump of what is on screen. Single-threaded.
    /// </summary>
    public static class Engine
    {
        struct Scene
        {
            public string name;
            public Action build;
        }

        static readonly List<Scene> scenes = new List<Scene>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static long created;
        static int pendingLoad = -1;
        internal static bool loading;

        /// <summary>Game time added by one frame, before Time.timeScale (default 1/30 s).</summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>Frames run since the start or the last Reset.</summary>
        public static int Frames { get; private set; }

        /// <summary>Set by Application.Quit; the host ends its loop when it sees it.</summary>
        public static bool QuitRequested { get; internal set; }

        // ---- scenes ----

        /// <summary>Registers a scene; its build index is the number of scenes added before it.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new Scene { name = name, build = build });
        }

        public static void ClearScenes()
        {
            scenes.Clear();
        }

        /// <summary>The build index of a scene name, or -1.</summary>
        public static int SceneIndex(string name)
        {
            for (int i = 0; i < scenes.Count; i++)
                if (scenes[i].name == name) return i;
            return -1;
        }

        public static void LoadScene(string name)
        {
            int index = SceneIndex(name);
            if (index < 0) throw new ArgumentException("No scene named '" + name + "'.");
            LoadScene(index);
        }

        /// <summary>
        /// Loads now: destroys every object not kept by DontDestroyOnLoad, builds the scene, then sends
        /// Awake and OnEnable to everything active in it.
        /// </summary>
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentOutOfRangeException(nameof(index), "No scene with build index " + index + ".");
            pendingLoad = -1;
            ApplyDestroys();
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go, true);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            long first = created;
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.order >= first && !go.destroyed && go.activeInHierarchy) WakeObject(go);
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLoad = index;
        }

        // ---- frames ----

        /// <summary>
        /// One frame: time moves on, a typed key is delivered, new behaviours get Start, then Update,
        /// due coroutines, LateUpdate, end-of-frame coroutines, pending destroys and a pending load.
        /// </summary>
        public static void Frame()
        {
            Frames++;
            Time.frameCount = Frames;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.exactTime += (double)FrameStep * Time.timeScale;
            Input.keysUp.Clear();
            Input.keysUp.AddRange(pendingKeys);
            pendingKeys.Clear();

            List<MonoBehaviour> present = Behaviours();
            foreach (MonoBehaviour b in present)
            {
                if (b.started || !Runs(b)) continue;
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine && Runs(b)) StartCoroutine(b, routine);
            }
            foreach (MonoBehaviour b in present)
                if (b.started && Runs(b)) Send(b, "Update");
            ResumeCoroutines(false);
            foreach (MonoBehaviour b in present)
                if (b.started && Runs(b)) Send(b, "LateUpdate");
            ResumeCoroutines(true);

            ApplyDestroys();
            if (pendingLoad >= 0) LoadScene(pendingLoad);
        }

        /// <summary>Runs frames until that many seconds of unscaled frame time have passed.</summary>
        public static void Wait(float seconds)
        {
            int count = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
            for (int i = 0; i < count; i++) Frame();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.owner.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        // ---- input ----

        /// <summary>The key counts as released (Input.GetKeyUp) during the next frame only.</summary>
        public static void Key(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        /// <summary>
        /// Taps the first active object with that name that can take it: a Button that is enabled and
        /// interactable runs its onClick; otherwise an enabled BoxCollider2D off the "Ignore Raycast"
        /// layer sends OnMouseDown then OnMouseUp. Returns "tapped NAME", "not found: NAME" or
        /// "not tappable: NAME".
        /// </summary>
        public static string Tap(string name)
        {
            bool found = false;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.name != name || !go.activeInHierarchy) continue;
                found = true;
                Button button = go.GetComponent<Button>();
                if (button != null && button.enabled && button.interactable)
                {
                    Input.mousePosition = go.transform.position;
                    try { button.onClick.Invoke(); }
                    catch (Exception e) { Debug.LogException(e); }
                    return "tapped " + name;
                }
                BoxCollider2D collider = go.GetComponent<BoxCollider2D>();
                if (collider != null && collider.enabled && go.layer != 2)
                {
                    Input.mousePosition = go.transform.position;
                    SendToAll(go, "OnMouseDown");
                    SendToAll(go, "OnMouseUp");
                    return "tapped " + name;
                }
            }
            return (found ? "not tappable: " : "not found: ") + name;
        }

        static void SendToAll(GameObject go, string method)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy) Send(b, method);
        }

        // ---- screen ----

        /// <summary>
        /// One line per active object that shows a sprite (an enabled SpriteRenderer or Image with a
        /// sprite) or a non-empty text (a TextMesh whose MeshRenderer, if any, is enabled, or an
        /// enabled UI Text), in creation order:
        /// <c>NAME  sprite=SPRITE  text="TEXT"  pos=(X,Y)</c>.
        /// </summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                string sprite = null, text = null;
                SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                if (sr != null && sr.enabled && sr.sprite != null) sprite = sr.sprite.name;
                Image image = go.GetComponent<Image>();
                if (sprite == null && image != null && image.enabled && image.sprite != null) sprite = image.sprite.name;
                TextMesh mesh = go.GetComponent<TextMesh>();
                MeshRenderer mr = go.GetComponent<MeshRenderer>();
                if (mesh != null && (mr == null || mr.enabled) && !string.IsNullOrEmpty(mesh.text)) text = mesh.text;
                Text uiText = go.GetComponent<Text>();
                if (text == null && uiText != null && uiText.enabled && !string.IsNullOrEmpty(uiText.text)) text = uiText.text;
                if (sprite == null && text == null) continue;
                sb.Append(go.name);
                if (sprite != null) sb.Append("  sprite=").Append(sprite);
                if (text != null) sb.Append("  text=\"").Append(text.Replace("\r", "").Replace("\n", "\\n")).Append('"');
                Vector3 p = go.transform.position;
                sb.Append("  pos=(").Append(Round(p.x)).Append(',').Append(Round(p.y)).Append(")\n");
            }
            return sb.ToString();
        }

        static string Round(float v)
        {
            return Math.Round(v).ToString(CultureInfo.InvariantCulture);
        }

        // ---- lookups for the host and tests ----

        /// <summary>The first live object with that name, active or not, or null.</summary>
        public static GameObject FindAny(string name)
        {
            foreach (GameObject go in objects)
                if (go.name == name) return go;
            return null;
        }

        // ---- quit and reset ----

        /// <summary>Sends OnApplicationQuit to every behaviour that has woken.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken && !b.destroyed) Send(b, "OnApplicationQuit");
        }

        /// <summary>
        /// For tests: drops every object (DontDestroyOnLoad ones too) without sending messages, and
        /// resets time, pending loads, destroys, keys, coroutines and the quit flag. Scenes stay
        /// registered; the game's statics are not touched.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
            pendingKeys.Clear();
            Input.keysUp.Clear();
            Input.mousePosition = Vector3.zero;
            pendingLoad = -1;
            loading = false;
            Frames = 0;
            Time.Reset();
            QuitRequested = false;
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
        }

        // ---- objects ----

        internal static long Register(GameObject go)
        {
            objects.Add(go);
            return created++;
        }

        /// <summary>The live objects in creation order, for lookups that do not create or destroy.</summary>
        internal static IReadOnlyList<GameObject> Live()
        {
            return objects;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void ApplyDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyNow(go, true);
                else DestroyComponent((Component)obj, true);
            }
        }

        static void DestroyNow(GameObject go, bool detach)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject, false);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c, false);
            if (detach && go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c, bool remove)
        {
            if (c is MonoBehaviour b)
            {
                if (b.live) Sleep(b, true);
                StopCoroutines(b, null);
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
            if (remove) c.owner.components.Remove(c);
        }

        // ---- messages ----

        /// <summary>Runs a change to an object's active state or parent, then wakes or sleeps what it changed.</summary>
        internal static void ChangeActivation(GameObject root, Action change)
        {
            if (loading || root.destroyed)
            {
                change();
                return;
            }
            var subtree = new List<GameObject>();
            Collect(root, subtree);
            var before = new bool[subtree.Count];
            for (int i = 0; i < subtree.Count; i++) before[i] = subtree[i].activeInHierarchy;
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject go = subtree[i];
                bool after = go.activeInHierarchy;
                if (before[i] && !after)
                {
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b) Sleep(b, true);
                }
                else if (!before[i] && after) WakeObject(go);
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
        }

        /// <summary>Wakes every behaviour of an object that has just become active.</summary>
        internal static void Activate(GameObject root)
        {
            var subtree = new List<GameObject>();
            Collect(root, subtree);
            foreach (GameObject go in subtree)
                if (go.activeInHierarchy) WakeObject(go);
        }

        static void WakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is Behaviour b) Wake(b);
            }
        }

        /// <summary>Awake the first time, then OnEnable if the behaviour is enabled and not already live.</summary>
        internal static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.owner.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.live && !b.destroyed && b.owner.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        /// <summary>OnDisable if the behaviour was live; deactivating its object also stops its coroutines.</summary>
        internal static void Sleep(Behaviour b, bool stopCoroutines)
        {
            if (stopCoroutines && b is MonoBehaviour mb) StopCoroutines(mb, null);
            if (!b.live) return;
            b.live = false;
            Send(b, "OnDisable");
        }

        /// <summary>
        /// Calls a parameterless method of that name, private or public, declared anywhere in the game's
        /// part of the class hierarchy; an exception is logged and the frame goes on.
        /// </summary>
        static object Send(Behaviour b, string method)
        {
            MethodInfo m = Lookup(b.GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        static MethodInfo Lookup(Type type, string method)
        {
            if (messages.TryGetValue((type, method), out MethodInfo found)) return found;
            for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length == 0 && !m.ContainsGenericParameters) { found = m; break; }
            }
            messages[(type, method)] = found;
            return found;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && (routine == null || c.routine == routine)) c.done = true;
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        static void Step(Coroutine c)
        {
            while (true)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (!more || c.done)
                {
                    Finish(c);
                    return;
                }
                object current = c.routine.Current;
                if (current is IEnumerator nested) current = StartCoroutine(c.owner, nested);
                if (current is Coroutine child)
                {
                    if (child.done) continue;
                    child.waiter = c;
                }
                c.waitFor = current;
                c.yieldFrame = Frames;
                if (current is WaitForSeconds w) c.resumeTime = Time.exactTime + w.seconds;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            Coroutine waiter = c.waiter;
            c.waiter = null;
            if (waiter != null && !waiter.done && waiter.waitFor == c && Alive(waiter)) Step(waiter);
        }

        static bool Alive(Coroutine c)
        {
            return !c.done && !c.owner.destroyed && c.owner.owner.activeInHierarchy;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Alive(c))
                {
                    c.done = true;
                    continue;
                }
                object wait = c.waitFor;
                if (wait is WaitForEndOfFrame != endOfFrame) continue;
                if (!endOfFrame)
                {
                    if (c.yieldFrame >= Frames) continue;
                    if (wait is WaitForSeconds && Time.exactTime + 1e-6 < c.resumeTime) continue;
                    if (wait is Coroutine child && !child.done) continue;
                }
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
