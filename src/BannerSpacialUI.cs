/*
 * Shows a time-limited special-shop banner. ApplySpacialShop stores the data and, while its timer
 * has not expired, shows the object and starts a coroutine. The coroutine waits, refreshes the
 * title and remaining time, then starts itself again, so the labels update every second by
 * default.
 */
using System.Collections;
using UnityEngine;

public class BannerSpacialUI : UIBase
{
    public		BannerSpacialData			bannerData		= null;
    public UnityEngine.GameObject group_SpacialShop;
    public UILabel label_SpacialShopTitle;
    public UILabel label_SpacialShopExpire;

    IEnumerator doUpdateBanner( float fSecond )
    {
        yield return new UnityEngine.WaitForSeconds( fSecond );
        // Visibility is checked again after each wait. Once the timer expires or bannerData
        // becomes null, the group hides and the loop ends because UpdateBanner is not called
        // again.
        UIUtil.SetActive( group_SpacialShop, bannerData != null && !bannerData.expireTimer.isExpire );
        if ( bannerData != null && !bannerData.expireTimer.isExpire )
        {
            UIUtil.SetLabel( label_SpacialShopTitle, bannerData.titleName );
            UIUtil.SetLabel( label_SpacialShopExpire, bannerData.expireTimer.ToString()  );
            UpdateBanner();
        }
    }
    public void UpdateBanner( float t = 1.0f )
    {
        
        StartCoroutine( doUpdateBanner( t ) );
    }

    
    public		void		ApplySpacialShop( BannerSpacialData data ) {
		bannerData = data;

		if (data != null && !data.expireTimer.isExpire) {
            UIUtil.SetActive(this.gameObject, true);
            UpdateBanner();
		}
		else {
			UIUtil.SetActive(gameObject, false);
		}
    }

    public void OnClickSpacialProcudt()
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_SPACIAL_LIST();
    }
}
