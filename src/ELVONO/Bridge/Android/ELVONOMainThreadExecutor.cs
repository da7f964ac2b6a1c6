using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace ELVONO.Bridge.Android
{
    /// <summary>
    /// Runs the Java side's callbacks on Unity's main thread: Queue may be called from any thread,
    /// and the executor object drains the queue once a frame.
    /// </summary>
    internal class ELVONOMainThreadExecutor : MonoBehaviour
    {
        private static readonly ConcurrentQueue<Action> s_queue = new ConcurrentQueue<Action>();
        private static ELVONOMainThreadExecutor s_instance;

        internal static void Queue(Action action)
        {
            s_queue.Enqueue(action);
        }

        /// <summary>
        /// Makes the executor object, kept across scenes, unless it is there; call on the main thread.
        /// </summary>
        internal static void Init()
        {
            if (s_instance == null)
            {
                var obj = new GameObject("[ELVONOMainThreadExecutor]");
                DontDestroyOnLoad(obj);
                s_instance = obj.AddComponent<ELVONOMainThreadExecutor>();
            }
        }

        private void Update()
        {
            Action action;
            while (s_queue.TryDequeue(out action))
            {
                action();
            }
        }
    }
}
