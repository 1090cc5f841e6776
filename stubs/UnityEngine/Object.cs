// Stand-in for the Unity engine: objects and components, their clones, their deferred destruction and the
// null that a destroyed object compares equal to.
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
        internal bool destroyed;

        static bool Gone(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Clones the object with its children; the clone lands in the active scene and wakes at once.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // The clone keeps every field, private ones included, and keeps the original's name.
            // Unity copies only serialized fields and adds "(Clone)" to the name.
            var clone = (original as GameObject ?? ((Component)(Object)original).gameObject).CloneTree(map);
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != null; type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (field.GetValue(component) is Object inner && map.TryGetValue(inner, out var copy))
                            field.SetValue(component, copy);
            clone.transform.parentTransform = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.Place(SceneManager.active);
            Engine.Wake(clone.Tree());
            return (T)map[original];
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).Place(SceneManager.kept);

        /// <summary>The components of that type on active objects of the loaded scenes, in creation order.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Scene scene;
        bool active = true;
        public int layer;
        public string tag = "Untagged";

        /// <summary>A new object belongs to the scene being built; Engine.Prefab makes one outside every scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            // Outside a scene load the object joins no scene and is neither found nor woken. Unity
            // puts it in the active scene.
            Place(SceneManager.loading);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // The new component is not woken here. Unity calls its Awake and OnEnable at once when
            // the object is active.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Deactivating sends no OnDisable, which Unity would send.
            if (value && scene != null && SceneManager.loading == null) Engine.Wake(Tree());
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        internal void Place(Scene target)
        {
            foreach (var g in Tree())
            {
                g.scene = target;
                if (target == null) Engine.objects.Remove(g);
                else if (!Engine.objects.Contains(g)) Engine.objects.Add(g);
            }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)MemberwiseClone();
            map[this] = copy;
            copy.components = components.Select(c => (Component)(map[c] = c.CloneFor(copy))).ToList();
            foreach (var child in transform.children)
            {
                var childCopy = child.gameObject.CloneTree(map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        internal void DestroyNow()
        {
            transform.parent?.children.Remove(transform);
            foreach (var g in Tree().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(g);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        /// <summary>Called when the component's object becomes active in a scene.</summary>
        internal virtual void Wake() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here. Unity adds the required component when this one is added.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
