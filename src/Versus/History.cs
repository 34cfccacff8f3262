/*
 * Simple containers for rank history. DayPoint pairs a match day with a rank point, and MatchPoint
 * holds one match's opponent, score, result and points. History collects both lists while loading.
 * OnLoadEnding records the date range and marks the history valid, and Cleanup returns it to the
 * empty, invalid state.
 */
using System.Collections.Generic;



namespace Versus
{
    public class DayPoint
    {
        public int matchDay;
        public int rankPoint;
    }

    public class MatchPoint
    {
        public int vsTeamID;
        public string vsTeamName;
        public int vsTeamNational;
        public int homeScore;
        public int awayScore;
        public int result;
        public int rankPoint;
        public int matchType;
    }

    public class History
    {
        public bool isVaildHistory { get; private set; }
        public int startDate { get; private set; }
        public int nowDate { get; private set; }
        public List<DayPoint> matchDayPoints { get; private set; }
        public List<MatchPoint> matchResultPoints { get; private set; }



        public History()
        {
            isVaildHistory = false;
            matchDayPoints = new List<DayPoint>();
            matchResultPoints = new List<MatchPoint>();
        }

        public void Cleanup()
        {
            isVaildHistory = false;
            startDate = 0;
            nowDate = 0;
            matchDayPoints.Clear();
            matchResultPoints.Clear();
        }

        /// <summary>
        /// Call this after all points are added. It is the only place that sets isVaildHistory to
        /// true.
        /// </summary>
        public void OnLoadEnding(int nStartDate, int nNowDate)
        {
            startDate = nStartDate;
            nowDate = nNowDate;
            isVaildHistory = true;
        }

        /// <summary>
        /// Points are appended in the order they arrive; no sorting or duplicate check is done.
        /// </summary>
        public void AddDayPoint(DayPoint dPoint)
        {
            matchDayPoints.Add(dPoint);
        }

            public void AddMatchPoint(MatchPoint mPoint)
        {
            matchResultPoints.Add(mPoint);
        }
    }
}
