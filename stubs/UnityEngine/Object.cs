// Stand-in for the Unity engine: objects, components and transforms of the loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of scene objects and assets; copies, destroys and finds them.</summary>
    public class Object
    {
        public string name;

        /// <summary>Copies the object and its components' public fields; the copy joins the scene and starts fresh.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            foreach (var component in original.components)
            {
                var clone = component is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(component.GetType()));
                foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(clone, field.GetValue(component));
            }
            return copy;
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    /// <summary>A named, tagged object in the scene with a transform and components.</summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>A new object joins the loaded scene; a prefab (inScene false) is only copied.</summary>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method of that name, private too, on each of its MonoBehaviours.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>A component that can be switched off.</summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Base of the game's scripts; the engine calls Start, Update and messages on it.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        //例外はUnityのコンソールのように表示して続ける
        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    /// <summary>World position and rotation of an object, and its place among parents and children.</summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);

        //直下の子を探す。非アクティブでも見つける
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle));

        //自分の向きに沿って動く
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
    }
}
