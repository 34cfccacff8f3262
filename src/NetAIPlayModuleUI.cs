/*
 * Reuses the SingleAI play UI setup unchanged and reports the NetworkAI module type instead.
 */
using UnityEngine;
using Match;

public class NetAIPlayModuleUI : SingleAIPlayModuleUI
{
    public NetAIPlayModuleUI() { sceneUI = null; }
    public NetAIPlayModuleUI(GamePlaySceneUI sUI) { sceneUI = sUI; }

    public override PlayModuleType GetModuleType() { return PlayModuleType.NetworkAI; }
}
