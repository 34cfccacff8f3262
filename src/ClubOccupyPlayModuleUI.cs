/*
 * Reuses the single-play UI setup unchanged and reports the ClubOccupy module type instead.
 */
using UnityEngine;
using Match;

public class ClubOccupyPlayModuleUI : SinglePlayModuleUI
{
    public ClubOccupyPlayModuleUI(GamePlaySceneUI sUI) : base(sUI) { }

    public override PlayModuleType GetModuleType()
    {
        return PlayModuleType.ClubOccupy;
    }
}
