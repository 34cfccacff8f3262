/*
 * Draws the homerun-derby burning gauge and switches the panel between a normal look and a burning
 * look. While the panel is active, OnEnter and every OnUpdate read the derby info's burning values
 * into three progress bars, and force the normal look whenever burning is off. The
 * "OnBurningStart" event sets the look from isBurning. Starting plays a begin clip, and the
 * EffectAniCheck on the animation object calls EndAnimation, which moves to a looping clip and
 * clears isPlaying. Init wires these callbacks and the static texts; Clear removes the animation
 * callbacks.
 */
using UnityEngine;

/** @brief 버닝 진행 UI
 */
public class GameHRModeBurningUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UIProgressBar        progress_Gauge;
    [SerializeField] private UIProgressBar        progress_EffGauge;
    [SerializeField] private UIProgressBar        progress_PreGauge;
    [SerializeField] private GameObject           group_desc;
    [SerializeField] private Animation            animation_Effect;

    [SerializeField] private UILabel              label_Title;
    [SerializeField] private UILabel              label_Desc_0;
    [SerializeField] private UILabel              label_Desc_1;
    /// <summary>
    /// True from the start of the begin clip until EndAnimation runs; it keeps repeated burning
    /// calls from restarting the begin clip.
    /// </summary>
    private bool                                  isPlaying;

    /// <summary>
    /// Scale applied to the effect gauge relative to the main gauge; for example, a value of 0.5
    /// puts the effect gauge at 0.485.
    /// </summary>
    private const float                           pixValue = 0.97f;

    #region Field

    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    private Match.HRModeInfo hrInfo
    {
        get { return this.dataMgr.hrDerby.hrInfo; }
    }
    #endregion

    #region 오버라이드
    public override void Init()
    {
        base.Init();

        if(animation_Effect != null)
        {
            EffectAniCheck effectAniCheck  = animation_Effect.GetComponent<EffectAniCheck>();
            if(effectAniCheck != null)
            {
                // Clearing first drops listeners left from an earlier Init before EndAnimation is
                // added.
                effectAniCheck.onEvent.Clear();
                effectAniCheck.AddEvent(this, "EndAnimation");
            }
        }

        //  게임 이벤트 등록
        gameMgr.gameInterface.AddDelegate("OnBurningStart", OnBurningStart);

        // Starts in the normal look, with descriptions hidden and the title in the non-burning
        // color.
        SetBurning(false);
        ApplyStrings();
    }

    public override void Clear()
    {
        base.Clear();

        if(animation_Effect != null)
        {
            EffectAniCheck effectAniCheck = animation_Effect.GetComponent<EffectAniCheck>();
            if(effectAniCheck != null)
            {
                effectAniCheck.onEvent.Clear();
            }
        }
    }

    /// <summary>
    /// 진행률 세팅
    /// </summary>
    public void Apply()
    {
        RefreshProgressBar();
    }

    /// <summary>
    /// 진행률 갱신
    /// </summary>
    private void RefreshProgressBar()
    {
        // The main and effect gauges follow deltaBurning, with 0 used when hrInfo is null.
        SetProgressBar(hrInfo == null ? 0.0f : hrInfo.deltaBurning, hrInfo.isBurning);

        // Because this runs on every OnUpdate, the normal look is reapplied each frame while not
        // burning. The burning look is turned on only through the OnBurningStart event.
        if (hrInfo.isBurning == false)
        {
            SetBurning(false);
        }
    }

    /// <summary>
    /// 프로그레스바 세팅
    /// </summary>
    /// <param name="value"></param>
    private void SetProgressBar(float value, bool isBurning)
    {
        if(progress_Gauge != null)
        {
            UIUtil.SetProgressBar(progress_Gauge, value);
        }

        if(progress_EffGauge != null)
        {
            UIUtil.SetProgressBar(progress_EffGauge, value * pixValue);
        }
        
        if (progress_PreGauge != null)
        {
            // The pre gauge shows currBurning only while not burning, and drops to 0 once burning
            // starts.
            UIUtil.SetProgressBar(progress_PreGauge, ( hrInfo.isBurning == false ) ? hrInfo.currBurning : 0.0f);
        }
    }


    /// <summary>
    /// progress바 완료시 호출되는 이벤트
    /// progress_PreGauge의 값을 progress_Gauge로 넘김.
    /// </summary>
    public void OnFinishPreGauge()
    {
        if (progress_PreGauge != null && progress_Gauge != null)
        {
            // Copies the pre gauge's current value into the main gauge, only when both bars are
            // assigned.
            UIUtil.SetProgressBar(progress_Gauge, progress_PreGauge.value);
        }
    }

    /// <summary>
    /// 버닝상태 설정
    /// </summary>
    /// <param name="bBurning"></param>
    private void SetBurning(bool bBurning)
    {
        if(animation_Effect != null)
        {
            // 버닝 시작
            if (bBurning && !isPlaying)
            {
                animation_Effect.Play("Eff_HR_BurningUI_Begin");
                isPlaying = true;
            }

            // 버닝 끝
            if (!bBurning)
            {
                // Stopping also turns off playAutomatically, which EndAnimation turns on for the
                // loop clip.
                animation_Effect.Stop();
                animation_Effect.playAutomatically = false;
            }
        }

        if(group_desc != null)
        {
            UIUtil.SetActive(group_desc, bBurning);
        }

        if(label_Title != null)
        {
            // Color_07 is used when not burning and Color_13 while burning.
            UIUtil.SetColor(label_Title, (!bBurning) ? CustomColor.Color_07 : CustomColor.Color_13);
        }
    }


    /// <summary>
    /// 버닝 이벤트 등록 - event -
    /// </summary>
    /// <param name="args"></param>
    void OnBurningStart(object[] args)
    {
        SetBurning(hrInfo.isBurning);
    }
    #endregion

    #region 컨텐츠 로직

    /// <summary>
    /// 스트링 세팅
    /// </summary>
    void ApplyStrings()
    {
        if(label_Title != null)
        {
            UIUtil.SetLabel(label_Title, 910095);
        }

        if(label_Desc_0 != null)
        {
            // Each description value is a table constant cast to int before it is formatted into
            // its string.
            UIUtil.SetLabel(label_Desc_0, Manage.Utility.GetStringFormat(910096, (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningEffect)));
        }

        if(label_Desc_1 != null)
        {
            UIUtil.SetLabel(label_Desc_1, Manage.Utility.GetStringFormat(910097, (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningPower)));
        }
    }
    #endregion

    #region 팝 콜백
    /// <summary>
    /// 시작 애니메이션이 끝났을 때의 콜백
    /// </summary>
    public void EndAnimation()
    {
        if (animation_Effect != null)
        {
            // The loop clip keeps running with playAutomatically on until SetBurning(false) stops
            // it.
            animation_Effect.Play("Eff_HR_BurningUI_Loop");
            animation_Effect.playAutomatically = true;
        }

        isPlaying = false;
    }
    #endregion

    #region 게임 상태

    public void OnEnter(Match.StateType state)
    {
        this.SetActive(state);
        if (!isActive)
        {
            return;
        }

        Apply();
    }

    public void OnUpdate(Match.StateType state)
    {
        // Gauges refresh only while the panel is visible for the current state.
        if(!isActive)
        {
            return;
        }

        RefreshProgressBar();
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.MatchInfo:
                isActive = true;
                break;
            case Match.StateType.Hit:
                // During Hit the gauge hides only on a home run result; any state not listed here
                // hides it.
                isActive = (gameMgr.gameInfo.hitResult == Match.HitResult.Homerun) ? false : true;
                break;
        }

        base.SetActive(isActive);
    }

    #endregion
}
