/*
 * A ScriptableObject asset that lists buildable pieces with their name, icon and craftable flag.
 * Lookups by name scan the serialized array in order.
 */
using System;
using UltimateSurvival.Building;
using UnityEngine;


namespace UltimateSurvival
{
    public class BuildableDatabase : ScriptableObject
    {
        [Serializable]
        public class BuildableDto
        {
            [SerializeField] private bool m_isCraftable;
            [SerializeField] private string m_name;
            [SerializeField] private Sprite m_icon;
            [SerializeField] private BuildingPiece m_buildableObject;

            public bool IsCraftable => m_isCraftable;

            public string Name => m_name;
            
            public Sprite Icon => m_icon;

            public BuildingPiece BuildableObject => m_buildableObject;
        }

        [SerializeField] private BuildableDto[] m_buildableDtos;
        
        public BuildableDto[] BuildableDtos => m_buildableDtos;

        /// <summary>
        /// Returns the prefab of the first entry whose name matches exactly, including case.
        /// Returns null when no entry matches. If names are duplicated, the earliest entry wins.
        /// </summary>
        public BuildingPiece GetGameObject(string name)
        {
            foreach (var buildableDto in m_buildableDtos)
            {
                if (buildableDto.Name == name)
                {
                    return buildableDto.BuildableObject;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Uses the same first-match scan as GetGameObject but returns the entry's icon, or null
        /// when no name matches.
        /// </summary>
        public Sprite GetIcon(string name)
        {
            foreach (var buildableDto in m_buildableDtos)
            {
                if (buildableDto.Name == name)
                {
                    return buildableDto.Icon;
                }
            }

            return null;
        }
    }
}
