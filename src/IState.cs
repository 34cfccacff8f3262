/// <summary>
/// A state with entry, per-step execution and exit hooks.
/// </summary>
public interface IState
{
    void Enter();
    void Execute();
    void Exit();
}
