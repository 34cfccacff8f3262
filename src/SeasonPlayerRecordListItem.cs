/*
 * Fills one row of a player stats list from a pitcher or batter record. It names the GameObject,
 * sets the index label and player card fields, chooses which statistic each record column shows,
 * tints the row for the user's team and colors a rank sprite by slot. The first Apply takes
 * numbering from the record and sets the column types itself. The second takes the number from the
 * caller, adds team name and symbol, and leaves the column types to SetRecordType or to their
 * earlier state. If the record does not match isPitcher, the row is left as it was.
 */
using UnityEngine;
using Unit;
using UnitEnum;

public class SeasonPlayerRecordListItem : UIBase
{
    [SerializeField]
    private UILabel label_Idx;
    [SerializeField]
    private UISprite sprite_RecordBG;
    [SerializeField]
    private UISprite sprite_Rank;
    
    [SerializeField]
    private PlayerBaseUI uiPlayer;
    [SerializeField]
    private PlayerRecordUI uiRecord;
    [SerializeField]
    private UILabel[] label_Record;

    public void Apply(IRecord record, bool isPitcher, int slotNo, bool isUserTeamMark = false)
    {
        if ( isPitcher == true )
        {
            PitcherRecord pRecord = record as PitcherRecord;
            if ( pRecord == null )
                return;

            // Example: order 7 gives the name "P[000.007]".
            this.name = string.Format("P[000.{0}]", pRecord.order.ToString("000"));
            // Passing 1 as order makes SetPlayerInfo show the number, but SetPitcherTitle then
            // overwrites the same label.
            SetPlayerInfo(pRecord.playerUID, pRecord.order, 1, pRecord.position, pRecord.enchant);
            SetPitcherData();
            // This runs after SetPlayerInfo, so a pitcher row shows the result title in label_Idx
            // instead of its order number.
            SetPitcherTitle(pRecord);

            SetBG(slotNo, isUserTeamMark);
            
            if (null != uiRecord)
                uiRecord.Apply(pRecord);       
        }
        else
        {
            BatterRecord bRecord = record as BatterRecord;
            if ( bRecord == null )
                return;

            // Example: lineup 2 and order 3 give "B[002.03]".
            this.name = string.Format("B[{0}.{1}]", bRecord.lineup.ToString("000"),bRecord.order.ToString("00"));      
            // The shown number is lineup + 1. When order is above 1 the label shows "-": lineup 0
            // with order 1 shows "1", with order 2 it shows "-".
            SetPlayerInfo(bRecord.playerUID, bRecord.lineup+1, bRecord.order, bRecord.position, bRecord.enchant);
            SetBatterData();

            SetBG(slotNo, isUserTeamMark);

            if (null != uiRecord)
                uiRecord.Apply(bRecord);       
        }

    }

    public void Apply(int index, IRecord record, bool isPitcher, bool isMyTeamMark = false)
    {
        if ( isPitcher == true )
        {
            PitcherRecord pRecord = record as PitcherRecord;
            if ( pRecord == null )
                return;

            // In the pitcher branch a null uiRecord skips the name, player info and team info as
            // well, while the batter branch still sets them.
            if (null != uiRecord)
            {
                this.name = string.Format("P[000.{0}]", index.ToString("000"));
                SetPlayerInfo(pRecord.playerUID, index, 1, pRecord.position, pRecord.enchant);
                SetTeamInfo( pRecord.teamID );

                uiRecord.Apply(pRecord);   
            }    
        }
        else
        {
            BatterRecord bRecord = record as BatterRecord;
            if ( bRecord == null )
                return;

            this.name = string.Format("B[{0}.{1}]", bRecord.lineup.ToString("000"),bRecord.order.ToString("00"));      
            SetPlayerInfo(bRecord.playerUID, index, 1, bRecord.position, bRecord.enchant);
            SetTeamInfo( bRecord.teamID );

            if (null != uiRecord)
                uiRecord.Apply(bRecord);       
        }

        // Reached for both kinds only after a successful cast, and the caller's index doubles as
        // the slot for the rank color.
        SetBG(index, isMyTeamMark);
    }    

    public void SetRecordType(int index, PlayerRecord recType)
    {
        // uiRecord is used without a null check here, unlike in the Apply overloads.
        uiRecord.SetType(index, recType);
    }

