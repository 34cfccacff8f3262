/*
 * One row in a list of players who achieved a season mission. Apply fills the player widget with
 * name, year, main position and enchant, and remembers the player so a click can open that
 * player's detail box.
 */
using UnityEngine;

public class SeasonMissionAchievePlayerListItem : UIBase
{
    [SerializeField]
    Unit.PlayerBaseUI uiPlayer;

    PlayerBase currPlayer;

    /// <summary>
    /// 미션 달성 선수 정보 적용
    /// </summary>
    public void Apply(PlayerBase player)
    {
        // A null player is ignored, and the row and currPlayer stay as they were.
        if (player == null) return;

        currPlayer = player;

        SetPlayerInfo(player);
    }

    /// <summary>
    /// 선수 정보 설정
    /// </summary>
    private void SetPlayerInfo(PlayerBase player)
    {
        if (player != null && null != uiPlayer)
        {
            uiPlayer.SetPlayerName(player.name);
            uiPlayer.SetPlayerYear(player, UnitEnum.Size.Large, true);
            uiPlayer.SetPlayerPosition(player.mainPosition, true);
            uiPlayer.SetPlayerEnchant(player, UnitEnum.Size.Large);
        }
    }

    public void OnClickPlayerInfo()
    {
        // Uses the player from the last non-null Apply, passing its unique ID and its enchant
        // level narrowed to a byte.
        PlayerDetailBoxUI.Open(currPlayer.uniqueID, true, (byte)currPlayer.playerEnchant, PlayerDetailBoxUI.Type.Defalut, 63);
    }
}
