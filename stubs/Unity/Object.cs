// A stand-in for the Unity engine: objects, components and assets, with only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            var aDead = a is null || a.destroyed;
            var bDead = b is null || b.destroyed;
            return aDead && bDead || ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o == null);

        public static void Destroy(Object obj)
        {
            // Marks the objects destroyed and sends OnDestroy at once, unlike Unity, which delays
            // the destruction until after the current frame's updates.
            var objects = obj is GameObject go ? go.components.Cast<Object>().Prepend(go) : new[] { obj };
            foreach (var o in objects.Where(o => !o.destroyed).ToList())
            {
                o.destroyed = true;
                if (o is Component c) Runtime.Send(c, "OnDestroy");
            }
        }

        /// <summary>The host loads a scene only to start a run, so nothing has to outlive one.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Gives the name alone, unlike Unity, which adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        /// <summary>The [RequireComponent] types come first, unless the object holds them already.</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes<RequireComponent>().Select(x => x.type))
            {
                if (!components.Any(required.IsInstanceOfType)) AddComponent(required);
            }

            // No Awake is sent here, unlike Unity, which calls Awake at once on a component added
            // to an active object; Runtime.LoadScene sends it later.
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            Runtime.Register(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localScale { get; set; } = new(1, 1, 1);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Runtime.Start(this, routine);
        public void StopCoroutine(Coroutine routine) => routine.Stop();
    }

    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture2D : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
