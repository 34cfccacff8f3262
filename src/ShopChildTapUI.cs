/*
 * A shop tab button that reports its category on click unless that category is already current.
 * The current category is held in a static field shared by every tab.
 */
using UnityEngine;

public class ShopChildTapUI : MonoBehaviour
{
    [SerializeField] int category = -1;

    public dgOnUIEventArg1 onClickBtn;

    public static int currCategory = -1;

    public void OnClickBtn()
    {
        if (currCategory == category)
            return;

        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        currCategory = category;

        if (onClickBtn != null)
            onClickBtn(category);
    }
}
