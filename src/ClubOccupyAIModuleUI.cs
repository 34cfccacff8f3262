/*
 * Reuses the SingleAI play UI setup unchanged and reports the ClubOccupyAI module type instead.
 */
using UnityEngine;
using Match;

public class ClubOccupyAIModuleUI : SingleAIPlayModuleUI
{
    public ClubOccupyAIModuleUI(GamePlaySceneUI sUI) : base(sUI) { }

    public override PlayModuleType GetModuleType()
    {
        return PlayModuleType.ClubOccupyAI;
    }
}
