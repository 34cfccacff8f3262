/*
 * Shows a player's summary values and six buttons that open the matching screens. The values are
 * equipped slots, skill name with a tooltip, growth points, price, level with an experience
 * slider, and a remaining count out of 30. Apply stores the player, refreshes every value through
 * Adjust, and then sets which buttons are enabled. label and label_value are indexed by the
 * private Type enum, so their order in the inspector must follow it.
 */
using UnityEngine;
using Manage;
using Manage.App;
using Auction.App;

public class PlayerDetailStateUI : MonoBehaviour
{
    enum Type
    {
        Equip = 0,
        Skill = 1,
        Grow = 2,
        Price = 3,
        Level = 4,
        Contract = 5,
        Max = 6
    }

    /// <summary>
    /// Bit flags, each a power of two, with Max as all six combined (63). btntype starts at Max and
    /// OnGrow and OnLevel pass it to PlayerDetailBoxUI.Open.
    /// </summary>
    public enum btnType
    {
        Equip = 1,
        Skill = 2,
        Grow = 4,
        Price = 8,
        Level = 16,
        Contract = 32,
        Max = Equip | Skill | Grow | Price | Level | Contract
    }

    [SerializeField]
    private UILabel[] label;

    [SerializeField]
    private UISlider slider_level;

    [SerializeField]
    private UILabel[] label_value;

    [SerializeField]
    private GameObject ButtonGroup;

    [SerializeField]
    private ToolTip tooltip;
    
    [SerializeField]
    private UIButton[] Btn;

    PlayerBase player;
    private int btntype = (int)btnType.Max;

    /// <summary>
    /// OnContract invokes it with the player's uniqueID; if it is null, the contract button only
    /// plays its sound.
    /// </summary>
    public dgOnUIEventArg1 onRecharterEvent = null;

    void Start()
    {
        UIUtil.SetLabel(label[(int)Type.Equip], 900204);
        UIUtil.SetLabel(label[(int)Type.Skill], 900207);
        UIUtil.SetLabel(label[(int)Type.Grow], 900208);
        UIUtil.SetLabel(label[(int)Type.Price], 900205);
        UIUtil.SetLabel(label[(int)Type.Contract], 900206);
    }

    /// <summary>
    /// player must be set and non-null, because every step reads it.
    /// </summary>
    public void Adjust()
    {
        SetSkill();
        SetRecharter();
        SetGrowthPoint();
        SetLevel();
        SetEquip();
        SetPrice();
    }

    public void Apply(PlayerBase _player, bool bMyPlayer, DetailBox.DetailButton _detailButton)
    {
        player = _player;
        Adjust();
        SetButtonEnable(bMyPlayer, _detailButton);
    }

    public void Apply(PlayerBase _player, bool bMyPlayer, bool bEnableForce = true)
    {
        player = _player;
        Adjust();
        SetButtonEnable(bMyPlayer, bEnableForce);
    }

    /// <summary>
    /// Buttons are read in the order equip, skill, grow, price, level, contract, so a non-empty Btn
    /// needs at least six entries. Another user's player gets every button disabled. For the user's
    /// own player bForce decides, and price is also off in the player recruit scene.
    /// </summary>
    void SetButtonEnable(bool bMyPlayer, bool bForce = true) 
    {
        if (Btn != null && 0 < Btn.Length)
        {
            int index = 0;
            Btn[index++].isEnabled = bMyPlayer ? bForce : (bMyPlayer);//장착
            Btn[index++].isEnabled = bMyPlayer ? bForce : (bMyPlayer);//스킬
            Btn[index++].isEnabled = bMyPlayer ? bForce : (bMyPlayer);//성장
            Btn[index++].isEnabled = bMyPlayer ? (bForce && (AppScene.sceneType != SceneType.PlayerRecruitScene)) : (bMyPlayer);//염가
            Btn[index++].isEnabled = bMyPlayer ? bForce : (bMyPlayer);//레벨
            Btn[index++].isEnabled = bMyPlayer ? bForce : (bMyPlayer);//계약
        }
    }

