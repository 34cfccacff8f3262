/*
 * List of versus mode entries. Init creates a pool of list items from the prefab. Apply returns
 * the pooled items, adds one item for the simulation mode and one for the action mode in enum
 * order, and flags the grid to reposition. Each item's button callbacks route to this view's
 * handlers, which forward to the public delegates set by the owner, so the owner sees every item's
 * clicks through one set of delegates.
 */
using UnityEngine;

public class VersusModeInfoUI : UIBase {
	
	#region Extern Variables

	/// <summary>
	/// Assigned by the owner; each handler below checks its delegate for null before calling it.
	/// </summary>
	public dgOnClickRule onRule = null;
	public dgOnClickPlayType onHistory = null;
	public dgOnClickRoster onRotserChange = null;
	public dgOnClickButton onModeManage = null;
	public dgOnClickButton onMatchJoin = null;	
	public dgOnClickButton onPrevResult = null;

	#endregion Extern Variables

	#region Variables (Private)

	[SerializeField] UIGrid			uiGrid = null;
	[SerializeField] UIBase			prefab_ListItem = null;
	GameObjectPool					pool_ListItem = null;	

	#endregion Variables (Private)

	#region Property	

	VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

	#endregion Property

	#region Interface

	public override void Init() {
		base.Init ();	

		// The pool is built only once, so repeated Init calls reuse it.
		if ( null == pool_ListItem )
		{
			pool_ListItem = GameObjectPool.MakeComponent (
				gameObject , 
				UIManager.LoadOBJ( new UIResc( prefab_ListItem ) ) , 
				2 , 1 );
		}
	}

	public override void Clear() {
		base.Clear ();
	}

    void ClearListItem()
    {
        // The grid is repositioned at once only when Remove reports that it removed something.
        if (pool_ListItem.Remove(uiGrid.gameObject)) {
            uiGrid.Reposition();
        }
    }

    public void Apply()
    {
		ClearListItem();

		// Only Simulation and Action produce items, and other mode values fall through the switch;
		// the item order follows the enum values.
		for ( int i = 0 ; i < (int)Versus.eModeType.Max ; ++i )
		{
			Versus.eModeType modeType = (Versus.eModeType)i;
			switch ( modeType )
			{
			case Versus.eModeType.Simulation : AddItem( versusMgr.vsSimulation ); break;
			case Versus.eModeType.Action :     AddItem( versusMgr.vsAction     ); break;
			}
		}

		RefreshUI();
    }

	void AddItem( VersusInfo vsInfo )
	{
		GameObject obj = pool_ListItem.AddChild( uiGrid.gameObject );
		if ( null != obj )
		{
			VersusMainListItem uiItem = obj.GetComponent<VersusMainListItem>();
			if ( null != uiItem )
			{
				uiItem.Apply( vsInfo );

				// These are plain assignments, so a reused pooled item replaces its earlier
				// bindings rather than adding to them.
				uiItem.onRule			= new dgOnClickRule ( OnClick_RuleChange    );
				uiItem.onHistory		= new dgOnClickPlayType ( OnClick_History	 );
				uiItem.onRotserChange	= new dgOnClickRoster  ( OnClick_RosterChange   );
				uiItem.onModeManage		= new dgOnClickButton( OnClick_ModeManage     );
				uiItem.onMatchJoin		= new dgOnClickButton  ( OnClick_MatchJoin    );
				uiItem.onPrevResult		= new dgOnClickButton( OnClick_PrevResult     );

				// Items are named 0 for simulation and 1 otherwise, which keeps the object names
				// stable.
				uiItem.name = string.Format( "VersusMainListItem_{0}" , vsInfo.modeType == Versus.eModeType.Simulation ? 0 : 1 );
			}
		}
	}

	void	RefreshUI()	{		
		if ( uiGrid != null ) {
			// Only sets a flag so the grid repositions later, not immediately.
			uiGrid.repositionNow = true;
		}
    }

	#endregion Interface

	#region Event Handler

	public void OnClickSoundOk()
	{
		AppSound.PlayUISound( UIEffectSound.Ok , true , 0.0f , 0.0f );
	}

	public void OnClickSoundChoice()
	{
		AppSound.PlayUISound( UIEffectSound.Ok , true , 0.0f , 0.0f );
	}

	public void OnClick_RuleChange( Versus.eModeType type , Match.GameRule rule, Versus.eInningType inningType)
	{
        if (onRule != null)
            onRule(type, rule, inningType);
    }

    public void OnClick_History(Match.PlayType type)
	{
        if (onHistory != null)
            onHistory(type);
    }

	public void OnClick_RosterChange( Versus.eModeType type , IVersusMode uiVsMode )
	{
        if (onRotserChange != null)
            onRotserChange(type, uiVsMode);
    }

	public void OnClick_ModeManage( Versus.eModeType type )
	{
        if (onModeManage != null)
            onModeManage(type);
    }

	public void OnClick_MatchJoin( Versus.eModeType type )
	{
        if (onMatchJoin != null)
            onMatchJoin(type);
    }

	public void OnClick_PrevResult( Versus.eModeType type )
	{
        if (onPrevResult != null)
            onPrevResult(type);
    }

	#endregion Event Handler
}
