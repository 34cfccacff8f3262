/*
 * Tracks a player's skills and decides on each ApplyTo call which of them are active in the
 * current situation, applying the stat bonuses of the active ones to the player's skill status.
 * SkillInfo pairs one skill's table data with its active flag; SkillCaster owns a list of them
 * filled through AddSkill.
 */
namespace Match
{
    using System.Collections.Generic;

    /// <summary>
    /// 스킬 스탯정보
    /// </summary>
    public class SkillInfo 
    {
        public SkillInfo(SkillData skill, bool isSkill) {
            skillData = skill;
            isActive = false;
            this.isSkill = isSkill;
        }

        public SkillData skillData { get; private set; }
        public bool isActive { get; private set; }
        public bool isSkill { get; private set; }

        public void SetActive(bool active) {
            isActive = active;
        }

        public string ToString() {
            return string.Format("{0}.{1}.({2},{3}) is {4}!", skillData.uniqueID, Manage.Utility.GetString(skillData.nameID), skillData.termsType.ToString(), skillData.termsValue, (!isActive) ? "unactive" : "active");
        }

        public string ToStringEx()
        {
            if(isActive == false)
                return ToString();

            // Reads the first three addStat entries, so at least three must exist.
            return string.Format("{0} << AddStat : {1}, {2}, {3}", ToString(), skillData.addStat[0].ToString(), skillData.addStat[1].ToString(), skillData.addStat[2].ToString());
        }
    }

    public class SkillCaster
    {
        public SkillCaster() {
            skills = new List<SkillInfo>();
        }
        
        public SkillCaster(int skillID, bool isSkill) {
            skills = new List<SkillInfo>();
            AddSkill(skillID, isSkill);
        }

        public List<SkillInfo> skills { get; private set; }

        /// <summary>
        /// Ids of zero or below skip the table lookup; without data nothing is added and false is
        /// returned.
        /// </summary>
        public bool AddSkill(int skillID, bool isSkill) {
            SkillData data = (skillID <= 0) ? null : SkillListTBL.GetData(skillID);
            if (data != null) {
                skills.Add(new SkillInfo(data, isSkill));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any skill changed its active state or is active now, e.g. a skill
        /// turning inactive still gives true; false only when every skill stays inactive. Only
        /// non-null, valid stats of active skills are applied.
        /// </summary>
        public bool ApplyTo(Player player, SkillCasting casting) {
            bool ret = false;
            foreach (var skill in skills) {

                bool applyState = casting.IsSatisfySituation(skill.skillData, player);
                if (skill.isActive != applyState)
                    ret = true;

                skill.SetActive(applyState);
                if (skill.isActive) {

                    ret = true;
                    foreach (var stat in skill.skillData.addStat) {
                        if (stat != null && stat.isValid) {
                            stat.Apply(player.playerBase.skillStatus); 
                        }                           
                    }
                }

                SkillCaster.LOG("[SKILL] {0}", SkillCaster.ToString(player, skill));
            }
            return ret;
        }

        public static void LOG(string format, params object[] args) {
        }

        public static string ToString(Player player, SkillInfo sInfo) {
            return string.Format("player({0}:{1})'s skill : {2}", player.playerID, player.playerBase.name, sInfo.ToString());
        }

        public static string ToString(Player player, int[] dyncStat) {
            return string.Empty;
        }

        /// <summary>
        /// Reports the first entry flagged isSkill only; false when none is flagged.
        /// </summary>
        public bool GetisSkillActive()
        {
            foreach(var skill in skills)
            {
                if (skill.isSkill)
                    return skill.isActive;
            }

            return false;
        }
    }
}
