/*
 * Shows one equipment slot: an item icon, the equipment's name and a stat summary, or a slot-type
 * placeholder sprite when no equipment data is found. Each Apply overload stores an ItemData or an
 * ItemUnitEx and then runs SetIcon, SetEquipName and SetEquipStat, which read those stored fields.
 * Whether eqData is null then decides whether the placeholder or the name, stat label and effect
 * root are visible. Clicks report the held unit's item ID through onClickEquipSelect, and
 * SetSelected highlights the slot by matching item IDs.
 */
using UnityEngine;
using System;
using System.Text;

using Unit;

public class EquipmentEquipInfoItemUI : UIBase, ItemUnitUI.ToolTip
{
	/// <summary>
	/// Raised with the held unit's item ID, and only while isValid is true.
	/// </summary>
	public Action<int> onClickEquipSelect;

	[SerializeField] private ItemUnitUX itemUnitUX;
	[SerializeField] private UISprite sprite_Selected;
	[SerializeField] private UISprite sprite_SlotIcon;
	[SerializeField] private UILabel label_EquipName;
	[SerializeField] private UILabel label_EquipStat;
	[SerializeField] private GameObject goEffectRoot;

	public ItemData data { get; private set; }
	public ItemUnitEx dataUnit { get; private set; }
	public PlayerEquipData eqData { get; private set; }
	public int slotIndex;
	/// <summary>
	/// Yields 0 when no unit is held, so SetEquipStat treats 0 &lt; itemID as meaning an item is
	/// present.
	/// </summary>
	public int itemID
	{
		get
		{
			return ( dataUnit == null ) ? 0 : dataUnit.itemID;
		}
	}
	/// <summary>
	/// Needs both a stored unit and that unit's own isValid flag; the click handlers, SetSelected
	/// and SetEquipName all depend on it.
	/// </summary>
	public bool isValid
	{
		get
		{
			return ( dataUnit != null && dataUnit.isValid );
		}
	}

	#region UI Event
	public void Awake()
	{
		// The icon widget has to be initialised before Clear hides its item root.
		itemUnitUX.Init(new UIResc(AppResc.uiItemUnit64EQ));

		Clear();
	}

	public void Clear()
	{
		UIUtil.SetActive( sprite_Selected, false );
		UIUtil.SetActive( itemUnitUX.goItemRoot, false );
	}

	/// <summary>
	/// Show and Hide switch the selection highlight together with the shared ItemToolTip singleton,
	/// so the highlight follows the tooltip.
	/// </summary>
	public void Show( ItemUnit item, GameObject go, float showTime = float.MaxValue )
	{
		UIUtil.SetActive( sprite_Selected, true );
		Singleton<ItemToolTip>.Inst.Show( item, go, showTime );
	}

	public void Hide()
	{
		UIUtil.SetActive( sprite_Selected, false );
		Singleton<ItemToolTip>.Inst.Hide();
	}

	/// <summary>
	/// Clears dataUnit so that SetIcon looks up the icon in ItemTBL by nItemID; the stat label is
	/// always hidden in this mode. With null data, the icon root and highlight end up hidden.
	/// </summary>
	public void Apply( ItemData itemData )
	{
		this.data = itemData;
		this.dataUnit = null;

		if( this.data == null )
		{
			UIUtil.SetActive( itemUnitUX.goItemRoot, false );
		}

		// 아이콘 설정
		SetIcon();

		if( this.data == null )
		{
			Clear();
		}

		UIUtil.SetActive(label_EquipStat, false);
	}

	/// <summary>
	/// Nulls data so that SetIcon uses the unit's own table data. When there is no unit, eqData
	/// stays null and the placeholder is chosen from the slot index and the pitcher flag.
	/// </summary>
	public void Apply(ItemUnitEx itemData, int index, bool bPitcher)
	{
		this.dataUnit = itemData;
		this.slotIndex = index;
		this.data = null;
		this.eqData = ( this.dataUnit == null ) ? null : Manage.Utility.GetEquipData( this.dataUnit.itemID );

		// 아이콘 설정
		UIUtil.SetActive( label_EquipStat, !SetIcon() );

		if( this.dataUnit == null )
		{
			Clear();
		}

		SetSlotIcon( index, bPitcher );

		SetEquipName();

		SetEquipStat();

		// These run last, so they settle visibility: without equip data only the placeholder
		// shows, and with it the placeholder is hidden while the name, stats and effect are shown.
		UIUtil.SetActive( sprite_SlotIcon, ( null == eqData ) );
		UIUtil.SetActive( label_EquipName, ( null != eqData ) );
		UIUtil.SetActive( label_EquipStat, ( null != eqData ) );
		UIUtil.SetActive( goEffectRoot, ( null != eqData ) );
	}

