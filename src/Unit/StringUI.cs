namespace Unit
{
	/// <summary>
	/// Label slots of the language option box's StringUIs, in the order the box fills them.
	/// </summary>
	public enum StringUI
	{
		Title = 0,
		Sub_Title,
		Name_Language,
		Language_Korean,
		Language_English,
		Language_Japanese,
		Language_taiwan,
		Language_China,
		Name_Language_Korean,
		Name_Language_English,
		Name_Language_Japanese,
		Max,
	}
}
