/*
 * Shows the club community's main feed as text. When there is no feed, or the feed's text is null
 * or empty, it shows a fallback text instead.
 */
using UnityEngine;

public class ClubMainCommunityUI : UIBase
{
    [SerializeField]
    UILabel label_NewsFeed;
    
    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    Club.NewsFeeds.Feed newsFeeds { get { return clubMgr.community.mainfeed; } }
    public System.Action onOpenNewsFeed; 
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        if ( null == label_NewsFeed )
        {
            return;
        }

        string text = null; 
        if ( null != newsFeeds )
        {
            text = newsFeeds.GetString();           
        }

        // One check covers both a missing feed and a feed whose text is empty.
        if ( string.IsNullOrEmpty( text ) )
        {
            text = Manage.Utility.GetString( 970132 ); 
        }

        UIUtil.SetLabel( label_NewsFeed, text, null ); 
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
