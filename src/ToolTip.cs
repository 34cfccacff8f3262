/*
 * Attaches a ToolTipRC child to its object on Awake and fills it with the text for stringID, using
 * the chosen pivot and alignment. Later text or colour changes go to that child and are ignored if
 * it could not be loaded.
 */
using UnityEngine;

public class ToolTip : MonoBehaviour
{
    private ToolTipRC MarkRC;

    [SerializeField]
    int stringID = -1;

    [SerializeField]
    UIWidget.Pivot pivot = UIWidget.Pivot.BottomRight;

    [SerializeField]
    NGUIText.Alignment alignment = NGUIText.Alignment.Center;

    void Awake()
    {
        ApplyRC();
    }

    void ApplyRC()
    {
        MarkRC = Load();

        if (null == MarkRC)
        {
            return;
        }

        MarkRC.Apply(Manage.Utility.GetString(stringID), pivot, alignment);
    }

    public void SetString(string str)
    {
        if (null != MarkRC)
        {
            MarkRC.Apply(str, pivot, alignment);
        }
    }

	public void SetStringColor(Color color)
	{
		if (null != MarkRC)
		{
			MarkRC.SetLabelColor(color);
		}
	}

    ToolTipRC Load()
    {
        Transform findTF = transform.Find("ToolTipRC(Clone)");

        ToolTipRC toolTip = null;
        if (null != findTF)
        {
            toolTip = findTF.GetComponent<ToolTipRC>();
        }

        if (null == toolTip)
        {
            toolTip = ToolTipRC.Load();

            if (null == toolTip)
            {
                return null;
            }

            GameObjectUtil.AttachObject(gameObject, toolTip.gameObject);
            // The fixed name lets a later Load find this child with Find and reuse it instead of
            // adding another.
            toolTip.gameObject.name = "ToolTipRC(Clone)";
        }

        return toolTip;
    }
}
