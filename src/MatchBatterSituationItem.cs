/*
 * Shows the current batter's panel: player header, situation entry, skill icon, synergy and
 * set-equipment icon colors, record, and this game's hits over at-bats. Apply reads the game
 * manager for the situation and for the attacking team's synergy ids, so it needs a running game.
 * A null player only hides the panel. Each nested struct holds one serialized icon and picks its
 * sprite or color.
 */
using UnityEngine;
using Unit;
using Match;
using System;

public class MatchBatterSituationItem : UIBase
{
    [Serializable]
    public struct SkillInfo
    {
        [SerializeField]
        private UISprite sprite_Icon;

        public void ApplySkill(Player player)
        {
            if (sprite_Icon == null)
                return;

            // A missing player, or one without skills, shows the generic skill sprite.
            if (player == null || player.skillCaster == null || player.skillCaster.skills == null || player.skillCaster.skills.Count <= 0)
            {
                UIUtil.SetSprite(sprite_Icon, "SKILL");
                return;
            }

            // Each skill with isSkill set overwrites the sprite, so the last such skill decides
            // it. A grade missing from the table falls back to the generic sprite.
            for (int i = 0; i < player.skillCaster.skills.Count; ++i)
            {
                if (player.skillCaster.skills[i].isSkill == false)
                    continue;

                SkillData skillData = player.skillCaster.skills[i].skillData;
                // Missing skill data looks up grade 0.
                SkillGradeData gradeData = SkillGradeTBL.GetData(skillData == null ? 0 : skillData.skillGrade);
                if (sprite_Icon != null)
                    UIUtil.SetSprite(sprite_Icon, gradeData == null ? "SKILL" : gradeData.gradeIcon);
            }
        }

        /// <summary>
        /// Colors the icon by team synergy. Each positive synergy id names a skill in the synergy
        /// table; if the player has that skill, an active one colors the icon as burst and stops at
        /// once, and an inactive one as skill on. With no match the icon turns black.
        /// </summary>
        public void ApplySynergy(Player player, Synergy.IDs _IDs)
        {
            bool findSynergyEffect = false;
            if(player != null && player.skillCaster != null)
            {
                for (int i = 0; i < _IDs.Count; i++ )
                {
                    if (_IDs[i] <= 0)
                        continue;

                    for (int j = 0; j < player.skillCaster.skills.Count; j++ )
                    {
                        Match.SkillInfo info = player.skillCaster.skills[j];
                        if (info == null)
                            continue;
                        
                        SynergyData data = PlayerSynergyTBL.GetData(_IDs[i]);
                        if(data != null && info.skillData.uniqueID == data.skillUID)
                        {
                            findSynergyEffect = true;
                            if (info.isActive == true)
                            {
                                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor((int)ColTBLIdx.eContentsColor.BURST_ON));
                                return;
                                
                            }
                            else
                            {
                                // A later inactive match keeps the skill-on color; only an active
                                // match ends the search early.
                                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor((int)ColTBLIdx.eContentsColor.SKILL_ON));
                            }
                        }            
                    }
                }
            }

            if(!findSynergyEffect && sprite_Icon != null)
                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor((int)ColTBLIdx.eContentsColor.EMPTY_BLACK));
        }
    }

    [Serializable]
    public struct SetEquipInfo
    {
        [SerializeField]
        private UISprite sprite_Icon;

        public void ApplySetEquip(PlayerBase player)
        {
            // The icon takes the burst color when the player has any set equipment and the
            // skill-on color otherwise.
            if(player.equipment.setEquips != null && player.equipment.setEquips.Count > 0)
            {
                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor((int)ColTBLIdx.eContentsColor.BURST_ON));
            }
            else
            {
                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor((int)ColTBLIdx.eContentsColor.SKILL_ON));
            }
        }
    }

    [SerializeField]
    private PlayerBaseUI unit_PlayerBase;
    [SerializeField]
    private PlayerRecordUI unit_Record;
    [SerializeField]
    private MatchSituationInfoUI item_Situation;
    [SerializeField]
    private SkillInfo item_Skill;
    [SerializeField]
    private SkillInfo item_Synergy;
    [SerializeField]
    private SetEquipInfo item_SetEquip;

    [SerializeField]
    private UILabel label_Bat;

    public bool isSetting
    {
        get;
        private set;
    }

    private GameManager gameMgr
    {
        get { return Instance.gameMgr; }
    }

    private GameSituation gameSituation
    {
        get { return gameMgr.gameSituation; }
    }

    private InningType inningType
    {
        get { return gameMgr.gameInfo.gameScore.inningType; }
    }

    public void Apply(Player player)
    {
        if (player == null)
        {
            SetActive(false);
            return;
        }

        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(player.playerBase);
            unit_PlayerBase.SetPlayerPosition(player.lineupData.batter_pos, true);
            unit_PlayerBase.SetPlayerSlotIndex(player.lineupData.batter_idx, false);
            unit_PlayerBase.SetPlayerOverall(player.realOverall);
        }

        if (item_Situation != null)
        {
            // The situation is looked up by player id and current half inning. The panel is
            // applied even when none is found, but the situation is set only when one exists.
            GameSituationInfo gameSituationInfo = gameSituation.FindFromDesc(player.playerID, inningType);
            item_Situation.Apply(gameSituationInfo);
            if (gameSituationInfo != null)
                item_Situation.SetSituation(gameSituationInfo.situation, 0);
        }

        item_Skill.ApplySkill(player);
        // Synergies come from the attacking team, the side at bat.
        item_Synergy.ApplySynergy(player, gameMgr.attackTeam.teamInfo.synergyIDs);
        item_SetEquip.ApplySetEquip(player.playerBase);

        if (unit_Record != null)
            unit_Record.Apply(Manage.Utility.GetRecord(player));

        if (label_Bat != null)
        {
            // A missing batting record shows 0/0. For example, 2 hits in 4 at-bats shows "2/4",
            // with hits and at-bats each in its own color.
            int hit = (player.batterRec == null) ? 0 : player.batterRec.HIT;
            int ab = (player.batterRec == null) ? 0 : player.batterRec.AB;
            UIUtil.SetLabel(label_Bat, string.Format("[FF0000]{0}[-][22252A]/{1}[-]", hit, ab));
        }            
    }

    public void Reset()
    {
        item_Situation.Reset();
    }

}
