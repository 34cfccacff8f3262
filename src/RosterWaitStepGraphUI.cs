/*
 * Lays out one pooled grade item per player in a grid, narrowing the cell width as the list grows
 * so more items fit. Init builds the pool from the item prefab. Apply returns the earlier items to
 * the pool, then adds, initializes and fills one item per player and re-lays the grid.
 */
using UnityEngine;

public class RosterWaitStepGraphUI : UIBase
{
	public GameObjectPool goPool { get; private set; }
	[SerializeField] private UIGrid						uiGrid;
	[SerializeField] private TeamManagePositionGradeItem	itemPrefab;

	public override void Init ()
	{
		base.Init ();
		Initialize ();
	}

	private bool Initialize ()
	{
		if (null == itemPrefab)						return false;
		goPool = GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc( itemPrefab)), 15, 3);
		return true;
	}
	
	public override void Clear ()
	{
		base.Clear ();
	}

	public void Apply( System.Collections.Generic.List<PlayerBase> players)
	{
		ClearPool ();
		if( null != players)
		{
			foreach( PlayerBase player in players)
			{
				GameObject goItem = goPool.AddChild( uiGrid.gameObject);
				if( null != goItem)
				{
					TeamManagePositionGradeItem uiGradeItem = goItem.GetComponent <TeamManagePositionGradeItem>();
					if( null != uiGradeItem)
					{
						uiGradeItem.Init();
						uiGradeItem.Apply( player);
					}
				}
				Reposition( players.Count);
			}
		}
	}

	public void ClearPool()
	{
		if( goPool.Remove( uiGrid.gameObject))
			uiGrid.repositionNow = true;
	}

	private void Reposition( int count)
	{
		if( null != uiGrid)
		{
			// The width depends on the total player count, not on how many items were added so
			// far. For example, 15 or more players give 32, exactly 14 gives 34.5, and 13 or fewer
			// give 45.
			if( 15 <= count)
				uiGrid.cellWidth = 32.0f;
			else if( 14 <= count)
				uiGrid.cellWidth = 34.5f;
			else
				uiGrid.cellWidth = 45.0f;

			uiGrid.Reposition();
		}
	}
}
