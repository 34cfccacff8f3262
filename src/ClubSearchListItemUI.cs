/*
 * Renders one club row in a search list, switching between a compact base view and a detail view
 * that holds a grid of buff slots, with enter and members buttons. Apply stores the ClubSearch
 * record and Refresh redraws everything from it; a null record hides both views and the button
 * group. Buff items come from a GameObjectPool created in Init, so Init must run before Apply for
 * any buff item to appear. The enter button either opens the join box or, while a request is
 * pending, reports a cancel through onEnterCancel. Toggling the detail view is written back into
 * the record's isDetail flag.
 */
using Club;
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;


public class ClubSearchListItemUI : UIBase
{
	[Header("Base Group")]
	[SerializeField] private ClubBaseUI unit_BaseView;
	[SerializeField] private UILabel label_Ranking;
	[SerializeField] private StringUIs unit_Strings;

	[Header("Detail Group")]
	[SerializeField] private ClubBaseUI unit_DetailView;
	[SerializeField] private GameObject go_Prefab;
	[SerializeField] private UIGrid grid_Main;
	[SerializeField] private UIGrid grid_TopLine;
	[SerializeField] private UIGrid grid_BotLine;

	[Header("Button Group")]
	[SerializeField] private GameObject go_ButtonGroup;
	[SerializeField] private UIButtonEx button_Enter;
	[SerializeField] private UIButtonEx button_Members;
	[SerializeField] private UIButtonEx button_Detail;

	private ClubSearch clubData;
	private GameObjectPool goPool;
	private List<ClubBuffItemUI> lstItems;

	/// <summary>
	/// Number of buff slots placed on the top line, indexed by maximum slot count minus one; with
	/// maxSlotCount 5, topCount[4] is 3, so slots 0 to 2 go on the top line and slots 3 and 4 on
	/// the bottom line.
	/// </summary>
	private int[] topCount = new int[] { 1, 2, 3, 4, 3, 3, 4, 4 };

	public Action<int, ClubSearchListItemUI> onDetail;
	/// <summary>
	/// Raised by OnClickEnter with the club's base data when the row's request is pending.
	/// </summary>
	public Action<ClubBase> onEnterCancel;

	// UI Method
	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(button_Enter.textLabel, 970009);
		UIUtil.SetLabel(button_Members.textLabel, 970008);

		if( goPool == null )
		{
			// The pool is made once and kept across later Init calls; AddItem scales each item it
			// takes.
			goPool = GameObjectPool.MakeComponent(this.gameObject, go_Prefab, 8, 1);
		}
		if( lstItems == null )
		{
			lstItems = new List<ClubBuffItemUI>();
		}
		lstItems.Clear(); 

