/*
 * Lets the user pick the emblem back skin while creating a club, keeping the current choice in
 * backSkinID. OnEnter seeds the choice from setInfo, sets the frame's title and two buttons, and
 * rebuilds the skin list. Item clicks come back through OnAction, which stores the new id and dims
 * every item except the chosen one. Adjust writes the choice back into setInfo's emblem.
 */
using UnityEngine;

using Club;
using System;

public class ClubCreateBoxBackSkinUI : UIBase, ClubCreateBoxUI.IState
{
	public Unit.StringUIs unit_Strings;			// String UI

	public Unit.ScrollViewUI unit_SkinList;		// Skin List UI

	public byte backSkinID = 1;

	public Action<int> onAction { get; set; }

	public override void Init()
	{
		base.Init();

		ApplyString();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// A skinID of 0 is treated as unset and falls back to 1, the first id that ApplySkinList
		// asks the table for.
		backSkinID = (0 < setInfo.clubBase.emblem.skinID) ? setInfo.clubBase.emblem.skinID : (byte)1;

		ApplyBox(ref boxUI);
		ApplySkinList(backSkinID);
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		setInfo.clubBase.emblem.skinID = backSkinID;
	}

	private void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null) { return; }

		boxUI.SetTitle(970039);
		boxUI.SetOKButtonName(970035);
		boxUI.SetCancelButtonName(900082);
		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	private void ApplyString()
	{
		if (unit_Strings == null) { return; }
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970040);
	}

	private void ApplySkinList(int uID)
	{
		if (unit_SkinList == null) { return; }
		unit_SkinList.RemoveAll();

		// Table ids are read as 1 through length. Missing entries are skipped, so the list can
		// hold fewer items than length.
		for (int i = 0; i < Singleton<ClubEmblemBackSkinTBL>.Inst.length; ++i)
		{
			EmblemBackSkinData data = ClubEmblemBackSkinTBL.GetData(i + 1);
			if (data == null) { continue; }

			ClubCreateBoxEmblemListItemUI uiItem = unit_SkinList.AddItem<ClubCreateBoxEmblemListItemUI>();
			if (uiItem != null)
			{
				uiItem.Apply(data);
				uiItem.onClickAction = OnAction;
				// Both the select sprite and the tint are set here. OnAction later updates only
				// the tint.
				uiItem.SetValue((data.uID == uID) ? true : false);
				uiItem.SetTextureColor((data.uID == uID) ? true : false);
			}
		}
	}

	public void OnAction(int uID)
	{
		// The id is narrowed to a byte to match the emblem's skinID field.
		backSkinID = (byte)uID;

		// Walks the grid's child transforms directly. Children without the item component are
		// skipped.
		for (int i = 0; i < unit_SkinList.grid.transform.childCount; ++i)
		{
			ClubCreateBoxEmblemListItemUI uiItem = unit_SkinList.grid.transform.GetChild(i).GetComponent<ClubCreateBoxEmblemListItemUI>();
			if (uiItem != null)
			{
				uiItem.SetTextureColor((uiItem.uID == uID) ? true : false);
			}
		}
	}
}
