/// <summary>
/// Large, Middle and Small take 0 to 2, and Max, 3, is their count.
/// </summary>
public enum ELEMENT_ACHIEVEMENT_TYPE
{
	Large,
	Middle,
	Small,
	Max
}
