/*
 * Manages the season screens as indexed slots of UIManager. Each Active method loads its screen
 * from a "Season/..." resource path into its enum slot and logs an error when that returns null.
 * Create, Result and MatchResult are dismissed through Remove, and their Inactive methods always
 * return null. Main, HRDerby and AllStar go through Inactive and return its result.
 */
using UnityEngine;

public class SeasonSceneUI : UIManager
{
	/// <summary>
	/// Values are slot indices; Max must stay last because Init sizes the slot storage with it.
	/// </summary>
	private enum UI
	{
		SeasonCreate,
		SeasonResult,
		SeasonMain,
		SeasonMatchResult,
		SeasonHRDerbyResult,
        SeasonAllStarGame,
		Max,
	}
	
	public override void Init()
	{
		// Slots are allocated before base.Init runs.
		NewBases ((int)UI.Max);
		base.Init ();
	}
	
	public override void Clear()
	{
		base.Clear ();
	}

	public SeasonCreateSceneUI ActiveSeasonCreateUI()
	{
		SeasonCreateSceneUI ui = Active<SeasonCreateSceneUI> ((int)UI.SeasonCreate, new UIResc ("Season/SeasonCreateSceneUI"));
		if (ui == null) {
			// Callers still receive the null and must check it.
			Debug.LogErrorFormat ("[SEASON] createUI active is failed!");
		}
		
		return ui;
	}

	public SeasonCreateSceneUI InactiveSeasonCreateUI()
	{
		// Removes the slot and returns null regardless of the outcome.
		Remove ((int)UI.SeasonCreate);
		
		return null;
	}
	
	public SeasonResultSceneUI ActiveSeasonResultUI()
	{
		SeasonResultSceneUI ui = Active<SeasonResultSceneUI> ((int)UI.SeasonResult, new UIResc ("Season/SeasonResultSceneUI"));
		if (ui == null) {
			Debug.LogErrorFormat ("[SEASON] resultUI active is failed!");
		}
		
		return ui;
	}
	public SeasonResultSceneUI InactiveSeasonResultUI()
	{
		Remove ((int)UI.SeasonResult);
		
		return null;
	}

	public SeasonMainSceneUI ActiveSeasonMainUI()
	{
		SeasonMainSceneUI ui = Active<SeasonMainSceneUI> ((int)UI.SeasonMain, new UIResc ("Season/SeasonMainSceneUI"));
		if (ui == null) {
			Debug.LogErrorFormat ("[SEASON] mainUI active is failed!");
		}
		
		return ui;
	}
	
	public SeasonMainSceneUI InactiveSeasonMainUI()
	{
		// Returns whatever Inactive gives for the Main slot.
		return Inactive<SeasonMainSceneUI> ((int)UI.SeasonMain);
	}

	public SeasonMatchResultSceneUI ActiveMatchResultUI()
	{
		SeasonMatchResultSceneUI ui = Active<SeasonMatchResultSceneUI> ((int)UI.SeasonMatchResult, new UIResc ("Season/SeasonMatchResultSceneUI"));
		if (ui == null) {
			Debug.LogErrorFormat ("[SEASON] matchResultUI active is failed!");
		}
		
		return ui;
	}
	
	public SeasonMatchResultSceneUI InactiveMatchResultUI()
	{
		Remove ((int)UI.SeasonMatchResult);
		
		return null;
	}
	
	public SeasonHRDerbyResultSceneUI ActiveHRDerbyResultUI()
	{
		SeasonHRDerbyResultSceneUI ui = Active<SeasonHRDerbyResultSceneUI> ((int)UI.SeasonHRDerbyResult, new UIResc ("Season/SeasonHRDerbyResultSceneUI"));
		if (ui == null) {
			Debug.LogErrorFormat ("[SEASON] SeasonHRDerbyResultSceneUI active is failed!");
		}
		
		return ui;
	}
	
	public SeasonHRDerbyResultSceneUI InactiveHRDerbyResultUI()
	{
		return Inactive<SeasonHRDerbyResultSceneUI> ((int)UI.SeasonHRDerbyResult);
	}

    public SeasonAllStarGameSceneUI ActiveAllStarGameUI() {
        SeasonAllStarGameSceneUI ui = Active<SeasonAllStarGameSceneUI>((int)UI.SeasonAllStarGame, new UIResc("Season/SeasonAllStarGameSceneUI"));
        if(ui == null) {
            Debug.LogErrorFormat("[SEASON] SeasonAllStarGameSceneUI active is failed!");
        }

        return ui;
    }

    public SeasonAllStarGameSceneUI InactiveAllStarGameUI() {
        return Inactive<SeasonAllStarGameSceneUI>((int)UI.SeasonAllStarGame);
    }
}
