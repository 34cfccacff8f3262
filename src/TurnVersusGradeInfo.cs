/*
 * Shows a league grade panel for a point total. It displays the current and next grade names and
 * emblems, the points, the current band's bounds with a progress slider, and one row per
 * activity-point rule with this week's record. Awake fills the fixed captions, and Apply does all
 * the data work and then activates the object, so Apply can be called while the object is hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class TurnVersusGradeInfo : MonoBehaviour 
{
	[SerializeField] UILabel[] label;
	[SerializeField] UILabel[] label_grade;
	[SerializeField] UISprite[] sprite_grade;
	[SerializeField] UISprite[] sprite_grade2;
	[SerializeField] UILabel label_point;
	[SerializeField] UILabel label_min;
	[SerializeField] UILabel label_max;
	[SerializeField] UILabel[] label_articleTitle;
	[SerializeField] UILabel[] label_articleValue;
	[SerializeField] UISlider slider_point;

	/// <summary>
	/// The label array needs at least three entries.
	/// </summary>
	void Awake()
	{
		UIUtil.SetLabel(label[0], 915019);	// 리그등급
		UIUtil.SetLabel(label[1], 915009);	// 보유금액
		UIUtil.SetLabel(label[2], 915020);	// 나의점수
	}

	public void Apply(int point)
	{
		// The next grade is found by asking for the point just above the current band's upper
		// bound; a band of 100 to 199 looks up 200.
		TurnVersusActivePointGrade data = TurnVersusActivePointGradeTBL.GetDataByPoint(point);
		TurnVersusActivePointGrade dataNext = TurnVersusActivePointGradeTBL.GetDataByPoint(data.GradeMax + 1);

		UIUtil.SetLabel(label_grade[0], data.GradeName);
		UIUtil.SetLabel(label_grade[1], dataNext.GradeName);
	
		// When the main emblem cannot be set the sprite is hidden, and the sub icon below is
		// assigned either way.
		if (Manage.Utility.SetGradeEmblemAtlas(sprite_grade[0], data.MainGradeIcon, UnitEnum.IconSize.IconSize_64) == false)
		{
			UIUtil.SetActive(sprite_grade[0], false);
		}

		sprite_grade2[0].spriteName = data.SubGradeIcon;

		if(Manage.Utility.SetGradeEmblemAtlas(sprite_grade[1], dataNext.MainGradeIcon, UnitEnum.IconSize.IconSize_64) == false)
		{
			UIUtil.SetActive(sprite_grade[1], false);
		}

		sprite_grade2[1].spriteName = dataNext.SubGradeIcon;

		UIUtil.SetLabel(label_point, Manage.Utility.GetStringFormat(912019, point));	// ~점

		UIUtil.SetLabel(label_min, data.GradeMin);
		UIUtil.SetLabel(label_max, data.GradeMax);

		// The numerator is cast to float, so this is float division: 150 points in a band of 100
		// to 200 gives 50 / 100 = 0.5.
		slider_point.value = (float)(point - data.GradeMin) / (data.GradeMax - data.GradeMin);

		gameObject.SetActive(true);

		// 랭킹 점수 디테일 보여주기.
		List<TurnVersusActivePoint> list = TurnVersusActivePointTBL.GetDataList();

		// The row count follows label_articleTitle, so label_articleValue must be at least as
		// long. Row i pairs table entry i with weeklyRecord[i], and rows past the table's length
		// show dashes.
		for( int i = 0; i < label_articleTitle.Length; i ++ )
		{
			if( i < list.Count )
			{
				UIUtil.SetLabel(label_articleValue[i], Manage.Utility.GetStringFormat(954009, Singleton<TurnVersusManager>.Inst.weeklyInfo.weeklyRecord[i].ToString()));
				// The title is the type name followed by the points in parentheses; an ActivePoint
				// of 30 gives "(30p)".
				UIUtil.SetLabel(label_articleTitle[i], TurnVersusActivePointTBL.GetTypeString( list[i].type ) + "(" + list[i].ActivePoint.ToString() + "p)" );
			}
			else
			{
				UIUtil.SetLabel(label_articleValue[i], "-");
				UIUtil.SetLabel(label_articleTitle[i], "-");
			}
		}
	}
}
