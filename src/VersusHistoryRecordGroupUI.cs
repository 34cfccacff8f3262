/*
 * Shared base for the batter and pitcher record lists: it owns the eight sort-tag headers, a pool
 * of list-item objects under a grid, and the current sort state. Clicks on a tag update sortType
 * and sortLesser, repaint every tag, and call the virtual RefreshRecordList. Subclasses override
 * that method to rebuild rows through ClearRecords, ApplyRecord and RefreshUI in that order.
 */
using UnityEngine;


public class VersusHistoryRecordGroupUI : UIBase
{
	public enum TitleType
	{
		Name = 0,
		Enchant,
		Pos,
		Max
	}


	[SerializeField] private   UILabel[]               label_Title = new UILabel[(int)TitleType.Max];
	[SerializeField] private   UIScrollView            svList;
	[SerializeField] private   UIGrid                  grid;
	/// <summary>
	/// Eight slots, matching the SetSortTag indices 0 to 7 used by the subclasses.
	/// </summary>
	[SerializeField] private   Unit.SortRecordTagUI[]  uiSortTag   = new Unit.SortRecordTagUI[8];


	protected GameObjectPool                goPool;

	protected UnitEnum.PlayerRecord sortType;
	protected bool sortLesser = false;


	public override void Init()
	{
		base.Init();

		goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("Versus/VersusPlayerRecordListItem")), 30, 30);

		foreach(Unit.SortRecordTagUI tag in uiSortTag)
		{
			if(tag != null)
			{
				tag.Init();
				tag.onClickSortTag = this.OnClickSortTag;
			}
		}
	}


	public override void Clear()
	{
		base.Clear();
	}


	protected void SetTitle(int nameStringID)
	{
		UIUtil.SetLabel(label_Title[(int)TitleType.Name   ], nameStringID, null);
		UIUtil.SetLabel(label_Title[(int)TitleType.Enchant], 929208, null);
		UIUtil.SetLabel(label_Title[(int)TitleType.Pos    ], 929209, null);
	}


	public void OnClickSortTag(UnitEnum.PlayerRecord type, Unit.SortRecordTagUI uiTag)
	{
		// Clicking the active tag again only flips sortLesser; a different tag becomes active with
		// sortLesser reset to false.
		if(sortType == type)
		{
			sortLesser = !sortLesser;
		}
		else
		{
			sortType = type;
			sortLesser = false;
		}

		SortList(sortType, sortLesser);
	}


	protected void SortList(UnitEnum.PlayerRecord type, bool bSortLesser)
	{
		foreach(Unit.SortRecordTagUI tag in uiSortTag)
		{
			// Only the tag whose recType equals the requested type is shown as active, with the
			// current sortLesser direction; all others are reset.
			if(tag.recType != type)
			{
				tag.Apply(false, false);
			}
			else
			{
				tag.Apply(true, sortLesser);
			}
		}

		RefreshRecordList();
	}


	protected void SetSortTag(int index, UnitEnum.PlayerRecord type, string strName)
	{
		if(uiSortTag[index] != null)
		{
			uiSortTag[index].Apply(type, strName, false, false);
		}
	}


	protected void ClearRecords()
	{
		// The grid is repositioned only when goPool.Remove reports true.
		if(goPool.Remove(grid.gameObject)) grid.Reposition();
	}


	protected void ApplyRecord(int index, IRecord record, bool isPitcher = false)
	{
		GameObject kObject = goPool.AddChild(grid.gameObject);

		if(kObject != null)
		{
			PlayerRecordListItemUI kRecordItem = kObject.GetComponent<PlayerRecordListItemUI>();

			if(kRecordItem != null)
			{
				for(int i = 0; i < uiSortTag.Length; i++)
				{
					if(uiSortTag[i] != null)
					{
						// Each row takes the column types from the header tags, so its cells line
						// up with the titles set by SetSortTag.
						kRecordItem.SetRecordType(i, uiSortTag[i].recType);
					}
				}

				// For index 7 the name becomes "Index.007".
				kRecordItem.name = string.Format("Index.{0:000}", index);
				kRecordItem.Apply(index, record, isPitcher, false);
			}
		}
	}


	protected void RefreshUI()
	{
		if(grid != null) grid.sorting = UIGrid.Sorting.None;
		if(svList != null) svList.ResetPosition();
		if(grid != null) grid.repositionNow = true;
	}


	protected virtual void RefreshRecordTitle()
	{

	}


	protected virtual void RefreshRecordList()
	{

	}
}
