// Stand-in for the Unity engine: the data folder, quitting, JSON of serializable classes, and the inspector's
// part of setting a component's serialized fields, which the host uses to build its scenes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The environment variable UNITY_PERSISTENT_DATA_PATH names the folder when it is set.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityGame", "Data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>The public and serialized fields of a class; a null list is written as [], and a key that is
    /// missing keeps the field's initial value.</summary>
    public static class JsonUtility
    {
        static FieldInfo[] Fields(Type type) => type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))).ToArray();

        public static string ToJson(object obj)
        {
            var json = new JsonObject();
            foreach (var f in Fields(obj.GetType()))
                json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj) ?? Activator.CreateInstance(f.FieldType), f.FieldType);
            return json.ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            var obj = (T)Activator.CreateInstance(typeof(T), true);
            var values = JsonNode.Parse(json).AsObject();
            foreach (var f in Fields(typeof(T)))
                if (values.TryGetPropertyValue(f.Name, out var value))
                    f.SetValue(obj, value.Deserialize(f.FieldType));
            return obj;
        }
    }

    /// <summary>For the host: the serialized fields of a component, private ones of its base classes included.</summary>
    public static class Inspector
    {
        public static T Set<T>(this T target, string field, object value) where T : Object
        {
            var f = Field(target.GetType(), field);
            f.SetValue(target, f.FieldType.IsPrimitive ? Convert.ChangeType(value, f.FieldType) : value);
            return target;
        }

        public static object Get(object target, string field) => Field(target.GetType(), field).GetValue(target);

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }
    }
}
