/*
 * Draws the front face of a player card: the PlayerBaseUI among its children with its tint reset
 * to white, a front background with an effect overlay, lock and training icons, and the frontLabel
 * name option. It mirrors BackCardItem's Apply/Adjust split and selection handling but has no
 * stats, ranks or skill. Click handling is tied to the long-press handlers through isPress, so the
 * first click after a long press is swallowed.
 */
using UnityEngine;
using Card;
using Utility = Card.Utility;
using Unit;
using UnitEnum;

[RequireComponent(typeof(PlayerBaseUI))]
public class FrontCardItem : CardUI
{
#region Field Inspector
    [SerializeField]
    private UISprite sprite_CardBG;
    [SerializeField]
    private UISprite sprite_Training;
    [SerializeField]
    private UISprite sprite_Lock;
    [SerializeField]
    private UISprite sprite_SelectBG;

    #endregion First Time Initialization

    // Property //
    public Card.SelectType selectType { get; private set; }
    public bool isSelected { get { return selectType != Card.SelectType.None; } }
    public bool isPress { get; private set; }
    public PlayerBaseUI unit_PlayerBase { get { return GameObjectUtil.FindChildInComponent<PlayerBaseUI>(this.transform); } }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

// Instantly Create Card Function //
    public override void Apply(PlayerBase player = null)
    {
        base.Apply(player);
        // Checks the stored playerBase after base.Apply; a null player leaves the card bound to no
        // player and returns without redrawing.
        if(this.playerBase == null)
        {
            Debug.LogError("[FrontCardItem] PlayerBase Null");
            return;
        }

        SetCardUI(this.playerBase);
        SetNameOption(this.playerBase);
        SetSelected(false);

        SetConditionActive(false);

        // The effect background is added only on this path; Apply(Match.Player) and both Adjust
        // overloads skip it.
        SetCardEffectBG(this.playerBase);
    }

    public override bool Adjust(PlayerBase player)
    {
        if(base.Adjust(player) == true)
        {
            SetCardUI(player);
            return true;
        }

        return false;
    }
// Play Card Function //
    public override void Apply(Match.Player player)
    {
        base.Apply(player);
        if(player == null)
        {
            Debug.LogError("Player Null : " + player);
            return;
        }

        SetCardUI(player);
        SetNameOption(this.playerBase);
        SetSelected(false);

        SetConditionActive(false);
    }

    public override bool Adjust(Match.Player player)
    {
        if(base.Adjust(player))
        {
            SetCardUI(player);
            return true;
        }

        return false;
    }

    public override void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
    {
        base.SetSelected(isActive);
        UIUtil.SetActive(this.sprite_SelectBG, isActive);

        this.selectType = isActive ? type : Card.SelectType.None;
        switch(type)
        {
            case Card.SelectType.Dest :
            default :
                UIUtil.SetColor(this.sprite_SelectBG, CustomColor.Color_21);
                break;
            case Card.SelectType.Src :
                UIUtil.SetColor(this.sprite_SelectBG, CustomColor.Color_13);
                break;
        }
    }

    public override void SetLockActive(bool isActive)
    {
        if(null != this.sprite_Lock)
        {
            Utility.SetCardIcon(this.sprite_Lock, Utility.GetLockIconName(isActive, false), true);
        }
    }

    public override void SetTrainingActive(bool isActive)
    {
        if(null != this.sprite_Training)
        {
            Utility.SetCardIcon(this.sprite_Training, Utility.GetTrainingIconName(isActive, false), true);
        }
    }

    public override void SetConditionActive(bool isActive)
    {
        this.unit_PlayerBase.SetActiveCondition(isActive);
    }

    public override void SetDetailActive(bool isActive)
    {
        base.SetDetailActive(isActive);
    }

    public override void SetOverall(int overall)
    {
        if(null != this.unit_PlayerBase)
        {
            this.unit_PlayerBase.SetPlayerOverall(overall);
        }
    }

    public void SetPlayerBaseUI(PlayerBase player)
    {
        // Player Info //
        if(null != this.unit_PlayerBase)
        {
            this.unit_PlayerBase.Apply(player);
            this.unit_PlayerBase.SetPlayerPosition(player.mainPosition);
            // Each apply resets the tint to white, so a colour set through SetTextureColor is lost
            // on the next Apply or Adjust.
            this.unit_PlayerBase.SetTextureColor(Color.white);
        }
    }

    public void SetNameOption(PlayerBase player)
    {
        var kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
        if(kindData != null)
        {
            // Uses frontLabel, where BackCardItem uses backLabel of the same kind entry.
            this.unit_PlayerBase.SetNameOption(kindData.frontLabel);
        }
    }

    private void SetCardUI(PlayerBase player)
    {
        SetPlayerBaseUI(player);
        SetCardBG(player);
        SetLockActive(player.isLock);
        SetTrainingActive(player.isTraining);

        Utility.AllSetPlayerCardIconAtlas(this.gameObject);
    }

    private void SetCardUI(Match.Player player)
    {
        SetCardUI(player.playerBase);
        // Overall is written after the base UI is filled, so the match realOverall is the last
        // value set.
        SetOverall(player.realOverall);
    }

    private void SetCardBG(PlayerBase player)
    {
        if(null != this.sprite_CardBG)
        {
            Utility.SetCardBG(this.sprite_CardBG, Utility.GetFrontBG(player), true);
        }
    }

    ////////////////////////////////////////////////////////////////
    // CardBG for Effect //
    private void SetCardEffectBG(PlayerBase player)
    {
        if(null != this.sprite_CardBG && null != player)
        {
            SetCardEffectBG(this.sprite_CardBG.gameObject, player);
        }
    }

    private void SetCardEffectBG(GameObject root, PlayerBase player)
    {
        if(null != root && null != player)
        {
            // The effect prefab is created as a child of the background sprite's GameObject and
            // fed the cardKind.
            var effectGrade = root.GetPrefab<EffectPlayerCardBGUI>(Utility.GetEffectCardBG(), false);
            if(null != effectGrade)
            {
                effectGrade.Apply(player.cardKind);
            }
        }
    }

    public void OnCardClick()
    {
        // A long press leaves isPress true; the next click is consumed and clears it. Example:
        // after a long press, the first click fires nothing, and the click after that reaches
        // onClick and onClickUID.
        if(this.isPress)
        {
            this.isPress = false;
            return;
        }
        if(this.onClick != null)
        {
            this.onClick(this.playerID);
        }

        if(this.onClickUID != null)
        {
            this.onClickUID(this.uniqueID);
        }
    }

    public void OnLongPress()
    {
        this.isPress = true;
        if(this.onPressEvent != null)
        {
            this.onPressEvent(this.uniqueID);
        }

        // Re-applies the current selection state after the handler runs, keeping the highlight in
        // step with selectType.
        this.SetSelected(this.isSelected, this.selectType);
    }

    public void OnLongPressRelease()
    {
        if(this.onReleaseEvent != null)
        {
            this.onReleaseEvent(this.uniqueID);
        }

        this.SetSelected(this.isSelected, this.selectType);
    }

    public void OnClickDetailInfo()
    {
    }

    public override void SetTextureColor(Color inputColor)
    {
        // There is nothing to tint when no PlayerBaseUI is found under this transform.
        if(null == this.unit_PlayerBase)
        {
            return;
        }

        this.unit_PlayerBase.SetTextureColor(inputColor);
    }
}
