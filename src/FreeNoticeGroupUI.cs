/*
 * Toggles one of two notice sprites by free-type index. The array needs at least FREE_MAX entries
 * or every call does nothing, and type values other than the two constants are ignored.
 */
using UnityEngine;

public class FreeNoticeGroupUI : MonoBehaviour {

    public const int FREE_NORMAL = 0;        //무료 코인
    public const int FREE_SPECIAL = 1;       //무료 다이아몬드
    public const int FREE_MAX = 2;           //무료 타입은 2종류

    [SerializeField]
    private UISprite[] notice;

    public void Active_Notice(int type, bool active)
    {
        if(notice == null || notice.Length < FREE_MAX)
        {
            return;
        }

        switch(type)
        {
            case FREE_NORMAL:
                UIUtil.SetActive(notice[type], active);
                break;

            case FREE_SPECIAL:
                UIUtil.SetActive(notice[type], active);
                break;
        }
    }
}
