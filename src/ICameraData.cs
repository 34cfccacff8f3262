/// <summary>
/// A read-only view of a camera entry: a validity flag, its type and its data.
/// </summary>
interface ICameraData
{
    bool isValid { get; }
    CameraType getType { get; }
    CameraData getData { get; }
}
