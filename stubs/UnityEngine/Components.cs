// Stand-in for the Unity engine (UnityEngine): the rendering, camera, physics, sound and effect components.
// Plain 2D versions: bounds come from the sprite's size, times the object's own scale, at its position, the camera is orthographic.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;

        // 100 pixels to the world unit, as Unity's default import.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            // Texture and pivot are ignored and the bounds are always centred on the object,
            // unlike Unity, where the pivot moves them.
            sprite.bounds = new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0));
            return sprite;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        public Bounds bounds
        {
            get
            {
                SpriteRenderer s = this as SpriteRenderer;
                Vector3 size = s != null && s.sprite != null ? s.sprite.bounds.size : Vector3.zero;
                Vector3 scale = transform.localScale;
                // Rotation is ignored here, unlike Unity, whose renderer bounds enclose the
                // rotated sprite.
                return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject found = GameObject.FindGameObjectWithTag("MainCamera");
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(c.x + (position.x - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (position.y - 0.5f) * 2 * orthographicSize, c.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }

    // Host moves each body by its velocity every fixed step.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // Takes the shape of the object's sprite; overlapping colliders get OnTriggerEnter2D from Host.
    public class Collider2D : Behaviour
    {
        public Bounds bounds
        {
            get
            {
                Renderer r = GetComponent<Renderer>();
                return r != null ? r.bounds : new Bounds(transform.position, Vector3.zero);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // Only the point test that the scripts make (a zero direction): the collider under the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            Bounds point = new Bounds(origin, Vector3.zero);
            foreach (GameObject go in Host.FindAll(g => g.activeInHierarchy))
            {
                Collider2D c = go.GetComponent<Collider2D>();
                if (c != null && c.enabled && c.bounds.Intersects(point))
                {
                    hit.collider = c;
                    break;
                }
            }
            return hit;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        // No sound is played here.
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
    }

    public class Light : Behaviour
    {
        public float spotAngle = 30;
    }

    public class Animator : Behaviour
    {
        // Nothing is animated here.
        public void SetTrigger(string name) { }
    }
}
