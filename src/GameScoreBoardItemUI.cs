/*
 * Colors one inning column of the score board after the base class has filled its labels. The
 * color depends on whether that inning and half have been reached, and the current inning comes
 * from the live game score, not from the passed score.
 */
using UnityEngine;

public class GameScoreBoardItemUI : MatchScoreBoardItemUI
{
    [SerializeField]
    private Color color_GainScore = Color.white;
    [SerializeField]
    private Color color_NoneScore = Color.white;
    [SerializeField]
    private Color color_PassGame = Color.white;
    [SerializeField]
    private Color color_NoneGameScore = Color.white;
    [SerializeField]
    private Color color_NoneGame = Color.white;

    private Match.GameScore gameScore
    {
        get { return Match.Instance.gameMgr.gameInfo.gameScore; }
    }

    public override void Apply(Match.GameScore score, int inning)
    {
        base.Apply(score, inning);
        int topValue = score.GetInningScore(inning, Match.InningType.Top);
        int botValue = score.GetInningScore(inning, Match.InningType.Bottom);
        
        // Innings after the current one get the not-played title color, and both of their values
        // get the empty-value color.
        UIUtil.SetColor(label_Title, (inning > gameScore.inning) ? color_NoneGame : color_PassGame);
        if (inning <= gameScore.inning)
        {
            UIUtil.SetColor(label_TopValue, (topValue <= 0) ? color_NoneScore : color_GainScore);
            // In the current inning's top half the bottom half has not started, so it gets the
            // not-played value color instead of the scored or zero color. For example, in the top
            // of inning 5, column 5 shows its top runs but an unplayed bottom.
            if (inning == gameScore.inning && score.inningType == Match.InningType.Top)
                UIUtil.SetColor(label_BotValue, color_NoneGameScore);
            else
                UIUtil.SetColor(label_BotValue, (botValue <= 0) ? color_NoneScore : color_GainScore);
        }         
        else
        {
            UIUtil.SetColor(label_TopValue, color_NoneGameScore);
            UIUtil.SetColor(label_BotValue, color_NoneGameScore);
        }            
    }
}
