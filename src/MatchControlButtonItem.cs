using System;
using UnityEngine;

/// <summary>
/// A control button whose visibility and state behavior are supplied through callbacks by its
/// owner.
/// </summary>
public class MatchControlButtonItem : UIBase, Match.IGameStateUI {

    /// <summary>
    /// 버튼 선택에 관한 것
    /// </summary>
    [SerializeField]
    UIButton button_Object;



    /// <summary>
    /// 버튼에 표시할 글자에 대한 것
    /// </summary>
    [SerializeField]
    UILabel label_Name;



    #region 이벤트

    /// <summary>
    /// 버튼이 클릭 될 때 발생되는 이벤트.
    /// </summary>
    public Action onClick;

    /// <summary>
    /// 버튼이 누르는 시점에 발생되는 이벤트.
    /// </summary>
    public Action onPress;

    /// <summary>
    /// 버튼에서 손을 때는 시점에 발생되는 이벤트.
    /// </summary>
    public Action onRelease;

    #endregion



    /// <summary>
    /// 상태 진입 시 호출 될 때의 이벤트
    /// </summary>
    public Action<Match.StateType> onEnter;

    /// <summary>
    /// 상태 업데이트 시 호출 될 때의 이벤트
    /// </summary>
    public Action<Match.StateType> onUpdate;

    /// <summary>
    /// 상태 종료 시 호출 될 때의 이벤트
    /// </summary>
    public Action<Match.StateType> onExit;



    /// <summary>
    /// 버튼의 활성화 대한 처리 이벤트
    /// </summary>
    public Action<MatchControlButtonItem, Match.StateType> onActive;



    /// <summary>
    /// 버트닝 활성화 되어 있는 지의 여부
    /// </summary>
    public bool isEnable
    {
        get
        {
            return button_Object != null && button_Object.isEnabled;
        }
    }



    /// <summary>
    /// 버튼의 스프라이트 이름을 설정한다.
    /// </summary>
    /// <param name="name">스프라이트 이름</param>
    public void SetSprite(string name)
    {
        if(button_Object != null)
        {
            button_Object.normalSprite = name;
            // Normal and hover use the same sprite, so hovering does not change the button's look.
            button_Object.hoverSprite = name;
        }
    }

    /// <summary>
    /// 버튼의 표시 유무를 설정합니다.
    /// </summary>
    /// <param name="bEnable">활성화 여부</param>
    public void SetEnable(bool bEnable)
    {
        if(button_Object == null)
            return;

        button_Object.isEnabled = bEnable;
    }

    /// <summary>
    /// 버튼에 네이밍을 다르게 주고 싶을 경우에 사용한다.
    /// </summary>
    /// <param name="nameNO">버튼에 표시할 문자열 인덱스 값</param>
    public void SetLabel(int nameNO)
    {
        if(label_Name != null)
            UIUtil.SetLabel(label_Name, nameNO);
    }

    #region 이벤트 함수

    public void OnActionClick()
    {
        if(onClick != null)
            onClick();
    }

    public void OnActionPress()
    {
        if(onPress != null)
            onPress();
    }

    public void OnActionRelease()
    {
        if(onRelease != null)
            onRelease();
    }

    #endregion

    #region 인터페이스 함수



    /// <summary>
    /// 해당상태 진입 시 인터페이스
    /// </summary>
    /// <param name="state"> 진입하는 상태 </param>
    public void OnEnter(Match.StateType state)
    {
        // 상태에 대한 활성화 여부를 판별한다.
        SetActive(state);

        // 비활성화 상태일 경우 로직을 건너 뛴다.
        if(!isActive)
        {
            return;
        }

        // onEnter runs only when onActive has left this button active. Update and exit callbacks
        // run whatever the visibility.
        if(onEnter != null)
            onEnter(state);
    }

    /// <summary>
    /// 해당상태 유지 시 인터페이스
    /// </summary>
    /// <param name="state"> 지속되고 있는 상태 </param>
    public void OnUpdate(Match.StateType state)
    {
        if(onUpdate != null)
            onUpdate(state);
    }

    /// <summary>
    /// 해당상태 종료 시 인터페이스
    /// </summary>
    /// <param name="state"> 종료되는 상태 </param>
    public void OnExit(Match.StateType state)
    {
        if(onExit != null)
            onExit(state);
    }

    /// <summary>
    /// 메뉴 활성화에 대한 설정
    /// </summary>
    /// <param name="state"> 게임상태 </param>
    public void SetActive(Match.StateType state)
    {
        // With no onActive handler the visibility is never changed by a state.
        if(onActive != null)
        {
            onActive(this, state);
        }
    }

    #endregion
}
