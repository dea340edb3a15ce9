// Stand-in for Unity's player loop: the host (example/ or a test) loads a scene, then runs game time
// in fixed 10 ms frames. Coroutines and UniTask delays resume here, on the host's thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        private const long FrameMilliseconds = 10;

        private sealed class Entry
        {
            public long due;
            public long order;
            public Action resume;
            public Coroutine coroutine;
        }

        private static readonly List<Entry> Pending = new List<Entry>();
        private static long _now;
        private static long _order;

        /// <summary>
        /// Drops whatever the previous scene left running, then sends Awake to the components of the
        /// scene's active objects, as Unity does when it loads a scene.
        /// </summary>
        public static void LoadScene(GameObject root)
        {
            Pending.Clear();
            foreach (var behaviour in root.GetComponentsInChildren<MonoBehaviour>(false))
                behaviour.GetType()
                    .GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, null);
        }

        /// <summary>Runs that much game time, resuming what is due in each frame in the order it fell due.</summary>
        public static void Run(float seconds)
        {
            for (var frames = (long)Math.Round(seconds * 1000 / FrameMilliseconds); frames > 0; frames--)
            {
                _now += FrameMilliseconds;
                var due = Pending.Where(entry => entry.due <= _now).OrderBy(entry => entry.due).ThenBy(entry => entry.order).ToList();
                Pending.RemoveAll(due.Contains);
                foreach (var entry in due)
                    entry.resume();
            }
        }

        internal static void Schedule(double seconds, Action resume, Coroutine coroutine = null) =>
            Pending.Add(new Entry { due = _now + (long)Math.Round(seconds * 1000), order = _order++, resume = resume, coroutine = coroutine });

        /// <summary>A coroutine ends when its GameObject is no longer active in hierarchy.</summary>
        internal static void StopInactiveCoroutines()
        {
            foreach (var entry in Pending.Where(entry => entry.coroutine != null && !entry.coroutine.owner.gameObject.activeInHierarchy))
                entry.coroutine.stopped = true;
        }
    }
}
