// Stand-in for the Unity engine: the frame loop and scene loading that the host drives.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Runs frames of the loaded scene for the host, as the Unity player would.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();

        /// <summary>Start for scripts that have not started, then physics (the host's contacts), Update, and bodies move.</summary>
        public static void Frame(float deltaTime, Action physics = null)
        {
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            physics?.Invoke();
            foreach (var behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy)) behaviour.Call("Update");
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                body.transform.position = body.transform.position + body.velocity * deltaTime;
            EndFrame();
        }

        /// <summary>Destroys take effect and a requested scene loads.</summary>
        public static void EndFrame()
        {
            Input.EndFrame();
            foreach (var obj in destroyed.ToList()) Remove(obj);
            destroyed.Clear();
            if (SceneManagement.SceneManager.Load())
            {
                objects.Clear();
                Time.timeSinceLevelLoad = 0;
                SceneManagement.SceneManager.sceneBuilder(SceneManagement.SceneManager.GetActiveScene().name);
            }
        }

        //子も一緒に消す
        static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            obj.transform.parent = null;
            foreach (Transform child in obj.transform) Remove(child.gameObject);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Loads scenes by name or build index at the end of the frame; the host names and builds them.</summary>
    public static class SceneManager
    {
        public static string[] scenesInBuild;
        public static Action<string> sceneBuilder;
        static Scene active;
        static string next;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => next = sceneName;
        public static void LoadScene(int sceneBuildIndex) => next = scenesInBuild[sceneBuildIndex];

        internal static bool Load()
        {
            if (next == null) return false;
            active = new Scene { name = next };
            next = null;
            return true;
        }
    }
}
