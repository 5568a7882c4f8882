// Stand-in of the Unity engine, not the engine: plain 2D bodies, box contacts, renderers that draw nothing and sound written to the console.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Mass 1: gravity adds -9.81 x gravityScale to the vertical velocity each second.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + new Vector2(force.x * Time.deltaTime, force.y * Time.deltaTime);
        }

        internal void Step(float deltaTime)
        {
            velocity.y -= 9.81f * gravityScale * deltaTime;
            Vector3 position = transform.position;
            transform.position = new Vector3(position.x + velocity.x * deltaTime, position.y + velocity.y * deltaTime, position.z);
        }
    }

    /// <summary>
    /// A box of the given size centred on its object.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size;
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Collision2D { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine($"[sound] {clip.name}");
        }
    }
}
