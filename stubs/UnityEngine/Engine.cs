// Stand-in for the Unity engine (see README.md): the scene and the frame loop that the player drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Every object of the loaded scene, in the order it was made.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static Action<int> BuildScene;
        /// <summary>The exceptions that scripts threw and the engine logged.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static int sceneIndex { get; private set; }
        public static bool quitRequested { get; internal set; }
        internal static int? sceneToLoad;

        /// <summary>Starts the game: buildScene makes the objects of the scene of an index, and scene 0 is loaded.</summary>
        public static void Start(Action<int> buildScene)
        {
            BuildScene = buildScene;
            quitRequested = false;
            Exceptions.Clear();
            LoadScene(0);
        }

        static void LoadScene(int index)
        {
            Objects.Clear();
            sceneToLoad = null;
            sceneIndex = index;
            BuildScene(index);
            Wake();
        }

        /// <summary>One frame: Awake and Start for scripts that have not had them, Update, coroutines, OnGUI, then a scene change.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step;
            Time.time += step;
            Wake();
            foreach (MonoBehaviour script in ActiveScripts().Where(s => s.started))
                Call(script, "Update");
            foreach (MonoBehaviour script in ActiveScripts())
            {
                foreach (Coroutine routine in script.coroutines.Where(r => r.resumeAt <= Time.time + 0.0001f).ToList())
                {
                    if (script.coroutines.Contains(routine))
                        Run(delegate { routine.Step(); });
                    if (routine.done)
                        script.coroutines.Remove(routine);
                }
            }
            GUI.drawn.Clear();
            foreach (MonoBehaviour script in ActiveScripts().Where(s => s.started))
                Call(script, "OnGUI");
            GUI.clicked = null;
            if (sceneToLoad.HasValue)
                LoadScene(sceneToLoad.Value);
        }

        /// <summary>Runs an action as the engine runs a script: an exception is logged, and the frame goes on.</summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException)
                    e = e.InnerException;
                Exceptions.Add(e);
                Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, object parameter)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name == name && (p.Length == 0 || p.Length == 1 && p[0].ParameterType.IsInstanceOfType(parameter)))
                        return m;
                }
            }
            return null;
        }

        static void Wake()
        {
            foreach (MonoBehaviour script in ActiveScripts().Where(s => !s.awoken))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (MonoBehaviour script in ActiveScripts().Where(s => s.awoken && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        /// <summary>The scripts of the scene, each yielded only while its object is active.</summary>
        static IEnumerable<MonoBehaviour> ActiveScripts()
        {
            foreach (GameObject g in Objects.ToList())
            {
                foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.activeInHierarchy)
                        yield return script;
                }
            }
        }

        static void Call(MonoBehaviour script, string name)
        {
            MethodInfo method = FindMethod(script.GetType(), name, null);
            if (method != null && method.GetParameters().Length == 0)
                Run(delegate { method.Invoke(script, null); });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}
