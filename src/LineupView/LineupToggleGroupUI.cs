/*
 * Builds lineup display data and keeps the lineup screen's settings. PitcherInfo and BatterInfo
 * turn a player, an order index and a season record into display strings behind IPlayerInfo: an
 * NGUI color-tagged order label and an ERA or AVG text. LineupBoxSetInfo persists the roster
 * number and lineup type in PlayerPrefs under keys built from the contents type name, and persists
 * the DH flag under a key built from the roster number. It keeps the selected player ids in memory
 * under one of several selection modes. LineupToggleGroupUI copies a LineupBoxSetInfo onto the
 * pitcher, batter and DH toggles.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LineupView
{
    public class PitcherInfo : IPlayerInfo
    {
        public PlayerBase playerBase { get; private set; }

        public string orderName { get; private set; }

        public string record { get; private set; }

        public float stamina { get; private set; }

        /// <summary>
        /// The index chooses the role label and is compared with starter to pick the highlight
        /// color; stamina comes straight from the player's staminaRate.
        /// </summary>
        public PitcherInfo(PlayerBase player, int index, PitcherRecord rec, int starter)
        {
            playerBase = player;
            orderName = GetOrderName(index, starter);

            stamina = GetStaminaRate(player);

            // A null record shows "0.00"; otherwise ERA is printed with two decimals, for example
            // 3.456 becomes "3.46".
            record = rec == null ? "0.00" : rec.ERA.ToString("0.00");
        }

        string GetOrderName(int index, int starter)
        {
            string order = "-";
            // Indices 0 to 10 map to string table entries; any other index keeps the "-"
            // placeholder.
            switch (index)
            {
                case 0: order = Manage.Utility.GetString(900029); break;
                case 1: order = Manage.Utility.GetString(900030); break;
                case 2: order = Manage.Utility.GetString(900031); break;
                case 3: order = Manage.Utility.GetString(900032); break;
                case 4: order = Manage.Utility.GetString(900033); break;
                case 5: order = Manage.Utility.GetString(900034); break;
                case 6: order = Manage.Utility.GetString(900035); break;
                case 7: order = Manage.Utility.GetString(900036); break;
                case 8: order = Manage.Utility.GetString(900037); break;
                case 9: order = Manage.Utility.GetString(900038); break;
                case 10: order = Manage.Utility.GetString(900028); break;
            }

            // The starter's row gets a different NGUI color tag from the others. For example, with
            // starter 2, index 2 is highlighted and index 3 is not.
            if (index == starter)
                return string.Format("[d7ff00]{0}[-]", order);

            return string.Format("[00deff]{0}[-]", order);
        }

        float GetStaminaRate(PlayerBase player)
        {
            return player.staminaRate;
        }
    }

    public class BatterInfo : IPlayerInfo
    {
        public PlayerBase playerBase { get; private set; }

        public string orderName { get; private set; }

        public string record { get; private set; }

        /// <summary>
        /// Batters report a constant full stamina of 1.0.
        /// </summary>
        public float stamina { get { return 1.0f; } }

        public BatterInfo(PlayerBase player, int index, BatterRecord rec)
        {
            playerBase = player;
            orderName = GetOrderName(player, index);
            // A null record shows "0.000"; otherwise AVG is printed with three decimals, for
            // example 0.2876 becomes "0.288".
            record = rec == null ? "0.000" : rec.AVG.ToString("0.000");
        }
        
        string GetOrderName(PlayerBase player, int index)
        {
            // Indices 0 to 8 show a 1-based order number with the position, so index 0 reads "1
            // (position)"; from index 9 on, only the position name is shown.
            if (index < 9)
                return string.Format("[00deff]{0} ({1})[-]", index + 1, GetPositionName(player));
            else
                return string.Format("[00deff]{0}[-]", GetPositionName(player));
        }

        string GetPositionName(PlayerBase player)
        {
            switch (player.batterPosition)
            {
                case PlayerPosition.DH: return Manage.Utility.GetString(900052);
                case PlayerPosition.C: return Manage.Utility.GetString(900053);
                case PlayerPosition.FB: return Manage.Utility.GetString(900054);
                case PlayerPosition.SB: return Manage.Utility.GetString(900055); ;
                case PlayerPosition.TB: return Manage.Utility.GetString(900056);
                case PlayerPosition.SS: return Manage.Utility.GetString(900057);
                case PlayerPosition.LF: return Manage.Utility.GetString(900058);
                case PlayerPosition.CF: return Manage.Utility.GetString(900059);
                case PlayerPosition.RF: return Manage.Utility.GetString(900060);
                // Any position not listed falls back to one shared string.
                default: return Manage.Utility.GetString(900061);
            }
        }
    }

    public class Utility
    {
        public static string GetRegistSaveName(ContentsType type)
        {
            // Produces the same text that LineupBoxSetInfo.regName computes from the contents
            // type.
            return type.ToString();
        }

        public static ContentsType GetConvertByVersusMode(Versus.eModeType mode)
        {
            switch (mode)
            {
                case Versus.eModeType.Action: return ContentsType.VersusAction;
                case Versus.eModeType.Simulation: return ContentsType.VersusSimul;
            }

            // Any mode other than Simulation maps to VersusAction.
            return ContentsType.VersusAction;
        }
    }
}

public class LineupBoxSetInfo
{
    public enum LineupType
    {
        Pitcher,
        Batter
    };

    public enum SelectType
    {
        None,
        Only,
        OnlyToggle,
        Multy,
        MultyToggle
    };

    /// <summary>
    /// contentsType is assigned first because the PlayerPrefs keys written below are built from
    /// regName. With bInit, Pitcher and DH on are written to storage; without it, the stored values
    /// are kept.
    /// </summary>
    public LineupBoxSetInfo(LineupView.ContentsType contents, bool bInit = false, SelectType _selType = SelectType.Only)
    {
        contentsType = contents;        
        if (bInit)
        {
            lineupType = LineupType.Pitcher;
            isDH = true;
        }

        selPlayers = new List<int>();

        selType = _selType;
    }

    /// <summary>
    /// contentsType is not assigned here, so the roster and lineup type keys use the name of its
    /// default value until SetContentsType is called. The DH key depends on the roster number
    /// written just before it.
    /// </summary>
    public LineupBoxSetInfo(int _rosterNo, LineupType _lineupType, bool bDHo, SelectType _selType = SelectType.Only)
    {
        rosterNo = _rosterNo;
        lineupType = _lineupType;
        isDH = bDHo;

        selPlayers = new List<int>();

        selType = _selType;
    }

    public LineupView.ContentsType contentsType { get; private set; }
    public string regName { get { return contentsType.ToString(); } }    
    
    public int rosterNo
    {
        // Stored per contents type and defaults to 1, for example under the key
        // "<regName>_LineupView_Roster"; every read and write goes to PlayerPrefs.
        get { return PlayerPrefs.GetInt(string.Format("{0}_LineupView_Roster", regName), 1); }
        private set { PlayerPrefs.SetInt(string.Format("{0}_LineupView_Roster", regName), value); }
    }

    public List<int> selPlayers { get; private set; }
    /// <summary>
    /// True when at least one player id is selected.
    /// </summary>
    public bool isSelPlayer { get { return 0 >= selPlayers.Count ? false : true; } }

    public int starterNo { get; private set; }

    public LineupType lineupType
    {
        // The default is Pitcher when nothing is stored; the enum is saved as its int value.
        get { return (LineupType)PlayerPrefs.GetInt(string.Format("{0}_LineupView_LineupType", regName), (int)LineupType.Pitcher); }
        private set { PlayerPrefs.SetInt(string.Format("{0}_LineupView_LineupType", regName), (int)value); }
    }

    public bool isPitcherType { get { return lineupType == LineupType.Pitcher ? true : false; } }

    public bool isDH
    {
        get
        {
            // Keyed by roster number rather than by contents type, so every contents type using
            // roster 3 shares the key "3_LineupView_DH"; the default is DH on.
            return PlayerPrefs.GetInt(string.Format("{0}_LineupView_DH", rosterNo), 1) != 0 ? true : false;
        }
        private set
        {
            PlayerPrefs.SetInt(string.Format("{0}_LineupView_DH", rosterNo), value ? 1 : 0);
        }
    }

    public SelectType selType { get; private set; }

    public void SetContentsType(LineupView.ContentsType type)
    {
        // Changing the type changes regName, so later reads of rosterNo and lineupType come from a
        // different set of stored keys.
        contentsType = type;
    }

    public void SetRosterNo(int _rosterNo)
    {
        rosterNo = _rosterNo;
    }

    public void SetLineupType(bool bPitcher)
    {
        LineupType type = bPitcher ? LineupType.Pitcher : LineupType.Batter;
        SetLineupType(type);
    }

    public void SetLineupType(LineupType type)
    {
        lineupType = type;
    }

    public void SetDHType(bool bDHo)
    {
        isDH = bDHo;
    }

    /// <summary>
    /// Without force, the team's DH default is applied only the first time per contents type,
    /// guarded by the "_LineupView_Init" flag. With force, it is always reapplied. The flag is set
    /// even when no team data is found.
    /// </summary>
    public void SetDHTypeByTeamNo(int teamNo, bool force = false)
    {
        if (force == false)
        {
            if (PlayerPrefs.GetInt(string.Format("{0}_LineupView_Init", regName), 0) <= 0)
            {
                PlayerPrefs.SetInt(string.Format("{0}_LineupView_Init", regName), 1);

                var data = Manage.Utility.GetTeamGroupData(teamNo);
                if (data != null)
                {
                    SetDHType(data.teamIsWithDH);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt(string.Format("{0}_LineupView_Init", regName), 1);

            var data = Manage.Utility.GetTeamGroupData(teamNo);
            if (data != null)
            {                
                SetDHType(data.teamIsWithDH);
            }
        }
    }
    
    public void SetSelectType(SelectType type)
    {
        selType = type;
    }

    public void SetPlayer(int id)
    {
        // SelectType.None matches no case, so the id is ignored.
        switch (selType)
        {
            case SelectType.Only: OnSelectOnly(id); break;
            case SelectType.OnlyToggle: OnSelectOnlyToggle(id); break;
            case SelectType.Multy: OnSelectMulty(id); break;
            case SelectType.MultyToggle: OnSelectMultyToggle(id); break;
        }
    }

    /// <summary>
    /// Example: selection [5]. Clicking 5 again leaves it unchanged, and clicking 7 gives [7].
    /// </summary>
    void OnSelectOnly(int id)
    {
        // 단일선택인데 다시 버튼을 클릭한거라면 처리 하지 않음
        if (selPlayers.Contains(id)) return;

        SelPlayersClear();
            
        AddPlayer(id);
    }

    /// <summary>
    /// Clears even when the same id is clicked again, so reselecting 5 from [5] still yields [5]
    /// and never deselects.
    /// </summary>
    void OnSelectOnlyToggle(int id)
    {
        // 단일선택이니 처리한다
        SelPlayersClear();

        AddPlayer(id);
    }

    /// <summary>
    /// Adds without duplicates and never removes, so [2] plus clicks on 5 and then 2 gives [2, 5].
    /// </summary>
    void OnSelectMulty(int id)
    {
        if (selPlayers.Contains(id)) return;
        
        AddPlayer(id);
    }

    void OnSelectMultyToggle(int id)
    {
        // 토글이니 이미 포함이 돼있다는 것은 다시 이름을 누른다는 것이므로 지워준다.
        // 언 셀렉트로 갑니다.
        if (selPlayers.Contains(id))
        {
            // Example: [2, 5], clicking 5 gives [2], and clicking 7 then gives [2, 7].
            selPlayers.Remove(id);
            
        }
        else 
        {            
             AddPlayer(id);
        }
    }

    public void SelPlayersClear()
    {
        if (selPlayers != null) selPlayers.Clear();
    }

    void AddPlayer(int id)
    {              
        selPlayers.Add(id);
    }

}

/// <summary>
/// Serializable plain class whose toggles are assigned on a host component's inspector; Init must
/// run before Apply so the labels are set.
/// </summary>
[System.Serializable]
public class LineupToggleGroupUI
{
    [SerializeField]
    UIToggle toggle_Pitcher;
    [SerializeField]
    UIToggle toggle_Batter;
    [SerializeField]
    UIToggle toggle_DHo;
    [SerializeField]
    UIToggle toggle_DHx;

    public void Init()
    {
        SetStaticUI();
    }

    public void Apply(LineupBoxSetInfo setInfo)
    {
        // Exactly one of the pitcher and batter toggles is on, matching the stored lineup type.
        toggle_Pitcher.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher);
        toggle_Batter.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter);

        // The DH choice is shown only when Config.isWithoutDH is set and the batter lineup is
        // selected.
        UIUtil.SetActive(toggle_DHo, Config.isWithoutDH && setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter);
        UIUtil.SetActive(toggle_DHx, Config.isWithoutDH && setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter);

        SetToggleDH(setInfo.isDH);
    }

    void SetStaticUI()
    {
        // The pitcher and batter toggles are required here; the DH toggles are optional and
        // checked for null.
        UIUtil.SetLabel(toggle_Pitcher.transform, "Label_Name", 925201, null);
        UIUtil.SetLabel(toggle_Batter.transform, "Label_Name", 925202, null);
        if (toggle_DHo != null)
            UIUtil.SetLabel(toggle_DHo.transform, "Label_Name", 925203, null);
        if (toggle_DHx != null)
            UIUtil.SetLabel(toggle_DHx.transform, "Label_Name", 925204, null);

    }

    void SetToggleDH(bool bDH)
    {
        // The DH-on and DH-off toggles always receive opposite values.
        if (toggle_DHo != null)
            toggle_DHo.Set(bDH, true);

        if (toggle_DHx != null)
            toggle_DHx.Set(!bDH, true);
    }
}
