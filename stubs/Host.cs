// Stand-in for Unity's host side (scene loading, player loop, input devices): HOST SIDE, used only by the example program and the tests, never by the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Host side: loads a scene, runs frames of 1/30 s and feeds the input devices.</summary>
    public static class Host
    {
        /// <summary>Tolerance for float time comparisons (far below one frame).</summary>
        private const float Epsilon = 1e-4f;

        private sealed class ClipEvent
        {
            public Animator animator;
            public string method;
            public float due;
        }

        internal static bool loading;
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<ClipEvent> clipEvents = new List<ClipEvent>();
        private static long nextOrder;
        private static int frameCount; // frames begun since the last Unload

        private static Vector3 pointer;
        private static bool pointerPressed;
        private static Vector2[] touchPositions = new Vector2[0];

        /// <summary>Every exception passed to Debug.LogException; tests clear it.</summary>
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        /// <summary>Live root objects in creation order.</summary>
        public static IReadOnlyList<GameObject> Roots
        {
            get { return roots.ToArray(); }
        }

        /// <summary>Application.persistentDataPath; setting it creates the folder and rereads PlayerPrefs from it.</summary>
        public static string DataPath
        {
            get { return Application.persistentDataPath; }
            set
            {
                Directory.CreateDirectory(value);
                Application.persistentDataPath = value;
                PlayerPrefs.DropCache();
            }
        }

        /// <summary>Runs build with messages held, then Awake and OnEnable to every script on active objects.</summary>
        public static void LoadScene(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject root in roots.ToArray())
            {
                Messages.Activate(root);
            }
        }

        /// <summary>One frame of 1/30 s: input, Start, Update, coroutines, clip events, then time.</summary>
        public static void Frame()
        {
            frameCount++;
            ReadInput();

            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
            }

            var updating = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (mb.started)
                {
                    updating.Add(mb);
                }
            }
            foreach (MonoBehaviour mb in updating)
            {
                if (Live(mb))
                {
                    Messages.Call(mb, "Update");
                }
            }

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || frameCount <= c.yieldFrame || Time.time + Epsilon < c.resumeAt)
                {
                    continue;
                }
                if (Live(c.owner))
                {
                    Step(c);
                }
                else
                {
                    StopCoroutines(c.owner);
                }
            }

            foreach (ClipEvent e in clipEvents.ToArray())
            {
                if (Time.time + Epsilon < e.due)
                {
                    continue;
                }
                clipEvents.Remove(e);
                if (!e.animator.destroyed && e.animator.gameObject.activeInHierarchy)
                {
                    e.animator.gameObject.SendMessage(e.method);
                }
            }

            Time.time = (float)(frameCount / 30.0); // same as time += deltaTime, without float drift
        }

        /// <summary>Frames until that much time has passed (ceiling of seconds * 30).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 30.0 - Epsilon);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Mouse position and button 0 from the next frame on.</summary>
        public static void SetPointer(Vector2 screenPosition, bool pressed)
        {
            pointer = screenPosition;
            pointerPressed = pressed;
        }

        /// <summary>The touches from the next frame on ; none lifts all.</summary>
        public static void SetTouches(params Vector2[] positions)
        {
            touchPositions = (Vector2[])(positions ?? new Vector2[0]).Clone();
        }

        /// <summary>Unloads the scene: OnDisable to every active script, destroys every object, resets time, input and PlayerPrefs cache.</summary>
        public static void Unload()
        {
            foreach (GameObject root in roots.ToArray())
            {
                Messages.Deactivate(root);
            }
            foreach (GameObject root in roots.ToArray())
            {
                GameObject.MarkDestroyed(root);
            }
            roots.Clear();
            coroutines.Clear();
            clipEvents.Clear();
            pointer = Vector3.zero;
            pointerPressed = false;
            touchPositions = new Vector2[0];
            Input.Reset();
            frameCount = 0;
            Time.time = 0f;
            PlayerPrefs.DropCache();
            loading = false;
        }

        private static void ReadInput()
        {
            bool was = Input.pressed;
            Input.pressed = pointerPressed;
            Input.down = pointerPressed && !was;
            Input.up = !pointerPressed && was;
            Input.mousePosition = pointer;

            Touch[] old = Input.touches;
            var now = new Touch[touchPositions.Length];
            for (int i = 0; i < now.Length; i++)
            {
                now[i].position = touchPositions[i];
                now[i].deltaPosition = i < old.Length ? touchPositions[i] - old[i].position : new Vector2(0f, 0f);
            }
            Input.touches = now;
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Live scripts on objects active in the hierarchy: roots in creation order, parents before children.</summary>
        private static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots)
            {
                list.AddRange(Transform.Active<MonoBehaviour>(root.transform));
            }
            return list;
        }

        internal static long Register(GameObject go)
        {
            roots.Add(go);
            return nextOrder++;
        }

        /// <summary>Puts an object back among the roots at its place in creation order.</summary>
        internal static void AddRoot(GameObject go)
        {
            int i = 0;
            while (i < roots.Count && roots[i].order < go.order)
            {
                i++;
            }
            roots.Insert(i, go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!Live(owner))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs the routine to its next yield and notes when it may resume.</summary>
        private static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.stopped)
            {
                return;
            }
            if (!more)
            {
                c.stopped = true;
                coroutines.Remove(c);
                return;
            }
            c.yieldFrame = frameCount;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    c.stopped = true;
                }
            }
            coroutines.RemoveAll(c => c.stopped);
        }

        internal static void ScheduleClipEvent(Animator animator, string method, float due)
        {
            clipEvents.Add(new ClipEvent { animator = animator, method = method, due = due });
        }
    }
}
