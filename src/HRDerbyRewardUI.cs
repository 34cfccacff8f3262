/*
 * Shows the homerun-count reward ladder for the current season level, together with current and
 * best hit distances. Init sets static labels and fills the scroll view once from the season
 * reward table. On each PitchAndSteal entry, Refresh computes the accumulated homerun count and
 * marks items received or cancelled against it. It also shows the all-received mark from the last
 * item, updates the distance text and the rematch object, and sets isResetPos so the next
 * LateUpdate scrolls the list. In a draw round the count is the current homerunCount alone;
 * otherwise the player's earlier totalCount is added.
 */
using System;
using UnityEngine;

/** @brief  홈런 더비 모드 뷰어 ui
 */
public class HRDerbyRewardUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel           label_DistanceInfo;
    [SerializeField] private Unit.ScrollViewUI  uiScrollView;
    [SerializeField] private GameObject        gameObject_RewardComplete;      // 상품 수령 완료 마크
    [SerializeField] private GameObject        gameObject_Rematch;

    private bool isDrawRound
    {
        get { return hrDerby.info.isDrawRound; }
    }

    /// <summary>
    /// 스크롤뷰 위치를 리셋할지의 조건값.
    /// </summary>
    private bool    isResetPos { get; set; }

    #region 오버라이드

    public override void Init()
    {
        base.Init();
        SetStaticUI();
        // The list is built with a count of 0, so no item starts marked as reached; Refresh
        // updates received states later.
        AddRewardList(0);
    }

    /// <summary>
    /// 새로고침
    /// </summary>
    public void Refresh()
    {
        var pRound = dataMgr.hrDerby.GetPlayerRound();
        if (pRound != null)
        {
            var game = pRound.GetUserPlayer();
            if (game != null)
            {
                //현재 타격으로 획득한 홈런 수
                int stackedHrCurr = hrDerby.info.homerunCount;
                // For example, homerunCount 3 and totalCount 5 give 8 outside a draw round, but
                // only 3 in a draw round.
                if (isDrawRound == false)
                {
                    //이전에 획득한 홈런 수
                    stackedHrCurr += game.totalCount;
                }

                RefreshRewardList(stackedHrCurr);

                RefreshDistRecord(game.curDistance, game.maxDistance);
            }

            // The rematch object is shown only in a draw round, and is set even when no user
            // player is found.
            UIUtil.SetActive(gameObject_Rematch, isDrawRound);

            UIUtil.MarkAsChanged(this);
        }
    }

    public void LateUpdate()
    {
        if (isResetPos)
        {
            RepositionRewardList();

            isResetPos = false;
        }
    }

    #endregion

    #region 컨텐츠 로직

    /// <summary>
    /// 스테틱 텍스트 세팅
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(this.transform, "Label_RewardText", 910130);
        UIUtil.SetLabel(this.transform, "Label_DistanceDesc", 910094);

        UIUtil.SetLabel(this.transform, "Label_RewardCompletText", 910123);
        UIUtil.SetLabel(this.transform, "Label_RematchText", 910124);
    }

    /// <summary>
    /// 거리 기록 세팅
    /// </summary>
    void RefreshDistRecord(float currDist, float bestDist)
    {
        var curr = Manage.Utility.GetStringFormat(910109, (int)currDist);
        var best = Manage.Utility.GetStringFormat(910109, (int)bestDist);

        // Shows current then best in parentheses, each truncated to int; for example, 312.7 and
        // 405.2 give the formatted text for 312 followed by that for 405 in parentheses.
        UIUtil.SetLabel(label_DistanceInfo, string.Format("{0}({1})", curr, best));
    }

    /// <summary>
    /// 보상리스트
    /// </summary>
    /// <param name="accHrCount">hr count</param>
    void RefreshRewardList(int accHrCount)
    {
        if (uiScrollView == null)
        {
            return;
        }

        UpdateRewardList(accHrCount);

        // 전부 수령했는지 체크

        UIUtil.SetActive(gameObject_RewardComplete, false);

        if (hrDerby.info.isDrawRound == false)
        {
            if (uiScrollView.Count <= 0)
            {
                return;
            }

            // Only the last item in the list decides the mark.
            GameObject data = uiScrollView.list[uiScrollView.Count - 1];
            HRDerbyRewardItemUI rewardItemUI = data != null ? data.GetComponent<HRDerbyRewardItemUI>() : null;
            if (rewardItemUI != null)
            {
                UIUtil.SetActive(gameObject_RewardComplete, rewardItemUI.isRecv);
            }
        }
    }

    /// <summary>
    /// 보상 리스트 위치 조정.
    /// 시작 위치는 현재 획득한 hr의 위치
    /// </summary>
    void RepositionRewardList()
    {
        int count = 0;
        var round = dataMgr.hrDerby.GetPlayerRound();
        Match.HRDerbyPlayerEx player = null;

        if (round != null)
        {
            player = round.GetUserPlayer();
            if (player != null)
            {
                //현재 타격으로 획득한 홈런 수
                count = hrDerby.info.homerunCount;
                if (isDrawRound == false)
                {
                    //이전에 획득한 홈런 수
                    count += player.totalCount;
                }
            }
        }

        // True once any milestone is within the count; only then is the list scrolled to those
        // items instead of reset.
        bool isReached = false;
        // With a count of 0, no item is checked and the list is reset to its start.
        if (0 < count)
        {
            for (int i = 0; i < uiScrollView.Count; ++i)
            {
                GameObject go = uiScrollView.list[i];
                if (go == null)
                {
                    continue;
                }

                HRDerbyRewardItemUI ui = go.GetComponent<HRDerbyRewardItemUI>();
                if (ui == null)
                {
                    continue;
                }

                // Each item whose hrCount is within the count counts as reached, and every such
                // item with isMove set calls MoveCenter in list order.
                if (ui.hrCount <= count)
                {
                    isReached = true;
                    if (ui.isMove)
                    {
                        ui.MoveCenter();
                    }
                }
            }

        }

        // The list resets to its start only when no item was reached.
        if(!isReached)
        {
            uiScrollView.ResetPosition();
        }

    }

    /// <summary>
    /// 보상 리스트 추가
    /// </summary>
    void AddRewardList(int accHrCount)
    {
        var seasonModeinfo = dataMgr.GetGameModeInfo<SeasonModeInfo>();
        if (seasonModeinfo == null)
        {
            return;
        }

        // Rewards come from the table row for the current season level; a missing row leaves the
        // list empty.
        SeasonHomerunNumberRewards rewardData = SeasonHomerunNumberRewardTBL.GetData(seasonModeinfo.seasonLevel);
        if (rewardData != null)
        {
            for (int i = 0; i < rewardData.rewards.Count; ++i)
            {
                var s = rewardData.rewards[i];
                if (s == null)
                {
                    // A null reward entry ends the list, so later entries are not added.
                    break;
                }
                
                HRDerbyRewardItemUI itemUi = uiScrollView.AddItem<HRDerbyRewardItemUI>();
                if (itemUi != null)
                {
                    itemUi.Init();
                    // The fourth argument is false for the first two rewards (i of 0 and 1) and
                    // true from the third on. The fifth is true for rewards whose number is within
                    // accHrCount.
                    itemUi.Apply(s.number, s.itemID, s.itemValue, (i <= 1) ? false : true, (s.number <= accHrCount) ? true : false);
                }
            }
        }
    }

    /// <summary>
    /// 보상 리스트 업데이트
    /// </summary>
    void UpdateRewardList(int accHrCount)
    {
        // 보상 수령 체크
        foreach (var g in uiScrollView.list)
        {
            HRDerbyRewardItemUI item = g.GetComponent<HRDerbyRewardItemUI>();
            if (item != null)
            {
                // Items toggle both ways: a received item whose count is no longer reachable is
                // cancelled, so the list follows the count down as well as up, as when a draw
                // round drops totalCount from the count.
                if (item.isRecv == false && item.IsAbleRecv(accHrCount))
                {
                    // 수령중이 아닐 때, 수령이 가능하다면
                    item.OnRecv();
                }
                else if (item.isRecv == true && item.IsAbleRecv(accHrCount) == false)
                {
                    // 수령중일 때, 수령이 가능하지 않다면
                    item.OnRecvCancle();
                }
            }
        }
    }

    #endregion

    #region 게임 상태

    // 인터페이스 데이터
    public Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public Match.DataManager dataMgr
    {
        get{ return Match.Instance.dataMgr; }
    }

    public Match.HRDerby hrDerby
    {
        get { return this.dataMgr.hrDerby; }
    }

    public void OnEnter(Match.StateType state)
    {
        this.SetActive(state);
        if (!isActive)
        {
            return;
        }

        switch(state)
        {
            case Match.StateType.PitchAndSteal:
            {
                Refresh();
                // Scroll repositioning is deferred to LateUpdate after the refresh.
                isResetPos = true;
            }
            break;
        }
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        // The panel stays visible from PitchAndSteal through Score; any other state hides it.
        bool isActive = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
                isActive = true;
                break;
            }

        base.SetActive(isActive);
    }

    #endregion
}
