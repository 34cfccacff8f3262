/*
 * Reads guide entries from StringGuideTBL by page and guide number. It reports whether an entry is
 * active, fetches its text in the current language, or loads its image from Texture/Guide. A
 * missing entry gives false, an empty string or null.
 */
namespace Guide.App
{
    using UnityEngine;

    static internal class Utility
    {
        static public bool IsActiveGuide(int pageNo, int guideNo)
        {
            StringGuideData data = StringGuideTBL.GetData(pageNo, guideNo);
            if (null != data && data.isActive)
                return true;

            return false;
        }

        static public string GetStringGuide(int pageNo, int guideNo)
        {
            StringGuideData data = StringGuideTBL.GetData(pageNo, guideNo);
            if (null != data)
            {
                string text = data.szDesc[(int)GameSetting.Language];
                if(string.IsNullOrEmpty(text))
                    text = string.Format("{0}.{1}", pageNo, guideNo.ToString("000"));

                return text;
            }
            return string.Empty;
        }

        static public Texture2D GetGuideTexture(int pageNo, int guideNo)
        {
            StringGuideData data = StringGuideTBL.GetData(pageNo, guideNo);
            if (null != data)
            {
                return AssetLoader.LoadAsset<Texture2D>(string.Format("Texture/Guide/{0}", data.guideIMG));
            }
            return null;
        }
    }
}
