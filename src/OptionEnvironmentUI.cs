/*
 * Drives the environment options panel. Init sets graphics quality, frame rate, shadow, vibration
 * and four volume channels from GameSetting, and hooks the end of each slider drag; the public
 * handlers then write changes back through GameSetting.UpdateSetting. SetSound keeps each
 * channel's toggle and slider in step: a toggle switches between silent and half volume, and a
 * finished drag stores the slider value and updates the toggle. SetString and RefreshVolume redraw
 * the on/off labels from the stored settings and reapply sound, and Refresh reruns them.
 */
using UnityEngine;

public class OptionEnvironmentUI : UIBase
{

    [SerializeField]
    UILabel[] label;

    [SerializeField]
    UILabel label_cpu;
    [SerializeField]
    UILabel label_ram;

    [SerializeField]
    UIToggleEx[] Toggle_Graphic;
    [SerializeField]
    UIToggleEx[] Toggle_Frame;
    [SerializeField]
    UIToggleEx Toggle_shadow;
    [SerializeField]
    UIToggleEx Toggle_vibrate;
    /// <summary>
    /// SetSound indexes this array and Slider_volume by GameSetting.VOLUME cast to int, while Init
    /// uses 0 to 3 for BGM, EFFECT, COMMENTARY and CHEERSONG, so the enum order and the array order
    /// must match.
    /// </summary>
    [SerializeField]
    UIToggleEx[] Toggle_volume;
    [SerializeField]
    UISlider[] Slider_volume;


    public override void Init()
    {
        //Setting
        SetString();

        // The toggle index is the gQuality value, so Toggle_Graphic needs one entry per quality
        // level.
        Toggle_Graphic[(int)GameSetting.gQuality].value = true;


        // Frame rates 60, 50 and 30 select toggles 0, 1 and 2, the same mapping OnFrame writes
        // back. Any other stored rate leaves every frame toggle as it was.
        if (GameSetting.framerate == 60)
        {
            Toggle_Frame[0].value = true;
        }
        else if(GameSetting.framerate == 50)
        {
            Toggle_Frame[1].value = true;
        }
        else if(GameSetting.framerate == 30)
        {
            Toggle_Frame[2].value = true;
        }


        Toggle_shadow.value = GameSetting.IsRealTimeShadowDrawing;
        Toggle_vibrate.value = GameSetting.IsVibrate;
        // A toggle starts on for any non-zero volume; for example, 0.2 shows on and 0 shows off.
        Toggle_volume[0].value = GameSetting.fVolume_BGM == 0 ? false : true;
        Toggle_volume[1].value = GameSetting.fVolume_EFFECT == 0 ? false : true;
        Toggle_volume[2].value = GameSetting.fVolume_COMMENTARY == 0 ? false : true;
        Toggle_volume[3].value = GameSetting.fVolume_CHEERSONG == 0 ? false : true;



        Slider_volume[0].value = GameSetting.fVolume_BGM;
        Slider_volume[1].value = GameSetting.fVolume_EFFECT;
        Slider_volume[2].value = GameSetting.fVolume_COMMENTARY;
        Slider_volume[3].value = GameSetting.fVolume_CHEERSONG;

        // Slider levels are saved only when a drag finishes, through SetSound with bSlider set to
        // true.
        Slider_volume[0].onDragFinished += OnSliderBGM;
        Slider_volume[1].onDragFinished += OnSliderEffect;
        Slider_volume[2].onDragFinished += OnSliderCommentary;
        Slider_volume[3].onDragFinished += OnSliderCheersong;

    }


