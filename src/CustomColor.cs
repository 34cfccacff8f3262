/*
 * Holds named UI colors as public static fields. The Basic, ETC and Select groups are set only by
 * their initializers here. Refresh overwrites Color_01 through Color_22 from ContentsColorTBL by
 * IDs 1 to 22, so until Refresh runs those fields carry the built-in defaults. Color_23 is reset
 * to its literal value on each refresh rather than read from the table.
 */
using UnityEngine;

public class CustomColor {
    /// <summary>
    /// Color
    /// </summary>
    public static UIColor
            Basic_Title = new UIColor(255, 255, 255),
            Basic_SubTitle = new UIColor(220, 211, 211),
            Basic_Content = new UIColor(181, 181, 182),
            Basic_Disable = new UIColor(137, 137, 137)
        ;

    public static UIColor
            ETC_Red = new UIColor(255, 0, 0),
            ETC_Green = new UIColor(0, 255, 54),
            ETC_Blue = new UIColor(28, 101, 181),
            ETC_Purple = new UIColor(100, 64, 255),
            ETC_Navy = new UIColor(0, 67, 181),
            ETC_Gray = new UIColor(52, 62, 79),
            ETC_White = new UIColor(255, 255, 255)
        ;

    public static UIColor
            Select_Green = new UIColor(215, 255, 0),
            Select_Sky = new UIColor(0, 222, 255),
            Select_Blue = new UIColor(28, 101, 181),
            Select_LightBlue = new UIColor(149, 210, 255)
        ;

    /// <summary>
    /// Defaults for the table-driven palette. Each number suffix matches the ID that Refresh passes
    /// to ContentsColorTBL.GetUIColor, so Color_12 is replaced by entry 12.
    /// </summary>
    public static UIColor
            Color_01 = new UIColor(0, 0, 0),
            Color_02 = new UIColor(66, 66, 66),
            Color_03 = new UIColor(89, 87, 87),
            Color_04 = new UIColor(181, 181, 182),
            Color_05 = new UIColor(220, 221, 221),
            Color_06 = new UIColor(239, 239, 239),
            Color_07 = new UIColor(255, 255, 255),
            Color_08 = new UIColor(34, 37, 42),
            Color_09 = new UIColor(71, 76, 84),
            Color_10 = new UIColor(114, 121, 134),
            Color_11 = new UIColor(142, 151, 167),
            Color_12 = new UIColor(255, 160, 0),
            Color_13 = new UIColor(255, 228, 0),
            Color_14 = new UIColor(150, 0, 0),
            Color_15 = new UIColor(206, 0, 48),
            Color_16 = new UIColor(0, 126, 41),
            Color_17 = new UIColor(21, 180, 0),
            Color_18 = new UIColor(30, 255, 0),
            Color_19 = new UIColor(0, 113, 187),
            Color_20 = new UIColor(0, 162, 237),
            Color_21 = new UIColor(0, 186, 255),
            Color_22 = new UIColor(0, 226, 255),
            Color_23 = new UIColor(0, 21, 180) //FixColor
        ;

    /// <summary>
    /// Call this after the contents color table is loaded. A value read from one of these fields
    /// before the call is not changed by it, because only the fields themselves are reassigned.
    /// </summary>
    public static void Refresh() {
        Color_01 = ContentsColorTBL.GetUIColor(1);
        Color_02 = ContentsColorTBL.GetUIColor(2);
        Color_03 = ContentsColorTBL.GetUIColor(3);
        Color_04 = ContentsColorTBL.GetUIColor(4);
        Color_05 = ContentsColorTBL.GetUIColor(5);
        Color_06 = ContentsColorTBL.GetUIColor(6);
        Color_07 = ContentsColorTBL.GetUIColor(7);
        Color_08 = ContentsColorTBL.GetUIColor(8);
        Color_09 = ContentsColorTBL.GetUIColor(9);
        Color_10 = ContentsColorTBL.GetUIColor(10);
        Color_11 = ContentsColorTBL.GetUIColor(11);
        Color_12 = ContentsColorTBL.GetUIColor(12);
        Color_13 = ContentsColorTBL.GetUIColor(13);
        Color_14 = ContentsColorTBL.GetUIColor(14);
        Color_15 = ContentsColorTBL.GetUIColor(15);
        Color_16 = ContentsColorTBL.GetUIColor(16);
        Color_17 = ContentsColorTBL.GetUIColor(17);
        Color_18 = ContentsColorTBL.GetUIColor(18);
        Color_19 = ContentsColorTBL.GetUIColor(19);
        Color_20 = ContentsColorTBL.GetUIColor(20);
        Color_21 = ContentsColorTBL.GetUIColor(21);
        Color_22 = ContentsColorTBL.GetUIColor(22);
        // Unlike the other entries, this one is not looked up, so the table cannot override it.
        Color_23 = new UIColor(0, 21, 180); //FixColor
    }
}
