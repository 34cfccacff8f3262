using System;

/// <summary>
/// A count-down to a moment: set with the seconds left (as the server sends them), it tells the
/// time still remaining on the clock, in parts or in total, and whether it has run out.
/// </summary>
public struct ExpireTimer
{
    DateTime expireAt = DateTime.UtcNow;

    public ExpireTimer() { }

    public void Active(double seconds)
    {
        expireAt = DateTime.UtcNow.AddSeconds(seconds);
    }

    public void Active(int hours, int minutes, int seconds)
    {
        expireAt = DateTime.UtcNow.Add(new TimeSpan(hours, minutes, seconds));
    }

    /// <summary>
    /// The time left, never below zero.
    /// </summary>
    public TimeSpan remainTime
    {
        get
        {
            TimeSpan remain = expireAt - DateTime.UtcNow;
            return remain < TimeSpan.Zero ? TimeSpan.Zero : remain;
        }
    }

    public bool isExpire { get { return remainTime <= TimeSpan.Zero; } }

    public int days { get { return remainTime.Days; } }
    public int hours { get { return remainTime.Hours; } }
    public int minutes { get { return remainTime.Minutes; } }
    public int seconds { get { return remainTime.Seconds; } }

    public double totalDays { get { return remainTime.TotalDays; } }
    public double totalHours { get { return remainTime.TotalHours; } }
    public double totalMinutes { get { return remainTime.TotalMinutes; } }
    public double totalSeconds { get { return remainTime.TotalSeconds; } }
}
