/*
 * Shows the dispatch panel for the selected scouter or, in option mode, four option toggles for a
 * single option type. Apply chooses the mode and type, fills either the scouter info group or the
 * option group, then computes the cost. Toggle 0 is the All choice, and toggles 1 to 3 are driven
 * by the option table. Each click handler recomputes the cost for the chosen toggle and then
 * passes the option type and index to onClickScoutOption.
 */
using UnityEngine;
using Manage;


public class ScouterSendListItem : UIBase
{
    [SerializeField] GameObject go_ScouterInfoGroup;    // 스카우터 파견 정보
    [SerializeField] GameObject go_OptionInfoGroup;     // 옵션 정보

    [SerializeField] UILabel label_Title;               // 스카우터 명(종류별)
    [SerializeField] UILabel label_Overall;             // 종합력:
    [SerializeField] UILabel label_Value;               // 스카우터 종합력
    [SerializeField] UILabel label_Desc;                // (참조) 파견정보 확인 시 스카우터 등급에 따라 
    [SerializeField] UISprite sprite_ScoutIcon;         // 스카우터 아이콘

    [SerializeField] GameObject go_GroupSpecial;
    [SerializeField] UILabel label_SpecialDesc;         // 스카우터 옵션권 선택 가능

    [SerializeField] GameObject go_GroupScouterEvent;   // 스카우터 이벤트
    //-------------------------------------
    [SerializeField] UILabel label_OptionTitle;         // 추가서비스
    /// <summary>
    /// Index 0 is the All toggle and 1 to 3 match option table indices; the tooltip array uses the
    /// same indices.
    /// </summary>
    [SerializeField] UIToggle[] tog_OptionType = new UIToggle[4];
    [SerializeField] ToolTip[] tooltip = new ToolTip[4];
    [SerializeField] GameObject go_GroupOptionEvent;    // 스카우터 이벤트
    [SerializeField] UISprite sprite_CostIcon;
    [SerializeField] UILabel label_CostValue;

    [SerializeField] GameObject go_LockGroup;

    public dgOnClickScouterOption onClickScoutOption;

    /// <summary>
    /// False selects scouter info mode and true selects option mode; Apply sets it, and every fill
    /// step and SetCostInfo read it.
    /// </summary>
    private bool isOptionState;
    private SCOUTER_OPTION_TYPE currOptionType = SCOUTER_OPTION_TYPE.eSOT_NONE;

    ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
    public SCOUTER_OPTION_TYPE OPTION_TYPE { get { return currOptionType; } }
    //---------------------------------

