/*
 * Base for one logo step. Setting stores the step that follows and the callback, and OnNextStep
 * reports that follower; it does nothing if Setting was never called.
 */
using UnityEngine;

public class LogoStep : UIBase, IState
{
    public delegate void dgOnNextStep(LogoSceneSeq type);
    public dgOnNextStep onNextStep { get; set; }

    public LogoSceneSeq nextStep { get; set; }

    public LogoStep() { }

    public void Setting(LogoSceneSeq next, dgOnNextStep onNext)
    {
        nextStep = next;
        onNextStep = onNext;
    }

    public virtual void Enter()
    {
        // The logged name is nextStep minus one, which names this step only when its successor is
        // the next enum value.
        Debug.Log(string.Format("[SCENE] Logo {0}. enter!", ((LogoSceneSeq)(int)(nextStep - 1)).ToString()));
    }
    public virtual void Exit()
    {
        Debug.Log(string.Format("[SCENE] Logo {0}. exit!", ((LogoSceneSeq)(int)(nextStep - 1)).ToString()));
    }
    public virtual void Execute() { }

    protected void OnNextStep()
    {
        if (onNextStep != null)
        {
            onNextStep(nextStep);
        }
    }
}
