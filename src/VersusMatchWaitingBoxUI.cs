/*
 * Matchmaking waiting popup that shows the player's record, rank class and match settings, then
 * waits a configured delay before firing a join callback. Open activates the popup, fills the
 * three panels and starts the delay timer; Update counts the timer down and calls onSendPacket at
 * zero. Cancelling either just closes the popup while the timer still runs, or hands off to
 * onCancelEvent once the packet has gone. The nested panels are serialized parts of the prefab,
 * and the class panel turns rank points into a gauge through PointGaugeValue.
 */
using UnityEngine;

public class VersusMatchWaitingBoxUI : UIBase
{
    #region Member Variables
    [SerializeField] VersusBaseInfoUI uiBaseInfo;
    [SerializeField] VersusClassInfoUI uiClassInfo;
    [SerializeField] VersusMatchInfoUI uiMatchInfo;

    /// <summary>
    /// Counts down the delay before the join callback; it is created in Init, and Update relies on
    /// that.
    /// </summary>
    CustomTimer delayTimer;
    #endregion

    #region Delegate Methods
    /// <summary>
    /// dg events
    /// </summary>
    public dgOnUIEvent onSendPacket;
    public dgOnUIEvent onCancelEvent;

    /// <summary>
    /// Apply starts the timer before the callback is stored; this works because the countdown can
    /// only fire in a later Update.
    /// </summary>
    public static VersusMatchWaitingBoxUI Open(dgOnUIEvent dgSendPacket)
    {
        VersusMatchWaitingBoxUI cur = MainUI.ActiveUI<VersusMatchWaitingBoxUI>(UI.VersusMatchWaitingBox,
                                                                      new UIResc("Versus/VersusMatchWaitingBoxUI"));
        if(cur != null)
        {
            cur.Apply();
            cur.onSendPacket = dgSendPacket;
            cur.Open();
        }

        return cur;
    }

    /// <summary>
    /// Deactivates the registered popup through MainUI and then runs OnClose for its sound and
    /// inactive state.
    /// </summary>
    public static void Close()
    {
        VersusMatchWaitingBoxUI ui = MainUI.InactiveUI<VersusMatchWaitingBoxUI>(UI.VersusMatchWaitingBox);
        if(ui != null)
        {
            ui.OnClose();
        }
    }
    #endregion

    #region Properties
    VersusManager versusMgr
    {
        get { return Singleton<VersusManager>.Inst; }
    }
    #endregion

