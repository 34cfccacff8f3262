/*
 * Fills one row used for two kinds of club text: a board chat line with date, writer and message,
 * or a news feed entry with date and a coloured message. Each Apply ignores null input and skips
 * any unassigned label.
 */
using UnityEngine;

public class ClubChatItemUI : UIBase
{
    [SerializeField] private UILabel label_Date;
    [SerializeField] private UILabel label_Name;
    [SerializeField] private UILabel label_Chat;

    public void Apply(Club.Board.Line chat)
    {
        if (chat == null) return;

        if (null != label_Date)
        {
            UIUtil.SetLabel(label_Date, chat.GetChattingDate());
        }

        if (null != label_Name)
        {
            UIUtil.SetLabel(label_Name, chat.writer);
        }

        if (null != label_Chat)
        {
            UIUtil.SetLabel(label_Chat, chat.desc);
        }
    }

    public void Apply(Club.NewsFeeds.Feed feed)
    {
        // Feed entries have no writer, so label_Name keeps whatever text it showed before.
        if (feed == null) return;

        if (null != label_Date)
        {
            UIUtil.SetLabel(label_Date, feed.GetDateString());
        }

        if (null != label_Chat)
        {
            UIUtil.SetLabel(label_Chat, feed.GetColorString());
        }
    }

    public void SetActive(bool bActive)
    {
        if (null != gameObject)
        {
            UIUtil.SetActive(gameObject, bActive);
        }
    }
}
