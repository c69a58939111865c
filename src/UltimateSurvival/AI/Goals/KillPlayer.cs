/*
 * Goal of a dead player; the OnStart priority of 10 lasts until RecalculatePriority picks range y
 * for a visible target, else x.
 */
using UnityEngine;

namespace UltimateSurvival.AI.Goals
{
  public class KillPlayer : Goal
  {
    public override void OnStart()
    {
      m_Priority = 10f;
      GoalState.Add("Is Player Dead", true);
    }

    public override void RecalculatePriority(AIBrain brain)
    {
      if (brain.Settings.Detection.HasVisibleTarget())
      {
        m_Priority = m_PriorityRange.y;
      }
      else
      {
        m_Priority = m_PriorityRange.x;
      }
    }
  }
}
