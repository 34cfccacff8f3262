/*
 * Presents the attacking team's lineup when the match enters AttackLineupInfo: the team banner,
 * each batter's item, the pitcher, and a front card that steps through the batters. Apply fills
 * the items and restarts the stepping. NextSelect then highlights one batter per second through
 * Unity's Invoke and shows that batter on the front card, until it runs past the last item. After
 * NextSelect runs, selectedIDx points one past the highlighted item, which is why the clear and
 * the highlight step both use selectedIDx - 1.
 */
using UnityEngine;
using Unit;

#region MatchOffenceLineupUI
public class MatchOffenceLineupUI : UIBase, Match.IGameStateUI
{
    // UI COMPONENTS
    [SerializeField] private MatchStartLineupItem[] item_lineupPlayers;
    [SerializeField] private MatchStartLineupItem item_Pitcher;
    [SerializeField] private GameObject object_CardRoot;
    [SerializeField] private GameObject object_CardPrefab;
    [SerializeField] private TeamInfoUI unit_teamInfo;
    [SerializeField] private StringUIs unit_StringUIs;

    // CACHE DATA
    private FrontCardItem frontCard { get; set; }
    /// <summary>
    /// This is reset to 0 at each Apply, so every cycle starts from the first batter.
    /// </summary>
    private int selectedIDx { get; set; }

    // INTERFACE
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    /// <summary>
    /// Read on each access, so the team shown is whichever side is attacking when Apply runs.
    /// </summary>
    private Match.Team team { get { return gameMgr.attackTeam; } }

    public override void Init()
    {
        base.Init();

        if (object_CardPrefab != null)
        {
            // Without a card prefab, frontCard stays null and NextSelect only moves the highlight.
            frontCard = UIUtil.GetPrefab<FrontCardItem>(object_CardRoot, object_CardPrefab, false);
        }
        SetStaticStrings();
    }

    public void Apply()
    {
        // 팀 정보
        if (unit_teamInfo != null)
        {
            unit_teamInfo.Apply(team.teamInfo);
            unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
        }

        // 타자들
        if (item_lineupPlayers != null && 0 < item_lineupPlayers.Length)
        {
            // Batters are matched to items by index. Null batters and batters whose position is
            // Max are skipped, so their items keep what they showed before.
            for (int i = 0; i < team.batters.Length; i++)
            {
                var batter = team.batters[i];
                if (batter == null)
                    continue;

                // invalid
                if (batter.playerBase.batterPosition == PlayerPosition.Max)
                    continue;

                if (item_lineupPlayers[i] != null)
                {
                    item_lineupPlayers[i].Apply(team.teamInfo.teamID, batter, batter.sBatterRec, true);
                }
            }
        }

        // 투수
        if (item_Pitcher != null)
        {
            item_Pitcher.Apply(team.teamInfo.teamID, team.pitcher, team.pitcher.sPitcherRec, false);
        }

        // Clears the highlight left by the previous cycle. For example, with 9 items the last call
        // leaves selectedIDx at 9, so item 8 stays selected until this line.
        if (item_lineupPlayers != null && 0 < selectedIDx && selectedIDx <= item_lineupPlayers.Length && item_lineupPlayers[selectedIDx - 1] != null)
            item_lineupPlayers[selectedIDx - 1].SetSelected(false);
        selectedIDx = 0;

        NextSelect();
    }

    #region INTERNAL
    void SetStaticStrings()
    {
        Unit.StringUIs.SetLabel(unit_StringUIs, 0, 910002); // 라인업
    }

    void NextSelect()
    {
        // Cancelling first keeps a single pending call even when Apply restarts the cycle before
        // the last one fired.
        CancelInvoke("NextSelect");
        if (item_lineupPlayers == null)
            return;

        // Ends the chain once every item has been highlighted, leaving the last item selected.
        if (item_lineupPlayers.Length <= selectedIDx)
            return;

        if (0 < selectedIDx && item_lineupPlayers[selectedIDx - 1] != null)
            item_lineupPlayers[selectedIDx - 1].SetSelected(false);

        item_lineupPlayers[selectedIDx].SetSelected(true);

        if (frontCard != null && item_lineupPlayers[selectedIDx].player != null)
        {
            frontCard.Apply(item_lineupPlayers[selectedIDx].player);
            frontCard.SetConditionActive(true);
        }

        // 다음선수 선택
        selectedIDx++;

        Invoke("NextSelect", 1.0f);
    }
    #endregion
    
    #region Match.IGameStateUI
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive == false)
            return;
        Apply();
    }
    public void OnUpdate(Match.StateType state) { }
    public void OnExit(Match.StateType state) { }

    public void SetActive(Match.StateType state)
    {
        var active = false;
        switch(state)
        {
            case Match.StateType.AttackLineupInfo:
                active = true;
                break;
        }

        SetActive(active);
    }
    #endregion
}
#endregion
