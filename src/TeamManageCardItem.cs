/*
 * One player card slot in the team management lists. Apply and Adjust build a CardUI from the
 * prefab and label the slot with its number and position. Apply clears blinding, while Adjust
 * recomputes it from the current selection. Blinding enables the box collider and a dark
 * background, and it marks cards that cannot pair with the selected player. SetSelected highlights
 * the card when it is the destination or source, and shows the player change and position change
 * buttons. The card's click and press events, and both buttons, are forwarded to this item's
 * callbacks.
 */
using UnityEngine;


//  팀 관리 - 선택 받을 목록
//  선수 카드
public class TeamManageCardItem : UIBase
{
    [SerializeField]
    private UILabel             label_LineupPosition;
    [SerializeField]
    private UILabel             label_SlotNo;
    [SerializeField]
    private UISprite            label_SlotNoBG;
    [SerializeField]
    private UIButton            button_PlayerChange;
    [SerializeField]
    private UIButton            button_PositionChange;
    [SerializeField]
    private GameObject          goCardRoot;
    [SerializeField]
    private GameObject          prefab_Card;
    [SerializeField]
    private UIWidget            uiWidget;
    [SerializeField]
    private BoxCollider         boxCollider;
    [SerializeField]
    private UISprite            sprite_BlindBG;


    /// <summary>
    /// Chooses between the lineup rules and the inventory rules in SetBlinded.
    /// </summary>
    [SerializeField]
    private TeamManage.Roster.SelectCardType    selType;
    /// <summary>
    /// Created by Apply or Adjust. SetSelected and the position button checks use it without a null
    /// check, so one of those calls must run first.
    /// </summary>
    private CardUI  uiCard;


    public dgOnUIEventArg1  onClickCard;
    public dgOnUIEventArg1  onPressCard;
    public dgOnUIEvent      onPlayerChangeEvent;
    public dgOnUIEvent      onPositionChangeEvent;



    public PlayerBase   playerBase
    {
        get { return  null != uiCard ? uiCard.playerBase : null; }
    }
    public int          uniqueID
    {
        get { return  null != uiCard ? uiCard.uniqueID : 0; }
    }
    public bool         isBlind
    {
        // The collider is enabled exactly when the card is blinded, so reading it back tells
        // whether the card is blinded.
        get { return null != boxCollider && boxCollider.enabled; }
    }


    public void     Apply(TeamManage.SetInfo setInfo, PlayerBase player)
    {
        if (null == player)
            return;

        // The card is fetched from the prefab again on every Apply, and its click and press events
        // are routed to this item's handlers.
        uiCard  = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card, false);
        uiCard.Apply(player);
        uiCard.onClickUID   = OnClickCard;
        uiCard.onPressEvent = OnPressCard;

        SetLineupInfo(setInfo, player);
        SetNameDeco(player);
        // Apply always starts unblinded with both buttons hidden. Only Adjust computes blinding.
        SetBlinded(false);

        UIUtil.SetActive(button_PlayerChange, false);
        UIUtil.SetActive(button_PositionChange, false);