    private void SetPlayerInfo(int pID, int no, int order, int position, int enchant)
    {    
        UIUtil.SetLabel(label_Idx, (order <= 1) ? no.ToString() : "-");

        // A new card is built from the ID and enchant only to read its name, year and enchant
        // display.
        PlayerBase player = PlayerFactory.BuildNewCard(pID, enchant, 0);
        if ( player != null &&  null != uiPlayer )
        {
            uiPlayer.SetPlayerName(player.name);
            uiPlayer.SetPlayerYear(player, Size.Large);
            uiPlayer.SetPlayerPosition((PlayerPosition)position);
            uiPlayer.SetPlayerEnchant(player, Size.Large);
        }
    }  

    private void SetTeamInfo(int tID)
    {
        if (uiPlayer != null)
        {
            uiPlayer.SetTeamNameFromTeamID(tID, Language.English, Length.Short);
            uiPlayer.SetTeamSymbolFromTeamID(tID, TeamSymbol.Symbol_32);
        }
    }

    private void SetPitcherTitle(PitcherRecord record)
    {
        // Checks run in sequence and a later match wins, so priority is Save, then Hold, then
        // Lose, then Win; a record with both a win and a save shows the save title.
        int titleIdx = 900191; // Blank
        if (0 < record.GetRecord(PitcherRecord.Type.Win))
            titleIdx = 900192; // Win
        if (0 < record.GetRecord(PitcherRecord.Type.Lose))
            titleIdx = 900193; // Lose
        if (0 < record.GetRecord(PitcherRecord.Type.Hold))
            titleIdx = 900194; // Hold
        if (0 < record.GetRecord(PitcherRecord.Type.Save))
            titleIdx = 900195; // Save

        UIUtil.SetLabel(label_Idx, titleIdx);
    }

    private void SetPitcherData()
    {
        // Fixes the ten pitcher columns, slots 0 to 9, whose values uiRecord.Apply then fills.
        uiRecord.SetType(0, PlayerRecord.P_ERA);
        uiRecord.SetType(1, PlayerRecord.P_Inning);
        uiRecord.SetType(2, PlayerRecord.P_PRuns);
        uiRecord.SetType(3, PlayerRecord.P_PHit);
        uiRecord.SetType(4, PlayerRecord.P_PHomerun);
        uiRecord.SetType(5, PlayerRecord.P_PStrikeOut);
        uiRecord.SetType(6, PlayerRecord.P_Balls);
        uiRecord.SetType(7, PlayerRecord.P_BallD);
        uiRecord.SetType(8, PlayerRecord.P_OBA);
        uiRecord.SetType(9, PlayerRecord.P_WHIP);
    }

    private void SetBatterData()
    {
        // Fixes the ten batter columns in the same slot layout as the pitcher ones.
        uiRecord.SetType(0, PlayerRecord.B_AVG);
        uiRecord.SetType(1, PlayerRecord.B_AB);
        uiRecord.SetType(2, PlayerRecord.B_HIT);
        uiRecord.SetType(3, PlayerRecord.B_Homerun);
        uiRecord.SetType(4, PlayerRecord.B_RBI);
        uiRecord.SetType(5, PlayerRecord.B_Runs);
        uiRecord.SetType(6, PlayerRecord.B_Balls);
        uiRecord.SetType(7, PlayerRecord.B_StealSuccess);   
        uiRecord.SetType(8, PlayerRecord.B_SLG);
        uiRecord.SetType(9, PlayerRecord.B_OBP);
    }

    private void SetBG(int slotNo, bool isUserTeamMark)
    {
        if (isUserTeamMark == true)
        {
            UIUtil.SetColor(sprite_RecordBG, CustomColor.Color_20);
            // Only the first eight record labels are recolored, so label_Record needs at least
            // eight elements.
            for (int i = 0; i < 8; ++i)
                UIUtil.SetColor(label_Record[i], CustomColor.Color_07);
        }
        else
        {
            UIUtil.SetColor(sprite_RecordBG, CustomColor.Color_09);        
            for ( int i = 0; i < 8; ++i)
                UIUtil.SetColor(label_Record[i], CustomColor.Color_04);
        }

        UIUtil.SetColor(sprite_Rank, GetColorByRankBG(slotNo));
    }

    /// <summary>
    /// Slots 1, 2 and 3 each get their own color, and any other slot, including 0 or negatives,
    /// gets Color_08.
    /// </summary>
    private UIColor GetColorByRankBG(int rank)
    {
        if (rank == 3)
            return new UIColor(132,68,53);
        else if (rank == 2)
            return CustomColor.Color_04;
        else if (rank == 1)
            return new UIColor(170,141,83);
        else
            return CustomColor.Color_08;        
    }    
}
