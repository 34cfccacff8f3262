/*
 * Plays the post-match grade sequence as a chain of steps. Apply fills in six nested step objects,
 * registers them in a TStateManager keyed by EffectStep, and starts at Ready. Each step gets
 * OnNextStep as its callback and calls it when its own work ends: a timer, an animation event, a
 * tween finish or an effect window finishing. That callback moves the manager to the next enum
 * value. Update forwards each frame to the manager once one exists. The GradeEff step is
 * registered only for non-Rank balance types.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////////////////////
/// \class MatchResultVsEffGradeUI
/// \brief 대전결과씬 대전연출 UI
/////////////////////////////////////////////////////////////////////////////////////////////
public class MatchResultVsEffGradeUI : UIBase
{
    //!< PUBLIC, PRIVATE VARIABLE
    // 상태머신
    public TStateManager<EffectStep> stateMgr { get; private set; }

    // 없음 결과창
    [SerializeField] private GameObject noneResultGroup = null;

    // 준비
    [SerializeField] private ReadyUI uiReady = null;
    // 포인트 (승점 결과)
    [SerializeField] private PointUI uiPoint = null;
    // 평가점수 (계급명)
    [SerializeField] private GradeRankingUI uiGradeRanking = null;
    // 상승/하락 차이
    [SerializeField] private GradePointUI uiGradePoint = null;
    // 연출 UI
    [SerializeField] private GradeEffUI uiGradeEff = null;
    // 계급장
    [SerializeField] private GradeIconUI uiGradeIcon = null;
    // 대기시간
    [SerializeField] private float waitEffTime = 2f;

    // 연출 타입
    private Versus.eBalanceType type;
    /// <summary>
    /// Set in SetTypes from the balance type and the result. Only Challenger and Demotion assign
    /// it, so for Rank it keeps whatever an earlier Apply left. GradeEffUI ignores that value
    /// because it never plays for Rank.
    /// </summary>
    private EffectVersusGrade.Type effType;

    //!< PUBLIC, PRIVATE FUNCTION
    public enum EffectStep
    {
        /// <summary>
        /// OnNextStep advances by adding one to the current value, so the declaration order here is
        /// the playback order. Inserting or reordering members changes the sequence.
        /// </summary>
        Ready,
        Point,
        GradeRanking,
        GapRanking,
        GradeEff,
        GradeIcon,
        End
    }


    /// <summary>
    /// Must run before Apply, because GradeRankingUI.Init creates the TweenValue that its Apply
    /// resets and rebinds.
    /// </summary>
    public override void Init()
    {
        base.Init();

        uiGradeRanking.Init();
        uiGradePoint.Init();

        UIUtil.SetLabel(transform, "Label_PointTitle", 913038);
        UIUtil.SetLabel(transform, "Label_GradeTitle", 913039);
        UIUtil.SetLabel(transform, "Label_NoneResultDesc", 913072);
    }

    /// <summary>
    /// The manager is created only by Apply, so nothing is forwarded before the first Apply call.
    /// </summary>
    void Update()
    {
        if (stateMgr != null)
            stateMgr.Update();
    }

    /// <summary>
    /// Order matters: SetTypes fills type and effType, which InitUIs passes to GradeEffUI and
    /// InitStateManager uses to decide whether GradeEff is registered. Always returns true.
    /// </summary>
    public bool Apply(VersusInfo info, bool isWin)
    {
        SetTypes(info, isWin);
        InitUIs(info, isWin);
        InitStateManager(info);

        stateMgr.ChangeState(EffectStep.Ready);

        return true;
    }

    // 연출 타입 설정
    void SetTypes(VersusInfo info, bool isWin)
    {
        type = info.GetBalance();

        switch (type)
        {
        case Versus.eBalanceType.Challenger:
            // A challenger win plays the Up effect; a loss plays nothing.
            effType = isWin ? EffectVersusGrade.Type.Up : EffectVersusGrade.Type.None;
            break;
        case Versus.eBalanceType.Demotion:
            // Demotion mirrors it: only a loss plays the Down effect.
            effType = isWin ?  EffectVersusGrade.Type.None : EffectVersusGrade.Type.Down;
            break;
        }
    }

    void SetNoneResult(VersusInfo vsInfo)
    {
        UIUtil.SetActive(noneResultGroup, vsInfo.isNoneResult);
    }

    void InitUIs(VersusInfo info, bool isWin)
    {
        // Every step gets the same OnNextStep callback, so whichever step finishes moves the whole
        // sequence forward one step.
        uiReady.Apply(waitEffTime, OnNextStep);
        uiPoint.Apply(info, isWin, OnNextStep);
        uiGradeRanking.Apply(info, OnNextStep);
        uiGradePoint.Apply(info, OnNextStep);
        uiGradeEff.Apply(info, isWin, effType, OnNextStep);
        uiGradeIcon.Apply(info, OnNextStep);

        SetNoneResult(info);
    }

    void InitStateManager(VersusInfo info)
    {
        // Reapplying tears the existing manager down with Destroy and reinitializes it, instead of
        // allocating a new one.
        if (stateMgr == null) stateMgr = new TStateManager<EffectStep>();
        else stateMgr.Destroy();

        stateMgr.Initialize();

        stateMgr.Add(MatchResultVsEffGradeUI.EffectStep.Ready, uiReady);
        stateMgr.Add(MatchResultVsEffGradeUI.EffectStep.Point, uiPoint);
        stateMgr.Add(MatchResultVsEffGradeUI.EffectStep.GradeRanking, uiGradeRanking);
        stateMgr.Add(MatchResultVsEffGradeUI.EffectStep.GapRanking, uiGradePoint);
        // For Rank matches no GradeEff state is added between GapRanking and GradeIcon. GradeEffUI
        // also refuses to play for Rank on its own.
        if (type != Versus.eBalanceType.Rank)
            stateMgr.Add(MatchResultVsEffGradeUI.EffectStep.GradeEff, uiGradeEff);
        stateMgr.Add(MatchResultVsEffGradeUI.EffectStep.GradeIcon, uiGradeIcon);
    }

    // 다음 페이지 콜백
    void OnNextStep()
    {
        // Example: from Point (1) this requests GradeRanking (2). From GradeIcon it would request
        // End, which has no registered state.
        stateMgr.ChangeState(stateMgr.currentState + 1);
    }

    //!< 준비
    [System.Serializable]
    public class ReadyUI : IState
    {
        public System.Action onNextStep = null;

        float delayTime = 0f;
        float currTime = 0f;

        public void Apply(float delay, System.Action onNext = null)
        {
            delayTime = delay;
            onNextStep = onNext;
        }

        public void Enter()
        {
            currTime = 0f;
        }

        public void Execute()
        {
            // Dividing by timeScale undoes time scaling, so the wait stays close to real seconds
            // at any game speed. With waitEffTime 2 and timeScale 0.5, the step still ends after
            // about two real seconds.
            currTime += Time.deltaTime / Time.timeScale;
            if (delayTime <= currTime)
            {
                // This fires on every frame after the delay is reached, until the state is left.
                // Enter and Exit reset currTime so the next run starts from zero.
                OnNextStep();
            }
        }

        public void Exit()
        {
            currTime = 0f;
        }

        void OnNextStep()
        {
            if (onNextStep != null)
                onNextStep();
        }
    }

    //!< 승점 결과
    [System.Serializable]
    public class PointUI : IState
    {
        [SerializeField] UILabel label_Desc = null;
        [SerializeField] UILabel label_Point = null;
        [SerializeField] EffectAniCheck aniCheck = null;

        public System.Action onNextStep = null;

        int point = 0;
        Versus.eBalanceType type;
        bool isWin = false;

        public void Apply(VersusInfo info, bool _isWin, System.Action onNext = null)
        {
            point = info.nowRankPoint;
            type = info.GetBalance();
            isWin = _isWin;

            onNextStep = onNext;

            // Clearing first keeps repeated Apply calls from stacking callbacks. The step then
            // advances when aniCheck reports that its animation has finished.
            aniCheck.RemoveEventAll();
            aniCheck.AddEvent(new EventDelegate(OnNextStep));

            // Hidden until Enter, so the point animation is not visible before this step starts.
            SetActiveUIs(false);
        }

        public void Enter()
        {
            SetActiveUIs(true);
            SetPromotionDesc();
            SetPoint();
        }


        public void Execute()
        {
        }

        public void Exit()
        {
        }

        void OnNextStep()
        {
            if (onNextStep != null)
                onNextStep();
        }

        void SetActiveUIs(bool isActive)
        {
            UIUtil.SetActive(aniCheck, isActive);
        }

        void SetPoint()
        {
            // The point is formatted with GetMoneyText and suffixed with P.
            UIUtil.SetLabel(label_Point, string.Format("{0}P", Manage.Utility.GetMoneyText(point)));
        }

        void SetPromotionDesc()
        {
            UIUtil.SetActive(label_Desc, true);

            // Rank hides the description entirely. Challenger and Demotion choose a win or loss
            // text and colour from isWin.
            switch (type)
            {
            case Versus.eBalanceType.Rank:
                UIUtil.SetActive(label_Desc, false);
                return;
            case Versus.eBalanceType.Challenger:
                UIUtil.SetLabel(label_Desc, isWin ? 912066 : 912067, isWin ? CustomColor.Color_17 : CustomColor.Color_15);
                break;
            case Versus.eBalanceType.Demotion:
                UIUtil.SetLabel(label_Desc, isWin ? 912068 : 912069, isWin ? CustomColor.Color_17 : CustomColor.Color_15);
                break;
            }
        }
    }

    //!< 평가점수 (계급명)
    [System.Serializable]
    public class GradeRankingUI : IState
    {
        [SerializeField] UILabel label_Ranking = null;
        [SerializeField] UILabel label_NoneRank = null;
        [SerializeField] GameObject uiTooltip = null;

        public Unit.TweenValue tweenValue { get; private set; }
        public System.Action onNextStep { get; set; }

        int prevRank = 0;
        int currRank = 0;

        /// <summary>
        /// Counts as no rank only when the current rank is zero or less and unchanged. For example,
        /// prev 0 and curr 0 is no rank, while prev 0 and curr 12 is treated as ranked and
        /// animated.
        /// </summary>
        bool isNoneRank { get { return (currRank <= 0 && currRank == prevRank) ? true : false; } }

        public void Init()
        {
            tweenValue = new Unit.TweenValue();
            tweenValue.Reset();
            tweenValue.onPlaying = OnChangeTween;
            tweenValue.onFinish = OnFinishTween;

            UIUtil.SetLabel(label_NoneRank, 913063);
        }

        public void Apply(VersusInfo vsInfo, System.Action onNext = null)
        {
            // The previous rank comes from the rate record here, not from vsInfo.prevRank, which
            // GradePointUI uses.
            prevRank = vsInfo.rateInfo.currRankRecord.prevRank;
            currRank = vsInfo.nowRank;
            onNextStep = onNext;

            UIUtil.SetActive(label_Ranking, !isNoneRank);
            UIUtil.SetActive(label_NoneRank, isNoneRank);
            UIUtil.SetActive(uiTooltip, isNoneRank);
            // The label starts at the previous rank so the tween can count from it toward the
            // current one.
            UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(prevRank)));

            SetRanking(prevRank);

            // Reset and rebind on every Apply so that each result starts from a fresh tween state.
            tweenValue.Reset();
            tweenValue.onPlaying = OnChangeTween;
            tweenValue.onFinish = OnFinishTween;
        }


        public void Enter()
        {
            // Animates over one second from the old rank to the new one, for example 15 counting
            // down to 9. With no rank or no change, the step advances right away.
            if (!isNoneRank && prevRank != currRank)
            {
                tweenValue.Play(prevRank, currRank, 1f);
            }
            else
            {
                OnNextStep();
            }
        }

        public void Execute()
        {
            if (!isNoneRank)
            {
                // The tween progresses only through this Update call, so its progress follows this
                // state's Execute calls.
                tweenValue.Update();
            }
        }

        public void Exit()
        {
        }

        void OnNextStep()
        {
            if (onNextStep != null)
            {
                onNextStep();
            }
        }

        void OnChangeTween(float currValue)
        {
            SetRanking((int)currValue);
        }

        /// <summary>
        /// Writes the exact end value before advancing, so the label does not stop on a truncated
        /// intermediate value.
        /// </summary>
        void OnFinishTween(float currValue)
        {
            SetRanking((int)currValue);
            OnNextStep();
        }

        void SetRanking(int ranking)
        {
            if (!isNoneRank)
            {
                UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(ranking)));
            }
        }

    }

    //!< 상승/하락 차이
    [System.Serializable]
    public class GradePointUI : IState
    {
        [SerializeField] UILabel label_GapRanking = null;
        [SerializeField] UILabel label_NoneRankDesc = null;
        [SerializeField] UISprite sprite_ArrowUp = null;
        [SerializeField] UISprite sprite_ArrowDown = null;
        [SerializeField] EffectAniCheck aniCheck = null;

        public System.Action onNextStep { get; set; }

        int prevRank = 0;
        int currRank = 0;
        int matchCount = 0;

        /// <summary>
        /// Any current rank of zero or less counts as no rank, whatever the previous rank was. This
        /// is looser than GradeRankingUI's test.
        /// </summary>
        bool isNoneRank { get { return (0 >= currRank) ? true : false; } }
		/// <summary>
		/// A gap is shown only when both ranks are positive and different; for example, prev 10 and
		/// curr 7 give a gap.
		/// </summary>
		bool isGapActive { get { return (0 >= currRank || 0 >= prevRank || currRank == prevRank) ? false : true; } }


        public void Init()
        {
            // nothing
        }

        public void Apply(VersusInfo vsInfo, System.Action onNext = null)
        {
            prevRank = vsInfo.prevRank;
            currRank = vsInfo.nowRank;
            // matchCount includes this match, so a player with 4 recorded matches sees 5 in the
            // no-rank description.
            matchCount = vsInfo.matchTotalCount + 1;
            onNextStep = onNext;

            // Without a gap the step advances in Enter. Otherwise the aniCheck animation event
            // drives the advance.
            aniCheck.RemoveEventAll();
            aniCheck.AddEvent(new EventDelegate(OnNextStep));

            SetNoneDesc();
            SetGapRank();
            SetActiveUIs(false);
        }

        public void Enter()
        {
            SetActiveUIs(true);

            // isNoneRank implies that isGapActive is false, so the second test alone already
            // covers both cases.
            if (isNoneRank || !isGapActive)
            {
                OnNextStep();   
            }
        }

        public void Execute()
        {
            
        }

        public void Exit()
        {
        }


        void OnNextStep()
        {
            if (onNextStep != null)
            {
                onNextStep();
            }
        }

        void SetGapRank()
        {
			bool bSame = prevRank == currRank;
			if (bSame)
			{
				UIUtil.SetLabel(label_GapRanking, string.Empty);
			}
			else
			{
				// The gap is previous minus current, so a smaller rank number yields a positive
				// value. For example, 10 to 7 shows 3 with the up arrow, and 7 to 10 shows -3 with
				// the down arrow.
				UIUtil.SetLabel(label_GapRanking, prevRank - currRank);
			}
        }

        void SetNoneDesc()
        {
            if (isNoneRank)
            {
                var data = VersusDefineTBL.GetData();
                if (data != null)
                {
                    // Formats the text with this match count and the reward play count from the
                    // define table. If the table returns null, the label keeps its earlier text.
                    UIUtil.SetLabel(label_NoneRankDesc, Manage.Utility.GetStringFormat(913064, matchCount, data.playCountForDefaultReward));
                }
            }
        }

        void SetActiveUIs(bool bActive)
        {
            UIUtil.SetActive(label_GapRanking, bActive && !isNoneRank && isGapActive);
            // The no-rank description ignores bActive, so it stays visible even while Apply hides
            // the rest before Enter.
            UIUtil.SetActive(label_NoneRankDesc, isNoneRank);
            UIUtil.SetActive(sprite_ArrowUp, bActive && prevRank > currRank && !isNoneRank && isGapActive);
            UIUtil.SetActive(sprite_ArrowDown, bActive && prevRank < currRank && !isNoneRank && isGapActive);
        }
    }

    //!< 연출 UI
    [System.Serializable]
    public class GradeEffUI : IState
    {
        public System.Action onNextStep { get; set; }

        VersusInfo info = null;
        EffectVersusGrade.Type type = EffectVersusGrade.Type.NewWeek;
        EffectVersusGrade ui = null;

        Versus.eBalanceType balanceType;
        bool isWin = false;
		bool isNoneResult = false;

        public void Apply(VersusInfo _info, bool bWin, 
            EffectVersusGrade.Type _type, System.Action onNext)
        {
            info = _info;
            type = _type;
            balanceType = info.GetBalance();
            isWin = bWin;
			isNoneResult = _info.isNoneResult;
            onNextStep = onNext;
        }

        public void Enter()
        {
            // When no effect should play, the step is skipped immediately; otherwise the opened
            // effect window's animation decides when it ends.
            if (IsEffectPlay())
            {
                ui = EffectVersusGrade.Open(info, type);
            }
            else
            {
                OnNextPage();
            }
        }

        public void Execute()
        {
            // Polls each frame and advances once the VersusGrade window is active and the opened
            // effect reports that its animation has ended.
            if (MainUI.IsActiveUI(UI.VersusGrade) &&
                null != ui && ui.IsAnimEnd())
                OnNextPage();
        }

        public void Exit()
        {
            // Clearing ui means a later Execute without a new Open has no window to wait on.
            info = null;
            type = EffectVersusGrade.Type.NewWeek;
            ui = null;
        }

        bool IsEffectPlay()
        {
            // In effect this plays only for a Challenger win or a Demotion loss with a real
            // result, matching the Up and Down cases that SetTypes assigns.
            if (EffectVersusGrade.Type.None == type)
                return false;
			if (isNoneResult)
				return false;
			// 승급/강급 처리. 패배 (승급일 때, 강급일 때)
            switch (balanceType)
            {
            case Versus.eBalanceType.Rank:
                return false;
            case Versus.eBalanceType.Challenger:
                return isWin ? true : false;
            case Versus.eBalanceType.Demotion:
                return isWin ? false : true;
            }

            return false;
        }

        void OnNextPage()
        {
            if (onNextStep != null)
            {
                onNextStep();
            }
        }
    }

    //!< 계급장
    [System.Serializable]
    public class GradeIconUI : IState
    {
        [SerializeField] GameObject goRoot = null;
        public RankGradeIconUI uiRankGradeIcon = null;

        public System.Action onNextStep { get; set; }

        float currTime = 0f;
        float delayTime = 1.5f;

        public void Apply(VersusInfo vsInfo, System.Action onNext)
        {
            onNextStep = onNext;

            SetGrade(vsInfo);
            // Hidden until Enter shows it.
            SetActive(false);
        }

        public void Enter()
        {
            // The timer restarts on each entry, and the root is shown immediately.
            currTime = 0f;
            SetActive(true);
        }

        public void Execute()
        {
            // Uses the same time-scale compensation as ReadyUI; after 1.5 seconds the root is set
            // active again.
            currTime += Time.deltaTime / Time.timeScale;
            if (delayTime <= currTime)
            {
                SetActive(true);
            }
        }

        public void Exit()
        {

        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(goRoot, bActive);
        }

        void SetGrade(VersusInfo vsInfo)
        {
            // The grade is looked up in Action mode by the current rank point. When no row
            // matches, the icon keeps its previous content.
            VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(Versus.eModeType.Action, vsInfo.nowRankPoint);
            if (data != null)
            {
                uiRankGradeIcon.Apply(data);
            }
        }

        void OnNextStep()
        {
            if (onNextStep != null)
            {
                onNextStep();
            }
        }
    }
}
