/*
 * Turns a toggle button into a position filter key: Setting binds a KeyType and a callback, finds
 * the UIToggle on the same object and its two child labels, and writes the key's caption. A click
 * reports the key and the toggle's current value to the callback, while OnValuePad sets the value
 * from code. Each member that touches the toggle does nothing when no UIToggle was found, so
 * Setting must run first.
 */
using Manage;
using UnityEngine;


public class PlayerPositionPadKeyUI : MonoBehaviour
{
    public enum KeyType { All = 0, All_P, All_B, FB, SB, TB, SS, C, DH, LF, CF, RF, SP, RP, CP, Max, }
    public KeyType keyType { get; private set; }
    public UIToggle toggle { get; private set; }
    public UILabel label_Select { get; private set; }
    public UILabel label_toggle { get; private set; }

    public dgOnClickPadKey onClick { get; private set; }
    /// <summary>
    /// False when no toggle was found.
    /// </summary>
    public bool isSelected { get { return (null != toggle) ? toggle.value : false; } }

    public void Setting(KeyType key, dgOnClickPadKey click)
    {
        keyType = key;
        onClick = click;
        toggle = GetComponent<UIToggle>();

        // 토글을 현재 버튼에 토글과 라벨을 찾는다.
        label_toggle = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label");
        label_Select = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Select");

        SetPositionName();
    }

    /// <summary>
    /// 해당 키값에 해당하는 포지션의 이름을 넣는다.
    /// </summary>
    private void SetPositionName()
    {
        if (null == toggle)
            return;

        string str = null;
        switch (keyType)
        {
            // The three group keys take fixed string-table captions; each single position goes
            // through ConvertBy and uses its English name.
            case KeyType.All:
                str = Utility.GetString(900401);
                break;
            case KeyType.All_P:
                str = Utility.GetString(933135);
                break;
            case KeyType.All_B:
                str = Utility.GetString(933136);
                break;
            default:
                str = Utility.GetPositionNameENG(ConvertBy(keyType));
                break;
        }

        // An empty name leaves both labels as they were.
        if (!string.IsNullOrEmpty(str))
        {
            UIUtil.SetLabel(label_toggle, str);
            UIUtil.SetLabel(label_Select, str);
        }
    }

    public void OnClickPad()
    {
        if (null == toggle)
            return;

        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onClick)
        {
            // Passes on the toggle's value at the time the click is handled: true for a key that
            // is now selected, false for one that is not.
            if (toggle.value)
                onClick(keyType, true); //N -> Y
            else
                onClick(keyType, false); // Y -> N
        }
    }

    public void OnValuePad(bool value)
    {
        if (null == toggle)
            return;

        // Sets the value directly; this method does not call onClick itself.
        toggle.value = value;
    }

    public static PlayerPosition ConvertBy(KeyType keyType)
    {
        switch (keyType)
        {
            case KeyType.FB:
                return PlayerPosition.FB;
            case KeyType.SB:
                return PlayerPosition.SB;
            case KeyType.TB:
                return PlayerPosition.TB;
            case KeyType.SS:
                return PlayerPosition.SS;
            case KeyType.C:
                return PlayerPosition.C;
            case KeyType.DH:
                return PlayerPosition.DH;
            case KeyType.LF:
                return PlayerPosition.LF;
            case KeyType.CF:
                return PlayerPosition.CF;
            case KeyType.RF:
                return PlayerPosition.RF;
            case KeyType.SP:
                return PlayerPosition.SP;
            case KeyType.RP:
                return PlayerPosition.RP;
            case KeyType.CP:
                return PlayerPosition.CP;
        }

        // All, All_P, All_B and Max have no single position and map to None.
        return PlayerPosition.None;
    }
}
