// Náhrada za Unity engine (stand-in): čas, vstup, log, data, fyzika 2D, zvuk a plátna.
// Nic se nevykresluje ani nehraje, komponenty jen drží svůj stav.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed 1/60 s scaled by timeScale. Unity measures the real time between frames.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode
    {
        W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, E, F, Tab, Escape, Mouse0
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static bool pressed;
        public static string inputString = "";

        // Hostitel: klávesy držené v tomto snímku; pressed = první snímek stisku
        public static void Set(HashSet<KeyCode> keys, bool firstFrame, string typed)
        {
            held = keys;
            pressed = firstFrame;
            inputString = typed;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// pressed applies to the whole frame, so on a first frame every held key reads as down.
        /// Unity tracks the press of each key separately.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => pressed && held.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);

        public static float GetAxisRaw(string axis)
        {
            bool plus = axis == "Horizontal" ? GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) : GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow);
            bool minus = axis == "Horizontal" ? GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) : GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow);
            return (plus ? 1 : 0) - (minus ? 1 : 0);
        }
    }

    // Log hráče jde na standardní chybový výstup
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("ERROR: " + message);
    }

    public static class Application
    {
        public static string persistentDataPath = "save";
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, plain);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;

        internal override void PhysicsStep()
        {
            transform.position += (Vector3)(linearVelocity * Time.deltaTime);
        }
    }

    public class Collider2D : Component
    {
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                Collider2D c = go.GetComponent<Collider2D>();
                // This tests only distance to the object's position, using the first Collider2D on
                // each object. Unity tests the collider shapes.
                if (c != null && go.activeInHierarchy && Vector2.Distance(point, go.transform.position) <= radius) hits.Add(c);
            }
            return hits.ToArray();
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        bool paused;

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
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

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
