/*
 * NGUI widgets for equipment screens, filled by callers through Apply and sending clicks back up
 * through Action fields. One part shows set-equipment details: the panel passes each bonus icon
 * its position as a tier index into the set's tier list, and each icon shows that tier's stat and
 * colors it by the player's set progress. Another part places one item cell from a prefab under
 * each fixed slot root, and each cell shows either an equipment piece or a material item. The
 * material list filters and sorts equipment, groups it into rows of four, and binds the rows to
 * four pooled widgets that a wrap content recycles while scrolling. For the slot wrapper and the
 * material list, Init must run before Apply, because Init creates the widgets that Apply indexes.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using TeamManage;
using TeamManage.Equip;


/// <summary>
/// 세트장비 옵션 상세정보 UI
/// </summary>
public class EquipSetDetailInfoItemUI : UIBase
{
	public UILabel label_SetName    = null;     //세트장비 이름
	public UILabel label_CurrCount  = null;     //보유 세트장비 갯수
	public UILabel label_MaxCount   = null;     //풀셋장비 갯수
	public UIGrid uiGrid            = null;
	/// <summary>
	/// Each icon's array position is the tier index it shows, and icons past the last tier hide
	/// themselves in their own Apply.
	/// </summary>
	public EquipSetStatIconItemUI[] uiSetStatIcons = null;

	/// <summary> 
	/// 세트장비 적용
	/// </summary>
	public void Apply( PlayerBase player, EquipSetData _eqSet )
	{
		// Labels are cleared first, so a panel that ends up hidden keeps no text from an earlier
		// set.
		Reset();
		if( _eqSet != null && _eqSet.setDatas != null && player != null )
		{
			SetActive( true );
			
			if( uiSetStatIcons != null && 0 < uiSetStatIcons.Length )
			{
				// type goes up by one per icon. With 3 tiers and 5 icons, icons 0–2 show tiers 0–2
				// and icons 3–4 are hidden.
				int type = 0;
				foreach( EquipSetStatIconItemUI item in uiSetStatIcons )
					item.Apply( player, _eqSet, type ++ );
			}
			
			UIUtil.SetLabel( label_SetName, _eqSet.nameNO );
			UIUtil.SetLabel( label_CurrCount, player.equipment.GetSetCount( _eqSet.uID ).ToString() );
			// The last tier's setCount is shown as the full-set count, so at least one tier is
			// required. For tiers needing 2, 4 and 6 pieces, 6 is shown.
			UIUtil.SetLabel( label_MaxCount, Manage.Utility.GetStringFormat( 932131, new object[] { _eqSet.setDatas[_eqSet.setDatas.Count-1].setCount } ) );
		}
		else
		{
			SetActive( false );
		}
	}
	
	/// <summary>
	/// Only the labels are cleared here; the icons are reset when Apply calls each icon's Apply.
	/// </summary>
	private void Reset()
	{
		UIUtil.SetLabel( label_SetName, string.Empty );
		UIUtil.SetLabel( label_CurrCount, string.Empty );
		UIUtil.SetLabel( label_MaxCount, string.Empty );
	}
}


//세트장비 보너스 아이콘
public class EquipSetStatIconItemUI : UIBase
{
	public UILabel label_Stat			= null;		//세트장비 적용 수치
	public UISprite sprite_StatBG		= null;		//세트장비 수치 산출에 따른 BG 효과

	//세트장비 옵션
	public EquipSetUnit setUnit { get; private set; }

	/// <summary> 
	/// 세트장비 보너스 적용
	/// </summary>
	public void Apply( PlayerBase player, EquipSetData _eqSet, int type )
	{
		// Tier index check. With 3 tiers, type 3 or higher hides the icon and leaves setUnit
		// unchanged.
		bool isActive = type < _eqSet.setDatas.Count;
		SetActive( isActive );

		if( isActive )
		{
			// setUnit is stored in a property because SetOption and SetOptionBG read it rather
			// than take it as a parameter.
			setUnit = (isActive == false) ? null : _eqSet.setDatas[type];
			// The player's progress on this set decides the background color; when this is null,
			// SetOptionBG uses the unreached color.
			SetEquip setEquip = player.equipment.GetSetEquip(_eqSet.uID);

			SetOption( label_Stat );
			SetOptionBG( sprite_StatBG, setEquip );
		}
	}
	//옵션 텍스트를 갱신한다.
	private void SetOption( UILabel ui )
	{
		// A missing tier hides the whole icon, not just the label.
		bool isActive = (null == setUnit) == false;
		SetActive(isActive);

		if (isActive)
		{
			// The text is built from format 932132 with the stat's display name and its value.
			UIUtil.SetLabel(ui, Manage.Utility.GetStringFormat(932132, new object[] { GetAddStatName(setUnit.addStats.statType), setUnit.addStats.statValue }));
		}
	}
	//세트장비 개수에 대한 효과 출력
	private void SetOptionBG(UISprite ui, SetEquip setEquip)
	{
		if (setEquip != null && setUnit != null)
		{
			//단계에 도달하지 않았으면 색상 다르게 표현
			UIUtil.SetColor(ui,
							(setUnit.setCount > setEquip.setUnitData.setCount) ?
							ContentsColorTBL.GetColor(9) :
							ContentsColorTBL.GetColor(20));
		}
		else
		{
			// With no progress record or no tier, the icon gets the same color as an unreached
			// tier.
			UIUtil.SetColor(ui, ContentsColorTBL.GetColor(9));
		}
	}
	//스텟 타입에 따른 설명 문자를 가져옴
	private string GetAddStatName( AddStatType statType )
	{
		switch(statType)
		{
		case AddStatType.P_Power:			return Manage.Utility.GetString(932110);
		case AddStatType.P_Control:			return Manage.Utility.GetString(932111);
		case AddStatType.P_Movement:		return Manage.Utility.GetString(932112);
		case AddStatType.P_Speed:			return Manage.Utility.GetString(932113);
		case AddStatType.P_Stamina:			return Manage.Utility.GetString(932114);
		case AddStatType.P_Spirits:			return Manage.Utility.GetString(932115);
		case AddStatType.P_Recovery:		return Manage.Utility.GetString(932116);
		case AddStatType.B_Contact:			return Manage.Utility.GetString(932117);
		case AddStatType.B_Power:			return Manage.Utility.GetString(932118);
		case AddStatType.B_BattingEye:		return Manage.Utility.GetString(932119);
		case AddStatType.C_Speed:			return Manage.Utility.GetString(932120);
		case AddStatType.C_Defense:			return Manage.Utility.GetString(932121);
		case AddStatType.C_Throw:			return Manage.Utility.GetString(932122);
		case AddStatType.B_AllStat:			return Manage.Utility.GetString(932123);
		case AddStatType.P_AllStat:			return Manage.Utility.GetString(932124);
		// An unlisted stat type gives an empty name, so the formatted label still shows the value.
		default:							return string.Empty;
		}
	}

}


/// <summary>
/// 장비 강화-정보창 UI
/// </summary>
public class EquipUpgradeItemInfoWrapItemsUI : UIBase 
{
	/// <summary>
	/// Init puts one instance of itemPrefab under each root, so this array's length is the slot
	/// count.
	/// </summary>
	[SerializeField] private GameObject[] object_ItemRoots			= null;
	[SerializeField] private UIGrid uiGrid							= null;
	[SerializeField] private UIBase itemPrefab						= null;
	
	private List< EquipUpgradeItemListUI > itemEquipInfos			= null;
	public 		 Action<EquipBase>         onClickItem;

	/// <summary>
	/// A null roots array counts as zero slots, and Apply then shows nothing.
	/// </summary>
	public int slotCount{ get{ return object_ItemRoots == null ? 0 : object_ItemRoots.Length; } }

	public override void Init()
	{
		base.Init();
		
		// The list is created only when missing, and each root that returns a non-null instance
		// adds one entry.
		if( itemEquipInfos == null) itemEquipInfos = new List<EquipUpgradeItemListUI>();
		
		if( object_ItemRoots != null && 0 < object_ItemRoots.Length )
		{
			for( int i = 0; i < object_ItemRoots.Length; i ++ )
			{
				EquipUpgradeItemListUI prefab = UIUtil.GetPrefab<EquipUpgradeItemListUI>( object_ItemRoots[i], new UIResc( itemPrefab ), true );
				if( null != prefab ) 
				{
					itemEquipInfos.Add( prefab );
				}
			}
		}
	}

	public void Apply( List<EquipBase> lstData )
	{
		// All slots are hidden first, so slots beyond the new data stay hidden.
		Reset();
		
		int dataCount = lstData == null ? 0 : lstData.Count;
		
		// The shown count is the smaller of the data count and slotCount. With 5 items and 3
		// slots, 3 are shown and the rest are dropped; with 2 items, slot 3 stays hidden.
		int minCount = Mathf.Min( dataCount, slotCount );
		if( 0 < minCount )
		{
			for( int i = 0; i < minCount; i ++ )
			{
				itemEquipInfos[i].SetActive(true);
				itemEquipInfos[i].Apply( lstData[i] );
				// Every slot's click goes through OnClickItem, so a single subscriber on
				// onClickItem receives clicks from all slots.
				itemEquipInfos[i].onClickItem = OnClickItem;
			}
		}
	}
	
	public void Reset()
	{
		if( itemEquipInfos != null && 0 < itemEquipInfos.Count )
			foreach( EquipUpgradeItemListUI item in itemEquipInfos )
				item.SetActive(false);
	}
	
	public void OnClickItem( EquipBase data )
	{
		if( onClickItem != null )
			onClickItem( data );
	}
}


//강화 장비리스트, 강화 재료 아이템 리스트 UI
/// <summary>
/// 강화 장비리스트, 강화 재료 아이템 리스트 UI
/// </summary>
public class EquipUpgradeItemListUI : UIBase
{
	[SerializeField] private UITexture texture_EquipItem;
	/// <summary>
	/// goEquipGroup and goUpgradeItemGroup are switched by the two Apply overloads, so only one
	/// display mode is visible at a time.
	/// </summary>
	[SerializeField] private GameObject goEquipGroup;
	[SerializeField] private UISprite sprite_EquipGrade;
	[SerializeField] private UILabel label_EquipStat;
	[SerializeField] private UILabel label_EquipExp;
	[SerializeField] private UISprite sprite_UpgradeState;
	[SerializeField] private UILabel label_UpgradeState;

	[SerializeField] private GameObject goUpgradeItemGroup;
	[SerializeField] private UILabel label_ItemName;
	[SerializeField] private UILabel label_ItemCount;

	[SerializeField] private GameObject goEffEnchantBtn;
	[SerializeField] private Unit.ItemUnitUI uiItemUnit;
	[SerializeField] private GameObject goRootTooltip;
	[SerializeField] private UIBase goPrefab;

	public		Action<EquipBase>	onClickItem;
	/// <summary>
	/// Each overload sets only its own field, so the other one keeps whatever it held before.
	/// </summary>
	private		EquipBase			equipData;
	private		ItemData			itemData;
	private		bool				isPress;
	
	public void Apply( EquipBase equipData )
	{
		// The groups are switched before the null check, so a null argument still changes the mode
		// but leaves the earlier contents in place.
		UIUtil.SetActive(goEquipGroup, true);
		UIUtil.SetActive(goUpgradeItemGroup, false);

		if (equipData == null)
			return;

		this.equipData = equipData;
		SetTexture( equipData.itemID );
		SetEquipStat();
		SetEquipGrade();
		SetUpgradeState();

		if (null != uiItemUnit)
		{
			uiItemUnit.SetToolTip(Singleton<ItemToolTip>.Inst, false);
			uiItemUnit.SetViewer( new Unit.ItemUnitUI.Viewer( true, true, 0f ) );
			uiItemUnit.SetItemIconPrefab(new UIResc(goPrefab), false);
			// The item unit shows this equipment as a single item, with the shared tooltip set up
			// first.
			uiItemUnit.Apply(new ItemUnit(equipData.itemID, 1), true);
		}
	}
	
	public void Apply( ItemData itemData )
	{
		UIUtil.SetActive(goEquipGroup, false);
		UIUtil.SetActive(goUpgradeItemGroup, true);

		if (itemData == null)
			return;

		this.itemData = itemData;
		SetTexture( itemData.nItemID );
		SetItemInfo();
	}

	private void SetTexture( int itemID )
	{
		UIUtil.SetTexture( texture_EquipItem, Manage.Utility.GetItemIcon(itemID), false );
	}
	
	private void SetEquipStat()
	{
		// The stat row is looked up by itemEffValue, not itemID, and only the first addStat is
		// shown, for example "<name> +12".
		PlayerEquipData data = EquipListTBL.GetData(equipData.itemEffValue);

		if (data != null)
		{
			string statName = string.Format( "{0} +{1}", Manage.Utility.GetAddStatName( data.addStat[0].statType ), data.addStat[0].statValue );
			UIUtil.SetLabel(label_EquipStat, statName);					
		}
		else
		{
			// When the row is missing, the label keeps its earlier text and the unique ID and
			// effect value are logged.
			Debug.LogErrorFormat("[ EquipmentListItem Initalize ERROR ] DATA UID : {0}   EQUIPMENT ID : {1}",equipData.uniqueID, equipData.itemEffValue);
			return;
		}		
	}

	private void SetEquipGrade ()
	{
		ItemTBLData itemData = Manage.Utility.GetItemData(equipData.itemID);
		// Without item table data the grade sprite is not changed.
		if (itemData == null) return;

		UIUtil.SetSprite(sprite_EquipGrade, Manage.Utility.GetEquipGradeIconName(itemData), true);
	}

	private void SetUpgradeState()
	{
		int expPrecent = equipData.expPrecent;

		int strKey     = 0;
		UIColor uiColor = null;
		// There are three states. Below 100 with transcend max uses key 929194; below 100
		// otherwise uses 929150; 100 or more uses 929151, whatever the transcend flag.
		if( 100 > expPrecent ) 
        {
			if( equipData.isTranscendMax ) 
            {
				strKey  = 929194;
				uiColor = CustomColor.Color_09;
			} 
            else 
            {
				strKey  = 929150;
				uiColor = new UIColor( 0.0f, 0.203921568627451f, 0.52156862745098f );
			}
		} 
        else 
        {
			strKey  = 929151;
			uiColor = CustomColor.Color_19;
		}
		
		// The percentage is hidden at transcend max. Otherwise 57 shows as "57%".
		UIUtil.SetLabel( label_EquipExp, !equipData.isTranscendMax ? string.Format("{0}%", expPrecent) : string.Empty );
		UIUtil.SetLabel( label_UpgradeState, Manage.Utility.GetString( strKey ) );
		UIUtil.SetColor( sprite_UpgradeState, uiColor );
		// The effect shows only at exactly 100, while the state text above treats anything at or
		// above 100 the same, so 120 gets key 929151 but no effect.
		UIUtil.SetActive( goEffEnchantBtn, expPrecent == 100 ? true : false );
	}
	
	private void SetItemInfo()
	{	
		UIUtil.SetLabel( label_ItemName, Manage.Utility.GetItemName( itemData.nItemID, 0, true ) );
		// The stack count shows as, for example, "x3".
		UIUtil.SetLabel( label_ItemCount, string.Format( "x{0}", itemData.nStackCount ) );
	}
	
	public void OnClickItem()
	{
		// Clicks on equipment at transcend max are ignored. This reads equipData, which only the
		// equipment overload of Apply sets.
		if( equipData.isTranscendMax ) return ;
		
		if( onClickItem != null ) onClickItem( equipData );
	}

	public void OnPressEquipTooltip()
	{
		if( null != uiItemUnit )
		{
			// The tooltip opens under goRootTooltip while the cell is pressed, and
			// OnReleaseEquipTooltip hides it.
			uiItemUnit.OnShowToolTip(goRootTooltip);
			isPress = true;
		}
	}

	public void OnReleaseEquipTooltip()
	{
		if( null != uiItemUnit )
		{
			uiItemUnit.OnHideToolTip();
			isPress = false;
		}
	}
}


//장비 재료 선택창
public class EquipmentConbineListUI : UIBase
{
	/// <summary>
	/// onEquipSelect is raised only through OnEquipSelect, and onSelectEquip is raised by row
	/// widgets through OnSelectEquip.
	/// </summary>
	public Action<int>					onEquipSelect;
	public Action<EquipBase>			onSelectEquip;
	public dgOnUIEvent					onClickFilterBox;
	public dgOnUIEvent					onClickSortBox;
	public Action<EquipFilterType>		onFilterType;
	public Action<EquipSortType>		onSortType;
	
	//리스트에 출력될 웹래퍼 아이템 UI List
	public List<EquipSelectEquipInfosWrapItemsUI> equipInfosWrapItems { get; private set; }
	//원본 장비 리스트
	public List<EquipBase> itemListDatas {get; private set;}
	//필터로 쪼개진 장비 리스트
	public List<EquipBase> customDatas {get; private set;}
	//웹래퍼로 쪼개진 장비 리스트
	public List<List<EquipBase>> lstGroupDatas { get; private set; }
	//선택 중인 장비 세트의 상태
	public EquipUpgrade.SetInfo setInfoClone { get; private set; }

	[SerializeField] private UIButton button_Shop;
	[SerializeField] private UILabel label_CurFilterName;
	[SerializeField] private UILabel label_CurSortName;
	[SerializeField] private UIPanel uiPanel;
	[SerializeField] private UIScrollView uiScrollView;
	[SerializeField] private UIGrid uiGrid;
	[SerializeField] private UIWrapContent uiWrapContent;
	[SerializeField] private UILabel label_EmptyDesc;

	public EquipManageEquipmentFilterBoxUI	uiEquipFilterBox;
	public EquipManageEquipmentSortBoxUI	uiEquipSortBox;
	
	//웹래핑을 위한 웹래퍼 UI를 프리팹해서 만들기 위한 수량
	int wrapItemMaxCount = 4;
	
	GameObjectPool   goPoolWrap;

	public override void Init ()
	{
		base.Init ();
		SetStaticUI();

		// The pool is created once, sized to the row widget count.
		if( null == goPoolWrap )
			goPoolWrap = GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc( "Equipment/EquipSelectEquipInfoWrapItemsUI" ) ), wrapItemMaxCount, wrapItemMaxCount );
		
		if( equipInfosWrapItems == null )		equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
		if( lstGroupDatas		 == null )		lstGroupDatas		= new List<List<EquipBase>>();

		for( int i = 0; i < wrapItemMaxCount; i ++ )
		{
			// Each row widget is placed under the wrap content, stays hidden until ApplyList, and
			// sends selections to OnSelectEquip.
			equipInfosWrapItems.Add( goPoolWrap.AddChild( uiWrapContent.gameObject ).GetComponent<EquipSelectEquipInfosWrapItemsUI>() );
			equipInfosWrapItems[i].Init();
			equipInfosWrapItems[i].gameObject.SetActive(false);
			equipInfosWrapItems[i].onSelectEquip = OnSelectEquip;
		}

		if (null != uiEquipFilterBox) {
			uiEquipFilterBox.Init();
			uiEquipFilterBox.onClickEquipmentFilter = OnEquipFilter;
		}

		if (null != uiEquipSortBox) {
			uiEquipSortBox.Init();
			uiEquipSortBox.onClickEquipmentSort = OnEquiprSort;
		}
	}

	/// <summary>
	/// Only creates the list when missing; existing row widgets are kept.
	/// </summary>
	private void ClearPool()
	{
		if( equipInfosWrapItems == null )
			equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
	}

	/// <summary>
	/// Stores the source list and its state, then RefreshFilter filters, sorts, lays out the rows
	/// and applies the selection highlight, in that order.
	/// </summary>
	public void Apply(EquipUpgrade.SetInfo setInfo, List<EquipBase> lstData)
	{
		ClearPool();

		setInfoClone = setInfo;
		itemListDatas = lstData;

		customDatas = GetFilterDatas (setInfo);

		RefreshFilter(setInfo);
	}

	private void ApplyList()
	{
		if ( customDatas != null )
		{
			int maxIndex	= 0;
			int mixIndex	= 0;
			
			if ( customDatas != null && 0 < customDatas.Count )
			{
				// Items are split into full rows plus a remainder. With 10 items this gives 2 full
				// rows and a remainder of 2, so groups [0–3], [4–7] and [8–9].
				maxIndex = customDatas.Count / wrapItemMaxCount;
				mixIndex = customDatas.Count % wrapItemMaxCount;
			}

			int curCount  = 0;
			lstGroupDatas.Clear();
			// curCount is shared by ref, so the partial row continues where the full rows stopped.
			SetMaximumItem( maxIndex, ref curCount, customDatas );
			SetMinimumItem( mixIndex, ref curCount, customDatas );
			
			uiWrapContent.onInitializeItem = SetWrapContent;
			// Rows use real indices 0, -1, -2 and so on going down, so with 3 groups minIndex is
			// -2.
			uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);
			
			// Only the first four groups are bound here. Later groups are bound by SetWrapContent
			// as scrolling recycles widgets.
			for( int i = 0; i < wrapItemMaxCount ; ++i )
			{
				if( lstGroupDatas.Count <= i )
				{
					equipInfosWrapItems[i].gameObject.SetActive(false);
					
					uiGrid.Reposition();
				}
				else
				{
					equipInfosWrapItems[i].gameObject.SetActive(true);
					if( lstGroupDatas.Count > i ) equipInfosWrapItems[i].Apply( lstGroupDatas[i] );
					
					uiGrid.Reposition();
				}
			}
			
			uiWrapContent.SortBasedOnScrollMovement();
			uiScrollView.ResetPosition();
			// Scrolling is turned on only with 3 or more rows.
			uiScrollView.enabled = ( lstGroupDatas.Count >= 3 ? true : false );
			
			// The panel and its clip offset go back to the origin, so a new list starts from the
			// top.
			uiPanel.transform.localPosition = Vector3.zero;
			uiPanel.clipOffset = Vector2.zero;
			uiPanel.Refresh();
			uiGrid.Reposition();
		}
	}
	
	/// <summary>
	/// wrapIndex picks the pooled widget and the negated realIndex picks the group, so realIndex -5
	/// binds group 5. The selection is reapplied because a recycled widget may still show an old
	/// highlight.
	/// </summary>
	void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
	{
		if( IsVilidWrapItem(realIndex) )
		{	
			equipInfosWrapItems[wrapIndex].Apply( lstGroupDatas[-realIndex] );
			SetSelected(setInfoClone);
		}
	}
	bool IsVilidWrapItem(int realIndex)
	{
		// Real indices run from 0 down to -(groups-1); anything else is out of range and left
		// unbound.
		int index = -realIndex;
		if( 0 <= index && index < lstGroupDatas.Count )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 웹랩 하나에 들어갈 만큼 꽉 찬 묶음을 만드는 공간
	/// </summary>
	/// <param name="groupCount"> 최대 수량 </param>
	/// <param name="curCount"> 현재 상황에 지급된 총 아이템 수량</param>
	/// <param name="lstData"> 원본 리스트</param>
	private void SetMaximumItem( int groupCount, ref int curCount, List<EquipBase> lstData )
	{
		if( 0 < groupCount )
		{
			for( int i = 0; i < groupCount; ++i )
			{
				List<EquipBase> lstCustom = new List<EquipBase>();
				for( int j = 0; j < wrapItemMaxCount; ++j )
				{
					lstCustom.Add( lstData[curCount++] );
				}
				lstGroupDatas.Add( lstCustom ); 
			}
		}
	}
	
	/// <summary>
	/// 꽉 찬 묶음을 생성 후 남은 아이템들을 배치하는 공간
	/// </summary>
	/// <param name="remainCount"> 남은 갯수 </param>
	/// <param name="curCount"> 현재 상황에 지급된 총 아이템 수량</param>
	/// <param name="lstData"> 원본 리스트</param>
	private void SetMinimumItem( int remainCount, ref int curCount, List<EquipBase> lstData )
	{
		if( 0 < remainCount )
		{
			List<EquipBase> lstCustom = new List<EquipBase>();
			for( int i = 0; i < remainCount; ++i )
			{
				lstCustom.Add( lstData[curCount++] );
			}
			lstGroupDatas.Add( lstCustom ); 
		}
	}

	///소팅 다시 갱신
	public void RefreshSort(EquipUpgrade.SetInfo setInfo)
	{
		// The current filter result is reused: labels are updated, customDatas is sorted in place,
		// the rows are rebuilt and the empty text is refreshed.
		SetCurrFilterSort( setInfo );
		GetSortList( setInfo );
		ApplyList();
		SetEmptyDesc(setInfo);
	}

	/// <summary>
	/// 필터 변경 또는 정렬 방법을 바꾸면 다시 돌림
	/// </summary>
	/// <param name="setInfo"></param>
	public void RefreshFilter(EquipUpgrade.SetInfo setInfo)
	{
		ClearPool();

		customDatas = GetFilterDatas(setInfo);
		
		RefreshSort(setInfo);
		SetSelected(setInfo);
	}

	//리스트 정렬
	private void GetSortList(EquipUpgrade.SetInfo setInfo)
	{
		// The check is on the source list, so nothing is sorted when there is no source data.
		if (itemListDatas == null || itemListDatas.Count <= 0)
			return;

		switch (setInfo.equipSortType)
		{
			case EquipSortType.High:	customDatas.Sort(EquipBase.CompareHigh);		break;
			case EquipSortType.Low:
				// Low is the High ordering reversed.
				customDatas.Sort(EquipBase.CompareHigh);
				customDatas.Reverse();
				break;
			case EquipSortType.Latest:	customDatas.Sort(EquipBase.CompareLatest);		break;
		}
	}

	//리스트의 필터
	private List<EquipBase> GetFilterDatas(EquipUpgrade.SetInfo setInfo)
	{
		// A new list is always returned, empty when there is no source, so customDatas is non-null
		// after Apply.
		List<EquipBase> _customDatas = new List<EquipBase>();

		if( itemListDatas != null && 0 < itemListDatas.Count )
		{
			foreach(EquipBase data in itemListDatas)
			{
				//필터 통과
				if( Equip.Utility.IsFilter(setInfo, data) )
					_customDatas.Add(data);
			}
		}
		return _customDatas;
	}

	//장비 선택 효과
	public void SetSelected(EquipUpgrade.SetInfo setInfo)
	{
		foreach( EquipSelectEquipInfosWrapItemsUI item in equipInfosWrapItems )
			item.SetSelected(setInfo);
	}
	
	//고정 텍스트
	private void SetStaticUI()
	{
		UIUtil.SetLabel( transform, "Label_EquipListDesc", 929131 );
	}
	
	//현재 필터 타입에 대한 텍스트 변경
	private void SetCurrFilterSort(EquipUpgrade.SetInfo setInfo)
	{
		UIUtil.SetLabel( label_CurFilterName, Equip.Utility.GetCurFilterName( setInfo ) );
		UIUtil.SetLabel( label_CurSortName, Equip.Utility.GetCurSortName( setInfo ) );
	}

	//장비 리스트 전체가 비어있거나 , 필터에 맞는 장비가 없을 시 보여지는 텍스트
	private void SetEmptyDesc(EquipUpgrade.SetInfo setInfo)
	{
		// Emptiness is recomputed from the source list with the same filter test, so the message
		// shows when no item passes the filter.
		bool isEmpty = true;

		if( itemListDatas != null && 0 < itemListDatas.Count )
		{
			foreach(EquipBase data in itemListDatas)
			{
				//필터 통과
				if( Equip.Utility.IsFilter(setInfo, data) )
				{
					isEmpty = false;
					break;
				}
			}
		}

		UIUtil.SetActive(label_EmptyDesc, isEmpty);
		UIUtil.SetLabel(label_EmptyDesc, 932151);
	}
	
	public void OnSelectEquip( EquipBase _eqBase )
	{
		if(onSelectEquip != null) onSelectEquip(_eqBase);
	}
	public void OnEquipSelect( int uID )
	{
		if( onEquipSelect != null ) onEquipSelect( uID );
	}
	
	public void OnClickMoveShop()
	{
		ShopPopUp.Open(3, 1);
	}
	
	public void OnClickFilterBoxOpen()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		if( onClickFilterBox != null ) onClickFilterBox();
	}
	
	public void OnClickSortBoxOpen()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		if( onClickSortBox != null ) onClickSortBox();
	}
	
	public void OnCloseBox()
	{
		// Both boxes are closed together, whichever one is open.
		uiEquipFilterBox.CloseFilterUI();
		uiEquipSortBox.CloseSortUI();
	}
	
	public void OpenFilterBox(EquipUpgrade.SetInfo setInfo)
	{
		// The box opens with the current type from setInfo. A choice comes back through
		// OnEquipFilter to onFilterType, and this class does not change setInfo itself.
		uiEquipFilterBox.Apply( setInfo.equipFilterType );
	}
	
	public void OpenSortBox(EquipUpgrade.SetInfo setInfo)
	{
		// Works like OpenFilterBox; a sort choice returns through OnEquiprSort to onSortType.
		uiEquipSortBox.Apply( setInfo.equipSortType );
	}
	
	public void OnEquipFilter( EquipFilterType type )
	{
		if( onFilterType != null ) onFilterType( type );
	}
	
	public void OnEquiprSort( EquipSortType type )
	{
		if( onSortType != null ) onSortType( type );
	}
}
