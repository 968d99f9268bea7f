// Stand-in for the Unity engine, not the engine itself: the components that the game's scripts
// use, with no rendering, no physics solver and no sound output; the mixer keeps the levels that
// are set and the UI text what is shown.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class LineRenderer : Behaviour
    {
        Vector3[] positions = new Vector3[2];
        public float startWidth = 1f;
        public float endWidth = 1f;

        public Vector3 GetPosition(int index) => positions[index];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        internal override Component Copy()
        {
            LineRenderer copy = (LineRenderer)base.Copy();
            copy.positions = (Vector3[])positions.Clone();
            return copy;
        }
    }

    // A force reaches the velocity at the next physics step as force × 0.02 / mass (Unity's fixed
    // step); the velocity then moves the transform.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public bool simulated = true;
        Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force = this.force + force;
        }

        internal void Step(float deltaTime)
        {
            if (!simulated) return;
            velocity = velocity + force * (0.02f / mass);
            force = Vector2.zero;
            transform.position = transform.position + (Vector3)(velocity * deltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class EdgeCollider2D : Collider2D
    {
    }

    // A contact, made by the host that plays the physics engine's part.
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class ParticleSystem : Component
    {
        Color startColor = Color.white;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);

        public void Play()
        {
            isPlaying = true;
        }

        // A copy that writes through to its system, as in Unity.
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }
        }
    }

    // Play(state) runs that state's clip; when it ends, the clip's event is sent to the object.
    public class Animator : Behaviour
    {
        Dictionary<string, (float length, string function)> clips = new Dictionary<string, (float, string)>();

        // For the host, as the scene's animator controller holds it: the state's clip length and
        // the function that its end event calls.
        public void AddClip(string state, float length, string function)
        {
            clips[state] = (length, function);
        }

        public void Play(string stateName)
        {
            if (!clips.TryGetValue(stateName, out var clip)) return;
            Engine.timers.Add((Time.time + clip.length, () =>
            {
                if (Engine.Running(this)) gameObject.SendMessage(clip.function);
            }));
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        bool paused;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || paused;
            paused = false;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> levels = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            levels[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => levels.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
