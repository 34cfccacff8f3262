// Stand-in for the NGUI toolkit, written from what src/ calls: not the toolkit's code.
// The controls keep their state and answer the messages (OnClick, OnPress, OnSubmit...) that
// a GameObject's SendMessage delivers to them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A button: runs onClick when clicked, unless it is disabled.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] bool mIsEnabled = true;
    [SerializeField] string mNormalSprite;
    [SerializeField] string mHoverSprite;

    /// <summary>A disabled button ignores clicks; its collider is switched with it.</summary>
    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            mIsEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
        }
    }

    /// <summary>The sprite shown at rest; set on the button's own sprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sp = GetComponent<UISprite>();
            if (sp != null) sp.spriteName = value;
        }
    }

    public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; } }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>A check box or tab: holds its value; in a nonzero group only one is on.</summary>
public class UIToggle : MonoBehaviour
{
    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    public int group;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set { Set(value, true); }
    }

    /// <summary>
    /// Sets the value. In a group, turning one on turns the others off, and the one that is on
    /// can't be turned off unless optionCanBeNone. notify runs onChange when the value changes.
    /// </summary>
    public void Set(bool state, bool notify = true)
    {
        if (mIsActive == state) return;
        if (!state && group != 0 && !optionCanBeNone) return;

        mIsActive = state;
        if (state && group != 0)
        {
            foreach (UIToggle other in FindObjectsOfType<UIToggle>())
            {
                if (other != this && other.group == group && other.mIsActive)
                {
                    other.mIsActive = false;
                    if (notify) other.Notify();
                }
            }
        }
        if (notify) Notify();
    }

    void Notify()
    {
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }

    void OnClick()
    {
        if (enabled) Set(!mIsActive, true);
    }
}

/// <summary>Runs its lists when its object is pressed, released or clicked.</summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnPress(bool pressed)
    {
        if (enabled) EventDelegate.Execute(pressed ? onPress : onRelease);
    }

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>A text field: holds its value and shows it (or the default text) on its label.</summary>
public class UIInput : MonoBehaviour
{
    [SerializeField] UILabel mLabel;
    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText = "";
    [SerializeField] Color mActiveTextColor = Color.white;

    public UILabel label
    {
        get
        {
            if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
            return mLabel;
        }
    }

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; UpdateLabel(); }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set { mDefaultText = value ?? ""; UpdateLabel(); }
    }

    public Color activeTextColor
    {
        get { return mActiveTextColor; }
        set { mActiveTextColor = value; UpdateLabel(); }
    }

    void UpdateLabel()
    {
        UILabel lbl = label;
        if (lbl == null) return;
        if (string.IsNullOrEmpty(mValue)) lbl.text = mDefaultText;
        else
        {
            lbl.text = mValue;
            lbl.color = mActiveTextColor;
        }
    }
}

/// <summary>A drop-down list of strings: holds the chosen one and runs onChange when it changes.</summary>
public class UIPopupList : MonoBehaviour
{
    /// <summary>The list whose onChange is running.</summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelected;

    public string value
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            mSelected = value;
            UIPopupList prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    /// <summary>Removes every item.</summary>
    public void Clear() { items.Clear(); }
}

/// <summary>A bar filled from 0 to 1; runs onChange when its value changes, moves its thumb.</summary>
public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    public Transform thumb;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnDragFinished onDragFinished;

    [SerializeField] UIWidget mBG;
    [SerializeField] float mValue = 1f;

    /// <summary>The bar's background: the one set, else the widget on the bar's own object.</summary>
    public UIWidget backgroundWidget
    {
        get
        {
            if (mBG == null) mBG = GetComponent<UIWidget>();
            return mBG;
        }
    }

    /// <summary>The fill, 0..1; with numberOfSteps above 1 it snaps to the nearest step.</summary>
    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.RoundToInt(mValue * (numberOfSteps - 1)) / (float)(numberOfSteps - 1);
            return mValue;
        }
        set { Set(value); }
    }

    /// <summary>Sets the fill; onChange is called only when notify is set and the value changed.</summary>
    public void Set(float input, bool notify = true)
    {
        float before = value;
        mValue = Mathf.Clamp01(input);
        if (before == value) return;
        UpdateThumb();
        if (notify) EventDelegate.Execute(onChange);
    }

    /// <summary>Brings the thumb to the current value.</summary>
    public void Start() { UpdateThumb(); }

    // The thumb sits on the background's width: at its left edge for 0, its right edge for 1.
    void UpdateThumb()
    {
        UIWidget bg = backgroundWidget;
        if (thumb == null || bg == null) return;
        // Relative to the thumb's parent: the background's position when it is a sibling, none
        // when it is the parent.
        Vector3 at = bg.transform == thumb.parent ? Vector3.zero : bg.transform.localPosition;
        float left = at.x - NGUIMath.GetPivotOffset(bg.pivot).x * bg.width;
        Vector3 pos = thumb.localPosition;
        thumb.localPosition = new Vector3(left + bg.width * value, pos.y, pos.z);
    }

    // The end of a drag on the bar.
    void OnDragEnd()
    {
        if (onDragFinished != null) onDragFinished();
    }
}

/// <summary>A progress bar the player drags.</summary>
public class UISlider : UIProgressBar
{
}

/// <summary>The UI's input source: what the pointer is over and the touches in progress.</summary>
public class UICamera : MonoBehaviour
{
    static GameObject mHovered;

    /// <summary>Ids of the touches in progress.</summary>
    public static List<int> activeTouches = new List<int>();

    /// <summary>The UI object under the pointer, if any.</summary>
    public static GameObject hoveredObject { get { return mHovered; } }

    public static bool isOverUI { get { return mHovered != null; } }

    /// <summary>Forgets the touch with this id.</summary>
    public static void RemoveTouch(int id) { activeTouches.Remove(id); }
}

/// <summary>The language the UI is shown in, and the languages the localization file offers.</summary>
public static class Localization
{
    static string mLanguage;
    static string[] mLanguages;
    static bool mLoaded;

    /// <summary>Languages named in the header row of Resources/Localization (KEY,lang1,lang2...).</summary>
    public static string[] knownLanguages
    {
        get
        {
            if (!mLoaded)
            {
                mLoaded = true;
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                if (asset != null && !string.IsNullOrEmpty(asset.text))
                {
                    string header = asset.text.Split('\n')[0].Trim();
                    string[] cols = header.Split(',');
                    if (cols.Length > 1)
                    {
                        mLanguages = new string[cols.Length - 1];
                        for (int i = 1; i < cols.Length; ++i) mLanguages[i - 1] = cols[i].Trim();
                    }
                }
            }
            return mLanguages;
        }
    }

    /// <summary>The current language: the one set, else the first known one, kept in PlayerPrefs.</summary>
    public static string language
    {
        get
        {
            if (string.IsNullOrEmpty(mLanguage))
            {
                string[] known = knownLanguages;
                if (PlayerPrefs.HasKey("Language")) mLanguage = PlayerPrefs.GetString("Language");
                else mLanguage = known != null && known.Length > 0 ? known[0] : "English";
            }
            return mLanguage;
        }
        set
        {
            if (mLanguage == value) return;
            mLanguage = value;
            PlayerPrefs.SetString("Language", value);
        }
    }
}
