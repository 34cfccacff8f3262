/*
 * Tooltip bubble created from a prefab, whose background sprites are sized around the label and
 * placed by a pivot. Its guide group is hidden on Awake, on disable and on release, and shown on
 * press.
 */
using UnityEngine;


public class ToolTipRC : MonoBehaviour
{
	[SerializeField]
	GameObject group_Guide;

	[SerializeField]
	UILabel label_ToolTip;

	[SerializeField]
	UISprite sprite_ToolTipBG;

	[SerializeField]
	UISprite sprite_ToolTipBG2;

	/// <summary>
	/// Prefab cached across all instances; it is loaded from Resources on the first Load only, and
	/// a failed load is tried again on the next call.
	/// </summary>
	public static GameObject goPrefab;

	[SerializeField]
	Vector2 spacing = new Vector2(20,20);

	void Awake()
	{
		group_Guide.SetActive(false);
	}

	void Start()
	{
		// The parent panel is refreshed before its depth is read, so the bubble sits 5 above it
		// and the guide group one more.
		GetComponent<UIPanel>().ParentHasChanged();

		GetComponent<UIPanel>().depth = GetComponent<UIPanel>().parentPanel.depth + 5;
		group_Guide.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;
	}

	public void OnDisable()
	{
		group_Guide.SetActive(false);
	}

	public void OnPress()
	{
		group_Guide.SetActive(true);
	}

	public void OnRelease()
	{
		group_Guide.SetActive(false);
	}
	
	public void Apply(string szdesc, UIWidget.Pivot pivot, NGUIText.Alignment alignment)
    {
        if (null != label_ToolTip)
        {
            label_ToolTip.alignment = alignment;
        }

		UIUtil.SetLabel(label_ToolTip, szdesc);

		CaculateRect(pivot);
	}

	public void SetLabelColor(Color color)
	{
		if (label_ToolTip != null)
		{
			UIUtil.SetColor(label_ToolTip, color);
		}
	}


	public static ToolTipRC Load()
	{
		if (null == goPrefab)
		{
			goPrefab = Resources.Load("Common/ToolTipUI") as GameObject;

			if(null == goPrefab)
			{
				return null;
			}
		}

		GameObject go = GameObject.Instantiate(goPrefab);

		if(null == go)
		{
			return null;
		}

		ToolTipRC markRC = go.GetComponent<ToolTipRC>();

        UIUtil.SetActive(markRC, true);

		return markRC;
	}

	public void CaculateRect(UIWidget.Pivot pivot)
	{
		// Example: a 100 by 30 label gives a background of 120 by 50 and an outer sprite of 124 by
		// 54; with BottomLeft the label is placed at 60, 25.
		sprite_ToolTipBG.width = label_ToolTip.width + (int)spacing.x;
		sprite_ToolTipBG.height = label_ToolTip.height + (int)spacing.y;
		sprite_ToolTipBG.pivot = pivot;

		sprite_ToolTipBG.transform.localPosition = new Vector3(0, 0, 0);

		sprite_ToolTipBG2.width = label_ToolTip.width + (int)spacing.x + 4;
		sprite_ToolTipBG2.height = label_ToolTip.height + (int)spacing.y + 4;

		// Offsets use integer halves of the background size; Center and any pivot not listed leave
		// the label where it was.
		switch (pivot)
		{
			case UIWidget.Pivot.BottomLeft:
				{
					label_ToolTip.transform.localPosition = new Vector3(sprite_ToolTipBG.width / 2, sprite_ToolTipBG.height / 2, 0);
					sprite_ToolTipBG2.transform.localPosition = new Vector3(sprite_ToolTipBG.width / 2, sprite_ToolTipBG.height / 2, 0);
				}
				break;
			case UIWidget.Pivot.BottomRight:
				label_ToolTip.transform.localPosition = new Vector3(-sprite_ToolTipBG.width / 2, sprite_ToolTipBG.height / 2, 0);
				break;
			case UIWidget.Pivot.TopLeft:
				label_ToolTip.transform.localPosition = new Vector3(sprite_ToolTipBG.width / 2, -sprite_ToolTipBG.height / 2, 0);
				break;
			case UIWidget.Pivot.TopRight:
				label_ToolTip.transform.localPosition = new Vector3(-sprite_ToolTipBG.width / 2, -sprite_ToolTipBG.height / 2, 0);
				break;
			case UIWidget.Pivot.Left:
				label_ToolTip.transform.localPosition = new Vector3(sprite_ToolTipBG.width / 2, 0, 0);
				break;
			case UIWidget.Pivot.Right:
				label_ToolTip.transform.localPosition = new Vector3(-sprite_ToolTipBG.width / 2, 0, 0);
				break;
			case UIWidget.Pivot.Top:
				label_ToolTip.transform.localPosition = new Vector3(0, -sprite_ToolTipBG.height / 2, 0);
				break;
			case UIWidget.Pivot.Bottom:
				label_ToolTip.transform.localPosition = new Vector3(0, sprite_ToolTipBG.height / 2, 0);
				break;

		}

		// The outer sprite always ends on the label's position, so it stays centred on the text
		// whatever pivot ran.
		sprite_ToolTipBG2.transform.localPosition = label_ToolTip.transform.localPosition;
	}

}
