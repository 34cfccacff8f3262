/*
 * Shows the MVP popup for a season match. Open activates it, Apply places the player card and a
 * round or all-star caption, and Open then stores the caller's callback. OK closes the popup and
 * then runs the callback, while the close button only closes it.
 */
using UnityEngine;
using Manage;
using Card;
using Unit;

public class SeasonMatchResultMVPBoxUI : UIBase
{
	[SerializeField] private StringUIs		stringUIs;
	[SerializeField] private UILabel		label_Desc;		//	현재 몇회차 MVP
	[SerializeField] private GameObject			root_Card;
	[SerializeField] private FrontCardItem		frontCard;

	//-------------
	// event
	//-------------
	public dgOnUIEvent onClickNext { get; set; }

	//------------------------
	// method 
	//------------------------
	public override void Init()
	{
		base.Init();
		Initialize();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		Close();
		return true;		
	}
	
	//------------------
	// method
	//------------------
	public bool Initialize()
	{
		StringUIs.SetLabel(stringUIs, 0,	911513);
		StringUIs.SetLabel(stringUIs, 1,	911515);
		StringUIs.SetLabel(stringUIs, 2,	910901);

		return true;
	}

	public void Apply(PlayerBase pBase, int round, bool isAllStar)
	{
		// A null player leaves the card and the caption as they were.
		if (null != pBase)
		{
			// The card is made in root_Card at the first Apply and reused after.
			frontCard = UIUtil.GetPrefab<FrontCardItem>(root_Card, Resources.Load<GameObject>("PlayerCard/FrontCard"), false);
			frontCard.Apply(pBase);

			if (true == isAllStar)
			{
				UIUtil.SetLabel(label_Desc, 911818);	//	올스타 MVP
			}
			else
			{
				// For a non-all-star MVP the round number is formatted into the caption.
				UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(911514, new object[]{ round }));
			}
		}
	}
	
	//-------------
	// static
	//-------------
	public static SeasonMatchResultMVPBoxUI Open(PlayerBase pBase, int round, bool isAllStar, dgOnUIEvent onClick)
	{
		SeasonMatchResultMVPBoxUI ui = MainUI.ActiveUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI, new UIResc("Season/SeasonMatchResultMVPBoxUI"));
		if (null != ui)
		{
			ui.Apply(pBase, round, isAllStar);
			// The callback is stored after Apply, and only when ActiveUI returned an instance.
			ui.onClickNext = onClick;
		}
		return ui;
	}

	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI);
	}

	//---------------
	// event func
	//---------------
	public void OnClickOk()
	{
		Close();
		// The callback runs after the box is inactivated; OnClickClose never calls it.
		if (null != onClickNext)
		{
			onClickNext();
		}
	}
	public void OnClickClose()
	{
		Close();
	}
}
