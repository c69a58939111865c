/*
 * Base for player components. It finds the PlayerEventHandler lazily, looking on this object, then
 * its parents, then anywhere in the scene, and caches the first match.
 */
using UnityEngine;

namespace UltimateSurvival
{    
    public class PlayerBehaviour : EntityBehaviour
    {
        private PlayerEventHandler m_Player;
        public PlayerEventHandler Player
        {
            get
            {
                if (!m_Player)
                    m_Player = GetComponent<PlayerEventHandler>();

                if (!m_Player)
                    m_Player = GetComponentInParent<PlayerEventHandler>();

                if (!m_Player)
                    m_Player = FindObjectOfType<PlayerEventHandler>();

                return m_Player;
            }
        }
    }
}
