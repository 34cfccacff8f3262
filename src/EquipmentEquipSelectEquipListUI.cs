using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
/// <summary>
/// Scrolling list of owned gear. Items are chunked into rows of up to wrapItemMaxCount, and a fixed
/// set of that many recycled row widgets is rebound by UIWrapContent as it scrolls.
/// </summary>
public class EquipmentEquipSelectEquipListUI : UIBase
{
	public Action<EquipBase> onEquipSelect;
	public dgOnUIEvent onClickFilterBox;
	public dgOnUIEvent onClickSortBox;
	public Action<TeamManage.Equip.EquipFilterType> onFilterType;
	public Action<TeamManage.Equip.EquipSortType> onSortType;

	[SerializeField] private UILabel label_CurFilterName;
	[SerializeField] private UILabel label_CurSortName;

	[SerializeField] UIPanel uiPanel;
	[SerializeField] UIScrollView uiScrollView;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] UIWrapContent uiWrapContent;
	[SerializeField] GameObject uiNullGroup;
	
	public List<EquipBase> itemListDatas { get; private set; }					//박스에 들어갈 아이템 리스트

	public List<EquipSelectEquipInfosWrapItemsUI> equipInfosWrapItems { get; private set; }//현 리스트에 사용할 wrap item ui들

	public EquipManageEquipmentFilterBoxUI uiEquipPitcherFilterBox;						//필터 박스 ui
	public EquipManageEquipmentFilterBoxUI uiEquipBatterFilterBox;						//필터 박스 ui
	public EquipManageEquipmentSortBoxUI uiEquipSortBox;									//소트 박스 ui

	public List<EquipBase> customDatas { get; private set; }				//정렬된 리스트 박스 리스트

	public List<List<EquipBase>> lstGroupDatas { get; private set; }		//wrap item이 사용하는 리스트 박스 리스트

	public PlayerEquipManage.SetInfo setInfoClone { get; private set; }

	GameObjectPool goPoolWrap = null;
	/// <summary>
	/// Used as both the pool size, the number of row widgets, and the number of items per row.
	/// </summary>
	int wrapItemMaxCount = 4;

	public override void Init()
	{
		base.Init();

		SetStaticUI();

		if( null == goPoolWrap )
		{
			goPoolWrap = GameObjectPool.MakeComponent( base.gameObject,
				UIManager.LoadOBJ( new UIResc( "Equipment/EquipSelectEquipInfoWrapItemsUI" ) )
				, wrapItemMaxCount, wrapItemMaxCount );
		}


		if( null == equipInfosWrapItems )
		{
			equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
		}
		if( null == lstGroupDatas )
		{
			lstGroupDatas = new List<List<EquipBase>>();
		}

		// Not guarded like the lines above, so a second Init call adds another set of rows to the
		// list.
		for( int i = 0; i < wrapItemMaxCount; i++ )
		{
			equipInfosWrapItems.Add( goPoolWrap.AddChild( uiWrapContent.gameObject ).GetComponent<EquipSelectEquipInfosWrapItemsUI>() );
			equipInfosWrapItems[i].Init();
			equipInfosWrapItems[i].gameObject.SetActive( false );
			equipInfosWrapItems[i].onSelectEquip = OnSelectEquip;
		}

		if( null != uiEquipPitcherFilterBox )
		{
			uiEquipPitcherFilterBox.Init();
			uiEquipPitcherFilterBox.onClickEquipmentFilter = OnEquipFilter;
		}

		if( null != uiEquipBatterFilterBox )
		{
			uiEquipBatterFilterBox.Init();
			uiEquipBatterFilterBox.onClickEquipmentFilter = OnEquipFilter;
		}

		if( null != uiEquipSortBox )
		{
			uiEquipSortBox.Init();
			uiEquipSortBox.onClickEquipmentSort = OnEquiprSort;
		}
	}

	void ClearPool()
	{
		if (null == equipInfosWrapItems)
		{
			equipInfosWrapItems = new List<EquipSelectEquipInfosWrapItemsUI>();
		}
	}

	//최초구성
	public void Apply( PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData )
	{
		// Filtering runs here and again inside RefreshFilter; the list is rebuilt from
		// itemListDatas each time, so the repeat only costs time.
		ClearPool();

		setInfoClone = setInfo;
		this.itemListDatas = lstData;
		//필터순으로 리스트 재정렬
		this.customDatas = GetFilterDatas( setInfo );

		RefreshFilter( setInfo );
		SetNullGroup( this.customDatas );
	}

	//정렬 및 필터에 의한 리스트 갱신
	private void ApplyList()
	{
		if (null == customDatas)
		{
			return;
		}

		//리스트 묶음을 만들기위한 변수
		//최대한 묶을 수 있는 수치
		//29 // 4 = 7
		//나머지 1
		int groupCount =  0;
		int remainCount = 0;

		if( null != customDatas && 0 < customDatas.Count )
		{
			//전체 안에 묶을 수 있는 최대 카운트
			groupCount = customDatas.Count	/ wrapItemMaxCount;

			//전체 안에 남은
			remainCount = customDatas.Count % wrapItemMaxCount;
		}

		//묶음 생성
		int curCount = 0;

		// Rows are rebuilt from scratch, so stale groups from a previous filter never remain.
		lstGroupDatas.Clear();

		//최대 묶음 만들기
		SetMaximumItem( groupCount, ref curCount, customDatas );

		//남은 묶음 만들기
		SetMinimumItem( remainCount, ref curCount, customDatas );

		//리스트 묶음에는 7개(최소, 그룹 묶음이 7개)가 있지만 표시 할 수 있는 wrap contents는 4개임
		uiWrapContent.minIndex = -( lstGroupDatas.Count - 1 );

		// 위치를 이동하면 데이터가 변경될 때 호출 될 콜백 프로시 저리를 만듭니다.
		uiWrapContent.onInitializeItem = SetWrapContent;

		// Row widgets beyond the number of groups are hidden. For example, 2 groups leave widgets
		// 2 and 3 inactive.
		for( int i = 0; i < wrapItemMaxCount; i++ )
		{
			if( lstGroupDatas.Count <= i )
			{
				equipInfosWrapItems[i].gameObject.SetActive( false );
				uiGrid.Reposition();
			}
			else
			{
				equipInfosWrapItems[i].gameObject.SetActive( true );

				if( lstGroupDatas.Count > i )
				{
					equipInfosWrapItems[i].Apply( lstGroupDatas[i] );
				}
				uiGrid.Reposition();
			}
		}

		uiWrapContent.SortBasedOnScrollMovement();
		uiScrollView.ResetPosition();
		// With fewer than 3 rows the list fits and scrolling is turned off.
		uiScrollView.enabled = ( 3 > lstGroupDatas.Count ) ? false : true;

		// The panel offset is reset so a shorter list does not open scrolled past its end.
		uiPanel.transform.localPosition = Vector3.zero;
		uiPanel.clipOffset = Vector2.zero;
		uiPanel.Refresh();
		uiGrid.Reposition();
	}

	// 아이템이 올바른 위치로 이동 될 때마다 UIWrapContent에 의해 호출 됩니다.
	//obj     - 다시 즉석으로 바꾸는 게임 객체
	// i        - 목록에 실제 객체의 인덱스
	// 실제 - 데이터 소스에 인덱스.
	public void SetWrapContent( GameObject go, int wrapIndex, int realIndex )
	{
		if( IsVilidWrapItem( realIndex ) )
		{
			//리스트가 7개지만 wrap items은 4이기 때문에 -1 에서 -7 까지 나옴 따라서 wrapIndex와는 동일하지 않음 realIndex를 이용해서 재정렬 필요함
			//순서구성 0 ~ -7
			equipInfosWrapItems[wrapIndex].Apply( lstGroupDatas[-realIndex] );

			// A rebound row has to have its highlight reapplied, since the widget previously
			// showed another row.
			SetSelected( setInfoClone );
		}
	}

	bool IsVilidWrapItem( int realIndex )
	{
		int index = -realIndex;

		// Rejects wrap positions outside the built rows, including positive realIndex values.
		if( 0 <= index && index < lstGroupDatas.Count )
			return true;
		else
			return false;
	}

	//최대 4개씩 묶어서 리스트에 apply시킴
	void SetMaximumItem( int groupCount, ref int curCount, List<EquipBase> lstData )
	{
		if( 0 < groupCount )
		{
			for( int i = 0; i < groupCount; i++ )
			{
				List<EquipBase> lstSubData = new List<EquipBase>();
				for( int j = 0; j < wrapItemMaxCount; j++ )
				{
					lstSubData.Add( lstData[curCount++] );
				}
				lstGroupDatas.Add( lstSubData );
			}
		}
	}

	//4개 이하의 잔여 리스트들을 1묶음을 만들어서 리스트에 apply시킴
	void SetMinimumItem( int remainCount, ref int curCount, List<EquipBase> lstData )
	{
		if( 0 < remainCount )
		{
			List<EquipBase> lstSubData = new List<EquipBase>();
			for( int i = 0; i < remainCount; i++ )
			{
				lstSubData.Add( lstData[curCount++] );
			}
			lstGroupDatas.Add( lstSubData );
		}
	}

	//정렬 기능 선택 했을 경우
	public void RefreshSort( PlayerEquipManage.SetInfo setInfo )
	{
		//정렬박스 용 subtitle 갱신
		SetCurrFilterSort( setInfo );
		//정렬순으로 리스트 재정렬
		GetSortList( setInfo );
		//정렬 및 필터에 의한 리스트 갱신
		ApplyList();
	}

	//필터 기능 선택 했을 경우
	public void RefreshFilter( PlayerEquipManage.SetInfo setInfo )
	{
		//정렬리스트 재할당을 위해 item리스트 비우기
		ClearPool();

		//필터순으로 리스트 재정렬
		this.customDatas = GetFilterDatas( setInfo );
		//정렬순으로 리스트 재정렬
		RefreshSort( setInfo );
		//선택 갱신
		SetSelected( setInfo );
		SetNullGroup( this.customDatas );
	}

	void GetSortList( PlayerEquipManage.SetInfo setInfo )
	{
		// When the source list is empty, customDatas is left as filtered and unsorted.
		if( null == itemListDatas || 0 >= itemListDatas.Count )
		{
			return;
		}

		switch( setInfo.equipSortType )
		{
			case TeamManage.Equip.EquipSortType.High:
				customDatas.Sort(EquipBase.CompareHigh);
				break;
			case TeamManage.Equip.EquipSortType.Low:
				// Low is the reverse of the High order, so ties also come out in reverse.
				customDatas.Sort(EquipBase.CompareHigh);
				customDatas.Reverse();
				break;
			case TeamManage.Equip.EquipSortType.Latest:
				customDatas.Sort(EquipBase.CompareLatest);
				break;
		}
	}

	List<EquipBase> GetFilterDatas( PlayerEquipManage.SetInfo setInfo )
	{
		List<EquipBase> tempCustomDatas = new List<EquipBase>();

		// A null or empty source list yields a new empty list, never null, so Count checks
		// downstream are valid.
		if( null != this.itemListDatas && 0 < this.itemListDatas.Count )
		{
			foreach( EquipBase data in this.itemListDatas )
			{
				//내 포지션에 맞는 필터만 추가
				if( Equip.Utility.IsFilter( setInfo, data ) )
				{
					tempCustomDatas.Add( data );
				}
			}
		}

		return tempCustomDatas;
	}

	public void SetSelected( PlayerEquipManage.SetInfo setInfo )
	{
		foreach ( EquipSelectEquipInfosWrapItemsUI item in equipInfosWrapItems)
		{
			item.SetSelected( setInfo );
		}
	}

	#region Private
	void SetStaticUI()
	{
		UIUtil.SetLabel( this.transform, "Label_EquipListDesc", 929131 );
		UIUtil.SetLabel( this.transform, "Label_EquipStepNullText", 932150 );
	}

	void SetNullGroup( List<EquipBase> lstData )
	{
		// The "no gear" group is shown when the filtered list is null or empty.
		bool bActive = ( null != lstData && 0 < lstData.Count ) ? false : true;

		UIUtil.SetActive( uiNullGroup, bActive );
	}

	void SetCurrFilterSort( PlayerEquipManage.SetInfo setInfo )
	{
		UIUtil.SetLabel( label_CurFilterName, Equip.Utility.GetCurFilterName( setInfo ) );
		UIUtil.SetLabel( label_CurSortName, Equip.Utility.GetCurSortName( setInfo ) );
	}
	#endregion Private

	#region UI Event
	public void OnSelectEquip(EquipBase eqListData)
	{
		if( onEquipSelect != null )
		{
			onEquipSelect( eqListData );
		}
	}

	//상점으로 이동
	public void OnClickMoveShop()
	{
		//선수의 EQ용 상점으로 이동
		ShopPopUp.Open( ItemTBLData.Type.EQUIP_BOX, GOODS_TYPE.CASH );
	}

	#region 정렬&필터 박스 ui
	public void OnClickFilterBoxOpen()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		if( onClickFilterBox != null )
		{
			 onClickFilterBox();
		}
	}

	public void OnClickSortBoxOpen()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		if( onClickSortBox != null )
		{
			onClickSortBox();
		}
	}

	public void OnCloseBox()
	{
		// All three boxes are dereferenced here without the null checks used in Init.
		uiEquipPitcherFilterBox.CloseFilterUI();
		uiEquipBatterFilterBox.CloseFilterUI();
		uiEquipSortBox.CloseSortUI();
	}

	public void OpenFilterBox( PlayerEquipManage.SetInfo setInfo )
	{
		// Without a selected player no filter box opens; the pitcher box or the batter box is
		// chosen by the player's role.
		if( setInfo.isSelPlayer )
		{
			if( setInfo.selPlayer.isPitcher )
			{
				uiEquipPitcherFilterBox.Apply( setInfo.equipFilterType );
			}
			else
			{
				uiEquipBatterFilterBox.Apply( setInfo.equipFilterType );
			}
		}
	}

	public void OpenSortBox( PlayerEquipManage.SetInfo setInfo )
	{
		uiEquipSortBox.Apply( setInfo.equipSortType );
	}

	public void OnEquipFilter( TeamManage.Equip.EquipFilterType type )
	{
		if( onFilterType != null )
		{
			onFilterType( type );
		}
	}

	public void OnEquiprSort( TeamManage.Equip.EquipSortType type )
	{
		if( onSortType != null )
		{
			onSortType( type );
		}
	}
	#endregion 정렬&필터 박스 ui
	#endregion UI Event
}
