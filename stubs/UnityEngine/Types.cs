// Stand-in for the rest of the Unity engine API that the game's scripts call: values, settings,
// audio, animation and physics types, kept as plain data with no rendering or simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 to = new Vector3(target.x - current.x, target.y - current.y, target.z - current.z);
            float distance = MathF.Sqrt(to.x * to.x + to.y * to.y + to.z * to.z);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float part = maxDistanceDelta / distance;
            return current + new Vector3(to.x * part, to.y * part, to.z * part);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        // A frame is 1/60 s of real time.
        public static float deltaTime
        {
            get { return timeScale / 60f; }
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        /// <summary>
        /// In this stub this only sets Engine.Quit, so the process keeps running, unlike Unity,
        /// where Application.Quit closes the player.
        /// </summary>
        public static void Quit()
        {
            Engine.Quit = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Here isPlaying stays true once Play is called, because nothing clears it, unlike Unity,
        /// where it turns false when playback ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    // Parameters are kept as values; a trigger is kept as a bool that is set.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            values[name] = value;
        }

        public void SetTrigger(string name)
        {
            values[name] = true;
        }

        public bool GetBool(string name)
        {
            return values.TryGetValue(name, out bool value) && value;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class HideInInspector : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, so nothing adds the required component, unlike Unity, which
        /// adds it when the script is attached.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
