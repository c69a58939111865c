// Stand-in for UltimateSurvival (survival framework): the reorderable list wrappers and the inspector attributes Reorderable, Clamp, ShowOnly
using System;
using System.Collections;
using System.Collections.Generic;
using UltimateSurvival.Debugging;
using UnityEngine;

namespace UltimateSurvival
{
    /// <summary>Serializable list wrapper (the editor draws it as a reorderable list).</summary>
    [Serializable]
    public class ReorderableList<T> : IEnumerable<T>
    {
        [SerializeField] private List<T> m_List = new List<T>();

        public List<T> List { get { return m_List; } }
        public int Count { get { return m_List.Count; } }
        public T this[int index] { get { return m_List[index]; } }

        public IEnumerator<T> GetEnumerator() { return m_List.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [Serializable]
    public class ReorderableStringList : ReorderableList<string> { }

    [Serializable]
    public class ReorderableItemToAddList : ReorderableList<StartupItems.ItemToAdd> { }

    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableAttribute : Attribute { }

    /// <summary>Inspector range for a number field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ClampAttribute : Attribute
    {
        public readonly float Min;
        public readonly float Max;

        public ClampAttribute(float min, float max)
        {
            Min = min;
            Max = max;
        }
    }

    /// <summary>Shown read-only in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ShowOnlyAttribute : Attribute { }
}
