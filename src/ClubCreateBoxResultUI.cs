/*
 * The final state, shown once a club has been created. It shows a title with no buttons, a club
 * card, a count text, and the staged emblem effect. OnEnter sets up the frame, fills setInfo's
 * club defaults and the card, hands the emblem and both panels to the effect, and then sets the
 * text. OnExit and Adjust leave setInfo alone.
 */
using UnityEngine;

using Club;

public class ClubCreateBoxResultUI : UIBase, ClubCreateBoxUI.IState
{
	#region [SerializeField]

	[SerializeField] private Unit.StringUIs unit_Strings;			// String UI

	[SerializeField] private GameObject root_ClubCard;				// Club Card Root

	[SerializeField] private UILabel label_text;					// Club Count Text
	
	[SerializeField] private ClubCreateBoxEffect effect_Result;		// Result Effect

	#endregion

	#region [Unit]

	private ClubCardUI uiClubCard;			// Club Card UI

	#endregion
	
	#region [UI Methods]

	public override void Init()
	{
		base.Init();

		ApplyString();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		ApplyBox(ref boxUI);
		ApplyClub(setInfo);
		ApplyEffect(ref boxUI, ref setInfo);
		ApplyText();
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

	#endregion

	#region [Apply]
	
	private void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null) { return; }

		boxUI.SetTitle(970041);			// Club Create Success
		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.NotButton);
	}

	private void ApplyEffect(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		if(effect_Result != null)
		{
			effect_Result.Apply(setInfo.clubBase.emblem, boxUI, this);
		}
	}

	private void ApplyString()
	{
		if (unit_Strings == null) { return; }

		Unit.StringUIs.SetLabel(unit_Strings, 0, 970042);		// 클럽이 창단되었습니다!
	}

	private void ApplyClub(ClubCreateBoxUI.SetInfo setInfo)
	{
		// Defaults are applied before the card-root check, so they are filled in even without a
		// card root.
		setInfo.clubBase.SetDefault();

		if (root_ClubCard == null) { return; }

		// The card is created once and then refreshed with Apply on later entries.
		if (uiClubCard == null)
		{
			uiClubCard = ClubCardUI.Add(root_ClubCard, setInfo.clubBase);
		}
		else
		{
			uiClubCard.Apply(setInfo.clubBase);
		}
	}

	private void ApplyText()
	{
		// The count comes from ClubManager's current clubKey rather than setInfo, minus 10000. For
		// example, a key of 10100 gives 100.
		if (label_text != null)
		{
			// 100클럽창단
			UIUtil.SetLabel(label_text, Manage.Utility.GetStringFormat(970043, Singleton<ClubManager>.Inst.clubBase.clubKey - 10000));
		}
	}

	#endregion
}
