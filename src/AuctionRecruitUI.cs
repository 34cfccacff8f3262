using Manage;
using PlayerRecruit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Main auction screen: search, value list, price list and player info; actions are passed up
/// through the event properties.
/// </summary>
public class AuctionRecruitUI : UIBase
{
    // 서브 이벤트 핸들러

    // 선수가치 리스트 선택 이벤트
    public dgOnUIEventArg1 onClickValueListItem { get; set; }

    // 선수가격 리스트 선택 이벤트
    public dgAuctionRecruitPlayer onClickPriceListItem { get; set; }

    // 즐겨찾기 선택 이벤트
    public dgAuctionFavorite onClickFavorite { get; set; }

    // 선수 이름 검색 이벤트
    public dgAuctionSearchName onClickSearchName { get; set; }

    // 검색 초기화 이벤트
    public dgOnUIEvent onClickSearchClear { get; set; }

    // 상세 검색 이벤트
    public dgAuctionSearchInfo onClickSearchDetail { get; set; }

    // 리스트 변경 이벤트
    public dgAuctionPageChange onChange { get; set; }

    // 영입 기록 이벤트
    public dgOnUIEvent onClickRecruitRecord { get; set; }

    public dgOnUIEventArg2 onClickRecruitDetail { get; set; }

    // 영입 이벤트
    public dgAuctionRecruitPlayer onClickRecruit { get; set; }

    // SerializeField

    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private AuctionPlayerInfoUI uiPlayerInfo;

    [SerializeField]
    private AuctionPlayerValueListUI uiPlayerValueList;

    [SerializeField]
    private AuctionPlayerPriceListUI uiPlayerPriceList;

    [SerializeField]
    private UIButton button_SearchName;

    [SerializeField]
    private UIButton button_SearchClear;

    [SerializeField]
    private UIButton button_SearchDetail;

    // private 변수

    // 이름 검색
    private string searchName = string.Empty;

    // 영입 정보
    private Auction.DefaultInfo recruitInfo = new Auction.DefaultInfo();

    // public 함수

    public override void Init()
    {
        base.Init();
        
        this.uiPlayerInfo.Init();
        this.StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }
    // 정적 UI 설정
    public void StaticUIs()
    {
        // Index order must match the StringUIs entries set up in the inspector.
        Unit.StringUIs.SetLabel(this.stringUIs, 0, 933001);
        Unit.StringUIs.SetLabel(this.stringUIs, 1, 933002);
        Unit.StringUIs.SetLabel(this.stringUIs, 2, 933003);
        Unit.StringUIs.SetLabel(this.stringUIs, 3, 933004);
        Unit.StringUIs.SetLabel(this.stringUIs, 4, 933005);
        Unit.StringUIs.SetLabel(this.stringUIs, 5, 933006);
        // Index 6 uses another string when Config.isMLB is set.
        Unit.StringUIs.SetLabel(this.stringUIs, 6, !Config.isMLB ? 933007 : 933134);
        Unit.StringUIs.SetLabel(this.stringUIs, 7, 933008);
        Unit.StringUIs.SetLabel(this.stringUIs, 8, 933009);
        Unit.StringUIs.SetLabel(this.stringUIs, 9, 933010);
        Unit.StringUIs.SetLabel(this.stringUIs, 10, 933011);
        Unit.StringUIs.SetLabel(this.stringUIs, 11, 933012);
        Unit.StringUIs.SetLabel(this.stringUIs, 12, 933013);
        Unit.StringUIs.SetLabel(this.stringUIs, 13, 933056);
        // Indexes 14 and 15 use the same string id.
        Unit.StringUIs.SetLabel(this.stringUIs, 14, 933015);
        Unit.StringUIs.SetLabel(this.stringUIs, 15, 933015);
    }

    // 초기 적용
    public void Apply(Auction.RecruitInfo recruitInfo)
    {
        // 선수가치 리스트 서브 이벤트 등록
        this.uiPlayerValueList.onClickValueListItem = this.OnClickValueListItem;

        // 선수가격 리스트 서브 이벤트 등록
        this.uiPlayerPriceList.onClickPriceListItem = this.OnClickPriceListItem;

        // 선수상세 리스트 서브 이벤트 등록
        this.uiPlayerPriceList.onClickRecruitDetail = this.OnClickRecruitDetail;

        // 즐겨찾기 서브 이벤트 등록
        this.uiPlayerInfo.onSelectFavorite = this.OnClickFavorite;

        // 영입 기록 서브 이벤트 등록
        this.uiPlayerInfo.onClickRecruitRecord = this.OnClickRecruitRecord;

        // 영입 서브 이벤트 등록
        this.uiPlayerInfo.onClickRecruit = this.OnClickRecruit;

        // 검색어 설정
        this.RefreshSearchName();

        // 검색 버튼 활성화
        this.SetActiveSearchButton(true);

        this.ApplyDefaultValueList(recruitInfo);
    }

