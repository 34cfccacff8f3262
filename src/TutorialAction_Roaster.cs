/*
 * Runs the roster tutorial on the team management scene using fixed lineups from
 * TutorialRosterLineupTBL rather than the user's own players. Play dequeues a step code, runs it
 * and stops. The exception is goTeamManagement, which loads the scene, hides the item and returns
 * without stopping. goRoaster fills four lists: lineup pitchers, lineup batters, inventory
 * pitchers and inventory batters. Later steps select, swap and redraw entries of these lists
 * through TeamManageRosterScene, so goRoaster must come before them.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Roster;

public class TutorialAction_Roaster : TutorialAction
{
    /// <summary>
    /// Pitcher lineup and pitcher inventory. SetRoaster fills them and PlayerChange swaps entries
    /// in place.
    /// </summary>
    List<PlayerBase>    lineuplist = new List<PlayerBase>();
    List<PlayerBase>    invenlist = new List<PlayerBase>();

    /// <summary>
    /// Batter counterparts, used once setBatter switches the roster view to batters.
    /// </summary>
    List<PlayerBase> lineupBatterlist = new List<PlayerBase>();
    List<PlayerBase> invenBatterlist = new List<PlayerBase>();

    /// <summary>
    /// Dequeued ints are cast to this; Max has no case and only stops.
    /// </summary>
    public enum Type
    {
        goTeamManagement,
        goRoaster,
        DetailPopup,
        DetailPopupClose,
        PlayerSelect1,
        PlayerSelect2,
        PlayerChange1,
        setBatter,
        BatterSelect1,
        BatterSelect2,
        BatterChange,
        Max
    }

    public TutorialAction_Roaster(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent) { }

    public override void Play(int index)
    {
        Type type = (Type)queue.Dequeue();
        currentIndex = index;
		switch (type)
		{
		case Type.goTeamManagement:
            AppScene.Load(SceneType.TeamManageScene);
            parent.Hide(index);
			return;
        case Type.goRoaster:
            (ActionObject as TeamManageSceneManager).Change(TeamManageSubScene.Type.Roster_A);
            SetRoaster();
            break;
        case Type.DetailPopup:
            // Needs goRoaster to have put at least one pitcher in lineuplist.
            PlayerDetailBoxUI.Open(lineuplist[0], null, PlayerDetailBoxUI.Type.Defalut, 0, 0);
            break;
        case Type.DetailPopupClose:
            MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI).OnClose();
            break;
        case Type.PlayerSelect1:
            PlayerSelect(0);
            break;
        case Type.PlayerSelect2:
            PlayerSelect(1);
            break;
        case Type.PlayerChange1:
            PlayerChange();
            break;
        case Type.setBatter:
            SetBatter();
            break;
        case Type.BatterSelect1:
            batterSelect(0);
            break;
        case Type.BatterSelect2:
            batterSelect(1);
            break;
        case Type.BatterChange:
            batterChange();
            break;
        }
        currentIndex = index;
        Stop();
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Switches the view to the batter lineup with DH on and redraws it from the batter lists.
    /// </summary>
    void SetBatter()
    {
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;

        scene.setInfo.SetLineupType(LineupType.Batter);
        scene.setInfo.SetDHType(true);

        scene.rosterUI.Apply(scene.setInfo, lineupBatterlist, invenBatterlist);
    }

    /// <summary>
    /// The two steps click lineup batters 0 and 1, the same pair batterChange swaps, then let the
    /// scene apply its change step.
    /// </summary>
    void batterSelect(int index)
    {
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;

        if(index == 0)
        {
            scene.OnClickLineupCard(lineupBatterlist[index]);
        }
        else
        {
            scene.OnClickLineupCard(lineupBatterlist[index]);
        }

        scene.rosterUI.Adjust(scene.setInfo, lineupBatterlist, invenBatterlist);
        scene.ApplyChangeStep();
    }

    /// <summary>
    /// Swaps only the field positions of the first two lineup batters and keeps their list order.
    /// It then clears the scene's source and destination selection before redrawing.
    /// </summary>
    void batterChange()
    {
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;

        PlayerPosition pos = lineupBatterlist[0].batterPosition;
        lineupBatterlist[0].batterPosition = lineupBatterlist[1].batterPosition;
        lineupBatterlist[1].batterPosition = pos;

        scene.setInfo.ResetDestInfo();
        scene.setInfo.ResetSrcInfo();
        scene.rosterUI.Apply(scene.setInfo, lineupBatterlist, invenBatterlist);
    }

    /// <summary>
    /// Index 0 clicks the first pitcher in the inventory. Any other index clicks the first pitcher
    /// in the lineup and applies the change step. If no pitcher is found, null is passed to the
    /// click handler.
    /// </summary>
    void PlayerSelect(int index)
    {
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;
        PlayerBase select = null;

        if (index == 0)
        {
            for (int i = 0; i < invenlist.Count; i++)
            {
                if (invenlist[i].isPitcher)
                {
                    select = invenlist[i];
                    break;
                }
            }

            scene.OnClickInvenCard(select);
            scene.rosterUI.Adjust(scene.setInfo, lineuplist, invenlist);
        }
        else
        {
            for (int i = 0; i < lineuplist.Count; i++)
            {
                if (lineuplist[i].isPitcher)
                {
                    select = lineuplist[i];
                    break;
                }
            }

            scene.OnClickLineupCard(select);
            scene.rosterUI.Adjust(scene.setInfo, lineuplist, invenlist);
            scene.ApplyChangeStep();
        }
    }

    /// <summary>
    /// Swaps the first inventory pitcher with the first lineup pitcher. If either list has no
    /// pitcher, its slot 0 is used.
    /// </summary>
    void PlayerChange()
    {
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;
        int srcIndex = 0;
        int destIndex = 0;

        for (int i = 0; i<invenlist.Count; i++)
        {
            if(invenlist[i].isPitcher)
            {
                srcIndex = i;
                break;
            }
        }

        for(int i =0; i<lineuplist.Count; i++)
        {
            if(lineuplist[i].isPitcher)
            {
                destIndex = i;
                break;
            }
        }

        PlayerBase pitcher = invenlist[srcIndex];
        invenlist[srcIndex] = lineuplist[destIndex];
        lineuplist[destIndex] = pitcher;

        // The incoming pitcher takes the outgoing one's pitcherIndex and pitcherPosition, and the
        // outgoing player keeps those values too.
        lineuplist[destIndex].pitcherIndex = invenlist[srcIndex].pitcherIndex;
        lineuplist[destIndex].pitcherPosition = invenlist[srcIndex].pitcherPosition;

        scene.setInfo.ResetDestInfo();
        scene.setInfo.ResetSrcInfo();

        scene.rosterUI.Apply(scene.setInfo, lineuplist, invenlist);

        // Leaves the scene in the Wait step state.
        scene.ChangeStepState(StepType.Wait);
    }

    void SetRoaster()
    {
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;

        // Entry 1 holds the starting lineup. Row i becomes player ID i+1, and DHBattingOrder is
        // stored zero-based, so order 1 becomes index 0.
        List<TutorialRosterLineupData> lineup = TutorialRosterLineupTBL.GetData(1);
        for(int i = 0; i<lineup.Count; i++)
        {
            PlayerBase player = new PlayerBase(i+1, lineup[i].PlayerUID);

            if (player.isPitcher)
            {
                player.pitcherIndex = lineup[i].DHBattingOrder - 1;
                player.pitcherPosition = (PlayerPosition)lineup[i].DHPosition;
                lineuplist.Add(player);
            }
            else
            {
                player.batterIndex = lineup[i].DHBattingOrder - 1;
                player.batterPosition = (PlayerPosition)lineup[i].DHPosition;
                lineupBatterlist.Add(player);
            }
        }

        lineup = TutorialRosterLineupTBL.GetData(2);
        for (int i = 0; i < lineup.Count; i++)
        {
            // Inventory players take IDs from 50 upward; for example, the third row gets 52. These
            // stay apart from lineup IDs as long as entry 1 has fewer than 50 rows.
            PlayerBase player = new PlayerBase(50 + i, lineup[i].PlayerUID);
           
            if (player.isPitcher)
            {
                invenlist.Add(player);
            }
            else
            {
                invenBatterlist.Add(player);
            }
        }

        // Starts on the pitcher view; setBatter switches to batters later.
        scene.setInfo.SetLineupType(LineupType.Pitcher);
        scene.rosterUI.Apply(scene.setInfo, lineuplist, invenlist);
    }
}
