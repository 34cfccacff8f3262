/*
 * Holds the three result panels in slots indexed by the UI enum. Init sizes the slot array with
 * NewBases before base.Init, then activates the base info, game info and reward info panels from
 * their resources. Refresh refills every panel that exists. OnClickResultOK forwards to the
 * callback the scene sets.
 */
using UnityEngine;

public class HomerunResultSceneUI : UIManager
{
	#region Variables
	public enum UI : int
	{
		BaseInfo = 0,
		ResultInfo,
		RewardInfo,


		/// <summary>
		/// Max is the slot count given to NewBases, so a new panel entry goes before it.
		/// </summary>
		Max
	}
	#endregion

	#region Action Callback
	public dgOnUIEvent	onClickResultOK;
	#endregion

	#region Access
	public HomerunResultBaseInfoUI uiBaseInfo { get; private set; }
	public HomerunResultGameInfoUI uiGameInfo { get; private set; }
	public HomerunResultRewardInfoUI uiRewardInfo { get; private set; }

	#endregion

	#region Init / Clear
	public override void Init()
	{
		NewBases((int)UI.Max);

		base.Init();

		uiBaseInfo = Active<HomerunResultBaseInfoUI>((int)UI.BaseInfo, new UIResc("HomerunResultBaseInfoUI"), null);
		uiGameInfo = Active<HomerunResultGameInfoUI>((int)UI.ResultInfo, new UIResc("HomerunResultGameInfoUI"), null);
		uiRewardInfo = Active<HomerunResultRewardInfoUI>((int)UI.RewardInfo, new UIResc("HomerunResultRewardInfoUI"), null);
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion

	#region Event Handler
	public void Refresh()
	{
		if (uiBaseInfo != null)
		{
			uiBaseInfo.ApplyBaseInfo();
		}

		if (uiGameInfo != null)
		{
			uiGameInfo.ApplyGameInfo();
		}

		if (uiRewardInfo != null)
		{
			uiRewardInfo.ApplyRewardInfo();
		}
	}

	public void OnClickResultOK()
	{
		if (onClickResultOK != null) onClickResultOK();
	}
	#endregion
}
