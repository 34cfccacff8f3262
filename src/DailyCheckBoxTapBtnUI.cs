/*
 * Exposes a tab button's inspector-set type as an int.
 */
using UnityEngine;

public class DailyCheckBoxTapBtnUI : MonoBehaviour
{
    [SerializeField]
    DailyCheckBoxTapType type;

    public int tapType { get { return (int)type; } }
}
