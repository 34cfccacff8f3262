/*
 * Builds a scroll list of record-award winners for one side and reuses row objects from a pool.
 * Init must run before Apply, because Apply clears and fills the grid through the pool that Init
 * creates. Apply keeps the awards whose type lies in the side's range and orders them by award
 * type, then by ranking. It then fills one pooled row for each award and repositions the grid and
 * the scroll view.
 */
using UnityEngine;
using System.Collections.Generic;
using Season;

/// <summary>
/// Scroll list of the season's record awards, batters' or pitchers', one row a winner by award and
/// ranking; the user's players carry a mark.
/// </summary>
public class SeasonAwardRankScrollViewUI : UIBase
{
    [SerializeField] private UIScrollView uiScrollView;
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private GameObject prefab_Row;

    private GameObjectPool goPool;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        // The null check means a repeated Init does not make a second pool.
        if (null == goPool)
            goPool = GameObjectPool.MakeComponent(gameObject, prefab_Row);
    }

    public void Apply(bool isPitcher)
    {
        // Clears the rows left by any earlier Apply through the pool, so a new call does not add
        // to the old list.
        goPool.Remove(uiGrid.gameObject);

        // The range relies on the enum order. Every type whose value lies between Pitcher_Win and
        // Pitcher_Hold, or between Batter_AVG and Batter_SLG, is kept, because the filter compares
        // enum values.
        PlayerAwardType first = isPitcher ? PlayerAwardType.Pitcher_Win : PlayerAwardType.Batter_AVG;
        PlayerAwardType last = isPitcher ? PlayerAwardType.Pitcher_Hold : PlayerAwardType.Batter_SLG;

        List<PlayerAwardInfo> awards;
        seasonMgr.playerAwardMgr.GatherAwardPlayers(out awards);
        List<PlayerAwardInfo> rows = awards.FindAll(x => first <= x.type && x.type <= last && x.isValid);
        // Type comes first and ranking second, so two winners of the same award show in ranking
        // order: rankings 2 and 1 of one award appear as 1, then 2.
        rows.Sort((a, b) => (a.type != b.type) ? a.type.CompareTo(b.type) : a.ranking.CompareTo(b.ranking));

        foreach (PlayerAwardInfo info in rows)
        {
            GameObject go = goPool.AddChild(uiGrid.gameObject);
            PlayerBase player = Season.Utility.GetPlayerBase(info.record);
            UIUtil.SetLabel(go, "Label_Rank", info.ranking.ToString());
            // A record that resolves to no player shows a dash instead of a name.
            UIUtil.SetLabel(go, "Label_Name", (null == player) ? "-" : player.name);
            UIUtil.SetActive(go.transform.Find("MyTeamMark"), seasonMgr.IsUserTeam(info.teamID));
        }

        uiGrid.Reposition();
        uiScrollView.ResetPosition();
    }
}
