// Stand-in for the Unity engine: the built-in components the scripts use, with the fields they read and set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000;
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>A body of mass 1 with no gravity or drag; the engine moves it by its velocity each frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Time.deltaTime);
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>What a collision message hands on: the other object.</summary>
    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>Frame time, set by the engine.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { A, D, S, W }

    /// <summary>Keyboard and mouse; the host sets what is held, the engine keeps the frame before for the edges.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly bool[] mouse = new bool[3];
        static readonly bool[] before = new bool[3];

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        //Wで1、Sで-1
        public static float GetAxis(string axisName) =>
            axisName == "Vertical" ? (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0) : 0;

        public static bool GetMouseButton(int button) => mouse[button];
        public static bool GetMouseButtonDown(int button) => mouse[button] && !before[button];
        public static bool GetMouseButtonUp(int button) => !mouse[button] && before[button];

        internal static void EndFrame() => mouse.CopyTo(before, 0);
    }
}

namespace UnityEngine.UI
{
    /// <summary>A UI image; fillAmount is how much of it shows.</summary>
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
