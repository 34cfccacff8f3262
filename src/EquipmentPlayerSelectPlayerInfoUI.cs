using System;
using System.Collections.Generic;
using UnityEngine;

using Unit;
using UnitEnum;

/// <summary>선택된 선수의 정보 UI</summary>
public class EquipmentPlayerSelectPlayerInfoUI : UIBase
{
	public Action<int>  onPlayerEquip;

    public Action onEquipExpUp;     //강화 버튼 클릭
    public Action onEquipTranscend; //초월 버튼 클릭
    public Action onEquipDetail;    //상세 버튼 클릭
    public Action onUnEquip;
    public Action onEquipCancel;

	//기본 정보
	[SerializeField] PlayerBaseUI uiPlayerBase;

	//스탯 정보
	[SerializeField] PlayerStatUI uiPlayerStat;

    [SerializeField] PlayerStatUI uiAddStat;

    [SerializeField] EquipmentEquipInfoItemUI[] uiEquipInfoItems;
    [SerializeField] EquipDetailViewItemUI uiDetailViewItem;

	[SerializeField] UISprite sprite_Shihouette;

	//원본 스탯 표시
	private Bit32Flag noneEquipFlag = new Bit32Flag();
	//추가 스탯 표시
	private Bit32Flag addEquipFlag = new Bit32Flag();

	public EquipmentPlayerSelectPlayerInfoUI() { }

    public override void Init()
    {
        base.Init();

        // Both flags hold GLOVE, BATSHOES and PITCHERSHOES; addEquipFlag also holds CAP, so CAP is
        // the only type the two reads differ by.
        noneEquipFlag.Active(new int[]{ (int)EQUIP_TYPE.GLOVE, (int)EQUIP_TYPE.BATSHOES, (int)EQUIP_TYPE.PITCHERSHOES });
        addEquipFlag.Active(new int[]{ (int)EQUIP_TYPE.GLOVE, (int)EQUIP_TYPE.BATSHOES, (int)EQUIP_TYPE.PITCHERSHOES, (int)EQUIP_TYPE.CAP});

        if (null != uiEquipInfoItems && 0 < uiEquipInfoItems.Length) {
            foreach (var item in uiEquipInfoItems) {
                item.Init();
                item.onClickEquipSelect = OnClickPlayerEquip;
            }
        }
        if (null != uiDetailViewItem) {
            uiDetailViewItem.Init();
            uiDetailViewItem.onEquipExpUp    = OnEquipExpUp;
            uiDetailViewItem.onEquipTranscend= OnEquipTranscend;
            uiDetailViewItem.onEquipDetail   = OnEquipDetail;
            uiDetailViewItem.onUnEquip       = OnUnEquip;
            uiDetailViewItem.onEquipCancel   = OnEquipCancel;
        }
    }

    private void OnClickPlayerEquip(int itemID)
    {
        onPlayerEquip?.Invoke(itemID);
    }

    public void Apply(PlayerEquipManage.SetInfo setInfo)
    {
        SetPlayerBase(setInfo.selPlayer);
        SetPlayerStat(setInfo.selPlayer);
        SetAddPlayerStat(setInfo.selPlayer);
        SetEquipInfos(setInfo);
        SetPlayerSilhouette(setInfo.selPlayer);
        SetDeatilView(setInfo);
    }

