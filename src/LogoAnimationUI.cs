/*
 * Shows one logo animation as a step and moves on when it ends: Execute polls every update and
 * calls OnNextStep once the Animation component stops playing, or on the first update if the
 * object has no Animation.
 */
using UnityEngine;

public class LogoAnimationUI : LogoStep
{
    Animation ani;

    public LogoAnimationUI() { }

    public override void Init()
    {
        base.Init();

        ani = GetComponent<Animation>();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void Enter()
    {
        base.Enter();
        SetActive(true);
    }

    public override void Execute()
    {
        base.Execute();

        if (ani == null || ani.isPlaying == false)
        {
            OnNextStep();
        }
    }

    public override void Exit()
    {
        SetActive(false);
        base.Exit();
    }
}
