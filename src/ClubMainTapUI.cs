/*
 * Drives the two toggles of the club main tab bar. Init binds tabs[0] to the MyInfo page and
 * tabs[1] to the Member page, each with its label text, and a click passes that page's UIType
 * value to onClick. ActivePage switches on the toggle for a given page from code.
 */
using UnityEngine;
using System;

/// <summary>
/// 클럽 메인
/// </summary>
public class ClubMainTapUI : UIBase
{
    [SerializeField]
    private UIToggle[] tabs;

    public Action<int> onClick;

    public override void Init()
    {
        base.Init();

        // Both toggles start off. The int given here is what UIActionButton hands back to OnClick,
        // so onClick receives 1 for MyInfo or 2 for Member.
        Setting(tabs[0],  (int)ClubMainSceneUI.UIType.MyInfo,   970100, false); // 클럽 
        Setting(tabs[1], (int)ClubMainSceneUI.UIType.Member, 970101, false); // 맴버
    }

    /// <summary>
    /// 외부에서 직접 호출
    /// </summary>
    public void ActivePage(ClubMainSceneUI.UIType type)
    {
        // Any page other than MyInfo or Member leaves both toggles unchanged.
        switch(type)
        {
            case ClubMainSceneUI.UIType.MyInfo:
                if(null != tabs[0])
                {
                    tabs[0].value = true;
                }
                break;
            case ClubMainSceneUI.UIType.Member:
                if (null != tabs[1])
                {
                    tabs[1].value = true;
                }
                break;
        }
    }

    /// <summary>
    /// Sets up a toggle only when the Assert on it being non-null passes; otherwise the toggle is
    /// left unset.
    /// </summary>
    private void Setting(UIToggle tap, int type, int stringID, bool isActive)
    {
        bool bValid = App.Utility.Assert(null != tap);
        if(bValid)
        {
            tap.value = isActive;
            UIActionButton.Active(tap, type, OnClick, Manage.Utility.GetString(stringID));
        }
    }

    private void OnClick(int type)
    {
        if(onClick != null)
        {
            onClick(type);
        }
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
