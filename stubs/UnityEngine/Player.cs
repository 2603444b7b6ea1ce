// Stand-in for the Unity engine (UnityEngine): the frame loop (Player), Time, Input, GUI, coroutine yields and destroy scheduling.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        private static float s_timeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)s_time;
        public static float timeScale
        {
            get => s_timeScale;
            set => s_timeScale = value < 0f ? 0f : value;
        }
        /// <summary>
        /// Nothing in this stub reads this value. Physics steps once per Frame with deltaTime, and
        /// no FixedUpdate is sent. Unity instead steps physics and FixedUpdate in fixedDeltaTime
        /// intervals.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Input
    {
        internal static bool s_pressed, s_prevPressed;
        internal static Vector3 s_pressPosition;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is modelled, so any other button reads as never pressed, unlike Unity,
        /// which tracks the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && s_pressed && !s_prevPressed;
        public static bool GetMouseButton(int button) => button == 0 && s_pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !s_pressed && s_prevPressed;
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            if (!Input.GetMouseButtonUp(0)) return false;
            Vector3 now = Input.mousePosition, down = Input.s_pressPosition;
            return position.Contains(new Vector2(now.x, Screen.height - now.y))
                && position.Contains(new Vector2(down.x, Screen.height - down.y));
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitWhile
    {
        internal readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
    }

    /// Runs the game: one call to Frame is one engine frame.
    public static class Player
    {
        private const double TimeEpsilon = 1e-6;

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, double due)> s_pendingDestroys = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        private static int s_frame;
        private static bool s_nextPressed;
        private static Vector3 s_nextMouse;

        /// Sets the mouse input for the next frame.
        public static void SetMouse(Vector3 screenPosition, bool pressed)
        {
            s_nextMouse = screenPosition;
            s_nextPressed = pressed;
        }

        /// Runs one frame of `seconds` unscaled seconds.
        public static void Frame(float seconds)
        {
            s_frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.s_time += Time.deltaTime;

            Input.s_prevPressed = Input.s_pressed;
            Input.s_pressed = s_nextPressed;
            Input.mousePosition = s_nextMouse;
            if (Input.GetMouseButtonDown(0)) Input.s_pressPosition = s_nextMouse;

            // (1) physics
            foreach (GameObject go in Scene.Snapshot())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components.ToArray())
                    if (c is Rigidbody2D rb && rb) rb.Simulate(Time.deltaTime);
            }

            // (2) Start
            foreach (MonoBehaviour mb in Behaviours(false))
            {
                if (mb.m_started || !Runnable(mb)) continue;
                mb.m_started = true;
                MethodInfo m = Message(mb.GetType(), "Start");
                if (m != null) Object.Invoke(m, mb, null);
            }

            // (3) Update, (4) OnGUI
            RunMessage("Update");
            // OnGUI runs once per frame here, whereas Unity calls it several times per frame, once
            // per GUI event. No LateUpdate follows, unlike Unity.
            RunMessage("OnGUI");

            // (5) coroutines
            RunCoroutines();

            // (6) audio
            AudioSource.AdvanceAll(seconds);

            // (7) destroys
            RunDestroys();
        }

        private static bool Runnable(MonoBehaviour mb) =>
            mb.enabled && mb && mb.m_gameObject != null && mb.m_gameObject.activeInHierarchy;

        private static List<MonoBehaviour> Behaviours(bool startedOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Scene.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                    if (c is MonoBehaviour mb && Runnable(mb) && (!startedOnly || mb.m_started)) list.Add(mb);
            }
            return list;
        }

        private static void RunMessage(string name)
        {
            foreach (MonoBehaviour mb in Behaviours(true))
            {
                if (!Runnable(mb)) continue;
                MethodInfo m = Message(mb.GetType(), name);
                if (m != null) Object.Invoke(m, mb, null);
            }
        }

        private static MethodInfo Message(Type type, string name)
        {
            if (s_messages.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            foreach (MethodInfo m in Object.MethodsNamed(type, name))
                if (m.GetParameters().Length == 0) { found = m; break; }
            s_messages[(type, name)] = found;
            return found;
        }

        /// Runs a coroutine up to its next yield and records what it waits for.
        internal static void Step(Coroutine co)
        {
            bool more;
            try { more = co.m_routine.MoveNext(); }
            catch { Finish(co); throw; }
            if (co.m_stopped) { Finish(co); return; }
            if (!more) { co.m_done = true; Finish(co); return; }
            co.m_yieldFrame = s_frame;
            co.m_waitWhile = null;
            co.m_resumeTime = double.NegativeInfinity;
            switch (co.m_routine.Current)
            {
                case WaitForSeconds w: co.m_resumeTime = Time.s_time + w.m_seconds; break;
                case WaitWhile ww: co.m_waitWhile = ww.m_predicate; break;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.m_done = true;
            coroutines.Remove(co);
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_stopped) { Finish(co); continue; }
                MonoBehaviour owner = co.m_owner;
                if (!owner || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy)
                {
                    co.m_stopped = true;
                    Finish(co);
                    continue;
                }
                if (co.m_yieldFrame >= s_frame) continue;
                if (Time.s_time + TimeEpsilon < co.m_resumeTime) continue;
                if (co.m_waitWhile != null && co.m_waitWhile()) continue;
                if (co.m_stopped) { Finish(co); continue; }
                Step(co);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_pendingDestroys.Add((obj, Time.s_time + t));
        }

        private static void RunDestroys()
        {
            if (s_pendingDestroys.Count == 0) return;
            var due = new List<Object>();
            for (int i = 0; i < s_pendingDestroys.Count; i++)
            {
                if (s_pendingDestroys[i].due <= Time.s_time + TimeEpsilon)
                {
                    due.Add(s_pendingDestroys[i].obj);
                    s_pendingDestroys.RemoveAt(i--);
                }
            }
            foreach (Object obj in due) DestroyNow(obj);
        }

        /// <summary>
        /// Destruction here sends no OnDisable or OnDestroy message, unlike Unity.
        /// </summary>
        private static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go: go.DestroyNow(); break;
                case Transform _: break; // Unity refuses to destroy a Transform

                case Component c:
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    c.m_destroyed = true;
                    c.m_gameObject?.m_components.Remove(c);
                    break;
                default: obj.m_destroyed = true; break;
            }
        }
    }
}