    #region Initialize
    /// <summary>
    /// Initialize
    /// </summary>
    public override void Init()
    {
        base.Init();

        // Each panel is optional in the prefab, so every use is null-checked.
        if(uiBaseInfo != null)
        {
            uiBaseInfo.Init();
        }

        if(uiClassInfo != null)
        {
            uiClassInfo.Init();
        }

        if(uiMatchInfo != null)
        {
            uiMatchInfo.Init();
        }

        delayTimer = new CustomTimer();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region Event Methods
    /// <summary>
    /// Closing from outside takes the same cancel path as the cancel button.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        OnCancelEvent();

        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    public void Open()
    {
        SetActive(true);
    }

    #region Apply
    void Update()
    {
        if(delayTimer.Active)
        {
            delayTimer.Time -= Time.deltaTime;

            // Stopping the timer before the send makes the callback fire at most once per Apply.
            if(delayTimer.Time <= 0.0f)
            {
                SetDelayTimer(false);
                SendJoinPacket();
            }
        }
    }

    public void Apply()
    {
        if(versusMgr == null)
        {
            return;
        }

        // All three panels read the same current versus info.
        if(uiBaseInfo != null)
        {
            uiBaseInfo.Apply(versusMgr.vsCurrent);
        }

        if(uiClassInfo != null)
        {
            uiClassInfo.Apply(versusMgr.vsCurrent);
        }

        if(uiMatchInfo != null)
        {
            uiMatchInfo.Apply(versusMgr.vsCurrent);
        }

        // The delay length comes from shared versus settings; calling Apply again restarts the
        // countdown.
        float delayCount = Versus.Utility.matchingSceneCount;
        SetDelayTimer(true, delayCount);
    }

    void SetDelayTimer(bool active, float time = 0.0f)
    {
        delayTimer.Active = active;
        delayTimer.Time = time;
    }

    void SendJoinPacket()
    {
        if(onSendPacket != null)
        {
            onSendPacket();
        }

        // The timer is also stopped when this is called directly, so a later Update cannot send a
        // second time.
        SetDelayTimer(false);
    }
    #endregion

    public void OnClick_MatchCancel()
    {
        OnCancelEvent();
    }

    void OnCancelEvent()
    {
        // While the delay is still running nothing has been sent, so cancelling only stops the
        // timer and closes the popup. After the send, the caller's onCancelEvent decides what
        // happens, and nothing happens if it is unset.
        if(delayTimer.Active)
        {
            SetDelayTimer(false);
            OnClose();
        }
        else
        {
            if(onCancelEvent != null)
            {
                onCancelEvent();
            }
        }
    }
    #endregion

    #region Testing
    public bool testing;
    public uint value = 5555;
    /// <summary>
    /// When testing is on and value differs from the current rank point, writes value into the
    /// current season point and redraws the class panel.
    /// </summary>
    void OnTesting()
    {
        if(!testing)
        {
            return;
        }

        VersusInfo info = Singleton<VersusManager>.Inst.vsCurrent;
        if(info == null)
        {
            return;
        }

        if(info.nowRankPoint == value)
        {
            return;
        }

        info.rateInfo.currSeasonCurrPoint = (int)value;

        if(uiClassInfo != null)
        {
            uiClassInfo.Apply(versusMgr.vsCurrent);
        }
        
    }
    #endregion

    #region ClassInfo
    [System.Serializable]
    public class VersusBaseInfoUI
    {
        [SerializeField] UILabel label_MainDesc;        // 최고의 장소를 찾는 중
        [SerializeField] UILabel label_ModeType;        // 모드타입
        [SerializeField] UILabel label_Record;          // 승x 무x 패x
        [SerializeField] UILabel label_MatchCancel;     // 준비된 특전 정보는 매치취소시 자동으로 사라집니다.

        public void Init()
        {
            UIUtil.SetLabel(label_MainDesc, 912115);
            UIUtil.SetLabel(label_MatchCancel, 912052);
        }

        public void Apply(VersusInfo info)
        {
            // A mode other than Action or Simulation leaves the label text null.
            string modeType = null;
            switch(info.modeType)
            {
                case Versus.eModeType.Action:
                    modeType = Manage.Utility.GetString(912013);
                    break;
                case Versus.eModeType.Simulation:
                    modeType = Manage.Utility.GetString(912012);
                    break;
            }

            UIUtil.SetLabel(label_ModeType, modeType);
            // Wins, draws and losses are formatted into one record line.
            UIUtil.SetLabel(label_Record, Manage.Utility.GetStringFormat(912009, info.winCount, info.drawCount, info.loseCount));
        }
    }

    [System.Serializable]
    public class VersusClassInfoUI
    {
        [SerializeField] UILabel label_LeftClassTitle;
        [SerializeField] UILabel label_RightClassTitle;
        [SerializeField] RankGradeIconUI uiLeftGradeIcon;
        [SerializeField] RankGradeIconUI uiRightGradeIcon;

        [SerializeField] GameObject go_RankingPointGroup;
        [SerializeField] UILabel label_RankingPoint;
        [SerializeField] UIProgressBar pb_RankingPoint;
        [SerializeField] UISprite sprite_CurrPoint;
        [SerializeField] UISprite sprite_Degrade;
        [SerializeField] UILabel label_DegradeTitle;
        [SerializeField] UISprite sprite_Upgrade;
        [SerializeField] UILabel label_UpgradeTitle;

        [SerializeField] GameObject go_PromotionGroup;
        [SerializeField] UILabel label_PromotionTitle;
        [SerializeField] UILabel label_PromotionDesc;

        /// <summary>
        /// Holds the marker fractions set in Init and the class point bounds set on each Apply.
        /// </summary>
        PointGaugeValue gaugeValue = new PointGaugeValue();
        VersusInfo currVsInfo;

        public void Init()
        {
            UIUtil.SetLabel(label_LeftClassTitle, 912116); // 현재등급
            UIUtil.SetLabel(label_UpgradeTitle, 912033); // 등급 승급전
            UIUtil.SetLabel(label_DegradeTitle, 912034); // 등급 강등전
            UIUtil.SetLabel(label_PromotionDesc, 912119); // 랭킹 결정전 팝업 문구

            go_PromotionGroup.SetActive(false);
            go_RankingPointGroup.SetActive(false);

            // The degrade marker sits at 20 percent of the bar and the upgrade marker at 80
            // percent; rank points are stretched piecewise around these marks.
            gaugeValue.SetValueA(20.0f / 100.0f);
            gaugeValue.SetValueB(80.0f / 100.0f);
        }

        public void Apply(VersusInfo info)
        {
            // Stored for the helper methods; a null info stops here and leaves both groups as they
            // were.
            currVsInfo = info;
            if(currVsInfo == null)
            {
                return;
            }

            // 매칭 현황
            SetMatchingState();

            // 클래스 정보
            SetClassInfo();
        }

        void SetMatchingState()
        {
            // The group row is looked up by mode and current rank point; without a match, neither
            // group changes.
            VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.nowRankPoint);
            if(data == null)
            {
                return;
            }

            // The Challenger and Demotion states show the promotion group instead of the gauge;
            // every other state shows the rank point gauge.
            bool isPromotion =  currVsInfo.GetBalance(true) == Versus.eBalanceType.Challenger || 
                                currVsInfo.GetBalance(true) == Versus.eBalanceType.Demotion;
            
            if(isPromotion)
            {
                go_PromotionGroup.SetActive(true);
                go_RankingPointGroup.SetActive(false);

                // Promotion Info
                SetPromotionInfo(currVsInfo.GetBalance(true));
            }
            else
            {
                go_PromotionGroup.SetActive(false);
                go_RankingPointGroup.SetActive(true);

                // Cycle Info
                CulcProgressbarInfo(data);
                SetProgressbarColorInfo();
            }
        }

        void CulcProgressbarInfo(VersusUserGroupPointData data)
        {
            // The bar width in local units is used to place the markers; e.g. width 300 with
            // value_a 0.2 puts the degrade marker at x 60.
            int width = GameObjectUtil.FindChildComponentByName<UISprite>(pb_RankingPoint.transform, "Sprite_BG").width;
            // The degrade and upgrade points become marks a and b; if the upgrade point equals the
            // class maximum, the gauge derives its own b.
            gaugeValue.SetPoint(data.pointMin, data.DegradePoint, data.UpgradePoint, data.pointMax);

            // UI Setting
            pb_RankingPoint.Set(gaugeValue.GetValue(currVsInfo.nowRankPoint));
            
            // A mark equal to its scale end is treated as absent, so its marker and title are
            // hidden.
            UIUtil.SetActive(sprite_Degrade, !gaugeValue.point_a_none);
            UIUtil.SetActive(label_DegradeTitle, !gaugeValue.point_a_none);
            sprite_Degrade.transform.localPosition = new Vector3(gaugeValue.value_a * width, sprite_Degrade.transform.localPosition.y);

            UIUtil.SetActive(sprite_Upgrade, !gaugeValue.point_b_none);
            UIUtil.SetActive(label_UpgradeTitle, !gaugeValue.point_b_none);
            sprite_Upgrade.transform.localPosition = new Vector3(gaugeValue.value_b * width, sprite_Degrade.transform.localPosition.y);
        }

        void SetProgressbarColorInfo()
        {
            // The rank point label and the current-point sprite use fixed colors.
            UIUtil.SetLabel(label_RankingPoint, Manage.Utility.GetStringFormat(912019, currVsInfo.nowRankPoint), CustomColor.Color_07);
            sprite_CurrPoint.color = CustomColor.Color_22;
        }

        void SetPromotionInfo(Versus.eBalanceType type)
        {
            int titleStr = 0;
            // Any type other than Challenger is shown with the second title.
            if(type == Versus.eBalanceType.Challenger)
            {
                titleStr = 912033;
            }
            else // Demotion
            {
                titleStr = 912034;
            }

            UIUtil.SetLabel(label_PromotionTitle, titleStr);
        }

        void SetClassInfo()
        {
            // Group 타입 데이터
            VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.nowRankPoint);
            if(data == null)
            {
                return;
            }

            // 현재 클래스
            SetCurrClassInfo(data);

            // 다음 클래스
            if(currVsInfo.GetBalance(true) == Versus.eBalanceType.Demotion)
            {
                // 강등 레이드일때는 계급이 높아져야 함
                SetNextClassInfo(VersusUserGroupPointTBL.GetDataByClassID(currVsInfo.modeType, data.classID - 1), false); // 강등일때는 상위등급
            }
            else
            {
                // classID 0: Grade10, 1: Grade9....
                if(data.pointMax == data.UpgradePoint)
                {
                    // When the class has no upgrade point inside its range, the right icon shows
                    // classID - 1 with the non-challenger title, just as during demotion.
                    SetNextClassInfo(VersusUserGroupPointTBL.GetDataByClassID(currVsInfo.modeType, data.classID - 1), false); // 같은 등급에서는 오른쪽 등급은 변함이 없음
                }
                else
                {
                    // Otherwise the right icon shows classID + 1 with the challenger title.
                    SetNextClassInfo(VersusUserGroupPointTBL.GetDataByClassID(currVsInfo.modeType, data.classID + 1), true);
                }
            }
        }

