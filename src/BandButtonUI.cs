/*
 * A button that can be covered by a band overlay. Showing the band disables the button and hides
 * its text, and Init starts with the band hidden. While the band is active, SetButtonEnabled
 * ignores requests, so the button stays disabled until SetActiveBand(false).
 */
using UnityEngine;

public class BandButtonUI : UIBase
{
	[SerializeField]	private		UIButtonEx		buttonObject		= null;
	[SerializeField]	private		GameObject		bandObject			= null;
	[SerializeField]	private		UILabel			label_bandText		= null;

	/// <summary>
	/// Both text properties return null and ignore writes when their label isn't assigned.
	/// </summary>
	public		string		buttonText {
		get {
			if( buttonObject != null && buttonObject.textLabel != null ) return buttonObject.textLabel.text;
			else return null;
		}

		set {
			if( buttonObject != null && buttonObject.textLabel != null ) buttonObject.textLabel.text = value;
		}
	}

	public		string		bandText
	{
		get {
			if( null != label_bandText ) return label_bandText.text;
			else return null;
		}

		set {
			if( null != label_bandText ) label_bandText.text = value;
		}
	}

	public override void Init()
	{
		base.Init();
		SetActiveBand(false);
	}

	public void SetButtonEnabled(bool bEnabled)
	{
		if (bandObject.activeSelf == true)
		{
			return;
		}
		else
		{
			if (buttonObject != null)
			{
				buttonObject.isEnabled = bEnabled;
			}
		}
	}

	public void SetActiveBand(bool bActive)
	{
		if (bandObject != null) UIUtil.SetActive(bandObject, bActive);

		if (buttonObject != null)
		{
			buttonObject.isEnabled = (bActive ? false : true);
			UIUtil.SetActive(buttonObject.textLabel, !bActive);
		}
	}
}
