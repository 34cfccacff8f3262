using UnityEngine;

/// <summary>
/// 바로 구매 배너: a direct-charge banner the server sends at game info load. It opens on the scene
/// named by openSceneCode/openSceneSubCode, moves to moveSceneCode/moveSceneSubCode when bought,
/// shows the banner texture of its name and lasts until expireTimer runs out.
/// </summary>
public class BannerData
{
    /// <summary>
    /// Decides whether a banner belongs to the scene that asks for banners.
    /// </summary>
    public interface IOpenCheck
    {
        bool IsEqualScene(BannerData data);
    }

    public int uIDx;
    public string bannername;
    public int openSceneCode;
    public int openSceneSubCode;
    public int moveSceneCode;
    public int moveSceneSubCode;

    public ExpireTimer expireTimer = new ExpireTimer();

    public Texture2D GetTexture()
    {
        return UtilityUI.GetTextureByType(ASSET_TYPE.Texture_Banner, bannername);
    }
}

/// <summary>
/// 스페셜 이벤트 배너: a special shop event's title and how long it lasts.
/// </summary>
public class BannerSpacialData
{
    public string titleName;
    public ExpireTimer expireTimer = new ExpireTimer();
}
