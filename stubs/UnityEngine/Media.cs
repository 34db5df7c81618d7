// A plain stand-in for the Unity engine, not Unity: sound, particles, animation, camera, materials and textures.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying in this stub, and it stays true until Stop. In Unity it turns
        /// false by itself once a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Animator : Component
    {
        class Event
        {
            public string method;
            public float period, timer;
        }

        Dictionary<string, object> values = new Dictionary<string, object>();
        List<Event> events = new List<Event>();

        // An event of the object's clips: the method is called on its scripts once every period.
        public void AddEvent(string method, float period) => events.Add(new Event { method = method, period = period });

        // What the host's clips do when a parameter is set, bound by the host.
        public Action<string, object> ParameterSet;

        public void SetBool(string name, bool value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => values.TryGetValue(name, out object v) ? (int)v : 0;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0f;

        void Set(string name, object value)
        {
            values[name] = value;
            ParameterSet?.Invoke(name, value);
        }

        internal override void Copied()
        {
            values = new Dictionary<string, object>(values);
            events = events.Select(e => new Event { method = e.method, period = e.period }).ToList();
        }

        internal void Step(float deltaTime)
        {
            foreach (Event e in events)
            {
                e.timer += deltaTime;
                if (e.timer >= e.period)
                {
                    e.timer -= e.period;
                    Engine.Send(gameObject, e.method);
                }
            }
        }
    }

    // A perspective camera that looks straight down.
    public class Camera : Component
    {
        /// <summary>
        /// The screen size is fixed at 800 by 600 in this stub. Unity's pixelWidth and pixelHeight
        /// are instance properties taken from the camera's viewport.
        /// </summary>
        public const int pixelWidth = 800, pixelHeight = 600;
        public float fieldOfView = 60f;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        // The point at depth z along the view through screen point (x, y); a negative depth lies behind, mirrored.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The transform's rotation is ignored here, and the view always looks down the
            // negative y axis. Unity maps the point through the camera's full position and
            // rotation.
            float half = position.z * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f) / (pixelHeight / 2f);
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - pixelWidth / 2f) * half, eye.y - position.z, eye.z + (position.y - pixelHeight / 2f) * half);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        readonly Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => pixels[y * width + x];
    }
}
