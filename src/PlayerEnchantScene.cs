/*
 * Runs the player enchant screen. The user picks a target card and then a material card from a
 * filtered, sorted list of enchantable players, and the scene sends price and enchant requests
 * through sceneProtocol. Enter wires every UI event of PlayerEnchantSceneUI back into this class
 * and registers Refresh for price updates; Exit undoes both and clears the selection. Clicked
 * cards are looked up in lstPB, so GetTargetPlayerList rebuilds that list whenever the filter
 * changes or the screen is applied. An enchant goes out only after checks on selection, lock and
 * money, and unprotected risky steps also need a confirmation box.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class PlayerEnchantScene : TeamManageSubScene
{
    // UI
    public PlayerEnchantSceneUI uiScene;
    /// <summary>
    /// Holds the enchantable cards under the current filter and sort. It is null when none qualify,
    /// and it is the only place FindPlayerBase looks up clicked cards.
    /// </summary>
    private List<PlayerBase> lstPB = null;
    private PlayerBase targetPB = null;
    private PlayerBase materialPB = null;

    // data
    private int tempUnlockUID = 0;
    /// <summary>
    /// Holds the last price passed to Apply_NextPlayerPrice. OnClickFilter and OnClickSort hand it
    /// back to the UI, so the shown price survives a list rebuild.
    /// </summary>
    private long targetNextPrice = 0;

    // 필터, 정렬
    private TeamManage.PlayerUpgrade.PositionFilterType filterType = TeamManage.PlayerUpgrade.PositionFilterType.PosAll;
    /// <summary>
    /// This setting is kept across list rebuilds, and GetTargetPlayerList applies it every time it
    /// builds the list.
    /// </summary>
    private TeamManage.PlayerUpgrade.PlayerSortType sortType = TeamManage.PlayerUpgrade.PlayerSortType.HighOverall;

	public PlayerEnchantScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, TeamManageSubScene.Type.PlayerEnchant, bRootScene, bBackScene)
    {
		
	}

	public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

		// 튜토리얼 TeamManageScene에서 플레이어 인첸트(강화) 파트로 넘어옴
		if(TutorialInfoTBL.TYPE.Enchant == Singleton<TutorialManager>.Inst.CurrentTutorial)
		{
			TutorialUI.Open(this, true);
		}

        uiScene = sceneUI.ActivePlayerEnchantUI();
        if(null != uiScene)
        {
            // The list card and both slot cards share one handler. From the clicked uid and the
            // current selection, it decides whether the click selects, swaps, deselects or resets.
            uiScene.onClickCard = OnClick_Card;
            uiScene.onClickTargetCard = OnClick_Card;
            uiScene.onClickMaterialCard = OnClick_Card;
            uiScene.onClickEnchant = OnClickEnchant;
            uiScene.onClickSort = OnClickSort;
            uiScene.onClickFilter = OnClickFilter;
            uiScene.onSwap = OnSwap;
            uiScene.onClickReset = Reset;
            uiScene.onDetail = OnClickPlayerDetail;
            // This runs after the delegates are assigned because the sort panel's Setup copies the
            // current onClickSort and onClickFilter into its items. Delegates assigned afterwards
            // would not reach the items.
            uiScene.Setup();
        }

       // This is registered under the key that Exit removes. The PlayerEnchant_PlayerPrice refresh
       // type calls Refresh, which redraws the current selection.
       RefreshUI.Register("PlayerEnchant", RefreshType.PlayerEnchant_PlayerPrice, Refresh, false);
	}

	public override void Exit()
    {
        RefreshUI.Remove("PlayerEnchant");
        targetPB = null;
        materialPB = null;

		uiScene = null;
        sceneUI.InactivePlayerEnchantUI();

		base.Exit();
	}


	public override void Adjust()
    {
        // This rebuilds lstPB with the current filter and sort. uiScene is used without a null
        // check, so it depends on Enter having found the UI.
        GetTargetPlayerList(filterType, out lstPB);
        uiScene.Adjust_List(lstPB);
        uiScene.Refresh(targetPB, materialPB);
    }

    // 초기화
    public void Setup()
    {
        // 선택된 카드 초기화
        targetPB = null;
        materialPB = null;
        uiScene.Setup();
    }

    public void Apply()
    {
        GetTargetPlayerList(filterType, out lstPB);
        // Setup clears targetPB and materialPB, so the UI below is applied with no selection.
        Setup();
        uiScene.Apply(lstPB, targetPB, materialPB);
        uiScene.Apply_EnchantEvent(Singleton<TrainingManager>.Inst.lobbyData.eventEnchantRate);
    }

    private void CheckEmpty(List<PlayerBase> lst)
    {
        // The UI receives the full player list from cardMgr, not the filtered one. So the sort and
        // filter buttons stay enabled whenever the user owns any player at all.
        uiScene.CheckEmpty(cardMgr.GetPlayers());
    }

    public void Apply_NextPlayerPrice(long price)
    {
        // The stored price is reused when the list is re-applied after a filter or sort change.
        targetNextPrice = price;
        uiScene.Apply_NextPlayerPrice(price);
    }

    public void Refresh()
    {
        uiScene.Refresh(targetPB, materialPB);
    }

	public void SetActive(bool active)
    {
        if(null != uiScene)
        {
            uiScene.SetActive(active);
        }
	}

    // UI
    private int GetTargetPlayerList(TeamManage.PlayerUpgrade.PositionFilterType filterType, out List<PlayerBase> rtList)
    {
        List<PlayerBase> originalList = null;
        switch (filterType)
        {
            case TeamManage.PlayerUpgrade.PositionFilterType.PosAll:
                originalList = cardMgr.GetPlayers();
                break;
            case TeamManage.PlayerUpgrade.PositionFilterType.PosBatter:
                originalList = cardMgr.GetBatters();
                break;
            case TeamManage.PlayerUpgrade.PositionFilterType.PosPitcher:
                originalList = cardMgr.GetPitchers();
                break;
        }

        rtList = new List<PlayerBase>();
        // Only cards that pass CheckEnchantableCard are copied into a new list; the list from
        // cardMgr itself is left unchanged.
        for (int i = 0; i < originalList.Count; i++)
        {
            if (Manage.Utility.CheckEnchantableCard(originalList[i]))
            {
                rtList.Add(originalList[i]);
            }
        }

        if (0 < rtList.Count)
        {
            SortPlayerList(sortType, ref rtList);
            return rtList.Count;
        }
        else // 인첸 가능한 카드 없음
        {
            // The empty-state check runs only for PosAll, so an empty batter or pitcher list does
            // not change the sort and filter buttons.
            if (TeamManage.PlayerUpgrade.PositionFilterType.PosAll == filterType)
            {
                CheckEmpty(rtList);
            }

            // On empty, callers get null rather than an empty list, plus a return of -1. For
            // example, with no enchantable pitchers under PosPitcher, lstPB becomes null and
            // OnClickSort stops early.
            rtList = null;
            return -1;
        }
    }

    /// <summary>
    /// Returns true when uid is not in lstPB or lstPB is null, and false when a card with that uid
    /// is found.
    /// </summary>
    private bool ExistTargetPlayer(int uid)
    {
        if (null == lstPB)
            return true;

        foreach (var data in lstPB)
        {
            if (data.uniqueID == uid)
                return false;
        }

        return true;
    }

    // CARD EVENT
    private void OnClick_Card(int uid)
    {
        // With no target set, the click picks the target. With a target set, the click resets,
        // picks the material, or deselects the material. A click on a third card while both slots
        // are filled matches no branch and is ignored.
        if (null == targetPB)   // 타겟 등록
        {
            // The lookup searches only lstPB, so the clicked card must be in the current filtered
            // list.
            targetPB = FindPlayerBase(uid);
            if (CheckResistTargetPlayer(targetPB))
            {
                targetPB = null;
                return;
            }

            CheckBtnState();
            // Requests the price for the new target, sending its player id and its current enchant
            // level as a byte.
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant);
        }
        else // 타겟이 이미 있을 경우
        {
            if (targetPB.uniqueID == uid)   // 선택한 타겟이 이미 선택된 카드를 다시 선택했을 경우
            {
                Reset();
            }
            else if (null == materialPB)    // 대상 카드가 선택되지 않은 상태
            {
                materialPB = FindPlayerBase(uid);
                if (CheckResistMaterialPlayer(materialPB))
                {
                    materialPB = null;
                    return;
                }

                CheckBtnState();
                tempUnlockUID = uid;
                // If the material is enchanted higher than the target, the two are exchanged so
                // the higher card becomes the target; a rental card stays the material. For
                // example, target +3 and material +5 become target +5 and material +3. The price
                // is then requested again for the new target.
                if(null != materialPB && 10 != materialPB.playerEnchant && false == materialPB.isRentalCard && targetPB.playerEnchant < materialPB.playerEnchant)
                {
                    // SwapEnchantSlot returns false when the exchange happened, so the message and
                    // the new price request follow only a real swap. No direct uiScene.Refresh is
                    // made on this path.
                    if(false == SwapEnchantSlot())
                    {
                        MessageUI.Active(925534, 2.0f);
                        sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant);
                    }
                }
                else
                {
                    uiScene.Refresh(targetPB, materialPB);
                }
            }
            else if(materialPB.uniqueID == uid) // 대상 카드가 이미 등록 되어있는 상태에서 이미 선택된 카드를 선택했을 경우
            {
                // Deselecting the material keeps the target and recomputes the button states.
                materialPB = null;
                CheckBtnState();
                uiScene.Refresh(targetPB, materialPB);
            }
        }
    }

    // Reset
    private void Reset()
    {
        // With both slots empty, neither button is needed, and Refresh with no arguments draws
        // empty slots.
        targetPB = null;
        materialPB = null;

        if (null != uiScene)
        {
            uiScene.ActiveResetBtn(false, false);
            uiScene.ActiveSwapBtn(false, false);
            uiScene.Refresh();
        }
    }

    // 버튼 상태 체크
    private void CheckBtnState()
    {
        // Swap is shown once both cards are chosen and is enabled only while the material is below
        // 10; for example, a +10 material shows a disabled swap button. Reset is shown whenever a
        // target exists.
        uiScene.ActiveSwapBtn((null != targetPB && null != materialPB), (null != materialPB && materialPB.playerEnchant < 10));
        uiScene.ActiveResetBtn((null != targetPB), true);
    }

    /// <summary>
    /// The return sense is inverted: true means the swap was refused (material at 10 or more, or a
    /// rental card), and false means the cards were exchanged.
    /// </summary>
    private bool SwapEnchantSlot()
    {
        if(10 <= materialPB.playerEnchant || true == materialPB.isRentalCard)
        {
            return true;
        }

        PlayerBase temp = targetPB;
        targetPB = materialPB;
        materialPB = temp;

        return false;
    }

    private void OnSwap()
    {
        // A completed exchange changes the target, so its price is requested again. A refused swap
        // does nothing.
        if(false == SwapEnchantSlot())
        {
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant);
        }
    }

    private void UnLockPlayer(MsgID id)
    {
        // This is the callback of the unlock question from CheckResistMaterialPlayer, and it
        // unlocks the uid saved there. The material slot stays empty, so the card must be clicked
        // again once it is unlocked.
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_TEAMCARD_LOCK(tempUnlockUID, false);
        }
    }

    private bool CheckResistTargetPlayer(PlayerBase pb)
    {
        // Returns true to refuse the card. It checks training, then enchant level 10 or higher,
        // then rental, and shows the message of the first check that matches.
        if (true == pb.isTraining)  // 트레이닝 중일 경우
        {
            MessageUI.Active(925531);
            return true;
        }
        else if (10 <= pb.playerEnchant) // 강화 최대치 도달
        {
            MessageUI.Active(925543);
            return true;
        }
        else if (true == pb.isRentalCard)   // 기간제
        {
            MessageUI.Active(925544);
            return true;
        }

        // An accepted target clears any uid left over from an earlier unlock question.
        tempUnlockUID = 0;
        return false;
    }

    private bool CheckResistMaterialPlayer(PlayerBase pb)
    {
        // A training material gets a notice. A locked material has its uid stored and triggers the
        // unlock question handled by UnLockPlayer. Rental or +10 cards are not refused as material
        // here.
        if (pb.isTraining)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 880375, 925526, 0, 0, -1L, -1L, -1L);
            return true;
        }
        else if (pb.isLock)
        {
            tempUnlockUID = pb.uniqueID;
            MessageBoxUI.Open(MsgType.OkCancel, UnLockPlayer, NotiType.Question, 880375, 925527, 0, 0, -1L, -1L, -1L);
            return true;
        }

        return false;
    }

    private PlayerBase FindPlayerBase(int uid)
    {
        // Does a linear search by uniqueID in lstPB. Returns null when the list is null or the uid
        // is absent.
        if (null == lstPB)
        {
            Debug.LogError(">>> PlayerUpgradeSceneUI :: FindPlayerBase >>> lstPB is Null!");
            return null;
        }

        for (int i = 0; i < lstPB.Count; i++)
        {
            if (lstPB[i].uniqueID == uid)
            {
                return lstPB[i];
            }
        }

        return null;
    }

    private bool SortPlayerList(TeamManage.PlayerUpgrade.PlayerSortType type, ref List<PlayerBase> lst)
    {
        // LowOverall and NewPlayer reuse the HighOverall and OldPlayer orders and then reverse
        // them. The method returns true only for an unrecognised type, which leaves the list as it
        // was; callers ignore the result.
        switch (type) {
            case TeamManage.PlayerUpgrade.PlayerSortType.HighOverall:
                PlayerEnchantCardSort.Sort(ref lst);
                break;
            case TeamManage.PlayerUpgrade.PlayerSortType.LowOverall:
                PlayerEnchantCardSort.Sort(ref lst);
                lst.Reverse();
                break;
            case TeamManage.PlayerUpgrade.PlayerSortType.OldPlayer:
                lst.Sort(Manage.Utility.CompareByUniqueID);
                break;
            case TeamManage.PlayerUpgrade.PlayerSortType.NewPlayer:
                lst.Sort(Manage.Utility.CompareByUniqueID);
                lst.Reverse();
                break;
            default:
                return true;
        }

        return false;
    }


    private void OnClickFilter(int type)
    {
        // The int is the filter item's type, which FillterMenu derives from the button index.
        filterType = (TeamManage.PlayerUpgrade.PositionFilterType)type;

        GetTargetPlayerList(filterType, out lstPB);
        // The existing selection and targetNextPrice are reapplied even if the selected cards are
        // not in the new list.
        uiScene.Apply(lstPB, targetPB, materialPB, targetNextPrice);
    }

    // 정렬 버튼
    private void OnClickSort(int type)
    {
        // The sort type is stored before the null check, so a later rebuild still uses it even
        // when there is nothing to sort now.
        sortType = (TeamManage.PlayerUpgrade.PlayerSortType)type;

        if(null == lstPB)
        {
            return;
        }

        SortPlayerList(sortType, ref lstPB);
        uiScene.Apply(lstPB, targetPB, materialPB, targetNextPrice);
    }

    #region ONCLICK

    private void OnClickEnchant(bool protectPlayer)
    {
        // CheckEnchantAbleState returns true when enchanting is blocked and has already shown the
        // reason.
        if(CheckEnchantAbleState())
        {
            return;
        }

        EnchantPerData enchantData = ManageEnchantPerTBL.GetData(targetPB.cardKind, targetPB.playerEnchant);

        // 보호
        if (protectPlayer && userBase.GetMoney(E_GAME_MONEY.eGM_CASH) < GetProtectCost(targetPB))
        {
            // Protection is paid in cash; if the balance is below the protect cost, the user is
            // offered the shop.
            MessageBoxUI.Open(MsgType.OkCancel, OpenShop_Dia, NotiType.Notification, 0, 925548, 0, 0, -1L, -1L, -1L);
            return;
        }

        // 강화
        if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < GetEnchantCost(targetPB))
        {
            // The enchant cost is checked against points. A missing table row gives a cost of 0,
            // so in that case this check passes.
            MessageBoxUI.Open(MsgType.OkCancel, OpenShop_Gold, NotiType.Notification, 0, 925547, 0, 0, -1L, -1L, -1L);
            return;
        }

        // A direct send carries the protect flag as 1 or 0 plus the protect cost. Otherwise
        // CheckOnEnchant has opened a confirmation, and its Ok answer sends through OnEnchant.
        if(CheckOnEnchant(protectPlayer))
        {
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT(targetPB.uniqueID, materialPB.uniqueID, (byte)(protectPlayer == true ? 1 : 0), GetProtectCost(targetPB));
        }
    }

    private bool CheckEnchantAbleState()
    {
        // Checks run in order: no target, no material, locked material. Each one shows its own
        // alert and returns true to block the enchant.
        if (null == targetPB)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925528, 0, 0, -1L, -1L, -1L);
            return true;
        }

        if (null == materialPB)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925529, 0, 0, -1L, -1L, -1L);
            return true;
        }

        // 대상이 잠금 상태
        if (materialPB.isLock)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925530, 0, 0, -1L, -1L, -1L);
            return true;
        }

        return false;
    }

    private bool CheckOnEnchant(bool isProtect)
    {
        // No confirmation is asked when protection is bought, when the target is at level 1, or
        // when the target has isEnchantSafeness. Every other enchant waits for the answer in
        // OnEnchant.
        bool useAssist = (targetPB.playerEnchant == 1);
        if(isProtect)
        {
            return true;
        }

        if(useAssist)
        {
            return true;
        }

        if(targetPB.isEnchantSafeness)
        {
            return true;
        }

        MessageBoxUI.Open(MsgType.OkCancel, 925554, OnEnchant, NotiType.Question);

        return false;
    }

    private void OnEnchant(MsgID id)
    {
        if(MsgID.Ok == id)
        {
            // The confirmed path always sends protection off, while still passing the protect
            // cost.
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT(targetPB.uniqueID, materialPB.uniqueID, 0, GetProtectCost(targetPB));
        }
    }
    // 다이아 부족 메시지 콜백
    private void OpenShop_Dia(MsgID msg)
    {
        // The shop opens only when the user answers Ok to the diamond prompt.
        if (msg == MsgID.Ok)
        {
            ShopPopUp.Open(6, 0);
        }
    }

	// 골드 부족 메시지 콜백
    private void OpenShop_Gold(MsgID msg)
    {
        if (msg == MsgID.Ok)
        {
        	ShopPopUp.Open(6, 1);
        }
    }


    private int GetEnchantCost(PlayerBase pb)
    {
        EnchantPerData enchantData = ManageEnchantPerTBL.GetData(pb.cardKind, pb.playerEnchant);
        if (null == enchantData)
        {
            return 0;
        }
        else
        {
            return enchantData.enchantMoney;
        }
    }

    private int GetProtectCost(PlayerBase pb)
    {
        // Club.Utility computes the protection cost from the card; the same value feeds both the
        // cash check and the request.
        return Club.Utility.Calcurate_EnchantCost(pb);
    }

    private void OnClickPlayerDetail(int uID)
    {
        // The card is looked up in cardMgr rather than lstPB, so any owned card can open the
        // detail box.
        PlayerBase pb = cardMgr.FindCard(uID);
        if(null != pb)
        {
            PlayerDetailBoxUI box = PlayerDetailBoxUI.Open(uID, true, 1, PlayerDetailBoxUI.Type.Defalut, 63);
            if (null != box)
            {
            }
        }
    }

     #endregion
}