	/// <summary>
	/// Follows the same steps as the three-argument overload, but picks the placeholder from the
	/// equip data's type, and leaves data and slotIndex as they were.
	/// </summary>
	public void Apply(ItemUnitEx itemData)
	{
		this.dataUnit		= itemData;
		this.eqData			= ( this.dataUnit == null ) ? null : Manage.Utility.GetEquipData( this.dataUnit.itemID );

		// 아이콘 설정
		UIUtil.SetActive( label_EquipStat, !SetIcon() );

		if( this.dataUnit == null )
		{
			Clear();
		}

		SetSlotIcon( this.eqData );

		SetEquipName();

		SetEquipStat();

		UIUtil.SetActive( sprite_SlotIcon, ( null == eqData ) );
		UIUtil.SetActive( label_EquipName, ( null != eqData ) );
		UIUtil.SetActive( label_EquipStat, ( null != eqData ) );
		UIUtil.SetActive( goEffectRoot, ( null != eqData ) );
	}

	/// <summary>
	/// Registers this component as the tooltip handler of the icon's item unit, so it receives Show
	/// and Hide.
	/// </summary>
	public void ActiveToolTip()
	{
		itemUnitUX.gcItemUnit.SetToolTip( this, false );
	}

	/// <summary>
	/// Highlights only when this slot holds a valid unit whose item ID equals the given
	/// EquipBase's; a null argument or an empty slot clears the highlight.
	/// </summary>
	public void SetSelected( EquipBase _eqBase )
	{
		if( isValid && _eqBase != null )
		{
			SetSelected( _eqBase.itemID == this.itemID );
		}
		else
		{
			SetSelected( false );
		}
	}

	public void SetSelected( bool bActive )
	{
		UIUtil.SetActive( sprite_Selected, bActive );
	}

	public void SetSlotIndex( int index )
	{
	}
	#endregion Event

	#region UI Event
	public void OnClickEquipSelect()
	{
		if( !isValid )
		{
			return;
		}

		if( onClickEquipSelect != null )
		{
			onClickEquipSelect( this.dataUnit.itemID );
		}
	}

