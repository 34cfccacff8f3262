/// <summary>
/// One row of the synergy list. Apply takes a SynergyData and fills the usable mark, the skill name
/// and description, and a count line, then shows the row unselected. SetSelected recolors the row
/// and rewrites the count line with the format for its state. A click forwards the stored data to
/// onClickSynergy, and rows are reused when the list scrolls.
/// </summary>
public class SynergyListItemUI : UIBase
{
    [UnityEngine.SerializeField]
    private UISprite sprite_Mark;

    [UnityEngine.SerializeField]
    private UISprite sprite_BG;

    [UnityEngine.SerializeField]
    private UILabel label_Name;

    [UnityEngine.SerializeField]
    private UILabel label_Desc;

    [UnityEngine.SerializeField]
    private UILabel label_CurInfo;


    public delegate void dgOnClickSynergy(SynergyData data);
    public dgOnClickSynergy onClickSynergy;

    public SynergyData synergyData { get; private set; }

    #region Init, Release...
    
    public override void Init()
    {
        base.Init();
        
    }

    /// <summary>
    /// A null argument changes nothing, so the row keeps whatever data and visuals it showed
    /// before.
    /// </summary>
    public void Apply(SynergyData data)
    {
        if (data != null)
        {
            synergyData = data;

            SetSynergyMark(synergyData);
            SetSynergyName(synergyData);
            SetSynergyInfo(synergyData);

            SetSelected(false);
        }
    }

    private void SetSynergyMark(SynergyData data)
    {
        // The mark color depends only on usableSynergy: one color for usable synergies and another
        // for the rest.
        if(data.usableSynergy)
        {
            UIUtil.SetColor(sprite_Mark, CustomColor.Color_13);
        }
        else
        {
            UIUtil.SetColor(sprite_Mark, CustomColor.Color_10);
        }
    }

    private void SetSynergyName(SynergyData data)
    {
        // The name and description come from the skill table entry for skillUID; when no entry is
        // found both labels keep their previous text, which on a reused row is another synergy's
        // text.
        SkillData skillData = SkillListTBL.GetData(data.skillUID);
        if (skillData != null)
        {
            UIUtil.SetLabel(label_Name, Manage.Utility.GetString(skillData.nameID));
            UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(skillData.skillExplainID));
        }
    }

    /// <summary>
    /// The format string has two slots, filled with playerCount and lstCount; bActive only picks
    /// which localized format is used, so the selected row can word the same counts differently.
    /// </summary>
    private void SetSynergyInfo(SynergyData data, bool bActive = false)
    {
        string strInfoFmt = string.Format(Manage.Utility.GetString((!bActive) ? 925416 : 925417), data.playerCount, data.lstCount);

        UIUtil.SetLabel(label_CurInfo, strInfoFmt);
    }

    public void SetSelected(bool bActive)
    {
        UIUtil.SetColor(sprite_BG, (!bActive) ? CustomColor.Color_07 : CustomColor.Color_20);
        UIUtil.SetColor(label_Name, (!bActive) ? CustomColor.Color_08 : CustomColor.Color_07);
        UIUtil.SetColor(label_Desc, (!bActive) ? CustomColor.Color_10 : CustomColor.Color_07);

        // The count line is rebuilt here because its format depends on the selection state; before
        // any Apply there is no data and only the colors change.
        if(synergyData != null)
            SetSynergyInfo(synergyData, bActive);
    }

    #endregion Init, Release...

    public void OnClickItem()
    {
        // Clicks on a row that was never applied are ignored.
        if (onClickSynergy != null && synergyData != null)
        {
            onClickSynergy(synergyData);
        }
    }
}
