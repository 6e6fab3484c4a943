// Stand-in for the game engine's API: bodies, colliders, the camera, sound, sprites and animators.
// They keep state only: nothing is drawn or heard and no physics solver runs (the frame loop moves
// each Rigidbody2D by its velocity). Own code written from the scripts' calls; see
// ../shared/engine.md and README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void Sleep()
        {
            velocity = new Vector2();
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collider : Behaviour
    {
    }

    // An orthographic camera: orthographicSize world units from the centre to the top of the screen.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.Live<Camera>())
                {
                    if (camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unit, centre.y + (position.y - pixelHeight / 2f) * unit, centre.z + position.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { length = (float)lengthSamples / frequency };
        }
    }

    // Records each clip played; isPlaying holds while one of them still runs.
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public readonly List<AudioClip> played = new List<AudioClip>();
        float end;

        public bool isPlaying
        {
            get { return Time.time < end; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            if (clip != null)
            {
                end = Math.Max(end, Time.time + clip.length);
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public Material material = new Material();
    }
}
