/*
 * Picks the club emblem's icon and its background color during creation. Edits go into
 * emblemDummy, a scratch Emblem made in Init. OnEnter seeds it from setInfo and Adjust copies it
 * back. The icon list comes from the design table, and the color list is rebuilt per icon from the
 * back-color table. Picking a new icon rebuilds the colors, refreshes the preview, and then clicks
 * the first color cell. Picking a color updates designColorID and the preview.
 */
using UnityEngine;
using System;

using Club;

public class ClubCreateBoxEmblemUI : UIBase, ClubCreateBoxUI.IState
{
	public Unit.StringUIs	unit_Strings;			// String UI

	public Unit.ClubBaseUI	unit_PreviewEmblem;		// Preview Emblem UI
	public Unit.ScrollViewUI		unit_IconList;			// Icon List UI
	public Unit.ScrollViewUI	unit_ColorList;			// Color List UI

	public Action<int> onIconAction { get; set; }

	public Action<int> onColorAction { get; set; }
	
	/// <summary>
	/// OnEnter, Adjust and the click handlers use this without a null check, so Init must have run
	/// and Clear must not have run since.
	/// </summary>
	private Emblem emblemDummy { get; set; }

	public override void Init()
	{
		base.Init();
		ApplyString();
		emblemDummy = new Emblem();
	}

	public override void Clear()
	{
		emblemDummy = null;
		base.Clear();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		if (emblemDummy != null)
		{
			// Zero ids count as unset and fall back to 1, the first design table id.
			emblemDummy.iconID = (0 < setInfo.clubBase.emblem.iconID) ? setInfo.clubBase.emblem.iconID : (byte)1;
			emblemDummy.designColorID = (0 < setInfo.clubBase.emblem.designColorID) ? setInfo.clubBase.emblem.designColorID : (byte)1;
		}

		ApplyBox(ref boxUI);
		ApplyIconList(emblemDummy.iconID, emblemDummy.designColorID);
		ApplyPreview();
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		setInfo.clubBase.emblem.iconID			= emblemDummy.iconID;
		setInfo.clubBase.emblem.designColorID	= emblemDummy.designColorID;
	}
	
	private void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null) { return; }

		boxUI.SetTitle(970034);
		boxUI.SetOKButtonName(970035);
		boxUI.SetCancelButtonName(900082);
		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	private void ApplyString()
	{
		if (unit_Strings == null) { return; }
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970036);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 970037);
		Unit.StringUIs.SetLabel(unit_Strings, 2, 970038);
	}
	
	private void ApplyPreview()
	{
		if (unit_PreviewEmblem != null)
		{
			unit_PreviewEmblem.SetClubEmblem(emblemDummy);
		}
	}

	private void ApplyIconList(int iconID, int colorID)
	{
		if (unit_IconList == null) { return; }
		unit_IconList.RemoveAll();

		// Design ids are read as 1 through length, and missing entries are skipped.
		for (int i = 0; i < Singleton<ClubEmblemDesignTBL>.Inst.length; ++i)
		{
			EmblemDesignData data = ClubEmblemDesignTBL.GetData(i + 1);
			if (data == null) { continue; }

			ClubCreateBoxEmblemListItemUI uiItem = unit_IconList.AddItem<ClubCreateBoxEmblemListItemUI>();
			if (uiItem != null)
			{
				uiItem.Apply(data);
				uiItem.onClickAction = OnIconAction;
				uiItem.SetValue((data.uID == iconID) ? true : false);
			}

			// The color list is rebuilt only when the current icon is found in the table.
			// Otherwise it keeps its earlier items.
			if (data.uID == iconID)
			{
				ApplyColorList(iconID, colorID);
			}
		}
	}

	private void ApplyColorList(int iconID, int colorID)
	{		
		if (unit_ColorList == null) { return; }
		// The list is emptied before the lookup, so an icon with no color list leaves it empty.
		unit_ColorList.RemoveAll();

		// Each icon id has its own list of background colors.
		var EmblemBackColorList = ClubEmblemBackColorTBL.GetList(iconID);
		if (EmblemBackColorList == null) return;

		for (int i = 0; i < EmblemBackColorList.Count; ++i)
		{
			ClubCreateBoxEmblemListItemUI uiItem = unit_ColorList.AddItem<ClubCreateBoxEmblemListItemUI>();
			if (uiItem != null)
			{
				uiItem.Apply(EmblemBackColorList[i]);
				uiItem.onClickAction = OnColorAction;
				uiItem.SetValue((EmblemBackColorList[i].uID == colorID) ? true : false);
			}
		}
	}

	// Change Icon Idx
	private void ChangeIconIdx()
	{
		int i;
		ClubCreateBoxEmblemListItemUI cellItem;
		for (i = 0; i < unit_IconList.Count; i++)
		{
			cellItem = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(i);

			if (cellItem != null)
			{
				cellItem.SetValue((cellItem.uID == 0) ? true : false);
			}
		}

		// Clicks the first color cell through its OnClickAction, which goes to OnColorAction and
		// makes that cell's uID the designColorID. For example, switching from icon 1 to icon 2
		// rebuilds the colors for icon 2 and selects the first of them.
		ClubCreateBoxEmblemListItemUI cellColorItem = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(0);
		if (cellColorItem != null)
		{
			cellColorItem.OnClickAction();
		}
	}

	private void OnIconAction(int uID)
	{
		bool changeIcon;

		// Compared before iconID is overwritten. Re-clicking the current icon keeps the chosen
		// color.
		changeIcon = (emblemDummy.iconID == uID) ? false : true;
		emblemDummy.iconID = (byte)uID;

		for (int i = 0; i < unit_IconList.Count; ++i)
		{
			ClubCreateBoxEmblemListItemUI uiItem = unit_IconList.FindItem<ClubCreateBoxEmblemListItemUI>(i);
			if (uiItem != null)
			{
				uiItem.SetValue((uiItem.uID == uID) ? true : false);
			}
		}

		// Rebuilt with the old color id, so that color stays highlighted when the icon is
		// unchanged.
		ApplyColorList(emblemDummy.iconID, emblemDummy.designColorID);
		// When the icon changed, ChangeIconIdx's simulated color click refreshes the preview again
		// with the new color.
		ApplyPreview();
		if (changeIcon == true)
			ChangeIconIdx();
	}

	private void OnColorAction(int uID)
	{
		emblemDummy.designColorID = (byte)uID;

		for (int i = 0; i < unit_ColorList.Count; ++i)
		{
			ClubCreateBoxEmblemListItemUI uiItem = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(i);
			if (uiItem != null)
			{
				uiItem.SetValue((uiItem.uID == uID) ? true : false);
			}
		}

		ApplyPreview();
	}
}
