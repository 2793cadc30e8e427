// Stands in for the Unity engine: the built-in components that the scripts use. Nothing is played,
// drawn or moved; each keeps what the scripts set so that it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var value) ? value : 0;

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.integers = new Dictionary<string, int>(integers);
            return copy;
        }
    }

    public class AudioSource : Component
    {
        /// <summary>Playback position in seconds; Play starts the clip over from 0.</summary>
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            time = 0;
        }

        public void Stop() => isPlaying = false;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>Adds the force to velocity at once, as for a unit mass.</summary>
        public void AddForce(Vector2 force) => velocity += force;
    }

    public class Collider2D : Component
    {
    }

    /// <summary>A contact, made by the host and handed to OnCollisionEnter2D.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class ParticleSystem : Component
    {
        Color color;
        Vector3 size;

        public MainModule main => new MainModule(this);
        public SizeOverLifetimeModule sizeOverLifetime => new SizeOverLifetimeModule(this);

        /// <summary>Writes through to its system, so a local copy changes the system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor { get => system.color; set => system.color = value; }
        }

        /// <summary>Writes through to its system, so a local copy changes the system.</summary>
        public struct SizeOverLifetimeModule
        {
            readonly ParticleSystem system;

            internal SizeOverLifetimeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float xMultiplier { get => system.size.x; set => system.size.x = value; }
            public float yMultiplier { get => system.size.y; set => system.size.y = value; }
            public float zMultiplier { get => system.size.z; set => system.size.z = value; }
        }
    }
}
