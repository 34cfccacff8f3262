/*
 * Shows the club's daily attendance as a one-button box. Open activates the box and passes the
 * member list to Apply. Apply sets the frame title and button, then gives the same list to the
 * today, personal and club attendance views. Init initializes those three child views, which are
 * expected to be assigned in the inspector. The OK and close handlers each play their own sound
 * and then hide the box.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubDailyCheckBoxUI : UIBase
{
    [SerializeField]
    private ClubBoxBaseFrameUI uiFrame;          //확인창 UI

    [SerializeField]
    private ClubTodayCheckUI todayCheckUI;   //오늘 출석한 클럽원

    [SerializeField]
    private ClubMyDailyCheckUI myCheckUI;         //내 출석상황

    [SerializeField]
    private ClubDailyCheckUI clubCheckUI;   //클럽 출석 상황

    /// <summary>
    /// Holds the list passed to Apply by reference. The same list object is shared with the today
    /// and club views, not copied.
    /// </summary>
    List<int> lstAttendanceTeam = new List<int>();

    private void SetBoxFrame()
    {
        if (null == uiFrame)
        {
            return;
        }

        uiFrame.SetTitle(970405);
        uiFrame.SetOKButtonName(900081);
        uiFrame.ChangeMode(ClubBoxBaseFrameUI.Mode.OneButton);
    }
    public override void Init()
    {
        base.Init();

        todayCheckUI.Init();
        myCheckUI.Init();
        clubCheckUI.Init();
    }
    /// <summary>
    /// A close request takes the close path with its cancel sound and returns true to report it
    /// handled.
    /// </summary>
    public override bool Shuts()
    {
        OnClcik_Close();
        return true;
    }

    public void Apply(List<int> memberList)
    {
        lstAttendanceTeam = memberList;
        SetBoxFrame();
        todayCheckUI.Apply(lstAttendanceTeam);
        // The personal view takes no list and fills itself without the member data.
        myCheckUI.Apply();
        clubCheckUI.Apply(lstAttendanceTeam);
    }

    public void OnClcik_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        UIUtil.SetActive(this, false);
    }

    public void OnClick_OK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        UIUtil.SetActive(this, false);
    }

    public static void Open(List<int> teamList)
    {
        ClubDailyCheckBoxUI box = MainUI.ActiveUI<ClubDailyCheckBoxUI>(UI.ClubDailyCheckBoxUI,
                                                                new UIResc("Club/BoxUI/ClubDailyCheckBoxUI"),
                                                                true, false);
        if (null != box)
        {
            box.Apply(teamList);
        }
    }
}
