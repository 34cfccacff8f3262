/*
 * Holds the active weekly goals, created with room for the expected goal count. Goals are added by
 * ID only when their data is found, and are removed by matching the goal data's uID.
 */
using System.Collections.Generic;



namespace Versus
{
    public class GoalManager
    {
        public List<GoalInfo> goals { get; private set; }
        /// <summary>
        /// True as soon as at least one goal has been added.
        /// </summary>
        public bool isValid { get { return 0 < this.goals.Count; } }




        public GoalManager(int count)
        {
            goals = new List<GoalInfo>(count);
        }



        public void Add(int uID)
        {
            var goalData = Utility.GetWeeklyGoalData(uID);
            if (goalData != null)
            {
                goals.Add(new GoalInfo(goalData));
            }
        }

        public void Remove(int uID)
        {
            // Only the first goal with a matching uID is removed. The break also stops the loop
            // before the changed list is enumerated again, which would throw.
            foreach(var goal in goals)
            {
                if(goal.goalData.uID == uID)
                {
                    goals.Remove(goal);
                    break;
                }
            }
        }

        public void Cleanup()
        {
            goals.Clear();
        }
    }
}
