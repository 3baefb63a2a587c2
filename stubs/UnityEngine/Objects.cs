// Stand-in for the Unity engine's scene objects (not Unity's code): GameObject, Component, MonoBehaviour and
// Transform, with the lifecycle, SendMessage and Find run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied here, while Unity also clones from a component.
            // Components are copied with MemberwiseClone, so arrays and other reference fields
            // stay shared with the original and are not re-pointed at the copy's own children as
            // Unity does.
            GameObject copy = Copy(original as GameObject, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            Host.Wake(copy);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { active = original.active };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.parent = parent;
            foreach (Component c in original.components)
                copy.Add(c.Clone());
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // The removal happens at once and no OnDestroy is called, whereas Unity calls
            // OnDestroy and destroys at the end of the frame.
            if (obj is Component c) {
                Host.Sleep(c);
                c.gameObject.components.Remove(c);
            } else if (obj is GameObject go) {
                Host.Remove(go);
                go.transform.parent = null;
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept, inScene = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            if (!value) Host.Sleep(this);
            active = value;
            Host.Wake(this);
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Host.objects.FirstOrDefault(go => go.activeInHierarchy && Matches(go.transform, path));
        }

        static bool Matches(Transform t, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != path[i]) return false;
            return true;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Add(c);
            Host.Wake(this);
            return c;
        }

        internal void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= Host.Call(b, methodName, args);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// enabled has no public access here, unlike Unity's public enabled, so a script cannot
        /// turn itself off or on.
        /// </summary>
        internal bool awoken, enabled, started;

        public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
        public void StartCoroutine(string methodName, object value) => Host.Call(this, methodName, new[] { value });
        public void Invoke(string methodName, float time) => Host.Later(time, this, () => Host.Call(this, methodName, new object[0]));
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only local positions are added, and parent rotation and scale are ignored, which
            // Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
