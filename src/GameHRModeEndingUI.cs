/*
 * Shows a fixed ending text, and only during the GameEnd state. Init sets the label once, and
 * every OnEnter turns the panel on for GameEnd and off for any other state.
 */
using UnityEngine;

/**
 *  @brief  홈런 더비 모드 엔딩.
 */
public class GameHRModeEndingUI : UIBase, Match.IGameStateUI
{
    [SerializeField] UILabel  label_Ending;

    #region 오버라이드

    public override void Init()
    {
        base.Init();
        SetString();
    }

    public override void Clear()
    {
        base.Clear();
    }

    #endregion

    #region 컨텐츠 로직
    /// <summary>
    /// 텍스트 세팅
    /// </summary>
    void SetString()
    {
        // The text comes from a string table entry and is set only at Init, not on each state
        // entry.
        UIUtil.SetLabel(label_Ending, 910131);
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
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case Match.StateType.GameEnd:
                {
                    isActive = true;
                }
                break;
        }

        // Every state other than GameEnd hides the panel.
        base.SetActive(isActive);
    }
    #endregion
}
