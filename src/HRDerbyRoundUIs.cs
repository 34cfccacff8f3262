/*
 * Drives every derby round slot in uiRounds and reveals round results one round at a time.
 * ApplyRounds binds each slot to its round, then ApplyRoundResult starts an animated reveal. While
 * a reveal runs, later calls only raise noSetRound, the last round waiting to be shown. Update
 * waits until no slot of the current round is animating, refreshes the next round's slots, and
 * keeps revealing until it passes noSetRound.
 */
using UnityEngine;

using Manage;
using Match;

public class HRDerbyRoundUIs : UIBase
{
    // static data Field(s)
    private bool isAnimation { get; set; }
    private int noAniRound { get; set; }
    private int noSetRound { get; set; }

    // ui data Field(s)
    [SerializeField] private HRDerbyRoundUI[] uiRounds;
    /// <summary>
    /// Seconds handed to each slot's RefreshResult when a reveal is animated.
    /// </summary>
    [SerializeField] float aniTime = 1f;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ApplyRounds(Match.HRDerbyRounds hrRounds)
    {
        ApplyRounds(hrRounds, false);

        // Rounds are checked from 1 up to noMaxRound, so finished rounds queue in order. Example:
        // with rounds 1 and 2 ended, round 1 starts animating and the call for round 2 only sets
        // noSetRound to 2.
        for (int i = 1; i <= hrRounds.noMaxRound; i++)
        {
            if (hrRounds.IsRoundEnd(i))
            {
                ApplyRoundResult(i, true);
            }
        }
    }

    public void ApplyRounds(Match.HRDerbyRounds hrRounds, bool isResult)
    {
        // Resetting the counters and the flag lets the next ApplyRoundResult start a fresh reveal
        // instead of being queued behind an old one.
        noAniRound = 0;
        noSetRound = 0;
        isAnimation = false;

        foreach (HRDerbyRoundUI ui in uiRounds)
        {
            if (null == ui) continue;

            Match.HRDerbyRound round = hrRounds.GetRound(ui.noRound, ui.noMatch);
            if (round != null)
            {
                ui.ApplyRound(round, isResult);
            }
        }
    }

    public void ApplyRoundResult(int noRound, bool isAnim)
    {
        // While a reveal runs, the round is only recorded as the last one to show, and Update
        // reaches it later.
        if (isAnimation)
        {
            noSetRound = noRound;
            return;
        }

        isAnimation = isAnim;
        noAniRound = noRound;
        noSetRound = noRound;

        ApplyPlayResult(noRound, isAnim);

        // Without animation, the results appear at once and the following round's slots are
        // refreshed straight away.
        if (false == isAnim)
        {
            ApplyNextRound(noRound + 1);
        }
    }

    private void Update()
    {
        // Moves on once no slot of the current round is still counting down. Continuing the
        // example: when round 1 ends, noAniRound becomes 2 and round 2's slots are refreshed and
        // revealed. Next noAniRound becomes 3, its slots are refreshed, and since 3 is past
        // noSetRound 2, the animation stops.
        if (isAnimation && false == IsAniPlaying(noAniRound))
        {
            ApplyNextRound(++noAniRound);

            if (noSetRound < noAniRound)
            {
                isAnimation = false;
                return;
            }

            ApplyPlayResult(noAniRound, isAnimation);
        }
    }

    private bool IsAniPlaying(int noRound)
    {
        HRDerbyRoundUI ui = null;

        for (int i = 0; i < uiRounds.Length; i++ )
        {
            ui = uiRounds[i];
            if (ui != null && ui.noRound == noRound && ui.isAnim)
            {
                return true;
            }
        }

        return false;
    }

    private void ApplyPlayResult(int noRound, bool isAnim)
    {
        foreach (HRDerbyRoundUI ui in uiRounds)
        {
            // Only slots of that round whose round already has a result are revealed. Each gets
            // zero time for an instant reveal or aniTime for an animated one.
            if (ui != null &&
                ui.noRound == noRound &&
                ui.hrRound != null &&
                ui.hrRound.isResult)
            {
                ui.RefreshResult((false == isAnim) ? 0f : aniTime);
            }
        }
    }

    private void ApplyNextRound(int noRound)
    {
        foreach (HRDerbyRoundUI ui in uiRounds)
        {
            if (ui != null &&
                ui.noRound == noRound)
            {
                ui.RefreshRound();
            }
        }
    }

    public static HRDerbyRoundUIs GetHRDerbyRoundUIs(GameObject goRootObj, GameObject uiPrefab)
    {
        // Reuses an instance already under the root. Otherwise it instantiates the prefab, parents
        // it with zero local position and unit scale, and searches again. If none is found even
        // then, an error is logged and null is returned.
        HRDerbyRoundUIs uis = GameObjectUtil.FindChildInComponent<HRDerbyRoundUIs>(goRootObj.transform);
        if (null == uis)
        {
            GameObject go = Instantiate(uiPrefab);
            go.transform.parent = goRootObj.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            uis = GameObjectUtil.FindChildInComponent<HRDerbyRoundUIs>(go.transform);
        }
        if (null == uis)
        {
            Debug.LogErrorFormat("GetHRDerbyRoundUIs Error : {0}, {1}", uis, uiPrefab.GetType());
        }

        return uis;
    }
}
