// Stand-in for the engine's serializer and JsonUtility, written from the game's calls: which fields
// a component keeps (public or [SerializeField]), how Instantiate copies them, and JSON save files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
                        list.Add(f);
            return cache[type] = list.ToArray();
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System") && t.IsDefined(typeof(SerializableAttribute), false)
            && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        static Type ElementType(Type t) =>
            t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        /// <summary>
        /// Every struct counts as copyable here, unlike Unity, which keeps only built-in value
        /// types and structs marked Serializable.
        /// </summary>
        static bool Copyable(Type t) =>
            typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType
            || IsSerializableClass(t) || typeof(UnityEventBase).IsAssignableFrom(t)
            || (ElementType(t) is Type e && ElementType(e) == null && Copyable(e));

        static object New(Type t) => Activator.CreateInstance(t, true);

        /// <summary>Lists, arrays, events and serializable classes start empty, not null.</summary>
        internal static void FillEmpty(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (var f in Fields(target.GetType()))
            {
                var t = f.FieldType;
                if (f.GetValue(target) != null || !Copyable(t) || typeof(Object).IsAssignableFrom(t) || t == typeof(string)) continue;
                if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (ElementType(t) != null || typeof(UnityEventBase).IsAssignableFrom(t)) f.SetValue(target, New(t));
                else if (IsSerializableClass(t)) { var v = New(t); FillEmpty(v, depth + 1); f.SetValue(target, v); }
            }
        }

        internal static void Copy(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Fields(from.GetType()))
                if (Copyable(f.FieldType)) f.SetValue(to, CopyValue(f.FieldType, f.GetValue(from), map, depth));
        }

        static object CopyValue(Type t, object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v is UnityEventBase ev) return ev.CloneFor(map);
            if (t.IsValueType || t == typeof(string)) return v;
            var e = ElementType(t);
            if (e != null)
            {
                var items = ((IEnumerable)v).Cast<object>().Select(x => CopyValue(e, x, map, depth)).ToList();
                if (t.IsArray)
                {
                    var arr = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    return arr;
                }
                var list = (IList)New(t);
                foreach (var x in items) list.Add(x);
                return list;
            }
            // Nesting past this depth is cut to null, sooner than in Unity, whose serializer stops
            // at 10 levels.
            if (depth > 7) return null;
            var copy = New(v.GetType());
            Copy(v, copy, map, depth + 1);
            return copy;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w, obj);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                case null: w.WriteNullValue(); return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case float f: w.WriteNumberValue(f); return;
                case double d: w.WriteNumberValue(d); return;
                case Enum e: w.WriteNumberValue(Convert.ToInt64(e)); return;
                // Only these types are written as numbers; byte, short, uint and the like fall
                // through to the object branch, unlike Unity, which writes them as numbers.
                case int i: w.WriteNumberValue(i); return;
                case long l: w.WriteNumberValue(l); return;
                case IList list:
                    w.WriteStartArray();
                    foreach (var x in list) Write(w, x);
                    w.WriteEndArray();
                    return;
            }
            w.WriteStartObject();
            foreach (var f in Serialization.Fields(v.GetType()))
            {
                w.WritePropertyName(f.Name);
                Write(w, f.GetValue(v));
            }
            w.WriteEndObject();
        }

        public static T FromJson<T>(string json)
        {
            // Malformed text makes JsonDocument throw a JsonException, unlike Unity's FromJson,
            // which throws ArgumentException.
            using var doc = JsonDocument.Parse(json);
            return (T)Read(typeof(T), doc.RootElement);
        }

        static object Read(Type t, JsonElement e)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return e.GetString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t == typeof(float)) return e.GetSingle();
            if (t == typeof(double)) return e.GetDouble();
            if (t == typeof(int)) return e.GetInt32();
            if (t == typeof(long)) return e.GetInt64();
            if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = e.EnumerateArray().Select(x => Read(et, x)).ToList();
                if (t.IsArray)
                {
                    var arr = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    return arr;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in items) list.Add(x);
                return list;
            }
            if (e.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON parse error: object expected for " + t.Name);
            var obj = Activator.CreateInstance(t, true);
            foreach (var f in Serialization.Fields(t))
                if (e.TryGetProperty(f.Name, out var p)) f.SetValue(obj, Read(f.FieldType, p));
            return obj;
        }
    }
}
