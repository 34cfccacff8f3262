/// <summary>
/// The signed-in platform user as GPSDK.getUser reads it from the plugin's JSON; a field the JSON
/// leaves out or empty keeps its empty default.
/// </summary>
public class GPUser
{
	public string uid = string.Empty;
	public string platformUID = string.Empty;
	public string provider = string.Empty;
	public string gameID = string.Empty;
	public string email = string.Empty;
	public string name = string.Empty;
	public string pictureURL = string.Empty;
	public string gender = string.Empty;
	public string market = string.Empty;
	public string accessToken = string.Empty;
	public string refreshToken = string.Empty;
	public string locale = string.Empty;
	public string pushToken = string.Empty;
	public string gameToken = string.Empty;
	public bool isLinked = false;
	public string facebookID = string.Empty;
	public string googlePlusID = string.Empty;
	public string googlePlayID = string.Empty;
	public string facebookEmail = string.Empty;
	public string googlePlusEmail = string.Empty;
	public string googlePlayEmail = string.Empty;
	/// <summary>
	/// The raw JSON the plugin returned.
	/// </summary>
	public string stream = string.Empty;
}