    public void Start()
    {
        Init();
    }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_Overall, Utility.GetString(931006));        // 종합력
        UIUtil.SetLabel(label_Desc, Utility.GetString(931007));           // 스카우터 등급에 따라 결과치에 차이가 발생합니다.
        UIUtil.SetLabel(label_SpecialDesc, Utility.GetString(931009));    // 스카우터 옵션권
    }

    /// <summary>
    /// The type is stored before any fill step because titles, toggle groups and costs all read
    /// currOptionType. The first cost uses index 0, which costs nothing in option mode.
    /// </summary>
    public void Apply(bool isOptionState, SCOUTER_OPTION_TYPE type = SCOUTER_OPTION_TYPE.eSOT_NONE)
    {
        currOptionType = type;
        this.isOptionState = isOptionState;

        SetOptionTitle();
        SetScouterInfoGroup();
        SetOptionInfoGroup();
        SetCostInfo(0);

        // 스카우터 옵션권 선택
        bool isSpecialShow = false;

        // isSpecialShow is never set to true, so the special group is always hidden.
        go_GroupSpecial.SetActive(isSpecialShow);

        // The lock overlay appears only under Config.isMLB and only for the division type; in
        // every other case it is hidden.
        if (Config.isMLB)
        {
            SetLockGroup(type == SCOUTER_OPTION_TYPE.eSOT_DIVISION ? true : false);
        }
        else
        {
            SetLockGroup(false);
        }
    }

    /// <summary>
    /// eSOT_NONE and any type not listed leave the id at 0.
    /// </summary>
    void SetOptionTitle()
    {
        int stringId = 0;
        switch (currOptionType)
        {
            case SCOUTER_OPTION_TYPE.eSOT_PLAYER :
                stringId = 931029;  // "선수 스카우터
                break;
            case SCOUTER_OPTION_TYPE.eSOT_LEAGUE :  
                stringId = 931030;  // "리그 스카우터"
                break;
            case SCOUTER_OPTION_TYPE.eSOT_DIVISION :
                stringId = 931031;  // "부서 스카우터"
                break;
        }
        UIUtil.SetLabel(label_OptionTitle, stringId);
    }
    /// <summary>
    /// Reads the selected scouter's name, overall, icon and sale from ScoutManager; in option mode
    /// the group is hidden and these steps are skipped.
    /// </summary>
    void SetScouterInfoGroup()
    {
        go_ScouterInfoGroup.gameObject.SetActive(!isOptionState);
        if (isOptionState)
        {
            return;
        }

        UIUtil.SetLabel(label_Title, scoutMgr.GetSelectedScouterName());
        UIUtil.SetLabel(label_Value, scoutMgr.GetSelectedScouterOverall());
        UIUtil.SetSprite(sprite_ScoutIcon, scoutMgr.GetSelectedScoutIconName());
        SetEventGroup(go_GroupScouterEvent, scoutMgr.GetSelectedScoutDispatchSale());
    }
    /// <summary>
    /// Resets all four toggles with All checked and 1 to 3 hidden, then shows each of 1 to 3 only
    /// when the table marks it active and gives a nonzero caption id.
    /// </summary>
    void SetOptionInfoGroup()
    {
        go_OptionInfoGroup.gameObject.SetActive(isOptionState);
        if (!isOptionState)
        {
            return;
        }

        // 'All'
        //-------------------------------------
        for (int i = 0; i < 4; ++i)
        {
            if (i == 0)
            {
                    SetToggleState(i, true);
                SetToggleTitle(i, true, 900401);
                UIUtil.SetActive(tooltip[i], false);
            }
            else
            {
                SetToggleState(i, false);
                SetToggleTitle(i, false, 0);
            }
        }
        //-------------------------------------

        bool isActive = false;
        int stringIDForOptionToggle = 0;
        int stringIDForOptionToolTip = 0;
        for (byte index = 1; index < 4; ++index)
        {
            isActive = ManageScoutOptionTBL.IsActiveOptionItem(currOptionType, index);
            stringIDForOptionToggle = ManageScoutOptionTBL.GetOptionStringIDByType(currOptionType, index);
            stringIDForOptionToolTip = ManageScoutOptionTBL.GetOptionToolTipStringID(currOptionType, index);
            SetToggleTitle(index, isActive, stringIDForOptionToggle);
            // The tooltips for 1 to 3 are shown for a positive id and hidden otherwise; the All
            // tooltip was hidden in the loop above.
            if(tooltip != null)
            {
                SetOptionToolTipInfo(tooltip[index], stringIDForOptionToolTip);
            }
            
        }

        SetEventGroup(go_GroupOptionEvent, scoutMgr.GetScoutOptionEventSaleByType(currOptionType));
    }

    private void SetOptionToolTipInfo(ToolTip tt, int stringID)
    {
        if (null == tt)
        {
            return;
        }

        if (stringID <= 0)
        {
            UIUtil.SetActive(tt, false);
        }
        else
        {
            UIUtil.SetActive(tt, true);
            tt.SetString(Utility.GetString(stringID));
        }
    }

    /// <summary>
    /// A zero string id hides the toggle whatever isActive says. The group number is the option
    /// type plus one, so the toggles of one type work as a radio set kept apart from other types.
    /// </summary>
    void SetToggleTitle(int index, bool isActive, int stringID = 0)
    {
        if (stringID == 0)
        {
            isActive = false;
        }

        tog_OptionType[index].gameObject.SetActive(isActive);
        if (!isActive)
        {
            return;
        }

        tog_OptionType[index].group = (int)currOptionType + 1;
        UILabel label = tog_OptionType[index].GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = Utility.GetString(stringID);
        }
    }
    void SetToggleState(int index, bool isActive)
    {
        tog_OptionType[index].Set(isActive, false);
    }

    /// <summary>
    /// In scouter mode the price comes from the selected scouter's row, with the free text only
    /// when a free event has zero or negative remaining time; otherwise the dispatch sale is taken
    /// off and truncated, so 1000 at 10% gives 900. In option mode index 0 costs 0, and indices 1
    /// to 3 all take the type's cost minus the event percentage, so 500 at 20% gives 400. A missing
    /// row leaves the label empty and the cost kind at 0.
    /// </summary>
    void SetCostInfo(byte optionType)
    {
        int costsKind = 0;
        int costsValue = 0;

        string goldText = string.Empty;
        if (isOptionState == false)
        {
            ManageScoutSendData tblInfo = ManageScoutSendTBL.GetData(scoutMgr.selectedScouterIndex);
            if (tblInfo != null)
            {
                costsKind = tblInfo.nCostsKind;

                bool isFreeScouter = false;
                int remainTime = 0;

                var freeEvent = scoutMgr.GetSelectedScoutFreeEvent();
                if (null != freeEvent)
                {
                    isFreeScouter = scoutMgr.GetSelectedScoutFreeEvent().isFreeEvent;
                    remainTime = scoutMgr.GetSelectedScoutFreeEvent().eventRemainTime;
                }

                if (isFreeScouter == true && remainTime <= 0)
                {
                    goldText = Utility.GetString(931028);
                }
                else
                {
                    costsValue = tblInfo.nSendCosts;
                    byte discount = scoutMgr.GetSelectedScoutDispatchSale();
                    if (discount > 0)
                    {
                        costsValue = costsValue - (int)(costsValue * (discount / 100f));
                    }
                    goldText = Utility.GetMoneyText(costsValue);
                }
            }
        }
        else
        {
            costsValue = ManageScoutOptionTBL.GetOptionCostByType(currOptionType, out costsKind);
            if (optionType == 0)
            {
                costsValue = 0;
            }
            else
            {
                byte eventvalue = 0;
                var eventInfo = scoutMgr.GetEventInfo();
                if (null != eventInfo)
                {
                    // The event percentage stays 0 when there is no event info or when this call
                    // leaves it unchanged.
                    eventInfo.IsActiveOptionEventByType(currOptionType, ref eventvalue);
                }

                if (eventvalue > 0)
                {
                    costsValue = costsValue - (int)(costsValue * (eventvalue / 100f));
                }
            }

            goldText = Utility.GetMoneyText(costsValue);
        }

        UIUtil.SetLabel(label_CostValue, goldText);
        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_00{0}", costsKind), false);
    }

    /// <summary>
    /// Shows the group only for a positive value and writes the percentage into its child named
    /// Label_EventDesc; a hidden group keeps its old text.
    /// </summary>
    void SetEventGroup(GameObject go_Group, int eventValue)
    {
        bool isActive = false;
        if (eventValue > 0)
        {
            isActive = true;
        }

        go_Group.SetActive(isActive);

        if (isActive)
        {
            UILabel label = go_Group.transform.FindChildComponentByName<UILabel>("Label_EventDesc");
            if (label != null)
            {
                UIUtil.SetLabel(label, Utility.GetStringFormat(933025, eventValue));        //  {0} % 파견 비용 할인 중
            }
        }
    }

    public void SetLockGroup(bool isActive)
    {
        UIUtil.SetActive(go_LockGroup, isActive);
    }

    #region # UIButtonMessage Event
    /// <summary>
    /// Each handler recomputes the cost before notifying, so the label already matches the chosen
    /// index when the callback runs; index 0 means All.
    /// </summary>
    public void OnClickOptionAll()
    {
        SetCostInfo(0);
        if (onClickScoutOption != null)
        {
            onClickScoutOption(currOptionType, 0);
        }
    }
    public void OnClickOptionTog1()
    {
        SetCostInfo(1);
        if (onClickScoutOption != null)
        {
            onClickScoutOption(currOptionType, 1);
        }
    }
    public void OnClickOptionTog2()
    {
        SetCostInfo(2);
        if (onClickScoutOption != null)
        {
            onClickScoutOption(currOptionType, 2);
        }
    }
    public void OnClickOptionTog3()
    {
        SetCostInfo(3);
        if (onClickScoutOption != null)
        {
            onClickScoutOption(currOptionType, 3);
        }
    }
    #endregion
}
