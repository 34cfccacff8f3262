/// <summary>
/// Row ids of ContentsColorTBL for the default colours; each row's name column carries the
/// member name. They follow the rows of ColTBLIdx.eContentsColor.
/// </summary>
public enum eColorTable
{
	Default_White		= 104,
	Default_Gray		= 105,
	Default_GrayLight	= 106,
}
