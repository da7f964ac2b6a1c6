// The engine stand-in's Instantiate: a deep copy of the object tree and its serialized field values, references inside
// the tree pointing at the copies, as Unity's Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation, bool worldPositionStays = false)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>();
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var source = original as GameObject ?? ((Component)original).gameObject;
            GameObject root = null;
            EngineHost.Batch(() =>
            {
                root = CloneTree(source, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, worldPositionStays);
                if (place) { root.transform.position = position; root.transform.rotation = rotation; }
            });
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.active = src.active;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            foreach (var c in go.components.Where(c => !(c is Transform))) EngineHost.ComponentAdded(c);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Serialization.SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Copy(item, map));
                    return copy;
            }
            var type = value.GetType();
            if (type.IsClass && type.IsSerializable && !(type.Namespace ?? "").StartsWith("System") && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
