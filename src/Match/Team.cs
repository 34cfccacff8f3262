/*
 * Keeps one side's match roster and per-team state. Initialize builds a Player for each TeamInfo
 * entry, and LocatePosition places it into the batters array, the pitchers array and the defender
 * map keyed by field position. curBattingOrder cycles from 0 to 8 and selects curBatter.
 * ChangePlayer moves players between those slots, exchanges roles and lineup data, and appends a
 * ChangeViewData that the two sort methods order. Pitch locations are tallied per zone only after
 * RefreshPitchAnalysisZone has built the zone rectangles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Match
{
    public class Team
    {
        public TeamInfo teamInfo { get; private set; }
        /// <summary>
        /// The getter is private, so outside code can set the control type but reads it only
        /// through isControl and isAI.
        /// </summary>
        public ControlType controlType { private get; set; }
        public MatchPlayerStatus matchPlayerState { get; set; }
        public int pauseCount { get; set; }
        public bool isPitcherChange { get; set; }

        public bool isMyTeam { get { return this.bPlay; } }
        public bool isControl { get { return (this.controlType == ControlType.Player && isMyTeam) ? true : false; } }
        /// <summary>
        /// AI control also requires this client to be the main client, so on other clients isAI
        /// stays false.
        /// </summary>
        public bool isAI { get { return (this.controlType == ControlType.AI && gameMgr.gameInfo.mainClient) ? true : false; } }
        /// <summary>
        /// These three flags are true only for the team controlled on this client and only while
        /// the matching GameManager option is on.
        /// </summary>
        public bool catcherLead { get { return isControl == true && gameMgr.isCatcherLead; } }
        public bool autoDefThrow { get { return isControl == true && gameMgr.isAutoThrow; } }
        public bool autoBaseRun { get { return isControl == true && gameMgr.isAutoRunning; } }

        /// <summary>
        /// Resolved through Instance on every access rather than cached.
        /// </summary>
        private GameManager gameMgr { get { return Instance.gameMgr; } }

        /// <summary>
        /// Maps each occupied field position to the player standing there; the catcher and pitcher
        /// getters use the Dictionary indexer, so they throw KeyNotFoundException if that position
        /// was never filled.
        /// </summary>
        public Dictionary<PlayerPosition, Player> defender { get; private set; }
        public Player[] batters { get; private set; }
        public Player[] pitchers { get; private set; }
        public Player catcher { get { return this.defender[PlayerPosition.C]; } }
        public Player pitcher { get { return this.defender[PlayerPosition.P]; } }
        /// <summary>
        /// Indexes the batters array directly, so it yields null for a slot that no player was
        /// placed into.
        /// </summary>
        public Player curBatter { get { return this.batters[curBattingOrder]; } }

        public int curBattingOrder { get; private set; }

        public E_PLAYER_POSITION changePlayerRole { get; set; }
        /// <summary>
        /// Each successful ChangePlayer call appends to this list, and ChangeListSortForAttack and
        /// ChangeListSortForDefense reorder it in place.
        /// </summary>
        public List<ChangeViewData> changeList { get; set; }

        private int userCode;
        private bool bPlay;

        /// <summary>
        /// Zone rectangles built by RefreshPitchAnalysisZone; pitchAnalysis counts hits per zone
        /// index, and pitchTypeAnalysis counts them per PitchType value.
        /// </summary>
        public Rect[] pitchAnalysisZone { get; set; }
        public ushort[]     pitchAnalysis { get; set; }
        public ushort[] pitchTypeAnalysis { get; set; }

        public DefenseFormationData defenseForm { get; set; }


        /// <summary>
        /// Must run before any other member is used, since it creates the arrays and the map. Null
        /// entries in teamInfo.players are skipped. A false result leaves the team partly filled.
        /// </summary>
        public bool Initialize( TeamInfo teamInfo )
        {
            this.userCode = teamInfo.userCode;
            this.teamInfo = teamInfo;
            this.controlType = ControlType.Player;
            this.matchPlayerState = MatchPlayerStatus.Init;
            this.bPlay = teamInfo.bPlay;

            this.defender = new Dictionary<PlayerPosition, Player>();
            // Array sizes come from TeamInfo; LocatePosition ignores indices outside these bounds,
            // so such a player is neither a batter nor a pitcher.
            this.batters = new Player[teamInfo.batterCount];
            this.pitchers = new Player[teamInfo.pitcherCount];

            //player init
            for (int i = 0; i < this.teamInfo.players.Length; i++)
            {
                PlayerBase playerBase = this.teamInfo.players[i];
                if (playerBase == null)
                    continue;

                Player player = new Player(playerBase, false);
                if (LocatePosition(player) == false)
                    return false;
            }

            this.curBattingOrder = 0;
            this.changeList = new List<ChangeViewData>();

            this.pitchAnalysis = new ushort[(int)PitchAnalysis.ZoneCount];
            for (int i = 0; i < pitchAnalysis.Length; ++i)
                pitchAnalysis[i] = 0;
            this.pitchTypeAnalysis = new ushort[(int)PitchType.Max];
            for (int i = 0; i < pitchTypeAnalysis.Length; ++i)
                pitchTypeAnalysis[i] = 0;

            // The team starts in formation 0 with adjustment 0, the same values Reset produces.
            this.defenseForm = new DefenseFormationData();
            this.defenseForm.formationId = 0;
            this.defenseForm.adjustFormId = 0;

            return true;
        }

        /// <summary>
        /// A player can land in both arrays when both indices are in range. The batter step runs
        /// before the pitcher step, so the starting pitcher overwrites any player put at
        /// defender[P] by batterPosition. Example: batterIndex -1 with pitcherIndex equal to
        /// teamInfo.starter places the player only in pitchers and at defender[P].
        /// </summary>
        public bool LocatePosition(Player player)
        {
            if (player == null)
                return false;

            PlayerBase playerBase = player.playerBase;
            player.isHomeTeam = (this.teamInfo.fieldType == FieldType.Home) ? true : false;

            if (0 <= playerBase.batterIndex && playerBase.batterIndex < this.batters.Length)
            {
                this.batters[playerBase.batterIndex] = player;
                // A batterPosition at or above Max gives no defender slot, so that player appears
                // in the batting list only.
                if (playerBase.batterPosition < PlayerPosition.Max)
                {
                    if (this.defender.ContainsKey(playerBase.batterPosition) == true)
                        this.defender[playerBase.batterPosition] = player;
                    else
                        this.defender.Add(playerBase.batterPosition, player);
                }
            }

            if (0 <= playerBase.pitcherIndex && playerBase.pitcherIndex < this.pitchers.Length)
            {
                this.pitchers[playerBase.pitcherIndex] = player;
                if (playerBase.pitcherIndex == this.teamInfo.starter)
                {
                    if (this.defender.ContainsKey(PlayerPosition.P) == true)
                        this.defender[PlayerPosition.P] = player;
                    else
                        this.defender.Add(PlayerPosition.P, player);
                }
            }

            // Any skills from synergies that apply to this player's id are added; a null list adds
            // nothing.
            List<SynergyData> synergyList = this.teamInfo.synergyIDs.GetAdjustSynergyList(playerBase.playerID);
            if (synergyList != null)
            {
                for (int i = 0; i < synergyList.Count; ++i)
                    player.AddSkill(synergyList[i].skillUID, false);
            }
            return true;
        }

        /// <summary>
        /// Builds a grid of cells, each one third of the strike zone's width and height. The grid
        /// starts one cell left of the zone, which is centred on x = 0, and one cell above its top.
        /// Example: width 3, height 3, yMin 1 gives disW 1, disH 1, left -2.5, top 4 and bot 5, so
        /// cell 0 spans x -2.5 to -1.5 and y 4 to 5 before its outer edges are widened.
        /// </summary>
        public void RefreshPitchAnalysisZone()
        {
            float w = Utility.strikeZoneSize.width;
            float h = Utility.strikeZoneSize.height;
            float bottom = Utility.strikeZoneSize.yMin;

            float disW = w / 3f;
            float disH = h / 3f;

            float halfW = w * 0.5f;
            float top = bottom + h;

            float left = -halfW - disW;
            float bot = top + disH;

            // The array is allocated once and then reused, so repeated calls only recompute the
            // rectangles, for example after the strike zone size changes.
            if (this.pitchAnalysisZone == null)
                this.pitchAnalysisZone = new Rect[(int)PitchAnalysis.ZoneCount];


            for (int i = 0; i < (int)PitchAnalysis.ZoneCount; ++i)
            {
                // Column is i % ZoneHorCount and row is i / ZoneVerCount. Writing through the
                // array element changes the stored Rect struct in place.
                this.pitchAnalysisZone[i].xMin = (left + (disW * (i % (int)PitchAnalysis.ZoneHorCount)));
                this.pitchAnalysisZone[i].yMax = (bot - (disH * (i / (int)PitchAnalysis.ZoneVerCount)));

                this.pitchAnalysisZone[i].xMax = this.pitchAnalysisZone[i].xMin + disW;
                this.pitchAnalysisZone[i].yMin = this.pitchAnalysisZone[i].yMax - disH;

                // Cells on the outer columns and rows are stretched by 10 units outward, so
                // pitches well outside the grid still fall into an edge cell.
                if (i % (int)PitchAnalysis.ZoneHorCount == 0)
                    this.pitchAnalysisZone[i].xMin -= 10f;
                if (i % (int)PitchAnalysis.ZoneHorCount == (int)PitchAnalysis.ZoneHorCount - 1)
                    this.pitchAnalysisZone[i].xMax += 10f;
                if (i / (int)PitchAnalysis.ZoneVerCount == 0)
                    this.pitchAnalysisZone[i].yMax += 10f;
                if (i / (int)PitchAnalysis.ZoneVerCount == (int)PitchAnalysis.ZoneVerCount - 1)
                    this.pitchAnalysisZone[i].yMin -= 10f;
            }
        }
        /// <summary>
        /// Does nothing until the zones exist or when the type is Max. The first zone whose
        /// Rect.Contains accepts the point wins; Contains includes min edges and excludes max
        /// edges, so a point on a shared edge counts once. A point outside every zone updates
        /// neither array, including the pitch type count.
        /// </summary>
        public void IncPitchAnalysisData(Vector2 ballPos, PitchType pitchType)
        {
            if (this.pitchAnalysisZone == null || pitchType == PitchType.Max)
                return;

            for (int i = 0; i < this.pitchAnalysisZone.Length; ++i)
            {
                if (this.pitchAnalysisZone[i].Contains(ballPos))
                {
                    this.pitchAnalysis[i]++;
                    this.pitchTypeAnalysis[(int)pitchType]++;
                    return;
                }
            }
        }

        public void Update()
        {

        }

        /// <summary>
        /// Wraps from 8 back to 0 whatever the length of batters: 8 becomes 9, which resets to 0.
        /// </summary>
        public void IncBattingOrder()
        {
            this.curBattingOrder += 1;
            if (curBattingOrder > 8)
                this.curBattingOrder = 0;
        }

        /// <summary>
        /// Any index above 8 becomes 0; lower values are stored unchanged.
        /// </summary>
        public void SetBattingOrder(int index)
        {
            this.curBattingOrder = index;
            if (curBattingOrder > 8)
                this.curBattingOrder = 0;
        }

        /// <summary>
        /// A player held in both arrays is deactivated twice.
        /// </summary>
        public void ClearPlayer()
        {
            for (int i = 0; i < this.batters.Length; ++i)
            {
                if (this.batters[i] != null)
                    this.batters[i].SetActive(false);
            }

            for (int i = 0; i < this.pitchers.Length; ++i)
            {
                if (this.pitchers[i] != null)
                    this.pitchers[i].SetActive(false);
            }
        }
        /// <summary>
        /// Hides the current batter only when its role is ePP_BATTER; players with any other role
        /// stay active.
        /// </summary>
        public void OnNextBatter()
        {
            if (this.curBatter.playerRole == E_PLAYER_POSITION.ePP_BATTER)
                this.curBatter.SetActive(false);
        }

        /// <summary>
        /// Matches on playerBase.batterIndex rather than on array position, so after ChangePlayer
        /// moves players between slots the result can differ from batters[slotIndex].
        /// </summary>
        public Player FindBatterByIndex(int slotIndex)
        {
            foreach (var player in this.batters)
            {
                if (player == null)
                    continue;

                if (player.playerBase.batterIndex == slotIndex)
                    return player;
            }
            return null;
        }

        public Player FindBatter(int playerID)
        {
            return FindPlayer(playerID, this.batters);
        }

        public Player FindPitcher(int playerID)
        {
            return FindPlayer(playerID, this.pitchers);
        }
        private Player FindPlayer(int playerID, Player[] lstPlayers)
        {
            foreach (var player in lstPlayers)
            {
                if (player == null)
                    continue;

                if (player.playerID == playerID)
                    return player;
            }
            return null;
        }
        /// <summary>
        /// Searches batters before pitchers and returns the first id match, so a player held in
        /// both arrays is found through batters.
        /// </summary>
        public Player FindPlayer(int playerUID)
        {
            foreach (var player in this.batters)
            {
                if (player == null)
                    continue;

                if (player.playerID == playerUID)
                    return player;
            }

            foreach (var pitcher in this.pitchers)
            {
                if (pitcher == null)
                    continue;

                if (pitcher.playerID == playerUID)
                    return pitcher;
            }
            return null;
        }

        /// <summary>
        /// Fails when either id is unknown, when the outgoing player is a substitute, or when both
        /// share equal lineup data. A substitute coming in, or an all-star lineup pitcher coming
        /// in, takes the lineup branch; any other pair just trades field positions.
        /// </summary>
        public bool ChangePlayer(int outPlayerID, int inPlayerID)
        {
            Player outPlayer = this.FindPlayer(outPlayerID);
            Player inPlayer = this.FindPlayer(inPlayerID);
            if (outPlayer == null || inPlayer == null)
                return false;
            
            if (outPlayer.isLineupSubPlayer == true)
            {
                Debug.LogErrorFormat("out는 후보여서는 안됨!! in이 후보여야함!!");
                return false;
            }

            if (inPlayer.lineupData.Equals(outPlayer.lineupData) == true)
                return false;

            ChangeViewData.ChangeType changeType = ChangeViewData.ChangeType.None;
            if (inPlayer.isLineupSubPlayer == true || (this.gameMgr.isAllStar == true && inPlayer.isLineupPitcher == true))
            {
                //라인업 교체
                if (0 <= outPlayer.batterIdx)
                {
                    this.batters[outPlayer.batterIdx] = inPlayer;
                    if (0 <= inPlayer.batterIdx)
                        this.batters[inPlayer.batterIdx] = outPlayer;
                }

                // An outgoing pitcher hands the P slot to the incoming player; otherwise the
                // incoming player takes the outgoing player's batterPos. In both cases the
                // outgoing player fills the incoming player's old field position when that
                // position is real.
                if (outPlayer.pitcherPos != PlayerPosition.None)
                {
                    this.defender[PlayerPosition.P] = inPlayer;
                    if (inPlayer.batterPos != PlayerPosition.None && inPlayer.batterPos != PlayerPosition.Max)
                        this.defender[inPlayer.batterPos] = outPlayer;
                }
                else
                {
                    this.defender[outPlayer.batterPos] = inPlayer;
                    if (inPlayer.batterPos != PlayerPosition.None && inPlayer.batterPos != PlayerPosition.Max)
                        this.defender[inPlayer.batterPos] = outPlayer;
                }

                // Only when both are lineup pitchers is the pitcher swap used and isPitcherChange
                // raised. The array and map moves above read batterIdx, batterPos and pitcherPos
                // before the lineup data is swapped.
                if(outPlayer.isLineupPitcher == true && inPlayer.isLineupPitcher == true)
                {
                    LineupData.SwapPitcher(outPlayer.lineupData, inPlayer.lineupData);
                    this.isPitcherChange = true;
                }
                else
                {
                    LineupData.SwapPlayer(outPlayer.lineupData, inPlayer.lineupData);
                }

                //playerRole 변경
                E_PLAYER_POSITION tempRole = outPlayer.playerRole;
                outPlayer.playerRole = inPlayer.playerRole;
                inPlayer.playerRole = tempRole;

                changeType = ChangeViewData.ChangeType.PlayerChange;

                // Without DH one record is always written with true, and a second with false when
                // either side is involved in pitching. The defender[P] test runs after the map
                // update above, so it sees the new pitcher.
                if (this.gameMgr.isWithDH == false)
                {
                    GameRecorder.OnChangePlayer(inPlayer, outPlayer, true);
                    if (inPlayer.isPitcher || outPlayer.isLineupPitcher ||
                        this.defender[PlayerPosition.P] == inPlayer || this.defender[PlayerPosition.P] == outPlayer)
                        GameRecorder.OnChangePlayer(inPlayer, outPlayer, false);
                }
                else
                    GameRecorder.OnChangePlayer(inPlayer, outPlayer, (inPlayer.isLineupPitcher == true ? false : true));
            }
            else
            {
                //수비 포지션 변경
                this.defender[outPlayer.batterPos] = inPlayer;
                // Here the batting order is untouched; only the two defender entries, roles and
                // defense positions are exchanged.
                this.defender[inPlayer.batterPos] = outPlayer;

                E_PLAYER_POSITION tempRole = outPlayer.playerRole;
                outPlayer.playerRole = inPlayer.playerRole;
                inPlayer.playerRole = tempRole;

                LineupData.SwapDefensePosition(outPlayer.lineupData, inPlayer.lineupData);

                changeType = ChangeViewData.ChangeType.PositionChange;
            }

            if (changeType != ChangeViewData.ChangeType.None)
                this.changeList.Add(new ChangeViewData(inPlayer, outPlayer, changeType));

            // Only the incoming player's status is refreshed.
            inPlayer.playerStatus.RefreshStatus();

            return true;
        }
        /// <summary>
        /// Returns null only when the pitchers array was never created. Normally it lists
        /// changeable RP and CP pitchers; in an all-star game every changeable pitcher qualifies.
        /// </summary>
        public List<Player> GetChangeableSubPitchers()
        {
            if (this.pitchers == null)
                return null;

            List<Player> ret = new List<Player>();
            for (int i = 0; i < this.pitchers.Length; ++i)
            {
                if (this.pitchers[i] == null)
                    continue;

                if (this.pitchers[i].isChangable == false)
                    continue;

                if(this.pitchers[i].pitcherPos == PlayerPosition.RP || this.pitchers[i].pitcherPos == PlayerPosition.CP ||
                    this.gameMgr.isAllStar == true)
                    ret.Add(this.pitchers[i]);
            }
            return ret;
        }
        /// <summary>
        /// Lists changeable batters whose batterPos is Max, meaning they hold no field position.
        /// </summary>
        public List<Player> GetChangeableSubBatters()
        {
            List<Player> ret = new List<Player>();
            for (int i = 0; i < this.batters.Length; ++i)
            {
                if (this.batters[i] == null)
                    continue;

                if (this.batters[i].isChangable == false)
                    continue;

                if (this.batters[i].batterPos == PlayerPosition.Max)
                    ret.Add(this.batters[i]);
            }
            return ret;
        }

        /// <summary>
        /// List.Sort with the ChangeViewData comparers; each comparison decides by the left entry
        /// alone.
        /// </summary>
        public void ChangeListSortForAttack()
        {
            this.changeList.Sort(ChangeViewData.SortAttack);
        }
        public void ChangeListSortForDefense()
        {
            this.changeList.Sort(ChangeViewData.SortDefense);
        }
    }
}
