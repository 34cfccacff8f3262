/*
 * Filters the whole player table by name, year, kind, team and position and yields the matching
 * player IDs. Action builds one PlayerInfo per table row on first use, then runs each row through
 * Filtering against a Filter built from the search inputs. PlayerInfo caches name hash codes
 * lazily, so most rows are rejected by an int comparison before any string is lowercased and
 * compared. Refresh drops those cached hashes, and Cleanup empties the list so the next Action
 * rebuilds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class PlayerSearch : Singleton<PlayerSearch> 
{
    public class PlayerInfo
    {
        private PlayerData  _data;
        private int         _name;
        private int         _fullName;
        private int         _firstName;
        private int         _lastName;
        private int         _team;
        
        public PlayerInfo(PlayerData data, int team)
        {
            _data = data;
            _name = 0;
            _fullName = 0;
            _firstName = 0;
            _lastName = 0;
            _team = team;
        }
        
        public  PlayerData  player      { get { return _data; } }
        public  int         playerID    { get { return _data.playerID; } }
        /// <summary>
        /// 0 marks a hash not yet computed, so a name whose hash is 0 is recomputed on each read.
        /// </summary>
        public  int         nameNO      { get { if (_name == 0) _name = _data.nameData.GetHashCode(); return _name; } }
        public  int         fullNameNO  { get { if (_fullName == 0) _fullName = _data.fullNameData.GetHashCode(); return _fullName; } }
        public  int         firstNameNO { get { if (_firstName == 0) _firstName = _data.firstNameData.GetHashCode(); return _firstName; } }
        public  int         lastNameNO  { get { if (_lastName == 0) _lastName = _data.lastNameData.GetHashCode(); return _lastName; } }
        public  int         year        { get { return _data.year; } }
        public  int         kind        { get { return _data.kind; } }
        public  int         team        { get { return _team; } }
        public  int         position    { get { return _data.mainPosition; } }
        
        public void  Reset()
        {
            _name = 0;
            _fullName = 0;
            _firstName = 0;
            _lastName = 0;
        }
        
        /// <summary>
        /// Returns true only when every active criterion passes. A year of 0 or less and a kind of
        /// 0 disable those tests, and a player stored with team 0 skips the team test.
        /// </summary>
        public bool  Filtering(Filter filter)
        {
            // 문자열 없으면 skip
            if (filter.nameNo != 0)
            {   
                // A name search matches only a whole name equal to one of the four fields after
                // lowercasing, never part of one.
                if (filter.nameNo != nameNO && filter.nameNo != fullNameNO && filter.nameNo != firstNameNO && filter.nameNo != lastNameNO)
                    return false;
                // Equal hashes aren't proof, so each field whose hash matched must also equal the
                // lowercased search text.
                if (filter.nameNo == nameNO && filter.name != _data.name.ToLower())
                    return false;
                if (filter.nameNo == fullNameNO && filter.name != _data.fullName.ToLower())
                    return false;
                if (filter.nameNo == firstNameNO && filter.name != _data.firstName.ToLower())
                    return false;
                if (filter.nameNo == lastNameNO && filter.name != _data.lastName.ToLower())
                    return false;
            }

            // 기간 skip
            if (0 < filter.year && year != filter.year)
                return false;

            // kind skip
            if (filter.kind != 0 && kind != filter.kind)
                return false;

            // team skip
            if (0 < team && !filter.IsTeam(team))
                return false;

            // position skip
            if (!filter.IsPosition(position))
                return false;

            return true;
        }

    }

/// //////////////////////////////////////////////////////////////////////////
    
    public class Filter
    {
        public string name;
        public int nameNo;
        public int kind;
        public int year;
        public List<int> lstTeam;
        public List<int> lstPos;

        public Filter(string _name, int _kind, int _year, List<int> _lstTeam, List<int> _lstPos)
        {
            // A null or empty name leaves nameNo at 0, which Filtering reads as no name criterion.
            if (string.IsNullOrEmpty(_name))
            {
                name = string.Empty;
                nameNo = 0;
            }
            else
            {
                name   = _name.ToLower();
                // The hash is taken from the lowercased text, matching Filtering's lowercased
                // comparisons.
                nameNo = name.GetHashCode();
            }
            kind = _kind;
            year = _year;
            lstTeam = _lstTeam;
            lstPos = _lstPos;

        }

        public bool IsTeam(int teamNO)
        {
            // A null or empty list means no team restriction; IsPosition treats its list the same
            // way.
            if (null == lstTeam || lstTeam.Count <= 0)
                return true;

            foreach (int team in lstTeam)
            {
                if (team == teamNO)
                    return true;
            }
            return false;
        }

        public bool IsPosition(int pos)
        {
            if (null == lstPos || lstPos.Count <= 0)
                return true;

            foreach (int p in lstPos)
            {
                if (p == pos)
                    return true;
            }
            return false;
        }
    }

/////////////////////////////////////////////////////////////////////////////////////
    private List<PlayerInfo> lstPlayer = new List<PlayerInfo>(PlayerTBL.GetCount());
    
    private bool  isValid   { get { return (null != lstPlayer && 0 < lstPlayer.Count); } }

    public static bool  Action(Filter filter, out IEnumerable<int> _res)
    { 
        // Builds the player list lazily on the first search or after Cleanup.
        if (!Singleton<PlayerSearch>.Inst.isValid)
            Singleton<PlayerSearch>.Inst.Setting();

        // _res is a deferred LINQ query: Count() runs the filter once here, and every later
        // enumeration by the caller runs it again.
        _res = Singleton<PlayerSearch>.Inst.lstPlayer.Where(it => it.Filtering(filter)).Select(it => it.playerID);
        return (null != _res && 0 < _res.Count());      
    }

    public static void Refresh()
    {
        foreach (PlayerInfo info in Singleton<PlayerSearch>.Inst.lstPlayer)
        {
            info.Reset();
        }
    }

    public static void Cleanup()
    {
        Singleton<PlayerSearch>.Inst.lstPlayer.Clear();
    }

    private void Setting() 
    {
        var allPlayerData = PlayerTBL.GetPlayerDataList();
        PlayerDefineKindData kindData = null;
        foreach (KeyValuePair<int, PlayerData> pair in allPlayerData)
        {
            PlayerData data = pair.Value;
            int  teamNo = data.teamNo;
            // Reuses the previous kind lookup while consecutive rows share a kind.
            if (null == kindData || kindData.kindID != data.kind)
                kindData = PlayerDefineKindTBL.GetKindData(data.kind);
            // Players of a kind flagged isTeamJoker are stored with team 0, which Filtering treats
            // as passing any team filter.
            if (null != kindData && kindData.isTeamJoker)
                teamNo = 0;

            lstPlayer.Add(new PlayerInfo(data, teamNo));
        }
    }
    
}
