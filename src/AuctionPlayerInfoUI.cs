/*
 * Shows one auction player's detail panel: card summary, abilities, pitcher or batter position
 * ranks, weekly price graph, and the favorite, recruit and sell buttons. Init builds the ability
 * and position sub-UIs from prefabs. Apply or ApplyRegist then fills them from a PlayerBase and
 * records the player's ID, enchant and price in playerInfo; ApplyRegist also records a uniqueID.
 * Button handlers play a sound and pass that stored state to the matching delegate, so each
 * reports whatever the last Apply or SetPlayerData left there. The SetActive and SetEnable methods
 * let the owning page toggle parts of the panel without refilling it.
 */
using System;
using UnityEngine;

/// <summary> 경매장 선수 정보 </summary>
public class AuctionPlayerInfoUI : UIBase {
	[SerializeField] private UIButton button_Favorite = null;
	[SerializeField] private UIButton button_FavoriteSelected = null;
	[SerializeField] private UIButton button_Regist = null;
	[SerializeField] private UIButton button_RegistRecord = null;
	[SerializeField] private UIButton button_FavoriteClear = null;
	[SerializeField] private UIButton button_Recruit = null;
	[SerializeField] private UILabel label_BtnRecruit = null;
	[SerializeField] private GameObject go_None = null;
	[SerializeField] private AuctionGraphUI playerPriceGraphUI = null;
	[SerializeField] private Unit.PlayerBaseUI playerBaseUI = null;
	// 동적
	[SerializeField] private GameObject goRoot_Ability = null;
	[SerializeField] private AuctionAbilityUI prefab_Ability = null;
	[SerializeField] private GameObject goRoot_PitchPos = null;
	[SerializeField] private Unit.PlayerPitchRankUI prefab_PitchPos = null;
	[SerializeField] private GameObject goRoot_BatterPos = null;
	[SerializeField] private Unit.PlayerPositionRankUI prefab_BatterPos = null;

    /// <summary>
    /// Only ApplyRegist sets this from a card and Reset sets it back to 0. Apply alone leaves it
    /// unchanged, and OnClickRegist sends it as is.
    /// </summary>
    private int uniqueID = 0;
    /// <summary>
    /// Reused for every player; OnClickRecruit hands this same instance to its delegate.
    /// </summary>
    private Auction.DefaultInfo playerInfo = new Auction.DefaultInfo();

    public AuctionAbilityUI uiAbility { get; set; }
	public Unit.PlayerPitchRankUI uiPitchPosition { get; set; }
	public Unit.PlayerPositionRankUI uiBatterPosition { get; set; }

	// 즐겨찾기 설정
	public dgAuctionFavorite onSelectFavorite { get; set; }
	public dgAuctionRecruitPlayer onClickRecruit { get; set; }
	public dgOnUIEvent onClickRecruitRecord { get; set; }
	public dgOnUIEvent onClickRegistRecord { get; set; }
	public Action<int> onClickRegist { get; set; }

	public override void Init() {
		base.Init();


		// Each sub-UI is created only while its property is still null, so calling Init again does
		// not build a second copy.
		if( null == uiAbility ) {
			uiAbility = MakeUI<AuctionAbilityUI>( goRoot_Ability, new UIResc( "PlayerRecruit/AuctionAbilityUI", prefab_Ability ) );
        }

		if( null == uiPitchPosition ) {
			uiPitchPosition = MakeUI<Unit.PlayerPitchRankUI>( goRoot_PitchPos, new UIResc( "Frame/PitchRankFrameUI", prefab_PitchPos ) );
		}

		if( null == uiBatterPosition ) {
			uiBatterPosition = MakeUI<Unit.PlayerPositionRankUI>( goRoot_BatterPos, new UIResc( "Frame/BatterPosRankFrameUI", prefab_BatterPos ) );
		}
		
		SetActivePlayerInfo( false );
	}

	public override void Clear() {
		base.Clear();
	}

