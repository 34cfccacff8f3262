/*
 * Attaches a guide mark to its GameObject on Start when the page and guide pair is active. The
 * mark's panel is placed above the parent panel, and the mark is recorded in the static lstMarkRCs
 * shared by all instances. The static Active and IsVaildGuide work across that list, and OnDestroy
 * removes this instance's mark from it. Mark clicks reach the static onClickGuide with this
 * instance's page and guide numbers.
 */
using System;
using System.Collections.Generic;
using Guide.App;
using UnityEngine;

public class GuideMarkUI : UIBase {
    #region Public
    public static Action<int, int> onClickGuide { get; set; }
    public static List<GuideMarkRC> lstMarkRCs = new List<GuideMarkRC>();

    /// <summary>
    /// Affects every registered mark across all instances.
    /// </summary>
    public static void Active(bool isActive = true) {
        if (lstMarkRCs.Count < 1)
            return;

        for (int i = 0; i < lstMarkRCs.Count; i++) {
            UIUtil.SetActive(lstMarkRCs[i], isActive);
        }
    }

    /// <summary>
    /// Each mark is switched on to read activeInHierarchy, which is true only if its parents are
    /// active too, then switched off again, so every mark checked ends inactive. Returns true for
    /// the first such mark whose depth exceeds viewDepth, for example viewDepth 120 with a mark at
    /// 145.
    /// </summary>
    public static bool IsVaildGuide(int viewDepth) {
        foreach (var lst in lstMarkRCs) {
            var isActive = false;
            UIUtil.SetActive(lst, true);
            isActive = lst.gameObject.activeInHierarchy;
            UIUtil.SetActive(lst, false);
            if (isActive && viewDepth < lst.depth)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Attach runs once in Start, so changing the numbers later does not re-check IsActiveGuide or
    /// create a mark.
    /// </summary>
    public void Apply(int pageNo, int guideNo) {
        this.pageNo = pageNo;
        this.guideNo = guideNo;
        if (gMarkRC != null)
            gMarkRC.SetLabelDesc(pageNo, guideNo);
    }

    public void ApplyPageNo(int pageNo) {
        this.pageNo = pageNo;
        if (gMarkRC != null)
            gMarkRC.SetLabelDesc(pageNo, guideNo);
    }

    public void ApplyGuideNo(int guideNo) {
        this.guideNo = guideNo;
        if (gMarkRC != null)
            gMarkRC.SetLabelDesc(pageNo, guideNo);
    }
    #endregion

    #region Private
    //  Data
    private GuideMarkRC gMarkRC;
    [SerializeField]
    private int pageNo = -1;
    [SerializeField]
    private int guideNo = -1;

    private void Start() {
        Attach();
    }

    private void OnDestroy() {
        Detach();
    }
    #endregion

    #region NGUI

    //  UI Control
    private void Attach() {
        //   Guide Check
        if (!Utility.IsActiveGuide(pageNo, guideNo))
            return;

        //  Note ]  Resource Load
        if (null == gMarkRC)
            gMarkRC = MakeUI<GuideMarkRC>(gameObject, new UIResc(AppResc.guideMark));

        if (null == gMarkRC) {
            Debug.LogErrorFormat("GuideMarkRC load failed : {0}.{1:000}", pageNo, guideNo);
            // Debug.Break pauses the editor player when the mark cannot be loaded.
            Debug.Break();
            return;
        }


        // Note ]optimaize
        var rc = gMarkRC.GetComponent<UIPanel>();
        var panel = GetComponentInParent<UIPanel>();
        if (null != panel && null != rc) {
            // Places the mark above the parent panel in tiers: a parent depth below 90 gives 95,
            // below 140 gives 145, otherwise 195. A parent at 100 gives 145.
            if (panel.depth < 90)
                rc.depth = 95;
            else if (panel.depth < 140)
                rc.depth = 145;
            else
                rc.depth = 195;

            gMarkRC.SetDepth(rc.depth);
        } else {
            // Without both panels, SetDepth is not called and the mark's recorded depth stays at
            // its default of 0.
            Debug.LogErrorFormat("[GUIDE] ERROR! {0}.{1}, {2}/{3}", pageNo, guideNo, rc != null ? rc.depth : -1, panel != null ? panel.depth : -1);
        }

        // Marks start hidden; GuideMarkUI.Active shows them.
        UIUtil.SetActive(gMarkRC, false);
        lstMarkRCs.Add(gMarkRC);
        //      Guide Mark Setting
        //      --- label_Desc
        gMarkRC.SetLabelDesc(pageNo, guideNo);
        //      --- onClickGuide
        gMarkRC.onClickGuide = OnClickGuide;
    }

    private void Detach() {
        // Only removes the mark from the shared list; the mark object itself is not destroyed
        // here.
        if (null != gMarkRC)
            lstMarkRCs.Remove(gMarkRC);
    }
    #endregion

    #region Event
    private void OnClickGuide() {
        if (onClickGuide != null) {
            onClickGuide(pageNo, guideNo);
        }
    }
    #endregion
}