		ApplyStrings();
	}

	// Apply Method
	public bool Apply( ClubSearch clubData )
	{
		if( clubData == null )
		{
			SetEmpty();
			return true;
		}
		this.clubData = clubData;
		Refresh();
		return true;
	}

	public void Refresh()
	{
		if( clubData == null )
		{
			SetEmpty();
			return;
		}
		ApplyBase();
		ApplyDetail();
		// These calls must follow ApplyBase, because SetWaitState reads the button enable state
		// that ApplyBase has just set.
		ChangeView(clubData.isDetail);
		SetWaitState(clubData.isWait);
	}

	void ApplyBase()
	{
		if( unit_BaseView != null )
		{
			unit_BaseView.Apply(clubData.clubBase);
		}
		if( label_Ranking != null )
		{
			string strRanking = clubData.clubBase.ranking > 0 ? Manage.Utility.GetStringFormat(970146, new object[] { clubData.clubBase.ranking }) : Manage.Utility.GetString(970501) ;
			UIUtil.SetLabel(label_Ranking, strRanking);
		}
		if( button_Enter != null )
		{
			// Non-auto clubs get a different caption; SetWaitState replaces it while a request is
			// pending.
			UIUtil.SetLabel(button_Enter.textLabel, clubData.clubBase.joinType != JoinType.Auto ? 970010 : 970009);
			if( clubData.isWait)
			{
				UIUtil.SetButtonEnable(button_Enter, true);
			}
			else
			{
				// Joining is enabled only when the player is in no club and the club does not
				// reject applicants; a pending row stays enabled so OnClickEnter can send the
				// cancel.
				UIUtil.SetButtonEnable(button_Enter,
					Singleton<ClubManager>.Inst.isJoin == false && clubData.clubBase.joinType != JoinType.Reject);
			}
		}
	}

	void ApplyDetail()
	{
		if( unit_DetailView != null )
		{
			unit_DetailView.Apply(clubData.clubBase);
		}
		ApplyBuffItems();
	}

	void ApplyBuffItems()
	{
		if( goPool != null )
		{
			// The pool's Remove is called on both line grids and the item list is cleared before
			// one item is added per buff slot.
			goPool.Remove(grid_TopLine.gameObject);
			goPool.Remove(grid_BotLine.gameObject);
		}

		if( lstItems != null )
		{
			lstItems.Clear();
		}

		for( int i=0; i<clubData.buffs.buffSlot.Count; ++i )
		{
			ClubBuffItemUI item = AddItem(i);
			if( item != null )
			{
				// Slot numbers passed to the items are one-based.
				item.Apply(clubData.buffs.buffSlot[i], i + 1);
				lstItems.Add(item);
			}
		}

		RepositionBuffs();
	}

	void RepositionBuffs()
	{
		if( grid_TopLine != null )
		{
			grid_TopLine.Reposition();
		}
		if( grid_BotLine != null )
		{
			// The bottom line is hidden when no slot landed on it.
			UIUtil.SetActive(grid_BotLine, grid_BotLine.transform.childCount > 0 ? true : false);
			grid_BotLine.Reposition();
		}

		if( grid_Main != null )
		{
			// The main grid is repositioned last, after both lines have been arranged.
			grid_Main.Reposition();
		}
	}

	ClubBuffItemUI AddItem( int idx )
	{
		if( goPool == null )
		{
			return null;
		}
		GameObject gridParent;
		// maxSlotCount must be between 1 and the length of topCount, or this index is out of
		// range.
		if( idx < topCount[clubData.buffs.maxSlotCount - 1]  )
		{
			gridParent = grid_TopLine.gameObject;
		}
		else
		{
			gridParent = grid_BotLine.gameObject;
		}

		var go = goPool.AddChild(gridParent);
		if( go != null )
		{
			go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			return go.GetComponent<ClubBuffItemUI>();
		}
		return null;
	}

	void ApplyStrings()
	{
		StringUIs.SetLabel(unit_Strings, 0, 970049);
		StringUIs.SetLabel(unit_Strings, 1, 970050);
		StringUIs.SetLabel(unit_Strings, 2, 970051);
		StringUIs.SetLabel(unit_Strings, 3, 970052);
		StringUIs.SetLabel(unit_Strings, 4, 970500);
		StringUIs.SetLabel(unit_Strings, 5, 970107);
	}

	void SetWaitState(bool bWait)
	{
		if( button_Enter != null )
		{
			int rscID = clubData.clubBase.joinType != JoinType.Auto ? 970010 : 970009;
			// While waiting, the caption changes and the button is forced on; otherwise the
			// caption and enabled state left by ApplyBase are kept.
			UIUtil.SetLabel(button_Enter.textLabel, bWait ? 970048 : rscID);
			UIUtil.SetButtonEnable(button_Enter, bWait ? true : button_Enter.isEnabled);
		}
	}

	void ChangeView(bool bDetail)
	{
		if( unit_BaseView != null )
		{
			UIUtil.SetActive(unit_BaseView, !bDetail);
		}
		if( unit_DetailView != null )
		{
			UIUtil.SetActive(unit_DetailView, bDetail);
			RepositionBuffs();
		}
		if( go_ButtonGroup != null )
		{
			UIUtil.SetActive(go_ButtonGroup, true);
		}
	}

	void SetEmpty()
	{
		if( unit_BaseView != null )
		{
			UIUtil.SetActive(unit_BaseView, false);
		}
		if( unit_DetailView != null )
		{
			UIUtil.SetActive(unit_DetailView, false);
		}
		if( go_ButtonGroup != null )
		{
			UIUtil.SetActive(go_ButtonGroup, false);
		}
	}

	// Event Method
	public void OnClickDetailView()
	{
		bool bDetail = true;
		// XOR with true flips isDetail, and the new value stays in the shared record, so a later
		// Refresh keeps the chosen view.
		clubData.isDetail ^= bDetail;
		ChangeView(clubData.isDetail);
	}

	public void OnClickMembers()
	{
		ClubInterface.OnMemberView(clubData.clubBase.clubKey);
	}

	public void OnClickEnter()
	{
		// A pending request turns the button into a cancel that goes to onEnterCancel; otherwise
		// the join box opens for this club.
		if( clubData.isWait )
		{
			if ( onEnterCancel != null )
			{
				onEnterCancel(clubData.clubBase);
			}
		}
		else
		{
			ClubEnterBoxUI.SetInfo setInfo = new ClubEnterBoxUI.SetInfo(clubData.clubBase);
			ClubEnterBoxUI.Open(setInfo);
		}
	}

	// Sound
	public void OnOKSound() {
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnCancelSound() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	public void OnSelectSound() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
}
