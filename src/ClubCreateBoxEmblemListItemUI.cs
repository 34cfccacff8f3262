/*
 * One selectable cell shared by the emblem icon, color and back-skin lists. Each Apply overload
 * stores the data's uID and fills the widget that suits its data type: a texture for icons and
 * skins, a sprite name for back designs, or a tint for colors. Each overload returns false only on
 * null data. The owning list assigns onClickAction, and OnClickAction reports the cell's uID to
 * it. SetValue and SetTextureColor show the selection state.
 */
using UnityEngine;
using System;

public class ClubCreateBoxEmblemListItemUI : UIBase
{
	#region [SerializeField]

	[SerializeField] private UIToggle toggle_Object;

	[SerializeField] private UITexture texture_Item;

	[SerializeField] private UISprite sprite_Item;

	// Unselect Sprite는 Widget의 Color 값을 통해 표현
	[SerializeField] private UISprite sprite_Select;

	#endregion

	#region [UI]

	/// <summary>
	/// On Click Action
	/// </summary>
	public Action<int> onClickAction;

	#endregion

	#region [Property]

	/// <summary>
	/// ID
	/// </summary>
	public int uID { get; private set; }

	#endregion

	#region [Method]

	/// <summary>
	/// Apply
	/// </summary>
	public bool Apply(EmblemDesignData data)
	{
		if (data == null) { return false; }

		// uID is stored before the widget checks, so a click still reports the id even if the
		// widget is missing.
		uID = data.uID;

		if (texture_Item != null)
		{
			UIUtil.SetTexture(texture_Item, Club.Utility.GetEmblemIcon(data.rescName));
		}

		return true;
	}

	/// <summary>
	/// Apply
	/// </summary>
	public bool Apply(EmblemBackDesignData data)
	{
		if (data == null) { return false; }

		uID = data.uID;

		if (sprite_Item != null)
		{
			UIUtil.SetSprite(sprite_Item, data.rescName);
		}

		return true;
	}

	/// <summary>
	/// Apply
	/// </summary>
	public bool Apply(EmblemBackColorData data)
	{
		if (data == null) { return false; }

		uID = data.uID;

		if (sprite_Item != null)
		{
			UIUtil.SetColor(sprite_Item, data.color);
		}

		if (sprite_Select != null)
		{
			// The select sprite is tinted with the same color as the swatch, so the highlight
			// matches it.
			UIUtil.SetColor(sprite_Select, data.color);
		}

		return true;
	}

	/// <summary>
	/// Apply
	/// </summary>
	public bool Apply(EmblemBackSkinData data)
	{
		if (data == null) { return false; }

		uID = data.uID;

		if (texture_Item != null)
		{
			UIUtil.SetTexture(texture_Item, Club.Utility.GetEmblemBGSKin(data.rescName));
		}

		return true;
	}

	/// <summary>
	/// Set Value
	/// </summary>
	public void SetValue(bool bValue)
	{
		if (sprite_Select != null)
		{
			// Selection is shown by turning the select sprite on or off.
			UIUtil.SetActive(sprite_Select, bValue);
		}
	}

	public void SetTextureColor(bool isActive)
	{
		if (texture_Item != null)
		{
			// Selected cells get CustomColor.Color_07. Other cells get a dark gray with equal
			// channels.
			UIUtil.SetColor(texture_Item, (isActive == true) ? CustomColor.Color_07 : new UIColor(0.27450982f, 0.27450982f, 0.27450982f));
		}
	}

	/// <summary>
	/// On Click Action
	/// </summary>
	public void OnClickAction()
	{
		// A cell with no handler assigned ignores clicks.
		if (onClickAction != null)
		{
			onClickAction(uID);
		}
	}

	/// <summary>
	/// On Click Sound
	/// </summary>
	public void OnClickSound()
	{
		// The sound is kept apart from OnClickAction, so it plays even when no handler is set.
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	#endregion
}
