/*
 * Full-screen loading overlay. Open creates it once as a static UI and resets it with a random
 * image, zero progress and a random tip. Doing forwards progress while the overlay exists. Close
 * drops the static reference and removes the UI, so the next Open creates it anew.
 */
using UnityEngine;

public class LoadingImageUI : UIBase {

	#region Member Variable
	[SerializeField]
	UITexture			loadingImage		= null;

	[SerializeField]
	UIProgressBar		loadingProgress		= null;

	[SerializeField]
	UILabel				labelTip			= null;
	[SerializeField]
	UILabel				labelPercent		= null;
	public static LoadingImageUI	main		= null;
	#endregion

	#region Override Function
	public override void Init() {
		base.Init();
	}
	public override void Clear() {
		base.Clear();
	}
	public override bool Shuts() {
		return true;
	}
	#endregion

	#region Member Function
	Texture2D		GetLoadingImage() {
		string imageName	= Manage.Utility.GetRandomLoadingImage();
		// A null or empty random pick falls back to a fixed default image name.
		if (string.IsNullOrEmpty(imageName))
			imageName		= "LOADING_PAGE_001";

		return AssetLoader.LoadAsset<Texture2D>(ResourcePathConfig.g_PathLoadingTexture, imageName);
	}
	public void ApplyImage() {
		UIUtil.SetTexture(loadingImage, GetLoadingImage());
	}
	public void ApplyProgress(float progress) {
		if(labelPercent != null)
			UIUtil.SetLabel(this.labelPercent, string.Format("LOADING {0}", Manage.Utility.GetStringFormat(925525, new object[] { (int)(progress * 100) })));
		if(loadingProgress != null)
			loadingProgress.value	= progress;
	}
	public void ApplyGameTip(bool isView = true) {
		// Hiding the label first means a false isView leaves the tip hidden.
		UIUtil.SetActive(this.labelTip, false);

		if (isView) {
			UIUtil.SetLabel(this.labelTip, Manage.Utility.GetRandomStringTip((int)GameSetting.Language));
			UIUtil.SetActive(this.labelTip, isView);
		}
	}
	#endregion

	#region Static Function
	static public void Open() {
		if (main == null)
			main	= MainUI.ActiveUI<LoadingImageUI>(UI.LoadingImage, new UIResc("Common/LoadingImageUI"), true, true);

		if (main != null) {
			main.ApplyImage();
			main.ApplyProgress(0.0f);
			main.ApplyGameTip();
		}
	}
	static public void Doing(float progress) {
		if (main != null)
			main.ApplyProgress(progress);
	}
	static public void Close() {
		if (main != null) {
			main	= null;
			MainUI.RemoveUI(UI.LoadingImage);
		}
	}
	#endregion
}
