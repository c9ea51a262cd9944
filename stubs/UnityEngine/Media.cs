// Stand-in for the Unity engine: sprites, textures, sound, animation, cameras, renderers and colliders.
// Nothing is drawn or heard: what would show or sound is written to the log.
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] pixels;
        public Texture2D(int width, int height) { Resize(width, height); }

        /// <summary>Decodes PNG or JPEG data and takes the image's size; false on bad data.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = img.Width; height = img.Height; pixels = img.Data;
                return true;
            }
            catch { return false; }
        }
        public byte[] EncodeToPNG()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
                return ms.ToArray();
            }
        }
        /// <summary>A new blank image of that size.</summary>
        public bool Resize(int width, int height)
        {
            this.width = width; this.height = height; pixels = new byte[width * height * 4];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Sprite.Create ignores rect and pivot in this stub and always takes the whole texture,
        /// whereas Unity cuts the sprite to rect and places its origin at pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioListener : Behaviour
    {
        static float volumeValue = 1;
        public static float volume { get { return volumeValue; } set { volumeValue = value; Debug.Log("[sound] volume " + value); } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        string Clip(AudioClip c) { return c ? c.name : "(no clip)"; }
        public void Play() { isPlaying = true; Debug.Log("[sound] " + name + " plays " + Clip(clip)); }
        public void Stop() { if (isPlaying) Debug.Log("[sound] " + name + " stops"); isPlaying = false; }
        /// <summary>
        /// Has an empty body in this stub, whereas Unity resumes a source that was paused.
        /// </summary>
        public void UnPause() { }
        public void PlayOneShot(AudioClip c) { Debug.Log("[sound] " + name + " plays once " + Clip(c)); }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public float speed = 1;
        public string lastTrigger;
        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char c in name) h = h * 31 + c;
            names[h] = name;
            return h;
        }
        public void SetTrigger(int id) { SetTrigger(names.TryGetValue(id, out string n) ? n : id.ToString()); }
        public void SetTrigger(string name) { lastTrigger = name; Debug.Log("[anim] " + this.name + " " + name); }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float orthographicSize = 5;
    }

    public class Renderer : Component { public bool enabled = true; }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

    public class CharacterController : Component
    {
        public Vector3 center;
        public float slopeLimit = 45;
    }

    public struct RaycastHit { public Transform transform; public float distance; }

    public static class Physics
    {
        /// <summary>Each active CharacterController is a sphere of radius 1 around its centre; one holding the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool any = false;
            foreach (GameObject root in Engine.roots.ToArray())
                foreach (GameObject g in root.Walk(true))
                {
                    // Unity tests every active 3D collider with its real shape and size, while
                    // this stub counts only CharacterControllers and ignores their height and
                    // radius.
                    CharacterController cc = g.GetComponent<CharacterController>();
                    if (cc == null) continue;
                    Vector3 oc = g.transform.position + cc.center - origin;
                    if (oc.sqrMagnitude <= 1f + 1e-4f) continue;
                    float along = Vector3.Dot(oc, d);
                    float miss = oc.sqrMagnitude - along * along;
                    if (miss > 1.0001f) continue;
                    float hit = along - (float)System.Math.Sqrt(System.Math.Max(0f, 1f - miss));
                    if (hit < 0 || hit > best) continue;
                    best = hit; any = true;
                    hitInfo.transform = g.transform; hitInfo.distance = hit;
                }
            return any;
        }
    }
}
