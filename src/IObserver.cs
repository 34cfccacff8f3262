/// <summary>
/// An observer contract with a single parameterless Update callback.
/// </summary>
public interface IObserver
{
    void Update();
}
