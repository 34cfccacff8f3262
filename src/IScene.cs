/// <summary>
/// Scene navigation hooks for going back or moving to a sub-scene number, each returning a bool.
/// </summary>
public interface IScene
{
    bool OnBack();
    bool OnMove(int subScene);
}
