/*
 * Maps an integer point on a scale with up to two inner marks (min, a, b, max) onto a 0–1 gauge
 * fraction. Mark a is drawn at fraction value_a and mark b at value_b. Callers set the two
 * fractions, then the four points through SetPoint, then read GetValue. When b equals max,
 * AdjustPointB derives a substitute b from a and the fractions, so both fractions should be set
 * before SetPoint.
 */
using UnityEngine;

public class PointGaugeValue
{
    public float value_a            { get; private set; }
    public float value_b            { get; private set; }   
    public int point_min            { get; private set; }
    public int point_a              { get; private set; }
    public int point_b              { get; private set; }
    public int point_max            { get; private set; }
    public bool point_a_none        { get; private set; }
    public bool point_b_none        { get; private set; }

    public void SetValueA(float value)
    {
        value_a = Mathf.Clamp01(value);
    }

    public void SetValueB(float value)
    {
        value_b = Mathf.Clamp01(value);
        AdjustPointB();
    }

    public void SetPoint(int min, int a, int b, int max)
    {
        point_min = min;
        point_a = a;
        point_b = b;
        point_max = max;
        // A mark that equals its end of the scale counts as absent.
        point_a_none = (min == a);
        point_b_none = (max == b);

        AdjustPointB();
    }

    // b가 없을경우 포인트 재계산
    void AdjustPointB()
    {
        if(!point_b_none)
        {
            return;
        }

        if(point_a_none)
        {
            return;
        }

        // Example: min 0, a 100, max 1000, value_a 0.25, value_b 0.5 gives (int)(100*0.5/0.25)*2 =
        // 400, which is below 1000, so b becomes 400; a result at or above max leaves b at max.
        if(0.0f < value_a && 0.0f < value_b)
        {
            int tempPointB = ((int)((point_a - point_min) * value_b / value_a)*2) + point_min;
            if(tempPointB < point_max)
            {
                point_b = tempPointB;
            }
        }
    }

    // Point value
    public float GetValue(int point)
    {
        if(point_min == point)
        {
            return 0.0f;
        }

        if(point_max == point)
        {
            return 1.0f;
        }

        int pointA = 0;
        int pointB = 0;
        float gaugeA = 0.0f;
        float gaugeAB = 0.0f;

        if(point < point_a)
        {
            pointA = point_min;
            pointB = point_a;
            gaugeA = 0;
            gaugeAB = value_a;
        }
        else if(point < point_b)
        {
            pointA = point_a;
            pointB = point_b;
            // With no a mark, the middle segment starts from the empty end at fraction 0 instead
            // of value_a.
            gaugeA = (point_a_none) ? 0.0f : value_a;
            gaugeAB = value_b - gaugeA;
        }
        else
        {
            pointA = point_b;
            pointB = point_max;
            gaugeA = value_b;
            gaugeAB = 1.0f - gaugeA;
        }

        // Linear interpolation inside the chosen segment; e.g. a 100, b 400, fractions 0.2 and
        // 0.8, point 250 gives 150/300*0.6+0.2 = 0.5.
        float value = ((float)(point - pointA) / (pointB - pointA)) * gaugeAB + gaugeA;
        return Mathf.Clamp01(value);
    }
}
