/// <summary>
/// A text holder whose text is written with SetText and read with GetText.
/// </summary>
interface IBoard
{
	void   SetText(string str);
	string GetText();
}
