// stand-in for the Unity engine's components and services: sprites, renderers, particles, audio, 2D physics
// bodies, camera, time, input, player prefs, levels, resources and the social platform; nothing is drawn or
// heard, and bodies only fall and move (Host delivers the collisions)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    // 100 pixels a unit
    public class Sprite : Object
    {
        public Texture2D texture;
        public Bounds bounds;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite { texture = texture };
            s.bounds.size = new Vector3(rect.width / 100, rect.height / 100, 0);
            return s;
        }
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public float startSpeed, startLifetime;
        public bool loop = true;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour { }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;

        public Collision2D(Collider2D collider, Vector2 point)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }

    // orthographic, on a screen of 800 x 480 pixels
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject g = Host.scene.Find(o => o.tag == "MainCamera" && o.activeInHierarchy);
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / 800 - .5f) * 2 * orthographicSize * 800 / 480, c.y + (p.y / 480 - .5f) * 2 * orthographicSize, p.z);
        }
    }

    public static class Time
    {
        public static float time, deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static bool mouse;
        internal static KeyCode key;

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
        public static bool GetKeyDown(KeyCode k) { return key == k; }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
        public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }

        // the level is built anew at the end of the frame
        public static void LoadLevel(int index) { Host.levelToLoad = index; }
    }

    public static class Resources
    {
        public static Object Load(string path) { GameObject g; return Host.resources.TryGetValue(path, out g) ? g : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}
