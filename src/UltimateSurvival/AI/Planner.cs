/*
 * Chooses the highest-priority goal that a chain of actions can reach and returns that chain as a
 * queue. Plan sorts the goals, then for each one calls FindActionThatMatchesState to gather the
 * action meeting the goal and, recursively, the actions meeting that action's preconditions. The
 * first goal whose head action can activate is selected.
 */
using System.Collections.Generic;
using UltimateSurvival.AI.Actions;
using UltimateSurvival.AI.Goals;

namespace UltimateSurvival.AI
{
    public class Planner
    {
        public bool Plan(List<Goal> availableGoals, List<Action> availableActions, AIBrain brain,out Queue<Action> plan, out Goal selected)
        {
            bool bPlanSucceed = false;

            plan = new Queue<Action>();
            selected = null;

            List<Action> validActions = availableActions.CopyOther();
            List<Goal> orderedGoals = availableGoals.CopyOther();


            // FYI -- There's no checks if the goal state (for a particular action) can satisfy all the pre-conditions for another action it requires... This is an over-simplified planner.
            orderedGoals.Sort((Goal o1 , Goal o2) => 
            {
                // The comparison is inverted so higher Priority comes first: priorities 2 and 5
                // sort as 5, 2.
                if (o1.Priority < o2.Priority)
                    return  1;
                if (o1.Priority > o2.Priority)
                    return -1;

                return 0;

            });


            for (int i = 0; i < orderedGoals.Count; i++)
            {
                Goal goal = orderedGoals[i];

                List<Action> matchingActions = new List<Action>();
                // Matched actions are removed from validActions, so a later goal cannot reuse
                // actions claimed by an earlier goal that failed.
                FindActionThatMatchesState(goal.GoalState, validActions, matchingActions);

                if (matchingActions.Count > 0)
                {
                    bool canActivate = false;

                    plan.Clear();
                    // Actions were gathered goal-satisfier first, then the actions meeting its
                    // preconditions, so reversing them puts the deepest prerequisite at the head.
                    for (int j = matchingActions.Count - 1; j >= 0; j--)
                        plan.Enqueue(matchingActions[j]);

                    // Only the head action is tested.
                    canActivate = (plan.Peek().CanActivate(brain));

                    if (canActivate)
                    {
                        selected = goal;
                        bPlanSucceed = true;
                        break;
                    }
                }
            }

            return bPlanSucceed;
        }

        /// <summary>
        /// A bool true and a string "True" match, since both ToString to "True".
        /// </summary>
        private void FindActionThatMatchesState(StateData goalState, List<Action> actions, List<Action> related)
        {
            for (int i = 0; i < actions.Count; i++)
            {
                Action action = actions[i];
                StateData effects = action.Effects;
                StateData conditions = action.Preconditions;

                foreach (var goal in goalState.m_Dictionary)
                {
                    foreach (var effect in effects.m_Dictionary)
                    {
                        bool found    = effect.Key == goal.Key;
                        bool   match  = effect.Value.ToString() == goal.Value.ToString();

                        // Remove returns false once the action is gone, so its other matching
                        // effects neither re-add it nor recurse.
                        if (found && match && actions.Remove(action))
                        {
                            related.Add(action);
                            i = -1; // the list changed: scan it again from the start
                            
                            // This treats the action's preconditions as the next goal, drawing
                            // from the shrinking list.
                            FindActionThatMatchesState(conditions, actions, related);
                        }
                    }
                }
            }
        }
    }

}
