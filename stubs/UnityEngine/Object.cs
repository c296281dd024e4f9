// Stand-in for Unity's UnityEngine.Object (not the real engine): names, Instantiate, Destroy,
// DontDestroyOnLoad and the "== null after Destroy" comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Like Unity: a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Destroyed at the end of the current frame (PlayerLoop.RunFrame).
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            PlayerLoop.destroyQueue.Add(new KeyValuePair<Object, double>(obj, PlayerLoop.scaledTime + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // No scene is ever unloaded here, so every object is kept already.
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        /// <summary>
        /// Copies the whole hierarchy with its components. Serialized fields are copied; references
        /// to objects inside the copied hierarchy point to the copies. Awake/OnEnable run on the
        /// copies if they are active.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if ((object)src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            GameObject root = CloneObjects(src, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if ((object)parent == null)
            {
                root.transform.localPosition = src.transform.position;
            }
            else
            {
                root.transform.parentT = parent;
                parent.children.Add(root.transform);
                if (worldPositionStays)
                {
                    root.transform.position = src.transform.position;
                }
            }
            PlayerLoop.Refresh(root);
            return (T)map[original];
        }

        private static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.active = src.active;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                if (copy is MonoBehaviour b)
                {
                    PlayerLoop.behaviours.Add(b);
                }
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneObjects(child.gameObject, map);
                childCopy.transform.parentT = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: every field of the engine's own types, and public or
        /// [SerializeField] fields of the game's types ([NonSerialized], readonly and delegates not).
        /// </summary>
        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral || f.IsInitOnly)
                    {
                        continue;
                    }
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField)))
                    {
                        continue;
                    }
                    if (TryCopyValue(f.GetValue(src), map, out object value))
                    {
                        f.SetValue(dst, value);
                    }
                }
            }
        }

        private static bool TryCopyValue(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            // A null array, List or [Serializable] class field stays null on the copy in this
            // stub; Unity's serializer gives such a field an empty or new instance.
            if (value == null || value is string)
            {
                return true;
            }
            if (value is Object o)
            {
                result = map.TryGetValue(o, out Object copy) ? copy : o;
                return true;
            }
            Type type = value.GetType();
            if (type.IsValueType)
            {
                return true;
            }
            if (value is Array array)
            {
                Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    TryCopyValue(array.GetValue(i), map, out object item);
                    newArray.SetValue(item, i);
                }
                result = newArray;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    TryCopyValue(element, map, out object item);
                    list.Add(item);
                }
                result = list;
                return true;
            }
            // A plain [Serializable] class of the game is copied as a value; anything else (delegates,
            // dictionaries, ...) is not serialized by Unity and keeps the copy's own default.
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
                && (type.Namespace == null || !type.Namespace.StartsWith("System")))
            {
                result = Activator.CreateInstance(type, true);
                CopyFields(value, result, map);
                return true;
            }
            return false;
        }
    }
}
