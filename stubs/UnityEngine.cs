// Stand-in for the Unity engine, which this machine lacks: only the members that src/ calls, plus
// the host's part (making objects, sending a frame's Update) and what a run needs to read a result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public static Vector2 zero = new Vector2(0, 0);

        public Vector2(float X, float Y)
        {
            x = X;
            y = Y;
        }

        public static Vector2 operator -(Vector2 A, Vector2 B)
        {
            return new Vector2(A.x - B.x, A.y - B.y);
        }

        // Unsigned angle in degrees, 0 when either vector is zero.
        public static float Angle(Vector2 From, Vector2 To)
        {
            double Lengths = Math.Sqrt((From.x * From.x + From.y * From.y) * (To.x * To.x + To.y * To.y));
            if (Lengths == 0)
            {
                return 0;
            }
            return (float)(Math.Acos(Math.Clamp((From.x * To.x + From.y * To.y) / Lengths, -1, 1)) * 180 / Math.PI);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float X, float Y, float Z)
        {
            x = X;
            y = Y;
            z = Z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float R, float G, float B, float A = 1)
        {
            r = R;
            g = G;
            b = B;
            a = A;
        }

        public override string ToString()
        {
            return $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
        }
    }

    public class Object
    {
        // Objects live from their creation until DestroyImmediate.
        static List<Object> Live = new List<Object>();

        public string name;

        public Object()
        {
            Live.Add(this);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Live.OfType<T>().ToArray();
        }

        /// <summary>
        /// Removes only this one object: unlike Unity, where destroying a GameObject also destroys
        /// its components, the object's Transform and other components stay in the live list.
        /// </summary>
        public static void DestroyImmediate(Object Target, bool AllowDestroyingAssets)
        {
            Live.Remove(Target);
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        List<Component> Components = new List<Component>();

        public GameObject(string Name)
        {
            name = Name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T Added = new T();
            Added.name = name;
            Added.gameObject = this;
            Components.Add(Added);
            return Added;
        }

        // Calls the method on each MonoBehaviour of the object, as the engine does each frame.
        public void SendMessage(string MethodName)
        {
            foreach (MonoBehaviour Behaviour in Components.OfType<MonoBehaviour>())
            {
                // A behaviour that lacks the method is passed over silently here, while Unity by
                // default logs an error when no component of the object receives the message.
                Behaviour.GetType().GetMethod(MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(Behaviour, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
        // Turns add up per axis, which holds for turns about one axis.
        public Vector3 eulerAngles;

        public void Rotate(Vector3 Axis, float Angle)
        {
            eulerAngles = new Vector3(Wrap(eulerAngles.x + Axis.x * Angle), Wrap(eulerAngles.y + Axis.y * Angle), Wrap(eulerAngles.z + Axis.z * Angle));
        }

        static float Wrap(float Degrees)
        {
            return Degrees - 360 * MathF.Floor(Degrees / 360);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public static class Physics
    {
        static Dictionary<(Collider, Collider), bool> Ignored = new Dictionary<(Collider, Collider), bool>();

        public static void IgnoreCollision(Collider Collider1, Collider Collider2, bool Ignore = true)
        {
            Ignored[(Collider1, Collider2)] = Ignore;
            Ignored[(Collider2, Collider1)] = Ignore;
        }

        public static bool GetIgnoreCollision(Collider Collider1, Collider Collider2)
        {
            return Ignored.GetValueOrDefault((Collider1, Collider2));
        }
    }

    public static class Physics2D
    {
        static Dictionary<(Collider2D, Collider2D), bool> Ignored = new Dictionary<(Collider2D, Collider2D), bool>();

        public static void IgnoreCollision(Collider2D Collider1, Collider2D Collider2, bool Ignore = true)
        {
            Ignored[(Collider1, Collider2)] = Ignore;
            Ignored[(Collider2, Collider1)] = Ignore;
        }

        public static bool GetIgnoreCollision(Collider2D Collider1, Collider2D Collider2)
        {
            return Ignored.GetValueOrDefault((Collider1, Collider2));
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// A settable field here but read-only in Unity, so tests can switch to Android; it starts
        /// from the host's own operating system, as do the two paths below.
        /// </summary>
        public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName;
        public static int targetFrameRate = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen, unlike Unity, which reports the device's real size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool[] HeldButtons = new bool[3];

        public static bool GetMouseButton(int Button)
        {
            return HeldButtons[Button];
        }
    }

    public static class Time
    {
        // Seconds since the last frame; the host sets it before each frame's Update.
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object Message)
        {
            Console.WriteLine(Message);
        }
    }

    public static class Random
    {
        static System.Random Generator = new System.Random();

        public static float Range(float Min, float Max)
        {
            // 2^24 + 1 steps, so both ends can come out.
            return Min + (Max - Min) * (Generator.Next(16777217) / 16777216f);
        }

        public static int Range(int Min, int Max)
        {
            return Generator.Next(Min, Max);
        }
    }

    public class WWW
    {
        public bool isDone;
        public byte[] bytes;

        public WWW(string Url)
        {
            // Reads a plain file path at once and throws if the file is missing, whereas Unity's
            // WWW takes a URL, loads over later frames and reports a failure in its error field.
            bytes = File.ReadAllBytes(Url);
            isDone = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The loaded scenes, the active one first.
        public static List<string> LoadedScenes = new List<string>();

        public static void LoadScene(string SceneName, LoadSceneMode Mode = LoadSceneMode.Single)
        {
            if (Mode == LoadSceneMode.Single)
            {
                // The change takes effect at once here, while Unity finishes LoadScene on the next
                // frame.
                LoadedScenes.Clear();
            }
            LoadedScenes.Add(SceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = LoadedScenes.FirstOrDefault() };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class RawImage : Behaviour
    {
    }
}
