/*
 * ActionTimer counts time with a CustomTimer once TimerStart is called; on the first Update where
 * the count has reached actionTime it stops the timer and runs the onAction delegates once.
 * Assigning CustomTimer.Active, true or false, always resets its count to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionTimer : MonoBehaviour
{
    public float actionTime;
    public List<EventDelegate> onAction = null;

    CustomTimer customTimer = new CustomTimer();

    void Start()
    {
        if (customTimer == null)
            customTimer = new CustomTimer();
    }

    public void TimerStart()
    {
        customTimer.Active = true;
    }

    void Update()
    {
        if (customTimer.Active == true)
        {
            // The check runs before AddDeltaTime, so it sees the total up to the previous frame;
            // with actionTime 0 the action fires on the first Update after TimerStart.
            if (customTimer.Time >= actionTime)
            {
                customTimer.Active = false;
                if (onAction != null)
                    EventDelegate.Execute(onAction);
            }
            customTimer.AddDeltaTime();
        }
    }
}


public class CustomTimer
{
    protected bool active { get; set; }
    public bool Active
    {
        get { return active; }
        set { active = value; time = 0.0f; }
    }

    protected float time { get; set; }
    public float Time
    {
        get { return time; }
        set { time = value; }
    }

    ~CustomTimer()
    {
    }

    public void AddDeltaTime()
    {
        time += UnityEngine.Time.deltaTime;
    }
}
