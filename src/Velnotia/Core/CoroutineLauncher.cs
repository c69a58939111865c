/*
 * Starts coroutines on one persistent MonoBehaviour. The static Start, Stop and StopAll methods go
 * through Instance. EnqueueToMainThread lets code on other threads hand over routines, and Update
 * starts them later on the main thread. The queue is static and shared by every instance, and both
 * sides guard it by locking the queue object itself.
 */
using System.Collections;
using System.Collections.Generic;
using Velnotia.Core.Utils;
using UnityEngine;
using UltimateSurvival;
using UnityLogger;

namespace Velnotia.Core
{
    public class CoroutineLauncher : MonoSingleton<CoroutineLauncher>
    {
        private static readonly Queue<IEnumerator> _executionQueue = new Queue<IEnumerator>();

        private static ILog Log = LogManager.GetLogger("CoroutineLauncher");
        

        private void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
            }

             
            Core.Utils.CoreUtils.DontDestroyOnLoad(gameObject);
        }


        private void Update()
        {
            // Empties the whole queue in one frame. The lock is held across the Count check and
            // each Dequeue, so an enqueue from another thread cannot slip in between them.
            lock (_executionQueue)
            {
                while (_executionQueue.Count > 0)
                {
                    StartCoroutine(_executionQueue.Dequeue());
                }
            }
        }

        public void EnqueueToMainThread(IEnumerator action)
        {
            lock (_executionQueue)
            {
                _executionQueue.Enqueue(action);
            }
        }
        
        public static void Start(IEnumerator routine)
        {
            Instance.StartCoroutine(routine);
        }

        public static void Stop(IEnumerator routine)
        {
            Instance.StopCoroutine(routine);
        }

        public static void StopAll()
        {
            Instance.StopAllCoroutines();
        }
    }
}
