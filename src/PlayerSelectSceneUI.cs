/*
 * Shows generated pitcher and batter cards in two views, one at a time, and records the card the
 * user taps as the manager's pitcher or batter pick. Apply fills both card groups and opens the
 * pitcher view. Next moves from the pitcher view to the batter view, and from the batter view it
 * calls onnext. Back reverses that order and calls onback from the pitcher view. Every switch of
 * view reselects the stored pick for that view, which refreshes the highlighted card, the player
 * panels and the stat rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectSceneUI : UIBase
{
    /// <summary>
    /// Which of the two card groups is showing. It also decides which manager field a tap writes to
    /// and which stat rows are filled.
    /// </summary>
    enum State
    {
        Pitcher,
        Batter,
    }

    #region 유니티 연결 변수
    [SerializeField]
    Unit.StringUIs stringUIs;

    [SerializeField]
    GameObject goPitcherGroup;
    [SerializeField]
    GameObject goBatterGroup;

    [SerializeField]
    TeamManagePreviewCardItem[] pitcherCardList = null;
    [SerializeField]
    TeamManagePreviewCardItem[] batterCardList = null;

    [SerializeField]
    Unit.PlayerBaseUI uiPlayerBase;
    [SerializeField]
    Unit.PlayerStatUI uiPlayerStat;
    [SerializeField]
    PlayerBuffStatUI uiPlayerbuff;

    [SerializeField]
    GameObject explain;
    #endregion

    State state;
    PlayerBase SelectPlayer;

    public System.Action onback;
    public System.Action onnext;

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(stringUIs, 0, 920013);
        Unit.StringUIs.SetLabel(stringUIs, 1, 920026);          // next
        Unit.StringUIs.SetLabel(stringUIs, 2, 920029);
        Unit.StringUIs.SetLabel(stringUIs, 3, 920027);
        Unit.StringUIs.SetLabel(stringUIs, 4, 920028);

        SetStaticUI();

        // Every pitcher and batter card shares one tap handler. That handler tells them apart only
        // by the view currently showing.
        foreach (TeamManagePreviewCardItem pitcherCard in pitcherCardList)
        {
            pitcherCard.onClickPreviewCard = OnClickPlayerCard;
        }

        foreach (TeamManagePreviewCardItem batterCard in batterCardList)
        {
            batterCard.onClickPreviewCard = OnClickPlayerCard;
        }

    }

    public override bool Shuts()
    {
        // Routes the close request through OnBack. From the batter view it first steps back to the
        // pitcher view and does not leave the step.
        OnBack();
        return true;
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_Bench", 700021);
    }

    public void Apply(List<PlayerBase> BatterList, List<PlayerBase> PitcherList)
    {
        SetLineupPlayerData(BatterList, PitcherList);
        // Always starts at the pitcher view, whatever was showing before.
        SetState(State.Pitcher);
    }

    public void OnNext()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (state == State.Pitcher)
        {
            if (TeamCreateManager.Inst.PitcherPlayer == -1)
            {
                MessageUI.Active(920022);
                return;
            }
            // This is only a prompt. There is no return, so the view still moves on to the batters
            // when no batter is picked yet.
            if (TeamCreateManager.Inst.BatterPlayer == -1)
            {
                MessageUI.Active(920024);
            }
            SetState(State.Batter);
        }
        else
        {
            if (TeamCreateManager.Inst.BatterPlayer == -1)
            {
                MessageUI.Active(920024);
                return;
            }

            // onnext must be set before this runs; PlayerSelectScene assigns it in its Enter.
            onnext();
        }
    }

    public void OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (state == State.Batter)
        {
            SetState(State.Pitcher);
        }
        else
        {
            onback();
        }
    }

    void SetState(State _state)
    {
        state = _state;

        goPitcherGroup.SetActive(state == State.Pitcher);
        goBatterGroup.SetActive(state == State.Batter);

        // Replays a tap on the stored pick, so returning to a view highlights the earlier choice.
        // With no pick stored (-1), SetPlayerInfo hides the player panel and shows the explanation
        // object instead.
        if (state == State.Batter)
            OnClickPlayerCard(TeamCreateManager.Inst.BatterPlayer);

        if (state == State.Pitcher)
            OnClickPlayerCard(TeamCreateManager.Inst.PitcherPlayer);

        // Explain
        if (state == State.Pitcher)
        {
            Unit.StringUIs.SetLabel(stringUIs, 5, 920022);
            Unit.StringUIs.SetLabel(stringUIs, 6, 920023);
        }
        else
        {
            Unit.StringUIs.SetLabel(stringUIs, 5, 920024);
            Unit.StringUIs.SetLabel(stringUIs, 6, 920025);
        }
    }

    void SetPlayerInfo()
    {
        // Shows either the player panel or the explanation object, never both, depending on
        // whether the current view has a pick.
        if (state == State.Pitcher)
        {
            uiPlayerBase.SetActive(TeamCreateManager.Inst.PitcherPlayer != -1);
            explain.SetActive(TeamCreateManager.Inst.PitcherPlayer == -1);
        }
        else
        {
            uiPlayerBase.SetActive(TeamCreateManager.Inst.BatterPlayer != -1);
            explain.SetActive(TeamCreateManager.Inst.BatterPlayer == -1);
        }
    }

    void SetLineupPlayerData(List<PlayerBase> batterList, List<PlayerBase> pitcherList)
    {
        // 투수 Set.
        if (pitcherList != null)
        {
            // Assumes pitcherList holds at least as many entries as there are pitcher cards; card
            // i shows entry i.
            for (int i = 0; i < pitcherCardList.Length; i++)
            {
                pitcherCardList[i].Apply(pitcherList[i]);
            }
        }

        // 타자 Set.(기본 타자라인이 완성되었다고 가정.)
        if (batterList != null)
        {
            TeamGroupData group = TeamGroupTBL.GetData(TeamCreateManager.Inst.teamNo);

            // 라인업 포지션만큼 리스트 아이템 생성후 위치 잡아주기.
            batterCardList[0].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.LF));         // 좌익수
            batterCardList[1].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.CF));         // 중견수
            batterCardList[2].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.RF));         // 우익수

            batterCardList[3].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.TB));         // 1루수
            batterCardList[4].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.SS));         // 유격수
            batterCardList[5].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.SB));         // 2루수
            batterCardList[6].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.FB));         // 3루수

            batterCardList[8].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.C));          // 포수

            // Bench cards 9 to 13 match on position Max and on a batterIndex equal to the card
            // number. For example, card 11 takes the batter with position Max and batterIndex 11.
            // A card with no match is applied null.
            batterCardList[9].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 9));     // 우투
            batterCardList[10].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 10));   // 우타
            batterCardList[11].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 11));   // 우타
            batterCardList[12].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 12));   // 좌타
            batterCardList[13].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 13));   // 좌타


            // The designated hitter goes to card 7 when teamLeague is 1 and to card 14 otherwise.
            // The unused one of the two cards is hidden.
            if (group.teamLeague == 1)
            {
                batterCardList[7].gameObject.SetActive(true);
                batterCardList[7].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.DH));         // 지명타자
                batterCardList[14].gameObject.SetActive(false);
            }
            else
            {
                batterCardList[7].gameObject.SetActive(false);
                batterCardList[14].gameObject.SetActive(true);
                batterCardList[14].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.DH));         // 지명타자
            }
        }
    }

    public void OnClickPlayerCard(int nPlayerID)
    {
        // 모든 카드의 상태를 변경해준다.
        foreach (TeamManagePreviewCardItem pitcherCard in pitcherCardList)
        {
            // Every card whose uniqueID equals nPlayerID is highlighted, and all the others are
            // cleared.
            pitcherCard.SetSelected(pitcherCard.uniqueID == nPlayerID, Card.SelectType.Dest);
        }

        foreach (TeamManagePreviewCardItem batterCard in batterCardList)
        {
            // Batter cards whose GetCardUI is null are skipped and keep their previous selection
            // state.
            if (batterCard.GetCardUI() != null)
                batterCard.SetSelected(batterCard.uniqueID == nPlayerID, Card.SelectType.Dest);
        }

        // 선수 정보 획득.
        SelectPlayer = TeamCreateManager.Inst.FindPlayerCard(nPlayerID);

        // When no player is found for the ID, neither the player panel nor the manager's pick
        // changes. The stat rows and panel visibility below are still refreshed.
        if (SelectPlayer != null)
        {
            // 선수 정보를 변경한다.
            uiPlayerBase.Apply(SelectPlayer);

            // The current view, not the group the card belongs to, decides which pick is written.
            if (state == State.Batter)
                TeamCreateManager.Inst.BatterPlayer = nPlayerID;
            else
                TeamCreateManager.Inst.PitcherPlayer = nPlayerID;
        }

        SetBaseStat();
        SetPlayerInfo();
    }

    void SetBaseStat()
    {
        // Fills seven stat rows, idx 0 to 6: pitching stats in the pitcher view and batting stats
        // in the batter view.
        for (int i = 0; i < 2; ++i)
        {
            int idx = 0;
            if (state == State.Pitcher)
            {
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Control);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Movement);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Power);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Speed);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Stamina);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Spirits);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Recovery);
            }
            else
            {
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_LContact);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_RContact);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Power);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Eye);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Speed);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Defense);
                uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Throw);
            }
        }

        if (SelectPlayer != null)
        {
            // Overwrites the selected player's enchant with the first enchant table row's
            // basicEnchant. It then builds a throwaway PlayerBase for the same playerID at that
            // row's coreEnchant and passes its enchantStatus to the buff panel along with the
            // selected player.
            SelectPlayer.playerEnchant = TeamCreatePlayerEnchantTBL.GetDataList()[0].basicEnchant;

            PlayerBase temp = new PlayerBase(0, SelectPlayer.playerID);
            temp.playerEnchant = TeamCreatePlayerEnchantTBL.GetDataList()[0].coreEnchant;
            uiPlayerbuff.SetAddStat(SelectPlayer, temp.enchantStatus);
        }
        else
        {
            // With nothing selected, the buff panel gets null for both arguments, and
            // uiPlayerStat.Apply below also receives null.
            uiPlayerbuff.SetAddStat(SelectPlayer, null);
        }
        uiPlayerStat.Apply(SelectPlayer);
    }

    /// <summary>
    /// Scans the list in order and returns the first non-null player at posType. A negative
    /// nSubIndex ignores batterIndex; otherwise batterIndex must also equal it. Returns null when
    /// nothing matches, including for an empty list.
    /// </summary>
    PlayerBase GetBatterInfoByPosition(List<PlayerBase> list, PlayerPosition posType, int nSubIndex = -1)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            PlayerBase player = list[i];
            if (player != null && player.batterPosition == posType)
            {
                if (nSubIndex < 0)
                    return player;
                else
                {
                    if (player.batterIndex == nSubIndex)
                        return player;
                }
            }
        }
        return null;
    }
}
