/*
 * Draws one equipment slot: a grade-coloured background and decoration, an icon chosen by equip
 * type, and a grade letter. Apply takes the wearer's list of active sets and the slot's unit. A
 * null unit gives a loading look, with gray colours and a placeholder sprite. The icon is drawn
 * white when the unit's setID appears in the active set list and gray otherwise. Grades 1 to 5
 * have their own colours and letters; any other grade falls back to the light gray table colour
 * and an empty letter.
 */
using UnityEngine;
using System.Collections.Generic;

// ==================================================================================
// PlayerEquipView - Equip Select Equip Info ItemUI
// ----------------------------------------------------------------------------------
public class EquipGradeIconItemUI : UIBase
{
    #region ==================== VARIABLE

    [SerializeField]
    private UISprite            sprite_EquipIcon        = null; // 장비 아이콘
    [SerializeField]
    private UISprite            sprite_Deco             = null; // 아이콘 배경
    [SerializeField]
    private UISprite            sprite_Grade            = null; // 등급 배경
    [SerializeField]
    private UILabel             label_Grade             = null; // 등급 명칭

    #endregion ------------------- VARIABLE

    #region ==================== APPLY / RESET

    // --------------------------------------------------------------------
    // Apply
    // --------------------------------------------------------------------
    public void Apply(List<SetEquip> sets, EquipUnit equipUnit)
    {
        // The four setters are independent of each other, and each handles a null unit on its own.
        SetGrade(equipUnit);
        SetDeco(equipUnit);
        SetEquipIcon(sets, equipUnit);
        SetGradeName(equipUnit);
    }

    #endregion ------------------- APPLY / RESET

    #region ==================== SET

    // --------------------------------------------------------------------
    // SetDeco
    // --------------------------------------------------------------------
    private void SetDeco(EquipUnit equipUnit)
    {
        if (equipUnit != null && null == sprite_EquipIcon)        
        {
            UIUtil.SetColor(sprite_Deco, GetDecoColor(equipUnit.equipData.grade));
        }
        else
        {
            UIUtil.SetColor(sprite_Deco, ContentsColorTBL.GetColor((int)eColorTable.Default_GrayLight));
        }

    }

    // --------------------------------------------------------------------
    // GetDecoColor
    // --------------------------------------------------------------------
    private Color GetDecoColor(int grade)
    {
        // Each decoration colour is a darker tone of the matching colour in GetGradeColor. Grades
        // outside 1 to 5 get the default light gray.
        switch (grade)
        {
            // (103, 53, 42)
            case 1:     return new Color(103/255.0f, 53/255.0f, 42/255.0f);
            // (125, 125, 125)
            case 2:     return new Color(125/255.0f, 125/255.0f, 125/255.0f);
            // (176, 129, 0)
            case 3:     return new Color(176/255.0f, 129/255.0f, 0);
            // (11, 108, 194)
            case 4:     return new Color(11/255.0f, 108/255.0f, 194/255.0f);
            // (154, 0, 0)
            case 5:     return new Color(154/255.0f, 0, 0);
        }
        return ContentsColorTBL.GetColor((int)eColorTable.Default_GrayLight);
    }

    // --------------------------------------------------------------------
    // SetGrade
    // --------------------------------------------------------------------
    private void SetGrade( EquipUnit equipUnit )
    {
        // A null unit is the loading state, shown in the default light gray.
        if (equipUnit != null)
        {
            UIUtil.SetColor(sprite_Grade, GetGradeColor(equipUnit.equipData.grade));
        }
        else
        {
            // 로딩 아이콘
            UIUtil.SetColor(sprite_Grade, ContentsColorTBL.GetColor((int)eColorTable.Default_GrayLight));
        }
    }

    // --------------------------------------------------------------------
    // GetGradeColor
    // --------------------------------------------------------------------
    private Color GetGradeColor(int grade)
    {
        // Each component is a 0 to 255 value divided by 255, giving the 0 to 1 floats that Color
        // expects. For example, 255/255.0f is 1.
        switch (grade)
        {
            // (134, 81, 69)
            case 1:     return new Color(134/255.0f, 81/255.0f, 69/255.0f);
            // (194, 194, 194)
            case 2:     return new Color(194/255.0f, 194/255.0f, 194/255.0f);
            // (217, 194, 63)
            case 3:     return new Color(217/255.0f, 194/255.0f, 63/255.0f);
            // (16, 161, 224)
            case 4:     return new Color(16/255.0f, 161/255.0f, 224/255.0f);
            // (255, 140, 131)
            case 5:     return new Color(255/255.0f, 140/255.0f, 131/255.0f);
        }
        return ContentsColorTBL.GetColor((int)eColorTable.Default_GrayLight);
    }

