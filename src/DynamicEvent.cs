/// <summary>
/// Models game events. The base class records a Type and is always active. Each subclass overrides
/// IsActive with its own rule: an event number above zero, an unexpired timer, or either roulette
/// flag set.
/// </summary>
public class DynamicEvent
{
    public enum Type
    {
        /// <summary>
        /// Values after Enchant continue upward from 1, so PlayerPiece is 2 and Max is 7.
        /// </summary>
        None = 0,
        Enchant = 1,
        PlayerPiece,
        Roulette,
        Homerun,
        HotTime_Season,        
        HotTime_Versus,        
        Max,
    }

    public Type type { get; private set; }

    public DynamicEvent(Type type)
    {
        this.type = type;
    }

    public virtual bool IsActive()
    {
        return true;
    }
}

public class SpecialEvent : DynamicEvent
{
    public int eventNum { get; private set; }
    public bool isValid { get { return 0 < eventNum; } }

    public SpecialEvent(Type type, int eventNum) : base(type)
    {
        this.eventNum = eventNum;
    }

    public override bool IsActive()
    {
        return isValid;
    }
}

public class PeriodEvent : DynamicEvent
{
    public int value { get; private set; }
    public int remainSecond { get; private set; }

    ExpireTimer expireTimer;

    public PeriodEvent(Type type, int value, int remainSecond) : base(type)
    {
        this.value = value;
        this.remainSecond = remainSecond;
        // The countdown starts at construction, so remainSecond is measured from when the object
        // is created.
        expireTimer.Active(remainSecond);
    }

    public override bool IsActive()
    {
        return false == expireTimer.isExpire ? true : false;
    }
}

public class RouletteEvent : DynamicEvent
{
    public bool isFreeRoulette { get; set; }
    public bool isEventRoulette { get; set; }

    public RouletteEvent(bool isEventRoulette, bool isFreeRoulette) : base(Type.Roulette)
    {
        this.isEventRoulette = isEventRoulette;
        this.isFreeRoulette = isFreeRoulette;
    }

    public override bool IsActive()
    {
        // Active when either the event roulette flag or the free roulette flag is set.
        return true == isEventRoulette || true == isFreeRoulette ? true : false;
    }
}