    void SetString()
    {
        UIUtil.SetLabel(label[0], 991032);
        UIUtil.SetLabel(label[1], 991044);
        UIUtil.SetLabel(label[2], 991045);
        UIUtil.SetLabel(label[3], 991049);
        UIUtil.SetLabel(label[4], 991050);
        UIUtil.SetLabel(label[5], 991051);
        UIUtil.SetLabel(label[6], 991052);
        UIUtil.SetLabel(label[7], 991053);
        UIUtil.SetLabel(label[8], 991054);
        UIUtil.SetLabel(label[9], 991055);
        UIUtil.SetLabel(label[10], 991056);


        // The three quality labels and the three frame labels take consecutive IDs, 991041 to
        // 991043 and 991046 to 991048, so both toggle arrays need at least three entries.
        for (int i = 0; i < 3; i++)
        {
            UIUtil.SetLabel(Toggle_Graphic[i].textLabel, 991041 + i);
            UIUtil.SetLabel(Toggle_Frame[i].textLabel, 991046 + i);
        }
        // Each on/off toggle label uses 991023 when its setting is on and 991024 when it is off.
        if (GameSetting.IsRealTimeShadowDrawing)
        {
            UIUtil.SetLabel(Toggle_shadow.textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_shadow.textLabel, 991024);
        }


        if (GameSetting.IsVibrate)
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991024);
        }




        if (GameSetting.IsVibrate)
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991024);
        }

        // RefreshVolume ends with AppSound.ApplySound, so every SetString call, and therefore
        // every Refresh, reapplies the stored volumes.
        RefreshVolume();

    }

    void RefreshVolume()
    {
        // The labels follow the stored volume, not the toggle: any value above 0 counts as on.
        if (GameSetting.fVolume_BGM > 0)
        {
            UIUtil.SetLabel(Toggle_volume[0].textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_volume[0].textLabel, 991024);
        }


        if (GameSetting.fVolume_EFFECT > 0)
        {
            UIUtil.SetLabel(Toggle_volume[1].textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_volume[1].textLabel, 991024);
        }


        if (GameSetting.fVolume_COMMENTARY > 0)
        {
            UIUtil.SetLabel(Toggle_volume[2].textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_volume[2].textLabel, 991024);
        }


        if (GameSetting.fVolume_CHEERSONG > 0)
        {
            UIUtil.SetLabel(Toggle_volume[3].textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_volume[3].textLabel, 991024);
        }

        AppSound.ApplySound();
    }



    public void Refresh()
    {
        SetString();
    }



    public void OnGraphicQuality()
    {
        // Every toggle that is on writes its index, so if more than one were on, the last one
        // found would stay stored.
        for (int i = 0; i < Toggle_Graphic.Length; i++)
        {
            if (Toggle_Graphic[i].value)
            {
                GameSetting.UpdateSetting(SettingType.GrapicQuility, i);
            }
        }

        // The CPU and RAM lines use IDs offset by the stored quality; for example, quality 1 picks
        // 991036 and 991039.
        UIUtil.SetLabel(label_cpu, Manage.Utility.GetStringFormat(991033, Manage.Utility.GetString(991035 + (int)GameSetting.gQuality)));
        UIUtil.SetLabel(label_ram, Manage.Utility.GetStringFormat(991034, Manage.Utility.GetString(991038 + (int)GameSetting.gQuality)));

    }

    public void OnFrame()
    {
        for (int i = 0; i < Toggle_Frame.Length; i++)
        {
            if (Toggle_Frame[i].value)
            {
                if (i == 0)
                {
                    GameSetting.UpdateSetting(SettingType.FrameRate, 60);
                }
                else if (i == 1)
                {
                    GameSetting.UpdateSetting(SettingType.FrameRate, 50);
                }
                else if (i == 2)
                {
                    GameSetting.UpdateSetting(SettingType.FrameRate, 30);
                }
            }
        }
    }

    public void OnShadow()
    {
        GameSetting.UpdateSetting(SettingType.RealTimeShadowDrawing, Toggle_shadow.value);

        // The label is chosen from the stored setting as read back after the update, not from the
        // toggle.
        if (GameSetting.IsRealTimeShadowDrawing)
        {
            UIUtil.SetLabel(Toggle_shadow.textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_shadow.textLabel, 991024);
        }
    }

    public void OnVibrate()
    {
        GameSetting.UpdateSetting(SettingType.Vivrate, Toggle_vibrate.value);

        if (GameSetting.IsVibrate)
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991023);
        }
        else
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991024);
        }

        GameSetting.PlayVibrate();
    }

    public void OnBGM()
    {
        SetSound(GameSetting.VOLUME.BGM, false);
    }

    public void OnEffect()
    {
        SetSound(GameSetting.VOLUME.EFFECT, false);
    }

    public void OnCommentary()
    {
        SetSound(GameSetting.VOLUME.COMMENTARY, false);
    }

    public void OnCheersong()
    {
        SetSound(GameSetting.VOLUME.CHEERSONG, false);
    }

    public void OnSliderBGM()
    {
        SetSound(GameSetting.VOLUME.BGM, true);
    }

    public void OnSliderEffect()
    {
        SetSound(GameSetting.VOLUME.EFFECT, true);
    }

    public void OnSliderCommentary()
    {
        SetSound(GameSetting.VOLUME.COMMENTARY, true);
    }

    public void OnSliderCheersong()
    {
        SetSound(GameSetting.VOLUME.CHEERSONG, true);
    }

    /// <summary>
    /// On the toggle path, off stores 0 and on stores 0.5 whatever the earlier level was; for
    /// example, a BGM slider at 0.8 switched off and on again comes back at 0.5. The slider is then
    /// moved to the stored value. On the slider path, the slider value is stored as it is.
    /// </summary>
    void SetSound(GameSetting.VOLUME type, bool bSlider)
    {
        switch (type)
        {
            case GameSetting.VOLUME.BGM:
                if (!bSlider)
                {
                    GameSetting.UpdateSetting(SettingType.Volume_BGM, !Toggle_volume[(int)type].value ? 0 : 0.5f);
                    Slider_volume[(int)type].value = GameSetting.fVolume_BGM;
                }
                else
                {
                    GameSetting.UpdateSetting(SettingType.Volume_BGM, Slider_volume[(int)type].value);
                }
                break;

            case GameSetting.VOLUME.EFFECT:
                if (!bSlider)
                {
                    GameSetting.UpdateSetting(SettingType.Volume_EFFECT, !Toggle_volume[(int)type].value ? 0 : 0.5f);
                    Slider_volume[(int)type].value = GameSetting.fVolume_EFFECT;
                }
                else
                {
                    GameSetting.UpdateSetting(SettingType.Volume_EFFECT, Slider_volume[(int)type].value);
                }
                break;

            case GameSetting.VOLUME.COMMENTARY:
                if (!bSlider)
                {
                    GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, !Toggle_volume[(int)type].value ? 0 : 0.5f);
                    Slider_volume[(int)type].value = GameSetting.fVolume_COMMENTARY;
                }
                else
                {
                    GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, Slider_volume[(int)type].value);
                }
                break;

            case GameSetting.VOLUME.CHEERSONG:
                if (!bSlider)
                {
                    GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, !Toggle_volume[(int)type].value ? 0 : 0.5f);
                    Slider_volume[(int)type].value = GameSetting.fVolume_CHEERSONG;
                }
                else
                {
                    GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, Slider_volume[(int)type].value);
                }
                break;
        }

        if (bSlider)
        {
            // After a drag, the toggle follows the slider: exactly 0 turns it off, and any other
            // value turns it on.
            Toggle_volume[(int)type].value = Slider_volume[(int)type].value == 0 ? false : true;
        }

        RefreshVolume();
        PlayTestSound(type);
    }

    void PlayTestSound(GameSetting.VOLUME type)
    {
        // The OK sound plays at the channel's slider value, so after a toggle switch it plays at 0
        // or 0.5, the level just stored.
        AppSound.PlayUISound(UIEffectSound.Ok, Slider_volume[(int)type].value);
    }

    public void OnPlayClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

}
