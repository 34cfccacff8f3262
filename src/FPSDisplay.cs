/// <summary>
/// What the frame-rate display of a network match shows beside the frame rate: the latency the
/// match server last measured, in milliseconds.
/// </summary>
public static class FPSDisplay
{
    public static uint latencyGap;
}
