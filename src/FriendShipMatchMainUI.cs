/*
 * Lobby screen for the friendly match. It builds the top, middle and bottom match panels from
 * prefabs and shows starting-pitcher toggles for both teams, a stadium list and a mode picker.
 * Every player choice is forwarded through the public callbacks set by the owning sub-scene. Apply
 * runs once after those callbacks are set and fills everything from VersusManager.vsCurrent, and
 * Refresh later redraws from the same data. The stadium list lives in a pooled grid whose toggles
 * carry the stadium ID in param, with 0 for the user-set entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;
using Msg;

public class FriendShipMatchMainUI : UIManager
{
    /// <summary>
    /// This order must match toggle_Inning, because GetModeTypeIndex's result is cast straight to
    /// an index into that array: ACTION_1 is index 0 and SiMUL is index 4.
    /// </summary>
    private enum ModeType
    {
        ACTION_1 = 0, ACTION_4, ACTION_9, FULLCOUNT, SiMUL,
    }

    public System.Action onRoasterChange;
    public System.Action<int> onSpChange;
    public System.Action<int> onGroundChange;
    public System.Action<int, int, int> onModeChange;
    public System.Action<bool> onMatchStart;

    private VersusMatchTop uiMatchTop;
    private VersusMatchFriendBottom uiMatchBottom;
    private VersusMatchMiddle uiMatchMiddle;
    [SerializeField]
    private UILabel[] label;

    [SerializeField]
    private UIToggle[] toggle_HomeSp;
    [SerializeField]
    private UIToggle[] toggle_AwaySp;

    [SerializeField]
    private GameObject[] FieldGroup;

    [SerializeField]
    private GameObject InningGroup;
    [SerializeField]
    private UIToggleEx[] toggle_Inning;

    [SerializeField]
    private UIButtonEx btn_Inning;
    [SerializeField]
    private UIButtonEx btn_Ground;




    [SerializeField]
    private GameObject GroundGroup;
    [SerializeField]
    private GameObjectPool pool;
    [SerializeField]
    private UIGrid Grid;
    [SerializeField]
    private UIScrollView scroll;

    [SerializeField]
    private GameObject leagueSelectGroup;
    /// <summary>
    /// Bit flags that OnAL flips on bit 1 and OnNL flips on bit 2; the value starts as 3, with both
    /// bits set.
    /// </summary>
    private int FilterType = 3;

    public override void Init()
    {

        // label[0] and label[1] must be assigned in the inspector, and their captions are set
        // before base.Init runs.
        UIUtil.SetLabel(label[0], TextID.SETTING_900402_Roster, null);
        UIUtil.SetLabel(label[1], TextID.SETTING_900403_SP, null);
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        GameObject goUIMatchTop = UIManager.MakeOBJ(new UIResc("Versus/VersusMatchTop"));
        // Each panel is wired up only when attaching its prefab instance to this object succeeds.
        if (GameObjectUtil.AttachObjectEx(this.gameObject, goUIMatchTop))
        {
            uiMatchTop = goUIMatchTop.GetComponent<VersusMatchTop>();
            uiMatchTop.Initalize(Singleton<VersusManager>.Inst.vsCurrent, false);
        }

        GameObject goUIMatchBottom = UIManager.MakeOBJ(new UIResc("Versus/VersusMatchFriendBottom"));
        if (GameObjectUtil.AttachObjectEx(this.gameObject, goUIMatchBottom))
        {
            uiMatchBottom = goUIMatchBottom.GetComponent<VersusMatchFriendBottom>();
            uiMatchBottom.Initalize(Singleton<VersusManager>.Inst.vsCurrent);
            // This copies the delegate as it is now, so the caller must already have set
            // onRoasterChange. Start presses are routed through OnMatchStart so that the host flag
            // reaches onMatchStart.
            uiMatchBottom.onRoasterChange = onRoasterChange;
            uiMatchBottom.MatchStart = OnMatchStart;
        }

		GameObject goUIMatchMiddle = UIManager.MakeOBJ(new UIResc("Versus/VersusMatchMiddle"));
		if (GameObjectUtil.AttachObjectEx(this.gameObject, goUIMatchMiddle))
		{
			uiMatchMiddle = goUIMatchMiddle.GetComponent<VersusMatchMiddle>();
            uiMatchMiddle.Init();
			uiMatchMiddle.Apply(Singleton<VersusManager>.Inst.vsCurrent);
			uiMatchMiddle.HideTimer();
		}

        // The league filter row is shown only when Config.isMLB is set.
        leagueSelectGroup.SetActive(Config.isMLB);
        if ( Singleton<VersusManager>.Inst.vsCurrent != null )
        {
            // Hides one of the two field groups: index 1 when the player is the home team, index 0
            // otherwise.
            FieldGroup[Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo.homeTeam.isPlayTeam ? 1 : 0].SetActive(false);
            // Only the home side can change the mode or the stadium; for the away side both
            // buttons are disabled.
            if ( Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo.homeTeam.isPlayTeam )
            {
                btn_Inning.isEnabled = true;
                btn_Ground.isEnabled = true;
            }
            else
            {
                btn_Inning.isEnabled = false;
                btn_Ground.isEnabled = false;
            }

        }

        // Selects the toggle for the current mode. For example, ruleType FullCount gives
        // ModeType.FULLCOUNT, which is index 3.
        toggle_Inning[(int)GetModeTypeIndex()].value = true;
        for(int i = 0; i < toggle_Inning.Length;++i)
        {
            // Captions come from consecutive text IDs, so toggle i shows SETTING_912202_1Inning +
            // i; the IDs must follow the toggle order.
            UIUtil.SetLabel(toggle_Inning[i].textLabel, TextID.SETTING_912202_1Inning + i, null);
        }
        // The stadium picker starts closed, and OnShowGround opens it.
        GroundGroup.gameObject.SetActive(false);
        SetGround();
        Refresh();
    }

    void SetGround()
    {
        // Rebuilds the list on every call. The first entry is the user-set option with param 0,
        // followed by one entry for each stadium whose isUsed flag is set; each stadium entry
        // carries its uID in param and sends clicks to OnGround.
        pool.Remove(Grid.gameObject);
        GameObject inst;
        inst = pool.AddChild(Grid.gameObject);
        UIActionButton.Active(inst, 0, OnGround);
        UIToggleEx toggle = inst.GetComponent<UIToggleEx>();
        UIUtil.SetLabel(toggle.textLabel, TextID.SETTING_912207_USER_SET, null);
        toggle.param = 0;


        foreach(KeyValuePair<int, StadiumData> pair in StadiumTBL.GetDicData())
        {
            if (!pair.Value.isUsed) continue;

            inst = pool.AddChild(Grid.gameObject);
            UIActionButton.Active(inst, pair.Value.uID, OnGround);
            toggle = inst.GetComponent<UIToggleEx>();
            UIUtil.SetLabel(toggle.textLabel, pair.Value.name, null);
            toggle.param = pair.Value.uID;
        }

        // The scroll is reset and the grid laid out only after all the entries are added.
        scroll.ResetPosition();
        Grid.Reposition();

        // The first pass makes only the entry whose param equals the current stadiumID start
        // active, and the second pass switches that entry on. If no entry matches, no toggle is
        // switched on.
        for (int i = 0; i < Grid.transform.childCount; ++i)
        {
            if ( (int)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param == Singleton<VersusManager>.Inst.vsCurrent.setInfo.stadiumID )
            {
                Grid.transform.GetChild(i).GetComponent<UIToggleEx>().startsActive = true;
            }
            else
            {
                Grid.transform.GetChild(i).GetComponent<UIToggleEx>().startsActive = false;
            }
        }

        for (int i = 0; i < Grid.transform.childCount; ++i)
        {
            if ( (int)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param == Singleton<VersusManager>.Inst.vsCurrent.setInfo.stadiumID )
            {
                Grid.transform.GetChild(i).GetComponent<UIToggleEx>().value = true;
                break;
            }

        }

    }

    public void Refresh()
    {
        // Nothing is redrawn while vsCurrent is null.
        if (Singleton<VersusManager>.Inst.vsCurrent == null)
            return;

        uiMatchBottom.Refresh();
        uiMatchMiddle.Refresh();
        // Both pickers are closed on every refresh, so a server update always lands on the plain
        // lobby view.
        GroundGroup.SetActive(false);
        InningGroup.SetActive(false);

        // Each team's starter is used directly as an index into its toggle array, so it must be
        // within bounds; onSp1 to onSp5 send 0 to 4.
        toggle_HomeSp[Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo.homeTeam.starter].value = true;
        toggle_AwaySp[Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo.awayTeam.starter].value = true;

        // A stadium ID with no stadium data falls back to the user-set caption.
        StadiumData data = Manage.Utility.GetStadiumData( Singleton<VersusManager>.Inst.vsCurrent.setInfo.stadiumID );
        if( data != null )
            UIUtil.SetLabel(btn_Ground.textLabel, data.name, null);
        else
            UIUtil.SetLabel(btn_Ground.textLabel, TextID.SETTING_912207_USER_SET, null);

        UIUtil.SetLabel(btn_Inning.textLabel, GetModeTypeString(), null);
    }

    //선발선수 변경 이벤트
    public void onSp1()
    {
        // Each starting-pitcher slot button sends its zero-based slot index, so onSp1 sends 0.
        onSpChange.Invoke(0);
    }
    public void onSp2()
    {
        onSpChange.Invoke(1);
    }
    public void onSp3()
    {
        onSpChange.Invoke(2);
    }
    public void onSp4()
    {
        onSpChange.Invoke(3);
    }
    public void onSp5()
    {
        onSpChange.Invoke(4);
    }

    private void OnMatchStart( bool IsHost )
    {
        // Passes the bottom panel's start press and its host flag on to the sub-scene.
        onMatchStart.Invoke(IsHost);
    }

    public void OnShowInning()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        InningGroup.SetActive(true);
    }

    public void OnInningAction1()
    {
        // Each mode button sends innings, rule and play type. The first three send 1, 4 or 9
        // innings with the normal rule and normal play.
        onModeChange.Invoke(1, (int)GameRule.Normal, (int)PlayType.Play);
    }

    public void OnInningAction4()
    {
        onModeChange.Invoke(4, (int)GameRule.Normal, (int)PlayType.Play);
    }

    public void OnInningAction9()
    {
        onModeChange.Invoke(9, (int)GameRule.Normal, (int)PlayType.Play);
    }

    public void OnInningFullCount()
    {
        // Full count is sent as 9 innings with GameRule.FullCount.
        onModeChange.Invoke(9, (int)GameRule.FullCount, (int)PlayType.Play);
    }

    public void OnInningSimul()
    {
        // Simulation is sent as 9 innings with the normal rule and PlayType.Simul.
        onModeChange.Invoke(9, (int)GameRule.Normal, (int)PlayType.Simul);
    }

    public void OnShowGround()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        GroundGroup.SetActive(true);
    }

    /// <summary>
    /// index is the uID that UIActionButton passes in. Picking the stadium already in use just
    /// closes the picker and sends nothing. Picking another one forwards its ID through
    /// onGroundChange and leaves the picker open until Refresh hides it.
    /// </summary>
    public void OnGround(int index)
    {
        for (int i = 0; i < Grid.transform.childCount; ++i)
        {
            if ( (int)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param == index)
            {
                if ( (int)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param == Singleton<VersusManager>.Inst.vsCurrent.setInfo.stadiumID)
                {
                    GroundGroup.SetActive(false);
                    return;
                }
                onGroundChange.Invoke((int)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param);
                break;
            }
        }
    }

    public void OnAL()
    {
        // XOR flips a single bit and the list is then rebuilt; for example, 3 becomes 2 after
        // OnAL, and then 0 after OnNL.
        FilterType = FilterType ^ 1;
        SetGround();
    }

    public void OnNL()
    {
        FilterType = FilterType ^ 2;
        SetGround();
    }

    private string GetModeTypeString()
    {
        
        // Checks run in a fixed order: full count wins over simulation, which wins over the inning
        // count, and any inning type other than 1 or 4 reads as 9. GetModeTypeIndex uses the same
        // order, so the button label and the selected toggle agree.
        if (Singleton<VersusManager>.Inst.vsCurrent.setInfo.ruleType == GameRule.FullCount)
            return Manage.Utility.GetString(TextID.SETTING_912205_FULL_MATCH);

        if (Singleton<VersusManager>.Inst.vsCurrent.setInfo.playType == PlayType.Simul)
            return Manage.Utility.GetString(TextID.SETTING_912206_PERFECT_GAME);

        if (Singleton<VersusManager>.Inst.vsCurrent.inningType == Versus.eInningType.Inning1)
            return Manage.Utility.GetString(TextID.SETTING_912202_1Inning);

        if (Singleton<VersusManager>.Inst.vsCurrent.inningType == Versus.eInningType.Inning4)
            return Manage.Utility.GetString(TextID.SETTING_912203_4Inning);

        return Manage.Utility.GetString(TextID.SETTING_912204_9Inning);
    }

    private ModeType GetModeTypeIndex()
    {
        if (Singleton<VersusManager>.Inst.vsCurrent.setInfo.ruleType == GameRule.FullCount)
            return ModeType.FULLCOUNT;

        if (Singleton<VersusManager>.Inst.vsCurrent.setInfo.playType == PlayType.Simul)
            return ModeType.SiMUL;

        if (Singleton<VersusManager>.Inst.vsCurrent.inningType == Versus.eInningType.Inning1)
            return ModeType.ACTION_1;

        if (Singleton<VersusManager>.Inst.vsCurrent.inningType == Versus.eInningType.Inning4)
            return ModeType.ACTION_4;

        return ModeType.ACTION_9;
    }
}
