/*
 * Shows a summary of the new team (emblem, name, colour, nation and user name) with the chosen
 * pitcher and batter cards, and asks for confirmation before creation. Next opens a logo
 * confirmation box. An Ok reply calls oncreate, which the owning scene sets.
 */
using SmallCardItem = Card.SmallCardItem;
using UnityEngine;
using Manage;

public class TeamCreateFinalSceneUI : UIBase
{
    [SerializeField]
    Unit.StringUIs stringUIs = null;
    [SerializeField]
    GameObject[] object_CardRoot;
    [SerializeField]
    Unit.TeamInfoUI teaminfo = null;

    public SmallCardItem[] cardItem = new SmallCardItem[2];

    public System.Action onback;
    public System.Action oncreate;

    MessageLogoBoxUI logobox;
    public override void Init()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 920035);
        Unit.StringUIs.SetLabel(stringUIs, 1, 920036);
        Unit.StringUIs.SetLabel(stringUIs, 2, 920026);
        Unit.StringUIs.SetLabel(stringUIs, 3, 920037);
        Unit.StringUIs.SetLabel(stringUIs, 4, 920038);
        Unit.StringUIs.SetLabel(stringUIs, 5, 920039);

        base.Init();

        // Needs at least two entries in object_CardRoot; card 0 is created under root 0 and card 1
        // under root 1.
        for (int i = 0; i < 2; ++i)
        {
            cardItem[i] = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot[i], AppResc.smallCardPrefab);
        }
    }

    public void Apply()
    {
        teaminfo.SetTeamEmblemFromTeamNO((byte)TeamCreateManager.Inst.teamNo);
        teaminfo.SetTeamNameFromTeamNO((byte)TeamCreateManager.Inst.teamNo);
        teaminfo.SetTeamColorFromTeamNO((byte)TeamCreateManager.Inst.teamNo, 0.4f);
        teaminfo.SetUserNation(TeamCreateManager.Inst.nation, true);
        teaminfo.SetUserName(TeamCreateManager.Inst.teamName);
        // Card 0 shows the pitcher and card 1 the batter. Both use the first enchant table row's
        // coreEnchant, the same level the selection screen passes to its buff panel.
        cardItem[0].Apply(TeamCreateManager.Inst.PitcherPlayer, TeamCreatePlayerEnchantTBL.GetDataList()[0].coreEnchant);
        cardItem[1].Apply(TeamCreateManager.Inst.BatterPlayer, TeamCreatePlayerEnchantTBL.GetDataList()[0].coreEnchant);
    }

    public override bool Shuts()
    {
        OnBack();
        return true;
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onback();
    }

    public void OnNext()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // The confirmation always names the team in Korean at full length.
        string teamName = Utility.GetTeamName((byte)TeamCreateManager.Inst.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Full);
        logobox = MessageLogoBoxUI.Open(OnTeamCreate, Utility.GetTeamIDFromTeamNO(TeamCreateManager.Inst.teamNo), 
            Utility.GetString(920035), Utility.GetStringFormat(920040, teamName));
    }

    public void OnTeamCreate(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            oncreate();
            // Turns the confirmation box's GameObject back on after oncreate has run.
            logobox.gameObject.SetActive(true);
        }
    }

    public void OnClick_Logviewer()
    {
        // Opens the platform SDK's log viewer and pushes a line to its log.
        Lorrotix.Platform.GPSDK.ShowLogViewer();
        Lorrotix.Platform.GPSDK.PushLog("Click to show logviewer.");
    }
}
