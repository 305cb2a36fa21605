// Stand-in for the Unity engine (not the engine): the frame loop that the example drives, with
// Awake, Update, coroutines, end-of-frame destruction, scene loading and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        /// <summary> The build settings: each scene's name and what builds its objects and fields. </summary>
        public static readonly Dictionary<string, Action> ScenesInBuild = new Dictionary<string, Action>();

        internal static readonly List<GameObject> liveObjects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static string sceneToLoad;
        private static bool loadingScene;
        private static int frameCount;

        private class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitingOn;
            public int steppedFrame;
        }

        /// <summary> True while a coroutine, a destruction or a scene load waits for a later frame. </summary>
        public static bool Busy { get { return routines.Count > 0 || toDestroy.Count > 0 || sceneToLoad != null; } }

        internal static void Register(GameObject gameObject)
        {
            liveObjects.Add(gameObject);
        }

        /// <summary> Takes an object and its children out of the scene, as a prefab asset. </summary>
        public static void MakePrefab(GameObject gameObject)
        {
            gameObject.isPrefab = true;
            liveObjects.Remove(gameObject);

            foreach (Transform child in gameObject.transform)
                MakePrefab(child.gameObject);
        }

        internal static void LoadScene(string sceneName)
        {
            sceneToLoad = sceneName;
        }

        internal static void WakeUp(GameObject gameObject)
        {
            if (loadingScene || gameObject.isPrefab || !gameObject.activeInHierarchy)
                return;

            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }

            foreach (Transform child in gameObject.transform)
                WakeUp(child.gameObject);
        }

        /// <summary> Calls a message method, private ones too; an exception is logged and the loop goes on. </summary>
        internal static void Send(object target, string message)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);

                if (method == null)
                    continue;

                try
                {
                    method.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }

        private static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            return liveObjects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            Routine routine = new Routine { owner = owner };
            routine.stack.Push(enumerator);
            routines.Add(routine);
            Step(routine);
        }

        /// <summary> Runs a coroutine to its next yield; a yielded enumerator runs nested. </summary>
        private static void Step(Routine routine)
        {
            while (true)
            {
                IEnumerator top = routine.stack.Peek();
                bool more;

                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    routines.Remove(routine);
                    return;
                }

                if (!more)
                {
                    routine.stack.Pop();

                    if (routine.stack.Count == 0)
                    {
                        routines.Remove(routine);
                        return;
                    }
                    continue;
                }

                if (top.Current is IEnumerator nested)
                {
                    routine.stack.Push(nested);
                    continue;
                }

                routine.waitingOn = top.Current;
                routine.steppedFrame = frameCount;
                return;
            }
        }

        private static bool IsReady(Routine routine)
        {
            if (routine.waitingOn is AsyncOperation operation)
                return operation.isDone;

            // Any yielded value other than an AsyncOperation resumes on the next frame, so a
            // WaitForSeconds resumes after one frame in this stub, unlike Unity, which waits the
            // given time.
            return routine.steppedFrame < frameCount;
        }

        public static void RunFrame()
        {
            frameCount++;
            // Each frame counts as exactly 1/60 of a second, whereas Unity sets deltaTime to the
            // time the last frame really took.
            Time.deltaTime = FrameTime;

            // Only Awake, Update, OnDestroy and OnApplicationQuit are ever sent in this stub;
            // Start, OnEnable and OnDisable never run, whereas Unity calls Start once before a
            // script's first Update.
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.awoken && behaviour.enabled && !behaviour.destroyed)
                    Send(behaviour, "Update");
            }

            foreach (Routine routine in routines.ToArray())
            {
                // A routine stops only when its owner is destroyed; Unity also stops a game
                // object's coroutines when that object is deactivated.
                if (routine.owner.destroyed)
                    routines.Remove(routine);
                else if (IsReady(routine))
                    Step(routine);
            }

            Input.EndFrame();

            foreach (GameObject gameObject in toDestroy.ToArray())
                DestroyNow(gameObject);
            toDestroy.Clear();

            if (sceneToLoad != null)
            {
                string sceneName = sceneToLoad;
                sceneToLoad = null;
                BuildScene(sceneName);
            }
        }

        /// <summary> Runs frames until nothing waits, while a request is out at about the frame rate. </summary>
        public static void RunUntilIdle(int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames && Busy; i++)
            {
                RunFrame();

                if (routines.Any(r => r.waitingOn is AsyncOperation operation && !operation.isDone))
                    System.Threading.Thread.Sleep(2);
            }
        }

        private static void BuildScene(string sceneName)
        {
            if (!ScenesInBuild.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }

            foreach (GameObject gameObject in liveObjects.ToArray())
            {
                if (gameObject.transform.parent == null && !gameObject.keptOnLoad)
                    DestroyNow(gameObject);
            }

            int firstNew = liveObjects.Count;
            loadingScene = true;

            try
            {
                build();
            }
            finally
            {
                loadingScene = false;
            }

            foreach (GameObject gameObject in liveObjects.Skip(firstNew).ToArray())
                WakeUp(gameObject);
        }

        /// <summary> Sends OnApplicationQuit to every active behaviour. </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
                Send(behaviour, "OnApplicationQuit");
        }

        /// <summary> Drops every object, kept ones too, and every coroutine, as a new start would. </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in liveObjects.ToArray())
                DestroyNow(gameObject);

            routines.Clear();
            toDestroy.Clear();
            sceneToLoad = null;
        }

        internal static void Destroy(Object obj)
        {
            // Only a game object waits for the end of the frame; any other object is marked at
            // once and stays in its game object's component list, whereas Unity delays every
            // destruction to the end of the frame and then removes the component.
            if (obj is GameObject gameObject)
                toDestroy.Add(gameObject);
            else if (obj != null)
                obj.destroyed = true;
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
                return;

            foreach (Transform child in gameObject.transform)
                DestroyNow(child.gameObject);

            foreach (Component component in gameObject.components)
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                    Send(behaviour, "OnDestroy");
                component.destroyed = true;
            }

            gameObject.destroyed = true;
            gameObject.transform.SetParentKeepingLocal(null);
            liveObjects.Remove(gameObject);
        }

        /// <summary>
        /// Clones the hierarchy and its components' serialized fields; references to the original's
        /// own parts point at the clone's. Active clones wake at once.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject clone = CloneHierarchy(original, parent, clones);

            foreach (KeyValuePair<Object, Object> pair in clones.ToArray())
            {
                if (pair.Key is Component source && !(source is Transform))
                {
                    foreach (FieldInfo field in SerializedFields(source.GetType()))
                    {
                        object value = field.GetValue(source);

                        if (value is Object reference && clones.TryGetValue(reference, out Object cloned))
                            value = cloned;

                        // Any other value is copied as it is, so an array or list field is shared
                        // with the original, whereas Unity gives the clone its own copy.
                        field.SetValue(pair.Value, value);
                    }
                }
            }

            WakeUp(clone);
            return clone;
        }

        private static GameObject CloneHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> clones)
        {
            // The clone keeps the original's name, whereas Unity adds "(Clone)" to it.
            GameObject clone = new GameObject(original.name) { active = original.active, tag = original.tag };
            clones[original] = clone;
            clones[original.transform] = clone.transform;

            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            clone.transform.SetParentKeepingLocal(parent);

            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;

                Component copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                clones[component] = copy;
            }

            foreach (Transform child in original.transform)
                CloneHierarchy(child.gameObject, clone.transform, clones);

            return clone;
        }

        /// <summary> Public fields and [SerializeField] ones, of the type and its bases below Component. </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            List<Type> types = new List<Type>();

            for (; type != null && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
                types.Insert(0, type);

            return types.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField))));
        }

        /// <summary> Live objects in the scene, in the order they were made. </summary>
        public static IEnumerable<GameObject> SceneObjects { get { return liveObjects; } }
    }
}
