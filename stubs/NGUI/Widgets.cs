// Stand-in for the NGUI toolkit, written from what src/ calls: not the toolkit's code.
// Widgets keep their size, colour, depth and content; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A rectangle of the UI with a size, a pivot, a colour and a depth.</summary>
public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] int mDepth;
    [SerializeField] Color mColor = Color.white;
    [SerializeField] Pivot mPivot = Pivot.Center;

    // Anchor: the rectangle of the target, as relative (0..1) and absolute offsets of each edge.
    Transform mAnchor;
    float[] mRel;
    int[] mAbs;
    bool mChanged = true;

    public int width { get { return mWidth; } set { if (mWidth != value) { mWidth = value; MarkAsChanged(); } } }
    public int height { get { return mHeight; } set { if (mHeight != value) { mHeight = value; MarkAsChanged(); } } }
    public int depth { get { return mDepth; } set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } } }
    public Pivot pivot { get { return mPivot; } set { if (mPivot != value) { mPivot = value; MarkAsChanged(); } } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public Color color { get { return mColor; } set { mColor = value; MarkAsChanged(); } }
    public float alpha
    {
        get { return mColor.a; }
        set { if (mColor.a != value) { mColor.a = value; MarkAsChanged(); } }
    }

    /// <summary>Marks the widget to be laid out again (its anchors are brought up to date).</summary>
    public void MarkAsChanged() { mChanged = true; }

    /// <summary>The widget's parent changed: its anchors are worked out again.</summary>
    public void ParentHasChanged()
    {
        MarkAsChanged();
        UpdateAnchors();
    }

    /// <summary>Rounds the position to whole pixels and the size to even numbers.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
        width = (mWidth + 1) & ~1;
        height = (mHeight + 1) & ~1;
    }

    /// <summary>Anchors all four edges to the target without offsets; null removes the anchor.</summary>
    public void SetAnchor(Transform t)
    {
        if (t == null) { mAnchor = null; return; }
        SetAnchor(t.gameObject, 0f, 0, 0f, 0, 1f, 0, 1f, 0);
    }

    /// <summary>Anchors each edge to the target: relative position on the target plus pixels.</summary>
    public void SetAnchor(GameObject go, float left, int leftAbs, float bottom, int bottomAbs,
        float right, int rightAbs, float top, int topAbs)
    {
        mAnchor = go != null ? go.transform : null;
        mRel = new float[] { left, bottom, right, top };
        mAbs = new int[] { leftAbs, bottomAbs, rightAbs, topAbs };
        ResetAndUpdateAnchors();
    }

    public void ResetAndUpdateAnchors()
    {
        mChanged = true;
        UpdateAnchors();
    }

    /// <summary>Places and sizes the widget from its anchor target's rectangle.</summary>
    public void UpdateAnchors()
    {
        if (mAnchor == null || mRel == null)
        {
            mChanged = false;
            return;
        }
        Rect r = NGUIMath.GetRect(mAnchor);
        Vector3 offset = mAnchor.position - (transform.parent != null ? transform.parent.position : Vector3.zero);
        float left = r.xMin + r.width * mRel[0] + mAbs[0];
        float bottom = r.yMin + r.height * mRel[1] + mAbs[1];
        float right = r.xMin + r.width * mRel[2] + mAbs[2];
        float top = r.yMin + r.height * mRel[3] + mAbs[3];
        mWidth = Mathf.RoundToInt(right - left);
        mHeight = Mathf.RoundToInt(top - bottom);
        Vector2 po = NGUIMath.GetPivotOffset(mPivot);
        float z = transform.localPosition.z;
        transform.localPosition = new Vector3(offset.x + left + po.x * (right - left),
            offset.y + bottom + po.y * (top - bottom), z);
        mChanged = false;
    }

    /// <summary>The widget's rectangle around its own position.</summary>
    internal Rect localRect
    {
        get
        {
            Vector2 po = NGUIMath.GetPivotOffset(mPivot);
            return new Rect(-po.x * mWidth, -po.y * mHeight, mWidth, mHeight);
        }
    }

    internal bool hasChanged { get { return mChanged; } }
}

/// <summary>A widget that shows part of an image: keeps flip and fill.</summary>
public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    [SerializeField] Flip mFlip = Flip.Nothing;
    [SerializeField] float mFillAmount = 1f;

    public Flip flip { get { return mFlip; } set { if (mFlip != value) { mFlip = value; MarkAsChanged(); } } }
    public float fillAmount
    {
        get { return mFillAmount; }
        set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; MarkAsChanged(); } }
    }
}

/// <summary>A sprite of an atlas, named by spriteName.</summary>
public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { if (mAtlas != value) { mAtlas = value; MarkAsChanged(); } } }
    public string spriteName { get { return mSpriteName; } set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } } }
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } } }
}

