// Stand-in for the Unity engine (UnityEngine): Object (name, null checks after Destroy, Instantiate, Destroy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equals here is plain reference equality, so a destroyed object's Equals(null) gives
        /// false. In Unity, Equals uses the same null check as ==, so it gives true.
        /// </summary>
        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, false, default(Vector3), default(Quaternion));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, true, position, rotation);
        }

        /// <summary>Destroys the object (a GameObject with its children) at the end of the frame, or t seconds (scaled) later.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null)
                return;
            Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeNow + t));
        }

        private static Object Clone(Object original, bool posed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject sourceRoot = original as GameObject;
            if (original is Component)
                sourceRoot = ((Component)original).gameObject;

            // Only a GameObject or a Component can be cloned here. Unity can also instantiate
            // other Object types, such as a ScriptableObject, which this stub rejects.
            if (sourceRoot == null)
                throw new ArgumentException("Only a GameObject or a Component can be instantiated here.");

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(sourceRoot, map);
            root.name = sourceRoot.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    Fields.Copy(pair.Key, pair.Value, map);
            }

            Transform t = root.transform;
            t.position = posed ? position : sourceRoot.transform.position;
            t.rotation = posed ? rotation : sourceRoot.transform.rotation;
            Engine.Activate(root);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            if (source.transform is RectTransform)
                copy.AddComponent<RectTransform>();
            copy.activeSelfValue = source.activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);

            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = source.components[i];
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                if (c is Behaviour)
                    ((Behaviour)cc).enabledValue = ((Behaviour)c).enabledValue;
                map[c] = cc;
            }

            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentValue = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }
    }
}
