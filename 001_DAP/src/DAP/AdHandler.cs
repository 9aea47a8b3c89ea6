/*
 * Lets code on any thread hand actions to Unity's main thread: executeOnMainThread enqueues into a
 * shared static queue, and Update drains it each frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace DAP
{
    public class AdHandler : MonoBehaviour
    {
        static readonly Queue<Action> executeOnMainThreadQueue = new Queue<Action>();

        public void executeOnMainThread(Action action)
        {
            lock (executeOnMainThreadQueue)
                executeOnMainThreadQueue.Enqueue(action);
        }

        void Update()
        {
            // Actions run while the lock is held, so other threads block on enqueue until the
            // whole drain finishes.
            lock (executeOnMainThreadQueue)
            while (executeOnMainThreadQueue.Count > 0)
            {
                executeOnMainThreadQueue.Dequeue().Invoke();
            }
        }


    }
}
