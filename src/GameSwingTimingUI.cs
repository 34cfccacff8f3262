using UnityEngine;
using Unit;
using Match;

/// <summary>
/// 스윙 타이밍 메시지 UI
/// </summary>
public class GameSwingTimingUI : UIBase, Match.IGameStateUI
{
    /// <summary>
    /// 타이밍 정도 텍스트 라벨
    /// </summary>
    [SerializeField]
    UILabel label_Timing;

    /// <summary>
    /// 배트 미스 표시
    /// </summary>
    [SerializeField]
    GameObject object_MissGroup;

    /// <summary>
    /// 텍스트들
    /// </summary>
    [SerializeField]
    private StringUIs unit_Strings;



    #region 프로퍼티



    //게임 매니져
    private GameManager gameMgr
    {
        get
        {
            return Match.Instance.gameMgr;
        }
    }

    //게임정보
    private GameInfo gameInfo
    {
        get
        {
            return gameMgr.gameInfo;
        }
    }

    //존 배팅 여부
    private bool isZoneBatting
    {
        get
        {
            return gameMgr.isAutoTracking;
        }
    }



    #endregion



    #region 함수

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // 문자열 표시
        ApplyStrings();
    }

    /// <summary>
    /// Clear this instance.
    /// </summary>
    public override void Clear()
    {
        // The references are nulled before base.Clear, so nothing on this screen can be used after
        // it is cleared.
        label_Timing = null;
        object_MissGroup = null;

        unit_Strings = null;

        base.Clear();
    }

    /// <summary>
    /// 정보를 UI에 갱신 한다.
    /// </summary>
    public void Apply()
    {
        // 타이밍
        ApplyTiming();

        // 배트 미스
        if(object_MissGroup != null)
            UIUtil.SetActive(object_MissGroup, gameMgr.gameInfo.isContactMiss && !isZoneBatting);
    }

    /// <summary>
    /// 타이밍 표시 길짜
    /// </summary>
    void ApplyTiming()
    {
        if(label_Timing == null)
            return;

        // Timing values that are not listed leave the previous text and color in place.
        switch(gameInfo.swingTiming)
        {
            case SwingTiming.VeryFast:
                UIUtil.SetLabel(label_Timing, 910115);
                UIUtil.SetColor(label_Timing, CustomColor.Color_15);
                break;
            case SwingTiming.Fast:
                UIUtil.SetLabel(label_Timing, 910116);
                UIUtil.SetColor(label_Timing, CustomColor.Color_12);
                break;
            case SwingTiming.Normal:
                UIUtil.SetLabel(label_Timing, 910117);
                UIUtil.SetColor(label_Timing, CustomColor.Color_08);
                break;
            case SwingTiming.Slow:
                UIUtil.SetLabel(label_Timing, 910118);
                UIUtil.SetColor(label_Timing, CustomColor.Color_12);
                break;
            case SwingTiming.VerySlow:
                UIUtil.SetLabel(label_Timing, 910119);
                UIUtil.SetColor(label_Timing, CustomColor.Color_15);
                break;
        }
    }

    /// <summary>
    /// 문자열 표시하기.
    /// </summary>
    void ApplyStrings()
    {
        StringUIs.SetLabel(unit_Strings, 0, 910120);
        StringUIs.SetLabel(unit_Strings, 1, 910121);
    }

    #endregion


    #region 인터페이스

    /// <summary>
    /// 상태 진입시.
    /// </summary>
    /// <param name="state">State.</param>
    public void OnEnter(global::Match.StateType state)
    {
        // 상태에 대한 활성화 여부를 판별한다.
        SetActive(state);

        if(!isActive)
            return;

        // 최신 정보 갱신
        Apply();
    }

    /// <summary>
    /// 상태 유지.
    /// </summary>
    /// <param name="state">State.</param>
    public void OnUpdate(global::Match.StateType state)
    {
    }

    /// <summary>
    /// 상태 종료.
    /// </summary>
    /// <param name="state">State.</param>
    public void OnExit(global::Match.StateType state)
    {
    }

    /// <summary>
    /// 메뉴 활성화에 대한 설정
    /// </summary>
    /// <param name="state"> 게임상태 </param>
    public void SetActive(global::Match.StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            case global::Match.StateType.ThrowEnd:
            case global::Match.StateType.TurnEnd:
                {
                    // Timing shows only after a swing of one of these types, and never on a home
                    // run or while a bunt is readied.
                    switch (gameInfo.swingType)
                    {
                        case SwingType.Hut_HR_1:
                        case SwingType.Hut_HR_2:
                        case SwingType.Hut_Center_1:
                        case SwingType.Hut_Center_2:
                        case SwingType.Hut_Center_3:
                        case SwingType.Hut_Top:
                        case SwingType.Hut_Left:
                        case SwingType.Hut_Right:
                        case SwingType.Hut_Bottom:
                        case SwingType.BuntHut:
                            if (gameMgr.gameInfo.isSwing)
                            {
                                bActive = !gameMgr.isHomerun && !gameMgr.gameInfo.isBuntReady;
                            }
                            break;
                    }
                }
                break;
        }

        SetActive(bActive);
    }

    #endregion
}
