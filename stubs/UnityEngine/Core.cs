// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, yield instructions and attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool isDestroyed;
        internal bool markedForDestroy;

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName() => objectName;

        internal virtual void SetObjectName(string value) => objectName = value;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.isDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return isDestroyed;
            }
            return other is Object o && this == o;
        }

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Runtime.Destroy(obj, 0f);

        public static void Destroy(Object obj, float t) => Runtime.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go))
            {
                return;
            }
            if (go.transform.parentTransform != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => Runtime.FindObjectOfType<T>();

        public static T Instantiate<T>(T original) where T : Object => Runtime.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Runtime.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Runtime.Instantiate(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Runtime.Instantiate(original, null, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Runtime.Instantiate(original, parent, false, true, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool activeSelfFlag = true;
        internal bool isPrefabRoot;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true, false)
        {
        }

        internal GameObject(string name, bool registerAsRoot, bool rectTransform)
        {
            this.name = name;
            transformComponent = rectTransform ? new RectTransform() : new Transform();
            Runtime.Attach(this, transformComponent);
            if (registerAsRoot)
            {
                Runtime.Roots.Add(this);
            }
        }

        public Transform transform => transformComponent;

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag is set that is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed)
                {
                    return false;
                }
                for (Transform t = transformComponent; t != null; t = t.parentTransform)
                {
                    if (!t.owner.activeSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal GameObject Root
        {
            get
            {
                Transform t = transformComponent;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t.owner;
            }
        }

        internal bool InScene => !isDestroyed && !Root.isPrefabRoot;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            activeSelfFlag = value;
            Runtime.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)Runtime.AddComponent(this, typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.isDestroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.isDestroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                CollectInChildren(this, found, includeInactive);
            }
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, List<T> found, bool includeInactive)
        {
            foreach (Component c in go.components)
            {
                if (c is T match && !c.isDestroyed)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in go.transformComponent.children)
            {
                if (includeInactive || child.owner.activeSelfFlag)
                {
                    CollectInChildren(child.owner, found, includeInactive);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transformComponent; t != null; t = t.parentTransform)
            {
                if (t.owner.activeInHierarchy)
                {
                    T found = t.owner.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public static GameObject Find(string name) => Runtime.FindGameObject(name, false);
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner?.transformComponent;

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        internal override string GetObjectName() => owner != null ? owner.name : base.GetObjectName();

        internal override void SetObjectName(string value)
        {
            if (owner != null)
            {
                owner.name = value;
            }
            else
            {
                base.SetObjectName(value);
            }
        }

        internal virtual void OnAttach()
        {
        }

        internal virtual void OnDetach()
        {
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();

        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();

        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (this is MonoBehaviour behaviour && owner != null)
                {
                    Runtime.SyncBehaviour(behaviour, owner.InScene);
                }
            }
        }

        internal bool isActiveAndEnabled => enabledFlag && !isDestroyed && owner != null && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;
        internal bool live;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal bool stopped;
        internal int waitFrame;
        internal double waitUntil = -1;
        internal Coroutine waitFor;
        internal AsyncOperation waitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, while Unity's attribute keeps it in a field that the
        /// Inspector draws.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Min and max are dropped here, while Unity's attribute keeps them as public fields that
        /// the Inspector uses for a slider.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type requiredType;

        public RequireComponent(Type requiredComponent) => requiredType = requiredComponent;
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is ignored, so values saved under it are not carried over. Unity uses it to
        /// read data stored under the old field name.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
