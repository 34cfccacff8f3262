/// <summary>
/// Per-mode rank and rate data. VersusRankRecordInfo stores several rank values in one array
/// indexed by eRankRecordType and remembers the user rank that each write replaced. VersusRateInfo
/// keeps current and previous rank records, win, loss and draw counts, and a season point that
/// shifts its old value into the previous point on every set. VersusDescInfo holds season and
/// ticket timing and marks itself initialized when the ticket count is set.
/// </summary>
public class VersusRankRecordInfo
{
    private int[] ranks;
    public VersusRankRecordInfo()
    {
        // One slot per record type, all starting at 0.
        ranks = new int[(int)Versus.eRankRecordType.Max];
    }

    public int userRank
    {
        get{ return GetRank(Versus.eRankRecordType.UserRank); }
        set{ SetRank(Versus.eRankRecordType.UserRank, value); }
    }
    public int successive
    {
        get { return GetRank(Versus.eRankRecordType.Successive); }
        set { SetRank(Versus.eRankRecordType.Successive, value); }
    }
    public int homerun
    {
        get { return GetRank(Versus.eRankRecordType.HomeRun); }
        set { SetRank(Versus.eRankRecordType.HomeRun, value); }
    }
    public int strikeOut
    {
        get { return GetRank(Versus.eRankRecordType.StrikeOut); }
        set { SetRank(Versus.eRankRecordType.StrikeOut, value); }
    }

    /// <summary>
    /// Set together with the user rank on every write, so it holds the user rank from before that
    /// write.
    /// </summary>
    public int prevRank { get; private set; }


    /// <summary>
    /// Out-of-range types are ignored and return false, but the property setters discard that
    /// result.
    /// </summary>
    private bool SetRank(Versus.eRankRecordType type, int rank)
    {
        if (ranks != null && (int)type < ranks.Length)
        {
            if(type == Versus.eRankRecordType.UserRank)
            {
                prevRank = ranks[(int)type];
            }

            ranks[(int)type] = rank;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Out-of-range types read as 0.
    /// </summary>
    private int GetRank(Versus.eRankRecordType type)
    {
        return ranks != null && (int)type < ranks.Length ? ranks[(int)type] : 0;
    }
}


public class VersusRateInfo
{
    #region VAR
    public VersusRankRecordInfo currRankRecord;
    public VersusRankRecordInfo prevRankRecord;

    public int nowRankAvg;
    public int nowRankERA;

    public int prevRankAvg;
    public int prevRankERA;

    public int nowMyTeamRank;
    public float nowMyTeamWinRate;

    public int nWinCount;
    public int nLoseCount;
    public int nDrawCount;
    public int nNowSuccessiveCount;
    public int nMaxSuccessiveCount;

    public int nBatterHomerunCount;
    public int nPitcherStrikeOutCount;

    /// <summary>
    /// Backing value for currSeasonCurrPoint. It is private so that every change goes through the
    /// setter, which shifts the old value.
    /// </summary>
    private int nNowRankPoint;
    #endregion




    public VersusRateInfo()
    {
        currRankRecord = new VersusRankRecordInfo();
        prevRankRecord = new VersusRankRecordInfo();
    }







    #region PROPERTY
    public int currSeasonCurrPoint
    {
        get { return nNowRankPoint; }
        // Each set moves the old value into currSeasonPrevPoint. For example, 1200 then 1250
        // leaves prev 1200 and curr 1250. Setting the same value twice makes prev equal curr.
        // Writing currSeasonPrevPoint directly afterwards overrides the shifted value.
        set
        {
            currSeasonPrevPoint = nNowRankPoint;
            nNowRankPoint = value;
        }
    }
    public int currSeasonPrevPoint { get; set; }


    public int currRankUser { get { return currRankRecord == null ? 0 : currRankRecord.userRank; } }
    public int currRankSuccessive{ get { return currRankRecord == null ? 0 : currRankRecord.successive; } }
    public int currRankHomerun { get { return currRankRecord == null ? 0 : currRankRecord.homerun; } }
    public int currRankStrikeOut { get { return currRankRecord == null ? 0 : currRankRecord.strikeOut; } }
    public int currRankPrev { get { return currRankRecord == null ? 0 : currRankRecord.prevRank; } }

    public int prevRankUser { get { return prevRankRecord == null ? 0 : prevRankRecord.userRank; } }
    public int prevRankSuccessive { get { return prevRankRecord == null ? 0 : prevRankRecord.successive; } }
    public int prevRankHomerun { get { return prevRankRecord == null ? 0 : prevRankRecord.homerun; } }
    public int prevRankStrikeOut { get { return prevRankRecord == null ? 0 : prevRankRecord.strikeOut; } }


    /// <summary>
    /// Draws are included here but left out of winRate.
    /// </summary>
    public int nMatchTotalCount { get { return nWinCount + nLoseCount + nDrawCount; } }
    public float winRate
    {
        get
        {
            var total = nWinCount + nLoseCount;
            // Draws are excluded. For example, 6 wins, 3 losses and 1 draw give 6/9 ≈ 0.667. With
            // no wins or losses the rate is 0 instead of a division by zero.
            return 0 < total ? (float)nWinCount / total : 0f;
        }
    }
    #endregion
}


public class VersusDescInfo
{
    #region VAR
    public byte dayCount;
    public int seasonNo;
    public ExpireTimer seasonExpireTime;
    public int ticketCount;
    public ExpireTimer ticketRefillTime;
    #endregion




    #region PROPERTY
    public bool isInitialize { get; private set; }
    #endregion


    #region METHOD
    /// <summary>
    /// Only this method sets isInitialize, so the flag stays false until the ticket info has been
    /// applied once.
    /// </summary>
    public void SetTicketCount(int count, int refillTime)
    {
        isInitialize = true;
        ticketCount = count;
        ticketRefillTime.Active(refillTime);
    }
    #endregion
}
