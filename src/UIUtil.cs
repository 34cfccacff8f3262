using UnityEngine;

/// <summary>
/// Null-safe setters for the NGUI widgets of the screens: text (given, or a string id of the
/// string table), colour, sprite, texture, button and toggle state, and the prefab instances put
/// under a root. A missing widget is skipped, so screens whose prefab lacks a part still work.
/// </summary>
public static class UIUtil
{
    /// <summary>
    /// The text of a string id in the game's language; the id itself when the table has none.
    /// </summary>
    static string TextOf(int textID)
    {
        string text = AppString.GetString(textID, (int)GameSetting.Language);
        return string.IsNullOrEmpty(text) ? textID.ToString() : text;
    }

    //------------------------------------------------------------------ label
    public static void SetLabel(this UILabel label, string text, UIColor color = null)
    {
        if (null == label)
            return;

        label.text = text;
        if (null != color)
            label.color = color;
    }

    public static void SetLabel(UILabel label, int stringID, UIColor color = null)
    {
        SetLabel(label, TextOf(stringID), color);
    }

    public static void SetLabel(this UILabel label, uint stringID, UIColor color = null)
    {
        SetLabel(label, TextOf((int)stringID), color);
    }

    /// <summary>
    /// The label named childName under root.
    /// </summary>
    public static void SetLabel(Component root, string childName, string text, UIColor color = null)
    {
        if (null != root)
            SetLabel(GameObjectUtil.FindChildComponentByName<UILabel>(root.transform, childName), text, color);
    }

    public static void SetLabel(Component root, string childName, int textID, UIColor color = null)
    {
        SetLabel(root, childName, TextOf(textID), color);
    }

    public static void SetLabel(GameObject root, string childName, string text, UIColor color = null)
    {
        if (null != root)
            SetLabel(root.transform, childName, text, color);
    }

    public static void SetLabel(GameObject root, string childName, int textID, UIColor color = null)
    {
        if (null != root)
            SetLabel(root.transform, childName, textID, color);
    }

    public static void SetLabel(GameObject root, string childName, uint textID, UIColor color = null)
    {
        SetLabel(root, childName, (int)textID, color);
    }

    //------------------------------------------------------------------ active / enable
    public static void SetActive(this Component target, bool value = true)
    {
        if (null != target)
            target.gameObject.SetActive(value);
    }

    public static void SetActive(GameObject target, bool value = true)
    {
        if (null != target)
            target.SetActive(value);
    }

    /// <summary>
    /// A button is enabled as a button; any other behaviour is switched on or off.
    /// </summary>
    public static void SetEnable(Behaviour target, bool value)
    {
        if (null == target)
            return;

        UIButton button = target as UIButton;
        if (null != button)
            button.isEnabled = value;
        else
            target.enabled = value;
    }

    //------------------------------------------------------------------ colour
    public static void SetColor(this UIWidget widget, Color color)
    {
        if (null != widget)
            widget.color = color;
    }

    public static void SetColor(UIWidget widget, float r, float g, float b, float a = 1f)
    {
        SetColor(widget, new Color(r, g, b, a));
    }

    public static void SetColor(UIWidget widget, float alpha)
    {
        if (null != widget)
            widget.alpha = alpha;
    }

    //------------------------------------------------------------------ sprite / texture
    public static void SetSprite(UISprite sprite, string spriteName, bool pixelPerfect = false)
    {
        if (null == sprite)
            return;

        sprite.spriteName = spriteName;
        if (pixelPerfect)
            sprite.MakePixelPerfect();
    }

    /// <summary>
    /// Shows the texture; with hideIfNone the widget is hidden while there is no texture.
    /// </summary>
    public static UITexture SetTexture(UITexture widget, Texture texture, bool hideIfNone = true)
    {
        if (null == widget)
            return null;

        widget.mainTexture = texture;
        if (hideIfNone)
            widget.gameObject.SetActive(null != texture);
        return widget;
    }

    //------------------------------------------------------------------ button / toggle / bar
    public static void SetButtonEnable(UIButton button, bool enable)
    {
        if (null != button)
            button.isEnabled = enable;
    }

    public static void SetButtonEnable(GameObject go, bool enable)
    {
        if (null != go)
            SetButtonEnable(go.GetComponent<UIButton>(), enable);
    }

    public static void SetButton(UIButton button, bool enable)
    {
        SetButtonEnable(button, enable);
    }

    /// <summary>
    /// Enables the button and sets the text (and colour) of its label.
    /// </summary>
    public static void SetButton(UIButton button, bool enable, string text, UIColor color = null)
    {
        if (null == button)
            return;

        button.isEnabled = enable;
        SetLabel(button.GetComponentInChildren<UILabel>(), text, color);
    }

    public static void SetButton(UIButton button, bool enable, int textID, UIColor color = null)
    {
        SetButton(button, enable, TextOf(textID), color);
    }

    public static void SetToggle(UIToggle toggle, bool value = true)
    {
        if (null != toggle)
            toggle.value = value;
    }

    /// <summary>
    /// Lets the toggle be used or not, and sets the text of its label when one is given.
    /// </summary>
    public static void SetToggle(UIToggle toggle, bool enable, string text)
    {
        if (null == toggle)
            return;

        toggle.enabled = enable;
        if (null != text)
            SetLabel(toggle.GetComponentInChildren<UILabel>(), text);
    }

    /// <summary>
    /// value is the filled part, 0 to 1; clamp keeps it in that range.
    /// </summary>
    public static void SetProgressBar(UIProgressBar bar, float value, bool clamp = false)
    {
        if (null == bar)
            return;

        bar.value = clamp ? Mathf.Clamp01(value) : value;
    }

    /// <summary>
    /// Every widget under target is redrawn.
    /// </summary>
    public static void MarkAsChanged(Component target)
    {
        if (null == target)
            return;

        foreach (UIWidget widget in target.gameObject.GetComponentsInChildren<UIWidget>())
            widget.MarkAsChanged();
    }

    /// <summary>
    /// Whether the touch or pointer is over the UI.
    /// </summary>
    public static bool IsOverUI()
    {
        return UICamera.isOverUI;
    }

    //------------------------------------------------------------------ prefab instances
    /// <summary>
    /// The T under root: the one made there before (also while it or root is inactive), else a
    /// new instance of prefab put under root; forceInstantiate makes a new one all the same.
    /// </summary>
    public static T GetPrefab<T>(GameObject root, GameObject prefab, bool forceInstantiate = false) where T : Component
    {
        if (null == root)
            return null;

        if (!forceInstantiate)
        {
            T found = root.GetComponentInChildren<T>(true);
            if (null != found)
                return found;
        }

        if (null == prefab)
            return null;

        GameObject go = GameObject.Instantiate(prefab);
        GameObjectUtil.AttachObjectEx(root, go, true);
        go.SetActive(true);

        T ret = go.GetComponent<T>();
        if (null == ret)
            ret = go.AddComponent<T>();
        return ret;
    }

    public static T GetPrefab<T>(this GameObject root, Component prefab, bool forceInstantiate = false) where T : Component
    {
        return GetPrefab<T>(root, null == prefab ? null : prefab.gameObject, forceInstantiate);
    }

    public static T GetPrefab<T>(this GameObject root, UIResc resc, bool forceInstantiate = false) where T : Component
    {
        return GetPrefab<T>(root, resc.GetObject(), forceInstantiate);
    }
}
