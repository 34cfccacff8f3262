/*
 * Shows a player introduction card that follows the player's in-world name card. Apply sets the
 * player and base info. Refresh repositions the item on every call and rebuilds the stat only when
 * the catch-ball flag changes, and RefreshStat chooses which stat to display. Apply must run
 * before Refresh, because Refresh reads the stored player's name card transform.
 */
using UnityEngine;
using Match;
using Unit;

// 네임카드 이미지대신 쓸 선수 소개 아이템
public class GameNameCardItem : UIBase
{
    [SerializeField] PlayerBaseUI unit_Base;
    [SerializeField] PlayerStatUI unit_Stat;

    GameManager gameMgr { get { return Instance.gameMgr; } }


    public Player player { get; private set; }
    public bool isCatchBall { get; private set; }

    public void Apply(Player player, bool isCatchBall = false)
    {
        this.player = player;
        this.isCatchBall = isCatchBall;
        if (unit_Base != null)
        {
            unit_Base.Apply(player.playerBase);
        }
        RefreshStat();
    }

    public void Refresh(bool isCatchBall = false)
    {
        transform.position = GameUtil.WorldToNGUIWorld(player.playerNameCard.transform.position);
        if (isCatchBall != this.isCatchBall)
        {
            this.isCatchBall = isCatchBall;
            RefreshStat();
        }
    }

    void RefreshStat()
    {
        if (player == null || unit_Stat == null)
        {
            Debug.LogErrorFormat("[ GAMEUI :: NAMECARD ] player({0}) or unit_Stat({1}) is NULL", player == null, unit_Stat == null);
            return;
        }
        if (player.isDefender)
        {
            // Defenders show B_Throw during catch-ball and B_RContact otherwise, and all other
            // players show B_Speed.
            unit_Stat.SetType(0, isCatchBall ? UnitEnum.PlayerStat.B_Throw : UnitEnum.PlayerStat.B_RContact);
        }
        else
        {
            unit_Stat.SetType(0, UnitEnum.PlayerStat.B_Speed);
        }
        // Tutorial games fill the stat from playerBase rather than from the match player.
        if (gameMgr.isTutorial)
            unit_Stat.Apply(player.playerBase);
        else
            unit_Stat.Apply(player);
    }
}
