/*
 * Shows one emoticon icon. Apply hides the item for null data, or else records the ID and sets its
 * texture. A click passes that stored ID to whatever onClickItem holds.
 */
using System;
using Manage;
using UnityEngine;

public class GameEmoticonItem : UIBase {
	[SerializeField] private UITexture texture_Icon;

	private int emoticonID { get; set; }

#region UIBase
	public void Apply(EmoticonData data) {
		if (data == null) {
			SetActive(false);
			return;
		}
		
		SetActive(true);
		emoticonID = data.ID;
		UIUtil.SetTexture(texture_Icon, GameUISetting.GetEmoticonTexture(data.spriteName));
	}
	#endregion

	#region Public
	public Action<int> onClickItem;
	#endregion

	#region Private
	public void OnClickEvent() {
		if (onClickItem != null) {
			onClickItem(emoticonID);
		}
	}

	public void OnClickSound() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
	#endregion
}
