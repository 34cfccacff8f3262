/*
 * Runs the enchant tutorial with a scripted player list built from the enchant table. Each Play
 * dequeues the next step number as a Type, updates the enchant screen for that step, and usually
 * calls Stop at once. The two enchant steps open an effect and call Pause instead. Update then
 * waits for the effect to close, resumes, and plays the next step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialAction_Enchant : TutorialAction
{
    /// <summary>
    /// Play casts the base class's queued ordinals to these values, so member order must match the
    /// order of action steps in the table.
    /// </summary>
    public enum Type
    {
        goTeamManagement,
        goEnchant,
        PlayerSelect1,
        PlayerSelect2,
        Enchant,
        EnchantEnd,
        PlayerSelect3,
        PlayerSelect4,
        EnchantSuccess,
        EnchantSuccessEnd,
        Max,
    }

    PlayerEnchantScene enchantScene;
    List<PlayerBase> enchantlist = new List<PlayerBase>();
    public TutorialAction_Enchant(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent) { }

    public override void Play(int index)
    {
        // Dequeue throws on an empty queue, so Play must not run past the last queued step.
        currentType = queue.Dequeue();
        currentIndex = index;
        switch ((Type)currentType)
        {
            case Type.goTeamManagement:
                // Returns without Stop, leaving currentIndex at index until the scene load leads
                // to the next Play.
                parent.Hide(index, true);
                AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.Lobby, false);
                return;
            case Type.goEnchant:
                ((TeamManageSceneManager)ActionObject).Change(TeamManageSubScene.Type.PlayerEnchant, false);
                SetPlayer();
                break;
            case Type.PlayerSelect1:
            case Type.PlayerSelect3:
                SetlectPlayer(0);
                break;
            case Type.PlayerSelect2:
            case Type.PlayerSelect4:
                SetlectPlayer(1);
                break;
            case Type.Enchant:
                SetEnchant(false);
                Pause();
                return;
            case Type.EnchantSuccess:
                SetEnchant(true);
                Pause();
                return;
        }
        currentIndex = index;

        Stop();
    }

    public override void Update()
    {
        // エフェクト用
        if (currentType == (int)Type.Enchant || currentType == (int)Type.EnchantSuccess)
        {
            if (MainUI.GetUI<EffectPlayerEnchant>(UI.CardDraft).IsClose())
            {
                Resume();
                enchantScene.uiScene.Apply(enchantlist, null, null, 0L);
                Play(Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex);
            }
        }
    }

    void SetPlayer()
    {
        enchantScene = ActionObject as PlayerEnchantScene;
        List<TutorialEnchantData> list = TutorialEnchantTBL.GetData();

        for (int i = 0; i < list.Count; i++)
        {
            PlayerBase enchant = new PlayerBase(i + 1, list[i].PlayerID);
            enchant.playerEnchant = list[i].EnchantMaterial;
            enchantlist.Add(enchant);
        }

        // The first player starts at 50 points; SetlectPlayer raises this to 100 on the second
        // round.
        enchantlist[0].playerEnchantPoint = 50;

        enchantScene.uiScene.Apply(enchantlist, null, null, 0L);
    }

    void SetlectPlayer(int index)
    {
        // Type value 6 is PlayerSelect3, the first selection of the second round.
        if (currentType == 6)
        {
            enchantlist[0].playerEnchantPoint = 100;
        }

        // Index 0 selects only the first player; otherwise the second is selected as well.
        if (index == 0)
        {
            enchantScene.uiScene.Apply(enchantlist, enchantlist[0], null, 0L);
        }
        else
        {
            enchantScene.uiScene.Apply(enchantlist, enchantlist[0], enchantlist[1], 0L);
        }
    }

    void SetEnchant(bool bSuccess)
    {
        if (bSuccess == false)
        {
            EffectPlayerEnchant.Open(enchantlist[0], enchantlist[1], enchantlist[0], bSuccess);
        }
        else
        {
            // On success, a separate PlayerBase is built with the same player ID and uniqueID plus
            // 100. The first player's playerEnchant is then incremented before both are passed to
            // the effect.
            PlayerBase pb = new PlayerBase(enchantlist[0].uniqueID + 100, enchantlist[0].playerID);
            enchantlist[0].playerEnchant++;
            EffectPlayerEnchant.Open(pb, enchantlist[1], enchantlist[0], bSuccess);
        }
        // The second entry is removed on both outcomes, so on the next round enchantlist[1] is the
        // former third entry. PlayerSelect4 therefore needs at least three table entries.
        enchantlist.RemoveAt(1);
        enchantScene.uiScene.Apply(enchantlist, null, null, 0L);
    }
}