	/// <summary>
	/// Unlike OnClickEquipSelect, this plays the menu sound first, even when the slot is empty.
	/// </summary>
	public void OnClickItem()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		if( isValid && onClickEquipSelect != null )
		{
			onClickEquipSelect( this.dataUnit.itemID );
		}
	}
	#endregion UI Event

	#region Private
	void SetStatValue()
	{
		if (this.dataUnit != null)
		{
			UIUtil.SetActive(label_EquipStat, true);
			PlayerEquipData eqData = EquipListTBL.GetData(this.dataUnit.itemData.itemEffectValue);
			if (eqData != null)
			{
				StringBuilder strStat = new StringBuilder();
				strStat.Length = 0;
				foreach (AddStatData stat in eqData.addStat)
				{
					if (!stat.isValid)
						continue;

					if (0 < strStat.Length)
						strStat.Append(" / ");

					strStat.Append(Manage.Utility.GetAddStatName(stat.statType));
					strStat.Append(string.Format(" +{0}", stat.statValue));
				}
			}
		}
		else
		{
			UIUtil.SetActive(label_EquipStat, false);
		}
	}

	/// <summary>
	/// The table data from data is looked up first, but a stored dataUnit overrides it. Returns
	/// true only when table data was found and the icon applied; on false, goItemRoot keeps its
	/// previous state.
	/// </summary>
	bool SetIcon()
	{
		ItemTBLData itemData = null;

		if( this.data != null )
		{
			itemData = ItemTBL.GetData( this.data.nItemID );
		}

		if( this.dataUnit != null )
		{
			itemData = this.dataUnit.itemData;
		}

		if( itemData != null )
		{
			UIUtil.SetActive( itemUnitUX.goItemRoot, true );
			itemUnitUX.Apply( new ItemUnit( itemData.uID ), true, true );
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// Writes the name only for a valid unit; otherwise the label keeps its previous text.
	/// </summary>
	void SetEquipName()
	{
		if (this.dataUnit != null && this.dataUnit.isValid)
		{
			UIUtil.SetLabel(label_EquipName, this.dataUnit.itemData.itemName);
		}
	}

	/// <summary>
	/// Joins each non-null valid stat as "&lt;name&gt; +&lt;value&gt;" with " / ", so stat values 5
	/// and 3 give "&lt;name1&gt; +5 / &lt;name2&gt; +3". The result is empty when itemID is 0 or
	/// the lookup fails.
	/// </summary>
	void SetEquipStat()
	{
		StringBuilder strStat = new StringBuilder();
		strStat.Length = 0;
		PlayerEquipData eqData = null;
		if (0 < this.itemID && Manage.Utility.GetEquipData(this.itemID, out eqData))
		{
			foreach (AddStatData stat in eqData.addStat)
			{
				if (null == stat || !stat.isValid)
					continue;

				if (0 < strStat.Length)
					strStat.Append(" / ");

				strStat.Append(Manage.Utility.GetAddStatName(stat.statType)).Append(string.Format(" +{0}", stat.statValue));
			}
		}

		UIUtil.SetLabel(label_EquipStat, strStat.ToString());
	}

	void SetSlotIcon( int index, bool bPitcher )
	{
		UIUtil.SetSprite( sprite_SlotIcon, GetSlotIconName( index, bPitcher ), false );
	}

	void SetSlotIcon( PlayerEquipData _eqData )
	{
		UIUtil.SetSprite( sprite_SlotIcon, GetSlotIconName( _eqData ), false );
	}

	/// <summary>
	/// Maps slot indices 0 to 5 and the pitcher flag to a sprite name; any other index gives an
	/// empty string.
	/// </summary>
	string GetSlotIconName(int index, bool bPitcher)
	{
		switch (index)
		{
			case 0: return (!bPitcher) ? "TM_ICON_001" : "TM_ICON_001";
			case 1: return ( !bPitcher ) ? "TM_ICON_004" : "TM_ICON_009";
			case 2: return ( !bPitcher ) ? "TM_ICON_002" : "TM_ICON_010";
			case 3: return ( !bPitcher ) ? "TM_ICON_003" : "TM_ICON_003";
			case 4: return ( !bPitcher ) ? "TM_ICON_006" : "TM_ICON_005";
			case 5: return ( !bPitcher ) ? "TM_ICON_007" : "TM_ICON_007";
		}
		return string.Empty;
	}

	/// <summary>
	/// Null equip data yields an empty sprite name.
	/// </summary>
	string GetSlotIconName( PlayerEquipData _eqBase )
	{
		if( _eqBase != null )
		{
			return GetSlotIconName( _eqBase.enum_EquipType );
		}

		return string.Empty;
	}

	/// <summary>
	/// Several types share one icon, and types not listed map to an empty string.
	/// </summary>
	string GetSlotIconName( EquipType eqType )
	{

		switch( eqType )
		{
			case EquipType.Bat			: return "TM_ICON_004";
			case EquipType.BatterGlove	: return "TM_ICON_001";
			case EquipType.ElbowGuard	: return "TM_ICON_006";
			case EquipType.AnkleGuard	: return "TM_ICON_006";
			case EquipType.BatterGoggles: return "TM_ICON_009";
			case EquipType.BatterDefGlove: return "TM_ICON_002";
			case EquipType.BatterSpikes: return "TM_ICON_007";
			case EquipType.BatterNecklace: return "TM_ICON_010";
			case EquipType.BatterGuard	: return "TM_ICON_006";
			case EquipType.PitcherGoggles: return "TM_ICON_001";
			case EquipType.PitcherGlove: return "TM_ICON_003";
			case EquipType.PitcherSpikes: return "TM_ICON_007";
			case EquipType.PitcherNecklace: return "TM_ICON_010";
			case EquipType.PitcherRosinbag: return "TM_ICON_005";
			case EquipType.PitcherBubblegum: return "TM_ICON_009";
		}
		return string.Empty;
	}
	#endregion Private
}
