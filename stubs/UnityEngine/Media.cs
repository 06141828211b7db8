// Stand-in for the engine's sound, animation and rendering, kept plain: sources only remember whether
// they play and how often they were started, animations their named states, renderers whether a
// camera sees them, Gizmos what it drew.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>How often it was started; the host reads it.</summary>
        public int plays { get; private set; }
        public void Play() { isPlaying = true; plays++; }
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Canvas : Behaviour { }

    public class AnimationState
    {
        public float speed = 1f, time, length = 1f;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string defaultClip = "Take 001";

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

        public bool Play() => Play(defaultClip);
        public bool Play(string animation)
        {
            defaultClip = animation;
            return this[animation].playing = true;
        }
        public void Stop(string name) => this[name].playing = false;
        public bool IsPlaying(string name) => this[name].playing;
    }

    public class Renderer : Component
    {
        bool visible;
        /// <summary>Whether a camera sees it; on becoming seen the object gets OnBecameVisible.</summary>
        public bool isVisible
        {
            get => visible;
            set
            {
                bool became = value && !visible;
                visible = value;
                if (became) gameObject.SendMessage("OnBecameVisible");
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to));
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