    /// <summary>
    /// Same rule as the other overload, with the DetailButton's isEnable taking the place of
    /// bForce.
    /// </summary>
    void SetButtonEnable(bool bMyPlayer, DetailBox.DetailButton _detailButton)
    {
        if (Btn != null && 0 < Btn.Length)
        {
            int index = 0;
            Btn[index++].isEnabled = bMyPlayer ? (_detailButton.isEnable) : (bMyPlayer);//장착
            Btn[index++].isEnabled = bMyPlayer ? (_detailButton.isEnable) : (bMyPlayer);//스킬
            Btn[index++].isEnabled = bMyPlayer ? (_detailButton.isEnable) : (bMyPlayer);//성장
            Btn[index++].isEnabled = bMyPlayer ? (_detailButton.isEnable && (AppScene.sceneType != SceneType.PlayerRecruitScene)) : (bMyPlayer);//염가
            Btn[index++].isEnabled = bMyPlayer ? (_detailButton.isEnable) : (bMyPlayer);//레벨
            Btn[index++].isEnabled = bMyPlayer ? (_detailButton.isEnable) : (bMyPlayer);//계약
        }
    }

    void SetSkill()
    {
        SkillData data = null;

        // Starts with "-", so a missing skill or a failed table lookup leaves the placeholder.
        UIUtil.SetLabel(label_value[(int)Type.Skill], "-");

        // Only a positive skillUID is looked up, and zero or less hides the tooltip. A positive id
        // with no table entry leaves the tooltip as it was.
        if (player.skillUID > 0)
        {
            data = SkillListTBL.GetData(player.skillUID);

            if (data != null)
            {
                UIUtil.SetLabel(label_value[(int)Type.Skill], Manage.Utility.GetString(data.nameID));

                if (tooltip != null)
                {
                    tooltip.SetString(Manage.Utility.GetString(data.skillExplainID));
                    tooltip.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (tooltip != null)
            {
                tooltip.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rental and owned cards are shown the same way: the remaining count over a fixed 30. It uses
    /// ContentsColorTBL color 15 at 5 or fewer and color 1 otherwise.
    /// </summary>
    void SetRecharter()
    {
        if (!player.isRentalCard)
        {
            UIUtil.SetLabel(label_value[(int)Type.Contract], player.remainRecharter.ToString() + "/"
                + 30.ToString());
            UIUtil.SetColor(label_value[(int)Type.Contract], 5 >= player.remainRecharter ? ContentsColorTBL.GetColor(15) : ContentsColorTBL.GetColor(1));
        }
        else 
        {
            UIUtil.SetLabel(label_value[(int)Type.Contract], player.remainRecharter.ToString() + "/"
                + 30.ToString());
            UIUtil.SetColor(label_value[(int)Type.Contract], 5 >= player.remainRecharter ? ContentsColorTBL.GetColor(15) : ContentsColorTBL.GetColor(1));
        }
    }

    void SetGrowthPoint()
    {
        UIUtil.SetLabel(label_value[(int)Type.Grow], player.trainingPoint + "P");
    }

    void SetLevel()
    {
        // The slider takes the experience rate for the card kind, training EXP and level. The
        // level label fills the format string fetched by GetString(900209).
        slider_level.value = Manage.Utility.GetExpRateAtPlayerLevel(player.cardKind, player.trainingEXP, player.playerLevel);
        UIUtil.SetLabel(label_value[(int)Type.Level], string.Format(Manage.Utility.GetString(900209), player.playerLevel.ToString()));
    }

    void SetEquip()
    {
        // Shows equipped slots over total slots, so 2 of 4 equipped gives "2/4". GetUsedSlotCount
        // counts a null set or list as 0, but the total reads player.equipment directly.
        int equipCount = GetUsedSlotCount(player.equipment);
        UIUtil.SetLabel(label_value[(int)Type.Equip], string.Format("{0}/{1}", equipCount, player.equipment.count));
    }

    public void SetPrice()
    {
        UIUtil.SetLabel(label_value[(int)Type.Price], Manage.Utility.GetMoneyText(player.price));
    }

    private int GetUsedSlotCount(PlayerBase.sEquipment pEquips)
    {
        int count = 0;

        if (pEquips != null && pEquips.equips != null)
        {
            foreach (EquipUnit equip in pEquips.equips)
            {
                if (equip.isEquip)
                    count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Each button handler plays the menu select sound before acting on the current player.
    /// </summary>
    public void OnEquip()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        TeamManage.App.Utility.ChangeToEquipment(player.uniqueID, true);
    } 
    public void OnSkill()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        PlayerSkill.OnPlayerSkillChange(player.uniqueID);
    }
    public void OnGrow()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        PlayerDetailBoxUI.Open(player, null, PlayerDetailBoxUI.Type.Ability, btntype);
    }
    public void OnPrice()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        Auction.App.Utility.OnAuctonMove(player.playerID);
        
    }

    public void OnLevel()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        PlayerDetailBoxUI.Open(player, null, PlayerDetailBoxUI.Type.Exp, btntype);

    }
    public void OnContract()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onRecharterEvent != null)
        {
            onRecharterEvent(player.uniqueID);
        }
    }
}
