// Stand-in for the Unity engine: a game object is a named, tagged list of components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Frames.Add(this);
        }

        public GameObject gameObject => this;

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed).ToArray();

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
                Frames.Call(c, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool destroyed;
        internal bool started;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class Animator : Component
    {
        /// <summary>The state played last, which the host can show.</summary>
        public string state;

        /// <summary>
        /// Play only records the state name in the state field. Unity's Animator, which has no such
        /// field, starts playing the named state instead.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
        }
    }
}
