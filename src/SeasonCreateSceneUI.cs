/*
 * Hosts the season creation screen. Init sizes two child slots and loads a level-select panel and
 * a reward panel into them. Level picks and create-button presses are relayed to the onSelectLevel
 * and onCreate delegates set by the owning scene. Each relay does nothing while its delegate is
 * null.
 */
using UnityEngine;

public class SeasonCreateSceneUI : UIManager
{
    [SerializeField]
    UIButton button_Create;

	public enum UI
	{
		LevelSelect = 0,
        RewardInfo,

		Max,
	}

	public dgOnUIEvent onCreate;
	public dgOnUIEventArg1 onSelectLevel;
    

	public SeasonLevelSelectUI uiLevelSelect
	{
		get;
		private set;
	}

    public SeasonRewardInfoUI uiRewardInfo
    {
        get;
        private set;
    }

    public override void Init()
	{
		// Sizes the child slots to UI.Max, which is two, before the Active calls place panels at
		// the LevelSelect and RewardInfo indices.
		NewBases((int)UI.Max);
		
		base.Init();
		
		uiLevelSelect = Active<SeasonLevelSelectUI>((int)UI.LevelSelect,new UIResc("SeasonLevelSelectUI"));
		if( null != uiLevelSelect )
		{
			uiLevelSelect.onSelectLevel = OnSelectLevel;
		}

        uiRewardInfo = Active<SeasonRewardInfoUI>((int)UI.RewardInfo, new UIResc("SeasonRewardInfoUI"));

        UIUtil.SetButton(button_Create, true, 911005);
	}
    public override void Clear()
    {
        base.Clear();
    }

	/// <summary>
	/// Applies the level select UI.
	/// </summary>
	/// <param name="info">Info.</param>
	public void ApplyLevelSelectUI(Season.CreateInfo info)
	{
		if(uiLevelSelect != null)
		{
			uiLevelSelect.Apply(info);
			// Once the list has been filled from the info, this requests selection of level 1.
			uiLevelSelect.OnSelectLevel( 1 );
		}
	}
    /// <summary>
    /// Applies the reward info UI.
    /// </summary>
    /// <param name="level">Level.</param>
    public void ApplyRewardInfoUI(int level)
    {
        if (uiRewardInfo != null)
        {
            uiRewardInfo.Apply(level);
        }
    }

	public void OnCreate()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( onCreate != null )
		{
			onCreate();
		}
	}

	public void OnSelectLevel( int level )
	{
		if( onSelectLevel != null)
		{
			onSelectLevel(level);
		}
	}
}
