/*
 * One row of a player record list. Apply casts the record to PitcherRecord or BatterRecord
 * according to isPitcher, names the GameObject after the row, and fills the player block, team
 * name and record block. A record of the wrong type, or a pitcher row without uiRecord, skips all
 * of that, and only the background is set.
 */
using UnityEngine;
using Unit;
using Manage;
using TeamManage;

public class PlayerRecordListItemUI : UIBase
{

    //  인덱스 표시 
    [SerializeField]
    protected UILabel label_Idx;
    
    //  선수 정보 
    [SerializeField]
    protected PlayerBaseUI uiPlayer;

    //  기본 기록 , 포지션/타율/승/방어율
    [SerializeField]
    protected PlayerRecordUI uiRecord;

    [SerializeField]
    protected UISprite sprite_RecordBG;

    public void Apply(int index, IRecord record, bool isPitcher, bool isMyTeamMark = false)
    {
        if (isPitcher)
        {
            var prosRecord = record as PitcherRecord;

            if (null != prosRecord && null != uiRecord)
            {
                // Pitcher rows are named from the index padded to three digits, so index 7 gives
                // "P[000.007]". Batter rows use lineup and order, so lineup 2 and order 5 give
                // "B[002.05]".
                name = string.Format("P[000.{0}]", index.ToString("000"));
                // order is passed as 1, so SetPlayerInfo prints the row number instead of "-".
                SetPlayerInfo(prosRecord.playerUID, index, 1, prosRecord.position, prosRecord.enchant);
                SetTeamInfo(prosRecord.teamID);

                if (null != uiRecord)
                {
                    uiRecord.Apply(prosRecord);    // 기본기록
                }
            }
        }
        else
        {
            var battRecord = record as BatterRecord;

            if (null != battRecord)
            {
                name = string.Format("B[{0}.{1}]", battRecord.lineup.ToString("000"), battRecord.order.ToString("00"));
                SetPlayerInfo(battRecord.playerUID, index, 1, battRecord.position, battRecord.enchant);
                SetTeamInfo(battRecord.teamID);

                if (null != uiRecord)
                {
                    uiRecord.Apply(battRecord);    // 기본기록
                }
            }
        }

        SetBG(index, isMyTeamMark);
    }
    
    public void SetRecordType(int index, UnitEnum.PlayerRecord recType)
    {
        uiRecord.SetType(index, recType);
    }

    /// <summary>
    /// Builds a fresh card from the player id and enchant to read its name, year and enchant
    /// display; the position shown comes from the record, not the card.
    /// </summary>
    protected void SetPlayerInfo(int pID, int no, int order, int position, int enchant)
    {
        UIUtil.SetLabel(label_Idx, 1 >= order ? no.ToString() : "-");

        var playerBase = PlayerFactory.BuildNewCard(pID, enchant, 0);   // 1. 선수 정보

        if (null != playerBase && null != uiPlayer)
        {
            uiPlayer.SetPlayerName(playerBase.name);
            uiPlayer.SetPlayerYear(playerBase, UnitEnum.Size.Large);
            uiPlayer.SetPlayerPosition((PlayerPosition)position, false);
            uiPlayer.SetPlayerEnchant(playerBase, UnitEnum.Size.Large);
        }
    }

    protected void SetTeamInfo(int tID)
    {
        if (null != uiPlayer)
        {
            uiPlayer.SetTeamNameFromTeamID(tID, UnitEnum.Language.English, UnitEnum.Length.Short);
        }
    }

    /// <summary>
    /// A row marked as the user's team gets its own sprite. Other rows alternate by parity: even
    /// slots use "SLT_002" and odd slots use "SLT_001".
    /// </summary>
    protected void SetBG(int slotNo, bool isUserTeamMark)
    {
        if (isUserTeamMark)
        {
            UIUtil.SetSprite(sprite_RecordBG, "SLT_003");
        }
        else
        {
            UIUtil.SetSprite(sprite_RecordBG, (0 == (slotNo % 2)) ?
              "SLT_002" : "SLT_001");
        }
    }
}
