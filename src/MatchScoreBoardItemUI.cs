/*
 * Shows one scoreboard cell with a title, a top value and a bottom value label, used for inning
 * columns and for totals. The int overloads convert to strings and forward to the string overload.
 * The GameScore overload works out "-" placeholders for halves not yet played. Every path
 * refreshes the BoxCollider after the labels change, since new text can change the widget bounds.
 */
using UnityEngine;

// Require Component
[RequireComponent(typeof(UIDragScrollView))]
[RequireComponent(typeof(BoxCollider))]
public class MatchScoreBoardItemUI : UIBase
{
    [SerializeField] protected UILabel label_Title;

    [SerializeField] protected UILabel label_TopValue;
    [SerializeField] protected UILabel label_BotValue;

    // Virtual Implement --------------------------------------- //
    public virtual void Apply(int inning, int topValue, int botValue)
    {
        Apply(
            inning.ToString(),
            topValue.ToString(),
            botValue.ToString());
    }
    public virtual void Apply(string title, int topValue, int botValue)
    {
        Apply(
            title,
            topValue.ToString(),
            botValue.ToString());
    }
    public virtual void Apply(string title, string topValue, string botValue)
    {
        if (null != label_Title) { UIUtil.SetLabel(label_Title, title, null); }
        if (null != label_TopValue) { UIUtil.SetLabel(label_TopValue, topValue, null); }
        if (null != label_BotValue) { UIUtil.SetLabel(label_BotValue, botValue, null); }

        BoxCollider bc;
        bc = gameObject.GetComponent<BoxCollider>();

        // RequireComponent normally ensures a BoxCollider, but the check still skips the resize if
        // none is found.
        if (null != bc)
        {
            NGUITools.UpdateWidgetCollider(gameObject);
        }
    }
    public virtual void Apply(Match.GameScore score, int inning)
    {
        // The top half shows "-" only for innings after the current one.
        string topValue = (score.inning < inning) ? "-" :
            score.GetInningScore(inning, Match.InningType.Top).ToString();
        // Suppose score.inning is 5 in the Top half. Inning 4 shows both values, inning 5 shows
        // its top score and "-" below, and inning 6 shows "-" twice. Once the Bottom half of
        // inning 5 starts, both values of inning 5 show.
        string botValue = (score.inning < inning || (inning == score.inning && Match.InningType.Bottom != score.inningType)) ? "-" :
            score.GetInningScore(inning, Match.InningType.Bottom).ToString();

        if (null != label_Title) { UIUtil.SetLabel(label_Title, inning.ToString(), null); }
        if (null != label_TopValue) { UIUtil.SetLabel(label_TopValue, topValue, null); }
        if (null != label_BotValue) { UIUtil.SetLabel(label_BotValue, botValue, null); }

        BoxCollider bc;
        bc = gameObject.GetComponent<BoxCollider>();

        if (null != bc)
        {
            NGUITools.UpdateWidgetCollider(gameObject);
        }
    }
}