    // 갱신
    public void Refresh(Auction.RecruitInfo recruitInfo)
    {
        // 선수가치 리스트 서브 이벤트 등록
        this.uiPlayerValueList.onClickValueListItem = this.OnClickValueListItem;

        // 선수가격 리스트 서브 이벤트 등록
        this.uiPlayerPriceList.onClickPriceListItem = this.OnClickPriceListItem;

        // 선수상세 리스트 서브 이벤트 등록
        this.uiPlayerPriceList.onClickRecruitDetail = this.OnClickRecruitDetail;

        // 즐겨찾기 서브 이벤트 등록
        this.uiPlayerInfo.onSelectFavorite = this.OnClickFavorite;

        // 영입 기록 서브 이벤트 등록
        this.uiPlayerInfo.onClickRecruitRecord = this.OnClickRecruitRecord;

        // 영입 서브 이벤트 등록
        this.uiPlayerInfo.onClickRecruit = this.OnClickRecruit;

        this.ApplyValueList(recruitInfo);
    }

    // 선수 가치 리스트 적용
    public void ApplyDefaultValueList(Auction.RecruitInfo recruitInfo)
    {
        // 가치 리스트 아이템 총 개수가 0이면 모두 초기화
        if(recruitInfo.lstPlayerID.Count <= 0)
        {
            this.uiPlayerValueList.Clear();
            this.uiPlayerPriceList.Clear();
            this.uiPlayerInfo.Reset();

            // 검색 버튼 활성화
            this.SetActiveSearchButton(true);
            return;
        }

        // Selecting row 0 both loads its detail and marks it checked; an empty list would throw,
        // hence the early return.
        this.uiPlayerValueList.ApplyDefaultList(recruitInfo);
        this.uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
        this.uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
    }

    // 선수 가치 리스트 적용
    public void ApplyValueList(Auction.RecruitInfo recruitInfo)
    {
        // 거래몰록이 없으면 리턴
        if(recruitInfo.lstSortByPrice.Count <= 0)
        {
            return;
        }

        this.uiPlayerValueList.Apply(recruitInfo);
        this.uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
        this.uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
    }

    // 선수 거래 리스트 적용
    public void ApplyGoodsList(List<Auction.DefaultInfo> lstInfo)
    {
        this.uiPlayerPriceList.Apply(lstInfo);
        // Assumes the price list has at least one enchant row; an empty list would throw.
        this.uiPlayerPriceList.uiEnchantList.list[0].GetComponent<UIToggle>().value = true;
    }

    // 선수 정보 적용
    public void ApplyPlayerInfo(bool isFavorite, Auction.DefaultInfo info, Auction.WeeklyPrice weeklyPrice)
    {
        // 영입하지 못하는 경우 버튼 비활성화
        bool isRecruit = info.count != 0 ? true : false;
        this.uiPlayerInfo.SetEnableRecruitButton(isRecruit);

        var playerBase = PlayerFactory.BuildNewCard(info.playerID, info.enchant, 0);
        // The button state is set even when no card can be built.
        if (playerBase == null) return;

        this.uiPlayerInfo.Apply(isFavorite, info.price, playerBase, weeklyPrice);
    }

    // 선수 즐겨 찾기
    private void OnClickFavorite(int playerNo, bool isFavorite)
    {
        if (this.onClickFavorite != null)
        {
            onClickFavorite(playerNo, isFavorite);
        }
    }

    // 선수 가치 리스트 선택
    private void OnClickValueListItem(int playerID)
    {
        if (this.onClickValueListItem != null)
        {
            this.onClickValueListItem(playerID);
        }
    }

    // 선수 가격 리스트 선택
    private void OnClickPriceListItem(Auction.DefaultInfo info)
    {
        if(this.onClickPriceListItem != null)
        {
            this.onClickPriceListItem(info);
        }
    }
    //onClick
    // 판매 목록
    public void OnClickRegistTap()
    {
        if (this.onChange != null)
        {
            this.onChange(AuctionState.Regist);
        }
    }

    // 즐겨찾기 목록
    public void OnClickFavoriteTap()
    {
        if (this.onChange != null)
        {
            this.onChange(AuctionState.Favorite);
        }
    }

    // 이름 입력
    public void OnInputName(UIInput input)
    {
        this.searchName = input.value;
    }

