/// <summary>
/// A versus mode contract that receives a roster number through SetRoster.
/// </summary>
public interface IVersusMode
{
    void SetRoster(int roster);
}
