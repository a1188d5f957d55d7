// Stand-in for the Unity engine: the runtime behind the host (scene objects, messages, coroutines, destruction, Instantiate, scene loads, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<GameObject> PrefabRoots = new List<GameObject>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> Rigidbodies = new List<Rigidbody>();
        internal static readonly List<Camera> Cameras = new List<Camera>();
        internal static readonly List<GraphicRaycaster> Raycasters = new List<GraphicRaycaster>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<MonoBehaviour> PendingStarts = new List<MonoBehaviour>();
        private static readonly List<Object> PendingDestroys = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> TimedDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<int, KeyValuePair<string, Action>> Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        private static readonly List<AsyncOperation> PendingOperations = new List<AsyncOperation>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static readonly Dictionary<Type, FieldInfo[]> SerializedFieldCache = new Dictionary<Type, FieldInfo[]>();
        private const double TimeEpsilon = 1E-05;
        private static int pendingScene = -1;
        private static bool loading;
        internal static Scene ActiveScene = new Scene("", -1);
        internal static bool InFrame;
        internal static bool DeferWakes;
        internal static int FrameCount;
        internal static double Clock;

        internal static void Attach(GameObject go, Component component)
        {
            component.owner = go;
            go.components.Add(component);
            component.OnAttach();
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (Object.IsNull(go))
            {
                return null;
            }
            foreach (RequireComponent requirement in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (requirement.requiredType != null && go.GetComponent(requirement.requiredType) == null)
                {
                    AddComponent(go, requirement.requiredType);
                }
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.transformComponent is RectTransform))
                {
                    ReplaceTransform(go, new RectTransform());
                }
                return go.transformComponent;
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(go, component);
            if (component is MonoBehaviour behaviour)
            {
                SyncBehaviour(behaviour, go.InScene);
            }
            return component;
        }

        private static void ReplaceTransform(GameObject go, Transform replacement)
        {
            Transform old = go.transformComponent;
            replacement.CopyLocalFrom(old);
            replacement.owner = go;
            replacement.parentTransform = old.parentTransform;
            replacement.children = old.children;
            if (old.parentTransform != null)
            {
                List<Transform> siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = replacement;
            }
            foreach (Transform child in replacement.children)
            {
                child.parentTransform = replacement;
            }
            go.components[go.components.IndexOf(old)] = replacement;
            go.transformComponent = replacement;
            old.isDestroyed = true;
        }

        internal static void LogException(Exception e) => EngineHost.Log?.Invoke(e.ToString());

        private static MethodInfo FindMessage(Type type, string name)
        {
            if (!Messages.TryGetValue(type, out Dictionary<string, MethodInfo> known))
            {
                known = new Dictionary<string, MethodInfo>();
                Messages[type] = known;
            }
            if (known.TryGetValue(name, out MethodInfo method))
            {
                return method;
            }
            for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && !candidate.IsGenericMethodDefinition && candidate.GetParameters().Length <= 1)
                    {
                        method = candidate;
                        break;
                    }
                }
            }
            known[name] = method;
            return method;
        }

        private static bool HasMessage(MonoBehaviour behaviour, string name) => FindMessage(behaviour.GetType(), name) != null;

        internal static object Invoke(MonoBehaviour behaviour, string name, object argument = null)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), name);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            return null;
        }

        internal static void SendToObject(GameObject go, string name, object argument)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour behaviour && behaviour.awakened && !behaviour.isDestroyed && go.activeInHierarchy)
                {
                    Invoke(behaviour, name, argument);
                }
            }
        }

        internal static void Sync(GameObject go)
        {
            if (DeferWakes || Object.IsNull(go))
            {
                return;
            }
            SyncTree(go, go.InScene);
        }

        private static void SyncTree(GameObject go, bool inScene)
        {
            if (go.isDestroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour behaviour)
                {
                    SyncBehaviour(behaviour, inScene);
                }
            }
            foreach (Transform child in go.transformComponent.children.ToArray())
            {
                SyncTree(child.owner, inScene);
            }
        }

        internal static void SyncBehaviour(MonoBehaviour behaviour, bool inScene)
        {
            if (DeferWakes || behaviour.isDestroyed || behaviour.owner == null)
            {
                return;
            }
            GameObject go = behaviour.owner;
            if (!inScene || !go.activeInHierarchy)
            {
                StopCoroutines(behaviour);
                if (behaviour.live)
                {
                    behaviour.live = false;
                    Invoke(behaviour, "OnDisable");
                }
                return;
            }
            if (!behaviour.awakened)
            {
                behaviour.awakened = true;
                PendingStarts.Add(behaviour);
                Invoke(behaviour, "Awake");
            }
            bool wanted = go.activeInHierarchy && behaviour.enabled && !behaviour.isDestroyed;
            if (wanted && !behaviour.live)
            {
                behaviour.live = true;
                Invoke(behaviour, "OnEnable");
            }
            else if (!wanted && behaviour.live)
            {
                behaviour.live = false;
                Invoke(behaviour, "OnDisable");
            }
        }

        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, bool usePose, Vector3 position, Quaternion rotation) where T : Object
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                throw new ArgumentException("Instantiate supports GameObjects and Components only.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, pair.Value, map);
                }
            }
            Transform sourceTransform = source.transformComponent;
            Transform copyTransform = copy.transformComponent;
            copyTransform.AttachTo(parent);
            if (usePose)
            {
                copyTransform.position = position;
                copyTransform.rotation = rotation;
            }
            else if (parent == null || worldPositionStays)
            {
                copyTransform.position = sourceTransform.position;
                copyTransform.rotation = sourceTransform.rotation;
                Vector3 worldScale = sourceTransform.lossyScale;
                Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
                copyTransform.localScaleValue = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            }
            Sync(copy);
            return original is GameObject ? copy as T : (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, GameObject parentCopy, Dictionary<Object, Object> map)
        {
            // The copy keeps the source name unchanged, unlike Unity, which appends "(Clone)" to
            // the name of an instantiated root object.
            GameObject copy = new GameObject(source.name, false, source.transformComponent is RectTransform);
            copy.tag = source.tag;
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.transformComponent.CopyLocalFrom(source.transformComponent);
            map[source] = copy;
            map[source.transformComponent] = copy.transformComponent;
            foreach (Component component in source.components)
            {
                if (component is Transform || component.isDestroyed)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                Attach(copy, clone);
                map[component] = clone;
            }
            if (parentCopy != null)
            {
                copy.transformComponent.parentTransform = parentCopy.transformComponent;
                parentCopy.transformComponent.children.Add(copy.transformComponent);
            }
            foreach (Transform child in source.transformComponent.children)
            {
                CloneTree(child.owner, copy, map);
            }
            return copy;
        }

        private static FieldInfo[] SerializedFields(Type type)
        {
            if (!SerializedFieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> found = new List<FieldInfo>();
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    {
                        found.Add(field);
                    }
                }
                fields = found.ToArray();
                SerializedFieldCache[type] = fields;
            }
            return fields;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in SerializedFields(t))
                {
                    field.SetValue(target, CopyValue(field.GetValue(source), map, depth));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object unityObject)
            {
                return map.TryGetValue(unityObject, out Object mapped) ? mapped : unityObject;
            }
            if (value is UnityEventBase unityEvent)
            {
                return unityEvent.CloneWith(map);
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string || value is Delegate)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace?.StartsWith("System") != true && depth < 10)
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (delay > 0f)
            {
                TimedDestroys.Add(new KeyValuePair<Object, double>(obj, Clock + delay));
                return;
            }
            if (!obj.markedForDestroy)
            {
                obj.markedForDestroy = true;
                PendingDestroys.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                obj.markedForDestroy = false;
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (obj is Component component)
            {
                DestroyComponent(component);
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transformComponent.children)
            {
                CollectTree(child.owner, all);
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour behaviour && behaviour.live)
                    {
                        behaviour.live = false;
                        Invoke(behaviour, "OnDisable");
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour behaviour && behaviour.awakened && !behaviour.isDestroyed)
                    {
                        Invoke(behaviour, "OnDestroy");
                    }
                }
            }
            go.transformComponent.Detach();
            PrefabRoots.Remove(go);
            foreach (GameObject g in all)
            {
                g.isDestroyed = true;
                foreach (Component c in g.components)
                {
                    c.isDestroyed = true;
                    c.OnDetach();
                    if (c is MonoBehaviour behaviour)
                    {
                        StopCoroutines(behaviour);
                    }
                }
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour.live)
                {
                    behaviour.live = false;
                    Invoke(behaviour, "OnDisable");
                }
                if (behaviour.awakened)
                {
                    Invoke(behaviour, "OnDestroy");
                }
                StopCoroutines(behaviour);
            }
            component.owner.components.Remove(component);
            component.isDestroyed = true;
            component.OnDetach();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started because the routine is null.");
                return null;
            }
            if (owner.isDestroyed || owner.owner == null || !owner.owner.activeInHierarchy || !owner.owner.InScene)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine);
            owner.routines.Add(coroutine);
            Coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        private static void Advance(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (coroutine.stopped)
            {
                return;
            }
            if (!more)
            {
                coroutine.done = true;
                coroutine.owner.routines.Remove(coroutine);
                return;
            }
            object current = coroutine.routine.Current;
            coroutine.waitFrame = FrameCount;
            coroutine.waitUntil = -1;
            coroutine.waitFor = null;
            coroutine.waitOperation = null;
            if (current is WaitForSeconds wait)
            {
                coroutine.waitUntil = Clock + wait.seconds;
            }
            else if (current is Coroutine other)
            {
                coroutine.waitFor = other;
            }
            else if (current is IEnumerator nested)
            {
                coroutine.waitFor = StartCoroutine(coroutine.owner, nested);
            }
            else if (current is AsyncOperation operation)
            {
                coroutine.waitOperation = operation;
            }
        }

        private static bool IsReady(Coroutine coroutine)
        {
            if (FrameCount <= coroutine.waitFrame)
            {
                return false;
            }
            if (coroutine.waitUntil >= 0)
            {
                return Clock + TimeEpsilon >= coroutine.waitUntil;
            }
            if (coroutine.waitFor != null)
            {
                return coroutine.waitFor.done || coroutine.waitFor.stopped;
            }
            if (coroutine.waitOperation != null)
            {
                return coroutine.waitOperation.isDone;
            }
            // Any other yielded value, null included, resumes on the next frame that runs. Unity
            // gives WaitForEndOfFrame and WaitForFixedUpdate their own timing, at the end of the
            // current frame or after the next physics step, and this stub does not.
            return true;
        }

        private static void StopCoroutines(MonoBehaviour behaviour)
        {
            foreach (Coroutine coroutine in behaviour.routines)
            {
                coroutine.stopped = true;
            }
            behaviour.routines.Clear();
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in Coroutines.ToArray())
            {
                if (coroutine.stopped || coroutine.done)
                {
                    continue;
                }
                MonoBehaviour owner = coroutine.owner;
                if (owner.isDestroyed || !owner.owner.activeInHierarchy)
                {
                    StopCoroutines(owner);
                    continue;
                }
                if (IsReady(coroutine))
                {
                    Advance(coroutine);
                }
            }
            Coroutines.RemoveAll(c => c.stopped || c.done);
        }

        private static List<MonoBehaviour> CollectLive(Func<MonoBehaviour, bool> filter)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject root in Roots)
            {
                CollectLive(root, filter, found);
            }
            return found;
        }

        private static void CollectLive(GameObject go, Func<MonoBehaviour, bool> filter, List<MonoBehaviour> found)
        {
            if (!go.activeSelfFlag || go.isDestroyed)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour behaviour && behaviour.live && filter(behaviour))
                {
                    found.Add(behaviour);
                }
            }
            foreach (Transform child in go.transformComponent.children)
            {
                CollectLive(child.owner, filter, found);
            }
        }

        internal static void RunFrame()
        {
            InFrame = true;
            try
            {
                FrameCount++;
                Time.Advance();
                Input.UpdateTouches();
                if (Time.timeScale > 0f)
                {
                    // FixedUpdate runs exactly once per frame here, followed by one physics step
                    // over the frame's deltaTime. Unity runs FixedUpdate and physics at the fixed
                    // timestep, which can be zero or several times in one frame.
                    foreach (MonoBehaviour behaviour in CollectLive(b => b.started && HasMessage(b, "FixedUpdate")))
                    {
                        if (behaviour.live)
                        {
                            Invoke(behaviour, "FixedUpdate");
                        }
                    }
                    Physics.Step(Time.deltaTime);
                }
                foreach (MonoBehaviour behaviour in PendingStarts.ToArray())
                {
                    if (behaviour.live && !behaviour.started)
                    {
                        behaviour.started = true;
                        if (Invoke(behaviour, "Start") is IEnumerator routine)
                        {
                            StartCoroutine(behaviour, routine);
                        }
                    }
                }
                PendingStarts.RemoveAll(b => b.started || b.isDestroyed);
                EventSystem.RunInputModule();
                foreach (MonoBehaviour behaviour in CollectLive(b => b.started && HasMessage(b, "Update")))
                {
                    if (behaviour.live)
                    {
                        Invoke(behaviour, "Update");
                    }
                }
                // This frame loop sends no LateUpdate, unlike Unity, which calls it after all
                // Update calls and coroutines.
                RunCoroutines();
                EndOfFrame();
            }
            finally
            {
                InFrame = false;
            }
        }

        private static void EndOfFrame()
        {
            List<Object> due = new List<Object>();
            TimedDestroys.RemoveAll(entry =>
            {
                bool isDue = Clock + TimeEpsilon >= entry.Value;
                if (isDue)
                {
                    due.Add(entry.Key);
                }
                return isDue;
            });
            foreach (Object obj in due)
            {
                Destroy(obj, 0f);
            }
            while (PendingDestroys.Count > 0)
            {
                Object[] batch = PendingDestroys.ToArray();
                PendingDestroys.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadNow(index);
            }
        }

        internal static void RegisterScene(int buildIndex, string name, Action build) => Scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);

        internal static void RequestLoad(int buildIndex, AsyncOperation operation)
        {
            if (operation != null)
            {
                PendingOperations.Add(operation);
            }
            if (InFrame || loading)
            {
                pendingScene = buildIndex;
                return;
            }
            // Outside a frame the scene is built before this call returns. Unity's
            // SceneManager.LoadScene completes in the next frame instead.
            LoadNow(buildIndex);
        }

        private static void LoadNow(int buildIndex)
        {
            if (!Scenes.TryGetValue(buildIndex, out KeyValuePair<string, Action> entry))
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            loading = true;
            try
            {
                foreach (GameObject root in Roots.ToArray())
                {
                    if (!root.keepOnLoad && !root.isDestroyed)
                    {
                        DestroyGameObject(root);
                    }
                }
                ActiveScene = new Scene(entry.Key, buildIndex);
                RenderSettings.ambientLight = RenderSettings.DefaultAmbientLight;
                DeferWakes = true;
                try
                {
                    entry.Value?.Invoke();
                }
                finally
                {
                    DeferWakes = false;
                }
                foreach (GameObject root in Roots.ToArray())
                {
                    Sync(root);
                }
                SceneManager.RaiseSceneLoaded(ActiveScene);
            }
            finally
            {
                loading = false;
            }
            foreach (AsyncOperation operation in PendingOperations)
            {
                operation.isDone = true;
            }
            PendingOperations.Clear();
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in Roots)
            {
                T found = FindInTree<T>(root);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static T FindInTree<T>(GameObject go) where T : Object
        {
            if (!go.activeSelfFlag || go.isDestroyed)
            {
                return null;
            }
            if (go is T self)
            {
                return self;
            }
            foreach (Component c in go.components)
            {
                if (c is T match && !c.isDestroyed)
                {
                    return match;
                }
            }
            foreach (Transform child in go.transformComponent.children)
            {
                T found = FindInTree<T>(child.owner);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static GameObject FindGameObject(string name, bool includeInactive)
        {
            foreach (GameObject root in Roots)
            {
                GameObject found = FindByName(root, name, includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindByName(GameObject go, string name, bool includeInactive)
        {
            if (go.isDestroyed || (!includeInactive && !go.activeSelfFlag))
            {
                return null;
            }
            // Only an exact whole-name match is found here. Unity's GameObject.Find also accepts a
            // name containing '/' as a path through the hierarchy.
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.transformComponent.children)
            {
                GameObject found = FindByName(child.owner, name, includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static int CompareOrder(Component a, Component b)
        {
            List<int> pathA = OrderPath(a);
            List<int> pathB = OrderPath(b);
            for (int i = 0; i < Math.Min(pathA.Count, pathB.Count); i++)
            {
                if (pathA[i] != pathB[i])
                {
                    return pathA[i].CompareTo(pathB[i]);
                }
            }
            return pathA.Count.CompareTo(pathB.Count);
        }

        private static List<int> OrderPath(Component component)
        {
            List<int> path = new List<int> { component.owner.components.IndexOf(component) };
            Transform t = component.transform;
            for (; t.parentTransform != null; t = t.parentTransform)
            {
                path.Insert(0, t.parentTransform.children.IndexOf(t));
            }
            path.Insert(0, Roots.IndexOf(t.owner));
            return path;
        }

        internal static void Reset()
        {
            foreach (GameObject root in Roots.ToArray())
            {
                MarkDestroyed(root);
            }
            foreach (GameObject root in PrefabRoots.ToArray())
            {
                MarkDestroyed(root);
            }
            Roots.Clear();
            PrefabRoots.Clear();
            Colliders.Clear();
            Rigidbodies.Clear();
            Cameras.Clear();
            Raycasters.Clear();
            foreach (Coroutine coroutine in Coroutines)
            {
                coroutine.stopped = true;
            }
            Coroutines.Clear();
            PendingStarts.Clear();
            PendingDestroys.Clear();
            TimedDestroys.Clear();
            Scenes.Clear();
            PendingOperations.Clear();
            pendingScene = -1;
            loading = false;
            ActiveScene = new Scene("", -1);
            InFrame = false;
            DeferWakes = false;
            FrameCount = 0;
            Clock = 0;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.isDestroyed = true;
            foreach (Component c in go.components)
            {
                c.isDestroyed = true;
            }
            foreach (Transform child in go.transformComponent.children)
            {
                MarkDestroyed(child.owner);
            }
        }
    }
}
