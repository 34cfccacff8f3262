/*
 * Shows player stats as text labels, either side by side for two players with higher and lower
 * markers or as one player's list. PlayerStatCompareUI drives a set of CompareItem rows. Each row
 * turns its UnitEnum.PlayerStat into a PlayerAddStat, reads one number per side and hands both
 * numbers to two StatItem widgets, which print the value and set an arrow and color from Compare.
 * Numbers come either straight from a PlayerBase or, for a Match.Player, from a calculation that
 * applies position penalties, condition and per-pitch averages. StatUI and PlayerStatUI fill a
 * single player's labels, found by child object names, from either source.
 */
using UnityEngine;
using System;
using Match;

namespace Unit
{
    public class PlayerStatCompareUI : UIBase
    {
        /// <summary>
        /// Serialized, so the array length and entries set in the inspector replace the seven-slot
        /// default. Slots may be null, and the looping methods skip them.
        /// </summary>
        [SerializeField]
        private CompareItem[] item_Compare = new CompareItem[7];
        public PlayerStatCompareUI()
        {

        }
        /// <summary>
        /// Clears every row after the base setup, so no stale values or arrows show before the
        /// first Apply.
        /// </summary>
        public override void Init()
        {
            base.Init();

            Reset();
        }


        /// <summary>
        /// Refreshes each non-null row with the stat already stored in that row's enum_Stat. Rows
        /// keep whatever stat the inspector or an earlier typed Apply assigned.
        /// </summary>
        public void Apply(PlayerBase player_L, PlayerBase player_R)
        {
            if (item_Compare == null)
                return;

            for (int i = 0; i < item_Compare.Length; i++)
            {
                if (item_Compare[i] != null)
                    item_Compare[i].Apply(player_L, player_R);
            }
        }
        /// <summary>
        /// Assigns a fixed stat list to rows 0 to 6 in order: batting stats when bPitcher is false,
        /// pitching stats otherwise. Each row keeps that stat for later untyped Apply calls. Unlike
        /// the looping overload, this one indexes directly, so the array must hold at least seven
        /// entries and none of the first seven may be null, or an exception is thrown.
        /// </summary>
        public void Apply(PlayerBase player_L, PlayerBase player_R, bool bPitcher)
        {
            if (item_Compare == null)
                return;

            if (!bPitcher)
            {
                int index = 0;
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_LContact, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_RContact, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Power, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Eye, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Speed, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Defense, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Throw, player_L, player_R);
            }
            else
            {
                int index = 0;
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Control, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Movement, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Power, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Speed, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Stamina, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Spirits, player_L, player_R);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Recovery, player_L, player_R);

            }

        }
        /// <summary>
        /// Match counterpart of the untyped overload: each non-null row recomputes its stat for
        /// both match players at the given position.
        /// </summary>
        public void Apply(Match.Player player_L, Match.Player player_R, PlayerPosition position)
        {
            if (item_Compare == null)
                return;

            for (int i = 0; i < item_Compare.Length; i++)
            {
                if (item_Compare[i] != null)
                    item_Compare[i].Apply(player_L, player_R, position);
            }
        }
        /// <summary>
        /// Uses the same fixed batting or pitching layout as the PlayerBase overload and has the
        /// same need for seven non-null rows. Here the values are computed from match state at the
        /// given position.
        /// </summary>
        public void Apply(Match.Player player_L, Match.Player player_R, bool bPitcher, PlayerPosition position)
        {
            if (item_Compare == null)
                return;

            if (!bPitcher)
            {
                int index = 0;
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_LContact, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_RContact, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Power, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Eye, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Speed, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Defense, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.B_Throw, player_L, player_R, position);
            }
            else
            {
                int index = 0;
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Control, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Movement, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Power, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Speed, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Stamina, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Spirits, player_L, player_R, position);
                item_Compare[index++].Apply(UnitEnum.PlayerStat.P_Recovery, player_L, player_R, position);

            }
        }
        /// <summary>
        /// Blanks both sides of every non-null row to "-" and hides the arrows. The rows' stat
        /// types are kept.
        /// </summary>
        public void Reset()
        {
            if (item_Compare == null)
                return;

            for (int i = 0; i < item_Compare.Length; i++)
            {
                if (item_Compare[i] != null)
                    item_Compare[i].Reset();
            }
        }


        /// <summary>
        /// One comparison row: a stat type, its name label and one StatItem per side. The stat
        /// shown can change at runtime through the typed Apply overloads or SetType.
        /// </summary>
        [System.Serializable]
        public class CompareItem
        {
            public UnitEnum.PlayerStat enum_Stat;
            public UILabel label_StatName;

            public StatItem item_LStat;
            public StatItem item_RStat;

            public CompareItem()
            {

            }
            /// <summary>
            /// Pulls the raw stat from each PlayerBase, using 0 for a missing player. The value is
            /// set before the compare result because SetCompare keeps the label color that SetStat
            /// chose when the sides tie. Each side compares itself against the other, so for 55
            /// against 60 the left gets -1 (lower arrow) and the right gets 1 (higher arrow).
            /// </summary>
            public void Apply(PlayerBase player_L, PlayerBase player_R)
            {
                SetStatName();

                PlayerAddStat statType = ConvertTo(enum_Stat);

                int stat_L = player_L == null ? 0 : player_L.GetStat(statType);
                int stat_R = player_R == null ? 0 : player_R.GetStat(statType);

                if (item_LStat != null)
                {
                    item_LStat.SetStat(stat_L);
                    item_LStat.SetCompare(Compare(stat_L, stat_R));
                }
                if (item_RStat != null)
                {
                    item_RStat.SetStat(stat_R);
                    item_RStat.SetCompare(Compare(stat_R, stat_L));
                }
            }
            public void Apply(UnitEnum.PlayerStat statType, PlayerBase player_L, PlayerBase player_R)
            {
                // Stores the type first, so SetStatName and ConvertTo inside the untyped Apply use
                // it.
                enum_Stat = statType;
                Apply(player_L, player_R);
            }
            /// <summary>
            /// Same flow as the PlayerBase overload, but each side's number comes from GetStatus,
            /// which applies position, condition and pitch averaging for the match player.
            /// </summary>
            public void Apply(Match.Player player_L, Match.Player player_R, PlayerPosition position)
            {
                SetStatName();

                PlayerAddStat statType = ConvertTo(enum_Stat);

                int stat_L = player_L == null ? 0 : GetStatus(player_L, statType, position);
                int stat_R = player_R == null ? 0 : GetStatus(player_R, statType, position);

                if (item_LStat != null)
                {
                    item_LStat.SetStat(stat_L);
                    item_LStat.SetCompare(Compare(stat_L, stat_R));
                }
                if (item_RStat != null)
                {
                    item_RStat.SetStat(stat_R);
                    item_RStat.SetCompare(Compare(stat_R, stat_L));
                }
            }
            public void Apply(UnitEnum.PlayerStat statType, Match.Player player_L, Match.Player player_R, PlayerPosition position)
            {
                enum_Stat = statType;
                Apply(player_L, player_R, position);
            }

            private PlayerPosition GetPosition(Match.Player player_L, Match.Player player_R, bool isLeft)
            {
                if (player_L != null)
                {
                    if (isLeft == false && player_L.isPitcher && player_R != null)
                    {
                        return player_R.pitcherPos;
                    }
                    else
                    {
                        return (enum_Stat < UnitEnum.PlayerStat.B_RContact) ? player_L.pitcherPos : player_L.batterPos;
                    }
                }
                else if(player_R != null)
                {
                    return (enum_Stat < UnitEnum.PlayerStat.B_RContact) ? player_R.pitcherPos : player_R.batterPos;
                }
                return PlayerPosition.None;
            }
            /// <summary>
            /// Computes the match-adjusted value of one stat. It first refreshes the player's
            /// skills through the game manager's skillCasting. It then looks up the player's rating
            /// for the requested position, or for the player's own position when the request is P.
            /// When that rating equals the table's PositionStat value and the table's
            /// Condition_Penalty is above -1, that penalty replaces the player's condition before
            /// the condition multiplier is read.
            /// </summary>
            private int GetStatus(Match.Player player, PlayerAddStat statType, PlayerPosition position)
            {                
                float result = 0.0f;
                var skillCasting = Match.Instance.gameMgr.skillCasting;
                skillCasting.RefreshPlayerSkill(player);
                var positionStat = player.playerBase.GetPositionStat(position != PlayerPosition.P ? position : player.position);                
                ConditionState condition = player.playerBase.condition;
                if (positionStat == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat) &&
                    PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty) > -1)
                {
                    condition = (ConditionState)PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty);
                }                
                float conditionStat = player.playerStatus.GetConditionStat(condition);           
                // Stamina is the unadjusted base stat, and recovery uses a neutral 1.0 factor.
                // Spirits scale by the position rating as a percentage (80 gives 0.8). The four
                // pitch stats average over the player's pitches, and batting stats use
                // GetPositionPenalty. A stat outside these cases leaves result at 0, which
                // StatItem shows as "-".
                switch (statType)
                {
                    case PlayerAddStat.P_Stamina:
                        result = player.playerBase.GetStat(statType);
                        break;
                    case PlayerAddStat.P_Recovery:
                        result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionStat, 1.0f);
                        break;
                    case PlayerAddStat.P_Spirits:
                        result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionStat, positionStat * 0.01f);
                        break;
                    case PlayerAddStat.P_Control:
                        result = GetPitchStatAVG(player, statType, position);
                        break;
                    case PlayerAddStat.P_Speed:
                        result = GetPitchStatAVG(player, statType, position);
                        break;
                    case PlayerAddStat.P_Movement:
                        result = GetPitchStatAVG(player, statType, position);
                        break;
                    case PlayerAddStat.P_Power:
                        result = GetPitchStatAVG(player, statType, position);
                        break;
                    case PlayerAddStat.B_LContact:
                        result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionStat, GetPositionPenalty(positionStat, PositionPenaltyType.Lcontact_Penalty));
                        break;
                    case PlayerAddStat.B_RContact:
                        result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionStat, GetPositionPenalty(positionStat, PositionPenaltyType.Rcontact_Penalty));
                        break;
                    case PlayerAddStat.B_Power:
                        result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionStat, GetPositionPenalty(positionStat, PositionPenaltyType.Power_Penalty));
                        break;
                    case PlayerAddStat.B_Throw:
                        result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionStat, GetPositionPenalty(positionStat, PositionPenaltyType.Throw_Penalty));
                        break;
                    case PlayerAddStat.B_Speed:
                        result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionStat, GetPositionPenalty(positionStat, PositionPenaltyType.Speed_Penalty));
                        break;
                    case PlayerAddStat.B_Eye:
                        result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(statType), conditionStat, GetPositionPenalty(positionStat, PositionPenaltyType.Eye_Penalty));
                        break;
                    case PlayerAddStat.B_Defense:
                        // A player whose position rating equals the table's penalty value gets the
                        // global minimum instead of a scaled defense value.
                        if (positionStat == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat)) 
                        {
                            result = GameGlobal.Inst.minStatusLimit;
                        }
                        else
                        {
                            result = player.playerStatus.CalcBaseStatus(player.playerBase.GetStat(PlayerAddStat.B_Defense), conditionStat, 1.0f);
                        }
                        break;
                }

                // The small offset pushes exact halves upward, because Mathf.RoundToInt rounds
                // halves to the even integer: 62.5 would give 62, while 62.5001 gives 63.
                return Mathf.RoundToInt(result + 0.0001f);
            }

            /// <summary>
            /// Averages one pitching stat over every pitch the player can throw. It uses the same
            /// position rating and condition override as GetStatus, but scales the condition
            /// multiplier further by the stamina-based rate for the player's current StaminaRate.
            /// </summary>
            private float GetPitchStatAVG(Match.Player player, PlayerAddStat statType, PlayerPosition position)
            {
                var positionStat = player.playerBase.GetPositionStat(position != PlayerPosition.P ? position : player.position);
                ConditionState condition = player.playerBase.condition;
                if (positionStat == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat) &&
                    PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty) > -1)
                {
                    condition = (ConditionState)PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty);
                }
                float conditionStat = player.playerStatus.GetConditionStat(condition) * player.playerStatus.FindStaminaDecRate(player.StaminaRate);

                int avg = 0;
                int cnt = 0;

                for (int j = 0; j < (int)PitchType.Max; ++j)
                {
                    if (!player.playerBase.IsValidPitch((PitchType)j))
                        continue;

                    // Each pitch's value is truncated to int before summing, so fractions are
                    // dropped per pitch and again by the integer division below.
                    avg += (int)player.playerStatus.CalcBaseStatus(player.playerBase.GetPitchStat((PitchType)j, statType), conditionStat, positionStat * 0.01f);
                    cnt++;
                }

                // With pitch values 50 and 61, the sum is 111 and the result is 55. A zero sum,
                // which covers the case of no valid pitch, returns 40 and also keeps cnt from
                // being a zero divisor.
                return avg > 0 ? (avg / cnt) : 40;
            }

            /// <summary>
            /// Returns the multiplier for one batting penalty. Only when the position rating equals
            /// the table's PositionStat value is the table's percentage for that penalty type
            /// subtracted, so a table value of 20 gives 0.8. Any other rating gives 1.0.
            /// </summary>
            public float GetPositionPenalty(int positionStat, PositionPenaltyType type)
            {
                if (positionStat == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat))
                {
                    return (1.0f - (PlayerDefinePositionPenaltyTBL.GetData(type) * 0.01f));
                }
                else
                {
                    return 1.0f;
                }
            }

            /// <summary>
            /// Zero makes SetStat show "-" in color_None and makes SetCompare hide both arrows.
            /// </summary>
            public void Reset()
            {
                if (item_LStat != null)
                {
                    item_LStat.SetStat(0);
                    item_LStat.SetCompare(0);
                }
                if (item_RStat != null)
                {
                    item_RStat.SetStat(0);
                    item_RStat.SetCompare(0);
                }
            }

            public void SetType(UnitEnum.PlayerStat stat)
            {
                enum_Stat = stat;
            }

            /// <summary>
            /// Returns 1 when the first value is strictly higher, -1 when strictly lower, and 0 on
            /// a tie or when either side is 0 or below. A missing player therefore never makes the
            /// other side look higher.
            /// </summary>
            private int Compare(int stat_L, int stat_R)
            {
                if (0 < stat_L && 0 < stat_R)
                {
                    if (stat_R < stat_L)
                        return 1;
                    if (stat_L < stat_R)
                        return -1;
                }
                return 0;
            }
            private void SetStatName()
            {
                if (label_StatName != null)
                    UIUtil.SetLabel(label_StatName, Manage.Utility.GetStatName(enum_Stat));
            }
            /// <summary>
            /// Maps each UnitEnum stat to the PlayerAddStat of the same name. Anything else becomes
            /// PlayerAddStat.Max, which GetStatus leaves at 0.
            /// </summary>
            private PlayerAddStat ConvertTo(UnitEnum.PlayerStat stat)
            {
                switch (stat)
                {
                    case UnitEnum.PlayerStat.P_Power:
                        return PlayerAddStat.P_Power;
                    case UnitEnum.PlayerStat.P_Control:
                        return PlayerAddStat.P_Control;
                    case UnitEnum.PlayerStat.P_Movement:
                        return PlayerAddStat.P_Movement;
                    case UnitEnum.PlayerStat.P_Speed:
                        return PlayerAddStat.P_Speed;
                    case UnitEnum.PlayerStat.P_Stamina:
                        return PlayerAddStat.P_Stamina;
                    case UnitEnum.PlayerStat.P_Spirits:
                        return PlayerAddStat.P_Spirits;
                    case UnitEnum.PlayerStat.P_Recovery:
                        return PlayerAddStat.P_Recovery;

                    case UnitEnum.PlayerStat.B_RContact:
                        return PlayerAddStat.B_RContact;
                    case UnitEnum.PlayerStat.B_LContact:
                        return PlayerAddStat.B_LContact;
                    case UnitEnum.PlayerStat.B_Power:
                        return PlayerAddStat.B_Power;
                    case UnitEnum.PlayerStat.B_Eye:
                        return PlayerAddStat.B_Eye;
                    case UnitEnum.PlayerStat.B_Speed:
                        return PlayerAddStat.B_Speed;
                    case UnitEnum.PlayerStat.B_Defense:
                        return PlayerAddStat.B_Defense;
                    case UnitEnum.PlayerStat.B_Throw:
                        return PlayerAddStat.B_Throw;
                }

                return PlayerAddStat.Max;
            }
        }

        /// <summary>
        /// One side of a row: the value label, the two arrow sprites and the colors. All colors
        /// default to white, so without inspector values no color change is visible.
        /// </summary>
        [System.Serializable]
        public class StatItem
        {
            public UILabel label_StatValue;
            public UISprite sprite_Higher;
            public UISprite sprite_Lower;

            public Color color_None = new Color(1f, 1f, 1f);
            public Color color_Normal = new Color(1f, 1f, 1f);

            public Color color_Higher = new Color(1f, 1f, 1f);
            public Color color_Lower = new Color(1f, 1f, 1f);
            /// <summary>
            /// Positive values print as a number in color_Normal. Zero or negative values print "-"
            /// in color_None.
            /// </summary>
            public void SetStat(int stat)
            {
                if (label_StatValue != null)
                {
                    if (0 < stat)
                    {
                        UIUtil.SetLabel(label_StatValue, stat.ToString());
                        UIUtil.SetColor(label_StatValue, color_Normal);
                    }
                    else
                    {
                        UIUtil.SetLabel(label_StatValue, "-");
                        UIUtil.SetColor(label_StatValue, color_None);
                    }
                }
            }
            /// <summary>
            /// A positive compare shows the higher arrow and color_Higher, and a negative one shows
            /// the lower arrow and color_Lower. Zero hides both arrows and keeps the label's
            /// current color, which is why SetStat has to run first.
            /// </summary>
            public void SetCompare(int compare)
            {
                if (sprite_Higher != null)
                    UIUtil.SetActive(sprite_Higher, 0 < compare);

                if (sprite_Lower != null)
                    UIUtil.SetActive(sprite_Lower, compare < 0);

                if (label_StatValue != null)
                {
                    Color color = label_StatValue.color;
                    if (0 < compare)
                        color = color_Higher;

                    if (compare < 0)
                        color = color_Lower;

                    UIUtil.SetColor(label_StatValue, color);
                }
            }
        }
    }

    /// <summary>
    /// One stat line for a single player, filled with a value and the stat's display name.
    /// </summary>
    [System.Serializable]
    public class StatUI
    {
        public UnitEnum.PlayerStat statType;

        public UILabel label_StatValue;
        public UILabel label_StatName;

        public StatUI()
        {

        }
        /// <summary>
        /// Looks up the two labels under root by the child names Label_StatValue and
        /// Label_StatName, so layouts must use these names.
        /// </summary>
        public void FindUIs(Transform root)
        {
            label_StatValue = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_StatValue");
            label_StatName = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_StatName");
        }

        /// <summary>
        /// Uses the player's overallFlag, or a default-constructed Bit32Flag when there is no
        /// player. The flag is passed to every GetStat call.
        /// </summary>
        public void Apply(PlayerBase playerBase)
        {
            Apply(playerBase, playerBase == null ? new Bit32Flag() : playerBase.playerStatus.overallFlag);
        }
        /// <summary>
        /// Reads the stat from PlayerBase with the given flag. With no player the value shows as
        /// "0", not "-", because this method writes stat.ToString() directly.
        /// </summary>
        public void Apply(PlayerBase playerBase, Bit32Flag flag)
        {
            int stat = 0;
            switch (statType)
            {
                case UnitEnum.PlayerStat.P_Stamina:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.P_Stamina, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.P_Recovery:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.P_Recovery, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.P_Spirits:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.P_Spirits, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.P_Control:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.P_Control, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.P_Speed:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.P_Speed, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.P_Movement:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.P_Movement, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.P_Power:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.P_Power, flag) : 0);
                    break;

                case UnitEnum.PlayerStat.B_LContact:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.B_LContact, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.B_RContact:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.B_RContact, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.B_Power:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.B_Power, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.B_Throw:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.B_Throw, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.B_Speed:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.B_Speed, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.B_Defense:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.B_Defense, flag) : 0);
                    break;
                case UnitEnum.PlayerStat.B_Eye:
                    stat = (playerBase != null ? playerBase.GetStat(PlayerAddStat.B_Eye, flag) : 0);
                    break;

            }

            UIUtil.SetLabel(label_StatValue, stat.ToString());
            UIUtil.SetLabel(label_StatName, Manage.Utility.GetStatName(statType));
        }
        /// <summary>
        /// Reads the live match status instead of base stats. Pitching stats use the status
        /// object's per-pitch averages. The other stats map to a PlayerStatusType: B_Throw, B_Speed
        /// and B_Defense read the C_ types, and B_Eye reads B_BattingEye. Rounding uses the same
        /// half-up offset as GetStatus.
        /// </summary>
        public void Apply(Match.Player player)
        {
            float stat = 0.0f;
            switch (statType)
            {
                case UnitEnum.PlayerStat.P_Stamina:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.P_Stamina) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.P_Recovery:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.P_Recovery) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.P_Spirits:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.P_Spirit) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.P_Control:
                    stat = (player != null ? player.playerStatus.GetPitchControlAVG() : 0.0f);
                    break;
                case UnitEnum.PlayerStat.P_Speed:
                    stat = (player != null ? player.playerStatus.GetPitchSpeedAVG() : 0.0f);
                    break;
                case UnitEnum.PlayerStat.P_Movement:
                    stat = (player != null ? player.playerStatus.GetPitchMoveAVG() : 0.0f);
                    break;
                case UnitEnum.PlayerStat.P_Power:
                    stat = (player != null ? player.playerStatus.GetPitchPowerAVG() : 0.0f);
                    break;
                case UnitEnum.PlayerStat.B_LContact:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.B_ContactL) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.B_RContact:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.B_ContactR) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.B_Power:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.B_Power) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.B_Throw:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.C_Throw) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.B_Speed:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.C_Speed) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.B_Defense:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.C_Defense) : 0.0f);
                    break;
                case UnitEnum.PlayerStat.B_Eye:
                    stat = (player != null ? player.playerStatus.GetStatus(Match.PlayerStatusType.B_BattingEye) : 0.0f);
                    break;
            }

            UIUtil.SetLabel(label_StatValue, Mathf.RoundToInt(stat + 0.0001f).ToString());
            UIUtil.SetLabel(label_StatName, Manage.Utility.GetStatName(statType));
        }

        public void SetType(UnitEnum.PlayerStat statType)
        {
            this.statType = statType;
        }
        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(label_StatValue, bActive);
            UIUtil.SetActive(label_StatName, bActive);
        }
        /// <summary>
        /// Replaces both the value and the name with "-".
        /// </summary>
        public void Reset()
        {
            UIUtil.SetLabel(label_StatValue, "-");
            UIUtil.SetLabel(label_StatName, "-");
        }
    }

    /// <summary>
    /// Holds one StatUI for each stat whose child object exists. FindUIs builds them in the order
    /// of UnitEnum.PlayerStat.
    /// </summary>
    public class PlayerStatUI : UIBase
    {
        public StatUI[] stats;

        public PlayerStatUI()
        {

        }

        /// <summary>
        /// Rebuilds the list from nothing, trying only the stats from P_Power up to, but not
        /// including, Max.
        /// </summary>
        public void FindUIs()
        {
            stats = null;

            for (UnitEnum.PlayerStat i = UnitEnum.PlayerStat.P_Power; i < UnitEnum.PlayerStat.Max; ++i)
            {
                AddUIs(i);
            }
        }

        /// <summary>
        /// Looks for a child named exactly like the enum value, for example "B_Eye". If one is
        /// found, it grows the array by one and appends a StatUI bound to it. Missing children are
        /// skipped, so indices in stats need not line up with enum values.
        /// </summary>
        public void AddUIs(UnitEnum.PlayerStat statType)
        {
            GameObject root = GameObjectUtil.FindChildByName(gameObject, statType.ToString());
            if (root != null)
            {
                if (stats == null || stats.Length == 0)
                {
                    stats = new StatUI[1];
                }
                else
                {
                    System.Array.Resize(ref stats, stats.Length + 1);
                }

                stats[stats.Length - 1] = new StatUI();
                stats[stats.Length - 1].SetType(statType);
                stats[stats.Length - 1].FindUIs(root.transform);
            }
        }

        public void Apply(PlayerBase playerBase)
        {
            Apply(playerBase, playerBase == null ? new Bit32Flag() : playerBase.playerStatus.overallFlag);
        }
        /// <summary>
        /// With no player, every line is reset to "-". Otherwise each line reads its own stat with
        /// the shared flag.
        /// </summary>
        public void Apply(PlayerBase playerBase, Bit32Flag flag)
        {
            if (stats == null || stats.Length <= 0)
                return;

            if (playerBase == null)
            {
                for (int i = 0; i < stats.Length; i++)
                    stats[i].Reset();

                return;
            }

            for (int i = 0; i < stats.Length; i++)
            {
                stats[i].Apply(playerBase, flag);
            }
        }

        /// <summary>
        /// Unlike the PlayerBase overload, a null player leaves the labels as they were.
        /// </summary>
        public void Apply(Match.Player player)
        {
            if (stats == null || stats.Length <= 0)
                return;

            if (player == null)
                return;

            for (int i = 0; i < stats.Length; i++)
            {
                stats[i].Apply(player);
            }
        }

        /// <summary>
        /// Indices at or past the end of stats are ignored.
        /// </summary>
        public void SetType(int index, UnitEnum.PlayerStat statType)
        {
            if (stats == null || stats.Length <= 0)
                return;

            if (index < stats.Length)
                stats[index].SetType(statType);
        }
        /// <summary>
        /// Follows the same bounds rule as SetType, and shows or hides both labels of that line.
        /// </summary>
        public void SetActive(int index, bool bActive)
        {
            if (stats == null || stats.Length <= 0)
                return;

            if (index < stats.Length)
                stats[index].SetActive(bActive);
        }
    }
}
