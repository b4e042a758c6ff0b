// Stands in for the Unity engine: the player loop that the host's part runs one frame at a time,
// game time, input, the screen and the camera. No physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine, the part that the Unity player plays: frames, timed calls and
    /// the objects of the scenes that it loads.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Delayed> delayed = new List<Delayed>();
        static int frameCount;
        static int sequence;

        /// <summary>
        /// Builds the objects of the scene of that name, as its scene file would; set by the host.
        /// </summary>
        public static Action<string> sceneBuilder;

        class Delayed
        {
            public float due;
            public int sequence;
            public int frame;
            public MonoBehaviour owner;
            public bool coroutine;
            public Action action;
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate and Update of every live behaviour, then the timed
        /// calls and coroutines whose time has come, in the order of their time.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && IsLive(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start", null);
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (behaviour.started && IsLive(behaviour))
                    {
                        behaviour.Call(message, null);
                    }
                }
            }
            foreach (Delayed call in delayed.Where(d => d.frame < frameCount && d.due <= Time.time).OrderBy(d => d.due).ThenBy(d => d.sequence).ToList())
            {
                delayed.Remove(call);
                if ((object)call.owner == null || (call.owner != null && (!call.coroutine || call.owner.gameObject.activeInHierarchy)))
                {
                    call.action();
                }
            }
        }

        /// <summary>
        /// Runs frames of deltaTime until that many seconds of game time have passed.
        /// </summary>
        public static void Run(float seconds, float deltaTime)
        {
            float end = Time.time + seconds;
            while (Time.time < end)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>
        /// Leaves no object, timed call, held key or opened URL behind, and starts game time again.
        /// </summary>
        public static void Reset()
        {
            Unload(true);
            delayed.Clear();
            frameCount = 0;
            Time.time = 0f;
            Input.Clear();
            SceneManager.active = new Scene();
            Application.openedURLs.Clear();
            Application.quitRequested = false;
        }

        internal static void Unload(bool all)
        {
            foreach (GameObject o in objects.ToList())
            {
                if (o.transform.parent == null && (all || !o.kept))
                {
                    o.Remove();
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, float delay, bool coroutine, Action action)
        {
            delayed.Add(new Delayed { due = Time.time + delay, sequence = sequence++, frame = frameCount, owner = owner, coroutine = coroutine, action = action });
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine, Coroutine coroutine)
        {
            if (coroutine.stopped)
            {
                return;
            }
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Schedule(owner, wait == null ? 0f : wait.seconds, true, () => Resume(owner, routine, coroutine));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return behaviour != null && behaviour.awoken && behaviour.gameObject.activeInHierarchy;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public sealed class Coroutine
    {
        internal bool stopped;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324
    }

    /// <summary>
    /// The host's part sets the pointer and which keys and mouse buttons (Mouse0, Mouse1) are held;
    /// a press or release shows in the first frame after it.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> now = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        public static bool GetMouseButton(int button)
        {
            return now.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !now.Contains(KeyCode.Mouse0 + button) && before.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return now.Contains(key) && !before.Contains(key);
        }

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<KeyCode>(held);
        }

        internal static void Clear()
        {
            held.Clear();
            now.Clear();
            before.Clear();
            mousePosition = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// The screen's size in pixels, chosen by the host's part.
    /// </summary>
    public static class Screen
    {
        public static int width { get; set; } = 800;

        public static int height { get; set; } = 600;
    }

    /// <summary>
    /// An orthographic camera: screen pixels map onto a view orthographicSize high on each side of
    /// its position.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The camera of the first active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return Player.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position);
            Vector3 centre = transform.position;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(centre.x + (viewport.x * 2f - 1f) * halfWidth, centre.y + (viewport.y * 2f - 1f) * orthographicSize, centre.z + position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }
}
