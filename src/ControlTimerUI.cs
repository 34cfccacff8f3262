/*
 * Shows a countdown number with a VS sprite, or a waiting label once time runs out, and tints a
 * sprite by the whole seconds left. Apply switches the widgets to the counting state and then
 * refreshes. RefreshTime switches back to the waiting state when time reaches zero.
 */
using System;
using UnityEngine;

[Serializable]
public class ControlTimerUI : UIBase
{
    [SerializeField]    UILabel label_Time    = null;
    [SerializeField]    UILabel label_Waiting = null;
    [SerializeField]    UISprite sprite_VS    = null;

    [SerializeField]    TimerColor  timeColor = null;

    [Serializable] public class TimerColor
    {
        public UISprite sprite_Color = null;
        public Color[]  colors       = new Color[5]
                                        {
                                            Color.white
                                            , Color.white
                                            , Color.white
                                            , Color.white
                                            , Color.white
                                        };

        public void Apply(int _t)
        {
            // Clamps the index into the color array. Zero and negative values use the first color,
            // and values past the end use the last, so with five colors a value of 7 uses
            // colors[4].
            int idx = Mathf.Max(0, Mathf.Min(colors.Length-1, _t));
            if (sprite_Color != null) UIUtil.SetColor(sprite_Color, colors[idx]);
        }
    }

    public override void Init()
    {
        base.Init();
    }

    public void Apply(float time)
    {
        if (label_Waiting != null)   UIUtil.SetActive(label_Waiting, false);
        if (sprite_VS     != null)   UIUtil.SetActive(sprite_VS    , true);
        if (label_Time    != null)   UIUtil.SetActive(label_Time   , true);

        RefreshTime( time );
    }

    public void RefreshTime(float time)
    {
        // Floors the time and clamps it at 0, then displays one more than that value, so 2.3 shows
        // "3" and 0.4 shows "1".
        int timeInt = Mathf.Max(0, Mathf.FloorToInt(time));

        if (label_Time == null) return;

        if (time <= 0)
        {
            if (label_Waiting != null)     UIUtil.SetActive(label_Waiting , true);
            if (sprite_VS     != null)     UIUtil.SetActive(sprite_VS     , false);
            if (label_Time    != null)     UIUtil.SetActive(label_Time    , false);
        }
        else
        {   
            UIUtil.SetLabel(label_Time, (timeInt+1).ToString() );
        }

        // Still runs in the waiting state, where timeInt is 0 and the first color applies.
        timeColor.Apply(timeInt);
    }
}
