/// <summary>
/// A table lifecycle with an Initialize that returns a bool, and a Destroy.
/// </summary>
public interface ITable
{
    bool Initialize();
    void Destroy();
}
