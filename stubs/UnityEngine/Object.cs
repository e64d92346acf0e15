// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, the scene
// hierarchy and MonoBehaviour messages. It is no renderer and no physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. Like the engine, a destroyed object equals null and is false.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        internal bool IsDestroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.IsDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equals here compares references only, so a destroyed object is not Equals(null). Unity's
        /// Equals compares as its == does, so there a destroyed object does equal null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // This gives the name alone. Unity's ToString adds the type in parentheses after the
            // name.
            return name;
        }

        /// <summary>
        /// Copies the whole hierarchy with every component and its field values; references that
        /// point inside the original are pointed at the copy. The copy is active and awake.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            var map = new Dictionary<Object, Object>();
            var copy = original.CopyTree(map);
            foreach (var pair in map)
            {
                if (pair.Key is Transform || !(pair.Key is Component))
                {
                    continue;
                }
                for (var type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    // Instantiate copies every instance field, serialized or not, but only when it
                    // holds an engine object, a string, a value type or null. Lists, arrays and
                    // other reference fields are left as the new component's constructor made
                    // them. Unity copies serialized fields, lists and arrays included.
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        if (value is Object asset)
                        {
                            field.SetValue(pair.Value, map.TryGetValue(asset, out var inside) ? inside : asset);
                        }
                        else if (value == null || value is string || field.FieldType.IsValueType)
                        {
                            field.SetValue(pair.Value, value);
                        }
                    }
                }
            }
            copy.transform.SetParent(parent);
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Destroyed at the end of the current frame, as the engine does.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// For the start: the components of the active objects of the scene, in order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var go in Engine.LiveObjects())
            {
                list.AddRange(go.GetComponents<T>());
            }
            return list.ToArray();
        }

        /// <summary>
        /// An active object of the scene; registered assets are never found.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool IsAsset;

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Components.Add(transform);
            Engine.Scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        /// <summary>
        /// Deactivating stops the coroutines of the object and its children; activating wakes
        /// components that have not been awake yet.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Engine.Wake(this);
            }
            else
            {
                Engine.StopStoppedRoutines();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return Components.FindAll(component => component is T).ConvertAll(component => (T)(object)component).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>
        /// Self first, then the active children in order, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            CollectActive(this, list);
            return list.ToArray();
        }

        private static void CollectActive<T>(GameObject go, List<T> list)
        {
            if (!go.activeSelf)
            {
                return;
            }
            foreach (var component in go.Components)
            {
                if (component is T found)
                {
                    list.Add(found);
                }
            }
            foreach (var child in go.transform.Children)
            {
                CollectActive(child.gameObject, list);
            }
        }

        /// <summary>
        /// For the start: an active object of the scene by name.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Find matches the whole name exactly. Unity also accepts a '/'-separated path through
            // the hierarchy.
            return Engine.LiveObjects().Find(go => go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag just finds nothing here. Unity throws a UnityException for a tag
            // that is not defined.
            return Engine.LiveObjects().FindAll(go => go.CompareTag(tag)).ToArray();
        }

        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A behaviour without the method is skipped silently, and no object at all gives no
            // error. Unity's default SendMessage logs an error when nothing receives the message.
            foreach (var behaviour in Components.ToArray())
            {
                (behaviour as MonoBehaviour)?.Call(methodName, value);
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.Children.ToArray())
            {
                foreach (var go in child.gameObject.Tree())
                {
                    yield return go;
                }
            }
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (var component in Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var newComponent = (Component)Activator.CreateInstance(component.GetType(), true);
                newComponent.gameObject = copy;
                copy.Components.Add(newComponent);
                map[component] = newComponent;
            }
            foreach (var child in transform.Children)
            {
                child.gameObject.CopyTree(map).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    /// <summary>
    /// World position, scale and rotation, and the parent and children. Moving a parent does not
    /// move its children: nothing here is drawn.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            _parent?.Children.Remove(this);
            _parent = newParent;
            newParent?.Children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (_parent != null)
            {
                _parent.Children.Remove(this);
                _parent.Children.Insert(Math.Min(index, _parent.Children.Count), this);
            }
        }
    }

    /// <summary>
    /// The engine calls Awake, Start, Update, OnTriggerEnter2D, OnCollisionEnter2D and
    /// OnMouseDown by name, private or public.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool Awoken;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        /// <summary>
        /// An exception in a script is printed and the game goes on, as in the engine.
        /// </summary>
        internal object Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
    }
}
