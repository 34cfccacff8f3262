/*
 * Plays a versus rank grade change effect: Open activates the UI, and Apply fills the grade icons,
 * sets the description for the chosen Type and starts the matching animation clip. SetActiveEff
 * raises isActivateEff, and Update then hides the object once IsAnimEnd returns false, meaning the
 * animation is missing or no longer playing.
 */
using System;
using UnityEngine;
using Manage;

public class EffectVersusGrade : UIBase
{
	/// <summary>
	/// NewWeek must stay 0, because SetGradeUIs tests type != 0; the three real cases also index
	/// clips 0 to 2 in this order.
	/// </summary>
	public enum Type
	{
		None = -1,
		NewWeek,
		Up,
		Down
	}

	[SerializeField]
	private RankGradeIconUI uiPrevRankGrade;

	[SerializeField]
	private RankGradeIconUI uiCurrRankGrade;

	[SerializeField]
	private RankGradeIconUI uiNextRankGrade;

	[SerializeField]
	private UILabel label_Desc;

	[SerializeField]
	private Animation anim;

	/// <summary>
	/// Indexed 0, 1 and 2 for NewWeek, Up and Down, so it needs at least three entries; a null
	/// entry skips playback.
	/// </summary>
	[SerializeField]
	private AnimationClip[] clips;

	private bool isActivateEff;

	public override void Init()
	{
		base.Init();
		isActivateEff = false;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Update()
	{
		// Returns until the effect has started and IsAnimEnd reports false; then it clears the
		// flag so the object is hidden only once.
		if (!isActivateEff || IsAnimEnd())
		{
			return;
		}
		isActivateEff = false;
		base.gameObject.SetActive(false);
	}

	public void Apply(VersusInfo info, Type type)
	{
		SetGradeUIs(info, type);
		SetDesc(info, type);
		SetActiveEff(type);
	}

	private void SetGradeUIs(VersusInfo info, Type type)
	{
		// NewWeek reads the previous grade from resultInfo.rankPoint; every other type, None
		// included, uses oldRankPoint.
		int num = ((type != 0) ? info.oldRankPoint : info.resultInfo.rankPoint);
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(info.modeType, num);
		// If the previous grade is not found, no icon is updated, including the current and next
		// ones.
		if (data != null)
		{
			uiPrevRankGrade.Apply(data);
			data = VersusUserGroupPointTBL.GetData(info.modeType, info.nowRankPoint);
			if (data != null)
			{
				uiCurrRankGrade.Apply(data);
				uiNextRankGrade.Apply(data);
			}
		}
	}

	private void SetDesc(VersusInfo info, Type type)
	{
		// None matches no case and leaves the label unchanged.
		switch (type)
		{
		case Type.NewWeek:
		{
			VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(info.modeType, info.nowRankPoint);
			if (data != null)
			{
				UIUtil.SetLabel(label_Desc, Utility.GetStringFormat(913035u, Utility.GetString(data.classNameStringID)), null);
			}
			break;
		}
		case Type.Up:
			UIUtil.SetLabel(label_Desc, 913036u, null);
			break;
		case Type.Down:
			UIUtil.SetLabel(label_Desc, 913037u, null);
			break;
		}
	}

	private void SetActiveEff(Type type)
	{
		if (SetAnimation())
		{
			switch (type)
			{
			case Type.NewWeek:
				if (null != clips[0])
				{
					anim.Play(clips[0].name);
				}
				break;
			case Type.Up:
				if (null != clips[1])
				{
					anim.Play(clips[1].name);
				}
				break;
			case Type.Down:
				if (null != clips[2])
				{
					anim.Play(clips[2].name);
				}
				break;
			}
			// Set even for None or a null clip; then nothing plays, so Update hides the object on
			// its next frame.
			isActivateEff = true;
		}
	}

	private bool SetAnimation()
	{
		if (null == anim)
		{
			return false;
		}
		// Stopping and rewinding first makes each Apply start its clip from the beginning.
		anim.playAutomatically = false;
		anim.Stop();
		anim.Rewind();
		return true;
	}

	/// <summary>
	/// Returns true while anim is playing and false when it is null or stopped.
	/// </summary>
	public bool IsAnimEnd()
	{
		if (null != anim && anim.isPlaying)
		{
			return true;
		}
		return false;
	}

	public static EffectVersusGrade Open(VersusInfo info, Type type)
	{
		EffectVersusGrade effectVersusGrade = MainUI.ActiveUI<EffectVersusGrade>(UI.VersusGrade, new UIResc("EffectUI/EffectVersusGrade"), true);
		if (null != effectVersusGrade)
		{
			effectVersusGrade.Apply(info, type);
		}
		return effectVersusGrade;
	}

	public static void Close()
	{
		MainUI.RemoveUI(UI.VersusGrade);
	}
}
