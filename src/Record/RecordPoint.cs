using System.Collections.Generic;

/// <summary>
/// A band of a count, minValue to maxValue both included, and the points it is worth.
/// </summary>
public class Int32RecordPoint
{
    public int minValue;
    public int maxValue;
    public int point;
}

public class FloatRecordPoint
{
    public float minValue;
    public float maxValue;
    public int point;
}

/// <summary>
/// Bands of one record; GetPoint gives the points of the first band holding the value, or 0.
/// </summary>
public class Int32RecordPointList
{
    List<Int32RecordPoint> points = new List<Int32RecordPoint>();

    public int Count { get { return points.Count; } }
    public void Add(Int32RecordPoint point) { points.Add(point); }
    public void Clear() { points.Clear(); }

    public int GetPoint(int value)
    {
        foreach (Int32RecordPoint p in points)
        {
            if (p.minValue <= value && value <= p.maxValue)
                return p.point;
        }
        return 0;
    }
}

public class FloatRecordPointList
{
    List<FloatRecordPoint> points = new List<FloatRecordPoint>();

    public int Count { get { return points.Count; } }
    public void Add(FloatRecordPoint point) { points.Add(point); }
    public void Clear() { points.Clear(); }

    public int GetPoint(float value)
    {
        foreach (FloatRecordPoint p in points)
        {
            if (p.minValue <= value && value <= p.maxValue)
                return p.point;
        }
        return 0;
    }
}
