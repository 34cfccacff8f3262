/*
 * Lazily loads six card-effect UI components from the UIPlayerCard bundle and keeps each one in
 * its own static field, shared by all callers. On first access, each property loads the effect
 * prefab and looks up the effect component in the loaded object's hierarchy. The result is stored
 * so later reads skip loading. A failed load leaves the field null, so the next read tries again.
 */
using UnityEngine;

namespace Card
{
    /// <summary>
    /// 카드UI 관련 Resource Load
    /// </summary>
    public class Resc
    {
        /// <summary>
        /// Upgrade granted by card (graster eff)
        /// </summary>
        public static Unit.EffectPlayerCardBGUI uiEffectCardBG_L
        {
            get
            {
                // Loading happens only while the cached field is null, so a successful lookup is
                // reused for the rest of the process.
                if (null == m_EffectCardBG_L)
                {
                    // Loads the large card-background effect prefab from the UIPlayerCard bundle.
                    GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerCardBG_L");
                    if (null != go)
                    {
                        // Stores whatever the lookup finds under the prefab's transform; a null
                        // result is retried on the next read.
                        m_EffectCardBG_L = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerCardBGUI>(go.transform);
                    }
                }
                // Returns null when either the load or the component lookup failed.
                return m_EffectCardBG_L;
            }
        }

        /// <summary>
        /// Upgrade granted by card (graster eff)
        /// </summary>
        public static Unit.EffectPlayerCardBGUI uiEffectCardBG_S
        {
            get
            {
                if (null == m_EffectCardBG_S)
                {
                    // Small variant of the card-background effect, cached separately from the
                    // large one.
                    GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerCardBG_S");
                    if (null != go)
                    {
                        m_EffectCardBG_S = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerCardBGUI>(go.transform);
                    }
                }
                return m_EffectCardBG_S;
            }
        }

        /// <summary>
        /// enchant
        /// </summary>
        public static Unit.EffectPlayerEnchantMarkUI uiEffectEnchantMark_L
        {
            get
            {
                if (null == m_EffectEnchantMark_L)
                {
                    // Large enchant-mark effect, resolved as an EffectPlayerEnchantMarkUI
                    // component.
                    GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchantMarkItemUI_L");
                    if (null != go)
                    {
                        m_EffectEnchantMark_L = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantMarkUI>(go.transform);
                    }
                }
                return m_EffectEnchantMark_L;
            }
        }

        /// <summary>
        /// enchant
        /// </summary>
        public static Unit.EffectPlayerEnchantMarkUI uiEffectEnchantBG_S
        {
            get
            {
                if (null == m_EffectEnchantBG_S)
                {
                    // Small enchant-mark effect. It shares its component type with the large mark
                    // but has its own cache field.
                    GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchantMarkItemUI_S");
                    if (null != go)
                    {
                        m_EffectEnchantBG_S = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantMarkUI>(go.transform);
                    }
                }
                return m_EffectEnchantBG_S;
            }
        }
        /// <summary>
        /// enchant border
        /// </summary>
        public static Unit.EffectPlayerEnchantBorderUI uiEffectEnchantBorder_L
        {
            get
            {
                if (null == m_EffectEnchantBorder_L)
                {
                    // Large enchant-border effect, using the same lazy load and lookup.
                    GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchanBorderItemUI_L");
                    if (null != go)
                    {
                        m_EffectEnchantBorder_L = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantBorderUI>(go.transform);
                    }
                }
                return m_EffectEnchantBorder_L;
            }
        }
        /// <summary>
        /// enchant border
        /// </summary>
        public static Unit.EffectPlayerEnchantBorderUI uiEffectEnchantBorder_S
        {
            get
            {
                if (null == m_EffectEnchantBorder_S)
                {
                    // Small enchant-border effect; its backing field is public, so other code can
                    // also assign it directly.
                    GameObject go = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchanBorderItemUI_S");
                    if (null != go)
                    {
                        m_EffectEnchantBorder_S = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantBorderUI>(go.transform);
                    }
                }
                return m_EffectEnchantBorder_S;
            }
        }

        #region Card EFF

        // upgrade granted by card
        private static Unit.EffectPlayerCardBGUI m_EffectCardBG_L = null;
        /// <summary>
        /// Each backing field starts null and stays null until its property's first successful
        /// load.
        /// </summary>
        private static Unit.EffectPlayerCardBGUI m_EffectCardBG_S = null;

        // enchant
        private static Unit.EffectPlayerEnchantMarkUI m_EffectEnchantMark_L = null;
        /// <summary>
        /// Cache for the small enchant mark, filled only by uiEffectEnchantBG_S.
        /// </summary>
        private static Unit.EffectPlayerEnchantMarkUI m_EffectEnchantBG_S = null;

        // enchant border
        private static Unit.EffectPlayerEnchantBorderUI m_EffectEnchantBorder_L = null;
        /// <summary>
        /// Unlike the other five caches, this field is public, so writes from outside change what
        /// uiEffectEnchantBorder_S returns.
        /// </summary>
        public static Unit.EffectPlayerEnchantBorderUI m_EffectEnchantBorder_S = null;

        #endregion




    }
}
