/*
 * Drives one skill or synergy slot in the match info UI: an icon, a name label, a tooltip, and an
 * Animation that plays begin and idle effects while the underlying skill is active. ApplySkill and
 * ApplySynergy each set isSkill, which the event handler EndEffectBegin reads to pick the idle
 * clip. Init hooks EndEffectBegin onto the EffectAniCheck component that RequireComponent
 * guarantees, and either Apply method runs it lazily; Clear removes those hooks. Both Apply
 * methods start the begin clip only when the skill is active and neither its begin nor idle clip
 * is playing, and they rewind and disable the animation when the skill is inactive.
 */
using UnityEngine;

[RequireComponent(typeof(EffectAniCheck))]
public class MatchSkillInfo : UIBase
{
    [SerializeField] private UISprite sprite_Icon = null;

    [SerializeField] private UILabel label_Name = null;

    [SerializeField] private ToolTip frame_ToolTip = null;

    [SerializeField] private Animation animation;

    private bool isInit;
    private bool isSkill;
    private bool isActiveSkill;

    /// <summary>
    /// True exactly when ApplySynergy was the last Apply call.
    /// </summary>
    private bool isSynergy => !isSkill;
    
    public override void Init()
    {
        var eventCheck = GetComponent<EffectAniCheck>();
        if (null != eventCheck) // 이미지 Alpha 작아지며 아이콘 채워지는 이벤트 
        {
            // Clearing before adding keeps a repeated Init from registering EndEffectBegin twice.
            eventCheck.onEvent.Clear();
            eventCheck.AddEvent(this, "EndEffectBegin");
        }

        isInit = true;
    }

    public override void Clear()
    {
        var eventCheck = GetComponent<EffectAniCheck>();
        if (null != eventCheck)
        {
            eventCheck.onEvent.Clear();
        }

        base.Clear();
    }
    
    /// <summary>
    /// Called through the EffectAniCheck hook, it puts the slot on the idle clip that matches the
    /// last Apply call.
    /// </summary>
    void EndEffectBegin()
    {
        if (isSkill && !isSynergy)
            animation.Play("Eff_InfoUI_Skill_Icon_Idle");

        if (isSynergy && !isSkill)
            animation.Play("Eff_InfoUI_Synergy_Icon_Idle");
    }

    public void ApplySkill(Match.Player player, Match.SkillCasting skillCasting, int _ID, bool bAlpha = false)
    {
        if (!isInit)
        {
            Init();
        }
        isSkill = true;

        // An ID of 0 or less skips the lookup. A missing skill then reads grade 0, and a missing
        // grade falls back to the "SKILL" sprite.
        var skillData = 0 >= _ID ? null : SkillListTBL.GetData(_ID);
        var gradeData = SkillGradeTBL.GetData(skillData == null ? 0 : skillData.skillGrade);

        if (sprite_Icon != null)
        {
            UIUtil.SetSprite(sprite_Icon, gradeData == null ? "SKILL" : gradeData.gradeIcon);
        }

        if (label_Name != null)
        {
            UIUtil.SetLabel(label_Name, Manage.Utility.GetString((skillData == null || 0 >= skillData.nameID) ? 910113 : skillData.nameID),	// ---
                ContentsColorTBL.GetColor((skillData == null || 0 >= skillData.nameID) ? 11 : 9));	// GRAY / WHITE
        }
        if (frame_ToolTip != null)
        {
            // Visible for any positive ID. The text comes from skillExplainID, or from string ID 0
            // when there is no positive ID or no row.
            UIUtil.SetActive(frame_ToolTip.gameObject, 0 >= _ID ? false : true);
            frame_ToolTip.SetString(Manage.Utility.GetString(0 >= _ID || skillData == null ? 0:skillData.skillExplainID));
        }

        if (skillCasting != null && skillData != null && animation!=null)
        {
            // 스킬 아이콘 발동되면, 밝게.
            isActiveSkill = player.skillCaster.GetisSkillActive();
            // Begin is started only for an active skill that is not already in its begin or idle
            // clip, so repeated ApplySkill calls while active don't restart the effect.
            if (isActiveSkill && !animation.IsPlaying("Eff_InfoUI_Skill_Icon_Begin") && !animation.IsPlaying("Eff_InfoUI_Skill_Icon_Idle"))
            {
                animation.enabled = false;
                animation.enabled = true;
                sprite_Icon.alpha = 1f;
                animation.Play("Eff_InfoUI_Skill_Icon_Begin");
            }
            if (!isActiveSkill)
            {
                // An inactive skill is drawn at half alpha. If an effect is playing, it is
                // sampled, rewound, stopped and disabled so the icon stops animating.
                sprite_Icon.alpha = 0.5f;
                if (animation.isPlaying)
                {
                    animation.Sample();
                    animation.Rewind();
                    animation.Stop();
                    animation.enabled = false;
                }

            }
        }


        // Unless bAlpha is true, alpha is forced back to 1 here, so the half-alpha dimming above
        // survives only when bAlpha is set.
        if (!bAlpha)
        {
            sprite_Icon.alpha = 1f;
        }

        if (skillData == null) animation.enabled = false;
    }

