/*
 * Drives one step of the equipment flow as a state screen that combines a player info panel, the
 * selectable player list and a set-effect indicator, and relays their events outward. Init wires
 * the child panels' callbacks to local handlers, which play a sound where they need one and invoke
 * the matching public delegate. Apply then refreshes every panel from one SetInfo. Two toggles are
 * kept: a set on/off flag that OnClickSetOnOff flips only while setInfo.isSetEquip was true, and
 * an in-game display flag stored in PlayerPrefs. EquipSetOnOffUI draws the set indicator from the
 * selected player's set count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentPlayerSelectStepUI : UIBase, IState
{
    public dgOnUIEventArg1 onClickCard;
    public dgOnRosterFilter onRosterFilter;
    public dgOnPositionFilter onPosFilter;
    public dgOnPlayerSort onPlayerSort;
    public dgOnUIEvent onEnterEvent;

    public delegate void dgOnRosterFilter(TeamManage.Equip.RosterType type);
    public delegate void dgOnPositionFilter(TeamManage.Equip.PlayerFilterType type);
    public delegate void dgOnPlayerSort(TeamManage.Equip.PlayerSortType type);

    [SerializeField]
    private UIButtonEx buttonEx_NextStep;
    [SerializeField]
    private UIButtonEx buttonEx_SetCollection;
    [SerializeField]
    private UISprite sprite_InGameOnOff;

    public Action<PlayerEquipManage.StepType> onChangeStep;
    public Action<int> onSelectPlayerEquip;
    public Action onEquipExpUp;
    public Action onEquipTranscend;
    public Action onEquipDetail;
    public Action onUnEquip;
    public Action onEquipCancel;

    public EquipmentPlayerSelectPlayerInfoUI uiPlayerInfo;
    public EquipmentPlayerSelectPlayerListUI uiPlayerList;
    public EquipSetOnOffUI uiSetOnOff;

    /// <summary>
    /// isSetEquip mirrors setInfo.isSetEquip from the last ApplySetOnOff. isSetOn is the set
    /// toggle, and after each apply it is false whenever isSetEquip is false.
    /// </summary>
    private bool isSetEquip = false;
    private bool isSetOn = false;
    /// <summary>
    /// Stored in PlayerPrefs, so the value survives restarts and is shared by every instance of
    /// this screen.
    /// </summary>
    private int inGameEquipOn
    {
        get { return PlayerPrefs.GetInt("InGame_Display_Goggle", 0); }
        set { PlayerPrefs.SetInt("InGame_Display_Goggle", value); }
    }
    /// <summary>
    /// True only when the stored value is positive: 0 or -1 read as off, while 1 or 5 read as on.
    /// The setter always writes 0 or 1.
    /// </summary>
    private bool isInGameOn
    { 
        get
        {
            return (0 >= inGameEquipOn ? 0 : 1) > 0;
        }
        set 
        {
            inGameEquipOn = (value == false) ? 0 : 1;
        }
    }

    /// <summary>
    /// Child panels are optional, and each one present is initialized before its callbacks are
    /// assigned. The set toggle starts off, and the set collection button is configured but hidden.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiPlayerInfo)
        {
            uiPlayerInfo.Init();
            uiPlayerInfo.onPlayerEquip = OnSelectPlayerEquip;
            uiPlayerInfo.onEquipExpUp = OnEquipExpUp;
            uiPlayerInfo.onEquipTranscend = OnEquipTranscend;
            uiPlayerInfo.onEquipDetail = OnEquipDetail;
            uiPlayerInfo.onUnEquip = OnUnEquip;
            uiPlayerInfo.onEquipCancel = OnEquipCancel;
        }

        if (null != uiPlayerList)
        {
            uiPlayerList.Init();
            uiPlayerList.onClickCard = OnClickPlayer;
        }

        if (uiSetOnOff != null)
        {
            uiSetOnOff.Init();
            OnSetOnOff(false);
        }

        UIUtil.SetButton(buttonEx_SetCollection, true, 932133);
        UIUtil.SetActive(buttonEx_SetCollection, false);

        UIUtil.SetButton(buttonEx_NextStep, true, 929058);
    }

    /// <summary>
    /// Closes any open filter or sort box first, then refreshes the info panel, the list and the
    /// set indicator. Last, it restores the in-game sprite from the stored preference. uiPlayerList
    /// and uiSetOnOff must be assigned here, even though Init works without them.
    /// </summary>
    public void Apply(PlayerEquipManage.SetInfo setInfo, List<PlayerBase> pList)
    {
        uiPlayerList.OnCloseBox();
        ApplyPlayerInfo(setInfo);
        ApplyPlayerList(setInfo, pList);
        ApplySetOnOff(setInfo);
        SetInGameOnOff();
    }

    public void ApplyPlayerInfo(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiPlayerInfo)
        {
            uiPlayerInfo.Apply(setInfo);
        }
    }

    public void ApplyPlayerList(PlayerEquipManage.SetInfo setInfo, List<PlayerBase> pList)
    {
        if (null != uiPlayerList)
        {
            uiPlayerList.Apply(setInfo, pList);
        }
    }

    public void ApplySetOnOff(PlayerEquipManage.SetInfo setInfo)
    {
        isSetEquip = setInfo.isSetEquip;
        uiSetOnOff.Apply(setInfo.selPlayer);
        // Keeps the toggle on only if it was already on and the new setInfo still allows it. For
        // example, with isSetOn true, applying a setInfo whose isSetEquip is false turns it off,
        // and applying one that allows it again does not turn it back on.
        OnSetOnOff(isSetEquip && isSetOn);
    }

    public void RefreshSort(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerList.RefreshSort(setInfo);
    }

    public void RefreshFilter(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerList.RefreshFilter(setInfo);
    }

    /// <summary>
    /// Updates the selection without rebuilding the list. The info panel and the row highlights
    /// follow the new selection, and the set indicator and toggle are re-evaluated for
    /// setInfo.selPlayer.
    /// </summary>
    public void SetPlayerSelected(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerInfo.Apply(setInfo);
        uiPlayerInfo.SetSelected(setInfo);
        uiPlayerList.SetPlayerSelected(setInfo);
        ApplySetOnOff(setInfo);
    }

    void OnSelectPlayerEquip(int itemID)
    {
        if (onSelectPlayerEquip != null)
        {
            onSelectPlayerEquip(itemID);
        }
    }

    public void OnClickPlayer(int uID)
    {
        if (onClickCard != null)
        {
            onClickCard(uID);
        }
    }

    /// <summary>
    /// Always requests the EquipSelect step; the handler of onChangeStep performs the transition.
    /// </summary>
    public void OnClickNextStep()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
        if (onChangeStep != null)
        {
            onChangeStep(PlayerEquipManage.StepType.EquipSelect);
        }
    }

    public void OnEquipExpUp()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onEquipExpUp != null)
        {
            onEquipExpUp();
        }
    }

    public void OnEquipTranscend()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onEquipTranscend != null)
        {
            onEquipTranscend();
        }
    }

    void OnEquipDetail()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onEquipDetail != null)
        {
            onEquipDetail();
        }
    }

    void OnUnEquip()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onUnEquip != null)
        {
            onUnEquip();
        }
    }

    void OnEquipCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onEquipCancel != null)
        {
            onEquipCancel();
        }
    }

    public void OnSetCollection()
    {
        EquipSetCollectionBoxUI.Open();
    }

    /// <summary>
    /// While the current setup has no set, this shows a message instead of toggling.
    /// </summary>
    public void OnClickSetOnOff()
    {
        if (isSetEquip == false)
        {
            MessageUI.Active(932126);
            return;
        }

        OnSetOnOff(!isSetOn);
    }

    public void OnSetDetailOn()
    {
        if (uiSetOnOff != null)
        {
            uiSetOnOff.OnSetDetailOn();
        }
    }

    public void OnSetDetailOff()
    {
        if (uiSetOnOff != null)
        {
            uiSetOnOff.OnSetDetailOff();
        }
    }

    /// <summary>
    /// Only records the flag. The indicator's look is set separately, by EquipSetOnOffUI from the
    /// player's set count.
    /// </summary>
    public void OnSetOnOff(bool bActive)
    {
        isSetOn = bActive;
    }

    /// <summary>
    /// Flips the stored preference first so that both the sprite and the message reflect the new
    /// state: turning it on shows 932147 and turning it off shows 932148.
    /// </summary>
    public void OnInGameOnOff()
    {
        isInGameOn = !isInGameOn;
        SetInGameOnOff();              
        MessageUI.Active((!isInGameOn) ? 932148 : 932147);
        AppSound.PlayUISound(UIEffectSound.Ok, true);
    }

    void SetInGameOnOff()
    {
        UIUtil.SetSprite(sprite_InGameOnOff, (!isInGameOn) ? "BTN_04_05" : "BTN_05_05");
    }
    
    /// <summary>
    /// The screen is made active before onEnterEvent is raised, so the handler sees it shown.
    /// </summary>
    public void Enter()
    {
        SetActive(true);

        if (onEnterEvent != null)
        {
            onEnterEvent();
        }
    }

    public void Execute()
    {
           
    }

    public void Exit()
    {
        SetActive(false);
    }
}

/// <summary>
/// A serializable helper held in the step UI's inspector data rather than a component; its owner
/// drives it through Init and Apply.
/// </summary>
[Serializable]
public class EquipSetOnOffUI
{
    [SerializeField]
    private UISprite sprite_SetOnOff;
    [SerializeField]
    private UILabel label_SetOnOff;

    [SerializeField]
    private EquipSetActiveDetailViewUI uiSetDetailView;
    
    private Color color_SpriteOn;
    private Color color_SpriteOff;
    private Color color_LabelOn;
    private Color color_LabelOff;
        
    /// <summary>
    /// Colors come from ContentsColorTBL by fixed IDs, so Init must run before Apply or the
    /// indicator uses default colors. uiSetDetailView must be assigned here, while Apply and the
    /// detail toggles check for its absence.
    /// </summary>
    public void Init()
    {
        color_SpriteOn = ContentsColorTBL.GetColor(12);
        color_SpriteOff = ContentsColorTBL.GetColor(8);
        color_LabelOn = ContentsColorTBL.GetColor(7);
        color_LabelOff = ContentsColorTBL.GetColor(10);
        
        uiSetDetailView.Init();
    }

    public void Apply(PlayerBase player)
    {
        // The on/off look is updated only when a detail view is assigned.
        if (null != uiSetDetailView)
        {
            uiSetDetailView.Apply(player);
            
            SetActiveOnOff(player);
        }
    }

    /// <summary>
    /// A player shows the on look when equipment.GetSetCount() returns more than zero; a null
    /// player shows the off look.
    /// </summary>
    void SetActiveOnOff(PlayerBase player)
    {
        if (player != null)
        {
            SetActiveOnOff(player.equipment.GetSetCount() > 0);
        }
        else
        {
            SetActiveOnOff(false);
        }
    }

    /// <summary>
    /// Sprite color, label text and label color all switch on the same flag, so the three always
    /// agree.
    /// </summary>
    void SetActiveOnOff(bool bActive)
    {
        UIUtil.SetColor(sprite_SetOnOff, (bActive == false) ? color_SpriteOff : color_SpriteOn);
        UIUtil.SetLabel(label_SetOnOff, (bActive == false) ? 932146 : 932145);
        UIUtil.SetColor(label_SetOnOff, (bActive == false) ? color_LabelOff : color_LabelOn);        
    }

    public void OnSetDetailOn()
    {
        if (null != uiSetDetailView)
        {
            uiSetDetailView.SetActive(true);
        }
    }

    public void OnSetDetailOff()
    {
        if (null != uiSetDetailView)
        {
            uiSetDetailView.SetActive(false);
        }
    }
}