    /// <summary>
    /// uiEquipInfoItems is not null-checked here, unlike in Init and SetEquipInfos.
    /// </summary>
    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        foreach (var item in uiEquipInfoItems) {
            item.SetSelected(setInfo.playerModeEQBase);
        }
        SetDeatilView(setInfo);
    }

    private void SetPlayerBase(PlayerBase player)
    {
        if (null == player || null == uiPlayerBase)
            return;
        
        uiPlayerBase.Apply(player);
    }

    /// <summary>
    /// Pitchers and batters each fill seven rows in this fixed order; SetAddPlayerStat uses the
    /// same order so row indexes match.
    /// </summary>
    private void SetPlayerStat(PlayerBase player)
    {
        if (null == player || null == uiPlayerStat)
            return;

        var index = 0;
		var valueFlag = noneEquipFlag; //null장비 는 기본값으로 표시;

		if(player.isPitcher)
        {
            uiPlayerStat.SetType(index++, PlayerStat.P_Control);
            uiPlayerStat.SetType(index++, PlayerStat.P_Movement);
            uiPlayerStat.SetType(index++, PlayerStat.P_Power);
            uiPlayerStat.SetType(index++, PlayerStat.P_Speed);
            uiPlayerStat.SetType(index++, PlayerStat.P_Stamina);
            uiPlayerStat.SetType(index++, PlayerStat.P_Spirits);
            uiPlayerStat.SetType(index++, PlayerStat.P_Recovery);
        }
        else
        {
            uiPlayerStat.SetType(index++, PlayerStat.B_LContact);
            uiPlayerStat.SetType(index++, PlayerStat.B_RContact);
            uiPlayerStat.SetType(index++, PlayerStat.B_Power);
            uiPlayerStat.SetType(index++, PlayerStat.B_Eye);
            uiPlayerStat.SetType(index++, PlayerStat.B_Speed);
            uiPlayerStat.SetType(index++, PlayerStat.B_Defense);
            uiPlayerStat.SetType(index++, PlayerStat.B_Throw);
        }

        uiPlayerStat.Apply(player, valueFlag);
    }

    private void SetAddPlayerStat(PlayerBase player)
    {
        if (null == player || null == uiAddStat)
            return;

        var index = 0;

        if (player.isPitcher)
        {
            SetAddStatActive((index++), player, PlayerStat.P_Control);
            SetAddStatActive((index++), player, PlayerStat.P_Movement);
            SetAddStatActive((index++), player, PlayerStat.P_Power);
            SetAddStatActive((index++), player, PlayerStat.P_Speed);
            SetAddStatActive((index++), player, PlayerStat.P_Stamina);
            SetAddStatActive((index++), player, PlayerStat.P_Spirits);
            SetAddStatActive((index++), player, PlayerStat.P_Recovery);
        }
        else
        {
            SetAddStatActive((index++), player, PlayerStat.B_LContact);
            SetAddStatActive((index++), player, PlayerStat.B_RContact);
            SetAddStatActive((index++), player, PlayerStat.B_Power);
            SetAddStatActive((index++), player, PlayerStat.B_Eye);
            SetAddStatActive((index++), player, PlayerStat.B_Speed);
            SetAddStatActive((index++), player, PlayerStat.B_Defense);
            SetAddStatActive((index++), player, PlayerStat.B_Throw);
        }
        uiAddStat.Apply(player, addEquipFlag);
    }

    /// <summary>
    /// The return value is always false and no caller uses it.
    /// </summary>
    private bool SetAddStatActive(int index, PlayerBase player, PlayerStat type)
    {
		int baseValue = player.GetStat(ConvertTo(type), noneEquipFlag); //원본스탯
		int newValue = player.GetStat(ConvertTo(type), addEquipFlag);   //추가 스탯

		//값이 다르면 추가 스탯 표시
		uiAddStat.SetType(index, type);
        uiAddStat.SetActive(index, (baseValue != newValue));

		return false;
	}

    /// <summary>
    /// Maps a display stat to the stat type used by GetStat; an unlisted stat yields
    /// PlayerAddStat.Max.
    /// </summary>
    private PlayerAddStat ConvertTo(PlayerStat stat)
    {
        switch (stat) {
        case PlayerStat.P_Power     : return PlayerAddStat.P_Power    ;
        case PlayerStat.P_Control   : return PlayerAddStat.P_Control  ;
        case PlayerStat.P_Movement  : return PlayerAddStat.P_Movement ;
        case PlayerStat.P_Speed     : return PlayerAddStat.P_Speed    ;
        case PlayerStat.P_Stamina   : return PlayerAddStat.P_Stamina  ;
        case PlayerStat.P_Spirits   : return PlayerAddStat.P_Spirits  ;
        case PlayerStat.P_Recovery  : return PlayerAddStat.P_Recovery ;
        case PlayerStat.B_RContact  : return PlayerAddStat.B_RContact ;
        case PlayerStat.B_LContact  : return PlayerAddStat.B_LContact ;
        case PlayerStat.B_Power     : return PlayerAddStat.B_Power    ;
        case PlayerStat.B_Eye       : return PlayerAddStat.B_Eye      ;
        case PlayerStat.B_Speed     : return PlayerAddStat.B_Speed    ;
        case PlayerStat.B_Defense   : return PlayerAddStat.B_Defense  ;
        case PlayerStat.B_Throw     : return PlayerAddStat.B_Throw    ;
        default                     : break;
        }
        return PlayerAddStat.Max;
    }
    

    /// <summary>
    /// equipData has EQUIP_TYPE.MAX entries, indexed by each slot's position, so this assumes no
    /// more slot items than that; empty slots receive null.
    /// </summary>
    private void SetEquipInfos(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiEquipInfoItems && 0 < uiEquipInfoItems.Length) {
            var index = 0;
            var equipData = GetItemUnitList(setInfo.selPlayer);
            foreach (var item in uiEquipInfoItems) {
                // setInfo.selPlayer is not null-checked here, unlike the other setters.
                item.Apply(equipData[index], index, setInfo.selPlayer.isPitcher);
                item.SetSelected(setInfo.playerModeEQBase);
                index++;
            }
        }
    }

    private void SetPlayerSilhouette(PlayerBase player)
    {
        if (null == player)
            return;

        //누끼 이미지
        UIUtil.SetSprite(sprite_Shihouette, (player.isPitcher) ? "TM_Playerpitcher" : "TM_Playerbatter");
    }

    private void SetDeatilView(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiDetailViewItem) {
            uiDetailViewItem.SetActive(setInfo.isPlayerModeItem);
            uiDetailViewItem.Apply(setInfo.playerModeEQBase);
        }
    }

    /// <summary>
    /// Builds one entry per equip type, null where the player has nothing of that type; with no
    /// gear every entry stays null.
    /// </summary>
    private ItemUnitEx[] GetItemUnitList(PlayerBase playerBase)
    {
        List<EquipUnit> playerEquips = playerBase.GetEquipList();

        var itemUnits = new ItemUnitEx[(int)EQUIP_TYPE.MAX];

        // A new array is already all null, so this clear changes nothing.
        Array.Clear(itemUnits, 0, (int)EQUIP_TYPE.MAX);

        if (playerEquips.Count <= 0) {
            return itemUnits;
        }

        // The first matching gear wins each type; later gear of the same type is skipped by the
        // null check. The continue only moves to the next gear.
        for (int i = 0; i < (int)EQUIP_TYPE.MAX; i++) {
            for (int j = 0; j < playerEquips.Count; j++) {
                if (EquipListTBL.IsMatchType(i, playerEquips[j].equipData.uniqueID) && itemUnits[i] == null) {
                    itemUnits[i] = playerEquips[j].itemUnit;
                    continue;
                }
            }
        }
        return itemUnits;
    }

    private void OnEquipExpUp()
    {
        onEquipExpUp?.Invoke();
    }

    private void OnEquipTranscend()
    {
        onEquipTranscend?.Invoke();
    }

    private void OnEquipDetail()
    {
        onEquipDetail?.Invoke();
    }

    private void OnUnEquip()
    {
        onUnEquip?.Invoke();
    }

    private void OnEquipCancel()
    {
        onEquipCancel?.Invoke();
    }

}
