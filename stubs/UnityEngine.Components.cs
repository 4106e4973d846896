// A plain stand-in of the Unity engine's API, not the engine: the components that keep state
// (sprites, animation, particles, audio, colliders, the camera) and 2D ray casts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
        public AnimationClip GetClip(string name) { return clips.ContainsKey(name) ? clips[name] : null; }

        /// <summary>
        /// Nothing is animated here: Play only reports whether a clip of that name was added, which
        /// matches the result Unity's Play returns, but no clip ever runs.
        /// </summary>
        public bool Play(string animation)
        {
            return clips.ContainsKey(animation);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5f;
        public float startLifetime = 1f;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Plays nothing aloud: a clip counts as playing until its length has passed, unless it loops.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        double startTime = -1;

        public void Play() { startTime = Time.now; }
        public void Stop() { startTime = -1; }

        public float time
        {
            get { return isPlaying ? (float)((Time.now - startTime) % clip.length) : 0f; }
        }

        public bool isPlaying
        {
            get { return startTime >= 0 && clip != null && (loop || Time.now - startTime < clip.length); }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    // Looks along +z from its position; the screen's height spans twice orthographicSize.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the first active object with any Camera on it, ignoring the MainCamera tag and the
        /// component's enabled flag that Unity checks.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.activeInHierarchy && go.GetComponent<Camera>() != null)
                        return go.GetComponent<Camera>();
                return null;
            }
        }

        float unit { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = new Vector3(0, 0, 1) };
        }
    }

    public static class Physics2D
    {
        // The enabled box on an active object that holds the point, the one nearest the camera.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (GameObject go in Engine.objects)
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled || !go.activeInHierarchy)
                    continue;
                Vector3 pos = go.transform.position, scale = go.transform.lossyScale;
                float cx = pos.x + box.offset.x * scale.x, cy = pos.y + box.offset.y * scale.y;
                // The direction is never used and rotation is ignored, unlike Unity, which casts
                // along the direction and tests rotated shapes.
                if (Mathf.Abs(origin.x - cx) <= box.size.x * Mathf.Abs(scale.x) / 2 && Mathf.Abs(origin.y - cy) <= box.size.y * Mathf.Abs(scale.y) / 2 && pos.z < nearest)
                {
                    nearest = pos.z;
                    hit.collider = box;
                }
            }
            return hit;
        }
    }
}