    // --------------------------------------------------------------------
    // SetEquipIcon
    // --------------------------------------------------------------------
    private void SetEquipIcon(List<SetEquip> sets, EquipUnit equipUnit)
    {
        if (equipUnit != null)
        {
            // The sprite name comes from the equip type. An unmapped type yields an empty name,
            // and GetIconSprite logs an error.
            UIUtil.SetSprite(sprite_EquipIcon, GetIconSprite(equipUnit.equipData.enum_EquipType), true);

            // 해당 장비가 활성화된 세트이면 하얀색 아니면 회색
            UIUtil.SetColor(sprite_EquipIcon, (false == IsSetActive(sets, equipUnit))
                                        ? ContentsColorTBL.GetColor((int)eColorTable.Default_Gray)
                                        : ContentsColorTBL.GetColor((int)eColorTable.Default_White));
        }
        else
        {
            // 로딩 아이콘 기본 이미지
            UIUtil.SetSprite(sprite_EquipIcon, "-", true);
        }
    }

    // ================================================================
    // IsSetActive
    // ================================================================
    private bool IsSetActive(List<SetEquip> sets, EquipUnit equipUnit)
    {
        // Matches on setID only, so any active set with the same id counts. An empty list gives
        // false, which means a gray icon.
        foreach(SetEquip setEquip in sets)
        {
            if (setEquip.setID == equipUnit.setID)
            {
                return true;
            }
        }
        return false;
    }

    // --------------------------------------------------------------------
    // GetIconSprite
    // --------------------------------------------------------------------
    private string GetIconSprite(EquipType type)
    {
        // 장비 진열장 아이콘 1 ~ 10
        switch (type)
        {
            // Several equip types share one sprite; for example, batter and pitcher goggles both
            // use the first name.
            case EquipType.BatterGoggles:                          // 타자눈보호대
            case EquipType.PitcherGoggles:                         // 투수눈보호대
                return "TM_ICON_001";
            case EquipType.BatterGlove:                            // 타자장갑
                return "TM_ICON_002";
            case EquipType.BatterDefGlove:                         // 수비장갑
            case EquipType.PitcherGlove:                           // 투수장갑 
                return "TM_ICON_003";
            case EquipType.Bat:                                    // 방망이
                return "TM_ICON_004";
            case EquipType.PitcherRosinbag:                        // 주머니
                return "TM_ICON_005";
            case EquipType.ElbowGuard:                             // 팔꿈치 보호
            case EquipType.AnkleGuard:                             // 발목보호대
            case EquipType.BatterGuard:                            // 타자보호대
                return "TM_ICON_006";
            case EquipType.BatterSpikes:                           // 타자스파이크
            case EquipType.PitcherSpikes:                          // 투수스파이하
                return "TM_ICON_007";
            case EquipType.PitcherBubblegum:                       // 껌
                return "TM_ICON_009";
            case EquipType.BatterNecklace:                         // 타자목걸이
            case EquipType.PitcherNecklace:                        // 투수목걸이
                return "TM_ICON_010";
        }        
        // Reached for any type not listed above. The error names the type, and the returned sprite
        // name is empty.
        Debug.LogErrorFormat("ERROR  getIconSprite{0}", type);
        return string.Empty;
    }

    // --------------------------------------------------------------------
    // SetGradeName
    // --------------------------------------------------------------------
    private void SetGradeName( EquipUnit equipUnit )
    {
        // A null unit or missing equipData leaves the grade label showing whatever it had before.
        if (equipUnit != null && equipUnit.equipData != null)
        {
            UIUtil.SetLabel(label_Grade, GetGradeName(equipUnit.equipData.grade));
        }
    }

    // --------------------------------------------------------------------
    // GetGradeName
    // --------------------------------------------------------------------
    private string GetGradeName(int grade)
    {
        // Grades 1 to 5 map to C, B, A, S and SS. For example, grade 4 shows S, while grade 0 or 6
        // shows an empty label.
        switch (grade)
        {
            case 1:     return "C";
            case 2:     return "B";
            case 3:     return "A";
            case 4:     return "S";
            case 5:     return "SS";
        }
        return string.Empty;
    }

    #endregion ------------------- SET
}
