/*
 * Guide mark created by GuideMarkUI. It stores the panel depth chosen there and forwards clicks to
 * onClickGuide when set. SetLabelDesc hides the description label whatever page and guide numbers
 * it receives.
 */
using System;
using Guide.App;
using UnityEngine;

public class GuideMarkRC : UIBase {
    [SerializeField] private UILabel label_Desc;

    public Action onClickGuide { get; set; }
    public int depth { get; private set; }
    #region Public
    #region Setter & Getter
    public void SetDepth(int depth) {
        this.depth = depth;
    }

    public void SetLabelDesc(int pageNo, int guideNo) {
        UIUtil.SetActive(label_Desc, false);
    }
    #endregion

    #region Action
    public void OnClickGuide() {
        if (onClickGuide != null) {
            onClickGuide();
        }
    }
    #endregion
    #endregion

    #region Private
    #endregion
}
