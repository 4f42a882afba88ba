// Stand-in for the Unity engine (UnityEngine): Input, Debug, Application, Animator, AudioSource and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The mouse (button 0), set by the host through SetMouse.</summary>
    public static class Input
    {
        private static Vector3 nextPosition;
        private static bool nextPressed;
        private static Vector3 position;
        private static bool pressed;
        private static bool down;
        private static bool up;

        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        /// <summary>Stand-in only: the mouse state from the next frame on.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            nextPosition = position;
            nextPressed = pressed;
        }

        // Start of a frame: the edges between the last state and the one set.
        internal static void BeginFrame()
        {
            down = nextPressed && !pressed;
            up = !nextPressed && pressed;
            pressed = nextPressed;
            position = nextPosition;
        }

        internal static void Release()
        {
            nextPosition = position = Vector3.zero;
            nextPressed = pressed = down = up = false;
        }
    }

    /// <summary>Writes "log: message" lines to standard output.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine("log: " + (message == null ? "Null" : message.ToString()));
        }

        public static void LogError(object message)
        {
            Log(message);
        }

        /// <summary>One line to standard output, the stack trace to standard error.</summary>
        public static void LogException(Exception exception)
        {
            Log(exception.GetType().Name + ": " + exception.Message);
            Console.Error.WriteLine(exception);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = ".";
    }

    /// <summary>
    /// Triggers with animation events: after SetTrigger(trigger), each event added for it sends its message to
    /// the object `seconds` of animation later (scaled time times speed, only while active and enabled).
    /// </summary>
    public class Animator : Behaviour
    {
        private class AnimationEvent
        {
            public string trigger;
            public string message;
            public float seconds;
        }

        private class Pending
        {
            public AnimationEvent animationEvent;
            public float left;
        }

        private readonly List<AnimationEvent> events = new List<AnimationEvent>();
        private readonly List<Pending> pending = new List<Pending>();

        public float speed { get; set; } = 1f;

        /// <summary>Stand-in only.</summary>
        public void AddEvent(string trigger, string message, float seconds)
        {
            events.Add(new AnimationEvent { trigger = trigger, message = message, seconds = seconds });
        }

        /// <summary>Starts the trigger's animation again: its pending events restart.</summary>
        public void SetTrigger(string name)
        {
            if (!isActiveAndEnabled)
                return;
            pending.RemoveAll(p => p.animationEvent.trigger == name);
            foreach (AnimationEvent e in events)
            {
                if (e.trigger == name)
                    pending.Add(new Pending { animationEvent = e, left = e.seconds });
            }
        }

        internal void Advance(float deltaTime)
        {
            if (!isActiveAndEnabled)
            {
                pending.Clear();
                return;
            }
            foreach (Pending p in pending.ToArray())
            {
                p.left -= deltaTime * speed;
                if (p.left <= 1e-6f && pending.Remove(p))
                    gameObject.SendMessage(p.animationEvent.message);
            }
        }
    }

    /// <summary>Plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }

        public void Play()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>Scripts with a lower order get FixedUpdate and Update first; the default is 0.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        public int order { get; private set; }
    }
}

// Namespaces the scripts only import.
namespace UnityEngine.EventSystems
{
    internal static class CoreImportedNamespace
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class CoreImportedNamespace
    {
    }
}