	public void Apply( bool isFavorite, long price, PlayerBase pBase, Auction.WeeklyPrice weeklyPrice ) {
		// A null card returns at once, leaving the panel, the stored playerInfo and the buttons
		// unchanged.
		if( null == pBase ) {
			return;
		}
        SetActivePlayerInfo( true );

		SetPlayerInfo( pBase );
		SetPlayerData( pBase.playerID, pBase.playerEnchant, price );
		SetFavoriteButton( isFavorite );
		SetPriceGraph( weeklyPrice );

		// Runs last, over this object and its children, after all card views have been filled.
		Card.Utility.AllSetPlayerCardIconAtlas( this.gameObject );
	}

	public void ApplyRegist( PlayerBase pBase, Auction.WeeklyPrice weeklyPrice ) {
		if( null == pBase ) {
			return;
		}

		// The favorite state comes from AuctionManager and the price from the card, so the caller
		// passes neither. The uniqueID is stored after Apply, which does not touch it.
		Apply( Singleton<AuctionManager>.Inst.IsFavorite( pBase.playerID ), pBase.price, pBase, weeklyPrice );
		SetUniqueID( pBase.uniqueID );
	}

	public void Reset() {
        // Returns to the empty state: stored player cleared, uniqueID set to 0, detail views
        // hidden and both favorite buttons hidden.
        playerInfo.Clear();
        SetUniqueID( 0 );

        SetActivePlayerInfo( false );
		SetActiveFavoriteButton( false );
	}

	private void SetUniqueID( int uID ) {
		uniqueID = uID;
	}

	private void SetPlayerData( int playerID, int playerEnchant, long price ) {
        playerInfo.playerID = playerID;
        playerInfo.enchant = playerEnchant;
        playerInfo.price = price;
	}

	private void SetPlayerInfo( PlayerBase pBase ) {
		if( null != uiAbility ) {
			uiAbility.Apply( pBase );
		}
		if( null != playerBaseUI ) {
            playerBaseUI.Apply( pBase );
		}

		// Position ranks are filled only when both rank sub-UIs exist. Then exactly one is shown
		// and filled, chosen by IsPitcher.
		if( null != uiPitchPosition && null != uiBatterPosition ) {
			SetActivePosition( pBase.IsPitcher() );
			if( pBase.IsPitcher() ) {
				uiPitchPosition.Apply( pBase );
			}
			else {
				uiBatterPosition.Apply( pBase );
			}
		}
	}

	private void SetPriceGraph( Auction.WeeklyPrice price ) {
		// Clears the previous graph data, then adds today's entry to the weekly data before
		// drawing, so the graph includes today.
		ResetGraph();
		playerPriceGraphUI.SetStaticUI();
		price.AddAuctionInfo( price.todayInfo );
		playerPriceGraphUI.Apply( price );
	}

	private void ResetGraph() {
		if( null != playerPriceGraphUI && null != playerPriceGraphUI.curData ) {
			playerPriceGraphUI.curData.ClearList();
		}
	}

	/// <summary> 포지션 활성화 </summary>
	private void SetActivePosition( bool isPitcher ) {
		UIUtil.SetActive( uiPitchPosition, isPitcher );
		UIUtil.SetActive( uiBatterPosition, !isPitcher );
	}

