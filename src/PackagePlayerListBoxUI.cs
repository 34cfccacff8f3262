/*
 * Shows the players a card package may yield and lets the user pick one to preview. Open activates
 * the box and calls Apply, which fills the pooled scroll view with one card per player, wires each
 * card's click to OnClick_SelectPlayer, highlights the first player and asks the server for base
 * prices. Init registers Refresh under the key "PackagePlayer" for auction-price updates and Clear
 * removes it; Refresh rereads every shown card's price from PlayerPriceManager. The nested
 * SelectPlayerInfoUI holds the previewed player, and its playerID decides whether a click changes
 * the highlights.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PackagePlayerListBoxUI : UIBase
{
    [SerializeField] Unit.ScrollViewUI          uiScrollView;
    [SerializeField] SelectPlayerInfoUI         uiPlayerInfo;
    [SerializeField] UILabel                    label_PlayerCount;

    BoxBaseFrameUI                              uiBoxFrame = null;

    //================================================================================
    //  Static Function
    //================================================================================
    public static PackagePlayerListBoxUI Open(int itemID, List<PlayerBase> lst)
    {
        PackagePlayerListBoxUI popupUI = MainUI.ActiveUI<PackagePlayerListBoxUI>(UI.PackagePlayerListBoxUI, 
                                                    new UIResc("Shop/PackagePlayerListBoxUI"), 
                                                    false);

        // Apply runs before the box is made visible, so the list is already filled when it
        // appears.
        if (null != popupUI)
            popupUI.Apply(itemID, lst);

        popupUI.SetActive(true);

        return popupUI;
    }

    public static void Close()
    {
        MainUI.InactiveUI<PackagePlayerListBoxUI>(UI.PackagePlayerListBoxUI);
    }

    //================================================================================
    //  Event Function
    //================================================================================
    public override void Init()
    {
        base.Init();

        uiScrollView.MakeGameObjectPool(10, 5);
        uiPlayerInfo.Init();

        // uiBoxFrame may be missing, and SetTitle then leaves the title alone.
        uiBoxFrame = this.gameObject.GetComponent<BoxBaseFrameUI>();

        // This is paired with the Remove in Clear. The key must match there, or Refresh keeps
        // being called after the box is cleared.
        RefreshUI.Register("PackagePlayer", RefreshType.Auction_Price, Refresh);
    }


    public override void Clear()
    {
        RefreshUI.Remove("PackagePlayer");
        uiPlayerInfo.Clear();
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    //================================================================================
    //  Button Event Function
    //================================================================================
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        // Clearing the preview resets its playerID to 0, so SetActiveSelectItem does not skip the
        // first highlight on the next Apply.
        uiPlayerInfo.Clear();
        SetActive(false);
    }

    //================================================================================
    //  Apply Function
    //================================================================================
    public void Apply(int itemID, List<PlayerBase> lst)
    {
        // Old cards are removed first, so a reopen does not append to the previous package's list.
        uiScrollView.RemoveAll();

        int initSelectPlayer = 0;

        for(int i = 0; i < lst.Count; i++)
        {
            PackagePlayerCardItemUI uiItem = uiScrollView.AddItem<PackagePlayerCardItemUI>();
            if(uiItem != null)
            {
                uiItem.Apply(lst[i]);
                uiItem.onSelectCard = OnClick_SelectPlayer;

                // Only the first list entry is preselected. If the list is empty, or the first
                // card could not be created, initSelectPlayer stays 0.
                if(i == 0)
                    initSelectPlayer = lst[i].playerID;
            }
        }
                    
        RefreshScrollView();

        SetTitle(itemID);
        SetListCountInfo(lst.Count);
        // Selection runs after the cards exist, because highlighting walks the grid's children.
        OnClick_SelectPlayer(initSelectPlayer);
        SendActionPricePacket(lst);

    }    
  
    public void Refresh()
    {
        // Walks the grid's children rather than the original list, so it prices whatever cards are
        // currently shown. Each price is looked up by the card's player ID and the enchant level
        // of its PlayerBase.
        for (int i = 0; i < uiScrollView.grid.transform.childCount; i++)
        {
            PackagePlayerCardItemUI item = uiScrollView.grid.GetChild(i).GetComponent<PackagePlayerCardItemUI>();
            if (item != null)
            {
                long price = Singleton<PlayerPriceManager>.Inst.Get(new PriceKey(item.PLAYER_ID, item.PLAYER_BASE.playerEnchant));
                item.Refresh(price);
            }
        }            
    }

    /// <summary>
    /// 선수 이름 표시 
    /// </summary>
    void SetTitle(int itemID)
    {
        string itemName = string.Empty;
        ItemTBLData itemData = ItemTBL.GetData(itemID);
        // Without an item row, the title is left unchanged.
        if(itemData == null)
            return;

        itemName = Manage.Utility.GetString(itemData.itemName);

        // 2줄인 경우 \r\n으로 구분 -> 간편하게 공백처리 
        if (itemName != null && itemName.Contains("\r\n"))
        {
            // The \r\n pair is tested first, because replacing a lone \n first would leave stray
            // \r characters; for example "Gold\r\nPack" becomes "Gold Pack".
            itemName = itemName.Replace("\r\n", " ");
        }
        else if (itemName != null && itemName.Contains("\n"))
        {
            itemName = itemName.Replace("\n", " ");
        }

        string text = Manage.Utility.GetStringFormat(936427, itemName);     // [%s] 카드 팩에 포함된 선수 중 1명을 선택해 주세요.

        if(uiBoxFrame != null)
            uiBoxFrame.SetTitleString(text);        
    }

    /// <summary>
    /// 개수 Display
    /// </summary>
    void SetListCountInfo(int count)
    {
        UIUtil.SetLabel(label_PlayerCount, Manage.Utility.GetStringFormat(936429, count));
    }

    /// <summary>
    /// 판매가격 요청
    /// </summary>
    void SendActionPricePacket(List<PlayerBase> lst)
    {
        List<PriceKey> priceKeyList = new List<PriceKey>();
        // Builds one price key per player, all with enchant value 1, and sends them together as a
        // single request.
        foreach (PlayerBase pBase in lst)
        {
            priceKeyList.Add(new PriceKey(pBase.playerID, 1));
            //	카드 판매가격을 보여 줄 때만.
        }
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_BASEPRICE_EX(priceKeyList);
    }

    //================================================================================
    //  Scroll View Function
    //================================================================================
    void RefreshScrollView()
    {
        uiScrollView.repositionNow = true;
        uiScrollView.ResetPosition();

        // Scrolling is enabled only with more than four cards: with 3 cards the view stays fixed,
        // with 5 it can scroll.
        uiScrollView.scrollView.enabled = (uiScrollView.grid.transform.childCount > 4) ? true : false;
    }

    void SetActiveSelectItem(int playerID)
    {
        for (int i = 0; i < uiScrollView.grid.transform.childCount; i++)
        {
            PackagePlayerCardItemUI uiItem = uiScrollView.grid.GetChild(i).GetComponent<PackagePlayerCardItemUI>();
            if (uiItem != null)
            {
                // If the preview already shows this player, the method returns at the first card
                // found and leaves every highlight as it is. OnClick_SelectPlayer calls this
                // before updating the preview, so clicking the player already previewed changes
                // nothing.
                if (uiPlayerInfo != null && uiPlayerInfo.playerID == playerID)
                    return;

                if (uiItem.PLAYER_ID == playerID)
                    uiItem.SetSelect(true);
                else
                    uiItem.SetSelect(false);
            }
        }
    }

    void OnClick_SelectPlayer(int playerID)
    {
        // Highlighting comes before the preview update, so SetActiveSelectItem compares against
        // the previously previewed player.
        SetActiveSelectItem(playerID);

        if (uiPlayerInfo != null)
            uiPlayerInfo.SetPlayerCardInfo(playerID);
    }

    /// <summary>
    /// Holds the previewed player and its front and back card views. playerID falls back to 0 when
    /// no player is held, which is also the state Clear leaves.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 선수 선택 UI
    /// </summary>
    public class SelectPlayerInfoUI
    {
        public GameObject   object_FrontCardRoot;
        public GameObject   object_BackCardRoot;

        FrontCardItem   item_FrontCard = null;
        BackCardItem    item_BackCard = null;

        public Unit.StringUIs   stringUIs;

        PlayerBase      player = null;

        public int playerID
        {
            get
            {
                return (player != null) ? player.playerID : 0;
            }
        }

        public void Init()
        {
            // Card prefabs are created once per instance and reused by later Init calls. A missing
            // root leaves that side null.
            if (item_FrontCard == null && null != object_FrontCardRoot)
                item_FrontCard = UIUtil.GetPrefab<FrontCardItem>(object_FrontCardRoot, AppResc.frontCardItem);

            if (item_BackCard == null && null != object_BackCardRoot)
                item_BackCard = UIUtil.GetPrefab<BackCardItem>(object_BackCardRoot, AppResc.backCardItem);

            Unit.StringUIs.SetLabel(stringUIs, 0, 933005);
            Unit.StringUIs.SetLabel(stringUIs, 1, 933006);
            Unit.StringUIs.SetLabel(stringUIs, 2, 933007);
            Unit.StringUIs.SetLabel(stringUIs, 3, 933008);
            Unit.StringUIs.SetLabel(stringUIs, 4, 933010);
            Unit.StringUIs.SetLabel(stringUIs, 5, 933011);
            Unit.StringUIs.SetLabel(stringUIs, 6, 936430);
            Unit.StringUIs.SetLabel(stringUIs, 7, 900081);
        }

        public void Clear()
        {
            player = null;
        }

        public void SetPlayerCardInfo(int playerID)
        {
            PlayerBase playerBase = PlayerFactory.BuildNewCard(playerID, 1, 0);     // 0 강화단계 카드 (강화 1단계로 보이도록)
            if(playerBase == null)
                return;

            player = playerBase;

            // Both card views must exist. If either is missing, player is still updated but
            // nothing is drawn.
            if(item_FrontCard != null && item_BackCard != null)
            {
                item_FrontCard.Apply(playerBase);
                item_BackCard.Apply(playerBase);
            }
        }
    }


}
