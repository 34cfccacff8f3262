/*
 * Draws one row that lists a rank and its reward in a hall of fame box. Refresh shows the index as
 * the rank and the reward as money text. It highlights the row when myrank equals the index, and
 * colours ranks 1 to 3 the same way as HallofFameRankingBoxItem.
 */
using UnityEngine;

public class HallofFameRankingBoxRewardItem : UIDragScrollView
{
    [SerializeField]
    private UILabel label_rank;

    [SerializeField]
    private UILabel label_reward;

    [SerializeField]
    private UISprite sprite_myrank;

    [SerializeField]
    private UISprite sprite_rank;

    public void Refresh(int reward, int index, int myrank)
    {
        UIUtil.SetLabel(label_rank, index);
        UIUtil.SetLabel(label_reward,Manage.Utility.GetMoneyText(reward));

        // index is used directly as the rank number, so myrank 2 highlights the row with index 2.
        if (myrank == index)
        {
            sprite_myrank.color = CustomColor.Color_20;
        }
        else
        {
            sprite_myrank.color = CustomColor.Color_09;
        }


        // Index 1, 2 and 3 get distinct colours; any other index uses Color_08.
        if (index == 1)
        {
            sprite_rank.color = new Color(0.666666666666667f, 0.552941176470588f, 0.32549019607843f);
        }
        else if (index == 2)
        {
            sprite_rank.color = CustomColor.Color_04;
        }
        else if (index == 3)
        {
            sprite_rank.color = new Color(0.517647058823529f, 0.266666666666667f, 0.207843137254902f);
        }
        else
        {
            sprite_rank.color = CustomColor.Color_08;
        }
    }

}
