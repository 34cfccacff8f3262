/// <summary>
/// Game and Cafe are single bits, 1 and 2, and WebView is 3.
/// </summary>
public enum EventElementType
{
	eEvent_Game			= ( 1 << 0 ),
	eEvent_Cafe			= ( 1 << 1 ),
	eEvent_WebView		= 3,
}
