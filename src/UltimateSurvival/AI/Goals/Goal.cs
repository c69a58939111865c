using UnityEngine;

namespace UltimateSurvival.AI.Goals
{
  //A goal is a desire to achieve a certain WorldState
  //If we want to achieve this state, we need to do something!
  public class Goal : ScriptableObject
  {
    [SerializeField][ShowOnly]
    protected float m_Priority = 0;

    /// <summary>
    /// x is the idle priority, y the active one; subclasses pick between them each recalculation.
    /// </summary>
    [SerializeField]
    protected Vector2 m_PriorityRange = Vector2.zero;

    /// <summary>
    /// World state this goal wants reached.
    /// </summary>
    StateData m_GoalState = new StateData();

    public float Priority
    {
      get { return m_Priority; }
    }

    public StateData GoalState
    {
      get { return m_GoalState; }
    }

    public virtual void OnStart()
    {

    }

    public virtual void RecalculatePriority(AIBrain brain)
    {

    }
  }
}
