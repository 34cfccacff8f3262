/*
 * Result panel for a friendly match. Init builds a growth subpanel and Apply fills it from a
 * GameReward. Grow and next clicks are forwarded to handlers that the owner assigns.
 */
using UnityEngine;
using Manage;
using Match;
using System;

public class FriendShipMatchResultGrowUI : UIBase
{
    [SerializeField]
    private UILabel label_Next;
    public MatchResultGrowthUI uiGrowth { get; set; }
    [SerializeField]
    private GameObject goRoot_Growth;
    [SerializeField]
    private MatchResultGrowthUI prefab_Growth;

    public System.Action onClickNext { get; set; }

    public dgOnUIEventArg1 onClickGrow { get; set; }

    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label_Next, TextID.Match_910901_NEXT, null);
        uiGrowth = MakeUI<MatchResultGrowthUI>(goRoot_Growth, new UIResc("Match/MatchResultGrowthUI", prefab_Growth));
    }

    public override void Clear()
    {
        base.Clear();
    }

    public bool Apply(GameReward reward)
    {
        // Returns false when Init has not created the growth panel, so the caller can tell the
        // reward was not shown.
        if (null == uiGrowth)
            return false;

        
        uiGrowth.Apply(reward, OnClickGrow);
        return true;
    }

    public void OnClickGrow(int uID)
    {
        // A null handler is skipped, so clicks before the owner assigns one do nothing.
        if (onClickGrow != null)
        {
            onClickGrow(uID);
        }
    }

    public void OnClickNext()
    {
        if (onClickNext != null)
        {
            onClickNext();
        }
    }
}
