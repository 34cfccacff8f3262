/*
 * Stages the reveal of a newly created club. Apply paints the emblem color and mark, then finds
 * named child objects in the box frame and in the result panel. Step1 hides all six objects, Step2
 * shows the frame background, and Step3 shows the frame title, the buttons, the result labels and
 * the club card. Apply must run before the Step methods, because they only act on the objects
 * Apply cached.
 */
using UnityEngine;

using Club;

public class ClubCreateBoxEffect : UIBase
{
	#region [SerializeField]

	// Emblem Color
	[SerializeField] private UISprite sprite_EmblemColor;	

	// Emblem Mark
	[SerializeField] private UITexture texture_EmblemMark;	

	#endregion

	/// <summary>
	/// Filled by Apply through child-name lookups on the frame. They are toggled by the Step
	/// methods.
	/// </summary>
	GameObject baseFrameBG;
	GameObject baseFrameTitle;
	GameObject baseFrameButton;

	GameObject resultTitle;
	GameObject resultText;
	GameObject resultCard;

	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public void Apply(Emblem emblem, ClubBoxBaseFrameUI uiBox, ClubCreateBoxResultUI uiResult)
	{
		if (sprite_EmblemColor != null)
		{
			UIUtil.SetColor(sprite_EmblemColor, Utility.GetEmblemBGColor(emblem.designColorID));
		}

		if (texture_EmblemMark != null)
		{
			UIUtil.SetTexture(texture_EmblemMark, Utility.GetEmblemIcon(emblem.iconID));
		}
		
		// 2단계

		// Set Active Object
		//Result BackGround
		baseFrameBG = GameObjectUtil.FindChildByName(uiBox.gameObject, "BGGroup");

		//Result Title
		baseFrameTitle = GameObjectUtil.FindChildByName(uiBox.gameObject, "TitleGroup");

		//Result Button
		baseFrameButton = GameObjectUtil.FindChildByName(uiBox.gameObject, "ButtonGroup");

		// 3단계

		//Result Text
		resultTitle = GameObjectUtil.FindChildByName(uiResult.gameObject, "Label_Title");
		resultText = GameObjectUtil.FindChildByName(uiResult.gameObject, "Label_Text");

		//Result Card
		resultCard = GameObjectUtil.FindChildByName(uiResult.gameObject, "Root_ClubCard");
	}

	/// <summary>
	/// Hides everything first, so the later steps can reveal the background alone and then the
	/// rest.
	/// </summary>
	public void Step1()
	{
		UIUtil.SetActive(baseFrameBG, false);
		UIUtil.SetActive(baseFrameTitle, false);
		UIUtil.SetActive(baseFrameButton, false);
		UIUtil.SetActive(resultTitle, false);
		UIUtil.SetActive(resultText, false);
		UIUtil.SetActive(resultCard, false);
	}

	public void Step2()
	{
		UIUtil.SetActive(baseFrameBG, true);
	}

	public void Step3()
	{
		// Result Box
		UIUtil.SetActive(baseFrameTitle, true);
		UIUtil.SetActive(baseFrameButton, true);
		UIUtil.SetActive(resultTitle, true);
		UIUtil.SetActive(resultText, true);
		UIUtil.SetActive(resultCard, true);
	}
}
