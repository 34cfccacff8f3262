/// <summary>
/// A point total that remembers the value it had before its last change, so a screen can show
/// the change.
/// </summary>
public class Point
{
	public long current { get; private set; }
	private long previous;

	public void SetPreviousValue() { previous = current; }
	public void SetValue(long value) { current = value; }
}
