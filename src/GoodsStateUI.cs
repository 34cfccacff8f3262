/*
 * Shows a status badge for a goods entry: remaining purchase counts, forced free grants or a live
 * countdown. Apply takes the event type to display separately from the entry's own event type.
 * CheckEventState hides the badge when nothing applies; otherwise Apply routes to one Apply_
 * helper that sets the label text and badge colour. Timer displays run in the SetTimer coroutine,
 * which refreshes once a second until the time runs out and then invokes onStopAni.
 */
using UnityEngine;
using System.Collections;
using System;

public class GoodsStateUI : MonoBehaviour
{

    [SerializeField]
    private UISprite sprite_Label;

    [SerializeField]
    private UILabel label_Notice;

    /// <summary>
    /// Invoked by a SetTimer coroutine when its countdown reaches zero.
    /// </summary>
    public Action onStopAni;

    [SerializeField]
    private GameObject FreeGroup;

    [SerializeField]
    private UILabel label_FreeTitle;

    [SerializeField]
    private UILabel label_FreeVal;

    //************************************
    //          Property
    //************************************

    #region Property
    public GoodsData goods { get; protected set; }

    public GoodsEventType type
    {
        get
        {
            return goods == null ? GoodsEventType.None : goods.eventType;
        }
    }

    public UIColor labelColor { set { UIUtil.SetColor(sprite_Label, value); } }      //배경 색상
    /// <summary>
    /// True for FreeNormal or FreeLuxury while expireTimer.totalSeconds is zero or more.
    /// </summary>
    public bool freeCharging  { get { return (type == GoodsEventType.FreeNormal  || type == GoodsEventType.FreeLuxury) 
                                                         && goods.expireTimer.totalSeconds >= 0 ? true : false; } }
    #endregion Property

    //************************************
    //          Public Method
    //************************************

    #region Public Method

    public bool Apply(GoodsEventType eventType, GoodsData goods)
    {
        // A null entry returns false without changing visibility or the stored goods.
        if (goods == null)
        {
            return false;
        }

        this.goods = goods;

        if (CheckEventState(eventType) == false)
        {
            UIUtil.SetActive(this, false);
            return false;
        }

        // The free group and the notice label are both hidden first, so only the element the
        // chosen helper activates is visible.
        UIUtil.SetActive(this, true);
        UIUtil.SetActive(FreeGroup, false);

        UIUtil.SetActive(label_Notice, false);

        //null이 아닐 겨우 뒤의 데이터들을 확인합니다.
        switch (eventType)
        {
            case GoodsEventType.Period:

                // Inside the Period case, the entry's own event type picks the free layout. That
                // layout uses the FreeGroup title and value labels instead of the notice label.
                if (goods.eventType == GoodsEventType.FreeNormal || goods.eventType == GoodsEventType.FreeLuxury
                                || goods.eventType == GoodsEventType.FreeForce)
                {
                    Apply_Period_Free();
                }
                else
                {
                    Apply_Period();
                }
                break;

            case GoodsEventType.PersonalCount:
                Apply_PersonalCount();
                break;

            case GoodsEventType.TotalCount:
                Apply_TotalCount();
                break;

            case GoodsEventType.FreeNormal:     //무료 상품   유료 개인제한 구매가능 텍스트
            case GoodsEventType.FreeLuxury:
                Apply_PersonalCount_Free();
                break;

            case GoodsEventType.FreeForce:         //강제 지급
                Apply_Force_Free();
                break;
        }
        return true;
    }
    #endregion Public Method

    //************************************
    //          Private Method
    //************************************

    #region Private Method

