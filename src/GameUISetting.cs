/*
 * Holds static UI flags shared across the game scene, which Initialize resets, and loads emoticon
 * textures by name from the Texture/Emoticon asset folder.
 */
using UnityEngine;

public class GameUISetting
{
    public static bool isSimulLineup;

    public static void Initialize()
    {
        GameUISetting.isSimulLineup = false;
    }

    //================================================
    // 이모티콘 텍스쳐를 로드 .
    //================================================
    public static Texture2D GetEmoticonTexture(string name)
    {
        // A null or empty name returns null without calling the asset loader.
        if(string.IsNullOrEmpty(name) == true)
        {
            return null;
        }
        
        return AssetLoader.LoadAsset<Texture2D>(
            string.Format("Texture/Emoticon/{0}", name));
    }
}
