/*
 * Keeps distant animals inactive. Every half second it measures each registered animal's distance
 * from the local player, deactivating those farther than 82 units and reactivating them once they
 * are closer than 75. The gap between the two limits stops an animal near one border from toggling
 * at each check. Animals join and leave the check through StartTracking and StopTracking. The
 * single instance is found or created on demand through I, and an extra copy removes itself in
 * Awake.
 */
namespace Velnotia {
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UltimateSurvival;
    using UnityLogger;

    public class AnimalEnabler : MonoBehaviour {
        private static ILog Log;

        static AnimalEnabler()
        {
            Log = LogManager.GetLogger("AnimalEnabler");
        }

        private readonly List<GameObject> _trackedAnimals = new List<GameObject>();        
        /// <summary>
        /// Between 75 and 82 an animal keeps its current state; one at 78 units stays active if
        /// active and inactive if inactive.
        /// </summary>
        private const float EnableDistance = 75;
        private const float DisableDistance = 82;

        private static AnimalEnabler _instance;

        public static AnimalEnabler I
        {
            get
            {
                // Unity's null check also treats a destroyed instance as missing, so a new one is
                // looked up or created.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<AnimalEnabler>();
                    if (_instance == null)
                    {
                        GameObject g = new GameObject();
                        g.name = "AnimalEnabler";
                        _instance = g.AddComponent<AnimalEnabler>();
                    }
                }

                return _instance;
            }
        }

        void Awake()
        {
            if ((_instance != null) && (_instance != this))
            {
                // Only the component is destroyed, not its GameObject, and returning here keeps
                // the copy from starting a second check loop.
                Destroy(this);
                Log.ErrF("Copy destroyed, object {0}", name);
                return;
            }
            // The loop belongs to this component, so it stops if the component is destroyed or its
            // GameObject is deactivated.
            StartCoroutine(CheckRoutine());
        }
        
        private IEnumerator CheckRoutine()
        {
            // One WaitForSeconds object is reused for every wait instead of a new one each loop.
            var pause = new WaitForSeconds(0.5f);
            while (true)
            {
                yield return pause;
                CheckAnimals();
            }
        }

        private void CheckAnimals()
        {
            // GameController.LocalPlayer must be set by the first check, which comes half a second
            // after Awake.
            var playerPosition = GameController.LocalPlayer.transform;
            foreach (var animal in _trackedAnimals)
            {
                var distance = Vector3.Distance(animal.transform.position, playerPosition.position);
                if (distance > DisableDistance && animal.activeSelf)
                {
                    animal.SetActive(false);
                }
                else if (distance < EnableDistance && (!animal.activeSelf))
                {
                    animal.SetActive(true);
                }
            }
        }

        public void StartTracking(GameObject g)
        {
            // There is no duplicate check: an object added twice is checked twice, and Remove
            // takes out one entry only.
            _trackedAnimals.Add(g);
        }

        public void StopTracking(GameObject g)
        {
            _trackedAnimals.Remove(g);
        }
    }
}