	/// <summary> 라인업 보기 버튼 클릭 </summary>
	public void OnClickLineupView() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		AuctionLineupViewBoxUI.Open( LineupView.ContentsType.Auction );
	}

    /// <summary> 즐겨찾기 설정 클릭 </summary>
	public void OnClickFavoriteSelect() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( null != onSelectFavorite ) onSelectFavorite( playerInfo.playerID, true );
		// The delegate is told first. The button switches to the selected look only if
		// AuctionManager reports the player as a favorite afterwards; if the add did not take
		// effect, the button stays as it was.
		if( Singleton<AuctionManager>.Inst.IsFavorite( playerInfo.playerID ) ) SetFavoriteButton( true );
	}

    /// <summary> 즐겨찾기 해제 클릭 </summary>
	public void OnClickFavoriteClear() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		// Unlike selecting, clearing switches the button before notifying and does not check the
		// result.
		SetFavoriteButton( false );
		if( null != onSelectFavorite ) onSelectFavorite( playerInfo.playerID, false );
	}

    /// <summary> 영입 클릭 </summary>
	public void OnClickRecruit() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( null != onClickRecruit ) onClickRecruit( playerInfo );
	}

    ///<summary> 부키시세 정산대기함 열기 </summary>
	public void OnClickRecruitRecord() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( null != onClickRecruitRecord ) onClickRecruitRecord();
	}

    ///<summary> 판매요청 클릭 </summary>
    public void OnClickRegist() {
		AppSound.PlayUISound( UIEffectSound.Ok );
        if( null != onClickRegist ) onClickRegist( uniqueID );
    }

    ///<summary> 판매요청 정산 대기함 클릭 </summary>
    public void OnClickRegistRecord() {
		AppSound.PlayUISound( UIEffectSound.Ok );
        if( null != onClickRegistRecord ) onClickRegistRecord();
    }

	public void SetActivePlayerInfo( bool bActive ) {
		UIUtil.SetActive( uiAbility, bActive );
		UIUtil.SetActive( playerBaseUI, bActive );
		UIUtil.SetActive( uiPitchPosition, bActive );
		UIUtil.SetActive( uiBatterPosition, bActive );
		UIUtil.SetActive( playerPriceGraphUI, bActive );
	}

	public void SetActiveFavoriteButton( bool bActive ) {
		UIUtil.SetActive( button_Favorite, bActive );
		UIUtil.SetActive( button_FavoriteSelected, bActive );
	}

    /// <summary> 영입 버튼 활성화/ 비활성화 </summary>
	public void SetEnableRecruitButton( bool bEnable ) {
		// go_None is shown exactly when recruiting is disabled, and the button label only when it
		// is enabled.
		UIUtil.SetActive( go_None, !bEnable );
		UIUtil.SetButton( button_Recruit, bEnable );
		UIUtil.SetActive( label_BtnRecruit, bEnable );
	}

    /// <summary> 판매버튼 활성화/ 비활성화 </summary>
    public void SetEnbleRegistButton(bool bEnable)
    {
        UIUtil.SetButton(button_Regist, bEnable);
    }

	public void SetRegistRecordButtonInfo( int registCount, int maxCount ) {
		UILabel label = button_RegistRecord.GetComponentInChildren<UILabel>();
		// Writes the counts, formatted with string 933057, into the first UILabel found under the
		// button.
		UIUtil.SetLabel( label, Manage.Utility.GetStringFormat( 933057, registCount, maxCount ) );
	}

	public void SetPlayerData( int playerID ) {
        // Only the ID changes; enchant and price keep their earlier values until the next Apply.
        playerInfo.playerID = playerID;
	}

	public void SetEnableFavoriteRemove( bool bActive ) {
		UIUtil.SetActive( button_FavoriteSelected, bActive );
		UIUtil.SetButton( button_FavoriteClear, bActive );
	}

    /// <summary> 선수정보 + 즐겨찾기 버튼 + 영입버튼 활성화/ 비활성화 </summary>
	public void SetActiveFavoritePlayerInfo( bool bActive ) {
		SetActivePlayerInfo( bActive );
		// Also shows or hides the unselected favorite button and enables the recruit button, but
		// leaves button_FavoriteSelected as it is.
		UIUtil.SetActive( button_Favorite, bActive );
        UIUtil.SetButton(button_Recruit, bActive);
	}

    /// <summary> 좋아요 버튼 활성화 / 비활성화 </summary>
    public void SetFavoriteButton(bool bFavorite)
    {
        // Exactly one of the two favorite buttons is visible after this call.
        UIUtil.SetActive(button_Favorite, !bFavorite);
        UIUtil.SetActive(button_FavoriteSelected, bFavorite);
    }
}
