/*
 * Fills one lobby menu tile for a given menu type and forwards its click as a sub-scene type.
 * Apply picks a setup per type, and each setup writes the title, up to two description rows, the
 * progress group and the event marker, reading counts from the card, training, equip, item and
 * roster managers. The description rows index 0 and 1 into two parallel label arrays, so both
 * arrays need at least two entries. OnPress and OnRelease swap the background pattern and the
 * label colours.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using App;


public class TeamManageLobbyItemUI : UIBase
{
    #region Static
    #endregion

    #region Variable
    // 제목 
    [SerializeField]
    private UILabel label_Title;
    // 설명 항목 ( 예 : 수비력, 체력  )
    [SerializeField]
    private UILabel[] label_DescTitle;
    // 설명 데이터 ( 수비력 : 100 )
    [SerializeField]
    private UILabel[] label_Desc;
    // 배경
    [SerializeField]
    private UISprite sprite_Background;
    // 진행도 그룹
    [SerializeField]
    private GameObject goProgressGroup;
    // 진행도 바
    [SerializeField]
    private UIProgressBar uiProgressInfo;
    // 진행도
    [SerializeField]
    private UILabel label_ProgressRate;
    // 진행도 설명 
    [SerializeField]
    private UILabel label_Overall;

    // 이벤트 그룹
    [SerializeField]
    private GameObject go_EventGroup;

    // 공지 표시 위치
    [SerializeField]
    private NoticeMarkUI ui_NoticeMark;

    // 잠금
    [SerializeField]
    private GameObject go_LockGroup;

    // 클릭
    public System.Action<TeamManageSubScene.Type> onClickAction;

    // 메뉴 타입
    private TeamManageLobbySelectUI.BTN btnType = TeamManageLobbySelectUI.BTN.Max;
    #endregion

    #region UI FUNCTION
    /// <summary>
    /// Starts with the lock overlay hidden; SetRoster shows it again for a locked roster.
    /// </summary>
    public override void Init()
    {
        UIUtil.SetActive(go_LockGroup, false);
    }

    /// <summary>
    /// The type is stored first. Types without a case, such as Max, leave the tile's labels as they
    /// were.
    /// </summary>
    public void Apply(TeamManageLobbySelectUI.BTN type)
    {
        btnType = type;

        switch (type)
        {
            case TeamManageLobbySelectUI.BTN.Roster_A: { SetRoster(1); } break;
            case TeamManageLobbySelectUI.BTN.Roster_B: { SetRoster(2); } break;
            case TeamManageLobbySelectUI.BTN.PlayerUpgrade: { SetPlayerUpgrade(); } break;
            case TeamManageLobbySelectUI.BTN.PlayerTrade: { SetPlayerTrade(); } break;
            case TeamManageLobbySelectUI.BTN.PlayerInven: { SetPlayerInven(); } break;
            case TeamManageLobbySelectUI.BTN.EquipManage: { SetEquipManage(); } break;
        }
    }

    /// <summary>
    /// Rosters 1 and 2 get different title IDs. An unlocked roster shows its deck name, its price
    /// and its overall on the progress bar; a locked one shows the unlock cost and the lock
    /// overlay.
    /// </summary>
    private void SetRoster(int roster)
    {
        SetTitle((roster == 1) ? 901046 : 901047);

        int ovr = 0;
        bool m_IsUnLock = Manage.Utility.IsValidRoster(roster);
        if (m_IsUnLock)
        {
            ovr = Manage.Utility.GetLineupTotalOverall(roster);
            string price = Manage.Utility.GetMoneyText(Manage.Utility.GetRosterPrice(roster));
            var lineupName = Manage.Utility.GetTeamDeckName(roster);
            // An empty deck name is shown as "-" so the row is never blank.
            if (lineupName.Equals(string.Empty))
            {
                lineupName = "-";
            }
            SetDescInfo(0, 901052, lineupName);
            SetDescInfo(1, 901053, price);
            UIUtil.SetActive(sprite_Background, true);
            UIUtil.SetActive(go_LockGroup, false);
        }
        else
        {
            // The unlock cost always comes from the table row for 2, whichever roster this tile
            // shows. If that row is missing, the method returns before the progress and event
            // groups are updated.
            var data = ManageRosterAddTBL.GetData(2);
            if (null == data) { return; }

            string price = string.Empty;
            int descID = 0;
            // A positive cash cost takes priority and chooses the cash text ID; otherwise the
            // money cost and its text ID are used. Example: rosterAddCash 0 and rosterAddMoney
            // 3000 format 3000 with the money text.
            if (0 < data.rosterAddCash)
            {
                price = Manage.Utility.GetMoneyText(data.rosterAddCash);
                descID = 901061;
            }
            else
            {
                price = Manage.Utility.GetMoneyText(data.rosterAddMoney);
                descID = 901062;
            }

            SetDescInfo(0, 901059, string.Empty);
            SetDescInfo(1, 901060, Manage.Utility.GetStringFormat(descID, price));
            UIUtil.SetActive(sprite_Background, false);
            UIUtil.SetActive(go_LockGroup, true);
        }
        // ovr stays 0 for a locked roster, and the progress group is hidden in that case anyway.
        SetProgressInfo(ovr, m_IsUnLock);
        SetEvnetInfo(false);
    }

    private void SetPlayerUpgrade()
    {
        SetTitle(901048);

        int canManageCount = Manage.Utility.GetEnchantableCardCount();
        SetDescInfo(0, 901054, Manage.Utility.GetStringFormat(901063, canManageCount));

        byte trainingCount = Singleton<TrainingManager>.Inst.lobbyData.trainingCount;
        SetDescInfo(1, 901055, Manage.Utility.GetStringFormat(901064, trainingCount));

        SetProgressInfo(0, false);
        // The event marker shows only when eventEnchantRate is above 100: 101 shows it, 100 hides
        // it.
        SetEvnetInfo((100 < Singleton<TrainingManager>.Inst.lobbyData.eventEnchantRate) ? true : false);
    }

    private void SetPlayerTrade()
    {
        SetTitle(901049);

        int overallCount = Singleton<CardManager>.Inst.GetNonRosterPlayers().Count;
        SetDescInfo(0, 901056, overallCount.ToString());

        SetProgressInfo(0, false);

        SetEvnetInfo(false);
    }

    /// <summary>
    /// Writes only row 0, as SetPlayerTrade also does, so row 1 keeps whatever text it had before.
    /// </summary>
    private void SetPlayerInven()
    {
        SetTitle(901050);

        int invenCount = Singleton<CardManager>.Inst.invenCount;
        int cardCount = Singleton<CardManager>.Inst.cardCount;
        // Shows cards held against capacity; for example, 35 cards in a 50-slot inventory gives
        // "35/50".
        SetDescInfo(0, 901057, string.Format("{0}/{1}", cardCount, invenCount));

        SetProgressInfo(0, false);

        SetEvnetInfo(false);
    }

    private void SetEquipManage()
    {
        SetTitle(901051);

        // 소유중인 의상 개수
        int equipedCount = Singleton<EquipManager>.Inst.GetNoneEquipsCount();

        // 의상창고 개수
        List<ItemData> uniforms = new List<ItemData>();
        // Stays 0 when GatherItemByEffCategory reports failure for category 5; otherwise it is the
        // number of items gathered.
        int waitInvenCount = 0;
        if (Singleton<ItemManager>.Inst.
            GatherItemByEffCategory(5, out uniforms))
        {
            waitInvenCount = uniforms.Count;
        }

        SetDescInfo(0, 901065, equipedCount.ToString());
        SetDescInfo(1, 901066, waitInvenCount.ToString());

        SetProgressInfo(0, false);
        SetEvnetInfo(false);
    }
    #endregion

    #region Control FUNCTION
    private void SetTitle(int stringID)
    {
        UIUtil.SetLabel(label_Title, stringID);
    }

    /// <summary>
    /// index must be 0 or 1 to fit the label arrays; an index outside them throws.
    /// </summary>
    private void SetDescInfo(int index, int descTitleID, string desc)
    {
        UIUtil.SetLabel(label_DescTitle[index], descTitleID);
        UIUtil.SetLabel(label_Desc[index], desc);
    }

    /// <summary>
    /// The bar fill is ovr divided by 150, so an overall of 75 fills half the bar and values above
    /// 150 give more than 1. Nothing is written while inactive.
    /// </summary>
    private void SetProgressInfo(int ovr, bool isActive)
    {
        UIUtil.SetActive(goProgressGroup, isActive);

        if (true == isActive)
        {
            UIUtil.SetLabel(this.label_ProgressRate, ovr);
            UIUtil.SetLabel(this.label_Overall, Manage.Utility.GetString(900912));
            UIUtil.SetProgressBar(uiProgressInfo, ovr / 150f);
        }
    }

    private void SetEvnetInfo(bool isActive)
    {
        UIUtil.SetActive(go_EventGroup, isActive);
    }

    /// <summary>
    /// The pressed state uses sprite "PATTERN_003" and Color_07 for every label. The released state
    /// uses "PATTERN_002" with separate colours for the title, the row titles and the row values.
    /// Only the first two rows are recoloured.
    /// </summary>
    private void RefreshUIByMouseClickEvent(bool isPress)
    {
        UIUtil.SetSprite(this.sprite_Background, "PATTERN_00" + ((isPress) ? 3 : 2), true);

        label_Title.color = (isPress) ? CustomColor.Color_07 : CustomColor.Color_08;
        for (int i = 0; i < 2; i++)
        {
            label_DescTitle[i].color = (isPress) ? CustomColor.Color_07 : CustomColor.Color_10;
            label_Desc[i].color = (isPress) ? CustomColor.Color_07 : CustomColor.Color_19;
        }
    }
    #endregion

    #region Event FUNCTION
    public void OnPress()
    {
        RefreshUIByMouseClickEvent(true);
    }

    public void OnRelease()
    {
        RefreshUIByMouseClickEvent(false);
    }

    /// <summary>
    /// Each handler below sends one fixed sub-scene type and does nothing when no listener is set.
    /// </summary>
    public void OnRosterA()
    {
        if (null != onClickAction)
        {
            onClickAction(TeamManageSubScene.Type.Roster_A);
        }
    }

    public void OnRosterB() 
    {
        if (null != onClickAction)
        {
            onClickAction(TeamManageSubScene.Type.Roster_B);
        }
    }
    public void OnPlayerInven() 
    {
        if (null != onClickAction)
        {
            onClickAction(TeamManageSubScene.Type.PlayerInven);
        }
    }

    public void OnPlayerTrade() 
    {
        if (null != onClickAction)
        {
            onClickAction(TeamManageSubScene.Type.PlayerTrade);
        }
    }

    public void OnPlayerUpgrade() 
    {
       
        if ( null != onClickAction )
        {
            onClickAction(TeamManageSubScene.Type.PlayerUpgrade);
        }
    }

    public void OnEquipManage()
    {
        if (null != onClickAction)
        {
            onClickAction(TeamManageSubScene.Type.EquipManage);
        }
    }

    #endregion
}
