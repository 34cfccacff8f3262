/*
 * Shows the ball, strike and out counts as three rows of toggles. Apply fills each row in turn,
 * and ApplyCount turns toggle i on when i is below the count.
 */
using UnityEngine;

public class GameInningInfoUI : UIBase
{
    [SerializeField]
    private UIToggle[] toggle_Balls;
    [SerializeField]
    private UIToggle[] toggle_Strikes;
    [SerializeField]
    private UIToggle[] toggle_Outs;

    public void Apply(int bCount, int sCount, int oCount)
    {
        ApplyCount(ref toggle_Balls, bCount);
        ApplyCount(ref toggle_Strikes, sCount);
        ApplyCount(ref toggle_Outs, oCount);
    }

    /// <summary>
    /// With count 2 on three toggles, the first two turn on. Zero or a negative count turns all of
    /// them off, a count above the length turns all of them on, and null slots are skipped.
    /// </summary>
    private void ApplyCount(ref UIToggle[] toggles, int count)
    {
        if (toggles != null)
            for (int i = 0; i < toggles.Length; ++i)
                if (toggles[i] != null)
                    toggles[i].Set(i < count, true);
    }
}