/// <summary>A text widget: keeps the text and how it is to look.</summary>
public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] bool mApplyGradient;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

    public string text
    {
        get { return mText; }
        set { string v = value ?? ""; if (mText != v) { mText = v; MarkAsChanged(); } }
    }
    public int fontSize { get { return mFontSize; } set { if (mFontSize != value) { mFontSize = value; MarkAsChanged(); } } }
    public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; MarkAsChanged(); } }
    public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; MarkAsChanged(); } }
    public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; MarkAsChanged(); } }
    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; MarkAsChanged(); } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; MarkAsChanged(); } }
    public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; MarkAsChanged(); } }
}

/// <summary>Text layout settings.</summary>
public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

/// <summary>The image that sprites are cut from.</summary>
public class UIAtlas : MonoBehaviour
{
    [SerializeField] Texture mTexture;

    public Texture texture { get { return mTexture; } }
}

/// <summary>Draw-call settings; only the panel clipping modes are used.</summary>
public class UIDrawCall
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

/// <summary>A panel groups the widgets under it: depth, alpha and the clipped view.</summary>
public class UIPanel : MonoBehaviour
{
    [SerializeField] int mDepth;
    [SerializeField] float mAlpha = 1f;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    // Clip region: centre and size.
    [SerializeField] Vector2 mClipCenter = Vector2.zero;
    [SerializeField] Vector2 mClipSize = new Vector2(300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;
    UIPanel mParent;
    bool mParentFound;

    public int depth { get { return mDepth; } set { mDepth = value; } }
    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public UIDrawCall.Clipping clipping { get { return mClipping; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }

    /// <summary>The nearest panel above this one.</summary>
    public UIPanel parentPanel
    {
        get
        {
            if (!mParentFound)
            {
                Transform p = transform.parent;
                mParent = p != null ? NGUITools.FindInParents<UIPanel>(p.gameObject) : null;
                mParentFound = true;
            }
            return mParent;
        }
    }

    /// <summary>Size of the visible area.</summary>
    public Vector2 GetViewSize() { return mClipSize; }

    /// <summary>Corners of the visible area in world space: bottom-left, top-left, top-right, bottom-right.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector3 c = transform.position + new Vector3(mClipCenter.x + mClipOffset.x, mClipCenter.y + mClipOffset.y, 0f);
            float hw = mClipSize.x * 0.5f, hh = mClipSize.y * 0.5f;
            return new Vector3[]
            {
                c + new Vector3(-hw, -hh, 0f), c + new Vector3(-hw, hh, 0f),
                c + new Vector3(hw, hh, 0f), c + new Vector3(hw, -hh, 0f),
            };
        }
    }

    /// <summary>Visible area in the panel's own space.</summary>
    internal Rect localRect
    {
        get
        {
            return new Rect(mClipCenter.x + mClipOffset.x - mClipSize.x * 0.5f,
                mClipCenter.y + mClipOffset.y - mClipSize.y * 0.5f, mClipSize.x, mClipSize.y);
        }
    }

    /// <summary>Brings the widgets under the panel up to date.</summary>
    public void Refresh()
    {
        foreach (UIWidget w in gameObject.GetComponentsInChildren<UIWidget>())
            if (w.hasChanged) w.UpdateAnchors();
    }

    /// <summary>The panel's parent changed: the parent panel is looked up again.</summary>
    public void ParentHasChanged() { mParentFound = false; }
}

/// <summary>Layout arithmetic.</summary>
public static class NGUIMath
{
    /// <summary>Where the pivot sits in a rectangle, from (0,0) bottom-left to (1,1) top-right.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    /// <summary>The rectangle of a widget or panel around its own position.</summary>
    internal static Rect GetRect(Transform t)
    {
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null) return w.localRect;
        UIPanel p = t.GetComponent<UIPanel>();
        if (p != null) return p.localRect;
        return new Rect(0f, 0f, 0f, 0f);
    }

    /// <summary>
    /// The rectangle the active widgets under content cover, relative to the position of
    /// relativeTo; empty (zero size at zero) when there are none.
    /// </summary>
    internal static Rect CalculateRelativeRect(Transform relativeTo, Transform content)
    {
        bool any = false;
        float xMin = 0f, yMin = 0f, xMax = 0f, yMax = 0f;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            Vector3 d = w.transform.position - relativeTo.position;
            Rect r = w.localRect;
            float x0 = d.x + r.xMin, y0 = d.y + r.yMin, x1 = d.x + r.xMax, y1 = d.y + r.yMax;
            if (!any) { xMin = x0; yMin = y0; xMax = x1; yMax = y1; any = true; continue; }
            xMin = Mathf.Min(xMin, x0); yMin = Mathf.Min(yMin, y0);
            xMax = Mathf.Max(xMax, x1); yMax = Mathf.Max(yMax, y1);
        }
        return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }
}
