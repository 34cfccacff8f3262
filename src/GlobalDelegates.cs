/// <summary>
/// Declares the global callback types that connect UI events to handlers across the auction,
/// season, versus, roster, buff and match screens. Most pass the selected value, index or data
/// object and return nothing. Two return a bool to the code that invokes them. The Ex forms also
/// pass a dgOnUIEvent, which the handler can call to trigger a refresh. In the dgOnUIEvent family
/// the name gives the argument shape, not the screen.
/// </summary>
public delegate void dgAuctionFavorite(int playerNo, bool isFavorite);
public delegate void dgAuctionPageChange(PlayerRecruit.AuctionState stat);
public delegate void dgAuctionRecruitPlayer(Auction.DefaultInfo info);
public delegate void dgAuctionRegistBoxOpen(bool isReregist);
public delegate void dgAuctionRegistComplete(bool isReregist, Auction.DefaultRegistInfo info);
/// <summary>
/// Passes the entered value together with the pad type it came from.
/// </summary>
public delegate void dgAuctionRegistPadValue(int value, RegistPadInfo.Type type);
public delegate void dgAuctionRegistPlayer(Auction.DefaultRegistInfo info);
public delegate void dgAuctionSearchInfo(Auction.SearchInfo info);
public delegate void dgAuctionSearchName(string name);
public delegate void dgAuctionSearchPosition(PlayerPosition pos, bool value);
public delegate void dgEventFinish(IEvent _event);
public delegate void dgMessage();
public delegate void dgMsgInvoke(MsgID selMsgID);
/// <summary>
/// forced travels with the chosen page, so one handler serves both forced and ordinary page
/// changes.
/// </summary>
public delegate void dgOnChangePage(SeasonMainScene.Page selPage, bool forced);
public delegate void dgOnChangePlayRoster(int roster);
public delegate void dgOnChangeReward(bool isReward);
public delegate void dgOnClickBuffItem(int buffID, bool bActive);
public delegate void dgOnClickButton(Versus.eModeType eMode);
/// <summary>
/// Returns a bool to the invoker, unlike the void callbacks around it.
/// </summary>
public delegate bool dgOnClickEvent();
public delegate void dgOnClickEventIndex(int nIndex);
public delegate void dgOnClickExchange(byte slotNo);
public delegate void dgOnClickPadKey(PlayerPositionPadKeyUI.KeyType keyType, bool value);
public delegate void dgOnClickPlayType(Match.PlayType eType);
public delegate void dgOnClickRecruit(byte playerIndex);
public delegate void dgOnClickRegistRecordBtn();
public delegate void dgOnClickRoster(Versus.eModeType eMode, IVersusMode uiVsMode);
public delegate void dgOnClickRule(Versus.eModeType eMode, Match.GameRule ruleType, Versus.eInningType inningType);
public delegate void dgOnClickScouter(byte scoutKind);
public delegate void dgOnClickScouterOption(SCOUTER_OPTION_TYPE type, byte optionState);
public delegate void dgOnClickSynergy(SynergyData data);
public delegate void dgOnClickTeamDeck(TeamDeckData data);
public delegate void dgOnEventBuffItem(int buffID);
public delegate void dgOnIndexEvent(int index);
/// <summary>
/// Also returns a bool, so the invoker can read the handler's answer.
/// </summary>
public delegate bool dgOnNextEvent();
public delegate void dgOnSelectCombo(byte index);
public delegate void dgOnSelectRoster(int roster);
public delegate void dgOnTabChange(VersusHistoryBoxUI.eTabType eMode);
public delegate void dgOnUIEvent();
public delegate void dgOnUIEventArg1(int value);
/// <summary>
/// refresh is a dgOnUIEvent passed along with the value, for the handler to call.
/// </summary>
public delegate void dgOnUIEventArg1Ex(int value, dgOnUIEvent refresh);
public delegate void dgOnUIEventArg2(int value, int value2);
public delegate void dgOnUIEventArg2Ex(int value, int value2, dgOnUIEvent refresh);
/// <summary>
/// Carries a single bool.
/// </summary>
public delegate void dgOnUIEventArg3(bool value);
public delegate void dgOnUIEventEx(dgOnUIEvent refresh);