    private bool CheckEventState(GoodsEventType eventType)
    {
        switch (eventType) //타입별 출력 UI가 다르므로 구분
        {
            ///타입체크 return 값이 이상해 보이지만 체크 조건 걸림 = false, 통과되면 true임.
            case GoodsEventType.None:
                return false;

            case GoodsEventType.TotalCount:
            case GoodsEventType.PersonalCount:
                return goods.limitNowCount < goods.limitCount;
            // Free entries need only time left; other entries also need isShowDate. E.g.
            // isShowDate false hides the badge even with time remaining.
            case GoodsEventType.Period:

                if (goods.eventType == GoodsEventType.FreeLuxury || goods.eventType == GoodsEventType.FreeNormal || 
                                        goods.eventType == GoodsEventType.FreeForce)
                {
                    return 0 < goods.expireTimer.totalSeconds;
                }
                return goods.isShowDate && (0 < goods.expireTimer.totalSeconds);

            case GoodsEventType.FreeNormal:     //무료 상품   유료 개인제한 구매가능 텍스트
            case GoodsEventType.FreeLuxury:
            case GoodsEventType.FreeForce:    //무료 강제 지급도 남은 수량이 0이 아닌 경우 display
                return goods.limitNowCount < goods.limitCount;
        }

        return false;
    }

    private void Apply_Period()
    {
        UIUtil.SetActive(label_Notice, true);
        StartCoroutine(SetTimer(label_Notice));
        labelColor = CustomColor.Color_14;
    }

    private void Apply_PersonalCount()
    {
        UIUtil.SetActive(label_Notice, true);
        // Shows the remaining count, e.g. limitCount 5 and limitNowCount 2 format string 936362
        // with 3.
        UIUtil.SetLabel(label_Notice, string.Format(Manage.Utility.GetString(936362), goods.limitCount - goods.limitNowCount));
        labelColor = CustomColor.Color_20;
    }

    private void Apply_TotalCount()
    {
        UIUtil.SetActive(label_Notice, true);
        // Passes both the remaining and the total, e.g. 3 and 5 for the same numbers.
        UIUtil.SetLabel(label_Notice, string.Format(Manage.Utility.GetString(936363), goods.limitCount - goods.limitNowCount, goods.limitCount));
        labelColor = CustomColor.Color_20;
    }
        
    private void Apply_PersonalCount_Free()
    {
        UIUtil.SetActive(label_Notice, true);
        UIUtil.SetLabel(label_Notice, string.Format(Manage.Utility.GetString(936327), goods.limitCount - goods.limitNowCount));
        labelColor = CustomColor.Color_20;
    }

    private void Apply_Period_Free()
    {
        UIUtil.SetActive(FreeGroup, true);

        UIUtil.SetLabel(label_FreeTitle, Manage.Utility.GetString(936324), CustomColor.Color_05);   //타이틀 추가

        StartCoroutine(SetTimer(label_FreeVal));

        labelColor = CustomColor.Color_16;
    }

    private void Apply_Force_Free()
    {
        UIUtil.SetActive(label_Notice, true);

        UIUtil.SetLabel(label_Notice, string.Format(Manage.Utility.GetString(936398), goods.limitCount - goods.limitNowCount));

        labelColor = CustomColor.Color_16;
    }

    /// <summary>
    /// Each pass reads the remaining time afresh, so the label follows the shared expireTimer. The
    /// label is written only while its own GameObject is active, but the loop keeps running.
    /// </summary>
    private IEnumerator SetTimer(UILabel label)
    {
        while (true)
        {
            //한정판매 시간 남은 상품 시간
            TimeSpan remainTime = goods.expireTimer.remainTime;
            string remainTimer = null;

            // More than a day left shows days and hours, e.g. 1 day 5 hours formats 936337 with 1
            // and 5. Otherwise it shows hours, minutes and seconds, e.g. 2, 3 and 4 with 936325.
            if (0 < remainTime.Days)
            {
                remainTimer = string.Format(Manage.Utility.GetString(936337), remainTime.Days, remainTime.Hours);
            }
            else
            {
                remainTimer = string.Format(Manage.Utility.GetString(936325), remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
            }

            if(label.gameObject.activeSelf)
            {
                UIUtil.SetLabel(label, remainTimer);
            }
            
            //대기
            if (0 < remainTime.TotalSeconds)
            {
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                if(null != onStopAni)
                {
                    onStopAni();
                }
                break;
            }
        }
    }
    #endregion Private Method
}
