/*
 * Shows the selected player's panel in the equipment screen: base info, a batter or pitcher
 * silhouette, the equipment slot widgets, the summed stats and a detail view of the equipment in
 * focus. Init must run first, because it initialises the child widgets and connects their
 * callbacks to private relays, which forward to the public actions only when those are set. Apply
 * rebuilds everything from setInfo.selPlayer, while SetSelected refreshes only the slot highlight,
 * the stats and the detail view.
 */
using UnityEngine;
using System;

using Unit;

public class EquipmentEquipSelectPlayerInfoUI : UIBase
{
	public Action<int> onPlayerEquip;
	public Action onEquipExpUp;
	public Action onEquipTranscend;
	public Action onEquipDetail;
	public Action onUnEquip;
	public Action onEquipCancel;

	[SerializeField]	Unit.PlayerBaseUI uiPlayerBase;
	[SerializeField]	AddStatUnitUI uiAddStatUnits;
	[SerializeField]	EquipmentEquipInfoItemUI[] uiEquipInfoItems;
	[SerializeField]	EquipDetailViewItemUI uiDetailViewItem;
	[SerializeField]	UISprite sprite_Shihouette;

	public override void Init()
	{
		base.Init();

		uiAddStatUnits.Init();

		if( uiEquipInfoItems != null && 0 < uiEquipInfoItems.Length )
		{
			foreach( EquipmentEquipInfoItemUI itemUI in uiEquipInfoItems )
			{
				itemUI.Init();
				itemUI.onClickEquipSelect = OnClickPlayerEquip;
			}
		}

		if( null != uiDetailViewItem )
		{
			uiDetailViewItem.Init();
			uiDetailViewItem.onEquipExpUp				= OnEquipExpUp;
			uiDetailViewItem.onEquipTranscend			= OnEquipTranscend;
			uiDetailViewItem.onEquipDetail				= OnEquipDetail;
			uiDetailViewItem.onUnEquip					= OnUnEquip;
			uiDetailViewItem.onEquipCancel				= OnEquipCancel;
		}
	}
	
	/// <summary>
	/// selPlayer must be non-null here, because SetEquipInfos reads isPitcher and GetEquipList from
	/// it without checking.
	/// </summary>
	public void Apply( PlayerEquipManage.SetInfo setInfo )
	{
		SetPlayerBase( setInfo.selPlayer );

		SetEquipInfos( setInfo.selPlayer );

		SetPlayerSilhouette( setInfo.selPlayer );
		
		SetPlayerStat( setInfo );

		SetDeatilView( setInfo );
	}

	/// <summary>
	/// Highlights the slot whose item matches equipModeEQBase and clears the highlight on all the
	/// others.
	/// </summary>
	public void SetSelected( PlayerEquipManage.SetInfo setInfo )
	{
		foreach( EquipmentEquipInfoItemUI item in uiEquipInfoItems )
		{
			item.SetSelected( setInfo.equipModeEQBase );
		}

		SetPlayerStat( setInfo );

		SetDeatilView( setInfo );
	}
	#region UI Event
	void OnClickPlayerEquip( int itemID )
	{
		if( onPlayerEquip != null )
		{
			onPlayerEquip( itemID );
		}
	}

	void OnEquipExpUp()
	{
		if( onEquipExpUp != null )
		{
			onEquipExpUp();
		}
	}

	void OnEquipTranscend()
	{
		if( onEquipTranscend != null )
		{
			onEquipTranscend();
		}
	}

	void OnEquipDetail()
	{
		if( onEquipDetail != null )
		{
			onEquipDetail();
		}
	}

	void OnUnEquip()
	{
		if( onUnEquip != null )
		{
			onUnEquip();
		}
	}

	void OnEquipCancel()
	{
		if( onEquipCancel != null )
		{
			onEquipCancel();
		}
	}
	#endregion UI Event

	#region Private
	void SetPlayerBase( PlayerBase player )
	{
		if( player != null && null != uiPlayerBase)
		{
			uiPlayerBase.Apply( player );
		}
	}

	void SetPlayerStat( PlayerEquipManage.SetInfo setInfo )
	{
		uiAddStatUnits.Apply( setInfo );
	}

	/// <summary>
	/// Array position i goes to the i-th slot widget, so the six-entry array limits how many
	/// widgets can be filled.
	/// </summary>
	void SetEquipInfos( PlayerBase player, ItemData itemData = null )
	{
		if( uiEquipInfoItems != null && 0 < uiEquipInfoItems.Length )
		{
			int index = 0;
			// 클라이언트상의 장착된 장비 정보를 유닛리시트로 Create
			ItemUnitEx[] itemArray = GetItemUnitList( player );

			// 장비 슬롯 정보 갱신
			foreach( EquipmentEquipInfoItemUI itemUI in uiEquipInfoItems )
			{
				itemUI.Apply( itemArray[index], index, player.isPitcher );
				index++;
			}
		}
	}

	void SetPlayerSilhouette( PlayerBase player )
	{
		if( player != null )
		{
			UIUtil.SetSprite( sprite_Shihouette, ( !player.isPitcher ) ? "TM_Playerbatter" : "TM_Playerpitcher", true );
		}
	}

	void SetDeatilView( PlayerEquipManage.SetInfo setInfo )
	{
		if( null != uiDetailViewItem )
		{
			// The detail view is filled on every call but is only visible when isEquipModeItem is
			// true.
			uiDetailViewItem.SetActive( setInfo.isEquipModeItem );
			uiDetailViewItem.Apply( setInfo.equipModeEQBase );
		}
	}

	ItemUnitEx[] GetItemUnitList( PlayerBase playerBase )
	{
		//장착된 아이템들이 어떤 슬롯에 껴있는지 정보를 갖고 있지 않기 때문에
		//아이템 유닛의 타입과 인벤토리에 존재하는지 유무로 슬롯을 찾아내는
		//방식으로 코딩 되어있습니다.

		System.Collections.Generic.List<EquipUnit> lstEquipData = playerBase.GetEquipList();
		ItemUnitEx[] ItemUnitList = new ItemUnitEx[6];
		Array.Clear( ItemUnitList, 0, 6 );

		// A player with no equipment gets an all-null array, so every slot shows as empty.
		if( 0 >= lstEquipData.Count )
		{
			return ItemUnitList;
		}

		// For each slot 0 to 5, the first equipped unit whose type matches fills it, and later
		// matches are ignored. For example, one equip matching slot 2 gives [null, null, unit,
		// null, null, null].
		for( int i = 0; i < 6; i++ )
		{
			for( int j = 0; j < lstEquipData.Count; j++ )
			{
				if( EquipListTBL.IsMatchType( i, lstEquipData[j].equipData.uniqueID ) && null == ItemUnitList[i] )
				{
					ItemUnitList[i] = lstEquipData[j].itemUnit;
				}
			}
		}

		return ItemUnitList;
	}
	#endregion Private
}