        SetStaticUI();
    }
    public void     Adjust(TeamManage.SetInfo setInfo, PlayerBase player)
    {
        if (null == player)
            return;

        // Unlike Apply, Adjust does not rewire the card's click callbacks. It then recomputes
        // blinding against the current selection.
        uiCard  = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card, false);
        uiCard.Adjust(player);

        SetLineupInfo(setInfo, player);
        SetNameDeco(player);
        SetBlinded(setInfo, player);
    }
    private void    SetBlinded(TeamManage.SetInfo setInfo, PlayerBase player)
    {
        bool        bBlind  = false;

        // The selected destination and source cards themselves are never blinded.
        if (setInfo.srcUID == player.uniqueID || setInfo.destUID == player.uniqueID || null == player)
        {
            SetBlinded(bBlind);
            return;
        }



        PlayerBase  playerOpposite  = null;
        // The destination side is checked first. When isDestBlind is set, the source branch is not
        // considered at all.
        if (  setInfo.isDestBlind == true)
        {
            playerOpposite  = Singleton<CardManager>.Inst.FindCard(setInfo.destUID);
            if (null != playerOpposite)
            {
                if (setInfo.isPitcherType == true)
                {
                    // For a pitcher selection, a card is blinded when its stat at the selected
                    // pitcher's position is 0 or less.
                    if (0 >= player.GetPositionStat(playerOpposite.pitcherPosition))
                        bBlind  = true;
                }
                else
                {
                    // Batter selection: lineup cards and inventory cards follow different rules.
                    switch (selType)
                    {
                    case TeamManage.Roster.SelectCardType.Lineup:
                        if (playerOpposite.isPitcher == true)
                        {   // 투수 선택중
                            // While a pitcher is selected, lineup cards whose batter position is
                            // Max are blinded.
                            if (PlayerPosition.Max == player.batterPosition)
                                bBlind  = true;
                        }
                        else
                        {   // 타자 선택중
                            // The selected batter has position Max. A card at a real position is
                            // blinded when the selected player has no stat at that position.
                            if (PlayerPosition.Max == playerOpposite.batterPosition)
                            {   // 대상자 라인업에 없을 때
                                if (PlayerPosition.Max != player.batterPosition)
                                {   // 화수비 가능한 대상도 아닐 때 블라인드
                                    // For example, if this card plays SS and the selected player's
                                    // SS stat is 0, the card is blinded. None positions stay
                                    // visible.
                                    if ( 0 >= playerOpposite.GetPositionStat(player.batterPosition) )
                                    {
                                        if (PlayerPosition.None != player.batterPosition && PlayerPosition.Max != player.batterPosition)
                                            bBlind  = true;
                                    }   // 대타투입은 표시해야 한다.
                                }
                            }
                            else
                            {   // 대상자 라인업에 있을 때
                                // The selected batter has a real position. Only cards at position
                                // Max are tested, against the selected player's position.
                                if (PlayerPosition.Max == player.batterPosition)
                                {   // 화수비만 아니면 다 보인다.
                                    // If the selected player's position is None or Max, every card
                                    // stays visible.
                                    if (PlayerPosition.None != playerOpposite.batterPosition && PlayerPosition.Max != playerOpposite.batterPosition)
                                    {   // 선택한 대상이 OUT포지션이면 보인다.
                                        if ( 0 >= player.GetPositionStat(playerOpposite.batterPosition) )
                                            bBlind  = true;
                                    }
                                }
                            }
                        }
                        break;

                    case TeamManage.Roster.SelectCardType.Inven:
                        // Any selected pitcher blinds every inventory card.
                        if (true == playerOpposite.isPitcher)
                        {   // 투수는 다 블라인드
                            bBlind  = true;
                        }
                        else
                        {
                            // Inventory cards are blinded when they cannot play the selected
                            // batter's real position. A selected player at None or Max blinds
                            // nothing.
                            if (PlayerPosition.None != playerOpposite.batterPosition && PlayerPosition.Max != playerOpposite.batterPosition)
                            {
                                if (0 >= player.GetPositionStat(playerOpposite.batterPosition) && PlayerPosition.Max != playerOpposite.batterPosition)
                                    bBlind  = true;
                            }
                        }
                        break;
                    }
                }
            }
        }
        else if (setInfo.isSrcBlind == true)
        {
            playerOpposite  = Singleton<CardManager>.Inst.FindCard(setInfo.srcUID);
            if (null != playerOpposite)
            {
                switch (selType)
                {
                case TeamManage.Roster.SelectCardType.Lineup:
                    // Source selection with a batter: cards at a real position are blinded if the
                    // selected source player has no stat at that position.
                    if (setInfo.isPitcherType == false)
                    {   // 타자를 선택한 경우
                        if (PlayerPosition.Max != player.batterPosition && PlayerPosition.None != player.batterPosition)
                        {
                            if (0 >= playerOpposite.GetPositionStat(player.batterPosition))
                                bBlind  = true;
                        }
                    }
                    else
                    {   // 투수를 선택한 경우
                        // Source selection with a pitcher: cards are blinded if the source player
                        // has no stat at their pitcher position.
                        if (0 >= playerOpposite.GetPositionStat(player.pitcherPosition))
                            bBlind  = true;
                    }
                    break;

                case TeamManage.Roster.SelectCardType.Inven:
                    // Inventory cards are never blinded by a source selection.
                    break;
                }
            }
        }
        SetBlinded(bBlind);
    }
    private void    SetBlinded(bool bBlind)
    {
        // The collider and the background always follow the same flag.
        if (null != boxCollider)
            boxCollider.enabled = bBlind;
        UIUtil.SetActive(sprite_BlindBG, bBlind);
    }
    public void     SetSelected(TeamManage.SetInfo setInfo)
    {
        // Clears the highlight and hides both buttons first, so a card that matches neither ID
        // ends up unselected.
        uiCard.SetSelected(false, Card.SelectType.Dest);

        UIUtil.SetActive(button_PlayerChange, false);
        UIUtil.SetActive(button_PositionChange, false);

        // Cards without a player, with ID 0, get no highlight.
        if (0 >= uniqueID)
            return;

        // The destination and source checks both run. A card matching both IDs ends with the
        // source highlight and the source's button state.
        if (setInfo.destUID == uniqueID)
        {
            uiCard.SetSelected(true, Card.SelectType.Dest);

            UIUtil.SetActive(button_PlayerChange, setInfo.isDestChange);
            // The position change button needs the change flag and IsPositionButtonActive. Whether
            // it can be pressed is decided separately by IsPositionButtonEnable.
            UIUtil.SetActive(button_PositionChange, true == setInfo.isDestChange && true == IsPositionButtonActive(setInfo));
            UIUtil.SetButtonEnable(button_PositionChange, IsPositionButtonEnable(setInfo));
        }
        if (setInfo.srcUID == uniqueID)
        {
            uiCard.SetSelected(true, Card.SelectType.Src);

            UIUtil.SetActive(button_PlayerChange, setInfo.isSrcChange);
            UIUtil.SetActive(button_PositionChange, true == setInfo.isSrcChange && true == IsPositionButtonActive(setInfo));
            UIUtil.SetButtonEnable(button_PositionChange, IsPositionButtonEnable(setInfo));
        }
    }

    public void     OnClickPlayerChange()
    {
        if (null != onPlayerChangeEvent)
            onPlayerChangeEvent();
    }
    public void     OnClickPositionChange()
    {
        if (null != onPositionChangeEvent)
            onPositionChangeEvent();
    }


    private void        SetStaticUI()
    {
        UIUtil.SetButton(button_PlayerChange, true, 925207);    // 선수 교체
        UIUtil.SetButton(button_PositionChange, true, 925208);  // 포지션 변경
    }
    private bool        IsPositionButtonActive(TeamManage.SetInfo setInfo)
    {
        // Only for batter lineups picked from the lineup, and only for batting slots with index
        // below 9. Index 8 returns true, while index 9 and above return false.
        if ( setInfo.lineupType == TeamManage.Roster.LineupType.Batter &&
             setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup &&
             9 > uiCard.playerBase.batterIndex )
            return true;
        return false;
    }
    private bool        IsPositionButtonEnable(TeamManage.SetInfo setInfo)
    {
        // #.1 - src, dest
        if (null != setInfo.destPlayer)
        {
            // The destination card cannot be swapped with itself.
            if (uiCard.uniqueID == setInfo.destUID)
                return false;

            // In batter lineup mode, the two players must be able to take each other's positions.
            if ( setInfo.lineupType == TeamManage.Roster.LineupType.Batter &&
                 setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup )
            {
                if (!IsSatisfyPosition(uiCard.playerBase, setInfo.destPlayer)) return false;
                if (!IsSatisfyPosition(setInfo.destPlayer, uiCard.playerBase)) return false;
            }
        }

        // #.2 - src, src
        if (null != setInfo.srcPlayer)
        {
            // A pitcher source always disables the button.
            if ( true == setInfo.srcPlayer.isPitcher )
                return false;

            if ( setInfo.lineupType == TeamManage.Roster.LineupType.Batter &&
                 setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup )
            {
                if (!IsSatisfyPosition(uiCard.playerBase, setInfo.srcPlayer)) return false;
                if (!IsSatisfyPosition(setInfo.srcPlayer, uiCard.playerBase)) return false;
            }
        }

        return true;
    }
    private bool        IsSatisfyPosition(PlayerBase main, PlayerBase swap)
    {
        // Either player at Max rules out the swap.
        if (PlayerPosition.Max == main.batterPosition)
            return false;
        if (PlayerPosition.Max == swap.batterPosition)
            return false;

        // When both players have real positions, each needs a stat above 0 at the other's
        // position. For example, an SS and a 1B player need swap.GetPositionStat(SS) > 0 and
        // main.GetPositionStat(1B) > 0.
        if (PlayerPosition.None != main.batterPosition && PlayerPosition.None != swap.batterPosition)
            if ( 0 >= swap.GetPositionStat(main.batterPosition))
                return false;
        if (PlayerPosition.None != swap.batterPosition && PlayerPosition.None != main.batterPosition)
            if (0 >= main.GetPositionStat(swap.batterPosition))
                return false;
        // A player at None only needs a stat at the other's position. The other player is not
        // checked. Two None players pass.
        if ( PlayerPosition.None == main.batterPosition && PlayerPosition.None != swap.batterPosition)
            if (0 >= main.GetPositionStat(swap.batterPosition))
                return false;
        if (PlayerPosition.None == swap.batterPosition && PlayerPosition.None != main.batterPosition)
            if ( 0 >= swap.GetPositionStat(main.batterPosition))
                return false;
        return true;
    }

    private void        SetLineupInfo(TeamManage.SetInfo setInfo, PlayerBase player)
    {
        // Slot numbers are 1-based, so pitcherIndex 0 shows "1". A pitcher shown outside the
        // pitcher lineup uses its batting index instead.
        if (true == player.IsPitcher())
        {
            if (TeamManage.Roster.LineupType.Pitcher == setInfo.lineupType)
                UIUtil.SetLabel(label_SlotNo, string.Format("{0}", player.pitcherIndex + 1));
            else
                UIUtil.SetLabel(label_SlotNo, string.Format("{0}", player.batterIndex + 1));
            UIUtil.SetLabel(label_LineupPosition, TeamManage.Utility.GetLineupItemPitcherName(player.pitcherIndex));
        }
        else
        {
            UIUtil.SetLabel(label_SlotNo, string.Format("{0}", player.batterIndex + 1));
            UIUtil.SetLabel(label_LineupPosition, TeamManage.Utility.GetLineupItemBatterPositionName(player.batterPosition));
        }
    }
    private void        SetNameDeco(PlayerBase player)
    {
        if (true == player.IsPitcher())
        {
            // The slot number and its background appear only for pitcherIndex 0 to 4. In that case
            // the position label shifts to x 7, otherwise it is centred at x 0.
            if (5 > player.pitcherIndex)
            {
                UIUtil.SetActive(label_SlotNoBG, true);
                UIUtil.SetActive(label_SlotNo, true);
                if (null != label_LineupPosition)
                    label_LineupPosition.transform.localPosition    = new Vector3(7f, 1f, 0f);
            }
            else
            {
                UIUtil.SetActive(label_SlotNoBG, false);
                UIUtil.SetActive(label_SlotNo, false);
                if (null != label_LineupPosition)
                    label_LineupPosition.transform.localPosition    = new Vector3(0f, 1f, 0f);
            }
        }
        else
        {
            // For batters the cut is index 9. Index 8 shows slot "9", and index 9 or higher hides
            // the number.
            if (9 > player.batterIndex)
            {
                UIUtil.SetActive(label_SlotNoBG, true);
                UIUtil.SetActive(label_SlotNo, true);
                if (null != label_LineupPosition)
                    label_LineupPosition.transform.localPosition    = new Vector3(7f, 1f, 0f);
            }
            else
            {
                UIUtil.SetActive(label_SlotNoBG, false);
                UIUtil.SetActive(label_SlotNo, false);
                if (null != label_LineupPosition)
                    label_LineupPosition.transform.localPosition    = new Vector3(0f, 1f, 0f);
            }
        }
    }

    private void        OnClickCard(int uID)
    {
        if (null != onClickCard)
            onClickCard(uID);
    }
    private void        OnPressCard(int uID)
    {
        if (null != onPressCard)
            onPressCard(uID);
    }
}
