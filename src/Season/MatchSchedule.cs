/*
 * Keeps a season's match list and answers queries on it: lookup by index or by round and teams,
 * completion checks, gathering one round and finding the user's match in a round. The list is null
 * until Reset runs, directly or through a positive constructor count, and Clear sets it back to
 * null, so Add and every query need Reset first. Add also tracks the highest round number seen.
 */
using System.Collections.Generic;

namespace Season {
public class MatchSchedule
{
    public MatchSchedule(int totalMatchCount = 0)
    {
        if (0 < totalMatchCount)
        {
            Reset(totalMatchCount);
        }
    }

    public List<MatchInfo> matchInfos { get; private set; }
    public int matchCount { get { return matchInfos.Count; } }

    public int maxRoundNo { get; private set; }


    public void Reset(int totalMatchCount)
    {
        matchInfos = new List<MatchInfo>(totalMatchCount);
    }

    public void Clear()
    {
        if (matchInfos != null)
        {
            matchInfos.Clear();
            matchInfos = null;
        }
    }

    public void Add(MatchInfo matchInfo)
    {
        // maxRoundNo starts at 0, so rounds numbered 0 or less never raise it.
        if (maxRoundNo < matchInfo.roundNumber)
        {
            maxRoundNo = matchInfo.roundNumber;
        }

        matchInfos.Add(matchInfo);
    }

    public void Sort()
    {
        matchInfos.Sort(MatchInfo.Compare);
    }

    public MatchInfo At(int index)
    {
        if (0 <= index && index < matchInfos.Count)
        {
            return matchInfos[index];
        }

        return null;
    }

    public MatchInfo Find(int round, int awayID, int homeID)
    {
        foreach (var x in matchInfos)
        {
            if (x.roundNumber == round && x.awayTeamID == awayID && x.homeTeamID == homeID)
                return x;
        }

        return null;
    }

    public bool IsValid(int round, bool isResult = false)
    {
        foreach (var x in matchInfos)
        {
            // With isResult every match must be ended; otherwise only earlier rounds count, so
            // round 3 checks rounds 1 and 2. An empty list gives true.
            if (isResult || x.roundNumber < round)
            {
                if (x.isMatchEnd == false)
                    return false;
            }
        }

        return true;
    }

    public bool AdjustMatchNo()
    {
        var count = 0;
        foreach (var x in matchInfos)
        {
            // User matches get 1, 2, 3 in list order and all others 0, so user, other, user yields
            // 1, 0, 2.
            x.ResetMatchNo(x.isUserMatch ? ++count : 0);
        }

        return (0 < count);
    }

    /// <summary>
    /// Appends without clearing roundMatches, so the result also counts entries the caller already
    /// had.
    /// </summary>
    public bool GatherRoundMatches(int round, ref List<MatchInfo> roundMatches)
    {
        foreach (var x in matchInfos)
        {
            if (x.roundNumber == round)
            {
                roundMatches.Add(x);
            }
        }

        return (0 < roundMatches.Count);
    }

    public bool GetRoundUserMatch(int round, out MatchInfo match)
    {
        foreach (var x in matchInfos)
        {
            if (x.isUserMatch && x.roundNumber == round)
            {
                match = x;
                return true;
            }
        }

        match = null;
        return false;
    }
}
}
