/*
 * Provides the team-deck panels and the two reward popups. The synergy box switches between a
 * team-deck panel and a synergy panel with two toggles. The first time the box shows the team-deck
 * panel, it initializes it and binds its four delegates to the box's own relays. The team-deck
 * panel loads a roster, fills its info, list and stat children, and turns deck clicks into either
 * the single-deck stat view or the comparison view. The card and item popups take their list by
 * reference and remove entries as each page is shown, offering Next until the list is empty and
 * then Close.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using System.Security.Cryptography;

//----------------------------------------------------------------------
//
// TeamDeckStatCompareItem
//
public class TeamDeckStatCompareItem : TeamDeckStatItem
{
    /// <summary>
    /// Shows the selected deck's total for statType with a leading plus; SetStatValue recolours it
    /// depending on whether it equals the current deck's total.
    /// </summary>
    [SerializeField] UILabel label_SelStatValue = null;

    /// <summary>
    /// A sprite, despite the label_ prefix; its colour encodes whether the selected total is equal
    /// to, higher than or lower than the current one.
    /// </summary>
    [SerializeField] private UISprite label_SelStatBG = null;

    /// <summary>
    /// statType must already be set, because the base row and both overlays all look up totals by
    /// it.
    /// </summary>
    public void Apply(TeamDeck.IDs curIDs, TeamDeck.IDs selIDs)
    {
        // The inherited Apply resets the row to "-" and writes the name and the current total; the
        // comparison overlays below are drawn on top of that.
        Apply(curIDs);

        SetStatValue(curIDs, selIDs);
        SetStatBG(curIDs, selIDs);
    }

    private void SetStatValue(TeamDeck.IDs curIDs, TeamDeck.IDs selIDs)
    {
        // A selected total of 12 renders as "+12". It gets Color_11 when it matches the current
        // total and Color_07 otherwise.
        UIUtil.SetLabel(label_SelStatValue, string.Format("+{0}", selIDs.GetStatTotal(statType)));
        if (curIDs.GetStatTotal(statType) == selIDs.GetStatTotal(statType))
        {
            UIUtil.SetColor(label_SelStatValue, CustomColor.Color_11);
        }
        else
        {
            UIUtil.SetColor(label_SelStatValue, CustomColor.Color_07);
        }
    }

    /// <summary>
    /// Three-way comparison: an equal total gives Color_07, a higher selected total Color_14, and a
    /// lower one Color_20. For example, current 10 and selected 15 takes the middle branch.
    /// </summary>
    private void SetStatBG(TeamDeck.IDs curIDs, TeamDeck.IDs selIDs)
    {
        if (curIDs.GetStatTotal(statType) == selIDs.GetStatTotal(statType))
        {
            UIUtil.SetColor(label_SelStatBG, CustomColor.Color_07);
        }
        else if (curIDs.GetStatTotal(statType) < selIDs.GetStatTotal(statType))
        {
            UIUtil.SetColor(label_SelStatBG, CustomColor.Color_14);
        }
        else
        {
            UIUtil.SetColor(label_SelStatBG, CustomColor.Color_20);
        }
    }
}

//----------------------------------------------------------------------
//
// TeamDeckStatUI
//
public class TeamDeckStatInfoUI : UIBase
{
    /// <summary>
    /// Only one of these two groups is active at a time; SetActiveByDefault flips them together.
    /// </summary>
    [SerializeField] GameObject goCurrentGroup = null;
    [SerializeField] GameObject goCompareGroup = null;

    /// <summary>
    /// Rows for the single-deck view; each row carries its own statType.
    /// </summary>
    [SerializeField] TeamDeckStatItem[] lstPitcherCurStat = null;
    [SerializeField] TeamDeckStatItem[] lstBatterCurStat = null;

    /// <summary>
    /// Rows for the comparison view; they are visible only while goCompareGroup is active.
    /// </summary>
    [SerializeField] TeamDeckStatCompareItem[] lstPitcherCompareStat = null;
    [SerializeField] TeamDeckStatCompareItem[] lstBatterCompareStat = null;

    public override void Init()
    {
        base.Init();

        SetStaticUI();
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(this.transform, "Label_EffectTitle", 925405);
        UIUtil.SetLabel(this.transform, "Label_PitcherText", 925216);
        UIUtil.SetLabel(this.transform, "Label_BatterText", 925217);
    }

    /// <summary>
    /// Single-deck mode shows the current group, hides the comparison group, then fills every
    /// current row from curIDs. A null or empty array is skipped.
    /// </summary>
    public void Apply(TeamDeck.IDs curIDs)
    {
        SetActiveByDefault(true);

        if (null != lstPitcherCurStat && 0 < lstPitcherCurStat.Length)
        {
            foreach (TeamDeckStatItem item in lstPitcherCurStat)
            {
                item.Apply(curIDs);
            }
        }

        if (null != lstBatterCurStat && 0 < lstBatterCurStat.Length)
        {
            foreach (TeamDeckStatItem item in lstBatterCurStat)
            {
                item.Apply(curIDs);
            }
        }
    }

    /// <summary>
    /// Comparison mode: curIDs is the deck already applied to the roster, and selIDs is the
    /// candidate, so each row shows both totals.
    /// </summary>
    public void Apply(TeamDeck.IDs curIDs, TeamDeck.IDs selIDs)
    {
        SetActiveByDefault(false);
        
        if (null != lstPitcherCompareStat && 0 < lstPitcherCompareStat.Length)
        {
            foreach (TeamDeckStatCompareItem item in lstPitcherCompareStat)
            {
                item.Apply(curIDs, selIDs);
            }
        }

        if (null != lstBatterCompareStat && 0 < lstBatterCompareStat.Length)
        {
            foreach (TeamDeckStatCompareItem item in lstBatterCompareStat)
            {
                item.Apply(curIDs, selIDs);
            }
        }
    }

    /// <summary>
    /// Passing true shows the current group and hides the comparison group, and false does the
    /// reverse. Both objects are dereferenced without a null check, so both must be assigned.
    /// </summary>
    public void SetActiveByDefault(bool bActive)
    {
        goCurrentGroup.SetActive(bActive);
        goCompareGroup.SetActive(!bActive);
    }
}

//----------------------------------------------------------------------
//
// TeamDeckStatItem
//
public class TeamDeckStatItem : UIBase
{
    /// <summary>
    /// The stat this row reports; subclasses read it as well.
    /// </summary>
    public PlayerAddStat statType;

    [SerializeField] UILabel label_StatName = null;
    [SerializeField] UILabel label_StatValue = null;

    public void Apply(TeamDeck.IDs teamDeckIDs)
    {
        // Writes "-" placeholders first; the two calls that follow overwrite them.
        ResetUI();

        SetStatName(statType);
        SetStatValue(statType, teamDeckIDs);
    }

    protected void SetStatName(PlayerAddStat addType)
    {
        UIUtil.SetLabel(label_StatName, Manage.Utility.GetAddStatName(addType));
    }

    protected void SetStatValue(PlayerAddStat addType, TeamDeck.IDs teamDeckIDs)
    {
        // A total of 7 renders as "+7", and a zero total as "+0".
        UIUtil.SetLabel(label_StatValue, string.Format("+{0}", teamDeckIDs.GetStatTotal(addType)));
    } 

    private void ResetUI()
    {
        UIUtil.SetLabel(label_StatName, "-");
        UIUtil.SetLabel(label_StatValue, "-");
    }
}

//----------------------------------------------------------------------
//
// TeamDeckSynergy 박스 UI
//
public class TeamDeckSynergyBoxUI : UIBase
{
    #region Enum
    /// <summary>
    /// Picks which child panel ChangeToggle activates; it is passed in through Open.
    /// </summary>
    public enum eType
    {
        TeamDeckUI,
        SynergyUI,
    }
    #endregion

	#region Delegate
	/// <summary>
	/// Handlers supplied by the opener; the private relays below forward the inner panel's events
	/// to them and skip any that are null.
	/// </summary>
	public dgOnUIEvent onTeamDeckInit;
	public dgOnUIEvent onTeamDeckOK;
    
    public dgOnClickTeamDeck onClickTeamDeck;
    public dgOnClickTeamDeck onTeamDeckApply;
    #endregion

    #region SerializeField

    /// <summary>
    /// The two panels behind the toggles; ChangeToggle deactivates both before showing one.
    /// </summary>
    [SerializeField] TeamDeckUI uiTeamDeck = null;
    [SerializeField] PlayerSynergyUI uiSynergy = null;
    [SerializeField] UIToggle toggle_TeamDeck = null;
    [SerializeField] UIToggle toggle_Synergy = null;

    #endregion

    #region Property
    /// <summary>
    /// Open sets this before ChangeToggle runs; rosterNo falls back to 0 while it is null.
    /// </summary>
    public Roster roster { get; private set; }
    public int rosterNo { get {return roster == null ? 0 : roster.rosterNo;} }
    #endregion

    #region MonoBehaviour
    public override void Init()
    {
	    base.Init();

        SetStaticUI();
    }
    
	// 백버튼 처리
	public override bool Shuts()
	{
        // Back-button handling plays the cancel sound and closes the box; returning true reports
        // the key as handled.
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();

		return true;
	}
    #endregion

    private void SetStaticUI()
    {
        UIUtil.SetLabel(this.transform, "Label_TogTeamDeckName", 925412);
        UIUtil.SetLabel(this.transform, "Label_TogSynergyName", 925413);
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void Apply(int rosterNo)
    {
    }

    public void OnToggleTeamDeck()
    {
        ChangeToggle(eType.TeamDeckUI);
    }

    public void OnToggleSynergy()
    {
        ChangeToggle(eType.SynergyUI);
    }

    /// <summary>
    /// Hides both panels, checks the matching toggle, then activates and repopulates the chosen
    /// panel.
    /// </summary>
    private void ChangeToggle(eType type)
    {
        UIUtil.SetActive(uiTeamDeck, false);
        UIUtil.SetActive(uiSynergy, false);

        switch (type)
        {
            case eType.TeamDeckUI:
                {
                    if (null != toggle_TeamDeck)
                    {
                        toggle_TeamDeck.Set(true, true);
                    }
                    break;
                }
            case eType.SynergyUI:
                {
                    if (null != toggle_Synergy)
                    {
                        toggle_Synergy.Set(true, true);
                    }
                    break;
                }
        }

        // This second switch runs only after both panels are hidden and the toggle has been
        // updated.
        switch (type)
        {
            case eType.TeamDeckUI:
                {
                    UIUtil.SetActive(uiTeamDeck, true);
                    if (null != uiTeamDeck)
                    {
                        // The isInitialize guard makes Init and the delegate binding happen once
                        // per panel instance; Apply runs on every switch so the panel reloads from
                        // RosterManager.
                        if (false == uiTeamDeck.isInitialize)
                        {
                            uiTeamDeck.Init();
                            uiTeamDeck.onTeamDeckInit = OnClick_TeamDeckInit;
                            uiTeamDeck.onTeamDeckOK = OnClick_TeamDeckOK;
                            uiTeamDeck.onClickTeamDeck = OnClickDeckItem;
                            uiTeamDeck.onTeamDeckApply = OnClickDeckApply;
                        }
                        uiTeamDeck.Apply(rosterNo);
                    }
                    break;
                }
            case eType.SynergyUI:
                {
                    UIUtil.SetActive(uiSynergy, true);
                    if (null != uiSynergy)
                    {
                        if (false == uiSynergy.isInitialize)
                        {
                            uiSynergy.Init();
                        }
                        // This path dereferences roster directly, unlike the rosterNo property, so
                        // roster must be set before the synergy panel is shown.
                        uiSynergy.Apply(roster.rosterNo);
                    }
                    break;
                }
        }
    }

    private void OnClickDeckItem(TeamDeckData data)
    {
        if (onClickTeamDeck != null)
        {
            onClickTeamDeck(data);
        }
    }

    private void OnClickDeckApply(TeamDeckData data)
    {
        if (onTeamDeckApply != null)
        {
            onTeamDeckApply(data);
        }
    }

	private void OnClick_TeamDeckInit()
	{
		if (onTeamDeckInit != null)
		{
			onTeamDeckInit();
		}
	}

	/// <summary>
	/// The external OK handler runs before the box closes itself.
	/// </summary>
	private void OnClick_TeamDeckOK()
	{
		if (onTeamDeckOK != null)
		{
			onTeamDeckOK();
		}

        OnClose();
	}

	//----------------------------------------------------------------------
	//
	// 외부 노출 함수
	//
	public static TeamDeckSynergyBoxUI Open(int _rosterNo, eType _type)
    {
        // Looks up the roster by number and passes the result on unchecked to the overload below.
        return Open(Singleton<RosterManager>.Inst.FindRoster(_rosterNo), _type);
    }

	public static TeamDeckSynergyBoxUI Open(Roster _roster, eType _type)
	{
		// Activates the box from its prefab path; when that yields null, no state is set and null
		// is returned.
		TeamDeckSynergyBoxUI poUI = MainUI.ActiveUI<TeamDeckSynergyBoxUI>(UI.TeamDeckSynergyBox, new UIResc("BoxUI/TeamDeckSynergyBoxUI"));

		if (poUI != null)
		{
            // roster is assigned before ChangeToggle, because both panels read it while
            // populating.
            poUI.roster = _roster;
			poUI.ChangeToggle(_type);
		}
		return poUI;
	}

	public static void Refresh()
	{
		// 작업 공간 BoxUI 활성화 상태라면
		TeamDeckSynergyBoxUI poUI = MainUI.ActiveUI<TeamDeckSynergyBoxUI>(UI.TeamDeckSynergyBox);
		if (null != poUI)
		{
		}
	}
}
//----------------------------------------------------------------------
//
// TeamDeckUI
//
public class TeamDeckUI : UIBase
{
    #region Delegate
    /// <summary>
    /// Raised outward to the synergy box, which binds these on the panel's first display.
    /// </summary>
    public dgOnUIEvent      onTeamDeckInit;
    public dgOnUIEvent      onTeamDeckOK;
    public dgOnClickTeamDeck onClickTeamDeck;
    public dgOnClickTeamDeck onTeamDeckApply;
    #endregion

    [SerializeField] TeamDeckInfoUI uiInfo = null;
    [SerializeField] TeamDeckListUI uiList = null;
    [SerializeField] TeamDeckStatInfoUI uiStatInfo = null;

    [SerializeField] UIButtonEx buttonEx_Init = null;
    [SerializeField] UIButtonEx buttonEx_OK = null;

    #region Field
    /// <summary>
    /// The candidate deck set. Each click restarts it from the roster's applied IDs and overwrites
    /// only the clicked deck's group slot, and the stat panel compares it against
    /// roster.teamDeckIDs.
    /// </summary>
    private TeamDeck.IDs selTeamDeckIDs;
    #endregion
    #region Property
    public TeamDeckData selTeamDeckData { get; private set; }
    /// <summary>
    /// Yields 0 when nothing is selected; isSelDataValid is true only for a uID above 0.
    /// </summary>
    public int selTeamDeckUID { get { return (null == selTeamDeckData ? 0 : selTeamDeckData.uID); } }

    public bool isSelDataValid { get { return (0 >= selTeamDeckUID ? false : true); } }
    public bool isInitialize    { get; private set; }
    public Roster roster        { get; private set; }
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// Initializes the children and binds the list callbacks, then sets isInitialize, which the box
    /// checks to avoid a second Init. uiStatInfo has no null check and must be assigned.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiInfo)
        {
            uiInfo.Init();
        }

        if (null != uiList)
        {
            uiList.Init();
            uiList.onClickTeamDeck = this.OnClick_DeckItem;
            uiList.onTeamDeckApply = this.OnClick_DeckApply;
        }

        uiStatInfo.Init();

        SetStaticUI();
        isInitialize = true;
    }
    #endregion

    public void Apply(int rosterNo)
    {
        // If the lookup yields null, roster becomes null and the children keep whatever they
        // showed before.
        roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);

        if (roster != null)
        {
            selTeamDeckIDs = roster.teamDeckIDs;
            uiInfo.Apply(roster.teamDeckIDs);
            uiList.Apply(roster);
            uiStatInfo.Apply(roster.teamDeckIDs);
        }
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(this.transform, "Label_TeamDeckInit", 925414);
        UIUtil.SetLabel(this.transform, "Label_TeamDeckOK", 925415);
    }

    /// <summary>
    /// A click works as a toggle. With uID 5 selected, clicking deck 5 clears the selection and
    /// returns to the single-deck stats; clicking deck 8 selects it and shows the comparison.
    /// roster must be non-null here.
    /// </summary>
    public void OnClick_DeckItem(TeamDeckData data)
    {
        // Restarting from the applied IDs on every click means only the clicked group's slot can
        // differ from the current deck.
        selTeamDeckIDs = roster.teamDeckIDs; // Starting Data 설정

        if (isSelDataValid)
        {
            if (selTeamDeckUID == data.uID)
            {
                selTeamDeckData = null;

                uiStatInfo.Apply(roster.teamDeckIDs); // 비교 하지 않는 경우(현재 팀덱을 선택한 경우)
            }
            else
            {
                selTeamDeckData = data;
                selTeamDeckIDs.SetDeckID(data.groupType, data.uID);

                uiStatInfo.Apply(roster.teamDeckIDs, selTeamDeckIDs); // 비교 하는 경우(변경할 팀덱을 선택한 경우), 현재와 비교
            }
        }
        else
        {
            selTeamDeckData = data;
            selTeamDeckIDs.SetDeckID(data.groupType, data.uID);

            uiStatInfo.Apply(roster.teamDeckIDs, selTeamDeckIDs);
        }

        // The list highlight follows selTeamDeckData; passing null clears it.
        uiList.SetSelected(selTeamDeckData);
    }

    public void OnClick_DeckApply(TeamDeckData data)
    {
        if (onTeamDeckApply != null)
        {
            onTeamDeckApply(data);
        }
    }

	public void OnClick_TeamDeckInit()
	{
		// The sound plays whether or not a handler is bound.
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onTeamDeckInit != null)
		{
			onTeamDeckInit();
		}
	}

	public void OnClick_TeamDeckOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onTeamDeckOK != null)
		{
			onTeamDeckOK();
		}
	}
}

//----------------------------------------------------------------------
//
// 이펙트 체크용
//
public class EffectAniCheck : MonoBehaviour
{
    #region Field
    /// <summary>
    /// Every method does nothing while this list is null; AddEvent never creates it.
    /// </summary>
    public List<EventDelegate> onEvent = null;
    #endregion Field

    public void End_Animation()
    {
        if (null != onEvent)
        {
            // Runs every registered delegate in list order.
            EventDelegate.Execute(onEvent);
        }
    }

    public void AddEvent(MonoBehaviour target, string methodName)
    {
        if (null != onEvent)
        {
            // The delegate refers to the method by its name, so the target must have a method with
            // that name.
            onEvent.Add(new EventDelegate(target, methodName));
        }
    }

    public void AddEvent(EventDelegate events)
    {
        if (null != onEvent)
        {
            onEvent.Add(events);
        }
    }

    public void RemoveEvent(int index = 0)
    {
        if (null != onEvent)
        {
            // List.RemoveAt throws ArgumentOutOfRangeException when index is not below Count; that
            // includes the default 0 on an empty list.
            onEvent.RemoveAt(index);
        }
    }

    public void RemoveEvent(MonoBehaviour target, string methodName)
    {
        if (null != onEvent)
        {
            // List.Remove removes the first element Equals-matching the newly built delegate and
            // returns false without error if none matches.
            onEvent.Remove(new EventDelegate(target, methodName));
        }
    }

    public void RemoveEvent(EventDelegate events)
    {
        if (null != onEvent)
        {
            onEvent.Remove(events);
        }
    }

    public void RemoveEventAll()
    {
        if (null != onEvent)
        {
            // Clear runs only when the list has entries.
            if (0 < onEvent.Count)
            {
                onEvent.Clear();
            }
        }
    }
}

//----------------------------------------------------------------------
//
// 이펙트 카드 이미지 나오기
//
public class EffectCardDraft : UIBase
{
    #region SerializeField
    /// <summary>
    /// Its Animation component is checked by Close and OnClick_Next so that input is ignored while
    /// a card-add clip plays.
    /// </summary>
    [SerializeField] GameObject eff_Card_Add = null;
    [SerializeField] UIGrid grid = null;
    /// <summary>
    /// The card slots; their count is the page size, and each slot should have a child named
    /// "CardPos".
    /// </summary>
    [SerializeField] GameObject[] cardList = null;
    [SerializeField] UILabel Label_Auction_Price = null;
    [SerializeField] UILabel Label_Auction_Price_Title = null;
    [SerializeField] DualCardItem dualCard = null; // 카드 프리팹
    [SerializeField] GameObject button_Close = null;
    [SerializeField] GameObject button_Next = null;
    #endregion SerializeField

    #region Field
    /// <summary>
    /// Holds the sum of prices on the current page only; Active resets it before each page.
    /// </summary>
    private long totalPrice = 0;
    /// <summary>
    /// One card instance per slot, created lazily once and reused on every page.
    /// </summary>
    private DualCardItem[] cardObjList = null;
    /// <summary>
    /// The same List instance the caller passed; SetCardList removes cards from it as they are
    /// shown.
    /// </summary>
    private List<PlayerBase> pbList = null;
    #endregion //Field

    #region Method
    /// <summary>
    /// Shows one page: sets the texts, ensures the card instances exist, plays the first-time or
    /// follow-up sound, fills up to cardList.Length cards, shows the page total and picks the Next
    /// or Close button.
    /// </summary>
    public void Active(List<PlayerBase> obtainCards, bool firstLoad)
    {
        pbList = obtainCards;

        //  UI 텍스트 셋
        UIUtil.SetLabel(button_Close, "Label", 900081);
        UIUtil.SetLabel(button_Next, "Label", 911107);
        UIUtil.SetLabel(Label_Auction_Price_Title, 925542);

        //  카드 UI 초기화
        InitCardList();

        if (firstLoad)
        {
            AppSound.PlayUISound(UIEffectSound.Get_Player);
        }
        else
        {
            AppSound.PlayUISound(UIEffectSound.Get_Player2);
        }
        
        // Off
        ActiveCardObjList(false);

        totalPrice = 0;
        SetCardList();

        UIUtil.SetLabel(Label_Auction_Price, Manage.Utility.GetMoneyText(totalPrice), CustomColor.Color_01);

        //  다음 소환 or 닫기 버튼 선택
        ActiveButton();
    }

    private void InitCardList()
    {
        if (cardObjList == null)
        {
            cardObjList = new DualCardItem[cardList.Length];

            for (int i = 0; i < cardObjList.Length; ++i)
            {
                // Each instance is reparented under its slot's CardPos with zero position and unit
                // scale; if no CardPos is found, it keeps its instantiated placement.
                cardObjList[i] = Instantiate(dualCard);

                GameObject findCardPos = GameObjectUtil.FindChildByName(cardList[i], "CardPos");
                if (null != findCardPos)
                {
                    cardObjList[i].transform.parent = findCardPos.transform;
                    cardObjList[i].transform.localPosition = Vector3.zero;
                    cardObjList[i].transform.localScale = Vector3.one;
                }

                UIWidget widget = cardObjList[i].GetComponent<UIWidget>();
                if (null != widget)
                {
                    widget.depth = 3500;
                }
            }
        }
    }

    private void ActiveCardObjList(bool active)
    {
        for (int i = 0; i < cardList.Length; ++i)
        {
            UIUtil.SetActive(cardList[i], active);
        }
    }

    private void SetCardList()
    {
        // The page size is the smaller of the remaining cards and the slot count. With 7 cards and
        // 5 slots, the first page shows 5 and leaves 2, and the next page shows those 2.
        int cardCnt = pbList.Count <= cardList.Length ? pbList.Count : cardList.Length;
        for (int i = 0; i < cardCnt; ++i)
        {
            // Always reads the head of the list because the previous iteration removed it; the
            // slot index i advances separately.
            var card = pbList[0];
            ApplyCardInfo(i, card);
            totalPrice += card.price;
            pbList.RemoveAt(0);
        }

        // Asks the grid to re-layout the newly enabled slots.
        grid.repositionNow = true;
    }

    private void ApplyCardInfo(int index, PlayerBase pb)
    {
        GameObject cardObj = cardList[index];
        
        UIUtil.SetActive(cardObj, true);
        cardObjList[index].Apply(pb);
            
        UIUtil.SetLabel(cardObj, "Label_Auction_Price_Title", string.Empty);
        UIUtil.SetLabel(cardObj, "Label_Auction_Price", Manage.Utility.GetMoneyText(pb.price));
        // The good-card effect is shown only when pb.isGoodCard is true.
        UIUtil.SetActive(GameObjectUtil.FindChildByName(cardObj, "Eff_AddEffect_Good"), pb.isGoodCard);
    }

    private void ActiveButton()
    {
        // Once the list is empty, Close replaces Next.
        if (pbList.Count == 0)
        {
            UIUtil.SetActive(button_Next, false);
            UIUtil.SetActive(button_Close, true);
        }
        else
        {
            UIUtil.SetActive(button_Next, true);
            UIUtil.SetActive(button_Close, false);
        }
    }

    private void Close()
    {
        // Closes only when every card has been shown (a null list also counts) and neither
        // card-add clip is playing; otherwise the request is ignored.
        if (null == pbList || 0 == pbList.Count)
        {
            //  애니메이션 확인
            Animation eff = eff_Card_Add.GetComponent<Animation>();
            if (null != eff && eff.IsPlaying("Eff_Card_Add_01"))
                return;

            // Fetches the same component again to test the second clip.
            eff = eff_Card_Add.GetComponent<Animation>();
            if (null != eff && eff.IsPlaying("Eff_Card_Add_02"))
                return;

            AppSound.PlayUISound(UIEffectSound.Cancel);
            UIUtil.SetActive(this, false);
        }
    }
    #endregion //Method

    #region UI Event Handler

    /// <summary>
    /// 다음으로 버튼
    /// </summary>
    public void OnClick_Next()
    {
        //  애니메이션 플레이 체크
        Animation eff = eff_Card_Add.GetComponent<Animation>();
        // Without an Animation component, the next page loads straight away; with one, Next is
        // ignored while the first clip plays, and otherwise the second clip starts first.
        if (null != eff)
        {
            if (eff.IsPlaying("Eff_Card_Add_01"))
                return;

            eff.Play("Eff_Card_Add_02");
        }

        //  UI 초기화
        Active(pbList, false);
    }

    /// <summary>
    /// 닫기 버튼
    /// </summary>
    public void OnClick_Close()
    {
        Close();
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// 백키 처리
    /// </summary>
    /// <returns></returns>
    public override bool Shuts()
    {
        // Reports the back key as handled even when Close ignores it because cards remain or a
        // clip is playing.
        Close();
        return true;
    }
    #endregion //UI Event Handler
    
    #region Static method
    /// <summary>
    /// UI가 활성화 되어있지 않다면 활성화 하고 아니라면 갱신 시켜 주는 함수
    /// </summary>
    /// <param name="obtainCards">새로 획득한 카드 정보</param>
    public static EffectCardDraft Open(List<PlayerBase> obtainCards)
    {
        // Activates the popup from its prefab path and shows the first page of obtainCards, which
        // it then consumes.
        EffectCardDraft ui = MainUI.ActiveUI<EffectCardDraft>(UI.CardDraft, new UIResc("EffectUI/EffectCardDraft"));

        if (null != ui)
            ui.Active(obtainCards, true);

        return ui;
    }
    #endregion //Static method

}
//----------------------------------------------------------------------
//
// 이펙트 아이템 open
//
public class EffectItemOpen : UIBase
{
    #region SerializeField
    [SerializeField] GameObject eff_Result = null;
    [SerializeField] GameObject eff_Scene = null;
    [SerializeField] UIGrid grid = null;
    [SerializeField] UITexture textureItem = null;
    [SerializeField] GameObject button_Next = null;
    [SerializeField] GameObject button_Close = null;
    [SerializeField] UILabel label_Title = null;
    [SerializeField] EffectAniCheck aniCheck = null;
    [SerializeField] GameObject group_Gold = null;
    [SerializeField] UILabel label_Gold = null;
    [SerializeField] UILabel label_Gold_Title = null;
    #endregion SerializeField

    #region Field
    /// <summary>
    /// The same List instance as itemUnits.items; RefreshList removes up to five items from it per
    /// page.
    /// </summary>
    private List<ItemUnitEx> itemList = null;
    #endregion //Field

    #region Method
    public void Apply(int itemID, ItemUnitsEx itemUnits)
    {
        AppSound.PlayUISound(UIEffectSound.Get_Random);

        UIUtil.SetLabel(button_Next, "Label", 911107);
        UIUtil.SetLabel(button_Close, "Label", 911154);
        UIUtil.SetLabel(label_Gold_Title, 925545);
        
        itemList = itemUnits.items;
        // AddEvent appends an entry on every Apply call; when aniCheck runs its delegates,
        // EndAnimation reveals eff_Result.
        aniCheck.AddEvent(this, "EndAnimation");
        RefreshList();

        // The result stays hidden until EndAnimation shows it.
        UIUtil.SetActive(eff_Result, false);
        UIUtil.SetTexture(textureItem, Manage.Utility.GetItemIcon(itemID));

        ItemTBLData item = ItemTBL.GetData(itemID);
        if (null != item)
        {
            UIUtil.SetLabel(label_Title, item.itemName, CustomColor.Color_03);
        }


        ButtonCheck();
    }

    private void RefreshList()
    {
        UtilityUI.ClearGridList(grid);

        long money = 0;
        // Five items per page at most, so 12 items show as pages of 5, 5 and 2.
        int itemCnt = itemList.Count >= 5 ? 5 : itemList.Count;
        for (int i = 0; i < itemCnt; ++i)
        {
            //  아이템을 추가하기만한다
            if (itemList[0].itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney)
            {
                // Adds the counts of this page's GameMoney items; the sum is shown in group_Gold.
                money += itemList[0].itemCount;
            }

            // Each entry is built under the grid from the item-unit prefab; index 0 is read
            // because the shown item is removed below.
            Unit.ItemUnitUI ui = Unit.ItemUnitUI.MakeUI<Unit.ItemUnitUI>(grid.gameObject, new UIResc(AppResc.uiItemUnit128E));
            if (null != ui)
            {
                ui.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
                ui.Apply(itemList[0].itemUnit, CheckEquipItem(itemList[0].itemData));

                // The shown item is removed only inside this null check, after its UI has been
                // filled.
                itemList.Remove(itemList[0]);
            }
        }

        grid.Reposition();

        // The gold group is hidden for a page with no money items.
        if (0 != money)
        {
            UIUtil.SetActive(group_Gold, true);
            UIUtil.SetLabel(label_Gold, Manage.Utility.GetMoneyText(money));
        }
        else
        {
            UIUtil.SetActive(group_Gold, false);
        }
    }

    private bool CheckEquipItem(ItemTBLData tblData)
    {
        if (null == tblData)
        {
            return false;
        }

        // Returns true only for the Equip filter combined with the PlayerEquip category; null
        // table data gives false.
        return ((tblData.filter == ITEM_FILTER.Equip && tblData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerEquip) ? true : false);
    }

    public void EndAnimation()
    {
        UIUtil.SetActive(eff_Result, true);
    }

    private void ButtonCheck()
    {
        //  카드 수량에 따라 버튼 활성화 시켜줌
        if (0 < itemList.Count)
        {
            // Next is shown while items remain, and Close once the list is empty.
            UIUtil.SetActive(button_Next, true);
            UIUtil.SetActive(button_Close, false);
        }
        else
        {
            UIUtil.SetActive(button_Next, false);
            UIUtil.SetActive(button_Close, true);
        }
    }

    #endregion //Method

    #region UI Event Handler

    public void OnClick_Next()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Turning eff_Result off and then on again raises OnDisable and OnEnable on its components
        // within this call.
        UIUtil.SetActive(eff_Result, false);
        UIUtil.SetActive(eff_Result, true);
        RefreshList();

        ButtonCheck();
    }

    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        UIUtil.SetActive(this, false);
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// 백키 처리
    /// </summary>
    /// <returns></returns>
    public override bool Shuts()
    {
        // Back key: after base.Shuts, the key is swallowed while items remain or either effect
        // animation plays; otherwise the popup closes. It returns true in every case.
        base.Shuts();

        if (null != itemList && 0 < itemList.Count)
            return true;

        if (null != eff_Scene)
        {
            Animation eff = eff_Scene.GetComponent<Animation>();
            if (null != eff && eff.isPlaying)
                return true;
        }

        if (null != eff_Result)
        {
            Animation eff = eff_Result.GetComponent<Animation>();
            if (null != eff && eff.isPlaying)
                return true;
        }
        OnClick_Close();

        return true;
    }
    #endregion //UI Event Handler
    
    #region Static method
    public static EffectItemOpen Open(int itemID, ItemUnitsEx itemUnits)
    {
        // Activates the popup from its prefab path, and Apply shows the first page of
        // itemUnits.items.
        EffectItemOpen ui = MainUI.ActiveUI<EffectItemOpen>(UI.ItemOpen, new UIResc("EffectUI/EffectItemOpen"));

        if (null != ui)
        {
            ui.Apply(itemID, itemUnits);
        }

        return ui;
    }
    #endregion //Static method
}
