/// <summary>
/// One step of a tutorial sequence (Tutorial keeps them in order).
/// </summary>
public interface ITutorial
{
}
