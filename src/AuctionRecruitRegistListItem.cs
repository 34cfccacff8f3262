/*
 * Shows one row of the auction record popup, in either a sale layout or a recruit layout, and
 * forwards its button presses. Apply and ApplyRecruit copy the row's data into local fields, build
 * a player card from it and switch which of the two layouts is visible. Each sale button first
 * copies the row's sale info into the auction manager's shared selectInfo and then calls the
 * matching delegate. Whoever handles the delegate therefore reads the chosen row from the manager.
 */
using Manage;
using PlayerRecruit;
using UnityEngine;

public class AuctionRecruitRegistListItem : UIBase
{
    #region SerializeField

    /// <summary>
    /// Root of the sale layout; Apply shows it and ApplyRecruit hides it, both through
    /// SetActiveRecruit.
    /// </summary>
    [SerializeField]
    private GameObject goRegist;

    // 선수 카드
    [SerializeField]
    private Unit.PlayerBaseUI unit_PlayerBase;
    // 경매 정보
    [SerializeField]
    private AuctionDataUI unit_AuctionData;

    [SerializeField]
    private GameObject goRecruit;
    // 선수 카드
    [SerializeField]
    private Unit.PlayerBaseUI recruit_PlayerBase;
    // 경매 정보
    [SerializeField]
    private AuctionDataUI recruit_AuctionData;

    #endregion

    #region public 변수

    // 판매 성공 버튼 누를시
    public dgOnClickRegistRecordBtn onClickSuccess;

    // 판매 실패 버튼 누를시
    public dgOnClickRegistRecordBtn onClickFail;

    // 재등록 버튼 누를시
    public dgOnClickRegistRecordBtn onClickReregist;

    public dgOnClickRegistRecordBtn onClickEventSell;

    #endregion

    #region private 변수


    // 판매 정보
    private Auction.DefaultRegistInfo registInfo = new Auction.DefaultRegistInfo();

    // 영입 정보
    private Auction.DefaultInfo recruitInfo = new Auction.DefaultInfo();

    #endregion

    #region 접근자

    private AuctionManager auctionMgr => Singleton<AuctionManager>.Inst;

    #endregion

    #region public 함수

    // 판매 정보 설정
    public void Apply(Auction.DefaultRegistInfo info)
    {
        if (info == null) return;

        this.registInfo.Clear();
        this.registInfo.Copy(info);

        var playerBase = PlayerFactory.BuildNewCard(this.registInfo.defInfo.playerID, this.registInfo.defInfo.enchant, 0);
        // When no card can be built, the method stops before switching layouts, so the row keeps
        // whatever it displayed before.
        if (playerBase == null) return;

        SetActiveRecruit(false);

        this.unit_PlayerBase.Apply(playerBase);
        this.unit_AuctionData.Apply(this.registInfo);
        Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);
    }

    // 영입 정보 설정
    public void ApplyRecruit(Auction.DefaultInfo info)
    {
        if (info == null) return;

        this.recruitInfo.Clear();
        this.recruitInfo.Copy(info);

        var playerBase = PlayerFactory.BuildNewCard(this.recruitInfo.playerID, this.recruitInfo.enchant, 0);
        if (playerBase == null) return;

        SetActiveRecruit(true);

        this.recruit_PlayerBase.Apply(playerBase);
        this.recruit_AuctionData.ApplyRecruit(this.recruitInfo);
        Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);
    }

    // 판매 성공
    public void OnClickSuccess()
    {
        
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // 선택 목록 등록
        this.auctionMgr.registInfo.selectInfo.Copy(this.registInfo);

        if (onClickSuccess != null) onClickSuccess();
    }

    // 판매 실패
    public void OnClickFail()
    {

        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // 선택 목록 등록
        this.auctionMgr.registInfo.selectInfo.Copy(this.registInfo);

        if (onClickFail != null) onClickFail();
    }

    // 재등록
    public void OnClickReregist()
    {

        AppSound.PlayUISound(UIEffectSound.Ok);

        // 선택 목록 등록
        this.auctionMgr.registInfo.selectInfo.Copy(this.registInfo);

        if (onClickReregist != null) onClickReregist();
    }

    // 이벤트 판매
    public void OnClickEventSell()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // 선택 목록 등록
        this.auctionMgr.registInfo.selectInfo.Copy(this.registInfo);

        if (this.onClickEventSell != null) this.onClickEventSell();
    }

    #endregion

    #region private 함수

    // ActiveRecruit 설정
    private void SetActiveRecruit(bool isRecruit)
    {
        // Exactly one of the two layouts is visible at a time.
        UIUtil.SetActive(goRecruit, isRecruit);
        UIUtil.SetActive(goRegist, !isRecruit);
    }

    #endregion
}
