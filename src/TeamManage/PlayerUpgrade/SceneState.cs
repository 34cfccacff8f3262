/*
 * Upgrade screen states, with None as the zero default before any choice.
 */
using UnityEngine;

namespace TeamManage.PlayerUpgrade
{
    public enum SceneState
    {
        None,
        Enchant,
        Training,
    }
}
