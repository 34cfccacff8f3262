using UnityEngine;

/// <summary>
/// A toggle with a text label and a value of the caller's own (param); startsActive is the value
/// it takes when it starts.
/// </summary>
public class UIToggleEx : UIToggle
{
    [SerializeField]
    UILabel label_Text;

    public bool startsActive;

    public object param { get; set; }

    public UILabel textLabel
    {
        get
        {
            if (null == label_Text)
                label_Text = GetComponentInChildren<UILabel>();
            return label_Text;
        }
    }

    public string text
    {
        get { return null != textLabel ? textLabel.text : null; }
        set { UIUtil.SetLabel(textLabel, value); }
    }

    void Start()
    {
        if (startsActive)
            Set(true, false);
    }
}
