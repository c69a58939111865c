/*
 * Re-renders the assigned reflection probe from script every 0.2 seconds, about five times a
 * second. The loop runs in a Start coroutine until the object is disabled or destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

namespace UltimateSurvival
{
    public class SceneReflection : MonoBehaviour
    {
        [SerializeField]
        private ReflectionProbe m_ReflectionProbe;

        private IEnumerator Start()
        {
            WaitForSeconds waitInterval = new WaitForSeconds(0.2f);

            while (true)
            {

                m_ReflectionProbe.refreshMode = ReflectionProbeRefreshMode.ViaScripting;
                m_ReflectionProbe.RenderProbe();

                yield return waitInterval;
            }
        }
    }
}
