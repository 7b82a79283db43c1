// Plain stand-in for the Unity engine, written to run the game's scripts here (Unity is not on
// these machines): objects, components, the hierarchy and the lifecycle of MonoBehaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects live in a tree of Transforms whose top-level GameObjects are kept in Engine.roots.
    /// Searches walk that tree, while activation, disabling and destruction drive the MonoBehaviour
    /// callbacks. In this stub the callbacks are called by name through reflection.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Active objects of the loaded scene, in hierarchy order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.roots.ToList().SelectMany(r => r.GetComponentsInChildren<T>()).ToArray();
        }

        /// <summary>
        /// Copies the object, its children and components; references inside the copied tree
        /// point to the copies. The copy goes last under parent and wakes at once.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // The cast means only a GameObject can be copied in this stub, unlike Unity, which
            // also instantiates components and other objects.
            var copy = ((GameObject)(Object)original).Copy(map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n))
                            f.SetValue(c, n);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            if (copy.InScene && copy.activeInHierarchy)
                copy.Activate();
            return (T)(Object)copy;
        }

        /// <summary>
        /// Removes the object at the end of the frame, t seconds from now.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // A component passed here fails the cast and throws in this stub, whereas Unity
            // removes just that component.
            Engine.DestroyLater((GameObject)obj, t);
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, while Unity gives a new GameObject a
            // plain Transform.
            AddComponent<RectTransform>();
            Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene
        {
            get
            {
                var t = transform;
                while (t.parent != null)
                    t = t.parent;
                return Engine.roots.Contains(t.gameObject);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// The object itself first, then its children depth-first in sibling order; active only.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return Tree().OfType<T>().ToArray();
        }

        IEnumerable<Component> Tree()
        {
            return active ? components.Concat(transform.children.SelectMany(c => c.gameObject.Tree())) : Enumerable.Empty<Component>();
        }

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            bool live = !Engine.loading && InScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            if (!value && live)
                Disable(false);
            active = value;
            if (value && live)
                Activate();
        }

        /// <summary>
        /// Awake (once) then OnEnable of each MonoBehaviour, then the active children.
        /// </summary>
        internal void Activate()
        {
            if (!active)
                return;
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
            {
                if (!m.awoken)
                {
                    m.awoken = true;
                    m.Call("Awake");
                }
                if (!m.enabledNow)
                {
                    m.enabledNow = true;
                    m.Call("OnEnable");
                }
            }
            foreach (var child in transform.children.ToList())
                child.gameObject.Activate();
        }

        void Disable(bool destroy)
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
            {
                if (m.enabledNow)
                {
                    m.enabledNow = false;
                    m.Call("OnDisable");
                }
                m.destroyed |= destroy;
            }
            foreach (var child in transform.children.ToList())
                child.gameObject.Disable(destroy);
        }

        internal void DestroyNow()
        {
            Disable(true);
            if (transform.parent != null)
                transform.parent.children.Remove(transform);
            else
                Engine.roots.Remove(this);
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var g = (GameObject)Clone();
            map[this] = g;
            g.components = components.Select(c =>
            {
                var k = (Component)c.Clone();
                k.gameObject = g;
                if (k is MonoBehaviour m)
                    m.awoken = m.enabledNow = m.started = m.destroyed = false;
                return (Component)(map[c] = k);
            }).ToList();
            g.transform.children = transform.children.Select(c => c.gameObject.Copy(map).transform).ToList();
            return g;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// A direct child by name, or null.
        /// </summary>
        public Transform Find(string n)
        {
            // A path such as "a/b" finds nothing here, unlike Unity's Find, which follows paths.
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        public void SetParent(Transform p)
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parent = p;
            // SetParent(null) throws here, whereas Unity moves the object to the scene root.
            p.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot, anchorMin, anchorMax, sizeDelta, anchoredPosition;
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started, destroyed;

        /// <summary>
        /// Calls a method without parameters by name, private or public, as Unity does.
        /// </summary>
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, () => Call(methodName), methodName);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Cancel(this, methodName);
        }

        /// <summary>
        /// Runs at once to the first yield; WaitForSeconds resumes it that much later, anything
        /// else next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.Schedule(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            // No Awake or OnEnable is called on the new instance in this stub, unlike Unity's
            // CreateInstance.
            return new T();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Engine.Output.Add("son " + clip?.name);
        }

        public void PlayOneShot(AudioClip c)
        {
            Engine.Output.Add("son " + c?.name);
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
            Engine.Output.Add("animation " + gameObject.name + " " + name);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
    }

    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}
