/*
 * Static helpers for a baseball card game's management screens. They read data tables for players,
 * items, equipment, teams and strings, and wrap the card, roster, item, equipment, collection and
 * notice-mark manager singletons. They also build display text, sprite names and colors. Most
 * lookups return a fallback such as "--", "-", an empty string, zero, null or white instead of
 * throwing when a table row is missing. Localized text goes through GetString, which shows the
 * numeric ID when no text is found. Most notice-mark helpers update a per-type count, turn the
 * mark on while that count is positive, then ask the manager to recompute all marks.
 */
namespace Manage
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using Match = global::Match;
    using UnityEngine;

    public static class Utility
    {
        /// <summary>
        /// Each manager property reads its Singleton&lt;T&gt;.Inst on every access and nothing is
        /// cached here, so the result follows whatever instance the singleton holds at that moment.
        /// </summary>
        public static ItemManager itemMgr =>
            Singleton<ItemManager>.Inst;

        public static CardManager cardMgr =>
            Singleton<CardManager>.Inst;

        public static RosterManager rosterMgr =>
            Singleton<RosterManager>.Inst;

        public static NoticeMarkManager notiMarkMgr =>
            Singleton<NoticeMarkManager>.Inst;

        public static CollectionManager collectionMgr =>
            Singleton<CollectionManager>.Inst;

        /// <summary>
        /// True when the roster numbered one past Roster.defRosterNo is valid. The roster
        /// sprite-name helpers below use it to choose which variant roster 1 shows.
        /// </summary>
        public static bool isRosterAdd =>
            rosterMgr.IsValidRoster(Roster.defRosterNo + 1);

        /// <summary>
        /// Stored in Unity PlayerPrefs under the key CreateGuideNo, so the value survives restarts.
        /// Reading it returns 0 when the key was never written.
        /// </summary>
        public static int guideNumber
        {
            get => 
                PlayerPrefs.GetInt("CreateGuideNo", 0);
            set => 
                PlayerPrefs.SetInt("CreateGuideNo", value);
        }

        public static EquipManager equipMgr =>
            Singleton<EquipManager>.Inst;

        /// <summary>
        /// Only the four pitching positions P, SP, RP and CP count. Every other value, including
        /// None and Max, returns false.
        /// </summary>
        public static bool IsPitcherPosition(PlayerPosition pos)
        {
            switch (pos)
            {
                case PlayerPosition.P:
                case PlayerPosition.SP:
                case PlayerPosition.RP:
                case PlayerPosition.CP:
                    return true;
            }
            return false;
        }

        public static PlayerPosition GetPlayerMainPosition(int uID)
        {
            PlayerData data = PlayerTBL.GetData(uID);
            // A missing table row yields PlayerPosition.Max, and GetPositionName(int) then looks
            // that value up like any other position.
            return ((data != null) ? ((PlayerPosition)data.mainPosition) : PlayerPosition.Max);
        }

        public static string GetPlayerNameText(int uID)
        {
            PlayerData data = PlayerTBL.GetData(uID);
            return ((data != null) ? data.name : "--");
        }

        /// <summary>
        /// There are three outcomes. No table row gives "--". A row with an empty name logs an
        /// error and gives "-". Otherwise the year prefix and the name are joined: year 1998 with
        /// name N gives "'98 N". A year of 0 or less makes the prefix empty, which leaves a leading
        /// space.
        /// </summary>
        public static string GetPlayerYearNameText(int uID)
        {
            PlayerData data = PlayerTBL.GetData(uID);
            if (data != null)
            {
                if (!string.IsNullOrEmpty(data.name))
                {
                    return $"{GetPlayerSubYear(data.year)} {data.name}";
                }
                Debug.LogError($"GetPlayerNameText Error : {data.year}, {data.name}");
                return "-";
            }
            return "--";
        }

        public static PlayerBase FindPlayerCard(int uID) => 
            cardMgr.FindCard(uID);

        /// <summary>
        /// Removal runs in this order: equipment linked to the card's uniqueID is released, the
        /// card leaves the card manager, and the collection manager then receives the card object
        /// itself. A null card does nothing.
        /// </summary>
        public static void RemovePlayerCard(PlayerBase card)
        {
            if (card != null)
            {
                equipMgr.RemoveEquipByPlayerUID(card.uniqueID);
                cardMgr.RemoveCard(card.uniqueID);
                collectionMgr.CheckingDeleteCard(card);
            }
        }

        /// <summary>
        /// Writes auctionPrice into every owned card with the same playerID and playerEnchant,
        /// skipping rental cards. Returns true if at least one card changed. Example: with two
        /// owned copies at enchant 3, one at enchant 4, and enchant 3 requested, two cards are
        /// updated and the result is true.
        /// </summary>
        public static bool RefreshPlayerPrice(int playerUID, int enchant, long auctionPrice)
        {
            int num = 0;
            foreach (PlayerBase base2 in cardMgr.GetPlayers())
            {
                if (((base2.playerID != playerUID) || (base2.playerEnchant != enchant)) || base2.isRentalCard)
                {
                    continue;
                }
                base2.price = auctionPrice;
                num++;
            }
            return (0 < num);
        }

        /// <summary>
        /// A null player returns false without touching any card.
        /// </summary>
        public static bool RefreshPlayerPrice(PlayerBase player, long auctionPrice) => 
            ((player != null) && RefreshPlayerPrice(player.playerID, player.playerEnchant, auctionPrice));

        /// <summary>
        /// Keeps the last two digits behind an apostrophe, zero-padded: 1995 gives "'95" and 2005
        /// gives "'05". Zero or negative years give an empty string.
        /// </summary>
        public static string GetPlayerSubYear(int nYear)
        {
            if (0 >= nYear)
            {
                return string.Empty;
            }
            int num = nYear % 100;
            return $"'{num:D2}";
        }

        /// <summary>
        /// Returns null when the position has no row in the position table. Otherwise it returns
        /// the localized name, which becomes the string ID when untranslated.
        /// </summary>
        public static string GetPositionName(PlayerPosition pos)
        {
            PlayerDefinePositionIdData data = PlayerDefinePositionIdTBL.GetData(pos);
            if (data == null)
            {
                return null;
            }
            return GetString(data.stringID);
        }

        public static string GetPositionName(int uID) => 
            GetPositionName(GetPlayerMainPosition(uID));

        /// <summary>
        /// Unlike GetPositionName, this rejects PlayerPosition.None up front with null. It reads
        /// commonStrID instead of stringID.
        /// </summary>
        public static string GetPositionNameENG(PlayerPosition pos)
        {
            if (pos == PlayerPosition.None)
            {
                return null;
            }
            PlayerDefinePositionIdData data = PlayerDefinePositionIdTBL.GetData(pos);
            if (data == null)
            {
                return null;
            }
            return GetString(data.commonStrID);
        }

        public static string GetPositionNameENG(int uID) => 
            GetPositionNameENG(GetPlayerMainPosition(uID));

        /// <summary>
        /// Slots 0 to 9 map to a run of consecutive string IDs, and slot 10 maps to the ID just
        /// below that run. Any other slot, including negative ones, yields "--".
        /// </summary>
        public static string GetLineupPositionPitcherName(int slotIndex)
        {
            switch (slotIndex)
            {
                case 0:
                    return GetString(900029);

                case 1:
                    return GetString(900030);

                case 2:
                    return GetString(900031);

                case 3:
                    return GetString(900032);

                case 4:
                    return GetString(900033);

                case 5:
                    return GetString(900034);

                case 6:
                    return GetString(900035);

                case 7:
                    return GetString(900036);

                case 8:
                    return GetString(900037);

                case 9:
                    return GetString(900038);

                case 10:
                    return GetString(900028);
            }
            return "--";
        }

        /// <summary>
        /// Same shape as the lineup variant but with its own string ID run, slots 0 to 10 in order.
        /// Out-of-range slots give "--".
        /// </summary>
        public static string GetAllStarPositionPitcherName(int slotIndex)
        {
            switch (slotIndex)
            {
                case 0:
                    return GetString(911820);

                case 1:
                    return GetString(911821);

                case 2:
                    return GetString(911822);

                case 3:
                    return GetString(911823);

                case 4:
                    return GetString(911824);

                case 5:
                    return GetString(911825);

                case 6:
                    return GetString(911826);

                case 7:
                    return GetString(911827);

                case 8:
                    return GetString(911828);

                case 9:
                    return GetString(911829);

                case 10:
                    return GetString(911830);
            }
            return "--";
        }

        /// <summary>
        /// IDs of 0 or less return an empty string without a table lookup. A missing row also gives
        /// an empty string. The English variant below follows the same rules with commonStrID.
        /// </summary>
        public static string GetPitchTypeString(int pitchId)
        {
            if (pitchId <= 0)
            {
                return string.Empty;
            }
            PlayerDefinePitch data = PlayerDefinePitchTBL.GetData(pitchId);
            return ((data == null) ? string.Empty : GetString(data.stringID));
        }

        public static string GetPitchTypeEngString(int pitchId)
        {
            if (pitchId <= 0)
            {
                return string.Empty;
            }
            PlayerDefinePitch data = PlayerDefinePitchTBL.GetData(pitchId);
            return ((data == null) ? string.Empty : GetString(data.commonStrID));
        }

        public static string GetKindNameKor(int nKind) => 
            PlayerDefineKindTBL.GetKindNameKor(nKind);

        public static string GetKindNameEng(int nKind) => 
            PlayerDefineKindTBL.GetKindNameEng(nKind);

        /// <summary>
        /// Averages overall across the roster's pitcher or batter lineup. Null slots add nothing
        /// but still count in the divisor: entries with overall 80 and 70 plus one null give 150 /
        /// 3 = 50. A null or empty list returns 0.
        /// </summary>
        public static float GetLineupTotalOverall(int rosterNo, bool bPitcher)
        {
            List<PlayerBase> list = !bPitcher ? rosterMgr.GetLineupBatters(rosterNo) : rosterMgr.GetLineupPitchers(rosterNo);
            if ((list != null) && (0 < list.Count))
            {
                float num = 0f;
                foreach (PlayerBase base2 in list)
                {
                    if (base2 != null)
                    {
                        num += base2.overall;
                    }
                }
                return (num / list.Count);
            }
            return 0f;
        }

        /// <summary>
        /// Takes the mean of the pitcher and batter averages and truncates it with the int cast:
        /// 80.0 and 75.5 give 155.5 / 2 = 77.75, returned as 77. An empty side contributes 0 and so
        /// halves the other side.
        /// </summary>
        public static int GetLineupTotalOverall(int rosterNo)
        {
            float num = GetLineupTotalOverall(rosterNo, true);
            return (int) ((num + GetLineupTotalOverall(rosterNo, false)) / 2f);
        }

        /// <summary>
        /// Clamps a stat into the range set by the DefaultStatMin and DefaultStatMax entries of the
        /// common table. If those entries held 1 and 99, an input of 120 would come back as 99.
        /// </summary>
        public static int GetLimitStat(int nStat) => 
            Mathf.Clamp(nStat, GameCommonTBL.GetData(GameCommonData.DefaultStatMin), GameCommonTBL.GetData(GameCommonData.DefaultStatMax));

        /// <summary>
        /// Collects the roster's cards whose remainRecharter is at or below lessValue. Rental cards
        /// are never collected; a rental card at 0 or below only adds to discardedCount. With
        /// lessValue 2, an owned card at 1 is added, a rental card at 0 is counted as discarded,
        /// and a rental card at 1 is ignored. An empty roster logs an error and returns false.
        /// </summary>
        public static bool GetRecharterPlayerList(int roster, int lessValue, out List<PlayerBase> players, out int discardedCount)
        {
            discardedCount = 0;
            players = new List<PlayerBase>();
            List<PlayerBase> list = cardMgr.GetRosterPlayers(roster);
            if (list.Count <= 0)
            {
                Debug.LogErrorFormat("[SEASON] lineup({0}) list error!", new object[] { roster.ToString() });
                return false;
            }
            foreach (PlayerBase base2 in list)
            {
                if (base2.remainRecharter <= lessValue)
                {
                    if (!base2.isRentalCard)
                    {
                        players.Add(base2);
                        continue;
                    }
                    if (base2.remainRecharter <= 0)
                    {
                        discardedCount++;
                    }
                }
            }
            return (0 < players.Count);
        }

        /// <summary>
        /// Applies the same selection rules as the roster overload to a match team's players,
        /// without the empty-list check.
        /// </summary>
        public static bool GetRecharterPlayerList(Match.TeamInfo teamInfo, int lessValue, out List<PlayerBase> players, out int discardedCount)
        {
            discardedCount = 0;
            players = new List<PlayerBase>();
            foreach (PlayerBase base2 in teamInfo.players)
            {
                if (base2.remainRecharter <= lessValue)
                {
                    if (!base2.isRentalCard)
                    {
                        players.Add(base2);
                        continue;
                    }
                    if (base2.remainRecharter <= 0)
                    {
                        discardedCount++;
                    }
                }
            }
            return (0 < players.Count);
        }

        /// <summary>
        /// Merges the default roster with the roster after it. A card from the second roster is
        /// appended only when no card with the same uniqueID is already present, found by a linear
        /// scan per card. The discard counts of the two rosters are added together.
        /// </summary>
        public static bool GetRecharterAllLineupPlayerList(int lessValue, out List<PlayerBase> players, out int discardedCount)
        {
            int num;
            int num2;
            players = new List<PlayerBase>();
            List<PlayerBase> list = new List<PlayerBase>();
            // The out argument replaces the list created above, so players now holds the first
            // roster's result and the second roster's cards are merged into it.
            GetRecharterPlayerList(Roster.defRosterNo, lessValue, out players, out num);
            GetRecharterPlayerList(Roster.defRosterNo + 1, lessValue, out list, out num2);
            discardedCount = num + num2;
            foreach (PlayerBase base2 in list)
            {
                bool flag = false;
                foreach (PlayerBase base3 in players)
                {
                    if (base2.uniqueID == base3.uniqueID)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    players.Add(base2);
                }
            }
            return (0 < players.Count);
        }

        /// <summary>
        /// Short-circuits, so the second roster is checked only when the default roster has no card
        /// at remainRecharter 0 or below.
        /// </summary>
        public static bool IsExistsContractEndPlayerAllRoster()
        {
            if (IsExistsContractEndPlayer(Roster.defRosterNo) || IsExistsContractEndPlayer(Roster.defRosterNo + 1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty roster logs an error and reports false without checking anything.
        /// </summary>
        public static bool IsExistsContractEndPlayer(int roster)
        {
            List<PlayerBase> players = cardMgr.GetRosterPlayers(roster);
            if (players.Count <= 0)
            {
                Debug.LogErrorFormat("[SEASON] lineup({0}) list error!", new object[] { roster.ToString() });
                return false;
            }
            return IsExistsContractEndPlayer(players);
        }

        /// <summary>
        /// Any card at remainRecharter 0 or below counts, rental or owned. IsExistsDiscardedPlayer,
        /// by contrast, counts only rental cards.
        /// </summary>
        public static bool IsExistsContractEndPlayer(List<PlayerBase> players)
        {
            using (List<PlayerBase>.Enumerator enumerator = players.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.remainRecharter <= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as the list overload, applied to a match team's players.
        /// </summary>
        public static bool IsExistsContractEndPlayer(Match.TeamInfo teamInfo)
        {
            using (IEnumerator<PlayerBase> enumerator = ((IEnumerable<PlayerBase>)teamInfo.players).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.remainRecharter <= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool IsExistsDiscardedPlayer(int roster)
        {
            List<PlayerBase> players = cardMgr.GetRosterPlayers(roster);
            if (players.Count <= 0)
            {
                Debug.LogErrorFormat("[SEASON] lineup({0}) list error!", new object[] { roster.ToString() });
                return false;
            }
            return IsExistsDiscardedPlayer(players);
        }

        /// <summary>
        /// True only for a rental card whose remainRecharter is 0 or below. These are the same
        /// cards GetRecharterPlayerList counts as discarded.
        /// </summary>
        public static bool IsExistsDiscardedPlayer(List<PlayerBase> players)
        {
            using (List<PlayerBase>.Enumerator enumerator = players.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PlayerBase current = enumerator.Current;
                    if (current.remainRecharter <= 0)
                    {
                        if (current.isRentalCard)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sums the cost of raising a stat incStat times. Each step reads the table row for the
        /// current base value, adds calcBase plus calcPlus times addStat, then raises both values
        /// by one. For basStat 50, addStat 3 and incStat 2, the total is row50.calcBase +
        /// row50.calcPlus×3 + row51.calcBase + row51.calcPlus×4.
        /// </summary>
        public static int GetNeedfulTranningPoint(int basStat, int addStat, int incStat = 1)
        {
            int num = 0;
            for (int i = 0; i < incStat; i++)
            {
                ManageLevelupNeedPointData data = ManageLevelupNeedPointTBL.GetData(basStat);
                if (data == null)
                {
                    // A missing row pauses the Unity editor and returns int.MaxValue, so
                    // IsEnableTranningPointUP reports false for any point total.
                    Debug.Break();
                    return 0x7fffffff;
                }
                num += data.calcBase + (data.calcPlus * addStat);
                basStat++;
                addStat++;
            }
            return num;
        }

        /// <summary>
        /// True when the available points cover the summed cost; with the default incStat this
        /// checks a single step.
        /// </summary>
        public static bool IsEnableTranningPointUP(int tPoint, int basStat, int addStat, int incStat = 1) => 
            (tPoint >= GetNeedfulTranningPoint(basStat, addStat, incStat));

        /// <summary>
        /// Checks whether the card's training points can pay for one step in any of seven stats.
        /// Pitchers are checked on pitching stats and everyone else on batting stats. Returns true
        /// at the first affordable stat; a missing card returns false.
        /// </summary>
        public static bool IsEnableTranningPointUP(int uniquePlayerID)
        {
            PlayerBase card = FindPlayerCard(uniquePlayerID);
            if (card == null)
            {
                return false;
            }
            int trainingPoint = card.trainingPoint;
            // The flag with bit 2 set is passed to GetStat to produce the addStat argument, while
            // the plain GetStat call supplies basStat.
            Bit32Flag tmp = new Bit32Flag();
            tmp.Active(2);
            if (card.IsPitcher())
            {
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.P_Control), card.GetStat(PlayerAddStat.P_Control, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.P_Movement), card.GetStat(PlayerAddStat.P_Movement, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.P_Power), card.GetStat(PlayerAddStat.P_Power, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.P_Speed), card.GetStat(PlayerAddStat.P_Speed, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.P_Stamina), card.GetStat(PlayerAddStat.P_Stamina, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.P_Spirits), card.GetStat(PlayerAddStat.P_Spirits, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.P_Recovery), card.GetStat(PlayerAddStat.P_Recovery, tmp), 1))
                {
                    return true;
                }
            }
            else
            {
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.B_LContact), card.GetStat(PlayerAddStat.B_LContact, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.B_RContact), card.GetStat(PlayerAddStat.B_RContact, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.B_Power), card.GetStat(PlayerAddStat.B_Power, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.B_Eye), card.GetStat(PlayerAddStat.B_Eye, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.B_Speed), card.GetStat(PlayerAddStat.B_Speed, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.B_Defense), card.GetStat(PlayerAddStat.B_Defense, tmp), 1))
                {
                    return true;
                }
                if (IsEnableTranningPointUP(trainingPoint, card.GetStat(PlayerAddStat.B_Throw), card.GetStat(PlayerAddStat.B_Throw, tmp), 1))
                {
                    return true;
                }
            }
            return false;
        }

        public static int GetMaxPlayerLevel(int playerKind) => 
            ManageLevelupExpTBL.GetMaxPlayerLevel(playerKind);

        public static int GetPlayerLevelByExp(int playerKind, int playerExp) => 
            ManageLevelupExpTBL.GetLevelByTotalExp(playerKind, playerExp);

        /// <summary>
        /// Level 1 or below needs no experience. A missing row also returns 0.
        /// </summary>
        public static int GetTotalExpByLevel(int playerKind, int level)
        {
            if (level <= 1)
            {
                return 0;
            }
            ManageLevelupExpData data = ManageLevelupExpTBL.GetData(playerKind, level);
            return ((data != null) ? data.levelupTotalExp : 0);
        }

        /// <summary>
        /// Returns how far exp has moved from the current level's total experience toward the next
        /// level's total. A level of 0 or less is first derived from exp. With totals 1000 for
        /// level 5 and 1500 for level 6, exp 1200 gives 200 / 500 = 0.4. The result is clamped to
        /// 0..1.
        /// </summary>
        public static float GetExpRateAtPlayerLevel(int kind, int exp, int level = 0)
        {
            if (level <= 0)
            {
                level = GetPlayerLevelByExp(kind, exp);
            }
            if (level <= 0)
            {
                return 0f;
            }
            int totalExpByLevel = GetTotalExpByLevel(kind, level);
            int num3 = GetTotalExpByLevel(kind, level + 1);
            return Mathf.Clamp01((float) (((float) (exp - totalExpByLevel)) / (num3 - totalExpByLevel)));
        }

        public static StadiumData GetStadiumData(int stadiumID) => 
            StadiumTBL.GetData(stadiumID);

        public static string GetStadiumName(int stadiumID)
        {
            StadiumData stadiumData = GetStadiumData(stadiumID);
            return ((stadiumData == null) ? string.Empty : stadiumData.name);
        }

        /// <summary>
        /// Returns 0 for an unknown team; otherwise returns the team's teamGround value, which is
        /// used as the stadium ID.
        /// </summary>
        public static int GetStadiumIDFromTeamID(int teamID)
        {
            TeamListData teamListData = GetTeamListData(teamID);
            if (teamListData == null)
            {
                return 0;
            }
            return teamListData.teamGround;
        }

        /// <summary>
        /// Inning1 maps to 9, Inning4 to 6 and Inning9 to 1. Any other value also maps to 1.
        /// </summary>
        public static int GetInningCountByInningType(Versus.eInningType innType)
        {
            switch (innType)
            {
                case Versus.eInningType.Inning1:
                    return 9;

                case Versus.eInningType.Inning4:
                    return 6;

                case Versus.eInningType.Inning9:
                    return 1;
            }
            return 1;
        }

        /// <summary>
        /// IDs of 0 or less return null without a table lookup.
        /// </summary>
        public static ItemTBLData GetItemData(int itemID) => 
            ((0 >= itemID) ? null : ItemTBL.GetData(itemID));

        public static ItemTBLData GetItemDataByCategory(ITEM_EFFECT_CATEGORY category) => 
            ItemTBL.GetDataByCategory(category);

        /// <summary>
        /// Unlike GetItemData, this looks up any ID and reports effect_none when no row exists.
        /// </summary>
        public static ITEM_EFFECT_CATEGORY GetItemCategoryByID(int itemID)
        {
            ItemTBLData data = ItemTBL.GetData(itemID);
            return ((data != null) ? data.effectCategory : ITEM_EFFECT_CATEGORY.effect_none);
        }

        public static string GetItemName(ItemUnit item, bool isNameMark = true) => 
            GetItemName(item.itemID, item.itemCount, isNameMark);

        /// <summary>
        /// Builds item display text, and the first matching rule wins. Effect category 5 with a
        /// nonzero count appends the count and a suffix string. Category 106 treats nItemCount as a
        /// player ID. Category 22 with no name mark and count 0 shows the club buff value.
        /// Otherwise the item filter chooses money formatting or the "x N" form. An unknown item
        /// returns null.
        /// </summary>
        public static string GetItemName(int nItemUID, int nItemCount = 0, bool isNameMark = true)
        {
            ItemTBLData itemData = GetItemData(nItemUID);
            if (itemData == null)
            {
                return null;
            }
            if ((itemData.itemEffectCategory == 5) && (nItemCount != 0))
            {
                return $"{GetString(itemData.itemName)} {nItemCount}{GetString(936459)}";
            }
            if (itemData.itemEffectCategory == 106)
            {
                // In this branch the count argument holds a player table ID. The format string
                // receives the kind name, the year-and-name text and the constant 1. A missing
                // player gives "--".
                PlayerData data = PlayerTBL.GetData(nItemCount);
                if (data != null)
                {
                    return string.Format(GetString(900090), PlayerDefineKindTBL.GetKindNameKor(data.kind), Card.Utility.GetPlayerYearAndName(data), 1);
                }
                return "--";
            }
            if (((itemData.itemEffectCategory == 22) && !isNameMark) && (nItemCount == 0))
            {
                ClubBuffData buffData = ClubBuffTBL.GetData(itemData.itemEffectValue);
                if (buffData != null)
                {
                    // Buff type 1 shows the raw value followed by a percent sign, and type 2 shows
                    // "+" before the money-formatted value. Any other type, or a missing buff row,
                    // falls through to "--".
                    switch (buffData.buffEffType)
                    {
                        case 1:
                            return $"{buffData.buffValue}%";

                        case 2:
                            return $"+{GetMoneyText(buffData.buffValue)}";
                    }
                }
                return "--";
            }
            string str = string.Empty;
            switch ((ITEM_FILTER)itemData.itemFilter)
            {
                case ITEM_FILTER.GameMoney:
                case ITEM_FILTER.Cash:
                case ITEM_FILTER.Mileage:
                    // For money-type filters, without a name mark only the amount is shown, so
                    // 1500 becomes "1,500" under a comma-grouping culture. With the mark, a count
                    // of 0 or less shows just the name; otherwise the amount comes before the
                    // name.
                    if (!isNameMark)
                    {
                        str = GetMoneyText(nItemCount);
                    }
                    else if (nItemCount <= 0)
                    {
                        str = GetString(itemData.itemName);
                    }
                    else
                    {
                        str = $"{GetMoneyText(nItemCount)} {GetString(itemData.itemName)}";
                    }
                    break;

                default:
                    // For other filters, without a name mark the text is "x N" even when N is 0.
                    // With the mark, count 0 shows the bare name and any other count shows the
                    // name followed by " x N".
                    if (!isNameMark)
                    {
                        str = $"x {nItemCount}";
                    }
                    else if (nItemCount == 0)
                    {
                        str = GetString(itemData.itemName);
                    }
                    else
                    {
                        str = $"{GetString(itemData.itemName)} x {nItemCount}";
                    }
                    break;
            }
            return str;
        }

        public static string GetItemIconName(int nItemUID)
        {
            ItemTBLData itemData = GetItemData(nItemUID);
            return ((itemData == null) ? string.Empty : itemData.itemIcon);
        }

        public static int GetMyItemCount(ITEM_EFFECT_CATEGORY category) => 
            itemMgr.GetItemCountByEffCategory((int) category);

        /// <summary>
        /// The list comes from the item manager's out parameter; this helper does not create one.
        /// </summary>
        public static List<ItemData> GetMyItemList(ITEM_EFFECT_CATEGORY category)
        {
            List<ItemData> lstItem = null;
            itemMgr.GatherItemByEffCategory((int) category, out lstItem);
            return lstItem;
        }

        public static PlayerEquipData GetEquipData(int itemID)
        {
            ItemTBLData itemData = ItemTBL.GetData(itemID);
            return GetEquipData(itemData);
        }

        /// <summary>
        /// A null item row gives null; otherwise the item's effect value is used as the key into
        /// the equipment table.
        /// </summary>
        public static PlayerEquipData GetEquipData(ItemTBLData itemData)
        {
            if (itemData != null)
            {
                return EquipListTBL.GetData(itemData.itemEffectValue);
            }
            return null;
        }

        /// <summary>
        /// Returns false when either the item row or its equipment row is missing. pEquipData is
        /// null unless the equipment row was found.
        /// </summary>
        public static bool GetEquipData(int itemUID, out PlayerEquipData pEquipData)
        {
            pEquipData = null;
            ItemTBLData data = ItemTBL.GetData(itemUID);
            if (data == null)
            {
                return false;
            }
            pEquipData = EquipListTBL.GetData(data.itemEffectValue);
            return (pEquipData != null);
        }

        /// <summary>
        /// Gathers owned items of effect category 7. It keeps those whose equipment row is marked
        /// for pitchers, or for batters when bPitcher is false. Items without an equipment row are
        /// dropped.
        /// </summary>
        public static List<ItemData> GetEquipList(bool bPitcher)
        {
            List<ItemData> lstItem = null;
            Singleton<ItemManager>.Inst.GatherItemByEffCategory(7, out lstItem);
            List<ItemData> list2 = new List<ItemData>();
            foreach (ItemData data in lstItem)
            {
                PlayerEquipData data3 = EquipListTBL.GetData(data.nItemEffValue);
                if (data3 != null)
                {
                    if (bPitcher)
                    {
                        if (data3.isPitcher)
                        {
                            list2.Add(data);
                        }
                        continue;
                    }
                    if (data3.isBatter)
                    {
                        list2.Add(data);
                    }
                }
            }
            return list2;
        }

        /// <summary>
        /// Returns "-" when the grade has no row. The item overload below uses the same fallback
        /// when the item has no equipment row.
        /// </summary>
        public static string GetEquipGradeIconName(int equipGrade)
        {
            string iconName = "-";
            EquipGradeData data = EquipGradeTBL.GetData(equipGrade);
            if (data != null)
            {
                iconName = data.gradeIcon;
            }
            return iconName;
        }

        public static string GetEquipGradeIconName(ItemTBLData itemData)
        {
            string iconName = "-";
            PlayerEquipData equipData = GetEquipData(itemData);
            if (equipData != null)
            {
                iconName = equipData.gradeIcon;
            }
            return iconName;
        }

        /// <summary>
        /// Loads the named atlas prefab from the UIAtlas asset group. Unity's overloaded null
        /// comparison makes a missing or destroyed object return null.
        /// </summary>
        public static UIAtlas GetEquipAtlas()
        {
            GameObject obj2 = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_EQUIP");
            if (null == obj2)
            {
                return null;
            }
            return obj2.GetComponent<UIAtlas>();
        }

        public static UIAtlas GetCommonAtlas()
        {
            GameObject obj2 = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_Common");
            if (null == obj2)
            {
                return null;
            }
            return obj2.GetComponent<UIAtlas>();
        }

        public static string GetSkillGradeIcon(int skillGrade)
        {
            string iconName = "-";
            SkillGradeData data = SkillGradeTBL.GetData(skillGrade);
            if (data != null)
            {
                iconName = data.gradeIcon;
            }
            return iconName;
        }

        /// <summary>
        /// Returns a validation code, checked in this order: 1 for null or empty; 2 for a single
        /// character; 3 for any character outside ASCII letters, digits and the ㄱ..힣 range; 4 for
        /// any character outside the Hangul sets; 5 for more than 7 characters; 0 for valid. ASCII
        /// names pass check 3 but then fail check 4, so "ab1" yields 4.
        /// </summary>
        public static int OnCheckName(string szName)
        {
            if ((szName == null) || (szName.Length == 0))
            {
                return 1;
            }
            if ((szName.Length < 2) && (szName.Length > 0))
            {
                return 2;
            }
            if (IsCheckSpecialText(szName))
            {
                return 3;
            }
            if (!IsKorean(szName))
            {
                return 4;
            }
            if (szName.Length > 7)
            {
                return 5;
            }
            return 0;
        }

        /// <summary>
        /// An empty string has no failing character and returns true. The loop keeps going after a
        /// failure, but the answer cannot switch back to true.
        /// </summary>
        public static bool IsKorean(string _teamName)
        {
            bool flag = true;
            foreach (char ch in _teamName)
            {
                if (!IsKoreanChar(ch))
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Accepts the Unicode Hangul Syllables block U+AC00..U+D7A3 and the Hangul Compatibility
        /// Jamo range U+3131..U+318E.
        /// </summary>
        public static bool IsKoreanChar(char ch)
        {
            if (((0xac00 <= ch) && (ch <= 0xd7a3)) || ((0x3131 <= ch) && (ch <= 0x318e)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when any character falls outside the class, so a single space or punctuation mark
        /// marks the name as special.
        /// </summary>
        public static bool IsCheckSpecialText(string _idName) => 
            Regex.IsMatch(_idName, "[^A-Za-z0-9ㄱ-힣]", RegexOptions.IgnoreCase);

        /// <summary>
        /// Uses the name-language setting rather than the UI language. Like GetString, it shows the
        /// numeric ID when nothing is found.
        /// </summary>
        public static string GetPlayerString(int stringID)
        {
            string playerString = AppString.GetPlayerString(stringID, (int) GameSetting.Name_Language);
            if (!string.IsNullOrEmpty(playerString))
            {
                return playerString;
            }
            return stringID.ToString();
        }

        public static string GetString(int textID) => 
            GetString(textID, (int) GameSetting.Language);

        public static string GetString(uint stringID) => 
            GetString((int) stringID);

        /// <summary>
        /// An empty or missing translation is replaced by the ID itself, so an untranslated label
        /// shows as a number rather than a blank.
        /// </summary>
        public static string GetString(int stringID, int country)
        {
            string str = AppString.GetString(stringID, country);
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }
            return stringID.ToString();
        }

        /// <summary>
        /// string.Format throws a FormatException when the localized text refers to more arguments
        /// than are passed in.
        /// </summary>
        public static string GetStringFormat(int stringID, params object[] args) => 
            string.Format(GetString(stringID), args);

        public static string GetStringFormat(uint stringID, params object[] args) => 
            GetStringFormat((int) stringID, args);

        public static string GetRandomStringTip(int contryType = 0) => 
            StringTipTBL.GetRandomTip(contryType);

        public static string GetRandomLoadingImage() => 
            CommonLoadingImgTBL.GetRandomImage();

        public static string GetWithdrawalComment() => 
            GetString(936331);

        /// <summary>
        /// Builds a fixed multi-line notice: a colored heading line, a red line, a blank line, two
        /// plain lines, another blank line, then four plain lines. Only the first two lines go
        /// through UIColor.ToString.
        /// </summary>
        public static string GetWithdrawalText()
        {
            string str = string.Empty;
            UIColor color = new UIColor(0x95, 210, 0xff);
            str = str + color.ToString(GetString(936364));
            str = str + "\n";
            str = str + new UIColor(255, 0, 0).ToString(GetString(936365));
            str = str + "\n";
            str = str + "\n";
            str = str + GetString(936366);
            str = str + "\n";
            str = str + GetString(936367);
            str = str + "\n";
            str = str + "\n";
            str = str + GetString(936368);
            str = str + "\n";
            str = str + GetString(936369);
            str = str + "\n";
            str = str + GetString(936370);
            return (str + "\n" + GetString(936371));
        }

        public static string GetBroadCastMessage(byte btObtainType) => 
            CommonBroadCastTBL.GetMsgFormat(btObtainType);

        /// <summary>
        /// Pitching stats map to one consecutive string ID run and batting stats to the next, with
        /// right contact before left contact. Unknown stats return an empty string.
        /// </summary>
        public static string GetStatName(UnitEnum.PlayerStat statType)
        {
            switch (statType)
            {
                case UnitEnum.PlayerStat.P_Power:
                    return GetString(900000);

                case UnitEnum.PlayerStat.P_Control:
                    return GetString(900001);

                case UnitEnum.PlayerStat.P_Movement:
                    return GetString(900002);

                case UnitEnum.PlayerStat.P_Speed:
                    return GetString(900003);

                case UnitEnum.PlayerStat.P_Stamina:
                    return GetString(900004);

                case UnitEnum.PlayerStat.P_Spirits:
                    return GetString(900005);

                case UnitEnum.PlayerStat.P_Recovery:
                    return GetString(900006);

                case UnitEnum.PlayerStat.B_RContact:
                    return GetString(900007);

                case UnitEnum.PlayerStat.B_LContact:
                    return GetString(900008);

                case UnitEnum.PlayerStat.B_Power:
                    return GetString(900009);

                case UnitEnum.PlayerStat.B_Eye:
                    return GetString(900010);

                case UnitEnum.PlayerStat.B_Speed:
                    return GetString(900011);

                case UnitEnum.PlayerStat.B_Defense:
                    return GetString(900012);

                case UnitEnum.PlayerStat.B_Throw:
                    return GetString(900013);
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same IDs as GetStatName for the matching stats, but an unknown stat returns
        /// null instead of an empty string.
        /// </summary>
        public static string GetAddStatName(PlayerAddStat statType)
        {
            switch (statType)
            {
                case PlayerAddStat.P_Power:
                    return GetString(900000);

                case PlayerAddStat.P_Control:
                    return GetString(900001);

                case PlayerAddStat.P_Movement:
                    return GetString(900002);

                case PlayerAddStat.P_Speed:
                    return GetString(900003);

                case PlayerAddStat.P_Stamina:
                    return GetString(900004);

                case PlayerAddStat.P_Spirits:
                    return GetString(900005);

                case PlayerAddStat.P_Recovery:
                    return GetString(900006);

                case PlayerAddStat.B_RContact:
                    return GetString(900007);

                case PlayerAddStat.B_LContact:
                    return GetString(900008);

                case PlayerAddStat.B_Power:
                    return GetString(900009);

                case PlayerAddStat.B_Eye:
                    return GetString(900010);

                case PlayerAddStat.B_Speed:
                    return GetString(900011);

                case PlayerAddStat.B_Defense:
                    return GetString(900012);

                case PlayerAddStat.B_Throw:
                    return GetString(900013);
            }
            return null;
        }

        /// <summary>
        /// This enum has a single contact stat with its own string ID. Its speed, defense and throw
        /// entries reuse the batter IDs. Unknown values give an empty string.
        /// </summary>
        public static string GetAddStatName(AddStatType statType)
        {
            switch (statType)
            {
                case AddStatType.P_Power:
                    return GetString(900000);

                case AddStatType.P_Control:
                    return GetString(900001);

                case AddStatType.P_Movement:
                    return GetString(900002);

                case AddStatType.P_Speed:
                    return GetString(900003);

                case AddStatType.P_Stamina:
                    return GetString(900004);

                case AddStatType.P_Spirits:
                    return GetString(900005);

                case AddStatType.P_Recovery:
                    return GetString(900006);

                case AddStatType.B_Contact:
                    return GetString(929065);

                case AddStatType.B_Power:
                    return GetString(900009);

                case AddStatType.B_BattingEye:
                    return GetString(900010);

                case AddStatType.C_Speed:
                    return GetString(900011);

                case AddStatType.C_Defense:
                    return GetString(900012);

                case AddStatType.C_Throw:
                    return GetString(900013);
            }
            return string.Empty;
        }

        /// <summary>
        /// Two switches run in sequence, pitching records first and then batting records, and the
        /// first match returns. P_OpponentBat yields an empty string, and B_StealTry and
        /// B_StealSuccess share one string ID. Anything unmatched returns an empty string.
        /// </summary>
        public static string GetRecordName(UnitEnum.PlayerRecord recordType)
        {
            switch (recordType)
            {
                case UnitEnum.PlayerRecord.P_Game:
                    return GetString(900100);

                case UnitEnum.PlayerRecord.P_Outs:
                    return GetString(900119);

                case UnitEnum.PlayerRecord.P_Win:
                    return GetString(900121);

                case UnitEnum.PlayerRecord.P_Lose:
                    return GetString(900123);

                case UnitEnum.PlayerRecord.P_Save:
                    return GetString(900124);

                case UnitEnum.PlayerRecord.P_OpponentBat:
                    return string.Empty;

                case UnitEnum.PlayerRecord.P_SacrificeHit:
                    return GetString(900125);

                case UnitEnum.PlayerRecord.P_PHit:
                    return GetString(900126);

                case UnitEnum.PlayerRecord.P_PHomerun:
                    return GetString(900127);

                case UnitEnum.PlayerRecord.P_PRuns:
                    return GetString(900128);

                case UnitEnum.PlayerRecord.P_PStrikeOut:
                    return GetString(900129);

                case UnitEnum.PlayerRecord.P_Balls:
                    return GetString(900110);

                case UnitEnum.PlayerRecord.P_BallD:
                    return GetString(900111);

                case UnitEnum.PlayerRecord.P_QS:
                    return GetString(900130);

                case UnitEnum.PlayerRecord.P_CG:
                    return GetString(900131);

                case UnitEnum.PlayerRecord.P_SHO:
                    return GetString(900132);

                case UnitEnum.PlayerRecord.P_Inning:
                    return GetString(900133);

                case UnitEnum.PlayerRecord.P_BSD:
                    return GetString(900134);

                case UnitEnum.PlayerRecord.P_ERA:
                    return GetString(900135);

                case UnitEnum.PlayerRecord.P_OBA:
                    return GetString(900136);

                case UnitEnum.PlayerRecord.P_WHIP:
                    return GetString(900137);

                case UnitEnum.PlayerRecord.P_Hold:
                    return GetString(900147);
            }
            switch (recordType)
            {
                case UnitEnum.PlayerRecord.B_Game:
                    return GetString(900100);

                case UnitEnum.PlayerRecord.B_Bat:
                    return GetString(900101);

                case UnitEnum.PlayerRecord.B_SacrificeHit:
                    return GetString(900102);

                case UnitEnum.PlayerRecord.B_Hit1:
                    return GetString(900103);

                case UnitEnum.PlayerRecord.B_Hit2:
                    return GetString(900104);

                case UnitEnum.PlayerRecord.B_Hit3:
                    return GetString(900105);

                case UnitEnum.PlayerRecord.B_Homerun:
                    return GetString(900106);

                case UnitEnum.PlayerRecord.B_RBI:
                    return GetString(900107);

                case UnitEnum.PlayerRecord.B_Runs:
                    return GetString(900108);

                case UnitEnum.PlayerRecord.B_StrikeOut:
                    return GetString(900109);

                case UnitEnum.PlayerRecord.B_Balls:
                    return GetString(900110);

                case UnitEnum.PlayerRecord.B_BallD:
                    return GetString(900111);

                case UnitEnum.PlayerRecord.B_StealTry:
                    return GetString(900112);

                case UnitEnum.PlayerRecord.B_StealSuccess:
                    return GetString(900112);

                case UnitEnum.PlayerRecord.B_AB:
                    return GetString(900113);

                case UnitEnum.PlayerRecord.B_HIT:
                    return GetString(900114);

                case UnitEnum.PlayerRecord.B_AVG:
                    return GetString(900115);

                case UnitEnum.PlayerRecord.B_OBP:
                    return GetString(900116);

                case UnitEnum.PlayerRecord.B_SLG:
                    return GetString(900117);

                case UnitEnum.PlayerRecord.B_OPS:
                    return GetString(900118);
            }
            return string.Empty;
        }

        /// <summary>
        /// A missing row gives 0 points.
        /// </summary>
        public static int GetLevelupGivePoint(int nPlayerKindValue, int nLevelValue)
        {
            ManageLevelupGivePointData data = ManageLevelupGivePointTBL.GetData(nPlayerKindValue, nLevelValue);
            return ((data != null) ? data.levelupGivePoint : 0);
        }

        /// <summary>
        /// Both ends are inclusive: from level 3 to level 5 it adds the points of levels 3, 4 and
        /// 5. Missing rows add 0, and a current level above the next level returns 0.
        /// </summary>
        public static int GetTotalLevelupGivePoint(int nPlayerKindValue, int nCurLevel, int nNextLevel)
        {
            int num = 0;
            for (int i = nCurLevel; i <= nNextLevel; i++)
            {
                num += GetLevelupGivePoint(nPlayerKindValue, i);
            }
            return num;
        }

        /// <summary>
        /// Counts the cards that pass CheckEnchantableCard. Each check scans every card, so the
        /// work grows with the square of the card count.
        /// </summary>
        public static int GetEnchantableCardCount()
        {
            List<PlayerBase> list = new List<PlayerBase>();
            List<PlayerBase> players = cardMgr.GetPlayers();
            for (int i = 0; i < players.Count; i++)
            {
                if (CheckEnchantableCard(players[i]))
                {
                    list.Add(players[i]);
                }
            }
            return list.Count;
        }

        /// <summary>
        /// A non-rental card is enchantable when at least one other non-rental card has the same
        /// playerID and both cards are below enchant 10. Copies at enchant 9 and 4 give true; if
        /// the only other copy is at 10, the result is false.
        /// </summary>
        public static bool CheckEnchantableCard(PlayerBase pBase)
        {
            if (pBase.isRentalCard)
            {
                return false;
            }
            foreach (PlayerBase base2 in cardMgr.GetPlayers())
            {
                if (!base2.isRentalCard && (pBase.uniqueID != base2.uniqueID))
                {
                    if (pBase.playerID == base2.playerID)
                    {
                        if (10 <= pBase.playerEnchant)
                        {
                            continue;
                        }
                        if (10 <= base2.playerEnchant)
                        {
                            continue;
                        }
                        return true;
                    }
                    continue;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the count outright, unlike CheckCondition, which adds a delta. The mark is on
        /// exactly when the stored count is positive, and then the manager recomputes all marks.
        /// The ClubNoticeType overload below does the same.
        /// </summary>
        public static void SetNoticeMarkData(NoticeType eType, int count)
        {
            notiMarkMgr.SetNotiData(eType, count);
            bool active = false;
            if (0 < notiMarkMgr.GetNotiData(eType))
            {
                active = true;
            }
            notiMarkMgr.OnMarkState(eType, active);
            notiMarkMgr.CheckNoticeMark();
        }

        public static void SetNoticeMarkData(ClubNoticeType eType, int count)
        {
            notiMarkMgr.SetNotiData(eType, count);
            bool active = false;
            if (0 < notiMarkMgr.GetNotiData(eType))
            {
                active = true;
            }
            notiMarkMgr.OnMarkState(eType, active);
            notiMarkMgr.CheckNoticeMark();
        }

        /// <summary>
        /// Turns the enchant mark on and returns at the first enchantable card. The mark is turned
        /// off only when no card qualifies.
        /// </summary>
        public static void CheckNoticeMark_Enchant()
        {
            using (List<PlayerBase>.Enumerator enumerator = cardMgr.GetPlayers().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (CheckEnchantableCard(enumerator.Current))
                    {
                        notiMarkMgr.OnMarkState(NoticeType.Enchant, true);
                        notiMarkMgr.CheckNoticeMark();
                        return;
                    }
                }
            }
            notiMarkMgr.OnMarkState(NoticeType.Enchant, false);
            notiMarkMgr.CheckNoticeMark();
        }

        /// <summary>
        /// A count of 0 means clear: the delta becomes the negative of the stored count, so
        /// CheckCondition lands on 0 and the mark turns off. A stored 4 with count 0 gives 4 + (-4)
        /// = 0; a stored 4 with count 2 gives 6. The NewDailyMission and Friend helpers use the
        /// same rule.
        /// </summary>
        public static void CheckNoticeMark_Mail(int count)
        {
            if (count == 0)
            {
                count = -1 * notiMarkMgr.GetNotiData(NoticeType.Mail);
            }
            CheckCondition(NoticeType.Mail, count);
        }

        /// <summary>
        /// Sets the inventory mark directly from the argument without storing a count.
        /// </summary>
        public static void CheckNoticeMark_Inventory(bool bActive = false)
        {
            notiMarkMgr.OnMarkState(NoticeType.Inventory, bActive);
            notiMarkMgr.CheckNoticeMark();
        }

        public static void CheckNoticeMark_Auction(int count)
        {
            CheckCondition(NoticeType.Auction, count);
        }

        /// <summary>
        /// Stores count plus addCount as an absolute value instead of adding it to the current
        /// count.
        /// </summary>
        public static void CheckNoticeMark_DailyMission(int count, int addCount = 0)
        {
            notiMarkMgr.SetNotiData(NoticeType.DailyMission, count + addCount);
            bool active = false;
            if (0 < notiMarkMgr.GetNotiData(NoticeType.DailyMission))
            {
                active = true;
            }
            notiMarkMgr.OnMarkState(NoticeType.DailyMission, active);
            notiMarkMgr.CheckNoticeMark();
        }

        public static void CheckNoticeMark_NewDailyMission(int count)
        {
            if (count == 0)
            {
                count = -1 * notiMarkMgr.GetNotiData(NoticeType.NewDailyMission);
            }
            CheckCondition(NoticeType.NewDailyMission, count);
        }

        public static void CheckNoticeMark_Achievement(int count)
        {
            CheckCondition(NoticeType.Achievement, count);
        }

        public static void CheckNoticeMark_HallofFame(int count)
        {
            CheckCondition(NoticeType.HallofFame, count);
        }

        public static void CheckNoticeMark_Collection()
        {
            // Takes the mark state directly from the collection manager rather than from a stored
            // count.
            bool active = collectionMgr.GetNotice();
            notiMarkMgr.OnMarkState(NoticeType.Collection, active);
            notiMarkMgr.CheckNoticeMark();
        }

        public static void CheckNoticeMark_Roulette()
        {
            // The mark stays on while at least one free roulette spin remains.
            bool active = (Singleton<RouletteManager>.Inst.freeRouletteCount > 0);
            notiMarkMgr.OnMarkState(NoticeType.Roulette, active);
            notiMarkMgr.CheckNoticeMark();
        }

        public static void CheckNoticeMark_Friend(int count)
        {
            if (count == 0)
            {
                count = -1 * notiMarkMgr.GetNotiData(NoticeType.Friend);
            }
            CheckCondition(NoticeType.Friend, count);
        }

        /// <summary>
        /// Adds count to the stored value, so a negative count lowers it. The mark is on only while
        /// the result stays above 0.
        /// </summary>
        public static void CheckCondition(NoticeType eType, int count)
        {
            notiMarkMgr.SetNotiData(eType, notiMarkMgr.GetNotiData(eType) + count);
            bool active = false;
            if (0 < notiMarkMgr.GetNotiData(eType))
            {
                active = true;
            }
            notiMarkMgr.OnMarkState(eType, active);
            notiMarkMgr.CheckNoticeMark();
        }

        public static void CheckCondition(ClubNoticeType eType, int count)
        {
            notiMarkMgr.SetNotiData(eType, notiMarkMgr.GetNotiData(eType) + count);
            bool active = false;
            if (0 < notiMarkMgr.GetNotiData(eType))
            {
                active = true;
            }
            notiMarkMgr.OnMarkState(eType, active);
            notiMarkMgr.CheckNoticeMark();
        }

        /// <summary>
        /// Checks the manager for null first, which the other notice helpers do not.
        /// </summary>
        public static void CheckNoticeMark()
        {
            if (notiMarkMgr != null)
            {
                notiMarkMgr.CheckNoticeMark();
            }
        }

        /// <summary>
        /// Writes zero for every integer value from NoticeType.Auction up to Max and from
        /// ClubNoticeType.ClubWeeklyMission up to MAX. Mark states are not changed here, so a later
        /// CheckNoticeMark or per-type update is needed to refresh them.
        /// </summary>
        public static void ClearNotiData()
        {
            if (notiMarkMgr != null)
            {
                for (NoticeType type = NoticeType.Auction; type < NoticeType.Max; type++)
                {
                    notiMarkMgr.SetNotiData(type, 0);
                }
                for (ClubNoticeType type2 = ClubNoticeType.ClubWeeklyMission; type2 < ClubNoticeType.MAX; type2++)
                {
                    notiMarkMgr.SetNotiData(type2, 0);
                }
            }
        }

        /// <summary>
        /// Sort order: overall descending, then enchant descending (arguments swapped), then name
        /// ascending, then uniqueID descending as the final tie-break.
        /// </summary>
        public static int GetMultiCompare(PlayerBase left, PlayerBase right)
        {
            int num = CompareByOverRall(left, right);
            if (num == 0)
            {
                num = CompareByEnchant(right, left);
            }
            if (num == 0)
            {
                num = CompareByName(left, right);
            }
            if (num == 0)
            {
                num = CompareByUniqueID(right, left);
            }
            return num;
        }

        /// <summary>
        /// Groups cards by ascending playerID, and orders cards of the same player by overall
        /// descending.
        /// </summary>
        public static int GetMultiCompareForEnchant(PlayerBase left, PlayerBase right)
        {
            int num = CompareByPlayerID(left, right);
            if (num == 0)
            {
                return CompareByOverRall(left, right);
            }
            return num;
        }

        /// <summary>
        /// Sort order: enchant descending, then name ascending (DesCompareByName with swapped
        /// arguments reverses twice), then team number and position descending, then uniqueID
        /// descending.
        /// </summary>
        public static int GetAuctionCompare(PlayerBase left, PlayerBase right)
        {
            int num = CompareByEnchant(right, left);
            if (num == 0)
            {
                num = DesCompareByName(right, left);
            }
            if (num == 0)
            {
                num = CompareByTeam(right, left);
            }
            if (num == 0)
            {
                num = CompareByPosition(right, left);
            }
            if (num == 0)
            {
                num = CompareByUniqueID(right, left);
            }
            return num;
        }

        /// <summary>
        /// Uses the "n0" specifier: the current culture's group separators and no decimals, so
        /// 1234567 becomes "1,234,567" under an English culture.
        /// </summary>
        public static string GetMoneyText(long nMoney) => 
            $"{nMoney:n0}";

        /// <summary>
        /// Extension method. The grade emblem atlas is loaded only when iconName is non-empty and
        /// the sprite has no atlas or no atlas texture. The sprite name is set in every case, with
        /// "_128" appended for the 128 size, so icon X at IconSize_128 becomes "X_128". Returns
        /// false only for a null sprite.
        /// </summary>
        public static bool SetGradeEmblemAtlas(this UISprite uiImage, string iconName, UnitEnum.IconSize size = UnitEnum.IconSize.IconSize_64)
        {
            if (!(uiImage != null))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(iconName) && ((null == uiImage.atlas) || (null == uiImage.atlas.texture)))
            {
                uiImage.atlas = GetUIAtlas("GredeEmblem");
                uiImage.spriteName = $"{iconName}{((size != UnitEnum.IconSize.IconSize_128) ? string.Empty : "_128")}";
                uiImage.MarkAsChanged();
            }
            uiImage.spriteName = $"{iconName}{((size != UnitEnum.IconSize.IconSize_128) ? string.Empty : "_128")}";
            return true;
        }

        /// <summary>
        /// Follows the same pattern as SetGradeEmblemAtlas, using the event emblem atlas and no
        /// size suffix.
        /// </summary>
        public static bool SetEventEmblemAtlas(UISprite uiImage, string iconName)
        {
            if (!(uiImage != null))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(iconName) && ((null == uiImage.atlas) || (null == uiImage.atlas.texture)))
            {
                uiImage.atlas = GetUIAtlas("EventEmblem");
                uiImage.spriteName = iconName;
                uiImage.MarkAsChanged();
            }
            uiImage.spriteName = iconName;
            return true;
        }

        /// <summary>
        /// Follows the same pattern as SetEventEmblemAtlas, using the mission package atlas.
        /// </summary>
        public static bool SetMissionPackageEmblemAtlas(UISprite uiImage, string iconName)
        {
            if (!(uiImage != null))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(iconName) && ((null == uiImage.atlas) || (null == uiImage.atlas.texture)))
            {
                uiImage.atlas = GetUIAtlas("A_MissionPackage");
                uiImage.spriteName = iconName;
                uiImage.MarkAsChanged();
            }
            uiImage.spriteName = iconName;
            return true;
        }

        public static UIAtlas GetUIAtlas(string atlasName)
        {
            GameObject obj2 = AssetLoader.LoadAsset<GameObject>("UIAtlas", atlasName);
            if (null == obj2)
            {
                return null;
            }
            return obj2.GetComponent<UIAtlas>();
        }

        /// <summary>
        /// Ranks 1 to 3 get their own colors. Any other rank, including 0, uses
        /// CustomColor.Color_08.
        /// </summary>
        public static UIColor GetColorByRankBG(int rank)
        {
            if (rank == 3)
            {
                return new UIColor(0x84, 0x44, 0x35);
            }
            if (rank == 2)
            {
                return CustomColor.Color_04;
            }
            if (rank == 1)
            {
                return new UIColor(170, 0x8d, 0x53);
            }
            return CustomColor.Color_08;
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing passes the filter, so callers have
        /// to test for null before using the result.
        /// </summary>
        public static List<T> Filter<T>(List<T> lst, Filtering<T> filter)
        {
            List<T> list = new List<T>();
            for (int i = 0; i < lst.Count; i++)
            {
                bool flag = filter(lst[i]);
                if (flag)
                {
                    list.Add(lst[i]);
                }
            }
            if (0 >= list.Count)
            {
                return null;
            }
            return list;
        }

        public static string GetGradeRating(int value)
        {
            PlayerDefinePitchGradeData data = PlayerDefinePitchColorTBL.GetData(value);
            if (data != null)
            {
                return data.grade;
            }
            return string.Empty;
        }

        public static string GetPositionGrade(int value)
        {
            PlayerDefinePositionGradeData data = PlayerDefinePositionColorTBL.GetData(value);
            if (data != null)
            {
                return data.grade;
            }
            return string.Empty;
        }

        /// <summary>
        /// A missing item row returns null without trying to load a texture.
        /// </summary>
        public static Texture2D GetItemIcon(int nItemUID)
        {
            ItemTBLData itemData = ItemTBL.GetData(nItemUID);
            return ((itemData == null) ? null : GetItemIcon(itemData.itemIcon));
        }

        /// <summary>
        /// Loads from the path Texture/Icon/ followed by the icon name.
        /// </summary>
        public static Texture2D GetItemIcon(string strIconName) => 
            AssetLoader.LoadAsset<Texture2D>($"Texture/Icon/{strIconName}");

        public static string GetTeamDeckGrade(TeamDeck.Grade grade) => 
            $"CLASS_{grade.ToString()}";

        /// <summary>
        /// Scales the value to a percentage with precision extra digits, truncates it, then scales
        /// back, so values are cut off rather than rounded. For 0.1234 at precision 1: 0.1234 × 10
        /// × 100 = 123.4, truncated to 123, times 0.1 gives 12.3, shown as "12.3%".
        /// </summary>
        public static string GetPercentString(float value, int precision = 0)
        {
            float num = value * (((float) Math.Pow(10.0, precision))) * 100f;
            int num2 = (int) num;
            double num3 = Math.Pow(10.0, -precision);
            double num4 = num2 * num3;
            string format = "{0:F" + precision + "}%";
            return string.Format(format, num4);
        }

        /// <summary>
        /// Clamps the ratio to 0..1 first, so the result never exceeds 100%. For 1 of 3 at
        /// precision 0: 0.333… × 100 = 33.3, truncated to 33, shown as "33%".
        /// </summary>
        public static string GetPercentString(int minValue, int maxValue, int precision = 0)
        {
            double num = Mathf.Clamp01((((float) minValue)) / maxValue);
            int num2 = (int) (num * Math.Pow(10.0, precision) * 100.0);
            double num3 = Math.Pow(10.0, -precision);
            double num4 = num2 * num3;
            string format = "{0:F" + precision + "}%";
            return string.Format(format, num4);
        }

        /// <summary>
        /// Reads the live match: the attacking team's current batter, or the defending team's
        /// pitcher.
        /// </summary>
        public static IRecord GetRecord(bool isBatter)
        {
            Match.GameManager gameMgr = Match.Instance.gameMgr;
            if (isBatter)
            {
                return GetRecord(gameMgr.attackTeam.curBatter);
            }
            return GetRecord(gameMgr.defenseTeam.pitcher);
        }

        /// <summary>
        /// Season and Versus games use the player's total record unless the game is an all-star
        /// one, which uses the split batter or pitcher record. Home-run mode builds a new
        /// RealRecord from the player's card on every call. All other modes use the split record.
        /// </summary>
        public static IRecord GetRecord(Match.Player player)
        {
            Match.GameManager gameMgr = Match.Instance.gameMgr;
            Match.GameMode gameMode = Match.Instance.gameMode;
            switch (gameMode)
            {
                case Match.GameMode.Season:
                case Match.GameMode.Versus:
                    if (!gameMgr.isAllStar)
                    {
                        return player.totalRec;
                    }
                    if (!player.isPitcher)
                    {
                        return player.sBatterRec;
                    }
                    return player.sPitcherRec;

                case Match.GameMode.HomerunMode:
                {
                    return new RealRecord(player.playerBase);
                }
            }
            if (!player.isPitcher)
            {
                return player.sBatterRec;
            }
            return player.sPitcherRec;
        }

        public static bool IsValidRoster(int roster) => 
            rosterMgr.IsValidRoster(roster);

        /// <summary>
        /// Toggles between rosters 1 and 2 and returns the other one when it is valid. Otherwise it
        /// keeps curRoster. For example, from 1 with roster 2 invalid, it tries 2, then 1, and
        /// stops with 1. A roster other than 1 or 2 stops and keeps curRoster once the roster after
        /// it would be checked a second time.
        /// </summary>
        public static int GetChangeRoster(int curRoster)
        {
            int num = curRoster;
            int next = curRoster + 1;
            while (num != next)
            {
                switch (curRoster)
                {
                    case 1:
                        next = 2;
                        break;

                    case 2:
                        next = 1;
                        break;
                }
                if ((curRoster != num) && (next == num + 1))
                {
                    break;
                }
                if (IsValidRoster(next))
                {
                    return next;
                }
                curRoster = next;
            }
            return num;
        }

        /// <summary>
        /// Roster 1 picks its sprite name from isRosterAdd. Roster 2 has a single name, and any
        /// other roster gives "--". The horizontal and vertical variants below follow the same
        /// rule.
        /// </summary>
        public static string GetRosterBarName(int roster)
        {
            switch (roster)
            {
                case 1:
                    if (!isRosterAdd)
                    {
                        return "ROSTER_A";
                    }
                    return "ROSTER_A_ON";

                case 2:
                    return "ROSTER_B";
            }
            return "--";
        }

        public static string GetRosterHorizonName(int roster)
        {
            switch (roster)
            {
                case 1:
                    if (!isRosterAdd)
                    {
                        return "BTN_ROSTER_A_3";
                    }
                    return "BTN_ROSTER_A_4";

                case 2:
                    return "BTN_ROSTER_B_1";
            }
            return "--";
        }

        public static string GetRosterVerticalName(int roster)
        {
            switch (roster)
            {
                case 1:
                    if (!isRosterAdd)
                    {
                        return "BTN_ROSTER_A_1";
                    }
                    return "BTN_ROSTER_A_2";

                case 2:
                    return "BTN_ROSTER_B";
            }
            return "--";
        }

        /// <summary>
        /// Sums the price of every card in the roster into a long.
        /// </summary>
        public static long GetRosterPrice(int roster)
        {
            List<PlayerBase> list = cardMgr.GetRosterPlayers(roster);
            long num = 0L;
            foreach (PlayerBase base2 in list)
            {
                num += base2.price;
            }
            return num;
        }

        /// <summary>
        /// The item's effect value keys the uniform spec table, and the spec's UniqueID is
        /// returned. A non-positive item ID or any missing row gives 0.
        /// </summary>
        public static int GetUniformSpecID(int itemID)
        {
            ItemTBLData itemUID = (0 >= itemID) ? null : ItemTBL.GetData(itemID);
            if (itemUID == null)
            {
                return 0;
            }
            UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(itemUID.itemEffectValue);
            return ((buffInfo != null) ? buffInfo.UniqueID : 0);
        }

        /// <summary>
        /// Picks the away or home uniform of the spec. A positive specID that yields no uniform
        /// logs an error and returns 0; a specID of 0 or less returns 0 without logging.
        /// </summary>
        public static int GetGameUniformID(FieldType fieldType, int specID)
        {
            int num = 0;
            if (0 < specID)
            {
                UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(specID);
                if (buffInfo != null)
                {
                    switch (fieldType)
                    {
                        case FieldType.Away:
                            num = buffInfo.AwayUniformID;
                            break;

                        case FieldType.Home:
                            num = buffInfo.HomeUniformID;
                            break;
                    }
                }
                if (num <= 0)
                {
                    Debug.LogErrorFormat("[ERRROR] GetUniformID  : {0}, {1}, {2}", new object[] { specID, fieldType, num });
                }
            }
            return num;
        }

        /// <summary>
        /// When the spec gives no uniform, falls back to the team's own uniform list, indexed by
        /// the numeric value of fieldType.
        /// </summary>
        public static int GetGameUniformID(FieldType fieldType, int specID, int teamID)
        {
            int gameUniformID = GetGameUniformID(fieldType, specID);
            if (gameUniformID <= 0)
            {
                TeamListData data = TeamListTBL.GetData(teamID);
                if (data != null)
                {
                    gameUniformID = data.teamUniform[(int) fieldType];
                }
            }
            return gameUniformID;
        }

        public static void SetUniformBuff(Match.TeamInfo teamInfo)
        {
            foreach (PlayerBase base2 in teamInfo.players)
            {
                base2.SetUniformState(teamInfo.teamUniformID);
            }
        }

        /// <summary>
        /// Applies the roster's uniform item when one exists and has not expired; otherwise it
        /// applies 0. A null roster is ignored.
        /// </summary>
        public static void RefreshUniformToRoster(Roster roster)
        {
            if (roster != null)
            {
                ItemData itemData = itemMgr.GetUniformItemByRosterNo(roster.rosterNo);
                if ((itemData != null) && !itemData.isExpire)
                {
                    roster.ApplyTeamUniform(itemData.nItemID);
                }
                else
                {
                    roster.ApplyTeamUniform(0);
                }
            }
        }

        public static void RefreshUniformToRoster(int rosterNo)
        {
            RefreshUniformToRoster(Singleton<RosterManager>.Inst.FindRoster(rosterNo));
        }

        /// <summary>
        /// Walks roster indices 0 to rosterCount - 1 through the manager's indexer, and only when
        /// the manager reports itself valid.
        /// </summary>
        public static void RefreshUniformToRosterAll()
        {
            if (rosterMgr.isValid)
            {
                for (int i = 0; i < rosterMgr.rosterCount; i++)
                {
                    RefreshUniformToRoster(rosterMgr[i]);
                }
            }
        }

        /// <summary>
        /// An unknown roster number returns a default-constructed IDs value.
        /// </summary>
        public static TeamDeck.IDs GetRosterTeamDeckID(int rosterNo)
        {
            Roster roster = rosterMgr.FindRoster(rosterNo);
            return (!(roster == null) ? roster.teamDeckIDs : new TeamDeck.IDs());
        }

        public static string GetTeamDeckName(int rosterNo, bool nextLine = false) => 
            GetTeamDeckName(rosterMgr.FindRoster(rosterNo), nextLine);

        public static string GetTeamDeckName(Roster roster, bool nextLine = false)
        {
            if (roster == null)
            {
                return string.Empty;
            }
            return GetTeamDeckName(roster.teamDeckIDs, nextLine);
        }

        /// <summary>
        /// Joins the names of the valid deck parts in a fixed order: year, team, kind, enchant.
        /// Only the enchant call passes nextLine, so a line break can appear only before the
        /// enchant name, and only when all three earlier names were found. With nextLine true that
        /// gives "Y T K", a new line, then "E".
        /// </summary>
        public static string GetTeamDeckName(TeamDeck.IDs teamDeckIDs, bool nextLine = false)
        {
            if (!teamDeckIDs.isValid)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            sb.Length = 0;
            int count = 0;
            if (teamDeckIDs.isYearValid)
            {
                AppendByTeamDeckStrings(teamDeckIDs.yearID, sb, ref count, false);
            }
            if (teamDeckIDs.isTeamValid)
            {
                AppendByTeamDeckStrings(teamDeckIDs.teamID, sb, ref count, false);
            }
            if (teamDeckIDs.isKindValid)
            {
                AppendByTeamDeckStrings(teamDeckIDs.kindID, sb, ref count, false);
            }
            if (teamDeckIDs.isEnchantValid)
            {
                AppendByTeamDeckStrings(teamDeckIDs.enchantID, sb, ref count, nextLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A deck ID with no deck row is skipped and leaves count unchanged. A separator goes
        /// before every name except the first; it is a newline only when three names are already
        /// present and nextLine is set.
        /// </summary>
        private static void AppendByTeamDeckStrings(int teamDeckID, StringBuilder sb, ref int count, bool nextLine = false)
        {
            TeamDeckData data = TeamDeck.Utility.FindTeamDeck(teamDeckID);
            if (data != null)
            {
                if (0 < count)
                {
                    if ((count == 3) && (nextLine != false))
                    {
                        sb.Append(Environment.NewLine);
                    }
                    else
                    {
                        sb.Append(" ");
                    }
                }
                sb.Append(GetString(data.stringNo));
                count++;
            }
        }

        /// <summary>
        /// Chains lookups from item to market top rule to its listed players. A zero ID, any
        /// missing row or an empty list returns false. Each listed player becomes a new card built
        /// by PlayerFactory.BuildNewCard.
        /// </summary>
        public static bool GetMarketPlayerList(int itemUID, out List<PlayerBase> players)
        {
            players = new List<PlayerBase>();
            if (itemUID == 0)
            {
                return false;
            }
            ItemTBLData data = ItemTBL.GetData(itemUID);
            if (data == null)
            {
                return false;
            }
            RulePlayerMarketTopData data2 = RulePlayerMarketTopTBL.GetData(data.itemEffectValue);
            if (data2 == null)
            {
                return false;
            }
            List<RulePlayerMarketListData> list = RulePlayerMarketListTBL.GetData(data2.topType1, data2.topType2);
            if (list.Count == 0)
            {
                return false;
            }
            foreach (RulePlayerMarketListData data3 in list)
            {
                players.Add(PlayerFactory.BuildNewCard(data3.playerUID, 1, 0));
            }
            return true;
        }

        public static bool IsShopPackageOptionProduct(int itemUID)
        {
            RulePlayerOptionData data = null;
            return GetShopPackageOptionData(itemUID, out data);
        }

        /// <summary>
        /// data starts as a new instance but is replaced by the table result, so it can be null
        /// after later failures. Returns true only for an OptionCardPack item whose option row
        /// exists with an optionType above 0.
        /// </summary>
        public static bool GetShopPackageOptionData(int itemUID, out RulePlayerOptionData data)
        {
            data = new RulePlayerOptionData();
            if (itemUID == 0)
            {
                return false;
            }
            ItemTBLData data2 = ItemTBL.GetData(itemUID);
            if (data2 == null)
            {
                return false;
            }
            if (data2.effectCategory != ITEM_EFFECT_CATEGORY.OptionCardPack)
            {
                return false;
            }
            data = RulePlayerOptionTBL.GetData(data2.itemEffectValue);
            if (data == null)
            {
                return false;
            }
            if (0 >= data.optionType)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns four bytes in this order: league, division, position and overall sale values.
        /// All four are zero when the item is not a valid option pack.
        /// </summary>
        public static byte[] GetShopPackageOptionSalePer(int itemUID)
        {
            byte[] buffer = new byte[4];
            RulePlayerOptionData data = null;
            if (!GetShopPackageOptionData(itemUID, out data))
            {
                return buffer;
            }
            buffer[0] = data.leagueSale;
            buffer[1] = data.divisionSale;
            buffer[2] = data.positionSale;
            buffer[3] = data.overallSale;
            return buffer;
        }

        public static bool GetShopPackageOptionList(byte optionType, out RulePlayerOptionListData data)
        {
            data = RulePlayerOptionListTBL.GetData(optionType);
            return (data != null);
        }

        /// <summary>
        /// Keeps the option entries whose filterType matches, in table order. Returns false when
        /// the option list is missing or nothing matches.
        /// </summary>
        public static bool GetShopPackageOptionListByFilter(byte optionType, int filterType, out List<RulePlayerOptionListData.OptionFilterInfo> lst)
        {
            lst = new List<RulePlayerOptionListData.OptionFilterInfo>();
            RulePlayerOptionListData data = null;
            if (!GetShopPackageOptionList(optionType, out data))
            {
                return false;
            }
            if (data == null)
            {
                return false;
            }
            foreach (RulePlayerOptionListData.OptionFilterInfo info in data.filterInfoList)
            {
                if (info.filterType == filterType)
                {
                    lst.Add(info);
                }
            }
            if (lst.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// index is 1-based, so index 1 reads the first matching entry. Out-of-range indexes,
        /// including 0, return 0. GetShopPackageOptionRealCost below follows the same rule.
        /// </summary>
        public static long GetShopPackageOptionCost(byte optionType, int filterType, int index)
        {
            List<RulePlayerOptionListData.OptionFilterInfo> lst = null;
            GetShopPackageOptionListByFilter(optionType, filterType, out lst);
            if ((0 < index) && (index <= lst.Count))
            {
                return lst[index - 1].optionCost;
            }
            return 0L;
        }

        public static long GetShopPackageOptionRealCost(byte optionType, int filterType, int index)
        {
            List<RulePlayerOptionListData.OptionFilterInfo> lst = null;
            GetShopPackageOptionListByFilter(optionType, filterType, out lst);
            if ((0 < index) && (index <= lst.Count))
            {
                return lst[index - 1].optionRealCost;
            }
            return 0L;
        }

        /// <summary>
        /// Uses the same 1-based index. Other filter types return the entry's own localized string,
        /// and an out-of-range index gives an empty string.
        /// </summary>
        public static string GetShopPackageOptionText(byte optionType, int filterType, int index)
        {
            List<RulePlayerOptionListData.OptionFilterInfo> lst = null;
            GetShopPackageOptionListByFilter(optionType, filterType, out lst);
            // Filter type 4 formats two option values.
            if ((filterType == 4) && (0 < index) && (index <= lst.Count))
            {
                int stringID = 936453;
                return GetStringFormat(stringID, new object[] { lst[index - 1].optionValue1, lst[index - 1].optionValue2 });
            }
            if ((0 < index) && (index <= lst.Count))
            {
                int num2 = lst[index - 1].optionStringID;
                return GetString(num2);
            }
            return string.Empty;
        }

        /// <summary>
        /// The plain Compare helpers return 1, -1 or 0 and sort their field ascending, except where
        /// noted below.
        /// </summary>
        public static int CompareByPlayerID(PlayerBase left, PlayerBase right)
        {
            if (left.playerID > right.playerID)
            {
                return 1;
            }
            if (left.playerID < right.playerID)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareByTeam(PlayerBase left, PlayerBase right)
        {
            if (left.teamNo > right.teamNo)
            {
                return 1;
            }
            if (left.teamNo < right.teamNo)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareByYear(PlayerBase left, PlayerBase right)
        {
            if (left.year > right.year)
            {
                return 1;
            }
            if (left.year < right.year)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Calls string.Compare with the current culture. DesCompareByName below swaps the
        /// arguments to get descending order.
        /// </summary>
        public static int CompareByName(PlayerBase left, PlayerBase right) => 
            string.Compare(left.name, right.name);

        public static int DesCompareByName(PlayerBase left, PlayerBase right) => 
            string.Compare(right.name, left.name);

        /// <summary>
        /// Higher overall sorts first. CompareByOverRall_Down is the ascending counterpart.
        /// </summary>
        public static int CompareByOverRall(PlayerBase left, PlayerBase right)
        {
            if (left.overall > right.overall)
            {
                return -1;
            }
            if (left.overall < right.overall)
            {
                return 1;
            }
            return 0;
        }

        public static int CompareByOverRall_Down(PlayerBase left, PlayerBase right)
        {
            if (left.overall < right.overall)
            {
                return -1;
            }
            if (left.overall > right.overall)
            {
                return 1;
            }
            return 0;
        }

        public static int CompareByEnchant(PlayerBase left, PlayerBase right)
        {
            if (left.playerEnchant > right.playerEnchant)
            {
                return 1;
            }
            if (left.playerEnchant < right.playerEnchant)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareByLevel(PlayerBase left, PlayerBase right)
        {
            if (left.playerLevel > right.playerLevel)
            {
                return 1;
            }
            if (left.playerLevel < right.playerLevel)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareByPosition(PlayerBase left, PlayerBase right)
        {
            if (left.position > right.position)
            {
                return 1;
            }
            if (left.position < right.position)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareByRecharter(PlayerBase left, PlayerBase right)
        {
            if (left.remainRecharter > right.remainRecharter)
            {
                return 1;
            }
            if (left.remainRecharter < right.remainRecharter)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareByTranning(PlayerBase left, PlayerBase right)
        {
            if (left.trainingPoint > right.trainingPoint)
            {
                return 1;
            }
            if (left.trainingPoint < right.trainingPoint)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Compares the roster flag bits as unsigned values, larger first, so a set high bit is not
        /// read as a negative number.
        /// </summary>
        public static int CompareByRoster(PlayerBase left, PlayerBase right)
        {
            uint num = (uint)left.rosterFlag.value;
            uint num2 = (uint)right.rosterFlag.value;
            if (num < num2)
            {
                return 1;
            }
            if (num > num2)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Unlocked cards sort before locked ones.
        /// </summary>
        public static int CompareByLocked(PlayerBase left, PlayerBase right)
        {
            if (left.isLock == right.isLock)
            {
                return 0;
            }
            return ((!left.isLock) ? -1 : 1);
        }

        public static int CompareByUniqueID(PlayerBase left, PlayerBase right)
        {
            if (left.uniqueID > right.uniqueID)
            {
                return 1;
            }
            if (left.uniqueID < right.uniqueID)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Higher price sorts first.
        /// </summary>
        public static int CompareByPrice(PlayerBase left, PlayerBase right)
        {
            if (left.price < right.price)
            {
                return 1;
            }
            if (left.price > right.price)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareToBatterIndex(PlayerBase left, PlayerBase right)
        {
            if (left.batterIndex > right.batterIndex)
            {
                return 1;
            }
            if (left.batterIndex < right.batterIndex)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareToPitcherIndex(PlayerBase left, PlayerBase right)
        {
            if (left.pitcherIndex > right.pitcherIndex)
            {
                return 1;
            }
            if (left.pitcherIndex < right.pitcherIndex)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Highest contact stat sorts first, and GetContactStat may be called up to four times per
        /// comparison. The stat comparers below also put the higher value first.
        /// </summary>
        public static int CompareBatterContact(PlayerBase left, PlayerBase right)
        {
            if (left.GetContactStat() > right.GetContactStat())
            {
                return -1;
            }
            if (left.GetContactStat() < right.GetContactStat())
            {
                return 1;
            }
            return 0;
        }

        public static int CompareBatterRContact(PlayerBase left, PlayerBase right)
        {
            if (left.GetStat(PlayerAddStat.B_RContact) > right.GetStat(PlayerAddStat.B_RContact))
            {
                return -1;
            }
            if (left.GetStat(PlayerAddStat.B_RContact) < right.GetStat(PlayerAddStat.B_RContact))
            {
                return 1;
            }
            return 0;
        }

        public static int CompareBatterLContact(PlayerBase left, PlayerBase right)
        {
            if (left.GetStat(PlayerAddStat.B_LContact) > right.GetStat(PlayerAddStat.B_LContact))
            {
                return -1;
            }
            if (left.GetStat(PlayerAddStat.B_LContact) < right.GetStat(PlayerAddStat.B_LContact))
            {
                return 1;
            }
            return 0;
        }

        public static int CompareBatterPower(PlayerBase left, PlayerBase right)
        {
            if (left.GetStat(PlayerAddStat.B_Power) > right.GetStat(PlayerAddStat.B_Power))
            {
                return -1;
            }
            if (left.GetStat(PlayerAddStat.B_Power) < right.GetStat(PlayerAddStat.B_Power))
            {
                return 1;
            }
            return 0;
        }

        public static int CompareBatterSpeed(PlayerBase left, PlayerBase right)
        {
            if (left.GetStat(PlayerAddStat.B_Speed) > right.GetStat(PlayerAddStat.B_Speed))
            {
                return -1;
            }
            if (left.GetStat(PlayerAddStat.B_Speed) < right.GetStat(PlayerAddStat.B_Speed))
            {
                return 1;
            }
            return 0;
        }

        public static int ComparePitcherControl(PlayerBase left, PlayerBase right)
        {
            if (left.GetStat(PlayerAddStat.P_Control) > right.GetStat(PlayerAddStat.P_Control))
            {
                return -1;
            }
            if (left.GetStat(PlayerAddStat.P_Control) < right.GetStat(PlayerAddStat.P_Control))
            {
                return 1;
            }
            return 0;
        }

        public static int ComparePitcherStamina(PlayerBase left, PlayerBase right)
        {
            if (left.GetStat(PlayerAddStat.P_Stamina) > right.GetStat(PlayerAddStat.P_Stamina))
            {
                return -1;
            }
            if (left.GetStat(PlayerAddStat.P_Stamina) < right.GetStat(PlayerAddStat.P_Stamina))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Never returns null: a null input yields an empty list. Matches on mainPosition only.
        /// </summary>
        public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, PlayerPosition pos)
        {
            List<PlayerBase> list = new List<PlayerBase>();
            if (players != null)
            {
                foreach (PlayerBase base2 in players)
                {
                    if (base2.mainPosition == pos)
                    {
                        list.Add(base2);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Splits players by the isPitcher flag; a null input gives an empty list.
        /// </summary>
        public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, bool bPitcher)
        {
            List<PlayerBase> list = new List<PlayerBase>();
            if (players != null)
            {
                foreach (PlayerBase base2 in players)
                {
                    if (base2.isPitcher == bPitcher)
                    {
                        list.Add(base2);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Higher nUniqueID sorts first.
        /// </summary>
        public static int CompareEquipmentLatest(ItemData left, ItemData right)
        {
            if (left.nUniqueID > right.nUniqueID)
            {
                return -1;
            }
            if (left.nUniqueID < right.nUniqueID)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Sort order: grade descending, then equipment type ascending, then nUniqueID ascending.
        /// Both items need a row in the equipment table.
        /// </summary>
        public static int CompareEquipmentHigh(ItemData left, ItemData right)
        {
            PlayerEquipData data = EquipListTBL.GetData(left.nItemEffValue);
            PlayerEquipData data2 = EquipListTBL.GetData(right.nItemEffValue);
            if (data.grade > data2.grade)
            {
                return -1;
            }
            if (data.grade < data2.grade)
            {
                return 1;
            }
            if (data.equipType > data2.equipType)
            {
                return 1;
            }
            if (data.equipType < data2.equipType)
            {
                return -1;
            }
            if (left.nUniqueID > right.nUniqueID)
            {
                return 1;
            }
            if (left.nUniqueID < right.nUniqueID)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sort order: equipment type ascending, then grade descending, then nUniqueID ascending.
        /// </summary>
        public static int CompareEquipmentType(ItemData left, ItemData right)
        {
            PlayerEquipData data = EquipListTBL.GetData(left.nItemEffValue);
            PlayerEquipData data2 = EquipListTBL.GetData(right.nItemEffValue);
            if (data.equipType > data2.equipType)
            {
                return 1;
            }
            if (data.equipType < data2.equipType)
            {
                return -1;
            }
            if (data.grade > data2.grade)
            {
                return -1;
            }
            if (data.grade < data2.grade)
            {
                return 1;
            }
            if (left.nUniqueID > right.nUniqueID)
            {
                return 1;
            }
            if (left.nUniqueID < right.nUniqueID)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Higher uniqueID sorts first.
        /// </summary>
        public static int ComparePlayerLatest(PlayerBase left, PlayerBase right)
        {
            if (left.uniqueID > right.uniqueID)
            {
                return -1;
            }
            if (left.uniqueID < right.uniqueID)
            {
                return 1;
            }
            return 0;
        }

        public static int ComparePlayerHighOverall(PlayerBase left, PlayerBase right)
        {
            if (left.overall > right.overall)
            {
                return -1;
            }
            if (left.overall < right.overall)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Unknown team IDs give 0. Otherwise the team number is cast to a byte.
        /// </summary>
        public static byte GetTeamNoFromTeamID(int teamID)
        {
            TeamListData data = TeamListTBL.GetData(teamID);
            return ((data != null) ? ((byte) data.teamNo) : ((byte) 0));
        }

        public static int GetTeamIDFromTeamNO(int teamNo)
        {
            TeamListData dataFromTeamNO = TeamListTBL.GetDataFromTeamNO(teamNo);
            return ((dataFromTeamNO != null) ? dataFromTeamNO.teamID : 0);
        }

        public static TeamListData GetTeamListData(int teamID) => 
            TeamListTBL.GetData(teamID);

        /// <summary>
        /// Team numbers 0x63 and 0 return null without a table lookup. The color and name helpers
        /// below treat the same two values as having no team.
        /// </summary>
        public static TeamGroupData GetTeamGroupData(int teamNo) => 
            ((teamNo != 0x63) && (teamNo != 0)) ? TeamGroupTBL.GetData(teamNo) : null;

        /// <summary>
        /// Returns white for those two IDs, for a missing group row or for a missing color row. The
        /// sub-color and symbol-color helpers follow the same chain, each with its own color ID.
        /// </summary>
        public static Color GetTeamColor(byte teamGroupId)
        {
            if ((teamGroupId == 0x63) || (teamGroupId == 0))
            {
                return Color.white;
            }
            TeamGroupData data = TeamGroupTBL.GetData(teamGroupId);
            if (data == null)
            {
                return Color.white;
            }
            TeamColorData data2 = TeamColorTBL.GetData(data.teamMainColorId);
            if (data2 == null)
            {
                return Color.white;
            }
            return data2.color;
        }

        public static Color GetTeamSubColor(byte teamGroupId)
        {
            if ((teamGroupId == 0x63) || (teamGroupId == 0))
            {
                return Color.white;
            }
            TeamGroupData data = TeamGroupTBL.GetData(teamGroupId);
            if (data == null)
            {
                return Color.white;
            }
            TeamColorData data2 = TeamColorTBL.GetData(data.teamSubColorId);
            if (data2 == null)
            {
                return Color.white;
            }
            return data2.color;
        }

        public static Color GetTeamSymbolColor(byte teamGroupId)
        {
            if ((teamGroupId == 0x63) || (teamGroupId == 0))
            {
                return Color.white;
            }
            TeamGroupData data = TeamGroupTBL.GetData(teamGroupId);
            if (data == null)
            {
                return Color.white;
            }
            TeamColorData data2 = TeamColorTBL.GetData(data.teamSymbolColorId);
            if (data2 == null)
            {
                return Color.white;
            }
            return data2.color;
        }

        /// <summary>
        /// Korean reads the team-name string IDs and English the common-name IDs, full or short
        /// according to length. Other languages or lengths, and the two no-team IDs, give an empty
        /// string.
        /// </summary>
        public static string GetTeamName(byte teamGroupId, UnitEnum.Language language = UnitEnum.Language.Korean, UnitEnum.Length length = UnitEnum.Length.Full)
        {
            if ((teamGroupId == 0x63) || (teamGroupId == 0))
            {
                return string.Empty;
            }
            TeamGroupData data = TeamGroupTBL.GetData(teamGroupId);
            if (data == null)
            {
                return string.Empty;
            }
            if (language == UnitEnum.Language.Korean)
            {
                switch (length)
                {
                    case UnitEnum.Length.Full:
                        return GetString(data.teamNameFullNo);

                    case UnitEnum.Length.Short:
                        return GetString(data.teamNameShortNo);
                }
            }
            else if (language == UnitEnum.Language.English)
            {
                switch (length)
                {
                    case UnitEnum.Length.Full:
                        return GetString(data.commonNameFullNo);

                    case UnitEnum.Length.Short:
                        return GetString(data.commonNameShortNo);
                }
            }
            return string.Empty;
        }

        public static string GetTeamNameFromID(int teamID, UnitEnum.Language language, UnitEnum.Length length) => 
            GetTeamName(GetTeamNoFromTeamID(teamID), language, length);

        /// <summary>
        /// A team number with no group row counts as using a designated hitter.
        /// </summary>
        public static bool IsWithDHFromTeamNO(int teamNo)
        {
            TeamGroupData data = TeamGroupTBL.GetData(teamNo);
            return ((data == null) || data.teamIsWithDH);
        }

        public static bool IsWithDHFromTeamID(int teamID) => 
            IsWithDHFromTeamNO(GetTeamNoFromTeamID(teamID));

        /// <summary>
        /// A null or empty resource name returns null without loading anything.
        /// </summary>
        public static Texture2D GetTeamEmblemTexture(string rescName) => 
            (!string.IsNullOrEmpty(rescName) ? AssetLoader.LoadAsset<Texture2D>($"Texture/Emblem/{rescName}") : null);

        public static UIAtlas GetTeamSymbolAtlas()
        {
            GameObject obj2 = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_TeamSymbol");
            if (null == obj2)
            {
                return null;
            }
            return obj2.GetComponent<UIAtlas>();
        }

        public static UIAtlas GetTeamSymbolAtlas_64()
        {
            GameObject obj2 = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_TeamSymbol_64");
            if (null == obj2)
            {
                return null;
            }
            return obj2.GetComponent<UIAtlas>();
        }

        /// <summary>
        /// Assigns the team symbol atlas only when the sprite has none or its texture is missing.
        /// Returns the same sprite so calls can be chained.
        /// </summary>
        public static UISprite GetTeamSymbolAtlas(UISprite ui)
        {
            if ((ui != null) && ((null == ui.atlas) || (null == ui.atlas.texture)))
            {
                ui.atlas = GetTeamSymbolAtlas();
                ui.MarkAsChanged();
            }
            return ui;
        }

        public static UISprite GetTeamSymbolAtlas_64(UISprite ui)
        {
            if ((ui != null) && ((null == ui.atlas) || (null == ui.atlas.texture)))
            {
                ui.atlas = GetTeamSymbolAtlas_64();
                ui.MarkAsChanged();
            }
            return ui;
        }

        /// <summary>
        /// Unknown teams get the sprite name "-". The atlas is loaded only when the sprite lacks
        /// one, and the sprite name is set whenever the sprite is not null.
        /// </summary>
        public static UISprite SetTeamSymbol(UISprite ui, int teamID)
        {
            if (ui != null)
            {
                string str = null;
                TeamListData teamListData = GetTeamListData(teamID);
                if (teamListData != null)
                {
                    str = teamListData.teamSymbol;
                }
                else
                {
                    str = "-";
                }
                if (!string.IsNullOrEmpty(str) && ((null == ui.atlas) || (null == ui.atlas.texture)))
                {
                    ui.atlas = GetTeamSymbolAtlas();
                    ui.spriteName = str;
                    ui.MarkAsChanged();
                }
                ui.spriteName = str;
            }
            return ui;
        }

        /// <summary>
        /// A nationID of 0 or less, or one with no row, gives "-"; otherwise the small or full icon
        /// name is used. No atlas is assigned here.
        /// </summary>
        public static UISprite SetNationIcon(UISprite ui, int nationID, bool isSmall = true)
        {
            if (ui != null)
            {
                string str = null;
                if (0 >= nationID)
                {
                    str = "-";
                }
                else
                {
                    TeamNationData teamNationData = TeamCreateNationTBL.GetTeamNationData(nationID);
                    if (teamNationData != null)
                    {
                        if (isSmall)
                        {
                            str = teamNationData.iconSmallName;
                        }
                        else
                        {
                            str = teamNationData.iconName;
                        }
                    }
                    else
                    {
                        str = "-";
                    }
                }
                ui.spriteName = str;
            }
            return ui;
        }

        /// <summary>
        /// Divisions 1 to 3 map to consecutive string IDs; any other value gives an empty string.
        /// </summary>
        public static string GetDivisionString(int division)
        {
            switch (division)
            {
                case 1:
                    return GetString(900404);

                case 2:
                    return GetString(900405);

                case 3:
                    return GetString(900406);
            }
            return string.Empty;
        }

        /// <summary>
        /// League 1 gets one string, and every other value, including 0, gets the other.
        /// </summary>
        public static string GetLeagueString(int league)
        {
            if (league == 1)
            {
                return GetString(900402);
            }
            return GetString(900403);
        }
    }
}
