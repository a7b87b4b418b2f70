// Stand-in for the engine components src/ touches: AudioSource (prints what sounds unless muted),
// Animator, ParticleSystem, SpriteRenderer, Rigidbody2D, Collider2D (they keep what is set on them).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool mute;

        public void Play()
        {
            if (!mute && clip != null) Engine.Print("[music] " + clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (!mute && clip != null) Engine.Print("[sound] " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        public void Emit(int count) => emitted += count;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// The force goes straight into velocity whatever the mode, with no mass or time step, and
        /// nothing ever moves the body.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class Collider2D : Component { }
}
