// Stand-in for the Unity engine's player loop, coroutines and scene loading: a frame is a fixed
// 0.02 s of game time. It is not the engine; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static (string name, Action build)[] scenes = new (string, Action)[0];
        internal static int sceneIndex = -1;
        internal static int frame;
        internal static double time => frame * (double)FrameTime;

        static int pendingScene = -1;
        static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Takes the build settings (scene names in build order, each with the code that builds it)
        /// and loads scene 0 at once, as the engine does when the game starts.
        /// </summary>
        public static void Boot(params (string name, Action build)[] buildSettings)
        {
            scenes = buildSettings;
            frame = 0;
            destroyQueue.Clear();
            pendingScene = -1;
            Input.buttonDown = false;
            Load(0);
        }

        public static void Run(double seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start where due, then the player's input, Update, coroutines, and at the end
        /// destruction and scene loading.
        /// </summary>
        public static void Frame(Action input = null)
        {
            frame++;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => Live(b) && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            input?.Invoke();
            foreach (var behaviour in behaviours.Where(b => Live(b) && b.started))
            {
                Call(behaviour, "Update");
            }
            foreach (var behaviour in behaviours)
            {
                foreach (var coroutine in behaviour.coroutines.ToList())
                {
                    if (behaviour.coroutines.Contains(coroutine) && coroutine.Due && !coroutine.Advance())
                    {
                        behaviour.coroutines.Remove(coroutine);
                    }
                }
            }

            foreach (var obj in destroyQueue.ToList())
            {
                DestroyNow(obj);
            }
            destroyQueue.Clear();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        internal static void LoadAtEndOfFrame(int index)
        {
            if (index < 0 || index >= scenes.Length)
            {
                Debug.LogError($"Scene with build index {index} is not in the build settings.");
                return;
            }
            pendingScene = index;
        }

        static void Load(int index)
        {
            foreach (var obj in objects.ToList())
            {
                DestroyNow(obj);
            }
            Input.pointer = null;
            sceneIndex = index;
            Console.WriteLine($"Loaded scene {index} {scenes[index].name}");
            building = true;
            scenes[index].build();
            building = false;
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList())
            {
                Activated(root);
            }
        }

        static void DestroyNow(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (var part in gameObject.Tree().ToList())
                {
                    part.destroyed = true;
                    part.components.ForEach(c => c.destroyed = true);
                    objects.Remove(part);
                }
                gameObject.transform.SetParent(null);
            }
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Runs Awake on the behaviours that have just become active in the hierarchy.
        /// </summary>
        internal static void Activated(GameObject gameObject)
        {
            if (building)
            {
                return;
            }
            foreach (var part in gameObject.Tree().Where(o => o.activeInHierarchy).ToList())
            {
                foreach (var behaviour in part.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        /// <summary>
        /// Coroutines end when their GameObject becomes inactive.
        /// </summary>
        internal static void Deactivated(GameObject gameObject)
        {
            foreach (var part in gameObject.Tree())
            {
                foreach (var behaviour in part.components.OfType<MonoBehaviour>())
                {
                    behaviour.StopAllCoroutines();
                }
            }
        }

        /// <summary>
        /// Sends a mouse message to every behaviour on the object, enabled or not.
        /// </summary>
        internal static void SendMouse(GameObject gameObject, string message)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, message);
            }
        }

        /// <summary>
        /// Calls a script method found by name, private or public; an exception is logged and play
        /// goes on.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string name)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                methods[key] = method = behaviour.GetType().GetMethod(name, flags, null, Type.EmptyTypes, null);
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError($"{e.GetType().Name}: {e.Message}");
        }
    }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => StandIn.Engine.FrameTime;
        public static float unscaledDeltaTime => StandIn.Engine.FrameTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        int resumeFrame;
        double resumeTime;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal bool Due => StandIn.Engine.frame >= resumeFrame && StandIn.Engine.time >= resumeTime - 1e-6;

        /// <summary>
        /// Runs the body up to its next yield; false once it has ended.
        /// </summary>
        internal bool Advance()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                StandIn.Engine.LogException(e);
                return false;
            }
            resumeFrame = StandIn.Engine.frame + 1;
            resumeTime = routine.Current is WaitForSeconds wait ? StandIn.Engine.time + wait.seconds : 0;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            int index = StandIn.Engine.sceneIndex;
            return new Scene { buildIndex = index, name = StandIn.Engine.scenes[index].name };
        }

        /// <summary>
        /// The scene is built at the end of the frame, after the current one is destroyed.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            StandIn.Engine.LoadAtEndOfFrame(sceneBuildIndex);
        }
    }
}
