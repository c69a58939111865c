// Stand-in for UltimateSurvival (survival framework): MonoSingleton<T>
using UnityEngine;

namespace UltimateSurvival
{
    /// <summary>
    /// Scene-wide single instance, found on first use (derived classes keep their own Awake).
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T m_Instance;

        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = FindObjectOfType<T>();
                return m_Instance;
            }
        }
    }
}
