/*
 * Shows the text of the first club notice, and falls back to a fixed string id when there is no
 * community data, no notice, or an empty text.
 */
using UnityEngine;

public class ClubMainNoticeUI : UIBase
{
	[UnityEngine.SerializeField] private UILabel label_Notice;
	
	// Interface
	//------------------------------------------
	public void Apply()
	{
		if(label_Notice == null)
			return;

		if(Singleton<ClubManager>.Inst.community == null ||
		   Singleton<ClubManager>.Inst.community.notice == null ||
		   Singleton<ClubManager>.Inst.community.notice.Count <= 0 ||
		   Singleton<ClubManager>.Inst.community.notice[0] == null)
		{
			UIUtil.SetLabel(label_Notice, 970129);
			return;
		}

		string strNotice = Singleton<ClubManager>.Inst.community.notice[0].desc;

		if(string.IsNullOrEmpty(strNotice))
		{
			UIUtil.SetLabel(label_Notice, 970129);
		}
		else
		{
			UIUtil.SetLabel(label_Notice, strNotice);
		}
	}

	public void OnOKSound()
	{
		// Only plays the UI confirm sound.
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
}
