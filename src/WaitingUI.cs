/*
 * Shows a waiting overlay whose visibility is counted. Each unforced show adds one to a counter,
 * and each unforced hide while the overlay is shown takes one away. The overlay hides only when
 * the counter reaches zero. A forced call, as used by Break, resets the counter and applies the
 * value at once.
 */
using UnityEngine;
using Manage;

public class WaitingUI : UIBase
{
	[SerializeField]
	UILabel uiText;

	int activeCount;
	public override void Init()
	{
		base.Init ();

		if (null == uiText) {
			uiText = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Information");
		}

		activeCount = 0;
	}

	public override void Clear()
	{
		activeCount = 0;
		base.Clear ();
	}

	public override bool Shuts() { return true; }

	public void SetText(string text = null)
	{
		if (null == uiText) {
			return;
		}

		uiText.text = text;
	}

	public void SetActive(bool value, bool force) 
	{
		LOG("[WaitingUI] value({0}), force({1}), count({2})", value, force, activeCount);
		// Example: two show calls make the count 2; the first hide leaves 1 and keeps the overlay
		// visible; the second hide makes it 0 and hides the overlay. A hide while already hidden
		// leaves the count unchanged.
		if (false == force) {
			
			if( value )
			{
				if (isActive) {
					activeCount++;
					return;
				} else {
					activeCount++;
				}
			}
			else
			{
				if (isActive) {	
					activeCount--;

					if (0 < activeCount) {
						return;
					}
				}
			}
		} else {
			activeCount = 0;
		} 

		base.SetActive (value);
	}

	/// <summary>
	/// The body is empty, so LOG calls produce no output.
	/// </summary>
	void LOG(string format, params object[] args)
	{
	}

	public static WaitingUI main { get; set; }
	public static void Active(bool value = true, string text = null) {
		if (null != main) {
			main.SetText (text);
			main.SetActive (value, false);
        }
    }

	/// <summary>
	/// Same as above; onHide runs after a call that hides the overlay.
	/// </summary>
	public static void Active(bool value, System.Action onHide, string text = null) {
		// onHide runs straight after any hide request, even when the counter keeps the overlay
		// visible.
		Active(value, text);
		if (false == value && null != onHide)
			onHide();
	}

    public static void Break()
    {
        if (null != main)
        {
			// Forced, so any outstanding show requests are dropped and the count returns to 0.
			main.SetActive (false, true);
        }
    }

}
