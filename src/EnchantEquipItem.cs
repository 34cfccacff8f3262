/*
 * Tints an equipment icon's grade frame by a grade number from 1 to 5, through two overloads. The
 * first sets a sprite on gradeDisplay and tints only gradeColor. The second tints both gradeColor
 * and gradeColor2 and writes the grade letter into a UILabel on gradeDisplay. So gradeDisplay
 * needs a UISprite for the first overload and a UILabel for the second. Grades outside 1 to 5 get
 * black tints.
 */
using UnityEngine;

public class EnchantEquipItem : MonoBehaviour {

    [SerializeField]
    GameObject gradeDisplay;

    [SerializeField]
    UISprite gradeColor;

    [SerializeField]
    UISprite gradeColor2;

    /// <summary>
    /// Sets the icon sprite from spName, then picks gradeColor's tint from grade; this overload
    /// leaves gradeColor2 unchanged. Each channel is a byte divided by 255f, e.g. 134/255f ≈ 0.525,
    /// giving Unity's 0–1 float range; the f suffix matters, since 134/255 in integer math is 0.
    /// </summary>
    public void SettingEquipIcon(string spName, int grade)
    {
        // 아이콘
        UIUtil.SetSprite(gradeDisplay.GetComponent<UISprite>(), spName);

        // grade
        switch (grade)
        {
            // C 1
            case 1:
                gradeColor.color = new Color(134/255f, 81/255f, 69/255f);
                break;
            // B 2
            case 2:
                gradeColor.color = new Color(194 / 255f, 194 / 255f, 194 / 255f);
                break;
            // A 3
            case 3:
                gradeColor.color = new Color(217 / 255f, 194 / 255f, 63 / 255f);
                break;
            // S 4
            case 4:
                gradeColor.color = new Color(16 / 255f, 161 / 255f, 224 / 255f);
                break;
            // SS 5
            case 5:
                gradeColor.color = new Color(255 / 255f, 140 / 255f, 131 / 255f);
                break;
            // Any grade other than 1 to 5, including 0 or negatives, tints the frame black.
            default:
                gradeColor.color = Color.black;
                break;
        }
    }

    /// <summary>
    /// Sets only the colors and the grade letter, not the sprite. gradeColor2 gets a darker shade
    /// of gradeColor's hue, e.g. grade 3 pairs (217,194,63) with (176,129,0).
    /// </summary>
    public void SettingEquipIcon(int grade)
    {
        // grade
        switch (grade)
        {
            // C 1
            case 1:
                gradeColor.color = new Color(134 / 255f, 81 / 255f, 69 / 255f);
                gradeColor2.color = new Color(103 / 255f, 53 / 255f, 42 / 255f);
                break;
            // B 2
            case 2:
                gradeColor.color = new Color(194 / 255f, 194 / 255f, 194 / 255f);
                gradeColor2.color = new Color(125 / 255f, 125 / 255f, 125 / 255f);
                break;
            // A 3
            case 3:
                gradeColor.color = new Color(217 / 255f, 194 / 255f, 63 / 255f);
                gradeColor2.color = new Color(176 / 255f, 129 / 255f, 0 / 255f);
                break;
            // S 4
            case 4:
                gradeColor.color = new Color(16 / 255f, 161 / 255f, 224 / 255f);
                gradeColor2.color = new Color(11 / 255f, 108 / 255f, 194 / 255f);
                break;
            // SS 5
            case 5:
                gradeColor.color = new Color(255 / 255f, 140 / 255f, 131 / 255f);
                gradeColor2.color = new Color(154 / 255f, 0 / 255f, 0 / 255f);
                break;
            default:
                gradeColor.color = Color.black;
                gradeColor2.color = Color.black;
                break;
        }

        // A second switch on the same grade writes the letter; keep its cases in step with the
        // color switch above so the letter and the tint agree.
        switch (grade)
        {
            // C 1
            case 1:
                UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), "C");
                break;
            // B 2
            case 2:
                UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), "B");
                break;
            // A 3
            case 3:
                UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), "A");
                break;
            // S 4
            case 4:
                UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), "S");
                break;
            // SS 5
            case 5:
                UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), "SS");
                break;
            // Any grade outside 1 to 5 lands here and shows "SSS", while the color switch above
            // paints such grades black.
            default:
                UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), "SSS");
                break;
        }
    }
}
