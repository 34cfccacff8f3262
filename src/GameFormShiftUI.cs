/*
 * Lets the defending side pick a defense formation for the current stadium, using a main button
 * that shows the active formation and a pop-up list of choices. On entering PitchAndSteal, Apply
 * fills the main button and the list from the formation tables, hides the list, and selects the
 * team's current formation through OnClickItem. Picking an item marks it selected, sends the
 * formation ID to the game interface, redraws the main button and closes the list. A formation ID
 * of 0 means automatic mode, where the main button shows the adjusted formation instead. The game
 * can trigger Refresh through the "OnRefreshFormShift" delegate to redraw only the main button.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameFormShiftUI : UIBase, Match.IGameStateUI
{
    /// <summary>
    /// A serializable group of main-button widgets. ApplyMainButton calls its setters in order, and
    /// later calls override earlier ones on the same widgets.
    /// </summary>
    [System.Serializable]
    public class MainButton
    {
        public UIButton button_Object;                                       // 메인 버튼
        public UISprite sprite_Button;
        public UISprite sprite_Icon;
        public UISprite sprite_NameBG_A;                                     // 이름 표시 BG (AUTO)
        public UISprite sprite_NameBG_N;                                     // 이름 표시 BG (NOMAL)

        public UILabel label_GroupName;                                      // 종류 표시
        public UILabel label_FormName;                                       // 이름

        public void SetEnable(bool bEnable)
        {
            if (button_Object != null)
            {
                UIUtil.SetButtonEnable(button_Object, bEnable);
            }

            if (sprite_Button != null)
            {
                UIUtil.SetActive(sprite_Button, bEnable);
            }
        }

        public void SetMyTeam(bool bMyTeam, bool bAuto)
        {
            if (sprite_NameBG_A != null)
            {
                // For the player's own team, the AUTO background shows in auto mode and the normal
                // one shows otherwise. For the other team, AUTO is hidden and the normal one is
                // shown whatever bAuto is; for example, bMyTeam false and bAuto true gives A off
                // and N on.
                UIUtil.SetActive(sprite_NameBG_A, bMyTeam ? bAuto : false);
            }

            if (sprite_NameBG_N != null)
            {
                UIUtil.SetActive(sprite_NameBG_N, bMyTeam ? !bAuto : !bMyTeam);
            }
        }

        public void SetFormation(FormationData formData, bool isAuto)
        {
            // A null formation leaves every widget as it was.
            if (formData == null)
                return;
            
            if (label_FormName != null)
            {
                UIUtil.SetLabel(label_FormName, Manage.Utility.GetString(formData.formNameID));
            }
            
            if (sprite_Icon != null)
            {
                UIUtil.SetSprite(sprite_Icon, formData.mapIcon, true);
            }

            if (sprite_NameBG_A != null)
            {
                UIUtil.SetActive(sprite_NameBG_A, isAuto);
            }

            if (sprite_NameBG_N != null)
            {
                UIUtil.SetActive(sprite_NameBG_N, !isAuto);
            }

            if (label_GroupName != null)
            {
                // The group label takes one of two IDs, chosen by the auto flag.
                UIUtil.SetLabel(label_GroupName, isAuto ? 910067 : 910068);
            }
        }

        public void SetBatterMode()
        {
            if (label_GroupName != null)
            {
                // Replaces the group label that SetFormation wrote, so it must run after it.
                UIUtil.SetLabel(label_GroupName, 910122);
            }
        }
    }

    [SerializeField] private MainButton mainButton;
    [SerializeField] private GameObject object_List;                      // 리스트 오브젝트
    [SerializeField] private UIGrid grid_Object;                           // 리스트 그리드
    [SerializeField] private GameFormShiftItem[] shiftItems;          // 아이템 슬롯

    //==========================================
    // 1) 게임 정보 변수 / 내부 함수
    //==========================================
    private Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private Match.Team defenceTeam
    {
        // The defending team from the game manager, or null when there is no game manager.
        get { return gameMgr == null ? null : gameMgr.defenseTeam; }
    }

    private int stadiumID
    {
        get { return dataMgr.setInfo.stadiumID; }
    }

    //Base
    //==========================================
    public override void Init()
    {
        base.Init();
        gameMgr.gameInterface.AttachDelegate("OnRefreshFormShift", Refresh);
    }

    public void Apply()
    {
        ApplyMainButton();
        ApplyList();
        if (object_List != null)
        {
            UIUtil.SetActive(object_List, false);
        }
        // Selecting the current formation also passes it to OnSwitchDefenseFormation, so every
        // Apply resends the team's current choice to the game.
        OnClickItem(defenceTeam.defenseForm.formationId);
    }

    //메인버튼 세팅
    private void ApplyMainButton()
    {
        if (mainButton == null)
            return;

        FormationData formData = null;
        bool bAuto = false;

        // Formation ID 0 means automatic: the displayed formation comes from adjustFormId and the
        // button is drawn in auto style.
        if (defenceTeam.defenseForm.formationId == 0)
        {
            formData = DefenseFormationTBL.GetFormationData_ByGroupID(stadiumID, defenceTeam.defenseForm.adjustFormId);
            bAuto = true;
        }
        else
        {
            formData = DefenseFormationTBL.GetFormationData_ByGroupID(stadiumID, defenceTeam.defenseForm.formationId);
            bAuto = false;
        }

        mainButton.SetFormation(formData, bAuto);
        // SetMyTeam runs after SetFormation and resets both name backgrounds, so its team-aware
        // result is what stays on screen.
        mainButton.SetMyTeam(defenceTeam.isMyTeam, bAuto);
        mainButton.SetEnable(defenceTeam.isMyTeam);

        // When the player's team is batting, the group label switches to the batter text while the
        // rest of the button still shows the defense formation.
        if (gameMgr.attackTeam.isMyTeam)
            mainButton.SetBatterMode();
    }

    //리스트 세팅
    private void ApplyList()
    {
        if (shiftItems != null)
        {
            List<FormationData> list = DefenseFormationTBL.GetDataList_ByStadium(stadiumID);
            if (list != null)
            {
                // Sorted by ascending orderNo, so slot position follows table order rather than
                // load order.
                list.Sort(SortFormData);

                for (int i = 0; i < shiftItems.Length; ++i)
                {
                    if (shiftItems[i] != null)
                    {
                        // Slot 0 is always the automatic entry. Each slot i from 1 upward shows
                        // sorted entry i.
                        if (i == 0)//오토
                        {
                            shiftItems[i].SetDefault();
                        }
                        else
                        {
                            // A slot is left empty when the sorted list has no entry at its index
                            // or that entry's orderNo is negative. For example, with 3 formations
                            // and 5 slots, slots 3 and 4 are empty.
                            if (list.Count <= i || list[i].orderNo < 0)//빈슬롯
                            {
                                shiftItems[i].SetFormation(null, null, false);
                            }
                            else
                            {
                                AutoFormationData autoFormData = AutoDefenseFormationTBL.GetDataFromGroupID(list[i].group_ID);
                                // The last argument is true when the team is currently in
                                // automatic mode (formationId 0).
                                shiftItems[i].SetFormation(list[i], autoFormData, defenceTeam.defenseForm.formationId != 0 ? false : true);
                            }
                        }

                        // Every non-null slot, empty ones included, reports its clicks to
                        // OnClickItem.
                        shiftItems[i].onClickItem = OnClickItem;
                    }
                }

                if (grid_Object != null)
                {
                    // Forces the grid to lay the slots out again after their contents changed.
                    grid_Object.repositionNow = true;
                    grid_Object.Reposition();
                }
            }
        }
    }

    public void SetEnable(bool bEnable)
    {
        if (mainButton != null)
        {
            mainButton.SetEnable(bEnable);
        }
    }

    public void OnClickItem(int formID)//리스트에서 항목 클릭
    {
        for (int i = 0; i < shiftItems.Length; ++i)
        {
            if (shiftItems[i] == null)
                continue;

            // Only slots whose formID equals the picked ID are marked selected. Every slot is told
            // whether automatic mode (ID 0) was picked.
            shiftItems[i].SetSelected(formID == shiftItems[i].formID);
            shiftItems[i].SetAuto(formID == 0);
        }

        // The switch is sent before ApplyMainButton, which then reads defenseForm to redraw.
        gameMgr.gameInterface.OnSwitchDefenseFormation(formID);

        ApplyMainButton();
        OnCloseList();
    }

    public void OnCloseList()//리스트 끄기
    {
        if (object_List != null)
        {
            UIUtil.SetActive(object_List, false);
        }
    }

    public void OnClickButton()//리스트 열기
    {
        if (object_List != null)
        {
            // Toggles the list, so the main button both opens and closes it.
            UIUtil.SetActive(object_List, !object_List.activeSelf);
        }
    }

    /// <summary>
    /// Orders by ascending orderNo. Equal values return 0, and their relative order after List.Sort
    /// is not guaranteed.
    /// </summary>
    private int SortFormData(FormationData lhs, FormationData rhs)
    {
        if (lhs.orderNo > rhs.orderNo)
        {
            return 1;
        }
        else if (lhs.orderNo < rhs.orderNo)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Delegate handler: args are ignored and only the main button is redrawn, leaving the list as
    /// it is.
    /// </summary>
    public void Refresh(object[] args)
    {
        ApplyMainButton();
    }

    //==========================================
    // 2) 상태 함수
    //==========================================
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (this.isActive == false)
            return;

        switch (state)
        {
            // Only PitchAndSteal rebuilds the panel and enables the button for the player's own
            // defending team. Other active states close the list and disable the button.
            case Match.StateType.PitchAndSteal:          // 자동 투구 진행/스틸 입력
                Apply();
                SetEnable(defenceTeam.isMyTeam);
                break;
            default:
                OnCloseList();
                SetEnable(false);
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

        bool value = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:          // 자동 투구 진행/스틸 입력
            case Match.StateType.ThrowWait:              // 수비블럭 판정 대기
            case Match.StateType.ThrowStart:             // 수비자가 볼을 처리하는 동작
            case Match.StateType.Throw:                  // 수비자는 볼을 송구하는 동작
            case Match.StateType.Hit:                    // 큰 타격의 경우 볼을 날리는 연출
            case Match.StateType.ThrowEnd:               // 타구의 위치가 확인된 후 타구처리 (송구/처리/단타연출)
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
                {
                    // Shown during the pitch-to-play states unless the current play is a home run.
                    value = gameMgr.isHomerun ? false : true;
                }
                break;
        }
        base.SetActive(value);
    }
}
