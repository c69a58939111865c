/*
 * Base component with lazy access to the EntityEventHandler. It searches this object first, then
 * its parents, and caches what it finds. Unity's null check also repeats the search once a cached
 * handler is destroyed.
 */
using UnityEngine;

namespace UltimateSurvival
{
    public class EntityBehaviour : MonoBehaviour
    {
        private EntityEventHandler m_Entity;
        public EntityEventHandler Entity
        {
            get
            {
                if (!m_Entity)
                    m_Entity = GetComponent<EntityEventHandler>();

                if (!m_Entity)
                    m_Entity = GetComponentInParent<EntityEventHandler>();

                return m_Entity;
            }
        }
    }
}
