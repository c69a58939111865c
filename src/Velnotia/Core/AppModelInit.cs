/*
 * Calls AppModel.Init once when this component wakes, then destroys its own game object.
 */
using System;
using System.Security.Policy;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Velnotia.Core
{
    public class AppModelInit : MonoBehaviour
    {
        private void Awake()
        {
            AppModel.Init();
            Destroy(gameObject);
        }
    }
}
