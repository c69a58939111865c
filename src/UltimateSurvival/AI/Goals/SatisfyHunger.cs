/*
 * Goal of not being hungry; priority is range y while the brain's vitals report hunger, else range
 * x.
 */
using UnityEngine;

namespace UltimateSurvival.AI.Goals
{
  public class SatisfyHunger : Goal
  {
    public override void OnStart()
    {
      GoalState.Add("Is Hungry", false);
    }

    public override void RecalculatePriority(AIBrain brain)
    {
      if (brain.Settings.Vitals.IsHungry)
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
