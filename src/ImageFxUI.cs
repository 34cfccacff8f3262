/*
 * Shows one temporary image effect through the static main instance. Active builds the effect from
 * a resource, attaches it under this object and starts a timer. When the timer fires, or when
 * Break is called, OnBreak detaches and hides the effect and then runs the stored callback.
 */
using UnityEngine;

public class ImageFxUI : UIBase
{
	GameObject goImageFx;
	System.Action onEvent;

	public override void Init()
	{
		base.Init ();
	}

	public override void Clear()
	{
		base.Clear ();
	}

	public override bool Shuts() { return true; }

	public bool SetImageFx(UIResc rcImageFx)
	{
		// The new effect replaces the goImageFx reference; only the object referenced last is
		// detached by OnBreak.
		goImageFx = UIManager.MakeOBJ (rcImageFx);
		if (null == goImageFx) {
			return false;
		}

		if (false == GameObjectUtil.AttachObjectEx (gameObject, goImageFx)) {
			return false;
		}

		SetActive (true);
		return true;
	}

	public void SetActiveTime(float seconds, System.Action onEvent = null)
	{
		this.onEvent = onEvent;
		InactiveTimer.Active (gameObject, seconds, OnBreak);
	}

	public void OnBreak()
	{
		if (null != goImageFx) {
			// The effect is unparented before it is deactivated, so it no longer sits under this
			// UI.
			goImageFx.transform.parent = null;
			goImageFx.SetActive (false);
			goImageFx = null;
		}

		if (null != onEvent) {
			onEvent ();
		}

	}

	public static ImageFxUI main { get; set; }

	/// <summary>
	/// Builds a new GameObject with a UIPanel at the given depth and an ImageFxUI component. It
	/// does not assign main.
	/// </summary>
	public static GameObject Create(int depth)
	{
		GameObject go = new GameObject("ImageFxUI");

		UIPanel panel = go.AddComponent<UIPanel>();
		if( null != panel)
		{
			panel.depth = depth;
		}

		go.AddComponent<ImageFxUI>();

		return go;
	}

	public static bool Active(UIResc rcImageFx, float activeTime = -1.0f, System.Action onEvent = null)
	{
		if (null != main && main.SetImageFx(rcImageFx)) {
			// A negative activeTime means the POPUP_CLOSE_MAX table value divided by 1000; for
			// example, 3000 becomes 3 seconds.
			main.SetActiveTime (activeTime >= 0.0f ? activeTime : GameCommonTBL.GetData (GameCommonData.POPUP_CLOSE_MAX) / 1000.0f, onEvent);
			return true;
		}

		return false;
	}

	public static void Break()
	{
		if (null != main) {
			main.OnBreak ();
		}
	}
		
}
