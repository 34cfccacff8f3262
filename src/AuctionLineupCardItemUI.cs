/*
 * Shows one lineup slot in the auction lineup list. For a given player it builds a CardUI from a
 * prefab, labels the slot number and position, and decides whether the slot-number badge is
 * visible. Apply must run before SetSelected, because SetSelected works on the card that Apply
 * created. Card click and press events are passed upward through onClickCard and onPressCard. The
 * playerBase, uniqueID and playerID properties read from that card and fall back to null or 0 when
 * there is none.
 */
using UnityEngine;
using System;

public class AuctionLineupCardItemUI : UIBase
{
    #region Member Variable(s)
    /// <summary>
    /// Raised with the ID the card reports on click; while null, clicks are dropped here.
    /// </summary>
    public dgOnUIEventArg1      onClickCard = null;
    public dgOnUIEventArg1      onPressCard = null;

    [SerializeField] private UILabel        label_LineupPosition    = null;
    [SerializeField] private UILabel        label_SlotNo            = null;         //<- 1(타순)
    [SerializeField] private UISprite       label_SlotNoBG          = null;         // BG
    [SerializeField] private GameObject     goCardRoot              = null;
    [SerializeField] private GameObject     prefab_Card             = null;

    /// <summary>
    /// Created by Apply only for a non-null player; until then the properties return null and 0.
    /// </summary>
    private CardUI      uiCard = null;
    #endregion

    #region Property
    public PlayerBase playerBase { get { return (null != uiCard ? uiCard.playerBase : null); } }
    public int uniqueID { get { return (null != uiCard ? uiCard.uniqueID : 0); } }
    public int playerID { get { return (null != uiCard ? uiCard.playerID : 0); } }
    #endregion

    #region Method(s) - Initialize
    /// <summary>
    /// The card is built only for a non-null player; the slot labels and badge layout are then set
    /// from the same player.
    /// </summary>
    public void Apply(LineupBoxSetInfo setInfo, PlayerBase player)
    {
        if ( null != player )
        {
            uiCard = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card, false);
            uiCard.Apply(player);
            uiCard.onClick = this.OnClickCard;
            uiCard.onPressEvent = this.OnPressCard;
        }
        
        SetLineupInfo(setInfo, player);
        SetNameDeco(player);
    }

    private void SetLineupInfo(LineupBoxSetInfo setInfo, PlayerBase player)
    {
        // Pitchers show a 1-based number: pitcherIndex+1 in the pitcher lineup, batterIndex+1
        // otherwise, so pitcherIndex 0 shows "1". The position label always comes from
        // pitcherIndex.
        if (true == player.IsPitcher() )
        {   // 투수일때
            if (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher )
                UIUtil.SetLabel(label_SlotNo, (player.pitcherIndex + 1).ToString());
            else UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString());

            UIUtil.SetLabel(label_LineupPosition, GetLineupItemPitcherName(player.pitcherIndex));
        }
        else
        {   // 타자일때
            // Batters show their 1-based batting order, for example batterIndex 2 shows "3", and
            // the English name of batterPosition.
            UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString());
            UIUtil.SetLabel(label_LineupPosition, Manage.Utility.GetPositionNameENG(player.batterPosition));
        }
    }
    
    private void SetNameDeco(PlayerBase player)
    {
        if (player.IsPitcher())
        {   // 투수일때
            // Pitcher indexes 0–4 keep the badge and shift the position label to x=7; index 5 and
            // above hide the badge and move the label back to x=0.
            if (5 > player.pitcherIndex) // 선발
            {
                UIUtil.SetActive(label_SlotNoBG, true);
                UIUtil.SetActive(label_SlotNo, true);

                if (null != label_LineupPosition)
                    label_LineupPosition.transform.localPosition = new Vector3(7, 1);
            }
            else
            {
                UIUtil.SetActive(label_SlotNoBG, false);
                UIUtil.SetActive(label_SlotNo, false);
                
                if (null != label_LineupPosition)
                    label_LineupPosition.transform.localPosition = new Vector3(0, 1);
            }
        }
        else
        {   // 타자일때
            // Batter indexes 0–8 (nine slots) keep the badge; index 9 or higher hides it and
            // recentres the label at x=0.
            if (9 > player.batterIndex)
            {
                UIUtil.SetActive(label_SlotNoBG, true);
                UIUtil.SetActive(label_SlotNo, true);

                if (null != label_LineupPosition)
                    label_LineupPosition.transform.localPosition = new Vector3(7, 1);
            }
            else
            {
                UIUtil.SetActive(label_SlotNoBG, false);
                UIUtil.SetActive(label_SlotNo, false);
                
                if (null != label_LineupPosition)
                    label_LineupPosition.transform.localPosition = new Vector3(0, 1);
            }
        }
           
    }

    /// <summary>
    /// Indexes 0–4 share one localized string and 5–10 each have their own; any other index,
    /// negatives included, gives "--".
    /// </summary>
    private string GetLineupItemPitcherName(int slotIndex)
    {
        switch (slotIndex)
        {
            case 0: case 1: case 2: case 3: case 4: return Manage.Utility.GetString(900026);   // 선발투수
            case 5: return Manage.Utility.GetString(900034);    // 셋업맨
            case 6: return Manage.Utility.GetString(900035);   // 왼손 대타자
            case 7: return Manage.Utility.GetString(900036);  // 중간계투1
            case 8: return Manage.Utility.GetString(900037);  // 중간계투2
            case 9: return Manage.Utility.GetString(900038);    // 마무리
            case 10: return Manage.Utility.GetString(900028);     // 구원투수
        }

        return "--";
    }
    #endregion

    #region Method(s) - UI Events
    /// <summary>
    /// The Dest highlight is cleared first so a deselected player loses it. It is set again only
    /// when playerID is positive and listed in setInfo.selPlayers.
    /// </summary>
    public void SetSelected(LineupBoxSetInfo setInfo)
    {
        // 카드들은 Card.SelectType.Dest타입을 쓰자.
        uiCard.SetSelected(false, Card.SelectType.Dest);

        if (0 >= playerID)
        {
            return;
        }

        uiCard.SetSelected(setInfo.selPlayers.Contains(playerID), Card.SelectType.Dest);
    }

    /// <summary>
    /// Passes the ID from the card on unchanged.
    /// </summary>
    private void OnClickCard(int _playerID)
    {
        if(null != onClickCard)
            onClickCard(_playerID);
    }

    private void OnPressCard(int uID)
    {
        if (null != onPressCard)
            onPressCard(uID);
    }
    #endregion
}
