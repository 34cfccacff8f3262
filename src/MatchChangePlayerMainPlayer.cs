/*
 * Shows one lineup player as a row in the substitution list. Apply takes a PlayerChangeData and
 * hides the row when it or its player is null. Otherwise it stores the data, fills the card, the
 * year-and-name label and the overall label, and turns off the highlight and the change button.
 * OnSelect passes the stored data back through onSelect, so a row cleared by Clear reports null.
 * The owning list then sets the highlight and change button through SetSelect and SetChangable,
 * and OnChange raises onChange with no arguments.
 */
using System;
using UnityEngine;

using Card;
using Match;
using Unit;

// 다승 변경 UI
// [MatchPopup Changing]
public class MatchChangePlayerMainPlayer : UIBase
{
	///////////////////////////////////////////////////////////////////////
	// User Unit Fields
	///////////////////////////////////////////////////////////////////////
	[SerializeField]
	private PlayerBaseUI unit_PlayerBase;

	[SerializeField]
	private UISprite sprite_SelectBG;

	[SerializeField]
	private UISprite sprite_Warning;

	[SerializeField]
	private UIButton button_Change;

	[SerializeField]
	private StringUIs unit_Strings;

	[SerializeField]
	private UILabel label_RealOverall;

	// Year Name
	[SerializeField]
	private UILabel label_YearName;

	///////////////////////////////////////////////////////////////////////
	// Operation Function
	///////////////////////////////////////////////////////////////////////	
	public Action<PlayerChangeData> onSelect { get; set; }
	public Action onChange { get; set; }
	public PlayerChangeData player { get; private set; }

	///////////////////////////////////////////////////////////////////////
	// Override Function
	///////////////////////////////////////////////////////////////////////
	public override void Clear()
	{
		// Dropping the stored data makes a later OnSelect pass null and makes
		// SetPosWarning(PlayerPosition) leave the warning hidden.
		player = null;
		base.Clear();
	}
	
	///////////////////////////////////////////////////////////////////////
	// Operation Function
	///////////////////////////////////////////////////////////////////////	
	public void Apply(PlayerChangeData player)
	{
		if(player == null || player.player == null)
		{
			SetActive(false);
			return ;
		}

		this.player = player;
		SetActive(true);
		SetPlayer(player.player);
		SetSelect(false);
		SetChangable(false);

		// Pitchers never get a position warning; other players are checked against the batting
		// position held in the wrapper's lineup data.
		if(player.player.lineupData.IsPitcherPosition() == true)
			SetPosWarning(false);
		else
			SetPosWarning(player.lineupData.batter_pos);

		UIUtil.SetLabel(label_RealOverall, player.player.realOverall.ToString());

		StringUIs.SetLabel(unit_Strings, 0, 910049);
	}

	public void SetPlayer(Player _player)
	{
		if(_player != null && unit_PlayerBase != null)
		{
			unit_PlayerBase.Apply(_player.playerBase);
		}

		UIUtil.SetLabel(label_YearName, Card.Utility.GetYearText(_player.playerBase.playerData) + " " + _player.playerBase.name);
	}

	public void SetPosWarning(bool bWarning)
	{
		if(sprite_Warning != null)
			UIUtil.SetActive(sprite_Warning, bWarning);
	}

	/// <summary>
	/// Hides the warning first and shows it only when the stored player's stat for that position is
	/// zero or less. For example, a stat of 0 gives 1 and shows it, while a stat of 45 gives 0 and
	/// keeps it hidden. NONE or no stored player leaves it hidden.
	/// </summary>
	public void SetPosWarning(PlayerPosition position)
	{
		SetPosWarning(false);

		if(player != null && position != PlayerPosition.NONE)
		{
			int stat = player.player.playerBase.GetPositionStat(position);
			int bWarning = (0 < stat) ? 0 : 1;

			SetPosWarning(bWarning != 0);
		}
	}

	public void SetSelect(bool bSelect)
	{
		// The default highlight colour; the main list passes Color_21 for the out row and Color_13
		// for the in row instead.
		SetSelect(bSelect, CustomColor.Color_07);
	}

	public void SetSelect(bool bSelect, Color color)
	{
		if(sprite_SelectBG != null)
		{
			// The colour is set even when hiding, so the sprite keeps it until the next call.
			UIUtil.SetActive(sprite_SelectBG, bSelect);
			UIUtil.SetColor(sprite_SelectBG, color);
		}
	}

	public void SetSelectColor(Color color)
	{
		if(sprite_SelectBG != null) 
		{

		}
	}

	public void SetChangable(bool bAble)
	{
		if(button_Change != null)
		{
			UIUtil.SetActive(button_Change, bAble);
		}
	}

	public void OnSelect()
	{
		// Passes the stored row data, which is null after Clear.
		if(onSelect != null)
		{
			onSelect(player);
		}
	}

	public void OnChange()
	{
		if(onChange != null)
		{
			onChange();
		}
	}
}
