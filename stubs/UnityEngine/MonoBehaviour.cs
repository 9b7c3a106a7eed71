// Stand-in for the Unity engine (see README.md): scripts and their coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the named coroutine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine routine = new Coroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, null).Invoke(this, null));
            coroutines.Add(routine);
            routine.Step();
            if (routine.done)
                coroutines.Remove(routine);
            return routine;
        }

        public void StopAllCoroutines()
        {
            coroutines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        internal float resumeAt;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Step()
        {
            done = !routine.MoveNext();
            // Only WaitForSeconds delays here; any other yielded value, even a Coroutine, resumes
            // at once, unlike Unity, which waits for a yielded Coroutine to finish.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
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
}
