/*
 * Displays one tutorial step. Apply activates the panel for the step's type, sets its text,
 * anchors or positions it, and lays out the pointer icons and highlight box. It then leaves the
 * item inactive until it is shown elsewhere. OnNext reports the step's Number to onNext or
 * onAction, depending on the step's action value.
 */
using UnityEngine;

public class TutorialItemUI : MonoBehaviour
{
    /// <summary>
    /// Step panels indexed by step type. Entry 6 is read unconditionally in Apply, so the array
    /// needs at least seven entries.
    /// </summary>
    [SerializeField]
    GameObject[] Type;

    [SerializeField]
    UILabel[] label_Desc;

    [SerializeField]
    UISprite sprite_box;

    [SerializeField]
    GameObject[] sprite_icon;

    public System.Action<int> onNext;
    public System.Action<int> onAction;

    /// <summary>
    /// Panel and label chosen for the current type; the tutorial actions read currentLabel to
    /// rewrite its text.
    /// </summary>
    public GameObject currentType;
    public UILabel currentLabel;

    TutorialStepData data;

    public void Apply(TutorialStepData _data, TutorialUI parent)
    {
        data = _data;

        for(int i=0; i<Type.Length; ++i)
        {
            if(data.type == i)
            {
                Type[i].SetActive(true);
                currentType = Type[i];
            }
            else
                Type[i].SetActive(false);

            if (data.type == i && label_Desc.Length > i)
            {
                UIUtil.SetLabel(label_Desc[i], data.nString);
                currentLabel = label_Desc[i];
            }

            // Checked on every pass. For type 4, panel 6 ends up active and label 3 also gets the
            // text.
            if(data.type == 4)
            {
                Type[6].SetActive(true);
                UIUtil.SetLabel(label_Desc[3], data.nString);
            }
            else
                Type[6].SetActive(false);
        }

        SetPosition(currentType, _data, parent, data.typePosX, data.typePosY);

        SetSubImage(_data, parent);

        // Apply only prepares the item; it stays hidden here.
        gameObject.SetActive(false);
    }

    public void OnNext()
    {
        // Action 0 advances through onNext and any other value through onAction. Whichever
        // callback is picked must be set.
        if(data.action == 0)
            onNext(data.Number);
        else
            onAction(data.Number);

        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }


    void SetPosition(GameObject go, TutorialStepData _data, TutorialUI parent, int posx, int posy)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            if (data.anchor != -1)
            {
                // anchor % 2 gives the horizontal relative side and anchor / 2 the vertical, so 3
                // gives (1,1) and 2 gives (0,1). The left and bottom edges sit at posx and posy,
                // and the right and top at those plus the widget's width and height.
                widget.SetAnchor(parent.gameObject, data.anchor % 2, posx, data.anchor / 2, posy, data.anchor % 2, posx + widget.width, data.anchor / 2, posy + widget.height);
                return;
            }
            else
                widget.SetAnchor((Transform)null);
        }
        // Reached with anchor -1, after any anchor is removed, or when the object has no UIWidget.
        go.transform.localPosition = new Vector3(posx, posy);
    }

    void SetSubImage(TutorialStepData _data, TutorialUI parent)
    {
        for (int i = 0; i < sprite_icon.Length; ++i)
        {
            sprite_icon[i].gameObject.SetActive(false);
        }
        sprite_box.gameObject.SetActive(false);

        // imageType -1 skips a slot. 4 shows the box at that position with the step's size. 5 sets
        // the named sprite and stops its tween. Any other value rotates the icon by value×90
        // degrees, so 2 gives 180, with the tween running.
        for (int i = 0; i < data.imageType.Length; ++i)
        {
            if (data.imageType[i] != -1)
            {
                if(data.imageType[i] == 4)
                {
                    sprite_box.gameObject.SetActive(true);
                    sprite_box.transform.localPosition = new Vector3(data.imagePosX[i], data.imagePosY[i]);
                    sprite_box.width = data.imagewidth;
                    sprite_box.height = data.imageHeight;
                    continue;
                }

                if (data.imageType[i] == 5)
                {
                    sprite_icon[i].transform.gameObject.GetComponentInChildren<UISprite>().spriteName = data.spriteName;
                    sprite_icon[i].transform.gameObject.GetComponentInChildren<UISprite>().MakePixelPerfect();
                    sprite_icon[i].transform.gameObject.GetComponentInChildren<UISprite>().GetComponent<TweenPosition>().enabled = false;
                }
                else
                {
                    sprite_icon[i].transform.localEulerAngles = new Vector3(0, 0, data.imageType[i] * 90);
                    sprite_icon[i].transform.gameObject.GetComponentInChildren<UISprite>().GetComponent<TweenPosition>().enabled = true;
                }

                sprite_icon[i].gameObject.SetActive(true);
                // Only the first icon follows the step's anchor; the others use plain local
                // positions.
                if(i == 0)
                    SetPosition(sprite_icon[i].gameObject, _data, parent, data.imagePosX[i], data.imagePosY[i]);
                else
                    sprite_icon[i].transform.localPosition = new Vector3(data.imagePosX[i], data.imagePosY[i]);
            }
        }
    }
}
