// Engine stand-in: animation, sound, cameras, renderers, UI and navigation. Nothing is drawn or heard;
// each keeps what the scripts set and the host can read what was played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal string state;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool applyRootMotion;
        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        // The clip's length in seconds; the host gives it, as the imported clip would.
        public float length;
    }

    public class Animation : Behaviour
    {
        internal string clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool Play(string animation) { clip = animation; return true; }
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => clip = animation;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Camera : Behaviour { }

    public class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleEmitter : Component { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public float fillAmount = 1; }
    public class Button : Behaviour { public bool interactable = true; }
    public class Slider : Behaviour { public float value; }
}

namespace UnityEngine.AI
{
    // Walks straight to its destination at its speed; there is no mesh to path over. A new destination's path
    // is pending until the agents' next move; until an agent has its first path, its remaining distance is 0.
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath;
        public float speed = 3.5f;
        public bool isStopped;
        public bool pathPending { get; private set; }
        public Vector3 destination { get { return target; } set { target = value; pathPending = true; } }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0;

        internal static void Move()
        {
            foreach (var a in Engine.Live().SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList())
            {
                if (a.enabled && a.pathPending) { a.pathPending = false; a.hasPath = true; }
                if (a.enabled && a.hasPath && !a.isStopped)
                    a.transform.position = Vector3.MoveTowards(a.transform.position, a.target, a.speed * Time.deltaTime);
            }
        }
    }
}
