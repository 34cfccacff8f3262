/*
 * Shows the enchant screen's target and material slots along with the swap and reset buttons. Init
 * creates one card object per slot from its prefab and parents it under that slot's root. Apply
 * stores the two selected cards, and Refresh shows either the card or an empty placeholder in each
 * slot. Card clicks and presses go to delegates the scene assigns. The buttons are driven from
 * outside through ActiveSwapBtn and ActiveResetBtn.
 */
using UnityEngine;

// 강화 슬롯 구성 관련 UI
public class PlayerEnchantSlotUI : UIBase
{
    [UnityEngine.SerializeField]
    GameObject goTargetCardRoot;

    [UnityEngine.SerializeField]
    GameObject goMaterialCardRoot;

    [UnityEngine.SerializeField]
    GameObject emptyTargetCard;
    [UnityEngine.SerializeField]
    TweenAlpha twTargetCard;

    [UnityEngine.SerializeField]
    GameObject emptyMaterialCard;
    [UnityEngine.SerializeField]
    TweenAlpha twMaterialCard;

    [UnityEngine.SerializeField]
    UILabel label_TargetCardRootGuide_1;
    [UnityEngine.SerializeField]
    UILabel label_TargetCardRootGuide_2;
    [UnityEngine.SerializeField]
    UILabel label_MaterialCardRootGuide;

    [UnityEngine.SerializeField]
    GameObject targetCardPrefab;
    [UnityEngine.SerializeField]
    GameObject materialCardPrefab;

    [UnityEngine.SerializeField]
    UIButton btn_Swap;
    [UnityEngine.SerializeField]
    UIButton btn_Reset;

    #region system
    public CardUI.dgOnClickCard onClickTargetCard;
    public CardUI.dgOnClickCard onClickMaterialCard;

    public dgOnUIEvent onSwap;
    public dgOnUIEventArg1 onDetail;
    #endregion

    GameObject targetCard;
    GameObject materialCard;

    PlayerBase targetPB = null;
    PlayerBase materialPB = null;

    public override void Init()
    {
        base.Init();

        // The null check stops a repeated Init from creating a second card object.
        if (null == targetCard && null != targetCardPrefab)
        {
            targetCard = GameObject.Instantiate(targetCardPrefab);
            targetCard.transform.parent = goTargetCardRoot.transform;
            UIUtil.SetActive(targetCard, false);
        }

        if (null == materialCard && null != materialCardPrefab)
        {
            materialCard = GameObject.Instantiate(materialCardPrefab);
            materialCard.transform.parent = goMaterialCardRoot.transform;
            UIUtil.SetActive(materialCard, false);
        }

        // Setup hides both buttons, and Refresh shows empty slots because targetPB and materialPB
        // start out null.
        Setup();
        Refresh();
    }

    public override void Clear()
    {
        base.Clear();

        targetPB = null;
        materialPB = null;

        // With both cards cleared, this shows the placeholders again.
        Refresh();
    }


    public override bool Shuts()
    {
        // Runs the base behaviour, then reports false regardless of its result.
        base.Shuts();
        return false;
    }

    public void Setup()
    {
        ActiveResetBtn(false, false);
        ActiveSwapBtn(false, false);
    }

    public void Apply(PlayerBase targetPB, PlayerBase materialPB)
    {
        this.targetPB = targetPB;
        this.materialPB = materialPB;

        Refresh();
    }

    public void Refresh()
    {
        Refresh_TargetCard();
        Refresh_MaterialCard();
    }

    private void Refresh_TargetCard()
    {
        if (null == targetPB)
        {
            UIUtil.SetActive(targetCard, false);
            UIUtil.SetActive(emptyTargetCard, true);

            if(null != twTargetCard)
            {
                // The tween on the empty target slot runs whenever no target is chosen.
                twTargetCard.enabled = true;
            }
        }
        else
        {
            UIUtil.SetActive(targetCard, true);
            UIUtil.SetActive(emptyTargetCard, false);

            CardUI prefab = targetCard.GetComponent<CardUI>();
            if (null != prefab)
            {
                prefab.Apply(targetPB);
                // Assigning transform.parent keeps the world position and scale, so local position
                // and scale are reset here to place the card at the slot root.
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = Vector3.one;

                // Delegates are rebound on each refresh, so the card calls whatever handlers the
                // scene has assigned most recently.
                prefab.onClickUID = onClickTargetCard;

                prefab.onPressEvent = OnDetail;
            }
        }
    }

    private void Refresh_MaterialCard()
    {
        if (null == materialPB)
        {
            UIUtil.SetActive(materialCard, false);
            UIUtil.SetActive(emptyMaterialCard, true);

            // The material placeholder animates only once a target is chosen. With no target, only
            // the target placeholder tween is turned on.
            twMaterialCard.enabled = (targetPB != null);
        }
        else
        {
            UIUtil.SetActive(materialCard, true);
            UIUtil.SetActive(emptyMaterialCard, false);

            CardUI prefab = materialCard.GetComponent<CardUI>();
            if (null != prefab)
            {
                prefab.Apply(materialPB);
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = Vector3.one;

                prefab.onClickUID = onClickMaterialCard;

                // A press on either slot card is routed through OnDetail to the detail handler.
                prefab.onPressEvent = OnDetail;

            }
        }
    }

    private void OnDetail(int uID)
    {
 
        if (null != onDetail)
            onDetail(uID);
    }

    public void ActiveSwapBtn(bool active, bool enable)
    {
        UIUtil.SetActive(btn_Swap, active);
        // The enable flag sets whether the button can be pressed and picks its colour: Color_07
        // when enabled, Color_02 when not.
        UIUtil.SetButton(btn_Swap, enable, 925515, (!enable) ? CustomColor.Color_02 : CustomColor.Color_07);
    }

    public void ActiveResetBtn(bool active, bool enable)
    {
        // Only the button's visibility is set here.
        UIUtil.SetActive(btn_Reset, active);
    }

    #region BUTTON EVENT

    public void OnClickSwap()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if(null != onSwap)
        {
            onSwap();
        }
    }

    #endregion

}
