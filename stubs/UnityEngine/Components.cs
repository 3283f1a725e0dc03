// Stand-in for Unity's engine (UnityEngine): the built-in components and assets that the scripts
// use, as plain state (no physics, rendering or sound is done).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, freezeRotation;
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
    }

    // Which clip plays; Stop ends the named clip.
    public class Animation : Behaviour
    {
        public string playing;
        public void Play(string clip) { playing = clip; }
        public void Stop(string clip) { if (playing == clip) playing = null; }
    }

    public class Animator : Behaviour { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material = new Material();
    }

    public class TrailRenderer : Renderer { }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public static AudioMixerSnapshot current;
        public void TransitionTo(float timeToReach) { current = this; }
    }
}

// Only a `using` of these in the scripts: the namespaces exist, with no types.
namespace UnityEngine.SceneManagement { }
namespace DG.Tweening { }