        void SetCurrClassInfo(VersusUserGroupPointData data)
        {
            uiLeftGradeIcon.Apply(data);
        }

        void SetNextClassInfo(VersusUserGroupPointData data, bool isChallenger)
        {
            uiRightGradeIcon.Apply(data);

            // isChallenger only picks which of the two titles labels the right icon.
            int nextTitleStr = isChallenger ? 912117 : 912118;
            UIUtil.SetLabel(label_RightClassTitle, nextTitleStr);
        }
    }
    #endregion

    #region MatchInfo
    [System.Serializable]
    public class VersusMatchInfoUI
    {
        [SerializeField] UILabel label_RosterTitle;
        [SerializeField] UILabel label_SelectRoster;
        [SerializeField] UILabel label_PlayTypeTitle;
        [SerializeField] UILabel label_SelectPlayType;

        public void Init()
        {
            UIUtil.SetLabel(label_RosterTitle, 900426); // 로스터
            UIUtil.SetLabel(label_PlayTypeTitle, 912120); // 경기구분
        }

        public void Apply(VersusInfo info)
        {
            // This reads info.setInfo, which must not be null here; its rule type feeds the play
            // type text.
            SetRoster(info.playRoster);
            SetPlayType(info.playType, info.inningType, info.setInfo.ruleType);
        }

        void SetRoster(int roster)
        {
            string rosterType = string.Empty;
            // Roster 1 shows A and every other value shows B.
            if(roster == 1)
            {
                rosterType = "A";
            }
            else
            {
                rosterType = "B";
            }

            UIUtil.SetLabel(label_SelectRoster, Manage.Utility.GetStringFormat(912017, rosterType));
        }

        void SetPlayType(Match.PlayType playType, Versus.eInningType inningType, Match.GameRule ruleType)
        {
            string curPlayType = string.Empty;

            // Simul play shows one fixed string; other play types show an inning description.
            if(playType == Match.PlayType.Simul)
            {
                curPlayType = Manage.Utility.GetString(912014);
            }
            else
            {
                int inningTxt = 0;

                string inning = string.Empty;
                // A FullCount rule overrides the inning type; an inning type other than the three
                // listed leaves inningTxt at 0 for the lookup.
                if(ruleType == Match.GameRule.FullCount)
                {
                    inningTxt = 912016;
                }
                else
                {
                    switch(inningType)
                    {
                        case Versus.eInningType.Inning1:
                            inningTxt = 912240;
                            break;

                        case Versus.eInningType.Inning4:
                            inningTxt = 912241;
                            break;

                        case Versus.eInningType.Inning9:
                            inningTxt = 912015;
                            break;
                    }
                }

                inning = Manage.Utility.GetString(inningTxt);

                // The inning text is wrapped in a format string for the final label.
                curPlayType = Manage.Utility.GetStringFormat(912121, inning);
            }

            UIUtil.SetLabel(label_SelectPlayType, curPlayType);
        }
    }
    #endregion
}
