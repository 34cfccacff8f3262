/*
 * Popup that lists every equipment set from EquipSetTBL in a grid, with one pooled row per set.
 * Open activates the box through MainUI and fills it. Apply returns the previous rows to the pool
 * before spawning new ones. A back action goes through Shuts, which plays the cancel sound and
 * hides the box. Init must run before Apply, because Apply uses the pool that Init creates.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class EquipSetCollectionBoxUI : UIBase
{
	#region  Method

	/// <summary>
	/// The box is filled before SetActive, so it is already populated when shown.
	/// </summary>
	public static EquipSetCollectionBoxUI Open()
	{
		EquipSetCollectionBoxUI ui = MainUI.ActiveUI<EquipSetCollectionBoxUI>(UI.EquipSetCollectionBoxUI, new UIResc("BoxUI/EquipItemUpgradeBox/EquipSetCollectionBoxUI"));
		if (ui != null)ui.Apply();

		ui.SetActive(true);
		return ui;
	}

	public static void Refresh()
	{
		if (!MainUI.IsActiveUI(UI.EquipSetCollectionBoxUI))
			return;

		EquipItemUpgradeBoxUI ui = MainUI.GetUI<EquipItemUpgradeBoxUI>(UI.EquipSetCollectionBoxUI);
		if (ui == null)
			return;
	}

	public static void Close()
	{
        MainUI.InactiveUI<EquipSetCollectionBoxUI>(UI.EquipSetCollectionBoxUI);
	}

	#endregion

    [SerializeField] UILabel label_Desc;
    [SerializeField] UIScrollView uiScrollView;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] UIBase goPrefab;

	public List<EquipSetCollectionItemListUI> lstSetCollectionItems { get; private set; }

    BoxBaseFrameUI uiBoxFrame;
	GameObjectPool goPool;

    #region UIBase
    public override void Init()
    {
        base.Init();

        if (uiBoxFrame == null)
            uiBoxFrame = gameObject.GetComponent<BoxBaseFrameUI>();

        // Pool of row prefabs created from goPrefab on each Init.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(goPrefab)), 11, 11);
        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Plays the cancel sound, hides the box and returns true.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }
    #endregion

    public void OnClose()
    {
        SetActive(false);
    }

	/// <summary>
	/// Spawns one row per set. A spawned object without the row component is placed in the grid but
	/// not tracked.
	/// </summary>
	public void Apply()
	{
		ClearPool();

		var eqSets = EquipSetTBL.GetSetDatas();
		foreach(var set in eqSets)
		{
			GameObject spawnObj = goPool.AddChild(uiGrid.gameObject);
			if(spawnObj != null)
			{
				EquipSetCollectionItemListUI itemUI = spawnObj.GetComponent<EquipSetCollectionItemListUI>();
				if(itemUI != null)
				{
					itemUI.Apply(set);
					lstSetCollectionItems.Add(itemUI);
				}
			}
			// The grid is laid out again after each spawn, and the scroll position is reset once
			// at the end so the list starts at the top.
			uiGrid.Reposition();
        }

        uiScrollView.ResetPosition();
	}

	void SetStaticUI()
    {
        UIUtil.SetLabel(label_Desc, 932134);
	}

	/// <summary>
	/// Returns all pooled rows under the grid and asks for a relayout only when Remove returns
	/// true. It then empties the tracked list, creating it on first use.
	/// </summary>
	void ClearPool()
	{
		if (goPool.Remove(uiGrid.gameObject))
		{
			uiGrid.repositionNow = true;
		}

		if (lstSetCollectionItems == null)
			lstSetCollectionItems = new List<EquipSetCollectionItemListUI>();

		lstSetCollectionItems.Clear();
	}
}
