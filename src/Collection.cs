/*
 * Runs the collection sub-scene. It orders the player's collection groups, filters them by league
 * and hands them to CollectionUI. Toggling a league runs Apply again, and picking a theme opens
 * the detail box, whose reward button sends a collection reward request.
 */
using System.Collections.Generic;
using Manage;

public class Collection : MissionSubScene
{
    /// <summary>
    /// Bit flags, AL = 1 and NL = 2, combined in FilterType.
    /// </summary>
    public enum LeagueOption
    {
        AL      = 1 << 0,
        NL      = 1 << 1,
    }

    private CollectionUI ui = null;
    /// <summary>
    /// Starts at 3, so both leagues are shown.
    /// </summary>
    private int FilterType  = (int)(LeagueOption.AL | LeagueOption.NL);


    public Collection(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, MissionSubScene.Type.Collection, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(953000));

        ui = sceneUI.ActiveUI(MissionSubScene.Type.Collection) as CollectionUI;
        ui.filterAction      = FilterAction;
        ui.SelectThemaAction = OpenDetailBox;

        Apply();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(MissionSubScene.Type.Collection);
        ui = null;

        base.Exit();
    }

    public void StateChange(MissionSubScene.Type type)
    {
        scene.StateChange(type);
    }

    public void Apply()
    {
        Dictionary<int, List<CollectionData>> saveInfo = Singleton<CollectionManager>.Inst.GetMyCollectionIDList2Group();
        List<List<CollectionData>> Temp = new List<List<CollectionData>>();

        int insertNum = 0;

        foreach (KeyValuePair<int, List<CollectionData>> item in saveInfo)
        {
            // A group is shown when every bit of its first entry's league is set in FilterType.
            // With FilterType 2, a league of 1 gives 2 & 1 = 0, so the group is left out. Each
            // group must have at least one entry.
            if ((FilterType & item.Value[0].GetBasicInfo().league) == item.Value[0].GetBasicInfo().league)
            {
                // Keys above 30 are inserted at the front in the order they arrive. The player's
                // team group sits right after them, ahead of all other groups, which are appended
                // at the end. If the keys come as 40, 5 (the team), 35, 10, the list ends as 40,
                // 35, 5, 10.
                if (item.Key == Singleton<UserBase>.Inst.TeamNo)
                    Temp.Insert(insertNum, item.Value);
                else if (item.Key > 30)
                    Temp.Insert(insertNum++, item.Value);
                else
                    Temp.Add(item.Value);
            }
        }

        ui.Apply(Temp);
    }

    public void Refresh()
    {
        Apply();
        CollectionDetailBoxUI.Refresh();
    }


    #region Filter
    public void FilterAction(Collection.LeagueOption type)
    {
        // XOR flips one league on or off, so 3 ^ 1 = 2 leaves only NL.
        FilterType ^= (int)type;
        Apply();
    }
    #endregion


    #region DetailBox
    public void OpenDetailBox(CollectionData data)
    {
        CollectionDetailBoxUI.Open(data, RewardAction);
    }

    /// <summary>
    /// callback - DetailUI 리워드 버튼 클릭 이벤트
    /// param uniqueID - 보상받을 콜렉션 고유ID
    /// </summary>
    public void RewardAction(int uniqueID)
    {
        sceneProtocol.OnSend_R_COLLECTION_REWARD(uniqueID);
    }
    #endregion
}
