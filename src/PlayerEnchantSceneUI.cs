/*
 * Acts as a facade over the enchant screen's four child panels: the player list, the enchant info,
 * the target and material slots, and the sort and filter panel. The scene never touches the
 * children directly. It calls Apply or Refresh here, which forward the same target and material to
 * each panel. It assigns its callbacks through write-only properties that store each callback in
 * the child that raises it. Detail presses from the list and the slots both come back through
 * OnClickDetail to onDetail.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerEnchantSceneUI : UIBase
{
    [UnityEngine.SerializeField]
    PlayerEnchantMaterialListUI playerListUI;

    [UnityEngine.SerializeField]
    PlayerEnchantInfoUI enchantInfoUI;

    [UnityEngine.SerializeField]
    PlayerEnchantSlotUI slotUI;

    [UnityEngine.SerializeField]
    PlayerEnchantSortUI sort;
    #region system
    public dgOnUIEventArg1 onDetail;
    public dgOnUIEvent onClickReset;
    #endregion

	public override void Init()
	{
        playerListUI.Init();
        // The list and the slots share OnClickDetail, which forwards the press only if onDetail is
        // set.
        playerListUI.onDetail = OnClickDetail;

        enchantInfoUI.Init();

        slotUI.Init();
        slotUI.onDetail = OnClickDetail;

        sort.Init();      
    }

    public override void Clear()
    {
        playerListUI.Clear();
        enchantInfoUI.Clear();
        slotUI.Clear();
        sort.Clear();
    }

    public void Setup()
    {
        slotUI.Setup();
        sort.Setup();
    }

    public void Apply(List<PlayerBase> lstPB, PlayerBase targetPB = null, PlayerBase materialPB = null, long nextPrice = 0)
    {
        if(playerListUI)
        {
            playerListUI.Apply_TargetList(lstPB);
            playerListUI.Apply_SelectedPlayer(targetPB, materialPB);
        }

        if (null != enchantInfoUI)
        {
            enchantInfoUI.Apply(targetPB, materialPB);
        }
        slotUI.Apply(targetPB, materialPB);

        // The next price is shown only when a material is selected and the price is positive. An
        // Apply with the default of 0 leaves the shown price untouched.
        if (null != materialPB && 0 < nextPrice)
        {
            Apply_NextPlayerPrice(nextPrice);
        }
    }

    public void Apply_EnchantEvent(int eventValue)
    {
        if(null != enchantInfoUI)
        {
            enchantInfoUI.Apply_EnchantEvent(eventValue);
        }
    }

    public void CheckEmpty(List<PlayerBase> lst)
    {
       // Sort and filter buttons are enabled only for a non-null, non-empty list.
       sort.SetEnable( lst != null && lst.Count > 0);
    }

    public void Adjust_List(List<PlayerBase> lst)
    {
        playerListUI.Adjust(lst);
    }

    public void Refresh(PlayerBase targetPB = null, PlayerBase materialPB = null)
    {
        playerListUI.Apply_SelectedPlayer(targetPB, materialPB);

        // Unlike Apply, this path calls the panels without null checks.
        enchantInfoUI.Apply(targetPB, materialPB);
        slotUI.Apply(targetPB, materialPB);
    }

    public  void Apply_NextPlayerPrice(long price)
    {
        enchantInfoUI.Apply_NextPlayerPrice(price);
    }

    public void ActiveSwapBtn(bool active, bool enable)
    {
        slotUI.ActiveSwapBtn(active, enable);
    }

    public void ActiveResetBtn(bool active, bool enable)
    {
        slotUI.ActiveResetBtn(active, enable);
    }

    public CardUI.dgOnClickCard onClickCard
    {
        // These setters keep nothing here; the child panel holds the delegate.
        set { playerListUI.onClickCard = value; }
    }

    public CardUI.dgOnClickCard onClickTargetCard
    {
        set { slotUI.onClickTargetCard = value; }
    }

    public CardUI.dgOnClickCard onClickMaterialCard
    {
        set { slotUI.onClickMaterialCard = value; }
    }

    public dgOnUIEventArg1 onClickSort
    {
        // The sort panel copies onClickSort and onClickFilter into its items during Setup, so
        // these must be set before Setup runs.
        set { sort.onClickSort = value;}
    }

    public dgOnUIEventArg1 onClickFilter
    {
        set { sort.onClickFilter = value; }
    }

    public PlayerEnchantInfoUI.OnClickEnchant onClickEnchant
    {
        set { enchantInfoUI.onClickEnchant = value; }
    }

    public dgOnUIEvent onSwap
    {
        set { slotUI.onSwap = value; }
    }

    public void OnClickReset()
    {
        // The sound plays even when no reset handler is assigned.
        AppSound.PlayUISound(UIEffectSound.Ok);
        if(null != onClickReset)
        {
            onClickReset();
        }
    }

    private void OnClickDetail(int uID)
    {
        if(null != onDetail)
        {
            onDetail(uID);
        }
    }
}
