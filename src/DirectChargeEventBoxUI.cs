/*
 * Shows purchasable banner goods in a popup one entry at a time. The static Open refuses to open
 * if the box is already active, a tutorial is running or BannerManager returns no goods for the
 * scene. Otherwise it activates the UI and calls Apply with the list. ApplyNextGoods removes the
 * head of that same list and shows its texture, skipping entries without one, until the list is
 * empty and the box hides. Close, Disable and Shuts all advance to the next entry instead of
 * closing at once, so the list is consumed as the user dismisses entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DirectChargeEventBoxUI : UIBase
{
    [SerializeField]
    UITexture texture_Image;
    [SerializeField]
    UIToggle toggle_Disable;
    [SerializeField]
    UILabel label_Disable;

    /// <summary>
    /// Remaining queue of entries still to show; it is the caller's list object, shrunk in place,
    /// and null once the box has hidden.
    /// </summary>
    List<BannerData> goodsList = null;
    /// <summary>
    /// Entry currently on screen; OnClickBuy and OnClickDisable act on it, and it is null when
    /// nothing is shown.
    /// </summary>
    BannerData goodsInfo = null;

    #region Local

    /// <summary>
    /// APP 동작 체크
    /// </summary>
    struct OpenSceneCheck : BannerData.IOpenCheck
    {
        SceneType scene;
        int subScene;

        public OpenSceneCheck(SceneType scene, int subScene)
        {
            this.scene = scene;
            this.subScene = subScene;
        }

        /// <summary>
        /// Passed to BannerManager.GetGoodsList as the filter; matches a banner whose open scene
        /// code and sub code equal the scene this check was built with.
        /// </summary>
        public bool IsEqualScene(BannerData data)
        {
            return AppMove.IsEqualScene(data.openSceneCode, data.openSceneSubCode, scene, subScene);
        }
    }

    #endregion

    #region Override
    public override void Init()
    {
        UIUtil.SetLabel(label_Disable, 900939, null);

        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Treated like the close button, so a back action shows the next queued entry before the box
    /// finally hides.
    /// </summary>
    public override bool Shuts()
    {
        OnClickClose();

        return true;
    }
    #endregion


    #region Apply

    /// <summary>
    /// The toggle is reset first so each new batch starts unchecked; if no entry in the list has a
    /// texture, the state is cleared and the box hides immediately.
    /// </summary>
    public void Apply(List<BannerData> goodsList)
    {
        if (toggle_Disable != null)
            toggle_Disable.value = false;

        goodsInfo = null;
        this.goodsList = goodsList;

        if (!ApplyNextGoods())
        {
            goodsInfo = null;
            this.goodsList = null;

            SetActive(false);
        }
    }

    /// <summary>
    /// 다음 상품으로 전환한다
    /// </summary>
    bool ApplyNextGoods()
    {
        if (this.goodsList == null)
            return false;

        if (this.goodsList.Count <= 0)
            return false;

        // Takes the head and removes it before trying it, so a failed entry is never retried.
        // Example: list [A, B] where A has no texture, so A is dropped, B is shown and the list
        // ends empty.
        goodsInfo = this.goodsList[0];
        this.goodsList.Remove(goodsInfo);

        if (ApplyGoods(goodsInfo))
            return true;

        // Recurses once per consecutive entry without a texture; returns false only after the list
        // is exhausted.
        return ApplyNextGoods();
    }

    bool ApplyGoods(BannerData goods)
    {        
        // A missing texture makes this return false, which tells ApplyNextGoods to skip the entry.
        Texture2D resc = goods.GetTexture();
        if (resc != null)
        {
            UIUtil.SetTexture(texture_Image, resc, false);
            return true;
        }

        return false;
    }

    #endregion


    #region OnClick
    public void OnClickBuy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (goodsInfo != null)
        {
            SetActive(false); // AppMove.Action() 보다 빨라야 한다

            AppMove.Action(goodsInfo.moveSceneCode, goodsInfo.moveSceneSubCode);
        }
    }

    public void OnClickDisable()
    {
        if (goodsInfo != null)
        {
            // Marks the shown banner as disabled for today by its uIDx, then falls through to the
            // normal close path, which moves on to the next entry.
            BannerManager.Inst.OnTodayDisiable(goodsInfo.uIDx);
        }

        if (toggle_Disable != null)
            toggle_Disable.value = false;

        OnClickClose();
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (!ApplyNextGoods())
        {
            goodsInfo = null;
            this.goodsList = null;

            SetActive(false);
        }
    }
    #endregion

    public static DirectChargeEventBoxUI Open(SceneType scene, int subScene = 0)
    {
        // Returns null without opening in any of three cases: the box is already up, a tutorial is
        // running, or there are no goods for this scene.
        if (MainUI.IsActiveUI(UI.DirectChargeEventBox) == true)
            return null;

        if (TutorialManager.Inst.IsTutorial() == true)
            return null;

        List<BannerData> goodsList;
        if (BannerManager.Inst.GetGoodsList(new OpenSceneCheck(scene, subScene), out goodsList) == false)
            return null;

        DirectChargeEventBoxUI uiBox = MainUI.ActiveUI<DirectChargeEventBoxUI>(
            UI.DirectChargeEventBox, new UIResc("BoxUI/DirectlyChargeEventBoxUI"));
        if (null != uiBox)
        {
            uiBox.Apply(goodsList);
        }

        return uiBox;
    }

    public static void Close()
    {
        // Unlike OnClickClose, this hides the box directly, even when queued entries remain.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        MainUI.InactiveUI<DirectChargeEventBoxUI>(UI.DirectChargeEventBox);
    }
}
