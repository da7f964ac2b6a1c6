// The engine stand-in's serializer: serialized arrays, lists, strings and [Serializable] classes are never null, and a
// built scene's unset object references get the scene's object of that type or a blank placeholder, as an inspector would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fields.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(Flags | BindingFlags.DeclaredOnly).Where(f =>
                    !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType) &&
                    (f.IsPublic || f.IsDefined(typeof(SerializeField), true))));
            return fields[type] = list.ToArray();
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) &&
            !(t.Namespace ?? "").StartsWith("System") && t.GetConstructor(Type.EmptyTypes) != null;

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static void FillDefaults(object target, int depth = 0)
        {
            // Filling stops below eight levels of nesting, where Unity's serializer goes ten
            // levels deep.
            if (depth > 7) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                var type = f.FieldType;
                var value = f.GetValue(target);
                if (value == null)
                {
                    if (type == typeof(string)) value = "";
                    else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
                    else if (IsList(type) || IsSerializableClass(type)) value = Activator.CreateInstance(type);
                    else continue;
                    f.SetValue(target, value);
                }
                if (IsSerializableClass(type)) FillDefaults(value, depth + 1);
            }
        }

        internal static void FillReferences(IList<GameObject> roots)
        {
            var queue = new Queue<(Component owner, object target)>();
            foreach (var root in roots)
                foreach (var c in root.GetComponentsInChildren<Component>(true)) queue.Enqueue((c, c));
            while (queue.Count > 0)
            {
                var (owner, target) = queue.Dequeue();
                foreach (var f in SerializedFields(target.GetType()))
                {
                    var type = f.FieldType;
                    var value = f.GetValue(target);
                    if (IsSerializableClass(type) && value != null) { queue.Enqueue((owner, value)); continue; }
                    if (!typeof(Object).IsAssignableFrom(type) || value != null || owner is Transform) continue;
                    // Unity leaves an unassigned reference field null, but here Placeholder fills
                    // it, for a GameObject or most component types with a new child of the owner
                    // named after the field.
                    var made = Placeholder(owner, f.Name, type, roots);
                    if (made == null) continue;
                    f.SetValue(target, made);
                    if (made is Component c && c.owner.transform.parent == owner.transform)
                        foreach (var added in c.owner.components) queue.Enqueue((added, added));
                }
            }
        }

        static Object Placeholder(Component owner, string name, Type type, IList<GameObject> roots)
        {
            if (type == typeof(GameObject)) return Child(owner, name, null);
            if (typeof(Component).IsAssignableFrom(type))
            {
                // Only Camera and component types outside the UnityEngine namespaces are first
                // looked up among existing objects, so other engine components always get a new
                // child.
                if (!(type.Namespace ?? "").StartsWith("UnityEngine") || type == typeof(Camera))
                {
                    var existing = Existing(type, roots);
                    if (existing != null) return existing;
                }
                if (type.IsAbstract) return null;
                if (type == typeof(Transform) || type == typeof(RectTransform)) return Child(owner, name, type).transform;
                return Child(owner, name, type).GetComponent(type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) { var so = ScriptableObject.CreateInstance(type); so.name = name; return so; }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        static GameObject Child(Component owner, string name, Type type)
        {
            var go = type == null ? new GameObject(name) : new GameObject(name, type);
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        static Component Existing(Type type, IList<GameObject> roots)
        {
            foreach (var go in EngineHost.SceneObjects().Concat(roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))))
            {
                var c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
    }
}
