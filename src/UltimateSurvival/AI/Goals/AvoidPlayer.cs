/*
 * The goal state is the player not being in sight; priority takes the range's top (y) while
 * detection has any target, else its bottom (x).
 */
using UnityEngine;

namespace UltimateSurvival.AI.Goals
{
  public class AvoidPlayer : Goal
  {
    public override void OnStart()
    {
      GoalState.Add("Player in sight", false);
    }

    public override void RecalculatePriority(AIBrain brain)
    {
      if (brain.Settings.Detection.HasTarget())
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
