/*
 * Points NGUI sprites at banner atlases that are loaded on demand. Each setter keeps the sprite's
 * current atlas if it has a texture. Otherwise it loads a prefab from the UIBanner bundle and
 * takes its UIAtlas component, then hands the sprite and name to UIUtil.SetSprite.
 */
namespace AppAtlas
{
    using UnityEngine;

    static internal class Utility
    {
        static UIAtlas GetMainBannerAtlas()
        {
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIBanner", "A_MAINBANNER");
            return null != go ? go.GetComponent<UIAtlas>() : null;
        }

        public static UISprite SetMainBanner(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                // An atlas that already holds a texture is kept, so a sprite bound to any other
                // atlas stays on it.
                if (null == ui.atlas || null == ui.atlas.texture)
                    ui.atlas = GetMainBannerAtlas();

                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        static UIAtlas GetEventBannerAtlas()
        {
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIBanner", string.Format("A_EVENTBANNER"));
            return null != go ? go.GetComponent<UIAtlas>() : null;
        }

        public static UISprite SetEventBanner(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                if (null == ui.atlas || null == ui.atlas.texture)
                    ui.atlas = GetEventBannerAtlas();

                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }
    }
}
