// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform):
// only the members the game, the example and the tests call. No renderer: a GameObject is a
// named list of components in the running scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name;
        bool destroyed;

        bool Alive()
        {
            return !destroyed && (!(this is Component c) || c.gameObject.Alive());
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive();
            bool bNull = b is null || !b.Alive();
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Copies the object with its components' field values; the copy is active.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            // Unity's copy keeps the original's active state and children and runs Awake at once.
            // Here the copy is always active, children are not copied, and Awake waits for the
            // engine's next Begin.
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, collides = source.collides };
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Skip(1))
            {
                // Fields are copied shallowly, so references to the original's objects still point
                // there. Unity remaps references inside the copied hierarchy.
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b)
                    b.awake = b.started = false;
                copy.components.Add(clone);
            }
            return original is GameObject ? copy as T : copy.components.First(c => c.GetType() == original.GetType()) as T;
        }

        public static void Destroy(Object obj)
        {
            // Unity delays destruction until the end of the frame and destroys children too. Here
            // only this object goes, at once, and OnDestroy is called immediately.
            if (obj is GameObject go)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awake))
                    Engine.Call(b, "OnDestroy");
            obj.destroyed = true;
            Engine.objects.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }
#pragma warning restore 660, 661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool isStatic;
        internal bool keep;
        internal bool collides;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake on a component added to an active object right away; here Awake
            // waits for Begin.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // A primitive has a renderer and, unlike other objects, a box collider.
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString()) { collides = true };
            go.AddComponent<Renderer>().material = new Material();
            return go;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // Position is kept in world space and does not follow the parent; rotation does.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        Quaternion local = Quaternion.identity;

        public Quaternion localRotation
        {
            get { return local; }
            set { local = value.normalized; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? local : parent.rotation * local; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return local.eulerAngles; }
            set { local = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
