// Stand-in for the Unity engine, not Unity's code: the frame loop that Unity runs, and the few
// calls a host needs to drive it (register scenes and load the first, advance one frame with the
// touches of that frame, reset everything).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int sceneToLoad = -1;
        internal static double time;
        internal static int frame;
        internal static bool endOfFrame;

        public static string sceneName { get; private set; }

        // Scenes take the build index in the order they are added.
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static void LoadFirstScene()
        {
            sceneToLoad = 0;
            LoadPendingScene();
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(scene => scene.name == name);
        }

        internal static AsyncOperation RequestLoad(int index)
        {
            AsyncOperation op = new AsyncOperation();
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not in the build");
                return op;
            }
            sceneToLoad = index;
            loading.Add(op);
            return op;
        }

        // One frame: Awake and Start for new components, OnMouseDown for touches that begin over a
        // collider, Update, coroutines, the end of the frame, then destruction and scene loads.
        public static void Step(float deltaTime, params Touch[] touches)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Input.touches = touches;

            StartNewComponents();
            foreach (Touch touch in touches)
            {
                if (touch.phase == TouchPhase.Began && Camera.main != null)
                {
                    Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(touch.position));
                    if (hit != null)
                        foreach (Component component in hit.gameObject.components.ToArray())
                            Send(component, "OnMouseDown");
                }
            }
            // Only Update is sent each frame; this stub never sends Unity's FixedUpdate,
            // LateUpdate or OnEnable messages.
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && Runs(behaviour) && behaviour.started)
                    Send(behaviour, "Update");
            }
            ResumeCoroutines();
            endOfFrame = true;
            ResumeCoroutines();
            endOfFrame = false;

            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.at <= time + 1e-5)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.obj);
                }
            }
            LoadPendingScene();
        }

        // Destroys every object, keepers too, and forgets the scenes, for a new world.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            coroutines.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            loading.Clear();
            sceneToLoad = -1;
            sceneName = null;
            time = 0;
            frame = 0;
            Input.touches = new Touch[0];
            Application.openedURL = null;
        }

        static bool Runs(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void StartNewComponents()
        {
            List<Component> fresh = components.FindAll(c => !c.started && !c.destroyed && c.gameObject.activeInHierarchy);
            foreach (Component component in fresh)
            {
                if (!component.awoken)
                {
                    component.awoken = true;
                    Send(component, "Awake");
                }
            }
            foreach (Component component in fresh)
            {
                if (!component.destroyed && (!(component is Behaviour behaviour) || behaviour.enabled))
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed)
                    coroutines.Remove(coroutine);
                else if (coroutine.Ready())
                    coroutine.Step();
            }
        }

        static void Send(Component component, string message)
        {
            Type type = component.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method != null)
                method.Invoke(component, null);
        }

        // A GameObject goes with its children and components; OnDestroy runs for each component that
        // has woken.
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component component in go.components.ToArray())
                    DestroyNow(component);
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component.awoken)
                    Send(component, "OnDestroy");
                component.gameObject.components.Remove(component);
                components.Remove(component);
            }
            obj.destroyed = true;
        }

        static void LoadPendingScene()
        {
            if (sceneToLoad < 0)
                return;
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad)
                    DestroyNow(go);
            }
            sceneName = scenes[index].name;
            scenes[index].build();
            foreach (AsyncOperation op in loading)
                op.isDone = true;
            loading.Clear();
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        object waitingFor;
        int yieldFrame;
        double resumeAt;
        bool atEndOfFrame;

        internal void Step()
        {
            Engine.coroutines.Remove(this);
            if (!routine.MoveNext())
                return;
            waitingFor = routine.Current;
            yieldFrame = Engine.frame;
            atEndOfFrame = Engine.endOfFrame;
            if (waitingFor is WaitForSeconds wait)
                resumeAt = Engine.time + wait.seconds;
            else if (waitingFor is WaitForSecondsRealtime realtime)
                resumeAt = Engine.time + realtime.seconds;
            Engine.coroutines.Add(this);
        }

        // null waits for the next frame, WaitForSeconds for that much time (and at least the next
        // frame), WaitForEndOfFrame for the end of the frame it was yielded in (or the next one
        // when yielded at an end of frame), AsyncOperation until its load is done.
        internal bool Ready()
        {
            if (waitingFor is WaitForEndOfFrame)
                return Engine.endOfFrame && (Engine.frame > yieldFrame || !atEndOfFrame);
            if (Engine.endOfFrame || Engine.frame <= yieldFrame)
                return false;
            if (waitingFor is AsyncOperation op)
                return op.isDone;
            if (waitingFor is WaitForSeconds || waitingFor is WaitForSecondsRealtime)
                return Engine.time + 1e-5 >= resumeAt;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
