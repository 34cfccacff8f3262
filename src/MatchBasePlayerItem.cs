using System;
using UnityEngine;
using Unit;

/// <summary>
/// A selectable player row. A click reports the position that Apply last stored.
/// </summary>
public class MatchBasePlayerItem : UIBase
{
    [SerializeField]
    PlayerBaseUI unit_PlayerBase;

    [SerializeField]
    PlayerStatUI unit_PlayerStat;

    /// <summary>
    /// 아이템 선택에 관한 토글 객체
    /// </summary>
    public UIToggle toggle_Object;



    /// <summary>
    /// 아이템이 선텍 될 때 마다 발생되는 이벤트
    /// 인자로 아이템이 나타내는 포지션 데이터를 보낸다.
    /// 출력: E_PLAYER_POSITION
    /// </summary>
    public Action<E_PLAYER_POSITION> onClickItem;



    /// <summary>
    /// 아이템의 포지션 값
    /// </summary>
    E_PLAYER_POSITION   position;



    /// <summary>
    /// 토글되어 있는 지의 여부
    /// </summary>
    public bool isToggle
    {
        get
        {
            return toggle_Object != null && toggle_Object.value;
        }
    }

    /// <summary>
    /// Clear this instance.
    /// </summary>
    public override void Clear()
    {
        // Here the base class is cleared first and the fields after, the reverse of the order in
        // GameSwingTimingUI.
        base.Clear();

        unit_PlayerBase = null;
        unit_PlayerStat = null;
        toggle_Object = null;

        onClickItem = null;
    }
    
    /// <summary>
    /// 데이터를 적용 시킨다.
    /// </summary>
    public void Apply(Match.Player player)
    {
        if(player == null)
        {
            SetActive(false);
            return;
        }

        SetActive(true);

        // 선수 정보
        if(unit_PlayerBase != null)
        {
            unit_PlayerBase.SetPlayerName(player.playerBase.name);
            unit_PlayerBase.SetPlayerYear(player.playerBase, UnitEnum.Size.Large, false);
            unit_PlayerBase.SetPlayerPicture(UnitEnum.Size.Small, player.playerID);
        }

        // 선수 상세 정보
        if(unit_PlayerStat != null)
        {
            // Tutorial games show stats from the base player data rather than from the match
            // player.
            if(Match.Instance.gameMgr.isTutorial)
            {
                unit_PlayerStat.Apply(player.playerBase);
            }
            else
            {
                unit_PlayerStat.Apply(player);
            }
        }

        if(toggle_Object != null)
        {
            // The toggle is reset on every Apply, so a reused row never stays selected.
            toggle_Object.Set(false);
        }

        // The position is stored last, and a null player leaves the old position in place.
        position = player.playerRole;
    }

    /// <summary>
    /// 해당 아이템이 클릭 되었을 때 호출 된다.
    /// </summary>
    public void OnClickItem()
    {
        if(onClickItem != null)
            onClickItem(position);
    }
}