    // 유효한 이름 인지 확인
    private bool IsVaildName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            MessageUI.Active(933061, 2f, true, false, null, true);
            return false;
        }

        // Names shorter than two characters get the same message as an empty name.
        if (name.Length < 2)
        {
            MessageUI.Active(933061, 2f, true, false, null, true);
            return false;
        }

        // Only Latin letters, digits and the Hangul range are allowed; spaces and symbols give a
        // separate message.
        if (Regex.IsMatch(name, @"[^A-Za-z0-9ㄱ-힣]", RegexOptions.IgnoreCase))
        {
            MessageUI.Active(933062, 2f, true, false, null, true);
            return false;
        }

        return true;
    }

    // 이름 검색
    public void OnClickSearchName()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // With the macro check on, the action runs only after the check box passes it.
        if (MacroBlocker.IsMacro())
        {
            MacroCheckBoxUI.Open(OnPassMacroNameSearch, false);
        }
        else
        {
            OnPassMacroNameSearch();
        }
    }

    private void OnPassMacroNameSearch()
    {
        if (this.IsVaildName(this.searchName))
        {
            // 검색 버튼을 비활성화하고 검색 초기화 버튼 활성화
            this.SetActiveSearchButton(false);

            if (this.onClickSearchName != null)
            {
                this.onClickSearchName(this.searchName);
            }
        }
    }

    // 상세 검색
    public void OnClickDetailSearch()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (MacroBlocker.IsMacro())
        {
            MacroCheckBoxUI.Open(OnPassMacroDetailSearch, false);
        }
        else
        {
            OnPassMacroDetailSearch();
        }
    }

    private void OnPassMacroDetailSearch()
    {
        // 검색 UI
        AuctionDetailSearchBoxUI.Open(this.SearchDetail);
    }
   
    // 상세 검색
    private void SearchDetail(Auction.SearchInfo info)
    {
        // 검색 버튼을 비활성화하고 검색 초기화 버튼 활성화
        this.SetActiveSearchButton(false);

        if (this.onClickSearchDetail != null)
        {
            this.onClickSearchDetail(info);
        }
    }

    // 검색 초기화
    public void OnClickSearchClear()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        // 검색 버튼을 활성화하고 검색 초기화 버튼 비활성화
        this.SetActiveSearchButton(true);

        if (this.onClickSearchClear != null)
        {
            this.onClickSearchClear();
        }
    }

    // 검색 버튼 활성화 설정
    public void SetActiveSearchButton(bool isActive)
    {
        UIUtil.SetActive(this.button_SearchName, isActive);
        UIUtil.SetActive(this.button_SearchClear, !isActive);
    }

    // 검색어 초기화
    public void RefreshSearchName()
    {
        UIInput input = GameObjectUtil.FindChildComponentByName<UIInput>(transform, "Input_Name");
        // Clears both the input field and the cached text so they stay in sync.
        input.value = string.Empty;

        this.searchName = string.Empty;
    }

    // 검색어 설정
    public void SetSearchName(string name)
    {
        UIInput input = GameObjectUtil.FindChildComponentByName<UIInput>(transform, "Input_Name");
        input.value = name;
    }

    // 보유라인 보기
    public void OnClickLineupView()
    {
    }

    // 영입 기록 보기
    public void OnClickRecruitRecord()
    {
        if (this.onClickRecruitRecord != null)
        {
            this.onClickRecruitRecord();
        }
    }

    // 선수 영입 들어가기 전
    private void OnClickRecruit(Auction.DefaultInfo info)
    {
        // Copied into a field because the macro check may run the recruit later, after info has
        // changed.
        this.recruitInfo.Clear();
        this.recruitInfo.Copy(info);

        // 매크로 방지
        if (MacroBlocker.IsMacro())
        {
            MacroCheckBoxUI.Open(this.OnPassMacro, false);
        }
        else
        {
            OnPassMacro();
        }
    }

    private void OnPassMacro()
    {
        // 선수 영입
        if (this.onClickRecruit != null)
        {
            this.onClickRecruit(this.recruitInfo);
        }
    }

    // 선수상세
    private void OnClickRecruitDetail(int playerID, int enchant)
    {
        // Remove first so only one Auction_Favorite refresh is registered, tied to the latest
        // player.
        RefreshUI.Remove("Auction_Favorite");
        RefreshUI.Register("Auction_Favorite", RefreshType.Auction_Favorite, this.RefreshFavorite, playerID);

        if (this.onClickRecruitDetail!=null)
        {
            this.onClickRecruitDetail(playerID, enchant);
        }
    }

    // 즐겨찾기 업데이트
    private void RefreshFavorite(int playerID)
    {
        this.uiPlayerInfo.SetFavoriteButton(Auction.App.Utility.IsFavorite(playerID));
    }
}
