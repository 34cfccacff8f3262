/*
 * Reuses the SingleView UI setup unchanged and reports the ClubOccupyView module type instead.
 */
using UnityEngine;
using Match;

public class ClubOccupyViewModuleUI : SingleViewPlayModuleUI
{
    public ClubOccupyViewModuleUI(GamePlaySceneUI sUI) : base(sUI) { }

    public override PlayModuleType GetModuleType()
    {
        return PlayModuleType.ClubOccupyView;
    }
}
