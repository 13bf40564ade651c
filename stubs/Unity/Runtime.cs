// A stand-in for the Unity engine's player loop: scene loading, frames, coroutines, game time and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the loop. A frame calls Update on every live component, then steps the
    /// coroutines, then refreshes the UI bindings.
    /// </summary>
    public static class Runtime
    {
        private static readonly List<Component> components = new();
        internal static readonly List<Coroutine> coroutines = new();
        internal static int frameCount;
        internal static double now;

        internal static void Register(Component component) => components.Add(component);

        /// <summary>
        /// Destroys the previous scene's objects, lets build create the new ones, then calls Awake on
        /// every component in creation order, then Start.
        /// </summary>
        public static void LoadScene(Action build)
        {
            foreach (var component in components.ToList()) Object.Destroy(component.gameObject);
            components.Clear();
            coroutines.Clear();
            UIElements.DataBinding.bound.Clear();
            build();
            foreach (var message in new[] { "Awake", "Start" })
            {
                foreach (var component in components.ToList().Where(x => x)) Send(component, message);
            }
        }

        public static void Frame()
        {
            frameCount++;
            now += Time.deltaTime;
            foreach (var component in components.ToList().Where(x => x)) Send(component, "Update");
            Input.pressed.Clear();
            foreach (var coroutine in coroutines.ToList()) coroutine.Step();
            UIElements.DataBinding.RefreshAll();
        }

        /// <summary>Steps one frame, then more while a coroutine is pending.</summary>
        public static void RunUntilIdle()
        {
            do Frame();
            while (coroutines.Count > 0);
        }

        internal static void Send(Component component, string message)
        {
            var method = component.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutine.Advance();
            return coroutine;
        }
    }

    /// <summary>Runs at once up to its first yield, then resumes when what it yielded is over.</summary>
    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private Func<bool> ready;
        private bool stopped;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (!owner || stopped) Runtime.coroutines.Remove(this);
            else if (ready()) Advance();
        }

        internal void Stop()
        {
            stopped = true;
            Runtime.coroutines.Remove(this);
        }

        internal void Advance()
        {
            Runtime.coroutines.Remove(this);
            if (!routine.MoveNext()) return;
            var frame = Runtime.frameCount;
            var start = Runtime.now;
            ready = routine.Current switch
            {
                WaitForSeconds wait => () => Runtime.frameCount > frame && Runtime.now - start >= wait.seconds - 1e-4,
                WaitUntil wait => () => Runtime.frameCount > frame && wait.predicate(),
                _ => () => Runtime.frameCount > frame
            };
            Runtime.coroutines.Add(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    /// <summary>Game time advances by a fixed step each frame; nothing sleeps.</summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => (float)Runtime.now;
    }

    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new();

        /// <summary>The host's key press, seen by GetKeyDown during the next frame only.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        internal static void Log(object message, LogType type)
        {
            var text = message?.ToString() ?? "Null";
            Console.Error.WriteLine(text);
            logMessageReceived?.Invoke(text, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message, LogType.Log);
        public static void LogError(object message) => Application.Log(message, LogType.Error);
    }
}
