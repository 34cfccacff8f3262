/*
 * Shows one home run mode buff slot. Set stores the buff ID, draws the icon and the enabled look,
 * and picks an effect texture from that ID. An EffectAniCheck child found in Init calls EndEffect
 * when its animation event fires; EndEffect hides the effects and drops the slot to its disabled
 * look. SetUsing is a separate call that turns on the in-use effect.
 */
using UnityEngine;
using System;

using Match;

public class GameHRModeBuffItem : UIBase
{
    [SerializeField]
    UISprite sprite_Icon;
    [SerializeField]
    UISprite sprite_BG;
    [SerializeField]
    GameObject eff_Using = null;

    [SerializeField]
    GameObject eff_Active = null;
    [SerializeField]
    GameObject eff_Disable = null;
    [SerializeField]
    UITexture texture_Icon;
    [SerializeField]
    UITexture texture_Iconadd;
    EffectAniCheck effectAniCheck = null;

    /// <summary>
    /// ID of the buff last passed to Set, or -1 when Set got null; SetUsing and SetTexture branch
    /// on it.
    /// </summary>
    public int buffID { get; private set; }
    public override void Init()
    {
        base.Init();
        effectAniCheck = GetComponentInChildren<EffectAniCheck>();
        if (effectAniCheck != null)
        {
            // Clearing the event list first keeps a repeated Init from registering EndEffect
            // twice.
            effectAniCheck.onEvent.Clear();
            effectAniCheck.AddEvent(this, "EndEffect");
        }
    }

    public override void Clear()
    {
        base.Clear();
        if (effectAniCheck != null)
        {
            effectAniCheck.onEvent.Clear();
        }
    }

    public void Set(HomerunBuffItemData buffData, bool bEnable)
    {
        buffID = (buffData != null) ? buffData.buffID : -1;

        // icon
        if (sprite_Icon != null)
        {
            UIUtil.SetSprite(sprite_Icon, buffData.buffIcon, false);
        }

        SetEnable(bEnable);
        SetTexture();
    }

    public void SetEnable(bool bEnable)
    {
        if (sprite_Icon != null)
        {
            // A disabled icon passes 0.5 instead of 1 to SetColor, the background switches between
            // two preset colors, and the active effect follows the flag.
            UIUtil.SetColor(sprite_Icon, (bEnable == false) ? 0.5f : 1f);
        }

        if (sprite_BG != null)
        {
            UIUtil.SetColor(sprite_BG, (bEnable == false) ? CustomColor.Color_04 : CustomColor.Color_07);
        }

        if (eff_Active != null)
        {
            UIUtil.SetActive(eff_Active, bEnable);
        }
    }

    public void SetUsing()
    {
        // Only a STEAL buff turns on the in-use effect; any other buff ID leaves it as it is.
        if (eff_Active != null && buffID == (int)HRBuff.Type.STEAL)
        {
            UIUtil.SetActive(eff_Using, true);
        }
    }

    public void EndEffect()
    {
        // This runs from the EffectAniCheck event hooked in Init; afterwards the slot stays
        // disabled until Set or SetEnable runs again.
        UIUtil.SetActive(eff_Active, false);
        UIUtil.SetActive(eff_Using, false);

        SetEnable(false);

    }

    void SetTexture()
    {
        string strPath = "Effect/HomerunRace/{0}";
        string fileNm = null;

        // Only POWER, COMBO, SHIELD and TIME have textures; STEAL, the -1 from a null buff and any
        // other ID fall to the empty name. For POWER the path becomes
        // "Effect/HomerunRace/Eff_C_HR_item_power".
        switch (buffID)
        {
            // POWER
            case (int)HRBuff.Type.POWER:
                {
                    fileNm = "Eff_C_HR_item_power";
                    break;
                }
            // COMBO
            case (int)HRBuff.Type.COMBO:
                {
                    fileNm = "Eff_C_HR_item_combo";
                    break;
                }
            // SHIELD
            case (int)HRBuff.Type.SHIELD:
                {
                    fileNm = "Eff_C_HR_item_shield";
                    break;
                }
            // TIME
            case (int)HRBuff.Type.TIME:
                {
                    fileNm = "Eff_C_HR_item_time";
                    break;
                }
            default:
                {
                    fileNm = string.Empty;
                    break;
                }
        }

        if (fileNm != string.Empty)
        {
            strPath = string.Format(strPath, fileNm);
            Texture2D iconTexture = AssetLoader.LoadAsset<Texture2D>(strPath);
            UIUtil.SetTexture(texture_Icon, iconTexture, false);
            // The same loaded texture goes to both texture widgets.
            UIUtil.SetTexture(texture_Iconadd, iconTexture, false);
        }
        else
        {
            // With no file name, both texture widgets are hidden so a previous buff's texture is
            // not left showing.
            UIUtil.SetActive(texture_Icon, false);
            UIUtil.SetActive(texture_Iconadd, false);
        }
    }
}
