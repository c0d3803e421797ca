// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): the members the module calls, with no
// renderer. What the screen would show goes to the console. Prefabs are engine content and are not
// written: Resources.Load builds the object that a prefab would hold, wired as the prefab wires it.
extern alias Rx;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UniRx;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // The stand-in's Resources.Load builds a new object on each call, so that object is used as it is.
        public static Object Instantiate(Object original)
        {
            return original;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            gameObjects.Add(this);
        }

        public static GameObject Find(string name)
        {
            // Finds inactive objects too, unlike Unity, whose Find returns only active ones.
            return gameObjects.Find(gameObject => gameObject.name == name);
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Debug.Log($"{name} {(value ? "shown" : "hidden")}");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        // Builds a GameObject holding the MonoBehaviour named by the path, with each GameObject or
        // component field that this type declares filled with a new object named after the field.
        public static Object Load(string path)
        {
            // A path naming no MonoBehaviour throws here, unlike Unity, where Load gives null.
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypes())
                .First(candidate => candidate.Name == path && candidate.IsSubclassOf(typeof(MonoBehaviour)));
            var gameObject = new GameObject(path);
            Component component = gameObject.AddComponent(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(component, new GameObject(field.Name));
                }
                else if (field.FieldType.IsSubclassOf(typeof(Component)))
                {
                    field.SetValue(component, new GameObject(field.Name).AddComponent(field.FieldType));
                }
            }
            return gameObject;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        internal readonly Rx::System.Reactive.Subjects.Subject<Unit> onClick = new Rx::System.Reactive.Subjects.Subject<Unit>();

        // The user's click, as the player takes it.
        public void Click()
        {
            onClick.OnNext(default);
        }
    }

    public class Text : MonoBehaviour
    {
        private string value;

        public string text
        {
            get => value;
            set
            {
                this.value = value;
                Debug.Log($"{gameObject.name}: {value}");
            }
        }
    }
}
