/*
 * Stateless helpers for the club screens. They pack four emblem byte IDs into one int key and
 * unpack them again, turn table row IDs into textures, colors and localized strings, and supply
 * Comparison and Predicate delegates for sorting and filtering clubs, members, missions, buffs and
 * occupation entries. They also compute buff-adjusted enchant costs. Most lookups share one shape:
 * reject a non-positive ID, fetch a row from a static table, and on a missing row fall back to
 * null, empty, white or a placeholder. Buff and membership helpers read the ClubManager singleton,
 * so their results depend on its current join and buff state.
 */
namespace Club
{
    using Manage;
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    public static class Utility
    {
        #region MakeEmblemIDs
        /// <summary>
        /// Packs the four IDs into one int with the icon in the lowest byte and the skin in the
        /// highest; icon 1, design 2, color 3 and skin 4 give 0x04030201. A skin ID of 128 or more
        /// sets the sign bit, so the key is negative.
        /// </summary>
        public static int MakeEmblemKey(byte iconID, byte designID, byte designColorID, byte skinID)
        {
            return iconID | (designID << 8) | (designColorID << 16) | (skinID << 24);
        }

        public static byte MakeEmblemIconID(int emblemKey)
        {
            // BitConverter.GetBytes returns bytes in the machine's byte order. Index 0 is the
            // lowest byte, the one MakeEmblemKey filled with the icon ID, only on little-endian
            // platforms; the other getters and MakeEmblemIDs rely on the same order.
            byte[] byteArray = BitConverter.GetBytes(emblemKey);
            return byteArray[0];
        }

        public static byte MakeEmblemDesignID(int emblemKey)
        {
            byte[] byteArray = BitConverter.GetBytes(emblemKey);
            return byteArray[1];
        }

        public static byte MakeEmblemDesignColorID(int emblemKey)
        {
            byte[] byteArray = BitConverter.GetBytes(emblemKey);
            return byteArray[2];
        }

        public static byte MakeEmblemSkinID(int emblemKey)
        {
            byte[] byteArray = BitConverter.GetBytes(emblemKey);
            return byteArray[3];
        }

        public static void MakeEmblemIDs( int emblemKey, out byte iconID, out byte designID, out byte designColorID, out byte skinID)
        {
            // Inverse of MakeEmblemKey for all four fields from one byte array, instead of calling
            // the four single getters.
            byte[] byteArray = BitConverter.GetBytes(emblemKey);
            iconID = byteArray[0];
            designID = byteArray[1];
            designColorID = byteArray[2];
            skinID = byteArray[3];
        }
        #endregion

        #region Emblem

        public static Texture2D GetEmblemIcon(byte uID)
        {
            // A byte is never negative, so this only catches 0, which returns null without a table
            // lookup.
            if (0 >= uID)
                return null;

            // The do/while(false) block runs once and lets break jump to the fallback return after
            // it; the same pattern recurs through this class.
            do
            {
                EmblemDesignData data = ClubEmblemDesignTBL.GetData(uID);
                if (null == data)
                    break;

                // Resolves the row's resource name through the string overload, so both paths load
                // from the same emblem folder.
                return GetEmblemIcon(data.rescName);
            }
            while (false);

            return null;
        }

        public static Texture2D GetEmblemIcon(string rescName)
        {
            string path = string.Format("Texture/Club/Emblem/{0}", rescName);
            return AssetLoader.LoadAsset<Texture2D>(path);
        }

        /// <summary>
        /// Returns white both for ID 0 and for a missing row, since Color is a value type and
        /// cannot signal absence with null.
        /// </summary>
        public static Color GetEmblemBGColor(byte uID)
        {
            if (0 >= uID)
                return Color.white;

            do
            {
                EmblemBackColorData data = ClubEmblemBackColorTBL.GetData(uID);
                if (null == data)
                    break;

                return data.color;
            }
            while (false);

            return Color.white;
        }

        /// <summary>
        /// Unlike its neighbours it returns the background design's resource name, not a loaded
        /// texture.
        /// </summary>
        public static string GetEmblemBGDesign(byte uID)
        {
            if (0 >= uID)
                return null;
            do
            {
                EmblemBackDesignData data = ClubEmblemBackDesignTBL.GetData(uID);
                if (null == data)
                    break;

                return data.rescName;
            }
            while (false);

            return null;
        }

        public static Texture2D GetEmblemBGSKin(byte uID)
        {
            if (0 >= uID)
                return null;

            do
            {
                EmblemBackSkinData data = ClubEmblemBackSkinTBL.GetData(uID);
                if (null == data)
                    break;

                return GetEmblemBGSKin(data.rescName);
            }
            while (false);

            return null;
        }

        public static Texture2D GetEmblemBGSKin(string rescName)
        {
            string path = string.Format("Texture/Club/BackGround/{0}", rescName);
            return AssetLoader.LoadAsset<Texture2D>(path);
        }
        #endregion // Emblem

        #region Buff

        /// <summary>
        /// Resolves the icon in two lookups: the club buff row gives an item UID, and that item's
        /// row gives the icon name loaded from the shared icon folder. A missing row at either step
        /// returns null.
        /// </summary>
        public static Texture2D GetBuffIcon(int uID)
        {
            if (0 >= uID)
                return null;

            do
            {
                ClubBuffData slotData = ClubBuffTBL.GetData(uID);
                if (null == slotData)
                    break;

                ItemTBLData itemData = ItemTBL.GetData(slotData.itemUID);
                if (null == itemData)
                    break;

                return GetBuffIcon(itemData.itemIcon);
            }
            while (false);

            return null;
        }

        public static Texture2D GetBuffIcon(string rescName)
        {
            return AssetLoader.LoadAsset<Texture2D>(string.Format("Texture/Icon/{0}", rescName));
        }

        #endregion // Buff

        #region Auth
        /// <summary>
        /// Falls back to the level's numeric value as text, for example "3", so a missing authority
        /// row still produces a label.
        /// </summary>
        public static string GetAuthName(ClubMemberLevel auth)
        {
            do
            {
                ClubAuthData record = ClubAuthorityTBL.GetData((int)auth);
                if (null == record)
                    break;

                return Manage.Utility.GetString(record.nameID);
            }
            while (false);

            return ((int)auth).ToString();
        }

        /// <summary>
        /// Returns "-" when no row exists. That is not empty, so SetAuthImage still applies it as
        /// the sprite name, and its emptiness check only catches a row whose icon name is null or
        /// empty.
        /// </summary>
        public static string GetAuthImage(ClubMemberLevel auth)
        {
            do
            {
                ClubAuthData record = ClubAuthorityTBL.GetData((int)auth);
                if (null == record)
                    break;

                return record.iconName;
            }
            while (false);

            return "-";
        }

        public static bool SetAuthImage(UISprite sprite, ClubMemberLevel auth, bool bPixelPerfect = false)
        {
            if (null == sprite)
                return false;

            do
            {
                string imageName = GetAuthImage(auth);
                if (string.IsNullOrEmpty(imageName))
                    break;

                // Loads the authority icon atlas only when the sprite has no atlas or its atlas
                // has no texture, so a sprite already bound to another atlas keeps it and the name
                // must exist there.
                if (null == sprite.atlas || null == sprite.atlas.texture)
                {
                    sprite.atlas = Manage.Utility.GetUIAtlas("A_ClubAuthIcon");
                }

                sprite.spriteName = imageName;
                // Flags the widget for rebuild after the name change; the optional pixel-perfect
                // resize comes after, so it uses the new sprite's size.
                sprite.MarkAsChanged();
                if (true == bPixelPerfect)
                {
                    sprite.MakePixelPerfect();
                }
            }
            while (false);

            return false;
        }
        #endregion // Auth

        /// <summary>
        /// Reads the row for the next level, so at level 4 it returns row 5's levelUpExp. When no
        /// row exists for curLevel + 1, as at the highest level, it returns 0.
        /// </summary>
        public static Int64 GetExpForNextLevel(int curLevel)
        {
            ClubLevelUpData data = ClubLevelUpTBL.GetData(curLevel + 1);
            if (null == data)
                return 0L;

            return data.levelUpExp;
        }

        /// <summary>
        /// The authority table is keyed by the member level's integer value and decides whether
        /// that level holds the given permission.
        /// </summary>
        public static bool IsAuth(ClubAuthority authType, ClubMemberLevel level)
        {
            return ClubAuthorityTBL.IsAuthority((int)level, authType);
        }

        /// <summary>
        /// Counts members of the given level in the club held by the ClubManager singleton.
        /// </summary>
        public static int GetAuthMemberCount(ClubMemberLevel level)
        {
            return Singleton<ClubManager>.Inst.members.GetAuthLevelCount(level);
        }

        /// <summary>
        /// Maps each join type to a string table ID; any other value returns null rather than an
        /// empty string.
        /// </summary>
        public static string GetJoinTypeName(JoinType joinType)
        {
            do
            {
                switch (joinType)
                {
                    case JoinType.Signup:
                        return Manage.Utility.GetString(970013);
                    case JoinType.Auto:
                        return Manage.Utility.GetString(970014);
                    case JoinType.Reject:
                        return Manage.Utility.GetString(970257);
                    default:
                        break;
                }
            }
            while (false);

            return null;
        }

        /// <summary>
        /// Same mapping for access types; values other than Public and Private return null.
        /// </summary>
        public static string GetAccessTypeName(AccessType accessType)
        {
            do
            {
                switch (accessType)
                {
                    case AccessType.Public:
                        return Manage.Utility.GetString(970030);
                    case AccessType.Private:
                        return Manage.Utility.GetString(970031);
                    default:
                        break;
                }
            }
            while (false);

            return null;
        }

        /// <summary>
        /// Returns the nation ID of the first NA nation after ordering by the table's alignment
        /// comparer, or 0 when that continent has no nations.
        /// </summary>
        public static byte GetDefualtNationID()
        {
            var nations = TeamCreateNationTBL.GetTeamNationBycontinent( TeamNationData.continent.NA);
            if (null == nations || 0 >= nations.Count)
                return 0;

            // Sorts the list returned by the table in place before index 0 is taken.
            nations.Sort(TeamCreateNationTBL.CompareByAlign);

            return (byte)nations[0].nationID;
        }

        /// <summary>
        /// Converts elapsed seconds into a local time by subtracting them from now: sec 90 gives
        /// the moment 90 seconds ago, and a negative sec gives a future time.
        /// </summary>
        public static System.DateTime GetLocalTime(int sec)
        {
            System.TimeSpan span = new System.TimeSpan(0, 0, sec);
            if (System.TimeSpan.MinValue == span)
                return System.DateTime.MinValue;

            else if (System.TimeSpan.MaxValue == span)
                return System.DateTime.MaxValue;

            return System.DateTime.Now - span;
        }

        /// <summary>
        /// Sort keys accepted by MultiCompare, each mapped to one member comparer chain.
        /// </summary>
        public enum SortType
        {
            UserKey   = 0,
            Rank        = 1,
            AccExp      = 2,
            WeekExp     = 3,
            PrevWeekExp = 4,
            Overall     = 5
        }
        #region ClubList
        /// <summary>
        /// Club comparers for List.Sort. Desc versions return -1 when the left value is larger, so
        /// bigger values come first, and Asc versions invert that. Ties return 0 with no secondary
        /// key, and List.Sort is unstable, so tied clubs may come out in any order.
        /// </summary>
        public static int SortClub_APointDesc(ClubBase lhs, ClubBase rhs)
        {
            if (lhs.actionPoint > rhs.actionPoint) return -1;
            if (lhs.actionPoint < rhs.actionPoint) return 1;

            return 0;
        }
        public static int SortClub_APointAsc(ClubBase lhs, ClubBase rhs)
        {
            if (lhs.actionPoint < rhs.actionPoint) return -1;
            if (lhs.actionPoint > rhs.actionPoint) return 1;

            return 0;
        }

        /// <summary>
        /// The AccAPoint pair orders by clubExp, not actionPoint.
        /// </summary>
        public static int SortClub_AccAPointDesc(ClubBase lhs, ClubBase rhs)
        {
            if (lhs.clubExp > rhs.clubExp) return -1;
            if (lhs.clubExp < rhs.clubExp) return 1;

            return 0;
        }

        public static int SortClub_AccAPointAsc(ClubBase lhs, ClubBase rhs)
        {
            if (lhs.clubExp < rhs.clubExp) return -1;
            if (lhs.clubExp > rhs.clubExp) return 1;

            return 0;
        }

        public static int SortClub_MemberDesc(ClubBase lhs, ClubBase rhs)
        {
            if (lhs.curMemberCnt > rhs.curMemberCnt) return -1;
            if (lhs.curMemberCnt < rhs.curMemberCnt) return 1;

            return 0;
        }

        public static int SortClub_MemberAsc(ClubBase lhs, ClubBase rhs)
        {
            if (lhs.curMemberCnt < rhs.curMemberCnt) return -1;
            if (lhs.curMemberCnt > rhs.curMemberCnt) return 1;

            return 0;
        }

        public static int SortClub_OverallDesc(ClubBase lhs, ClubBase rhs)
        {
            if (lhs.overall > rhs.overall) return -1;
            if (lhs.overall < rhs.overall) return 1;

            return 0;
        }

        public static int SortClub_OverallAsc(ClubBase lhs, ClubBase rhs)
        {
            if (lhs.overall < rhs.overall) return -1;
            if (lhs.overall > rhs.overall) return 1;

            return 0;
        }

        public static int SortClub_CreateDateDesc(ClubBase lhs, ClubBase rhs)
        {
            return 0;
        }

        /// <summary>
        /// Ascending by rank number, so rank 1 sorts before rank 2.
        /// </summary>
        public static int SortRank(ClubRank lhs, ClubRank rhs)
        {
            if( lhs.rank < rhs.rank ) return -1;
            if( lhs.rank > rhs.rank ) return 1;
            return 0;
        }

        /// <summary>
        /// Predicates for filtering club lists; a null club never matches.
        /// </summary>
        public static bool FilterJoinType_Sign(ClubBase val)
        {
            if (null != val && JoinType.Signup == val.joinType)
                return true;

            return false;
        }

        public static bool FilterJoinType_Auto(ClubBase val)
        {
            if (null != val && JoinType.Auto == val.joinType)
                return true;

            return false;
        }
        #endregion // ClubList

     
        #region member sort
        /// <summary>
        /// The Asc member comparers return 1 when the left value is larger, placing smaller values
        /// first. CompareByAccExpDesc and CompareByDonateMoney put larger values first.
        /// </summary>
        public static int CompareByUserKeyAsc(User left, User right)
        {
            if (left.userKey > right.userKey)
                return 1;
            else if (left.userKey < right.userKey)
                return -1;

            return 0;
        }

        public static int CompareByAccExpAsc(User left, User right)
        {
            if (left.accExp > right.accExp)
                return 1;
            else if (left.accExp < right.accExp)
                return -1;

            return 0;
        }

        public static int CompareByAccExpDesc(User left, User right)
        {
            if (left.accExp < right.accExp)
                return 1;
            else if (left.accExp > right.accExp)
                return -1;

            return 0;
        }

        public static int CompareByWeekExpAcs(User left, User right)
        {
            if (left.weekEXP > right.weekEXP)
                return 1;
            else if (left.weekEXP < right.weekEXP)
                return -1;

            return 0;
        }

        public static int CompareByPrevWeekExpAsc(User left, User right)
        {
            if (left.prevWeekExp > right.prevWeekExp)
                return 1;
            else if (left.prevWeekExp < right.prevWeekExp)
                return -1;

            return 0;
        }

        public static int CompareByDonateMoney(User left, User right)
        {
            if (left.donateMoney > right.donateMoney)
                return -1;
            else if (left.donateMoney < right.donateMoney)
                return 1;

            return 0;
        }

        public static int CompareByRankAcs(User left, User right)
        {
            if (left.rank > right.rank)
                return 1;
            else if (left.rank < right.rank)
                return -1;

            return 0;
        }

        public static int CompareByOverallAcs(User left, User right)
        {
            if (left.overall > right.overall)
                return 1;
            else if (left.overall < right.overall)
                return -1;

            return 0;
        }

        /// <summary>
        /// 레벨랭킹용 소팅 함수
        /// </summary>
        public static int RankMemberByAccExp(User left, User right)
        {
            // Orders by accExp descending; on equal accExp the member with the earlier joinDate
            // comes first, and equal values in both return 0.
            int compareValue0 = CompareByAccExpDesc(left, right);
            if( compareValue0 == 0 )
            {
                if (left.joinDate > right.joinDate)
                    return 1;
                else if (left.joinDate < right.joinDate)
                    return -1;
            }

            return compareValue0;
        }

        /// <summary>
        /// Sorts in place and returns true, or returns false without touching a null or empty list.
        /// bReverse reverses the whole sorted list, so tiebreakers flip too: AccExp reversed orders
        /// equal exp by descending rank, then descending userKey. An unlisted sort value leaves the
        /// order as is, though bReverse still applies.
        /// </summary>
        public static bool MultiCompare(List<User> members, SortType sort, bool bReverse = false)
        {
            if (null == members || 0 >= members.Count)
                return false;

            switch (sort)
            {
                case Utility.SortType.UserKey:
                    members.Sort(CompareByUserKeyAsc);
                    break;
                case Utility.SortType.Rank:
                    members.Sort(CompareMultiByRankAcs);
                    break;
                case Utility.SortType.AccExp:
                    members.Sort(CompareMultiByAccExpAcs);
                    break;
                case Utility.SortType.WeekExp:
                    members.Sort(CompareMultiByWeekExpAcs);
                    break;
                case Utility.SortType.PrevWeekExp:
                    members.Sort(CompareMultiByPrevWeekExpAcs);
                    break;
                case Utility.SortType.Overall:
                    members.Sort(CompareMultiByOverallAcs);
                    break;
                default:
                    break;
            }

            if (true == bReverse)
                members.Reverse();

            return true;
        }

        /// <summary>
        /// Each Multi comparer applies its primary key, then rank (the rank chain skips this step),
        /// then userKey, all ascending. With userKey last, two members tie only if their keys
        /// match.
        /// </summary>
        public static int CompareMultiByRankAcs(User left, User right)
        {
            int val = CompareByRankAcs(left, right);
            if (0 == val)
                val = CompareByUserKeyAsc(left, right);

            return val;
        }

        public static int CompareMultiByAccExpAcs(User left, User right)
        {
            int val = CompareByAccExpAsc(left, right);
            if (0 == val)
                val = CompareByRankAcs(left, right);

            if (0 == val)
                val = CompareByUserKeyAsc(left, right);

            return val;
        }

        public static int CompareMultiByWeekExpAcs(User left, User right)
        {
            int val = CompareByWeekExpAcs(left, right);
            if (0 == val)
                val = CompareByRankAcs(left, right);

            if (0 == val)
                val = CompareByUserKeyAsc(left, right);

            return val;
        }

        public static int CompareMultiByPrevWeekExpAcs(User left, User right)
        {
            int val = CompareByPrevWeekExpAsc(left, right);
            if (0 == val)
                val = CompareByRankAcs(left, right);

            if (0 == val)
                val = CompareByUserKeyAsc(left, right);

            return val;
        }

        public static int CompareMultiByOverallAcs(User left, User right)
        {
            int val = CompareByOverallAcs(left, right);
            if (0 == val)
                val = CompareByRankAcs(left, right);

            if (0 == val)
                val = CompareByUserKeyAsc(left, right);

            return val;
        }
        #endregion // member sort

        #region mission
        /// <summary>
        /// Completed missions sort last, and other states by ascending enum value. If both sides
        /// are Complete, they are ordered by ascending uID.
        /// </summary>
        public static int CompareClubMission(IMission left, IMission right)
        {
            if (left.state == MissionState.Complete && right.state != MissionState.Complete)
                return 1;
            else if (right.state == MissionState.Complete && left.state != MissionState.Complete)
                return -1;

            else if (left.state < right.state)
                return -1;
            else if (left.state > right.state)
                return 1;

            // Reached whenever both states are equal, not only when both are Complete, so missions
            // within any state are ordered by ascending uID.
            if (left.uID < right.uID)
                return -1;
            else if (left.uID > right.uID)
                return 1;

            return 0;
        }
        #endregion // mission

        #region buff
        /// <summary>
        /// Ascending by the buff type's underlying value.
        /// </summary>
        public static int CompareByBuffType(IBuff left, IBuff right)
        {
            if (left.type > right.type)
                return 1;
            else if (left.type < right.type)
                return -1;

            return 0;
        }
        #endregion // buff

        #region occupy
        /// <summary>
        /// Entries the user occupies come first, then those occupied today, then ascending stadium
        /// ID. When neither is the user's, a today-occupied stadium 7 sorts before a not-today
        /// stadium 2.
        /// </summary>
        public static int CompareByOccupyStadium(Occupy left, Occupy right)
        {
            int compare = CompareByUserOccupy(left, right);
            if (0 == compare)
                compare = CompareByTodayOccupy(left, right);

            if (0 == compare)
                compare = CompareByOccupyStadiumID(left, right);

            return compare;
        }

        /// <summary>
        /// Puts true before false: left true and right false returns -1.
        /// </summary>
        public static int CompareByUserOccupy(Occupy left, Occupy right)
        {
            if (left.isUserOccupy == right.isUserOccupy)
                return 0;

            return left.isUserOccupy ? -1 : 1;
        }

        public static int CompareByTodayOccupy(Occupy left, Occupy right)
        {
            if (left.isTodayOccupy == right.isTodayOccupy)
                return 0;

            return left.isTodayOccupy ? -1 : 1;
        }

        public static int CompareByOccupyStadiumID(Occupy left, Occupy right)
        {
            if (left.stadiumID > right.stadiumID)
                return 1;

            if (left.stadiumID < right.stadiumID)
                return -1;

            return 0;
        }

        /// <summary>
        /// Party members go by ascending slot index; fields go by ascending field index, with an
        /// overload for rate info keyed by field ID.
        /// </summary>
        public static int CompareByOccupyParty(OccupyUser left, OccupyUser right)
        {
            if(left.slotIdx > right.slotIdx)
                return 1;

            else if (left.slotIdx < right.slotIdx)
                return -1;

            return 0;
        }

        public static int CompareByOccupyField(OccupyField left, OccupyField right)
        {
            if(left.fieldIdx > right.fieldIdx)
                return 1;
            
            else if(left.fieldIdx < right.fieldIdx)
                return -1;

            return 0;
        }
        public static int CompareByOccupyField(OccupyRateInfo left, OccupyRateInfo right)
        {
            if(left.fieldID > right.fieldID)
                return 1;
            
            else if(left.fieldID < right.fieldID)
                return -1;

            return 0;
        }
        #endregion

        #region 유저리스트 필터링
        /// <summary>
        /// Always returns a new list, empty for a null or empty input, so callers can change it
        /// without touching members. None copies every member, the four listed levels keep only
        /// members with that authLevel, and any other level yields an empty list.
        /// </summary>
        public static List<User> FliterList (List<User> members, ClubMemberLevel type)
        {
            List<User> temp = new List<User>();

            if(null != members && 0 <members.Count)
            {
                switch (type)
                {
                    case ClubMemberLevel.None:
                        {
                            foreach (User user in members)
                            {
                                temp.Add(user);
                            }
                        }
                        break;
                    case ClubMemberLevel.Manager:
                    case ClubMemberLevel.HeadCoach:
                    case ClubMemberLevel.Coach:
                    case ClubMemberLevel.Athlete:
                        {
                            foreach (User user in members)
                            {
                                if (user.authLevel == type)
                                {
                                    temp.Add(user);
                                }
                            }
                        }
                        break;
                }
            }
            return temp;
        }
        #endregion

        #region enchant
        /// <summary>
        /// Starts from the table's cash cost for the card kind and price. With the Enchant_Satfy
        /// buff active it subtracts the discount but never goes below 1: a cost of 50 with a 10
        /// percent buff gives 45, and a discount at or above the cost leaves 1.
        /// </summary>
        public static int Calcurate_EnchantCost(PlayerBase target)
        {
            int val = ManageEnchantProtectTBL.GetCashCost(target.cardKind, target.price);
            if (IsUseBuff(Club.ClubBuffType.Enchant_Satfy))
            {
                int discount = CalcBuff_Discount(val, Club.ClubBuffType.Enchant_Satfy);
                val -= discount;

                if (1 > val)
                    val = 1;
            }
            return val;
        }
        #endregion // enchant

        #region buff
        /// <summary>
        /// Returns 0 outside a club or without a slot for the type. buffEffType 1 means a
        /// percentage of originVal truncated toward zero, so 250 at 3 percent gives 7.5, returned
        /// as 7. Any other effect type returns buffValue as a flat amount whatever originVal is.
        /// </summary>
        public static int CalcBuff_Discount(int originVal, ClubBuffType type)
        {
            if (false == Singleton<ClubManager>.Inst.isJoin)
                return 0;

            ClubBuffData slot = null;
            slot = GetBuffSlotByType(type);
            if (null == slot)
                return 0;

            if (1 != slot.buffEffType)
                return slot.buffValue;

            double result = 0d;
            result = (double)originVal * (double)slot.buffValue * 0.01d;

            // For the enchant buff a nonzero discount under 1 is raised to 1, so 20 at 3 percent,
            // which is 0.6, still discounts 1.
            if (Club.ClubBuffType.Enchant_Satfy == type && 0d < result && 1d > result)
                return 1;

            return (int)result;
        }

        public static int CalcBuff_CutTime(int originVal, ClubBuffType type)
        {
            float result = 0f;
            if (false == Singleton<ClubManager>.Inst.isJoin)
                return (int)result;

            return (int)result;
        }

        public static bool IsUseBuff(ClubBuffType type)
        {
            return Singleton<ClubManager>.Inst.buffs.IsUseBuff(type);
        }

        /// <summary>
        /// Uses the same effect-type rule as CalcBuff_Discount: type 1 formats as "10%", others as
        /// "+10", and a null row gives an empty string.
        /// </summary>
        public static string GetStringBuffEff(ClubBuffData data)
        {
            string result = string.Empty;
            do 
            {
                if (null == data)
                    break;

                if (1 == data.buffEffType)
                {
                    result = string.Format("{0}%", data.buffValue);
                }
                else
                {
                    result = string.Format("+{0}", data.buffValue);
                }
            } while (false);

            return result;
        }

        public static ClubBuffData GetBuffSlotByType(ClubBuffType type)
        {
            return Singleton<ClubManager>.Inst.buffs.GetBuffSlotByType(type);
        }
        #endregion

        /// <summary>
        /// Valid field IDs are 1 through 4 inclusive; 0 and 5 fail.
        /// </summary>
        public static bool IsValidByFieldID(int fieldID)
        {
            if (0 < fieldID && 5 > fieldID)
                return true;
                
            return false;
        }

        /// <summary>
        /// Non-positive IDs return empty without a lookup. An ID with no row also returns empty but
        /// logs an error first, unlike the texture getter below, which returns null silently.
        /// </summary>
        public static string GetStadiumName(int stadiumID)
        {
            if (0 >= stadiumID)
                return string.Empty;

            ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData(stadiumID);
            if (null != data)
                return Manage.Utility.GetString(data.stadiumNameID);

            Debug.LogErrorFormat("ClubOccupyInfoData is Not Found !! (uID : {0} )", stadiumID);
            return string.Empty;
        }

        public static Texture2D GetStadiumTexture(int uID)
        {
            if (0 >= uID)
                return null;

            ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData(uID);
            if (null != data)
                return GetStadiumTexture(data.stadiumResc);

            return null;
        }

        public static Texture2D GetStadiumTexture(string rescName)
        {
            return AssetLoader.LoadAsset<Texture2D>(string.Format("Texture/Club/Stadium/{0}", rescName));
        }

        /// <summary>
        /// fieldIdx indexes the row's array of field name IDs; an index at or past its length, or a
        /// missing row, gives an empty string.
        /// </summary>
        public static string GetFieldName(int stadiumID, int fieldIdx)
        {
            ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData(stadiumID);
            if (null != data)
            {
                if (data.fieldNameID.Length <= fieldIdx)
                    return string.Empty;

                return Manage.Utility.GetString(data.fieldNameID[fieldIdx]);
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps an occupation info row ID to the stadiumID stored in that row, or 0 when no row
        /// exists.
        /// </summary>
        public static int GetStadiumIDFromOccupyID(int uID)
        {
            do
            {
                ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData(uID);
                if (null == data)
                    break;

                return data.stadiumID;

            } while (false);

            return 0;
        }
    }
}