    public void ApplySynergy(Match.Player player, Match.SkillCasting skillCasting, Synergy.IDs _IDs)
    {
        if (!isInit)
        {
            Init();
        }
        isSkill = false;

        bool active = false;
        System.Text.StringBuilder sb = null;
        if (_IDs.isValid)
        {
            // The same idx indexes both _IDs and the adjusted list, so the two are read in
            // parallel. An entry counts when its ID is positive and its list slot is not null.
            var synergyList = _IDs.GetAdjustSynergyList(player.playerID);
            if (synergyList != null)
            {
                for (int idx = 0; idx < synergyList.Count; ++idx)
                {
                    if (0 < _IDs[idx] && synergyList[idx] != null)
                    {
                        var data = SkillListTBL.GetData(synergyList[idx].skillUID);
                        if (data != null)
                        {
                            // Each found skill adds a line "name ( explanation )" to the tooltip;
                            // entries without a table row add nothing.
                            if (sb == null) sb = new System.Text.StringBuilder();
                            sb.Append(Manage.Utility.GetString(data.nameID))
                                .Append(" ( ").Append(Manage.Utility.GetString(data.skillExplainID))
                                .Append(" )\n");
                        }

                        // Only the first counted entry sets the label, icon color and animation;
                        // later entries only add tooltip lines.
                        if (!active)
                        {
                            if (label_Name != null)
                            {
                                UIUtil.SetLabel(label_Name, 910132,	// 시너지
                                    ContentsColorTBL.GetColor(data == null ? 11 : 9));	// GRAY / WHITE
                            }

                            if (sprite_Icon != null)
                            {
                                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(data == null ? 7 : 13));	// GRAY / GOLD
                                if (animation != null)
                                {
                                    int index = 0;
                                    // Linear search for the caster skill whose unique ID matches
                                    // this synergy's skillUID; that skill's isActive decides the
                                    // effect.
                                    for (index = 0; index < player.skillCaster.skills.Count; index++)
                                    {
                                        if (synergyList[idx].skillUID == player.skillCaster.skills[index].skillData.uniqueID) break;
                                    }

                                    var skillInfo = player.skillCaster.skills[index];
                                    isActiveSkill = skillInfo.isActive;
                                    if (skillInfo.isActive && !animation.IsPlaying("Eff_InfoUI_Synergy_Icon_Begin") && !animation.IsPlaying("Eff_InfoUI_Synergy_Icon_Idle"))
                                    {
                                        animation.enabled = false;
                                        animation.enabled = true;
                                        animation.Play("Eff_InfoUI_Synergy_Icon_Begin");
                                    }

                                    if (!isActiveSkill && animation.isPlaying)
                                    {
                                        animation.Sample();
                                        animation.Rewind();
                                        animation.Stop();
                                        animation.enabled = false;
                                    }
                                }
                            }
                            active = true;
                        }
                    }
                }
            }
        }

        // With no counted entry, the slot shows "-" in gray and the animation is disabled.
        if (!active)
        {
            if (label_Name != null)
            {
                UIUtil.SetLabel(label_Name, "-", ContentsColorTBL.GetColor(11));	// GRAY
            }
            if (sprite_Icon != null)
                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(10));	// GRAY
            animation.enabled = false;
        }

        
        if (frame_ToolTip != null)
        {
            // The tooltip is shown only if at least one line was built.
            UIUtil.SetActive(frame_ToolTip.gameObject, sb == null ? false : true);
            frame_ToolTip.SetString(sb == null ? string.Empty : sb.ToString());
            frame_ToolTip.SetStringColor(ContentsColorTBL.GetColor(12));	// GRAY
        }
    }
}
