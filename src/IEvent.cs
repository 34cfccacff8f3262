/// <summary>
/// An event started by Active with a finish callback and stopped by Break.
/// </summary>
public interface IEvent
{
    bool Active(dgEventFinish onFinish);
    void Break();
}
