/*
 * Builds the two logo steps and relays their completion to the scene. Init creates each step in a
 * slot indexed by its LogoSceneSeq value, links it to its successor, and then hides all steps
 * until the step manager enters one. OnNextStep forwards each step's report to whatever delegate
 * was set in onNextStep.
 */
using UnityEngine;

public class LogoSceneUI : UIManager
{
    public delegate void dgOnNextStep(LogoSceneSeq type);
    public dgOnNextStep onNextStep { get; set; }

    [SerializeField]
    public GameObject goBackground;
    
    public LogoSceneUI() { }

    public LogoAnimationUI uiGoogleLogo
    {
        get { return At<LogoAnimationUI>((int)(LogoSceneSeq.Google)); }
    }

    public LogoAnimationUI uiFenretoLogo
    {
        get { return At<LogoAnimationUI>((int)(LogoSceneSeq.FenreTo)); }
    }

    public override void Init()
    {
        // Two slots, one per logo step, are reserved before the steps are created; At and Active
        // index them by the enum value cast to int.
        NewBases(2);
        base.Init();

        uiCamera.clearFlags = CameraClearFlags.Color;
        uiCamera.backgroundColor = Color.black;

        ActiveStep<LogoAnimationUI>(LogoSceneSeq.Google, new UIResc("Google_Splash_Final_SPR_2"), LogoSceneSeq.FenreTo, true, false);
        ActiveStep<LogoAnimationUI>(LogoSceneSeq.FenreTo, new UIResc("FenretoTitle"), LogoSceneSeq.End, true, false);

        SetActiveAll(false);

        Initialize();
    }

    public override void Clear()
    {
        // Restores the depth-only clearing that Init replaced with solid black.
        uiCamera.clearFlags = CameraClearFlags.Depth;

        base.Clear();
    }

    bool Initialize()
    {
        return true;
    }

    public T ActiveStep<T>(LogoSceneSeq type, UIResc resc, LogoSceneSeq next, bool find, bool make) where T : LogoStep
    {
        T ret = Active<T>((int)(type), resc, null, find, make);

        if (ret != null)
        {
            ret.Setting(next, OnNextStep);
        }

        return ret;
    }

    void OnNextStep(LogoSceneSeq next)
    {
        if (onNextStep != null)
        {
            onNextStep(next);
        }
    }
}
