/*
 * Shows the post-match growth screen. Init builds the growth panel, and Apply gives it the reward
 * and a click hook. Button presses are forwarded to the onClickNext and onClickGrow delegates that
 * the caller sets.
 */
using UnityEngine;
using System;
using Manage;
using Card;
using Unit;
using Match;

// 성장 UI  
public class SeasonMatchResultGrowUI : UIBase 
{
	[SerializeField] UILabel				label_Next;
	//	Growth
	[SerializeField] GameObject				root_growth;
	[SerializeField] MatchResultGrowthUI	prefab_growth;
	public MatchResultGrowthUI uiGrowth { get; set; }

	//-------------
	// event
	//-------------
	public dgOnUIEvent		 onClickNext { get; set; }
	public dgOnUIEventArg1	 onClickGrow { get; set; }
	//------------------------
	// inherited by UIBase    
	//------------------------
	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_Next, 910901);

		uiGrowth = MakeUI<MatchResultGrowthUI>(root_growth, new UIResc("Match/MatchResultGrowthUI", prefab_growth));
	} 
	
	public override void Clear()
	{
		// Clearing the delegates means no caller's handlers stay attached after Clear.
		uiGrowth		= null;
		onClickNext		= null;
		onClickGrow		= null;
		base.Clear();
	}

	//-------------------
	// setting ui 
	//-------------------
	public bool Apply (GameReward gReward)
	{
		if (null == uiGrowth) 		return false;
		// Returns false when there is no growth panel or no experience entries, so the caller can
		// skip this screen.
		if (0 == gReward.addExpList.Count) 		return false;

		// Growth clicks reach OnClickGrow, which passes the uID to onClickGrow if one is set.
		uiGrowth.Apply(gReward, OnClickGrow);
		return true;
	}

	public void OnClickGrow(int uID)
	{
		if (null != onClickGrow)
		{
			onClickGrow(uID);
		}
	}

	public void OnClickNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickNext) 
		{
			onClickNext();
		}
	}
}
