/*
 * Lists candidate player cards for enchanting in a pooled grid and marks the chosen target and
 * material. Apply_TargetList returns all pooled items and builds one card item per player; Adjust
 * updates existing items in place by matching unique IDs, without rebuilding. Apply_SelectedPlayer
 * re-evaluates selection borders and blinding for every item. Sort buttons and card clicks are
 * forwarded to public delegates, and the list never reorders its own data. Init should create the
 * pool before a list is built, because Refresh_TargetList uses the pool without a null check.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerEnchantMaterialListUI : UIBase {

	public delegate void OnClick ();

	public OnClick 			onClickSortRuleBtn;
	public OnClick			onClickSortMenuBtn;

	public CardUI.dgOnClickCard onClickCard;
	public CardUI.dgOnClickCard onClickCardUID;

	public dgOnUIEventArg1	onDetail;

	[SerializeField] private UnityEngine.GameObject prefab;
	[SerializeField] private UIGrid grid;
	[SerializeField] private UIScrollView sv;
	private GameObjectPool			pool;

	// 정렬 Setting
	[SerializeField] private UISprite sprite_SortRule;	

	private List<PlayerBase>		lstData;
	private List<PlayerEnchantCardItem> lstCard = new List<PlayerEnchantCardItem> ();

	private PlayerBase				targetPB;
	private PlayerBase				materialPB;

	/// <summary>
	/// True draws the sort icon unflipped; false mirrors it horizontally.
	/// </summary>
	private bool					isGreaterSort = true;

	//==========================

	public override void Init () {
		// Creates the pool only once, so repeated Init calls reuse the same pool.
		if (null == pool && null != prefab) {
			pool = GameObjectPool.MakeComponent (gameObject, prefab, 12, 12);
		}
	}

	public override void Clear () {
		lstData = null;
		targetPB = null;
		materialPB = null;

		lstCard.Clear ();
		// Returns all pooled children under the grid, so a following Refresh_TargetList starts
		// from an empty grid.
		if (null != pool) { pool.Remove (grid.gameObject); }
	}

	//==========================
	public void Adjust (List<PlayerBase> lst) {
		// A null list is ignored and the previous data is kept.
		if (lst == null) {
			return;
		}

		lstData = lst;

		Adjust_TargetList ();
	}

 //==========================
	public void Apply_TargetList (List<PlayerBase> lst) {
		Clear ();
		lstData = lst;
		Refresh ();
	}

	public void Apply_SelectedPlayer (PlayerBase targetPB, PlayerBase materialPB) {
		this.targetPB = targetPB;
		this.materialPB = materialPB;
		Refresh_SelectedCard ();
	}

	public void Refresh () {
		Refresh_SortRuleBtn ();

		Refresh_TargetList ();
		Refresh_SelectedCard ();
	}

	private void Refresh_TargetList () {		
		if (null == lstData || 0 == lstData.Count) { return; }

		for (int i = 0; i < lstData.Count; ++i) {	// Make Lineup List
			GameObject obj = pool.AddChild (grid.gameObject);
			// Objects that fail to spawn or lack the card component are skipped, so lstCard can
			// hold fewer items than lstData.
			if (null == obj) { continue; }

			PlayerEnchantCardItem item = obj.GetComponent<PlayerEnchantCardItem> ();	// Component is CardItem
			if (null == item) { continue; }

			item.Apply (lstData [i]);
			item.onClickLineupCard = OnClickCard;
			item.onDetail = OnDetail;
			item.SetActive (true);				// UI On
			item.SetSelected (false, Card.SelectType.Dest);					// border UI Off
			item.SetBlindCard (false);

			lstCard.Add (item);
		}

		grid.repositionNow = true;

		if (null != sv) {
			sv.ResetPosition ();

			// Scrolling is turned off for five or fewer cards; for example, 5 cards disables it
			// and 6 enables it.
			sv.enabled = 5 >= lstData.Count ? false : true;
		}
	}

	private void Adjust_TargetList ()
	{
		// Only updates items whose uniqueID already exists; players without an item get none, and
		// items whose player is gone keep their old data.
		for (int i = 0; i < lstData.Count; ++i) {	// Make Lineup List
			foreach (var cardItem in lstCard) {
				if (lstData [i].uniqueID == cardItem.uniqueID) {
					cardItem.Apply (lstData [i]);
					break;
				}
			}
		}
	}
		
	private void Refresh_SelectedCard () {
		if (null == lstCard || 0 == lstCard.Count) { return; }

		foreach (var card in lstCard) {
			CheckSelectState (card);
			CheckBlindState (card);
		}
	}

	private void CheckSelectState (PlayerEnchantCardItem item) {
		if (null != targetPB && item.uniqueID == targetPB.uniqueID) {
			item.SetSelected (true, Card.SelectType.Dest);
		} else if (null != materialPB && item.uniqueID == materialPB.uniqueID) {
			item.SetSelected (true, Card.SelectType.Src);
		} else {
			item.SetSelected (false, Card.SelectType.Dest);
		}
	}

	/// <summary>
	/// With nothing selected, every card is visible; with both selected, only those two cards are.
	/// With only a material selected, no case matches and the blind state is left unchanged.
	/// </summary>
	private void CheckBlindState (PlayerEnchantCardItem item) {
		if (null == targetPB && null == materialPB) {
			item.SetBlindCard (false);
		} else if (null != targetPB && null == materialPB) {
			// Compares the item's playerUID with the target's playerID rather than uniqueID, so
			// every card of the same player as the target stays unblinded.
			item.SetBlindCard (item.playerUID == targetPB.playerID ? false : true);
		} else if (null != targetPB && null != materialPB) {
			if (item.uniqueID == targetPB.uniqueID || item.uniqueID == materialPB.uniqueID) {
				item.SetBlindCard (false);
			} else {
				item.SetBlindCard (true);
			}
		}
	}

	//=========================
	private void Refresh_SortRuleBtn () {
		if (isGreaterSort) {
			sprite_SortRule.flip = UIBasicSprite.Flip.Nothing;
		} else {
			sprite_SortRule.flip = UIBasicSprite.Flip.Horizontally;
		}
	}

	public void OnClick_SortRuleBtn () {

		// Only flips the flag and the icon; any sorting is left to the onClickSortRuleBtn
		// listener.
		isGreaterSort = !isGreaterSort;

		Refresh_SortRuleBtn ();

		if (onClickSortRuleBtn != null) {
			onClickSortRuleBtn ();
		}
	}

	public void OnClick_SortMenuBtn () {

		if (onClickSortMenuBtn != null) {
			onClickSortMenuBtn ();
		}
	}

	//=========================
	public void OnClickCard (int id) {

		if (onClickCard != null) {
			onClickCard (id);
		}
	}

	public void OnClickCardUID (int uid) {

		if (onClickCardUID != null) {
			onClickCardUID (uid);
		}
	}

	public void OnDetail (int id) {
		if (onDetail != null) {
			onDetail (id);
		}
	}
}
