// Stand-in for the Unity engine (UnityEngine): serialized fields (defaults for new components, copies for Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Fields
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly object Skip = new object();

        // Types of the stand-in itself (components, UnityEvent, ...): all their fields are their state.
        internal static bool IsEngineType(Type t)
        {
            return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.", StringComparison.Ordinal));
        }

        // The base classes whose fields the engine handles itself.
        private static bool IsCoreBase(Type t)
        {
            return t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject)
                || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
        }

        /// <summary>A field a script's serializer would keep: public, not static, readonly or [NonSerialized].</summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            // Only public fields pass here; Unity's serializer also keeps non-public fields marked
            // SerializeField, so in this stub such fields are neither given defaults nor copied by
            // Instantiate.
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && f.IsPublic
                && !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }

        // Script fields in declaration chains below the engine base classes.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsSerialized(f))
                        yield return f;
                }
            }
        }

        // A plain class the serializer keeps by value: [Serializable] or built on an engine class (UnityEvent), not a collection of System.
        internal static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t))
                return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal))
                return false;
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
            {
                if (b.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(b))
                    return true;
            }
            return false;
        }

        private static bool HasEmptyConstructor(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>Fills null serialized fields of scripts: strings "", empty lists and arrays, new UnityEvents and [Serializable] classes.</summary>
        internal static void FillDefaults(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (IsEngineType(f.DeclaringType) || f.GetValue(target) != null)
                    continue;
                object value = NewDefault(f.FieldType, depth);
                if (value != null)
                    f.SetValue(target, value);
            }
        }

        private static object NewDefault(Type t, int depth)
        {
            if (t == typeof(string))
                return "";
            if (t.IsArray)
                return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t))
                return Activator.CreateInstance(t);
            if (depth < 7 && IsSerializableClass(t) && HasEmptyConstructor(t))
            {
                object value = Activator.CreateInstance(t, true);
                FillDefaults(value, depth + 1);
                return value;
            }
            return null;
        }

        /// <summary>Copies the state of one component (or asset) to its clone; references to objects in map are remapped.</summary>
        internal static void Copy(object source, object target, Dictionary<Object, Object> map)
        {
            CopyFields(source, target, map, 0);
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && !IsCoreBase(t); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    // Engine types copy every field, delegate fields included, which are remapped
                    // below; in Unity, listeners added to a UnityEvent at run time with
                    // AddListener are not carried over to a clone by Instantiate.
                    if (f.IsLiteral || (!engine && !IsSerialized(f)))
                        continue;
                    object value = CopyValue(f.GetValue(source), map, depth);
                    if (value != Skip)
                        f.SetValue(target, value);
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
                return null;
            var o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string)
                return value;
            if (value is Delegate)
                return Remap((Delegate)value, map);
            if (depth > 10)
                return Skip;
            if (t.IsArray)
            {
                var source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item = CopyValue(source.GetValue(i), map, depth + 1);
                    copy.SetValue(item == Skip ? null : item, i);
                }
                return copy;
            }
            if (IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object element in (IList)value)
                {
                    object item = CopyValue(element, map, depth + 1);
                    copy.Add(item == Skip ? null : item);
                }
                return copy;
            }
            if (!IsSerializableClass(t))
                return Skip;
            object result = HasEmptyConstructor(t)
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, result, map, depth + 1);
            return result;
        }

        // Listeners on objects inside the copied hierarchy are moved to their copies.
        private static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate single in d.GetInvocationList())
            {
                Delegate item = single;
                var target = single.Target as Object;
                Object mapped;
                if (target != null && map.TryGetValue(target, out mapped))
                    item = Delegate.CreateDelegate(single.GetType(), mapped, single.Method);
                result = Delegate.Combine(result, item);
            }
            return result;
        }
    }
}
