/// <summary>
/// The in-game tutorial steps that TutorialModule waits on, read against
/// TutorialAction.currentType; each stands at the TutorialAction_InGame step it belongs to. The
/// last three have no step in that list (numbers past its end), so they never come up.
/// </summary>
public static class TutorialActionType
{
    public const int Script_1_DefenseTop = (int)TutorialAction_InGame.Type.StartThrow;
    public const int Script_2_HomeBat = (int)TutorialAction_InGame.Type.swingReady;
    public const int Script_4_HomeBat = (int)TutorialAction_InGame.Type.homerun;
    public const int OutPitchByDefenseInHitting = (int)TutorialAction_InGame.Type.field;
    public const int InfoInning_End = (int)TutorialAction_InGame.Type.InningChange;

    public const int OutGroundByDefenseInHitting = (int)TutorialAction_InGame.Type.end + 1;
    public const int OutDownByDefenseInHitting = (int)TutorialAction_InGame.Type.end + 2;
    public const int OutByMovingInTurn = (int)TutorialAction_InGame.Type.end + 3;
}
