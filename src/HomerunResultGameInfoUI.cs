/*
 * Shows the finished game's point, home run, combo and distance results. It also flags each result
 * that beats the player's stored record. ApplyGameInfo reads the result from the HomerunManager
 * singleton and writes the four values. SetNewRecord then walks every HomerunRecordType below Max,
 * fetches the matching stored record and sets that stat's new-record sprite on or off.
 */
using UnityEngine;
using Manage;

public class HomerunResultGameInfoUI : UIBase
{
	#region Variables
	private HomerunManager	homerunMgr { get { return Singleton<HomerunManager>.Inst; } }

	[SerializeField]
	private UILabel	label_ScoreTitle;
	[SerializeField]
	private UILabel label_TitlePoint;
	[SerializeField]
	private UILabel label_TitleHomerun;
	[SerializeField]
	private UILabel label_TitleCombo;
	[SerializeField]
	private UILabel label_TitleDistance;

	[SerializeField]
	private UILabel label_ResultPoint;
	[SerializeField]
	private UILabel label_ResultHomerun;
	[SerializeField]
	private UILabel label_ResultCombo;
	[SerializeField]
	private UILabel label_ResultDistance;

	[SerializeField]
	private UISprite sprite_NewRecordPoint;
	[SerializeField]
	private UISprite sprite_NewRecordHomerun;
	[SerializeField]
	private UISprite sprite_NewRecordCombo;
	[SerializeField]
	private UISprite sprite_NewRecordDistance;

	#endregion



	#region Init / Clear
	public override void Init()
	{
		base.Init();
		SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void SetDefaultUI()
	{
		UIUtil.SetLabel(label_ScoreTitle, 914024);
		UIUtil.SetLabel(label_TitlePoint, 914027);
		UIUtil.SetLabel(label_TitleHomerun, 914028);
		UIUtil.SetLabel(label_TitleCombo, 914030);
		UIUtil.SetLabel(label_TitleDistance, 914029);
	}
	#endregion

	#region Apply UI

	public void ApplyGameInfo()
	{
		if (homerunMgr == null)
		{
			return;
		}
		Homerun.ResultInfo info = homerunMgr.GetResult();

		UIUtil.SetLabel(label_ResultPoint, Manage.Utility.GetMoneyText(info.point));
		UIUtil.SetLabel(label_ResultHomerun, info.hrCount);
		UIUtil.SetLabel(label_ResultCombo, info.combo);
		// Distance is cut to a whole number only for display, e.g. 123.9 shows as 123. The record
		// check below compares the untruncated value.
		UIUtil.SetLabel(label_ResultDistance, (int)info.distance);
		
		SetNewRecord(info);
	}

	private void SetNewRecord(Homerun.ResultInfo info)
	{
		// A record type with no case below is fetched but changes nothing.
		for (byte type = 0; type < (int)Homerun.HomerunRecordType.Max; type++)
		{
			Homerun.RankRecordInfo recordInfo = homerunMgr.GetMyRecordInfo(type);
			bool bCheck = false;
			//	각 점수 비교 - 업적 갱신 됬는지 여부
			switch ((Homerun.HomerunRecordType)type)
			{
				case Homerun.HomerunRecordType.PointRecord:
					// Only a strictly greater result counts as new. Point 500 against a record of
					// 500 leaves the sprite hidden. Each sprite is set on or off explicitly, so a
					// mark from an earlier refresh is cleared.
					if(info.point > recordInfo.value)
					{
						bCheck = true;
					}
					sprite_NewRecordPoint.gameObject.SetActive(bCheck);
					break;
				case Homerun.HomerunRecordType.HomerunRecord:
					if(info.hrCount > recordInfo.value) bCheck = true;
					sprite_NewRecordHomerun.gameObject.SetActive(bCheck);
					break;
				case Homerun.HomerunRecordType.ComboRecord:
					if(info.combo > recordInfo.value) bCheck = true;
					sprite_NewRecordCombo.gameObject.SetActive(bCheck);
					break;
				case Homerun.HomerunRecordType.DistanceRecord:
					if(info.distance > recordInfo.value) bCheck = true;
					sprite_NewRecordDistance.gameObject.SetActive(bCheck);
					break;
			}
		}

	}
	#endregion
}
