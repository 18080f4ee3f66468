// Stand-in for the Unity engine (not Unity's code): objects, game objects, components and messages,
// with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null and for destroyed objects, as in Unity.
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        // Copies a game object (or the object of a component) with copies of its components.
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Clone();
            return original is Component c ? copy.components[source.components.IndexOf(c)] : copy;
        }

        /// <summary>
        /// Destroy casts its argument to GameObject, so passing a component throws
        /// InvalidCastException in this stub, unlike Unity, which removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Host.DestroyLater((GameObject)obj, t);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public AudioSource audio => GetComponent<AudioSource>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = Attach(new T());
            if (c is MonoBehaviour m && m.isActiveAndEnabled)
                m.Enable();
            return c;
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Switches the object; scripts that come on or go off with it get Awake/OnEnable or OnDisable.
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            var scripts = Scripts();
            var before = scripts.Select(s => s.isActiveAndEnabled).ToList();
            active = value;
            for (int i = 0; i < scripts.Count; i++)
            {
                if (!before[i] && scripts[i].isActiveAndEnabled)
                    scripts[i].Enable();
                else if (before[i] && !scripts[i].isActiveAndEnabled)
                    scripts[i].Call("OnDisable");
            }
        }

        // The scripts of this object and of all its children.
        internal List<MonoBehaviour> Scripts() =>
            components.OfType<MonoBehaviour>().Concat(transform.children.ToList().SelectMany(t => t.gameObject.Scripts())).ToList();

        public void SendMessage(string methodName, SendMessageOptions options) => Deliver(methodName, new object[0], options, false);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Deliver(methodName, new[] { value }, options, false);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Deliver(methodName, new object[0], options, true);

        void Deliver(string methodName, object[] args, SendMessageOptions options, bool children)
        {
            bool received = false;
            foreach (var script in children ? Scripts() : components.OfType<MonoBehaviour>().ToList())
                received |= script.Call(methodName, args);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Copies the position, rotation, tag, active flag and components but none of the child
        /// objects, unlike Unity's Instantiate, which copies the whole hierarchy under the
        /// original.
        /// </summary>
        internal GameObject Clone()
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (var c in components.Skip(1))
            {
                var k = copy.Attach(c.Copy());
                if (k is MonoBehaviour m && m.isActiveAndEnabled)
                    m.Enable();
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public AudioSource audio => gameObject.audio;
        public GUITexture guiTexture => gameObject.guiTexture;
        public GUIText guiText => GetComponent<GUIText>();
        public Camera camera => GetComponent<Camera>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component { }

    public class Collision
    {
        public Transform transform;
    }
}
