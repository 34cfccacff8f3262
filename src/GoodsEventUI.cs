/*
 * Shows or hides an event tag for a goods entry. When the entry has a tag, the tag text is set and
 * the sprite gets a colour chosen by tag type; a None tag hides the whole object. Also offers a
 * discount percentage helper computed from a slot entry's prices.
 */
using UnityEngine;

public class GoodsEventUI : MonoBehaviour {

    [SerializeField] private UISprite sprite_event;
    [SerializeField] private UILabel label_event;

    //************************************
    //          Public Method
    //************************************

    #region Public Method
    public void Apply(GoodsData goods)
    {
        if(goods.tagType != GoodsTagType.None) //none 은 출력X
        {
            UIUtil.SetActive(this, true);
            UIUtil.SetLabel(label_event, goods.tagText);
            Apply_TagColor(sprite_event, goods.tagType);
        }
        else
        {
            UIUtil.SetActive(this, false);
        }
    }

    /// <summary>
    /// Each tag type maps to one CustomColor on sprite_event; a type without a case leaves the
    /// colour as it was.
    /// </summary>
    private void Apply_TagColor(UISprite sprite, GoodsTagType type)
    {
        switch(type)
        {
            case GoodsTagType.Red:      //밝은 빨간
                UIUtil.SetColor(sprite_event, CustomColor.Color_14);
                break;

            case GoodsTagType.Orange:  //어두운 빨간 오렌지
                UIUtil.SetColor(sprite_event, CustomColor.Color_12);
                break;

            case GoodsTagType.Yellow:  //노란색
                UIUtil.SetColor(sprite_event, CustomColor.Color_13);
                break;

            case GoodsTagType.Green:   //초록색
                UIUtil.SetColor(sprite_event, CustomColor.Color_16);
                break;

            case GoodsTagType.Blue:    //파랑색
                UIUtil.SetColor(sprite_event, CustomColor.Color_19);
                break;
        }
    }

    /// <summary>
    /// Gives the percentage off as (1 - salePrice / realPrice) * 100; a result of 0 means the sale
    /// price equals the real price.
    /// </summary>
    public float GetDiscount(GoodsSlotData slotData)
    {
        return (1 - (slotData.salePrice / slotData.realPrice)) * 100;
    }

    #endregion Public Method
}
