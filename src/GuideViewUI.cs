/*
 * Shows guide text on top of whatever UI is open. Open creates the view, points GuideMarkUI's
 * click callback at OnClickGuide and lifts its panel depth above the existing panels. Clicking a
 * mark hides the marks and shows the text for that page and guide number. A close first returns
 * from the text to the marks, and a second close hides both.
 */
using UnityEngine;

public class GuideViewUI : UIBase {

	#region Member Variable
	[SerializeField]
	GameObject				root_GuideView;
	[SerializeField]
	UILabel					label_Guide;
	[SerializeField]
	UITexture				texture_Guide;

	public static GuideViewUI	view;
	#endregion

	#region Override Function
	public override void Init() {
		base.Init();

		UIUtil.SetActive(root_GuideView, false);
	}
	public override void Clear() {
		base.Clear();
	}
	public override bool Shuts() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClickClose();

		return true;
	}
	#endregion

	#region Member Function
	/// <summary>
	/// isActive true means the marks are visible and the text view is hidden; a negative pageNo
	/// clears the label instead of looking up a string.
	/// </summary>
	void SetGuideInfo(bool isActive, int pageNo, int guideNo) {
		GuideMarkUI.Active(isActive);
		UIUtil.SetActive(root_GuideView, !isActive);
		UIUtil.SetLabel(label_Guide, (pageNo >= 0) ?
			Guide.App.Utility.GetStringGuide(pageNo, guideNo) : null
		);
	}

	void OnClickGuide(int pageNo, int guideNo) {
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetGuideInfo(false, pageNo, guideNo);
	}

	public void OnCloseGuideMark() {
		if (root_GuideView.activeSelf)
			AppSound.PlayUISound(UIEffectSound.Cancel);
		SetGuideInfo(true, -1, -1);
	}
	void OnCloseGuideView() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetGuideInfo(true, -1, -1);

		Close();
	}

	/// <summary>
	/// Shuts also routes here, so the back key steps back the same way the close button does.
	/// </summary>
	public void OnClickClose() {
		if (root_GuideView.activeSelf)
			OnCloseGuideMark();
		else
			OnCloseGuideView();
	}
	#endregion

	#region Static Function
	static public void Open() {
		view = MainUI.ActiveUI<GuideViewUI>(UI.GuideView, new UIResc("Guide/GuideViewUI"), false, true);
		if (null != view)
			GuideMarkUI.onClickGuide	= view.OnClickGuide;

		// View의 Depth Layer를 최고 레벨로 설정
		int maxDepth	= 0;
		UIPanel[] panels	= FindObjectsOfType<UIPanel>();
		foreach(UIPanel panel in panels) {
			maxDepth	= Mathf.Max(maxDepth, panel.depth);
		}
		UIPanel uiPanel	= view.GetComponent<UIPanel>();
		// Depth becomes 90 if every panel found is below 90, 140 if all are below 140, and 190
		// otherwise; for example, a highest depth of 100 gives 140.
		if (null != uiPanel) {
			// HudLayer None 대신 특정 레이어 이상의 레이어로 변경하여 가이드 뷰 보이도록 처리 합니다.
			if (maxDepth < 90)
				uiPanel.depth	= 90;
			else if (maxDepth < 140)
				uiPanel.depth	= 140;
			else
				uiPanel.depth	= 190;

			// 가이드 마크 출력되지 않는 레벨인 경우 에러 메시지 출력.
			if (!GuideMarkUI.IsVaildGuide(uiPanel.depth)){
				// When the marks cannot show at the chosen depth, an error message appears and the
				// view is left inactive.
				MessageUI.Active(991900);
				return;
			}
				
		}

		GuideMarkUI.Active();
		UIUtil.SetActive(view);
	}
	static public void Close() {
		GuideMarkUI.Active(false);

		UIUtil.SetActive(view, false);
	}
	static public void Remove() {
		GuideMarkUI.onClickGuide	= null;
		// Destroyed by Manager
	}
	#endregion
}
