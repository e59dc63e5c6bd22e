// Stands in for the Unity engine, which is the host and is not rebuilt here: only the members that
// src/ and example/ call, each doing its work in plain C#. The example does the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform = new Transform();
        private List<Component> components = new List<Component>();

        // A new object belongs to the loaded scene.
        public GameObject(string name, string tag = "Untagged")
        {
            this.name = name;
            this.tag = tag;
            SceneManager.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return SceneManager.objects.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        // Calls the method, private ones too, on each component that has one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // One physics step of 0.02 s on a mass of 1.
        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
        }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        // The other object.
        public GameObject gameObject;
    }

    public enum KeyCode
    {
        Space
    }

    // Answers from what the example sets for the frame.
    public static class Input
    {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static HashSet<int> buttons = new HashSet<int>();
        public static HashSet<int> buttonsDown = new HashSet<int>();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => buttons.Contains(button);
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        // There is no sound device: the clip's name goes to the console.
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;
        public static List<GameObject> objects = new List<GameObject>();

        // Unloads the objects of the scene before; the example builds the named one.
        public static void LoadScene(string sceneName)
        {
            objects.Clear();
            loadedScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    // The control whose click a scene wires to StartButton.OnClick.
    public class Button : MonoBehaviour
    {
    }
}
