// Stand-in for the game engine's built-in components. No sound output, particles, physics or animation
// states: each keeps the values that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        MinMaxCurve startSize;

        public MainModule main => new MainModule(this);

        // Writes through to its particle system, as the engine's module does.
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) => this.system = system;
            public MinMaxCurve startSize { get => system.startSize; set => system.startSize = value; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    // Each frame it hands the object's scripts OnAnimatorMove, as the engine does for root motion.
    public class Animator : MonoBehaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;

        void Update() => gameObject.SendMessage("OnAnimatorMove");
    }
}
